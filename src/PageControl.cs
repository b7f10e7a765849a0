/*
 * Tab-style pager: selecting a page shows only that page's content and restacks the tab bars by z,
 * giving the selected bar the smallest value. Start selects the first group, and PageControlPage
 * forwards its own ActivatePage call here.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageControl : MonoBehaviour {

	public List<PageControlPage> Groups;

	public PageControlPage ActivePage;
	// Use this for initialization
	void Start () {
	
		ActivePage = Groups[0];
		ActivatePage(ActivePage);
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void ActivatePage(PageControlPage page)
	{
		ActivePage = page;

		// The first three bars are reset to z -2, -1 and 0 before the selected one moves to -3.
		// This needs at least three groups, and any further groups keep their z.
		Groups[0].PageBar.transform.localPosition = new Vector3(Groups[0].PageBar.transform.localPosition.x,Groups[0].PageBar.transform.localPosition.y,-2);
		Groups[1].PageBar.transform.localPosition = new Vector3(Groups[1].PageBar.transform.localPosition.x,Groups[1].PageBar.transform.localPosition.y,-1);
		Groups[2].PageBar.transform.localPosition = new Vector3(Groups[2].PageBar.transform.localPosition.x,Groups[2].PageBar.transform.localPosition.y,0);
		
		foreach(PageControlPage p in Groups)
		{
			if(p!=page)
			{
				p.PageContent.gameObject.SetActive(false);
			}
			else
			{
				p.PageBar.transform.localPosition = new Vector3(p.PageBar.transform.localPosition.x,p.PageBar.transform.localPosition.y,-3);
				p.PageContent.gameObject.SetActive(true);
			}
		}

	}
}
