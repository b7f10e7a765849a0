using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The widgets every shop card has: the item's picture and price on both faces, the XP it gives,
/// the "not enough" warning, the glow, and the two faces with the buy and close buttons.
/// </summary>
[Serializable]
public class BuyCardInterface
{
	public tk2dSprite spriteItem;
	public tk2dSprite spriteItemBackCard;
	public TextMeshPro labelPrice;
	public TextMeshPro labelPriceBackCard;
	public TextMeshPro labelXPFront;
	public TextMeshPro labelNotEnough;
	public GameObject GlowSprite;
	public GameObject FrontCard;
	public GameObject BackCard;
	public tk2dUIItem btBuy;
	public tk2dUIItem btClose;
}

/// <summary>
/// A card of the garden store. A click on the card turns it to its info face, where the buy button
/// buys and the close button turns it back.
/// </summary>
public abstract class BuyCard : MonoBehaviour
{
	public string id;
	public CSprite prefabObject;
	public BuyCardInterface BaseInterface = new BuyCardInterface();
	public int QtdeMaxima;
	public int Qtde;

	private bool infoAberta;

	public virtual void Start()
	{
		tk2dUIItem item = GetComponent<tk2dUIItem>();
		if (item != null)
			item.OnClickUIItem += ShowInfo;
		if (BaseInterface.btBuy != null)
			BaseInterface.btBuy.OnClickUIItem += prefabObject != null && prefabObject.Data.Category == "delete" ? ApagaCaminhos : BuyItem;
		if (BaseInterface.btClose != null)
			BaseInterface.btClose.OnClickUIItem += CloseInfo;

		MostraFrente();
		if (BaseInterface.labelNotEnough != null)
			BaseInterface.labelNotEnough.gameObject.SetActive(false);
	}

	/// <summary>
	/// Prices turn red when the player cannot pay them.
	/// </summary>
	public virtual void Update()
	{
		if (prefabObject == null)
			return;

		Main.main.player.SetPriceLabel(BaseInterface.labelPrice, prefabObject.Data.PriceCoin, prefabObject.Data.PriceGem);
		Main.main.player.SetPriceLabel(BaseInterface.labelPriceBackCard, prefabObject.Data.PriceCoin, prefabObject.Data.PriceGem);
		BaseInterface.labelXPFront.text = "x" + prefabObject.Information.XPonBuy;
		UpdateQtde();
	}

	/// <summary>
	/// False too when the garden already holds the item its maximum number of times, so such a
	/// card answers as one the player cannot pay.
	/// </summary>
	public bool TemDinheiroSuficiente()
	{
		if (QtdeMaxima > 0 && Qtde >= QtdeMaxima)
			return false;
		return Main.main.player.Coin >= prefabObject.Data.PriceCoin && Main.main.player.Gem >= prefabObject.Data.PriceGem;
	}

	public abstract void BuyItem(tk2dUIItem obj);

	/// <summary>
	/// The delete card sells no object: it opens the paving mode with the delete toggle on.
	/// </summary>
	private void ApagaCaminhos(tk2dUIItem obj)
	{
		UIScript.garden.BuyPathWay();
		UIScript.garden.ShowInterface(UIScript.garden.interfacePathway);
		interfacePathWay.instance.Delete();
		CloseInfo(null);
	}

	public void ShowInfo(tk2dUIItem obj)
	{
		if (infoAberta || BaseInterface.FrontCard == null || BaseInterface.BackCard == null)
			return;
		infoAberta = true;
		StopAllCoroutines();
		StartCoroutine(Utils.FlipCards(BaseInterface.BackCard, BaseInterface.FrontCard, this));
	}

	/// <summary>
	/// A click turns the card back; a null item (closing from code) shows the front at once.
	/// </summary>
	public void CloseInfo(tk2dUIItem obj)
	{
		if (!infoAberta)
			return;
		infoAberta = false;
		StopAllCoroutines();
		if (obj == null || !gameObject.activeInHierarchy)
			MostraFrente();
		else
			StartCoroutine(Utils.FlipCards(BaseInterface.FrontCard, BaseInterface.BackCard, this));
	}

	private void MostraFrente()
	{
		if (BaseInterface.FrontCard == null || BaseInterface.BackCard == null)
			return;
		BaseInterface.BackCard.SetActive(false);
		BaseInterface.FrontCard.SetActive(true);
		BaseInterface.FrontCard.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// How many the garden holds: placed objects of this kind, or for the pathway and pond cards the
	/// paved tiles against the room the garden has for them, shown on the pathway panel while
	/// paving (not while deleting).
	/// </summary>
	public void UpdateQtde()
	{
		if (id == "pathway" || id == "pond")
		{
			bool road = id == "pathway";
			Qtde = road ? Garden.garden.GardenPathWay.Count : Garden.garden.GardenPool.Count;
			QtdeMaxima = road ? Garden.garden.GardenRuntime.FreeSpacePathway : Garden.garden.GardenRuntime.FreeSpacePond;
			if (IsoManager.instance.PathWaySendoConstruida == this && interfacePathWay.instance != null && !interfacePathWay.instance.Deleting)
				interfacePathWay.instance.labelRight.text = Qtde + "/" + QtdeMaxima;
			return;
		}

		GridObject item = IsoManager.instance.GridObjectList.Find(o => o.Id == prefabObject.MyName);
		Qtde = item != null ? item.Qtde : 0;
	}
}
