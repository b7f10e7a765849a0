/*
 * Options dialog that applies each change live and then saves or rolls back on close. OnEnable
 * loads the toggles, volume sliders and language group from the save data and the player, then
 * takes a backup. Slider and toggle handlers push each change through Main at once, and the
 * language methods switch localization immediately. Ok closes and saves, and Cancel restores the
 * backup and closes. FixedUpdate keeps the game-mode label in step with the player's mode.
 */
using System;
using UnityEngine;

using DarkTonic.MasterAudio;
using Application = UnityEngine.Application;

public class interfaceOptions : MonoBehaviour
{
    public tk2dUIScrollbar MusicVolume;
    public tk2dUIScrollbar SFXVolume;
    public tk2dUIItem SfxSliderButton;

    public tk2dUIItem btCancel;
    public tk2dUIItem btOk;
    public tk2dUIItem btOptions;
    public tk2dUIItem btCredits;

    public tk2dUIToggleControl cbCustomCursor;
    public tk2dUIToggleControl cbFullScreen;
    public tk2dUIToggleControl cbShowHelp;
    public TMPro.TextMeshPro labelGameMode;

    public tk2dUIToggleButtonGroup GroupLanguage;

    void Start()
    {
        // Start runs once per object, so reopening the dialog does not subscribe the handlers
        // twice.
        SFXVolume.OnScroll += SFXVolume_OnScroll;
        MusicVolume.OnScroll += MusicVolume_OnScroll;
        SfxSliderButton.OnReleaseUIItem += interfaceOptions_OnReleaseUIItem;
        // The full-screen and custom-cursor toggles may be unassigned, so each is checked before
        // use here and in OnEnable.
        if (cbFullScreen)
        {
            cbFullScreen.OnToggle += cbFullScreen_OnToggle;
        }
        if(cbCustomCursor)
        {
            cbCustomCursor.OnToggle += cbCustomCursor_OnToggle;
        }
        cbShowHelp.OnToggle += cbShowHelp_OnToggle;

        btOk.OnReleaseUIItem += btOk_OnReleaseUIItem;
        btCancel.OnReleaseUIItem += btCancel_OnReleaseUIItem;
    }

    void btCredits_OnReleaseUIItem(tk2dUIItem obj)
    {
        Utils.CloseDialog(this.gameObject);
        Loading.instance.LoadLevel("credits", LoadingStyle.ScreenLoading);  
    }
    void btCancel_OnReleaseUIItem(tk2dUIItem obj)
    {
        // Restore returns the save data to the Backup taken in OnEnable, undoing the live changes.
        Main.main.SaveData.Restore();
        Utils.CloseDialog(this.gameObject);
    }

    void OnEnable()
    {
        if(cbCustomCursor)
        {
            cbCustomCursor.IsOn = Main.main.SaveData.CustomCursor;
        }
        if(cbFullScreen)
        {
            cbFullScreen.IsOn = Main.main.SaveData.FullScreen;
        }
        cbShowHelp.IsOn = Main.main.player.ShowHelp;
        SFXVolume.Value = Main.main.SaveData.SfxVolume;
        MusicVolume.Value = Main.main.SaveData.MusicVolume;
        if(GroupLanguage != null)
        {
            // Matching uses Contains, and the indices are 1 French, 2 German, 3 Dutch, 4
            // Portuguese, 5 Italian, 6 Spanish. Any other stored name selects index 0.
            if (Main.main.SaveData.GameLanguage.Contains("French"))
                GroupLanguage.SelectedIndex = 1;
            else if (Main.main.SaveData.GameLanguage.Contains("German"))
                GroupLanguage.SelectedIndex = 2;
            else if (Main.main.SaveData.GameLanguage.Contains("Dutch"))
                GroupLanguage.SelectedIndex = 3;
            else if (Main.main.SaveData.GameLanguage.Contains("Portuguese"))
                GroupLanguage.SelectedIndex = 4;
            else if (Main.main.SaveData.GameLanguage.Contains("Italian"))
                GroupLanguage.SelectedIndex = 5;
            else if (Main.main.SaveData.GameLanguage.Contains("Spanish"))
                GroupLanguage.SelectedIndex = 6;
            else
                GroupLanguage.SelectedIndex = 0;
        }
        // The backup is taken after the controls are loaded, so Cancel returns to the state at
        // opening.
        Main.main.SaveData.Backup();
    }

    void cbShowHelp_OnToggle(tk2dUIToggleButton obj)
    {
        Main.main.player.ShowHelp = obj.IsOn;
    }

    void cbCustomCursor_OnToggle(tk2dUIToggleButton obj)
    {
        Main.main.SetCustomCursor(obj.IsOn);
    }

    void btOk_OnReleaseUIItem(tk2dUIItem obj)
    {
        Utils.CloseDialog(this.gameObject);
        Main.main.Save();
    }

    void cbFullScreen_OnToggle(tk2dUIToggleButton obj)
    {
        Main.main.SetFullScreen(obj.IsOn);
    }

    void interfaceOptions_OnReleaseUIItem(tk2dUIItem obj)
    {
        // Plays a click when the SFX slider button is released.
        MasterAudio.PlaySound("sfx-click");
    }

    void SFXVolume_OnScroll(tk2dUIScrollbar obj)
    {
        Main.main.SetSFXVolume(obj.Value);
    }

    void MusicVolume_OnScroll(tk2dUIScrollbar obj)
    {
        Main.main.SetMusicVolume(obj.Value);
    }

    void FixedUpdate()
    {
        // There is no default case, so an unlisted mode leaves the previous text in place.
        switch (Main.main.player.GameMode)
        {
            case GameMode.gmTimed:
                labelGameMode.text = I2.Loc.LocalizationManager.GetTermTranslation("timed");
                break;
            case GameMode.gmUntimed:
                labelGameMode.text = I2.Loc.LocalizationManager.GetTermTranslation("untimed");
                break;
            case GameMode.gmPieceOfCake:
                labelGameMode.text = I2.Loc.LocalizationManager.GetTermTranslation("pieceofcake");
                break;
        }
    }

    public void ChangeGameMode()
    {
        Utils.ShowDialog(Main.main.formGameMode, 0f, 1f, true);
    }

    /// <summary>
    /// Each language method stores the name that OnEnable later matches with Contains. It assigns
    /// CurrentLanguage only when the name differs from the current one.
    /// </summary>
    public void English()
    {
        Main.main.SaveData.GameLanguage = "English";
        if (I2.Loc.LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage)
            I2.Loc.LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
    }
    public void German()
    {
        Main.main.SaveData.GameLanguage = "German";
        if (I2.Loc.LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage)
            I2.Loc.LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
    }

    public void French()
    {
        Main.main.SaveData.GameLanguage = "French";
        if(I2.Loc.LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage)
            I2.Loc.LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
    }

    public void Spanish()
    {
        Main.main.SaveData.GameLanguage = "Spanish";
		if(I2.Loc.LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage)
            I2.Loc.LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
    }

    public void Portuguese()
    {
        Main.main.SaveData.GameLanguage = "Portuguese";
		if(I2.Loc.LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage)
            I2.Loc.LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
    }

    public void Dutch()
    {
        Main.main.SaveData.GameLanguage = "Dutch";
		if(I2.Loc.LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage)
            I2.Loc.LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
  	}

     public void Italian()
    {
        Main.main.SaveData.GameLanguage = "Italian";
		if(I2.Loc.LocalizationManager.CurrentLanguage != Main.main.SaveData.GameLanguage)
            I2.Loc.LocalizationManager.CurrentLanguage = Main.main.SaveData.GameLanguage;
    }
}
