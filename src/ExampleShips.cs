/// <summary>
/// Block arrays for ships made from scratch. The size matches the ship builder's 24x24 grid.
/// </summary>
public static class ExampleShips
{
    /// <summary>
    /// A ship with no blocks. Callers clone it before storing it in a saved ship.
    /// </summary>
    public static short[,] emptyShipIntArray = new short[24, 24];
}
