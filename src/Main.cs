/*
 * Keeps a single persistent game controller that loads the save on start, applies display, audio
 * and cursor settings from it, and writes it back on quit. Awake claims the static main slot, runs
 * StartGame (which calls Load), then creates the cursor and, outside the splash scene, calls
 * FinishLoading. SaveData is the shared state: setters write into it, FixedUpdate pushes its
 * volumes into the audio mixer each step and copies screen-mode changes into it, and Save
 * serializes it as BSON. Resolution changes are requested through NeedChangeResolution and carried
 * out in the next Update.
 */
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using DarkTonic.MasterAudio;
using I2.Loc;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using UnityEngine;
using UnityEngine.Analytics;
using Debug = UnityEngine.Debug;

public class Main : MonoBehaviour
{
    public static string Version = "1.01";
    public static Main main;
    public static int MaxXPLevel = 37;
    /// <summary>
    /// Seconds left during which the tk2d UI manager stays disabled; FixedUpdate counts it down,
    /// and SetBlockedUITickCount can only raise it.
    /// </summary>
    public float BlockedUITickCount;

    public GameCursor GameCursor;

    public bool GameStarted;


    public GameObject formExtras;
    public GameObject formGameMode;
    public GameObject formOptions;
    public GameObject formQuitGame;

    public bool LoadingFinished;
    public MainConfig MainConfig;
    public bool NeedChangeResolution;
    public Vector2 RunningResolution;
    public float RunningTime;

    public SaveData SaveData;

    [JsonIgnore]
    public Player player
    {
        get
        {
            // Any index outside the list gives null, such as -1, or any index when playerList is
            // empty, so callers must check for null.
            if (SaveData.ActivePlayerIndex >= 0 && SaveData.ActivePlayerIndex <= SaveData.playerList.Count - 1)
            {
                return SaveData.playerList[SaveData.ActivePlayerIndex];
            }
            return null;
        }
    }

    private void Awake()
    {
        // The tick count is cast to int, keeping only its low 32 bits, which still differ from run
        // to run.
        Random.seed = (int)System.DateTime.Now.Ticks;
        Application.targetFrameRate = 60;
        Application.runInBackground = false;
        Debug.Log("Running Resolution - " + (int)RunningResolution.x + "/" + (int)RunningResolution.y + " -- " +
                  (int)(RunningResolution.x * 0.8f) + "/" + (int)(RunningResolution.y * 0.8f));
        // Only the first Main to wake becomes the singleton and survives scene loads; any later
        // one is destroyed in the else branch.
        if (main == null)
        {
            Debug.Log("Starting Main...");
            main = this;
            DontDestroyOnLoad(gameObject);
            // StartGame runs before the cursor setup below because SetCustomCursor reads
            // SaveData.CustomCursor, which Load fills in.
            StartGame();

            Debug.Log("Starting SoundManager...");
            // The audio scene is added only when no MasterAudio instance exists yet, so it is not
            // loaded twice.
            if (!MasterAudio.SafeInstance)
            {
                Application.LoadLevelAdditive("musicsfx");
            }

            Debug.Log("Starting Game Cursor...");
            GameCursor = ((GameObject)Instantiate(Resources.Load("Prefabs/Cursor"))).GetComponent<GameCursor>();
            GameCursor.transform.parent = transform;
            GameCursor.transform.position = Vector3.zero;
            SetCustomCursor(SaveData.CustomCursor);

            // se checa se está carregando a cena splash...se estiver carregando isto será carregado depois do termino do splash
            if (Application.loadedLevelName != "splash")
            {
                FinishLoading();
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
    }

    public void StartGame()
    {
        // Guarded so Load runs once per Main; a windowed save queues a resolution change for
        // Update.
        if (!GameStarted)
        {
            GameStarted = true;
            Load();

            if (!SaveData.FullScreen)
            {
                NeedChangeResolution = true;
            }
        }
    }

    public void OnGUI()
    {
    }

    public void Load()
    {
        Debug.Log("Loading Game...");

        // A text JSON save.sav is read, rewritten as BSON save.dat through Save and then deleted,
        // so later starts take the save.dat branch.
        if (File.Exists(Application.persistentDataPath + "/save.sav"))
        {
            string path = Path.Combine(Application.persistentDataPath, "save.sav");
            var data = string.Empty;
            var bytes = File.ReadAllBytes(path);
            data = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            SaveData = JsonConvert.DeserializeObject<SaveData>(data);
            SetFullScreen(SaveData.FullScreen);
            SetMusicVolume(SaveData.MusicVolume);
            SetSFXVolume(SaveData.SfxVolume);
            Save();

            File.Delete(Application.persistentDataPath + "/save.sav");
        }
        else if (File.Exists(Application.persistentDataPath + "/save.dat"))
        {
            using (var stream = new FileStream(Path.Combine(Application.persistentDataPath, "save.dat"),
                                               FileMode.Open))
            {
                var serializer = new JsonSerializer();
                var bson = new BsonReader(stream);

                // Populate fills the existing SaveData object instead of creating one, so SaveData
                // must already be non-null, and fields absent from the file keep their current
                // values.
                serializer.Populate(bson, SaveData);
            }

            SetFullScreen(SaveData.FullScreen);
            SetMusicVolume(SaveData.MusicVolume);
            SetSFXVolume(SaveData.SfxVolume);
        }
        else
        {
            // With no save at all the language is cleared, so ConfiguraGameLanguage falls back to
            // the system language.
            SaveData.GameLanguage = string.Empty;
            LocalizationManager.CurrentLanguage = SaveData.GameLanguage;
            Debug.Log("No Previous Game Found...");
        }


        // An external CSV translation takes precedence; the saved or configured language is
        // applied only when none is used.
        if (!MainConfig.CheckExternalTranslation())
        {
            MainConfig.ConfiguraGameLanguage();
        }
    }

    private void FixedUpdate()
    {
        RunningTime += Time.fixedDeltaTime;

        // While the count stays above zero the tk2d UI is disabled, so a value of 3 blocks it for
        // three seconds of fixed time.
        BlockedUITickCount -= Time.fixedDeltaTime;
        tk2dUIManager.Instance.enabled = BlockedUITickCount <= 0f;

        RunningResolution = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height);

        // After the first two seconds, any change to Screen.fullScreen made outside SetFullScreen
        // is copied into the save and queues a resolution change.
        if (RunningTime > 2 && SaveData.FullScreen != Screen.fullScreen)
        {
            SetFullScreen(Screen.fullScreen);
        }

        // Volumes are pushed every step once MasterAudio is ready, so changing SaveData is enough
        // to change the mix.
        if (MasterAudio.SafeInstance && !MasterAudio.IsWarming)
        {
            MasterAudio.MasterVolumeLevel = SaveData.SfxVolume;
            MasterAudio.PlaylistMasterVolume = SaveData.MusicVolume;
            if (SoundController.instance)
            {
                SoundController.instance._musicVol = SaveData.SfxVolume;
                SoundController.instance._soundVol = SaveData.SfxVolume;
            }
        }
    }

    /// <summary>
    /// Only extends the block: with 1.5 seconds left, a call with 3 sets 3, while a call with 1
    /// leaves 1.5.
    /// </summary>
    public void SetBlockedUITickCount(float f)
    {
        if (f > BlockedUITickCount)
        {
            BlockedUITickCount = f;
        }
    }

    private void Update()
    {
        // Advances the economy clock by scaled frame time in milliseconds, so a higher
        // Time.timeScale makes it run faster.
        GameEconomy.CurrentTime = GameEconomy.CurrentTime.AddMilliseconds(Time.deltaTime * 1000d);


        if (NeedChangeResolution)
        {
            NeedChangeResolution = false;
            ChangeGameRosolution();
        }

        if (player != null)
        {
            player.Update();
        }
    }

    public void SetSFXVolume(float value)
    {
        SaveData.SfxVolume = value;
    }

    public void SetMusicVolume(float value)
    {
        SaveData.MusicVolume = value;
    }


    public void ChangeFirstCursor()
    {
        SetCustomCursor(SaveData.CustomCursor);
    }

    public void SetCustomCursor(bool customCursor)
    {
        // Desktop players swap the hidden system cursor for the game's own cursor object; other
        // platforms reset the hardware cursor to the default.
        if ((Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.OSXPlayer))
        {
            if (customCursor)
            {
                GameCursor.gameObject.SetActive(true);
                Cursor.visible = false;
            }
            else
            {
                GameCursor.gameObject.SetActive(false);
                Cursor.visible = true;
            }
        }
        else
        {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
        SaveData.CustomCursor = customCursor;
    }

    public void FinishLoading()
    {
        Debug.Log("Finishing Loading...");
        LoadingFinished = true;
        // The loading prefab is created inactive under Main, so it survives scene loads with it,
        // before MainConfig builds the menu forms.
        var _loading = (GameObject)Instantiate(Resources.Load("Prefabs/prefab_loading"));
        _loading.gameObject.SetActive(false);
        _loading.gameObject.transform.parent = gameObject.transform;
        MainConfig.LoadPrefabs();
    }

    public void OnApplicationQuit()
    {
        Save();
    }

    public void Save()
    {
        // The active garden is written into its save object first so the file holds its current
        // state.
        if (player != null)
        {
            player.UpdateSaveGarden();
        }

        // Nothing is written while there are no players, leaving any existing save.dat as it was.
        if (SaveData.playerList.Count > 0)
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            // Refreshes the stored index from the current active player; IndexOf gives -1 when it
            // is not in the list.
            SaveData.ActivePlayerIndex = SaveData.playerList.IndexOf(main.player);

            var path = Path.Combine(Application.persistentDataPath, "save.dat");

            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                Converters = new JsonConverter[] { new Vector2Converter(), new Vector3Converter() },
            };

            // FileMode.Create truncates any previous save.dat; the Vector2 and Vector3 converters
            // handle Unity vector fields.
            using (var stream = new FileStream(path, FileMode.Create))
            {
                var ser = JsonSerializer.Create(settings);
                using (var bson = new BsonWriter(stream))
                {
                    ser.Serialize(bson, SaveData);
                }
                stream.Close();
            }

            stopWatch.Stop();
            Debug.Log("Time taken Save Dat: " + stopWatch.Elapsed);
        }
    }

    public void SetFullScreen(bool _fullScreen)
    {
        // The saved flag always takes the mode; nothing else changes when it already matches the
        // screen.
        SaveData.FullScreen = _fullScreen;
        // Only a real change switches the screen and queues a resolution change; on macOS after
        // loading, a coroutine also repeats it.
        if (Screen.fullScreen != _fullScreen)
        {
            Screen.fullScreen = _fullScreen;
            NeedChangeResolution = true;
            if (Application.platform == RuntimePlatform.OSXPlayer && LoadingFinished)
            {
                StartCoroutine(ChangeResolutionMac(_fullScreen));
            }
        }
    }

    /// <summary>
    /// Reapplies the resolution about 0.2, 0.7 and 1.7 seconds after the switch, then forces
    /// windowed mode again if the saved flag says windowed.
    /// </summary>
    public IEnumerator ChangeResolutionMac(bool _fullscreen)
    {
        yield return new WaitForSeconds(0.2f);
        ChangeGameRosolution();
        yield return new WaitForSeconds(0.5f);
        ChangeGameRosolution();
        yield return new WaitForSeconds(1.0f);
        ChangeGameRosolution();
        if (!main.SaveData.FullScreen)
        {
            Screen.fullScreen = false;
        }
    }

    private void ChangeGameRosolution()
    {
        // Windowed mode uses 80 percent of the running resolution, so 1920x1080 gives 1536x864;
        // 1280x1024 uses 70 percent height instead, giving 1024x716.
        if (!main.SaveData.FullScreen)
        {
            if (RunningResolution == new Vector2(1280, 1024))
            {
                Screen.SetResolution((int)(RunningResolution.x * 0.8f), (int)(RunningResolution.y * 0.7f), false);
            }
            else
            {
                Screen.SetResolution((int)(RunningResolution.x * 0.8f), (int)(RunningResolution.y * 0.8f), false);
            }
        }
        else
        {
            Screen.SetResolution((int)RunningResolution.x, (int)RunningResolution.y, true);
        }
    }
}
