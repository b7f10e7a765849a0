// host: does Unity's part, builds the prefab `MainMenuBackground` in code (the menu's backdrop with its bat).
using UnityEngine;

public static class MenuBackgroundPrefab
{
    public static GameObject Build()
    {
        var go = global::Build.Obj("MainMenuBackground");
        var background = go.Add<MainMenuBackground>();
        go.Sprite("Background", "mainmenu_background");
        background.Bat = go.Sprite("Bat", "bat", 300, 250).gameObject;
        background.BatAnim = go.Sprite("BatAnim", "bat_fly", 300, 250).gameObject;
        background.BatAnim.SetActive(false);
        // a butterfly idling by the title, now and then playing one of its four flights (Animator parameter ActualAnim)
        go.Sprite("ButterFly", "butterfly", -300, 250).gameObject.Add<Animator>().gameObject.Add<ButterFly>();
        return go;
    }
}
