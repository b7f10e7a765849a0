/*
 * Shows and hides a UI panel with a DOTween scale or slide effect and a menu sound, and keeps a
 * static registry of every live panel. Awake records the resting position and registers the panel,
 * and OnDestroy unregisters it. Show and Hide each cancel the other's running tween before
 * starting their own, and Hide deactivates the object from a coroutine once its tween ends. A
 * non-Padrao panel that is shown becomes interfaceVisible. UpdateInterfaces reads that static to
 * hide other panels when the held one is exclusive, or to reshow the Padrao panels when no panel
 * is held.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using DG.Tweening.Core.Easing;
using UnityEngine;

public class GardenInterface : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// When the panel held in interfaceVisible has this set, UpdateInterfaces hides every other
    /// registered panel.
    /// </summary>
    public bool ExclusiveOnScreen = false;
    private bool JaMostrouAlgumaVez = false;
    public GardenInterfaceEffect Effect = GardenInterfaceEffect.Pop;

    /// <summary>
    /// Resting world position, captured in Awake; slide effects start from or end at offsets of
    /// SlideSize from it.
    /// </summary>
    public Vector3 OriginalPosition;

    /// <summary>
    /// Padrao panels never claim interfaceVisible when shown, and UpdateInterfaces shows them
    /// whenever no panel holds it.
    /// </summary>
    public bool Padrao = false;

    /// <summary>
    /// Slide distance: Show offsets the panel by it before tweening back, and Hide tweens to
    /// OriginalPosition plus or minus it.
    /// </summary>
    public int SlideSize = 300;
    public bool Visible = false;
    /// <summary>
    /// The non-Padrao panel shown last; Hide or OnDisable of that panel resets it to null.
    /// </summary>
    public static GardenInterface interfaceVisible { get; set; }
    #endregion

    #region Methods
    /// <summary>
    /// Every GardenInterface that has run Awake and not yet been destroyed, in Awake order.
    /// </summary>
    public static List<GardenInterface> interfaceList = new List<GardenInterface>();

    private void Awake()
    {
        OriginalPosition = transform.position;
        JaMostrouAlgumaVez = true;
        interfaceList.Add(this);
    }

    public void OnDestroy()
    {
        interfaceList.Remove(this);
    }

    public static void UpdateInterfaces()
    {
        for (var i = 0; i < interfaceList.Count; i++)
        {
            var g = interfaceList[i];

            // Example: with an exclusive panel A held, every other panel B gets Hide(0.1f); A
            // itself is skipped, and Hide returns early for panels already hidden.
            if (interfaceVisible != null && interfaceVisible != g && interfaceVisible.ExclusiveOnScreen)
                g.Hide(0.1f);

            if (interfaceVisible == null)
                if (g.Padrao)
                    g.Show();
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Runs when the coroutine from Hide deactivates the object, so a panel disabled by any route
    /// is treated as hidden and releases interfaceVisible.
    /// </summary>
    public void OnDisable()
    {
        Visible = false;
        if (interfaceVisible == this)
            interfaceVisible = null;
    }

    /// <summary>
    /// Delay is the number of seconds before the entrance tween starts; OnlyShow and SlideTop
    /// ignore it.
    /// </summary>
    public void Show(float Delay = 0.2f)
    {
        if (Visible)
            return;

        // A Hide still under way (its tween and delayed deactivation) is cancelled first.
        StopAllCoroutines();
        DOTween.Kill(transform);
        // Activation and full scale come first so every effect starts from an active, unscaled
        // object; Pop then drops the scale to zero.
        gameObject.SetActive(true);
        gameObject.transform.localScale = Vector3.one;

        switch (Effect)
        {
            case GardenInterfaceEffect.OnlyShow:
                gameObject.transform.position = OriginalPosition;
                break;
            case GardenInterfaceEffect.Pop:
                gameObject.transform.localScale = Vector3.zero;
                transform.DOScale(Vector3.one, 0.5f).SetDelay(Delay).SetEase(Ease.OutBack);
                break;
            case GardenInterfaceEffect.SlideLeft:
                // The Translate below pushes the panel SlideSize to the left, and this tween
                // brings its x back to OriginalPosition.x.
                transform.DOMoveX(OriginalPosition.x, 0.5f).SetDelay(Delay).SetEase(Ease.OutSine);
                gameObject.transform.Translate(-SlideSize, 0, 0);
                break;
            // SlideTop has no motion: the panel appears where it already is.
            case GardenInterfaceEffect.SlideTop:
                break;
            case GardenInterfaceEffect.SlideDown:
                transform.DOMoveY(OriginalPosition.y, 0.5f).SetDelay(Delay).SetEase(Ease.OutSine);
                gameObject.transform.Translate(0, -SlideSize, 0);
                break;
            case GardenInterfaceEffect.SlideRight:
                transform.DOMoveX(OriginalPosition.x, 0.5f).SetDelay(Delay).SetEase(Ease.OutSine);
                gameObject.transform.Translate(SlideSize, 0, 0);
                break;
            default:
                // Reached only by an Effect value not listed above; the panel is then already
                // active, but Visible stays false.
                throw new ArgumentOutOfRangeException();
        }

        Visible = true;

        MasterAudio.PlaySound("sfx_menu_in");

        // Padrao panels leave interfaceVisible untouched, so they never trigger exclusive hiding
        // or block their own reshow.
        if (!Padrao)
            interfaceVisible = this;
    }

    public void Hide(float Delay = 0.1f)
    {
        // Se estava reservado como esta sendo mostrado, está deixando de ser
        if (interfaceVisible == this)
            interfaceVisible = null;

        // Because this check follows the release above, a panel that is already hidden still gives
        // up interfaceVisible.
        if (!Visible)
            return;

        Visible = false;
        // The object must be active so the coroutine below can run; it is deactivated after the
        // tween ends at 0.5 + Delay seconds. A Show tween still under way is cancelled first.
        DOTween.Kill(transform);
        gameObject.SetActive(true);

        switch (Effect)
        {
            case GardenInterfaceEffect.OnlyShow:
                // OnlyShow and SlideTop have no exit tween and are deactivated after Delay alone.
                StartCoroutine(DelayedSetActive(gameObject, Delay));
                break;
            case GardenInterfaceEffect.Pop:
                transform.DOScale(Vector3.zero, 0.5f).SetDelay(Delay).SetEase(Ease.InBack);
                // Example: with the default Delay of 0.1, the scale reaches zero and the object is
                // deactivated 0.6 seconds after the call.
                StartCoroutine(DelayedSetActive(gameObject, 0.5f + Delay));
                break;
            case GardenInterfaceEffect.SlideLeft:
                // Each slide exits toward the side it entered from: SlideLeft leaves to the left,
                // SlideRight to the right, SlideDown downward.
                transform.DOMoveX(OriginalPosition.x - SlideSize, 0.5f).SetDelay(Delay).SetEase(Ease.InSine);
                StartCoroutine(DelayedSetActive(gameObject, 0.5f + Delay));
                break;
            case GardenInterfaceEffect.SlideTop:
                StartCoroutine(DelayedSetActive(gameObject, Delay));
                break;
            case GardenInterfaceEffect.SlideDown:
                transform.DOMoveY(OriginalPosition.y - SlideSize, 0.5f).SetDelay(Delay).SetEase(Ease.InSine);
                StartCoroutine(DelayedSetActive(gameObject, 0.5f + Delay));
                break;
            case GardenInterfaceEffect.SlideRight:
                transform.DOMoveX(OriginalPosition.x + SlideSize, 0.5f).SetDelay(Delay).SetEase(Ease.InSine);
                StartCoroutine(DelayedSetActive(gameObject, 0.5f + Delay));
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        MasterAudio.PlaySound("sfx_menu_out");
    }

    /// <summary>
    /// WaitForSeconds counts scaled time; the parameter hides the component's own gameObject
    /// property.
    /// </summary>
    private IEnumerator DelayedSetActive(GameObject gameObject, float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
    #endregion
}
