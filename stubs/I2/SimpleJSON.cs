// Stand-in for I2 Localization's I2.Loc.SimpleJSON namespace: only named by a using, so it holds just its node type.
namespace I2.Loc.SimpleJSON
{
    public abstract class JSONNode
    {
    }
}
