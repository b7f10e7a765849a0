/*
 * Models one grid cell: its occupancy, lock, floor sprite and path-way data, with CTileSaveData
 * copying these to and from saves and CTileSnap tying an object to a cell by grid position. Each
 * tile listens for EasyTouch taps and drags. A tap either selects the building on the tile or,
 * while a path way is being built, charges for and paints or deletes one. Mouse hover tints an
 * overlay green or red to show whether the active path way fits, and neighbour, emptiness and
 * path-way queries serve placement code.
 */
using System;
using UnityEngine;
using DarkTonic.MasterAudio;
using Random = UnityEngine.Random;
using System.Linq;
using System.Xml.Serialization;

public class CTileSaveData
{
	public Vector2 Position;

    public TileStatus status;

    public CObjectInfo pathWay;

    public string spriteNoChaoName;

	public bool Locked;
	
	public CTileSaveData()
	{
	}
	
	public CTileSaveData(CTile cTile)
	{
        status = cTile.status;
		Position = cTile.GridPosition;
		pathWay = cTile.PathWay;
		spriteNoChaoName = cTile.spriteNoChao.CurrentSprite.name;
		Locked = cTile.Locked;
	}

	/// <summary>
	/// Restores saved state onto a live tile, and pathWay must be non-null because its GridTile is
	/// set. Tiles whose path-way sprite name is s go to the garden's path-way list and all others
	/// to its pool. The floor sprite is then shown again under its saved name.
	/// </summary>
	public void UpdateLoadedDate(CTile tile)
	{
        tile.status = status;
		tile.PathWay = pathWay;
		pathWay.GridTile = tile;
		if (pathWay.SpriteName == "s")
		{
			Garden.garden.GardenPathWay.Add(tile);
		}
		else
		{
			Garden.garden.GardenPool.Add(tile);
		}
		tile.spriteNoChao.SetSprite(spriteNoChaoName);
		tile.spriteNoChao.gameObject.SetActive(true);
		tile.Locked = Locked;
	}
}

public class CTile : MonoBehaviour
{			
	public Vector2 GridPosition = new Vector2(0,0);
	public bool _locked = false;
    private TileStatus _status;

	public bool empty = true;
	
	public bool Locked
	{
		get { return _locked; }
		set { _locked = value; }
	}

    public TileStatus status
    {
        get { return _status; }
        set { _status = value; }
    }
	
	internal GFRectGrid	grid;
	internal IsoManager	isoManagerScript;
	internal GameObject gridWrapper;
	internal GameObject objectsWrapper;
		
	internal GameObject childrenEven = null;
	internal GameObject childrenOdd = null;
	internal tk2dSprite spriteNoChao;
		
	private BaseSprite _GameObjectBuilt;

	public BaseSprite GameObjectOver;

	public CObjectInfo PathWay;
	
	public BaseSprite GameObjectBuilt
	{
		get { return _GameObjectBuilt; }
		// Clearing an occupied tile frees it, setting empty and Free; assigning an object leaves
		// empty and status for the caller to update.
		set
		{
			if (!value && _GameObjectBuilt)
			{
				empty = true;
				status = TileStatus.Free;
			}
			_GameObjectBuilt = value;
		}
	}

	public bool isVisible()
	{
		return childrenEven != null && childrenEven.GetComponent<Renderer>().isVisible;
	}
	
	void Awake()
	{						
		grid = GameObject.FindGameObjectWithTag("Grid").GetComponent<GFRectGrid>();
		gridWrapper = GameObject.Find("GridWrapper");
		
		objectsWrapper = GameObject.FindGameObjectWithTag("IsoObjectsWrapper");		

		// Inactive children are included so the floor sprite is found while disabled; it stays
		// hidden until a saved floor sprite is applied.
		foreach (Renderer childRenderer in GetComponentsInChildren<Renderer>(true))
		{
			if (childRenderer.gameObject.name == "Even")
			{	

				childrenEven = childRenderer.gameObject;
			}
			else if (childRenderer.gameObject.name == "Odd")
			{
				
				childrenOdd = childRenderer.gameObject;
			}
			else if (childRenderer.gameObject.name == "MyGraphic")
			{
				spriteNoChao = childRenderer.gameObject.GetComponent<tk2dSprite>();
				spriteNoChao.gameObject.SetActive(false);
				spriteNoChao.GetComponent<Renderer>().enabled = true;
			}
		}
		GetComponent<Renderer>().enabled = false;
		// Each tile gets its own hover overlay, centred on the tile, which OnMouseOver tints and
		// OnMouseExit hides.
		MouseOver = ((GameObject)Instantiate(Resources.Load("Prefabs/MouseOver"))).GetComponent<tk2dSprite>();
		MouseOver.transform.parent = transform;
		MouseOver.transform.localPosition = Vector3.zero; 
	}
	
	public void Start()
	{
		isoManagerScript = IsoManager.instance;
	}
	
	public void Update()
	{
		
	}		

	void OnEnable()
	{
		EasyTouch.On_SimpleTap += On_SimpleTap;
		EasyTouch.On_Drag += On_Drag;			
		EasyTouch.On_Drag2Fingers += On_Drag2Fingers;
	}
	
	void OnDisable()
	{
		UnsubscribeEvents();
	}

	void OnDestroy()
	{
		UnsubscribeEvents();
	}
	
	void UnsubscribeEvents()
	{
		// Unsubscribe	
		EasyTouch.On_SimpleTap -= On_SimpleTap;
		EasyTouch.On_Drag -= On_Drag;	
		EasyTouch.On_Drag2Fingers -= On_Drag2Fingers;
	}
	
	void On_Drag2Fingers(Gesture gesture)
	{
		if(gesture.pickObject != gameObject)
			return;

		On_Drag(gesture);
	}
	void On_Drag(Gesture gesture)
	{
		if(gesture.pickObject != gameObject)
			return;
			
		if(gesture.touchCount <= 2)
		{
			DragWithTouch(gesture.deltaPosition);
		}
	}
	
	void On_SimpleTap(Gesture gesture)
	{
		if( isoManagerScript.GestureNaInterface(gesture))
			return;
		
		// Every tile receives every tap, so a tile that was not tapped still deselects the
		// building standing on it, if that building allows it.
		if(gesture.pickObject != gameObject)
		{
			if(isoManagerScript.SelectedBuilding != null && isoManagerScript.SelectedBuilding == GameObjectBuilt)
			{
				if(isoManagerScript.SelectedBuilding.Runtime.CanUnSelect)
				{
					isoManagerScript.UnSelectIfNotInBuildMode();
				}
			}
			
			return;
		}
		
		ClickAction();	
	}

	void OnMouseDrag()
	{
		DragWithMouse();
	}	

	void OnMouseOver()
	{		
		actionHover(true);
		
		// Half-transparent green means ClickAction would accept the current path way here: the
		// tile is unlocked and empty and does not already carry that path-way sprite.
		if (IsoManager.instance.ActiveOperation == ActiveOperationType.BuildingRoad)
		{
			MouseOver.GetComponent<Renderer>().enabled = true;

			if (isEmpty() && PathWayDiferenteDesta(isoManagerScript.PathWaySendoConstruida.pavingObject.SpriteName))
			{
				MouseOver.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0.5f);
			}
			else
			{
				MouseOver.color = new Color(Color.red.r, Color.red.g, Color.red.b, 0.5f);
			}
        }
	}
	
	void OnMouseExit()
	{
		MouseOver.GetComponent<Renderer>().enabled = false;
	}
	
	public void ClickAction()
	{
		// While a path way is being built, delete mode or the middle mouse button removes an
		// existing one at no cost. Otherwise a fitting tile is charged the prefab price,
		// ChangeRoad runs only as the payment callback, and the early return keeps the tap from
		// also selecting a building.
		if (isoManagerScript.PathWaySendoConstruida != null)
		{
			if ((interfacePathWay.instance.Deleting || Input.GetMouseButtonDown(2)) && PathWay != null)
			{
				ChangeRoad();
			}
			else if (isEmpty() && PathWayDiferenteDesta(isoManagerScript.PathWaySendoConstruida.pavingObject.SpriteName) && !interfacePathWay.instance.Deleting)
			{
				Main.main.player.EfetuaOperacaoSeTiverDinheiro(isoManagerScript.PathWaySendoConstruida.prefabObject.Data.PriceCoin, isoManagerScript.PathWaySendoConstruida.prefabObject.Data.PriceGem, ChangeRoad, null);
				return;
			}	
		}

        if (IsoManager.instance.PodeSelecionarBuilding() && GameObjectBuilt != null && GameObjectBuilt.CanSelectNow())
        {
            GameObjectBuilt.Select();
        }
	}
	
	void ChangeRoad()
	{
		isoManagerScript.PathWaySendoConstruida.pavingObject.ChangeTile(this, true);
		if (interfacePathWay.instance.Deleting)
		{
			MasterAudio.PlaySound("sfx_break");
		}
		else if (isoManagerScript.PathWaySendoConstruida.pavingObject.SpriteName == "s")
		{
			MasterAudio.PlaySound("buyroad");
		}
		else
		{
			MasterAudio.PlaySound("buypond");
		}
	}
	
	void DragWithMouse()
	{		 
				
	}
	
	void DragWithTouch(Vector2 delta)
	{
		
	}
	
	public void actionHover(bool isOver)
	{
		isoManagerScript.tileHoverObject = this;
	}
	
	public void Reset()
	{
		empty = true;
		status = TileStatus.Free;
	}
	
	/// <summary>
	/// True when a building or a path way occupies the tile and the occupant is not origem; a tile
	/// holding only a path way returns true for any origem, because no building can match it.
	/// </summary>
	public bool HaveSomething(BaseSprite origem)
	{
		return ((GameObjectBuilt != null || !isEmptyPathway())&& (origem == null || GameObjectBuilt != origem));
	}		
	
	/// <summary>
	/// A locked tile never counts as empty, and both the empty flag and a missing building are
	/// required.
	/// </summary>
	public bool isEmpty()
	{
		if (Locked)
			return false;
		if(empty && (!GameObjectBuilt))
			return true;

		return false;
	}
	
	public bool isEmptyPathway ()
	{
		if(PathWay == null)
			return true;
		
		return false;
	}
	
	public bool PathWayDiferenteDesta(string aPath)
	{
		if(PathWay == null)
			return true;
		else if (PathWay.SpriteName != aPath)
			return true;
		
		return false;
	}
	
	public void UpdatePathWay()
	{
		if (this!=null && PathWay != null)
		{
			PathWay.UpdateTileAndNeightbouds(this, true);
		}
	}
	
	/// <summary>
	/// True for the given tile itself and all eight neighbours, diagonals included, since every
	/// offset of -1, 0 or +1 on each axis is tested; a null tile gives false.
	/// </summary>
	internal bool EstaNaFrente(CTile objetoConstruindo)
	{
		if (objetoConstruindo != null)
		{
			if (GridPosition.x == objetoConstruindo.GridPosition.x + 1 &&
				GridPosition.y == objetoConstruindo.GridPosition.y)
			{
				return true;
			}
			if (GridPosition.x == objetoConstruindo.GridPosition.x + 1 &&
				GridPosition.y == objetoConstruindo.GridPosition.y + 1)
			{
				return true;
			}
			if (GridPosition.x == objetoConstruindo.GridPosition.x + 1 &&
				GridPosition.y == objetoConstruindo.GridPosition.y - 1)
			{
				return true;
			}
			if (GridPosition.x == objetoConstruindo.GridPosition.x - 1 &&
				GridPosition.y == objetoConstruindo.GridPosition.y - 1)
			{
				return true;
			}
			if (GridPosition.x == objetoConstruindo.GridPosition.x - 1 &&
				GridPosition.y == objetoConstruindo.GridPosition.y + 1)
			{
				return true;
			}
			if (GridPosition.x == objetoConstruindo.GridPosition.x - 1 &&
				GridPosition.y == objetoConstruindo.GridPosition.y)
			{
				return true;
			}
			if (GridPosition.x == objetoConstruindo.GridPosition.x &&
				GridPosition.y == objetoConstruindo.GridPosition.y-1)
			{
				return true;
			}
			if (GridPosition.x == objetoConstruindo.GridPosition.x &&
				GridPosition.y == objetoConstruindo.GridPosition.y+1)
			{
				return true;
			}
			if (GridPosition.x == objetoConstruindo.GridPosition.x &&
				GridPosition.y == objetoConstruindo.GridPosition.y)
			{
					return true;
			}
		}

		return false;
    }

	private tk2dSprite MouseOver;

	/// <summary>
	/// Locked tiles report neither a road nor a pond.
	/// </summary>
	public bool TemRoad()
	{
		return PathWay != null && PathWay.SpriteName == "s" && !Locked;
	}

	public bool TemPond()
	{
		return PathWay != null && PathWay.SpriteName == "p" && !Locked;
	}
}

[Serializable]
public class CTileSnapData
{
	public Vector2 GridPosition; 
	public Vector3 OffSet = Vector3.zero;

    /// <summary>
    /// Maps grid cells to world space at 128 units per cell, with cell (1,1) at the origin and y
    /// growing toward negative z; cell (3,2) gives (256, 0, -128).
    /// </summary>
    public Vector3 TransformPosition()
    {
        return new Vector3((GridPosition.x-1)*128, 0, -((GridPosition.y-1)*128));
    }
}
	
public class CTileSnap : MonoBehaviour
{
	private CTile _gridCTile;
	public CTileSnapData Data;
	
	public CTile GridCTile
	{
		get { return _gridCTile; }
		// Setting a tile also records its grid position in Data for saving; assigning null keeps
		// the last position.
		set
		{
			_gridCTile = value;
			if (value != null)
				Data.GridPosition = _gridCTile.GridPosition;
		}
	}
	
	/// <summary>
	/// Moves the object to its saved cell, then resolves the tile from Data.GridPosition the same
	/// way Start does.
	/// </summary>
	public void Loaded()
	{
        gameObject.transform.position = Data.TransformPosition();
		Start();
	}
	
	public void Start()
	{
		_gridCTile = IsoManager.instance.GetCTile(Data.GridPosition);
	}
}
