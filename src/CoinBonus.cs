/*
 * Batches coin rewards into one floating coin label. Spawn adds a value to a static pending total,
 * stores the position and resets a shared timer. UpdateCoins advances that timer by the frame time
 * and takes one coin from the "BoardItems" pool once 0.1 s has passed with something pending. Play
 * then pops the coin up, lifts it and flies it into the interface's reward coin, where Completed
 * credits the value and despawns it.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using PathologicalGames;
using System.Collections.Generic;
using UnityEngine;

public class CoinBonus : MonoBehaviour
{
	public static float SpawnTime;
	public static int CoinToSpawnValue;
	public static Vector3 PositionToSpawn;

	public int Value;
    public TMPro.TextMeshPro label;
	
	public static List<CoinBonus> CoinList = new List<CoinBonus>();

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

		CoinList.Add(this);
	}
	
	void OnDespawned()
	{
		CoinList.Remove(this);
	}
	
	public static void Spawn(int _value, Vector3 _pos)
	{
		// Values from calls made within 0.1 s of each other add up: Spawn(5) then Spawn(3) shows a
		// single "+8" at the second position.
		CoinBonus.CoinToSpawnValue += _value;
		
		PositionToSpawn = _pos;
		
		SpawnTime = 0;
	}
	
	public static void UpdateCoins()
	{
		SpawnTime += Time.deltaTime;
		
		// This fires only after 0.1 s without a new Spawn call, and only when a value is pending.
		if (SpawnTime > .1f && CoinToSpawnValue>0)
		{
			CoinBonus Coin = PoolManager.Pools["BoardItems"].Spawn("CoinBonus", CoinBonus.PositionToSpawn, Quaternion.identity).GetComponent<CoinBonus>();
			Coin.Play(CoinToSpawnValue);
			// Clearing the total keeps the next frame from spawning a second coin for the same
			// value.
			CoinBonus.CoinToSpawnValue = 0;
			SpawnTime = 0;
		}
	}
	
	void Play(int value)
	{
		Value = value;
		
		gameObject.transform.localScale = Vector3.zero;
		
		label.gameObject.transform.localScale = Vector3.one;
		label.text = "+"+Value;
		
		this.transform.DOScale(Vector3.one, .5f).SetEase(Ease.OutBack);
		this.transform.DOLocalMoveY(50, 2f).SetDelay (0.3f).SetRelative();
		// The coin grows over 0.5 s and rises 50 units from 0.3 s to 2.3 s. At 2.8 s it shrinks
		// and flies at the same time, so Completed runs at 3.3 s.
		this.transform.DOScale(Vector3.zero, .5f).SetEase(Ease.InBack).SetDelay (2.8f);
		transform.DOMove(LevelInterface.instance.RewardCoin.transform.position, 0.5f, false).SetDelay(2.8f).OnComplete(Completed);

        MasterAudio.PlaySound("sfx_coin");
    }
	
	void Completed()
	{
		// The statistic is credited only when the coin arrives, not when it spawns.
		Board.board.Statistics.RewardsCoin += Value;
		
		PoolManager.Pools["BoardItems"].Despawn(this.transform);

        MasterAudio.PlaySound("sfx_coin_get");
	}
}
