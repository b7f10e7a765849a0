/*
 * Plays a pooled weed animation over a board token. Spawn places the effect at the token, and Init
 * hides and blocks the token, hooks Completed to the end of the clip, and plays the clip with a
 * sound. When the clip ends, Completed shows and unblocks the token, fades it in and despawns the
 * effect.
 */
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;

public class WeedCreate : MonoBehaviour
{
	public tk2dSpriteAnimator WeedAnim;
	public Token Token;
	
	// Use this for initialization
	private void Awake()
	{
		WeedAnim = this.gameObject.GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
	
	public static void Spawn(Token token)
	{
		WeedCreate fx = PoolManager.Pools["BoardItems"].Spawn("WeedCreate", token.gameObject.transform.position, Quaternion.identity).GetComponent<WeedCreate>();
		fx.Init(token);
	}
	
	void Init(Token token)
	{
		this.Token = token;
		this.Token.Blocked = true;
		this.Token.gameObject.SetActive(false);
		// Plain assignment replaces any earlier handler, so reusing the effect from the pool does
		// not stack callbacks.
		WeedAnim.AnimationCompleted = Completed;
		WeedAnim.Play();

        MasterAudio.PlaySound("sfx_leaves");
	}
	
	void Completed(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		this.Token.gameObject.SetActive(true);
		this.Token.Blocked = false;
		this.Token.FadeInOutEffect.FadeIn(true);
		PoolManager.Pools["BoardItems"].Despawn(this.transform);
	}
}
