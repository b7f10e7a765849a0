/*
 * Records the object's world position at Awake, and BackToOriginalPosition puts it back there.
 * While this object is the topmost modal dialog, Return and Escape simulate clicks on the assigned
 * ReturnButton and CancelButton when they are enabled.
 */
using UnityEngine;

public class UISaveOriginalPosition : MonoBehaviour {

    public Vector3 OriginalPosition;
    public Vector3 MobileOriginalPosition;
	public bool UseMobile;
	public tk2dUIHoverDisabledItem ReturnButton;
	public tk2dUIHoverDisabledItem CancelButton;
	
    void Awake()
    {
        OriginalPosition = gameObject.transform.position;
    }
	
	void Update()
	{
		// Only the top modal reacts, so the keys never reach dialogs beneath it.
		if (Utils.ModalDialogs.Count > 0 && Utils.ModalDialogs[Utils.ModalDialogs.Count-1] == gameObject) {
			if (Input.GetKeyDown(KeyCode.Return) && ReturnButton != null && ReturnButton.Enabled) {
			    ReturnButton.uiItem.SimulateClick();
			}
			
			if (Input.GetKeyDown(KeyCode.Escape) && CancelButton != null && CancelButton.Enabled) {
				CancelButton.uiItem.SimulateClick();
			}
		}
	}

    public void BackToOriginalPosition()
    {
        gameObject.transform.position = OriginalPosition;
    }
}
