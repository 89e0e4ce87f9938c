/*
 * Exposes an inspector-assigned list of sprite renderers, returning the list itself rather than a
 * copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class DynamicTerrain_MinimapData : MonoBehaviour
{
    [SerializeField] private List<SpriteRenderer> list_sprites_to_display_in_minimap;

    public List<SpriteRenderer> get_List_sprites_to_display_in_minimap() {
        return list_sprites_to_display_in_minimap;
    }
}
