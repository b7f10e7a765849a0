/*
 * Defines the price and unlock data of a buyable item and the component that registers each placed
 * item in a shared list and runs its purchase. Buying starts in Buy, which requests a free
 * gardener with BuyFinish and BuyCancel as callbacks. BuyFinish asks the player to pay, and a
 * successful payment runs BuyWithGardener, which places the item and sends the gardener to it.
 * Items marked Loaded are placed in Start instead and skip the purchase.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Analytics;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using System.Xml.Serialization;

[Serializable]
public class CSpriteInfoUnlock
{
	public int XPLevelToUnlock = 0;
	public bool Unlocked = true;
}

[Serializable]
public class CSpriteInfo
{
    public string Category;
    public int QtdeMaxima = 10;

    public int MaxQtde = 0;
    public int PriceCoin = 0;
    public int PriceGem = 0;
    public CSpriteInfoUnlock UnlockInfo = null;

    /// <summary>
    /// The gem price wins whenever it is above zero: PriceCoin 50 with PriceGem 3 gives 3, and with
    /// both at zero the result is 0.
    /// </summary>
    public float PriceValue
    {
        get
        {
            if (PriceGem > 0)
            {
                return PriceGem;
            }
            else
            {
                return PriceCoin;
            }
        }
    }

    /// <summary>
    /// Uses the same test as PriceValue so value and currency always agree; PriceGem 0 reports the
    /// coin currency.
    /// </summary>
    public string PriceCurrency
    {
        get
        {
            if (PriceGem > 0)
            {
                return "gem";
            }
            else
            {
                return "micro_coin_price";
            }
        }
    }
}

public class CSprite : BaseSprite
{
	public CSpriteInfo Data;
    public static bool TemFountain = false;

    public static CSpriteList CSpriteList = new CSpriteList();
	
	internal void Awake()
	{
		base.Awake();
		SaveData.TimeStarted = GameEconomy.CurrentTime;
		// Completion time is fixed at creation as the current game time plus TimeToBuild seconds.
		SaveData.TimeWillComplete = GameEconomy.CurrentTime.AddSeconds(Information.TimeToBuild);	
        name = MyName;
	}
	
	void Start()
	{
		if (Status == SpriteStatus.Loaded) 
		{
			Place(false);
			Status = SpriteStatus.Placed;
		}		
	}
		
	public void Loaded()
	{
		Status = SpriteStatus.Loaded;
		Flip(0, true);
	}
	
	public override void Update()
	{
		if (referenceSprite) return;
		base.Update();
	}

	internal override bool PodeMostrarInterfaceRemover()
	{
		return Status == SpriteStatus.Selected && SaveData.BuldingCompleted;
	}

	public void OnEnable()
	{
        // Reference sprites and the levelobjects category stay out of the shared list; OnDisable
        // applies the same test so every addition has a matching removal.
        if (!referenceSprite && Data.Category != "levelobjects")
        {
		    CSpriteList.items.Add(this);
		}
	}
	
	public void OnDisable()
	{
        if (!referenceSprite && Data.Category != "levelobjects")
        {
		    CSpriteList.items.Remove(this);
        }
	}

	public override bool Buy()
	{
		Garden.garden.GardenerDisponivel(BuyFinish, BuyCancel);
		return true;
	}
	
	public void BuyFinish(Gardener _gardener)
	{
		GardenerWorkingOnIt = _gardener;
		
		if (Main.main.player.EfetuaOperacaoSeTiverDinheiro(Data.PriceCoin, Data.PriceGem, BuyWithGardener, BuyCancel))
		{
			Analytics.CustomEvent("Buy", new Dictionary<string, object>
				{
					{"item", MyPrefabName},
				});
			
			PlayFluffSFX();
		}
	}
	
	internal override void BuyCancel()
	{
		IsoManager.instance.SelectedBuilding.PleaseRemove(true);
		IsoManager.instance.UnSelectAll();
		IsoManager.instance.ActiveOperation = ActiveOperationType.Normal;
		GardenerWorkingOnIt = null;
	}		

	public void BuyWithGardener()
	{
        GardenerWorkingOnIt.MoveTo(Runtime.GridPosition.Data.GridPosition);
        GardenerWorkingOnIt.ObjetoAcaoAtual = this;
        Place(true);				
		
		IsoManager.instance.MouseHoverFollowing = null;
		IsoManager.instance.SelectedBuilding = null;
		IsoManager.instance.ActiveOperation = ActiveOperationType.Normal;

        // A coin effect is spawned when the item has a coin price, otherwise a gem effect, at the
        // item's tile.
        if (Data.PriceCoin > 0)
        {
            XP_win.SpawnCoin(Runtime.GridPosition.transform.position, Data.PriceCoin);
        }
        else
        {
            XP_win.SpawnGem(Runtime.GridPosition.transform.position, Data.PriceGem);
        }
	}
}
