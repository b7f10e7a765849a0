/*
 * Keeps the isometric garden grid and the building workflow, and the static instance lets other
 * scripts reach it. Awake indexes every CTile tagged ISOTiles into gridTileScripts and works out
 * the camera limits. Placing a building runs in order: prepareToBuildAndWaitPosition spawns a
 * preview in MouseHoverFollowing and snaps it to a free tile, then PlaceBuild instantiates the
 * real prefab at myHoverLastGoodPosition and destroys the preview. ActiveOperation decides which
 * layers EasyTouch can pick, and the SelectedBuilding and MouseHoverFollowing setters run side
 * effects. GridArrayPathFind turns the tiles into a byte grid held in one reused buffer, and a
 * one-second coroutine refreshes the GridObjectList counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IsoManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null for anything that reads it before this object's Awake has
    /// run.
    /// </summary>
    public static IsoManager instance;
    public tk2dSpriteCollectionData GardenSpriteCollection;

    public tk2dSpriteCollectionData DaySprites;
    public tk2dSpriteCollectionData NightSprites;
    public tk2dSpriteCollectionData CastleDaySprites;
    public tk2dSpriteCollectionData CastleNightSprites;
    public Texture NightFlag;
    public Texture DayFlag;

    public GridObjectList GridObjectList;
    public float IsoHeight;
    public float IsoWidth;
    public LayerMask LayerMaskDefault;
    public LayerMask LayerMaskDefaultCreatingObject;
    public bool MovingConstruction;
    public BuyPlantCard PathWaySendoConstruida;
    public tk2dSpriteCollectionData PavingSpriteCollection;
    private ActiveOperationType _activeOperation;
    /// <summary>
    /// Buffer reused by every GridArrayPathFind call, sized in Awake to gridSize plus 10 on each
    /// axis.
    /// </summary>
    private byte[,] _gridArrayPathFind;

    [SerializeField]
    private GameObject _mouseHoverFollowing;

    internal string _myPrefabToBuildName;
    public BaseSprite _selectedBuilding;
    internal GameObject background;
    internal float cameraHeight;
    internal Vector2 cameraLimitFromCenter;
    internal float cameraWidth;
    internal GameObject cameraWrapper;
    internal bool canDrag;
    internal GFRectGrid grid;
    /// <summary>
    /// Zero-based: a tile whose GridPosition is (1,1) sits at [0,0], and cells with no tile stay
    /// null.
    /// </summary>
    public CTile[,] gridTileScripts;
    /// <summary>
    /// Read once in Awake; with 30 by 30 both grid arrays become 40 by 40, so indices run from 0 to
    /// 39.
    /// </summary>
    public Vector2 gridSize = new Vector2(30, 30);
    internal GameObject gridWrapper;
    public tk2dCamera isoCamera;
    internal Vector3 isoDirection;
    internal bool mousePressed;
    internal Vector3 mouseLastPos = new Vector3(0, 0, 0);
    internal Vector3 myHoverLastGoodPosition;
    internal GameObject objectsWrapper;
    public CTile tileHoverObject;
    internal GameObject[] tileObjects;
    internal float windowHeight;
    internal float windowWidth;

    internal bool _canBuildOnHover = true;
    public tk2dSpriteCollectionData FloorDaySprites;
    public tk2dSpriteCollectionData FloorNightSprites;
    /// <summary>
    /// Assigning through the property plays the fluff sound when the object has a CSprite, while
    /// writing the field directly skips it.
    /// </summary>
    internal GameObject MouseHoverFollowing
    {
        get { return _mouseHoverFollowing; }
        set
        {
            _mouseHoverFollowing = value;
            if (_mouseHoverFollowing != null && _mouseHoverFollowing.GetComponent<CSprite>() != null)
                _mouseHoverFollowing.GetComponent<CSprite>().PlayFluffSFX();
        }
    }

    /// <summary>
    /// The setter always calls UnSelect on the previous building, even when the same one is
    /// assigned again. It then sets Runtime.CanUnSelect to false on the new one and plays its fluff
    /// sound if it is a CSprite.
    /// </summary>
    internal BaseSprite SelectedBuilding
    {
        get { return _selectedBuilding; }
        set
        {
            if (_selectedBuilding != null)
                _selectedBuilding.UnSelect();

            _selectedBuilding = value;

            if (value != null)
            {
                value.Runtime.CanUnSelect = false;

                if (value is CSprite)
                    value.PlayFluffSFX();
            }
        }
    }

    /// <summary>
    /// Writes go through SetActiveOperation, so the pickable layer changes together with the mode.
    /// </summary>
    public ActiveOperationType ActiveOperation
    {
        get { return _activeOperation; }
        set { SetActiveOperation(value); }
    }

    private bool night = true;

    /// <summary>
    /// Setting it runs Garden.garden.ControlaAmbiente when a Garden exists; Start writes the field
    /// directly for its random pick, so that first value triggers nothing.
    /// </summary>
    public bool Night
    {
        get { return night; }
        set 
        {
            night = value;

            if (Garden.garden)
                Garden.garden.ControlaAmbiente();
        }
    }

    /// <summary>
    /// Writes one byte per cell, checked in this order: no tile gives 0; in road mode a tile
    /// without road gives 0 unless a completed bridge1 or bridge2 stands on it; a pond gives 255
    /// unless such a bridge stands on it; an empty tile gives 1 (or 5 by the walker rule); any tile
    /// with a building gives 4, bridged ponds included. The same array is returned on every call,
    /// so a later call overwrites what an earlier caller holds.
    /// </summary>
    public byte[,] GridArrayPathFind(bool OnlyRoad = false)
    {
	    // Inclusive bound: with gridSize.x at 30 the loop runs col from 0 to 39, the last index of
	    // the 40-wide buffer.
	    for (var col = 0; col <= gridSize.x + 9; col++)
	    {
		    for (var row = 0; row <= gridSize.y + 9; row++)
		    {
			    if (gridTileScripts[col, row] == null)
			    {
				    _gridArrayPathFind[col, row] = 0;
				    continue;
			    }

			    if (OnlyRoad && !gridTileScripts[col, row].TemRoad())
			    {
				    // Only a finished bridge lets a tile without road go on to the checks below.
				    if (gridTileScripts[col, row].GameObjectBuilt == null || !gridTileScripts[col, row].GameObjectBuilt.SaveData.BuldingCompleted || (gridTileScripts[col, row].GameObjectBuilt.MyName != "bridge1" && gridTileScripts[col, row].GameObjectBuilt.MyName != "bridge2"))
				    {
					    _gridArrayPathFind[col, row] = 0;
					    continue;
				    }
			    }

			    if (gridTileScripts[col, row].TemPond())
			    {
				    if (gridTileScripts[col, row].GameObjectBuilt == null || !gridTileScripts[col, row].GameObjectBuilt.SaveData.BuldingCompleted || (gridTileScripts[col, row].GameObjectBuilt.MyName != "bridge1" && gridTileScripts[col, row].GameObjectBuilt.MyName != "bridge2"))
				    {
					    _gridArrayPathFind[col, row] = 255;
					    continue;
				    }
			    }
			    
			    var referenceTile = gridTileScripts[col, row];

			    if (referenceTile.GameObjectBuilt == null)
			    {
				    if (OnlyRoad)
				    {
					    // A free road cell is 1; a walker whose last valid tile matches this tile marks it 5.
					    _gridArrayPathFind[col, row] = 1;
					    // LastValidGridTile is compared with the tile's one-based GridPosition,
					    // which is one higher on each axis than the array index col, row.
					    foreach (var movePathGrid in MovePathGrid.CoisasAndando)
					    {
						    if (movePathGrid.LastValidGridTile ==
						        referenceTile.GridPosition)
						    {
							    _gridArrayPathFind[col, row] = 5;
							    break;
						    }
					    }
				    }
				    else
				    {
					    _gridArrayPathFind[col, row] = 1;
				    }
			    }
			    else
			    {
				    _gridArrayPathFind[col, row] = 4;
			    }
		    }
	    }
	    // These three cells are set to 1 after the loop, whatever their tiles hold.
	    _gridArrayPathFind[23, 11] =1;
		_gridArrayPathFind[24, 11] =1;
		_gridArrayPathFind[25, 11] =1;
        return _gridArrayPathFind;
    }

    private void Awake()
    {
        instance = this;

   
        GridObjectList = new GridObjectList();

        gridWrapper = GameObject.Find("GridWrapper");
        tileObjects = GameObject.FindGameObjectsWithTag("ISOTiles");
        cameraWrapper = GameObject.FindGameObjectWithTag("CameraWrapper");
        objectsWrapper = GameObject.FindGameObjectWithTag("IsoObjectsWrapper");
        grid = GameObject.Find("Grid").GetComponent<GFRectGrid>();

        isoDirection = isoCamera.transform.forward;
        // The arrays are sized from gridSize here, so changing gridSize after Awake leaves them at
        // the old size.
        gridTileScripts = new CTile[(int) gridSize.x + 10, (int) gridSize.y + 10];
        _gridArrayPathFind = new byte[(int) gridSize.x + 10, (int) gridSize.y + 10];

        foreach (var tileObject in tileObjects)
        {
            var gridTile = tileObject.GetComponent<CTile>();

            if (gridTile == null)
                continue;

            var gridTilePosX = (int) gridTile.GridPosition.x;
            var gridTilePosY = (int) gridTile.GridPosition.y;

            // Precondition: every tile's GridPosition is at least 1 on both axes and no more than
            // gridSize plus 10, because the array index is GridPosition minus one.
            gridTileScripts[gridTilePosX - 1, gridTilePosY - 1] = gridTile;
        }

        // The inspector values are divided by 80 here and multiplied back by 80 below, so
        // cameraLimitFromCenter uses the original value.
        IsoWidth = IsoWidth/80;
        IsoHeight = IsoHeight/80;

        // Width comes from height times the camera aspect, for example 1080 * 16/9 = 1920.
        windowWidth = Screen.height*isoCamera.GetComponent<Camera>().aspect;
        windowHeight = Screen.height;

        cameraWidth = windowWidth;
        cameraHeight = windowHeight;

        // Example: with IsoWidth set to 1600 and cameraWidth 960, x gives (1600 - 960) / 160 = 4.
        // The y limit uses the same formula scaled by 0.3.
        cameraLimitFromCenter.x = ((IsoWidth*80) - cameraWidth)/160;
        cameraLimitFromCenter.y = (((IsoHeight*80) - cameraHeight)/160)*0.3f;

        // Called directly so that the EasyTouch pickable layer is set from the start.
        SetActiveOperation(ActiveOperationType.Normal);
    }

    void Start()
    {
        // Picks day or night with even odds and writes the field, so ControlaAmbiente is not
        // called. When Messages.tutorial_garden3 is false, night is then forced through the
        // property.
        night = UnityEngine.Random.Range(0, 100) < 50;

        if (Main.main != null && !Main.main.player.Messages.tutorial_garden3)
            Night = true;

        // SlowUpdate loops forever, so this coroutine runs for as long as this object does.
        StartCoroutine(SlowUpdate());
    }

    void LateUpdate()
    {
		// While a construction is being moved, a hover tile within 10% of a viewport edge makes
		// CameraZoom point at it and flags the matching axis. Precondition: tileHoverObject is set
		// whenever MovingConstruction is true.
		if (MovingConstruction)
		{
			Vector3 tileObjViewportPos = CameraZoom.cameraZoom.GetComponent<Camera>().WorldToViewportPoint(tileHoverObject.transform.position);
			if (tileObjViewportPos.x < 0.1 || tileObjViewportPos.x > 0.9)
			{
				CameraZoom.cameraZoom.CTileToPointTo = tileHoverObject;
				CameraZoom.cameraZoom.NeedMoveX = true;
			}
			if (tileObjViewportPos.y < 0.1 || tileObjViewportPos.y > 0.9)
			{
				CameraZoom.cameraZoom.CTileToPointTo = tileHoverObject;
				CameraZoom.cameraZoom.NeedMoveY = true;
			}
		}

	    // Stored on every frame, including frames where nothing is being moved.
	    mouseLastPos = Input.mousePosition;
    }

    public IEnumerator SlowUpdate()
    {
        while (true)
        {
            // Runs about once a second, not every frame.
            GridObjectList.UpdateCounter();
            yield return new WaitForSeconds(1.0f);
        }
    }

    public void SetActiveOperation(ActiveOperationType tools)
    {
        _activeOperation = tools;
        // Both building modes pick with LayerMaskDefaultCreatingObject; every other mode, Normal
        // included, uses LayerMaskDefault.
        if (tools == ActiveOperationType.Building || tools == ActiveOperationType.BuildingRoad)
            EasyTouch.SetPickableLayer(LayerMaskDefaultCreatingObject);
        else
            EasyTouch.SetPickableLayer(LayerMaskDefault);
    }

    /// <summary>
    /// Needs _myPrefabToBuildName to be set by prepareToBuildAndWaitPosition first. Returns false,
    /// leaving the preview in place, when the instantiated object is not a GameObject.
    /// </summary>
    public bool PlaceBuild(bool selectBuild = false)
    {
        // The build spot is shifted half a cell toward -x and +z before GridToWorld, so a hover
        // position of (10, 0, 7) becomes grid (9.5, 0, 7.5).
        var gelocTranslate = new Vector3(myHoverLastGoodPosition.x - 0.5f, myHoverLastGoodPosition.y,
            myHoverLastGoodPosition.z + 0.5f);
        var geloc = new Vector3(myHoverLastGoodPosition.x, myHoverLastGoodPosition.y, myHoverLastGoodPosition.z);

        var pos = grid.GridToWorld(gelocTranslate);

        var newObject = Instantiate(Resources.Load("Prefabs/" + _myPrefabToBuildName)) as GameObject;

        if (newObject != null)
        {
            newObject.transform.position = pos;
            newObject.transform.rotation = Quaternion.Euler(0, 45, 0);
            var newSprite = newObject.GetComponent<CSprite>();

            // Relies on the prefab carrying a CSprite, whose MyName is used to name the new
            // object.
            newObject.name = "build_" + newSprite.MyName;

            Destroy(MouseHoverFollowing);

            MouseHoverFollowing = null;

            // With selectBuild the new building becomes the hover object through the property,
            // which plays its fluff sound.
            if (selectBuild)
            {
                newSprite.Select();

                MouseHoverFollowing = newSprite.gameObject;
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes zero-based array indices, unlike GetCTile, which takes one-based coordinates.
    /// </summary>
    public GameObject getTileAtGrid(int x, int y)
    {
        return gridTileScripts[x, y].gameObject;
    }

    public GameObject getTileAtGrid(float x, float y)
    {
        // The casts truncate, so (3.5, 2.5) gives col 3 and row 3.
        var col = (int) (x - 0.5f);
        var row = (int) (y + 0.5f);

        return getTileAtGrid(col, row);
    }

    /// <summary>
    /// Enters Building mode with a preview of the named prefab in BuildMode and looks for a start
    /// tile. If none can be found, it shows a message and cancels back to Normal.
    /// </summary>
    public void prepareToBuildAndWaitPosition(string _PrefabName, bool SideOfCurrent = false)
    {
        UIScript.garden.interfaceCreateItem.Hide(0.1f);
        UIScript.garden.interfaceItemSelected.Hide(0.1f);
		
		SetActiveOperation (ActiveOperationType.Building);

        Destroy(MouseHoverFollowing);
			
        _myPrefabToBuildName = _PrefabName;

        // Set through the field: the fluff sound plays once, below, when the preview is in place.
        _mouseHoverFollowing = Instantiate(Resources.Load("Prefabs/" + _myPrefabToBuildName)) as GameObject;
		var cSprite = MouseHoverFollowing.GetComponent<CSprite> ();
		if (cSprite != null)
			cSprite.Status = SpriteStatus.BuildMode;

        CTile startTile;

        // With SideOfCurrent the fit search starts from the current hover tile; otherwise it is
        // passed null.
        if (SideOfCurrent)
        {
            startTile = TileUtils.GetNearestFromCenterWhereFit(cSprite, tileHoverObject);
        }
        else
        {
            startTile = TileUtils.GetNearestFromCenterWhereFit(cSprite, null);
        }

        // Bridges get no fallback search: with no fitting tile the player sees the nobridgespace
        // message and build mode is cancelled.
        if (startTile == null)
        {
            if (cSprite.MyName == "bridge1" || cSprite.MyName == "bridge2")
            {
                UIScript.garden.dialogTutorial.Show(string.Format(I2.Loc.LocalizationManager.GetTermTranslation("nobridgespace", false), Main.main.player.Name), TutorialPerson.Jack, 1f);
                if (SelectedBuilding)
                    SelectedBuilding.UnSelect();
                SetActiveOperation(ActiveOperationType.Normal);
                Destroy(MouseHoverFollowing);
                MouseHoverFollowing = null;
                return;
            }
        }

        // Other objects fall back to the first tile that has no building and an empty pathway.
        // foreach on the 2D array visits [0,0], [0,1] and so on, so column 0 is scanned first. A
        // bridge whose start tile is occupied skips this and keeps that tile.
        if (startTile == null || startTile.GameObjectBuilt != null || !startTile.isEmptyPathway())
        {
            if (cSprite.MyName != "bridge1" && cSprite.MyName != "bridge2")
            {
                foreach (var ctile in gridTileScripts)
                {
                    if (ctile != null && ctile.GameObjectBuilt == null && ctile.isEmptyPathway())
                    {
                        startTile = ctile;
                        break;
                    }
                }
            }
        }

        // Same cancel path as the bridge case, with the nomorespace message.
        if (startTile == null)
        {
            UIScript.garden.dialogTutorial.Show(string.Format(I2.Loc.LocalizationManager.GetTermTranslation("nomorespace", false), Main.main.player.Name), TutorialPerson.Jack, 1f);
            if (SelectedBuilding)
                SelectedBuilding.UnSelect();
            SetActiveOperation(ActiveOperationType.Normal);
            Destroy(MouseHoverFollowing);
            MouseHoverFollowing = null;
            return;
        }

        startTile.actionHover(true);
		CameraZoom.cameraZoom.CTileToPointTo = startTile;
        cSprite.SnapToGridHoverPosition();
		cSprite.PlayFluffSFX();
    }

    /// <summary>
    /// Cancels in two cases, a selected building that is not blocked or one still in build mode.
    /// Each returns to Normal and destroys the preview. A blocked selected building keeps the mode
    /// and the preview, but the selection is still cleared at the end.
    /// </summary>
    public void UnSelectAll()
    {
        if (SelectedBuilding != null)
        {
            var cSprite = SelectedBuilding.GetComponent<CSprite>();
            if (!SelectedBuilding.IsBlocked() && SelectedBuilding.Status == SpriteStatus.Selected)
            {
                SelectedBuilding.UnSelect();
                SetActiveOperation(ActiveOperationType.Normal);
                Destroy(MouseHoverFollowing);
                MouseHoverFollowing = null;
            }
            if (SelectedBuilding.Status == SpriteStatus.BuildMode)
            {
                SelectedBuilding.UnSelect();
                SetActiveOperation(ActiveOperationType.Normal);
                Destroy(MouseHoverFollowing);
                MouseHoverFollowing = null;
            }
        }
        // Clearing through the property calls UnSelect on the building once more.
        SelectedBuilding = null;
        UIScript.garden.UnSelect();
    }

    /// <summary>
    /// True only when no preview follows the mouse and neither building mode is active.
    /// </summary>
    internal bool PodeSelecionarBuilding()
    {
        return MouseHoverFollowing == null && ActiveOperation != ActiveOperationType.Building && ActiveOperation != ActiveOperationType.BuildingRoad;
    }

    public CTile GetCTile(int col, int row)
    {
        CTile result = null;
        // One-based: accepts 1 up to the array length on each axis and reads [col-1, row-1]. Zero,
        // negative or larger values give null.
        if (col > 0 && row > 0 && col <= gridTileScripts.GetLength(0) && row <= gridTileScripts.GetLength(1))
        {
            result = gridTileScripts[col - 1, row - 1];
        }
        return result;
    }

    public CTile GetCTile(Vector2 position)
    {
        // Fractions are truncated, so (3.9, 2.1) reads tile (3, 2).
        return GetCTile((int) position.x, (int) position.y);
    }

    internal void prepareToBuildPathWay(BuyPlantCard cardPathway)
    {
        PathWaySendoConstruida = cardPathway;
        // Set through the property, so picking switches to LayerMaskDefaultCreatingObject.
        ActiveOperation = ActiveOperationType.BuildingRoad;
    }

    public bool GestureNaInterface(Gesture gesture)
    {
        // True when the gesture picked an object on the Interface or InterfaceISO layer; a gesture
        // that picked nothing gives false.
        return gesture.pickObject != null && (gesture.pickObject.layer == LayerMask.NameToLayer("Interface") ||
                gesture.pickObject.layer == LayerMask.NameToLayer("InterfaceISO"));
    }

    internal void UnSelectIfNotInBuildMode()
    {
        // A building in build mode stays selected; any other is cleared through the property,
        // which calls its UnSelect.
        if (SelectedBuilding != null)
            if (SelectedBuilding.Status != SpriteStatus.BuildMode)
                SelectedBuilding = null;
    }

    void OnGUI()
    {
    }

    public void AdjustCameraIfNeed(GameObject _gameObject)
    {
        // Pans 400 units per second toward the edge the object is near: above 0.9 or below 0.15
        // vertically, and below 0.15 or above 0.85 horizontally. At 60 frames per second each call
        // moves about 6.7 units, and near a corner both axes move.
        if (isoCamera.GetComponent<Camera>().WorldToViewportPoint(_gameObject.transform.position).y > 0.9)
            isoCamera.GetComponent<Camera>().transform.Translate(0, 400 * Time.deltaTime, 0);
        if (isoCamera.GetComponent<Camera>().WorldToViewportPoint(_gameObject.transform.position).y < 0.15)
            isoCamera.GetComponent<Camera>().transform.Translate(0, -400 * Time.deltaTime, 0);
        if (isoCamera.GetComponent<Camera>().WorldToViewportPoint(_gameObject.transform.position).x < 0.15)
            isoCamera.GetComponent<Camera>().transform.Translate(-400 * Time.deltaTime, 0, 0);
        if (isoCamera.GetComponent<Camera>().WorldToViewportPoint(_gameObject.transform.position).x > 0.85)
            isoCamera.GetComponent<Camera>().transform.Translate(400 * Time.deltaTime, 0, 0);
    }

    /// <summary>
    /// Collects every tile that has a road and for which isEmpty is true, then picks one with
    /// Random.Range, whose upper bound is exclusive.
    /// </summary>
    public CTile GetRandomRoad()
    {
        var list = new List<CTile>();
        foreach (var tile in gridTileScripts)
        {
            if (tile != null && tile.TemRoad() && tile.isEmpty())
                list.Add(tile);
        }
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}
