// The job "start the game": splash, loading screen, click to continue, main menu with the create-player dialog for a new install.
using UnityEngine;
using Xunit;

public class StartTests : TestGame
{
    [Fact]
    public void NewInstall_ReachesMainMenu_WithCreatePlayerDialog()
    {
        GameHost.Start(dataPath: data);
        for (int i = 0; i < 60 && !(LoadingScreen.instance && LoadingScreen.instance.LoadingCompleted); i++) GameHost.Execute("wait 0.5");
        Assert.True(LoadingScreen.instance.LoadingCompleted, "the loading screen never offered to continue");
        Assert.Equal("Click to continue", LoadingScreen.instance.labelLoading.text);

        GameHost.Execute("click");
        GameHost.Execute("wait 3");

        Assert.True(MainMenu.instance && MainMenu.instance.gameObject.activeInHierarchy);
        Assert.True(MainMenu.instance.formCreatePlayer.activeInHierarchy);
        Assert.Contains(MainMenu.instance.formCreatePlayer, Utils.ModalDialogs);
        Assert.Contains("mainmenu/interfaceBase/btPlay  \"Play\"", GameHost.Execute("screen"));

        // a fade whose end starts the next fade on the same sprite: each chained fade runs to its own end
        var black = MainMenu.instance.Black;
        bool faded = false;
        black.FadeOut(() => black.FadeIn(() => black.FadeIn(() => faded = true)));
        GameHost.Execute("wait 4");
        Assert.True(faded && black.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }
}
