/*
 * Turns the ship's movement state into thruster power and physics force. updateThrusterPower
 * visits every intact ship body that holds thrusters. On the main body it switches each unlocked
 * thruster off, then back on if any direction it can serve is active. On a local client, outside
 * self-destruct, those directions come from the player's input sender; otherwise they come from
 * this class's move flags, which only the setters change. Externally powered thrusters are forced
 * on. Only the server adds force, and the powered count drives the engine's thruster sound. The
 * setters also flag the networked systems to resend the movement struct.
 */
using UnityEngine;
using Mirror;


/// <summary>
/// Snapshot of the six movement flags, one per direction, so a whole movement state can
/// be passed or compared as one value.
/// </summary>
public struct Struct_ShipMovementStruct
{
    public bool isMoveForward;
    public bool isMoveReverse;
    public bool isMoveStrafeRight;
    public bool isMoveStrafeLeft;
    public bool isMoveRotateRight;
    public bool isMoveRotateLeft;

    /// <summary>
    /// Arguments are assigned to the field of the same name, so callers must pass them in
    /// declaration order: forward, reverse, strafe right, strafe left, rotate right, rotate left.
    /// </summary>
    public Struct_ShipMovementStruct(bool isMoveForward, bool isMoveReverse, bool isMoveStrafeRight, bool isMoveStrafeLeft,
    bool isMoveRotateRight, bool isMoveRotateLeft)
    {
        this.isMoveForward = isMoveForward;
        this.isMoveReverse = isMoveReverse;
        this.isMoveStrafeRight = isMoveStrafeRight;
        this.isMoveStrafeLeft = isMoveStrafeLeft;
        this.isMoveRotateRight = isMoveRotateRight;
        this.isMoveRotateLeft = isMoveRotateLeft;
    }


}


/// <summary>
/// Holds the server-side and bot movement flags and applies thruster power each time
/// updateThrusterPower is called. It depends on the serialized ship reference for bodies, player,
/// engine and networked systems.
/// </summary>
public class ShipMovement : MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the inspector; almost every method reads through it without a null
    /// check.
    /// </summary>
    [SerializeField] private Ship ship;

    // Player Movement Variables
    public bool isMoveForward = false;
    /// <summary>
    /// These flags are written only through the setters below, so every change also raises
    /// isChangeInMovementInput and the networked update request.
    /// </summary>
    public bool isMoveReverse = false;
    public bool isMoveStrafeRight = false;
    public bool isMoveStrafeLeft = false;
    public bool isMoveRotateRight = false;
    public bool isMoveRotateLeft = false;
    /// <summary>
    /// Not read by the thruster logic; setIsShooting forwards changes of this flag to the ship's
    /// weapon manager.
    /// </summary>
    public bool isShooting = false;

    /// <summary>
    /// Set to true by every setter that actually changes a move flag. Nothing in this class sets it
    /// back to false.
    /// </summary>
    public bool isChangeInMovementInput = false;

    /// <summary>
    /// Starts at zero on each updateThrusterPower call and rises by one per powered thruster on any
    /// body. The final total is handed to the engine sound.
    /// </summary>
    private int numberOfThrustersPoweredOn_all_shipParts = 0;

    private Vector2 thrusterForceVector = new Vector2();

    private bool isGotLockedThrusterPoweredOn;




    /// <summary>
    /// One pass over all bodies and their thruster fixtures that decides each thruster's power
    /// state, applies force on the server and updates the thruster sound. It reads the move flags
    /// or local input as they stand at the time of the call.
    /// </summary>
    public void updateThrusterPower()
    {
        // Resetting here keeps the total per call instead of letting it grow across frames.
        numberOfThrustersPoweredOn_all_shipParts = 0;
        for(short c = 0; c < ship.getList_ShipBodies().Count; c++)
        {
            int count_number_of_thrusters_on_this_shipBody = 0;

            isGotLockedThrusterPoweredOn = false;
            // Destroyed bodies and bodies without thrusters are skipped entirely, so their
            // thrusters add neither force nor count.
            if(ship.getList_ShipBodies()[c].isDestroyed == false && ship.getList_ShipBodies()[c].isContainingThruster)
            {
                // Main Ship Body Checks If Needs To Update Thruster Directions
                if(ship.getList_ShipBodies()[c].isMainShipBody && ship.getList_ShipBodies()[c].isNeedUpdateThrusterPowerDirections)
                {
                    // Runs before the fixture loop, so the isCanPower direction flags read below
                    // are already current for this pass.
                    ship.getList_ShipBodies()[c].setThrustersPowerDirection();
                }

                // Thrusters on any intact body are visited, but only the main body's thrusters are
                // set from movement input. On other bodies only external power or an already-on
                // state makes a thruster count.
                for(short f = 0; f < ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody.Count; f++)
                {
                    // Null or destroyed fixtures are skipped, so they are never powered, counted
                    // or pushed.
                    if(ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f] != null && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].isDestroyed == false)
                    {
                        // Input-driven power applies only to the main ship body's thrusters.
                        if(ship.getList_ShipBodies()[c].isMainShipBody)
                        {
                            // Fixtures Need For Update (Power Direction && Can Power Check)
                            if(ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isLocked == false)
                            {
                                // Switching off first and then switching on per matching direction
                                // gives an OR across directions. For example, with forward and
                                // rotate right both active, a thruster whose only capability is
                                // isCanPowerRotateRight still ends up on. Locked thrusters skip
                                // this block and keep their previous state. The local client reads
                                // its input sender, but only while the server is inactive, the
                                // player is local with a network player, and no self-destruct is
                                // active.
                                ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(false);
                                
                                // CLIENT Sets Power Based On Player Input
                                    if(NetworkServer.active == false && ship.player.isPlayerLocal() && ship.player.getNetworkInGamePlayer() != null && ship.syncVar_hasActivatedSelfDestructSequence == false)
                                {
                                    // PLAYER
                                    if(ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isMoveForwardPressed_adjusted == true && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isCanPowerForward)
                                        ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);
                                    if(ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isMoveReversePressed_adjusted == true && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isCanPowerReverse)
                                        ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);
                                    if(ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isStrafeRightPressed_adjusted == true && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isCanPowerStrafeRight)
                                        ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);
                                    if(ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isStrafeLeftPressed_adjusted == true && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isCanPowerStrafeLeft)
                                        ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);
                                    // Rotation reads the plain Pressed flags, while forward,
                                    // reverse and both strafes read the _adjusted ones.
                                    if(ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isRotateRightPressed == true && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isCanPowerRotateRight)
                                        ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);
                                    if(ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isRotateLeftPressed == true && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isCanPowerRotateLeft)
                                        ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);

                                } // SERVER Sets Power Based On Server ShipMovement (NOT INPUT BASED)
                                else // Server & BOTS
                                {
                                    // Server
                                    if(isMoveForward && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isCanPowerForward)
                                        ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);
                                    // This branch runs on the server and for bots. It also runs on
                                    // a client whose ship has self-destruct active, where
                                    // setAllPlayerMovementInputToFalse has already cleared these
                                    // flags, so no input-driven thruster turns on.
                                    if(isMoveReverse && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isCanPowerReverse)
                                        ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);
                                    if(isMoveStrafeRight && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isCanPowerStrafeRight)
                                        ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);
                                    if(isMoveStrafeLeft && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isCanPowerStrafeLeft)
                                        ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);
                                    if(isMoveRotateRight && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isCanPowerRotateRight)
                                        ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);
                                    if(isMoveRotateLeft && ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isCanPowerRotateLeft)
                                        ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);
                                }

                            }

                        }

                        // Checked after the input pass, so external power overrides both the
                        // switch-off above and a locked state.
                        if(ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.isPoweredOnByExternalPowerSource == true)
                        {
                            isGotLockedThrusterPoweredOn = true;
                            ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.setPoweredOn(true);
                        }

                        // Add Force
                        if(ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.getIsPoweredOn() == true)
                        {
                            // Count Thrusters Powered On
                            numberOfThrustersPoweredOn_all_shipParts += 1;
                            count_number_of_thrusters_on_this_shipBody += 1;

                            thrusterForceVector.x = 0f;
                            thrusterForceVector.y = 0f;

                            // Add Force
                            if(NetworkServer.active == true)
                            {
                                // Only the server pushes bodies; clients just count and show
                                // power. The remainder of blockInt picks the push direction on the
                                // body's own axes. 0 pushes along up, 1 along right, 2 along minus
                                // up and 3 along minus right. For example, blockInt 23 gives 3, so
                                // the force points along minus right. Remainders 4 to 9 still
                                // count the thruster but add no force.
                                if(ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].blockInt % 10 == 0)
                                {
                                    // Force is Get_thrusterPower along the body axis, applied at
                                    // the fixture's world position. An off-centre thruster
                                    // therefore also turns the body.
                                    ship.getList_ShipBodies()[c].GetComponent<Rigidbody2D>().AddForceAtPosition(ship.getList_ShipBodies()[c].transform.up * ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.Get_thrusterPower(), ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].transform.position);
                                }
                                else if(ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].blockInt % 10 == 1)
                                {
                                    ship.getList_ShipBodies()[c].GetComponent<Rigidbody2D>().AddForceAtPosition(ship.getList_ShipBodies()[c].transform.right * ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.Get_thrusterPower(), ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].transform.position);
                                }
                                else if(ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].blockInt % 10 == 2)
                                {
                                    ship.getList_ShipBodies()[c].GetComponent<Rigidbody2D>().AddForceAtPosition(-ship.getList_ShipBodies()[c].transform.up * ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.Get_thrusterPower(), ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].transform.position);
                                }
                                else if(ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].blockInt % 10 == 3)
                                {
                                    ship.getList_ShipBodies()[c].GetComponent<Rigidbody2D>().AddForceAtPosition(-ship.getList_ShipBodies()[c].transform.right * ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].shipFixture_Thruster.Get_thrusterPower(), ship.getList_ShipBodies()[c].list_thrusterFixtures_on_this_ShipBody[f].transform.position);
                                }
                            }

                        }

                    }

                }

            }
            
        }

        // The sound is set from the powered count against ship.total_number_of_thrusters_on_start.
        // It is skipped when there is no engine fixture, and for drone bots.
        if(ship.engineFixture != null)
        {
            if(ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER && ship.player.Get_BOT_Entity_Type() == pelverio.ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE)
            {
                // dont set thruster sound if drone
            }
            else
            {
                ship.engineFixture.setAudio_ThrusterSound(numberOfThrustersPoweredOn_all_shipParts, ship.total_number_of_thrusters_on_start);
            }
            
        }

        
    }



    /// <summary>
    /// Acts only when the value changes, so repeated calls with the same value do not raise the
    /// change flag or request a network update.
    /// </summary>
    public void setMoveForward(bool isMove)
    {
        if(isMove != isMoveForward)
        {
            isMoveForward = isMove;
            isChangeInMovementInput = true;

            // Asks the networked ship systems to rebuild and send the movement struct with the new
            // flag.
            ship.getShip_Systems_Networked().setIsNeedUpdateShipMovementStruct(true);
        }
    }

    /// <summary>
    /// Same change-only pattern as setMoveForward, applied to reverse.
    /// </summary>
    public void setMoveReverse(bool isMove)
    {
        if(isMove != isMoveReverse)
        {
            isMoveReverse = isMove;
            isChangeInMovementInput = true;

            ship.getShip_Systems_Networked().setIsNeedUpdateShipMovementStruct(true);
        }
    }

    /// <summary>
    /// Same change-only pattern, applied to strafe right.
    /// </summary>
    public void setMoveStrafeRight(bool isMove)
    {
        if(isMove != isMoveStrafeRight)
        {
            isMoveStrafeRight = isMove;
            isChangeInMovementInput = true;

            ship.getShip_Systems_Networked().setIsNeedUpdateShipMovementStruct(true);
        }
    }

    /// <summary>
    /// Same change-only pattern, applied to strafe left.
    /// </summary>
    public void setMoveStrafeLeft(bool isMove)
    {
        if(isMove != isMoveStrafeLeft)
        {
            isMoveStrafeLeft = isMove;
            isChangeInMovementInput = true;

            ship.getShip_Systems_Networked().setIsNeedUpdateShipMovementStruct(true);
        }
    }

    /// <summary>
    /// Same change-only pattern, applied to rotate right.
    /// </summary>
    public void setMoveRotateRight(bool isMove)
    {
        if(isMove != isMoveRotateRight)
        {
            isMoveRotateRight = isMove;
            isChangeInMovementInput = true;

            ship.getShip_Systems_Networked().setIsNeedUpdateShipMovementStruct(true);
        }
    }

    /// <summary>
    /// Same change-only pattern, applied to rotate left.
    /// </summary>
    public void setMoveRotateLeft(bool isMove)
    {
        if(isMove != isMoveRotateLeft)
        {
            isMoveRotateLeft = isMove;
            isChangeInMovementInput = true;

            ship.getShip_Systems_Networked().setIsNeedUpdateShipMovementStruct(true);
        }
    }

    /// <summary>
    /// Unlike the move setters, this does not touch isChangeInMovementInput or request a movement
    /// struct update. It only forwards changes to the weapon manager.
    /// </summary>
    public void setIsShooting(bool isShoot)
    {
        if(isShooting != isShoot)
        {
            isShooting = isShoot;
            ship.weaponManager.setShootingInput(isShoot);
        }
    }


    /// <summary>
    /// Clears every flag through its setter, so a network update is requested only if some flag was
    /// true. It then clears the local player's raw pressed inputs so the client branch in
    /// updateThrusterPower stops reading them.
    /// </summary>
    public void setAllPlayerMovementInputToFalse()
    {
        setMoveForward(false);
        setMoveReverse(false);
        setMoveStrafeRight(false);
        setMoveStrafeLeft(false);
        setMoveRotateRight(false);
        setMoveRotateLeft(false); 
        setIsShooting(false);

        // Guards against a ship with no player; only a local player with a network player has an
        // input sender to clear.
        if(ship.player != null)
        {
            if(ship.player.isPlayerLocal() == true && ship.player.getNetworkInGamePlayer() != null)
            {
                ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isMoveForwardPressed = false;
                ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isMoveReversePressed = false;
                ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isRotateRightPressed = false;
                ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isRotateLeftPressed = false;
                ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isStrafeRightPressed = false;
                ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isStrafeLeftPressed = false;
                ship.player.getNetworkInGamePlayer().controls_InGame.controls_Player_Ingame_ShipInputPacketSender.isShootingPressed = false;
            }
        }
    }


    /// <summary>
    /// Unpacks two bytes into 16 weapon group flags. The first byte fills indices 0 to 7 and the
    /// second fills 8 to 15. ship.list_isWeaponIDGroupActivated must already hold at least 16
    /// entries, and each converted array at least 8.
    /// </summary>
    public void setActivatedWeaponIDs_from_bytes(byte isWeaponID_0_to_7_activated_byte, byte isWeaponID_8_to_15_activated_byte)
    {
        bool[] bools_0_to_7 = Bool_Byte_Converter.ConvertByteToBoolArray(isWeaponID_0_to_7_activated_byte);
        bool[] bools_8_to_15 = Bool_Byte_Converter.ConvertByteToBoolArray(isWeaponID_8_to_15_activated_byte);
        for (int i = 0; i <= 7; i++)
        {
            ship.list_isWeaponIDGroupActivated[i] = bools_0_to_7[i];
        }

        // The i - 8 offset maps the second byte onto the upper groups. For example, i = 11 reads
        // bools_8_to_15[3].
        for (int i = 8; i <= 15; i++)
        {
            ship.list_isWeaponIDGroupActivated[i] = bools_8_to_15[i - 8];
        }
    }


}
