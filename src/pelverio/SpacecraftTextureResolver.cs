/*
 * Turns the loaded spacecraft sprite sheets into runtime sprites and answers which sprite and flip
 * flags to draw for a ship cell or a block. BuildCacheFromCurrentlyLoadedPack first clears
 * everything. For each sheet it then copies the texture into an edge-extruded atlas, slices one
 * Sprite per tile, and stores each row under a key of block ID plus damage state, with that row's
 * layout definition beside it. The selection methods return empty results until all four base
 * sheets have built. They resolve a row through a fallback chain: the optional Special_2x2 preview
 * cache, then the base cache, the requested damage before No_Damage, and counterpart rows for
 * flipped blocks. The resolver owns every atlas and sprite it creates and destroys them on rebuild
 * and in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// As a MonoBehaviour it gets OnDestroy, which releases the generated atlases and sprites. The
    /// cache must be built explicitly before any selection call returns a sprite.
    /// </summary>
    public class SpacecraftTextureResolver : MonoBehaviour
    {
        /// <summary>
        /// Stored as a byte. ApplyMirrorReuseAxis reads the value to decide which of the two flip
        /// flags it toggles when a counterpart row is reused for a flipped block.
        /// </summary>
        public enum ENUM_LeftRightMirrorAxis : byte
        {
            No_Flip = 0,
            FlipX = 1,
            FlipY = 2,
            FlipXY = 3 // flip both axes
        }

        /// <summary>
        /// Both assets are required. The build logs an error and leaves the resolver unbuilt if
        /// either is unassigned.
        /// </summary>
        [Header("References")]
        [SerializeField] private SpacecraftTexture_Holder_SO spacecraftTextureHolder = null;
        [SerializeField] private SpacecraftTexturePackLayout_SO spacecraftTexturePackLayout = null;

        /// <summary>
        /// Each size is the square tile edge in source pixels. Each sheet's width and height must
        /// divide by its size. For example, a 64 px tile on a 256x128 sheet gives 4 variant columns
        /// and 2 layout rows.
        /// </summary>
        [Header("Tile Pixel Sizes (per sheet)")]
        private int tilePixelSize_Walls = 64;
        private int tilePixelSize_ArmoredWalls = 64;
        private int tilePixelSize_Special_1x1 = 64;
        private int tilePixelSize_Special_2x2 = 128;

        /// <summary>
        /// Sprites are created with the same pixels-per-unit for every sheet. A 64 px tile
        /// therefore spans one world unit, and a 128 px Special_2x2 tile spans two.
        /// </summary>
        [Header("Sprite Create Settings")]
        private float pixelsPerUnit = 64f;
        private SpriteMeshType spriteMeshType = SpriteMeshType.FullRect;

        /// <summary>
        /// This axis is only applied when a lookup actually reused a counterpart row and the caller
        /// also passes applyMirrorReuseFlip as true.
        /// </summary>
        [Header("Mirror Reuse Axis (isBlockFlipped)")]
        [Tooltip("When a block is rendered by reusing a canonical sprite row via BlockSettings.isBlockFlipped(), this selects which flip axis is applied.")]
        private ENUM_LeftRightMirrorAxis leftRightMirrorAxis = ENUM_LeftRightMirrorAxis.FlipX;

        // Primary lookup: visualKey -> variant sprites (one full row per visualKey)
        private readonly Dictionary<STRUCT_ShipBlockVisualKey, Sprite[]> dictionary_visualKey_to_variantSprites = new Dictionary<STRUCT_ShipBlockVisualKey, Sprite[]>();

        // Companion lookup for runtime flags: visualKey -> metadata row definition
        private readonly Dictionary<STRUCT_ShipBlockVisualKey, SheetRowDefinition> dictionary_visualKey_to_rowDefinition = new Dictionary<STRUCT_ShipBlockVisualKey, SheetRowDefinition>();

        /// <summary>
        /// Remembers block IDs already reported as flipped without a counterpart, so each one is
        /// logged once per build rather than on every lookup. ClearCache empties it, so a rebuild
        /// reports them again.
        /// </summary>
        private readonly HashSet<ENUM_ShipBlockID> hashSet_loggedMissingMirrorSource = new HashSet<ENUM_ShipBlockID>();

        /// <summary>
        /// Becomes true only after all four base sheets build successfully. The preview sheet never
        /// affects it. Both selection methods test it before any lookup.
        /// </summary>
        private bool isBuilt = false;

        // Optional "preview atlas" overrides for Special_2x2 only.
        // Falls back to the base atlas if the preview sheet isn't assigned or wasn't built.
        private bool isSpecial2x2PreviewBuilt = false;
        /// <summary>
        /// Keyed the same way as the base dictionaries. These are only filled from the preview
        /// sheet, and only consulted when isSpecial2x2PreviewBuilt is true.
        /// </summary>
        private readonly Dictionary<STRUCT_ShipBlockVisualKey, Sprite[]> dictionary_visualKey_to_variantSprites_special2x2Preview = new Dictionary<STRUCT_ShipBlockVisualKey, Sprite[]>();
        /// <summary>
        /// Kept in step with the preview sprite dictionary. Both are cleared together when the
        /// preview build fails.
        /// </summary>
        private readonly Dictionary<STRUCT_ShipBlockVisualKey, SheetRowDefinition> dictionary_visualKey_to_rowDefinition_special2x2Preview = new Dictionary<STRUCT_ShipBlockVisualKey, SheetRowDefinition>();

        // Lifetime ownership for runtime generated textures and sprites
        private readonly List<Texture2D> list_runtimeGeneratedAtlases = new List<Texture2D>();
        /// <summary>
        /// Every Sprite.Create result and every extruded atlas is recorded here, so
        /// DestroyRuntimeGeneratedAssets can free them. This includes sprites from a sheet or
        /// preview build that later failed part-way.
        /// </summary>
        private readonly List<Sprite> list_runtimeGeneratedSprites = new List<Sprite>();

        /// <summary>
        /// Callers can check this before asking for sprites. A false value means the selection
        /// methods will return a null sprite with no flips.
        /// </summary>
        public bool GetIsBuilt()
        {
            return isBuilt;
        }

        /// <summary>
        /// Destroys the generated assets before clearing the lookups. The dictionaries reference
        /// those sprites, so clearing only the dictionaries would leak the textures. Clearing only
        /// the assets would leave destroyed sprites reachable.
        /// </summary>
        public void ClearCache()
        {
            // Runs first so no sprite stored in the dictionaries outlives the cache that points to
            // it.
            DestroyRuntimeGeneratedAssets();

            dictionary_visualKey_to_variantSprites.Clear();
            dictionary_visualKey_to_rowDefinition.Clear();
            // Resetting the log set lets a fresh build report missing counterparts again.
            hashSet_loggedMissingMirrorSource.Clear();

            dictionary_visualKey_to_variantSprites_special2x2Preview.Clear();
            dictionary_visualKey_to_rowDefinition_special2x2Preview.Clear();
            // The preview flag is reset with its dictionaries so no later lookup can reach the
            // emptied preview cache.
            isSpecial2x2PreviewBuilt = false;

            // From here every selection call returns an empty result until a successful rebuild.
            isBuilt = false;
        }

        /// <summary>
        /// Builds from scratch on every call, so repeated calls replace rather than add to the
        /// cache. The four base sheets share one pair of dictionaries. A key that appears in two
        /// sheets therefore fails the later sheet as a duplicate.
        /// </summary>
        public void BuildCacheFromCurrentlyLoadedPack()
        {
            // Clearing first means an early return below still leaves the resolver unbuilt and
            // empty, rather than half-populated from a previous pack.
            ClearCache();

            if (spacecraftTextureHolder == null)
            {
                Debug.LogError("[SpacecraftTextureResolver] Missing SpacecraftTexture_Holder_SO reference.");
                return;
            }

            if (spacecraftTexturePackLayout == null)
            {
                Debug.LogError("[SpacecraftTextureResolver] Missing SpacecraftTexturePackLayout_SO reference.");
                return;
            }

            // These expanded row lists must list rows top to bottom and match each texture's row
            // count exactly, or that sheet fails.
            IReadOnlyList<SheetRowDefinition> rowDefinitions_walls = spacecraftTexturePackLayout.WallsRowsExpanded;
            IReadOnlyList<SheetRowDefinition> rowDefinitions_armoredWalls = spacecraftTexturePackLayout.ArmoredWallsRowsExpanded;
            IReadOnlyList<SheetRowDefinition> rowDefinitions_special1x1 = spacecraftTexturePackLayout.Special1x1RowsExpanded;
            IReadOnlyList<SheetRowDefinition> rowDefinitions_special2x2 = spacecraftTexturePackLayout.Special2x2RowsExpanded;

            // Each sheet is built in its own statement, so a failure here does not stop the later
            // sheets from being attempted. Their errors are all logged in one pass.
            bool isOk_walls = BuildCacheForSheet_RowBased(
                ENUM_SpacecraftSpriteSheetType.Walls,
                spacecraftTextureHolder.SpriteSheet_Walls,
                rowDefinitions_walls,
                tilePixelSize_Walls,
                dictionary_visualKey_to_variantSprites,
                dictionary_visualKey_to_rowDefinition,
                string.Empty);

            // Writes into the same dictionaries as the walls sheet. Any armored-wall key already
            // present from walls is rejected as a duplicate.
            bool isOk_armoredWalls = BuildCacheForSheet_RowBased(
                ENUM_SpacecraftSpriteSheetType.ArmoredWalls,
                spacecraftTextureHolder.SpriteSheet_ArmoredWalls,
                rowDefinitions_armoredWalls,
                tilePixelSize_ArmoredWalls,
                dictionary_visualKey_to_variantSprites,
                dictionary_visualKey_to_rowDefinition,
                string.Empty);

            // Same shared targets and duplicate rule as the sheets before it.
            bool isOk_special1x1 = BuildCacheForSheet_RowBased(
                ENUM_SpacecraftSpriteSheetType.Special_1x1,
                spacecraftTextureHolder.SpriteSheet_Special_1x1,
                rowDefinitions_special1x1,
                tilePixelSize_Special_1x1,
                dictionary_visualKey_to_variantSprites,
                dictionary_visualKey_to_rowDefinition,
                string.Empty);

            // The base Special_2x2 rows are always built. The preview sheet below only overrides
            // eligible blocks and never replaces these rows.
            bool isOk_special2x2 = BuildCacheForSheet_RowBased(
                ENUM_SpacecraftSpriteSheetType.Special_2x2,
                spacecraftTextureHolder.SpriteSheet_Special_2x2,
                rowDefinitions_special2x2,
                tilePixelSize_Special_2x2,
                dictionary_visualKey_to_variantSprites,
                dictionary_visualKey_to_rowDefinition,
                string.Empty);

            // ------------------------------------------------------------
            // Optional preview overrides (Special_2x2 only)
            // ------------------------------------------------------------
            isSpecial2x2PreviewBuilt = false;

            // The preview texture is optional. When it is unassigned this whole block is skipped
            // and isSpecial2x2PreviewBuilt stays false.
            Texture2D texture_special2x2Preview = spacecraftTextureHolder.SpriteSheet_Special_2x2_Preview;
            if (texture_special2x2Preview != null)
            {
                // The preview sheet is sliced with the Special_2x2 tile size, so its dimensions
                // must divide by that size just like the base sheet.
                IReadOnlyList<SheetRowDefinition> rowDefinitions_special2x2Preview = spacecraftTexturePackLayout.Special2x2PreviewRowsExpanded;

                // A preview texture without layout rows is only a warning. The base cache still
                // builds and lookups simply never take the preview path.
                if (rowDefinitions_special2x2Preview != null && rowDefinitions_special2x2Preview.Count > 0)
                {
                    // Writes into the separate preview dictionaries, so duplicates are checked
                    // only within the preview sheet. The "_Preview" suffix tags the log lines and
                    // the generated sprite names.
                    bool isOk_special2x2Preview = BuildCacheForSheet_RowBased(
                        ENUM_SpacecraftSpriteSheetType.Special_2x2,
                        texture_special2x2Preview,
                        rowDefinitions_special2x2Preview,
                        tilePixelSize_Special_2x2,
                        dictionary_visualKey_to_variantSprites_special2x2Preview,
                        dictionary_visualKey_to_rowDefinition_special2x2Preview,
                        "_Preview");

                    // A successful preview build is the only way the preview cache becomes usable.
                    if (isOk_special2x2Preview)
                    {
                        isSpecial2x2PreviewBuilt = true;
                    }
                    else
                    {
                        // A failed preview build may have added some rows before it stopped.
                        // Clearing both dictionaries keeps a partial preview from shadowing base
                        // rows. The sprites already created stay owned in the list until the next
                        // ClearCache.
                        dictionary_visualKey_to_variantSprites_special2x2Preview.Clear();
                        dictionary_visualKey_to_rowDefinition_special2x2Preview.Clear();
                        isSpecial2x2PreviewBuilt = false;

                        Debug.LogWarning("[SpacecraftTextureResolver] Special_2x2_Preview sheet was present but failed to build. Preview overrides will be ignored.");
                    }
                }
                else
                {
                    // No dictionaries to clear here, since nothing was built for the preview.
                    Debug.LogWarning("[SpacecraftTextureResolver] Special_2x2_Preview sheet was present, but Special2x2PreviewRowsExpanded was empty. Preview overrides will be ignored.");
                }
            }

            // All four base sheets must succeed. For example, walls and both specials building
            // while armored walls fails leaves isBuilt false, even though three sheets' rows sit
            // in the dictionaries.
            isBuilt = isOk_walls && isOk_armoredWalls && isOk_special1x1 && isOk_special2x2;

            if (isBuilt == false)
            {
                Debug.LogError("[SpacecraftTextureResolver] BuildCacheFromCurrentlyLoadedPack completed with errors.");
            }
        }

        /// <summary>
        /// Validates the sheet against its layout, builds the extruded atlas, then creates one
        /// sprite per tile. Each layout row becomes a Sprite array indexed by column and is added
        /// under that row's block ID and damage state. Returns false on the first problem. Rows
        /// added before that point stay in the target dictionaries.
        /// </summary>
        private bool BuildCacheForSheet_RowBased(
            ENUM_SpacecraftSpriteSheetType sheetType,
            Texture2D sheetTexture,
            IReadOnlyList<SheetRowDefinition> rowDefinitionsTopToBottom,
            int tilePixelSize,
            Dictionary<STRUCT_ShipBlockVisualKey, Sprite[]> dictionaryTarget_visualKey_to_variantSprites,
            Dictionary<STRUCT_ShipBlockVisualKey, SheetRowDefinition> dictionaryTarget_visualKey_to_rowDefinition,
            string spriteNameSheetSuffix)
        {
            // Each failed check logs the sheet type plus suffix so the preview and base
            // Special_2x2 sheets can be told apart.
            if (sheetTexture == null)
            {
                Debug.LogError("[SpacecraftTextureResolver] Sheet texture is null for sheetType: " + sheetType.ToString() + spriteNameSheetSuffix);
                return false;
            }

            if (rowDefinitionsTopToBottom == null)
            {
                Debug.LogError("[SpacecraftTextureResolver] Row definitions list is null for sheetType: " + sheetType.ToString() + spriteNameSheetSuffix);
                return false;
            }

            // Guards the modulo and division below against a zero or negative size.
            if (tilePixelSize <= 0)
            {
                Debug.LogError("[SpacecraftTextureResolver] tilePixelSize must be > 0. sheetType=" + sheetType.ToString() + spriteNameSheetSuffix);
                return false;
            }

            // Partial tiles are rejected rather than truncated. For example, a 200 px wide sheet
            // with 64 px tiles fails here instead of silently dropping the last 8 columns of
            // pixels.
            if ((sheetTexture.width % tilePixelSize) != 0 || (sheetTexture.height % tilePixelSize) != 0)
            {
                Debug.LogError("[SpacecraftTextureResolver] Sheet size not divisible by tile size. sheetType=" + sheetType.ToString() + spriteNameSheetSuffix + " width=" + sheetTexture.width + " height=" + sheetTexture.height + " tile=" + tilePixelSize);
                return false;
            }

            // Every layout row gets this many variants. All rows of one sheet therefore have the
            // same variant count, equal to the sheet's width in tiles.
            int columnCount = sheetTexture.width / tilePixelSize;
            int rowCount = sheetTexture.height / tilePixelSize;

            // Layout rows map to texture rows by index, so any count difference would shift every
            // key onto the wrong pixels. An exact match is required instead.
            if (rowDefinitionsTopToBottom.Count != rowCount)
            {
                Debug.LogError("[SpacecraftTextureResolver] Layout row count mismatch. sheetType=" + sheetType.ToString() + spriteNameSheetSuffix + " layoutRows=" + rowDefinitionsTopToBottom.Count + " textureRows=" + rowCount + " (height=" + sheetTexture.height + ", tile=" + tilePixelSize + ")");
                return false;
            }

            // Prevents framing/banding at higher Unity camera zoom by adding transparent padding
            // around each tile and extending edge pixels outward.
            // Must exceed the UV subrect inset (0.5 source px each side) to survive FilterMode.Bilinear at max zoom.
            bool enableEdgeExtrusion = true;

            // Sprites are cut from this texture. With extrusion on, it becomes the padded atlas
            // instead of the source sheet.
            Texture2D atlasTextureToUse = sheetTexture;
            int extrudePaddingPixels = 0;
            int extrudedCellPixelSize = tilePixelSize;

            if (enableEdgeExtrusion == true)
            {
                // Two pixels of padding per side turns a 64 px tile into a 68 px cell and a 128 px
                // tile into a 132 px cell.
                extrudePaddingPixels = 2;
                extrudedCellPixelSize = tilePixelSize + (extrudePaddingPixels * 2);

                // The atlas gets the same row and column grid as the source, only with larger
                // cells. The rect math below must use the same padding and cell size passed here.
                atlasTextureToUse = CreateExtrudedSheetTexture_Runtime(
                    sheetTexture,
                    tilePixelSize,
                    rowCount,
                    columnCount,
                    extrudePaddingPixels,
                    "Extruded_" + sheetType.ToString() + spriteNameSheetSuffix);

                // A null atlas means the source could not be copied or the arguments were invalid.
                // The sheet fails before any sprites exist.
                if (atlasTextureToUse == null)
                {
                    Debug.LogError("[SpacecraftTextureResolver] Failed to create extruded atlas for sheetType: " + sheetType.ToString() + spriteNameSheetSuffix);
                    return false;
                }
            }

            for (int rowIndex = 0; rowIndex < rowDefinitionsTopToBottom.Count; rowIndex++)
            {
                // The row index doubles as the top-to-bottom tile row in the texture, which is why
                // the layout must be ordered top to bottom.
                SheetRowDefinition rowDefinition = rowDefinitionsTopToBottom[rowIndex];

                // A null definition ends the whole sheet, not just that row.
                if (rowDefinition == null)
                {
                    Debug.LogError("[SpacecraftTextureResolver] Null rowDefinition at index " + rowIndex + " for sheetType " + sheetType.ToString() + spriteNameSheetSuffix);
                    return false;
                }

                // The key has no sheet type, which is why the same block and damage state cannot
                // appear on two sheets sharing these dictionaries.
                STRUCT_ShipBlockVisualKey visualKey = new STRUCT_ShipBlockVisualKey(rowDefinition.shipBlockID, rowDefinition.damagedState);

                // Checked against the sprite dictionary before anything is added. Add would
                // otherwise throw on the repeated key.
                if (dictionaryTarget_visualKey_to_variantSprites.ContainsKey(visualKey) == true)
                {
                    Debug.LogError("[SpacecraftTextureResolver] Duplicate visualKey is not allowed: " + visualKey.ToString() + " (sheetType=" + sheetType.ToString() + spriteNameSheetSuffix + ", row=" + rowIndex + ")");
                    return false;
                }

                // Column index becomes variant index. The selection methods pick an entry from
                // this array by hash or by explicit column.
                Sprite[] variantSpritesForRow = new Sprite[columnCount];

                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    Rect spriteRectInSheetTopLeftOrigin;

                    if (enableEdgeExtrusion == true)
                    {
                        // Points inside the padded cell so the sprite covers only the original
                        // tile pixels. The extruded border stays outside the rect.
                        spriteRectInSheetTopLeftOrigin = GetTileRect_TopToBottom_Extruded(
                            atlasTextureToUse,
                            columnIndex,
                            rowIndex,
                            tilePixelSize,
                            extrudedCellPixelSize,
                            extrudePaddingPixels);
                    }
                    else
                    {
                        // Kept for the unpadded case, where rects are cut straight from the source
                        // sheet.
                        spriteRectInSheetTopLeftOrigin = GetTileRect_TopToBottom(
                            sheetTexture,
                            columnIndex,
                            rowIndex,
                            tilePixelSize);
                    }

                    // Every sprite uses the configured pixels-per-unit and mesh type. The zero is
                    // the extrude argument of Sprite.Create, which is separate from the atlas
                    // padding above.
                    Sprite runtimeSprite = Sprite.Create(
                        atlasTextureToUse,
                        spriteRectInSheetTopLeftOrigin,
                        new Vector2(0.5f, 0.5f), // center pivot
                        pixelsPerUnit,
                        0,
                        spriteMeshType);

                    // Names encode sheet, suffix, column, row, block ID and damage state. This
                    // lets a generated sprite be traced back to its tile while debugging.
                    runtimeSprite.name =
                        "Spacecraft_" +
                        sheetType.ToString() +
                        spriteNameSheetSuffix +
                        "_col" + columnIndex +
                        "_row" + rowIndex +
                        "_" + rowDefinition.shipBlockID.ToString() +
                        "_" + rowDefinition.damagedState.ToString();

                    variantSpritesForRow[columnIndex] = runtimeSprite;
                    // Tracked for destruction even if the sheet later fails, so nothing created
                    // here leaks.
                    list_runtimeGeneratedSprites.Add(runtimeSprite);
                }

                // The sprite array and its row definition are added together under the same key.
                // Lookups later read flip flags from the definition matched to the array they
                // found.
                dictionaryTarget_visualKey_to_variantSprites.Add(visualKey, variantSpritesForRow);
                dictionaryTarget_visualKey_to_rowDefinition.Add(visualKey, rowDefinition);
            }

            return true;
        }

        /// <summary>
        /// Decides which Special_2x2 blocks may be drawn from the preview cache. The block ID is
        /// cast to short and compared against the five BlockSettings values below. Anything else,
        /// including the other Special_2x2 blocks, always resolves from the base cache.
        /// </summary>
        private bool IsSpecial2x2PreviewEligibleBlockId(ENUM_ShipBlockID shipBlockID)
        {
            short blockIdValue = (short)shipBlockID;

            // Only these Special_2x2 blocks use the *_Preview atlas.
            if (blockIdValue == BlockSettings.bigEngine_topLeft_main) return true;
            // Callers pass an ID already normalized from a flipped block to its counterpart, so
            // only the canonical IDs need to be listed.
            if (blockIdValue == BlockSettings.shieldGenerator_topLeft_main) return true;
            if (blockIdValue == BlockSettings.weaponSlot_topMounted_topLeft_main) return true;
            if (blockIdValue == BlockSettings.weaponSlot_sideMounted_left_topLeft_main) return true;
            if (blockIdValue == BlockSettings.weaponSlot_sideMounted_right_topLeft_main) return true;

            return false;
        }

        /// <summary>
        /// Converts a top-to-bottom row index into Unity's bottom-left texture coordinates. For
        /// example, with a 128 px high sheet and 64 px tiles, row 0 gives y = 128 - 64 = 64 and row
        /// 1 gives y = 0.
        /// </summary>
        private Rect GetTileRect_TopToBottom(Texture2D sheetTexture, int columnIndex, int rowIndexTopToBottom, int tilePixelSize)
        {
            // Find x and y of the tile's bottom left corner

            float x = columnIndex * tilePixelSize;
            // Adding one to the row index moves from the tile's top edge to its bottom edge, which
            // is the corner a Sprite.Create rect is anchored on.
            float y = sheetTexture.height - ((rowIndexTopToBottom + 1) * tilePixelSize); // Unity Sprite.Create rect uses bottom-left origin

            return new Rect(x, y, tilePixelSize, tilePixelSize);
        }

        /// <summary>
        /// Same flip as the unpadded version, but steps by the full padded cell, then moves inward
        /// by the padding to the tile itself. The rect size stays the original tile size.
        /// </summary>
        private Rect GetTileRect_TopToBottom_Extruded(
            Texture2D extrudedTexture,
            int columnIndex,
            int rowIndexTopToBottom,
            int tilePixelSize,
            int extrudedCellPixelSize,
            int extrudePaddingPixels)
        {
            // In an extruded atlas, each source tile becomes a larger cell:
            // [padding][tile][padding]
            // The sprite rect should point to the real tile, so we offset by extrudePaddingPixels.

            float x = columnIndex * extrudedCellPixelSize + extrudePaddingPixels;
            // Example: a 136 px high atlas with 68 px cells and 2 px padding. Row 0, column 1
            // gives x = 68 + 2 = 70 and y = 136 - 68 + 2 = 70. This lands on the tile pixels
            // written by the extrusion copy.
            float y = extrudedTexture.height - ((rowIndexTopToBottom + 1) * extrudedCellPixelSize) + extrudePaddingPixels;

            return new Rect(x, y, tilePixelSize, tilePixelSize);
        }

        /// <summary>
        /// Overload that never prefers the preview cache.
        /// </summary>
        public STRUCT_SpacecraftSpriteSelection GetSpriteSelectionForShipCell(
            short blockInt,
            ENUM_ShipFixture_DamagedState damagedState,
            int shipSeed,
            int shipArrayX,
            int shipArrayY,
            bool applyMirrorReuseFlip)
        {
            return GetSpriteSelectionForShipCell(blockInt, damagedState, shipSeed, shipArrayX, shipArrayY, applyMirrorReuseFlip, false);
        }

        /// <summary>
        /// Picks a variant for one ship grid cell, so the same ship seed and position always give
        /// the same sprite. The row is resolved first. The hash then uses the block's anchor cell
        /// and a normalized block ID. Finally the row's own flips and the mirror-reuse axis are
        /// combined.
        /// </summary>
        public STRUCT_SpacecraftSpriteSelection GetSpriteSelectionForShipCell(
            short blockInt,
            ENUM_ShipFixture_DamagedState damagedState,
            int shipSeed,
            int shipArrayX,
            int shipArrayY,
            bool applyMirrorReuseFlip,
            bool preferSpecial2x2PreviewSheet)
        {
            // Unbuilt returns a null sprite with no flips, the same shape as every other failure
            // below.
            if (isBuilt == false)
            {
                return new STRUCT_SpacecraftSpriteSelection(null, false, false);
            }

            // The block ID is extracted from the packed short. Empty cells produce no sprite.
            ENUM_ShipBlockID rawShipBlockID = BlockSettings.GetBlockId(blockInt);

            if (rawShipBlockID == ENUM_ShipBlockID.Empty)
            {
                return new STRUCT_SpacecraftSpriteSelection(null, false, false);
            }

            // Hashing uses the variant anchor cell, not the cell being drawn
            byte blockRotation = BlockSettings.GetRotation(blockInt);

            // The anchor comes from the block ID, its rotation and this cell's position. Cells
            // that share an anchor therefore feed the same coordinates into the hash.
            int anchorCellX;
            int anchorCellY;
            BlockAnchorUtil.GetVariantAnchorCell(
                rawShipBlockID,
                blockRotation,
                shipArrayX,
                shipArrayY,
                out anchorCellX,
                out anchorCellY);

            // Resolve row with mirror reuse metadata + damage fallback
            Sprite[] variantSprites;
            // All five outputs are written on every path of the resolver, whether it succeeds or
            // fails.
            SheetRowDefinition resolvedRowDefinition;
            bool shouldApplyMirrorReuseFlip;
            ENUM_ShipBlockID resolvedShipBlockID;
            ENUM_ShipFixture_DamagedState resolvedDamageState;

            // The same resolution chain is used by the static-column selection, so both paths
            // agree on which row a block draws from.
            bool isResolved = TryResolveVisualRowWithMirrorReuseAndDamageFallback(
                rawShipBlockID,
                damagedState,
                preferSpecial2x2PreviewSheet,
                out variantSprites,
                out resolvedRowDefinition,
                out shouldApplyMirrorReuseFlip,
                out resolvedShipBlockID,
                out resolvedDamageState);

            // A resolved row with no variants is treated like a miss, because indexing it would
            // fail.
            if (isResolved == false || variantSprites == null || variantSprites.Length == 0)
            {
                return new STRUCT_SpacecraftSpriteSelection(null, false, false);
            }

            // Filler blocks hash with their main block's ID
            ENUM_ShipBlockID shipBlockIDForVariantHash = GetBlockId_ForVariantHash(blockInt, resolvedShipBlockID);

            // If this requested block is the logical mirror/flip of a canonical counterpart,
            // use the canonical counterpart ID for variant selection so it keeps the same
            // visual top/middle/bottom identity as the mirrored requested block.
            if (BlockSettings.isBlockFlipped(shipBlockIDForVariantHash) == true)
            {
                // Only applied when a counterpart exists. Otherwise the flipped ID itself is
                // hashed.
                ENUM_ShipBlockID leftRightCounterpartID = BlockSettings.GetLeftRightCounterpart(shipBlockIDForVariantHash);
                if (leftRightCounterpartID != ENUM_ShipBlockID.Empty)
                {
                    shipBlockIDForVariantHash = leftRightCounterpartID;
                }
            }

            // Equals the sheet's column count for whichever sheet the row came from.
            int variantCount = variantSprites.Length;

            // The hash receives the variant count so the index can be bounded to this row's
            // columns.
            int variantIndex = VariantHash.ComputeVariantIndex(
                shipSeed,
                anchorCellX,
                anchorCellY,
                (short)shipBlockIDForVariantHash,
                variantCount);

            // Any out-of-range result falls back to the first variant rather than throwing. For
            // example, with 4 variants an index of 4 or -1 becomes 0.
            if (variantIndex < 0 || variantIndex >= variantCount)
            {
                // Safety clamp, just in case
                variantIndex = 0;
            }

            Sprite chosenSprite = variantSprites[variantIndex];

            // Start with per-row flags from layout (if present)
            bool flipX = false;
            // Rows without a definition keep both flips off before the mirror step.
            bool flipY = false;

            // The definition is the one stored with the matched row. When a counterpart row was
            // reused, these are the counterpart's flags.
            if (resolvedRowDefinition != null)
            {
                flipX = resolvedRowDefinition.flipX;
                flipY = resolvedRowDefinition.flipY;
            }

            // Add mirror reuse axis flip at render time (instead of storing a fake row for every mirrored block)
            ApplyMirrorReuseAxis(ref flipX, ref flipY, shouldApplyMirrorReuseFlip, applyMirrorReuseFlip);

            // The sprite comes from the resolved row, while the flags combine that row's layout
            // flags with any mirror toggle.
            return new STRUCT_SpacecraftSpriteSelection(chosenSprite, flipX, flipY);
        }

        /// <summary>
        /// Overload that never prefers the preview cache.
        /// </summary>
        public STRUCT_SpacecraftSpriteSelection GetSpriteSelectionForBlock_StaticVariantColumn(
            short blockInt,
            ENUM_ShipFixture_DamagedState damagedState,
            int variantColumnIndex,
            bool applyMirrorReuseFlip)
        {
            return GetSpriteSelectionForBlock_StaticVariantColumn(
                blockInt,
                damagedState,
                variantColumnIndex,
                applyMirrorReuseFlip,
                false);
        }

        /// <summary>
        /// Like the per-cell selection but with a caller-chosen column instead of a hash. Useful
        /// where there is no ship position, such as a fixed preview. Row resolution and flip
        /// handling are identical.
        /// </summary>
        public STRUCT_SpacecraftSpriteSelection GetSpriteSelectionForBlock_StaticVariantColumn(
            short blockInt,
            ENUM_ShipFixture_DamagedState damagedState,
            int variantColumnIndex,
            bool applyMirrorReuseFlip,
            bool preferSpecial2x2PreviewSheet)
        {
            if (isBuilt == false)
            {
                return new STRUCT_SpacecraftSpriteSelection(null, false, false);
            }

            // Requested block identity (this is what should be shown)
            ENUM_ShipBlockID requestedShipBlockID = BlockSettings.GetBlockId(blockInt);
            // Empty IDs are rejected before resolution, matching the per-cell path.
            if (requestedShipBlockID == ENUM_ShipBlockID.Empty)
            {
                return new STRUCT_SpacecraftSpriteSelection(null, false, false);
            }

            // Resolve row with counterpart reuse for flipped blocks (with flips),
            // then damage fallback to the no damage row
            Sprite[] variantSprites;
            SheetRowDefinition resolvedRowDefinition;
            bool shouldApplyMirrorReuseFlip;
            ENUM_ShipBlockID resolvedShipBlockID;
            ENUM_ShipFixture_DamagedState resolvedDamageState;

            // Shares the fallback chain with the per-cell method, including the preview cache when
            // it is preferred and built.
            bool isResolved = TryResolveVisualRowWithMirrorReuseAndDamageFallback(
                requestedShipBlockID,
                damagedState,
                preferSpecial2x2PreviewSheet,
                out variantSprites,
                out resolvedRowDefinition,
                out shouldApplyMirrorReuseFlip,
                out resolvedShipBlockID,
                out resolvedDamageState);

            // A miss or empty row returns a null sprite with no flips.
            if (isResolved == false || variantSprites == null || variantSprites.Length == 0)
            {
                return new STRUCT_SpacecraftSpriteSelection(null, false, false);
            }

            int variantCount = variantSprites.Length;
            int columnToUse = variantColumnIndex;

            // Safety clamp: if a caller requests an invalid column, clamp to this row's last variant
            if (columnToUse < 0) columnToUse = 0;
            // Out-of-range columns clamp to the nearest end instead of failing. With 4 variants,
            // -1 becomes 0 and 7 becomes 3.
            if (columnToUse >= variantCount) columnToUse = variantCount - 1;

            Sprite sprite = variantSprites[columnToUse];

            // If the row used has custom orientation baked into metadata
            bool flipX = false;
            bool flipY = false;
            
            // Flags come from whichever row was actually matched, which may be a counterpart or
            // the No_Damage row.
            if (resolvedRowDefinition != null)
            {
                flipX = resolvedRowDefinition.flipX;
                flipY = resolvedRowDefinition.flipY;
            }

            // Optional: apply render-time mirror flip when we reuse the counterpart row
            ApplyMirrorReuseAxis(ref flipX, ref flipY, shouldApplyMirrorReuseFlip, applyMirrorReuseFlip);

            // Same output shape as the per-cell method, so callers can treat both results alike.
            return new STRUCT_SpacecraftSpriteSelection(sprite, flipX, flipY);
        }

        /// <summary>
        /// Toggles flags rather than setting them, so the mirror composes with a row's own flips.
        /// For example, a row with flipX already true plus the FlipX axis ends with flipX false.
        /// Nothing changes unless both the resolver reported mirror reuse and the caller allowed
        /// it.
        /// </summary>
        private void ApplyMirrorReuseAxis(ref bool flipX, ref bool flipY, bool shouldMirrorReuse, bool applyMirrorReuseFlip)
        {
            // Rows found directly for a non-flipped block never get the mirror toggle.
            if (shouldMirrorReuse == false)
            {
                return;
            }

            // Lets the caller take the reused row's orientation as stored, without the mirror
            // toggle.
            if (applyMirrorReuseFlip == false)
            {
                return;
            }

            if (leftRightMirrorAxis == ENUM_LeftRightMirrorAxis.No_Flip)
            {
                return;
            }

            if (leftRightMirrorAxis == ENUM_LeftRightMirrorAxis.FlipX)
            {
                flipX = (flipX == false);
            }
            else if (leftRightMirrorAxis == ENUM_LeftRightMirrorAxis.FlipY)
            {
                // FlipY toggles only the vertical flag. The remaining case, FlipXY, toggles both.
                flipY = (flipY == false);
            }
            else
            {
                flipX = (flipX == false);
                flipY = (flipY == false);
            }
        }

        /// <summary>
        /// Fallback order, stopping at the first hit. When the preview is preferred and built and
        /// the normalized block is eligible, the preview cache is tried at the requested damage and
        /// then No_Damage. After that the base cache is tried at the requested damage and then
        /// No_Damage. TryResolveOne handles counterpart reuse within each attempt. If every attempt
        /// misses, the outputs are reset and it returns false.
        /// </summary>
        private bool TryResolveVisualRowWithMirrorReuseAndDamageFallback(
            ENUM_ShipBlockID requestedShipBlockID,
            ENUM_ShipFixture_DamagedState requestedDamagedState,
            bool preferSpecial2x2PreviewSheet,
            out Sprite[] variantSprites,
            out SheetRowDefinition resolvedRowDefinition,
            out bool shouldApplyMirrorReuseFlip,
            out ENUM_ShipBlockID resolvedShipBlockID,
            out ENUM_ShipFixture_DamagedState resolvedDamageState)
        {
            // Both conditions are needed. Preferring the preview has no effect when the preview
            // sheet is absent or failed to build.
            if (preferSpecial2x2PreviewSheet == true && isSpecial2x2PreviewBuilt == true)
            {
                // Normalize flipped special 2x2 blocks to the canonical (non-flipped) ID first
                ENUM_ShipBlockID normalizedSpecial2x2ID = requestedShipBlockID;

                // Normalization is used only for the eligibility check. The TryResolveOne calls
                // below still receive the requested ID and do their own counterpart swap.
                if (BlockSettings.isBlockFlipped(normalizedSpecial2x2ID) == true)
                {
                    ENUM_ShipBlockID counterpart = BlockSettings.GetLeftRightCounterpart(normalizedSpecial2x2ID);
                    if (counterpart != ENUM_ShipBlockID.Empty)
                    {
                        normalizedSpecial2x2ID = counterpart;
                    }
                }

                // Ineligible blocks skip the preview cache completely, even when a preview row
                // exists for them.
                if (IsSpecial2x2PreviewEligibleBlockId(normalizedSpecial2x2ID) == true)
                {
                    // 1) Resolution in preview cache first (counterpart reuse)
                    if (TryResolveOne(
                        requestedShipBlockID,
                        requestedDamagedState,
                        dictionary_visualKey_to_variantSprites_special2x2Preview,
                        dictionary_visualKey_to_rowDefinition_special2x2Preview,
                        out variantSprites,
                        out resolvedRowDefinition,
                        out shouldApplyMirrorReuseFlip,
                        out resolvedShipBlockID,
                        out resolvedDamageState) == true)
                    {
                        return true;
                    }

                    // 2) Conservative fallback: if damaged is missing in preview cache, use preview cache no-damage
                    if (requestedDamagedState != ENUM_ShipFixture_DamagedState.No_Damage)
                    {
                        // This fallback stays inside the preview cache, so an eligible block with
                        // a missing damaged preview row draws the undamaged preview rather than
                        // the damaged base row.
                        if (TryResolveOne(
                            requestedShipBlockID,
                            ENUM_ShipFixture_DamagedState.No_Damage,
                            dictionary_visualKey_to_variantSprites_special2x2Preview,
                            dictionary_visualKey_to_rowDefinition_special2x2Preview,
                            out variantSprites,
                            out resolvedRowDefinition,
                            out shouldApplyMirrorReuseFlip,
                            out resolvedShipBlockID,
                            out resolvedDamageState) == true)
                        {
                            return true;
                        }
                    }
                }
            }

            // Order:
            // 1) Requested damage state (flipped blocks try the counterpart row first)
            // 2) No-damage state (same order)

            // Step 1 (TryResolveOne handles counterpart mirror reuse first)
            if (TryResolveOne(
                requestedShipBlockID,
                requestedDamagedState,
                dictionary_visualKey_to_variantSprites,
                dictionary_visualKey_to_rowDefinition,
                out variantSprites,
                out resolvedRowDefinition,
                out shouldApplyMirrorReuseFlip,
                out resolvedShipBlockID,
                out resolvedDamageState) == true)
            {
                // A preview miss at both damage levels ends up here in the base cache.
                return true;
            }

            // Step 2 fallback no-damage
            if (requestedDamagedState != ENUM_ShipFixture_DamagedState.No_Damage)
            {
                // Skipped when No_Damage was already requested, so the same lookup is not
                // repeated.
                if (TryResolveOne(
                    requestedShipBlockID,
                    ENUM_ShipFixture_DamagedState.No_Damage,
                    dictionary_visualKey_to_variantSprites,
                    dictionary_visualKey_to_rowDefinition,
                    out variantSprites,
                    out resolvedRowDefinition,
                    out shouldApplyMirrorReuseFlip,
                    out resolvedShipBlockID,
                    out resolvedDamageState) == true)
                {
                    return true;
                }
            }

            // The outputs are reset here because the failed TryResolveOne calls left values that
            // callers must not use.
            variantSprites = null;
            resolvedRowDefinition = null;
            shouldApplyMirrorReuseFlip = false;
            resolvedShipBlockID = requestedShipBlockID;
            resolvedDamageState = requestedDamagedState;
            return false;
        }

        /// <summary>
        /// Looks up one damage state in one cache. A non-flipped block, or a flipped block without
        /// a counterpart, uses its own row only. A flipped block with a counterpart tries the
        /// counterpart row, then its own row. Both flipped hits report shouldApplyMirrorReuseFlip
        /// as true, and resolvedShipBlockID names the row actually used.
        /// </summary>
        private bool TryResolveOne(
            ENUM_ShipBlockID requestedShipBlockID,
            ENUM_ShipFixture_DamagedState damagedState,
            Dictionary<STRUCT_ShipBlockVisualKey, Sprite[]> dictionarySource_visualKey_to_variantSprites,
            Dictionary<STRUCT_ShipBlockVisualKey, SheetRowDefinition> dictionarySource_visualKey_to_rowDefinition,
            out Sprite[] variantSprites,
            out SheetRowDefinition resolvedRowDefinition,
            out bool shouldApplyMirrorReuseFlip,
            out ENUM_ShipBlockID resolvedShipBlockID,
            out ENUM_ShipFixture_DamagedState resolvedDamageState)
        {
            // Read metadata-driven flipped flag from BlockSettings
            bool isFlipped = BlockSettings.isBlockFlipped(requestedShipBlockID);

            // Empty here marks "no counterpart", which routes the lookup to the direct-row branch
            // below.
            ENUM_ShipBlockID counterpartShipBlockID = ENUM_ShipBlockID.Empty;

            if (isFlipped == true)
            {
                // A flipped block whose counterpart is Empty is still drawn from its own row. It
                // only gets a one-time error log.
                counterpartShipBlockID = BlockSettings.GetLeftRightCounterpart(requestedShipBlockID);

                if (counterpartShipBlockID == ENUM_ShipBlockID.Empty)
                {
                    // The HashSet check keeps this error from repeating every frame for the same
                    // block.
                    if (hashSet_loggedMissingMirrorSource.Contains(requestedShipBlockID) == false)
                    {
                        hashSet_loggedMissingMirrorSource.Add(requestedShipBlockID);

                        Debug.LogError(
                            "[SpacecraftTextureResolver] BlockSettings.isBlockFlipped is TRUE, but BlockSettings.GetLeftRightCounterpart returned Empty for: " +
                            requestedShipBlockID.ToString() +
                            ". Add mapping in BlockSettings.GetLeftRightCounterpart()."
                        );
                    }
                }
            }

            // Solid blocks, other non-flipped blocks and unmapped flipped blocks use their own row directly
            if (isFlipped == false || counterpartShipBlockID == ENUM_ShipBlockID.Empty)
            {
                // For non-flipped blocks this is the only attempt in this cache. The caller
                // decides whether to retry at No_Damage.
                STRUCT_ShipBlockVisualKey directVisualKey = new STRUCT_ShipBlockVisualKey(requestedShipBlockID, damagedState);

                if (dictionarySource_visualKey_to_variantSprites.TryGetValue(directVisualKey, out variantSprites))
                {
                    // The row definition is read with the same key. It can stay null only if the
                    // two dictionaries were filled out of step.
                    dictionarySource_visualKey_to_rowDefinition.TryGetValue(directVisualKey, out resolvedRowDefinition);

                    // No mirror toggle here, even for the unmapped flipped case, because no
                    // counterpart was substituted.
                    shouldApplyMirrorReuseFlip = false;
                    resolvedShipBlockID = requestedShipBlockID;
                    resolvedDamageState = damagedState;
                    return true;
                }

                variantSprites = null;
                resolvedRowDefinition = null;
                shouldApplyMirrorReuseFlip = false;
                resolvedShipBlockID = requestedShipBlockID;
                resolvedDamageState = damagedState;
                return false;
            }

            // Flipped blocks first try counterpart row (preserves top/middle/bottom family)
            STRUCT_ShipBlockVisualKey counterpartKey = new STRUCT_ShipBlockVisualKey(counterpartShipBlockID, damagedState);

            // The counterpart is tried first so a mirrored block reuses the canonical artwork, and
            // the renderer supplies the mirror through the flip flags.
            if (dictionarySource_visualKey_to_variantSprites.TryGetValue(counterpartKey, out variantSprites))
            {
                dictionarySource_visualKey_to_rowDefinition.TryGetValue(counterpartKey, out resolvedRowDefinition);

                // Reporting the counterpart ID lets the per-cell path hash with the row that was
                // really used.
                shouldApplyMirrorReuseFlip = true;
                resolvedShipBlockID = counterpartShipBlockID;
                resolvedDamageState = damagedState;
                return true;
            }

            // If the counterpart row is missing, fall back to the requested block row.
            // Still apply mirror flip because the requested block is metadata-flipped.
            STRUCT_ShipBlockVisualKey requestedKey = new STRUCT_ShipBlockVisualKey(requestedShipBlockID, damagedState);

            // The requested row is the second attempt, and it still reports mirror reuse, so the
            // axis toggle applies to it too.
            if (dictionarySource_visualKey_to_variantSprites.TryGetValue(requestedKey, out variantSprites) == true)
            {
                dictionarySource_visualKey_to_rowDefinition.TryGetValue(requestedKey, out resolvedRowDefinition);

                shouldApplyMirrorReuseFlip = true;
                resolvedShipBlockID = requestedShipBlockID;
                resolvedDamageState = damagedState;

                // Unlike the missing-counterpart error, this warning is not deduplicated and
                // repeats on every lookup that reaches it.
                Debug.LogWarning(
                    "[SpacecraftTextureResolver] Block is marked flipped, but counterpart row was not found. Using requested row and still applying mirror flip. requested=" +
                    requestedShipBlockID.ToString() + " counterpart=" + counterpartShipBlockID.ToString());

                return true;
            }

            // Both the counterpart and requested rows are missing for this damage state. The
            // caller may still retry at No_Damage.
            variantSprites = null;
            resolvedRowDefinition = null;
            shouldApplyMirrorReuseFlip = false;
            resolvedShipBlockID = requestedShipBlockID;
            resolvedDamageState = damagedState;
            return false;
        }

        /// <summary>
        /// Builds a new RGBA32 atlas where each tile sits in a cell padded on every side with
        /// copies of its edge pixels. Bilinear sampling at a tile border therefore picks up
        /// matching colours, not the neighbouring tile. For example, 64 px tiles with 2 px padding
        /// on a 4x2 grid give 68 px cells and a 272x136 atlas. The atlas is recorded for later
        /// destruction.
        /// </summary>
        private Texture2D CreateExtrudedSheetTexture_Runtime(
            Texture2D sourceSheetTexture,
            int tilePixelSize,
            int rowsInTexture,
            int columnsInTexture,
            int extrudePaddingPixels,
            string runtimeTextureName)
        {
            if (sourceSheetTexture == null)
            {
                return null;
            }

            // Zero padding is rejected too, since the extrusion loops and cell math assume at
            // least one padding pixel.
            if (tilePixelSize <= 0 || rowsInTexture <= 0 || columnsInTexture <= 0 || extrudePaddingPixels <= 0)
            {
                Debug.LogError("[SpacecraftTextureResolver] Invalid extrusion args for " + runtimeTextureName);
                return null;
            }

            // We need a readable copy because the source PNG might not have read access enabled.
            Texture2D readableSourceTexture = CreateReadableCopy_UsingRenderTexture(sourceSheetTexture);

            // Without a readable copy GetPixels32 cannot be used, so extrusion stops here.
            if (readableSourceTexture == null)
            {
                Debug.LogError("[SpacecraftTextureResolver] Failed to make readable copy for " + runtimeTextureName);
                return null;
            }

            int extrudedCellPixelSize = tilePixelSize + (extrudePaddingPixels * 2);
            int extrudedTextureWidth = columnsInTexture * extrudedCellPixelSize;
            // The height uses the same cell size as the width, so the atlas stays on the grid that
            // GetTileRect_TopToBottom_Extruded assumes.
            int extrudedTextureHeight = rowsInTexture * extrudedCellPixelSize;

            Texture2D extrudedTexture = new Texture2D(
                extrudedTextureWidth,
                extrudedTextureHeight,
                TextureFormat.RGBA32,
                false,
                false);

            extrudedTexture.name = runtimeTextureName;
            // Point filtering and clamp are set on the atlas itself. The padding exists for
            // whatever sampling is later used on the sprites.
            extrudedTexture.filterMode = FilterMode.Point;
            extrudedTexture.wrapMode = TextureWrapMode.Clamp;

            // Fill with a copy of sprite textures, and extend their edges.
            Color32[] sourcePixels = readableSourceTexture.GetPixels32();
            // Both arrays are row-major with index y * width + x, with y counted from the bottom.
            // All index math below follows that layout.
            Color32[] extrudedPixels = new Color32[extrudedTextureWidth * extrudedTextureHeight];

            // --- Build source tiles into extruded cells ---
            int sourceTextureWidth = readableSourceTexture.width;

            // Every cell's pixels are written by its own pass, so the order of the cells does not
            // matter.
            for (int rowIndexTopToBottom = 0; rowIndexTopToBottom < rowsInTexture; rowIndexTopToBottom++)
            {
                for (int columnIndex = 0; columnIndex < columnsInTexture; columnIndex++)
                {
                    // Pixel data is stored bottom row first
                    int rowIndexBottomToTop = rowsInTexture - 1 - rowIndexTopToBottom;

                    // The source is an unpadded grid, so its offsets step by the tile size.
                    int sourceTileXStart = columnIndex * tilePixelSize;
                    int sourceTileYStart = rowIndexBottomToTop * tilePixelSize;

                    // The destination steps by the padded cell size, then moves inward by the
                    // padding to where the tile's first pixel goes.
                    int destCellXStart = (columnIndex * extrudedCellPixelSize) + extrudePaddingPixels;
                    int destCellYStart = (rowIndexBottomToTop * extrudedCellPixelSize) + extrudePaddingPixels;

                    // Copy the inner tile
                    for (int pixelY = 0; pixelY < tilePixelSize; pixelY++)
                    {
                        // Row bases are computed once per pixel row. The source uses the source
                        // width and the destination uses the atlas width.
                        int sourceRowBaseIndex = (sourceTileYStart + pixelY) * sourceTextureWidth;
                        int destRowBaseIndex = (destCellYStart + pixelY) * extrudedTextureWidth;

                        for (int pixelX = 0; pixelX < tilePixelSize; pixelX++)
                        {
                            extrudedPixels[destRowBaseIndex + destCellXStart + pixelX] =
                                sourcePixels[sourceRowBaseIndex + sourceTileXStart + pixelX];
                        }
                    }

                    // Extrude left/right border of the tile into the padding
                    for (int pixelY = 0; pixelY < tilePixelSize; pixelY++)
                    {
                        // Runs after the inner copy, so the edge pixels read here are already the
                        // copied tile pixels.
                        int destRowBaseIndex = (destCellYStart + pixelY) * extrudedTextureWidth;

                        Color32 leftEdgePixel = extrudedPixels[destRowBaseIndex + destCellXStart];
                        Color32 rightEdgePixel = extrudedPixels[destRowBaseIndex + (destCellXStart + tilePixelSize - 1)];

                        // Every padding column on a side repeats the same edge pixel, so the
                        // padding is uniform however wide it is.
                        for (int padPixel = 1; padPixel <= extrudePaddingPixels; padPixel++)
                        {
                            extrudedPixels[destRowBaseIndex + (destCellXStart - padPixel)] = leftEdgePixel;
                            extrudedPixels[destRowBaseIndex + (destCellXStart + tilePixelSize - 1 + padPixel)] = rightEdgePixel;
                        }
                    }

                    // Extrude top/bottom border across the full cell width (including horizontal padding)
                    int cellWidth_inner = tilePixelSize + (extrudePaddingPixels * 2);

                    // We will extend using the already-written inner tile rows.

                    for (int h = 0; h < cellWidth_inner; h++)
                    {
                        // Convert the "h" index into the destination X coordinate
                        int destX = (destCellXStart - extrudePaddingPixels) + h;

                        // Pull the edge pixel from the inner tile that already exists
                        Color32 topEdgePixel = extrudedPixels[(destCellYStart) * extrudedTextureWidth + destX];
                        // The rows are read across the full padded width. The side padding was
                        // filled in the previous loop, so corner padding receives corner pixels
                        // instead of staying transparent. The pixel on the first inner row fills
                        // the rows below it, and the last inner row fills the rows above.
                        Color32 bottomEdgePixel = extrudedPixels[(destCellYStart + tilePixelSize - 1) * extrudedTextureWidth + destX];

                        for (int padPixel = 1; padPixel <= extrudePaddingPixels; padPixel++)
                        {
                            // Because padding can be larger than 1, we write multiple rows above/below the inner tile.
                            // Each padPixel row keeps the same color as the contiguous edge row.

                            extrudedPixels[(destCellYStart - padPixel) * extrudedTextureWidth + destX] = topEdgePixel;

                            // These writes never reach another cell: a row at most padding away
                            // from the tile still lies inside this cell's own padding.
                            extrudedPixels[(destCellYStart + tilePixelSize - 1 + padPixel) * extrudedTextureWidth + destX] = bottomEdgePixel;
                        }
                    }
                }
            }

            // One SetPixels32 for the whole atlas. Every pixel of each cell was written above, so
            // none stays at the array's default value.
            extrudedTexture.SetPixels32(extrudedPixels);
            // The CPU copy is dropped after upload. The atlas cannot be read back later and would
            // need rebuilding from the source sheet.
            extrudedTexture.Apply(false, true); // makeNoLongerReadable = true to save memory

            // Clean up the temp readable source
            DestroyObjectSafe(readableSourceTexture);

            // The atlas is kept in the ownership list so ClearCache and OnDestroy destroy it along
            // with its sprites.
            list_runtimeGeneratedAtlases.Add(extrudedTexture);
            return extrudedTexture;
        }

        /// <summary>
        /// Draws the source into a temporary RenderTexture with Graphics.Blit, then reads it back
        /// with ReadPixels into a new CPU-side texture. This works even when the source asset's
        /// pixels cannot be read directly. The caller owns and must destroy the returned texture.
        /// </summary>
        private Texture2D CreateReadableCopy_UsingRenderTexture(Texture2D sourceTexture)
        {
            if (sourceTexture == null)
            {
                return null;
            }

            int width = sourceTexture.width;
            int height = sourceTexture.height;

            // The active RenderTexture is global state. It is saved here so it can be put back
            // after the read.
            RenderTexture previousActiveRenderTexture = RenderTexture.active;

            RenderTexture temporaryRenderTexture = RenderTexture.GetTemporary(
                width,
                height,
                0,
                RenderTextureFormat.ARGB32,
                RenderTextureReadWrite.Default);

            temporaryRenderTexture.filterMode = FilterMode.Point;
            temporaryRenderTexture.wrapMode = TextureWrapMode.Clamp;

            // The source is drawn into the temporary target at full size, since both share the
            // source's width and height.
            Graphics.Blit(sourceTexture, temporaryRenderTexture);

            // ReadPixels reads from whichever RenderTexture is active, so this must be set before
            // the read.
            RenderTexture.active = temporaryRenderTexture;

            Texture2D readableTexture = new Texture2D(
                width,
                height,
                TextureFormat.RGBA32,
                false,
                false);

            readableTexture.filterMode = FilterMode.Point;
            readableTexture.wrapMode = TextureWrapMode.Clamp;

            Rect readRect = new Rect(0, 0, width, height);
            readableTexture.ReadPixels(readRect, 0, 0, false);
            // Apply is called with the texture left readable, because the extrusion step reads it
            // with GetPixels32.
            readableTexture.Apply(false, false);

            // The previous target is restored before the temporary one is released, so the global
            // active target never points at a released texture.
            RenderTexture.active = previousActiveRenderTexture;
            RenderTexture.ReleaseTemporary(temporaryRenderTexture);

            return readableTexture;
        }

        /// <summary>
        /// Destroys all sprites before all atlases. The sprites reference atlas textures, so this
        /// order avoids leaving live sprites on destroyed textures. Both lists end empty, ready for
        /// the next build.
        /// </summary>
        private void DestroyRuntimeGeneratedAssets()
        {
            if (list_runtimeGeneratedSprites != null)
            {
                if (list_runtimeGeneratedSprites.Count > 0)
                {
                    for (int i = 0; i < list_runtimeGeneratedSprites.Count; i++)
                    {
                        Sprite sprite = list_runtimeGeneratedSprites[i];
                        DestroyObjectSafe(sprite);
                        // Nulling each slot before Clear keeps the list from holding a reference
                        // to a destroyed object while the loop runs.
                        list_runtimeGeneratedSprites[i] = null;
                    }

                    list_runtimeGeneratedSprites.Clear();
                }
            }

            if (list_runtimeGeneratedAtlases != null)
            {
                if (list_runtimeGeneratedAtlases.Count > 0)
                {
                    for (int i = 0; i < list_runtimeGeneratedAtlases.Count; i++)
                    {
                        Texture2D texture = list_runtimeGeneratedAtlases[i];
                        DestroyObjectSafe(texture);
                        list_runtimeGeneratedAtlases[i] = null;
                    }

                    list_runtimeGeneratedAtlases.Clear();
                }
            }
        }

        /// <summary>
        /// Object here is UnityEngine.Object, whose null check also treats already destroyed
        /// objects as null, so a double destroy is skipped. Play mode uses the deferred Destroy.
        /// Edit mode needs DestroyImmediate, because Destroy is not allowed outside play mode.
        /// </summary>
        private void DestroyObjectSafe(Object obj)
        {
            if (obj == null)
            {
                return;
            }

            if (Application.isPlaying == true)
            {
                Destroy(obj);
            }
            else
            {
                DestroyImmediate(obj);
            }
        }

        /// <summary>
        /// Frees the generated textures and sprites when the component goes away. The dictionaries
        /// are left as they are, since the component itself is being destroyed.
        /// </summary>
        private void OnDestroy()
        {
            DestroyRuntimeGeneratedAssets();
        }

        /// <summary>
        /// Filler cells hash with their main block's ID so they select variants like their main
        /// block. If the main-block lookup returns a negative value, the resolved ID is returned
        /// unchanged. The filler test uses the resolved ID, while the main-block lookup uses the
        /// raw packed value.
        /// </summary>
        private ENUM_ShipBlockID GetBlockId_ForVariantHash(short blockInt, ENUM_ShipBlockID shipBlockID)
        {
            if (BlockSettings.isBlockIDFillerBlock((short)shipBlockID) == true)
            {
                short mainBlockInt = BlockSettings.getMainBlockInt_from_fillerBlockInt(blockInt);
                if (mainBlockInt >= 0)
                {
                    return BlockSettings.GetBlockId(mainBlockInt);
                }
            }

            return shipBlockID;
        }
    }
}
