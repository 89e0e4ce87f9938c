/// <summary>
/// Int setting value plus its allowed bounds; the constructor stores all three as passed, without
/// clamping.
/// </summary>
public struct AdjustableGameSetting_Int {
    public int value;
    public int min_value;
    public int max_value;

    public AdjustableGameSetting_Int( int value, int min_value, int max_value ) {
        this.value = value;
        this.min_value = min_value;
        this.max_value = max_value;
    }
}
