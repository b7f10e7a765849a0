/*
 * XPBar shows the player's level and XP progress. XPAnimValue follows the player's XP through a
 * one-second tween, and the label, value text and clipped bar are redrawn from it each fixed step.
 * At the maximum level the bar is full and the label shows the localized max text.
 */
using UnityEngine;
using DG.Tweening;
using I2.Loc;

public class XPBar : MonoBehaviour {
    public static XPBar instance;
    public tk2dClippedSprite Bar;
    public TMPro.TextMeshPro XPLabel;
    public TMPro.TextMeshPro XPValue;
    public string Max;
    public float XPAnimValue;
    public bool Animating;

    public void Awake() {
        instance = this;
    }

    void Start()
    {
        Max = LocalizationManager.GetTermTranslation("maxxp");
        XPAnimValue = Main.main.player.XP;
    }

    void FixedUpdate()
    {
        // XP gained during a tween is picked up on the first step after it ends, since the target
        // was read at tween start.
        if (XPAnimValue != Main.main.player.XP && !Animating)
        {
            Animating = true;
            DOTween.To(() => XPAnimValue, x => XPAnimValue = x, Main.main.player.XP, 1f).SetEase(Ease.InOutCirc).OnComplete(() => { Animating = false; } );
        }

        if (Main.main.player.XPLevel < Main.MaxXPLevel)
        {
            XPLabel.text = Main.main.player.XPLevel.ToString();
            XPValue.SetText("{0}/{1}", Mathf.Round(XPAnimValue), GameEconomy.XPToLevelUp(Main.main.player.XPLevel));
            // Animated XP over the level's requirement, clamped to 0..1: 75 of 100 clips the bar
            // to three quarters.
            Bar.ClipRect = new Rect(0, 0, Mathf.Clamp( XPAnimValue / GameEconomy.XPToLevelUp(Main.main.player.XPLevel), 0f, 1f), 1f);
        }
        else
        {
            XPLabel.text = Max;
            XPValue.text = string.Empty;
            Bar.ClipRect = new Rect(0, 0, 1f, 1f);
        }
    }
}
