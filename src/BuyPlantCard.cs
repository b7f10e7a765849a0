/*
 * A shop card for one garden item. Configure fills the item's prices, XP rewards and unlock level,
 * and for pavings it also builds a paving descriptor. SetCardInfo then sets the localized texts,
 * the sprite and the category colour. Each frame, Update shows the lock state in the card's look
 * and clickability, then recomputes that state from the player's XP level. BuyItem either hands
 * the item to IsoManager for placement or plays a not-enough-funds animation.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class BuyPlantCard : BuyCard
{
    /// <summary>
    /// Card-specific UI parts (titles, info, card faces, unlock label); the shared parts are
    /// reached through BaseInterface.
    /// </summary>
    public BuyPlantCardInterface Interface;
    /// <summary>
    /// Tint for both card faces while the item is unlocked; SetCardInfo picks it from the category,
    /// and Update uses white instead while the item is locked.
    /// </summary>
    public Color32 CardColor;
    public string pavingID;
    /// <summary>
    /// Created only for the "pavings" category; when it is non-null, BuyItem starts path building
    /// instead of normal placement.
    /// </summary>
    public CObjectInfo pavingObject;

    /// <summary>
    /// Set by Configure to the card whose id is "pathway"; if several such cards are configured,
    /// the last one is kept.
    /// </summary>
    public static BuyPlantCard BuyPavingCard;
    static Dictionary<string, int> kk;

    public override void Start()
    {
        // Application.isEditor is also true in play mode inside the editor, so base.Start runs
        // only in built players.
        if (Application.isEditor)
            return;

        base.Start();
    }

    public override void Update()
    {
        // With ExecuteInEditMode this branch runs while editing: it names the object and sets both
        // sprites from the prefab, using MyName when MyCustomSprite is empty.
        if (!Application.isPlaying)
        {
            if (prefabObject != null)
            {
                name = prefabObject.MyName;
                BaseInterface.spriteItem.SetSprite(prefabObject.MyCustomSprite == string.Empty ? prefabObject.MyName : prefabObject.MyCustomSprite);
                BaseInterface.spriteItemBackCard.SetSprite(prefabObject.MyCustomSprite == string.Empty ? prefabObject.MyName : prefabObject.MyCustomSprite);
            }
            return;
        }

        base.Update();

        // Locked: hide price and XP, disable click and hover, and grey out the icon and title with
        // a half-transparent grey.
        if (!prefabObject.Data.UnlockInfo.Unlocked)
        {
            BaseInterface.labelPrice.gameObject.SetActive(false);
            BaseInterface.labelXPFront.transform.parent.gameObject.SetActive(false);

            gameObject.GetComponent<tk2dUIItem>().enabled = false;
            gameObject.GetComponent<tk2dUIHoverItem>().enabled = false;

            // The hover out-state object is optional, so it is hidden only when assigned.
            if (gameObject.GetComponent<tk2dUIHoverItem>().outStateGO)
                gameObject.GetComponent<tk2dUIHoverItem>().outStateGO.gameObject.SetActive(false);

            Color32 c = new Color32(100, 100, 100, 100);
            BaseInterface.spriteItem.color = c;
            Interface.labelTitle.color = c;

            Interface.BackCardSprite.color = Color.white;
            Interface.FrontCardSprite.color = Color.white;

            Interface.Unlock_Level.gameObject.SetActive(true);
        }
        else
        {
            // Unlocked: restore price, XP, interaction and white tints, and paint both card faces
            // with CardColor.
            BaseInterface.labelPrice.gameObject.SetActive(true);
            BaseInterface.labelXPFront.transform.parent.gameObject.SetActive(true);

            gameObject.GetComponent<tk2dUIItem>().enabled = true;
            gameObject.GetComponent<tk2dUIHoverItem>().enabled = true;

            BaseInterface.spriteItem.color = Color.white;
            Interface.labelTitle.color = Color.white;

            Interface.BackCardSprite.color = CardColor;
            Interface.FrontCardSprite.color = CardColor;

            Interface.Unlock_Level.gameObject.SetActive(false);
        }

        // Recomputed after the visuals above, so a level-up changes the card's look on the next
        // Update. E.g. at level 5 with XPLevelToUnlock 6 the item stays locked; at level 6 it
        // unlocks.
        prefabObject.Data.UnlockInfo.Unlocked = (Main.main.player.XPLevel >= prefabObject.Data.UnlockInfo.XPLevelToUnlock);

        // Unlocking any misc, pond or halloween item raises a flag on GardenTutorial; this code
        // only ever sets those flags to true.
        if (prefabObject.Data.Category == "misc" || prefabObject.Data.Category == "pond")
            if (prefabObject.Data.UnlockInfo.Unlocked)
                GardenTutorial.instance.ManMadeUnlocked = true;

        if (prefabObject.Data.Category == "halloween" && prefabObject.Data.UnlockInfo.Unlocked)
            GardenTutorial.instance.HalloweenUnlocked = true;
    }

    public override void BuyItem(tk2dUIItem obj)
    {
        GardenTutorial.instance.CloseAllArrows();

        // A null obj skips the funds check, so BuyItem(null) always goes on to placement.
        if (TemDinheiroSuficiente() || obj == null)
        {
            // Pavings enter path-building mode with this card; other items wait for a position
            // using the prefab name. Both branches hide all dialogs and close the info panel.
            if (pavingObject != null)
            {
                IsoManager.instance.prepareToBuildPathWay(this);
                Utils.HideAllDialogs();
            }
            else
            {
                IsoManager.instance.prepareToBuildAndWaitPosition(prefabObject.MyPrefabName);
                Utils.HideAllDialogs();
            }
            CloseInfo(null);
            return;
        }
        else
        {
            // Ignores repeated clicks while the notice is still animating, so tweens don't stack.
            if (DOTween.IsTweening(BaseInterface.labelNotEnough.transform))
                return;

            BaseInterface.labelNotEnough.gameObject.SetActive(true);
            // Starts flattened on Y so it can grow in.
            BaseInterface.labelNotEnough.transform.localScale = new Vector3(1, 0, 1);
            BaseInterface.labelPriceBackCard.gameObject.transform.localScale = Vector3.one;

            DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_menu_out");
            // Timeline: from 0 to 0.3 s the price label flattens, from 0.3 to 0.6 s the notice
            // bounces open, from 2.0 to 2.3 s it flattens again, and from 2.3 to 2.6 s the price
            // label returns. The notice stays active at zero height afterwards.
            BaseInterface.labelPriceBackCard.transform.DOScale(new Vector3(1, 0, 1), 0.3f).SetEase(Ease.OutSine);
            BaseInterface.labelNotEnough.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.3f).SetEase(Ease.OutBounce);
            BaseInterface.labelNotEnough.transform.DOScale(new Vector3(1, 0, 1), 0.3f).SetDelay(2f).SetEase(Ease.InBack);
            BaseInterface.labelPriceBackCard.transform.DOScale(Vector3.one, 0.3f).SetDelay(2.3f).SetEase(Ease.OutBack);
        }
    }

    /// <summary>
    /// Only the "pavings" and "delete" categories create prefabObject here, so for any other
    /// category it must already be assigned.
    /// </summary>
    internal void Configure(string _name, string _pavingID, string _currency, int _price, string _category, int _xptounlock, int _maxqtde, int _timetobuy, int _timetodestroy)
    {
        id = _name;
        pavingID = _pavingID;

        if (_category == "pavings" || _category == "delete")
        {
            // Pavings and the delete tool get a generic CSprite from Resources, placed beside the
            // card and using the card's current sprite as its custom sprite.
            prefabObject = ((GameObject)Instantiate(Resources.Load("Prefabs/Garden/prefab_csprite"))).GetComponent<CSprite>();

            prefabObject.name = _category;
            prefabObject.transform.parent = transform.parent;
            prefabObject.MyCustomSprite = BaseInterface.spriteItem.CurrentSprite.name;
        }

        // Coin items give 20% of the price as XP and cost 10% to remove. E.g. a price of 50 gives
        // XPonBuy 10 and PriceCoinRemove 5; the casts truncate.
        if (_currency == "coin")
        {
            prefabObject.Data.PriceGem = 0;
            prefabObject.Data.PriceCoin = _price;
            prefabObject.Information.XPonBuy = (int)(_price * 0.2f);
            prefabObject.Information.XPonRemove = (int)(prefabObject.Information.RemoveValue * 0.2f);

            BaseInterface.labelNotEnough.text = I2.Loc.LocalizationManager.GetTermTranslation("notenoughcoins");
            prefabObject.Information.PriceCoinRemove = (int)(_price * 0.1);
        }

        // Gem items give 50% of the price as XP: a price of 7 gives 3 (3.5 truncated) and
        // PriceCoinRemove 0. A currency other than coin or gem leaves prices and XP untouched.
        if (_currency == "gem")
        {
            prefabObject.Data.PriceCoin = 0;
            prefabObject.Data.PriceGem = _price;
            prefabObject.Information.XPonBuy = (int)(_price * 0.5f);
            prefabObject.Information.XPonRemove = (int)(prefabObject.Information.RemoveValue * 0.2f);

            BaseInterface.labelNotEnough.text = I2.Loc.LocalizationManager.GetTermTranslation("notenoughgems");
            prefabObject.Information.PriceCoinRemove = (int)(_price * 0.1);
        }

        prefabObject.Data.Category = _category;

        if (_category == "pavings")
        {
            pavingObject = new CObjectInfo();

            // "pathway" and "pond" use fixed sprite names; any other paving uses its id as a
            // single texture.
            if (_name == "pathway")
            {
                pavingObject.SpriteName = "s";
                BuyPavingCard = this;
            }
            else if (_name == "pond")
                pavingObject.SpriteName = "p";
            else
            {
                pavingObject.SpriteName = id;
                pavingObject.SingleTexture = true;
            }
        }

        prefabObject.Data.UnlockInfo.XPLevelToUnlock = _xptounlock;
        // Only items that unlock at level 1 start unlocked; Update later recomputes this from the
        // player's level.
        prefabObject.Data.UnlockInfo.Unlocked = (_xptounlock == 1);
        prefabObject.Data.MaxQtde = _maxqtde;
        prefabObject.Data.QtdeMaxima = _maxqtde;

        prefabObject.Information.TimeToBuild = 3;
        prefabObject.Information.TimeToRemove = 3;

        QtdeMaxima = _maxqtde;

        SetCardInfo();
    }

    /// <summary>
    /// Localizes title, name and info from id and logs the info key when its translation is empty.
    /// It then sets the sprites, colour and unlock text.
    /// </summary>
    public void SetCardInfo()
    {
        Interface.labelTitle.text = I2.Loc.LocalizationManager.GetTermTranslation(id);
        Interface.labelTitle2.text = I2.Loc.LocalizationManager.GetTermTranslation(id);
        Interface.labelName.text = I2.Loc.LocalizationManager.GetTermTranslation(id + "_name");

        Interface.labelInfo.text = I2.Loc.LocalizationManager.GetTermTranslation(id + "_info");

        if (Interface.labelInfo.text == string.Empty)
            Debug.Log(id + "_info");

        BaseInterface.spriteItem.SetSprite(prefabObject.MyCustomSprite == string.Empty ? id : prefabObject.MyCustomSprite);
        BaseInterface.spriteItemBackCard.SetSprite(prefabObject.MyCustomSprite == string.Empty ? id : prefabObject.MyCustomSprite);

        // Green is the fallback; categories not listed below, such as "delete" and "pond", keep
        // it.
        CardColor = Color.green;

        switch (prefabObject.Data.Category)
        {
            case "withoutflower":
                CardColor = new Color32(205, 255, 176, 255);
                break;
            case "withflowers":
                CardColor = new Color32(255, 181, 176, 255);
                break;
            case "groundcovers":
                CardColor = new Color32(176, 213, 255, 255);
                break;
            case "gravels":
                CardColor = new Color32(197, 197, 197, 255);
                break;
            case "pavings":
                CardColor = new Color32(255, 250, 206, 255);
                break;
            case "misc":
                CardColor = new Color32(156, 223, 255, 255);
                break;
            case "halloween":
                CardColor = new Color32(255, 171, 107, 255);
                break;
        }

        // The "unlockon" translation is used as a format string, with the unlock level as argument
        // {0}.
        Interface.Unlock_Level.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("unlockon"), prefabObject.Data.UnlockInfo.XPLevelToUnlock);
        // Applies the lock visuals at once instead of waiting for the next frame.
        Update();
    }
}
