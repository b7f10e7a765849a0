/*
 * Drives the board camera's zoom and pan from EasyTouch pinches, drags and swipes and from the
 * mouse wheel. Gestures only set a zoom speed or a swipe direction and speed. Update integrates
 * these each frame with decay, clamps zoom between distMin and distMax, stores it on the player
 * and mirrors it on a scrollbar. A target tile makes the camera slide until the tile sits near
 * mid-view, and panning is suspended while a construction is moved.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using Random = UnityEngine.Random;
using System.Linq;

[System.Serializable]
public class CameraZoom : MonoBehaviour
{
	public static CameraZoom cameraZoom;

    public GameObject ISOCamObject;
	
	internal tk2dCamera CameraBoard;	

    public float distMin = 4;
    public float distMax = 8;
    internal Vector2 mouseDelta = new Vector2(0, 0);

	public Vector2 SwipeVector;

	public float zoomSpeedModifier = 5;
	public float zoomSpeed = 0;
	
	public float swipeSpeed = 0;
	
	public float dist;

	internal IsoManager	isoManagerScript;

	private Vector3 deltaPosition;
	public Vector2 DeltaCameraMovement;
	internal Vector3 myPosLocalT;

    public tk2dUIScrollbar ZoomScroll;

    private bool moving;
    private bool pIn = false;
    private bool pOut = false;
    private Vector2 posi;

    [SerializeField]
    private CTile _CTileToPointTo = null;

    float TimeBiggerThanZoomMax = 0f;

    public CTile CTileToPointTo
    {
        get { return _CTileToPointTo; }
        set { _CTileToPointTo = value; }
    }

	void Start()
	{ 
		isoManagerScript = IsoManager.instance;
		CameraBoard = GetComponent<tk2dCamera>();
		cameraZoom = this;
        dist = Main.main.player.CameraZoom;
    }
		
	void OnEnable()
	{
		EasyTouch.On_PinchIn += On_PinchIn;
		EasyTouch.On_PinchOut += On_PinchOut;
		EasyTouch.On_PinchEnd += On_PinchEnd;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_Drag += On_Drag;
		EasyTouch.On_TouchStart += On_Touch;
	}
	
	void On_Touch(Gesture gesture)
	{
		swipeSpeed = 0;
	}
	
	void On_Drag(Gesture gesture)
	{
		if (isoManagerScript.GestureNaInterface(gesture))
			return;
		
		if (isoManagerScript.MovingConstruction)
			return;
		
		// The pan direction is the opposite of the finger motion, and the speed is capped at 20
		// per event.
		SwipeVector = new Vector2(-gesture.deltaPosition.normalized.x, -gesture.deltaPosition.normalized.y);
		swipeSpeed = Mathf.Min(gesture.deltaPosition.magnitude, 20);
	}
	
	void On_Swipe(Gesture gesture)
	{
		if (isoManagerScript.GestureNaInterface(gesture))
			return;
		
		if (isoManagerScript.MovingConstruction)
			return;
		
		SwipeVector = new Vector2(-gesture.swipeVector.normalized.x, -gesture.swipeVector.normalized.y);
		swipeSpeed = Mathf.Min(gesture.deltaPosition.magnitude, 20);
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
		EasyTouch.On_PinchIn -= On_PinchIn;
		EasyTouch.On_PinchOut -= On_PinchOut;
		EasyTouch.On_PinchEnd -= On_PinchEnd;
		EasyTouch.On_Swipe -= On_Swipe;	
		EasyTouch.On_Drag -= On_Drag;	
		EasyTouch.On_TouchStart -= On_Touch;
	}

	void On_PinchIn(Gesture gesture)
	{
		pIn = true;
        zoomSpeed = -2;
	}
	
	void On_PinchOut(Gesture gesture)
	{
		pOut = true;
        zoomSpeed = 2;
	}
	
	void On_PinchEnd(Gesture gesture)
	{
		pIn = false;
		pOut = false;
		moving = false;
		posi = Vector2.zero;
    }
	
	void Update()
	{
        // Zoom speed is integrated, then decays each frame by a factor of 1 minus 4 times the
        // frame time; at 60 fps that is about 0.93 per frame, so a pinch impulse of 2 falls below
        // 2 percent within one second.
        dist += Time.deltaTime * zoomSpeed * zoomSpeedModifier;
		dist = Mathf.Clamp(dist, distMin, distMax); 
		CameraBoard.ZoomFactor = dist;
  
        zoomSpeed *= 1f - Time.deltaTime * 4f;

        if (!moving && Utils.ModalDialogs.Count == 0) 
        {
            // The wheel adds to the zoom speed rather than setting the zoom, so scrolling also
            // eases out; it is ignored while a modal dialog is open.
            zoomSpeed -= Input.GetAxis("Mouse ScrollWheel") * 10 * zoomSpeedModifier;
        }
		 
		if (CTileToPointTo != null)
		{
			Vector3 viewportPos = GetComponent<Camera>().WorldToViewportPoint(CTileToPointTo.transform.position);
			// The checks form one else-if chain, so horizontal centring comes first and vertical
			// movement starts only once x lies between 0.4 and 0.6; when both axes are inside that
			// band, the target is cleared.
			if (viewportPos.x < 0.4)
			{
				transform.Translate(-1000 * Time.deltaTime, 0 , 0);
				viewportPos = GetComponent<Camera>().WorldToViewportPoint(CTileToPointTo.transform.position);
				if (viewportPos.x > 0.1)
				{
					NeedMoveX = false;
				}
			}
			else if (viewportPos.x > 0.6)
			{
				transform.Translate(1000 * Time.deltaTime, 0 , 0);
				viewportPos = GetComponent<Camera>().WorldToViewportPoint(CTileToPointTo.transform.position);
				if (viewportPos.x < 0.9)
				{
					NeedMoveX = false;
				}
			}
			else if (viewportPos.y < 0.4)
			{
				transform.Translate(0, -1000 * Time.deltaTime, 0);
				viewportPos = GetComponent<Camera>().WorldToViewportPoint(CTileToPointTo.transform.position);
				if (viewportPos.y > 0.1)
				{
					NeedMoveY = false;
				}
			}
			else if (viewportPos.y > 0.6)
			{
				transform.Translate(0, 1000 * Time.deltaTime, 0);
				viewportPos = GetComponent<Camera>().WorldToViewportPoint(CTileToPointTo.transform.position);
				if (viewportPos.y < 0.9)
				{
					NeedMoveY = false;
				}
			}   
			else
			{
				_CTileToPointTo = null;
			}
		}
		
		if (!IsoManager.instance.MovingConstruction)
		{
			UpdateCameraMovement();
		}			
		else
		{
			swipeSpeed = 0;
			SwipeVector = Vector2.zero;
		}
        
        Main.main.player.CameraZoom = dist;
        // The scrollbar is inverted: dist at distMin shows 1 and at distMax shows 0, so with the
        // defaults 4 and 8 a dist of 6 shows 0.5.
        ZoomScroll.Value = 1-(dist - distMin) / (distMax - distMin);
    }

    public void OnGUI()
    {
    }

    public bool NeedMoveX;
    public bool NeedMoveY;

	public void UpdateCameraMovement()
	{		
		if (swipeSpeed > 0)
		{
			swipeSpeed -= Time.deltaTime*10;
		}
		else
		{
			swipeSpeed = 0;
		}
		// 60 / (1 / smoothDeltaTime) equals 60 times the frame time, so the step scales with frame
		// length: swipeSpeed 20 moves 20 units per frame at 60 fps and 40 at 30 fps, while
		// swipeSpeed drops by 10 per second down to zero.
		ISOCamObject.transform.Translate(
		(SwipeVector.x * swipeSpeed * (60 / (1/Time.smoothDeltaTime)))			
			,
		(SwipeVector.y * swipeSpeed * (60 / (1/Time.smoothDeltaTime)))			
			,			
			0);
	}
	
	void CameraZoomControl(tk2dUIScrollbar obj)
	{		
        // Inverse of the scrollbar mapping in Update: a value of 1 gives distMin and 0 gives
        // distMax.
        dist = distMin + (distMax-distMin) * (1-obj.Value);
	}
}
