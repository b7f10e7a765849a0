/*
 * Drives the in-level interface and registers itself as the static instance. Each fixed step it
 * mirrors coin and gem statistics into animated labels and, in timed mode, shows the countdown and
 * opens the time-over dialog when time runs out. Escape and the button handlers open or close the
 * menu and options dialogs, reload the level or garden scene, skip levels, or switch to untimed
 * play. Playing gates the countdown check; Start and RelaxedMode set it, and running out of time
 * clears it.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;

public class LevelInterface : MonoBehaviour
{
    public static LevelInterface instance;

    public tk2dCamera CameraInterface;
    public GameObject GemLabel;
    public HintArrow HintArrow;
    public bool Playing;
    public GameObject TimeLeft;
    public TextMeshPro TimeLeftLabel;
    public GameObject formLevelCompleted;
    public GameObject formMenu;
    public GameObject formTimeOver;
    public TextMeshPro labelLevel;
    public GameObject topBar;
    public GameObject RewardCoin;
    public LabelIncreasing RewardCoinLabel;
    public LabelIncreasing RewardGemLabel;
    public SpriteFadeInOut Black;
    public SpriteFadeInOut BlackLevelStart;
    public GameObject LabelClickToStart;
    public AutoShuffle AutoShuffle;
    // No modal was open when the last frame ended.
    private bool NoDialogLastFrame;

    public void Awake()
    {
        // Awake sets the instance so other scripts, such as the coin and gem effects, can reach
        // the interface through it.
        instance = this;
    }

    public void Update()
    {
        // Escape opens the menu only while no modal dialog is open, nor as the Escape that closed a
        // dialog this frame.
        if (Utils.ModalDialogs.Count <= 0)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && NoDialogLastFrame)
            {
                Utils.ShowDialog(this.formMenu, 0, 1f);
            }
        }
        NoDialogLastFrame = Utils.ModalDialogs.Count <= 0;
    }

    public void FixedUpdate()
    {
        // These lines run on every fixed step regardless of Playing or open dialogs, so the labels
        // keep updating behind dialogs.
        TimeLeft.gameObject.SetActive(Main.main.player.GameMode == GameMode.gmTimed);
        RewardCoinLabel.SetValue(Board.board.Statistics.RewardsCoin);
        RewardGemLabel.SetValue(Board.board.Statistics.RewardsGem);

        if (Playing && Utils.ModalDialogs.Count == 0)
        {
            if (Board.board.Status == BoardStatus.bsPlaying && Main.main.player.GameMode == GameMode.gmTimed)
            {
                // This gives the seconds left, clamped at zero. With a 120 s limit after 45.7 s of
                // play, 120 - 45 = 75, shown as "1:15".
                int time = Mathf.Clamp(Board.board.Info.TimeLimit - (int)Board.board.Statistics.TimePlaying, 0, 999999);

                System.TimeSpan t = System.TimeSpan.FromSeconds(time);
                // Minutes is only the minutes part (0-59), so 3725 s displays as "2:05".
                TimeLeftLabel.text = string.Format("{0}:{1:D2}", t.Minutes, t.Seconds);

                // Time over also waits until Board.board.LastMovimentTickCount reaches 1.
                if (time <= 0 && Board.board.LastMovimentTickCount >= 1f)
                {
                    // Playing is cleared first so later fixed steps do not fire the event and the
                    // dialog again.
                    Playing = false;

                    // The event name includes the level number, so each level produces its own
                    // event name.
                    Analytics.CustomEvent("LevelFailed " + Main.main.player.Level, new System.Collections.Generic.Dictionary<string, object>
					{
						{ "time", Board.board.Statistics.TimePlaying },
						{ "movements", Board.board.Statistics.Movements }
                    });

                    Utils.ShowDialog(this.formTimeOver, 0, 1f);

                    DarkTonic.MasterAudio.MasterAudio.PlaySound("Queen's Garden Halloween - MFX 2 Defeat");
                }
            }
        }
    }

    public void Start()
    {
        // The level number fills the format slot of the localized "level" term.
        this.labelLevel.SetText(I2.Loc.LocalizationManager.GetTermTranslation("level"), Main.main.player.Level);

		Playing = true;

        Black.FadeOut();
    }

    public void Hide()
    {
        topBar.transform.DOLocalMoveY(1000, 0.5f).SetEase(Ease.InQuad);
        TimeLeft.transform.DOLocalMoveY(1000, 0.5f).SetEase(Ease.InQuad);

        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_out");
    }

    public void Show()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_in");

        // The bar jumps 400 units up, then tweens back down to its starting position over 1.5 s,
        // after which the board fades in.
        topBar.transform.localPosition = new Vector3(topBar.transform.localPosition.x, topBar.transform.localPosition.y + 400, topBar.transform.localPosition.z);

        topBar.transform.DOLocalMoveY(topBar.transform.localPosition.y - 400, 1.5f).SetEase(Ease.OutExpo).OnComplete(FadeIn);
    }

    void FadeIn()
    {
        Board.board.FadeIn();
    }

    public void RestartLevel()
    {
        Loading.instance.LoadLevel("level", LoadingStyle.ScreenLoading);
    }

    public void BackToGarden()
    {
        Loading.instance.LoadLevel("garden", LoadingStyle.ScreenLoading);
    }

    public void SkipLevel()
    {
        // The level is raised with no bound check before the "level" scene reloads.
        Main.main.player.Level = Main.main.player.Level + 1;

        RestartLevel();
    }


    public void SkipLevel10()
    {
        Main.main.player.Level = Main.main.player.Level + 10;

        RestartLevel();
    }

    public void RelaxedMode()
    {
        // In untimed mode, the next fixed step hides TimeLeft and skips the countdown, and setting
        // Playing re-enables the check.
        Main.main.player.GameMode = GameMode.gmUntimed;

        Utils.CloseDialog(formTimeOver, 0);

        Playing = true;
    }

    public void Menu()
    {
        Utils.ShowDialog(this.formMenu, 0, 1f);
    }

    public void Back()
    {
        Utils.CloseDialog(this.formMenu, 0);
    }

    public void ChangeShowHelp(tk2dUIToggleButton button)
    {
        Main.main.player.ShowHelp = button.IsOn;
    }

    public void ShowOptions()
    {
        Utils.ShowDialog(Main.main.formOptions, 0f, 1f);
    }
}
