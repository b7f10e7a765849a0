/*
 * Controls one garden visitor: it spawns on a random road tile, walks to random road destinations,
 * pauses on arrival, then picks another spot. Each frame, Update sets draw order from the current
 * tile, removes the walker when its tile no longer qualifies, swaps day and night animations, and
 * advances the walk and pause cycle. Path (MovePathGrid) does the movement, and the static
 * MovePathGrid.CoisasAndando list lets walkers avoid sharing a destination. Visitors are
 * registered in the garden runtime's Visitors list while enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class Walker : MonoBehaviour
{

    /// <summary>
    /// Carries the castle tile, the visitor type and the animation base name, all filled in during
    /// Awake and StartWalker.
    /// </summary>
    public WalkerConfig Config = new WalkerConfig();

    public float DistanciaDoCastle;
    public bool IndoEmbora;
    private bool NaPonte;
    public float OlhandoTickCount;
    public MovePathGrid Path;
    public BaseSprite ObjetoAcaoAtual { get; set; }
    public WalkerMoveStatus Status { get; set; }

    private MultipleAnimation animationControl;

    public tk2dSprite Sprite;
    private string ClipName = string.Empty;

    public string[] VisitorNames, HalloweenNames;
    public Vector3 spriteOffSet = Vector3.zero;
    public bool Night = true;
    public string character = string.Empty;

    // Use this for initialization
    public void Awake()
    {

        animationControl = gameObject.GetComponent<MultipleAnimation>();

        Path = GetComponent<MovePathGrid>();

        // MoveTo compares each destination against this tile's grid position to decide whether to
        // fade in.
        Config.Castle = GameObject.Find("PlanoGrid (25 11)").GetComponent<CTile>();

    }

    public void OnEnable()
    {
        Garden.garden.GardenRuntime.Visitors.Add(this);
    }

    public void GoAway()
    {
        IndoEmbora = true;
        Garden.garden.GardenRuntime.Visitors.Remove(this);
        // The int overload of Random.Range excludes its maximum, so BackToCastle is invoked by
        // name after a whole number of seconds from 10 to 19.
        Invoke("BackToCastle", Random.Range(10, 20));
    }


    public void OnDisable()
    {

        Garden.garden.GardenRuntime.Visitors.Remove(this);

    }

    void Start()
    {
    }



    public void MoveTo(Vector2 pos)
    {
        Status = WalkerMoveStatus.Walking;
        Path.MoveTo(pos, true);

        // A walk toward the castle tile gets no fade-in.
        if (Path.Destino != Config.Castle.GridPosition)
        {
            animationControl.FadeIn();
        }
    }

    void FixedUpdate()
    {

    }
    // Update is called once per frame
    void Update()
    {


        if (Path.CTileNow != null)
        {
            // Lower x and higher y draw in front. For example, tile (3, 7) gives (25 - 3) * 100 +
            // 7 * 2 = 2214. Because y is doubled, every tile gets an even value, leaving the odd
            // value above it free for the bridge bump below.
            animationControl.Animation.Sprite.SortingOrder = (25 - (int)Path.CTileNow.GridPosition.x) * 100 + (int)Path.CTileNow.GridPosition.y * 2;

            if (Path.CTileNow.GameObjectBuilt)
            {
                if (Path.CTileNow.GameObjectBuilt.MyName == "bridge1" || Path.CTileNow.GameObjectBuilt.MyName == "bridge2")
                {
                    animationControl.Animation.Sprite.SortingOrder++;
                }
            }

            // The walker is removed once its tile has no road with sprite "s" and nothing built on
            // it. Its object is destroyed after 2 seconds, while the fade runs on the animation
            // control.
            if (Path.CTileNow.PathWay == null || (Path.CTileNow.PathWay != null && Path.CTileNow.PathWay.SpriteName != "s"))
            {
                if (Path.CTileNow.GameObjectBuilt == null)
                {
                    animationControl.FadeOut();
                    Destroy(gameObject, 2f);
                }
            }

        }


        // Night starts true and is compared with the global flag, so the animation library reloads
        // only when day or night actually changes.
        if (Night != IsoManager.instance.Night)
        {
            Night = IsoManager.instance.Night;

            UpdataDayNight();
        }

        // Arrival is detected when Path stops playing; the walker then pauses.
        if (Status == WalkerMoveStatus.Walking && !Path.Playing)
        {
            Status = WalkerMoveStatus.Olhando;

            // The int overload yields a pause of 1 or 2 seconds. In the first 3 seconds of running
            // time the previous value is kept, which starts at 0.
            if (Garden.garden.RunningTime > 3f)
            {
                //DETERMINA UM TEMPO DE OPERAÇÃO PARA A PESSOA OLHAR
                this.OlhandoTickCount = Random.Range(1, 3);
            }

            //VERIFICA SE TEM ALGUM OUTRO WALKER OLHANDO A MESMA COISA ENTÃO NÃO OLHA POR MUTIO TEMPO
            foreach (MovePathGrid item in MovePathGrid.CoisasAndando)
            {
                if (item != Path && item.Destino == Path.Destino)
                {
                    // A zero pause makes the countdown below pick a new destination in this same
                    // frame.
                    this.OlhandoTickCount = 0;
                    break;
                }
            }

        }

        // The offset, set per character in StartWalker, is applied on top of the path position
        // every frame.
        transform.position = Path.Position + spriteOffSet;

        if (Status == WalkerMoveStatus.Olhando)
        {
            OlhandoTickCount -= Time.deltaTime;

            if (OlhandoTickCount <= 0)
            {
                MoveToAnotherRandomPosition();
            }

        }

        ControlAnimation();
    }

    public void MoveToAnotherRandomPosition()
    {
        bool FoundNotUsedGrid = true;

        Vector2 NewTile = Vector2.zero;

        // Keeps drawing random road tiles until one is not the destination of another mover; after
        // 100 draws (every road tile may be taken) the last one drawn is shared.
        int draws = 0;
        while (FoundNotUsedGrid && draws++ < 100)
        {
            FoundNotUsedGrid = false;

            NewTile = IsoManager.instance.GetRandomRoad().GridPosition;

            //VERIFICA SE TEM ALGUM OUTRO WALKER OLHANDO A MESMA COISA ENTÃO NÃO OLHA POR MUTIO TEMPO
            foreach (MovePathGrid item in MovePathGrid.CoisasAndando)
            {
                if (item != Path && item.Destino == NewTile)
                {
                    FoundNotUsedGrid = true;
                    break;
                }
            }

        }

        // MoveTo sets the status back to Walking, which ends the pause.
        MoveTo(NewTile);


    }

    void ControlAnimation()
    {
		// The status picks a clip prefix, and the direction appends a suffix. For example, a
		// paused walker facing left plays "Look_Left", and a walking one facing down plays "Down".
		switch (Status)
        {
            case WalkerMoveStatus.Walking:
            ClipName = string.Empty;
			animationControl.Visible = true;
            break;
		    case WalkerMoveStatus.Olhando:
            ClipName = "Look_";
			animationControl.Visible = true;
            break;
		    case WalkerMoveStatus.Sleeping:
		        ClipName = string.Empty;
			animationControl.Visible = false;
		    break;
        }
		switch (Path.Direction)
        {
            case MoveDirection.Down:
			animationControl.ActiveAnimation = ClipName + "Down";
                break;
            case MoveDirection.Left:
			animationControl.ActiveAnimation = ClipName + "Left";
                break;
            case MoveDirection.Up:
			animationControl.ActiveAnimation = ClipName + "Up";
                break;
            case MoveDirection.Right:
			animationControl.ActiveAnimation = ClipName + "Right";
                break;
        }



    }


    public static void InstantiateWalker(VisitorType VisitorType)
    {
        // Instantiate runs Awake and OnEnable first, so Path and animationControl are set and the
        // walker is already in Visitors when StartWalker runs.
        Walker sc_walker = ((GameObject)Instantiate(Resources.Load("Prefabs/Garden/Walkers/prefab_walker"))).GetComponent<Walker>();
        sc_walker.StartWalker(VisitorType);
        Garden.garden.GardenRuntime.TotalWalker++;
    }
    void StartWalker(VisitorType visitorType)
    {
        Config.VisitorType = visitorType;
        switch (visitorType)
        {
            case VisitorType.People:
                // The int Random.Range excludes its upper bound, so any index of the array can be
                // chosen.
                character = VisitorNames[Random.Range(0, VisitorNames.Length)];
                break;
            case VisitorType.Halloween:
                character = HalloweenNames[Random.Range(0, HalloweenNames.Length)];
                break;
        }

        Config.AnimName = "anim_" + character;

        if (character == "witch") spriteOffSet = new Vector3(70, -10, 50);
        if (character == "ghost") spriteOffSet = new Vector3(25, 10, 25);

        CTile t = IsoManager.instance.GetRandomRoad();

        // The walker starts on a random road tile, and its first move is delayed 0.5 seconds.
        Path.LastValidGridTile = t.GridPosition;
        Invoke("MoveToAnotherRandomPosition", 0.5f);

        transform.position = t.transform.position;
        // Path.Position is synced to the spawn point so the per-frame position update in Update
        // does not snap the walker elsewhere.
        Path.Position = transform.position;



        UpdataDayNight();
    }

    void UpdataDayNight()
    {
		// For example, character "ghost" at night loads "Personagens/anim_ghost_night".
		animationControl.Animation.Library = (tk2dSpriteAnimation)Resources.Load("Personagens/" + (IsoManager.instance.Night ? Config.AnimName + "_night" : Config.AnimName), typeof(tk2dSpriteAnimation));

		// The shadow is re-set from the newly loaded sprite's collection so it matches the current
		// library.
		animationControl.Shadow.SetSprite(animationControl.Animation.Sprite.Collection, "shadow");
		animationControl.AdjustiVisibility();
    
	}
}
