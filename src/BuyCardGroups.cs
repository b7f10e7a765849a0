/*
 * Lays out the buy cards on a two-row scrolling grid, shows only those that match the selected
 * category, and shows its dialog while it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using DG.Tweening;

public class BuyCardGroups : MonoBehaviour {

	public GameObject Dialog;

	public tk2dUIToggleButtonGroup Groups;

	public List<BuyCard> BuyCards = new List<BuyCard> ();


	// Use this for initialization
	void Start () {
	
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public tk2dUIScrollableArea ScrollArea;

	public void OnEnable ()
	{
		Dialog.gameObject.SetActive (true);
	}

	public void OnDisable ()
	{
		Dialog.gameObject.SetActive (false);
	}


	public void UpdateCards ()
	{

		GardenTutorial.instance.CloseAllArrows (true);

		float posX = 10;
		float posY = 290;

		foreach (BuyCard card in BuyCards) {					
			card.transform.localPosition = new Vector3 (posX, posY, -1);

			// Index 0 shows all cards; any other index shows a card only when its category equals
			// the selected button's name.
			bool visible = Groups.SelectedIndex == 0 || Groups.SelectedToggleButton.name == card.prefabObject.Data.Category;

			card.gameObject.SetActive (visible);

			// Only visible cards take a slot: top at 290, bottom at 20, then the next column 280
			// to the right; hidden cards are still moved but leave the slot free.
			if (visible) {
				if (posY == 20) {
					posX += 280;
					posY = 290;
				} else {
					posY = 20;
				}
			}
		}

		// With three visible cards the next slot is at x 290, y 20, so the length is 290 + 210 =
		// 500; with two it is 290 - 70 = 220.
		ScrollArea.ContentLength = posX - (posY == 20 ? (-210) : 70);
	}

}
