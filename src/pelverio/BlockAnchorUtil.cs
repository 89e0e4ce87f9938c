using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Utility to compute the global anchor cell coordinates for a fixture
    /// placed at any of its occupied cells.
    /// </summary>
    public static class BlockAnchorUtil
    {
        /// <summary>
        /// Returns the global anchor cell for a fixture
        /// when placed at a given cell.
        /// </summary>
        /// <param name="shipBlockID">Fixture identifier</param>
        /// <param name="rotation">Rotation index</param>
        /// <param name="x">Global cell X (one of the occupied cells)</param>
        /// <param name="y">Global cell Y (one of the occupied cells)</param>
        /// <param name="anchorX">Output anchor global cell X</param>
        /// <param name="anchorY">Output anchor global cell Y</param>
        public static void GetVariantAnchorCell(
            ENUM_ShipBlockID shipBlockID,
            byte rotation,
            int x, int y,
            out int anchorX, out int anchorY
        )
        {
            // Default: variant anchor == current cell
            anchorX = x;
            anchorY = y;

            // Tells which cell of a 2x2 fixture this ID is.
            int quadrant = BlockSettings.get2x2BlockPosition((short)shipBlockID);

            // Single-cell fixtures always anchor at their own cell
            if (quadrant == (int)BlockSettings.ENUM_2x2Block_Position.None)
                return;

            int[] quadrantOffset = null;

            // Quadrants other than these three leave quadrantOffset null, so the anchor stays at
            // the given cell.
            if (quadrant == (int)BlockSettings.ENUM_2x2Block_Position.TopRight)
                quadrantOffset = BlockSettings.get2x2Block_TopRight_index(rotation);
            else if (quadrant == (int)BlockSettings.ENUM_2x2Block_Position.BottomLeft)
                quadrantOffset = BlockSettings.get2x2Block_BottomLeft_index(rotation);
            else if (quadrant == (int)BlockSettings.ENUM_2x2Block_Position.BottomRight)
                quadrantOffset = BlockSettings.get2x2Block_BottomRight_index(rotation);

            // Move from the current cell back to the variant anchor
            if (quadrantOffset != null)
            {
                // The offset depends on rotation. An offset of [1, 0] at cell (5, 3) gives anchor
                // (4, 3).
                anchorX = x - quadrantOffset[0];
                anchorY = y - quadrantOffset[1];
            }
        }
    }
}
