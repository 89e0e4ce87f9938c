namespace pelverio
{
    /// <summary>
    /// Picks a sprite variant for a ship cell from the ship's seed, the cell and the block ID. The
    /// same inputs always give the same index, so a ship looks the same on every machine and after
    /// every reload.
    /// </summary>
    public static class VariantHash
    {
        /// <summary>
        /// Returns an index in [0, variantCount). A variant count of 0 or 1 always gives 0.
        /// </summary>
        public static int ComputeVariantIndex(int shipSeed, int anchorCellX, int anchorCellY, short blockId, int variantCount)
        {
            if (variantCount <= 1) return 0;

            unchecked
            {
                // FNV-1a style mixing of the four inputs, then an avalanche step so that
                // neighbouring cells do not land on neighbouring variants.
                uint hash = 2166136261u;
                hash = (hash ^ (uint)shipSeed) * 16777619u;
                hash = (hash ^ (uint)anchorCellX) * 16777619u;
                hash = (hash ^ (uint)anchorCellY) * 16777619u;
                hash = (hash ^ (ushort)blockId) * 16777619u;

                hash ^= hash >> 16;
                hash *= 0x85EBCA6Bu;
                hash ^= hash >> 13;
                hash *= 0xC2B2AE35u;
                hash ^= hash >> 16;

                return (int)(hash % (uint)variantCount);
            }
        }
    }
}
