/// <summary>
/// Stores the rules for ship blocks, whose grid cells hold a short equal to block ID * 10 +
/// rotation. GetBlockId, GetRotation and Compose split and rebuild that value, and the constants
/// below hold the ID part. Four-cell fixtures use a main ID plus three filler IDs; helpers map a
/// filler back to its main cell, find a cell's place in the 2x2, or clear fillers from a grid by
/// rotation-dependent offsets. canBlockConnect undoes rotation with rotateConnectionDirection
/// before checking a per-shape set of directions. Stat methods match special main IDs first, then
/// armored shapes, then regular ones, mostly scaling settings read from GameSettingsManager on each
/// call.
/// </summary>
public static class BlockSettings
{
    
    /// <summary>
    /// Integer division drops the last digit, so a blockInt of 1313 yields block ID 131
    /// (bigEngine_topLeft_main). The cast to the enum does no range check, so a quotient with no
    /// matching enum member still becomes an enum value.
    /// </summary>
    public static pelverio.ENUM_ShipBlockID GetBlockId(short blockInt)
    {
        return (pelverio.ENUM_ShipBlockID)(blockInt / 10);
    }

    /// <summary>
    /// The remainder keeps only the last digit, so 1313 gives rotation 3. rotateConnectionDirection
    /// and the 2x2 offset helpers act on rotations 0 to 3 only, and any other digit gets their
    /// fallback result.
    /// </summary>
    public static byte GetRotation(short blockInt)
    {
        return (byte)(blockInt % 10);
    }

    /// <summary>
    /// Inverse of GetBlockId and GetRotation: Compose(131, 3) gives 1313, and splitting 1313 again
    /// returns 131 and 3. The round trip holds only while rotation is below 10, because a larger
    /// rotation spills into the tens and changes the decoded ID.
    /// </summary>
    public static short Compose(pelverio.ENUM_ShipBlockID blockId, byte rotation)
    {
        return (short)((short)blockId * 10 + rotation);
    }

    // logic: if the blockin is in the same 10s range as the block in bigSection then
    // return the same blockID, but with the 10s changed to the bigSection value.
    public static short getMainBlockInt_from_fillerBlockInt(short fillerBlockInt)
    {
        // BngineFiller stuff
        if (((fillerBlockInt / 10) == bigEngine_topRight_filler) || ((fillerBlockInt / 10) == bigEngine_bottomLeft_filler) || ((fillerBlockInt / 10) == bigEngine_bottomRight_filler))
        {
            // Only the tens part is compared with the filler IDs, and the rotation digit is
            // carried over unchanged, so the returned main cell keeps the filler's rotation.
            // Example: 1332 is bigEngine_bottomLeft_filler (133) at rotation 2 and maps to 131 *
            // 10 + 2 = 1312.
            return (short)(bigEngine_topLeft_main * 10 + (fillerBlockInt % 10));
        }

        // BigThruster stuff
        if (((fillerBlockInt / 10) == bigThruster_baseRight_filler) || ((fillerBlockInt / 10) == bigThruster_endLeft_filler) || ((fillerBlockInt / 10) == bigThruster_endRight_filler))
        {
            // Same pattern for the big thruster: 1142, the end-right filler 114 at rotation 2,
            // becomes 1112.
            return (short)(bigThruster_baseLeft_main * 10 + (fillerBlockInt % 10));
        }

        // WeaponSlot_TopMounted stuff
        if (((fillerBlockInt / 10) == weaponSlot_topMounted_topRight_filler) || ((fillerBlockInt / 10) == weaponSlot_topMounted_bottomLeft_filler) || ((fillerBlockInt / 10) == weaponSlot_topMounted_bottomRight_filler))
        {
            return (short)(weaponSlot_topMounted_topLeft_main * 10 + (fillerBlockInt % 10));
        }

        // WeaponSlot_SideMounted_Left stuff
        if (((fillerBlockInt / 10) == weaponSlot_sideMounted_left_topRight_filler) || ((fillerBlockInt / 10) == weaponSlot_sideMounted_left_bottomLeft_filler) || ((fillerBlockInt / 10) == weaponSlot_sideMounted_left_bottomRight_filler))
        {
            // The left and right side-mounted slots are checked separately because each has its
            // own main ID: 1631 maps to 1601, while 1671 maps to 1641.
            return (short)(weaponSlot_sideMounted_left_topLeft_main * 10 + (fillerBlockInt % 10));
        }

        // WeaponSlot_SideMounted_Right stuff
        if (((fillerBlockInt / 10) == weaponSlot_sideMounted_right_topRight_filler) || ((fillerBlockInt / 10) == weaponSlot_sideMounted_right_bottomLeft_filler) || ((fillerBlockInt / 10) == weaponSlot_sideMounted_right_bottomRight_filler))
        {
            return (short)(weaponSlot_sideMounted_right_topLeft_main * 10 + (fillerBlockInt % 10));
        }

        // shield generator stuff
        if (((fillerBlockInt / 10) == shieldGenerator_topRight_filler) || ((fillerBlockInt / 10) == shieldGenerator_bottomLeft_filler) || ((fillerBlockInt / 10) == shieldGenerator_bottomRight_filler))
        {
            return (short)(shieldGenerator_topLeft_main * 10 + (fillerBlockInt % 10));
        }

        // -1 means the input is no filler; main cells, 1x1 blocks, empty cells and values outside
        // every filler group all end here, so callers must test for -1 before using the result as
        // a grid value.
        return -1;
    }


    // return true or false if asymetrical block is flipped horizontally.
    public static bool isBlockFlipped(pelverio.ENUM_ShipBlockID blockID)
    {
        // The nine IDs tested here are the same nine case labels handled by
        // GetLeftRightCounterpart, so a new mirrored shape has to be added to both methods
        // together.
        if (
            blockID == pelverio.ENUM_ShipBlockID.WeaponSlot_SideMounted_Right_TopLeft_Main ||
            blockID == pelverio.ENUM_ShipBlockID.Regular_SmallGradualSlopedBlock_Left ||
            blockID == pelverio.ENUM_ShipBlockID.Armored_SmallGradualSlopedBlock_Left ||
            blockID == pelverio.ENUM_ShipBlockID.Regular_BigGradualSlopedBlock_Left ||
            blockID == pelverio.ENUM_ShipBlockID.Armored_BigGradualSlopedBlock_Left ||
            blockID == pelverio.ENUM_ShipBlockID.Regular_HalfBlockWithSlopedCorner_Right ||
            blockID == pelverio.ENUM_ShipBlockID.Armored_HalfBlockWithSlopedCorner_Right ||
            blockID == pelverio.ENUM_ShipBlockID.Regular_DiagonalBlockSteep_Left ||
            blockID == pelverio.ENUM_ShipBlockID.Armored_DiagonalBlockSteep_Left)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Maps each of the nine IDs that isBlockFlipped reports as flipped to its mirrored
    /// counterpart, for example Regular_BigGradualSlopedBlock_Left to
    /// Regular_BigGradualSlopedBlock_Right. The mapping runs one way: passing the counterpart
    /// itself, such as a _Right slope or the left side-mounted weapon slot, matches no case.
    /// </summary>
    public static pelverio.ENUM_ShipBlockID GetLeftRightCounterpart(pelverio.ENUM_ShipBlockID blockID)
    {
        switch (blockID)
        {
            case pelverio.ENUM_ShipBlockID.WeaponSlot_SideMounted_Right_TopLeft_Main:
                return pelverio.ENUM_ShipBlockID.WeaponSlot_SideMounted_Left_TopLeft_Main;
            case pelverio.ENUM_ShipBlockID.Regular_SmallGradualSlopedBlock_Left:
                return pelverio.ENUM_ShipBlockID.Regular_SmallGradualSlopedBlock_Right;
            case pelverio.ENUM_ShipBlockID.Armored_SmallGradualSlopedBlock_Left:
                return pelverio.ENUM_ShipBlockID.Armored_SmallGradualSlopedBlock_Right;
            case pelverio.ENUM_ShipBlockID.Regular_BigGradualSlopedBlock_Left:
                return pelverio.ENUM_ShipBlockID.Regular_BigGradualSlopedBlock_Right;
            case pelverio.ENUM_ShipBlockID.Armored_BigGradualSlopedBlock_Left:
                return pelverio.ENUM_ShipBlockID.Armored_BigGradualSlopedBlock_Right;
            case pelverio.ENUM_ShipBlockID.Regular_HalfBlockWithSlopedCorner_Right:
                return pelverio.ENUM_ShipBlockID.Regular_HalfBlockWithSlopedCorner_Left;
            case pelverio.ENUM_ShipBlockID.Armored_HalfBlockWithSlopedCorner_Right:
                return pelverio.ENUM_ShipBlockID.Armored_HalfBlockWithSlopedCorner_Left;
            case pelverio.ENUM_ShipBlockID.Regular_DiagonalBlockSteep_Left:
                return pelverio.ENUM_ShipBlockID.Regular_DiagonalBlockSteep_Right;
            case pelverio.ENUM_ShipBlockID.Armored_DiagonalBlockSteep_Left:
                return pelverio.ENUM_ShipBlockID.Armored_DiagonalBlockSteep_Right;
        }
        // Every ID outside the nine cases, the counterparts included, returns Empty, so callers
        // can compare with Empty to learn that no mirror exists.
        return pelverio.ENUM_ShipBlockID.Empty;
    }

    /// <summary>
    /// With default numbering None is 0 and TopLeft through BottomRight are 1 to 4, the same values
    /// get2x2BlockPosition returns as plain ints, so its result can be cast to this enum.
    /// </summary>
    public enum ENUM_2x2Block_Position { None, TopLeft, TopRight, BottomLeft, BottomRight }

    //BLOCK STUFF
    public static short empty = 0;

    //regular square
    public static short regular_square = 10;
    /// <summary>
    /// These values are block IDs, not grid values: a cell stores ID * 10 + rotation, so
    /// regular_slopedBlock at rotation 2 is stored as 112.
    /// </summary>
    public static short regular_slopedBlock = 11;
    public static short regular_smallGradualSlopedBlock_right = 12;
    public static short regular_smallGradualSlopedBlock_left = 13;
    public static short regular_bigGradualSlopedBlock_right = 14;
    public static short regular_bigGradualSlopedBlock_left = 15;
    public static short regular_halfBlock = 16;
    public static short regular_halfBlockWithSlopedCorner_left = 17;
    public static short regular_halfBlockWithSlopedCorner_right = 18;
    public static short regular_quarterBlock = 20;
    public static short regular_slopedQuarterBlock = 21;
    public static short regular_blockWithSlopedCorner = 22;
    public static short regular_diagonalBlockFat = 23;
    public static short regular_diagonalBlockThin = 24;
    public static short regular_diagonalBlockSteep_right = 25;
    public static short regular_diagonalBlockSteep_left = 26;
    public static short regular_LshapedBlock = 30;
    public static short regular_flexingArm_right = 31;
    public static short regular_flexingArm_left = 32;
    public static short regular_halfBlockHalfDiagonal_right = 33;
    public static short regular_halfBlockHalfDiagonal_left = 34;
    public static short regular_LShapedBlockWithSlopedCorner_left = 35;
    public static short regular_LShapedBlockWithSlopedCorner_right = 36;


    //armored crap
    public static short armored_square = 60;
    /// <summary>
    /// Every armored ID is its regular counterpart plus 50, for example regular_square 10 and
    /// armored_square 60, or regular_LShapedBlockWithSlopedCorner_right 36 and its armored form 86;
    /// isBlockArmored tests these values one by one rather than by range.
    /// </summary>
    public static short armored_slopedBlock = 61;
    public static short armored_smallGradualSlopedBlock_right = 62;
    public static short armored_smallGradualSlopedBlock_left = 63;
    public static short armored_bigGradualSlopedBlock_right = 64;
    public static short armored_bigGradualSlopedBlock_left = 65;
    public static short armored_halfBlock = 66;
    public static short armored_halfBlockWithSlopedCorner_left = 67;
    public static short armored_halfBlockWithSlopedCorner_right = 68;
    public static short armored_quarterBlock = 70;
    public static short armored_slopedQuarterBlock = 71;
    public static short armored_blockWithSlopedCorner = 72;
    public static short armored_diagonalBlockFat = 73;
    public static short armored_diagonalBlockThin = 74;
    public static short armored_diagonalBlockSteep_right = 75;
    public static short armored_diagonalBlockSteep_left = 76;
    public static short armored_LshapedBlock = 80;
    public static short armored_flexingArm_right = 81;
    public static short armored_flexingArm_left = 82;
    public static short armored_halfBlockHalfDiagonal_right = 83;
    public static short armored_halfBlockHalfDiagonal_left = 84;
    public static short armored_LShapedBlockWithSlopedCorner_left = 85;
    public static short armored_LShapedBlockWithSlopedCorner_right = 86;

    //Small thruster
    public static short smallThruster = 110;

    //Big Thruster
    public static short bigThruster_baseLeft_main = 111;
    /// <summary>
    /// The three filler IDs of each 2x2 fixture directly follow its main ID. isBlockIDFillerBlock,
    /// isShipFixture2x2, get2x2BlockPosition and getMainBlockInt_from_fillerBlockInt each list the
    /// same four IDs per fixture, so a new fixture must be added to all of them.
    /// </summary>
    public static short bigThruster_baseRight_filler = 112;
    public static short bigThruster_endLeft_filler = 113;
    public static short bigThruster_endRight_filler = 114;

    //Small engine
    public static short smallEngine = 130;

    //big engine
    public static short bigEngine_topLeft_main = 131;
    public static short bigEngine_topRight_filler = 132;
    public static short bigEngine_bottomLeft_filler = 133;
    public static short bigEngine_bottomRight_filler = 134;

    //weapon slot cruft
    public static short weaponSlot_topMounted_topLeft_main = 150;
    public static short weaponSlot_topMounted_topRight_filler = 151;
    public static short weaponSlot_topMounted_bottomLeft_filler = 152;
    public static short weaponSlot_topMounted_bottomRight_filler = 153;

    /// <summary>
    /// The left and right side-mounted slots share the 160s, left using 160 to 163 and right 164 to
    /// 167, so the tens digit alone cannot tell them apart and every check names the exact ID.
    /// </summary>
    public static short weaponSlot_sideMounted_left_topLeft_main = 160;
    public static short weaponSlot_sideMounted_left_topRight_filler = 161;
    public static short weaponSlot_sideMounted_left_bottomLeft_filler = 162;
    public static short weaponSlot_sideMounted_left_bottomRight_filler = 163;

    public static short weaponSlot_sideMounted_right_topLeft_main = 164;
    public static short weaponSlot_sideMounted_right_topRight_filler = 165;
    public static short weaponSlot_sideMounted_right_bottomLeft_filler = 166;
    public static short weaponSlot_sideMounted_right_bottomRight_filler = 167;

    //Shield generator
    public static short shieldGenerator_topLeft_main = 180;
    public static short shieldGenerator_topRight_filler = 181;
    public static short shieldGenerator_bottomLeft_filler = 182;
    public static short shieldGenerator_bottomRight_filler = 183;



    static string spriteString;

    /// <summary>
    /// Checks run in a fixed order: special main cells first, then the armored test, then the
    /// regular fallback, so filler IDs and non-armored shapes all reach the last line and get the
    /// plain start density. Every branch reads blockStartDensity from the current game settings at
    /// call time, so results follow any change to those settings.
    /// </summary>
    public static float getBlockDensity(int blockID) // kg per m^2
    {
        if (blockID == BlockSettings.bigEngine_topLeft_main)
        {
            return GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartDensity * BlockSettings.targetBlockMassMultiplier_Reactor;
        }

        if (blockID == BlockSettings.shieldGenerator_topLeft_main)
        {
            return GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartDensity * BlockSettings.targetBlockMassMultiplier_ShieldGenerator;
        }

        if (blockID == BlockSettings.smallThruster)
        {
            // With blockStartDensity 1 this branch returns 1 * (8 / 7) * 4, about 4.571; the
            // fraction is a fixed constant applied on top of the mass multiplier.
            float densityMultiplier = 8f / 7f;
            return GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartDensity * densityMultiplier * BlockSettings.targetBlockMassMultiplier_SmallThruster;
        }

        if (blockID == BlockSettings.bigThruster_baseLeft_main)
        {
            // With blockStartDensity 1: 32 / 22.5 is about 1.422, and times
            // targetBlockMassMultiplier_BigThruster 3 gives about 4.267.
            float densityMultiplier = 32f / 22.5f;
            return GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartDensity * densityMultiplier * BlockSettings.targetBlockMassMultiplier_BigThruster;
        }

        if ((blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) || (blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main))
        {
            // Both side-mounted slots share this branch: with a start density of 1 the result is
            // 1.6 * 4 = 6.4, while the top-mounted branch below gives about 1.399 * 4, roughly
            // 5.596.
            float densityMultiplier = 8f / 5f;
            return GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartDensity * densityMultiplier * BlockSettings.targetBlockMassMultiplier_WeaponSlot;
        }

        if (blockID == BlockSettings.weaponSlot_topMounted_topLeft_main)
        {
            float densityMultiplier = 64f / 45.75f;
            return GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartDensity * densityMultiplier * BlockSettings.targetBlockMassMultiplier_WeaponSlot;
        }

        // Reached only by IDs that none of the special checks above matched. For an armored shape
        // the result is start density times armoredBlock_multiplier_density, so a start density of
        // 2 with a multiplier of 1.5 returns 3.
        if (BlockSettings.isBlockArmored(blockID) == true)
        {
            return GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartDensity * GameSettingsManager.getCurrentGameSettings().settings_Ship.armoredBlock_multiplier_density;
        }

        return GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartDensity;
    }


    /// <summary>
    /// Mass factors used by getBlockDensity and, through it or directly, by
    /// getBlockWeightDisplayedInShipBuilder; the reactor factor is the one applied to
    /// bigEngine_topLeft_main. Changing one changes both the density and the weight shown in the
    /// builder.
    /// </summary>
    private static float targetBlockMassMultiplier_Reactor = 4f;
    private static float targetBlockMassMultiplier_ShieldGenerator = 4f;
    private static float targetBlockMassMultiplier_SmallThruster = 4f;
    private static float targetBlockMassMultiplier_BigThruster = 3f;
    private static float targetBlockMassMultiplier_WeaponSlot = 4f;

    //this version ignores blocknumber and sustituted by id, as in the ship buildetr
    public static float getBlockWeightDisplayedInShipBuilder(int blockID)
    {
        // For the engine and the shield generator the displayed weight is density times size:
        // start density * 4 * 4, or 16 times blockStartDensity.
        if (blockID == BlockSettings.bigEngine_topLeft_main)
        {
            return BlockSettings.getBlockDensity(blockID) * BlockSettings.getBlockSizeMultiplier(blockID);
        }

        if (blockID == BlockSettings.shieldGenerator_topLeft_main)
        {
            return BlockSettings.getBlockDensity(blockID) * BlockSettings.getBlockSizeMultiplier(blockID);
        }

        if (blockID == BlockSettings.smallThruster)
        {
            // Unlike getBlockDensity this skips the 8 / 7 factor, so the small thruster shows 4
            // times blockStartDensity.
            return GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartDensity * BlockSettings.targetBlockMassMultiplier_SmallThruster;
        }

        if (blockID == BlockSettings.bigThruster_baseLeft_main)
        {
            // The big thruster shows start density * 3 * 4, or 12 times blockStartDensity; the
            // fixed factor 4 is used here instead of getBlockSizeMultiplier, which returns 1 for
            // this ID.
            return GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartDensity * BlockSettings.targetBlockMassMultiplier_BigThruster * 4f;
        }

        if ((blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) || (blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main))
        {
            // Both weapon-slot branches show 16 times blockStartDensity, without the separate
            // density fractions getBlockDensity applies to side-mounted and top-mounted slots.
            return GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartDensity * BlockSettings.targetBlockMassMultiplier_WeaponSlot * 4f;
        }

        if (blockID == BlockSettings.weaponSlot_topMounted_topLeft_main)
        {
            return GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartDensity * BlockSettings.targetBlockMassMultiplier_WeaponSlot * 4f;
        }

        // The armored branch and the final line compute the same product, because getBlockDensity
        // already applies the armored density factor. For example armored_halfBlock gives start
        // density * armoredBlock_multiplier_density * 0.5, and regular_square gives start density
        // * 1.
        if (BlockSettings.isBlockArmored(blockID) == true)
        {
            return BlockSettings.getBlockDensity(blockID) * BlockSettings.getBlockSizeMultiplier(blockID);
        }

        return BlockSettings.getBlockDensity(blockID) * BlockSettings.getBlockSizeMultiplier(blockID);

    }


    /// <summary>
    /// The result is blockStartHealth times getShipBlockHPMultiplier, cast to short, which drops
    /// the fraction: with a start health of 100 and a regular HP multiplier of 1, a quarter block
    /// gets 25 and a sloped quarter block 100 * 0.125 = 12. In the default unchecked context a
    /// product above 32767 wraps instead of throwing.
    /// </summary>
    public static short getBlockMaxHealth(int blockID)
    {
        return (short)(GameSettingsManager.getCurrentGameSettings().settings_Ship.blockStartHealth * getShipBlockHPMultiplier(blockID));
    }


    /// <summary>
    /// Only the two thruster main IDs give power; the big thruster's filler cells, all shapes and
    /// other fixtures return 0.
    /// </summary>
    public static int getThrusterPower(int blockID)
    {

        if (blockID == BlockSettings.smallThruster)
        {
            // thruster_power is scaled by thruster_power_percentage.value read as a percent and
            // truncated to int: a power of 1000 at 80 gives 800, and at 50 gives 500.
            return (int)(GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_power * ((float)GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_power_percentage.value / 100f));
        }
        else if (blockID == BlockSettings.bigThruster_baseLeft_main)
        {
            // The big thruster applies the same scaled power times
            // thruster_power_big_thruster_power_multiplier; with power 1000, percentage 80 and a
            // multiplier of 2 it returns 1600.
            return (int)(GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_power * ((float)GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_power_percentage.value / 100f) * GameSettingsManager.getCurrentGameSettings().settings_Ship.thruster_power_big_thruster_power_multiplier);
        }

        return 0;
    }

    public static bool isBlockIntReal(short blockInt)
    {
        return true;
    }


    /// <summary>
    /// Multiplies the global block_normal_resistance setting by the per-block factor from
    /// getBlockCollisionResistanceMultiplier, so a big engine main cell gets three times the base.
    /// </summary>
    public static float getNormalResistance(int blockID)
    {
        float normantResistance = GameSettingsManager.getCurrentGameSettings().settings_Ship.block_normal_resistance;

        return normantResistance * getBlockCollisionResistanceMultiplier(blockID);

    }

    public static float getCollisionDamageThresholdMultiplier(int blockID)
    {
        return GameSettingsManager.getCurrentGameSettings().settings_Ship.block_collision_damage_threshold_multiplier;
    }

    /// <summary>
    /// Works in two stages: first a shape or fixture factor is chosen, then it is scaled by
    /// armoredBlock_multiplier_HP for armored IDs or by regularBlock_multiplier_HP for everything
    /// else, special fixtures included. The shape fractions, in eighths of a full square, match
    /// those in getBlockSizeMultiplier ID for ID, so the two lists need to change together.
    /// </summary>
    public static float getShipBlockHPMultiplier(int blockID)
    {
        // The 0 start is always replaced, since the final else sets 1 for any ID no branch names,
        // such as the squares, filler IDs or empty.
        float multiplier = 0f;

        if (blockID == BlockSettings.bigEngine_topLeft_main)
        {
            multiplier = 6f;
        }
        else if (blockID == BlockSettings.bigThruster_baseLeft_main)
        {
            multiplier = 3f;
        }
        else if (blockID == BlockSettings.smallThruster)
        {
            multiplier = 1.5f;
        }
        else if ((blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) || (blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main) || (blockID == BlockSettings.weaponSlot_topMounted_topLeft_main))
        {
            multiplier = 5f;
        }
        else if (blockID == BlockSettings.shieldGenerator_topLeft_main)
        {
            multiplier = 1f;
        }
        else if (blockID == BlockSettings.regular_blockWithSlopedCorner
            || blockID == BlockSettings.armored_blockWithSlopedCorner)
        {
            // Example: armored_blockWithSlopedCorner (72) gets 7 / 8 here and is then scaled by
            // armoredBlock_multiplier_HP; with that setting at 2 the final multiplier is 1.75.
            multiplier = 7f / 8f;
        }
        else if (blockID == BlockSettings.regular_bigGradualSlopedBlock_left
            || blockID == BlockSettings.regular_bigGradualSlopedBlock_right
            || blockID == BlockSettings.regular_LshapedBlock
            || blockID == BlockSettings.regular_flexingArm_right
            || blockID == BlockSettings.regular_flexingArm_left
            || blockID == BlockSettings.regular_diagonalBlockFat
            || blockID == BlockSettings.armored_bigGradualSlopedBlock_left
            || blockID == BlockSettings.armored_bigGradualSlopedBlock_right
            || blockID == BlockSettings.armored_LshapedBlock
            || blockID == BlockSettings.armored_flexingArm_right
            || blockID == BlockSettings.armored_flexingArm_left
            || blockID == BlockSettings.armored_diagonalBlockFat)
        {
            multiplier = 3f / 4f;
        }
        else if (blockID == BlockSettings.regular_LShapedBlockWithSlopedCorner_left
            || blockID == BlockSettings.regular_LShapedBlockWithSlopedCorner_right
            || blockID == BlockSettings.armored_LShapedBlockWithSlopedCorner_left
            || blockID == BlockSettings.armored_LShapedBlockWithSlopedCorner_right)
        {
            multiplier = 5f / 8f;
        }
        else if (blockID == BlockSettings.regular_halfBlock
            || blockID == BlockSettings.regular_slopedBlock
            || blockID == BlockSettings.regular_diagonalBlockSteep_right
            || blockID == BlockSettings.regular_diagonalBlockSteep_left
            || blockID == BlockSettings.regular_halfBlockHalfDiagonal_right
            || blockID == BlockSettings.regular_halfBlockHalfDiagonal_left
            || blockID == BlockSettings.armored_halfBlock
            || blockID == BlockSettings.armored_slopedBlock
            || blockID == BlockSettings.armored_diagonalBlockSteep_right
            || blockID == BlockSettings.armored_diagonalBlockSteep_left
            || blockID == BlockSettings.armored_halfBlockHalfDiagonal_right
            || blockID == BlockSettings.armored_halfBlockHalfDiagonal_left)
        {
            multiplier = 4f / 8f;
        }
        else if (blockID == BlockSettings.regular_halfBlockWithSlopedCorner_right
            || blockID == BlockSettings.regular_halfBlockWithSlopedCorner_left
            || blockID == BlockSettings.regular_diagonalBlockThin
            || blockID == BlockSettings.armored_halfBlockWithSlopedCorner_right
            || blockID == BlockSettings.armored_halfBlockWithSlopedCorner_left
            || blockID == BlockSettings.armored_diagonalBlockThin)
        {
            multiplier = 3f / 8f;
        }
        else if (blockID == BlockSettings.regular_quarterBlock
            || blockID == BlockSettings.regular_smallGradualSlopedBlock_left
            || blockID == BlockSettings.regular_smallGradualSlopedBlock_right
            || blockID == BlockSettings.armored_quarterBlock
            || blockID == BlockSettings.armored_smallGradualSlopedBlock_left
            || blockID == BlockSettings.armored_smallGradualSlopedBlock_right)
        {
            multiplier = 2f / 8f;
        }
        else if (blockID == BlockSettings.regular_slopedQuarterBlock
            || blockID == BlockSettings.armored_slopedQuarterBlock)
        {
            multiplier = 1f / 8f;
        }
        else
        {
            multiplier = 1f;
        }

        // The armored test comes after the shape factor so one fraction serves both the regular
        // and armored variant; the fixture main IDs are not in the armored list and always take
        // the regular HP setting.
        if (isBlockArmored(blockID) == true)
        {
            return multiplier * GameSettingsManager.getCurrentGameSettings().settings_Ship.armoredBlock_multiplier_HP;
        }

        return multiplier * GameSettingsManager.getCurrentGameSettings().settings_Ship.regularBlock_multiplier_HP;
    }

    /// <summary>
    /// Returns a size factor with no settings lookup: 4 for the big engine and shield generator
    /// main cells, 1 for thrusters and weapon slots, eighths of a square for the shaped blocks, and
    /// 1 otherwise. getBlockWeightDisplayedInShipBuilder multiplies it with getBlockDensity.
    /// </summary>
    public static float getBlockSizeMultiplier(int blockID)
    {
        if (blockID == BlockSettings.bigEngine_topLeft_main)
        {
            return 4f;
        }

        if (blockID == BlockSettings.bigThruster_baseLeft_main)
        {
            return 1f;
        }

        if (blockID == BlockSettings.smallThruster)
        {
            return 1f;
        }

        if ((blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) || (blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main))
        {
            return 1f; // if hitbox collider surface proportional to HP;
        }

        if (blockID == BlockSettings.weaponSlot_topMounted_topLeft_main)
        {
            return 1f; // if hitbox collider surface proportional to HP;
        }

        if (blockID == BlockSettings.shieldGenerator_topLeft_main)
        {
            return 4f; // if hitbox collider surface proportional to HP;
        }





        if (blockID == regular_blockWithSlopedCorner
            || blockID == armored_blockWithSlopedCorner)
        {
            return 7f / 8f; // if hitbox collider surface proportional to HP;
        }

        if (blockID == regular_bigGradualSlopedBlock_left
            || blockID == regular_bigGradualSlopedBlock_right
            || blockID == regular_LshapedBlock
            || blockID == regular_flexingArm_right
            || blockID == regular_flexingArm_left
            || blockID == regular_diagonalBlockFat
            || blockID == armored_bigGradualSlopedBlock_left
            || blockID == armored_bigGradualSlopedBlock_right
            || blockID == armored_LshapedBlock
            || blockID == armored_flexingArm_right
            || blockID == armored_flexingArm_left
            || blockID == armored_diagonalBlockFat)
        {
            return 3f / 4f; // if hitbox collider surface proportional to HP;
        }

        if (blockID == regular_LShapedBlockWithSlopedCorner_left
            || blockID == regular_LShapedBlockWithSlopedCorner_right
            || blockID == armored_LShapedBlockWithSlopedCorner_left
            || blockID == armored_LShapedBlockWithSlopedCorner_right)
        {
            return 5f / 8f; // if hitbox collider surface proportional to HP;
        }

        if (blockID == regular_halfBlock
            || blockID == regular_slopedBlock
            || blockID == regular_diagonalBlockSteep_right
            || blockID == regular_diagonalBlockSteep_left
            || blockID == regular_halfBlockHalfDiagonal_right
            || blockID == regular_halfBlockHalfDiagonal_left
            || blockID == armored_halfBlock
            || blockID == armored_slopedBlock
            || blockID == armored_diagonalBlockSteep_right
            || blockID == armored_diagonalBlockSteep_left
            || blockID == armored_halfBlockHalfDiagonal_right
            || blockID == armored_halfBlockHalfDiagonal_left)
        {
            return 4f / 8f; // if hitbox collider surface proportional to HP;
        }

        if (blockID == regular_halfBlockWithSlopedCorner_right
            || blockID == regular_halfBlockWithSlopedCorner_left
            || blockID == regular_diagonalBlockThin
            || blockID == armored_halfBlockWithSlopedCorner_right
            || blockID == armored_halfBlockWithSlopedCorner_left
            || blockID == armored_diagonalBlockThin)
        {
            return 3f / 8f; // if hitbox collider surface proportional to HP;
        }

        if (blockID == regular_quarterBlock
            || blockID == regular_smallGradualSlopedBlock_left
            || blockID == regular_smallGradualSlopedBlock_right
            || blockID == armored_quarterBlock
            || blockID == armored_smallGradualSlopedBlock_left
            || blockID == armored_smallGradualSlopedBlock_right)
        {
            return 2f / 8f;
        }

        if (blockID == regular_slopedQuarterBlock
            || blockID == armored_slopedQuarterBlock)
        {
            return 1f / 8f; // if hitbox collider surface proportional to HP;
        }

        // Squares, filler IDs, empty and any unlisted ID land here with a full-size factor of 1.
        return 1f;
    }

    /// <summary>
    /// Tests the 23 armored IDs one by one (60 to 68, 70 to 76 and 80 to 86) by equality, so values
    /// between those runs, such as 69 or 77, return false, as do all regular shapes and fixtures.
    /// </summary>
    public static bool isBlockArmored(int blockID)
    {
        if ((blockID == BlockSettings.armored_square)
         || (blockID == BlockSettings.armored_slopedBlock)
         || (blockID == BlockSettings.armored_smallGradualSlopedBlock_right)
         || (blockID == BlockSettings.armored_bigGradualSlopedBlock_right)
         || (blockID == BlockSettings.armored_smallGradualSlopedBlock_left)
         || (blockID == BlockSettings.armored_bigGradualSlopedBlock_left)
         || (blockID == BlockSettings.armored_halfBlock)
         || (blockID == BlockSettings.armored_halfBlockWithSlopedCorner_left)
         || (blockID == BlockSettings.armored_halfBlockWithSlopedCorner_right)
         || (blockID == BlockSettings.armored_quarterBlock)
         || (blockID == BlockSettings.armored_slopedQuarterBlock)
         || (blockID == BlockSettings.armored_blockWithSlopedCorner)
         || (blockID == BlockSettings.armored_diagonalBlockFat)
         || (blockID == BlockSettings.armored_diagonalBlockThin)
         || (blockID == BlockSettings.armored_diagonalBlockSteep_right)
         || (blockID == BlockSettings.armored_diagonalBlockSteep_left)
         || (blockID == BlockSettings.armored_LshapedBlock)
         || (blockID == BlockSettings.armored_LShapedBlockWithSlopedCorner_left)
         || (blockID == BlockSettings.armored_LShapedBlockWithSlopedCorner_right)
         || (blockID == BlockSettings.armored_flexingArm_right)
         || (blockID == BlockSettings.armored_flexingArm_left)
         || (blockID == BlockSettings.armored_halfBlockHalfDiagonal_right)
         || (blockID == BlockSettings.armored_halfBlockHalfDiagonal_left))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Special main cells get fixed factors that ignore settings: engine 3, big thruster 2, small
    /// thruster 1.5, weapon slots and shield generator 2. Only the remaining IDs read the armored
    /// or regular collision-resistance setting, and filler IDs fall through to the regular one.
    /// </summary>
    public static float getBlockCollisionResistanceMultiplier(int blockID)
    {
        if (blockID == BlockSettings.bigEngine_topLeft_main) return 3f;

        if (blockID == BlockSettings.bigThruster_baseLeft_main) return 2f;

        if (blockID == BlockSettings.smallThruster) return 1.5f;

        if ((blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) || (blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main) || (blockID == BlockSettings.weaponSlot_topMounted_topLeft_main)) return 2f;

        if (blockID == BlockSettings.shieldGenerator_topLeft_main) return 2f;

        if (isBlockArmored(blockID) == true)
        {
            return GameSettingsManager.getCurrentGameSettings().settings_Ship.armoredBlock_multiplier_collisionResistance;
        }

        return GameSettingsManager.getCurrentGameSettings().settings_Ship.regularBlock_multiplier_collisionResistance;
    }

    /// <summary>
    /// True for seven distinct IDs, the six 2x2 main cells plus the small thruster; filler IDs
    /// return false, so a filler cell has to be mapped to its main cell with
    /// getMainBlockInt_from_fillerBlockInt before this test.
    /// </summary>
    public static bool isBlockSpecial(int blockID)
    {
        if ((blockID == BlockSettings.bigEngine_topLeft_main)
         || (blockID == BlockSettings.bigThruster_baseLeft_main)
         || (blockID == BlockSettings.smallThruster)
         || (blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main)
         || (blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main)
         || (blockID == BlockSettings.weaponSlot_topMounted_topLeft_main)
         || (blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main)
         || (blockID == BlockSettings.shieldGenerator_topLeft_main))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes a block ID (blockInt / 10), not a grid value. Fixture groups are matched first and the
    /// armored test last, so empty, filler IDs and every regular shape fall through to NormalBlock.
    /// </summary>
    public static InventoryGroupType getBlockID_inventoryGroupNumber(short blockID)
    {
        if ((blockID == BlockSettings.smallThruster) ||
            (blockID == BlockSettings.bigThruster_baseLeft_main))
        {
            return InventoryGroupType.Thrusters;
        }

        if ((blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) ||
            (blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main) ||
            (blockID == BlockSettings.weaponSlot_topMounted_topLeft_main))
        {
            return InventoryGroupType.Weapons;
        }

        if (blockID == BlockSettings.shieldGenerator_topLeft_main)
        {
            return InventoryGroupType.ShieldGenerators;
        }

        if (blockID == BlockSettings.bigEngine_topLeft_main)
        {
            return InventoryGroupType.Engine;
        }

        if (isBlockArmored(blockID) == true)
        {
            return InventoryGroupType.ArmoredBlock;
        }

        return InventoryGroupType.NormalBlock;
    }


    /// <summary>
    /// True for the 18 filler IDs, three for each of the six 2x2 fixtures; main cells, the small
    /// thruster and every shape return false. Like the other ID tests it expects blockInt / 10, not
    /// the grid value.
    /// </summary>
    public static bool isBlockIDFillerBlock(int i)
    {
        if (i == BlockSettings.bigThruster_baseRight_filler) return true;

        if (i == BlockSettings.bigThruster_endLeft_filler) return true;

        if (i == BlockSettings.bigThruster_endRight_filler) return true;



        if (i == BlockSettings.bigEngine_topRight_filler) return true;

        if (i == BlockSettings.bigEngine_bottomLeft_filler) return true;

        if (i == BlockSettings.bigEngine_bottomRight_filler) return true;



        if (i == BlockSettings.weaponSlot_sideMounted_left_topRight_filler) return true;

        if (i == BlockSettings.weaponSlot_sideMounted_left_bottomLeft_filler) return true;

        if (i == BlockSettings.weaponSlot_sideMounted_left_bottomRight_filler) return true;

        if (i == BlockSettings.weaponSlot_sideMounted_right_topRight_filler) return true;

        if (i == BlockSettings.weaponSlot_sideMounted_right_bottomLeft_filler) return true;

        if (i == BlockSettings.weaponSlot_sideMounted_right_bottomRight_filler) return true;

        if (i == BlockSettings.weaponSlot_topMounted_topRight_filler) return true;

        if (i == BlockSettings.weaponSlot_topMounted_bottomLeft_filler) return true;

        if (i == BlockSettings.weaponSlot_topMounted_bottomRight_filler) return true;



        if (i == BlockSettings.shieldGenerator_topRight_filler) return true;

        if (i == BlockSettings.shieldGenerator_bottomLeft_filler) return true;

        if (i == BlockSettings.shieldGenerator_bottomRight_filler) return true;

        return false;
    }


    /// <summary>
    /// True for all four cells, main and fillers, of the six 2x2 fixtures (24 IDs); the small
    /// thruster occupies one cell and returns false.
    /// </summary>
    public static bool isShipFixture2x2(int blockID)
    {
        if (blockID == BlockSettings.bigThruster_baseLeft_main || blockID == BlockSettings.bigThruster_baseRight_filler ||
            blockID == BlockSettings.bigThruster_endLeft_filler || blockID == BlockSettings.bigThruster_endRight_filler) return true;
        if (blockID == BlockSettings.weaponSlot_topMounted_topLeft_main || blockID == BlockSettings.weaponSlot_topMounted_topRight_filler ||
            blockID == BlockSettings.weaponSlot_topMounted_bottomLeft_filler || blockID == BlockSettings.weaponSlot_topMounted_bottomRight_filler) return true;
        if (blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main || blockID == BlockSettings.weaponSlot_sideMounted_left_topRight_filler ||
            blockID == BlockSettings.weaponSlot_sideMounted_left_bottomLeft_filler || blockID == BlockSettings.weaponSlot_sideMounted_left_bottomRight_filler) return true;
        if (blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main || blockID == BlockSettings.weaponSlot_sideMounted_right_topRight_filler ||
            blockID == BlockSettings.weaponSlot_sideMounted_right_bottomLeft_filler || blockID == BlockSettings.weaponSlot_sideMounted_right_bottomRight_filler) return true;
        if (blockID == BlockSettings.bigEngine_topLeft_main || blockID == BlockSettings.bigEngine_topRight_filler ||
            blockID == BlockSettings.bigEngine_bottomLeft_filler || blockID == BlockSettings.bigEngine_bottomRight_filler) return true;
        if (blockID == BlockSettings.shieldGenerator_topLeft_main || blockID == BlockSettings.shieldGenerator_topRight_filler ||
            blockID == BlockSettings.shieldGenerator_bottomLeft_filler || blockID == BlockSettings.shieldGenerator_bottomRight_filler) return true;

        return false;
    }

    /// <summary>
    /// Builds a new list on every call, so callers may change it without affecting later calls. It
    /// holds 39 IDs in a fixed order: the seven fixture main cells, then the 16 regular shapes from
    /// regular_square to regular_diagonalBlockSteep_left, then their 16 armored counterparts; no
    /// filler ID is included.
    /// </summary>
    public static System.Collections.Generic.List<short> getList_AllBlockIDs()
    {
        System.Collections.Generic.List<short> list = new System.Collections.Generic.List<short>();
        list.Add(BlockSettings.bigEngine_topLeft_main);
        list.Add(BlockSettings.shieldGenerator_topLeft_main);
        list.Add(BlockSettings.bigThruster_baseLeft_main);
        list.Add(BlockSettings.smallThruster);
        list.Add(BlockSettings.weaponSlot_sideMounted_left_topLeft_main);
        list.Add(BlockSettings.weaponSlot_sideMounted_right_topLeft_main);
        list.Add(BlockSettings.weaponSlot_topMounted_topLeft_main);

        list.Add(BlockSettings.regular_square);
        list.Add(BlockSettings.regular_slopedBlock);
        list.Add(BlockSettings.regular_smallGradualSlopedBlock_right);
        list.Add(BlockSettings.regular_smallGradualSlopedBlock_left);
        list.Add(BlockSettings.regular_bigGradualSlopedBlock_right);
        list.Add(BlockSettings.regular_bigGradualSlopedBlock_left);
        list.Add(BlockSettings.regular_halfBlock);
        list.Add(BlockSettings.regular_halfBlockWithSlopedCorner_left);
        list.Add(BlockSettings.regular_halfBlockWithSlopedCorner_right);
        list.Add(BlockSettings.regular_quarterBlock);
        list.Add(BlockSettings.regular_slopedQuarterBlock);
        list.Add(BlockSettings.regular_blockWithSlopedCorner);
        list.Add(BlockSettings.regular_diagonalBlockFat);
        list.Add(BlockSettings.regular_diagonalBlockThin);
        list.Add(BlockSettings.regular_diagonalBlockSteep_right);
        list.Add(BlockSettings.regular_diagonalBlockSteep_left);

        list.Add(BlockSettings.armored_square);
        list.Add(BlockSettings.armored_slopedBlock);
        list.Add(BlockSettings.armored_smallGradualSlopedBlock_right);
        list.Add(BlockSettings.armored_smallGradualSlopedBlock_left);
        list.Add(BlockSettings.armored_bigGradualSlopedBlock_right);
        list.Add(BlockSettings.armored_bigGradualSlopedBlock_left);
        list.Add(BlockSettings.armored_halfBlock);
        list.Add(BlockSettings.armored_halfBlockWithSlopedCorner_left);
        list.Add(BlockSettings.armored_halfBlockWithSlopedCorner_right);
        list.Add(BlockSettings.armored_quarterBlock);
        list.Add(BlockSettings.armored_slopedQuarterBlock);
        list.Add(BlockSettings.armored_blockWithSlopedCorner);
        list.Add(BlockSettings.armored_diagonalBlockFat);
        list.Add(BlockSettings.armored_diagonalBlockThin);
        list.Add(BlockSettings.armored_diagonalBlockSteep_right);
        list.Add(BlockSettings.armored_diagonalBlockSteep_left);

        return list;
    }

    public static string getShipFixtureSpriteString(int blockInt, byte damagedState, bool isGetWithVisualEffects)
    {
        string sprite_string = null;

        return sprite_string;
    }

    //check is the block connects at any visual level
    public static bool canBlockConnect(short blockInt, byte connectDirection)
    {

        // The grid value is split the same way as GetBlockId and GetRotation, so 1111 gives
        // blockID 111 and rotation 1.
        int blockID = blockInt / 10;
        int blockRotation = blockInt % 10;

        // The requested direction is turned into the block's unrotated frame, so each set below
        // lists directions for rotation 0 only. Example: regular_slopedBlock at rotation 1
        // (blockInt 111) asked about direction 5 checks 3, which is in its set {3, 4, 5, 6}, so it
        // returns true; direction 1 becomes 7 and returns false.
        byte realConnectDirection = rotateConnectionDirection(connectDirection, blockRotation);


        // blockInt values 0 to 9 decode to blockID 0 and never connect. A rotation digit outside 0
        // to 3, or a direction outside 1 to 8 at rotations 1 to 3, yields direction 0, which only
        // the branches that return true unconditionally accept.
        if (blockID == empty)
            return false;

        //based on block // direction is coherent to hitbox mask numbering
        if (blockID == regular_square || blockID == armored_square)
            return true;
        else if (blockID == regular_slopedBlock || blockID == armored_slopedBlock)
        {
            // Each branch pairs the regular and armored ID of one shape, so both variants always
            // connect on the same sides.
            if (realConnectDirection == (byte)3 || realConnectDirection == (byte)4 || realConnectDirection == (byte)5 || realConnectDirection == (byte)6)
                return true;
            else
                return false;
        }
        else if (blockID == regular_smallGradualSlopedBlock_right || blockID == armored_smallGradualSlopedBlock_right)
        {
            if (realConnectDirection == (byte)4 || realConnectDirection == (byte)5 || realConnectDirection == (byte)6)
                return true;
            else
                return false;
        }
        else if (blockID == regular_smallGradualSlopedBlock_left || blockID == armored_smallGradualSlopedBlock_left)
        {
            if (realConnectDirection == (byte)5 || realConnectDirection == (byte)6 || realConnectDirection == (byte)7)
                return true;
            else
                return false;
        }
        else if (blockID == regular_bigGradualSlopedBlock_right || blockID == armored_bigGradualSlopedBlock_right)
        {
            if (realConnectDirection == (byte)3 || realConnectDirection == (byte)4 || realConnectDirection == (byte)5 || realConnectDirection == (byte)6 || realConnectDirection == (byte)7)
                return true;
            else
                return false;
        }
        else if (blockID == regular_bigGradualSlopedBlock_left || blockID == armored_bigGradualSlopedBlock_left)
        {
            if (realConnectDirection == (byte)4 || realConnectDirection == (byte)5 || realConnectDirection == (byte)6 || realConnectDirection == (byte)7 || realConnectDirection == (byte)8)
                return true;
            else
                return false;
        }
        else if (blockID == regular_halfBlock || blockID == armored_halfBlock)
        {
            if (realConnectDirection == (byte)4 || realConnectDirection == (byte)5 || realConnectDirection == (byte)6 || realConnectDirection == (byte)7)
                return true;
            else
                return false;
        }
        else if (blockID == regular_halfBlockWithSlopedCorner_left || blockID == armored_halfBlockWithSlopedCorner_left)
        {
            if (realConnectDirection == (byte)4 || realConnectDirection == (byte)5 || realConnectDirection == (byte)6)
                return true;
            else
                return false;
        }
        else if (blockID == regular_halfBlockWithSlopedCorner_right || blockID == armored_halfBlockWithSlopedCorner_right)
        {
            if (realConnectDirection == (byte)5 || realConnectDirection == (byte)6 || realConnectDirection == (byte)7)
                return true;
            else
                return false;
        }
        else if (blockID == regular_quarterBlock || blockID == armored_quarterBlock)
        {
            if (realConnectDirection == (byte)4 || realConnectDirection == (byte)5)
                return true;
            else
                return false;
        }
        else if (blockID == regular_slopedQuarterBlock || blockID == armored_slopedQuarterBlock)
        {
            if (realConnectDirection == (byte)4 || realConnectDirection == (byte)5)
                return true;
            else
                return false;
        }
        else if (blockID == regular_blockWithSlopedCorner || blockID == armored_blockWithSlopedCorner)
        {
            if (realConnectDirection == (byte)2 || realConnectDirection == (byte)3 || realConnectDirection == (byte)4 || realConnectDirection == (byte)5 || realConnectDirection == (byte)6 || realConnectDirection == (byte)7)
                return true;
            else
                return false;
        }
        else if (blockID == regular_diagonalBlockFat || blockID == armored_diagonalBlockFat)
        {
            if (realConnectDirection == (byte)2 || realConnectDirection == (byte)3 || realConnectDirection == (byte)6 || realConnectDirection == (byte)7)
                return true;
            else
                return false;
        }
        else if (blockID == regular_diagonalBlockThin || blockID == armored_diagonalBlockThin)
        {
            // The thin and steep diagonals connect in two directions each; the steep right and
            // left versions use different pairs, {2, 6} and {1, 5}, rather than one set rotated.
            switch (realConnectDirection)
            {
                case (byte)3:
                case (byte)6:
                    return true;
                default:
                    return false;
            }
        }
        else if (blockID == regular_diagonalBlockSteep_right || blockID == armored_diagonalBlockSteep_right)
        {
            switch (realConnectDirection)
            {
                case (byte)2:
                case (byte)6:
                    return true;
                default:
                    return false;
            }
        }
        else if (blockID == regular_diagonalBlockSteep_left || blockID == armored_diagonalBlockSteep_left)
        {
            switch (realConnectDirection)
            {
                case (byte)1:
                case (byte)5:
                    return true;
                default:
                    return false;
            }
        }
        else if (blockID == smallThruster)
        {
            if (realConnectDirection == (byte)1 || realConnectDirection == (byte)2 || realConnectDirection == (byte)3 || realConnectDirection == (byte)8)
                return true;
            else
                return false;
        }
        else if (blockID == bigThruster_baseLeft_main)
        {
            // Each of the big thruster's four cells has its own set: the main and base-right cells
            // accept six directions each, while the end cells accept only 2 (end-left) or 1
            // (end-right).
            if (realConnectDirection == (byte)1 || realConnectDirection == (byte)2 || realConnectDirection == (byte)3 || realConnectDirection == (byte)4 || realConnectDirection == (byte)5 || realConnectDirection == (byte)8)
                return true;
            else
                return false;
        }
        else if (blockID == bigThruster_baseRight_filler)
        {
            if (realConnectDirection == (byte)1 || realConnectDirection == (byte)2 || realConnectDirection == (byte)3 || realConnectDirection == (byte)6 || realConnectDirection == (byte)7 || realConnectDirection == (byte)8)
                return true;
            else
                return false;
        }
        else if (blockID == bigThruster_endLeft_filler)
        {
            if (realConnectDirection == (byte)2)
                return true;
            else
                return false;
        }
        else if (blockID == bigThruster_endRight_filler)
        {
            if (realConnectDirection == (byte)1)
                return true;
            else
                return false;
        }
        else if (blockID == weaponSlot_sideMounted_left_topLeft_main || blockID == weaponSlot_sideMounted_left_bottomLeft_filler)
        {
            // The side-mounted slots mirror each other: on the left slot the main and bottom-left
            // cells connect only on 3 and 4 while its right-hand cells connect everywhere; on the
            // right slot the right-hand cells connect only on 7 and 8 while the main and
            // bottom-left cells connect everywhere.
            if (realConnectDirection == (byte)3 || realConnectDirection == (byte)4)
                return true;
            else
                return false;
        }
        else if (blockID == weaponSlot_sideMounted_left_topRight_filler || blockID == weaponSlot_sideMounted_left_bottomRight_filler)
        {
            return true;
        }
        else if (blockID == weaponSlot_sideMounted_right_topRight_filler || blockID == weaponSlot_sideMounted_right_bottomRight_filler)
        {
            if (realConnectDirection == (byte)8 || realConnectDirection == (byte)7)
                return true;
            else
                return false;
        }
        else if (blockID == weaponSlot_sideMounted_right_topLeft_main || blockID == weaponSlot_sideMounted_right_bottomLeft_filler)
        {
            return true;
        }
        else if (blockID == weaponSlot_topMounted_topLeft_main)
        {
            if (realConnectDirection == (byte)3 || realConnectDirection == (byte)4 || realConnectDirection == (byte)5 || realConnectDirection == (byte)6 || realConnectDirection == (byte)7)
                return true;
            else
                return false;
        }
        else if (blockID == weaponSlot_topMounted_topRight_filler)
        {
            if (realConnectDirection == (byte)4 || realConnectDirection == (byte)5 || realConnectDirection == (byte)6 || realConnectDirection == (byte)7 || realConnectDirection == (byte)8)
                return true;
            else
                return false;
        }
        else if (blockID == weaponSlot_topMounted_bottomLeft_filler || blockID == weaponSlot_topMounted_bottomRight_filler)
        {

            // The bottom cells of the top-mounted slot, and every cell of the shield generator and
            // big engine, connect in all directions, direction 0 included.
            return true;
        }
        else if (blockID == shieldGenerator_topLeft_main || blockID == shieldGenerator_topRight_filler || blockID == shieldGenerator_bottomLeft_filler || blockID == shieldGenerator_bottomRight_filler)
        {
            return true;
        }
        else if (blockID == bigEngine_topLeft_main || blockID == bigEngine_topRight_filler || blockID == bigEngine_bottomLeft_filler || blockID == bigEngine_bottomRight_filler)
        {
            return true;
        }

        // Any ID that no branch above names returns false.
        return false;

    }

    /// <summary>
    /// Directions are numbered 1 to 8 around the block, and each quarter rotation shifts a
    /// direction back by two steps, wrapping from 1 to 8: the result is ((d - 1 - 2 * rotation) mod
    /// 8) + 1, so direction 1 becomes 7, 5 and 3 at rotations 1, 2 and 3.
    /// </summary>
    public static byte rotateConnectionDirection(byte connectDirection, int blockRotation)
    {
        // Rotation 0 returns the input as is, even a direction outside 1 to 8; at rotations 1 to 3
        // such a direction maps to 0 through the default cases.
        if (blockRotation == 0)
            return connectDirection;

        if (blockRotation == 1)
        {
            switch (connectDirection)
            {
                case 1: return 7;
                case 2: return 8;
                case 3: return 1;
                case 4: return 2;
                case 5: return 3;
                case 6: return 4;
                case 7: return 5;
                case 8: return 6;
                default: return (byte)0;
            }
        }
        else if (blockRotation == 2)
        {
            switch (connectDirection)
            {
                case 1: return 5;
                case 2: return 6;
                case 3: return 7;
                case 4: return 8;
                case 5: return 1;
                case 6: return 2;
                case 7: return 3;
                case 8: return 4;
                default: return (byte)0;
            }
        }
        else if (blockRotation == 3)
        {
            switch (connectDirection)
            {
                case 1: return 3;
                case 2: return 4;
                case 3: return 5;
                case 4: return 6;
                case 5: return 7;
                case 6: return 8;
                case 7: return 1;
                case 8: return 2;
                default: return (byte)0;
            }
        }

        // Rotations outside 0 to 3 reach here and map every direction to 0.
        return (byte)0;
    }

    /// <summary>
    /// Clears the three filler cells of the 2x2 fixture whose main cell is at shipIntArray[i][j],
    /// leaving the main cell itself in place. Index 0 of each offset is added to j (column) and
    /// index 1 to i (row). Example: a main cell at [5][5] with rotation 0 clears [5][6], [6][5] and
    /// [6][6]; with rotation 2 it clears [5][4], [4][5] and [4][4].
    /// </summary>
    public static void remove2x2Block_BelongingFillerBlocks(short[][] shipIntArray, int i, int j)
    {
        int rotatedVal;
        int[] m_index;

        // The cell at (i, j) must be the main cell, and all target cells must lie inside the
        // jagged array or an IndexOutOfRangeException is thrown; a rotation digit outside 0 to 3
        // gives zero offsets, so the main cell itself is set to 0.
        rotatedVal = shipIntArray[i][j] % 10;

        m_index = BlockSettings.get2x2Block_TopRight_index(rotatedVal);
        shipIntArray[i + m_index[1]][j + m_index[0]] = 0;

        m_index = BlockSettings.get2x2Block_BottomLeft_index(rotatedVal);
        shipIntArray[i + m_index[1]][j + m_index[0]] = 0;

        m_index = BlockSettings.get2x2Block_BottomRight_index(rotatedVal);
        shipIntArray[i + m_index[1]][j + m_index[0]] = 0;
    }

    /// <summary>
    /// Offsets are {column, row} from the main cell, with rows growing downward. Each quarter
    /// rotation turns (x, y) into (-y, x), so top-right goes (1, 0), (0, 1), (-1, 0), (0, -1) for
    /// rotations 0 to 3; any other rotation keeps the new array's zeros.
    /// </summary>
    public static int[] get2x2Block_TopRight_index(int blockRotation)
    {
        int[] m_index = new int[2];
        if (blockRotation == 0)
        {
            m_index[0] = 1;
            m_index[1] = 0;
        }
        else if (blockRotation == 1)
        {
            m_index[0] = 0;
            m_index[1] = 1;
        }
        else if (blockRotation == 2)
        {
            m_index[0] = -1;
            m_index[1] = 0;
        }
        else if (blockRotation == 3)
        {
            m_index[0] = 0;
            m_index[1] = -1;
        }

        return m_index;
    }

    /// <summary>
    /// Same rotation rule as the top-right helper, starting from (0, 1): rotation 1 gives (-1, 0),
    /// 2 gives (0, -1) and 3 gives (1, 0).
    /// </summary>
    public static int[] get2x2Block_BottomLeft_index(int blockRotation)
    {
        int[] m_index = new int[2];
        if (blockRotation == 0)
        {
            m_index[0] = 0;
            m_index[1] = 1;
        }
        else if (blockRotation == 1)
        {
            m_index[0] = -1;
            m_index[1] = 0;
        }
        else if (blockRotation == 2)
        {
            m_index[0] = 0;
            m_index[1] = -1;
        }
        else if (blockRotation == 3)
        {
            m_index[0] = 1;
            m_index[1] = 0;
        }

        return m_index;

    }

    /// <summary>
    /// Starting from the diagonal (1, 1), rotations 1 to 3 give (-1, 1), (-1, -1) and (1, -1); for
    /// each rotation 0 to 3 this differs from the other two helpers' offsets, so the three cleared
    /// cells are distinct.
    /// </summary>
    public static int[] get2x2Block_BottomRight_index(int blockRotation)
    {
        int[] m_index = new int[2];
        if (blockRotation == 0)
        {
            m_index[0] = 1;
            m_index[1] = 1;
        }
        else if (blockRotation == 1)
        {
            m_index[0] = -1;
            m_index[1] = 1;
        }
        else if (blockRotation == 2)
        {
            m_index[0] = -1;
            m_index[1] = -1;
        }
        else if (blockRotation == 3)
        {
            m_index[0] = 1;
            m_index[1] = -1;
        }

        return m_index;
    }



    //from the end of 1x1 blocks
    public static int get2x2BlockPosition(int blockID)
    {
        //check if it is the top left part
        if (blockID == BlockSettings.bigThruster_baseLeft_main || blockID == BlockSettings.bigEngine_topLeft_main ||
            blockID == BlockSettings.weaponSlot_topMounted_topLeft_main || blockID == BlockSettings.weaponSlot_sideMounted_left_topLeft_main ||
            blockID == BlockSettings.weaponSlot_sideMounted_right_topLeft_main || blockID == BlockSettings.shieldGenerator_topLeft_main)
        {
            // The codes 1 to 4 equal the numeric values of ENUM_2x2Block_Position TopLeft to
            // BottomRight; this first group returns 1 for the main cells of the six 2x2 fixtures.
            return 1;
        }
        else if (blockID == BlockSettings.bigThruster_baseRight_filler || blockID == BlockSettings.bigEngine_topRight_filler ||
            blockID == BlockSettings.weaponSlot_topMounted_topRight_filler || blockID == BlockSettings.weaponSlot_sideMounted_left_topRight_filler ||
            blockID == BlockSettings.weaponSlot_sideMounted_right_topRight_filler || blockID == BlockSettings.shieldGenerator_topRight_filler)
        {
            return 2;
        }
        else if (blockID == BlockSettings.bigThruster_endLeft_filler || blockID == BlockSettings.bigEngine_bottomLeft_filler ||
            blockID == BlockSettings.weaponSlot_topMounted_bottomLeft_filler || blockID == BlockSettings.weaponSlot_sideMounted_left_bottomLeft_filler ||
            blockID == BlockSettings.weaponSlot_sideMounted_right_bottomLeft_filler || blockID == BlockSettings.shieldGenerator_bottomLeft_filler)
        {
            return 3;
        }
        else if (blockID == BlockSettings.bigThruster_endRight_filler || blockID == BlockSettings.bigEngine_bottomRight_filler ||
            blockID == BlockSettings.weaponSlot_topMounted_bottomRight_filler || blockID == BlockSettings.weaponSlot_sideMounted_left_bottomRight_filler ||
            blockID == BlockSettings.weaponSlot_sideMounted_right_bottomRight_filler || blockID == BlockSettings.shieldGenerator_bottomRight_filler)
        {
            return 4;
        }

        // 0 (None) for the small thruster, every shape, empty and unlisted IDs; the argument is a
        // block ID, so a grid value must be divided by 10 first.
        return 0;
    }


}
