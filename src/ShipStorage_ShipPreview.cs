/*
 * Draws a preview of one saved ship into a RawImage, or shows an "empty" label when the ship has
 * no blocks. The RenderTexture is created on first use, reused for later ships, and released when
 * the object is destroyed.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShipStorage_ShipPreview : MonoBehaviour
{
    #region vvvv - VARIABLES
    [SerializeField] private RawImage img_previewedShipImage;
    [SerializeField] private TMP_Text tmp_shipEmpty;
    private RenderTexture renderTexture_preview;
    #endregion

    #region vvvv - private void Awake()
    private void Awake()
    {
        // Both stay hidden until a ship is set.
        img_previewedShipImage.enabled = false;
        tmp_shipEmpty.enabled = false;
    }
    #endregion

    #region vvvv - private void OnDestroy()
    private void OnDestroy()
    {
        if (renderTexture_preview != null)
        {
            renderTexture_preview.Release();
            Destroy(renderTexture_preview);
            renderTexture_preview = null;
        }
    }
    #endregion

    #region void setShipToPreview(SavedShip_v1 savedShip)
    /// <summary>
    /// Null hides both elements; an all-empty block array shows only the label.
    /// </summary>
    public void setShipToPreview(SavedShip_v1 savedShip)
    {

        if (savedShip == null)
        {
            img_previewedShipImage.enabled = false;
            tmp_shipEmpty.enabled = false;
        }
        else
        {
            if (StaticMethods.isShort_2DArray_empty(savedShip.shipBlockIntArray))
            {
                img_previewedShipImage.enabled = false;
                tmp_shipEmpty.enabled = true;

            }
            else
            {
                tmp_shipEmpty.enabled = false;
                img_previewedShipImage.enabled = true;

                // A missing texture manager leaves the image enabled but not redrawn.
                Texture2DManager texture2dManager = GameMaster.GM.getManager_Texture2D();
                if (texture2dManager == null)
                {
                    Debug.LogError("[ShipStorage_ShipPreview] Texture2DManager is null.");
                    return;
                }

                // RenderTexture
                if (renderTexture_preview == null)
                {
                    // Each side is 64 times the ship size plus the extra margin; if those two
                    // settings added up to 20, the texture would be 1280 by 1280. Because it is
                    // made only once, later changes to these settings do not resize it.
                    int width = (ClientSettings.SHIPBUILDER_SHIP_WIDTH_AND_HEIGHT + ClientSettings.SHIPSELECTOR_SHIPPREVIEW_EXTRA_WIDTH_AND_HEIGHT) * 64;
                    int height = (ClientSettings.SHIPBUILDER_SHIP_WIDTH_AND_HEIGHT + ClientSettings.SHIPSELECTOR_SHIPPREVIEW_EXTRA_WIDTH_AND_HEIGHT) * 64;
                    renderTexture_preview = texture2dManager.CreatePreviewRenderTexture(width, height);

                    // Assign once
                    img_previewedShipImage.texture = renderTexture_preview;
                }

                // With int arguments Range excludes the maximum, so the seed runs from 0 to 999998
                // and the preview can differ on each call.
                int randomBASEseed = UnityEngine.Random.Range(0, 999999);// set shipPreview base seed.
                texture2dManager.RenderShipPreviewInto(renderTexture_preview, savedShip.shipBlockIntArray, randomBASEseed);
            }
        }
    }
    #endregion
}
