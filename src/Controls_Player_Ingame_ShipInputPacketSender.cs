using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects the local player's seven ship inputs (four movement directions, two rotations and
/// shooting) and the ship's activated weapon groups, and sends them to the server through
/// NetworkInGamePlayer_Commands.Cmd_ShipInput_MovementAndShooting whenever any of them changed.
/// The _adjusted values are what is sent for opposite directions held together: with pilot assist
/// the direction pressed last wins, otherwise both are sent and their thrusters work against each
/// other.
/// </summary>
public class Controls_Player_Ingame_ShipInputPacketSender
{
    private NetworkInGamePlayer networkInGamePlayer;

    public bool isMoveForwardPressed = false;
    public bool isMoveReversePressed = false;
    public bool isStrafeRightPressed = false;
    public bool isStrafeLeftPressed = false;
    public bool isRotateRightPressed = false;
    public bool isRotateLeftPressed = false;
    public bool isShootingPressed = false;

    public bool isMoveForwardPressed_adjusted = false;
    public bool isMoveReversePressed_adjusted = false;
    public bool isStrafeRightPressed_adjusted = false;
    public bool isStrafeLeftPressed_adjusted = false;

    private bool isMoveForward_pressedLast_over_reverse = false;
    private bool isStrafeRight_pressedLast_over_left = false;

    private bool isChangeInActivatedWeaponGroups = false;

    /// <summary>
    /// Everything the last packet carried, in the command's argument order.
    /// </summary>
    private bool[] sent_inputs = new bool[7];
    private byte sent_isWeaponID_0_to_7_activated_byte;
    private byte sent_isWeaponID_8_to_15_activated_byte;

    public Controls_Player_Ingame_ShipInputPacketSender(NetworkInGamePlayer networkInGamePlayer)
    {
        this.networkInGamePlayer = networkInGamePlayer;
    }

    public void setMoveForwardPressed(bool isPressed)
    {
        if (isPressed) isMoveForward_pressedLast_over_reverse = true;
        isMoveForwardPressed = isPressed;
    }

    public void setMoveReversePressed(bool isPressed)
    {
        if (isPressed) isMoveForward_pressedLast_over_reverse = false;
        isMoveReversePressed = isPressed;
    }

    public void setStrafeRightPressed(bool isPressed)
    {
        if (isPressed) isStrafeRight_pressedLast_over_left = true;
        isStrafeRightPressed = isPressed;
    }

    public void setStrafeLeftPressed(bool isPressed)
    {
        if (isPressed) isStrafeRight_pressedLast_over_left = false;
        isStrafeLeftPressed = isPressed;
    }

    public void setRotateRightPressed(bool isPressed)
    {
        isRotateRightPressed = isPressed;
    }

    public void setRotateLeftPressed(bool isPressed)
    {
        isRotateLeftPressed = isPressed;
    }

    public void setShootingPressed(bool isPressed)
    {
        isShootingPressed = isPressed;
    }

    /// <summary>
    /// The ship's weapon group list has changed for weaponID. The groups go with the next packet,
    /// or at once when isSendPacketNow is set.
    /// </summary>
    public void changeInActivatedWeaponGroups_updatePacket(int weaponID, bool isSendPacketNow)
    {
        isChangeInActivatedWeaponGroups = true;

        if (isSendPacketNow)
        {
            updateMovementAndShooting();
        }
    }

    /// <summary>
    /// Runs every frame. Nothing is sent without an active ship, or when nothing changed since the
    /// last packet.
    /// </summary>
    public void updateMovementAndShooting()
    {
        updateAdjustedInputs();

        if (networkInGamePlayer.getPlayer() == null || networkInGamePlayer.getPlayer().getActiveShip() == null)
            return;

        List<bool> list_isWeaponIDGroupActivated = networkInGamePlayer.getPlayer().getActiveShip().list_isWeaponIDGroupActivated;
        bool[] isWeaponID_0_to_7_activated = new bool[8];
        bool[] isWeaponID_8_to_15_activated = new bool[8];
        for (int i = 0; i < 8; i++)
        {
            isWeaponID_0_to_7_activated[i] = list_isWeaponIDGroupActivated[i];
            isWeaponID_8_to_15_activated[i] = list_isWeaponIDGroupActivated[i + 8];
        }
        byte isWeaponID_0_to_7_activated_byte = Bool_Byte_Converter.ConvertBoolArrayToByte(isWeaponID_0_to_7_activated);
        byte isWeaponID_8_to_15_activated_byte = Bool_Byte_Converter.ConvertBoolArrayToByte(isWeaponID_8_to_15_activated);

        bool[] inputs = new bool[] { isMoveForwardPressed_adjusted, isMoveReversePressed_adjusted, isStrafeRightPressed_adjusted, isStrafeLeftPressed_adjusted, isRotateRightPressed, isRotateLeftPressed, isShootingPressed };

        bool isChange = isChangeInActivatedWeaponGroups ||
            isWeaponID_0_to_7_activated_byte != sent_isWeaponID_0_to_7_activated_byte ||
            isWeaponID_8_to_15_activated_byte != sent_isWeaponID_8_to_15_activated_byte;
        for (int i = 0; i < inputs.Length; i++)
        {
            if (inputs[i] != sent_inputs[i])
                isChange = true;
        }

        if (!isChange)
            return;

        networkInGamePlayer.network_commands.Cmd_ShipInput_MovementAndShooting(inputs[0], inputs[1], inputs[2], inputs[3], inputs[4], inputs[5], inputs[6],
            isWeaponID_0_to_7_activated_byte, isWeaponID_8_to_15_activated_byte);

        sent_inputs = inputs;
        sent_isWeaponID_0_to_7_activated_byte = isWeaponID_0_to_7_activated_byte;
        sent_isWeaponID_8_to_15_activated_byte = isWeaponID_8_to_15_activated_byte;
        isChangeInActivatedWeaponGroups = false;
    }

    private void updateAdjustedInputs()
    {
        isMoveForwardPressed_adjusted = isMoveForwardPressed;
        isMoveReversePressed_adjusted = isMoveReversePressed;
        isStrafeRightPressed_adjusted = isStrafeRightPressed;
        isStrafeLeftPressed_adjusted = isStrafeLeftPressed;

        if (!ClientSettings.IS_ENABLE_PILOTASSIST)
            return;

        if (isMoveForwardPressed && isMoveReversePressed)
        {
            isMoveForwardPressed_adjusted = isMoveForward_pressedLast_over_reverse;
            isMoveReversePressed_adjusted = !isMoveForward_pressedLast_over_reverse;
        }
        if (isStrafeRightPressed && isStrafeLeftPressed)
        {
            isStrafeRightPressed_adjusted = isStrafeRight_pressedLast_over_left;
            isStrafeLeftPressed_adjusted = !isStrafeRight_pressedLast_over_left;
        }
    }
}
