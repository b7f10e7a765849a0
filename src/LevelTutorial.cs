/*
 * Shows one-time tutorial popups during play. FixedUpdate adds up time while the board is playing,
 * no modal is open and the start screen is gone. Once that time passes 2 seconds, it shows the
 * first pending message whose condition holds and sets its flag in Main.main.player.Messages so
 * that message never shows again. ShowDialog opens the popup and restarts the timer, and
 * CloseTutorial closes the top modal and saves the flags.
 */
using UnityEngine;
using System.Collections.Generic;
using BitStrap;
using DG.Tweening;
using I2.Loc;

public class LevelTutorial : MonoBehaviour 
{
	/// <summary>
	/// The list is static, so registered items stay in it across level loads, and CloseTutorial
	/// calls Some on each of them.
	/// </summary>
	public static List<TutoritalItem> Items = new List<TutoritalItem>();
	public static LevelTutorial instance;
	public TutoritalItem ArrowObjectives;
	public float TickCount;
	public tk2dSprite TutorialSprite;

	public GameObject formTutorial, formTutorialImage;
	public SpeakDialog labelTutorial,labelTutorialImage;

	public tk2dUIToggleButton cbShowHelp,cbShowHelpImage;

	/// <summary>
	/// These flags trigger the bat, bomb and power-up messages, and this class only reads them,
	/// never sets them.
	/// </summary>
	public bool GerouBat,GerouBomb,GerouPowerUp;
	void Awake () {
		instance = this;
		// Activating each form once before hiding it makes Unity run its components' Awake now
		// rather than on first display.
		formTutorial.gameObject.SetActive(true);
		formTutorialImage.gameObject.SetActive(true);

		formTutorial.gameObject.SetActive(false);
		formTutorialImage.gameObject.SetActive(false);
	}

	void Start () {
	
	}
	
	void FixedUpdate () {
		if(!Main.main.player.ShowHelp)
			return;

		if(Board.board.isPlaying() && Main.main.player.ShowHelp && 
			Utils.ModalDialogs.Count==0 && LevelInterface.instance.BlackLevelStart.gameObject.activeSelf==false)
		{
			TickCount+=Time.fixedDeltaTime;
			// The timer is not reset when no message matches, so a trigger that becomes true
			// later, such as GerouBat, fires on the next tick. Only one branch runs per tick, so a
			// level with two messages shows them one after another. On level 2, tutorial_green
			// shows first and tutorial_wood about 2 seconds after that popup closes, because the
			// open modal pauses the count.
			if(TickCount>2)
			{
				if(Main.main.player.Messages.tutorial_1==false)
				{
					Main.main.player.Messages.tutorial_1=true;
					// The translated term is a format string, and the player's name fills its {0}.
					this.labelTutorial.text = string.Format(LocalizationManager.GetTermTranslation("tutorial_1"),Main.main.player.Name);
					ShowDialog(this.formTutorial.gameObject);
					ArrowObjectives.Show();
				}
				else if(Main.main.player.Messages.tutorial_stone==false && Main.main.player.Level==7)
				{
					Main.main.player.Messages.tutorial_stone=true;
					labelTutorialImage.text = LocalizationManager.GetTermTranslation("tutorial_stone");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("rock1");
				}
				else if(Main.main.player.Messages.tutorial_green==false && Main.main.player.Level==2)
				{
					Main.main.player.Messages.tutorial_green=true;
					labelTutorialImage.text =LocalizationManager.GetTermTranslation("tutorial_green");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("token_special_1");
				}
				else if(Main.main.player.Messages.tutorial_pink==false && Main.main.player.Level==3)
				{
					Main.main.player.Messages.tutorial_pink=true;
					labelTutorialImage.text = LocalizationManager.GetTermTranslation("tutorial_pink");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("token_special_2");
				}
				else if(Main.main.player.Messages.tutorial_earth==false && Main.main.player.Level==5)
				{
					Main.main.player.Messages.tutorial_earth=true;
					labelTutorialImage.text = LocalizationManager.GetTermTranslation("tutorial_earth");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("earth1");
				}
				else if(Main.main.player.Messages.tutorial_earth_gem==false && Main.main.player.Level==5)
				{
					// This shares level 5 with tutorial_earth, so it appears only after that
					// message has been shown.
					Main.main.player.Messages.tutorial_earth_gem=true;
					labelTutorialImage.text = LocalizationManager.GetTermTranslation("tutorial_earth_gem");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("earth_gem1b");
				}// TERRA -> GEMA
				else if(Main.main.player.Messages.tutorial_seed==false && Main.main.player.Level==17)
				{
					Main.main.player.Messages.tutorial_seed=true;
					labelTutorialImage.text = LocalizationManager.GetTermTranslation("tutorial_seed");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("weed07");
				}
				else if(Main.main.player.Messages.tutorial_candy==false && Main.main.player.Level==9)
				{
					Main.main.player.Messages.tutorial_candy=true;
					labelTutorialImage.text = LocalizationManager.GetTermTranslation("tutorial_candy");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("silver_butterfly03");
				}
				else if(Main.main.player.Messages.tutorial_wood==false && Main.main.player.Level==2)
				{
					Main.main.player.Messages.tutorial_wood=true;
					labelTutorialImage.text =LocalizationManager.GetTermTranslation("tutorial_wood");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("box1");
				}
				else if(Main.main.player.Messages.tutorial_chain==false && Main.main.player.Level==4)
				{
					Main.main.player.Messages.tutorial_chain=true;
					labelTutorialImage.text =LocalizationManager.GetTermTranslation("tutorial_chain");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("chain_2");
				}
				else if(Main.main.player.Messages.tutorial_rock==false && Main.main.player.Level==8)
				{
					Main.main.player.Messages.tutorial_rock=true;
					labelTutorialImage.text = LocalizationManager.GetTermTranslation("tutorial_rock");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("rolling_rock");
				}
				else if(Main.main.player.Messages.tutorial_bat==false && GerouBat)
				{
					Main.main.player.Messages.tutorial_bat=true;
					labelTutorialImage.text = LocalizationManager.GetTermTranslation("tutorial_bat");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("battutorial");
				}
				else if(Main.main.player.Messages.tutorial_bomb==false && GerouBomb)
				{
					Main.main.player.Messages.tutorial_bomb=true;
					labelTutorialImage.text = LocalizationManager.GetTermTranslation("tutorial_bomb");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("special_bomb");
				}
				else if(Main.main.player.Messages.tutorial_powerup==false && GerouPowerUp)
				{
					Main.main.player.Messages.tutorial_powerup=true;
					labelTutorialImage.text =LocalizationManager.GetTermTranslation("tutorial_powerup");
					ShowDialog(this.formTutorialImage.gameObject);
					TutorialSprite.SetSprite("arrow_power_help");
				}
			}
		}
	}

	private void ShowDialog(GameObject _dialog, float _delay= 0)
	{
		Utils.ShowDialog(_dialog, _delay);

		// Each popup's checkbox is set to the current ShowHelp value, so it shows the saved
		// setting.
		if(_dialog==formTutorial)
		{
			cbShowHelp.IsOn = Main.main.player.ShowHelp;
		}

		if(_dialog==formTutorialImage)
		{
			cbShowHelpImage.IsOn = Main.main.player.ShowHelp;
		}

		// Restarting the timer gives the next message a fresh 2-second delay.
		TickCount = 0;
	}

	public void CloseTutorial()
	{
		foreach(TutoritalItem t in LevelTutorial.Items)
		{
			t.Some();
		}

		TickCount = 0;
		// This closes the topmost modal, the last one in Utils.ModalDialogs. With no modal open,
		// the index is -1 and the call throws.
		GameObject popup = Utils.ModalDialogs[Utils.ModalDialogs.Count-1];

		Utils.CloseDialog(popup, 0.3f);

		// Saving here stores the Messages flags that were set when the popup was shown.
		Main.main.Save();
	}
}
