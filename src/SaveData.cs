/*
 * SaveData holds the player list, the active player index and the game settings in one
 * serializable object. Backup copies the settings into private fields, along with the active
 * player's ShowHelp and GameMode. Restore writes those copies back and reapplies them through Main
 * and the localization manager. TemPlayer tells whether a name is already in the player list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class SaveData
{
    public List<Player> playerList;
    /// <summary>
    /// -1 means no active player; MainMenu sets it to 0 when players exist but none is active.
    /// </summary>
    public int ActivePlayerIndex = -1;
    public bool CustomCursor = true;
    public bool FullScreen = true;
    public float MusicVolume = 0.7f;
    public float SfxVolume = 0.7f;
	public string GameLanguage = string.Empty;
	public string _Language;
	
	private GameMode _GameMode;
	private bool _ShowHelp;
	private bool _CustomCursor;
	private bool _FullScreen;
	private float _MusicVolume;
	private float _SfxVolume;
	
	/// <summary>
	/// Must run before Restore. Otherwise Restore writes back field defaults: false, 0 and a null
	/// language. Both methods need Main.main.player to be set.
	/// </summary>
	public void Backup ()
	{
		_FullScreen = FullScreen;
		_MusicVolume = MusicVolume;
		_SfxVolume = SfxVolume;
		_CustomCursor = CustomCursor;
		_ShowHelp = Main.main.player.ShowHelp;
		_GameMode = Main.main.player.GameMode;
		_Language = GameLanguage;
		
	}
	
	public void Restore ()
	{
		FullScreen = _FullScreen;
		MusicVolume = _MusicVolume;
		SfxVolume = _SfxVolume;
		CustomCursor = _CustomCursor;
		Main.main.player.ShowHelp = _ShowHelp;
		Main.main.player.GameMode = _GameMode;
		Main.main.SetFullScreen(FullScreen);
		Main.main.SetMusicVolume(MusicVolume);
		Main.main.SetSFXVolume(SfxVolume);
		Main.main.SetCustomCursor(CustomCursor);
		GameLanguage = _Language;
		
		// The language is compared first, so an unchanged language is not reassigned.
		if (I2.Loc.LocalizationManager.CurrentLanguage != GameLanguage) {
			I2.Loc.LocalizationManager.CurrentLanguage = GameLanguage;
		}

	}

    /// <summary>
    /// Returns true at the first exact, case-sensitive Name match; an empty list gives false.
    /// </summary>
    public bool TemPlayer(string name)
    {
        var ret = false;
        foreach (var Player in playerList)
            if (Player.Name == name)
            {
                ret = true;
                break;
            }
        return ret;
    }
	
}
