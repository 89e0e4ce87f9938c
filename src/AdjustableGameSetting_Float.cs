/// <summary>
/// Float setting value plus its allowed bounds; the constructor stores all three exactly as passed,
/// with no clamping.
/// </summary>
public struct AdjustableGameSetting_Float {
    public float value;
    public float min_value;
    public float max_value;

    public AdjustableGameSetting_Float( float value, float min_value, float max_value ) {
        this.value = value;
        this.min_value = min_value;
        this.max_value = max_value;
    }
}
