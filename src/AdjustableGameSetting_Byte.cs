/// <summary>
/// Byte setting value plus its allowed bounds; the constructor stores all three as passed, without
/// clamping.
/// </summary>
public struct AdjustableGameSetting_Byte {
    public byte value;
    public byte min_value;
    public byte max_value;

    public AdjustableGameSetting_Byte( byte value, byte min_value, byte max_value ) {
        this.value = value;
        this.min_value = min_value;
        this.max_value = max_value;
    }
}
