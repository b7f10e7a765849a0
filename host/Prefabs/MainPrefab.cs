// host: does Unity's part, builds the prefabs `Main`, `Prefabs/Cursor` and `Prefabs/prefab_loading` in code.
using UnityEngine;

public static class MainPrefab
{
    /// <summary>The Main prefab's inspector value MainConfig.ExternalTranslation (a start option).</summary>
    public static bool ExternalTranslation;

    /// <summary>The game's persistent object: Main (save, volumes, cursor, forms), MainConfig (language, publisher, cheats) and Log (game starts, purchases).</summary>
    public static GameObject MainObject()
    {
        var go = Build.Obj("Main");
        var main = go.Add<Main>();
        main.MainConfig = go.Add<MainConfig>();
        main.MainConfig.ExternalTranslation = ExternalTranslation;
        go.Add<Log>();
        // the frame rate in a corner, shown by development builds only
        var fps = go.Child<ShowFPS>("FPS", -480, 360);
        fps.Label = fps.gameObject.Add<tk2dTextMesh>();
        fps.gameObject.SetActive(Debug.isDebugBuild);
        return go;
    }

    /// <summary>The in-game mouse cursor: a sprite following the pointer.</summary>
    public static GameObject Cursor()
    {
        var go = Build.Obj("Cursor");
        Build.Sprite(go, "cursor");
        go.Add<GameCursor>();
        return go;
    }

    /// <summary>The loading cover Loading shows between scenes: black fade, logo, "Loading..." label and progress bar.</summary>
    public static GameObject Loading()
    {
        var go = Build.Obj("prefab_loading");
        var loading = go.Add<Loading>();
        loading.SpriteFadeInOutBlack = go.Fade("Black");
        loading.Black = loading.SpriteFadeInOutBlack.gameObject;
        loading.SpriteFadeInOutLogo = go.Fade("Logo");
        Build.Sprite(loading.SpriteFadeInOutLogo.gameObject, "logo", Color.white);
        loading.label = go.Label("label", null, 0, -250);
        loading.FillBarr = go.Child<tk2dSlicedSprite>("FillBarr", -150, -300);
        return go;
    }
}
