// host: does Unity's part, builds the scene `splash` in code (splash images behind a black fade; Splash loads Main).
using UnityEngine;

public static class SplashScene
{
    public static void Build()
    {
        global::Build.Camera();
        // Splash's SplashSprites (a sprite renderer) and Black (its fade) are made as its children
        global::Build.FillReferences(global::Build.Obj("Splash").Add<Splash>());
        // a publisher's build opens with its own splash (straight to `loading`); this build's Publisher has none: kept off
        global::Build.FillReferences(global::Build.Obj("PublisherSplash", active: false).Add<PublisherSplash>());
    }
}
