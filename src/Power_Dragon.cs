/*
 * Pooled fire effect that flies to a board tab, shrinks the tab's token and burns for AnimTempo
 * seconds. Update then stops the fire and, once ten or fewer particles remain, kills the token
 * unless the tab or token is held. It despawns itself when no particles remain.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class Power_Dragon : MonoBehaviour {

	public ParticleSystem Fire;
	public bool JaMatou;
	
	public float LerpValue;
	public Vector3 PowerPos;
	public BoardTab Tab;
	public float AnimTempo;
	private bool Matou;
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		if(!JaMatou)
		{
			LerpValue+=Time.deltaTime;
			if(LerpValue>=AnimTempo)
			{
				// With the default _tempo of 0.3, emission stops after 0.3 s of accumulated frame
				// time.
				Fire.Stop();
				JaMatou = true;
			}
		}
		else
		{
			// enquanto tiver particulas
			if(Fire.particleCount<=10 && Tab.Token!=null && Matou == false)
			{
				// mataria os botões
				if(Tab.QuebraSeTiverAlgo()==false && Tab.Token.CheckPreso()==false)
				{
					Tab.Token.Mata(false);
				}
				// codigo para matar o token
				Matou = true;
			}
			else
			{
				// quando acabar removeria da lista
				if(Fire.particleCount<=0)
				{
					PoolManager.Pools["BoardItems"].Despawn(this.transform);
				}				
			}
		}

	}

	public void SetToken(Vector3 _position, BoardTab _tab, bool _useSpline = true, float _tempo = 0.3f)
	{
		Tab = _tab;
		
		PowerPos = _position;
		if(_tab.Token!=null)
			_tab.Token.transform.DOScale(Vector3.zero,0.5f).SetEase(Ease.InBounce);
		AnimTempo = _tempo;
		transform.DOMove(_tab.transform.position,0.5f).SetEase(Ease.OutSine);
		_tab.FallBlockedTickCount = 1f;
		Fire.Play();
	}
		
	public void OnSpawned()
	{
		// Resetting the timer and both flags makes a reused pool instance run the whole sequence
		// again.
		LerpValue = 0;
		JaMatou = false;
		Matou = false;
	}

	public void OnDespawned()
	{
		
	}
}
