/*
 * Helpers for a ship-building grid where each cell holds a short block value: the value divided by
 * ten is the block id and its last digit is a rotation from 0 to 3. Rotating and flipping rewrite
 * only that digit, and for handed shapes they also swap the id for its left or right twin. The
 * mirror-index method works out where a block lands across a mirror line chosen by a step number.
 * A 2x2 fixture spans a main cell plus three filler cells, and three offset helpers derive their
 * positions from the rotation digit; clearing fillers, bounds checks and the lookup from a filler
 * back to its main cell all use those offsets. Grid arrays are indexed [y, x], while IndexInGrid
 * is built as (x, y).
 */
using Heathen.Steamworks;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Declares no fields, so no state is carried between calls; each method works only from its
/// arguments and static lookups on other types.
/// </summary>
public class ShipBuilder_StaticMethods
{
    /// <summary>
    /// Turns a block a quarter step by rewriting only its last digit. Clockwise runs 0, 1, 2, 3 and
    /// back to 0, and counter-clockwise runs the other way. Example: 153 clockwise gives 150, and
    /// 150 counter-clockwise gives 153.
    /// </summary>
    public static short rotateBlockInt(short blockInt, bool isRotateClockwise)
    {
        // used decimal part of the blockId (last digit) to determine rotation
        int decimalPart = (blockInt % 10);
        // Stays 0 when the digit is outside 0 to 3, so such input comes back with rotation 0.
        int changePart = 0;
        // Clockwise adds one modulo four, so four clockwise calls return the original value.
        if (isRotateClockwise)
        {
           
           if (decimalPart == 0) { changePart = 1; }
            
           else if (decimalPart == 1) changePart = 2;
      
            else if (decimalPart == 2) changePart = 3;

          else  if (decimalPart == 3) changePart = 0;
            
        }
        else
        {
            // Counter-clockwise subtracts one modulo four and exactly undoes one clockwise call.
            if (decimalPart == 0) { changePart = 3; }
            else if (decimalPart == 1) changePart = 0;
            else if (decimalPart == 2) changePart = 1;
            else if (decimalPart == 3) changePart = 2;

        }
        // Integer division followed by multiplying by ten drops the old digit before the new
        // rotation is added; e.g. 153 / 10 * 10 = 150.
        return (short)((blockInt / 10 * 10) + changePart);
    }

    /// <summary>
    /// Mirrors a block's orientation by sorting its id into one of three groups, each with its own
    /// digit map; ids in no group come back unchanged. Running this and flipBlockIntHorizontal one
    /// after the other gives the same value as two rotateBlockInt calls in every group. Each pair
    /// of maps adds two to the rotation modulo four, and handed ids are swapped twice, which
    /// returns them to the original id.
    /// </summary>
    public static short flipBlockIntVertical(short blockInt)
    {
        // used decimal part of the blockId (last digit) to determine rotation
        int decimalPart = (blockInt % 10);
        // Left at 0 for a digit outside 0 to 3, so such input is mapped to rotation 0 of the
        // matched id.
        int changePart = 0;

        // Handed shapes whose mirror image is a different id: the regular and armored left/right
        // pairs and the two side-mounted weapon slots.
        if (blockInt / 10 == BlockSettings.regular_bigGradualSlopedBlock_right ||
            blockInt / 10 == BlockSettings.regular_bigGradualSlopedBlock_left ||
            blockInt / 10 == BlockSettings.regular_smallGradualSlopedBlock_right ||
            blockInt / 10 == BlockSettings.regular_smallGradualSlopedBlock_left ||
            blockInt / 10 == BlockSettings.regular_halfBlockWithSlopedCorner_left ||
            blockInt / 10 == BlockSettings.regular_halfBlockWithSlopedCorner_right ||
            blockInt / 10 == BlockSettings.regular_diagonalBlockSteep_right ||
            blockInt / 10 == BlockSettings.regular_diagonalBlockSteep_left ||
            blockInt / 10 == BlockSettings.regular_LShapedBlockWithSlopedCorner_left ||
            blockInt / 10 == BlockSettings.regular_LShapedBlockWithSlopedCorner_right ||
            blockInt / 10 == BlockSettings.regular_flexingArm_right ||
            blockInt / 10 == BlockSettings.regular_flexingArm_left ||
            blockInt / 10 == BlockSettings.regular_halfBlockHalfDiagonal_right ||
            blockInt / 10 == BlockSettings.regular_halfBlockHalfDiagonal_left ||

            blockInt / 10 == BlockSettings.armored_bigGradualSlopedBlock_right ||
            blockInt / 10 == BlockSettings.armored_bigGradualSlopedBlock_left ||
            blockInt / 10 == BlockSettings.armored_smallGradualSlopedBlock_right ||
            blockInt / 10 == BlockSettings.armored_smallGradualSlopedBlock_left ||
            blockInt / 10 == BlockSettings.armored_halfBlockWithSlopedCorner_left ||
            blockInt / 10 == BlockSettings.armored_halfBlockWithSlopedCorner_right ||
            blockInt / 10 == BlockSettings.armored_diagonalBlockSteep_right ||
            blockInt / 10 == BlockSettings.armored_diagonalBlockSteep_left ||
            blockInt / 10 == BlockSettings.armored_LShapedBlockWithSlopedCorner_left ||
            blockInt / 10 == BlockSettings.armored_LShapedBlockWithSlopedCorner_right ||
            blockInt / 10 == BlockSettings.armored_flexingArm_right ||
            blockInt / 10 == BlockSettings.armored_flexingArm_left ||
            blockInt / 10 == BlockSettings.armored_halfBlockHalfDiagonal_right ||
            blockInt / 10 == BlockSettings.armored_halfBlockHalfDiagonal_left ||

            blockInt / 10 == BlockSettings.weaponSlot_sideMounted_left_topLeft_main ||
             blockInt / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)

        {
            // For a vertical mirror of handed shapes, rotations 0 and 2 are kept and 1 and 3 are
            // swapped; e.g. rotation 1 becomes 3.
            if (decimalPart == 0) { changePart = 0; }
            else if (decimalPart == 1) changePart = 3;

            else if (decimalPart == 2) changePart = 2;

            else if (decimalPart == 3) changePart = 1;

            // Each id maps to its twin, so a second flip restores the original id. Example:
            // regular_bigGradualSlopedBlock_right with rotation 1 becomes
            // regular_bigGradualSlopedBlock_left with rotation 3. The order of these checks has no
            // effect because each branch tests one exact id.
            if (blockInt / 10 == BlockSettings.regular_bigGradualSlopedBlock_right)
                return (short)(BlockSettings.regular_bigGradualSlopedBlock_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_bigGradualSlopedBlock_left)
                return (short)(BlockSettings.regular_bigGradualSlopedBlock_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_smallGradualSlopedBlock_right)
                return (short)(BlockSettings.regular_smallGradualSlopedBlock_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_smallGradualSlopedBlock_left)
                return (short)(BlockSettings.regular_smallGradualSlopedBlock_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_halfBlockWithSlopedCorner_left)
                return (short)(BlockSettings.regular_halfBlockWithSlopedCorner_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_halfBlockWithSlopedCorner_right)
                return (short)(BlockSettings.regular_halfBlockWithSlopedCorner_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_diagonalBlockSteep_right)
                return (short)(BlockSettings.regular_diagonalBlockSteep_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_diagonalBlockSteep_left)
                return (short)(BlockSettings.regular_diagonalBlockSteep_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_flexingArm_right)
                return (short)(BlockSettings.regular_flexingArm_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_flexingArm_left)
                return (short)(BlockSettings.regular_flexingArm_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_halfBlockHalfDiagonal_right)
                return (short)(BlockSettings.regular_halfBlockHalfDiagonal_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_halfBlockHalfDiagonal_left)
                return (short)(BlockSettings.regular_halfBlockHalfDiagonal_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_LShapedBlockWithSlopedCorner_left)
                return (short)(BlockSettings.regular_LShapedBlockWithSlopedCorner_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_LShapedBlockWithSlopedCorner_right)
                return (short)(BlockSettings.regular_LShapedBlockWithSlopedCorner_left * 10 + changePart);

            else if (blockInt / 10 == BlockSettings.armored_bigGradualSlopedBlock_right)
                return (short)(BlockSettings.armored_bigGradualSlopedBlock_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_bigGradualSlopedBlock_left)
                return (short)(BlockSettings.armored_bigGradualSlopedBlock_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_smallGradualSlopedBlock_right)
                return (short)(BlockSettings.armored_smallGradualSlopedBlock_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_smallGradualSlopedBlock_left)
                return (short)(BlockSettings.armored_smallGradualSlopedBlock_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_halfBlockWithSlopedCorner_left)
                return (short)(BlockSettings.armored_halfBlockWithSlopedCorner_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_halfBlockWithSlopedCorner_right)
                return (short)(BlockSettings.armored_halfBlockWithSlopedCorner_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_diagonalBlockSteep_right)
                return (short)(BlockSettings.armored_diagonalBlockSteep_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_diagonalBlockSteep_left)
                return (short)(BlockSettings.armored_diagonalBlockSteep_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_flexingArm_right)
                return (short)(BlockSettings.armored_flexingArm_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_flexingArm_left)
                return (short)(BlockSettings.armored_flexingArm_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_halfBlockHalfDiagonal_right)
                return (short)(BlockSettings.armored_halfBlockHalfDiagonal_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_halfBlockHalfDiagonal_left)
                return (short)(BlockSettings.armored_halfBlockHalfDiagonal_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_LShapedBlockWithSlopedCorner_left)
                return (short)(BlockSettings.armored_LShapedBlockWithSlopedCorner_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_LShapedBlockWithSlopedCorner_right)
                return (short)(BlockSettings.armored_LShapedBlockWithSlopedCorner_left * 10 + changePart);

            else if (blockInt / 10 == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) {
                // Side-mounted weapon slots are swapped by their main-cell id; only this one
                // returned value changes, and no filler cells are touched here.
                return (short)(BlockSettings.weaponSlot_sideMounted_right_topLeft_main * 10 + changePart);
            }
            else if (blockInt / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main) {
                return (short)(BlockSettings.weaponSlot_sideMounted_left_topLeft_main * 10 + changePart);
            }
        }
        else if (blockInt / 10 == BlockSettings.regular_slopedBlock ||
            blockInt / 10 == BlockSettings.regular_quarterBlock ||
            blockInt / 10 == BlockSettings.regular_slopedQuarterBlock ||
            blockInt / 10 == BlockSettings.regular_blockWithSlopedCorner ||
            blockInt / 10 == BlockSettings.regular_diagonalBlockFat ||
            blockInt / 10 == BlockSettings.regular_diagonalBlockThin ||
            blockInt / 10 == BlockSettings.regular_LshapedBlock

            || blockInt / 10 == BlockSettings.armored_slopedBlock ||
            blockInt / 10 == BlockSettings.armored_quarterBlock ||
            blockInt / 10 == BlockSettings.armored_quarterBlock ||
            blockInt / 10 == BlockSettings.armored_slopedQuarterBlock ||
            blockInt / 10 == BlockSettings.armored_blockWithSlopedCorner ||
            blockInt / 10 == BlockSettings.armored_diagonalBlockFat ||
            blockInt / 10 == BlockSettings.armored_diagonalBlockThin ||

            blockInt / 10 == BlockSettings.armored_LshapedBlock
            )
        {
            // Shapes with no handed twin keep their id and swap rotations in pairs, 0 with 1 and 2
            // with 3, so a second vertical flip restores the input.
            if (decimalPart == 0) { changePart = 1; }
            
           else if (decimalPart == 1) changePart = 0;

            else if (decimalPart == 2) changePart = 3;

           else if (decimalPart == 3) changePart = 2;
            // The id part is kept; e.g. rotation 2 becomes rotation 3 of the same shape.
            return (short)((blockInt / 10 * 10) + changePart);
        } else if (blockInt / 10 == BlockSettings.regular_halfBlock 
            || blockInt / 10 == BlockSettings.armored_halfBlock 
            || blockInt / 10 == BlockSettings.smallThruster
            || blockInt / 10 == BlockSettings.bigThruster_baseLeft_main
            || blockInt / 10 == BlockSettings.weaponSlot_topMounted_topLeft_main ||
            blockInt / 10 == BlockSettings.shieldGenerator_topLeft_main

            ) {
            // Half blocks, thrusters, top-mounted weapon slots and shield generators keep their id
            // but use the handed group's digit map: 0 and 2 stay, and 1 and 3 swap.
            if (decimalPart == 0) { changePart = 0; }
            else if (decimalPart == 1) changePart = 3;

            else if (decimalPart == 2) changePart = 2;

            else if (decimalPart == 3) changePart = 1;

            return (short)(blockInt / 10 * 10 + changePart);
        }
        // Ids outside the three groups are returned unchanged, rotation digit included.
        return blockInt;
    }

    /// <summary>
    /// Uses the same three groups as flipBlockIntVertical, with digit maps for the other axis;
    /// handed ids are swapped to their twin in the same way. Every map here is its own inverse, so
    /// two horizontal flips return the input.
    /// </summary>
    public static short flipBlockIntHorizontal(short blockInt)
    {
        // used decimal part of the blockId (last digit) to determine rotation
        int decimalPart = (blockInt % 10);
        // As in the vertical flip, a digit outside 0 to 3 ends up as rotation 0.
        int changePart = 0;

        // This id list matches the one in flipBlockIntVertical. Keeping the two lists equal is
        // what makes a horizontal flip plus a vertical flip equal a half turn for each listed id.
        if (blockInt / 10 == BlockSettings.regular_bigGradualSlopedBlock_right ||
            blockInt / 10 == BlockSettings.regular_bigGradualSlopedBlock_left ||
            blockInt / 10 == BlockSettings.regular_smallGradualSlopedBlock_right ||
            blockInt / 10 == BlockSettings.regular_smallGradualSlopedBlock_left ||
            blockInt / 10 == BlockSettings.regular_halfBlockWithSlopedCorner_left ||
            blockInt / 10 == BlockSettings.regular_halfBlockWithSlopedCorner_right ||
            blockInt / 10 == BlockSettings.regular_diagonalBlockSteep_right ||
            blockInt / 10 == BlockSettings.regular_diagonalBlockSteep_left ||
            blockInt / 10 == BlockSettings.regular_LShapedBlockWithSlopedCorner_left ||
            blockInt / 10 == BlockSettings.regular_LShapedBlockWithSlopedCorner_right ||
            blockInt / 10 == BlockSettings.regular_flexingArm_right ||
            blockInt / 10 == BlockSettings.regular_flexingArm_left ||
            blockInt / 10 == BlockSettings.regular_halfBlockHalfDiagonal_right ||
            blockInt / 10 == BlockSettings.regular_halfBlockHalfDiagonal_left ||


            blockInt / 10 == BlockSettings.armored_bigGradualSlopedBlock_right ||
            blockInt / 10 == BlockSettings.armored_bigGradualSlopedBlock_left ||
            blockInt / 10 == BlockSettings.armored_smallGradualSlopedBlock_right ||
            blockInt / 10 == BlockSettings.armored_smallGradualSlopedBlock_left ||
            blockInt / 10 == BlockSettings.armored_halfBlockWithSlopedCorner_left ||
            blockInt / 10 == BlockSettings.armored_halfBlockWithSlopedCorner_right ||
            blockInt / 10 == BlockSettings.armored_diagonalBlockSteep_right ||
            blockInt / 10 == BlockSettings.armored_diagonalBlockSteep_left ||
            blockInt / 10 == BlockSettings.armored_LShapedBlockWithSlopedCorner_left ||
            blockInt / 10 == BlockSettings.armored_LShapedBlockWithSlopedCorner_right ||
            blockInt / 10 == BlockSettings.armored_flexingArm_right ||
            blockInt / 10 == BlockSettings.armored_flexingArm_left ||
            blockInt / 10 == BlockSettings.armored_halfBlockHalfDiagonal_right ||
            blockInt / 10 == BlockSettings.armored_halfBlockHalfDiagonal_left ||

            blockInt / 10 == BlockSettings.weaponSlot_sideMounted_left_topLeft_main ||
             blockInt / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
        {
            // For a horizontal mirror of handed shapes, 0 and 2 swap while 1 and 3 are kept, the
            // opposite pair from the vertical map; e.g. rotation 0 becomes 2.
            if (decimalPart == 0) { changePart = 2; }
            else if (decimalPart == 1) changePart = 1;
            else if (decimalPart == 2) changePart = 0;
            else if (decimalPart == 3) changePart = 3;

            // Twin ids are chosen exactly as in the vertical flip, so only the rotation map
            // differs between the two axes.
            if (blockInt / 10 == BlockSettings.regular_bigGradualSlopedBlock_right)
                return (short)(BlockSettings.regular_bigGradualSlopedBlock_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_bigGradualSlopedBlock_left)
                return (short)(BlockSettings.regular_bigGradualSlopedBlock_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_smallGradualSlopedBlock_right)
                return (short)(BlockSettings.regular_smallGradualSlopedBlock_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_smallGradualSlopedBlock_left)
                return (short)(BlockSettings.regular_smallGradualSlopedBlock_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_halfBlockWithSlopedCorner_left)
                return (short)(BlockSettings.regular_halfBlockWithSlopedCorner_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_halfBlockWithSlopedCorner_right)
                return (short)(BlockSettings.regular_halfBlockWithSlopedCorner_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_diagonalBlockSteep_right)
                return (short)(BlockSettings.regular_diagonalBlockSteep_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_diagonalBlockSteep_left)
                return (short)(BlockSettings.regular_diagonalBlockSteep_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_flexingArm_right)
                return (short)(BlockSettings.regular_flexingArm_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_flexingArm_left)
                return (short)(BlockSettings.regular_flexingArm_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_halfBlockHalfDiagonal_right)
                return (short)(BlockSettings.regular_halfBlockHalfDiagonal_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_halfBlockHalfDiagonal_left)
                return (short)(BlockSettings.regular_halfBlockHalfDiagonal_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_LShapedBlockWithSlopedCorner_left)
                return (short)(BlockSettings.regular_LShapedBlockWithSlopedCorner_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.regular_LShapedBlockWithSlopedCorner_right)
                return (short)(BlockSettings.regular_LShapedBlockWithSlopedCorner_left * 10 + changePart);

            else if (blockInt / 10 == BlockSettings.armored_bigGradualSlopedBlock_right)
                return (short)(BlockSettings.armored_bigGradualSlopedBlock_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_bigGradualSlopedBlock_left)
                return (short)(BlockSettings.armored_bigGradualSlopedBlock_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_smallGradualSlopedBlock_right)
                return (short)(BlockSettings.armored_smallGradualSlopedBlock_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_smallGradualSlopedBlock_left)
                return (short)(BlockSettings.armored_smallGradualSlopedBlock_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_halfBlockWithSlopedCorner_left)
                return (short)(BlockSettings.armored_halfBlockWithSlopedCorner_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_halfBlockWithSlopedCorner_right)
                return (short)(BlockSettings.armored_halfBlockWithSlopedCorner_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_diagonalBlockSteep_right)
                return (short)(BlockSettings.armored_diagonalBlockSteep_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_diagonalBlockSteep_left)
                return (short)(BlockSettings.armored_diagonalBlockSteep_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_flexingArm_right)
                return (short)(BlockSettings.armored_flexingArm_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_flexingArm_left)
                return (short)(BlockSettings.armored_flexingArm_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_halfBlockHalfDiagonal_right)
                return (short)(BlockSettings.armored_halfBlockHalfDiagonal_left * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_halfBlockHalfDiagonal_left)
                return (short)(BlockSettings.armored_halfBlockHalfDiagonal_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_LShapedBlockWithSlopedCorner_left)
                return (short)(BlockSettings.armored_LShapedBlockWithSlopedCorner_right * 10 + changePart);
            else if (blockInt / 10 == BlockSettings.armored_LShapedBlockWithSlopedCorner_right)
                return (short)(BlockSettings.armored_LShapedBlockWithSlopedCorner_left * 10 + changePart);

            else if (blockInt / 10 == BlockSettings.weaponSlot_sideMounted_left_topLeft_main)
            {
                // Side-mounted weapon slots swap left and right on this axis too, by their
                // main-cell id.
                return (short)(BlockSettings.weaponSlot_sideMounted_right_topLeft_main * 10 + changePart);
            }
            else if (blockInt / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
            {
                return (short)(BlockSettings.weaponSlot_sideMounted_left_topLeft_main * 10 + changePart);
            }
        }
        else if (blockInt / 10 == BlockSettings.regular_slopedBlock ||
            blockInt / 10 == BlockSettings.regular_quarterBlock ||
            blockInt / 10 == BlockSettings.regular_slopedQuarterBlock ||
            blockInt / 10 == BlockSettings.regular_blockWithSlopedCorner ||
            blockInt / 10 == BlockSettings.regular_diagonalBlockFat ||
            blockInt / 10 == BlockSettings.regular_diagonalBlockThin ||
            blockInt / 10 == BlockSettings.regular_LshapedBlock

            || blockInt / 10 == BlockSettings.armored_slopedBlock ||
            blockInt / 10 == BlockSettings.armored_quarterBlock ||
            blockInt / 10 == BlockSettings.armored_quarterBlock ||
            blockInt / 10 == BlockSettings.armored_slopedQuarterBlock ||
            blockInt / 10 == BlockSettings.armored_blockWithSlopedCorner ||
            blockInt / 10 == BlockSettings.armored_diagonalBlockFat ||
            blockInt / 10 == BlockSettings.armored_diagonalBlockThin ||

            blockInt / 10 == BlockSettings.armored_LshapedBlock
            )
        {
            // Symmetric shapes swap 0 with 3 and 1 with 2. Combined with the vertical map this
            // turns 0 into 2 and 1 into 3, which is a half turn.
            if (decimalPart == 0) { changePart = 3; }
            else if (decimalPart == 1) changePart = 2;

            else if (decimalPart == 2) changePart = 1;

            else if (decimalPart == 3) changePart = 0;
            // Keeps the id; e.g. rotation 1 becomes rotation 2.
            return (short)((blockInt / 10 * 10) + changePart);
        }
        else if (blockInt / 10 == BlockSettings.regular_halfBlock
            || blockInt / 10 == BlockSettings.armored_halfBlock
            || blockInt / 10 == BlockSettings.smallThruster
            || blockInt / 10 == BlockSettings.bigThruster_baseLeft_main
            || blockInt / 10 == BlockSettings.weaponSlot_topMounted_topLeft_main ||
            blockInt / 10 == BlockSettings.shieldGenerator_topLeft_main

            )
        {
            // Same digit map as the handed group on this axis (0 and 2 swapped, 1 and 3 kept), but
            // without an id swap.
            if (decimalPart == 0) { changePart = 2; }
         else   if (decimalPart == 1) changePart = 1;

            else if (decimalPart == 2) changePart = 0;

          else  if (decimalPart == 3) changePart = 3;

            return (short)(blockInt / 10 * 10 + changePart);
        }
        // Unlisted ids fall through unchanged.
        return blockInt;
    }

    public bool checkIfBlockCanBePlaced(short[][] shipIntArray, short blockInt, byte index_y, byte index_x)
    {
        if (blockInt == BlockSettings.empty)
        {
            return false;
        }
        if (index_y >= shipIntArray.Length || index_x >= shipIntArray[index_y].Length)
        {
            return false;
        }

        return false;
    }

    public bool checkIfBlockCanBePlaced_previewArray(short[,] shipIntArray, short blockInt, byte indexInGrix_y, byte indexInGrix_x)
    {
        return false;
    }

    public void placeBlockInGrid(short[,] shipIntArray, short blockInt, byte indexInGrix_y, byte indexInGrix_x)
    {
    }

    public void placeBlockInGrid_previewArray(short[,] shipIntArray, short blockInt, byte indexInGrix_y, byte indexInGrix_x)
    {

    }

    public void updateTileOccupiers(short[,] shipIntArray)
    {
      
    }

    public void updateGridCellsSpecialTileOccupiers(short[,] specialBlocksTileOccupierArray)
    {
        
    }

    public void updateSpecialTileOccupiers(short[,] specialBlocksTileOccupierArray, short[,] shipIntArray)
    {
       
    }


    public bool isGridAreaEmpty(short[,] shipIntArray, short blockInt, byte indexInGrix_y, byte indexInGrix_x)
    {
        return true;
    }

    /// <summary>
    /// Finds the block whose occupied area covers the cell (buildPreventerIndex_x,
    /// buildPreventerIndex_y). It scans every cell whose id
    /// StaticMethods_ShipBuilder_BuildPreventers reports as having tile occupiers and tests each of
    /// that block's areas. The loops use j as x and k as y and read shipIntArray[k, j]. The first
    /// match is returned as IndexInGrid(j, k), or null if nothing covers the cell. The cost grows
    /// with the number of cells times the area sizes.
    /// </summary>
    public static IndexInGrid findBuildPreventerOriginBlock(short[,] shipIntArray,
        byte buildPreventerIndex_y, byte buildPreventerIndex_x
    )
    {
        for (int j = 0; j < shipIntArray.GetLength(0); j++)
        {
            for (int k = 0; k < shipIntArray.GetLength(1); k++)
            {
                // Only the id part is tested here, while the area lookup below receives the full
                // value including the rotation digit.
                if (StaticMethods_ShipBuilder_BuildPreventers.isGotTileOccupiers((short)(shipIntArray[k, j] / 10)))
                {
                   

                    // Each int[] is read as inclusive offsets {minX, minY, maxX, maxY} from the
                    // origin cell: the range from [0] to [2] is added to j, and the range from [1]
                    // to [3] is added to k.
                    List<int[]> occupierTileAreaArrays = StaticMethods_ShipBuilder_BuildPreventers.getTileOccupierArea(shipIntArray[k, j]);
                    for (int de = 0; de < occupierTileAreaArrays.Count; de++)
                    {
                        // Example: area {-1, 0, 1, 2} at origin x = 4, y = 5 covers x 3 to 5 and y
                        // 5 to 7, so a target at x = 5, y = 6 returns (4, 5).
                        for (int q = occupierTileAreaArrays[de][0]; q <= occupierTileAreaArrays[de][2]; q++)
                        {
                           
                            for (int y = occupierTileAreaArrays[de][1]; y <= occupierTileAreaArrays[de][3]; y++)
                            {
                                // Covered cells outside the grid are skipped, so an area reaching
                                // past an edge can still match the cells that lie inside it.
                                if (j + q >= 0
                                && k + y >= 0 && j + q < shipIntArray.GetLength(0) && k + y < shipIntArray.GetLength(1))
                                {
                                    if (j + q == buildPreventerIndex_x && k + y == buildPreventerIndex_y)
                                    {
                                        // The first origin in scan order wins. Where areas
                                        // overlap, the one with the lower x, then the lower y, is
                                        // returned.
                                        return new IndexInGrid(j, k);
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
        // No block covers the cell, so callers must handle a null result.
        return null;
    }

    /// <summary>
    /// Computes where a cell lands when mirrored across a line set by selectedMirrorStep s, with h
    /// = s / 2. When isVertical is true the x coordinate is mirrored; otherwise y is. For
    /// single-cell blocks the mirrored coordinate is s + 1 - c in both parity cases. An even s puts
    /// the line on the boundary between cells h and h + 1, and an odd s puts it through the centre
    /// of cell h + 1.
    /// </summary>
    public static IndexInGrid getMirroredIndex(IndexInGrid currentIndex, short blockInt, bool isVertical, int selectedMirrorStep)
    {
        // Starts as a copy of the input position, so the early returns below hand back an
        // unchanged location as a separate instance.
        IndexInGrid mirroredIndex = new IndexInGrid(currentIndex.index_x, currentIndex.index_y);

        // A 2x2 fixture needs the main cell of the mirrored footprint, not the mirror of the old
        // main cell. The footprint extends from the main cell in a direction set by the rotation
        // digit.
        if (BlockSettings.isShipFixture2x2(blockInt / 10))
        {
            // When written in terms of s, both parity branches reduce to the same formulas: the
            // even branch has h = s / 2, and the odd branch adds one where h = (s - 1) / 2.
            if ((selectedMirrorStep & 1) == 0)
            {
                if (isVertical)
                {
                    if (blockInt % 10 == 0)
                    {
                        // Rotation 0 spans x to x + 1, which mirrors to s - x through s + 1 - x.
                        // Because the vertical flip keeps rotation 0 for these ids, the main cell
                        // stays the left one. Example: s = 6, x = 2 gives 4, so the footprint 2 to
                        // 3 becomes 4 to 5.
                        mirroredIndex = new IndexInGrid(((selectedMirrorStep / 2) + 1) - (currentIndex.index_x - (selectedMirrorStep / 2)) - 1, currentIndex.index_y);
                    }
                    else if (blockInt % 10 == 1)
                    {
                        // Rotation 1 spans x - 1 to x and y to y + 1. After the flip to rotation
                        // 3, the main cell is the left end of the mirrored span and the lower row,
                        // hence s + 1 - x and y + 1.
                        mirroredIndex = new IndexInGrid(((selectedMirrorStep / 2) + 1) - (currentIndex.index_x - (selectedMirrorStep / 2)), currentIndex.index_y + 1);
                    }
                    else if (blockInt % 10 == 2)
                    {
                        // Rotation 2 spans x - 1 to x with the main cell on the right. Rotation 2
                        // is kept, and the mirrored right end is s + 2 - x.
                        mirroredIndex = new IndexInGrid(((selectedMirrorStep / 2) + 1) - (currentIndex.index_x - (selectedMirrorStep / 2)) + 1, currentIndex.index_y);
                    }
                    else if (blockInt % 10 == 3)
                    {
                        // Rotation 3 spans x to x + 1 and y - 1 to y. As rotation 1, the main cell
                        // is the right end s + 1 - x and the upper row y - 1.
                        mirroredIndex = new IndexInGrid(((selectedMirrorStep / 2) + 1) - (currentIndex.index_x - (selectedMirrorStep / 2)), currentIndex.index_y - 1);
                    }

                }
                else
                {
                    // Mirroring y for rotation 0 maps rows y to y + 1 onto s - y through s + 1 -
                    // y. As rotation 2, which is the horizontal flip's map for these ids, the main
                    // cell is the bottom-right corner, hence x + 1 and s + 1 - y.
                    if (blockInt % 10 == 0)
                    {
                        mirroredIndex = new IndexInGrid(currentIndex.index_x + 1, ((selectedMirrorStep / 2) + 1) - (currentIndex.index_y - (selectedMirrorStep / 2)));
                    }
                    else if (blockInt % 10 == 1)
                    {
                        // Rotation 1 is kept on this axis, so only the top row moves, to s - y.
                        mirroredIndex = new IndexInGrid(currentIndex.index_x, ((selectedMirrorStep / 2) + 1) - (currentIndex.index_y - (selectedMirrorStep / 2)) - 1);
                    }
                    else if (blockInt % 10 == 2)
                    {
                        // Rotation 2 spans x - 1 to x and y - 1 to y, and it becomes rotation 0.
                        // Its main cell is then the top-left corner: x - 1 and s + 1 - y.
                        mirroredIndex = new IndexInGrid(currentIndex.index_x - 1, ((selectedMirrorStep / 2) + 1) - (currentIndex.index_y - (selectedMirrorStep / 2)));
                    }
                    else if (blockInt % 10 == 3)
                    {
                        // Rotation 3 is kept, with its main cell on the lower row, which mirrors
                        // to s + 2 - y.
                        mirroredIndex = new IndexInGrid(currentIndex.index_x, ((selectedMirrorStep / 2) + 1) - (currentIndex.index_y - (selectedMirrorStep / 2)) + 1);
                    }
                }
            }
            else
            {
                // The extra + 1 and + 2 terms make up for h being (s - 1) / 2 when s is odd, so
                // each case equals its even-branch counterpart in s.
                if (isVertical)
                {
                    if (blockInt % 10 == 0)
                    {
                        // Example: s = 5, rotation 0, x = 1 gives 3 - (1 - 2) = 4, and the
                        // footprint 1 to 2 becomes 4 to 5.
                        mirroredIndex = new IndexInGrid(((selectedMirrorStep / 2) + 1) - (currentIndex.index_x - (selectedMirrorStep / 2)), currentIndex.index_y);
                    }
                    else if (blockInt % 10 == 1)
                    {
                        mirroredIndex = new IndexInGrid(((selectedMirrorStep / 2) + 1) - (currentIndex.index_x - (selectedMirrorStep / 2)) + 1, currentIndex.index_y + 1);
                    }
                    else if (blockInt % 10 == 2)
                    {
                        mirroredIndex = new IndexInGrid(((selectedMirrorStep / 2) + 1) - (currentIndex.index_x - (selectedMirrorStep / 2)) + 2, currentIndex.index_y);
                    }
                    else if (blockInt % 10 == 3)
                    {
                        mirroredIndex = new IndexInGrid(((selectedMirrorStep / 2) + 1) - (currentIndex.index_x - (selectedMirrorStep / 2)) + 1, currentIndex.index_y - 1);
                    }
                }
                else
                {
                    if (blockInt % 10 == 0)
                    {
                        mirroredIndex = new IndexInGrid(currentIndex.index_x + 1, ((selectedMirrorStep / 2) + 1) - (currentIndex.index_y - (selectedMirrorStep / 2)) + 1);
                    }
                    else if (blockInt % 10 == 1)
                    {
                        mirroredIndex = new IndexInGrid(currentIndex.index_x, ((selectedMirrorStep / 2) + 1) - (currentIndex.index_y - (selectedMirrorStep / 2)));
                    }
                    else if (blockInt % 10 == 2)
                    {
                        mirroredIndex = new IndexInGrid(currentIndex.index_x - 1, ((selectedMirrorStep / 2) + 1) - (currentIndex.index_y - (selectedMirrorStep / 2)) + 1);
                    }
                    else if (blockInt % 10 == 3)
                    {
                        mirroredIndex = new IndexInGrid(currentIndex.index_x, ((selectedMirrorStep / 2) + 1) - (currentIndex.index_y - (selectedMirrorStep / 2)) + 2);
                    }
                }
            }


        }
        else
        {
            // A single-cell block mirrors one coordinate and keeps the other.
            if ((selectedMirrorStep & 1) == 0)
            {
                if (isVertical)
                {

                    // Example: s = 4 (h = 2) sends x = 1 to 4 and x = 2 to 3, which puts the line
                    // between cells 2 and 3.
                    mirroredIndex = new IndexInGrid(((selectedMirrorStep / 2) + 1) - (currentIndex.index_x - (selectedMirrorStep / 2)), currentIndex.index_y);
                }
                else
                {
                    mirroredIndex = new IndexInGrid(currentIndex.index_x, ((selectedMirrorStep / 2) + 1) - (currentIndex.index_y - (selectedMirrorStep / 2)));
                }
            }
            else
            {
                if (isVertical)
                {

                    // A cell on the mirror line maps to itself. The formula below would give the
                    // same value, so this return only skips the arithmetic.
                    if (currentIndex.index_x == (selectedMirrorStep / 2) + 1)
                    {
                        return mirroredIndex;
                    }


                    // Example: s = 5 (h = 2, with the line through cell 3) sends x = 1 to 5 and x
                    // = 4 to 2.
                    mirroredIndex = new IndexInGrid(((selectedMirrorStep / 2) + 1) - (currentIndex.index_x - ((selectedMirrorStep / 2) + 1)), currentIndex.index_y);
                }
                else
                {
                    if (currentIndex.index_y == (selectedMirrorStep / 2) + 1)
                    {
                        return mirroredIndex;
                    }

                    // The same formula is applied to y, with the line through row h + 1.
                    mirroredIndex = new IndexInGrid(currentIndex.index_x, ((selectedMirrorStep / 2) + 1) - (currentIndex.index_y - ((selectedMirrorStep / 2) + 1)));
                }
            }


        }

        return mirroredIndex;
    }




    /// <summary>
    /// Writes BlockSettings.empty into every cell in place, main and filler cells alike. The
    /// inequality test only skips cells that are already empty and does not change the result.
    /// </summary>
    public void removeAllBlocks(short[,] shipIntArray)
    {
        for (int i = 0; i < shipIntArray.GetLength(0); i++)
        {
            for (int j = 0; j < shipIntArray.GetLength(1); j++)
            {
                if (shipIntArray[i, j] != BlockSettings.empty)
                {

                    shipIntArray[i, j] = BlockSettings.empty;
                }
            }
        }
    }




    public void moveAllBlocksUp(short[,] shipIntArray)
    {

    }

    public void moveAllBlocksDown(short[,] shipIntArray)
    {
    }

    public void moveAllBlocksLeft(short[,] shipIntArray)
    {

    }

    public void moveAllBlocksRight(short[,] shipIntArrayy)
    {
    }


    /// <summary>
    /// Clears the three filler cells of the 2x2 block whose main cell is at row i, column j. The
    /// rotation is read from that main cell's last digit, and the main cell itself is left as it
    /// is. Offsets are {x, y}, so [1] is added to i and [0] to j. No bounds check is made, so the
    /// footprint must lie inside the array or a write throws IndexOutOfRangeException.
    /// </summary>
    public static void remove2x2Block_BelongingFillerBlocks(short[,] shipIntArray, int i, int j)
    {
        // For a digit outside 0 to 3 every offset is {0, 0}, so all three writes land on [i, j]
        // and clear the main cell instead.
        int currentRotation = shipIntArray[i, j] % 10;
        int[] topRightPos = getTopRightPosition(currentRotation);
        int[] bottomLeftPos = getBottomLeftPosition(currentRotation);
        int[] bottomRightPos = getBottomRightPosition(currentRotation);
        // Example: rotation 1 at [5, 3] clears [6, 3], [5, 2] and [6, 2].
        shipIntArray[i + topRightPos[1], j + topRightPos[0]] = BlockSettings.empty;
        shipIntArray[i + bottomLeftPos[1], j + bottomLeftPos[0]] = BlockSettings.empty;
        shipIntArray[i + bottomRightPos[1], j + bottomRightPos[0]] = BlockSettings.empty;
    }

    /// <summary>
    /// Returns the {x, y} offset from a 2x2 main cell to its top-right cell. Each rotation step
    /// maps (x, y) to (-y, x), which gives (1, 0), (0, 1), (-1, 0) and (0, -1) for rotations 0 to
    /// 3. Any other value returns {0, 0}, because a new int array starts zeroed.
    /// </summary>
    public static int[] getTopRightPosition(int blockRotation)
    {
        // get the position of the block part that belongs to the original block which is on the top right part

        int[] position = new int[2];
        if (blockRotation == 0)
        {
            position[0] = 1;
            position[1] = 0;
        }
        else if (blockRotation == 1)
        {
            position[0] = 0;
            position[1] = 1;
        }
        else if (blockRotation == 2)
        {
            position[0] = -1;
            position[1] = 0;
        }
        else if (blockRotation == 3)
        {
            position[0] = 0;
            position[1] = -1;
        }

        return position;
    }

    /// <summary>
    /// Applies the same quarter-turn rule as getTopRightPosition, starting from (0, 1). All three
    /// offset helpers must turn together, or the cells of a rotated 2x2 footprint would no longer
    /// sit side by side.
    /// </summary>
    public static int[] getBottomLeftPosition(int blockRotation)
    {
        int[] position = new int[2];
        if (blockRotation == 0)
        {
            position[0] = 0;
            position[1] = 1;
        }
        else if (blockRotation == 1)
        {
            position[0] = -1;
            position[1] = 0;
        }
        else if (blockRotation == 2)
        {
            position[0] = 0;
            position[1] = -1;
        }
        else if (blockRotation == 3)
        {
            position[0] = 1;
            position[1] = 0;
        }

        return position;
    }

    /// <summary>
    /// For rotations 0 to 3 the diagonal cell is the sum of the top-right and bottom-left offsets;
    /// e.g. rotation 2 gives (-1, 0) + (0, -1) = (-1, -1).
    /// </summary>
    public static int[] getBottomRightPosition(int blockRotation)
    {
        int[] position = new int[2];
        if (blockRotation == 0)
        {
            position[0] = 1;
            position[1] = 1;
        }
        else if (blockRotation == 1)
        {
            position[0] = -1;
            position[1] = 1;
        }
        else if (blockRotation == 2)
        {
            position[0] = -1;
            position[1] = -1;
        }
        else if (blockRotation == 3)
        {
            position[0] = 1;
            position[1] = -1;
        }

        return position;
    }




    /// <summary>
    /// Classifies a bare id, without its rotation digit. It returns 1 for a main cell, 2, 3 or 4
    /// for the fillers at the top-right, bottom-left and bottom-right positions of the rotation-0
    /// layout, and 0 for any other id. The numbers 2, 3 and 4 correspond to getTopRightPosition,
    /// getBottomLeftPosition and getBottomRightPosition. bigThruster ids are placed by their
    /// baseLeft, baseRight, endLeft and endRight parts, in that order.
    /// </summary>
    public static int get2x2BlockPosition(int blockID)
    {
        if (blockID == BlockSettings.bigThruster_baseLeft_main ||
            blockID == BlockSettings.bigEngine_topLeft_main ||
              blockID == BlockSettings.weaponSlot_topMounted_topLeft_main ||
               blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main ||
                blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main ||
            blockID == BlockSettings.shieldGenerator_topLeft_main
            )
        {
            return 1;
        }
        else if (blockID == BlockSettings.bigThruster_baseRight_filler ||
blockID == BlockSettings.bigEngine_topRight_filler ||

  blockID == BlockSettings.weaponSlot_topMounted_topRight_filler ||
  blockID == BlockSettings.weaponSlot_sideMounted_left_topRight_filler ||
   blockID == BlockSettings.weaponSlot_sideMounted_right_topRight_filler ||
            blockID == BlockSettings.shieldGenerator_topRight_filler
            )
        {
            return 2;
        }
        else if (blockID == BlockSettings.bigThruster_endLeft_filler ||
blockID == BlockSettings.bigEngine_bottomLeft_filler  ||

    blockID == BlockSettings.weaponSlot_topMounted_bottomLeft_filler ||
    blockID == BlockSettings.weaponSlot_sideMounted_left_bottomLeft_filler ||
     blockID == BlockSettings.weaponSlot_sideMounted_right_bottomLeft_filler ||
            blockID == BlockSettings.shieldGenerator_bottomLeft_filler
            )
        {
            return 3;
        }
        else if (blockID == BlockSettings.bigThruster_endRight_filler ||
blockID == BlockSettings.bigEngine_bottomRight_filler ||
   blockID == BlockSettings.weaponSlot_topMounted_bottomRight_filler ||
   blockID == BlockSettings.weaponSlot_sideMounted_left_bottomRight_filler ||
    blockID == BlockSettings.weaponSlot_sideMounted_right_bottomRight_filler ||
            blockID == BlockSettings.shieldGenerator_bottomRight_filler
            )
        {
            return 4;
        }
        // A result of 0 makes get2x2Block_mainBlockIndex_from_fillerBlockInt return null for this
        // id.
        return 0;
    }

    /// <summary>
    /// For a 2x2 fixture placed at (gridIndex_x, gridIndex_y), checks that its three filler cells
    /// lie within 0 to gridSize - 1 on both axes of a square grid. Any id that isShipFixture2x2
    /// rejects returns true without a check. Example: rotation 2 at x = 0 puts the top-right cell
    /// at x = -1, so the result is false.
    /// </summary>
    public static bool isAllBlockPositionsInsideGrid(short blockInt, byte gridIndex_x, byte gridIndex_y, int gridSize)
    {
        bool isInsideGrid = true;

        if (BlockSettings.isShipFixture2x2(blockInt / 10))
        {
            int[] topRightPos = getTopRightPosition(blockInt % 10);
            int[] bottomLeftPos = getBottomLeftPosition(blockInt % 10);
            int[] bottomRightPos = getBottomRightPosition(blockInt % 10);

            // Offset index 0 is x and index 1 is y, matching how
            // remove2x2Block_BelongingFillerBlocks applies them.
            if (gridIndex_y + topRightPos[1] < 0 || gridIndex_y + topRightPos[1] >= gridSize ||
                gridIndex_x + topRightPos[0] < 0 || gridIndex_x + topRightPos[0] >= gridSize ||
                gridIndex_y + bottomLeftPos[1] < 0 || gridIndex_y + bottomLeftPos[1] >= gridSize ||
                gridIndex_x + bottomLeftPos[0] < 0 || gridIndex_x + bottomLeftPos[0] >= gridSize ||
                gridIndex_y + bottomRightPos[1] < 0 || gridIndex_y + bottomRightPos[1] >= gridSize ||
                gridIndex_x + bottomRightPos[0] < 0 || gridIndex_x + bottomRightPos[0] >= gridSize)
            {
                isInsideGrid = false;
            }
        }

        return isInsideGrid;
    }



    /// <summary>
    /// Given any cell of a 2x2 fixture with its row and column, returns the main cell's position as
    /// IndexInGrid(x, y). Each offset is the negation of that filler's offset from the main cell,
    /// and the rotation is read from the given cell's own last digit. Example: a bottom-right
    /// filler with rotation 1 at y = 5, x = 3 gets offsets x + 1 and y - 1, giving x = 4, y = 4.
    /// From there, getBottomRightPosition(1) = (-1, 1) leads back to (3, 5).
    /// </summary>
    public static IndexInGrid get2x2Block_mainBlockIndex_from_fillerBlockInt(short blockInt, int index_y, int index_x)
    {
        // -99 marks a missing result. It remains when the digit is outside 0 to 3 or when
        // get2x2BlockPosition returns 0, and it leads to the null return.
        int index_y_temp = -99;
        int index_x_temp = -99;
        if (blockInt % 10 == 0)
        {
            // In every rotation, the main cell itself maps to offset (0, 0).
            if (get2x2BlockPosition(blockInt / 10) == 1)
            {
                index_y_temp = 0;
                index_x_temp = 0;
            }
            else if (get2x2BlockPosition(blockInt / 10) == 2)
            {
                // For rotation 0 these offsets undo (1, 0), (0, 1) and (1, 1) from the position
                // helpers.
                index_y_temp = 0;
                index_x_temp = -1;
            }
            else if (get2x2BlockPosition(blockInt / 10) == 3)
            {
                index_y_temp = -1;
                index_x_temp = 0;
            }
            else if (get2x2BlockPosition(blockInt / 10) == 4)
            {
                index_y_temp = -1;
                index_x_temp = -1;
            }
        }
        else if (blockInt % 10 == 1)
        {
            if (get2x2BlockPosition(blockInt / 10) == 1)
            {
                index_y_temp = 0;
                index_x_temp = 0;
            }
            else if (get2x2BlockPosition(blockInt / 10) == 2)
            {
                // For rotation 1 these offsets undo (0, 1), (-1, 0) and (-1, 1).
                index_y_temp = -1;
                index_x_temp = 0;
            }
            else if (get2x2BlockPosition(blockInt / 10) == 3)
            {
                index_y_temp = 0;
                index_x_temp = 1;
            }
            else if (get2x2BlockPosition(blockInt / 10) == 4)
            {
                index_y_temp = -1;
                index_x_temp = 1;
            }
        }
        else if (blockInt % 10 == 2)
        {
            if (get2x2BlockPosition(blockInt / 10) == 1)
            {
                index_y_temp = 0;
                index_x_temp = 0;
            }
            else if (get2x2BlockPosition(blockInt / 10) == 2)
            {
                // For rotation 2 these offsets undo (-1, 0), (0, -1) and (-1, -1).
                index_y_temp = 0;
                index_x_temp = 1;
            }
            else if (get2x2BlockPosition(blockInt / 10) == 3)
            {
                index_y_temp = 1;
                index_x_temp = 0;
            }
            else if (get2x2BlockPosition(blockInt / 10) == 4)
            {
                index_y_temp = 1;
                index_x_temp = 1;
            }
        }
        else if (blockInt % 10 == 3)
        {
            if (get2x2BlockPosition(blockInt / 10) == 1)
            {
                index_y_temp = 0;
                index_x_temp = 0;
            }
            else if (get2x2BlockPosition(blockInt / 10) == 2)
            {
                // For rotation 3 these offsets undo (0, -1), (1, 0) and (1, -1).
                index_y_temp = 1;
                index_x_temp = 0;
            }
            else if (get2x2BlockPosition(blockInt / 10) == 3)
            {
                index_y_temp = 0;
                index_x_temp = -1;
            }
            else if (get2x2BlockPosition(blockInt / 10) == 4)
            {
                index_y_temp = 1;
                index_x_temp = -1;
            }
        }

        if (index_y_temp == -99 || index_x_temp == -99)
        {
            return null;
        }
        // The constructor takes x first and then y, while this method's parameters take y first.
        return new IndexInGrid(index_x_temp + index_x, index_y_temp + index_y);
    }
}
