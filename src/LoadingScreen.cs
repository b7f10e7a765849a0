/*
 * LoadingScreen plays the opening sequence and then loads the main menu behind it. Start fades out
 * the black cover and rocks the bat sprite. It moves the bar and logo off screen, then fades the
 * TorraVio sprite in and out. Once that fade ends, the bar and logo slide back, and only after the
 * bar is back does LoadLevelWithProgress begin. That coroutine loads the menu scene additively
 * with activation held, drawing the bar and stepping the hint text. When the bar is full it sets
 * LoadingCompleted. Update then waits for a mouse press to let the menu scene activate.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using System;
using DarkTonic.MasterAudio;

public class LoadingScreen : MonoBehaviour {
    public static LoadingScreen instance;
    public static string LevelToLoad = string.Empty;

	public SpriteFadeInOut Black;
	public tk2dSlicedSprite FillBarr;
	public TMPro.TextMeshPro labelLoading;
	public TMPro.TextMeshPro labelHint;
	public bool LoadingCompleted;
	public GameObject LoadingBar;
	public GameObject Logo;
	AsyncOperation async;
    public SpriteRenderer TorraVio;
    public GameObject BatSprite;
    public void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
		Black.gameObject.SetActive(true);
		Black.FadeOut();
		FillBarr.dimensions = new Vector2(50f,48f);
		
		Main.main.FinishLoading();
		
		BatSprite.transform.localEulerAngles = new Vector3(0f, 0f, -5f);
		// Rocks the bat between -5 and 5 degrees; a loop count of -1 with Yoyo repeats forever,
		// reversing every 3 s.
		BatSprite.transform.DOLocalRotate(new Vector3(0f, 0f, 5f), 3).SetEase(DG.Tweening.Ease.InOutBack).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
		
		// The bar goes 200 down and the logo 500 up, so the relative tweens run after the fade can
		// move them back by the same amounts.
		LoadingBar.transform.Translate(0, -200, 0);
		Logo.transform.Translate(0, 500, 0);

        TorraVio.color = new Color(1f, 1f, 1f, 0f);

        DOTween.ToAlpha(() => TorraVio.color, x => TorraVio.color = x, 1f, 1f);
        // Fades in over 1 s, holds, then starts fading out at 2.5 s over 0.5 s.
        DOTween.ToAlpha(() => TorraVio.color, x => TorraVio.color = x, 0f, 0.5f).SetDelay(2.5f).OnComplete(() =>
            {
                Logo.transform.DOLocalMoveY (-500f, 0.5f).SetRelative();
				// The load starts only after the bar is back in place, about 3.5 s after Start
				// (2.5 delay + 0.5 fade + 0.5 slide).
				LoadingBar.transform.DOLocalMoveY (200f, 0.5f).SetRelative().SetEase(Ease.OutBack).OnComplete(() => {
					StartCoroutine(LoadLevelWithProgress("mainmenu"));
                });
            }
        );
	}

    public IEnumerator LoadLevelWithProgress(string  nametoload)
    {
        Debug.Log ("Starting Async Loading of Main Menu...");

        // The additive load keeps this scene alive, so the screen stays until the click; progress
        // stops at 0.9 while activation is held.
        async = Application.LoadLevelAdditiveAsync(nametoload);
        async.allowSceneActivation = false;
		
		labelLoading.text = I2.Loc.LocalizationManager.GetTermTranslation("loading");
		// Integer Random.Range excludes the upper bound, so the term is tip1 to tip6.
		labelHint.text = I2.Loc.LocalizationManager.GetTermTranslation("tip" + UnityEngine.Random.Range(1,7));
        float fill = 0;
        while (fill < 0.9f)
        {
            if (fill < async.progress)
                fill += 0.01f;

            // The hint changes by quarter of fill: fill 0.6 shows loading3, and 0.8 shows
            // loading4.
            if (fill < 0.25f)
			{
				labelHint.text = I2.Loc.LocalizationManager.GetTermTranslation("loading1");
			}
            else if (fill < 0.5f)
			{
				labelHint.text = I2.Loc.LocalizationManager.GetTermTranslation("loading2");
			}
            else if (fill < 0.75f)
			{
				labelHint.text = I2.Loc.LocalizationManager.GetTermTranslation("loading3");
			}
            else
			{
				labelHint.text = I2.Loc.LocalizationManager.GetTermTranslation("loading4");
			}
            // Same width formula as Loading: fill 0.9 gives 50 + 250 × 1.0 = 300.
            FillBarr.dimensions = new Vector2(50f + (250f * (fill + 0.1f)), 48f);
            yield return new WaitForSeconds(0.01f);
        }
        FillBarr.dimensions = new Vector2(300f, 48f);

		// Set only once the bar shows full, so Update ignores clicks before then.
		LoadingCompleted = true;
		labelLoading.text = I2.Loc.LocalizationManager.GetTermTranslation("clicktocontinue");
		
		labelHint.transform.DOScale (Vector3.zero, 1f).SetEase (Ease.InElastic);

		MasterAudio.PlaySound ("sfx_menu_out");
        MainMenuBackground.instance.FlyBat();
		MasterAudio.PlaySound ("sfx_bat");
    }
	
	// Update is called once per frame
	void Update () {
        // GetMouseButton stays true while held, so clearing LoadingCompleted first limits this
        // branch to a single frame.
        if (LoadingCompleted && Input.GetMouseButton(0))
        {
			LoadingCompleted = false;
            // Lets the held main menu scene activate, and turns off this camera's AudioListener.
            async.allowSceneActivation = true;
            gameObject.GetComponent<Camera>().gameObject.GetComponent<AudioListener>().enabled = false;

			MasterAudio.PlaySound ("sfx_menu_out");
            LoadingBar.transform.DOLocalMoveY(-500, 0.5f).SetRelative().SetEase(Ease.InBack);

        }
    }
}
