using UnityEngine;
using BitStrap;
using TMPro;
using DG.Tweening;
using DarkTonic.MasterAudio;
/// <summary>
/// Shows one goal counter; Value eases toward the remaining count so the number ticks down instead
/// of jumping.
/// </summary>
public class LevelObjective : MonoBehaviour {

	public BoardObjective Objective;
	public tk2dSprite ObjectiveSprite;
	public TextMeshPro label;
	public GameObject Completed;

	public float Value;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		int _qtde = Objective.Qtde-Objective.QtdeCompleted;
		if(Value>_qtde)
		{
			// Moves at most 20 units per second toward the remaining count and never overshoots
			// it; with a 0.02 s fixed step that is 0.4 per tick, so a drop of 4 takes about 0.2 s.
			Value = Mathf.Clamp(Value-Time.fixedDeltaTime*20,_qtde,Value);
		}
		if(Value<_qtde)
		{
			Value = Mathf.Clamp(Value+Time.fixedDeltaTime*20,Value,_qtde);
		}

		
		label.text = " x "+((int)Value);
		if(Value<0)
		{
			Value = 0;
			label.text = " x 0";
		}

		// The completed sound plays only on the tick the Completed marker goes from hidden to
		// shown, so it fires once per completion.
		if(Value<=0)
		{
			label.gameObject.SetActive(false);
			if(!Completed.gameObject.activeSelf)
			{
				MasterAudio.PlaySound("sfx_objective_completed");
			}
			Completed.gameObject.SetActive(true);
		}
		else
		{
			label.gameObject.SetActive(true);
			Completed.gameObject.SetActive(false);
		}
	}

	public void Set(string spriteId, BoardObjective _objective)
	{
		Objective = _objective;
		_objective.LevelObjective = this;
		ObjectiveSprite.SetSprite(spriteId);
		Value = Objective.Qtde-Objective.QtdeCompleted;
	}

	public void Glow()
	{
		// Skips while any tween is running on this object, so repeated hits don't stack scale
		// tweens; the two yoyo loops return the icon to its own scale (0.75 when shrunk).
		if(!DOTween.IsTweening(transform))
		{
			transform.DOScale(transform.localScale*1.1f,0.3f).SetEase(Ease.InOutBounce).SetLoops(2,LoopType.Yoyo);
		}
	}
}
