/*
 * Tutorial dialog that shows a text spoken by Jack or the Princess; it opens after an optional
 * delay and closes with a short text animation.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public SpeakDialog labelTutorialText;

    public GameObject Jack;
    public GameObject Princess;

    // Use this for initialization
    void Start()
    {

    }

    void Close(tk2dUIItem obj)
    {
        // Clicks are ignored while the UI is blocked or the text is still tweening.
        if (Main.main.BlockedUITickCount > 0) return;
        if (DOTween.IsTweening(labelTutorialText)) return;

        labelTutorialText.Close();

        // The dialog closes 0.5 s later so the text's close animation can play, and the UI stays
        // blocked for those same 0.5 s.
        Invoke("CloseNow", 0.5f);
        Main.main.BlockedUITickCount = 0.5f;
    }

    public void CloseNow()
    {
        Utils.CloseDialog(gameObject, 0);
    }

    void Update()
    {

    }

    public void Show(string _Text, TutorialPerson _person, float _delay = 0)
    {
        labelTutorialText.text = _Text;

        Jack.gameObject.SetActive(false);
        Princess.gameObject.SetActive(false);

        // Both characters are hidden first, so only the matching one shows; a value matching
        // neither case leaves both hidden.
        switch (_person)
        {
            case TutorialPerson.Jack:
                Jack.gameObject.SetActive(true);
                break;
            case TutorialPerson.Princess:
                Princess.gameObject.SetActive(true);
                break;
        }

        // Run on Main.main rather than on this component, so the coroutine does not need this
        // dialog's GameObject to be active.
        Main.main.StartCoroutine(ShowDialog(_delay));
    }

    public System.Collections.IEnumerator ShowDialog(float _delay)
    {
        // Blocks UI input for the delay, then shows the dialog.
        Main.main.SetBlockedUITickCount(_delay);
        yield return new WaitForSeconds(_delay);
        
        Utils.ShowDialog(gameObject, 0, 1);
    }
}
