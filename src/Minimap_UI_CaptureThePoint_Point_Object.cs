/*
 * Draws one capture point on the minimap. setCaptureThePoint_Point binds the point, copies its
 * identification letter into the text, sizes every image to the collider's diameter, and then
 * colours the images by which team owns the point. setTeamColor is public and reads the point's
 * synced owner each time it runs, so calling it again recolours the images.
 * Set_Minimap_Images_Alpha fades the images and the letter together without touching their RGB.
 * The terrain manager reference is only stored and returned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class Minimap_UI_CaptureThePoint_Point_Object : MonoBehaviour
{

    [Header("ADD THESE IN EDITOR")]
    [SerializeField]
    private List<Image> list_minimap_images;
    [SerializeField]
    private TMP_Text tmp_point_identification_letter;

    [Header("ADDED IN GAME")]
    [SerializeField]
    private CaptureThePoint_Point captureThePoint_Point;

    private Minimap_TerrainManager minimap_TerrainManager;

    public void setCaptureThePoint_Point(CaptureThePoint_Point captureThePoint_Point)
    {
        this.captureThePoint_Point = captureThePoint_Point;
        tmp_point_identification_letter.text = captureThePoint_Point.getPoint_identificationLetter();
        for (int i = 0; i < list_minimap_images.Count; i++)
        {
            // The width and height are the collider's diameter, so a radius of 5 gives a 10 by 10
            // rect.
            list_minimap_images[i].GetComponent<RectTransform>().sizeDelta = new Vector2(captureThePoint_Point.get_CaptureThePoint_Point_CircleCollider().radius * 2, captureThePoint_Point.get_CaptureThePoint_Point_CircleCollider().radius * 2);
        }
        // Colouring runs last because it reads the owner from the point bound just above.
        setTeamColor();
    }

    public void setTeamColor()
    {
        // There are three cases: a neutral owner gives green, an owner that GameManager reports as
        // friendly gives the friendly objective colour, and any other team number gives the enemy
        // colour.
        if (captureThePoint_Point.getSyncVar_pointCapturedByTeamNumber()==FinalSettings.teamNumber_Neutral)
        {
            for (int i=0; i<list_minimap_images.Count; i++)
            {
                list_minimap_images[i].color = Color.green;
            }
        }
        else if (GameManager.isTeamNumberFriendly(captureThePoint_Point.getSyncVar_pointCapturedByTeamNumber()))
        {
            for (int i = 0; i < list_minimap_images.Count; i++)
            {
                list_minimap_images[i].color = StaticColorVariables.color_objective_captured_friendly;
            }
        }
        else
        {
            for (int i = 0; i < list_minimap_images.Count; i++)
            {
                list_minimap_images[i].color = StaticColorVariables.color_objective_captured_enemy;
            }
        }
    }

    /*----------------------NON-LOCAL MONOBEHAVIOUR METHODS END----------------------------*/

    /*----------------------GETTERS START----------------------------*/
    public CaptureThePoint_Point getCaptureThePoint_Point()
    {
        return captureThePoint_Point;
    }
    public void setMinimap_TerrainManager(Minimap_TerrainManager minimap_TerrainManager)
    {
        this.minimap_TerrainManager = minimap_TerrainManager;
    }
    public Minimap_TerrainManager getMinimap_TerrainManager()
    {
        return minimap_TerrainManager;
    }
    public TMP_Text get_tmp_point_identification_letter()
    {
        return tmp_point_identification_letter;
    }
    /*----------------------GETTERS END----------------------------*/

    /*----------------------SETTERS START----------------------------*/


    public void Set_Minimap_Images_Alpha(float alpha_percentage)
    {
        for (int i = 0; i < list_minimap_images.Count; i++)
        {
            // Only alpha changes here. setTeamColor assigns whole colours, whose alpha replaces
            // any fade set here, so call this again after recolouring to keep the fade.
            list_minimap_images[i].color = new Color(list_minimap_images[i].color.r, list_minimap_images[i].color.g, list_minimap_images[i].color.b, alpha_percentage);
        }
        // The letter takes the same alpha, so it fades in step with the images.
        tmp_point_identification_letter.color = new Color(tmp_point_identification_letter.color.r, tmp_point_identification_letter.color.g, tmp_point_identification_letter.color.b, alpha_percentage);
    }
    /*----------------------SETTERS END----------------------------*/

}
