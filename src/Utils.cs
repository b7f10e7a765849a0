/*
 * Manages a static stack of modal dialogs in ModalDialogs, most recent last, plus small string,
 * vector and time helpers. ShowDialog blocks UI input, registers the dialog and starts a coroutine
 * that hides the others, slides the dialog up into place and fades in its child named Black.
 * CloseDialog starts a coroutine that removes the dialog, re-shows the dialog now on top if it is
 * hidden, and slides the closed one down before deactivating it. These coroutines run on
 * Main.main, which must exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using PathologicalGames;
using System.Collections;
using Assets.SevenUtils.SkeletonAnimation;
using DG.Tweening;

public static class Utils {

    /// <summary>
    /// Invoked on every CloseDialog and never cleared here.
    /// </summary>
    public static System.Action OnClose;

    public static List<GameObject> ModalDialogs = new List<GameObject>();

    public static bool In(this string source, params string[] list)
    {
        if (null == source) throw new ArgumentNullException("source");
        // Ordinal and case-insensitive: "Yes".In("no", "YES") is true; a null source throws.
        return list.Contains(source, StringComparer.OrdinalIgnoreCase);
    }

    public static void ShowDialog(GameObject dialog, float Delay = 0f, float _BlockUITime = 1f, bool HideAll = true) {
        Main.main.SetBlockedUITickCount(_BlockUITime);

        if (dialog.GetComponent<UISaveOriginalPosition>() == null) {
            dialog.AddComponent<UISaveOriginalPosition>();
        }

        Main.main.StartCoroutine(ShowDialogWithBlack(dialog,Delay , HideAll));

        if (Delay>0) {
            Main.main.SetBlockedUITickCount(Delay);    
        }
        
        

        // Added at once, before any Delay passes, so CanShowDialog turns false immediately;
        // showing a dialog that is already listed keeps a single entry.
        if (!ModalDialogs.Contains(dialog))
        {
            ModalDialogs.Add(dialog);
        }
        
        

    }
    
    public static void CloseDialog(GameObject dialog,float Delay=0f)
    {
        if (OnClose!=null) {
            OnClose();
        }

        Main.main.StartCoroutine(CloseDialogWithBlack(dialog, Main.main));
    }

    public static bool CanShowDialog() {

        // Null or hidden entries still count, as does a load in progress.
        return (ModalDialogs.Count == 0 && !Loading.instance.LoadingNow);

    }
    
    static IEnumerator ShowDialogWithBlack(GameObject dialog, float Delay=0, bool _HidelAll = true)
    {
        yield return new WaitForSeconds(Delay);

        if (_HidelAll)
        {
            // Every dialog already listed, including the one being shown, is hidden here; the one
            // being shown is reactivated just below.
            for (int i = ModalDialogs.Count - 1; i >= 0; i--)
            {
                GameObject _tempDialog = ModalDialogs[i];
                if (_tempDialog !=null) {
                    Transform _blackObject = _tempDialog.transform.Find("Black");

                    if (_blackObject)
                    {
                        _blackObject.GetComponent<Renderer>().enabled = false;
                    }

                    _tempDialog.SetActive(false);
                }
            }
        }

        dialog.SetActive(true);

        UISaveOriginalPosition _orinalpos = dialog.GetComponent<UISaveOriginalPosition>();

        if (_orinalpos != null) {
            _orinalpos.BackToOriginalPosition();
        }

        // Moved 1000 below its saved position, then tweened back up 1000 over 0.5 s, so it slides
        // in from below.
        dialog.transform.Translate(0, -1000, 0);
        MasterAudio.PlaySound("sfx_menu_in");
        dialog.transform.DOMove(new Vector3(dialog.transform.position.x, dialog.transform.position.y + 1000, dialog.transform.position.z), .5f).SetEase(Ease.InOutSine);

        FadeInBlack(dialog);

    }

    public static void FadeInBlack(GameObject dialog) {

        Transform _backBlack = dialog.transform.Find("Black");
        tk2dSprite black=null;
        if (_backBlack)
        {
            black = _backBlack.GetComponent<tk2dSprite>();
            _backBlack.GetComponent<Renderer>().enabled = true;
            black.color=new Color(black.color.r,black.color.g,black.color.b,0);
        }

        // The backdrop starts at alpha 0 and reaches 0.7 over 0.5 s after a 0.5 s wait, once the
        // slide has ended.
        if (black) { DOTween.ToAlpha(() => black.color, x => black.color = x, .7f, .5f).SetDelay(.5f); }
    }

    static IEnumerator CloseDialogWithBlack(GameObject dialog, MonoBehaviour sender, bool OpenDownDialog = true)
    {

        Main.main.SetBlockedUITickCount(1);
        // Runs before the first yield, so the entry is already gone when CloseDialog returns.
        ModalDialogs.Remove(dialog);

		if (OpenDownDialog) {
		
			if (ModalDialogs.Count > 0) {
			
				if (ModalDialogs[ModalDialogs.Count - 1] != null) {
				
					// Re-shown only if it is inactive, after 0.3 s, which also hides the rest
					// again.
					if (!ModalDialogs [ModalDialogs.Count - 1].gameObject.activeSelf) {

						sender.StartCoroutine(ShowDialogWithBlack(ModalDialogs [ModalDialogs.Count - 1], .3f, true));
		                
					}
		            
				} else {
				
					// A destroyed top entry is dropped without the one below it being re-shown.
					ModalDialogs.RemoveAt(ModalDialogs.Count - 1);

				}
		        
			}
		}


        Transform blackObject = dialog.transform.Find("Black");

        if (blackObject != null)
        {
            blackObject.GetComponent<Renderer>().enabled = false;
        }

        dialog.transform.DOMove(new Vector3(dialog.transform.position.x, dialog.transform.position.y - 1000, dialog.transform.position.z), .5f).SetEase(Ease.InExpo);
        MasterAudio.PlaySound("sfx_menu_out");

        yield return new WaitForSeconds(.5f);

        dialog.SetActive(false);

    }

    public static float PingPong(float aValue, float aMin, float aMax)
    {
        // Bounces between aMin and aMax: with 2 and 5, aValue 4 gives 4 and aValue 7 gives 3.
        return Mathf.PingPong(aValue, aMax - aMin) + aMin;
    }

    public static Vector3 Translate(this Vector3 _position, int _x, int _y, int _z)
    {
        return new Vector3(_position.x + _x, _position.y + _y, _position.z + _z);
    }
    

    public static void HideAllDialogs() {

        // Walks backwards because each close removes its dialog from the list before returning.
        for (int i = ModalDialogs.Count - 1; i >= 0; i--)
        {
            GameObject _tempDialog = ModalDialogs[i];
            CloseDialog(_tempDialog);
        }
    }

    public static IEnumerator FlipCards(GameObject BackCard, GameObject FrontCard, BuyCard BuyCardScript) {

        BuyCardScript.BaseInterface.GlowSprite.SetActive(false);

        while (FrontCard.transform.localScale.x > 0)
        {
            // At 8 per second, each half of the flip takes 0.125 s; y and z are forced to 1.
            FrontCard.transform.localScale = new Vector3(Mathf.Clamp(FrontCard.transform.localScale.x - Time.deltaTime * 8, 0, 1), 1, 1);
            yield return 0;
        }

        FrontCard.SetActive(false);
        BackCard.SetActive(true);

        BackCard.transform.localScale = new Vector3(0, 1, 1);
        while (BackCard.transform.localScale.x < 1)
        {
            BackCard.transform.localScale = new Vector3(Mathf.Clamp(BackCard.transform.localScale.x + Time.deltaTime * 8, 0, 1), 1, 1);
            yield return 0;
        }

    }

    public static string SecondsToTimeText(int Seconds) {

        TimeSpan _time = TimeSpan.FromSeconds(Seconds);

        // Hours is the 0-23 component, so whole days drop out: 90000 gives 01h:00m:00s, 3725 gives
        // 01h:02m:05s, 120 gives 02m and 45 gives 45s.
        if (_time.Hours>0)
        {
            return String.Format("{0:D2}h:{1:D2}m:{2:D2}s", _time.Hours,_time.Minutes, _time.Seconds);
        }
        else if(_time.Minutes>0)
        {
            if (_time.Seconds > 0)
            {
                return String.Format("{0:D2}m:{1:D2}s", _time.Minutes, _time.Seconds);
            }
            else {
                return String.Format("{0:D2}m", _time.Minutes);
            }

        }
        return String.Format("{0:D2}s", _time.Seconds);

         
    }

    public static int VisibleDialogs() {
        
        int _return=0;
        
         for (int i = 0; i < ModalDialogs.Count; i++)
        {
            GameObject _tempDialog = ModalDialogs[i];
            if (_tempDialog != null && _tempDialog.activeSelf) {
                _return ++;
            }
        }
         return _return;
    }

    public static void CheckAndCloseModals() {
        
        // Hides and unregisters every dialog at once, with no animation and no OnClose call.
        for (int i = ModalDialogs.Count - 1; i >= 0; i--)
        {
            GameObject _item = ModalDialogs[i];

            if (_item !=null) {
                _item.gameObject.SetActive(false);
            }

            ModalDialogs.RemoveAt(i);
        }
        
    }
}
