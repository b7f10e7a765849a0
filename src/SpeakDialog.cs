/*
 * Reveals a TextMeshPro line over one second, like typing, after a countdown, and pops its dialog
 * box open with a DOTween scale.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class SpeakDialog : MonoBehaviour 
{
	public TextMeshPro Label;
	public int TextSize;
    public float delay;
    public GameObject Dialog;
    public bool AutoPlay = false;

    public string text
    {
        get
        {
            return Label.text;
        }
        set
        {
            SetText(value);
        }
    }

	/// <summary>
	/// Fraction of the text shown, from 0 to 1, not a count; Update turns it into
	/// Label.maxVisibleCharacters.
	/// </summary>
	public float maxVisibleCharacters = -1;

	// Use this for initialization
	void Start ()
	{
        if (AutoPlay)
        {
            SetText(Label.text, delay);
        }
	}

	// Update is called once per frame
	void Update () 
	{
        delay = delay - Time.deltaTime;
        if (delay <= 0f)
        {
            // Example: for 40 characters, 0.5 seconds into the reveal shows 20.
            maxVisibleCharacters = Mathf.Clamp(maxVisibleCharacters + Time.deltaTime, 0, 1);
            Label.maxVisibleCharacters = (int)Mathf.Lerp(0, TextSize, maxVisibleCharacters);
        }
	}

    public void SetText(string _text, float _delay = 0.6f)
    {
        delay = _delay;
        Label.text = _text;
        Label.maxVisibleCharacters = 0;
        TextSize = _text.Length;
        maxVisibleCharacters = 0;
        Dialog.gameObject.transform.localScale = Vector3.zero;
        Dialog.transform.DOScale(Vector3.one, .5f).SetDelay(.5f).SetEase(Ease.OutBack);
    }

    public void Close()
    {
        Dialog.transform.DOScale(Vector3.zero, .5f).SetEase(Ease.InBack);
    }
}
