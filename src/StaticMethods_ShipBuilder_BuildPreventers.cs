/*
 * Works out, for a few block types, the rectangles of grid cells that a placed block marks as
 * blocked, and stamps them into byte count grids. A block arrives as one int: its last decimal
 * digit is the rotation and the rest is the block ID. The getters split that int, pick fixed
 * offset rectangles for the ID and turn them by the rotation. The two placement methods then walk
 * each rectangle around an anchor cell and add one to every in-bounds cell. There are two parallel
 * sets: a first list and array, and a special list and array that also covers the shield
 * generator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using Mirror;
using DG.Tweening;
using Pathfinding;
using Heathen.SteamworksIntegration;
using Steamworks;
using TMPro;

/// <summary>
/// Holds no state; every call builds a fresh list and writes only into the array it is handed.
/// </summary>
public static class StaticMethods_ShipBuilder_BuildPreventers
{
    /// <summary>
    /// Gate for getTileOccupierArea: true only for the five IDs that have a branch in its loop.
    /// Keep the two in step, since an ID accepted here with no branch there never sets i to -2.
    /// </summary>
    public static bool isGotTileOccupiers(short blockID)
    {
        if (blockID == BlockSettings.smallThruster) return true;
        else if (blockID == BlockSettings.bigThruster_baseLeft_main) return true;
        else if (blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) return true;
        else if (blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main) return true;
        else if (blockID == BlockSettings.weaponSlot_topMounted_topLeft_main) return true;
        else return false;
    }

    /// <summary>
    /// Gate for getSpecialTileOccupierArea: the five IDs above plus the shield generator, with the
    /// same need to match that loop's branches.
    /// </summary>
    public static bool isGotSpecialTileOccupiers(int blockID)
    {
        if (blockID == BlockSettings.smallThruster) return true;
        else if (blockID == BlockSettings.bigThruster_baseLeft_main) return true;
        else if (blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) return true;
        else if (blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main) return true;
        else if (blockID == BlockSettings.weaponSlot_topMounted_topLeft_main) return true;
        else if (blockID == BlockSettings.shieldGenerator_topLeft_main) return true;
        else return false;
    }

    /// <summary>
    /// Returns rectangles as {minX, minY, maxX, maxY} offsets from the block's anchor cell; an ID
    /// that fails isGotTileOccupiers gives an empty list.
    /// </summary>
    public static List<int[]> getTileOccupierArea(int blockInt)
    {
        // For example, 1231 splits into ID 123 and rotation 1; the cast to short needs the ID to
        // fit in a short.
        short blockID_shortned = (short)(blockInt / 10);
        int rotBlockID = blockInt % 10;

        List<int[]> addArea = new List<int[]>();
        // Index of the rectangle being built. A branch sets it to -2 on its last rectangle, so the
        // i++ at the end of that pass makes it -1 and ends the loop.
        int i = 0;

        // j, k, l, m hold minX, minY, maxX, maxY before rotation.
        int j = 0;
        int k = 0;
        int l = 0;
        int m = 0;

        if (isGotTileOccupiers(blockID_shortned))
        {
            while (i > -1)
            {
                int[] saveIntVector = new int[4];

                // Small thruster blocks one column at x 0, y 1 to 2.
                if (blockID_shortned == BlockSettings.smallThruster)
                {
                    j = 0;
                    k = 1;
                    l = 0;
                    m = 2;
                    i = -2;
                }
                else if (blockID_shortned == BlockSettings.bigThruster_baseLeft_main)
                {
                    j = 0;
                    k = 2;
                    l = 1;
                    m = 4;
                    i = -2;
                }

                else if (blockID_shortned == BlockSettings.weaponSlot_sideMounted_left_topLeft_main)
                {
                    // Two rectangles: first a column at x -1 from y -2 to 1, then a column at x 0
                    // from y -2 to -1.
                    if(i == 0)
                    {
                        j = -1;
                        k = -2;
                        l = -1;
                        m = 1;
                    }
                    else if(i == 1)
                    {
                        j = 0;
                        k = -2;
                        l = 0;
                        m = -1;
                        i = -2;
                    }
                }
                else if (blockID_shortned == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
                {
                    if (i == 0)
                    {
                        j = 2;
                        k = -2;
                        l = 2;
                        m = 1;
                    }
                    else if (i == 1)
                    {
                        j = 1;
                        k = -2;
                        l = 1;
                        m = -1;
                        i = -2;
                    }
                }
                else if (blockID_shortned == BlockSettings.weaponSlot_topMounted_topLeft_main)
                {
                    // Top mount blocks one box, x 0 to 1, y -2 to -1.
                    if (i == 0)
                    {
                        j = 0;
                        k = -2;
                        l = 1;
                        m = -1;
                        i = -2;
                    }
                }
                // Rotation 0 keeps the offsets, 1 maps (x, y) to (-y, x), 2 to (-x, -y) and 3 to
                // (y, -x). Each case swaps bounds so min stays at or below max; the small
                // thruster's {0,1,0,2} under rotation 1 becomes {-2,0,-1,0}. Any other rotation
                // digit leaves the entry all zeros, a single cell at the anchor.
                if (rotBlockID == 0)
                {
                    saveIntVector[0] = j;
                    saveIntVector[1] = k;
                    saveIntVector[2] = l;
                    saveIntVector[3] = m;
                }
                else if (rotBlockID == 1)
                {
                    saveIntVector[0] = -m;
                    saveIntVector[1] = j;
                    saveIntVector[2] = -k;
                    saveIntVector[3] = l;
                }
                else if (rotBlockID == 2)
                {
                    saveIntVector[0] = -l;
                    saveIntVector[1] = -m;
                    saveIntVector[2] = -j;
                    saveIntVector[3] = -k;
                }
                else if (rotBlockID == 3)
                {
                    saveIntVector[0] = k;
                    saveIntVector[1] = -l;
                    saveIntVector[2] = m;
                    saveIntVector[3] = -j;
                }

                addArea.Add(saveIntVector);

                i++;
            }
        }
        return addArea;
    }

    /// <summary>
    /// Same scheme as getTileOccupierArea with a second table of offsets; here the ID stays an int
    /// with no short cast.
    /// </summary>
    public static List<int[]> getSpecialTileOccupierArea(int blockInt)
    {
        int blockID_shortned = blockInt / 10;
        int rotBlockID = blockInt % 10;

        List<int[]> addArea = new List<int[]>();
        int i = 0;

        int j = 0;
        int k = 0;
        int l = 0;
        int m = 0;

        if (isGotSpecialTileOccupiers(blockID_shortned))
        {


            // Loop exit works as in getTileOccupierArea, through i = -2 on the last rectangle.
            while (i > -1)
            {
                int[] saveIntVector = new int[4];

                if (blockID_shortned == BlockSettings.smallThruster)
                {

                    if(i == 0)
                    {
                        // Small thruster blocks the single cell at x 0, y -1.
                        j = 0;
                        k = -1;
                        l = 0;
                        m = -1;
                        i = -2;
                    }
                }
                else if (blockID_shortned == BlockSettings.bigThruster_baseLeft_main)
                {
                    if (i == 0)
                    {
                        // Big thruster blocks a strip from x 0 to 1 at y -1.
                        j = 0;
                        k = -1;
                        l = 1;
                        m = -1;
                        i = -2;
                    }
                }
                else if (blockID_shortned == BlockSettings.weaponSlot_sideMounted_left_topLeft_main)
                {
                    if (i == 0)
                    {
                        // Each weapon slot gets one 6 by 6 box; left side mount spans x -3 to 2
                        // and y -3 to 2.
                        j = -3;
                        k = -3;
                        l = 2;
                        m = 2;
                        i = -2;
                    }
                }
                else if (blockID_shortned == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
                {
                    if (i == 0)
                    {
                        j = -1;
                        k = -3;
                        l = 4;
                        m = 2;
                        i = -2;
                    }
                }
                else if (blockID_shortned == BlockSettings.weaponSlot_topMounted_topLeft_main)
                {
                    if (i == 0)
                    {
                        j = -2;
                        k = -3;
                        l = 3;
                        m = 2;
                        i = -2;
                    }
                }
                else if(blockID_shortned == BlockSettings.shieldGenerator_topLeft_main)
                {
                    // Five stacked rectangles, and only the fifth ends the loop. Their rows are y
                    // -4, -3 to -2, -1 to 2, 3 to 4 and 5, each centred on x 0.5 and widest (x -4
                    // to 5) in the middle band.
                    if(i==0)
                    {
                        j = -1;
                        k = -4;
                        l = 2;
                        m = -4;
                    }
                    else if(i == 1)
                    {
                        j = -3;
                        k = -3;
                        l = 4;
                        m = -2;
                    }
                    else if(i == 2)
                    {
                        j = -4;
                        k = -1;
                        l = 5;
                        m = 2;
                    }
                    else if (i == 3)
                    {
                        j = -3;
                        k = 3;
                        l = 4;
                        m = 4;
                    }
                    else if (i == 4)
                    {
                        j = -1;
                        k = 5;
                        l = 2;
                        m = 5;
                        i = -2;
                    }
                }

                // Same rotation mapping as in getTileOccupierArea.
                if (rotBlockID == 0)
                {
                    saveIntVector[0] = j;
                    saveIntVector[1] = k;
                    saveIntVector[2] = l;
                    saveIntVector[3] = m;
                }
                else if (rotBlockID == 1)
                {
                    saveIntVector[0] = -m;
                    saveIntVector[1] = j;
                    saveIntVector[2] = -k;
                    saveIntVector[3] = l;
                }
                else if (rotBlockID == 2)
                {
                    saveIntVector[0] = -l;
                    saveIntVector[1] = -m;
                    saveIntVector[2] = -j;
                    saveIntVector[3] = -k;
                }
                else if (rotBlockID == 3)
                {
                    saveIntVector[0] = k;
                    saveIntVector[1] = -l;
                    saveIntVector[2] = m;
                    saveIntVector[3] = -j;
                }
                
                addArea.Add(saveIntVector);

                i++;
            }
        }
        return addArea;
    }

    /// <summary>
    /// Adds one to every cell of the block's first-set footprint, placed around the anchor at row
    /// indexInGrid_y, column indexInGrid_x. The array is indexed [y, x], so dimension 0 is height
    /// and dimension 1 is width. Counts rather than flags let footprints of several blocks overlap
    /// on one cell.
    /// </summary>
    public static void placeBuildPreventers_in_2DArray_all(byte[,] buildingPreventer_Bool2DArray, short blockInt, byte indexInGrid_y, byte indexInGrid_x)
    {
        List<int[]> getTileArea = StaticMethods_ShipBuilder_BuildPreventers.getTileOccupierArea(blockInt);

        for (int i = 0; i < getTileArea.Count; ++i)
        {
            // j walks x from min to max and k walks y, both inclusive. So {0,1,0,2} at anchor x 5,
            // y 5 touches [6,5] and [7,5].
            for (int j = getTileArea[i][0]; j <= getTileArea[i][2]; j++)
            {
                for (int k = getTileArea[i][1]; k <= getTileArea[i][3]; k++)
                {
                    // Offsets beyond any edge are skipped one cell at a time, so a block near the
                    // border still marks the part of its footprint that lies inside.
                    if (indexInGrid_x + j >= 0 && indexInGrid_y + k >= 0 && indexInGrid_x + j < buildingPreventer_Bool2DArray.GetLength(1) && indexInGrid_y + k < buildingPreventer_Bool2DArray.GetLength(0))
                    {
                        buildingPreventer_Bool2DArray[indexInGrid_y + k, indexInGrid_x + j]++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same walk as placeBuildPreventers_in_2DArray_all, but with the special footprint and the
    /// special array.
    /// </summary>
    public static void placeBuildPreventers_in_2DArray_special(byte[,] buildingPreventer_Bool2DArray_special, short blockInt, byte indexInGrid_y, byte indexInGrid_x)
    {
        List<int[]> getTileArea = StaticMethods_ShipBuilder_BuildPreventers.getSpecialTileOccupierArea(blockInt);

        for (int i = 0; i < getTileArea.Count; ++i)
        {
            for (int j = getTileArea[i][0]; j <= getTileArea[i][2]; j++)
            {
                for (int k = getTileArea[i][1]; k <= getTileArea[i][3]; k++)
                {
                    // Same per-cell edge check as in the first placement method.
                    if (indexInGrid_x + j >= 0 && indexInGrid_y + k >= 0 && indexInGrid_x + j < buildingPreventer_Bool2DArray_special.GetLength(1) && indexInGrid_y + k < buildingPreventer_Bool2DArray_special.GetLength(0))
                    {
                        buildingPreventer_Bool2DArray_special[indexInGrid_y + k, indexInGrid_x + j]++;
                    }
                }
            }
        }
    }
}
