using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using BitStrap;
using DarkTonic.MasterAudio;
using ArabicSupport;
using I2.Loc;
#if UNITY_ANALYTICS
using UnityEngine.Analytics;
#endif

public class Level : MonoBehaviour {
	public GameObject btBackToEditor;
	// Use this for initialization
	void Start () {


		Utils.CheckAndCloseModals();
		
		btBackToEditor.gameObject.SetActive(BoardEditor.Running);
		BoardSaveLoad.Load(CurrentLevel());

		Board.board.BoardCamera.enabled = false;

		Board.board.StartBoard();
		Board.board.StartGame();

		Board.board.Objectives.Start();
		LevelObjectives.instance.UpdateObjectives();

		LevelInterface.instance.BlackLevelStart.gameObject.SetActive(true);
		LevelInterface.instance.BlackLevelStart._sprite.color = new Color(0,0,0,0);
		Invoke("FadeInBlack",3f);

		LevelInterface.instance.LabelClickToStart.transform.localScale = Vector3.zero;
		LevelInterface.instance.LabelClickToStart.transform.DOScale(Vector3.one,0.5f).SetEase(Ease.OutBounce).SetDelay(3f);

		MasterAudio.PlaySound("sfx_menu_in",1,null,3);

		Main.main.SetBlockedUITickCount(4f);

		CoinBonus.CoinList.Clear();
		#if UNITY_ANALYTICS
		Analytics.CustomEvent("LevelStarted "+Main.main.player.Level, new Dictionary<string, object>
			{
				{ "GameTime", Main.main.player.GameTime }
			});
		#endif
		
	}

    public void FadeInBlack()
	{
		LevelInterface.instance.BlackLevelStart.FadeIn();
	}

	public void FadeOutBlack()
	{
		if(Main.main.BlockedUITickCount<=0)
		{
			CancelInvoke("FadeInBlack");
			StopCoroutine("FadeInBlack");
			
			MasterAudio.PlaySound("sfx_menu_out",1,null,0);
			LevelInterface.instance.BlackLevelStart.GetComponent<Collider>().enabled = false;
			LevelInterface.instance.BlackLevelStart.FadeOut();
			LevelInterface.instance.LabelClickToStart.transform.DOLocalMoveX(LevelInterface.instance.LabelClickToStart.transform.localPosition.x-1000,0.5f).SetEase(Ease.InBack).OnComplete(DisableBlack);
		}
	}
	public void DisableBlack()
	{
		LevelInterface.instance.BlackLevelStart.gameObject.SetActive(false);
	}

	int CurrentLevel()
	{
		int l = Main.main.player.Level;

		while(l>132)
		{
			l-=132;
		}

		return l;
	}

	void Update () {
		if(Main.main.MainConfig.CheatMode)
		{
			Board.board.Statistics.LevelGem = Board.board.Statistics.EarthGem*10;

			if(Input.GetKeyUp("n"))
			{
				Board.board.Skip();
			}
		}
	}

	public void BackToEditor()
	{
		if (BoardEditor.Running)
		{
			Application.LoadLevel("editor");
		}
		else
		{
			Main.main.player.Level++;
			Main.main.player.Coin+=(int)formLevelCompleted.instance.Gold;
			Main.main.player.Gem+=Board.board.Statistics.RewardsGem;
			Main.main.player.XPToReceive+=50;
			Main.main.Save();
			Loading.instance.LoadLevel("garden",LoadingStyle.ScreenLoading);
		}
	}
}
