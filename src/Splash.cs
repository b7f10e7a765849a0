/*
 * Runs a splash sequence that also instantiates the Main resource. Start holds back activation of
 * the loading scene, starts an async load of Main and three image loaders, and fades the black
 * cover out. Update cycles through whichever images loaded, four seconds each. After the last
 * image it waits until Main has been instantiated, then fades to black and activates the loading
 * scene in GoToMenu.
 */
using System.Collections;
using UnityEngine;
using System.IO;

public class Splash : MonoBehaviour
{
	public SpriteFadeInOut Black;

	public Sprite Splash1;
	public Sprite Splash2;
	public Sprite Splash3;

	private string Splash1File;
	private string Splash2File;
	private string Splash3File;

    public SpriteRenderer SplashSprites;

    private AsyncOperation async = null;

    private bool Completed = false;

	private float Delay = 0;

    /// <summary>
    /// Stays true until StartMain has instantiated Main; while it is true, the last step of Update
    /// retries every half second.
    /// </summary>
    public bool LoadingMain = true;


    public int SplashNow = 1;

    // Use this for initialization
    void Start()
    {
		// Started first, so Main loads alongside the images and the scene.
		StartCoroutine (StartMain ());

        async = Application.LoadLevelAsync("loading");
        async.allowSceneActivation = false;

        Splash1File = Application.streamingAssetsPath + "/splash1.jpg";
        Splash2File = Application.streamingAssetsPath + "/splash2.jpg";
        Splash3File = Application.streamingAssetsPath + "/splash3.jpg";

        StartCoroutine("LoadSplash1");
        StartCoroutine("LoadSplash2");
        StartCoroutine("LoadSplash3");

        Black.gameObject.SetActive(true);
        Black.FadeOut();
    }

	/// <summary>
	/// Instantiate comes before LoadingMain is cleared, so the final fade never starts before Main
	/// exists.
	/// </summary>
	IEnumerator StartMain()
	{
		ResourceRequest request = Resources.LoadAsync ("Main");
		yield return request;
		Instantiate (request.asset);
		LoadingMain = false;
	}

    IEnumerator LoadSplash1()
    {
		// A path with :// goes through WWW and finishes on a later frame; a plain path is read
		// from disk and completes within Start.
		if (Splash1File.Contains("://"))
		{
			WWW www = new WWW(Splash1File);
			yield return www;

			if (www.texture)
			{
				Splash1 = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
			}
		}
		else
		{
			Texture2D _tex = new Texture2D(2, 2);
			if (File.Exists(Splash1File))
			{
				_tex.LoadImage(File.ReadAllBytes(Splash1File));
				Splash1 = Sprite.Create(_tex, new Rect(0, 0, _tex.width, _tex.height), new Vector2(0.5f, 0.5f));
			}
		}

        // The first image goes on screen when its load ends, keeping the inspector sprite if
        // loading failed.
        SplashSprites.sprite = Splash1;
    }


    IEnumerator LoadSplash2()
    {
		if (Splash2File.Contains("://"))
		{
			WWW www = new WWW(Splash2File);
			yield return www;

			if (www.texture)
			{
				Splash2 = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
			}
		}
		else
		{
			Texture2D _tex = new Texture2D(2, 2);
			if (File.Exists(Splash2File))
			{
				_tex.LoadImage(File.ReadAllBytes(Splash2File));
				Splash2 = Sprite.Create(_tex, new Rect(0, 0, _tex.width, _tex.height), new Vector2(0.5f, 0.5f));
			}
		}
    }

    IEnumerator LoadSplash3()
    {
		if (Splash3File.Contains("://"))
		{
			WWW www = new WWW(Splash3File);
			yield return www;

			if (www.texture)
			{
				Splash3 = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
			}
		}
		else
		{
			Texture2D _tex = new Texture2D(2, 2);
			if (File.Exists(Splash3File))
			{
				_tex.LoadImage(File.ReadAllBytes(Splash3File));
				Splash3 = Sprite.Create(_tex, new Rect(0, 0, _tex.width, _tex.height), new Vector2(0.5f, 0.5f));
			}
		}
    }

    // Update is called once per frame
    void Update()
    {
        {
            Delay = Delay + Time.deltaTime;
            if (Delay > 4f)
            {
				if (!Completed)
                {
                    if (Black._sprite.color.a == 0f)
                    {
                        Delay = 0f;

                        SplashNow = SplashNow + 1;
                        // When the second image failed to load, the step jumps straight to the
                        // third.
                        if (SplashNow == 2 && !Splash2)
                        {
                            SplashNow = 3;
                        }
                        if (SplashNow == 2 && Splash2)
                        {
    						Black.FadeIn(ShowSplash2);
                        }
						else if (SplashNow == 3 && Splash3)
						{
							Black.FadeIn(ShowSplash3);
						}
						else
						{
		                    if (LoadingMain == false)
		                    {
		                        Completed = true;
		                        Black.FadeIn(GoToMenu);
		                    }
		                    else
		                    {
		                        // Example: while Main is still loading, Delay is set to 3.5, so
		                        // this check runs again about 0.5 seconds later.
		                        Delay = 3.5f;
		                    }
						}
						
                    }
                }
            }
            
            if (Input.anyKeyDown)
            {
                if (Black._sprite.color.a == 0f)
                {
                    // Skipping needs over a second on screen; the value 4 makes the threshold pass
                    // on the next frame.
                    if (Delay > 1f)
                    {
                        Delay = 4f;
                    }
                }
            }
        }
    }

	void ShowSplash3()
	{
        SplashSprites.sprite = Splash3;
		Black.FadeOut();
	}

    void ShowSplash2()
    {
        SplashSprites.sprite = Splash2;
        Black.FadeOut();
    }

	public void GoToMenu()
    {
        // Releases the scene load held back in Start so the loading scene can activate.
        async.allowSceneActivation = true;
    }
}
