using UnityEngine;

public class formDeletePlayer : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DeletePlayerOk(tk2dUIItem clickedUIItem)
    {
        // Removes the profile at the list's selected index, then refreshes the list.
        Main.main.SaveData.playerList.RemoveAt(MainMenu_Players.instance.listPlayers.SelectedIndex);
        MainMenu_Players.instance.UpdatePlayerList();
        Utils.CloseDialog(this.gameObject, 0f);
    }
}
