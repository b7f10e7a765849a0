/*
 * Confirmation panel for a building being placed. It follows the selected building, shows its
 * price in coins or gems, and offers handlers that call Buy, BuyCancel or Flip on it.
 */
using DG.Tweening;
using UnityEngine;

public class ISOCreateObject : MonoBehaviour
{
    public BaseSprite SelectedSprite;

    public tk2dSprite BuyCurrency;
    public TMPro.TextMeshPro BuyPriceLabel;
    public TMPro.TextMeshPro LabelName;

    public tk2dUIItem btCancel;
    public tk2dUIItem btConfirm;
    public tk2dUIItem btFlip;

    public GameObject ChildInterface;

    // Use this for initialization
    void Start()
    {

    }

    void Flip(tk2dUIItem obj)
    {
        IsoManager.instance.SelectedBuilding.GetComponent<BaseSprite>().Flip();
        DarkTonic.MasterAudio.MasterAudio.PlaySound("flip");
    }

    public void OnEnable()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("click");

        if (IsoManager.instance.SelectedBuilding != null)
        {
            LabelName.text = I2.Loc.LocalizationManager.GetTermTranslation(IsoManager.instance.SelectedBuilding.MyName);
        }
    }

    /// <summary>
    /// Assumes SelectedBuilding is non-null when confirm is clicked.
    /// </summary>
    void Confirm(tk2dUIItem obj)
    {
        IsoManager.instance.SelectedBuilding.Buy();
    }

    void Cancel(tk2dUIItem obj)
    {
        IsoManager.instance.SelectedBuilding.BuyCancel();
        DarkTonic.MasterAudio.MasterAudio.PlaySound("cancel");
    }

    void Update()
    {
        // The panel body hides while the construction is being moved.
        ChildInterface.SetActive(!IsoManager.instance.MovingConstruction);

        if (IsoManager.instance.SelectedBuilding != null)
        {
            string _currency = IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceCurrency;
            // "micro_coin_price" means coins, and anything else means gems; confirm is enabled
            // only if the player's matching balance covers PriceValue.
            if (_currency == "micro_coin_price")
            {
                Main.main.player.SetPriceLabel(BuyPriceLabel, (int)IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue);
                btConfirm.GetComponent<tk2dUIHoverDisabledItem>().Enabled = Main.main.player.Coin >= IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue;
            }
            else
            {
                Main.main.player.SetPriceLabel(BuyPriceLabel, 0, (int)IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue);
                btConfirm.GetComponent<tk2dUIHoverDisabledItem>().Enabled = Main.main.player.Gem >= IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceValue;
            }

            BuyCurrency.SetSprite(IsoManager.instance.SelectedBuilding.GetComponent<CSprite>().Data.PriceCurrency);
            // Placed 100 units below the building's grid cell.
            transform.position = new Vector3(IsoManager.instance.SelectedBuilding.Runtime.GridPosition.transform.position.x, IsoManager.instance.SelectedBuilding.Runtime.GridPosition.transform.position.y - 100, IsoManager.instance.SelectedBuilding.Runtime.GridPosition.transform.position.z);

            // Confirm is hidden, not just disabled, while IsBlocked() returns true.
            btConfirm.gameObject.SetActive(!IsoManager.instance.SelectedBuilding.IsBlocked());
        }

    }
}
