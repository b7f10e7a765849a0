/*
 * Help dialog opened modally by Show. Closing it also fades out every SpriteFadeInOut, and its
 * toggle writes the player's ShowHelp flag.
 */
using UnityEngine;

using TMPro;

public class formHelp : MonoBehaviour
{
    public TextMeshPro labelHelp;
    public SpriteFadeInOut ArrowTaskBar, ArrowShuffle, ArrowRotate, ArrowTimer;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Show(string _text)
    {
        Utils.ShowDialog(gameObject, 0f, 1f, true);
    }

    public void CloseHelpVideo()
    {
        Utils.CloseDialog(this.gameObject);
        SpriteFadeInOut.FadeOutAll();
    }

    public void HelpToggle(tk2dUIToggleButton button)
    {
        Main.main.player.ShowHelp = button.IsOn;
    }
}
