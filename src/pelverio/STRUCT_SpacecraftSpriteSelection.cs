using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Runtime-friendly typed wrapper returned by resolver:
    /// - Resolver builds Sprite from holder texture + rect on startup.
    /// - Callers use Sprite directly and optionally flip flags for transform rotation.
    /// </summary>
    public readonly struct STRUCT_SpacecraftSpriteSelection
    {
        /// <summary>
        /// Flip flags sit next to the sprite so one sprite can serve mirrored placements.
        /// </summary>
        public readonly Sprite Sprite;
        public readonly bool FlipX;
        public readonly bool FlipY;

        public STRUCT_SpacecraftSpriteSelection(Sprite sprite, bool flipX, bool flipY)
        {
            Sprite = sprite;
            FlipX = flipX;
            FlipY = flipY;
        }
    }
}
