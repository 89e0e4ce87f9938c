/*
 * Byte-sized spacecraft sprite sheet kinds, where NOT_SET is the default 0.
 */
namespace pelverio
{
    public enum ENUM_SpacecraftSpriteSheetType : byte
    {
        NOT_SET, Walls, ArmoredWalls, Special_1x1, Special_2x2
    }
}
