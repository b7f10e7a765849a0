/*
 * Runs the level-up screen. Enabling it closes one open dialog, plays the fanfare and builds one
 * card for each plant whose unlock level equals the player's level. It then starts fireworks,
 * animates the scroll open and saves. Closing reverses the animation and deactivates the object.
 * Deactivation triggers OnDisable, which refreshes the buy cards so their state reflects the new
 * level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;

public class interfaceLevelUp : MonoBehaviour {
	public GameObject UpgradeCardsArea;
	public tk2dSpriteCollectionData gardenUpgrade;
	public TextMeshPro labelXPValue;
	public ParticleSystem FireWorks;
	public tk2dSlicedSprite Pergaminho;
	public GameObject labelLevelUp;
	public GameObject Star;
	public GameObject labelNewItems;
	public GameObject NewItems;
	public GameObject btContinue;

	private void Awake(){
	}

	void CloseLevelUp()
	{
		FireWorks.Stop ();
		StartCoroutine ("HidePergaminho");
	}

	void Update () {
		// Copies the star sprite's scale onto the level label each frame, so the number grows and
		// shrinks with the star.
		labelXPValue.transform.localScale = Star.GetComponent<tk2dSprite> ().scale;
	}

	public void OnDisable()
	{
		foreach (BuyPlantCard b in GardenPlants.instance.BuyPlantCards)
		{
			b.Update ();
		}
	}
	public void OnEnable() {

		// Only the first modal dialog in the list is closed. Any others stay open.
		if (Utils.ModalDialogs.Count > 0) {
			Utils.CloseDialog (Utils.ModalDialogs [0], 0);
		}

		MasterAudio.PlaySound("Queen's Garden Halloween - MFX 3 Level Up");
		// At the level cap the localized "maxxp" text is shown instead of a number.
		if (Main.main.player.XPLevel < Main.MaxXPLevel) {
			labelXPValue.text = Main.main.player.XPLevel.ToString ();
		} else {
			labelXPValue.text = LocalizationManager.GetTermTranslation ("maxxp");
		}
		// Cards are laid out in a row starting at x = -330, 210 apart. With three cards they sit
		// at -330, -120 and 90, and newWidth ends at 300.
		int newWidth = -330;
		// Apaga todos os cards anteriores
		foreach (Transform child in UpgradeCardsArea.transform) {
			GameObject.Destroy (child.gameObject);
		}
		// Percorre os cards existentes e cria os que desbloqueiam no nivel atual do player
		foreach (BuyPlantCard b in Garden.garden.GardenPlants.BuyPlantCards) {
			// A card is made only when the unlock level is exactly the current level, so plants
			// unlocked at lower levels are not shown again.
			if (b.prefabObject.Data.UnlockInfo.XPLevelToUnlock == Main.main.player.XPLevel) {
				GameObject go = (GameObject)Object.Instantiate (Resources.Load ("Prefabs/Garden/Interface/CardLevelUp"));
				if (b.prefabObject.Data.Category == "misc" || b.prefabObject.Data.Category == "pavings") {
					GardenTutorial.instance.ManMadeUnlocked = true;
				}
				// pega a sprite, descrição e troca o nome
				if (b.pavingObject != null && b.pavingObject.SpriteName == "p") {
					go.GetComponent<CardLevelUp> ().sprite.SetSprite ("pond");
					go.GetComponentInChildren<TextMeshPro> ().text = LocalizationManager.GetTermTranslation ("pond");
				} else {
					go.GetComponent<CardLevelUp> ().sprite.SetSprite (b.prefabObject.MyCustomSprite == string.Empty ? b.prefabObject.MyName : b.prefabObject.MyCustomSprite);
					go.GetComponentInChildren<TextMeshPro> ().text = LocalizationManager.GetTermTranslation (b.prefabObject.MyName);
				}

				go.transform.parent = UpgradeCardsArea.transform;
				go.transform.localPosition = new Vector3 (newWidth, -115, -1);
				go.transform.localScale = Vector3.one;
				go.GetComponent<CardLevelUp> ().FitSprite ();
				go.gameObject.SetActive (true);
				newWidth += 210;
			}
		}
		// The scroll length becomes the final newWidth: 300 for three cards, or -330 when no card
		// unlocks.
		UpgradeCardsArea.transform.parent.GetComponent<tk2dUIScrollableArea> ().ContentLength = newWidth;
		FireWorks.Play ();
		// The fireworks are stopped after 6.5 seconds, even if the screen is still open.
		Invoke("StopFireWorks",6.5f);
		StartCoroutine ("ShowPergaminho");
		Main.main.Save ();
	}

	/// <summary>
	/// Closing animation: the elements shrink one after another 0.2 seconds apart. After about 1.1
	/// seconds the scroll's height drops by 1500 per second until it is 200 or less. The scroll
	/// then scales to zero and Desativa deactivates the object.
	/// </summary>
	public IEnumerator HidePergaminho()
	{
		MasterAudio.PlaySound("sfx_menu_out",1,null,0.1f);
		MasterAudio.PlaySound("sfx_menu_out",1,null,0.3f);
		MasterAudio.PlaySound("sfx_menu_out",1,null,0.5f);
		MasterAudio.PlaySound("sfx_menu_out",1,null,0.7f);
		MasterAudio.PlaySound("sfx_menu_out",1,null,0.9f);
		float Delay = 0;
		btContinue.transform.DOScale (Vector3.zero, 0.2f).SetDelay (0.1f).SetEase (Ease.OutBack);
		NewItems.transform.DOScale (Vector3.zero, 0.2f).SetDelay (0.3f).SetEase (Ease.OutBack);
		labelNewItems.transform.DOScale (Vector3.zero, 0.2f).SetDelay (0.5f).SetEase (Ease.OutBack);
		Star.transform.DOScale (Vector3.zero, 0.2f).SetDelay (0.7f).SetEase (Ease.OutBack);
		labelLevelUp.transform.DOScale (Vector3.zero, 0.2f).SetDelay (0.9f).SetEase (Ease.OutBounce);
		while (Pergaminho.dimensions.y > 200) {
			Delay += Time.deltaTime;
			if (Delay >= 1.1f) {
				Pergaminho.dimensions = new Vector2 (Pergaminho.dimensions.x, Pergaminho.dimensions.y - Time.deltaTime * 1500);
			}
			yield return null;
		}
		MasterAudio.PlaySound("sfx_menu_out");
		Pergaminho.transform.DOScale (Vector3.zero, 0.3f).SetEase (Ease.InBack).OnComplete(Desativa);
	}
	void Desativa()
	{
		gameObject.SetActive (false);
	}
	/// <summary>
	/// Opening animation: the scroll starts 200 high and, after 0.3 seconds, grows by 1200 per
	/// second until it reaches 700, about 0.42 seconds. The label, star, item area and button then
	/// pop in at delays from 0.1 to 1.8 seconds, with a sound timed to each.
	/// </summary>
	public IEnumerator ShowPergaminho()
	{
		Pergaminho.dimensions = new Vector2 (800, 200);
		labelLevelUp.transform.localScale = Vector3.zero;
		Star.transform.localScale =  Vector3.zero;
		labelNewItems.transform.localScale = Vector3.zero;
		NewItems.transform.localScale = Vector3.zero;
		btContinue.transform.localScale = Vector3.zero;
		MasterAudio.PlaySound("sfx_menu_in");
		float Delay = 0;
		Pergaminho.gameObject.transform.localScale = Vector3.zero;
		Pergaminho.gameObject.transform.DOScale (Vector3.one, 0.3f);
		while (Pergaminho.dimensions.y < 700) {
			Delay += Time.deltaTime;
			if (Delay >= 0.3f) {
				Pergaminho.dimensions = new Vector2 (Pergaminho.dimensions.x, Pergaminho.dimensions.y + Time.deltaTime * 1200);
			}
			yield return null;
		}
		MasterAudio.PlaySound ("sfx_menu_in", 1, null, 0.1f);
		MasterAudio.PlaySound ("sfx_menu_in", 1, null, 0.5f);
		MasterAudio.PlaySound ("sfx_menu_in", 1, null, 0.9f);
		MasterAudio.PlaySound ("sfx_menu_in", 1, null, 1.3f);
		MasterAudio.PlaySound ("sfx_menu_in", 1, null, 1.8f);
		labelLevelUp.transform.DOScale (Vector3.one, 0.4f).SetDelay (0.1f).SetEase (Ease.OutBack);
		Star.transform.DOScale (Vector3.one, 0.4f).SetDelay (0.5f).SetEase (Ease.OutBack);
		labelNewItems.transform.DOScale (Vector3.one, 0.4f).SetDelay (0.9f).SetEase (Ease.OutBack);
		NewItems.transform.DOScale (Vector3.one, 0.4f).SetDelay (1.3f).SetEase (Ease.OutBack);
		btContinue.transform.DOScale (Vector3.one, 0.4f).SetDelay (1.8f).SetEase (Ease.OutBack);
	}

	public void StopFireWorks() {
		FireWorks.Stop();
	}
}
