/*
 * Dialog for creating a player. The OK handler sends a blank or duplicate name to the error form.
 * Otherwise it adds the player, makes it active, closes this dialog and any open player list, and
 * saves. It then opens the game-mode dialog flagged as part of player creation. OnTextChanged
 * limits the name to letters and digits.
 */
using UnityEngine;

public class interfaceCreatePlayer : MonoBehaviour
{
    public tk2dUIItem btOk;
    public tk2dUIHoverDisabledItem btCancel;
    public tk2dUITextInput edName;

    // Use this for initialization
    void Start()
    {
    }

    public void Awake()
    {
    }
    
    void btOk_OnReleaseUIItem(tk2dUIItem obj)
    {
        if (edName.Text == string.Empty)
        {
            MainMenu.instance.formError.Show(I2.Loc.LocalizationManager.GetTermTranslation("playernameblank"));
        } else if (Main.main.SaveData.TemPlayer(edName.Text))
        {
                MainMenu.instance.formError.Show(I2.Loc.LocalizationManager.GetTermTranslation("alreadyexists"));
        } else
        {
            Player player = new Player(edName.Text);
            Main.main.SaveData.playerList.Add(player);
            // The new player is last in the list, so its index is Count - 1.
            Main.main.SaveData.ActivePlayerIndex = Main.main.SaveData.playerList.Count - 1;
            if (MainMenu.instance.formPlayers.gameObject.activeSelf)
            {
                Utils.ModalDialogs.Remove(MainMenu.instance.formPlayers);
                Utils.CloseDialog(MainMenu.instance.formPlayers);
            }
            Utils.CloseDialog(this.gameObject);
            Main.main.Save();

            // The flag disables Cancel in the game-mode dialog until its Ok is pressed, so a new
            // player must confirm a mode.
            Main.main.formGameMode.GetComponent<formGameMode>().CreatingPlayer = true;
            Utils.ShowDialog(Main.main.formGameMode, 0f, 1f, true);
        }
    }

    void OnEnable()
    {
        // Cancel is allowed only when at least one player already exists.
        btCancel.Enabled = Main.main.SaveData.playerList.Count > 0;
        edName.SetFocus();
        edName.Text = string.Empty;
        edName.SetFocus();
        ShowKeyboard();
    }

    public void ShowKeyboard()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Drops every character that is not a letter or digit, so "Ann-Marie 2" becomes "AnnMarie2".
    /// char.IsLetterOrDigit also accepts Unicode letters, such as accented ones.
    /// </summary>
    public void OnTextChanged()
    {
        var CurrentTex = edName.Text;
        var FinalText = string.Empty;

        for (int i = 0; i < CurrentTex.Length; i++)
        {
            char a = CurrentTex[i];
            if (char.IsLetterOrDigit(a))
            {
                FinalText += a;
            }
        }

        edName.Text = FinalText;
    }
}
