/*
 * Shows one of three child state objects for a tk2d UI item: over while enabled and hovered, out
 * while enabled and not hovered, and disabled otherwise. Hover events from uiItem drive IsOver
 * while the component is enabled, and the Enabled setter also switches the collider.
 */
using System;
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/tk2dUIHoverDisabledItem")]
public class tk2dUIHoverDisabledItem : tk2dUIBaseItemControl
{
	void Start()
	{
		SetState();
	}

public	void OnMouseEnter()
	{
        if (Enabled) {
            DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx-mouse-hover");
        }
	}

	void OnEnable()
	{
		if (uiItem) {
			uiItem.OnHoverOver += HoverOver;
			uiItem.OnHoverOut += HoverOut;
		}
		SetState();
	}

	void OnDisable()
	{
		if (uiItem) {
			uiItem.OnHoverOver -= HoverOver;
			uiItem.OnHoverOut -= HoverOut;
		}
		// Reset through the field, so disabling raises no hover event or message and leaves the
		// state objects as they were.
		isOver = false;
	}

	void HoverOver() {
		IsOver = true;
	}

	void HoverOut() {
		IsOver = false;
	}

	public GameObject outStateGO;
	public GameObject overStateGO;
	public GameObject disabledStateGO;
	private bool isOver;

	[SerializeField]
	private bool _enabled = true;
	/// <summary>
	/// The control is enabled
	/// </summary>
	public bool Enabled { 
		get {
			return _enabled; 
		}
		set {
			_enabled = value; 
            // With the collider off, mouse events no longer reach this object.
            GetComponent<Collider>().enabled = _enabled;
			SetState(); 
		} 
	}

	public event Action<tk2dUIHoverDisabledItem> OnToggleHover;
	public string SendMessageOnToggleHoverMethodName = string.Empty;

	// is the mouse over the button
	public bool IsOver {
		get {
			return isOver;
		} 
		set {
			// Only a real change refreshes the state objects, raises OnToggleHover and sends the
			// message.
			if (isOver != value) {
				isOver = value;
				SetState();

				if (OnToggleHover != null) {
					OnToggleHover(this);
				}
				DoSendMessage(SendMessageOnToggleHoverMethodName, this);
			}
		}
	}

	public void SetState()
	{
		tk2dUIBaseItemControl.ChangeGameObjectActiveStateWithNullCheck(overStateGO, Enabled && isOver);
		tk2dUIBaseItemControl.ChangeGameObjectActiveStateWithNullCheck(outStateGO, Enabled && !isOver);
		tk2dUIBaseItemControl.ChangeGameObjectActiveStateWithNullCheck(disabledStateGO, !Enabled);
	}

}
