/*
 * Fades a tk2d sprite in from zero to its authored alpha, or out to zero, over FadeTime, blocking
 * UI input while a fade runs and calling an optional one-shot callback at the end. Awake records
 * the authored alpha and makes the sprite invisible. FadeIn and FadeOut choose the direction
 * through status (1 in, 2 out, 0 idle), and Update advances it. Every enabled instance sits in a
 * static list so FadeOutAll can fade them all; finishing a fade-out deactivates the object, which
 * takes it off the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteFadeInOut : MonoBehaviour {

    public tk2dSprite _sprite;

    public static List<SpriteFadeInOut> SpriteListFadeInOut = new List<SpriteFadeInOut>();
    public float MaxAlpha;

    public float FadeTime = 1;

    private float FadeTickCount = 0;
    System.Action OnFadeIn;
    System.Action OnFadeOut;

    int status=0;

    void Awake()
    {

        _sprite = gameObject.GetComponent<tk2dSprite>();

        MaxAlpha = _sprite.color.a;

        _sprite.color = new Color(_sprite.color.r, _sprite.color.g, _sprite.color.b, 0);

        // Checked after zeroing, so a sprite authored fully transparent fades up to opaque.
        if (MaxAlpha == 0) {

            MaxAlpha = 1;
        }

    }

    void Start()
    {

        

    }

    void OnEnable()
    {
        SpriteListFadeInOut.Add(this);
    }
    void OnDisable()
    {
        SpriteListFadeInOut.Remove(this);
    }
    void Update()
    {

        if (status != 0)
        {

            if (Main.main)
            {
                // Called on every frame of a fade; the end of a fade sets BlockedUITickCount to
                // zero directly.
                Main.main.SetBlockedUITickCount(1);
            }

            FadeTickCount += Time.deltaTime;

            if (FadeTickCount > FadeTime)
            {
                // Clamping caps the lerp fraction at 1 and makes the completion check pass; with
                // FadeTime 1 and MaxAlpha 0.8, alpha is 0.2 after 0.25 s.
                FadeTickCount = FadeTime;
            }

            if (status == 1)
            {
                _sprite.color = new Color(_sprite.color.r, _sprite.color.g, _sprite.color.b, Mathf.Lerp(0, MaxAlpha, FadeTickCount / FadeTime));

                if (FadeTickCount >= FadeTime)
                {
                   status = 0;

                    if (Main.main)
                    {
                        Main.main.BlockedUITickCount = 0;
                    }
                    if (OnFadeIn != null)
                    {
                        // Cleared before it runs, so the callback can register a new one with
                        // another fade without that one being wiped.
                        System.Action onFadeIn = OnFadeIn;
                        OnFadeIn = null;
                        onFadeIn();
                    }
                }

            }
            if (status == 2)
            {
                _sprite.color = new Color(_sprite.color.r, _sprite.color.g, _sprite.color.b, Mathf.Lerp(MaxAlpha, 0, FadeTickCount / FadeTime));

                if (FadeTickCount >= FadeTime)
                {
                    status = 0;

                    if (Main.main)
                    {
						Main.main.BlockedUITickCount=0;
                    }

                    if (OnFadeOut != null)
                    {
                        System.Action onFadeOut = OnFadeOut;
                        OnFadeOut = null;
                        onFadeOut();
                    }

                    // Runs after OnFadeOut, so the callback still sees the object active;
                    // deactivating then drops it from the static list, unless the callback started
                    // a new fade.
                    if (status == 0)
                    {
                        gameObject.SetActive(false);
                    }
                }

            }
        }
    }

    public void FadeIn()
    {
        // Activated first so a first Awake reads the authored alpha before it is zeroed.
        gameObject.SetActive(true);
        _sprite = gameObject.GetComponent<tk2dSprite>();
        _sprite.color = new Color(_sprite.color.r, _sprite.color.g, _sprite.color.b, 0);
        FadeTickCount = 0;
        status = 1;
    }
    public void FadeOut()
    {
        gameObject.SetActive(true);
        // A fade-out always starts from MaxAlpha, whatever the current alpha is.
        _sprite.color = new Color(_sprite.color.r, _sprite.color.g, _sprite.color.b, MaxAlpha);
        FadeTickCount = 0;
        status = 2;
    }

    public static void FadeOutAll()
    {
        foreach (SpriteFadeInOut _item in SpriteListFadeInOut) {

            _item.FadeOut();
        }
    }

    public void FadeIn(System.Action exitNow)
    {
        // Plain FadeIn leaves OnFadeIn untouched, so a callback stored by an earlier call still
        // fires when the next fade-in ends.
        OnFadeIn = exitNow;
        FadeIn();
    }
    public void FadeOut(System.Action exitNow)
    {
        this.OnFadeOut = exitNow;
        FadeOut();
    }

}
