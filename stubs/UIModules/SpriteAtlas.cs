// Stand-in for UnityEngine.U2D.SpriteAtlas: no sprites are packed here, so a lookup finds none.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name) => null;
    }
}
