/*
 * Hosts a lobby with HostedLobby and edits weapon fields through the lobby's weapon panels, as an
 * input field's end-edit would. After each edit one frame runs so the change reaches the networked
 * SyncVar and the local static settings. The first test readies the host before the edit so that
 * the edit can be seen to cancel it.
 */
using Mirror;
using UnityEngine;
using Xunit;

/// <summary>
/// The server settings job on a host: a weapon setting changed in the lobby is clamped to its
/// limits, reaches Static_Local_ServerSettings through the SyncVar's hook and cancels the ready
/// state; resetting the advanced settings brings the defaults back.
/// </summary>
public class LobbySettingsTests : InOwnDirectory
{
    /// <summary>
    /// Hosting is stopped before the base removes the directory, and the static server settings are
    /// reset last because they outlive the test's objects.
    /// </summary>
    public override void Dispose()
    {
        HostedLobby.Stop();
        base.Dispose();
        StaticServerSettings.setStaticServerSettings_To_DefaultSettings_ALL_SETTINGS();
    }

    [Fact]
    public void WeaponSettingIsClampedSyncedAndCancelsReady_ResetRestoresDefault()
    {
        HostedLobby.Start();
        MultiplayerLobbyManager lobbyManager = GameMaster.GM.getMultiplayerLobbyManager();
        Struct_Settings_Weapon_Shockwave_Blaster defaults = GameSettingsManager.defaultGameSettings.getGameSettings().weapon_Shockwave_Blaster;
        pelverio.MultiplayerLobbyUI_Weapon_Shockwave_Blaster shockwavePanel = lobbyManager.getMultiplayerLobbyUI().getMultiplayerLobbyUI_Weapons().Get_MultiplayerLobbyUI_Weapon_Shockwave_Blaster();

        lobbyManager.getMultiplayerLobbyUI().getMultiplayerLobbyUI_Ready_and_Start().OnClick_ReadyButton(null);
        EngineLoop.RunFrames(1);
        Assert.True(lobbyManager.getIsLocalClientReadyState());

        // 999 is above the size's max_value, so the stored setting becomes that maximum.
        shockwavePanel.OnEndEdit_shockwave_size("999");
        EngineLoop.RunFrames(1);

        Assert.Equal(defaults.shockwave_size.max_value, Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_Shockwave_Blaster.shockwave_size);
        Assert.False(lobbyManager.getIsLocalClientReadyState());

        // After the reset both the local static copy and the networked SyncVar are checked for the
        // default.
        lobbyManager.OnClick_ResetAdvancedGameSettings(null);
        EngineLoop.RunFrames(1);

        Assert.Equal(defaults.shockwave_size.value, Static_Local_ServerSettings.struct_Networked_ServerSettings_Weapon_Shockwave_Blaster.shockwave_size);
        Assert.Equal(defaults.shockwave_size.value, GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster().shockwave_size);
    }

    [Fact]
    public void AShortSettingTypedAboveTheShortRangeIsClampedToItsMaximum()
    {
        HostedLobby.Start();
        MultiplayerLobbyUI_Weapon_GrapplingHook grapplingPanel = GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_Weapons().Get_MultiplayerLobbyUI_Weapon_GrapplingHook();

        // 99999 is above a short's 32767, and the setting still ends at its maximum.
        grapplingPanel.OnEndEdit_grappling_line_max_distance("99999");
        EngineLoop.RunFrames(1);

        Assert.Equal(GameSettingsManager.defaultGameSettings.getGameSettings().weapon_GrapplingHook.grappling_line_max_distance.max_value,
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_GrapplingHook().grappling_line_max_distance);
    }
}
