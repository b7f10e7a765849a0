// Player profiles in the main menu: create (name rules, game mode), switch, delete; the four-player and one-player limits.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Menu and Create are internal static so that other test classes can build the same start and
/// players.
/// </summary>
public class ProfileTests : TestGame
{
    /// <summary>A start at the main menu (a game started there holds Main), with its dialogs settled.</summary>
    internal static void Menu(string data)
    {
        System.Globalization.CultureInfo.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture; // a machine in English
        GameHost.Start("mainmenu", dataPath: data);
        // The wait lets the opening dialogs settle; with no players, the create-player dialog is
        // already open.
        GameHost.Execute("wait 3.5");
    }

    /// <summary>Types a name in the open create-player dialog and presses OK.</summary>
    static void TypeName(string name) => Run("type mainmenu/formCreatePlayer/edName \"" + name + "\"", "click mainmenu/formCreatePlayer/btOk", "wait 2");

    /// <summary>Creates a player through the dialogs (from the players dialog when one exists) and picks its game mode.</summary>
    internal static void Create(string name, string mode = "btUntimed")
    {
        // When the create dialog is already showing (no player yet), the name is typed straight
        // in; otherwise it is reached through the players dialog.
        if (!MainMenu.instance.formCreatePlayer.activeSelf) Run("click mainmenu/interfaceBase/btChangePlayer", "wait 2", "click mainmenu/formPlayers/btNew", "wait 2");
        TypeName(name);
        // After a name is accepted, the game-mode dialog opens under Main, and the chosen button
        // sets the new player's mode.
        Run("click Main/formGameMode/GameModeGroup/" + mode, "click Main/formGameMode/btOk", "wait 2");
    }

    /// <summary>
    /// This reads the collider, not the look, because a disabled collider is what makes a button
    /// unclickable.
    /// </summary>
    static bool Enabled(string path) => EngineHost.FindPath(path).GetComponent<Collider>().enabled;

    [Fact]
    public void CreateSwitchDelete_KeptAfterQuitAndNewStart()
    {
        Menu(data);
        Create("Ann");
        Create("Bob", "btTimed");
        var save = Main.main.SaveData;
        // Players are kept in the order they were created.
        Assert.Equal(new[] { "Ann", "Bob" }, save.playerList.Select(p => p.Name));
        // The newest player becomes the active one.
        Assert.Equal(GameMode.gmTimed, Main.main.player.GameMode);
        Assert.Equal(GameMode.gmUntimed, save.playerList[0].GameMode);
        Assert.True(File.Exists(Path.Combine(data, "save.dat")));

        Run("click mainmenu/interfaceBase/btChangePlayer", "wait 2", "click mainmenu/formPlayers/Player1", "click mainmenu/formPlayers/btOk", "wait 1");
        Assert.Equal("Ann", Main.main.player.Name);
        Assert.Equal("Welcome, Ann!", MainMenu.instance.edWelcome.text);

        Run("click mainmenu/interfaceBase/btChangePlayer", "wait 2", "click mainmenu/formPlayers/Player2", "click mainmenu/formPlayers/btDelete", "wait 1");
        Assert.Equal("Are you sure you want to delete Bob?", MainMenu_Players.instance.deleteplayertext.text);
        Run("click mainmenu/dialogDeletePlayer/btYes", "wait 1");
        Assert.Equal("Ann", Assert.Single(save.playerList).Name);
        // With one player left, Delete is off and the second slot cannot be picked.
        Assert.False(Enabled("mainmenu/formPlayers/btDelete"));
        Assert.False(Enabled("mainmenu/formPlayers/Player2"));
        Run("click mainmenu/formPlayers/btOk", "wait 1", "quit");

        Menu(data);
        Assert.Equal("Ann", Assert.Single(Main.main.SaveData.playerList).Name);
        Assert.Equal("Welcome, Ann!", MainMenu.instance.edWelcome.text);
        Assert.False(MainMenu.instance.formCreatePlayer.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void Names_StrippedToLettersAndDigits_BlankAndDuplicateRefused()
    {
        Menu(data);
        // The field filters as the text is typed, dropping the space and the "!".
        GameHost.Execute("type mainmenu/formCreatePlayer/edName \"Ann 2!\"");
        Assert.Equal("Ann2", EngineHost.FindPath("mainmenu/formCreatePlayer/edName").GetComponent<tk2dUITextInput>().Text);

        TypeName("");
        Assert.Equal("Please type a name for the new player.", MainMenu.instance.formError.message.text);
        Assert.True(MainMenu.instance.formError.gameObject.activeSelf);
        Assert.Empty(Main.main.SaveData.playerList);
        Run("click mainmenu/formError/btOk", "wait 1");

        TypeName("Ann");
        // The accepted name opens the game-mode dialog, where Cancel is off so a mode must be
        // chosen.
        Assert.True(Main.main.formGameMode.activeSelf);
        Assert.False(Main.main.formGameMode.GetComponent<formGameMode>().btCancel.Enabled); // a new player must choose a mode
        Run("click Main/formGameMode/btOk", "wait 2");
        // A second "Ann" goes through the players dialog and is refused with the error below.
        Create("Ann");
        Assert.Equal("A player with this name already exists.", MainMenu.instance.formError.message.text);
        Assert.Single(Main.main.SaveData.playerList);
    }

    [Fact]
    public void PlayersDialog_NewOffAtFour_DeleteOffAtOne_EmptySlotsHidden()
    {
        Menu(data);
        Create("Ann");
        Run("click mainmenu/interfaceBase/btChangePlayer", "wait 2");
        Assert.False(Enabled("mainmenu/formPlayers/btDelete"));
        Assert.True(Enabled("mainmenu/formPlayers/btNew"));
        // An empty slot has its renderer turned off.
        Assert.False(EngineHost.FindPath("mainmenu/formPlayers/Player2").GetComponent<Renderer>().enabled);
        Run("click mainmenu/formPlayers/btOk", "wait 1");

        foreach (var name in new[] { "Bob", "Cy", "Di" }) Create(name);
        Run("click mainmenu/interfaceBase/btChangePlayer", "wait 2");
        // At four players New is off and Delete is on.
        Assert.False(Enabled("mainmenu/formPlayers/btNew"));
        Assert.True(Enabled("mainmenu/formPlayers/btDelete"));
        // The most recently created player is the one selected in the list.
        Assert.Equal("Di", MainMenu_Players.instance.listPlayers.SelectedToggleButton.GetComponent<TMPro.TextMeshPro>().text);
        Assert.True(Enabled("mainmenu/formPlayers/Player4"));
    }
}
