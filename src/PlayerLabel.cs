/*
 * Rewrites a TextMeshPro label every frame with one field of the current player, chosen by Info.
 * The LevelFormatted case uses the localized "level" term, fetched once in Start, as the format
 * text filled with the level number.
 */
using UnityEngine;

public class PlayerLabel : MonoBehaviour
{
    public PlayerLabelInfo Info;

    TMPro.TextMeshPro label;
    public string LevelText;
    // Use this for initialization
    void Start () {
        label = gameObject.GetComponent<TMPro.TextMeshPro>();
        LevelText = I2.Loc.LocalizationManager.GetTermTranslation("level");
    }
	
	// Update is called once per frame
	void Update () {
	    switch (Info)
	    {
	        case PlayerLabelInfo.Level:
	            label.text = Main.main.player.Level.ToString();
	            break;
            case PlayerLabelInfo.LevelFormatted:
	            // SetText puts the level number into the {0}-style placeholder inside the
	            // translated term.
	            label.SetText(LevelText, Main.main.player.Level);
	            break;
	        case PlayerLabelInfo.Score:
	            label.text = Main.main.player.Score.ToString();
	            break;
            case PlayerLabelInfo.Coin:
                label.text = Main.main.player.Coin.ToString();
                break;
            case PlayerLabelInfo.Gem:
                label.text = Main.main.player.Gem.ToString();
                break;
            default:
                // An Info value with no case here throws on every frame.
                throw new System.ArgumentOutOfRangeException();
        }
	}
}
