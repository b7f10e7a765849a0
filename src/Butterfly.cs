/*
 * Flies a pooled butterfly to an objective's icon; when the flight ends it credits that objective
 * and returns itself to the pool.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class Butterfly : MonoBehaviour
{


	public LevelObjective Destino;
	public Vector3 OriginalPosition;
		
	// Use this for initialization
	void Start ()
	{
	}

	public void OnSpawned ()
	{

	}

	public void SetDestino (LevelObjective destino)
	{
		


		Destino = destino;
		OriginalPosition = gameObject.transform.position;
		
		Destino = destino;

		gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
		// Over two seconds it moves to the target at depth -100 while it spins and grows to 1.5,
		// then shrinks to zero, so the pop and the credit come after the second second.
		transform.DOMove (new Vector3 (Destino.transform.position.x, Destino.transform.position.y, -100f), 2f).SetEase (Ease.InOutSine); 
		transform.DORotate (new Vector3(0f, 0f, 720f), 1f, RotateMode.FastBeyond360);
		transform.DOScale (new Vector3 (1.5f, 1.5f, 1.5f), 1f).SetEase (Ease.OutSine);
		transform.DOScale (Vector3.zero, 1f).SetEase (Ease.InSine).SetDelay(1).OnComplete (
			() => {
				MasterAudio.PlaySound ("sfx_bubble");
				kill ();
			}
			);
		
		
		
	}

	void kill ()
	{
		// Adds one completion to the destination objective and makes its icon glow.
		Destino.Objective.QtdeCompleted++;
		Destino.Glow ();
		PoolManager.Pools ["BoardItems"].Despawn (transform);
	}

	
	

	
}
