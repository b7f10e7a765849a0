using System;
using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// What the garden save keeps of a bought object: when its build started and ends, whether it is
/// finished (BUILD while a gardener is still on it) and which way it faces.
/// </summary>
[Serializable]
public class BaseSpriteSave
{
	public DateTime TimeStarted;
	public DateTime TimeWillComplete;
	public bool BuldingCompleted;
	public ENUM_BUILD_STATUS _status;
	public bool Flipped;
}

/// <summary>
/// What an object gives and allows, from its prefab or its shop card. Times are in seconds of
/// GameEconomy.CurrentTime; removing costs PriceCoinRemove coins.
/// </summary>
[Serializable]
public class BaseSpriteInformation
{
	public int XPonBuy;
	public int XPonRemove;
	public int PriceCoinRemove;
	public int TimeToBuild;
	public int TimeToRemove;
	public bool CanMove = true;
	public bool CanFlip = true;
	public bool CanBuyAnother = true;

	public int RemoveValue
	{
		get { return PriceCoinRemove; }
	}
}

/// <summary>
/// State that lives only while the garden runs: the tile snap, the front sprite the pulse
/// animates, and the selection flags.
/// </summary>
[Serializable]
public class BaseSpriteRuntime
{
	public CTileSnap GridPosition;
	public tk2dSprite myTK2DFrontSprite;
	public bool CanUnSelect = true;
	public bool Blocked;
}

/// <summary>
/// An object of the isometric garden: it is placed on one tile, selected, moved, flipped, built
/// by a gardener over Information.TimeToBuild and removed by one over Information.TimeToRemove.
/// </summary>
public abstract class BaseSprite : MonoBehaviour
{
	public string MyName = string.Empty;
	public string MyPrefabName = string.Empty;
	public string MyCustomSprite = string.Empty;
	public string FluffSFX = "sfx_leaves";
	public bool referenceSprite;
	public bool placed;
	public bool Moving;
	public SpriteStatus Status;
	public Gardener GardenerWorkingOnIt;

	public BaseSpriteSave SaveData = new BaseSpriteSave();
	public BaseSpriteInformation Information = new BaseSpriteInformation();
	public BaseSpriteRuntime Runtime = new BaseSpriteRuntime();

	private PulseSpriteColor pulse;
	private CBuildProgressBar buildBar;
	private CTile ultimoTileValido;
	private bool removendo;
	private DateTime inicioRemocao;
	private DateTime fimRemocao;

	private CTile Tile
	{
		get { return Runtime.GridPosition != null ? Runtime.GridPosition.GridCTile : null; }
	}

	/// <summary>
	/// The build bar is a direct child (it reads its name from its parent) and stays hidden until a
	/// build or a removal runs.
	/// </summary>
	protected void Awake()
	{
		if (Runtime.GridPosition == null)
			Runtime.GridPosition = GetComponent<CTileSnap>();
		if (Runtime.myTK2DFrontSprite == null)
			Runtime.myTK2DFrontSprite = GetComponentInChildren<tk2dSprite>();
		pulse = GetComponent<PulseSpriteColor>();
		CBuildProgressBar[] barras = GetComponentsInChildren<CBuildProgressBar>(true);
		if (barras.Length > 0)
		{
			buildBar = barras[0];
			buildBar.BaseSprite = this;
			buildBar.gameObject.SetActive(false);
		}
		EasyTouch.On_SimpleTap += TocouNoTile;
	}

	void OnDestroy()
	{
		EasyTouch.On_SimpleTap -= TocouNoTile;
	}

	/// <summary>
	/// The object being bought moves to the tile tapped, as it follows drags.
	/// </summary>
	private void TocouNoTile(Gesture gesture)
	{
		if (Status != SpriteStatus.BuildMode || gesture.pickObject == null || gesture.pickObject.GetComponent<CTile>() == null)
			return;
		if (TileUtils.triggerHoverOnCTile(gesture.position, Tile))
			SnapToGridHoverPosition();
	}

	public virtual void Update()
	{
		if (Status == SpriteStatus.Selected || Status == SpriteStatus.BuildMode)
		{
			Runtime.Blocked = IsBlocked();
			if (pulse != null)
				pulse.UpdatePulse();
		}
		// The tap that selected it has been handled by now, so a later tap elsewhere may unselect it.
		Runtime.CanUnSelect = true;

		if (removendo)
		{
			if (Progresso(inicioRemocao, fimRemocao))
			{
				if (Information.XPonRemove > 0)
					XP_win.SpawnXP(transform.position, Information.XPonRemove);
				Retira();
			}
		}
		else if (placed && !SaveData.BuldingCompleted && Progresso(SaveData.TimeStarted, SaveData.TimeWillComplete))
		{
			SaveData.BuldingCompleted = true;
			SaveData._status = default(ENUM_BUILD_STATUS);
			if (Information.XPonBuy > 0)
				XP_win.SpawnXP(transform.position, Information.XPonBuy);
			LiberaGardener();
		}
	}

	/// <summary>
	/// True once the game clock reaches the end; until then the bar shows the part done and the
	/// seconds left.
	/// </summary>
	private bool Progresso(DateTime inicio, DateTime fim)
	{
		double falta = (fim - GameEconomy.CurrentTime).TotalSeconds;
		if (falta <= 0)
		{
			if (buildBar != null)
				buildBar.gameObject.SetActive(false);
			return true;
		}
		if (buildBar != null)
		{
			buildBar.gameObject.SetActive(true);
			buildBar.UpdatePosition(Mathf.Clamp01((float)(1 - falta / (fim - inicio).TotalSeconds)), falta);
		}
		return false;
	}

	/// <summary>
	/// Puts the object on its tile. A purchase (true) starts the build clock; a loaded object keeps
	/// its saved clock, so an unfinished build goes on.
	/// </summary>
	public void Place(bool comprado)
	{
		CTile tile = Tile;
		if (tile == null && Runtime.GridPosition != null && IsoManager.instance != null)
		{
			tile = IsoManager.instance.GetCTile(Runtime.GridPosition.Data.GridPosition);
			if (tile != null)
				Runtime.GridPosition.GridCTile = tile;
		}
		// Catalogue copies have no tile to stand on.
		if (tile == null)
			return;

		Status = SpriteStatus.Placed;
		placed = true;
		Runtime.Blocked = false;
		Ocupa();
		Flip(0, true);

		if (comprado)
		{
			SaveData.TimeStarted = GameEconomy.CurrentTime;
			SaveData.TimeWillComplete = GameEconomy.CurrentTime.AddSeconds(Information.TimeToBuild);
			SaveData.BuldingCompleted = false;
			SaveData._status = ENUM_BUILD_STATUS.BUILD;
			if (Log.instance != null)
				Log.instance.LogBuyItem(MyName);
		}
	}

	private void Ocupa()
	{
		CTile tile = Tile;
		tile.GameObjectBuilt = this;
		tile.empty = false;
		ultimoTileValido = tile;
	}

	/// <summary>
	/// Moves onto the hover tile. A placed object leaves its tile and takes the new one only when it
	/// fits there; on a taken tile it stays Blocked until moved on or unselected.
	/// </summary>
	public void SnapToGridHoverPosition()
	{
		CTile alvo = IsoManager.instance.tileHoverObject;
		if (alvo == null || Runtime.GridPosition == null)
			return;

		CTile antigo = Tile;
		if (placed && antigo != null && antigo.GameObjectBuilt == this)
			antigo.GameObjectBuilt = null;

		Runtime.GridPosition.GridCTile = alvo;
		transform.position = Runtime.GridPosition.Data.TransformPosition();
		Runtime.Blocked = IsBlocked();
		if (placed && !Runtime.Blocked)
			Ocupa();

		// The object being bought is the selection, so the create panel acts on it.
		if (Status == SpriteStatus.BuildMode && IsoManager.instance.SelectedBuilding != this)
			Select();
	}

	/// <summary>
	/// Bridges need a pond tile; everything else a tile with no other object and no paving. Locked
	/// tiles never fit.
	/// </summary>
	public bool IsBlocked()
	{
		CTile tile = Tile;
		if (tile == null || tile.Locked)
			return true;
		if (MyName == "bridge1" || MyName == "bridge2")
			return !tile.TemPond() || (tile.GameObjectBuilt != null && tile.GameObjectBuilt != this);
		return tile.HaveSomething(this);
	}

	/// <summary>
	/// Not while a gardener builds or removes it.
	/// </summary>
	public bool CanSelectNow()
	{
		return Status == SpriteStatus.Placed && GardenerWorkingOnIt == null && !removendo;
	}

	/// <summary>
	/// Scenery is the garden's own layout, saved without any state of its own, so it is never
	/// selected, moved or removed. The selected object's tile becomes the hover tile, so "buy
	/// another" starts beside it.
	/// </summary>
	public void Select()
	{
		CSpriteSave save = GetComponent<CSpriteSave>();
		if (save != null && save.SaveType == CSpriteSaveType.ScenarioItem)
			return;
		if (Tile != null)
			IsoManager.instance.tileHoverObject = Tile;
		IsoManager.instance.SelectedBuilding = this;
		if (Status != SpriteStatus.BuildMode)
			Status = SpriteStatus.Selected;
		if (pulse != null)
			pulse.Pulse();
	}

	/// <summary>
	/// A placed object left on a taken tile goes back to the last tile where it fitted.
	/// </summary>
	public void UnSelect()
	{
		if (Status == SpriteStatus.Selected)
			Status = SpriteStatus.Placed;
		Moving = false;

		if (placed && Runtime.Blocked && ultimoTileValido != null)
		{
			Runtime.GridPosition.GridCTile = ultimoTileValido;
			transform.position = Runtime.GridPosition.Data.TransformPosition();
			Ocupa();
			Runtime.Blocked = false;
		}

		if (pulse != null)
		{
			pulse.StopPulse();
			pulse.ResetScaleAndColor();
		}
		// The pulse resets the sprite's scale, which also holds the mirroring.
		Flip(0, true);
	}

	/// <summary>
	/// Turns the object round an odd number of times; Flip(0, true) only shows the saved side.
	/// </summary>
	public void Flip(int vezes = 1, bool aplica = true)
	{
		if (vezes % 2 != 0)
			SaveData.Flipped = !SaveData.Flipped;
		if (aplica && Runtime.myTK2DFrontSprite != null)
			Runtime.myTK2DFrontSprite.FlipX = SaveData.Flipped;
	}

	/// <summary>
	/// At once (true: a purchase given up), or paid with the remove price and cleared by a free
	/// gardener over Information.TimeToRemove. With no gardener free nothing happens.
	/// </summary>
	public void PleaseRemove(bool agora = false)
	{
		if (agora)
		{
			Retira();
			return;
		}
		if (removendo || !placed)
			return;
		Garden.garden.GardenerDisponivel(ComecaRemocao, null);
	}

	private void ComecaRemocao(Gardener gardener)
	{
		if (!Main.main.player.EfetuaOperacaoSeTiverDinheiro(Information.RemoveValue, 0, null, null))
			return;

		removendo = true;
		inicioRemocao = GameEconomy.CurrentTime;
		fimRemocao = inicioRemocao.AddSeconds(Information.TimeToRemove);
		GardenerWorkingOnIt = gardener;
		gardener.MoveTo(Runtime.GridPosition.Data.GridPosition);
		gardener.ObjetoAcaoAtual = this;
		if (buildBar != null)
		{
			buildBar.gameObject.SetActive(true);
			buildBar.Remove();
		}
	}

	private void Retira()
	{
		LiberaGardener();
		CTile tile = Tile;
		if (tile != null && tile.GameObjectBuilt == this)
			tile.GameObjectBuilt = null;
		placed = false;
		removendo = false;
		Destroy(gameObject);
	}

	private void LiberaGardener()
	{
		if (GardenerWorkingOnIt != null && GardenerWorkingOnIt.ObjetoAcaoAtual == this)
			GardenerWorkingOnIt.ObjetoAcaoAtual = null;
		GardenerWorkingOnIt = null;
	}

	public void PlayFluffSFX()
	{
		MasterAudio.PlaySound(FluffSFX);
	}

	public abstract bool Buy();

	internal abstract void BuyCancel();

	internal abstract bool PodeMostrarInterfaceRemover();
}
