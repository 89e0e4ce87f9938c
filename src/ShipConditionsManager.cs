/*
 * Checks whether a ship layout stored as a grid of block values is a valid build, and shows the
 * result on requirement rows in the builder UI. Ship_v1_ShipRequirementsObject scans the grid once
 * in its constructor. It counts blocks by type, records which directions thrusters face, marks
 * build-preventer footprints in byte grids, checks that the four cells of each 2x2 fixture match,
 * and runs a flood fill to test connectivity. ShipConditionsManager takes one of these objects and
 * compares its counts with the current game settings. It writes each row's met state and a
 * "(placed/max)" label, or shows a corrupted-or-outdated warning in place of the rows. The static
 * IS_USE_TOTAL_SHIP_SYSTEMS_PLACED flag decides whether weapons and shield generators share one
 * limit or have separate limits, both in the UI and in getIsBreakingConditionRules.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Playables;
using pelverio;

/// <summary>
/// Shows the results of an already computed Ship_v1_ShipRequirementsObject. It keeps no counts of
/// its own and reads the limits from GameSettingsManager each time a check runs.
/// </summary>
public class ShipConditionsManager : MonoBehaviour
{
    /// <summary>
    /// Each row is marked met or unmet through Set_is_requirement_met and hidden through
    /// Set_is_show. Rows that show a count also take a "number_of_blocks_placed" localization
    /// parameter.
    /// </summary>
    [SerializeField]
    ShipBuilder_ShipRequirement shipRequirement_all_blocks_connected;
    [SerializeField]
    ShipBuilder_ShipRequirement shipRequirement_one_reactor_placed;
    [SerializeField]
    ShipBuilder_ShipRequirement shipRequirement_thruster_in_every_direction;
    [SerializeField]
    ShipBuilder_ShipRequirement shipRequirement_thruster_limit;
    [SerializeField]
    ShipBuilder_ShipRequirement shipRequirement_weapon_limit;
    [SerializeField]
    ShipBuilder_ShipRequirement shipRequirement_shield_generator_limit;
    [SerializeField]
    ShipBuilder_ShipRequirement shipRequirement_ship_systems_limit;
    [SerializeField]
    ShipBuilder_ShipRequirement shipRequirement_armored_block_limit;
    [SerializeField]
    ShipBuilder_ShipRequirement shipRequirement_total_block_limit;

    /// <summary>
    /// This text is shown instead of every requirement row when a 2x2 fixture's cells are
    /// inconsistent or build preventers overlap.
    /// </summary>
    [SerializeField]
    TMP_Text tmp_condition_shipCorruptedOrOutdated;

    /// <summary>
    /// Static, so one value is shared by every instance and by
    /// get_is_ship_systems_breaking_condition_rules. When true, weapons and shield generators count
    /// against one combined ship-systems limit instead of two separate limits.
    /// </summary>
    public static bool IS_USE_TOTAL_SHIP_SYSTEMS_PLACED = true;

    /// <summary>
    /// Holds the object from the last checkIfConditionsAreMet call, and stays null until the first
    /// call.
    /// </summary>
    Ship_v1_ShipRequirementsObject shipInt2DArrayCondition = null;

    private void Awake()
    {
        // The warning starts hidden, so the rows are visible until a check finds inconsistent
        // parts.
        tmp_condition_shipCorruptedOrOutdated.enabled = false;

        // The flag is read only here, so which limit rows are active is fixed at Awake. Rows for
        // the unused mode stay inactive and are never updated afterwards.
        shipRequirement_ship_systems_limit.gameObject.SetActive(IS_USE_TOTAL_SHIP_SYSTEMS_PLACED);
        shipRequirement_weapon_limit.gameObject.SetActive(!IS_USE_TOTAL_SHIP_SYSTEMS_PLACED);
        shipRequirement_shield_generator_limit.gameObject.SetActive(!IS_USE_TOTAL_SHIP_SYSTEMS_PLACED);
    }

    /// <summary>
    /// Only copies results into the UI and does no scanning itself. The object passed in is kept so
    /// getShipInt2DArrayCondition can return it later.
    /// </summary>
    public void checkIfConditionsAreMet(Ship_v1_ShipRequirementsObject shipInt2DArrayCondition)
    {
        this.shipInt2DArrayCondition = shipInt2DArrayCondition;

        shipRequirement_all_blocks_connected.Set_is_requirement_met(shipInt2DArrayCondition.is_All_Ship_Blocks_Connected);

        // The reactor row has a fixed limit of 1. It is met only when exactly one reactor is
        // placed, so 2 reactors show "(2/1)" and the row is unmet.
        string number_of_blocks_placed = "(" + shipInt2DArrayCondition.number_Of_Reactors_Placed.ToString() + "/" + "1" + ")";
        shipRequirement_one_reactor_placed.Get_LocalizationParamsManager().SetParameterValue("number_of_blocks_placed", number_of_blocks_placed, true);
        shipRequirement_one_reactor_placed.Set_is_requirement_met(shipInt2DArrayCondition.is_One_Reactor_Placed);

        shipRequirement_thruster_in_every_direction.Set_is_requirement_met(shipInt2DArrayCondition.is_At_Least_One_Thruster_In_Each_Direction);

        // Each count row follows the same pattern: the label is "(placed/max)", and the row is met
        // when placed <= max. For example, 8 thrusters with a limit of 8 show "(8/8)" and the row
        // is met. A big thruster adds 2 to the placed count.
        number_of_blocks_placed = "(" + shipInt2DArrayCondition.number_Of_Thrusters_Placed.ToString() + "/" + GameSettingsManager.getCurrentGameSettings().maximumNumberOfThrustersAllowed.ToString() + ")";
        shipRequirement_thruster_limit.Get_LocalizationParamsManager().SetParameterValue("number_of_blocks_placed", number_of_blocks_placed, true);
        shipRequirement_thruster_limit.Set_is_requirement_met(shipInt2DArrayCondition.number_Of_Thrusters_Placed <= GameSettingsManager.getCurrentGameSettings().maximumNumberOfThrustersAllowed);

        // Follows the same flag branch as Awake, so only the rows Awake activated get new values.
        if (IS_USE_TOTAL_SHIP_SYSTEMS_PLACED)
        {
            number_of_blocks_placed = "(" + shipInt2DArrayCondition.number_Of_Ship_Systems_Placed.ToString() + "/" + GameSettingsManager.getCurrentGameSettings().maximumNumberOfShipSystemsAllowed.ToString() + ")";
            shipRequirement_ship_systems_limit.Get_LocalizationParamsManager().SetParameterValue("number_of_blocks_placed", number_of_blocks_placed, true);
            shipRequirement_ship_systems_limit.Set_is_requirement_met(shipInt2DArrayCondition.number_Of_Ship_Systems_Placed <= GameSettingsManager.getCurrentGameSettings().maximumNumberOfShipSystemsAllowed);
        }
        else
        {
            number_of_blocks_placed = "(" + shipInt2DArrayCondition.number_Of_Weapons_Placed.ToString() + "/" + GameSettingsManager.getCurrentGameSettings().maximumNumberOfWeaponsAllowed.ToString() + ")";
            shipRequirement_weapon_limit.Get_LocalizationParamsManager().SetParameterValue("number_of_blocks_placed", number_of_blocks_placed, true);
            shipRequirement_weapon_limit.Set_is_requirement_met(shipInt2DArrayCondition.number_Of_Weapons_Placed <= GameSettingsManager.getCurrentGameSettings().maximumNumberOfWeaponsAllowed);

            number_of_blocks_placed = "(" + shipInt2DArrayCondition.number_Of_Shield_Generators_Placed.ToString() + "/" + GameSettingsManager.getCurrentGameSettings().maximumNumberOfShieldGeneratorsAllowed.ToString() + ")";
            shipRequirement_shield_generator_limit.Get_LocalizationParamsManager().SetParameterValue("number_of_blocks_placed", number_of_blocks_placed, true);
            shipRequirement_shield_generator_limit.Set_is_requirement_met(shipInt2DArrayCondition.number_Of_Shield_Generators_Placed <= GameSettingsManager.getCurrentGameSettings().maximumNumberOfShieldGeneratorsAllowed);
        }

        number_of_blocks_placed = "(" + shipInt2DArrayCondition.number_Of_Armored_Blocks_Placed.ToString() + "/" + GameSettingsManager.getCurrentGameSettings().maximumNumberOfArmoredBlocksPlaced.ToString() + ")";
        shipRequirement_armored_block_limit.Get_LocalizationParamsManager().SetParameterValue("number_of_blocks_placed", number_of_blocks_placed, true);
        shipRequirement_armored_block_limit.Set_is_requirement_met(shipInt2DArrayCondition.number_Of_Armored_Blocks_Placed <= GameSettingsManager.getCurrentGameSettings().maximumNumberOfArmoredBlocksPlaced);

        number_of_blocks_placed = "(" + shipInt2DArrayCondition.total_Number_Of_Blocks_Placed.ToString() + "/" + GameSettingsManager.getCurrentGameSettings().maximumTotalNumberOfBlocksPlaced.ToString() + ")";
        shipRequirement_total_block_limit.Get_LocalizationParamsManager().SetParameterValue("number_of_blocks_placed", number_of_blocks_placed, true);
        shipRequirement_total_block_limit.Set_is_requirement_met(shipInt2DArrayCondition.total_Number_Of_Blocks_Placed <= GameSettingsManager.getCurrentGameSettings().maximumTotalNumberOfBlocksPlaced);

        // Any 2x2 mismatch or overlapping preventer marks the layout as corrupted or outdated. The
        // row values written above stay set but are hidden.
        if (!shipInt2DArrayCondition.is_All_Filler_Blocks_Got_Main_Block_In_Correct_Position ||
            !shipInt2DArrayCondition.is_All_Main_Blocks_Got_Belonging_Filler_Blocks_In_The_Correct_Positions ||
            shipInt2DArrayCondition.is_Got_Overlapping_Builder_Preventers ||
            shipInt2DArrayCondition.is_Got_Overlapping_Special_Builder_Preventers_thrusters ||
            shipInt2DArrayCondition.is_Got_Overlapping_Special_Builder_Preventers_weapons ||
            shipInt2DArrayCondition.is_Got_Overlapping_Special_Builder_Preventers_shieldGenerators)
        {
            set_display_corrupted_or_outdated_warning(true);
        }
        else
        {
            set_display_corrupted_or_outdated_warning(false);
        }
    }

    /// <summary>
    /// Showing the warning hides every active row, and hiding it shows them again. The flag branch
    /// matches Awake so rows that were never activated are left alone.
    /// </summary>
    void set_display_corrupted_or_outdated_warning(bool is_display_corrupted_or_outdated_warning)
    {
        tmp_condition_shipCorruptedOrOutdated.enabled = is_display_corrupted_or_outdated_warning;

        shipRequirement_all_blocks_connected.Set_is_show(!is_display_corrupted_or_outdated_warning);
        shipRequirement_one_reactor_placed.Set_is_show(!is_display_corrupted_or_outdated_warning);
        shipRequirement_thruster_in_every_direction.Set_is_show(!is_display_corrupted_or_outdated_warning);
        shipRequirement_thruster_limit.Set_is_show(!is_display_corrupted_or_outdated_warning);

        if (IS_USE_TOTAL_SHIP_SYSTEMS_PLACED)
        {
            shipRequirement_ship_systems_limit.Set_is_show(!is_display_corrupted_or_outdated_warning);
        }
        else
        {
            shipRequirement_weapon_limit.Set_is_show(!is_display_corrupted_or_outdated_warning);
            shipRequirement_shield_generator_limit.Set_is_show(!is_display_corrupted_or_outdated_warning);
        }


        shipRequirement_armored_block_limit.Set_is_show(!is_display_corrupted_or_outdated_warning);
        shipRequirement_total_block_limit.Set_is_show(!is_display_corrupted_or_outdated_warning);
    }

    /// <summary>
    /// Returns null if checkIfConditionsAreMet has not been called yet.
    /// </summary>
    public Ship_v1_ShipRequirementsObject getShipInt2DArrayCondition()
    {
        return shipInt2DArrayCondition;
    }
}

/// <summary>
/// Holds the results for one grid, all computed once in the constructor. Each grid value stores a
/// block id as value / 10 and an orientation digit as value % 10. For example, 153 is id 15 with
/// digit 3.
/// </summary>
public class Ship_v1_ShipRequirementsObject
{
    public bool is_All_Ship_Blocks_Connected;

    public bool is_One_Reactor_Placed;
    public bool is_At_Least_One_Thruster_In_Each_Direction;

    public int number_Of_Reactors_Placed;
    public int number_Of_Thrusters_Placed;

    public int number_Of_Weapons_Placed;
    public int number_Of_Shield_Generators_Placed;
    public int number_Of_Ship_Systems_Placed;

    public int number_Of_Armored_Blocks_Placed;
    public int total_Number_Of_Blocks_Placed;

    public float amount_Of_Filled_Blocks_Armored;
    public float total_Amount_Of_Filled_Blocks;

    public bool is_Thruster_Powering_Forward;
    public bool is_Thruster_Powering_Reverse;
    public bool is_Thruster_Powering_Strafe_Left;
    public bool is_Thruster_Powering_Strafe_Right;

    public bool is_Got_Overlapping_Builder_Preventers;

    public bool is_Got_Overlapping_Special_Builder_Preventers_thrusters;
    public bool is_Got_Overlapping_Special_Builder_Preventers_weapons;
    public bool is_Got_Overlapping_Special_Builder_Preventers_shieldGenerators;

    public bool is_All_Main_Blocks_Got_Belonging_Filler_Blocks_In_The_Correct_Positions;
    public bool is_All_Filler_Blocks_Got_Main_Block_In_Correct_Position;

    /// <summary>
    /// Set to true only when the scan finds no non-filler block. In that case
    /// is_All_Ship_Blocks_Connected stays false.
    /// </summary>
    public bool is_Ship_Int_2D_Array_Empty;

    /// <summary>
    /// The grid is kept by reference. The four byte grids have the same size as the grid and count
    /// preventer coverage per cell, where a value above 1 is read as an overlap.
    /// </summary>
    short[,] shipInt2DArray;
    byte[,] build_Preventers_2D_Array;
    byte[,] build_Preventers_2D_Array_special_thrusters;
    byte[,] build_Preventers_2D_Array_special_weapons;
    byte[,] build_Preventers_2D_Array_special_shieldGenerators;

    /// <summary>
    /// All flags and counts are computed here. Changing the grid afterwards does not update them; a
    /// new object must be built.
    /// </summary>
    public Ship_v1_ShipRequirementsObject(short[,] shipInt2DArray)
    {
        this.shipInt2DArray = shipInt2DArray;

        checkShipInt2DArray(this.shipInt2DArray);
    }

    void checkShipInt2DArray(short[,] shipInt2DArray)
    { 
        // Stores the first non-filler block found in row-major order. It seeds the connectivity
        // flood fill, and -1 means no block was found.
        int firstBlockHit_index_Y = -1;
        int firstBlockHit_index_X = -1;

        // Both start true and can only switch to false when a single mismatch is found.
        is_All_Main_Blocks_Got_Belonging_Filler_Blocks_In_The_Correct_Positions = true;
        is_All_Filler_Blocks_Got_Main_Block_In_Correct_Position = true;

        // Fresh arrays are allocated on every scan, so the preventer counts start at zero.
        build_Preventers_2D_Array = new byte[shipInt2DArray.GetLength(0), shipInt2DArray.GetLength(1)];

        build_Preventers_2D_Array_special_thrusters = new byte[shipInt2DArray.GetLength(0), shipInt2DArray.GetLength(1)];
        build_Preventers_2D_Array_special_weapons = new byte[shipInt2DArray.GetLength(0), shipInt2DArray.GetLength(1)];
        build_Preventers_2D_Array_special_shieldGenerators = new byte[shipInt2DArray.GetLength(0), shipInt2DArray.GetLength(1)];


        for (int row = 0; row < shipInt2DArray.GetLength(0); row++)
        {
            for (int col = 0; col < shipInt2DArray.GetLength(1); col++)
            {
                // Empty cells are skipped completely: they are not counted, they get no
                // preventers, and they get no 2x2 checks.
                if (!(shipInt2DArray[row, col] == BlockSettings.empty))
                {
                    // Filler cells of 2x2 fixtures go to the else branch and are only checked
                    // against their main cell. Because of this, a fixture is counted once, through
                    // its main cell.
                    if (!BlockSettings.isBlockIDFillerBlock(shipInt2DArray[row, col] / 10))
                    {
                        if (firstBlockHit_index_Y < 0 || firstBlockHit_index_X < 0)
                        {
                            firstBlockHit_index_Y = row;
                            firstBlockHit_index_X = col;
                        }

                        // General preventers are marked for every block type that has tile
                        // occupiers. Special preventers are marked below only for thrusters,
                        // weapons and shield generators.
                        if (StaticMethods_ShipBuilder_BuildPreventers.isGotTileOccupiers((short)(shipInt2DArray[row, col] / 10)))
                        {
                            StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_all(build_Preventers_2D_Array, shipInt2DArray[row, col], (byte)row, (byte)col);
                        }

                        // A reactor is recognised by its top-left main id, so it counts once even
                        // though it covers four cells.
                        if (shipInt2DArray[row, col] / 10 == BlockSettings.bigEngine_topLeft_main)
                        {
                            number_Of_Reactors_Placed++;
                        }
                        else if (shipInt2DArray[row, col] / 10 == BlockSettings.smallThruster ||
                                shipInt2DArray[row, col] / 10 == BlockSettings.bigThruster_baseLeft_main)
                        {
                            if (shipInt2DArray[row, col] / 10 == BlockSettings.smallThruster)
                            {
                                number_Of_Thrusters_Placed++;
                            }
                            else if (shipInt2DArray[row, col] / 10 == BlockSettings.bigThruster_baseLeft_main)
                            {
                                // A big thruster counts as 2 toward the thruster limit. For
                                // example, one small thruster and one big thruster give 3.
                                number_Of_Thrusters_Placed += 2;
                            }


                            // The orientation digit picks the direction: 0 is forward, 1 is strafe
                            // right, 2 is reverse and 3 is strafe left. Any other digit sets no
                            // direction. For example, two thrusters with digits 0 and 2 set only
                            // forward and reverse.
                            if (shipInt2DArray[row, col] % 10 == 0) { is_Thruster_Powering_Forward = true; }
                            if (shipInt2DArray[row, col] % 10 == 1) { is_Thruster_Powering_Strafe_Right = true; }
                            if (shipInt2DArray[row, col] % 10 == 2) { is_Thruster_Powering_Reverse = true; }
                            if (shipInt2DArray[row, col] % 10 == 3) { is_Thruster_Powering_Strafe_Left = true; }

                            // Each category gets its own special grid. Because of this, only
                            // special preventers of the same category are checked against each
                            // other.
                            if (StaticMethods_ShipBuilder_BuildPreventers.isGotSpecialTileOccupiers((short)(shipInt2DArray[row, col] / 10)))
                            {
                                StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_special(build_Preventers_2D_Array_special_thrusters, shipInt2DArray[row, col], (byte)row, (byte)col);
                            }
                        }

                        else if (shipInt2DArray[row, col] / 10 == BlockSettings.weaponSlot_sideMounted_left_topLeft_main ||
                            shipInt2DArray[row, col] / 10 == BlockSettings.weaponSlot_sideMounted_right_topLeft_main ||
                            shipInt2DArray[row, col] / 10 == BlockSettings.weaponSlot_topMounted_topLeft_main)
                        {
                            number_Of_Weapons_Placed++;

                            if (StaticMethods_ShipBuilder_BuildPreventers.isGotSpecialTileOccupiers((short)(shipInt2DArray[row, col] / 10)))
                            {
                                StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_special(build_Preventers_2D_Array_special_weapons, shipInt2DArray[row, col], (byte)row, (byte)col);
                            }
                        }
                        else if (shipInt2DArray[row, col] / 10 == BlockSettings.shieldGenerator_topLeft_main)
                        {
                            number_Of_Shield_Generators_Placed++;

                            if (StaticMethods_ShipBuilder_BuildPreventers.isGotSpecialTileOccupiers((short)(shipInt2DArray[row, col] / 10)))
                            {
                                StaticMethods_ShipBuilder_BuildPreventers.placeBuildPreventers_in_2DArray_special(build_Preventers_2D_Array_special_shieldGenerators, shipInt2DArray[row, col], (byte)row, (byte)col);
                            }
                        }

                        // A 2x2 fixture adds 4 to the total block count and is never counted as
                        // armored, even if its id is armored.
                        if (BlockSettings.isShipFixture2x2(shipInt2DArray[row, col] / 10))
                        {
                            total_Number_Of_Blocks_Placed += 4;

                            if (!checkThatMainBlockGotBelongingFillerBlocksInTheCorrectPositions(shipInt2DArray[row, col], row, col, shipInt2DArray))
                            {
                                is_All_Main_Blocks_Got_Belonging_Filler_Blocks_In_The_Correct_Positions = false;
                            }
                        }
                        else
                        {
                            // Only single-cell blocks can add to the armored count. Each one adds
                            // 1 to the count and adds its size multiplier to the armored amount.
                            if (BlockSettings.isBlockArmored(shipInt2DArray[row, col] / 10))
                            {
                                number_Of_Armored_Blocks_Placed++;
                                amount_Of_Filled_Blocks_Armored += BlockSettings.getBlockSizeMultiplier(shipInt2DArray[row, col] / 10);
                            }

                            total_Number_Of_Blocks_Placed++;
                        }

                        // The size multiplier is added once for every non-filler block, including
                        // each 2x2 main cell.
                        total_Amount_Of_Filled_Blocks += BlockSettings.getBlockSizeMultiplier(shipInt2DArray[row, col] / 10);
                    }
                    else 
                    {
                        if (!checkThatFillerBlockGotMainBlockInCorrectPosition(shipInt2DArray[row, col], row, col, shipInt2DArray))
                        {
                            is_All_Filler_Blocks_Got_Main_Block_In_Correct_Position = false;
                        }
                    }

                }
            }
        }

        // The combined total is computed after the scan, from the two separate counts.
        number_Of_Ship_Systems_Placed = number_Of_Weapons_Placed + number_Of_Shield_Generators_Placed;

        if (firstBlockHit_index_Y >= 0 && firstBlockHit_index_X >= 0)
        {
            // The flag is the opposite of checkIfShipIsSplit, computed from the first block found.
            is_All_Ship_Blocks_Connected = !checkIfShipIsSplit(shipInt2DArray, firstBlockHit_index_Y, firstBlockHit_index_X);
        }
        else
        {
            is_Ship_Int_2D_Array_Empty = true;
        }

        // Exactly one reactor is required. Zero reactors or two or more leave this false.
        if (number_Of_Reactors_Placed == 1)
        {
            is_One_Reactor_Placed = true;
        }

        // At least one thruster must face each of the four directions.
        if ((is_Thruster_Powering_Forward && is_Thruster_Powering_Reverse && is_Thruster_Powering_Strafe_Left && is_Thruster_Powering_Strafe_Right))
        {
            is_At_Least_One_Thruster_In_Each_Direction = true;
        }

        // Overlap checks run after the scan, because every footprint must be marked before
        // overlaps can be counted.
        is_Got_Overlapping_Builder_Preventers = check_if_buildPreventers_overlap_self_or_blocks(shipInt2DArray, build_Preventers_2D_Array);

        is_Got_Overlapping_Special_Builder_Preventers_thrusters = check_if_specialBuildPreventers_overlap_self(build_Preventers_2D_Array_special_thrusters);
        is_Got_Overlapping_Special_Builder_Preventers_weapons = check_if_specialBuildPreventers_overlap_self(build_Preventers_2D_Array_special_weapons);
        is_Got_Overlapping_Special_Builder_Preventers_shieldGenerators = check_if_specialBuildPreventers_overlap_self(build_Preventers_2D_Array_special_shieldGenerators);
    }

    /// <summary>
    /// Returns true at the first cell where two or more general preventers stack, or where any
    /// preventer lies on a non-empty cell. Returns false only if no such cell exists.
    /// </summary>
    bool check_if_buildPreventers_overlap_self_or_blocks(short[,] shipInt2DArray, byte[,] buildPreventers2DArray)
    {
        for (int i = 0; i < buildPreventers2DArray.GetLength(0); i++)
        {
            for (int j = 0; j < buildPreventers2DArray.GetLength(1); j++)
            {
                if (buildPreventers2DArray[i, j] > 1)
                {
                    return true;
                }
                else if (buildPreventers2DArray[i, j] > 0 && !(shipInt2DArray[i, j] == BlockSettings.empty))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Like the general check, but it only looks for preventers stacking on each other. Special
    /// preventers lying on blocks are not tested here.
    /// </summary>
    bool check_if_specialBuildPreventers_overlap_self(byte[,] buildPreventers2DArray_special)
    {
        for (int i = 0; i < buildPreventers2DArray_special.GetLength(0); i++)
        {
            for (int j = 0; j < buildPreventers2DArray_special.GetLength(1); j++)
            {
                if (buildPreventers2DArray_special[i, j] > 1)
                {
                    return true;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// Flood-fills from the seed, then scans every cell. If any non-empty cell was not reached, the
    /// ship is split and the method returns true. Filler cells count as non-empty, so they must
    /// also be reached.
    /// </summary>
    bool checkIfShipIsSplit(short[,] shipInt2DArray, int firstBlockHit_index_Y, int firstBlockHit_index_X)
    {
        bool[,] hasIndexBeenVisitedArray = new bool[shipInt2DArray.GetLength(0), shipInt2DArray.GetLength(1)];

        checkIfFixtureIsConnected(shipInt2DArray, hasIndexBeenVisitedArray, firstBlockHit_index_Y, firstBlockHit_index_X);

        for (short i = 0; i < hasIndexBeenVisitedArray.GetLength(0); i++)
        {
            for (short j = 0; j < hasIndexBeenVisitedArray.GetLength(1); j++)
            {
                if (!hasIndexBeenVisitedArray[i, j] && !(shipInt2DArray[i, j] == BlockSettings.empty))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// This is a recursive flood fill. Here "col" indexes dimension 0 and "row" indexes dimension
    /// 1. It returns at once for cells out of range, empty or already visited. Otherwise it marks
    /// the cell and moves to each neighbour whose connection test passes.
    /// </summary>
    void checkIfFixtureIsConnected(short[,] shipBodyIntArray, bool[,] hasIndexBeenVisitedArray, int col, int row)
    {
        if (row < 0)
        {
            return;
        }
        if (col < 0)
        {
            return;
        }

        if (!(row < shipBodyIntArray.GetLength(1)))
        {
            return;
        }
        if (!(col < shipBodyIntArray.GetLength(0)))
        {
            return;
        }

        if (shipBodyIntArray[col, row] == BlockSettings.empty)
        {
            return;
        }

        if (hasIndexBeenVisitedArray[col, row])
        {
            return;
        }

        hasIndexBeenVisitedArray[col, row] = true;

        // A move needs both cells to accept facing side numbers. Toward dimension 0 minus one, the
        // pairs are 1 with 6 or 2 with 5, and toward plus one they are 5 with 2 or 6 with 1. A
        // link therefore passes the same test whichever end the fill reaches first.
        if (!(col - 1 < 0))
        {
            if (!hasIndexBeenVisitedArray[col - 1, row])
            {
                if (BlockSettings.canBlockConnect(shipBodyIntArray[col, row], 1) && BlockSettings.canBlockConnect(shipBodyIntArray[col - 1, row], 6) ||
                    BlockSettings.canBlockConnect(shipBodyIntArray[col, row], 2) && BlockSettings.canBlockConnect(shipBodyIntArray[col - 1, row], 5))
                {
                    checkIfFixtureIsConnected(shipBodyIntArray, hasIndexBeenVisitedArray, col - 1, row);
                }
            }
        }

        // For the dimension 1 neighbours, the pairs are 3 with 8 or 4 with 7 toward plus one, and
        // 7 with 4 or 8 with 3 toward minus one.
        if (row + 1 < shipBodyIntArray.GetLength(1))
        {
            if (!hasIndexBeenVisitedArray[col, row + 1])
            {
                if (BlockSettings.canBlockConnect(shipBodyIntArray[col, row], 3) && BlockSettings.canBlockConnect(shipBodyIntArray[col, row + 1], 8) ||
                    BlockSettings.canBlockConnect(shipBodyIntArray[col, row], 4) && BlockSettings.canBlockConnect(shipBodyIntArray[col, row + 1], 7))
                {
                    checkIfFixtureIsConnected(shipBodyIntArray, hasIndexBeenVisitedArray, col, row + 1);
                }
            }
        }

        if (col + 1 < shipBodyIntArray.GetLength(0))
        {
            if (!hasIndexBeenVisitedArray[col + 1, row])
            {
                if (BlockSettings.canBlockConnect(shipBodyIntArray[col, row], 5) && BlockSettings.canBlockConnect(shipBodyIntArray[col + 1, row], 2) ||
                    BlockSettings.canBlockConnect(shipBodyIntArray[col, row], 6) && BlockSettings.canBlockConnect(shipBodyIntArray[col + 1, row], 1))
                {
                    checkIfFixtureIsConnected(shipBodyIntArray, hasIndexBeenVisitedArray, col + 1, row);
                }
            }
        }

        if (!(row - 1 < 0))
        {
            if (!hasIndexBeenVisitedArray[col, row - 1])
            {
                if (BlockSettings.canBlockConnect(shipBodyIntArray[col, row], 7) && BlockSettings.canBlockConnect(shipBodyIntArray[col, row - 1], 4) ||
                    BlockSettings.canBlockConnect(shipBodyIntArray[col, row], 8) && BlockSettings.canBlockConnect(shipBodyIntArray[col, row - 1], 3))
                {
                    checkIfFixtureIsConnected(shipBodyIntArray, hasIndexBeenVisitedArray, col, row - 1);
                }
            }
        }
    }

 
    /// <summary>
    /// Gets the three filler offsets from ShipBuilder_StaticMethods for the orientation digit.
    /// Element [1] is added to the dimension 0 index and element [0] to the dimension 1 index. The
    /// expected filler ids are main id + 1, + 2 and + 3, all with the same digit. For example, a
    /// main value of 52 expects 62, 72 and 82 at those offsets.
    /// </summary>
    bool checkThatMainBlockGotBelongingFillerBlocksInTheCorrectPositions(short blockInt_main, int index_y, int index_x, short[,] shipInt2DArray)
    {
        if (BlockSettings.isShipFixture2x2(blockInt_main / 10) && !BlockSettings.isBlockIDFillerBlock(blockInt_main / 10))
        {
            int[] fillerBlock_top_right_indexes = ShipBuilder_StaticMethods.getTopRightPosition(blockInt_main % 10);
            int[] fillerBlock_bottom_left_indexes = ShipBuilder_StaticMethods.getBottomLeftPosition(blockInt_main % 10);
            int[] fillerBlock_bottom_right_indexes = ShipBuilder_StaticMethods.getBottomRightPosition(blockInt_main % 10);

            if (!((shipInt2DArray[index_y + fillerBlock_top_right_indexes[1], index_x + fillerBlock_top_right_indexes[0]] == (short)((blockInt_main / 10 + 1) * 10 + blockInt_main % 10)) &&
                (shipInt2DArray[index_y + fillerBlock_bottom_left_indexes[1], index_x + fillerBlock_bottom_left_indexes[0]] == (short)((blockInt_main / 10 + 2) * 10 + blockInt_main % 10)) &&
                (shipInt2DArray[index_y + fillerBlock_bottom_right_indexes[1], index_x + fillerBlock_bottom_right_indexes[0]] == (short)((blockInt_main / 10 + 3) * 10 + blockInt_main % 10))))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Finds where the filler's main cell should be, then checks that this cell holds the main
    /// value computed by BlockSettings from the filler value.
    /// </summary>
    bool checkThatFillerBlockGotMainBlockInCorrectPosition(short blockInt_filler, int index_y, int index_x, short[,] shipInt2DArray)
    {
        IndexInGrid indexInGrid_main = ShipBuilder_StaticMethods.get2x2Block_mainBlockIndex_from_fillerBlockInt(blockInt_filler, index_y, index_x);

        if (shipInt2DArray[indexInGrid_main.index_y, indexInGrid_main.index_x] != BlockSettings.getMainBlockInt_from_fillerBlockInt(blockInt_filler))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Returns true unless every requirement passes, so an empty grid always breaks the rules. The
    /// limits are read from the current game settings on each call, just as ShipConditionsManager
    /// reads them.
    /// </summary>
    public bool getIsBreakingConditionRules()
    {
        bool is_breaking_condition_rule = true;

        if (!is_Ship_Int_2D_Array_Empty &&
            is_All_Ship_Blocks_Connected &&
            is_At_Least_One_Thruster_In_Each_Direction &&
            is_One_Reactor_Placed &&
            number_Of_Thrusters_Placed <= GameSettingsManager.getCurrentGameSettings().maximumNumberOfThrustersAllowed &&
            !get_is_ship_systems_breaking_condition_rules() &&
            number_Of_Armored_Blocks_Placed <= GameSettingsManager.getCurrentGameSettings().maximumNumberOfArmoredBlocksPlaced &&
            total_Number_Of_Blocks_Placed <= GameSettingsManager.getCurrentGameSettings().maximumTotalNumberOfBlocksPlaced &&
            !is_Got_Overlapping_Builder_Preventers &&
            !is_Got_Overlapping_Special_Builder_Preventers_thrusters &&
            !is_Got_Overlapping_Special_Builder_Preventers_weapons &&
            !is_Got_Overlapping_Special_Builder_Preventers_shieldGenerators &&
            is_All_Filler_Blocks_Got_Main_Block_In_Correct_Position &&
            is_All_Main_Blocks_Got_Belonging_Filler_Blocks_In_The_Correct_Positions)
        {
            is_breaking_condition_rule = false;
        }

        return is_breaking_condition_rule;
    }

    /// <summary>
    /// Uses the same static flag as ShipConditionsManager. With the flag on, only the combined
    /// total is compared with its limit; with it off, weapons and shield generators are compared
    /// with their own limits.
    /// </summary>
    public bool get_is_ship_systems_breaking_condition_rules()
    {
        if (ShipConditionsManager.IS_USE_TOTAL_SHIP_SYSTEMS_PLACED)
        {
            if (number_Of_Ship_Systems_Placed > GameSettingsManager.getCurrentGameSettings().maximumNumberOfShipSystemsAllowed)
            {
                return true;
            }
        }
        else
        {
            if (number_Of_Weapons_Placed > GameSettingsManager.getCurrentGameSettings().maximumNumberOfWeaponsAllowed ||
                number_Of_Shield_Generators_Placed > GameSettingsManager.getCurrentGameSettings().maximumNumberOfShieldGeneratorsAllowed)
            {
                return true;
            }
        }

        return false;
    }
}
