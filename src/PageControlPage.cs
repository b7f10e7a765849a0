/*
 * A tab that finds its PageControl on its direct parent and its bar sprite on itself, then
 * forwards activation to the control.
 */
using UnityEngine;

public class PageControlPage : MonoBehaviour {

	public PageControl PageControl;
	public tk2dSlicedSprite PageBar;
	public GameObject PageContent;
	
	void Awake () {
		this.PageControl = this.transform.parent.GetComponent<PageControl>();
		PageBar = GetComponent<tk2dSlicedSprite>();
	}
	public void ActivatePage()
	{
		this.PageControl.ActivatePage(this);
	}
}
