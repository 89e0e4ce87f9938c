using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Scene-level spacecraft texture manager.
    /// Loads selected pack and builds resolver cache once at Awake.
    /// </summary>
    public class SpacecraftTexture_Manager : MonoBehaviour
    {
        [SerializeField] private SpacecraftTexture_Holder_SO spacecraftTextureHolder = null;
        [SerializeField] private SpacecraftTextureResolver spacecraftTextureResolver = null;

        /// <summary>
        /// Runs once per scene; with either reference missing, nothing is loaded and the resolver
        /// cache stays unbuilt.
        /// </summary>
        private void Awake()
        {
            if (spacecraftTextureHolder == null)
            {
                Debug.LogError("[SpacecraftTexture_Manager] spacecraftTextureHolder is null.");
                return;
            }

            if (spacecraftTextureResolver == null)
            {
                Debug.LogError("[SpacecraftTexture_Manager] spacecraftTextureResolver is null.");
                return;
            }

            // Order matters: the resolver builds from whatever the holder holds, so loading must
            // come first.
            spacecraftTextureHolder.Load_Spacecraft_TexturePack_FromSelectedFile();
            spacecraftTextureResolver.BuildCacheFromCurrentlyLoadedPack();
        }

        /// <summary>
        /// Returns the runtime-ready resolver instance for this scene.
        /// </summary>
        public SpacecraftTextureResolver Get_SpacecraftTextureResolver()
        {
            return spacecraftTextureResolver;
        }

        /// <summary>
        /// Reloads from the selected-pack file and rebuilds sprite cache.
        /// </summary>
        public void Reload_FromSelectedFile()
        {
            // Unlike Awake, this and Reload_ByPackName have no null guards and throw if a
            // reference is unset.
            spacecraftTextureHolder.Load_Spacecraft_TexturePack_FromSelectedFile();
            spacecraftTextureResolver.BuildCacheFromCurrentlyLoadedPack();
        }

        /// <summary>
        /// Reloads explicit pack name and rebuilds sprite cache.
        /// </summary>
        public void Reload_ByPackName(string texturePackName)
        {
            spacecraftTextureHolder.Load_Spacecraft_TexturePack(texturePackName);
            spacecraftTextureResolver.BuildCacheFromCurrentlyLoadedPack();
        }

        /// <summary>
        /// Computes deterministic ship texture seed from player and ship identifiers.
        /// Non-negative to keep hashing predictable and debug-friendly.
        /// </summary>
        public static int ComputeDeterministicShipSeed(ulong playerID, ulong shipID)
        {
            // Overflow wraps instead of throwing, so the result depends only on the two IDs.
            unchecked
            {
                int seed = 17;
                // Folds the high 32 bits into the low 32 so both halves of each ID affect the
                // seed.
                seed = (seed * 31) + (int)(playerID ^ (playerID >> 32));
                seed = (seed * 31) + (int)(shipID ^ (shipID >> 32));
                // Clears the sign bit, so the seed is always in 0..int.MaxValue; for example -1
                // becomes 2147483647.
                return seed & int.MaxValue;
            }
        }
    }
}
