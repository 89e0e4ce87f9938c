using System.Collections.Generic;
using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Data-driven layout for the Spacecraft Texture Pack spritesheet.
    ///
    /// AUTHORING:
    /// - Define base rows only (one row per block type).
    /// - The 3 damaged variant rows are generated on first use (OnEnable or property access) and cached.
    ///
    /// END USER:
    /// - Same ordering as base rows. 3 damaged versions are generated after every base row
    ///   (preview rows get only the undamaged version).
    /// </summary>
    [CreateAssetMenu(
        fileName = "SpacecraftTexturePackLayout_SO",
        menuName = "PelveRio/Spacecraft/SpacecraftTexturePackLayout_SO",
        order = 11)]
    public class SpacecraftTexturePackLayout_SO : ScriptableObject
    {
        [Header("AUTHOR THESE (ONE row per block type). The 3 damaged rows are auto-generated.")]
        public List<SheetRowBaseDefinition> wallsRowsBase = new List<SheetRowBaseDefinition>();
        public List<SheetRowBaseDefinition> armoredWallsRowsBase = new List<SheetRowBaseDefinition>();
        public List<SheetRowBaseDefinition> special1x1RowsBase = new List<SheetRowBaseDefinition>();
        public List<SheetRowBaseDefinition> special2x2RowsBase = new List<SheetRowBaseDefinition>();
        public List<SheetRowBaseDefinition> special2x2PreviewRowsBase = new List<SheetRowBaseDefinition>();

        [Header("AUTO-GENERATED (Do not edit)")]
        [SerializeField] private List<SheetRowDefinition> wallsRowsExpanded = new List<SheetRowDefinition>();
        [SerializeField] private List<SheetRowDefinition> armoredWallsRowsExpanded = new List<SheetRowDefinition>();
        [SerializeField] private List<SheetRowDefinition> special1x1RowsExpanded = new List<SheetRowDefinition>();
        [SerializeField] private List<SheetRowDefinition> special2x2RowsExpanded = new List<SheetRowDefinition>();
        [SerializeField] private List<SheetRowDefinition> special2x2PreviewRowsExpanded = new List<SheetRowDefinition>();

        private bool hasBuiltExpandedAtLeastOnce;

        public IReadOnlyList<SheetRowDefinition> WallsRowsExpanded { get { EnsureExpandedBuilt(); return wallsRowsExpanded; } }
        public IReadOnlyList<SheetRowDefinition> ArmoredWallsRowsExpanded { get { EnsureExpandedBuilt(); return armoredWallsRowsExpanded; } }
        public IReadOnlyList<SheetRowDefinition> Special1x1RowsExpanded { get { EnsureExpandedBuilt(); return special1x1RowsExpanded; } }
        public IReadOnlyList<SheetRowDefinition> Special2x2RowsExpanded { get { EnsureExpandedBuilt(); return special2x2RowsExpanded; } }
        public IReadOnlyList<SheetRowDefinition> Special2x2PreviewRowsExpanded { get { EnsureExpandedBuilt(); return special2x2PreviewRowsExpanded; } }

        private void OnEnable()
        {
            EnsureExpandedBuilt();
        }

        private void EnsureExpandedBuilt()
        {
            if (hasBuiltExpandedAtLeastOnce)
            {
                return;
            }

            BuildAllExpandedLists();
            hasBuiltExpandedAtLeastOnce = true;
        }

        private void BuildAllExpandedLists()
        {
            wallsRowsExpanded = BuildExpandedFromBase(wallsRowsBase);
            armoredWallsRowsExpanded = BuildExpandedFromBase(armoredWallsRowsBase);
            special1x1RowsExpanded = BuildExpandedFromBase(special1x1RowsBase);
            special2x2RowsExpanded = BuildExpandedFromBase(special2x2RowsBase);
            special2x2PreviewRowsExpanded = BuildExpandedFromBase_NoDamageOnly(special2x2PreviewRowsBase);
        }

        private static List<SheetRowDefinition> BuildExpandedFromBase(List<SheetRowBaseDefinition> baseRows)
        {
            List<SheetRowDefinition> expanded = new List<SheetRowDefinition>();

            if (baseRows == null)
            {
                return expanded;
            }

            for (int rowIndex = 0; rowIndex < baseRows.Count; rowIndex++)
            {
                SheetRowBaseDefinition baseDefinition = baseRows[rowIndex];
                if (baseDefinition == null)
                {
                    continue;
                }

                expanded.Add(CreateExpanded(baseDefinition, ENUM_ShipFixture_DamagedState.No_Damage));
                expanded.Add(CreateExpanded(baseDefinition, ENUM_ShipFixture_DamagedState.Lightly_Damaged));
                expanded.Add(CreateExpanded(baseDefinition, ENUM_ShipFixture_DamagedState.Medium_Damaged));
                expanded.Add(CreateExpanded(baseDefinition, ENUM_ShipFixture_DamagedState.Heavily_Damaged));
            }

            return expanded;
        }

        private static List<SheetRowDefinition> BuildExpandedFromBase_NoDamageOnly(List<SheetRowBaseDefinition> baseRows)
        {
            List<SheetRowDefinition> expanded = new List<SheetRowDefinition>();

            if (baseRows == null)
            {
                return expanded;
            }

            for (int rowIndex = 0; rowIndex < baseRows.Count; rowIndex++)
            {
                SheetRowBaseDefinition baseDefinition = baseRows[rowIndex];
                if (baseDefinition == null)
                {
                    continue;
                }

                expanded.Add(CreateExpanded(baseDefinition, ENUM_ShipFixture_DamagedState.No_Damage));
            }

            return expanded;
        }

        private static SheetRowDefinition CreateExpanded(
            SheetRowBaseDefinition baseDefinition,
            ENUM_ShipFixture_DamagedState damagedState)
        {
            SheetRowDefinition rowDefinition = new SheetRowDefinition();
            rowDefinition.shipBlockID = baseDefinition.shipBlockID;
            rowDefinition.damagedState = damagedState;
            rowDefinition.flipX = baseDefinition.flipX;
            rowDefinition.flipY = baseDefinition.flipY;
            return rowDefinition;
        }
    }
}
