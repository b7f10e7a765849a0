/*
 * Shows up to three splash images with black fades between them while the loading scene loads in
 * the background, then lets that scene activate. Start launches coroutines that read the images
 * from the streaming assets folder and begins the scene load with activation held back. Update
 * advances a timer: once an image has been up four seconds and the black cover is fully clear, it
 * fades to the next loaded image or, after the last, fades to black and calls GoToMenu. A key
 * press cuts the current image short once it has been up over a second.
 */
using System.Collections;
using UnityEngine;
using System.IO;

public class PublisherSplash : MonoBehaviour
{
	/// <summary>
	/// Black overlay; Update advances only when its sprite alpha is exactly 0.
	/// </summary>
	public SpriteFadeInOut Black;

	/// <summary>
	/// Inspector values act as fallbacks, and each is replaced only if its file loads.
	/// </summary>
	public Sprite Splash1;
	public Sprite Splash2;
	public Sprite Splash3;

	private string Splash1File;
	private string Splash2File;
	private string Splash3File;

    public SpriteRenderer SplashSprites;

    private AsyncOperation async = null;

    private bool Completed = false;

	/// <summary>
	/// Seconds since the last switch was triggered, fade time included.
	/// </summary>
	private float Delay = 0;

    /// <summary>
    /// Cleared in Start, so the final step never waits; the retry branch in Update matters only
    /// while this is true.
    /// </summary>
    public bool LoadingMain = true;


    public int SplashNow = 1;

    // Use this for initialization
    void Start()
    {
        Splash1File = Application.streamingAssetsPath + "/splash1.jpg";
        Splash2File = Application.streamingAssetsPath + "/splash2.jpg";
        Splash3File = Application.streamingAssetsPath + "/splash3.jpg";

        // A loader whose path is a plain file never yields, so it completes inside this
        // StartCoroutine call; a URL path finishes on a later frame.
        StartCoroutine("LoadSplash1");
        StartCoroutine("LoadSplash2");
        StartCoroutine("LoadSplash3");

        Black.gameObject.SetActive(true);
        Black.FadeOut();

        LoadingMain = false;
        StartCoroutine (LoadSplash ());
    }

    IEnumerator LoadSplash1()
    {
        // Paths containing :// are read through WWW, and others straight from disk; a missing file
        // leaves the inspector sprite.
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
            // The 2x2 size is only a starting size; LoadImage resizes the texture to the image.
            Texture2D _tex = new Texture2D(2, 2);
            if (File.Exists(Splash1File))
            {
                _tex.LoadImage(File.ReadAllBytes(Splash1File));
                Splash1 = Sprite.Create(_tex, new Rect(0, 0, _tex.width, _tex.height), new Vector2(0.5f, 0.5f));
            }
        }

        // Splash1 is the first image shown, so it goes on screen as soon as its load ends, keeping
        // the inspector value if loading failed.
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

                        // Example: with all three images, SplashNow goes to 2, then 3, then 4, and
                        // 4 falls through to the final branch.
                        SplashNow = SplashNow + 1;
                        // A missing second image is skipped, so the third still shows.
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
		                        // Retries about half a second later, once Delay passes 4 again.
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
                    // Setting 4 makes the next frame's addition pass the threshold.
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
        // Lets the held scene load complete and activate.
        async.allowSceneActivation = true;
    }

    public bool PodeSair = false;

    IEnumerator LoadSplash()
    {
        // With activation held back, the yield below does not end until GoToMenu allows it.
        async = Application.LoadLevelAsync("loading");
        async.allowSceneActivation = false;

        yield return async;

        PodeSair = true;
    }
}
