// host: does Unity's part, builds the scene `musicsfx` in code (the audio objects, kept for the whole game).
using DarkTonic.MasterAudio;

public static class MusicSfxScene
{
    public static void Build()
    {
        var go = global::Build.Obj("musicsfx");
        go.Child("MasterAudio").Add<MasterAudio>();
        go.Child("SoundController").Add<SoundController>();
    }
}
