/*
 * Renders ship previews on the GPU. CreatePreviewRenderTexture makes a point-filtered RGBA target.
 * RenderShipPreviewInto walks a square grid of block IDs, asks the spacecraft texture resolver for
 * a sprite for each occupied cell, and draws each sprite as a textured quad through one blit
 * material using immediate-mode GL. For each cell, the atlas sub-rectangle, flip flags and
 * rotation digit are written into the material, the pass is activated, and DrawQuad_PixelRect
 * emits the quad in pixel space. The active render target and the GL matrices are saved before
 * drawing and restored afterwards.
 */
using UnityEngine.UIElements;
using UnityEngine.InputSystem;
using System.Runtime.CompilerServices;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;  // for converting string array to byte array
using System.Net.Sockets;
using Mirror;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Profiling;
using UnityEngine.Rendering;

using UnityEngine;
using static UnityEngine.UI.GridLayoutGroup;
using Color = UnityEngine.Color;
using Debug = UnityEngine.Debug;
using static UnityEngine.EventSystems.EventTrigger;
using pelverio;
using JetBrains.Annotations;
using static Heathen.SteamworksIntegration.M_Controller;
using static UnityEngine.GraphicsBuffer;
using Int2 = UnityEngine.Vector2Int;
using static UnityEngine.Networking.UnityWebRequest;
using static BlockSettings;
using static ClientSettings;
using static UnityEngine.Mesh;




/// <summary>
/// Scene component that composes ship preview textures and hands out the map-object sprite
/// component held in its serialized reference.
/// </summary>
public class Texture2DManager : MonoBehaviour
{

    //#########################################################################################
    // Variable names
    //#########################################################################################

    // REFERENCES

    [SerializeField] //43
    Texture2DManager_MapObjects texture2DManager_MapObjects;
    /// <summary>
    /// Pixel size of one grid cell in the preview. Every placement multiplies cell coordinates by
    /// it, so cell 3 starts at pixel 192.
    /// </summary>
    const int SHIP_FIXTURE_PIXEL_SIZE_1X1 = 64;


    //#########################################################################################
    // GETTER AND SETTERS
    //#########################################################################################

    //268
    public Texture2DManager_MapObjects getTexture2DManager_MapObjects()
    {
        // Returns the inspector-assigned reference, which is null if nothing was assigned.
        return this.texture2DManager_MapObjects;
    }




    /// <summary>
    /// Nothing here keeps a reference to the returned texture, so the caller owns it and is
    /// responsible for releasing it.
    /// </summary>
    public RenderTexture CreatePreviewRenderTexture(int width, int height)
    {
        // A depth of 0 means no depth buffer is created. The quads are all drawn flat at z 0.
        RenderTexture rt =
            new RenderTexture(
                width,
                height,
                0,
                RenderTextureFormat.ARGB32,
                RenderTextureReadWrite.Default
            );

        // Point filtering keeps hard pixel edges when the preview is scaled. Clamp stops edge
        // texels from wrapping to the opposite side.
        rt.filterMode = FilterMode.Point;
        rt.wrapMode = TextureWrapMode.Clamp;
        rt.useMipMap = false;
        rt.autoGenerateMips = false;

        // Create allocates the GPU surface now rather than on first use.
        rt.Create();

        return rt;
    }
    /// <summary>
    /// Draws shipInt2DArray into targetRenderTexture, one quad per visible cell. If the target or
    /// the blit material is missing, it logs and returns without touching anything. A null grid, or
    /// a resolver that is missing or not built, still clears the target, leaving it fully
    /// transparent.
    /// </summary>
    public void RenderShipPreviewInto(RenderTexture targetRenderTexture, short[,] shipInt2DArray, int shipVariantSeed)
    {
        if (targetRenderTexture == null)
        {
            Debug.LogError("[Texture2DManager] targetRenderTexture is null.");
            return;
        }
        if (material_shipPreviewTileBlit == null)
        {
            Debug.LogError("[Texture2DManager] material_shipPreviewTileBlit is null. Assign a Material using shader Hidden/ShipPreview/TileBlit.");
            return;
        }

        // RenderTexture.active is global state, so it is saved here and put back at the end for
        // whatever rendering runs next.
        RenderTexture previousActiveRenderTexture = RenderTexture.active;
        RenderTexture.active = targetRenderTexture;

        // Clears colour and depth to transparent black, so empty cells and padding stay
        // see-through.
        GL.Clear(
            clearDepth: true,
            clearColor: true,
            backgroundColor: new Color(0f, 0f, 0f, 0f)
        );

        // PushMatrix saves the GL matrices. LoadPixelMatrix then maps one unit to one pixel with
        // (0,0) at the bottom-left, which the placement maths below assumes.
        GL.PushMatrix();
        GL.LoadPixelMatrix(
            0,
            targetRenderTexture.width,
            0,
            targetRenderTexture.height
        );

        if (shipInt2DArray != null)
        {
            pelverio.SpacecraftTexture_Manager spacecraftTextureManager =
                GameMaster.GM.Get_SpacecraftTexture_Manager();

            // Either the manager or its resolver may be null. Both cases fall through to a
            // cleared, empty preview.
            pelverio.SpacecraftTextureResolver spacecraftTextureResolver =
                spacecraftTextureManager != null
                ? spacecraftTextureManager.Get_SpacecraftTextureResolver()
                : null;

            if (spacecraftTextureResolver != null && spacecraftTextureResolver.GetIsBuilt())
            {
                // Only dimension 0 is read, and it bounds both loops, so the grid is treated as
                // square. Indexing is [y, x], row first.
                int gridSize = shipInt2DArray.GetLength(0);
                ENUM_ShipFixture_DamagedState previewShipFixtureDamagedState =
                    ENUM_ShipFixture_DamagedState.No_Damage;

                // Half of the extra preview size, in cells. Integer division drops any remainder,
                // so a setting of 5 gives 2.
                int previewPadding = ClientSettings.SHIPSELECTOR_SHIPPREVIEW_EXTRA_WIDTH_AND_HEIGHT / 2;

                // Row y = 0 is drawn at the top because pixelY uses gridSize - y. With gridSize
                // 10, row 0 sits at pixel 640 and row 9 at pixel 64.
                for (short y = 0; y < gridSize; y++)
                {
                    for (short x = 0; x < gridSize; x++)
                    {
                        // Each cell packs a block type and a rotation digit: blockID / 10 is the
                        // type and blockID % 10 the rotation. For example, 253 is type 25 with
                        // rotation 3.
                        short blockID = shipInt2DArray[y, x];

                        if (blockID == BlockSettings.empty)
                        {
                            continue;
                        }

                        // The filler check is made on the type part, blockID / 10, and cells that
                        // match it draw nothing.
                        if (BlockSettings.isBlockIDFillerBlock(blockID / 10))
                        {
                            continue;
                        }

                        int pixelX;
                        int pixelY;
                        int spriteWidth;
                        int spriteHeight;

                        // For a 2x2 fixture, padding depends on the rotation digit. Digit 0 shifts
                        // x right and y down by the padding, 1 shifts only y down, 2 shifts
                        // neither, and any other digit shifts only x. With x 3, y 2, gridSize 10
                        // and padding 1, digit 0 gives (256, 448) and digit 2 gives (192, 512).
                        if (BlockSettings.isShipFixture2x2(blockID / 10))
                        {
                            byte rotationID = (byte)(blockID % 10);

                            if (rotationID == 0)
                            {
                                pixelX =
                                    (x + previewPadding) * SHIP_FIXTURE_PIXEL_SIZE_1X1;

                                pixelY =
                                    (gridSize - y - previewPadding) * SHIP_FIXTURE_PIXEL_SIZE_1X1;
                            }
                            else if (rotationID == 1)
                            {
                                pixelX =
                                    x * SHIP_FIXTURE_PIXEL_SIZE_1X1;

                                pixelY =
                                    (gridSize - y - previewPadding) * SHIP_FIXTURE_PIXEL_SIZE_1X1;
                            }
                            else if (rotationID == 2)
                            {
                                pixelX =
                                    x * SHIP_FIXTURE_PIXEL_SIZE_1X1;

                                pixelY =
                                    (gridSize - y) * SHIP_FIXTURE_PIXEL_SIZE_1X1;
                            }
                            else
                            {
                                pixelX =
                                    (x + previewPadding) * SHIP_FIXTURE_PIXEL_SIZE_1X1;

                                pixelY =
                                    (gridSize - y) * SHIP_FIXTURE_PIXEL_SIZE_1X1;
                            }
                        }
                        else
                        {
                            // Every other block is shifted right by the padding on x only. With x
                            // 3, y 2, gridSize 10 and padding 1 it lands at (256, 512).
                            pixelX =
                                (x + previewPadding) * SHIP_FIXTURE_PIXEL_SIZE_1X1;

                            pixelY =
                                (gridSize - y) * SHIP_FIXTURE_PIXEL_SIZE_1X1;
                        }

                        // The resolver is asked to mirror exactly when the UI is not already
                        // mirroring the preview, so the two flips never stack.
                        bool previewMirrorHorizontal =
                            !shipPreviewIsMirroredByUI_Horizontally;

                        bool applyShipFixtureNonUniformScale = true;

                        // Every preview cell is resolved in the undamaged state. The variant seed
                        // and the cell coordinates are passed along with the block ID.
                        pelverio.STRUCT_SpacecraftSpriteSelection spacecraftSpriteSelection =
                            spacecraftTextureResolver.GetSpriteSelectionForShipCell(
                                blockID,
                                previewShipFixtureDamagedState,
                                shipVariantSeed,
                                x,
                                y,
                                previewMirrorHorizontal,
                                applyShipFixtureNonUniformScale
                            );

                        // A cell with no sprite is left transparent and the loop moves on.
                        if (spacecraftSpriteSelection.Sprite == null)
                        {
                            continue;
                        }

                        Sprite spriteToDraw =
                            spacecraftSpriteSelection.Sprite;

                        Texture2D textureAtlas =
                            spriteToDraw.texture;

                        // The quad takes the sprite's own pixel size from its atlas rect, not the
                        // 64-pixel cell size. A sprite wider or taller than 64 therefore extends
                        // right and upward past its cell.
                        Rect spriteRect =
                            spriteToDraw.textureRect;

                        spriteWidth =
                            (int)spriteRect.width;

                        spriteHeight =
                            (int)spriteRect.height;

                        float atlasTextureWidth =
                            textureAtlas.width;

                        float atlasTextureHeight =
                            textureAtlas.height;

                        // Normalised atlas rectangle as (x, y, width, height). A 64x64 sprite at
                        // (128, 64) in a 512x256 atlas gives (0.25, 0.25, 0.125, 0.25).
                        Vector4 tileUVRect =
                            new Vector4(
                                spriteRect.x / atlasTextureWidth,
                                spriteRect.y / atlasTextureHeight,
                                spriteRect.width / atlasTextureWidth,
                                spriteRect.height / atlasTextureHeight
                            );


                        // This is the same digit as rotationID. It is sent as the z component of
                        // _FlipRot for every block, not only for 2x2 fixtures.
                        byte rotationIndexNominal =
                            (byte)(blockID % 10);

                        // All properties are set before SetPass, because SetPass applies the
                        // material's current state to the GL draws that follow.
                        material_shipPreviewTileBlit.SetTexture(
                            "_MainTex",
                            textureAtlas
                        );

                        material_shipPreviewTileBlit.SetVector(
                            "_TileUV",
                            tileUVRect
                        );

                        // The flags become 0 or 1 so the shader can read them from a vector.
                        float flipX = spacecraftSpriteSelection.FlipX ? 1f : 0f;
                        float flipY = spacecraftSpriteSelection.FlipY ? 1f : 0f;

                        material_shipPreviewTileBlit.SetVector(
                            "_FlipRot",
                            new Vector4(
                                flipX,
                                flipY,
                                (float)rotationIndexNominal,
                                0f
                            )
                        );

                        // SetPass returns false when the pass cannot be rendered. The break then
                        // abandons the rest of the current row only, and the next row tries again.
                        bool setPassSucceeded =
                            material_shipPreviewTileBlit.SetPass(0);

                        if (!setPassSucceeded)
                        {
                            Debug.LogError(
                                "[ShipPreview] TileBlit SetPass(0) failed in Player build."
                            );
                            break;
                        }


                        // pixelX and pixelY are the bottom-left corner of the quad.
                        DrawQuad_PixelRect(
                            pixelX,
                            pixelY,
                            spriteWidth,
                            spriteHeight
                        );
                    }
                }
            }
        }


        // Undoes the setup in reverse order. The early returns above exit before the matrix or
        // target changed, so they need no restore.
        GL.PopMatrix();
        RenderTexture.active = previousActiveRenderTexture;
    }
    /// <summary>
    /// Emits one quad with texture coordinates spanning the full 0 to 1 range; the atlas
    /// sub-rectangle is supplied separately through _TileUV. It relies on the caller's active pass
    /// and pixel matrix. For example, (256, 512, 64, 64) covers x 256 to 320 and y 512 to 576.
    /// </summary>
    static void DrawQuad_PixelRect(int x, int y, int width, int height)
    {
        // IMPORTANT: x and y are intended to be the BOTTOM-LEFT corner of the rect in pixel space,
        // and width/height are the size of the rect.
        // Use LoadPixelMatrix(0, w, 0, h) from 0,0 at bottom-left.

        float left = x;
        float bottom = y;
        float right = x + width;
        float top = y + height;

        // Begin and End must be paired. Each vertex is preceded by its own texture coordinate.
        GL.Begin(GL.QUADS);

        // Triangle/quad order: BL, TL, TR, BR
        GL.TexCoord2(0f, 0f); GL.Vertex3(left, bottom, 0f); // bottom-left
        GL.TexCoord2(0f, 1f); GL.Vertex3(left, top, 0f); // top-left
        GL.TexCoord2(1f, 1f); GL.Vertex3(right, top, 0f); // top-right
        GL.TexCoord2(1f, 0f); GL.Vertex3(right, bottom, 0f); // bottom-right

        GL.End();
    }


    //#########################################################################################
    // VARIABLES - GPU Preview tile blit (replaces CPU DrawTexture composition for preview)
    //#########################################################################################

    [Header("GPU Preview Blit")]
    [SerializeField] Material material_shipPreviewTileBlit = null;


    // Added so that RenderShipPreviewInto can compose the mirroring correctly
    bool shipPreviewIsMirroredByUI_Horizontally = false;

}
