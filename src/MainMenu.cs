/*
 * MainMenu drives the main menu. Awake ensures a MainMenuBackground exists. Start wires the four
 * buttons and picks or creates a player. It also slides the interface and characters in from 1200
 * units below. Play saves, fades to black and hands the garden scene to Loading.LoadLevel once the
 * fade ends. Each LateUpdate refreshes the localized welcome text and lets Escape open the quit
 * dialog when no modal is open. The dialog handlers open forms through Utils.ShowDialog, which is
 * also how they come to count in Utils.ModalDialogs.
 */
using UnityEngine;
using DG.Tweening;


public class MainMenu : MonoBehaviour {
    public static MainMenu instance;
    

	public SpriteFadeInOut Black;
	public tk2dUIItem btChangePlayer;
	public tk2dUIItem btOptions;
	public tk2dUIItem btPlay;
	public tk2dUIItem btQuit;
    public TMPro.TextMeshPro edWelcome;
    public GameObject formCreatePlayer;
    public formError formError;
	public GameObject formPlayers;
	public GameObject interfaceBase;
	public GameObject interfaceBaseMobile;
	public GameObject jack;
	public GameObject princess;
    public GameObject BatSprite;
	// No modal was open when the last frame ended.
	private bool NoDialogLastFrame;


	void Awake ()
	{
		// Set here because this scene is also reached by LoadingScreen's additive load, which
		// bypasses Loading.LoadLevel.
		Loading.LasttLevelLoaded = "mainmenu";
		
        // The background is loaded from Resources only when no object of that name is found; Start
        // relies on MainMenuBackground.instance.
        if (!GameObject.Find ("MainMenuBackground")) {
            Instantiate (Resources.Load ("MainMenuBackground"));
        }
	}

    void Start()
    {
        // Blanking the editor placeholder name makes the check below treat it as no player.
        if (Main.main.player != null && Main.main.player.Name == "Player(Editor)")
            Main.main.player.Name = string.Empty;

        MainMenuBackground.instance.FlyBat();

		btPlay.OnClickUIItem += Play;
		btOptions.OnClickUIItem += Options;
		btQuit.OnClickUIItem += Quit;
		btChangePlayer.OnClickUIItem += ChangePlayer;
		
		// instance is set in Start, so it is still null during other objects' Awake.
		instance = this;
		
		if (Main.main.player == null || Main.main.player.Name == string.Empty){
			// With no saved players the create-player form opens; the block set to 5 is then
			// overwritten directly with 2.5. Otherwise the first saved player is made active.
			if (Main.main.SaveData.playerList.Count == 0){
				Main.main.SetBlockedUITickCount (5f);
				Utils.ShowDialog (formCreatePlayer, 2f, 0.5f);
				Main.main.BlockedUITickCount = 2.5f;
			} else {
				Main.main.SaveData.ActivePlayerIndex = 0;
			}
		}
			
		// Each element drops 1200 units and tweens back up by 1200 over 1 s; the characters start
		// after 1 s, the interface after 1.5 s.
		interfaceBase.gameObject.transform.Translate(0, -1200, 0);
		jack.gameObject.transform.Translate(0, -1200, 0);
		princess.gameObject.transform.Translate(0, -1200, 0);
		
		interfaceBase.transform.DOLocalMoveY(interfaceBase.transform.localPosition.y + 1200, 1, false).SetDelay(1.5f).SetEase(DG.Tweening.Ease.OutSine);
		jack.transform.DOLocalMoveY(jack.transform.localPosition.y + 1200, 1, false).SetDelay(1f).SetEase(DG.Tweening.Ease.OutExpo);
		princess.transform.DOLocalMoveY(princess.transform.localPosition.y + 1200, 1, false).SetDelay(1f).SetEase(DG.Tweening.Ease.OutExpo);
		
		DarkTonic.MasterAudio.MasterAudio.PlaySound ("sfx_menu_in", 1f, null, 1.5f);
		
		BatSprite.transform.localEulerAngles = new Vector3(0f, 0f, -5f);
		BatSprite.transform.DOLocalRotate(new Vector3(0f, 0f, 5f), 3).SetEase(DG.Tweening.Ease.InOutBack).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
		Main.main.SetBlockedUITickCount(3f);
    }

    private void ChangePlayer (tk2dUIItem obj)
    {
		Utils.ShowDialog (formPlayers, 0, 1f);
    }

    private void Quit (tk2dUIItem obj)
    {
		Utils.ShowDialog (Main.main.formQuitGame, 0, 1f);
    }

    private void Options (tk2dUIItem obj)
    {
		Utils.ShowDialog (Main.main.formOptions, 0, 1f);
    }

    public void Play(tk2dUIItem obj)
    {
		Main.main.Save ();
		// The level change waits for the black fade, running in the AfterFadeToBlack callback.
		Black.FadeIn (AfterFadeToBlack);
	}

	public void AfterFadeToBlack ()
	{
		Loading.instance.LoadLevel("garden", LoadingStyle.ScreenLoading);
	}


    void LateUpdate()
    {
		// Refreshed every frame so a name or language change shows without reopening the menu.
		if (Main.main.player != null)
			edWelcome.text = string.Format (I2.Loc.LocalizationManager.GetTermTranslation("welcome"),Main.main.player.Name);

		// Escape opens the quit dialog only when no modal is open, so it cannot stack on another
		// dialog, nor open as the Escape that closed a dialog this frame.
		if (Utils.ModalDialogs.Count <= 0) {
			if (Input.GetKeyDown(KeyCode.Escape) && NoDialogLastFrame)
				Utils.ShowDialog (Main.main.formQuitGame, 0, 1f);
		}
		// Stored after the check, so the Escape test reads the previous frame's state.
		NoDialogLastFrame = Utils.ModalDialogs.Count <= 0;
    }
	
	public void CloseDialog (tk2dUIItem obj)
	{
		// Closes the top modal, which is the last entry in Utils.ModalDialogs.
		Utils.CloseDialog (Utils.ModalDialogs[Utils.ModalDialogs.Count - 1], 0f);
	}

	public void Extras ()
	{
		Utils.ShowDialog (Main.main.formExtras, 0, 1f);
	}

	public void Credits ()
	{
		Loading.instance.LoadLevel("credits", LoadingStyle.ScreenLoading);
	}

}
