/*
 * Shows one "+value" reward on the level-completed form and flies it to the gold or gem label.
 * Spawn takes an item from the "BoardItems" pool and calls Play, which picks the sprite, starts
 * the tweens and plays a sound. The move tween ends in Completed, which despawns the item, plays
 * the arrival sound and updates the form.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class CoinBonusLevelCompleted : MonoBehaviour
{
    public int Value;

    public TMPro.TextMeshPro label;
	public tk2dSprite Sprite;
	
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
        
	}
	
	void OnSpawned()
	{
		gameObject.transform.localScale = Vector3.zero;
	}
	
	void OnDespawned()
	{

    }
	
	public static void Spawn(int _value, Vector3 _pos,string sprite)
	{
        CoinBonusLevelCompleted CoinComplete = PoolManager.Pools["BoardItems"].Spawn("CoinBonusLevelCompleted", _pos, Quaternion.identity).GetComponent<CoinBonusLevelCompleted>();
        CoinComplete.Play(_value,sprite);
    }
	
	void Play(int value,string sprite)
	{
		Value = value;
		
		gameObject.transform.localScale = Vector3.zero;
		
		label.gameObject.transform.localScale = Vector3.one;
		label.text = "+" + Value;
		
		// The label grows over 0.5 s and rises 100 units between 0.3 s and 0.8 s. At 1.2 s it
		// shrinks while moving, so Completed runs at 1.7 s.
		this.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        this.transform.DOLocalMoveY(100, 0.5f).SetDelay(0.3f).SetRelative();
        this.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).SetDelay(1.2f);

        // Any string other than "gem" shows the single coin image.
        Sprite.SetSprite(sprite == "gem" ? "gem" : "coin_single");

        // Only "gold" targets the gold label; every other string, "gem" included, targets the gem
        // label.
        if (sprite=="gold")
            transform.DOMove(Utils.Translate(formLevelCompleted.instance.lbLevelGold.transform.position, -50, 0, 0), 0.5f, false).SetDelay(1.2f).OnComplete(Completed);
        else
            transform.DOMove(Utils.Translate(formLevelCompleted.instance.lbLevelGem.transform.position, -50, 0, 0), 0.5f, false).SetDelay(1.2f).OnComplete(Completed);

        // The sound follows the sprite actually set, not the string that was passed in.
        MasterAudio.PlaySound(Sprite.CurrentSprite.name=="gem" ? "sfx_gem": "sfx_coin");
    }
	
	void Completed()
	{
		PoolManager.Pools["BoardItems"].Despawn(this.transform);

        MasterAudio.PlaySound(Sprite.CurrentSprite.name == "gem" ? "sfx_gem" : "sfx_coin_get");

        // A gem replaces the gem label's text with this value, while gold adds the value to the
        // form's Gold total.
        if (Sprite.CurrentSprite.name == "gem")
        {
            formLevelCompleted.instance.lbLevelGem.text = "x " + Value;
        }
        else
        {
            formLevelCompleted.instance.Gold+= Value;
        }
    }
}
