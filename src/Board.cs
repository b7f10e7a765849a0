/*
 * Runs a tile-matching board as a Unity component, with a grid of BoardTab cells indexed [column,
 * row]. NewBoard spawns the cells from the "BoardItems" pool. StartBoard marks spawn cells and
 * fills the board, and StartGame rerolls ready-made triples and switches Status to playing. Update
 * advances the hint, no-move and completion timers. FixedUpdate runs the falling pass, resolves
 * queued combinations and grows weed. The static Board.board holds the most recently awakened
 * instance, and most work is gated by Status through isPlaying.
 */
using DarkTonic.MasterAudio;
using PathologicalGames;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class Board : MonoBehaviour
{

	#region Variaveis

	/// <summary>
	/// Set in Awake, so it points at the last Board whose Awake ran; Start, PorcentagemWeed and
	/// other code read the board through it.
	/// </summary>
	public static Board board;

	public Camera BoardCamera;

	public tk2dCamera CameraBackground;

	public BoardConfiguration Configuration;

	public BoardEditor Editor;

	/// <summary>
	/// When true, Start loads the background here, and CreateBorders shows invisible cells with the
	/// "tab_grid" sprite instead of "tab".
	/// </summary>
	public bool EditorMode;

	/// <summary>
	/// Counted down in FixedUpdate by fixedDeltaTime; while it is above zero, falling and
	/// combination checks are held back and PodeFocar returns false.
	/// </summary>
	public float FadingTickCount;

	public GameObject Foco;

	/// <summary>
	/// Grows only while play is unblocked; once it passes 10 seconds, Update shows a hint arrow and
	/// resets it.
	/// </summary>
	public float HintTickCount;

	/// <summary>
	/// Grows alongside HintTickCount; once it passes 5 seconds, Update checks silently for any move
	/// and shuffles if none exists.
	/// </summary>
	public float CheckNoMoreMoves;

	public BoardInfo Info;

	/// <summary>
	/// Grows every frame whatever the Status. GrowWeed waits for it to pass 0.5, completion waits
	/// for it to reach 1, and firing a powered bomb sets it to -3.
	/// </summary>
	public float LastMovimentTickCount;

	public float LastRotationTickCount;

	/// <summary>
	/// Consumed once in FixedUpdate, and only after fading has ended, so a request made mid-fade
	/// waits for the fade to finish.
	/// </summary>
	public bool NeedCheckCombinations;

	/// <summary>
	/// Cleared before GrowWeed runs, so each request grows weed at most once.
	/// </summary>
	public bool NeedGrowWeed;

	public int NeedGrowWeedCount;

	public BoardObjectives Objectives;

	public BoardStatistics Statistics;

	public Token TokenEmFoco;

	/// <summary>
	/// Flipped on every GrowWeed call, so the weed lists alternate.
	/// </summary>
	public bool WeedCheckFromLeft;

	public string _Background;

	/// <summary>
	/// Backing field for TokenSelecionado; the setter plays the click sound on every assignment,
	/// including null.
	/// </summary>
	private Token _tokenSelecionado;

	public Transform cachedTrasnform;

	public GameObject[] taskButtons;

	/// <summary>
	/// Accumulates only in bsCompletedWaitFinish; past 5 seconds the level completes even if bombs
	/// or coins are still pending.
	/// </summary>
	private float CompletedTickCount;
	#endregion

	#region Propriedades e Get/Set/Public

	/// <summary>
	/// Columns whose tokens may not slide right during the current VerificaQuedas call; the list is
	/// cleared at the start of each call.
	/// </summary>
	private readonly List<int> NaoPodeReceberDireita = new List<int>();

	/// <summary>
	/// Columns whose tokens may not slide left during the current VerificaQuedas call; the list is
	/// cleared at the start of each call.
	/// </summary>
	private readonly List<int> NaoPodeReceberEsquerda = new List<int>();

	public float AparecendoSpeed = 8f;

	public float RotationSpeed = 150f;

	public bool SpawnActive = true;

	/// <summary>
	/// isPlaying treats only bsPlaying and bsCompletedWaitFinish as active, so the initial
	/// bsShowing keeps the update loops idle.
	/// </summary>
	public BoardStatus Status = BoardStatus.bsShowing;

	public List<Token> TokensSelecionados = new List<Token>();

	/// <summary>
	/// GrowWeed uses this list on alternate calls, and only when it is not empty.
	/// </summary>
	public List<Token> WeedLeft = new List<Token>();

	public List<Token> WeedRight = new List<Token>();

	#endregion
	/// <summary>
	/// Scanned by ShowHint, by the completion bomb pass and by HideAllTokenStillVisible.
	/// </summary>
	public List<Token> TokenList = new List<Token>();

	/// <summary>
	/// Sized TotalColunas by TotalLinhas in NewBoard, with the first index the column and the
	/// second the row.
	/// </summary>
	public BoardTab[,] Tabs
	{
		get;
		set;
	}

	public string Background
	{
		get
		{
			return this._Background;
		}
		set
		{
			this._Background = value;
		}
	}

	public Token TokenSelecionado
	{
		get
		{
			return this._tokenSelecionado;
		}
		set
		{
			this._tokenSelecionado = value;
			MasterAudio.PlaySound("sfx-token-click");
		}
	}

	/// <summary>
	/// Runs before Start, so Start can already write Statistics.RewardsCoin and read Board.board.
	/// </summary>
	public void Awake()
	{
		Board.board = this;
		this.Info.AvailableTokens = new List<string>();
		this.Statistics = new BoardStatistics();
		this.cachedTrasnform = base.transform;
	}

	private void Start()
	{
		if (this.EditorMode)
		{
			this.LoadBackground();
		}
		// Scales gold by whole multiples of 132 player levels. For example, level 300 gives 2, so
		// gold becomes gold + gold*2, three times the base; levels below 132 leave it unchanged.
		Board.board.Info.LevelGold = Board.board.Info.LevelGold + Board.board.Info.LevelGold * Mathf.FloorToInt(Main.main.player.Level / 132);
		this.Statistics.RewardsCoin = Board.board.Info.LevelGold;
	}

	public void LoadBackground()
	{
		// DestroyImmediate removes each child at once, so childCount drops and the loop ends; a
		// deferred destroy would keep the count unchanged within this loop.
		while (this.CameraBackground.transform.childCount > 0)
		{
			UnityEngine.Object.DestroyImmediate(this.CameraBackground.transform.GetChild(0).gameObject);
		}
		this.Info.Background = Main.main.player.Level;
		// Wraps positive levels into 1..7, so level 15 gives 8 and then 1, and level 14 stays 7;
		// values of 7 or less pass through.
		while (this.Info.Background > 7)
		{
			this.Info.Background = this.Info.Background - 7;
		}
		GameObject background = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Backgrounds/bk" + this.Info.Background));
		background.transform.parent = this.CameraBackground.transform;
		background.transform.position = Vector3.zero;
	}

	private void Update()
	{
		this.LastMovimentTickCount = this.LastMovimentTickCount + Time.deltaTime;
		// With cheat mode on, releasing S shuffles at once, whatever the Status.
		if (Main.main.MainConfig.CheatMode && Input.GetKeyUp(KeyCode.S))
		{
			this.Shuffle();
		}
		if (this.isPlaying())
		{
			// The timers stop while any dialog is visible, the UI is blocked or the black
			// level-start overlay is active, so hints never fire behind those screens.
			if (this.Status == BoardStatus.bsPlaying && Utils.VisibleDialogs() <= 0 && Main.main.BlockedUITickCount <= 0f && !LevelInterface.instance.BlackLevelStart.gameObject.activeSelf)
			{
				this.Statistics.TimePlaying = this.Statistics.TimePlaying + Time.deltaTime;
				this.HintTickCount = this.HintTickCount + Time.deltaTime;
				this.CheckNoMoreMoves = this.CheckNoMoreMoves + Time.deltaTime;
			}
			// When no move is found, a shuffle is scheduled 1 second later and the UI is blocked
			// for that second. The timer resets whether or not a move was found.
			if (this.CheckNoMoreMoves > 5f)
			{
				if (!this.ShowHint(true))
				{
					base.Invoke("Shuffle", 1f);
					Main.main.SetBlockedUITickCount(1f);
					LevelInterface.instance.AutoShuffle.Show();
				}
				this.CheckNoMoreMoves = 0f;
			}
			if (this.HintTickCount > 10f)
			{
				this.ShowHint(false);
				this.HintTickCount = 0f;
			}
			if (this.Objectives.Completed())
			{
				this.Status = BoardStatus.bsCompletedWaitFinish;
			}
		}
		// A bomb pass runs once at least 1 second has passed since the last movement, or once the
		// phase has lasted over 5 seconds.
		if (this.Status == BoardStatus.bsCompletedWaitFinish)
		{
			this.CompletedTickCount = this.CompletedTickCount + Time.deltaTime;
			if (this.LastMovimentTickCount >= 1f || this.CompletedTickCount > 5f)
			{
				bool bombFired = false;
				for (int i = 0; i < this.TokenList.Count; i++)
				{
					Token item = this.TokenList[i];
					// Every powered bomb is fired. Setting the movement timer to -3 means the next
					// pass waits until it climbs back to 1, about 4 seconds later.
					if (item.PoweredBomb)
					{
						item.Mata(false);
						bombFired = true;
						this.LastMovimentTickCount = -3f;
					}
				}
				// The level completes once no bomb fired and the coin list is empty, or
				// unconditionally after 5 seconds. LevelCompleted then changes Status, so this
				// branch stops running.
				if (this.CompletedTickCount > 5f || (!bombFired && Board.InterfaceLiberadasMostrarLevelCompleted()))
				{
					this.LevelCompleted();
				}
			}
		}
	}

	/// <summary>
	/// True only when CoinBonus.CoinList holds no coins.
	/// </summary>
	private static bool InterfaceLiberadasMostrarLevelCompleted()
	{
		return (CoinBonus.CoinList.Count <= 0);
	}

	private void FixedUpdate()
	{
		if (this.FadingTickCount > 0f)
		{
			this.FadingTickCount -= Time.fixedDeltaTime;
		}
		if (this.isPlaying())
		{
			if (this.FadingTickCount <= 0f)
			{
				// Falling runs every fixed step while playing, but only after any fade has
				// finished.
				this.VerificaQuedas();
			}
			if (this.FadingTickCount <= 0f && this.NeedCheckCombinations)
			{
				this.VerificaCombinadosCom();
				this.NeedCheckCombinations = false;
			}
			// A selected token that can no longer be focused is deselected, which also plays the
			// click sound through the setter.
			if (this.TokenSelecionado != null && !this.TokenSelecionado.PodeFocar(true))
			{
				this.TokenSelecionado = null;
			}
		}
		// Weed grows only after half a second without movement, and the flag is cleared first so
		// each request grows once.
		if (this.LastMovimentTickCount > 0.5f && this.NeedGrowWeed)
		{
			this.NeedGrowWeed = false;
			this.GrowWeed();
		}
		this.Statistics.Update();
	}

	private void LevelCompleted()
	{
		// FadeOut below overwrites this Status with bsNotCompleted, which keeps isPlaying false
		// afterward.
		this.Status = BoardStatus.bsCompleted;
		LevelInterface.instance.Hide();
		this.FadeOut();
		MasterAudio.PlaySound("Queen's Garden Halloween - MFX 1 Victory");
		MasterAudio.FadePlaylistToVolume("Music", 0f, 0.2f);
		Utils.ShowDialog(LevelInterface.instance.formLevelCompleted, 3.5f, 1f, true);
		// In debug builds, the whole log.csv is read, one statistics row is appended, and the file
		// is rewritten. A header line is written first when the file does not exist yet.
		if (UnityEngine.Debug.isDebugBuild)
		{
			string logPath = Path.Combine(Application.persistentDataPath, "log.csv");
			string log = string.Empty;
			if (File.Exists(logPath))
			{
				byte[] fileBytes = File.ReadAllBytes(logPath);
				log = Encoding.UTF8.GetString(fileBytes, 0, fileBytes.Length);
			}
			else
			{
				log = string.Format("{0};{1};{2};{3};{4};{5}", "Level", "Total Gold", "Total Gems", "Time", "Movements", "Matchs\r\n");
			}
			log = string.Concat(log, this.Statistics.ToExcel());
			byte[] bytes = Encoding.UTF8.GetBytes(log);
			File.WriteAllBytes(logPath, bytes);
		}
	}

	/// <summary>
	/// Uses two passes: every tab computes its combinations first, and only then do tokens with
	/// more than one partner run FazCombinacao, so the checks all see the same layout. Both loops
	/// stop before the last column and the last row.
	/// </summary>
	public void VerificaCombinadosCom()
	{
		for (int i = 0; i < this.Info.TotalColunas - 1; i++)
		{
			for (int j = 0; j < this.Info.TotalLinhas - 1; j++)
			{
				if (this.Tabs[i, j] != null)
				{
					this.Tabs[i, j].CheckCombinadosCom();
				}
			}
		}
		for (int k = 0; k < this.Info.TotalColunas - 1; k++)
		{
			for (int l = 0; l < this.Info.TotalLinhas - 1; l++)
			{
				if (this.Tabs[k, l] != null && this.Tabs[k, l].Token != null && this.Tabs[k, l].Token.CombinandoComTotal > 1)
				{
					this.Tabs[k, l].Token.FazCombinacao();
				}
			}
		}
	}

	public void NewBoard()
	{
		// Returns the old tokens and tabs to the "BoardItems" pool before the grid array is
		// replaced. Info.TotalColunas and Info.TotalLinhas must already hold the new size.
		if (this.Tabs != null)
		{
			foreach (BoardTab boardTab in this.Tabs)
			{
				if (boardTab)
				{
					if (boardTab.Token)
					{
						PoolManager.Pools["BoardItems"].Despawn(boardTab.Token.transform);
					}
					PoolManager.Pools["BoardItems"].Despawn(boardTab.transform);
				}
			}
		}
		this.Tabs = new BoardTab[this.Info.TotalColunas, this.Info.TotalLinhas];
		for (int k = 0; k < this.Info.TotalColunas; k++)
		{
			for (int l = 0; l < this.Info.TotalLinhas; l++)
			{
				// Every cell gets a tab, visible or not, so later code can index Tabs without null
				// checks inside the bounds.
				BoardTab tab = PoolManager.Pools["BoardItems"].Spawn("Tab").GetComponent<BoardTab>();
				tab.transform.parent = base.transform;
				tab.Init(this, k, l);
				this.Tabs[k, l] = tab;
			}
		}
		this.Objectives = new BoardObjectives();
	}

	/// <summary>
	/// Spawns a plain token into each visible, empty tab that is not marked Emptyatstart. The last
	/// column and the last row are not visited.
	/// </summary>
	private void FillWithTokens()
	{
		for (int i = 0; i < this.Info.TotalColunas - 1; i++)
		{
			for (int j = 0; j < this.Info.TotalLinhas - 1; j++)
			{
				if (this.Tabs[i, j].Visible && !this.Tabs[i, j].TemAlgo())
				{
					if (!this.Tabs[i, j].Emptyatstart)
					{
						this.Tabs[i, j].SpawnToken(false, TipoToken.Token);
					}
				}
			}
		}
	}

	/// <summary>
	/// Bounds-checked lookup that returns null off the grid, on an empty tab, or, with
	/// OnlyTipoToken, when the token is not a plain Token. This lets ShowHint and TrocaRepetidos
	/// probe up to three cells away without range checks.
	/// </summary>
	public Token BoardTokenInColunaLinha(int col, int row, bool OnlyTipoToken = false)
	{
		if (col >= 0 && row >= 0 && col <= this.Info.TotalColunas - 1 && row <= this.Info.TotalLinhas - 1 && this.Tabs[col, row].TemAlgo() && (!OnlyTipoToken || this.Tabs[col, row].Token.Info.TipoToken == TipoToken.Token))
		{
			return this.Tabs[col, row].Token;
		}
		return null;
	}

	/// <summary>
	/// Returns false off the grid or on an empty tab instead of throwing.
	/// </summary>
	public bool CheckTipoTokenInColunaLinha(int col, int row, TipoToken _tipo)
	{
		bool isTipo = false;
		if (col >= 0 && row >= 0 && col <= this.Info.TotalColunas - 1 && row <= this.Info.TotalLinhas - 1 && this.Tabs[col, row].TemAlgo())
		{
			isTipo = this.Tabs[col, row].Token.Info.TipoToken == _tipo;
		}
		return isTipo;
	}

	/// <summary>
	/// Returns null off the grid, or, when _OnlyVisible is set, for invisible tabs; CreateSpawn
	/// relies on that null to count a neighbour as missing.
	/// </summary>
	public BoardTab BoardTabinColunaLinha(int col, int row, bool _OnlyVisible = false)
	{
		if (col >= 0 && row >= 0 && col <= this.Info.TotalColunas - 1 && row <= this.Info.TotalLinhas - 1 && (!_OnlyVisible || this.Tabs[col, row].Visible))
		{
			return this.Tabs[col, row];
		}
		return null;
	}

	/// <summary>
	/// Scans from the last column and row back to 0, and repeats the whole sweep 5 times, because
	/// retyping a token can create a new triple elsewhere.
	/// </summary>
	public void TrocaRepetidos()
	{
		int retyped;
		for (int i = 1; i <= 5; i++)
		{
			for (int j = this.Info.TotalColunas - 1; j >= 0; j--)
			{
				for (int k = this.Info.TotalLinhas - 1; k >= 0; k--)
				{
					if (this.Tabs[j, k].Visible && !this.Tabs[j, k].Emptyatstart && this.Tabs[j, k].TemToken())
					{
						do
						{
							retyped = -1;
							Token token = this.Tabs[j, k].Token;
							if (token)
							{
								// If the two cells at column+1 and column+2 hold plain tokens with
								// this sprite, both are retyped. For example, sprites A, A, A at
								// columns 3 to 5 get columns 4 and 5 changed.
								if (this.BoardTokenInColunaLinha(j + 1, k, true) != null && this.BoardTokenInColunaLinha(j + 2, k, true) != null && this.BoardTokenInColunaLinha(j + 1, k, true).spriteId == token.spriteId && this.BoardTokenInColunaLinha(j + 2, k, true).spriteId == token.spriteId)
								{
									this.Tabs[j + 1, k].Token.TrocaTipo(string.Empty);
									this.Tabs[j + 2, k].Token.TrocaTipo(string.Empty);
									retyped = 2;
								}
								// Applies the same test along the row direction, to row+1 and
								// row+2.
								if (this.BoardTokenInColunaLinha(j, k + 1, true) != null && this.BoardTokenInColunaLinha(j, k + 2, true) != null && this.BoardTokenInColunaLinha(j, k + 1, true).spriteId == token.spriteId && this.BoardTokenInColunaLinha(j, k + 2, true).spriteId == token.spriteId)
								{
									this.Tabs[j, k + 1].Token.TrocaTipo(string.Empty);
									this.Tabs[j, k + 2].Token.TrocaTipo(string.Empty);
									retyped = 2;
								}
							}
						}
						while (retyped > 0);
					}
				}
			}
		}
	}

	/// <summary>
	/// Treats cells off the grid as empty, so edge tabs get borders the same way as tabs next to
	/// holes.
	/// </summary>
	private bool EmptyTab(int Acol, int Arow)
	{
		if (Acol > this.Info.TotalColunas - 1 || Arow > this.Info.TotalLinhas - 1 || Acol < 0 || Arow < 0)
		{
			return true;
		}
		return !this.Tabs[Acol, Arow].Visible;
	}

	/// <summary>
	/// Returns false off the grid. Otherwise it matches the name against Border1, the tab's current
	/// sprite name or Border2.
	/// </summary>
	private bool TemEstaBorda(string ABorda, int Acol, int Arow)
	{
		if (Acol > this.Info.TotalColunas - 1 || Arow > this.Info.TotalLinhas - 1 || Acol < 0 || Arow < 0)
		{
			return false;
		}
		if (this.Tabs[Acol, Arow].Border1 != ABorda && this.Tabs[Acol, Arow].TabSprite.CurrentSprite.name != ABorda)
		{
			return this.Tabs[Acol, Arow].Border2 == ABorda;
		}
		return true;
	}

	/// <summary>
	/// Runs three full-grid passes: reset, border choice, then corners. Each pass must finish over
	/// the whole grid before the next one reads its results.
	/// </summary>
	public void CreateBorders()
	{
		for (int i = 0; i <= this.Info.TotalColunas - 1; i++)
		{
			for (int j = 0; j <= this.Info.TotalLinhas - 1; j++)
			{
				this.Tabs[i, j].Border1 = string.Empty;
				this.Tabs[i, j].Border2 = string.Empty;
				this.Tabs[i, j].Quina1 = false;
				this.Tabs[i, j].Quina2 = false;
				this.Tabs[i, j].Quina3 = false;
				this.Tabs[i, j].Quina4 = false;
				this.Tabs[i, j].border1Sprite.gameObject.SetActive(false);
				this.Tabs[i, j].border2Sprite.gameObject.SetActive(false);
				if (!this.EditorMode || this.Tabs[i, j].Visible)
				{
					this.Tabs[i, j].TabSprite.SetSprite("tab");
				}
				else
				{
					this.Tabs[i, j].TabSprite.SetSprite("tab_grid");
				}
				// Sets border2Sprite's z angle to 360 minus the tab's z angle, keeping the tab's x
				// and y angles.
				this.Tabs[i, j].border2Sprite.transform.localEulerAngles = new Vector3(this.Tabs[i, j].transform.localEulerAngles.x, this.Tabs[i, j].transform.localEulerAngles.y, 360f - this.Tabs[i, j].transform.localEulerAngles.z);
			}
		}
		for (int k = 0; k <= this.Info.TotalColunas - 1; k++)
		{
			for (int l = 0; l <= this.Info.TotalLinhas - 1; l++)
			{
				// For each empty tab, the four neighbours (k-1 left, k+1 right, l-1, l+1) decide
				// Border1. Later matching ifs overwrite earlier ones, so patterns with more
				// playable neighbours win. For example, playable left and l+1 with an empty right
				// gives b12, and a playable l-1 as well turns it into b16.
				if (this.Tabs[k, l] && this.EmptyTab(k, l))
				{
					if (!this.EmptyTab(k - 1, l) && !this.EmptyTab(k, l + 1) && this.EmptyTab(k + 1, l))
					{
						this.Tabs[k, l].Border1 = "b12";
					}
					if (this.EmptyTab(k - 1, l) && !this.EmptyTab(k, l + 1) && !this.EmptyTab(k + 1, l))
					{
						this.Tabs[k, l].Border1 = "b13";
					}
					if (!this.EmptyTab(k, l - 1) && !this.EmptyTab(k + 1, l) && this.EmptyTab(k, l + 1))
					{
						this.Tabs[k, l].Border1 = "b10";
					}
					if (!this.EmptyTab(k, l - 1) && !this.EmptyTab(k - 1, l) && this.EmptyTab(k, l + 1))
					{
						this.Tabs[k, l].Border1 = "b11";
					}
					if (!this.EmptyTab(k - 1, l) && !this.EmptyTab(k, l + 1) && !this.EmptyTab(k, l - 1) && this.EmptyTab(k + 1, l))
					{
						this.Tabs[k, l].Border1 = "b16";
					}
					if (!this.EmptyTab(k + 1, l) && !this.EmptyTab(k, l + 1) && !this.EmptyTab(k, l - 1) && this.EmptyTab(k - 1, l))
					{
						this.Tabs[k, l].Border1 = "b17";
					}
					if (!this.EmptyTab(k - 1, l) && !this.EmptyTab(k, l + 1) && !this.EmptyTab(k + 1, l) && this.EmptyTab(k, l - 1))
					{
						this.Tabs[k, l].Border1 = "b14";
					}
					if (!this.EmptyTab(k - 1, l) && !this.EmptyTab(k, l - 1) && !this.EmptyTab(k + 1, l) && this.EmptyTab(k, l + 1))
					{
						this.Tabs[k, l].Border1 = "b15";
					}
					if (!this.EmptyTab(k - 1, l) && !this.EmptyTab(k + 1, l) && !this.EmptyTab(k, l - 1) && !this.EmptyTab(k, l + 1))
					{
						this.Tabs[k, l].Border1 = "b9";
					}
					// These cases cover cells with both horizontal neighbours empty, or both
					// vertical ones, and may add Border2 for the opposite side. The earlier ifs
					// all need at least one horizontal neighbour playable, so the first two cases
					// never overwrite them.
					if (this.EmptyTab(k - 1, l) && this.EmptyTab(k + 1, l) && !this.EmptyTab(k, l - 1))
					{
						this.Tabs[k, l].Border1 = "b1";
						if (!this.EmptyTab(k, l + 1))
						{
							this.Tabs[k, l].Border2 = "b2";
						}
					}
					else if (this.EmptyTab(k - 1, l) && this.EmptyTab(k + 1, l) && !this.EmptyTab(k, l + 1))
					{
						this.Tabs[k, l].Border1 = "b2";
						if (!this.EmptyTab(k, l - 1))
						{
							this.Tabs[k, l].Border2 = "b1";
						}
					}
					else if (this.EmptyTab(k, l - 1) && this.EmptyTab(k, l + 1) && !this.EmptyTab(k - 1, l))
					{
						this.Tabs[k, l].Border1 = "b4";
						if (!this.EmptyTab(k + 1, l))
						{
							this.Tabs[k, l].Border2 = "b3";
						}
					}
					else if (this.EmptyTab(k, l - 1) && this.EmptyTab(k, l + 1) && !this.EmptyTab(k + 1, l))
					{
						this.Tabs[k, l].Border1 = "b3";
						if (!this.EmptyTab(k - 1, l))
						{
							this.Tabs[k, l].Border2 = "b4";
						}
					}
				}
			}
		}
		for (int m = 0; m <= this.Info.TotalColunas - 1; m++)
		{
			for (int n = 0; n <= this.Info.TotalLinhas - 1; n++)
			{
				if (!this.Tabs[m, n].Visible)
				{
					// Corner flags on invisible tabs depend on the Border values chosen in the
					// previous pass. Quina1 checks the l+1 and right neighbours, Quina4 l+1 and
					// left, Quina3 left and l-1, and Quina2 right and l-1.
					if ((this.TemEstaBorda("b3", m, n + 1) || this.TemEstaBorda("b13", m, n + 1) || this.TemEstaBorda("b14", m, n + 1) || this.TemEstaBorda("b17", m, n + 1)) && (this.TemEstaBorda("b2", m + 1, n) || this.TemEstaBorda("b13", m + 1, n) || this.TemEstaBorda("b17", m + 1, n)))
					{
						this.Tabs[m, n].Quina1 = true;
					}
					if ((this.TemEstaBorda("b4", m, n + 1) || this.TemEstaBorda("b12", m, n + 1) || this.TemEstaBorda("b14", m, n + 1) || this.TemEstaBorda("b17", m, n + 1)) && (this.TemEstaBorda("b2", m - 1, n) || this.TemEstaBorda("b12", m - 1, n) || this.TemEstaBorda("b16", m - 1, n)))
					{
						this.Tabs[m, n].Quina4 = true;
					}
					if ((this.TemEstaBorda("b1", m - 1, n) || this.TemEstaBorda("b11", m - 1, n) || this.TemEstaBorda("b16", m - 1, n)) && (this.TemEstaBorda("b4", m, n - 1) || this.TemEstaBorda("b11", m, n - 1) || this.TemEstaBorda("b15", m, n - 1)))
					{
						this.Tabs[m, n].Quina3 = true;
					}
					if ((this.TemEstaBorda("b1", m + 1, n) || this.TemEstaBorda("b10", m + 1, n) || this.TemEstaBorda("b17", m + 1, n)) && (this.TemEstaBorda("b3", m, n - 1) || this.TemEstaBorda("b10", m, n - 1) || this.TemEstaBorda("b15", m, n - 1)))
					{
						this.Tabs[m, n].Quina2 = true;
					}
					// FullBorder is turned on only when all four neighbours carry the matching
					// three-sided borders.
					if (this.TemEstaBorda("b16", m - 1, n) && this.TemEstaBorda("b17", m + 1, n) && this.TemEstaBorda("b15", m, n - 1) && this.TemEstaBorda("b14", m, n + 1))
					{
						this.Tabs[m, n].FullBorder.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Column 0 and row 0 are not touched. In each column, the first visible tab from row 1 becomes
	/// a spawn unless it is marked NoSpawn.
	/// </summary>
	private void CreateSpawn()
	{
		bool foundFirstVisible = false;
		for (int i = 1; i <= this.Info.TotalColunas - 1; i++)
		{
			for (int j = 1; j <= this.Info.TotalLinhas - 1; j++)
			{
				this.Tabs[i, j].Spawn = false;
			}
		}
		for (int k = 1; k <= this.Info.TotalColunas - 1; k++)
		{
			foundFirstVisible = false;
			for (int l = 1; l <= this.Info.TotalLinhas - 1; l++)
			{
				BoardTab tab = this.Tabs[k, l];
				if (!foundFirstVisible && tab.Visible)
				{
					if (!tab.NoSpawn)
					{
						tab.Spawn = true;
					}
					foundFirstVisible = true;
				}
				// A visible tab with no visible tab in the row above at k-1, k or k+1 always
				// spawns, even when marked NoSpawn. Off-grid neighbours come back null and count
				// as missing.
				if (tab.Visible && !this.BoardTabinColunaLinha(k - 1, l - 1, true) && !this.BoardTabinColunaLinha(k, l - 1, true) && !this.BoardTabinColunaLinha(k + 1, l - 1, true))
				{
					tab.Spawn = true;
					foundFirstVisible = true;
				}
			}
		}
	}

	/// <summary>
	/// Needs a visible tab holding something whose token both allows falling now and has PodeCair
	/// in its info. Negative indices are not range-checked; the resulting exception is caught, the
	/// coordinates are logged, and false is returned.
	/// </summary>
	private bool TemObjetoPodeCair(int AColuna, int ALinha)
	{
		bool canFall = false;
		try
		{
			if (AColuna <= this.Info.TotalColunas - 1 && ALinha <= this.Info.TotalLinhas - 1 && this.Tabs[AColuna, ALinha] != null)
			{
				BoardTab tab = this.Tabs[AColuna, ALinha];
				canFall = tab.Visible;
				canFall = canFall && tab.TemAlgo();
				canFall = canFall && tab.Token.PodeCair();
				canFall = canFall && tab.Token.Info.PodeCair;
			}
		}
		catch
		{
			UnityEngine.Debug.Log(string.Concat(AColuna, " - ", ALinha));
		}
		return canFall;
	}

	private void VerificaQuedas()
	{
		this.NaoPodeReceberEsquerda.Clear();
		this.NaoPodeReceberDireita.Clear();
		bool moved = true;
		// Sweeps repeat until a whole sweep moves nothing. Column 0 is never a source, and rows
		// stop two before the end.
		while (moved)
		{
			moved = false;
			for (int i = this.Info.TotalColunas - 1; i > 0; i--)
			{
				for (int row = 0; row < this.Info.TotalLinhas - 2; row++)
				{
					if (this.TemObjetoPodeCair(i, row))
					{
						for (int j = row + 1; j <= row + 1; j++)
						{
							// A straight drop into row+1 is tried first; the inner loop runs only
							// once, for j = row+1.
							if (this.Tabs[i, j].PodeCairAqui())
							{
								this.DerrubaObjeto(this.Tabs[i, row].Token, i, row + 1);
								moved = true;
								break;
							}
							if (this.Tabs[i, j].Visible && !this.Tabs[i, j].TemObjectoPodePular())
							{
								break;
							}
						}
						// A settled token, or an empty source, may slide diagonally left when that
						// column is not barred. The target column is then barred from sliding
						// right for the rest of this call, so a token cannot bounce between two
						// columns. The break leaves the rest of this column for the next sweep.
						if (!this.NaoPodeReceberEsquerda.Contains(i) && this.Tabs[i - 1, row + 1].PodeCairAqui() && this.Tabs[i - 1, row + 1].PodeReceberEscorrendoLaterais() && (this.Tabs[i, row].Token == null || this.Tabs[i, row].Token.NaPosicaoAnexado()))
						{
							this.DerrubaObjeto(this.Tabs[i, row].Token, i - 1, row + 1);
							this.NaoPodeReceberDireita.Add(i - 1);
							moved = true;
							break;
						}
						// This is the mirror case: a slide right bars the target column from
						// sliding left during this call.
						if (!this.NaoPodeReceberDireita.Contains(i) && this.Tabs[i + 1, row + 1].PodeCairAqui() && this.Tabs[i + 1, row + 1].PodeReceberEscorrendoLaterais() && (this.Tabs[i, row].Token == null || this.Tabs[i, row].Token.NaPosicaoAnexado()))
						{
							this.DerrubaObjeto(this.Tabs[i, row].Token, i + 1, row + 1);
							this.NaoPodeReceberEsquerda.Add(i + 1);
							moved = true;
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Skips a null token and otherwise hands the token its destination column and row.
	/// </summary>
	private void DerrubaObjeto(Token AToken, int Col, int Row)
	{
		if (AToken != null)
		{
			AToken.Derruba(Col, Row);
		}
	}

	private bool TemObjetoPodeEscorrerLaterais(int AColuna, int ALinha)
	{
		return this.TemObjetoPodeCair(AColuna, ALinha);
	}

	/// <summary>
	/// Requires an active Status and no modal dialog; FixedUpdate, Update's timers and PodeFocar
	/// all depend on it.
	/// </summary>
	public bool isPlaying()
	{
		if (this.Status != BoardStatus.bsPlaying && this.Status != BoardStatus.bsCompletedWaitFinish)
		{
			return false;
		}
		return Utils.ModalDialogs.Count <= 0;
	}

	/// <summary>
	/// Only plain tokens that can currently fall take part. Cells are gathered from the last column
	/// and row back to 0.
	/// </summary>
	public void Shuffle()
	{
		List<Token> tokens = new List<Token>();
		this.Statistics.Shuffle++;
		for (int i = this.Info.TotalColunas - 1; i >= 0; i--)
		{
			for (int j = this.Info.TotalLinhas - 1; j >= 0; j--)
			{
				if (this.Tabs[i, j].TemAlgo() && this.Tabs[i, j].Token.Info.TipoToken == TipoToken.Token && this.Tabs[i, j].Token.PodeCair())
				{
					tokens.Add(this.Tabs[i, j].Token);
				}
			}
		}
		// Random pairs are drawn until fewer than two tokens remain. Range's upper bound is
		// exclusive, so any index can be drawn, and a pair that picks the same token is drawn
		// again. With an odd count, one token stays in place, and the result is not checked here
		// for available moves.
		while (tokens.Count > 1)
		{
			Token first = tokens[UnityEngine.Random.Range(0, tokens.Count)];
			Token second = tokens[UnityEngine.Random.Range(0, tokens.Count)];
			if (first != second)
			{
				tokens.Remove(first);
				tokens.Remove(second);
				first.FazShuffleCom(second);
			}
		}
		MasterAudio.PlaySound("sfx-shuffle-used");
	}

	/// <summary>
	/// Returns true at the first swap that would make a match, showing an arrow unless OnlyCheck is
	/// set. TokenList order and the pattern order below decide which hint appears.
	/// </summary>
	public bool ShowHint(bool OnlyCheck = false)
	{
		foreach (Token item in this.TokenList)
		{
			if (!item.PodeFocar(true))
			{
				continue;
			}
			// Each direction tries three shapes: the neighbour must be free to move, and the token
			// must combine with the two cells it would line up with after the swap. For example, a
			// token at (2,4) with matches at (4,4) and (5,4) and a free (3,4) gives a Right arrow.
			if (this.TemAlgoLivraParaMover(this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 1, item.Anexasdoem.Linha, false)) && item.CombinaCom(new Token[] { this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 2, item.Anexasdoem.Linha, false), this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 3, item.Anexasdoem.Linha, false) }))
			{
				if (!OnlyCheck)
				{
					LevelInterface.instance.HintArrow.Show(HintArrowDirection.Right, item.transform.position);
				}
				return true;
			}
			if (this.TemAlgoLivraParaMover(this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 1, item.Anexasdoem.Linha, false)) && item.CombinaCom(new Token[] { this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 1, item.Anexasdoem.Linha + 1, false), this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 1, item.Anexasdoem.Linha + 2, false) }))
			{
				if (!OnlyCheck)
				{
					LevelInterface.instance.HintArrow.Show(HintArrowDirection.Right, item.transform.position);
				}
				return true;
			}
			if (this.TemAlgoLivraParaMover(this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 1, item.Anexasdoem.Linha, false)) && item.CombinaCom(new Token[] { this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 1, item.Anexasdoem.Linha - 1, false), this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 1, item.Anexasdoem.Linha + 1, false) }))
			{
				if (!OnlyCheck)
				{
					LevelInterface.instance.HintArrow.Show(HintArrowDirection.Right, item.transform.position);
				}
				return true;
			}
			// The left direction mirrors the right-hand checks on column-1.
			if (this.TemAlgoLivraParaMover(this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 1, item.Anexasdoem.Linha, false)) && item.CombinaCom(new Token[] { this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 2, item.Anexasdoem.Linha, false), this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 3, item.Anexasdoem.Linha, false) }))
			{
				if (!OnlyCheck)
				{
					LevelInterface.instance.HintArrow.Show(HintArrowDirection.Left, item.transform.position);
				}
				return true;
			}
			if (this.TemAlgoLivraParaMover(this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 1, item.Anexasdoem.Linha, false)) && item.CombinaCom(new Token[] { this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 1, item.Anexasdoem.Linha + 1, false), this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 1, item.Anexasdoem.Linha + 2, false) }))
			{
				if (!OnlyCheck)
				{
					LevelInterface.instance.HintArrow.Show(HintArrowDirection.Left, item.transform.position);
				}
				return true;
			}
			if (this.TemAlgoLivraParaMover(this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 1, item.Anexasdoem.Linha, false)) && item.CombinaCom(new Token[] { this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 1, item.Anexasdoem.Linha - 1, false), this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 1, item.Anexasdoem.Linha + 1, false) }))
			{
				if (!OnlyCheck)
				{
					LevelInterface.instance.HintArrow.Show(HintArrowDirection.Left, item.transform.position);
				}
				return true;
			}
			// Swaps toward row-1 are checked against tokens along row-1.
			if (this.TemAlgoLivraParaMover(this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna, item.Anexasdoem.Linha - 1, false)) && item.CombinaCom(new Token[] { this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 1, item.Anexasdoem.Linha - 1, false), this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 2, item.Anexasdoem.Linha - 1, false) }))
			{
				if (!OnlyCheck)
				{
					LevelInterface.instance.HintArrow.Show(HintArrowDirection.Up, item.transform.position);
				}
				return true;
			}
			if (this.TemAlgoLivraParaMover(this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna, item.Anexasdoem.Linha - 1, false)) && item.CombinaCom(new Token[] { this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 1, item.Anexasdoem.Linha - 1, false), this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 1, item.Anexasdoem.Linha - 1, false) }))
			{
				if (!OnlyCheck)
				{
					LevelInterface.instance.HintArrow.Show(HintArrowDirection.Up, item.transform.position);
				}
				return true;
			}
			if (this.TemAlgoLivraParaMover(this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna, item.Anexasdoem.Linha - 1, false)) && item.CombinaCom(new Token[] { this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 1, item.Anexasdoem.Linha - 1, false), this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 2, item.Anexasdoem.Linha - 1, false) }))
			{
				if (!OnlyCheck)
				{
					LevelInterface.instance.HintArrow.Show(HintArrowDirection.Up, item.transform.position);
				}
				return true;
			}
			// Swaps toward row+1 are checked against tokens along row+1.
			if (this.TemAlgoLivraParaMover(this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna, item.Anexasdoem.Linha + 1, false)) && item.CombinaCom(new Token[] { this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 1, item.Anexasdoem.Linha + 1, false), this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 2, item.Anexasdoem.Linha + 1, false) }))
			{
				if (!OnlyCheck)
				{
					LevelInterface.instance.HintArrow.Show(HintArrowDirection.Down, item.transform.position);
				}
				return true;
			}
			if (this.TemAlgoLivraParaMover(this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna, item.Anexasdoem.Linha + 1, false)) && item.CombinaCom(new Token[] { this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 1, item.Anexasdoem.Linha + 1, false), this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna + 1, item.Anexasdoem.Linha + 1, false) }))
			{
				if (!OnlyCheck)
				{
					LevelInterface.instance.HintArrow.Show(HintArrowDirection.Down, item.transform.position);
				}
				return true;
			}
			if (this.TemAlgoLivraParaMover(this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna, item.Anexasdoem.Linha + 1, false)) && item.CombinaCom(new Token[] { this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 1, item.Anexasdoem.Linha + 1, false), this.BoardTokenInColunaLinha(item.Anexasdoem.Coluna - 2, item.Anexasdoem.Linha + 1, false) }))
			{
				if (!OnlyCheck)
				{
					LevelInterface.instance.HintArrow.Show(HintArrowDirection.Down, item.transform.position);
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns false for null, for tokens whose info disallows falling, for any token with a
	/// non-empty PresoPattern, and for RollingRock.
	/// </summary>
	private bool TemAlgoLivraParaMover(Token token)
	{
		if (!token || !token.Info.PodeCair || token.PresoPattern != string.Empty)
		{
			return false;
		}
		return token.Info.TipoToken != TipoToken.RollingRock;
	}

	public void FadeIn()
	{
		this.BoardCamera.enabled = true;
		foreach (BoardTab boardTab in this.Tabs)
		{
			if (boardTab.Visible || boardTab.Border1 != string.Empty || boardTab.Border2 != string.Empty || boardTab.Quina1 || boardTab.Quina2 || boardTab.Quina3 || boardTab.Quina4)
			{
				// The value passed grows with distance from the integer centre. For example, on a
				// 9x9 grid the centre is (4,4), so tab (0,0) gets about 5.66/10 = 0.566.
				boardTab.FadeIn(Vector2.Distance(new Vector2(boardTab.Coluna, boardTab.Linha), new Vector2(this.Info.TotalColunas / 2, this.Info.TotalLinhas / 2)) / 10f);
			}
		}
		MasterAudio.PlaySound("Queen's Garden Halloween - SFX 4 Board");
	}

	public void FadeOut()
	{
		// Setting bsNotCompleted stops isPlaying, so falling and hint timers halt during the fade.
		this.Status = BoardStatus.bsNotCompleted;
		foreach (BoardTab boardTab in this.Tabs)
		{
			if (boardTab.Visible || boardTab.Border1 != string.Empty || boardTab.Border2 != string.Empty || boardTab.Quina1 || boardTab.Quina2 || boardTab.Quina3 || boardTab.Quina4)
			{
				// Distances are measured from (TotalColunas, 7) rather than from the centre.
				boardTab.FadeOut(Vector2.Distance(new Vector2(boardTab.Coluna, boardTab.Linha), new Vector2(this.Info.TotalColunas, 7f)) / 10f);
			}
		}
		MasterAudio.PlaySound("Queen's Garden Halloween - SFX 4 Board");
	}

	public void StartGame()
	{
		this.Status = BoardStatus.bsPlaying;
		MasterAudio.PlaySound("sfx_menu_in");
		// Runs after StartBoard has filled the board, rerolling any three-in-a-row of plain tokens
		// before play begins.
		this.TrocaRepetidos();
		LevelInterface.instance.Show();
	}

	public void StartBoard()
	{
		// Spawn flags are set before the board is filled.
		this.CreateSpawn();
		this.FillWithTokens();
	}

	public void Skip()
	{
		// Enters the same completion phase as finishing the objectives, so bombs and coins are
		// still handled by Update.
		this.Status = BoardStatus.bsCompletedWaitFinish;
	}

	public bool PodeFocar()
	{
		if (!this.isPlaying())
		{
			return false;
		}
		return this.FadingTickCount <= 0f;
	}

	public void GrowWeed()
	{
		// Toggled first, so consecutive calls alternate. WeedLeft is used only on the left turn
		// and only when it is not empty; otherwise WeedRight is used.
		this.WeedCheckFromLeft = !this.WeedCheckFromLeft;
		List<Token> weeds = null;
		if (!this.WeedCheckFromLeft || this.WeedLeft.Count <= 0)
		{
			weeds = this.WeedRight;
		}
		else
		{
			weeds = this.WeedLeft;
		}
		// Range(0, 50) yields 0..49, so 26 of 50 values (52%) scan forward and the rest scan
		// backward. The first Weed token whose GrowWeed succeeds ends the call.
		if (UnityEngine.Random.Range(0, 50) <= 25)
		{
			for (int i = 0; i < weeds.Count; i++)
			{
				Token weed = weeds[i];
				if (weed.Info.TipoToken == TipoToken.Weed && weed.GrowWeed())
				{
					return;
				}
			}
		}
		else
		{
			for (int j = weeds.Count - 1; j >= 0; j--)
			{
				Token weed = weeds[j];
				if (weed.Info.TipoToken == TipoToken.Weed && weed.GrowWeed())
				{
					return;
				}
			}
		}
	}

	/// <summary>
	/// Returns the fraction of occupied tabs that are blocked, returning 1 when none are occupied.
	/// For example, 10 blocked of 40 gives 0.25. It reads Board.board's grid, not necessarily this
	/// instance.
	/// </summary>
	public float PorcentagemWeed()
	{
		float tokenCount = 0f;
		float blockedCount = 0f;
		foreach (BoardTab boardTab in Board.board.Tabs)
		{
			if (boardTab.Token)
			{
				tokenCount = tokenCount + 1f;
				// Each matching pattern or type adds 1, so a token that matches two checks counts
				// twice.
				if (boardTab.Token.PresoPattern == "chain_1")
				{
					blockedCount = blockedCount + 1f;
				}
				if (boardTab.Token.PresoPattern == "chain_2")
				{
					blockedCount = blockedCount + 1f;
				}
				if (boardTab.Token.Info.TipoToken == TipoToken.Rock)
				{
					blockedCount = blockedCount + 1f;
				}
				if (boardTab.Token.Info.TipoToken == TipoToken.Box)
				{
					blockedCount = blockedCount + 1f;
				}
				if (boardTab.Token.Info.TipoToken == TipoToken.Earth)
				{
					blockedCount = blockedCount + 1f;
				}
				if (boardTab.Token.Info.TipoToken == TipoToken.EarthGem)
				{
					blockedCount = blockedCount + 1f;
				}
				if (boardTab.Token.Info.TipoToken == TipoToken.Weed)
				{
					blockedCount = blockedCount + 1f;
				}
			}
		}
		if (tokenCount <= 0f)
		{
			return 1f;
		}
		return blockedCount / tokenCount;
	}

	/// <summary>
	/// Deactivates each non-null token's GameObject without despawning it or removing it from
	/// TokenList.
	/// </summary>
	public void HideAllTokenStillVisible()
	{
		for (int i = 0; i < this.TokenList.Count; i++)
		{
			Token item = this.TokenList[i];
			if (item != null)
			{
				item.gameObject.SetActive(false);
			}
		}
	}
}
