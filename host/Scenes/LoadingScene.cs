// host: does Unity's part, builds the scene `loading` in code (logo, progress bar and hints of LoadingScreen).
using UnityEngine;

public static class LoadingScene
{
    public static void Build()
    {
        // LoadingScreen sits on the camera: it turns that camera's listener off when the menu comes.
        var camera = global::Build.Camera();
        var screen = camera.Add<LoadingScreen>();
        var go = global::Build.Obj("loading");
        screen.TorraVio = go.Child<SpriteRenderer>("TorraVio", 0, 100);
        screen.Logo = go.Sprite("Logo", "logo", 0, 150).gameObject;
        screen.BatSprite = go.Sprite("BatSprite", "bat", 250, 200).gameObject;
        screen.LoadingBar = go.Child("LoadingBar", 0, -250);
        screen.FillBarr = screen.LoadingBar.Child<tk2dSlicedSprite>("FillBarr", -150, 0);
        screen.labelLoading = screen.LoadingBar.Label("labelLoading", null, 0, 40);
        screen.labelHint = screen.LoadingBar.Label("labelHint", null, 0, -50);
        screen.Black = go.Fade("Black");
        // The menu's backdrop is already here: LoadingScreen flies its bat before the menu is shown,
        // and MainMenu then finds it by name instead of making another.
        MenuBackgroundPrefab.Build();
    }
}
