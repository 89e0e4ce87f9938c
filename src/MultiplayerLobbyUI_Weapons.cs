/*
 * Holds the lobby's per-weapon settings panels and hands each one out through a getter, so other
 * code can reach a particular weapon's panel without searching the scene. There are ten
 * Inspector-assigned references and no logic beyond returning them.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MultiplayerLobbyUI_Weapons : MonoBehaviour
{
    /// <summary>
    /// Each getter returns the Inspector-assigned reference as is, so it returns null if the slot
    /// was left empty.
    /// </summary>
    [Header("WEAPONS UI SCRIPTS")]
    [SerializeField] private MultiplayerLobbyUI_Weapon_BurstLaser weapon_BurstLaser;
    [SerializeField] private MultiplayerLobbyUI_Weapon_MissileLauncher weapon_MissileLauncher;
    [SerializeField] private MultiplayerLobbyUI_Weapon_ION_Cannon weapon_ION_Cannon;
    [SerializeField] private MultiplayerLobbyUI_Weapon_ChargedLaserBeam weapon_ChargedLaserBeam;
    [SerializeField] private MultiplayerLobbyUI_Weapon_BlackHoleBomb weapon_BlackHoleBomb;
    [SerializeField] private MultiplayerLobbyUI_Weapon_GrapplingHook weapon_GrapplingHook;
    [SerializeField] private MultiplayerLobbyUI_Weapon_MineDeployer_HE weapon_MineDeployer_HE;
    [SerializeField] private MultiplayerLobbyUI_Weapon_MineDeployer_ION weapon_MineDeployer_ION;
    [SerializeField] private MultiplayerLobbyUI_Weapon_FlakCannon weapon_FlakCannon;
    /// <summary>
    /// This panel type lives in the pelverio namespace, unlike the others.
    /// </summary>
    [SerializeField] private pelverio.MultiplayerLobbyUI_Weapon_Shockwave_Blaster weapon_Shockwave_Blaster;

  /// <summary>
  /// The getter names do not follow one pattern; the first two use "Weapons" and the rest use
  /// "Weapon".
  /// </summary>
  public MultiplayerLobbyUI_Weapon_BurstLaser Get_MultiplayerLobbyUI_Weapons_BurstLaser()
  {
    return weapon_BurstLaser;
  }

  public MultiplayerLobbyUI_Weapon_MissileLauncher Get_MultiplayerLobbyUI_Weapons_MissileLauncher()
  {
    return weapon_MissileLauncher;
  }

  public MultiplayerLobbyUI_Weapon_ION_Cannon Get_MultiplayerLobbyUI_Weapon_ION_Cannon()
  {
    return weapon_ION_Cannon;
  }

  public MultiplayerLobbyUI_Weapon_ChargedLaserBeam Get_MultiplayerLobbyUI_Weapon_ChargedLaserBeam()
  {
    return weapon_ChargedLaserBeam;
  }

  public MultiplayerLobbyUI_Weapon_BlackHoleBomb Get_MultiplayerLobbyUI_Weapon_BlackHoleBomb()
  {
    return weapon_BlackHoleBomb;
  }

  public MultiplayerLobbyUI_Weapon_GrapplingHook Get_MultiplayerLobbyUI_Weapon_GrapplingHook()
  {
    return weapon_GrapplingHook;
  }

  public MultiplayerLobbyUI_Weapon_MineDeployer_HE Get_MultiplayerLobbyUI_Weapon_MineDeployer_HE()
  {
    return weapon_MineDeployer_HE;
  }

  public MultiplayerLobbyUI_Weapon_MineDeployer_ION Get_MultiplayerLobbyUI_Weapon_MineDeployer_ION()
  {
    return weapon_MineDeployer_ION;
  }

  public MultiplayerLobbyUI_Weapon_FlakCannon Get_MultiplayerLobbyUI_Weapon_FlakCannon()
  {
    return weapon_FlakCannon;
  }

  /// <summary>
  /// The return type must carry the same namespace qualifier as the field.
  /// </summary>
  public pelverio.MultiplayerLobbyUI_Weapon_Shockwave_Blaster Get_MultiplayerLobbyUI_Weapon_Shockwave_Blaster()
  {
    return weapon_Shockwave_Blaster;
  }
}
