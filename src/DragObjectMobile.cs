/*
 * Lets a building's collider select the building on a tap or mouse release and drag it across the
 * grid. The owning BaseSprite is the grandparent's when one is found, otherwise this object's own,
 * and taps are matched against that grandparent. Dragging moves only the selected, movable
 * building and marks it and the IsoManager as moving, which stops camera panning. Touch up and
 * drag end clear those flags.
 */
using UnityEngine;
using System;
using DarkTonic.MasterAudio;
using Random = UnityEngine.Random;
using System.Linq;
using System.Xml.Serialization;

public class DragObjectMobile : MonoBehaviour
{
	bool moving;
	
	public CTile GridObject = null;
	public int PathFindingWeight;
	public Vector2 GridPosition = new Vector2(0,0);
	
	GameObject myRoot = null;
	
	BaseSprite rootSprite;
	
    private void Start()
	{		
		// Both ancestors must exist before the grandparent is read; if it carries no BaseSprite,
		// the object falls back to itself.
		if (this.gameObject.transform.parent != null && this.gameObject.transform.parent.parent != null)
		{
			myRoot = this.gameObject.transform.parent.parent.gameObject;
			rootSprite = myRoot.transform.GetComponent<BaseSprite>();
		}
		
		if (rootSprite == null)
		{
			myRoot = this.gameObject;
			rootSprite = myRoot.transform.GetComponent<BaseSprite>();
		}		
	}
    void OnEnable()
    {		
		EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_DragStart += DragStart;
        EasyTouch.On_DragEnd += DragEnd;
    }

    private void DragEnd(Gesture gesture)
    {
        IsoManager.instance.MovingConstruction = false;
    }

    private void DragStart(Gesture gesture)
    {       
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
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_DragStart -= DragStart;
        EasyTouch.On_DragEnd -= DragEnd;
    }

    void On_Drag(Gesture gesture)
    {
        if (IsoManager.instance.SelectedBuilding == rootSprite && rootSprite != null && IsoManager.instance.SelectedBuilding.Information.CanMove)
        {
            // The building is snapped only when triggerHoverOnCTile returns true for the touch
            // position and the building's current tile.
            if (TileUtils.triggerHoverOnCTile(gesture.position, IsoManager.instance.SelectedBuilding.Runtime.GridPosition.GridCTile))
            {
                rootSprite.SnapToGridHoverPosition();
                rootSprite.Moving = true;
                IsoManager.instance.MovingConstruction = true;
            }
        }
    }

    private void On_TouchUp(Gesture gesture)
    {
        if (rootSprite!=null)
        {
            rootSprite.Moving = false;
        }
    }

    void OnMouseDrag()
	{
		
	}
	
    void OnMouseUp()
	{
		MouseUpAction();			
	}
	
	void MouseUpAction()
	{
		if (IsoManager.instance.PodeSelecionarBuilding() && rootSprite.Status == SpriteStatus.Placed)
		{		
			rootSprite.Select();
		}
	}
	
	void On_SimpleTap(Gesture gesture)
	{
		// The instance IDs of the picked object's grandparent and myRoot must match, so a tap on
		// another building's collider is ignored; everything is unselected first so that only this
		// building ends up selected.
		if (IsoManager.instance.PodeSelecionarBuilding() && gesture.pickObject != null && myRoot != null && gesture.pickObject.transform.parent != null && gesture.pickObject.transform.parent.parent != null && myRoot.GetInstanceID() == gesture.pickObject.transform.parent.parent.gameObject.GetInstanceID() && rootSprite.Status == SpriteStatus.Placed)
		{			
			IsoManager.instance.UnSelectAll();
			
			rootSprite.Select();
		}
	}
}
