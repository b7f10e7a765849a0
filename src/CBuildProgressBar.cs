/*
 * Progress bar shown on a building: it displays the item's localized name, a fill value and the
 * remaining time, and it can switch to a removal graphic.
 */
using UnityEngine;
using TMPro;
using System;

public class CBuildProgressBar : MonoBehaviour
{
    public tk2dUIProgressBar myTK2DProgressBar;
    public TextMeshPro labelName;
    public TextMeshPro labelTime;
    public tk2dClippedSprite spriteBar;
    public BaseSprite BaseSprite;

    void Start()
    {
        // Expects a parent with a BaseSprite, whose MyName is used as the translation key.
        labelName.text = I2.Loc.LocalizationManager.GetTermTranslation(transform.parent.GetComponent<BaseSprite>().MyName);
    }

    internal void UpdatePosition(float position, double timeLeft)
    {
        myTK2DProgressBar.Value = position;
        TimeSpan t = TimeSpan.FromSeconds(timeLeft);

        // Shows the largest non-zero unit and the units below it: 3725 s gives 01h:02m:05s, 65 s
        // gives 01m:05s, and 9 s gives 09s.
        if (t.Hours > 0)
            labelTime.text = string.Format("{0:D2}h:{1:D2}m:{2:D2}s", t.Hours, t.Minutes, t.Seconds);
        else if (t.Minutes > 0)
            labelTime.text = string.Format("{0:D2}m:{1:D2}s", t.Minutes, t.Seconds);
        else
            labelTime.text = string.Format("{0:D2}s", t.Seconds);
    }

    public void Remove()
    {
        spriteBar.SetSprite("build_remove_bar");
    }
}
