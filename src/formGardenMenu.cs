/*
 * Handlers for the garden menu buttons: options, quit, return to main menu and close. Quit and
 * return to main menu save the game first.
 */
using UnityEngine;

public class formGardenMenu : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
    }

    public void GardenOptions()
    {
        Utils.ShowDialog(Main.main.formOptions, 0f, 1f, true);
    }

    public void GardenQuit()
    {
        Main.main.Save();
        Utils.ShowDialog(Main.main.formQuitGame, 0f, 1f, true);
    }

    public void GardenMainMenu()
    {
        Main.main.Save();
        // The save runs before the scene load starts, so progress is written before the garden
        // scene is left.
        Loading.instance.LoadLevel("mainmenu", LoadingStyle.ScreenLoading);
    }

    public void GardenMenuClose()
    {
        Utils.CloseDialog(gameObject, 0f);
    }
   
}
