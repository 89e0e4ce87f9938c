/// <summary>
/// Empty struct: its constructor takes a flag and sets nothing.
/// </summary>
public struct Struct_ServerSettings_NumberOfStartingWeapons
{
    public Struct_ServerSettings_NumberOfStartingWeapons(bool isDefaultSettings)
    {
    }
}
