// Stand-in for Mirror's Texture2D and Sprite readers and writers: a presence flag, the size, every pixel as Color32, and for a sprite its rect and pivot.
using UnityEngine;

namespace Mirror
{
    public static class TextureReadersWriters
    {
        /// <summary>A presence flag, the size, then every pixel as Color32.</summary>
        public static void WriteTexture2D(this NetworkWriter writer, Texture2D texture)
        {
            writer.WriteBool(texture != null);
            if (texture == null) return;
            writer.WriteUShort((ushort)texture.width);
            writer.WriteUShort((ushort)texture.height);
            for (int y = 0; y < texture.height; y++)
            {
                for (int x = 0; x < texture.width; x++) writer.WriteColor32(texture.GetPixel(x, y));
            }
        }

        public static void WriteSprite(this NetworkWriter writer, Sprite sprite)
        {
            writer.WriteTexture2D(sprite == null ? null : sprite.texture);
            if (sprite == null) return;
            writer.WriteRect(sprite.rect);
            writer.WriteVector2(new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height));
        }

        public static Texture2D ReadTexture2D(this NetworkReader reader)
        {
            if (!reader.ReadBool()) return null;
            int width = reader.ReadUShort();
            int height = reader.ReadUShort();
            Texture2D texture = new Texture2D(width, height);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++) texture.SetPixel(x, y, reader.ReadColor32());
            }
            texture.Apply();
            return texture;
        }

        public static Sprite ReadSprite(this NetworkReader reader)
        {
            Texture2D texture = reader.ReadTexture2D();
            if (texture == null) return null;
            Rect rect = reader.ReadRect();
            return Sprite.Create(texture, rect, reader.ReadVector2());
        }
    }
}
