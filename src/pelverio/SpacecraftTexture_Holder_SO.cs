/*
 * Holds the spritesheet textures of one spacecraft texture pack, read from Resources either by
 * pack name or by a name stored in a text asset. Load_Spacecraft_TexturePack_FromSelectedFile
 * reads that name and hands it to Load_Spacecraft_TexturePack. That method trims and validates the
 * name, falls back to the default pack if needed, and loads the five textures into serialized
 * fields behind read-only properties. Validation and loading probe each path the same three ways,
 * as a texture, as a single sprite and then as a sprite set, so a path that validates also loads.
 */
using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Flat texture source of truth for the currently selected spacecraft texture pack.
    ///
    /// Texture path contract under Resources:
    ///   SpacecraftTexturePacks/&lt;PackName&gt;/Walls.(Texture2D|Sprite)
    ///   SpacecraftTexturePacks/&lt;PackName&gt;/ArmoredWalls.(Texture2D|Sprite)
    ///   SpacecraftTexturePacks/&lt;PackName&gt;/Special_1x1.(Texture2D|Sprite)
    ///   SpacecraftTexturePacks/&lt;PackName&gt;/Special_2x2.(Texture2D|Sprite)
    ///   SpacecraftTexturePacks/&lt;PackName&gt;/Special_2x2_Preview.(Texture2D|Sprite)
    ///
    /// Load selection file contract:
    ///   Resources/SpacecraftTexturePacks/SelectedTexturePack.txt
    /// </summary>
    [CreateAssetMenu(fileName = "SpacecraftTexture_Holder_SO", menuName = "PelveRio/Spacecraft/SpacecraftTexture_Holder_SO", order = 10)]
    public class SpacecraftTexture_Holder_SO : ScriptableObject
    {
        /// <summary>
        /// Fallback pack for blank or invalid names; it is loaded without being validated, so any
        /// texture missing from it ends up null.
        /// </summary>
        private const string DEFAULT_TEXTURE_PACK_NAME = "OG";
        /// <summary>
        /// Resources paths leave out the file extension, so this finds the .txt asset without
        /// naming it.
        /// </summary>
        private const string SELECTED_PACK_FILE_RESOURCE_PATH = "SpacecraftTexturePacks/SelectedTexturePack";

        [Header("Loaded at runtime")]
        [SerializeField] private Texture2D spriteSheet_Walls = null;
        [SerializeField] private Texture2D spriteSheet_ArmoredWalls = null;
        [SerializeField] private Texture2D spriteSheet_Special_1x1 = null;
        [SerializeField] private Texture2D spriteSheet_Special_2x2 = null;
        [SerializeField] private Texture2D spriteSheet_Special_2x2_Preview = null;
        /// <summary>
        /// Holds the pack name actually loaded, after trimming and any fallback, which can differ
        /// from the name requested.
        /// </summary>
        [SerializeField] private string loadedTexturePackName = string.Empty;

        public Texture2D SpriteSheet_Walls => spriteSheet_Walls;
        public Texture2D SpriteSheet_ArmoredWalls => spriteSheet_ArmoredWalls;
        public Texture2D SpriteSheet_Special_1x1 => spriteSheet_Special_1x1;
        public Texture2D SpriteSheet_Special_2x2 => spriteSheet_Special_2x2;
        public Texture2D SpriteSheet_Special_2x2_Preview => spriteSheet_Special_2x2_Preview;
        public string LoadedTexturePackName => loadedTexturePackName;

        /// <summary>
        /// Loads textures for one pack name from Resources/SpacecraftTexturePacks/&lt;PackName&gt;.
        /// Accepts both Texture2D and Sprite assets at each target path.
        /// </summary>
        public void Load_Spacecraft_TexturePack(string texturePackName)
        {
            if (string.IsNullOrWhiteSpace(texturePackName))
            {
                Debug.LogWarning("Load_Spacecraft_TexturePack: texturePackName was empty. Falling back to 'OG'.");
                texturePackName = DEFAULT_TEXTURE_PACK_NAME;
            }

            // Trimming lets a name with stray spaces, such as " PackA ", resolve to the folder
            // SpacecraftTexturePacks/PackA/.
            string normalizedPackName = texturePackName.Trim();
            // The pack is rejected unless all four required textures exist; only the preview sheet
            // may be absent.
            if (!IsTexturePackValid(normalizedPackName))
            {
                Debug.LogWarning($"Load_Spacecraft_TexturePack: pack '{normalizedPackName}' is invalid. Falling back to 'OG'.");
                normalizedPackName = DEFAULT_TEXTURE_PACK_NAME;
            }

            string packFolderPath = $"SpacecraftTexturePacks/{normalizedPackName}/";

            spriteSheet_Walls = LoadTexture2DOrSpriteSheetTexture(packFolderPath + "Walls");
            spriteSheet_ArmoredWalls = LoadTexture2DOrSpriteSheetTexture(packFolderPath + "ArmoredWalls");
            spriteSheet_Special_1x1 = LoadTexture2DOrSpriteSheetTexture(packFolderPath + "Special_1x1");
            spriteSheet_Special_2x2 = LoadTexture2DOrSpriteSheetTexture(packFolderPath + "Special_2x2");
            // The preview is optional, so this field can stay null even for a valid pack.
            spriteSheet_Special_2x2_Preview = LoadTexture2DOrSpriteSheetTexture(packFolderPath + "Special_2x2_Preview");

            // Set only after all five loads, and it records the fallback name when one was used.
            loadedTexturePackName = normalizedPackName;
        }

        /// <summary>
        /// Loads the active pack from Resources/SpacecraftTexturePacks/SelectedTexturePack.txt.
        /// If file is missing or blank, falls back to 'OG' pack.
        /// </summary>
        public void Load_Spacecraft_TexturePack_FromSelectedFile()
        {
            // A missing resource comes back null, which is handled below as the default case.
            TextAsset selectedPackTextAsset = Resources.Load<TextAsset>(SELECTED_PACK_FILE_RESOURCE_PATH);
            string packName = string.Empty;

            if (selectedPackTextAsset == null)
            {
                Debug.LogWarning("SelectedTexturePack.txt not found at Resources/SpacecraftTexturePacks/SelectedTexturePack.txt. Falling back to 'OG'.");
                packName = DEFAULT_TEXTURE_PACK_NAME;
            }
            else
            {
                // The whole file text is taken as the name, trimmed so a trailing newline or
                // spaces do not become part of the folder path.
                packName = (selectedPackTextAsset.text ?? string.Empty).Trim();
                if (string.IsNullOrWhiteSpace(packName))
                {
                    Debug.LogWarning("SelectedTexturePack.txt was empty. Falling back to 'OG'.");
                    packName = DEFAULT_TEXTURE_PACK_NAME;
                }
            }

            // Load_Spacecraft_TexturePack repeats the blank check and also validates the name, so
            // a file naming a missing pack still ends on the default.
            Load_Spacecraft_TexturePack(packName);
        }

        /// <summary>
        /// Validates that all required texture files exist under the target pack folder.
        /// </summary>
        private bool IsTexturePackValid(string texturePackName)
        {
            if (string.IsNullOrWhiteSpace(texturePackName))
                return false;

            string packFolderPath = $"SpacecraftTexturePacks/{texturePackName.Trim()}/";
            bool hasWalls = DoesResourceExistAsTextureOrSprite(packFolderPath + "Walls");
            bool hasArmoredWalls = DoesResourceExistAsTextureOrSprite(packFolderPath + "ArmoredWalls");
            bool hasSpecial1x1 = DoesResourceExistAsTextureOrSprite(packFolderPath + "Special_1x1");
            bool hasSpecial2x2 = DoesResourceExistAsTextureOrSprite(packFolderPath + "Special_2x2");

            // The preview sheet is not checked, which matches its optional role in loading.
            return hasWalls && hasArmoredWalls && hasSpecial1x1 && hasSpecial2x2;
        }

        private static bool DoesResourceExistAsTextureOrSprite(string resourcePathWithoutExtension)
        {
            // The probe order matches LoadTexture2DOrSpriteSheetTexture, so a path accepted here
            // resolves there too.
            Texture2D texture2D = Resources.Load<Texture2D>(resourcePathWithoutExtension);
            if (texture2D != null)
                return true;

            Sprite sprite = Resources.Load<Sprite>(resourcePathWithoutExtension);
            if (sprite != null)
                return true;

            // Last resort for a path holding several sprites: it counts as present when the first
            // of them is non-null.
            Sprite[] allSprites = Resources.LoadAll<Sprite>(resourcePathWithoutExtension);
            if (allSprites != null && allSprites.Length > 0 && allSprites[0] != null)
                return true;

            return false;
        }

        private static Texture2D LoadTexture2DOrSpriteSheetTexture(string resourcePathWithoutExtension)
        {
            Texture2D texture2D = Resources.Load<Texture2D>(resourcePathWithoutExtension);
            if (texture2D != null)
                return texture2D;

            Sprite sprite = Resources.Load<Sprite>(resourcePathWithoutExtension);
            // Returns the sprite's whole source texture, not a texture cut to the sprite's rect.
            if (sprite != null)
                return sprite.texture;

            Sprite[] allSprites = Resources.LoadAll<Sprite>(resourcePathWithoutExtension);
            // When several sprites sit at the path, the texture behind the first one is returned.
            if (allSprites != null && allSprites.Length > 0 && allSprites[0] != null)
                return allSprites[0].texture;

            // Null when no form exists, so any property can read null after a load.
            return null;
        }
    }
}
