/*
 * Drives one cell of the match board: it holds the cell's token, its visibility and border art,
 * the count of special tokens under it and its editor labels, and it answers the fall, slide and
 * spawn questions that the board asks while tokens move. Each FixedUpdate clears the break guards,
 * refreshes the focus highlight, counts down the fall block and spawns a token into an empty spawn
 * cell while play is running. Init positions and resets a pooled cell, and the save overload then
 * restores saved content. QuebraSeTiverAlgo hits whatever obstacle sits on the cell, and the Kill
 * methods pay out the special tokens.
 */
using UnityEngine;
using PathologicalGames;
using DarkTonic.MasterAudio;

using DG.Tweening;

using TMPro;

public class BoardTab : MonoBehaviour
{
	private string _border1, _border2;
	public tk2dSprite SpriteTokenSpecial, SpriteTokenSpecialGlow;
	
	public static BoardTab TabFocused;
			
	private bool _quina1, _quina2, _quina3, _quina4;

	public Board Board;

	/// <summary>
	/// Seconds left before this cell may take a falling token again; PodeCairAqui refuses while it
	/// is above zero.
	/// </summary>
	public float FallBlockedTickCount;
	public int MetalTile;
	public bool NoSpawn, Spawn, Wood;
		

	
	/// <summary>
	/// Neighbour lookups go through the board by column and row; a lower Linha is higher on screen,
	/// so Top is the row above and Down the row below.
	/// </summary>
	public BoardTab Left {
		get { 
			return Board.board.BoardTabinColunaLinha (this.Coluna - 1, this.Linha, false); 
		}
	}

	public BoardTab Right {
		get { 
			return Board.board.BoardTabinColunaLinha (this.Coluna + 1, this.Linha, false); 
		}
	}

	public BoardTab Top {
		get { 
			return Board.board.BoardTabinColunaLinha (this.Coluna, this.Linha - 1, false); 
		}
	}

	public BoardTab Down {
		get { 
			return Board.board.BoardTabinColunaLinha (this.Coluna, this.Linha + 1, false); 
		}
	}
	
	[SerializeField]
	private Token _token;
	public Token Token {
		get {
			return _token;
		}
		set {
			_token = value;
		}
	}

	private bool _visible;
	public bool Visible {
		get {
			return _visible;
		}
		set {
			// Cells on the outer ring can't be edited, so they are forced invisible whatever value
			// is assigned.
			if (CanBeEdited() == false) {
				_visible = false;
			} else {
				_visible = value;
			}

			// In editor mode the renderer stays on so hidden cells still show as a grid; in play
			// the renderer follows visibility.
			if (Board.board.EditorMode) {
				if (_visible) {
					TabSprite.SetSprite ("tab");
				} else {
					TabSprite.SetSprite ("tab_grid");
				}
				
				GetComponent<Renderer> ().enabled = true;
			} else {
				GetComponent<Renderer> ().enabled = _visible;
			}
		}
	}

	public bool Quina1 {
		get {
			return _quina1;
		}
		set {
			// Setting false only stores the flag; a border added earlier stays shown.
			_quina1 = value;

			if (_quina1) {
				AddBorder ("b5");
			}
			
		}
	}


	public bool Quina2 {
		get {
			return _quina2;
		}
		set {
			_quina2 = value;
			
			if (_quina2) {
				AddBorder ("b6");
			}
		}
	}

	public bool Quina3 {
		get {
			return _quina3;
		}
		set {
			_quina3 = value;
			
			if (_quina3) {
				AddBorder ("b7");
			}
		}
	}


	public bool Quina4 {
		get {
			return _quina4;
		}
		set {
			_quina4 = value;
			
			if (_quina4) {
				AddBorder ("b8");
			}
		}
	}

	public void AddBorder (string _border)
	{
		// Fills the border1Sprite slot first and uses border2Sprite once that is active, so a
		// third border overwrites the second slot; an empty name is ignored.
		if (_border != string.Empty) {
			if (!border1Sprite.gameObject.activeSelf) {
				border1Sprite.SetSprite (_border);
				border1Sprite.gameObject.SetActive (true);
			} else {
				border2Sprite.SetSprite (_border);
				border2Sprite.gameObject.SetActive (true);
			}
		}
	}
	

	public string Border1 {
		get {
			return _border1;
		}
		set {
			_border1 = value;

			// A non-empty value replaces the main cell sprite itself, while an empty value
			// restores the plain or grid sprite that matches the mode.
			if (_border1 != string.Empty) {
				TabSprite.SetSprite (_border1);
				GetComponent<Renderer> ().enabled = true;
			} else {

				if (Board.board.EditorMode) {
					if (Visible == false) {
						TabSprite.SetSprite ("tab_grid");
					} else {
						TabSprite.SetSprite ("tab");
					}
				} else {
					TabSprite.SetSprite ("tab");
				}
			}
			
			
		}
	}


	public string Border2 {
		get {
			return _border2;
		}
		set {
			_border2 = value;
			// Border2 is drawn in the border1Sprite slot, the same slot that AddBorder fills
			// first.
			if (_border2 != string.Empty) {
				border1Sprite.SetSprite (_border2);
				border1Sprite.gameObject.SetActive (true);
			} else {
				border1Sprite.gameObject.SetActive (false);
			}
			
			
		}
	}
	
	public bool Emptyatstart {
		get;
		set;
	}

	public int TokenSpecial {
		get;
		set;
	}
	
	
	public int Coluna {
		get;
		set;
	}

	public int Linha {
		get;
		set;
	}

	
	void Awake ()
	{
		cachedTrasnform = this.transform;
	}

	void Start ()
	{
		
	}
	
	void FixedUpdate ()
	{
		// Both break guards are cleared once per tick, so QuebraSeTiverAlgo can act at most once
		// between two ticks.
		NaoPodeChecarQuebraAgora = false;

		CheckFocoPoder ();

		if (FallBlockedTickCount > 0) {
			// The step is subtracted only while the value is positive, so it may end slightly
			// below zero, which still counts as unblocked.
			FallBlockedTickCount -= Time.fixedDeltaTime;
		}

		if (Board.board.Status == BoardStatus.bsPlaying || Board.board.Status == BoardStatus.bsCompletedWaitFinish) {
			if (this.Board.SpawnActive) {
				if (Spawn) {
					
					// Refills the cell as soon as it is empty, but only on spawn cells while the
					// board plays or waits to finish.
					if (this.Token == null) {
						SpawnToken (true);
					}
					
				}
			}
		}
		

		if (this.Board.EditorMode) {
			labelNoSpawnEditor.gameObject.SetActive (NoSpawn);
			labelEmptyEditor.gameObject.SetActive (Emptyatstart);
		}

		JaQuebrouNesseUpdate = false;
	}

	
	void CheckFocoPoder ()
	{
		// The highlight is shown only when the board's focused token is this cell's token.
		spriteFocused.gameObject.SetActive (Board.board.TokenEmFoco != null && Board.board.TokenEmFoco == Token);

		if (Board.board.TokenEmFoco != null) {
			
			return;
		}

		spriteFocused.gameObject.SetActive (false);
	}
	
	
			
	public Token SpawnToken(bool FadeIn, TipoToken _tipo = TipoToken.Token)
	{
		// Tokens come from the BoardItems pool, and Init binds the token to this cell.
		GameObject novoObj = PoolManager.Pools ["BoardItems"].Spawn ("Token").gameObject;

		Token novaPeca = novoObj.GetComponent<Token> ();

		novaPeca.Init (this, FadeIn, _tipo);

		if (novaPeca.Info.TipoToken == TipoToken.Weed) {
			// Weed tokens are sorted into the board's left or right list by their column against
			// half the column count.
			if (novaPeca.Anexasdoem.Coluna <= Board.board.Info.TotalColunas / 2) {
				Board.board.WeedLeft.Add (novaPeca);
			} else {
				Board.board.WeedRight.Add (novaPeca);
			}
		}
		
		return novaPeca;
	}


	public GameObject FullBorder;

	public void Init(Board _board, int _coluna, int _linha)
	{
		this.Board = _board;

		this.Coluna = _coluna;
		this.Linha = _linha;


		// Resets every field a pooled cell might keep from earlier use before it is placed.
		Border1 = string.Empty;
		Border2 = string.Empty;
		border2Sprite.gameObject.SetActive (false);

		Emptyatstart = false;
		TokenSpecial = 0;
		this.Visible = false;
		NoSpawn = false;


		// Rows are flipped for height, so Linha 0 sits at 13 tab heights and Linha 13 at zero; x
		// grows with the column.
		cachedTrasnform.localPosition = new Vector3 ((Board.Info.TabWidth * Coluna), (Board.Info.TabHeight * (13 - Linha)), 1);
		name = "Tab" + Coluna + "_" + Linha;
	                   
		this.Configure ();
	}
	
	public void Init(Board _board, BoardTabSave _save)
	{
		// Runs the plain Init first so the saved values below land on a reset cell.
		Init (_board, _save.Coluna, _save.Linha);


		Emptyatstart = _save.EmptyAtStart;
		TokenSpecial = _save.TokenSpecial;
		// Still goes through the Visible setter, so a saved outer-ring cell stays hidden.
		this.Visible = true;
		NoSpawn = _save.NoSpawn;
		
		// Runs again because TokenSpecial has just changed from the reset value.
		this.Configure ();
		
		
		if (_save.TipoToken == TipoToken.Box) {
			SpawnToken (false, TipoToken.Box);
		}

		if (_save.TipoToken == TipoToken.Rock) {
			SpawnToken (false, TipoToken.Rock);
		}

		if (_save.TipoToken == TipoToken.RollingRock) {
			SpawnToken (false, TipoToken.RollingRock);
		}

		if (_save.TipoToken == TipoToken.Butterfly) {
			SpawnToken (false, TipoToken.Butterfly);
		}

		if (_save.TipoToken == TipoToken.Earth) {
			SpawnToken (false, TipoToken.Earth);
		}

		if (_save.TipoToken == TipoToken.EarthGem) {
			SpawnToken (false, TipoToken.EarthGem);
		}

		if (_save.TipoToken == TipoToken.Weed) {
			SpawnToken (false, TipoToken.Weed);
		}



		// A saved pattern spawns a regular token and stores the pattern on it.
		if (_save.PresoPattern != string.Empty) {
			SpawnToken (false);
			Token.PresoPattern = _save.PresoPattern;
		}


	}

	public void Configure ()
	{
		// The sprite name is built from the count, so a count of 2 shows token_special_2.
		SpriteTokenSpecial.gameObject.SetActive (TokenSpecial > 0);
		if (TokenSpecial > 0) {
			SpriteTokenSpecial.SetSprite ("token_special_" + TokenSpecial);
		}

	}

	public void HideGlow ()
	{
		SpriteTokenSpecialGlow.gameObject.SetActive (false);
	}

	public void GlowGoldTile ()
	{
		
		if (TokenSpecial > 0) {
			SpriteTokenSpecial.gameObject.SetActive (true);
			SpriteTokenSpecial.color = new Color (1f, 1f, 1f, 0.7f);

			// Alpha goes from 0.7 to 1 over one second and, with two yoyo loops, returns to 0.7.
			DOTween.ToAlpha(() => SpriteTokenSpecial.color, x => SpriteTokenSpecial.color = x, 1f, 1)
						.SetEase(Ease.OutBounce).SetLoops (2, LoopType.Yoyo);
		}
		
		
	}


	public tk2dSprite spriteFocused;


	public TextMeshPro labelEmptyEditor, labelNoSpawnEditor;
	public Transform cachedTrasnform;
	public tk2dSprite border1Sprite;
	public tk2dSprite border2Sprite;
	public tk2dSprite TabSprite;


	bool JaQuebrouNesseUpdate;
	

	public bool TemTokenNaoPodeCair ()
	{
		bool toReturn = false;

		// An empty cell gives false.
		if (Token != null) {
			if (Token.PodeCair () == false) {
				toReturn = true;
			}
		}

		return toReturn;
	}

	

	public bool PodeReceberEscorrendoLaterais ()
	{
		if (Visible == false) {
			return false;
		}

		// Rows past the last one can't take a sliding token.
		if (Linha > Board.Info.TotalLinhas - 1) {
			return false;
		}

		// Scans up from this cell's own row: a hidden cell, a fixed token or a trapped token found
		// first means nothing will fall into this cell from above, so a token may slide in
		// sideways; a falling token or a spawn cell found first means it will be fed from above.
		for (int _linha = Linha; _linha >= 0; _linha--) {
			if (Board.Tabs [Coluna, _linha].Visible == false) {
				return true;
			}
			
			if (Board.Tabs [Coluna, _linha].TemAlgo () && Board.Tabs [Coluna, _linha].Token.Info.PodeCair == false) {
				return true;
			}



			if (Board.Tabs [Coluna, _linha].TemAlgo () && Board.Tabs [Coluna, _linha].Token.PresoPattern != string.Empty) {
				
				return true;
			}
			
			
			if (Board.Tabs [Coluna, _linha].TemAlgo () && Board.Tabs [Coluna, _linha].Token.Info.PodeCair == true) {
				return false;
			}
			
			if (Board.Tabs [Coluna, _linha].Spawn == true) {
				return false;
			}
			
		}

		return false;
	}

	public bool PodeCairAqui ()
	{
		bool toReturn = Visible;
		// A free cell must be visible, empty, without a Border1 overlay and not under a fall
		// block.
		toReturn = toReturn && Token == null;
		toReturn = toReturn && Border1 == string.Empty;
		toReturn = toReturn && !TemTokenNaoPodeCair ();
		toReturn = toReturn && (FallBlockedTickCount <= 0);

		
		return toReturn;
	}

	public bool TemAlgo() {
		return Token != null;
	}

	public bool TemToken () {
		return Token != null && Token.Info.TipoToken == TipoToken.Token;
	}

	public void CheckCombinadosCom ()
	{
		//se tem um token em cima do tab, checa combinando.
		if (Token != null) {
			if (Token.PodeCombinar ()) {
				Token.CheckCombinandoCom ();
			}
		}
	}
	
	public bool IsBlocked ()
	{
		if (Visible == false) {
			return true;
		}
		
		return false;
	}

	public Vector3 PositionCameraInterface ()
	{
		// Maps the cell's world point through the board camera to screen space and back out
		// through the interface camera, so effects spawned on the interface line up over the cell.
		Vector3 cameraPosition = Board.board.BoardCamera.WorldToScreenPoint (transform.position);
		
		cameraPosition = LevelInterface.instance.CameraInterface.GetComponent<Camera> ().ScreenToWorldPoint (cameraPosition);
		
		return cameraPosition;
	}
	
	public bool PodeCairObjetoVerticalmente ()
	{
		// Starts at the row above, so this cell itself isn't checked; any spawn cell or hidden
		// cell up to the top row gives false.
		for (int _linha = Linha - 1; _linha >= 0; _linha--) {
			if (Board.Tabs [Coluna, _linha].Spawn == true) {
				return false;
			}
			
			if  (Board.Tabs [Coluna, _linha].Visible == false) {
				return false;
			}
			
		}
		
		return true;
	}

	public bool TemObjectoPodePular ()
	{
		return TemAlgo () && Token.Info.PodeCair == false;
	}

	public void RotacionaDireita ()
	{
		// Turns the cell sprite a quarter turn clockwise on each call.
		TabSprite.transform.eulerAngles = new Vector3 (0, 0, TabSprite.transform.eulerAngles.z - 90);
	}

	bool NaoPodeChecarQuebraAgora;

	public bool QuebraSeTiverAlgo ()
	{
		// The first call between two ticks sets this guard, so any later call returns false until
		// FixedUpdate clears it.
		if (JaQuebrouNesseUpdate) {
			return false;
		}

		JaQuebrouNesseUpdate = true;

		// Set when the previous tick ended with a break or a step of damage, which makes the hit
		// in the next tick return false.
		if (NaoPodeChecarQuebraAgora) {
			return false;
		}

		if (Token) {
			Token.TremeChain ();
		}

		if (Token && Token.Info.TipoToken == TipoToken.Box) {
			PoolManager.Pools ["BoardItems"].Spawn ("prefab_woodbreak", PositionCameraInterface (), Quaternion.identity);
			MasterAudio.PlaySound ("sfx-breaking-box-tile");

			Token.Despawn ();
			NaoPodeChecarQuebraAgora = true;
			return true;
		}

		if (Token && Token.Info.TipoToken == TipoToken.Earth) {
			// Earth takes two hits: the first changes earth1 to earth2, and the second despawns it
			// with three effects.
			if (Token.tokenSprite.CurrentSprite.name == "earth1") {
				PoolManager.Pools ["BoardItems"].Spawn ("prefab_earth", PositionCameraInterface (), Quaternion.identity);
				Token.tokenSprite.SetSprite ("earth2");
			} else {
				PoolManager.Pools ["BoardItems"].Spawn ("prefab_earth", PositionCameraInterface (), Quaternion.identity);
				PoolManager.Pools ["BoardItems"].Spawn ("prefab_earth", PositionCameraInterface (), Quaternion.identity);
				PoolManager.Pools ["BoardItems"].Spawn ("prefab_earth", PositionCameraInterface (), Quaternion.identity);
				Token.Despawn ();
				NaoPodeChecarQuebraAgora = true;
			}

			MasterAudio.PlaySound ("sfx_earth");
			return true;
		}

		if (Token && Token.Info.TipoToken == TipoToken.EarthGem) {
			PoolManager.Pools ["BoardItems"].Spawn ("prefab_earth", PositionCameraInterface (), Quaternion.identity);

			Token.Despawn ();
			NaoPodeChecarQuebraAgora = true;

			GemToInterface.Spawn (1, PositionCameraInterface ());
			// Each gem broken out of earth adds 10 to the level's gem count.
			Board.board.Statistics.LevelGem += 10;
			MasterAudio.PlaySound ("sfx_earth");
			return true;
		}

		// A blocked weed is skipped and falls through to the checks below.
		if (Token && Token.Info.TipoToken == TipoToken.Weed && Token.Blocked == false) {
			PoolManager.Pools ["BoardItems"].Spawn ("prefab_weed", PositionCameraInterface (), Quaternion.identity);
			MasterAudio.PlaySound ("sfx_leaves_break");

			Token.Despawn ();
			NaoPodeChecarQuebraAgora = true;
			return true;
		}

		if (Token && Token.Info.TipoToken == TipoToken.Rock) {

			PoolManager.Pools ["BoardItems"].Spawn ("prefab_rockbreak", PositionCameraInterface (), Quaternion.identity);
			MasterAudio.PlaySound ("sfx-breaking-rock-tile");

			// Each rock family steps a to b to c, one step per hit, and its c stage despawns and
			// releases a free rock; at most one step applies per call, because a changed name no
			// longer matches the later families.
			if (Token.Info.TokenSprite == "rock1") {
				Token.Info.TokenSprite = "rock1a";
				Token.TrocaTipo (Token.Info.TokenSprite);
				NaoPodeChecarQuebraAgora = true;
			} else if (Token.Info.TokenSprite == "rock1a") {
				Token.Info.TokenSprite = "rock1b";
				Token.TrocaTipo (Token.Info.TokenSprite);
				NaoPodeChecarQuebraAgora = true;
			} else if (Token.Info.TokenSprite == "rock1b") {
				Token.Info.TokenSprite = "rock1c";
				Token.TrocaTipo (Token.Info.TokenSprite);
				NaoPodeChecarQuebraAgora = true;
			} else if (Token.Info.TokenSprite == "rock1c") {
				Token.Despawn ();
				PoolManager.Pools ["BoardItems"].Spawn ("rock_free", transform.position, Quaternion.identity);
				return true;
			}

			if (Token.Info.TokenSprite == "rock2") {
				Token.Info.TokenSprite = "rock2a";
				Token.TrocaTipo (Token.Info.TokenSprite);
				NaoPodeChecarQuebraAgora = true;
			} else if (Token.Info.TokenSprite == "rock2a") {
				Token.Info.TokenSprite = "rock2b";
				Token.TrocaTipo (Token.Info.TokenSprite);
				NaoPodeChecarQuebraAgora = true;
			} else if (Token.Info.TokenSprite == "rock2b") {
				Token.Info.TokenSprite = "rock2c";
				Token.TrocaTipo (Token.Info.TokenSprite);
				NaoPodeChecarQuebraAgora = true;
			} else if (Token.Info.TokenSprite == "rock2c") {
				Token.Despawn ();
				PoolManager.Pools ["BoardItems"].Spawn ("rock_free", transform.position, Quaternion.identity);
				return true;
			}

			if (Token.Info.TokenSprite == "rock3") {
				Token.Info.TokenSprite = "rock3a";
				Token.TrocaTipo (Token.Info.TokenSprite);
				NaoPodeChecarQuebraAgora = true;
			} else if (Token.Info.TokenSprite == "rock3a") {
				Token.Info.TokenSprite = "rock3b";
				Token.TrocaTipo (Token.Info.TokenSprite);
				NaoPodeChecarQuebraAgora = true;
			} else if (Token.Info.TokenSprite == "rock3b") {
				Token.Info.TokenSprite = "rock3c";
				Token.TrocaTipo (Token.Info.TokenSprite);
				NaoPodeChecarQuebraAgora = true;
			} else if (Token.Info.TokenSprite == "rock3c") {
				Token.Despawn ();
				PoolManager.Pools ["BoardItems"].Spawn ("rock_free", transform.position, Quaternion.identity);

				return true;
			}


			// A rock that matches no stage still counts as hit.
			return true;
		}

		if (Token && Token.Info.TipoToken == TipoToken.RollingRock) {
			PoolManager.Pools ["BoardItems"].Spawn ("prefab_rollingrockbreak", PositionCameraInterface (), Quaternion.identity);
			MasterAudio.PlaySound ("sfx-breaking-rock-tile");
			
			Token.Despawn ();
			return true;
		}

		return false;
	}

	
	public void KillSpecialTokenIfPossible (Token _token)
	{
		// A count of 1 pays the objective's gold and plays the release effect; a count of 2 only
		// drops one layer.
		if (TokenSpecial == 1) {

			KillSpecialToken ();
			CoinBonus.Spawn (Board.board.Objectives.SpecialToken1.GoldValue, PositionCameraInterface ());
					
			PoolManager.Pools ["BoardItems"].Spawn ("token_special_free", new Vector3 (transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);

			MasterAudio.PlaySound ("sfx_ghost");
		}
		
		if (TokenSpecial == 2) {
			KillSpecialToken ();

			
		}
		
	}
	
	public void KillSpecialToken ()
	{
		if (TokenSpecial == 0) {
			return;
		}

		SpecialTokenFound spTk = PoolManager.Pools ["BoardItems"].Spawn ("SpecialTokenFound", transform.position, Quaternion.identity).GetComponent<SpecialTokenFound> ();
		// The flying marker aims at the sprite shown before the decrement; with a count of 2 it
		// uses token_special_2, the count becomes 1, and Configure swaps the sprite to
		// token_special_1.
		spTk.SetDestino (SpriteTokenSpecial.CurrentSprite.name);

		MasterAudio.PlaySound ("sfx-collect-specialtab");
		PoolManager.Pools ["BoardItems"].Spawn ("particle_explodetoken", PositionCameraInterface (), Quaternion.identity);

		TokenSpecial--;
		SpriteTokenSpecial.gameObject.SetActive (TokenSpecial == 0);

		Configure ();

		// At zero Configure no longer sets a sprite, so the last name, token_special_1, picks the
		// objective to credit.
		if (TokenSpecial == 0) {
			LevelObjectives.instance.GetSpecialObjective (SpriteTokenSpecial.CurrentSprite.name).Objective.QtdeCompleted++;
		}
		
	}

	public void FadeIn (float _delay)
	{
		transform.localScale = Vector3.zero;
		gameObject.transform.DOScale (Vector3.one, 0.5f).SetDelay (_delay).SetEase (Ease.OutBack);

		if (Token != null) {
			Token.transform.localScale = Vector3.zero;
			// The token waits a fixed second, whatever the cell's delay.
			Token.transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.OutBack).SetDelay (1f);
		}

		// Keeps the board's fade timer at the longest delay plus 0.3 seconds, so a delay of 1.2
		// makes it at least 1.5.
		if (_delay + 0.3f >= Board.board.FadingTickCount) {
			Board.board.FadingTickCount = _delay + 0.3f;
		}
	}
	
	public void FadeOut (float _delay)
	{
		if (Token != null) {
			Token.transform.DOScale (Vector3.zero, 0.7f).SetEase (Ease.InBack);
		}

		// The token shrinks at once, and the cell follows half a second after its delay.
		transform.DOScale (Vector3.zero, 0.5f).SetDelay (_delay + 0.5f).SetEase (Ease.InBack);
		spriteFocused.gameObject.SetActive (false);
	}
	
	public bool CanBeEdited ()
	{
		// The outer ring of columns and rows is locked.
		if (Coluna == 0 || Coluna == Board.board.Info.TotalColunas - 1 ||
			Linha == 0 || Linha == Board.board.Info.TotalLinhas - 1) {
			return false;
		}
		return true;
	}


	public void OnSpawned ()
	{
		// Pool callback; the collider, and so mouse focus, works only in editor mode.
		GetComponent<Collider> ().enabled = Board.board.EditorMode == true;

		spriteFocused.gameObject.SetActive (false);
		FullBorder.gameObject.SetActive (false);

		if (Board.board.EditorMode) {
			TabSprite.SetSprite ("tab_grid");
		} else {
			TabSprite.SetSprite ("tab");
		}
		
		border1Sprite.GetComponent<Renderer> ().enabled = true;
		border2Sprite.GetComponent<Renderer> ().enabled = true;
		border1Sprite.gameObject.SetActive (false);
		border2Sprite.gameObject.SetActive (false);

	}


	#region eventos

	public void OnMouseEnter ()
	{
		if (Board.board.Status == BoardStatus.bsPlaying || Board.EditorMode == true) {		
			// TabFocused is static and shared by all cells, so entering a cell moves focus away
			// from the last one.
			TabFocused = this;
			spriteFocused.gameObject.SetActive (true);
		}	
	}

	public void OnMouseOver ()
	{
		if (Board.board.Status == BoardStatus.bsPlaying || Board.EditorMode == true) {			
			if (TabFocused != this) {
				TabFocused = this;
				spriteFocused.gameObject.SetActive (true);
			}
		}
	}

	public void OnMouseExit ()
	{
		// Clears the shared focus only when it is this cell, so a neighbour that has just taken
		// focus keeps it.
		if (TabFocused == this) {
			TabFocused = null;
		}
		spriteFocused.gameObject.SetActive (false);
	}
	

	public void OnDespawned ()
	{
		// The token is returned to its pool together with its cell.
		if (Token) {
			Token.Despawn ();
		}

	}

	#endregion


	#region Bomb

	public void ExplodeWithBomb ()
	{
		if (Token) {
			// A non-butterfly token gets an explosion effect and finishes its bomb explosion after
			// 1.4 seconds; a butterfly is only unblocked.
			if (Token.Info.TipoToken != TipoToken.Butterfly) {
				PoolManager.Pools ["BoardItems"].Spawn ("token_explode", Token.transform.position, Quaternion.identity);
				Token.Invoke ("FinishBombExplosion", 1.4f);
			} else {
				Token.Blocked = false;
			}
			
		}
	}

	#endregion

	
	
}
