using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The idle host job: on a public server AreYouStillHerePopup asks after 300 s without the cursor
/// moving, OnClick_ImHere starts the count again, and at 600 s the server shuts down and the host goes
/// back to the server list.
/// </summary>
public class IdleHostTests : InOwnDirectory
{
    public override void Dispose()
    {
        HostedLobby.Stop();
        base.Dispose();
    }

    [Fact]
    public void AsksAfter300IdleSeconds_ImHereResets_ShutsDownAt600()
    {
        HostedLobby.Start();
        Assert.Equal(0, Static_Local_ServerSettings.struct_Networked_ServerSettings_Server.is_server_Public_FriendsOnly_Private);
        AreYouStillHerePopup popup = Boot.Find<AreYouStillHerePopup>();
        CanvasGroup window = Boot.Get<CanvasGroup>(popup, "canvasGroup");
        // Two frames and physics steps a second: the pop-up counts the frames' time.
        EngineLoop.FrameDuration = 0.5f;
        Time.fixedDeltaTime = 0.5f;

        EngineLoop.RunFrames(2 * 295);
        Assert.Equal(0f, window.alpha);
        EngineLoop.RunFrames(2 * 10);
        Assert.Equal(1f, window.alpha);

        popup.OnClick_ImHere();
        Assert.Equal(0f, window.alpha);
        EngineLoop.RunFrames(2 * 295);
        Assert.Equal(0f, window.alpha);
        EngineLoop.RunFrames(2 * 10);
        Assert.Equal(1f, window.alpha);
        Assert.True(NetworkServer.active);

        EngineLoop.RunFrames(2 * 300);
        Assert.False(NetworkServer.active);
        Assert.Equal(FinalSettings.sceneName_serverList, SceneManager.GetActiveScene().name);
    }
}
