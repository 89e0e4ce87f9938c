/*
 * Fills the ship builder's stats panel with the craft's weight and six movement readouts, and
 * forwards pointer enter and exit events to a directional-stats info window. Each movement setter
 * takes a linear velocity vector and an angular velocity. Translation directions show one linear
 * axis as the main value and the angular velocity beside it. Rotation directions show the angular
 * velocity as the main value and both linear axes beside it. Displayed numbers are always
 * unsigned, so direction is conveyed by mirroring or rotating arrow images according to each sign.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Runtime.CompilerServices;
using System;

public class ShipBuilder_ShipStatsTextArea : MonoBehaviour
{
    [SerializeField] private ShipBuilder_BuildingGridManager buildingGridManager;

    [Header("Weight stats")]
    [SerializeField] private TMP_Text tmp_SpaceCraft_Weight;
    [SerializeField] private TMP_Text tmp_SpaceCraft_Weight_Value;


    [Header("DIRECTIONAL MOVEMENT STATS")]
    [SerializeField] private ShipBuilder_DirectionalMovementStats_InfoWindow shipBuilder_DirectionalMovementStats_InfoWindow;

    [Header("Movement stats - Forward")]
    [SerializeField] private TMP_Text tmp_directionalMovementStats_Forward_main;
    [SerializeField] private Image img_arrow_directionalMovementStats_Forward_rotation;
    [SerializeField] private TMP_Text tmp_directionalMovementStats_Forward_rotation;        

    [Header("Movement stats - Reverse")]
    [SerializeField] private TMP_Text tmp_directionalMovementStats_Reverse_main;
    [SerializeField] private Image img_arrow_directionalMovementStats_Reverse_rotation;
    [SerializeField] private TMP_Text tmp_directionalMovementStats_Reverse_rotation;        

    [Header("Movement stats - Strafe right")]
    [SerializeField] private TMP_Text tmp_directionalMovementStats_StrafeRight_main;
    [SerializeField] private Image img_arrow_directionalMovementStats_StrafeRight_rotation;
    [SerializeField] private TMP_Text tmp_directionalMovementStats_StrafeRight_rotation;        

    [Header("Movement stats - Strafe Left")]
    [SerializeField] private TMP_Text tmp_directionalMovementStats_StrafeLeft_main;
    [SerializeField] private Image img_arrow_directionalMovementStats_StrafeLeft_rotation;
    [SerializeField] private TMP_Text tmp_directionalMovementStats_StrafeLeft_rotation;        

    [Header("Movement stats - Rotate Right")]
    [SerializeField] private TMP_Text tmp_directionalMovementStats_RotateRight_main;
    [SerializeField] private Image img_arrow_directionalMovementStats_RotateRight_LinearVelocityY;
    [SerializeField] private TMP_Text tmp_directionalMovementStats_RotateRight_LinearVelocityY;
    [SerializeField] private Image img_arrow_directionalMovementStats_RotateRight_LinearVelocityX;
    [SerializeField] private TMP_Text tmp_directionalMovementStats_RotateRight_LinearVelocityX;        

    [Header("Movement stats - Rotate Left")]
    [SerializeField] private TMP_Text tmp_directionalMovementStats_RotateLeft_main;
    [SerializeField] private Image img_arrow_directionalMovementStats_RotateLeft_LinearVelocityY;
    [SerializeField] private TMP_Text tmp_directionalMovementStats_RotateLeft_LinearVelocityY;
    [SerializeField] private Image img_arrow_directionalMovementStats_RotateLeft_LinearVelocityX;
    [SerializeField] private TMP_Text tmp_directionalMovementStats_RotateLeft_LinearVelocityX;        


    /// <summary>
    /// Shows the weight only when it is above 1; the int cast truncates toward zero, so 12.9
    /// displays as "12". A weight of exactly 1 or below hides both the label and the value.
    /// </summary>
    public void set_Text_SpaceCraft_Weight(float weight)
    {
        if (weight > 1)
        {
            tmp_SpaceCraft_Weight.enabled = true;
            tmp_SpaceCraft_Weight_Value.enabled = true;            
            string percentage_string = ((int) weight).ToString();                        
            tmp_SpaceCraft_Weight_Value.text = percentage_string;
        }
        else
        {
            tmp_SpaceCraft_Weight.enabled = false;
            tmp_SpaceCraft_Weight_Value.enabled = false;
        }
    }


    /// <summary>
    /// Forward takes the y component as its main value. The arrow is mirrored horizontally only for
    /// negative angular velocity, so zero shows it unmirrored. Any nonzero x is logged as an error,
    /// but the panel is still updated.
    /// </summary>
    public void setDirectionalMovementStats_Forward(Vector2 linearVelcoity, float angularVelocity)
    {
        tmp_directionalMovementStats_Forward_main.text = linearVelocity_to_string(linearVelcoity.y);
        tmp_directionalMovementStats_Forward_rotation.text = angularVelocity_to_string(angularVelocity);

        if (angularVelocity < 0)
        {
            img_arrow_directionalMovementStats_Forward_rotation.transform.localScale = new Vector2(-1, 1);
        }
        else
        {
            img_arrow_directionalMovementStats_Forward_rotation.transform.localScale = new Vector2(1, 1);
        }

        if (linearVelcoity.x != 0)
        {
            Debug.LogError("[ShipBuilder_ShipStatsTextArea] setDirectionalMovementStats_Forward: " + linearVelcoity.x);
        }
    }

    /// <summary>
    /// Same layout as Forward. Because the formatting drops the sign, a negative y such as -0.05
    /// still displays as "5.0".
    /// </summary>
    public void setDirectionalMovementStats_Reverse(Vector2 linearVelcoity, float angularVelocity)
    {
        tmp_directionalMovementStats_Reverse_main.text = linearVelocity_to_string(linearVelcoity.y);
        tmp_directionalMovementStats_Reverse_rotation.text = angularVelocity_to_string(angularVelocity);

        if (angularVelocity < 0)
        {
            img_arrow_directionalMovementStats_Reverse_rotation.transform.localScale = new Vector2(-1, 1);
        }
        else
        {
            img_arrow_directionalMovementStats_Reverse_rotation.transform.localScale = new Vector2(1, 1);
        }

        if (linearVelcoity.x != 0)
        {
            Debug.LogError("[ShipBuilder_ShipStatsTextArea] setDirectionalMovementStats_Reverse: " + linearVelcoity.x);
        }
    }

    /// <summary>
    /// Strafing takes the x component as its main value, with the same mirrored-arrow rule for
    /// angular velocity. A nonzero y is logged as an error and does not stop the update.
    /// </summary>
    public void setDirectionalMovementStats_StrafeRight(Vector2 linearVelcoity, float angularVelocity)
    {
        tmp_directionalMovementStats_StrafeRight_main.text = linearVelocity_to_string(linearVelcoity.x);        
        tmp_directionalMovementStats_StrafeRight_rotation.text = angularVelocity_to_string(angularVelocity);

        if (angularVelocity < 0)
        {
            img_arrow_directionalMovementStats_StrafeRight_rotation.transform.localScale = new Vector2(-1, 1);
        }
        else
        {
            img_arrow_directionalMovementStats_StrafeRight_rotation.transform.localScale = new Vector2(1, 1);
        }


        if (linearVelcoity.y != 0)
        {
            Debug.LogError("[ShipBuilder_ShipStatsTextArea] setDirectionalMovementStats_StrafeRight: " + linearVelcoity.y);

        }
    }

    /// <summary>
    /// Mirrors StrafeRight: the main value comes from x, and a nonzero y is logged.
    /// </summary>
    public void setDirectionalMovementStats_StrafeLeft(Vector2 linearVelcoity, float angularVelocity)
    {
        tmp_directionalMovementStats_StrafeLeft_main.text = linearVelocity_to_string(linearVelcoity.x);        
        tmp_directionalMovementStats_StrafeLeft_rotation.text = angularVelocity_to_string(angularVelocity);

        if (angularVelocity < 0)
        {
            img_arrow_directionalMovementStats_StrafeLeft_rotation.transform.localScale = new Vector2(-1, 1);
        }
        else
        {
            img_arrow_directionalMovementStats_StrafeLeft_rotation.transform.localScale = new Vector2(1, 1);
        }

        if (linearVelcoity.y != 0)
        {
            Debug.LogError("[ShipBuilder_ShipStatsTextArea] setDirectionalMovementStats_StrafeLeft: " + linearVelcoity.y);
        }
    }

    /// <summary>
    /// Angular velocity is the main value here, and both linear components are shown as side
    /// values. Their arrows are turned about z by sign: y below zero gives 180 and otherwise 0; x
    /// below zero gives 90 and otherwise 270. A component of exactly zero counts as non-negative.
    /// Setting eulerAngles sets world rotation, so any rotation on a parent is overridden rather
    /// than added.
    /// </summary>
    public void setDirectionalMovementStats_RotateRight(Vector2 linearVelcoity, float angularVelocity)
    {
        tmp_directionalMovementStats_RotateRight_main.text = angularVelocity_to_string(angularVelocity);

        tmp_directionalMovementStats_RotateRight_LinearVelocityY.text = linearVelocity_to_string(linearVelcoity.y);        
        
        tmp_directionalMovementStats_RotateRight_LinearVelocityX.text = linearVelocity_to_string(linearVelcoity.x);        

        if (linearVelcoity.y < 0)        
        {
            img_arrow_directionalMovementStats_RotateRight_LinearVelocityY.transform.eulerAngles = Vector3.forward * 180;
        }
        else
        {
            img_arrow_directionalMovementStats_RotateRight_LinearVelocityY.transform.eulerAngles = Vector3.forward * 0;
        }

        if (linearVelcoity.x < 0)
        {
            img_arrow_directionalMovementStats_RotateRight_LinearVelocityX.transform.eulerAngles = Vector3.forward * 90;
        }
        else
        {
            img_arrow_directionalMovementStats_RotateRight_LinearVelocityX.transform.eulerAngles = Vector3.forward * 270;
        }

    }        

    /// <summary>
    /// Identical rules to RotateRight, applied to the rotate-left labels and arrows.
    /// </summary>
    public void setDirectionalMovementStats_RotateLeft(Vector2 linearVelcoity, float angularVelocity)
    {
        tmp_directionalMovementStats_RotateLeft_main.text = angularVelocity_to_string(angularVelocity);

        tmp_directionalMovementStats_RotateLeft_LinearVelocityY.text = linearVelocity_to_string(linearVelcoity.y);        
        
        tmp_directionalMovementStats_RotateLeft_LinearVelocityX.text = linearVelocity_to_string(linearVelcoity.x);        

        if (linearVelcoity.y < 0)        
        {
            img_arrow_directionalMovementStats_RotateLeft_LinearVelocityY.transform.eulerAngles = Vector3.forward * 180;
        }
        else
        {
            img_arrow_directionalMovementStats_RotateLeft_LinearVelocityY.transform.eulerAngles = Vector3.forward * 0;
        }

        if (linearVelcoity.x < 0)
        {
            img_arrow_directionalMovementStats_RotateLeft_LinearVelocityX.transform.eulerAngles = Vector3.forward * 90;
        }
        else
        {
            img_arrow_directionalMovementStats_RotateLeft_LinearVelocityX.transform.eulerAngles = Vector3.forward * 270;
        }
    }   


    /// <summary>
    /// These handlers take BaseEventData so they can be wired as EventTrigger callbacks. The data
    /// is ignored, and each one passes only its fixed direction to the info window.
    /// </summary>
    public void OnPointerEnter_MovementStats_Forward(BaseEventData data)
    {    
        shipBuilder_DirectionalMovementStats_InfoWindow.setPointerEnterMovementStats(ShipBody_ShipBuilder.ThrusterPowerDirection.Forward);
    }

    public void OnPointerEnter_MovementStats_Reverse(BaseEventData data)
    {    
        shipBuilder_DirectionalMovementStats_InfoWindow.setPointerEnterMovementStats(ShipBody_ShipBuilder.ThrusterPowerDirection.Reverse);
    }

    public void OnPointerEnter_MovementStats_StrafeRight(BaseEventData data)
    {    
        shipBuilder_DirectionalMovementStats_InfoWindow.setPointerEnterMovementStats(ShipBody_ShipBuilder.ThrusterPowerDirection.StrafeRight);
    }

    public void OnPointerEnter_MovementStats_StrafeLeft(BaseEventData data)
    {    
        shipBuilder_DirectionalMovementStats_InfoWindow.setPointerEnterMovementStats(ShipBody_ShipBuilder.ThrusterPowerDirection.StrafeLeft);
    }

    public void OnPointerEnter_MovementStats_RotateRight(BaseEventData data)
    {    
        shipBuilder_DirectionalMovementStats_InfoWindow.setPointerEnterMovementStats(ShipBody_ShipBuilder.ThrusterPowerDirection.RotateRight);
    }

    public void OnPointerEnter_MovementStats_RotateLeft(BaseEventData data)
    {    
        shipBuilder_DirectionalMovementStats_InfoWindow.setPointerEnterMovementStats(ShipBody_ShipBuilder.ThrusterPowerDirection.RotateLeft);
    }

    /// <summary>
    /// A single exit handler serves all six directions.
    /// </summary>
    public void OnPointerExit_MovementStats(BaseEventData data)
    {    
        shipBuilder_DirectionalMovementStats_InfoWindow.setPointerExitMovementStats();
    }



    /// <summary>
    /// Scales by 100 and drops the sign, then formats with one decimal; for example, -0.123 becomes
    /// 12.3 and then "12.3". The format uses the current culture, so the decimal separator can be a
    /// comma.
    /// </summary>
    private string linearVelocity_to_string(float velocity)
    {        
        return Mathf.Abs(velocity*100).ToString("0.0");
    }

    /// <summary>
    /// Scales by 10 instead of 100; for example, 0.456 becomes 4.56, which formats as "4.6".
    /// </summary>
    private string angularVelocity_to_string(float velocity)
    {        
        return Mathf.Abs(velocity*10).ToString("0.0");
    }

}
