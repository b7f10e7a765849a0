/*
 * Runs the garden scene's HUD and its exits to other scenes. Start publishes the component as the
 * static garden, calls Black.FadeOut and sets the day and night buttons from
 * IsoManager.instance.Night. Update then shows or hides panels and the road cursor on every frame
 * to match IsoManager's ActiveOperation. Buttons that leave the scene fade to black first and save
 * the garden and the player before loading. The day and night buttons swap modes behind a Caveira
 * object that grows and then shrinks.
 */
using UnityEngine;
using TMPro;
using I2.Loc;
using DG.Tweening;

public class UIScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so it is still null for scripts that read it during
    /// their own Awake.
    /// </summary>
    public static UIScript garden;
    /// <summary>
    /// Tracks whether the HUD is shown; Update only brings back the main buttons while this is
    /// true.
    /// </summary>
    public bool Showing = true;
    public SpriteFadeInOut Black;
    public GameObject CameraZoomUI;
    public GameObject TopInterface;
    public tk2dCamera UICamera;
    public GardenInterface btBuyPathway;
    public GardenInterface btPlay;
    public GardenInterface btStore;
    public GameObject dialogStore;
    public Tutorial dialogTutorial;
    public GardenInterface intefaceBuyButton;
    public GardenInterface interfaceCreateItem;
    public GardenInterface interfaceItemSelected;
    public GameObject interfaceLevelUp;
    public GardenInterface interfacePathway;
    public TextMeshPro labellevel;
    public tk2dSprite CursorPathway;

    public GameObject btDay;
    public GameObject btNight;
    public GameObject Caveira;
    public GameObject dialogGardens;

  
    public void Awake()
    {
    }

    public void ShowHide()
    {
        // A click while CameraZoomUI is still tweening is ignored, so Showing never flips without
        // its animation running.
        if (DOTween.IsTweening(CameraZoomUI.transform))
            return;
        
        if (Showing == true)
        {
            Showing = false;
            HideAll();
        }
        else
        {
            Showing = true;
            ShowAll();
        }
    }

    public void HideAll()
    {
        if (DOTween.IsTweening(CameraZoomUI.transform))
            return;

        // HideAll and ShowAll leave Showing as it is; only ShowHide changes it.
        CameraZoomUI.GetComponent<SomeAparece>().Some();
        btPlay.GetComponent<SomeAparece>().Some();
        btBuyPathway.GetComponent<SomeAparece>().Some();
        btStore.GetComponent<SomeAparece>().Some();
        TopInterface.GetComponent<SomeAparece>().Some();
    }

    public void ShowAll()
    {
        if (DOTween.IsTweening(CameraZoomUI.transform))
            return;

        CameraZoomUI.GetComponent<SomeAparece>().Aparece();
        btPlay.GetComponent<SomeAparece>().Aparece();
        btBuyPathway.GetComponent<SomeAparece>().Aparece();
        btStore.transform.GetComponent<SomeAparece>().Aparece();
        TopInterface.GetComponent<SomeAparece>().Aparece();
    }

    void Start()
    {
        garden = this;

        labellevel.SetText(LocalizationManager.GetTermTranslation("level", false),Main.main.player.Level);
        Black.FadeOut();

        // btDay shows at night and btNight by day, so each button offers the other mode.
        btDay.gameObject.SetActive(IsoManager.instance.Night);
        btNight.gameObject.SetActive(!IsoManager.instance.Night);
        Caveira.gameObject.SetActive(true);
        // Caveira starts at scale 100 and shrinks to zero over one second.
        Caveira.transform.localScale = new Vector3(100, 100, 100);
        Caveira.transform.DOScale(Vector3.zero, 1);
    }

    void PergaminhoClick(tk2dUIItem obj)
    {
        Utils.HideAllDialogs();

        // Sets the target scene for the loading scene, then loads "loading".
        Loading.LevelToLoad = "scene1";
        Application.LoadLevel("loading");
    }

    void Options(tk2dUIItem obj)
    {
    }

    void Buy(tk2dUIItem obj)
    {
        // Tutorial arrows are closed before the store dialog opens.
        GardenTutorial.instance.CloseAllArrows(true);
            Utils.ShowDialog( dialogStore, 0f, 1f, true);
    }

    void Update()
    {
        // Refreshed on every frame with the current player level.
        labellevel.SetText(LocalizationManager.GetTermTranslation("level", false), Main.main.player.Level);

        // Being in Normal while the create-item panel is up hides that panel with no delay.
        if (IsoManager.instance.ActiveOperation == ActiveOperationType.Normal &&
            GardenInterface.interfaceVisible == this.interfaceCreateItem)
        {
            HideInterface(interfaceCreateItem, 0f);
        }
        if (IsoManager.instance.ActiveOperation == ActiveOperationType.BuildingRoad)
        {
            CursorPathway.gameObject.SetActive(true);
            // In road mode the cursor follows the mouse in world space, offset by 50 on x and y.
            var mousePos = IsoManager.instance.isoCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            CursorPathway.transform.position = new Vector3(mousePos.x + 50, mousePos.y + 50, mousePos.z);
            if (interfacePathWay.instance != null)
            {
                // Deleting takes priority. Otherwise the paving card's SpriteName picks the icon,
                // "s" giving pathway and "p" giving pond_avatar, and any other name keeps the
                // current sprite.
                if (interfacePathWay.instance.Deleting)
                {
                    CursorPathway.SetSprite("remove_road");
                }
                else if (IsoManager.instance.PathWaySendoConstruida.pavingObject.SpriteName == "s")
                {
                    CursorPathway.SetSprite("pathway");
                }
                else if (IsoManager.instance.PathWaySendoConstruida.pavingObject.SpriteName == "p")
                {
                    CursorPathway.SetSprite("pond_avatar");
                }
            }
            // Runs on every frame in road mode; ShowInterface does nothing when this panel is
            // already the visible one.
            ShowInterface(interfacePathway);
            HideInterface(btBuyPathway, 0.5f);
            HideInterface(btStore, 0.5f);
            HideInterface(btPlay, 0.5f);
        }
        else
        {
            CursorPathway.gameObject.SetActive(false);
        }
        // Back in Normal, the pathway panel is swapped for the three main buttons.
        if (IsoManager.instance.ActiveOperation == ActiveOperationType.Normal &&
           GardenInterface.interfaceVisible == this.interfacePathway)
        {
            HideInterface(interfacePathway);
            ShowInterface(btBuyPathway);
            ShowInterface(btStore);
            ShowInterface(btPlay);
        }
        // With no panel visible in Normal, the main buttons come back unless ShowHide has hidden
        // the HUD.
        if (IsoManager.instance.ActiveOperation == ActiveOperationType.Normal &&
         GardenInterface.interfaceVisible == null && UIScript.garden.Showing)
        {
            ShowInterface(btBuyPathway);
            ShowInterface(btStore);
            ShowInterface(btPlay);
        }
    }

    public void ShowInterface(GardenInterface interfaceObject)
    {
        // GardenInterface.interfaceVisible holds a single panel, and only a panel that is not
        // already in it is shown.
        if (GardenInterface.interfaceVisible != interfaceObject)
            interfaceObject.Show(0.2f);
    }

    public void HideInterface(GardenInterface interfaceObject, float Delay = 0.5f)
    {
        // Null panels are ignored here, but ShowInterface has no such check.
        if (interfaceObject != null)
            interfaceObject.Hide(Delay);
    }

    public void UnSelect()
    {
        if (GardenInterface.interfaceVisible == this.interfaceItemSelected)
        {
            HideInterface(interfaceItemSelected);
        }
    }

    public void PlayLevel()
    {
        // Unselects first so any build in progress is cancelled before the fade starts.
        IsoManager.instance.UnSelectAll();
        // GoToLevel runs as the fade callback.
        Black.FadeIn(GoToLevel);
    }

    public void GoToLevel()
    {
        // Saves the garden and then the player before the next scene loads.
        Garden.garden.Save(false);
        Main.main.Save();

        Loading.instance.LoadLevel("level", LoadingStyle.ScreenLoading);
    }

    public GameObject formMenuGarden;

    public void ShowMenu()
    {
        Utils.ShowDialog( formMenuGarden, 0f, 1f, true);
    }

    public void MainMenu()
    {
        Black.FadeIn(GoToMainMenu);
    }

    private void GoToMainMenu()
    {
        Garden.garden.Save(false);
        Main.main.Save();

        Loading.instance.LoadLevel("mainmenu", LoadingStyle.ScreenLoading);
    }

    public void BuyPathWay()
    {
        // Set before BuyItem runs, so IsoManager already holds the paving card.
        IsoManager.instance.PathWaySendoConstruida = BuyPlantCard.BuyPavingCard;
        BuyPlantCard.BuyPavingCard.BuyItem(null);
    }

    public void ZoomPlus()
    {
        // Each press moves CameraZoom.dist by 0.1, and no clamp is applied here.
        CameraZoom.cameraZoom.dist += 0.1f;
    }

    public void ZoomMinus()
    {
        CameraZoom.cameraZoom.dist -= 0.1f;
    }

    public void Day()
    {
        // Caveira grows from zero to 100 over one second, and only at full size are the buttons
        // swapped and Night changed, which runs ControlaAmbiente. After 0.1 s SomeCaveira shrinks
        // it again after a further 0.5 s delay, about 2.6 s in all.
        Caveira.gameObject.SetActive(true);
        Caveira.transform.localScale = Vector3.zero;
        Caveira.transform.DOScale(new Vector3(100, 100, 100), 1).SetEase(Ease.InExpo).OnComplete(() =>
            {
                btDay.gameObject.SetActive(false);
                btNight.gameObject.SetActive(true);
                IsoManager.instance.Night = false;
                Invoke("SomeCaveira", 0.1f);
            });

        // Passes 2.5 seconds to SetBlockedUITickCount as the animation starts.
        Main.main.SetBlockedUITickCount(2.5f);
    }

    /// <summary>
    /// Shared by Day and Night and called by name through Invoke, so renaming it breaks both.
    /// </summary>
    public void SomeCaveira()
    {
        Caveira.transform.DOScale(Vector3.zero, 1).SetDelay(0.5f).OnComplete(()=>
            {
                Caveira.gameObject.SetActive(true);
            });
    }

    /// <summary>
    /// Mirrors Day: shows btDay, hides btNight and sets Night to true.
    /// </summary>
    public void Night()
    {
        Caveira.gameObject.SetActive(true);
        Caveira.transform.localScale = Vector3.zero;
        Caveira.transform.DOScale(new Vector3(100, 100, 100), 1).SetEase(Ease.InExpo).OnComplete(() =>
            {
                btDay.gameObject.SetActive(true);
                btNight.gameObject.SetActive(false);
                IsoManager.instance.Night = true;
                Invoke("SomeCaveira", 0.1f);
            });
        Main.main.SetBlockedUITickCount(2.5f);
    }

    public void Gardens()
    {
        // Saves player data before the gardens dialog opens.
        Main.main.Save();

        Utils.ShowDialog(dialogGardens, 0f, 1f, true);

    }
}
