// host: does Unity's part, builds the scene `credits` in code (the scrolling credits text and the version label).
using UnityEngine;

public static class CreditsScene
{
    public static void Build()
    {
        global::Build.Camera();
        var root = global::Build.Obj("credits");
        root.Sprite("Background", "credits_background");
        var credits = root.Add<Credits>();
        // The text starts below the screen and leaves it at the top, over CreditsTime seconds.
        credits.MinY = -700;
        credits.MaxY = 900;
        credits.CreditsTime = 20;
        credits.Scroll = root.Child("Scroll", 0, credits.MinY);
        credits.Scroll.Label("labelTitle", "credits", 0, 0);
        credits.Scroll.Label("labelThanks", "creditsthanks", 0, -100);
        credits.LabelVersion = root.Label("LabelVersion", null, 400, -350);
    }
}
