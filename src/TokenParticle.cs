/*
 * Flying icon sent from a board position to a LevelObjective row, which counts one unit of that
 * objective as done when it lands.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class TokenParticle : MonoBehaviour {

	public LevelObjective Destino;
	public Vector3 OriginalPosition;

	public bool Dead;
	public tk2dSprite Sprite;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	}

	public void SetDestino(LevelObjective destino, string _sprite) {
		OriginalPosition = this.gameObject.transform.position;
		Destino = destino;
		this.gameObject.transform.localScale = Vector3.one;

		Sprite.SetSprite (_sprite);

		Sprite.color = new Color(1,1,1,0);
		// seta o alpha
		DOTween.ToAlpha(()=> Sprite.color, x=> Sprite.color = x, 1f,0.2f);

		// A Catmull-Rom path through a random midpoint to the row at z -100 runs for 0.8 s,
		// alongside the scale, fade and spin tweens.
		transform.DOPath( new Vector3[]{gameObject.transform.position,
			new Vector3(gameObject.transform.position.x + Random.Range(-100,100), gameObject.transform.position.y + Random.Range(0,-100),-100),new Vector3(Destino.transform.position.x,Destino.transform.position.y,-100)}
		,0.8f,PathType.CatmullRom).SetEase(Ease.InOutSine);
		// The end of this scale-down, not of the path, calls Completed, and both last 0.8 s.
		transform.DOScale(Vector3.zero,0.8f).SetEase(Ease.InSine).OnComplete(Completed);
		// The fade-out starts at 0.6 s, so alpha reaches zero as the 0.8 s flight ends.
		DOTween.ToAlpha(()=> Sprite.color, x=> Sprite.color = x, 0f,0.2f).SetDelay(0.6f);
		this.transform.DORotate(new Vector3(0,0,360),0.8f,RotateMode.FastBeyond360).SetRelative();
	}

	private void Completed()
	{
		Dead = true;
		// Raising QtdeCompleted lowers the remaining count, which LevelObjective eases its label
		// toward.
		Destino.Objective.QtdeCompleted+=1;
		Destino.Glow();
		DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx-powerup-fill");
		PoolManager.Pools["BoardItems"].Despawn(this.transform);
	}

	public void OnSpawned()
	{
		Dead = false;
	}
}
