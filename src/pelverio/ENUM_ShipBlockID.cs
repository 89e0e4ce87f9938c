/*
 * Lists every ship block kind as a 16-bit value. Related blocks are grouped into numbered bands
 * with explicit starting values, and later members of a band follow on by position. Multi-cell
 * parts each have one Main entry and three Filler entries.
 */
namespace pelverio
{
    public enum ENUM_ShipBlockID : short
    {
        /// <summary>
        /// Empty is 0, the enum's default value, so a zero-initialized field or array element reads
        /// as Empty.
        /// </summary>
        Empty,
        /// <summary>
        /// The first regular band runs from 10 to 18, which leaves 19 unused before QuarterBlock
        /// starts the next band at 20. An entry inserted inside a band renumbers every later member
        /// of that band.
        /// </summary>
        Regular_Square = 10,
        Regular_SlopedBlock,
        Regular_SmallGradualSlopedBlock_Right,
        Regular_SmallGradualSlopedBlock_Left,
        Regular_BigGradualSlopedBlock_Right,
        Regular_BigGradualSlopedBlock_Left,
        Regular_HalfBlock,
        Regular_HalfBlockWithSlopedCorner_Left,
        Regular_HalfBlockWithSlopedCorner_Right,
        /// <summary>
        /// This band runs from 20 to 26.
        /// </summary>
        Regular_QuarterBlock = 20,
        Regular_SlopedQuarterBlock,
        Regular_BlockWithSlopedCorner,
        Regular_DiagonalBlockFat,
        Regular_DiagonalBlockThin,
        Regular_DiagonalBlockSteep_Right,
        Regular_DiagonalBlockSteep_Left,
        /// <summary>
        /// This band runs from 30 to 36, and nothing follows until the armored bands start at 60.
        /// </summary>
        Regular_LShapedBlock = 30,
        Regular_FlexingArm_Right,
        Regular_FlexingArm_Left,
        Regular_HalfBlockHalfDiagonal_Right,
        Regular_HalfBlockHalfDiagonal_Left,
        Regular_LShapedBlockWithSlopedCorner_Left,
        Regular_LShapedBlockWithSlopedCorner_Right,

        /// <summary>
        /// Each armored entry is its regular counterpart plus 50, in the same order. For example,
        /// Armored_Square is 60 against 10, and Armored_LShapedBlock is 80 against 30.
        /// </summary>
        Armored_Square = 60,
        Armored_SlopedBlock,
        Armored_SmallGradualSlopedBlock_Right,
        Armored_SmallGradualSlopedBlock_Left,
        Armored_BigGradualSlopedBlock_Right,
        Armored_BigGradualSlopedBlock_Left,
        Armored_HalfBlock,
        Armored_HalfBlockWithSlopedCorner_Left,
        Armored_HalfBlockWithSlopedCorner_Right,
        Armored_QuarterBlock = 70,
        Armored_SlopedQuarterBlock,
        Armored_BlockWithSlopedCorner,
        Armored_DiagonalBlockFat,
        Armored_DiagonalBlockThin,
        Armored_DiagonalBlockSteep_Right,
        Armored_DiagonalBlockSteep_Left,
        Armored_LShapedBlock = 80,
        Armored_FlexingArm_Right,
        Armored_FlexingArm_Left,
        Armored_HalfBlockHalfDiagonal_Right,
        Armored_HalfBlockHalfDiagonal_Left,
        Armored_LShapedBlockWithSlopedCorner_Left,
        Armored_LShapedBlockWithSlopedCorner_Right,

        /// <summary>
        /// SmallThruster is 110, BigThruster's Main is 111 and its three Fillers are 112 to 114.
        /// </summary>
        SmallThruster = 110,
        BigThruster_BaseLeft_Main,
        BigThruster_BaseRight_Filler,
        BigThruster_EndLeft_Filler,
        BigThruster_EndRight_Filler,

        /// <summary>
        /// SmallEngine is 130, and BigEngine takes 131 for its Main and 132 to 134 for its Fillers.
        /// </summary>
        SmallEngine = 130,
        BigEngine_TopLeft_Main,
        BigEngine_TopRight_Filler,
        BigEngine_BottomLeft_Filler,
        BigEngine_BottomRight_Filler,

        WeaponSlot_TopMounted_TopLeft_Main = 150,
        WeaponSlot_TopMounted_TopRight_Filler,
        WeaponSlot_TopMounted_BottomLeft_Filler,
        WeaponSlot_TopMounted_BottomRight_Filler,

        WeaponSlot_SideMounted_Left_TopLeft_Main = 160,
        WeaponSlot_SideMounted_Left_TopRight_Filler,
        WeaponSlot_SideMounted_Left_BottomLeft_Filler,
        WeaponSlot_SideMounted_Left_BottomRight_Filler,

        /// <summary>
        /// These entries have no explicit value, so they continue after the left-mounted entries:
        /// TopLeft_Main is 164 and BottomRight_Filler is 167.
        /// </summary>
        WeaponSlot_SideMounted_Right_TopLeft_Main,
        WeaponSlot_SideMounted_Right_TopRight_Filler,
        WeaponSlot_SideMounted_Right_BottomLeft_Filler,
        WeaponSlot_SideMounted_Right_BottomRight_Filler,

        /// <summary>
        /// The shield generator occupies 180 to 183.
        /// </summary>
        ShieldGenerator_TopLeft_Main = 180,
        ShieldGenerator_TopRight_Filler,
        ShieldGenerator_BottomLeft_Filler,
        ShieldGenerator_BottomRight_Filler,
    }
}
