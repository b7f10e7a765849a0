/*
 * Action panel for the selected placed building. It follows the building's grid position and shows
 * the remove and buy-another prices. Those buttons are enabled only when the player has enough
 * coins or gems. Its handlers pass flip, buy-another and remove on to IsoManager's
 * SelectedBuilding, and Update does nothing while no building is selected.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;


public class ISOBaseObject : MonoBehaviour
{
    public tk2dSprite BuyCurrency;
    public tk2dSprite RemoveCurrency;
    public TMPro.TextMeshPro BuyPriceLabel;
    public TMPro.TextMeshPro BuyXPLabel;
    public TMPro.TextMeshPro LabelName;
    public TMPro.TextMeshPro RemovePriceLabel;
    public TMPro.TextMeshPro RemoveXPLabel;
    public tk2dUIItem btBuyAnother;
    public tk2dUIItem btFlip;
    public tk2dUIItem btRemove;
    public GameObject Buttons;

    // Use this for initialization
    void Start()
    {
        // The handlers are hooked once; the immediate Update call fills the labels and position
        // before the first rendered frame.
        btBuyAnother.OnClickUIItem += BuyAnother;
        btFlip.OnClickUIItem += Flip;
        btRemove.OnClickUIItem += Remove;
        Update();
    }

    void OnEnable()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("click");

        // The flip and buy-another buttons appear only if the building's Information allows them.
        if (IsoManager.instance.SelectedBuilding != null)
        {
            LabelName.text = I2.Loc.LocalizationManager.GetTermTranslation(IsoManager.instance.SelectedBuilding.MyName);
            btFlip.gameObject.SetActive(IsoManager.instance.SelectedBuilding.Information.CanFlip);
            btBuyAnother.gameObject.SetActive(IsoManager.instance.SelectedBuilding.Information.CanBuyAnother);
        }
    }

    void Update()
    {
        if (IsoManager.instance.SelectedBuilding != null)
        {
            // Asks IsoManager to move the camera if these parts need it.
            IsoManager.instance.AdjustCameraIfNeed(btRemove.gameObject);
            IsoManager.instance.AdjustCameraIfNeed(btBuyAnother.gameObject);
            IsoManager.instance.AdjustCameraIfNeed(LabelName.gameObject);

            // Removal is always paid in coins, so the coin icon is fixed and the button is enabled
            // only when Coin >= RemoveValue.
            if (btRemove.gameObject.activeSelf)
            {
                Main.main.player.SetPriceLabel(RemovePriceLabel, IsoManager.instance.SelectedBuilding.GetComponent<BaseSprite>().Information.RemoveValue);
                RemoveXPLabel.text = IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Information.XPonRemove.ToString();
                RemoveCurrency.SetSprite("micro_coin_price");
                btRemove.GetComponent<tk2dUIHoverDisabledItem>().Enabled = Main.main.player.Coin >= IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Information.RemoveValue;
            }

            if (btBuyAnother.gameObject.activeSelf)
            {
                string _currency = IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceCurrency;

                // "micro_coin_price" means coins; any other currency is treated as gems, passing 0
                // coins and the price as the gem amount.
                if (_currency == "micro_coin_price")
                {
                    Main.main.player.SetPriceLabel(BuyPriceLabel, (int)IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue);
                    btBuyAnother.GetComponent<tk2dUIHoverDisabledItem>().Enabled = Main.main.player.Coin >= IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue;
                }
                else
                {
                    Main.main.player.SetPriceLabel(BuyPriceLabel, 0, (int)IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue);
                    btBuyAnother.GetComponent<tk2dUIHoverDisabledItem>().Enabled = Main.main.player.Gem >= IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue;
                }

                BuyXPLabel.text = IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Information.XPonBuy.ToString();
                BuyCurrency.SetSprite(IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceCurrency);
            }

            // Sits 100 units below the building's grid cell on Y.
            transform.position = new Vector3(IsoManager.instance.SelectedBuilding.Runtime.GridPosition.transform.position.x, IsoManager.instance.SelectedBuilding.Runtime.GridPosition.transform.position.y - 100, IsoManager.instance.SelectedBuilding.Runtime.GridPosition.transform.position.z);
            // The buttons hide while the building is being moved.
            Buttons.gameObject.SetActive(!IsoManager.instance.SelectedBuilding.Moving);
        }
    }

    void BuyAnother(tk2dUIItem obj)
    {
        IsoManager.instance.prepareToBuildAndWaitPosition(IsoManager.instance.SelectedBuilding.MyPrefabName, true);
    }

    void Flip(tk2dUIItem obj)
    {
        IsoManager.instance.SelectedBuilding.GetComponent<BaseSprite>().Flip();
        DarkTonic.MasterAudio.MasterAudio.PlaySound("flip");
    }

    void Remove(tk2dUIItem obj)
    {
        IsoManager.instance.SelectedBuilding.PleaseRemove();
        // Clearing the selection after PleaseRemove stops Update from tracking the removed
        // building.
        IsoManager.instance.SelectedBuilding = null;
    }
}
