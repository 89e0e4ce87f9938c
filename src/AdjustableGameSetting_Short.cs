/// <summary>
/// Short setting value plus its allowed bounds; the constructor stores all three exactly as passed,
/// with no clamping.
/// </summary>
public struct AdjustableGameSetting_Short {
    public short value;
    public short min_value;
    public short max_value;

    public AdjustableGameSetting_Short( short value, short min_value, short max_value) {
        this.value = value;
        this.min_value = min_value;
        this.max_value = max_value;
    }
}
