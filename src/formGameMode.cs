/*
 * Dialog for picking the player's game mode. OnEnable remembers the current mode and selects the
 * matching toggle, and GameModeChange writes each selection straight into the player. Ok saves the
 * result, while Cancel puts back the remembered mode.
 */
using UnityEngine;

public class formGameMode : MonoBehaviour {
    public tk2dUIToggleButtonGroup GameModeGroup;
    GameMode oldGameMode;
    public bool CreatingPlayer = false;
    public tk2dUIHoverDisabledItem btCancel;

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void FixedUpdate ()
	{
	    // Cancel stays disabled while CreatingPlayer is set; the create-player dialog sets the
	    // flag and Ok clears it.
	    btCancel.Enabled = !CreatingPlayer;
	}

    public void OnEnable()
    {
        oldGameMode = Main.main.player.GameMode;
        // The cast relies on the enum's integer values matching the indices GameModeChange maps: 0
        // untimed, 1 timed, 2 piece of cake.
        GameModeGroup.SelectedIndex = (int) Main.main.player.GameMode;
    }

    public void GameModeChange()
    {
        if (Main.main.player != null)
        {
            if (GameModeGroup.SelectedIndex == 0)
                Main.main.player.GameMode = GameMode.gmUntimed;
            if (GameModeGroup.SelectedIndex == 1)
                Main.main.player.GameMode = GameMode.gmTimed;
            if (GameModeGroup.SelectedIndex == 2)
                Main.main.player.GameMode = GameMode.gmPieceOfCake;

        }
    }

	public void Ok()
    {
        CreatingPlayer = false;
        Main.main.Save();
        Utils.CloseDialog(this.gameObject);
    }

    public void Cancel()
    {
        // The mode was already changed live by GameModeChange, so Cancel must write oldGameMode
        // back.
        Main.main.player.GameMode = oldGameMode;
        Utils.CloseDialog(this.gameObject);
    }
}
