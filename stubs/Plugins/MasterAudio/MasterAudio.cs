// Plain stand-in of Master Audio (DarkTonic.MasterAudio): plays nothing, keeps volumes, remembers what was asked to play.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        static MasterAudio instance;
        /// <summary>Every sound name asked to play, in order.</summary>
        public static readonly List<string> History = new List<string>();
        public static float MasterVolumeLevel { get; set; } = 1f;
        public static float PlaylistMasterVolume { get; set; } = 1f;
        public static bool IsWarming => false;
        public static MasterAudio SafeInstance => instance ? instance : null;

        static MasterAudio()
        {
            EngineHost.OnReset += () =>
            {
                instance = null; History.Clear();
                MasterVolumeLevel = 1f; PlaylistMasterVolume = 1f;
            };
        }

        // The audio object persists across scene loads, as the game loads its scene only once.
        void Awake() { instance = this; DontDestroyOnLoad(transform.root.gameObject); }

        public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f,
            string variationName = null, bool isChaining = false, bool isSingleSoundGroupPlay = false)
        {
            History.Add(sType);
        }

        public static void StopAllOfSound(string sType) { }

        public static void FadePlaylistToVolume(string playlistName, float targetVolume, float fadeTime) { }
    }
}
