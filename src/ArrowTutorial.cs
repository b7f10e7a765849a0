/*
 * Bobs the object forever on an eased back-and-forth path between its starting local position and
 * that position offset by AnimX and AnimY, starting again from the start each time it is enabled.
 */
using UnityEngine;
using DG.Tweening;

public class ArrowTutorial : MonoBehaviour {
	public int AnimX, AnimY;
	public bool AutoHide = true;
	Vector3 OriginalPosition;
	Vector3 TargetPosition;
	bool Sobe;

	void Awake () {
		this.OriginalPosition = this.gameObject.transform.localPosition;
	}

	void OnEnable(){
		this.gameObject.transform.localPosition = this.OriginalPosition;
		Vector3 v = new Vector3 (OriginalPosition.x + AnimX, OriginalPosition.y + AnimY, OriginalPosition.z);
		this.transform.DOLocalMove(v, 1, false).SetEase(Ease.InOutSine).SetLoops(-1,LoopType.Yoyo);
	}

	void OnDisable(){
		this.gameObject.transform.localPosition = this.OriginalPosition;
		// Kills the looping tween on this transform, so enabling the object again does not stack a
		// second one.
		DG.Tweening.DOTween.Kill (this.transform);
	}
	
	// Update is called once per frame
	void Update () {

		
	}

	public void DisableNow(){
		this.gameObject.SetActive (false);
	}
}
