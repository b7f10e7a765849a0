// Plain stand-in of the audio scene's sound controller (SoundController): keeps two volumes, plays nothing.
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController instance;
    public float _musicVol = 1f;
    public float _soundVol = 1f;

    static SoundController() { EngineHost.OnReset += () => instance = null; }

    void Awake() { instance = this; }
}
