/*
 * Slides the object out by OffSet and back with half-second relative tweens; Visible stops
 * repeated calls in one direction from stacking moves.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins;


public class SomeAparece : MonoBehaviour {
	public Vector2 OffSet;
	public bool Visible = true;

	public void Some(){
		if (Visible) {
			transform.DOLocalMove(new Vector3 (OffSet.x, OffSet.y, 0), .5f, false).SetEase (Ease.InSine).SetRelative();
		}
		Visible = false;
	}
	public void Aparece(){
		if (!Visible) {
			// The negated OffSet, applied relatively, reverses the move that Some made.
			transform.DOLocalMove(new Vector3 (OffSet.x * -1, OffSet.y * -1, 0), .5f, false).SetEase (Ease.OutSine).SetRelative();	
		}
		Visible = true;
	}
}
