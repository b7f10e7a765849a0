/*
 * Runs the level-completed results screen as one coroutine started on enable. It counts up play
 * time and moves, reveals the time limit and the time bonus in timed mode, and pops in up to four
 * objective icons with staggered delays. It then shows the XP badge and the continue button. Turbo
 * divides every wait and multiplies every count-up rate, and Update sets it to 5 on any key. Gold
 * is the total Update displays, and instance lets ObjectiveCompleted read it.
 */
using System;
using UnityEngine;
using System.Collections;

using DarkTonic.MasterAudio;
using DG.Tweening;
using TMPro;

public class formLevelCompleted : MonoBehaviour
{
    public static formLevelCompleted instance;

    public float Gem;
    public float Gold;
    /// <summary>
    /// 1 is normal speed; Update raises it to 5 once any key is held.
    /// </summary>
    public float Turbo = 1f;

    public GameObject Leaves1, Leaves2;

    public ObjectiveCompleted[] Objectives;

    public GameObject btContinue;

    public GameObject lbLevelXP, lbLevelXPMax;

    public TextMeshPro labelTimeGold, labelTitle, lbLevelGem;
    public TextMeshPro lbLevelGold, lbMovements, lbTime, lbTimeLimit;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {

        // The coroutine runs synchronously up to its first yield, so its setup happens before Gold
        // and instance are assigned below.
        StartCoroutine("DoTheMagic");
        Gold = Board.board.Info.LevelGold;

        instance = this;
        lbLevelGem.text = "x 0";

        labelTitle.SetText(I2.Loc.LocalizationManager.GetTermTranslation("levelcompleted"), Main.main.player.Level);
        lbLevelXP.transform.localScale = Vector3.zero;
        lbLevelXPMax.transform.localScale = Vector3.zero;

        Invoke("PlayLeaves", 1f);
        UnityEngine.Analytics.Analytics.CustomEvent("LevelCompleted " + Main.main.player.Level,
            new System.Collections.Generic.Dictionary<string, object>
            {
                {"time", Board.board.Statistics.TimePlaying},
                {"movements", Board.board.Statistics.Movements},
            }
        );
    
    }

    public void PlayLeaves()
    {
        Leaves1.gameObject.SetActive(true);
        Leaves2.gameObject.SetActive(true);

    }

    public System.Collections.IEnumerator DoTheMagic()
    {
        Board.board.HideAllTokenStillVisible();

        labelTimeGold.gameObject.SetActive(false);
        lbMovements.gameObject.SetActive(false);
        lbTimeLimit.gameObject.SetActive(false);
        // The gem panel appears only if the level had a gem objective, whether pending or
        // completed.
        lbLevelGem.transform.parent.gameObject.SetActive(Board.board.Objectives.Gem.Qtde + Board.board.Objectives.Gem.QtdeCompleted > 0);

        if (Main.main.player.GameMode == GameMode.gmTimed)
        {
            // For an integer limit of 125 seconds this gives 125/60 = 2 and 125%60 = 5, shown as
            // "2:05".
            lbTimeLimit.text = string.Format("{0}:{1:00}", Board.board.Info.TimeLimit/60, Board.board.Info.TimeLimit%60);
        }
        else
        {
            lbTimeLimit.text = I2.Loc.LocalizationManager.GetTermTranslation("NA");
        }
        btContinue.SetActive(false);

        yield return new WaitForSeconds(0.5f / Turbo);

        var LevelTime = 0f;
        while (LevelTime < 1f)
        {
            // LevelTime climbs by Turbo per second, so the count-up lasts 1 second normally and
            // 0.2 seconds at Turbo 5. Turbo is read every frame, so pressing a key speeds up a
            // count already running.
            LevelTime = Mathf.Clamp(LevelTime + Time.deltaTime*Turbo, 0, 1f);
            // For example, 95 seconds played at LevelTime 0.5 gives 47 seconds, shown as "0:47".
            var t = TimeSpan.FromSeconds((int) (Board.board.Statistics.TimePlaying*LevelTime));
            lbTime.text = string.Format("{0}:{1:D2}", t.Minutes, t.Seconds);
            MasterAudio.PlaySound("sfx-results-number-increase");
            yield return null;
        }

        yield return new WaitForSeconds(0.3f / Turbo);
        lbTimeLimit.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f / Turbo);
        if (Main.main.player.GameMode == GameMode.gmTimed)
        {
            // The bonus is one gold per 3 seconds left, rounded up: a limit of 120 with 100 played
            // gives ceil(6.67) = 7.
            var timegold = Mathf.CeilToInt((Board.board.Info.TimeLimit - Board.board.Statistics.TimePlaying)/3f);
            labelTimeGold.SetText("+{0}", timegold);
            MasterAudio.PlaySound("sfx-frame-show");
            CoinBonusLevelCompleted.Spawn(timegold, Utils.Translate(lbTimeLimit.transform.position, 50, 0, 0),
                "gold");
        }

        yield return new WaitForSeconds(0.3f / Turbo);
        lbMovements.gameObject.SetActive(true);

        var LevelMoviments = 0f;
        while (LevelMoviments < 1f)
        {
            LevelMoviments = Mathf.Clamp(LevelMoviments + Time.deltaTime*Turbo, 0, 1f);
            lbMovements.text = ((int) (LevelMoviments*Board.board.Statistics.Movements)).ToString();
            MasterAudio.PlaySound("sfx-results-number-increase");
            yield return null;
        }

        yield return new WaitForSeconds(0.3f / Turbo);

        // Delay starts at 0.5/Turbo and each shown objective adds 1/Turbo, so at Turbo 1 the icons
        // begin popping in at 0.5, 1.5 and 2.5 seconds.
        float Delay = 0.5f/Turbo;
        int ObjectiveIndex = 0;
        // The call order fixes the slot order, and only objectives with Qtde above zero take a
        // slot. Objectives needs one slot for each that qualifies.
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Token1);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Token2);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Token3);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Token4);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Token5);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.SpecialToken1);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Gem);
        CheckObjective(ref ObjectiveIndex, ref Delay, Board.board.Objectives.Butterfly);

        // Slots not used, up to the fourth, are shrunk away.
        while (ObjectiveIndex < 4)
        {
            Objectives[ObjectiveIndex].Hide();
            ObjectiveIndex++;
        }

        // Waits until the last objective has popped in and counted, plus two seconds (both
        // divided by Turbo; Delay already is).
        yield return new WaitForSeconds(Delay + 2f / Turbo);

        // At XPLevel 37 or above, the max badge bounces in and, when its tween ends, 100 gold
        // spawns 20 units right of the XP label.
        if (Main.main.player.XPLevel >= 37)
        {
            lbLevelXPMax.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce).OnComplete(() =>
            {
                CoinBonusLevelCompleted.Spawn(100, new Vector3(lbLevelXP.transform.position.x + 20f, lbLevelXP.transform.position.y, lbLevelXP.transform.position.z), "gold");
            });
        }
        else
        {
            lbLevelXP.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        }

        MasterAudio.PlaySound("sfx_ghost");


        yield return new WaitForSeconds(0.5f / Turbo);

        btContinue.SetActive(true);
        btContinue.transform.localScale = Vector3.zero;
        btContinue.transform.DOScale(Vector3.one, 0.5f / Turbo).SetEase(Ease.OutBounce);
        MasterAudio.PlaySound("sfx-frame-show");

        // Fades the "Music" playlist back to full volume over 3 seconds.
        MasterAudio.FadePlaylistToVolume("Music", 1f, 3f);
    }

    /// <summary>
    /// Maps goal sprite names to the icon names the result slot uses; other names pass through
    /// unchanged. The index and delay are passed by ref, so successive calls fill the next slot
    /// with a later delay.
    /// </summary>
    private void CheckObjective(ref int ObjectiveIndex, ref float Delay, BoardObjective _objective)
    {
        if (_objective.Qtde > 0)
        {
            string _name = string.Empty;
            if (_objective.LevelObjective.ObjectiveSprite.CurrentSprite.name == "goal_gold")
                _name = "token_special_1";
            else if (_objective.LevelObjective.ObjectiveSprite.CurrentSprite.name == "goal_butterfly")
                _name = "silver_butterfly04";
            else if (_objective.LevelObjective.ObjectiveSprite.CurrentSprite.name == "goal_gem")
                _name = "gem";
            else
                _name = _objective.LevelObjective.ObjectiveSprite.CurrentSprite.name;

            Objectives[ObjectiveIndex].Show(_name, Delay, _objective.Qtde, _objective.Gold());
            Delay += (1f / Turbo);
            ObjectiveIndex++;
        }
    }

    void Update()
    {      
        // Gold is redrawn each frame, truncated toward zero.
        lbLevelGold.text = " x " + ((int)Gold);

        if (Input.anyKey)
        {
            // WaitForSeconds lengths are fixed when created, so a wait already running keeps its
            // length; only later waits get shorter.
            Turbo = 5f;
        }
    }

    
}
