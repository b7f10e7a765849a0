/*
 * Loading runs scene changes behind a black fade with a progress bar. LoadLevel records the
 * current level as LasttLevelLoaded, activates the object, fades to black and starts LoadLevelNow.
 * LoadLevelNow waits one second, then loads the scene asynchronously with activation held, drawing
 * the bar as it goes. When the bar is full it lets the scene activate and fades out. After the
 * logo is fully transparent it clears LoadingNow, and Update then hides the object. While the
 * object is enabled, UpdateLabel animates the trailing characters of the localized label.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using DarkTonic.MasterAudio;

public enum LoadingStyle
{
	ScreenLoading,
	BackgroundLoading
}

public class Loading : MonoBehaviour {
	public static Loading instance;
	public static string LevelToLoad = string.Empty;
	public GameObject Black;
	public bool LoadingNow;
	public LoadingStyle LoadingStyle;
	public static string LasttLevelLoaded = "mainmenu";
	public SpriteFadeInOut SpriteFadeInOutBlack;
	public SpriteFadeInOut SpriteFadeInOutLogo;
	public TMPro.TextMeshPro label;
	public tk2dSlicedSprite FillBarr;
	public string LoadingText;

	public void Awake ()
	{
		// When the loading scene itself opens with a pending LevelToLoad, the load starts at once,
		// before instance is assigned.
		if (LevelToLoad != string.Empty && Application.loadedLevelName == "loading") {
			LoadLevel (LevelToLoad, LoadingStyle.ScreenLoading);
		}
		instance = this;
		
		LoadingText = LocalizationManager.GetTermTranslation("loading");
	}

	void OnEnable()
	{
		LoadingText = LocalizationManager.GetTermTranslation("loading");
		label.text = LoadingText;
		StartCoroutine("UpdateLabel");
	}

	void OnDisable()
	{
		StopCoroutine("UpdateLabel");
	}

	public void LoadLevel (string _name, LoadingStyle _style)
	{
		// A second request during a load is ignored; LoadingNow is cleared only at the end of
		// LoadLevelNow.
		if (LoadingNow)
			return;

		// Blocks UI with a tick count of 100; LoadLevelNow resets it to 0 when the load finishes.
		Main.main.SetBlockedUITickCount(100f);
		Utils.CheckAndCloseModals();
        Utils.ModalDialogs.Clear();
		
		LevelToLoad = _name;

		// The loading scene is never recorded as the previous level.
		if (Application.loadedLevelName != "loading")
			LasttLevelLoaded = Application.loadedLevelName;

		// The object must be active before StartCoroutine, since Unity cannot run coroutines on an
		// inactive object.
		gameObject.SetActive(true);
		Black.SetActive (true);
		SpriteFadeInOutBlack.FadeIn ();
		SpriteFadeInOutLogo.FadeTime = 0.01f;
		SpriteFadeInOutLogo.FadeIn ();
		LoadingNow = true;
		StartCoroutine (LoadLevelNow (LevelToLoad, _style));
	}

	IEnumerator LoadLevelNow (string _name, LoadingStyle _style)
	{
		FillBarr.dimensions = new Vector2(50f,48f);
		yield return new WaitForSeconds (1f);
		// With allowSceneActivation false, Unity holds progress at 0.9 until activation is
		// allowed.
		AsyncOperation async = Application.LoadLevelAsync (_name);

		async.allowSceneActivation = false;
		float st = 0f;
		// st grows by 0.01 per 10 ms only while it is behind async.progress. Bar width is 50 + 250
		// × (st + 0.1): st 0.5 gives 200, and 0.9 gives 300.
		while (st < 0.9f) {
			if (st < async.progress)
				st += 0.01f;
			
			FillBarr.dimensions = new Vector2(50f + (250f * (st + 0.1f)),48f);
			yield return new WaitForSeconds(0.01f);
		}
		FillBarr.dimensions = new Vector2(300f,48f);
		async.allowSceneActivation = true;
		SpriteFadeInOutBlack.FadeOut ();	
		SpriteFadeInOutLogo.FadeTime = 0.01f;
		SpriteFadeInOutLogo.FadeOut ();
		// Holding LoadingNow until the logo is transparent keeps Update from deactivating the
		// object mid-fade.
		while (SpriteFadeInOutLogo._sprite.color.a > 0f)
			yield return null;

		LoadingNow = false;
		Main.main.BlockedUITickCount = 0;
	}

	IEnumerator UpdateLabel()
	{
		while (true) {
			// Shows the text minus its last three characters, then reveals one more every 0.1 s,
			// repeating every 0.4 s.
			label.maxVisibleCharacters = LoadingText.Length-3;
			yield return new WaitForSeconds(0.1f);
			label.maxVisibleCharacters = LoadingText.Length-2;
			yield return new WaitForSeconds(0.1f);
			label.maxVisibleCharacters = LoadingText.Length-1;
			yield return new WaitForSeconds(0.1f);
			label.maxVisibleCharacters = LoadingText.Length;
			yield return new WaitForSeconds(0.1f);
		}
	}

	// Update is called once per frame
	void Update () {
		// Hiding the object also stops UpdateLabel through OnDisable.
		if (!LoadingNow)
			gameObject.SetActive(false);
	}
}
