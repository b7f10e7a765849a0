/*
 * Runs the panel used while placing paths or ponds. It caches the paving card that IsoManager is
 * building, keeps the labels, toggle states and price display in step with it each frame, and
 * switches between placing and deleting. Back and close both clear the active paving and return
 * IsoManager to normal operation.
 */
using UnityEngine;
using TMPro;
using I2.Loc;

/// <summary>
/// Controla a interface de criação de caminhos
/// </summary>
public class interfacePathWay : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened panel.
    /// </summary>
    public static interfacePathWay instance;
    public tk2dSprite BtPathWayOff;
    public tk2dSprite BtPathWayOn;
	/// <summary>
	/// While true, Update keeps the delete toggle on and skips refreshing the paving labels.
	/// </summary>
	public bool Deleting = false;
    /// <summary>
    /// Copy of the paving being built, taken in OnEnable. Pathway restores it into IsoManager.
    /// </summary>
    public BuyPlantCard PathWaySendoConstruida;
    public tk2dUIToggleButton btDelete;
    public tk2dUIToggleButton btPathWay;
    public TextMeshPro labelLeft;
    public TextMeshPro labelRight;
    public TextMeshPro labelPathWayCoin;
    public TextMeshPro labelPathWayXP;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        transform.Find("btBack").GetComponent<tk2dUIItem>().OnClickUIItem += Back;
    }

    public void OnEnable()
    {
        PathWaySendoConstruida = IsoManager.instance.PathWaySendoConstruida;
        // This reads IsoManager directly, so a paving must already be selected when the panel is
        // enabled.
        if (IsoManager.instance.PathWaySendoConstruida.pavingObject.SpriteName=="p")
        {
            labelLeft.text = LocalizationManager.GetTermTranslation("pond");
        }
        else {
            labelLeft.text = LocalizationManager.GetTermTranslation("pathway");
        }
    }

    public void OnDisable()
    {
		Deleting = false;
        // Index -1 leaves no toggle in the group selected when the panel reopens.
        gameObject.GetComponent<tk2dUIToggleButtonGroup>().SelectedIndex = -1;
    }

    void Update()
    {

        if (IsoManager.instance.PathWaySendoConstruida != null)
        {
            if (Deleting)
            {
                btDelete.IsOn = true;
            }
            else
            {
                // In placing mode the quantity and price labels are refreshed every frame. Only
                // the path ("s") case also sets the XP label, and the pond ("p") case leaves it as
                // it was.
                IsoManager.instance.PathWaySendoConstruida.UpdateQtde();
                if (IsoManager.instance.PathWaySendoConstruida.pavingObject.SpriteName == "s")
                {
                    btPathWay.IsOn = true;
                    BtPathWayOff.SetSprite("pathway_avatar");
                    BtPathWayOn.SetSprite("pathway_avatar");
                    Main.main.player.SetPriceLabel(labelPathWayCoin, IsoManager.instance.PathWaySendoConstruida.prefabObject.Data.PriceCoin, IsoManager.instance.PathWaySendoConstruida.prefabObject.Data.PriceGem);
                    labelPathWayXP.text = "x" + IsoManager.instance.PathWaySendoConstruida.prefabObject.Information.XPonBuy;
                }
                if (IsoManager.instance.PathWaySendoConstruida.pavingObject.SpriteName == "p")
                {
                    btPathWay.IsOn = true;
                    BtPathWayOff.SetSprite("pond_avatar");
                    BtPathWayOn.SetSprite("pond_avatar");
                    Main.main.player.SetPriceLabel(labelPathWayCoin, IsoManager.instance.PathWaySendoConstruida.prefabObject.Data.PriceCoin, IsoManager.instance.PathWaySendoConstruida.prefabObject.Data.PriceGem);
                }
            }
        }
    }

    public void Delete()
    {
        labelRight.text = string.Empty;
        // Enters delete mode. The left label switches to the delete text and the right label is
        // cleared.
        labelLeft.text = LocalizationManager.GetTermTranslation("deletepatway");
		Deleting = true;
    }

    public void Pathway()
    {
        labelRight.text = string.Empty;
        // Puts the cached paving back into IsoManager, so placing resumes with the card that was
        // active when the panel opened.
        IsoManager.instance.PathWaySendoConstruida = PathWaySendoConstruida;
		Deleting = false;
        if (IsoManager.instance.PathWaySendoConstruida.pavingObject.SpriteName == "p")
        {
            labelLeft.text = LocalizationManager.GetTermTranslation("pond");
        }
        else
        {
            labelLeft.text = LocalizationManager.GetTermTranslation("pathway");
        }
    }

    public void Back(tk2dUIItem obj)
    {
        // Same effect as ClosePathWay. This overload has the tk2dUIItem signature so it can be
        // attached to the back button's click event in Start.
        IsoManager.instance.PathWaySendoConstruida = null;
        IsoManager.instance.ActiveOperation = ActiveOperationType.Normal;
    }

    public void ClosePathWay()
    {
        IsoManager.instance.PathWaySendoConstruida = null;
        IsoManager.instance.ActiveOperation = ActiveOperationType.Normal;
    }
}
