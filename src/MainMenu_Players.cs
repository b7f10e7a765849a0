/*
 * Fills up to four player slots, children named Player1 to Player4, from the saved player list,
 * and selects the current player. Empty slots lose their renderer and collider. OnEnable refreshes
 * the list. FixedUpdate enables New only below four players and Delete only above one. The
 * handlers open the confirm or create dialogs, or store the selected index as the active player.
 */
using TMPro;
using UnityEngine;

public class MainMenu_Players : MonoBehaviour
{
    public tk2dUIHoverDisabledItem btDelete;
    public tk2dUIHoverDisabledItem btNew;
    public TextMeshPro deleteplayertext;
    public tk2dUIToggleButtonGroup listPlayers;
    public GameObject dialogDeletePlayer;


    public static MainMenu_Players instance;

    // Use this for initialization
    void Start()
    {
        // The instance is set in Start, not Awake, so it is null until this object's first frame.
        instance = this;
    }

    void Delete(tk2dUIItem obj)
    {
        // The slot's displayed name is formatted into the localized confirmation question.
        deleteplayertext.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("areyousuredeleteplayer"), listPlayers.SelectedToggleButton.GetComponent<TextMeshPro>().text);

        Utils.ShowDialog(this.dialogDeletePlayer, 0f, 1f, false);
    }

    void OnEnable()
    {
        UpdatePlayerList();
    }

    public void UpdatePlayerList()
    {
        int i = 1;
        int index = 0;

        foreach (Player info in Main.main.SaveData.playerList)
        {
            // i advances only when the slot exists, so entries beyond Player4, or after a missing
            // slot, are not shown.
            Transform t = this.gameObject.transform.FindChild("Player" + i);

            if (t)
            {
                t.GetComponent<TextMeshPro>().text = info.Name;

                if (Main.main.player != null)
                {
                    if (info.Name == Main.main.player.Name)
                    {
                        // index is the zero-based slot of the current player. With no match or no
                        // current player it stays 0, which selects the first slot.
                        index = i - 1;
                    }
                }

                t.gameObject.GetComponent<Renderer>().enabled = true;
                t.gameObject.GetComponent<Collider>().enabled = true;

                i++;
            }
        }

        // This hides the leftover slots: with two players, Player3 and Player4 lose their renderer
        // and collider.
        while (i <= 4)
        {
            this.gameObject.transform.FindChild("Player" + i).transform.gameObject.GetComponent<Renderer>().enabled = false;
            this.gameObject.transform.FindChild("Player" + i).transform.gameObject.GetComponent<Collider>().enabled = false;

            i++;
        }

        this.listPlayers.SelectedIndex = index;
    }

    void New(tk2dUIItem obj)
    {
        Utils.ShowDialog(MainMenu.instance.formCreatePlayer, 0.3f, 0.5f, false);
    }

    void Ok(tk2dUIItem obj)
    {
        // Slots are filled in list order, so the selected slot index is saved as the active
        // player's list index.
        Main.main.SaveData.ActivePlayerIndex = this.listPlayers.SelectedIndex;

        Utils.CloseDialog(this.gameObject, 0);
    }

    void FixedUpdate()
    {
        // The list is capped at four to match the four slots, and at least one player is always
        // kept.
        btNew.Enabled = Main.main.SaveData.playerList.Count < 4;
        btDelete.Enabled = Main.main.SaveData.playerList.Count > 1;
    }
}
