using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AutoShuffle: MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void Show()
	{
		gameObject.transform.position = new Vector3 (-1200f,0,0);
		gameObject.SetActive (true);
		transform.DOMoveX (0, 1f).SetEase(Ease.OutBack);
		// The delay counts from this call, so after its 1s entry the panel rests for only 1s.
		transform.DOMoveX (1200,1f).SetEase(Ease.InBack).SetDelay(2).OnComplete(Disable);
	}

	void Disable()
	{
		gameObject.SetActive(false);
	}
}
