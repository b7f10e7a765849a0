/*
 * Runs one pooled piece on a match grid. It links the piece to a BoardTab cell and slides it each
 * frame toward that cell. It answers click and drag input by swapping with an adjacent piece,
 * finds straight runs of same-sprite neighbours, and removes matched pieces with DOTween tweens,
 * MasterAudio sounds and pooled effects. Control goes from the input handlers through
 * TrocaPosicoes to AcabouSwap, which checks both pieces for matches and then swaps back, detonates
 * bomb types, or raises Board.board.NeedCheckCombinations; FazCombinacao may then set
 * SpawnAoMorrer so that OnDespawned puts a power-up piece into the freed cell. State is shared
 * through the static Board.board (selection, TokenList, statistics, flags) and through per-token
 * timers (TempoParado, TweenTickCount, EmMovimento, DelayedKill, BlockedMatchTickCount), which
 * PodeFocar, PodeCair and PodeCombinar read to decide whether a piece may be touched, fall or
 * match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PathologicalGames;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Thinksquirrel.Utilities;

/// <summary>
/// Keeper of everything related with a token block.
/// </summary>
public class Token : MonoBehaviour
{

    /// <summary>
    /// An aggregation of time since the token has no movement on the board. 
    /// It is reseted when the token moves and increments while the token sits idle.
    /// </summary>
    public float TempoParado = 0;
    /// <summary>
    /// Tween Tick Count, used to calculate movements and create tween effects where needed. The token does not can do any more movements while this variable is higher than zero.
    /// </summary>
    public float TweenTickCount = 0;
    /// <summary>
    /// Grows by frame time while EmMovimento is above zero and shrinks back afterwards; the landing
    /// bounce in Update plays only if it is still above 0.1 at that point.
    /// </summary>
    private float MovimentoTime = 0;
    /// <summary>
    /// Frame countdown that Update sets to 4 when a piece started by Derruba reaches its cell; at
    /// zero it triggers the bounce tween. Derruba resets it to 0.
    /// </summary>
    private int NeedCheckPrecisaQuicar = 0;
    /// <summary>
    /// Read by OnDespawned: "bomb", "humming", "superbomb" and "Weed" spawn that type in the freed
    /// cell, any other non-empty text is used as the sprite name of a powered token, and empty
    /// spawns nothing.
    /// </summary>
    private string SpawnAoMorrer = string.Empty;
    private bool JaQuebrouCoisasEmbaixo = false;
    /// <summary>
    /// Set only by Derruba and cleared when the downward slide lands, so only a fall started there
    /// leads to the bounce.
    /// </summary>
    private bool Caindo;

    public GameObject ButterflyAnimation;
    /// <summary>
    /// Enabled in every FixedUpdate while this token is the board's selection or is in
    /// TokensSelecionados.
    /// </summary>
    private TokenSelecionadoEffect _TokenSelecionadoEffect;

    /// <summary>
    /// Backing field of Anexasdoem; OnDespawned writes it directly when it has to bypass the
    /// setter's unlinking.
    /// </summary>
    [SerializeField]
    private BoardTab _anexasdoem;

    /// <summary>
    /// Last non-null cell given to Anexasdoem. It survives unlinking, which lets ExplodeBomb still
    /// find the centre of its 3x3 area. OnSpawned clears it.
    /// </summary>
    public BoardTab LastAnexadoEm;

    /// <summary>
    /// Seconds counted down in FixedUpdate. When the count crosses zero, Mata runs and
    /// DelayedKillFinished makes later frames start the fade-out once no fade is running. While it
    /// is above zero, PodeFocar and PodeCair return false.
    /// </summary>
    private float DelayedKill = 0;
    bool DelayedKillFinished = false;

    /// <summary>
    /// Fires a pooled particle toward an objective's counter when that objective is still open and
    /// this token's current sprite name equals its spriteID. BeforeDespawn calls it once for each
    /// of the five objective slots.
    /// </summary>
    public void SpawnParticleIfCan(BoardObjective _objective)
    {
        if (_objective.ExistsAndNotCompleted() && tokenSprite.CurrentSprite.name == _objective.spriteID)
        {
            PoolManager.Pools["BoardItems"].Spawn("particle_token", Anexasdoem.PositionCameraInterface(), Quaternion.identity).GetComponent<TokenParticle>().SetDestino (_objective.LevelObjective,tokenSprite.CurrentSprite.name);
        }
    }
    /// <summary>
    /// The setter keeps the two-way link between token and cell. It stores the previous cell in
    /// _lastanexasdoem, records non-null values in LastAnexadoEm, clears the old cell's Token when
    /// moving away, and points the new cell at this token. Linking sets EmMovimento to 5, which
    /// keeps PodeFocar false for five Update frames, and resets the board's LastMovimentTickCount.
    /// Assigning null only unlinks.
    /// </summary>
    public BoardTab Anexasdoem
    {
        get
        {
            return _anexasdoem;
        }
        set
        {
            _lastanexasdoem = _anexasdoem;
            if (value)
            {
                LastAnexadoEm = value;
            }
            // Only a cell that is actually being left is cleared, so assigning the same cell again
            // keeps its link but still restarts EmMovimento.
            if (_anexasdoem != null && _anexasdoem != value)
            {
                _anexasdoem.Token = null;
            }

            _anexasdoem = value;

            if (_anexasdoem != null)
            {
                _anexasdoem.Token = this;
                EmMovimento = 5;
                Board.board.LastMovimentTickCount = 0;
            }
        } 
    }
    /// <summary>
    /// Frame counter that Update decrements once per frame. Any value above zero makes PodeFocar
    /// false and makes Mata return early unless MataMesmoEmMovimento is passed. Update sets it to 1
    /// on every frame the token is still sliding.
    /// </summary>
    public int EmMovimento = 0;
    public TokenFadeInFadeOut FadeInOutEffect;
    /// <summary>
    /// Seconds counted down in FixedUpdate; while it is positive, PodeCombinar and PodeCair return
    /// false.
    /// </summary>
    private float BlockedMatchTickCount = 0;

    /// <summary>
    /// Filled by CheckCombinandoCom with the union of the row run and the column run. Each run is
    /// kept only if it has at least two members besides this token.
    /// </summary>
    [SerializeField]
    private List<Token> CombinandoCom = null;

    /// <summary>
    /// A result of zero after CheckCombinandoCom means this token is in no line of three.
    /// </summary>
    public int CombinandoComTotal
    {
        get
        {
            return CombinandoCom.Count;
        }
    }
    /// <summary>
    /// Tokens found by varying the column index along this token's row; CheckCombinandoCom empties
    /// it when it has fewer than two entries.
    /// </summary>
    private List<Token> CombinandoComColuna;
    /// <summary>
    /// Tokens found by varying the row index along this token's column, with the same two-entry
    /// minimum.
    /// </summary>
    private List<Token> CombinandoComLinha;
    public TokenInfo Info;
    public tk2dSprite tokenSprite;
    /// <summary>
    /// Sprite id cached by TrocaTipo and by OnDespawned's power spawn. SelecionaVizinhos,
    /// CombinaCom and ExplodeHummingBird compare it, while CheckCombinandoCom compares
    /// tokenSprite.spriteId directly.
    /// </summary>
    public int spriteId;
    
    Transform _transform;
    /// <summary>
    /// When false, QuebraAnexadoLaterais does nothing. ExplodeBomb clears it on itself and on every
    /// token it blocks, and OnSpawned sets it back to true.
    /// </summary>
    public bool NeedCheckQuebraLaterais = true;
    public tk2dSprite arrowSprite;
    public tk2dSprite arrowSpriteAnim;
    public ScaleUpDown ScaleUpDown;

    public GameObject PoweredArrowDown;
    public GameObject PoweredArrowUp;
    public tk2dSprite BackGlow;

    public tk2dSprite BombGlow;
    /// <summary>
    /// Set on tokens created from a sprite-name SpawnAoMorrer. BeforeDespawn fires their arrows
    /// through ExplodeBomb, and TemBomba treats them like bombs.
    /// </summary>
    public bool PoweredBomb;
    public GameObject PoweredSprite;
    public tk2dSprite PoweredSpriteToken;
    public GameObject BatSprite;

    public tk2dSprite PresoSprite;
    public tk2dSprite PresoChainSprite;
    [SerializeField]
    private BoardTab _lastanexasdoem = null;
    private string _presoPattern = string.Empty;

    /// <summary>
    /// Shuffle partner, set on both tokens by FazShuffleCom. While it is set, Update does not slide
    /// this token, so the shuffle tween is not overridden.
    /// </summary>
    Token FazendoShuffleCom = null;
    /// <summary>
    /// Swap partner, set on both sides by TrocaPosicoes. While it is non-null, PodeFocar is false.
    /// FixedUpdate drops both links once TempoParado passes 1.
    /// </summary>
    Token FazendoSwapCom = null;

    /// <summary>
    /// Extra z angle stored by TweenRotation. FixedUpdate adds it to the negated board angles, so a
    /// token stays upright while the board rotates, apart from this offset.
    /// </summary>
    private float Rotation = 0;
    /// <summary>
    /// Set by CheckCombinandoCom from the first matched neighbour. OnDespawned uses it to turn the
    /// powered overlay 90 degrees, and ExplodeBomb later reads that angle to choose the arrow
    /// directions.
    /// </summary>
    public bool UltimoMovimentoFoiVertical = false;
    private bool _blocked = false;

    /// <summary>
    /// The setter shows PresoSprite only for a non-empty pattern and uses the pattern as its sprite
    /// name. CheckPreso handles "chain_2", "chain_1", "ice2" and "vines".
    /// </summary>
    public string PresoPattern
    {
        get
        {
            return _presoPattern;
        }
        set
        {
            _presoPattern = value;
            PresoSprite.gameObject.SetActive(!(_presoPattern == string.Empty)); 
            if (_presoPattern != string.Empty)
            {
                PresoSprite.SetSprite(_presoPattern);
            }
        }
    }
    /// <summary>
    /// Every write also resets TempoParado to 0, so FixedUpdate's automatic unblock after 10 idle
    /// seconds counts from the latest write.
    /// </summary>
    public bool Blocked
    {
        get
        {
            return _blocked;
        }
        set
        {
            _blocked = value;
            TempoParado = 0;
        }
    }

    /// <summary>
    /// Runs once per instance. The lists created here survive pool reuse; OnDespawned only clears
    /// them.
    /// </summary>
    void Awake()
    {
        FadeInOutEffect = new TokenFadeInFadeOut(this);
        ScaleUpDown = gameObject.GetComponent<ScaleUpDown>();
        _TokenSelecionadoEffect = gameObject.GetComponent<TokenSelecionadoEffect>();
        tokenSprite = gameObject.GetComponent<tk2dSprite>();
        CombinandoCom = new List<Token>();
        CombinandoComLinha = new List<Token>();
        CombinandoComColuna = new List<Token>();
        _transform = transform;
    }
    void Start()
    {
    }

    /// <summary>
    /// Plain Bomb tokens take the first branch: they gather the 3x3 cells around LastAnexadoEm,
    /// block the unrestrained tokens there, schedule ExplodeWithBomb on each visible cell after 0.2
    /// s, and then explode their own cell at once. Any other token takes the else branch and fires
    /// two arrows from its cell, then fades and dies.
    /// </summary>
    private void ExplodeBomb()
    {
        if (Info.TipoToken == TipoToken.Bomb)
        {
            List<BoardTab> TabsToBoom = new List<BoardTab>();
            TabsToBoom.Add(Board.board.BoardTabinColunaLinha(LastAnexadoEm.Coluna - 1, LastAnexadoEm.Linha));
            TabsToBoom.Add(Board.board.BoardTabinColunaLinha(LastAnexadoEm.Coluna - 1, LastAnexadoEm.Linha - 1));
            TabsToBoom.Add(Board.board.BoardTabinColunaLinha(LastAnexadoEm.Coluna - 1, LastAnexadoEm.Linha + 1));
            TabsToBoom.Add(Board.board.BoardTabinColunaLinha(LastAnexadoEm.Coluna, LastAnexadoEm.Linha));
            TabsToBoom.Add(Board.board.BoardTabinColunaLinha(LastAnexadoEm.Coluna, LastAnexadoEm.Linha - 1));
            TabsToBoom.Add(Board.board.BoardTabinColunaLinha(LastAnexadoEm.Coluna, LastAnexadoEm.Linha + 1));
            TabsToBoom.Add(Board.board.BoardTabinColunaLinha(LastAnexadoEm.Coluna + 1, LastAnexadoEm.Linha));
            TabsToBoom.Add(Board.board.BoardTabinColunaLinha(LastAnexadoEm.Coluna + 1, LastAnexadoEm.Linha - 1));
            TabsToBoom.Add(Board.board.BoardTabinColunaLinha(LastAnexadoEm.Coluna + 1, LastAnexadoEm.Linha + 1));
            
            LastAnexadoEm.FallBlockedTickCount = 1f;

            for (int i = 0; i < TabsToBoom.Count; i++)
            {
                BoardTab tabatual = TabsToBoom[i];
                // BoardTabinColunaLinha can return a missing cell at the board edge, so each entry
                // is tested before use.
                if (tabatual)
                {
                    if (tabatual.Visible)
                    {
                        // Tokens with a PresoPattern are left unblocked; only unrestrained ones
                        // are frozen until the delayed explosion reaches them.
                        if (tabatual.Token != null && tabatual.Token.PresoPattern == string.Empty)
                        {
                            tabatual.Token.Blocked = true;
                            // With this flag cleared, removing these tokens does not also break
                            // the contents of their neighbouring cells.
                            tabatual.Token.NeedCheckQuebraLaterais = false;
                        }
                        tabatual.Invoke("ExplodeWithBomb", 0.2f);
                    }

                }
            }

            // Spawna o effeito da bomba
            PoolManager.Pools["BoardItems"].Spawn("bomb_explode", transform.position, Quaternion.identity);

            // Turning the bomb into a plain Token first means a later Mata on it, which calls
            // ExplodeBomb for Bomb types, cannot detonate it a second time.
            Info.TipoToken = TipoToken.Token;
            NeedCheckQuebraLaterais = false;
            Anexasdoem.ExplodeWithBomb();
            MasterAudio.PlaySound("sfx-bomb-explode");
        }
        else
        {

            
            // OnDespawned rotates the overlay to z = 90 after a vertical match and leaves it at 0
            // after a horizontal one. A token made by a vertical match therefore fires left and
            // right here, and a horizontal one fires up and down.
            if (PoweredSprite.transform.localEulerAngles.z != 0)
            {
                power_arrow.SpawnArrow(Direction.Left, Anexasdoem.transform.position, Anexasdoem);
                power_arrow.SpawnArrow(Direction.Right, Anexasdoem.transform.position, Anexasdoem);
            }
            else
            {
                power_arrow.SpawnArrow(Direction.Up, Anexasdoem.transform.position, Anexasdoem);
                power_arrow.SpawnArrow(Direction.Down, Anexasdoem.transform.position, Anexasdoem);
            }
            FadeInOutEffect.FadeOut();
            Mata();
            MasterAudio.PlaySound("Queen's Garden Halloween - SFX 2 Use Item");
        }
    }

    /// <summary>
    /// The token survives only when its cell had something that broke (QuebraSeTiverAlgo true) or a
    /// restraint layer was peeled. Because &amp;&amp; short-circuits, CheckPreso and its side
    /// effects run only when QuebraSeTiverAlgo returned false.
    /// </summary>
    public void FinishBombExplosion()
    {
        if (Anexasdoem)
        {
            if (!Anexasdoem.QuebraSeTiverAlgo() && !CheckPreso())
            {
                Mata();
            }
        }
        
    }
    /// <summary>
    /// Pool hook that resets all per-life state, because pooled instances keep field values between
    /// uses. EmMovimento = 2 keeps the token unfocusable for its first two Update frames. Assigning
    /// PresoPattern here also hides the restraint sprite. The token registers itself in
    /// Board.board.TokenList, and OnDespawned removes it again.
    /// </summary>
    public void OnSpawned()
    {
        NeedCheckQuebraLaterais = true;
        LastAnexadoEm = null;
        DelayedKill = 0;
        DelayedKillFinished = false;
        this.transform.eulerAngles = Vector3.zero;
        this.transform.localScale = Vector3.one;
        arrowSpriteAnim.gameObject.SetActive(false);

        BombGlow.gameObject.SetActive(false);
        BackGlow.gameObject.SetActive(false);
        EmMovimento = 2;
        TempoParado = 0;
        
        tokenSprite.SortingOrder = 5;
        Blocked = false;
        tokenSprite.transform.localScale = Vector3.one;
        JaQuebrouCoisasEmbaixo = false;
        SpawnAoMorrer = string.Empty;
        PoweredBomb = false;
        Rotation = 0;
        PresoPattern = string.Empty;
        
        GetComponent<Renderer>().enabled = true;
        BlockedMatchTickCount = 0;
        PoweredSprite.gameObject.SetActive(false);
        tokenSprite.GetComponent<MeshRenderer>().enabled = true;
        BatSprite.gameObject.SetActive(false);
        FadeInOutEffect.FadeIn();
        ButterflyAnimation.gameObject.SetActive(false);
        Board.board.TokenList.Add(this);
    }
    /// <summary>
    /// Pool hook. It first places any SpawnAoMorrer replacement into the cell the token last
    /// occupied, then unlinks the token, clears its match lists, stops the arrow tweens and removes
    /// it from TokenList.
    /// </summary>
    public void OnDespawned()
    {
        BoardTab bt = _lastanexasdoem;
        if (!bt)
        {
            bt = Anexasdoem;
        }
        if (SpawnAoMorrer == "bomb")
        {
            // Replacements are spawned through the board's Tabs at the cell's own column and row.
            // For every case except Weed, a sparkle effect is spawned at the cell.
            Board.board.Tabs[bt.Coluna, bt.Linha].SpawnToken(true, TipoToken.Bomb);
            PoolManager.Pools["BoardItems"].Spawn("particle_sparkle", bt.transform.position, Quaternion.identity);
        } else if (SpawnAoMorrer == "humming") {
            Board.board.Tabs[bt.Coluna, bt.Linha].SpawnToken(true, TipoToken.HummingBird);
            PoolManager.Pools["BoardItems"].Spawn("particle_sparkle", bt.transform.position, Quaternion.identity);
        } else if (SpawnAoMorrer == "superbomb") {
            Board.board.Tabs[bt.Coluna, bt.Linha].SpawnToken(true, TipoToken.SuperBomb);
            PoolManager.Pools["BoardItems"].Spawn("particle_sparkle", bt.transform.position, Quaternion.identity);
        } else if (SpawnAoMorrer == "Weed") {
            Token tk = Board.board.Tabs[bt.Coluna, bt.Linha].SpawnToken(true, TipoToken.Weed);
            WeedCreate.Spawn(tk);
        } else if (SpawnAoMorrer != string.Empty) {
            
            
            // Spawnar inteiro o give power aqui.
            Token tk = Board.board.Tabs[bt.Coluna, bt.Linha].SpawnToken(true, TipoToken.Token);
            tk.GetComponent<tk2dSprite>().SetSprite(SpawnAoMorrer);
            tk.spriteId = tk.gameObject.GetComponent<tk2dSprite>().spriteId;
            // The token starts at zero scale and grows to full size over 0.5 s with a bounce; its
            // arrows only start bobbing once that tween completes.
            tk.transform.localScale = Vector3.zero;

            tk.PoweredBomb = true;
            tk.PoweredSprite.gameObject.SetActive(true);
            
            tk.PoweredSpriteToken.SetSprite(tk.tokenSprite.CurrentSprite.name + " (glow)");

            if (!UltimoMovimentoFoiVertical) {
                tk.PoweredSprite.transform.localEulerAngles = Vector3.zero;
                tk.PoweredSpriteToken.transform.localEulerAngles = Vector3.zero;
            } else {
                tk.PoweredSprite.transform.localEulerAngles = new Vector3(0, 0, 90);
                tk.PoweredSpriteToken.transform.localEulerAngles = new Vector3(0, 0, -90);
            }
            tk.transform.DOScale(Vector3.one,0.5f).SetEase(Ease.OutBounce).OnComplete(()=>{
                tk.AnimateArrows();
            });
            TweenTickCount = 0.5f;
            PoolManager.Pools["BoardItems"].Spawn("particle_sparkle", bt.transform.position, Quaternion.identity);

            if (LevelTutorial.instance)
            {
                LevelTutorial.instance.GerouPowerUp = true;
            }
            
        }
        

        // If the cell still points at this token, the setter unlinks both sides. Otherwise another
        // token already owns the cell, and going through the setter would wipe that token's link,
        // so only this token's own reference is dropped.
        if (Anexasdoem)
        {
            if (Anexasdoem.Token == this)
            {
                Anexasdoem = null;
            }
            else
            {
                _anexasdoem = null;
            }
        }
        CombinandoCom.Clear();
        CombinandoComColuna.Clear();
        CombinandoComLinha.Clear();
        // The powered arrows' endless tweens end with the token, so a reused token starts none twice.
        DOTween.Kill(PoweredArrowUp.transform);
        DOTween.Kill(PoweredArrowDown.transform);
        
        Board.board.TokenList.Remove(this);
    }
 
    /// <summary>
    /// Endless yoyo tweens that move the up arrow to local y 10 and the down arrow to y -10, 0.3 s
    /// per leg. OnDespawned kills them.
    /// </summary>
    void AnimateArrows()
    {
        PoweredArrowUp.transform.DOLocalMoveY(10, 0.3f)
        .SetEase(Ease.InOutSine)
        .SetLoops(-1, LoopType.Yoyo);

        PoweredArrowDown.transform.DOLocalMoveY(-10, 0.3f)
        .SetEase(Ease.InOutSine)
        .SetLoops(-1, LoopType.Yoyo);
    }
    /// <summary>
    /// Zeroes EmMovimento first so that Mata's guard against killing a moving token lets it
    /// through.
    /// </summary>
    void MataEvent()
    {
        EmMovimento = 0;
        Mata();
    }

    /// <summary>
    /// Picks uniformly among tokens whose PodeCair is true; the int Random.Range excludes its upper
    /// bound. If no token qualifies, Range(0, 0) returns 0 and indexing the empty list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static Token RandomToken()
    {
        List<Token> boardScreenOnlyList = new List<Token>();
        foreach (Token tk in Board.board.TokenList)
        {
            if (tk.PodeCair())
            {
                boardScreenOnlyList.Add(tk);
            }
        }
        return boardScreenOnlyList[UnityEngine.Random.Range(0,boardScreenOnlyList.Count)];
    }

    /// <summary>
    /// Click-to-swap input, ignored unless the board is playing and at most one finger is down. The
    /// first click selects a token. A click on an orthogonal neighbour swaps the two and clears the
    /// selection, and a click elsewhere moves the selection. Clicking the selected Bomb or
    /// SuperBomb again detonates it.
    /// </summary>
    void OnMouseDown()
    {
        if (Board.board.Status != BoardStatus.bsPlaying)
            return;

        if ( Input.touchCount > 1 )
            return;

        // Runs before the PodeFocar test, so a chained token still shakes even though the full
        // focus check rejects it.
        TremeChain();

        if (PodeFocar())
        {
            if (Board.board.TokenSelecionado == null)
            {
                Board.board.TokenSelecionado = this;
            } else
            {
                if (Board.board.TokenSelecionado == this && Info.TipoToken == TipoToken.Bomb)
                {
                    ExplodeBomb();
                }
                if (Board.board.TokenSelecionado == this && Info.TipoToken == TipoToken.SuperBomb)
                {
                    ExplodeSuperBomb();
                }
                if (EstaDoLadinho(Board.board.TokenSelecionado))
                {
                    TrocaPosicoes(Board.board.TokenSelecionado);
                    Board.board.TokenSelecionado = null;
                }
                else
                {
                    Board.board.TokenSelecionado = this;
                }
                
            }
        }
    }
    
    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, the first block runs for "chain_1", or for
    /// "chain_00013" while PresoChainSprite is hidden. The second block runs for "chain_2", or for
    /// "chain_00013" while it is shown, and the second block also enables and animates
    /// PresoChainSprite.
    /// </summary>
    public void TremeChain() {
        if (PresoSprite.gameObject.activeSelf) {
            if (PresoSprite.CurrentSprite.name == "chain_1" || PresoSprite.CurrentSprite.name == "chain_00013" && !PresoChainSprite.gameObject.activeSelf) {
                PresoSprite.GetComponent<tk2dSpriteAnimator>().enabled = true;
                PresoSprite.GetComponent<tk2dSpriteAnimator>().Play("Chain");
                MasterAudio.PlaySound("sfx_chain_move");
            }
            if (PresoSprite.CurrentSprite.name == "chain_2" || PresoSprite.CurrentSprite.name == "chain_00013" && PresoChainSprite.gameObject.activeSelf) {
                
                PresoChainSprite.gameObject.SetActive(true);
                PresoChainSprite.GetComponent<tk2dSpriteAnimator>().enabled = true;
                PresoChainSprite.GetComponent<tk2dSpriteAnimator>().Play("Chain");

                PresoSprite.GetComponent<tk2dSpriteAnimator>().enabled = true;
                PresoSprite.GetComponent<tk2dSpriteAnimator>().Play("Chain");
                MasterAudio.PlaySound("sfx_chain_move");
            }
        }
    }
    /// <summary>
    /// Does nothing while a fade is already running. Otherwise it collects every cell of this
    /// token's row and column; the token's own cell is added by both loops, so an 8x8 board gives
    /// 16 entries. Each visible cell gets a dragonfire projectile aimed at it, and every
    /// unrestrained token on those cells is blocked until the projectile arrives.
    /// </summary>
    void ExplodeSuperBomb()
    {
        if (!FadeInOutEffect.Fading())
        {
            List<BoardTab> Tabstoboom = new List<BoardTab>();
            for (int i = 0; i <= Board.board.Info.TotalColunas - 1; i++)
            {
                Tabstoboom.Add(Board.board.BoardTabinColunaLinha(i, Anexasdoem.Linha));
            }
            for (int j = 0; j <= Board.board.Info.TotalLinhas - 1; j++)
            {
                Tabstoboom.Add(Board.board.BoardTabinColunaLinha(Anexasdoem.Coluna, j));
            }

            for (int c = 0; c < Tabstoboom.Count; c++)
            {
                BoardTab tabatual = Tabstoboom[c];
                if (tabatual)
                {
                    if (tabatual.Visible)
                    {
                        if (tabatual.Token != null && tabatual.Token.PresoPattern == string.Empty)
                        {
                            tabatual.Token.Blocked = true;
                        }
                        Transform tr = PoolManager.Pools["BoardItems"].Spawn("prefab_dragonfire", this.transform.position, Quaternion.identity);
                        tr.GetComponent<Power_Dragon>().SetToken(tabatual.transform.position, tabatual, false, 0.5f);
                    }

                }
            }
            // Spawna o effeito da bomba
            PoolManager.Pools["BoardItems"].Spawn("bombexplode", this.transform.position, Quaternion.identity);
            PoolManager.Pools["BoardItems"].Spawn("bombsmoke", this.transform.position, Quaternion.identity);

            MasterAudio.PlaySound("sfx-bomb-explode");
            FadeInOutEffect.FadeOut();
            Mata();
            CameraShake.ShakeAll();
        }
    }
    /// <summary>
    /// Drag-to-swap input. With the mouse button held and a different token already selected,
    /// entering an orthogonal neighbour performs the swap. Entering a non-adjacent one returns
    /// without moving the focus marker. In the remaining cases the Foco highlight moves onto this
    /// token.
    /// </summary>
    void OnMouseEnter()
    {
        if (Board.board.Status != BoardStatus.bsPlaying)
            return;

        
        if (PodeFocar())
        {
            if (Input.GetMouseButton(0) && Board.board.TokenSelecionado != null && Board.board.TokenSelecionado != this)
            {
                if (EstaDoLadinho(Board.board.TokenSelecionado))
                {
                    TrocaPosicoes(Board.board.TokenSelecionado);
                    Board.board.TokenSelecionado = null;
                }
                else
                {
                    return;
                }
            }

            Board.board.TokenEmFoco = this;
            Board.board.Foco.transform.position = this.transform.position;
            Board.board.Foco.GetComponent<Renderer>().enabled = true;
        }

    }
    void OnMouseUp()
    {

    }

    /// <summary>
    /// Hides the highlight and clears TokenEmFoco without any state check.
    /// </summary>
    void OnMouseExit()
    {
        Board.board.TokenEmFoco = null;
        Board.board.Foco.GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// Flood fill through the four orthogonal neighbours that have the same spriteId, adding each
    /// token to TokensSelecionados. The Contains check at the top stops revisits, so every token is
    /// added once, and the recursion depth is bounded by the size of the group.
    /// </summary>
    public void SelecionaVizinhos()
    {
        if (!Board.board.TokensSelecionados.Contains(this))
        {
            Board.board.TokensSelecionados.Add(this);

            Token p;

            p = Board.board.BoardTokenInColunaLinha(Anexasdoem.Coluna - 1, Anexasdoem.Linha);
            if (p && p.spriteId == spriteId)
            {
                p.SelecionaVizinhos();
            }
            p = Board.board.BoardTokenInColunaLinha(Anexasdoem.Coluna + 1, Anexasdoem.Linha);
            if (p && p.spriteId == spriteId)
            {
                p.SelecionaVizinhos();
            }
            p = Board.board.BoardTokenInColunaLinha(Anexasdoem.Coluna, Anexasdoem.Linha - 1);
            if (p && p.spriteId == spriteId)
            {
                p.SelecionaVizinhos();
            }
            p = Board.board.BoardTokenInColunaLinha(Anexasdoem.Coluna, Anexasdoem.Linha + 1);
            if (p && p.spriteId == spriteId)
            {
                p.SelecionaVizinhos();
            }
            
        }
    }
    

    /// <summary>
    /// Swaps cells and positions with trocaCom. Voltando marks the undo of a failed swap: it
    /// decrements Movements, so a rejected move nets zero, and it registers no AcabouSwap callback.
    /// Only this token's TweenTickCount is set.
    /// </summary>
    void TrocaPosicoes(Token trocaCom, bool Voltando = false)
    {
        // Negative TempoParado makes Update flag NeedCheckCombinations every frame until the
        // tokens have been idle again.
        trocaCom.TempoParado = -1f;
        TempoParado = -1f;
        
        FazendoSwapCom = trocaCom;
        trocaCom.FazendoSwapCom = this;
        
        BoardTab totab = trocaCom.Anexasdoem;
        BoardTab _fromthis = Anexasdoem;

        // Both links are cleared before relinking. Otherwise the second assignment would treat
        // totab as the cell being left and null the link this token had just made.
        trocaCom.Anexasdoem = null;
        Anexasdoem = null;


        Anexasdoem = totab;
        trocaCom.Anexasdoem = _fromthis;
        

        if (!Voltando)
            Board.board.Statistics.Movements++;
        else
            Board.board.Statistics.Movements--;

        if (!Voltando)
        {
            transform.DOMove(trocaCom.gameObject.transform.position, 0.2f).SetEase(Ease.OutSine).OnComplete(AcabouSwap);
            TweenTickCount = 0.2f;
        } else {
            transform.DOMove(trocaCom.gameObject.transform.position, 0.2f).SetEase(Ease.OutSine);
            TweenTickCount = 0.2f;
        }
        
        trocaCom.transform.DOMove(this.gameObject.transform.position, 0.2f).SetEase(Ease.OutSine);
        MasterAudio.PlaySound("sfx-token-move");

    }
    /// <summary>
    /// Runs when the forward swap tween ends. A HummingBird swapped with a plain token fires the
    /// bird and stops here. Otherwise both tokens look for runs. With no run, a bomb or superbomb
    /// on either side detonates, and if neither is a bomb the swap is undone with a warning sound.
    /// With a run, the tokens are timed, any bombs fire, the swap links are cleared and the board
    /// is told to resolve combinations.
    /// </summary>
    void AcabouSwap()
    {
        TempoParado = -0.1f;
        FazendoSwapCom.TempoParado = -0.1f;
        EmMovimento = 0;
        FazendoSwapCom.EmMovimento = 0;        
        
        if ((Info.TipoToken == TipoToken.HummingBird && FazendoSwapCom.Info.TipoToken == TipoToken.Token))
        {
            ExplodeHummingBird(FazendoSwapCom);
            return;
        } else if ((FazendoSwapCom.Info.TipoToken == TipoToken.HummingBird && Info.TipoToken == TipoToken.Token))
        {
            FazendoSwapCom.ExplodeHummingBird(this);
            return;
        }
        
        if (!FazendoSwapCom)
            return;
            
        
 
        CheckCombinandoCom();
        FazendoSwapCom.CheckCombinandoCom();
        
        if (CombinandoComTotal == 0 && FazendoSwapCom.CombinandoComTotal == 0)
        {

            if (Info.TipoToken == TipoToken.Bomb)
            {
                ExplodeBomb();
            }
            else if (FazendoSwapCom.Info.TipoToken == TipoToken.Bomb)
            {
                FazendoSwapCom.ExplodeBomb();
            }
            else if (Info.TipoToken == TipoToken.SuperBomb)
            {
                ExplodeSuperBomb();
            }
            else if (FazendoSwapCom.Info.TipoToken == TipoToken.SuperBomb)
            {
                FazendoSwapCom.ExplodeSuperBomb();
            }
            else
            {
                TrocaPosicoes(FazendoSwapCom, true);
                FazendoSwapCom.FazendoSwapCom = null;
                FazendoSwapCom = null;
                MasterAudio.PlaySound("sfx-wrong-move");
            }
        } else {
            if (this.CombinandoComTotal > 0)
            {
                // The moved token gets -5 and its partner -1. TokenAcabouMover picks the lowest
                // TempoParado, so for the next few seconds a merge of four or more gathers onto
                // the token the player moved.
                TempoParado = -5;
            }

            if (FazendoSwapCom.CombinandoComTotal > 0)
            {
                FazendoSwapCom.TempoParado = -1;
            }

            if (Info.TipoToken == TipoToken.Bomb)
            {
                ExplodeBomb();
            }
            else if (FazendoSwapCom.Info.TipoToken == TipoToken.Bomb)
            {
                FazendoSwapCom.ExplodeBomb();
            }

            if (Info.TipoToken == TipoToken.SuperBomb)
            {
                ExplodeSuperBomb();
            }
            else if (FazendoSwapCom.Info.TipoToken == TipoToken.SuperBomb)
            {
                FazendoSwapCom.ExplodeSuperBomb();
            }
            
            FazendoSwapCom.CombinandoCom.Clear();
            CombinandoCom.Clear();
            FazendoSwapCom.FazendoSwapCom = null;
            FazendoSwapCom = null;
            Board.board.NeedCheckCombinations = true;

            // Outside gmPieceOfCake, every second successful move grows weed while PorcentagemWeed
            // is below 0.7. For example, the counter goes 0 to 1 (nothing happens), then 1 to 2,
            // which resets it to 0 and sets NeedGrowWeed.
            if (Main.main.player.GameMode != GameMode.gmPieceOfCake) {
                Board.board.NeedGrowWeedCount += 1;
                
                if (Board.board.NeedGrowWeedCount >= 2 && (Board.board.PorcentagemWeed() < 0.7f)) {
                    Board.board.NeedGrowWeedCount = 0;
                    Board.board.NeedGrowWeed = true;
                }
            }
        }
    }

    /// <summary>
    /// A foreach over the 2D Tabs array visits every cell. Each visible token with the partner's
    /// spriteId, other than the partner, is hit by a Power2 launched from the bird. The partner
    /// itself explodes if it is a bomb or powered; otherwise it is eaten and blocked. Mata(true)
    /// then kills the bird even if it is still marked as moving.
    /// </summary>
    void ExplodeHummingBird(Token fazendoSwapCom)
    {
        MasterAudio.PlaySound("sfx_bird");

        Token tToWipeOut = null;

        foreach (BoardTab tab in Board.board.Tabs) {

            if (tab.Visible && tab.Token)
            {
                tToWipeOut = tab.Token;
                if (tToWipeOut != null && tToWipeOut.spriteId == fazendoSwapCom.spriteId && tToWipeOut != fazendoSwapCom)
                {
                    
                    Transform p2hdl = PoolManager.Pools["BoardItems"].Spawn("Power2", transform.position, Quaternion.identity);
                    p2hdl.GetComponent<Power2>().UsePower(transform.position, tToWipeOut);
                }
            }
        }
        
        if (fazendoSwapCom.PoweredBomb || fazendoSwapCom.Info.TipoToken == TipoToken.Bomb)
        {
            
            fazendoSwapCom.ExplodeBomb();
        } else {
            Transform bird = PoolManager.Pools["BoardItems"].Spawn("UseHammingBird", Anexasdoem.PositionCameraInterface(), Quaternion.identity);
            bird.GetComponent<UseHammingBird>().EatToken(transform.position,fazendoSwapCom);
            fazendoSwapCom.Blocked = true;
            
        }


        MasterAudio.PlaySound("sfx_bird", 1f, null, 0.3f);
        Mata(true);

    }
    /// <summary>
    /// True only when the other token sits directly above, below, left or right of this one.
    /// Diagonal cells, the same cell, a null token or an unlinked token give false.
    /// </summary>
    bool EstaDoLadinho(Token tokenSelecionado)
    {
        if (tokenSelecionado == null || !tokenSelecionado.Anexasdoem)
            return false;
        return tokenSelecionado.Anexasdoem.Coluna == Anexasdoem.Coluna && tokenSelecionado.Anexasdoem.Linha == Anexasdoem.Linha - 1 ||
               tokenSelecionado.Anexasdoem.Coluna == Anexasdoem.Coluna - 1 && tokenSelecionado.Anexasdoem.Linha == Anexasdoem.Linha ||
               tokenSelecionado.Anexasdoem.Coluna == Anexasdoem.Coluna && tokenSelecionado.Anexasdoem.Linha == Anexasdoem.Linha + 1 ||
               tokenSelecionado.Anexasdoem.Coluna == Anexasdoem.Coluna + 1 && tokenSelecionado.Anexasdoem.Linha == Anexasdoem.Linha;
    }

    /// <summary>
    /// Scans outward from this token's cell in each direction, stopping at the first cell that is
    /// empty, cannot combine or has a different sprite. The left and upward scans stop before index
    /// 0, and the right and downward scans stop before the last index. For example, with this token
    /// at column 3, matching tokens at columns 1, 2 and 4 and a different one at 5, the row list
    /// holds three tokens and is kept; a column with a single match is discarded.
    /// </summary>
    public void CheckCombinandoCom()
    {
        CombinandoCom.Clear();
        CombinandoComColuna.Clear();
        CombinandoComLinha.Clear();

        if (!Anexasdoem)
            return;
        BoardTab checkar;

        // Verifica todos os blocos na mesma coluna a esquerda
        for (int i = Anexasdoem.Coluna - 1; i > 0; i--)
        {
            checkar = Board.board.Tabs[i, Anexasdoem.Linha];
            // PodeCombinar uses the partial focus check, so chained neighbours still count toward
            // a run.
            if (checkar.TemAlgo() && checkar.Token.PodeCombinar() && checkar.Token.spriteId == tokenSprite.spriteId)
            {
                CombinandoComColuna.Add(checkar.Token);
            }
            else
            {
                break;
            }
        }

        // Verifica todos os blocos na mesma coluna a direita
        for (int i = Anexasdoem.Coluna + 1; i < (Board.board.Info.TotalColunas - 1); i++)
        {
            checkar = Board.board.Tabs[i, Anexasdoem.Linha];
            if (checkar.TemAlgo() && checkar.Token.PodeCombinar() && checkar.Token.spriteId == tokenSprite.spriteId)
            {
                CombinandoComColuna.Add(checkar.Token);
            }
            else
            {
                break;
            }

        }
        
        if (CombinandoComColuna.Count < 2)
        {
            CombinandoComColuna.Clear();
        }
        // Verifica todos os blocos na mesma linha acima
        for (int i = Anexasdoem.Linha - 1; i > 0; i--)
        {
            checkar = Board.board.Tabs[Anexasdoem.Coluna, i];
            if (checkar.TemAlgo() && checkar.Token.PodeCombinar() && checkar.Token.spriteId == tokenSprite.spriteId)
            {
                CombinandoComLinha.Add(checkar.Token);
            }
            else
            {
                break;
            }

        }

        // Verifica todos os blocos na mesma linha abaixo
        for (int i = Anexasdoem.Linha + 1; i < (Board.board.Info.TotalLinhas - 1); i++)
        {
            checkar = Board.board.Tabs[Anexasdoem.Coluna, i];
            if (checkar.TemAlgo() && checkar.Token.PodeCombinar() && checkar.Token.spriteId == tokenSprite.spriteId)
            {
                CombinandoComLinha.Add(checkar.Token);
            }
            else
            {
                break;
            }

        }
        

        if (CombinandoComLinha.Count < 2)
        {
            CombinandoComLinha.Clear();
        }


        
        
        CombinandoCom.AddRange(CombinandoComColuna);
        CombinandoCom.AddRange(CombinandoComLinha);


        if (CombinandoCom.Count > 0) {
            // The row list is added first, so when both runs exist the first entry has a different
            // column and the flag is false; it is true only for a column-only match.
            UltimoMovimentoFoiVertical = CombinandoCom[0].Anexasdoem.Coluna == Anexasdoem.Coluna;
        }
    }

    /// <summary>
    /// Only plain Token types that are not match-blocked and pass the partial focus check, which
    /// ignores restraints, falling rules and RollingRock, can take part in a run.
    /// </summary>
    public bool PodeCombinar()
    {
        bool val;
        val = (BlockedMatchTickCount <= 0 && Info.TipoToken == TipoToken.Token && PodeFocar(false));
        return val;
    }
    /// <summary>
    /// The short check needs the board to allow focus and the token to be still: linked, not
    /// blocked, not fading, with no pending tween, kill or swap, and its cell sprite's alpha
    /// exactly 1. The full check also requires no restraint, Info.PodeCair, and a type other than
    /// RollingRock.
    /// </summary>
    public bool PodeFocar(bool _ChecagemCompleta = true)
    {

        
        if (!Board.board.PodeFocar())
            return false;

        bool val = EmMovimento == 0 && !Blocked && !FadeInOutEffect.Fading() && Anexasdoem && Anexasdoem.TabSprite.color.a == 1 && TweenTickCount <= 0 && DelayedKill <= 0 && FazendoSwapCom == null;
        if (_ChecagemCompleta)
            val = val && (PresoPattern == string.Empty && Info.PodeCair && Info.TipoToken != TipoToken.RollingRock);

		return val;
    }
    public bool NoFocoDoPoder()
    {
        return false;
    }
    /// <summary>
    /// Fixed-step timers and per-frame upkeep. It drops a stale swap link after one idle second,
    /// counts down the tween, kill and match-block timers, lets a plain token that could not fall
    /// do so after one idle second, toggles the butterfly and bird visuals, unblocks tokens idle
    /// for more than 10 s, counter-rotates against the board and despawns a butterfly that has
    /// reached the bottom.
    /// </summary>
    public void FixedUpdate()
    {
        if (FazendoSwapCom != null && TempoParado > 1 ) {
            
            FazendoSwapCom.FazendoSwapCom = null;
            FazendoSwapCom = null;
        }
        if (TweenTickCount > 0)
        {
            TweenTickCount -= Time.fixedDeltaTime;
        }
        if (DelayedKill > 0)
        {
            DelayedKill -= Time.fixedDeltaTime;

            // The kill fires on the first fixed step that crosses zero; the fade-out then starts
            // from the else branch on a later step, once no fade is running.
            if (DelayedKill <= 0)
            {
                DelayedKillFinished = true;
                Mata();
            }
        }
        else
        {
            if (DelayedKillFinished && !FadeInOutEffect.Fading())
            {
                FadeInOutEffect.FadeOut();
            }
        }



        if (Board.board.EditorMode && Board.board.Editor)
        {
            GetComponent<Collider>().enabled = false;
        }
        if (BlockedMatchTickCount > 0)
        {
            BlockedMatchTickCount -= Time.fixedDeltaTime;
        }

        if (Info.TipoToken == TipoToken.Token && !Info.PodeCair && TempoParado >= 1 )
        {
            Info.PodeCair = true;
        }

        ButterflyAnimation.gameObject.SetActive(Info.TipoToken == TipoToken.Butterfly);

        tokenSprite.gameObject.GetComponent<Renderer>().enabled = (Info.TipoToken != TipoToken.Butterfly && Info.TipoToken != TipoToken.HummingBird);

        // For example, a token blocked by an explosion that never removed it unblocks after
        // TempoParado passes 10. Since the setter zeroes TempoParado, this cannot fire again right
        // away.
        if (Blocked && TempoParado > 10)
            Blocked = false;

        _TokenSelecionadoEffect.enabled = (Anexasdoem != null && (Board.board.TokenSelecionado == this || Board.board.TokensSelecionados.Contains(this)));

        _transform.localEulerAngles = -new Vector3(Board.board.cachedTrasnform.localEulerAngles.x,Board.board.cachedTrasnform.localEulerAngles.y,Board.board.cachedTrasnform.localEulerAngles.z + Rotation);

        if (Info.TipoToken == TipoToken.Butterfly && ChegouNoFinalDaTela() && EmMovimento == 0 && !FazendoSwapCom)
        {
            Despawn();
        }

            
    }

    /// <summary>
    /// True when no visible cell exists below this one in its column. On the bottom row the loop
    /// never runs, so the result is true.
    /// </summary>
    private bool ChegouNoFinalDaTela()
    {
        bool _Val = true;
        for (int linha = Anexasdoem.Linha + 1; linha <= Board.board.Info.TotalLinhas - 1; linha++)
        {
            if (Board.board.Tabs[Anexasdoem.Coluna,linha].Visible)
            {
                _Val = false;
            }
        }
        return _Val;
    }
    /// <summary>
    /// Adds real frame time to TempoParado and requests a combination check while it is at or below
    /// zero. Once the board is playing, it also runs the landing bounce and slides the token toward
    /// its cell's cached position. Each frame of sliding resets TempoParado, sets EmMovimento to 1
    /// and clears CheckNoMoreMoves.
    /// </summary>
    void Update()
    {
        if (TempoParado <= 0)
        {
            Board.board.NeedCheckCombinations = true;

        }
        TempoParado += Time.deltaTime;
        FadeInOutEffect.Update();

        
        if (EmMovimento > 0)
            MovimentoTime += Time.deltaTime;
        else if (MovimentoTime > 0)
            MovimentoTime -= Time.deltaTime;
        else if (MovimentoTime < 0) {
            Board.board.NeedCheckCombinations = true;
        } else
            MovimentoTime = 0;

        if (!Board.board.isPlaying())
            return;

        

        if (NeedCheckPrecisaQuicar > 0)
        {
            NeedCheckPrecisaQuicar -= 1;
            if (NeedCheckPrecisaQuicar == 0 && MovimentoTime > 0.1f)
            {
                // Lifts the token 10 units over 0.08 s and drops it back over 0.03 s;
                // TweenTickCount of 0.11 s covers both tweens, so the slide does not interfere.
                transform.DOLocalMoveY(gameObject.transform.localPosition.y + 10, 0.08f).SetEase(Ease.OutSine);
                transform.DOLocalMoveY(gameObject.transform.localPosition.y, 0.03f).SetDelay(0.08f).SetEase(Ease.InOutBack);
                TweenTickCount = 0.11f;
                MasterAudio.PlaySound("sfx-token-fall");
            }
        }
        if (EmMovimento > 0)
        {
            EmMovimento -= 1;
        }
        // Sliding waits while a tween runs, a shuffle is in progress or the token is blocked, so
        // this per-frame movement never competes with a DOTween move.
        if (_anexasdoem != null && !Blocked && !FazendoShuffleCom && Board.board.PodeFocar() && TweenTickCount <= 0)
        {
                
            if (_transform.position.y  != Anexasdoem.cachedTrasnform.position.y) 
            {
                if (_transform.position.y > Anexasdoem.cachedTrasnform.position.y) 
                {
                    _transform.Translate(0, -Time.deltaTime * Board.board.Configuration.QuedaSpeed, 0);
                    if (_transform.position.y < Anexasdoem.cachedTrasnform.position.y) 
                    {
                        // An overshoot is snapped exactly onto the cell, which lets
                        // NaPosicaoAnexado compare positions with ==.
                        _transform.position = new Vector3(_transform.position.x, Anexasdoem.cachedTrasnform.position.y, _transform.position.z);
                        if (Caindo)
                            NeedCheckPrecisaQuicar = 4;
                        Caindo = false;
                    }

                } else {
                    // Upward moves use a fixed 300 units per second and are clamped 30 units above
                    // the cell. The downward branch then brings the token back at QuedaSpeed.
                    _transform.Translate(0, Time.deltaTime * 300, 0);
                    Board.board.CheckNoMoreMoves = 0;
                    if (_transform.position.y > Anexasdoem.cachedTrasnform.position.y + 30) {
                        _transform.position = new Vector3(_transform.position.x, Anexasdoem.cachedTrasnform.position.y + 30, _transform.position.z);
                    }
                }

                TempoParado = 0;
                
                EmMovimento = 1;
                Board.board.CheckNoMoreMoves = 0;
            }

            if (_transform.position.x != Anexasdoem.cachedTrasnform.position.x) 
            {
                if (_transform.position.x < Anexasdoem.cachedTrasnform.position.x) 
                {
                    _transform.Translate(Time.deltaTime * Board.board.Configuration.QuedaSpeed, 0, 0);
                    if (_transform.position.x > Anexasdoem.cachedTrasnform.position.x) 
                    {
                        _transform.position = new Vector3(Anexasdoem.cachedTrasnform.position.x, _transform.position.y, _transform.position.z);
                    }
                } else 
                {
                    _transform.Translate(-Time.deltaTime * Board.board.Configuration.QuedaSpeed, 0, 0);
                    if (_transform.position.x < Anexasdoem.cachedTrasnform.position.x) 
                    {
                        _transform.position = new Vector3(Anexasdoem.cachedTrasnform.position.x, _transform.position.y, _transform.position.z);
                    }
                }
                
                EmMovimento = 1;
                Board.board.CheckNoMoreMoves = 0;
                Board.board.LastMovimentTickCount = 0;
                TempoParado = 0;
            }
        }
	}

    /// <summary>
    /// Readies a token for removal: it is blocked and the board's hint and no-more-moves timers
    /// restart. With QuebraCoisaEmBaixo, a plain linked token also hits its cell's special content
    /// and sends objective particles, QuebraLaterais breaks the four neighbour cells, and a powered
    /// token fires its arrows. CriaPowerUp is not read here.
    /// </summary>
    public void BeforeDespawn(bool CriaPowerUp = true, bool QuebraLaterais = true, bool QuebraCoisaEmBaixo = true)
    {
        Blocked = true;
        Board.board.HintTickCount = 0;
        Board.board.CheckNoMoreMoves = 0;
        
        if (QuebraCoisaEmBaixo) {
            if (Info.TipoToken == TipoToken.Token && Anexasdoem) {
                if (Anexasdoem.TokenSpecial > 0) {
                    Anexasdoem.KillSpecialTokenIfPossible(this);
                }
                
                SpawnParticleIfCan(Board.board.Objectives.Token1);
                SpawnParticleIfCan(Board.board.Objectives.Token2);
                SpawnParticleIfCan(Board.board.Objectives.Token3);
                SpawnParticleIfCan(Board.board.Objectives.Token4);
                SpawnParticleIfCan(Board.board.Objectives.Token5);
                JaQuebrouCoisasEmbaixo = true;
            }
            if (Info.TipoToken == TipoToken.Token && QuebraLaterais)
            {
                QuebraAnexadoLaterais();
            }
            if (PoweredBomb)
            {
                ExplodeBomb();
            }
        }
    } 

  

    /// <summary>
    /// Works only while the pool still counts this transform as spawned, so a second call does
    /// nothing. The butterfly reward uses Anexasdoem before the token is unlinked, so that order
    /// must stay.
    /// </summary>
    public void Despawn()
    {

        if (PoolManager.Pools["BoardItems"].IsSpawned(transform))
        {   
            if (Info.TipoToken == TipoToken.Butterfly && !Board.board.Editor)
            {
                MasterAudio.PlaySound("sfx_butterfly");
                PoolManager.Pools["BoardItems"].Spawn("ButterflyFound", Anexasdoem.PositionCameraInterface(), Quaternion.identity).GetComponent<Butterfly>().SetDestino(Board.board.Objectives.Butterfly.LevelObjective);
                CoinBonus.Spawn(Board.board.Objectives.Butterfly.GoldValue, Anexasdoem.PositionCameraInterface());
            }
            Anexasdoem = null;
            if (Info.TipoToken == TipoToken.Weed) {
                Board.board.WeedLeft.Remove(this);
                Board.board.WeedRight.Remove(this);
            }
            PoolManager.Pools["BoardItems"].Despawn(transform);
        } 
    }
    /// <summary>
    /// Configures Info for the type and links the cell. The token is placed 10 units lower in z
    /// than the cell, and the sprite comes from Info.TokenSprite, a random available one when that
    /// is empty. Bomb, HummingBird and SuperBomb grow from zero over 0.5 s, and TweenTickCount of
    /// 0.5 keeps them unfocusable and still until then. Butterflies animate at a random 2 to 9
    /// frames per second, since the int Range excludes 10.
    /// </summary>
    public void Init(BoardTab _startat, bool FadeIn, TipoToken _tipo)
    {
        Info.Configure(_tipo);


        gameObject.transform.localScale = Vector3.one;
        Anexasdoem = _startat;
        transform.position = new Vector3(Anexasdoem.transform.position.x, Anexasdoem.transform.position.y, Anexasdoem.transform.position.z - 10);
        TrocaTipo(Info.TokenSprite);
        FadeInOutEffect.FadeOut(true);

        gameObject.transform.parent = Board.board.transform;

        FadeInOutEffect.FadeIn(!FadeIn);


        if (_tipo == TipoToken.Bomb)
        {
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one , 0.5f).SetEase(Ease.InOutBack);
            TweenTickCount = 0.5f;
            BombGlow.gameObject.SetActive(true);
        }
        if (_tipo == TipoToken.HummingBird) {
            tokenSprite.GetComponent<MeshRenderer>().enabled = false;
            BatSprite.gameObject.SetActive(true);
            
            BatSprite.transform.localEulerAngles = new Vector3(0f, 0f, -5f);
            BatSprite.transform.DOLocalRotate( new Vector3(0f, 0f, 5f), 3f, RotateMode.Fast).SetEase(Ease.InOutBack).SetLoops(-1, LoopType.Yoyo);
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one , 0.5f).SetEase(Ease.InOutBack);
            TweenTickCount = 0.5f;
            MasterAudio.PlaySound("sfx_generate_bat");
            MasterAudio.PlaySound("Queen's Garden Halloween - SFX 3 Power-Up");
        }
        if (_tipo == TipoToken.SuperBomb)
        {
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one , 0.5f).SetEase(Ease.InOutBack);
            TweenTickCount = 0.5f;
        }

        if (_tipo == TipoToken.Butterfly)
        {
            tk2dSpriteAnimator spranim = ButterflyAnimation.GetComponent<tk2dSpriteAnimator>();
            spranim.ClipFps = UnityEngine.Random.Range(2, 10);
            spranim.Play();
        }
    }

    

    /// <summary>
    /// Requires board focus and a token that is not fading, blocked, restrained, tweening,
    /// match-blocked or about to be killed, and whose Info allows falling.
    /// </summary>
    public bool PodeCair()
    {
        if (!Board.board.PodeFocar())
            return false;
        return (!FadeInOutEffect.Fading() && !Blocked && Info.PodeCair && PresoPattern == string.Empty && TweenTickCount <= 0 && BlockedMatchTickCount <= 0 && DelayedKill <= 0);
    }

    /// <summary>
    /// Leaves both the token and its former cell pointing at nothing; LastAnexadoEm is kept.
    /// </summary>
    public void Desanexa()
    {
        if (Anexasdoem)
        {
            Anexasdoem.Token = null;
        }
        
        Anexasdoem = null;
    }
    /// <summary>
    /// Needs CheckCombinandoCom to have run first. It waits while any partner still has a
    /// same-sprite token moving in on its left, and it does nothing for a blocked token. The group
    /// is this token, its partners and their partners, without duplicates. Four or more during play
    /// with no bombs or restraints merge into a power-up; otherwise each token is killed on its
    /// own.
    /// </summary>
    public void FazCombinacao()
    {
        foreach (Token tktousa in CombinandoCom)
        {
            if (tktousa.TemUmParecidoQuePodeCair())
            {
                return;
            }
        }

        if (Blocked)
            return;


        List<Token> tokensAMatar = new List<Token>();
        tokensAMatar.Add(this);
        Board.board.Statistics.Matchs++;

        String From = String.Empty;
        if (Info.TipoToken == TipoToken.Token)
            From = tokenSprite.CurrentSprite.name;
        foreach (Token c in CombinandoCom)
        {
            if (!tokensAMatar.Contains(c))
                tokensAMatar.Add(c);
            if (c.Info.TipoToken == TipoToken.Token && From == String.Empty)
                From = c.tokenSprite.CurrentSprite.name;
            foreach (Token c2 in c.CombinandoCom)
            {
                if (!tokensAMatar.Contains(c2))
                    tokensAMatar.Add(c2);
                if (c2.Info.TipoToken == TipoToken.Token)
                    From = c2.tokenSprite.CurrentSprite.name;
            }
        }
        
        if (tokensAMatar.Count <= 1)
            return;

        CombinandoCom.Clear();
        

        if (tokensAMatar.Count >= 4 && !TemBomba(tokensAMatar) && !TemPreso(tokensAMatar) && Board.board.Status == BoardStatus.bsPlaying)
        {
            Token justafterendedmove = TokenAcabouMover(tokensAMatar);

            foreach (Token tokentomove in tokensAMatar)
            {
                tokentomove.CombinandoCom.Clear();
                tokentomove.CombinandoComLinha.Clear();
                tokentomove.CombinandoComColuna.Clear();
                tokentomove.BeforeDespawn(false, false, true);
                
                // Each token waits 0.2 s, moves 0.4 s to the target, and pulses for 0.3 s before
                // shrinking for 0.3 s. TweenTickCount of 0.6 on this token covers that span.
                tokentomove.transform.DOMove(justafterendedmove.transform.position, 0.4f).SetEase(Ease.OutSine).SetDelay(0.2f);
                tokentomove.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f).SetEase(Ease.InOutBounce);
                tokentomove.transform.DOScale(new Vector3(0f, 0f, 0f), 0.3f).SetEase(Ease.InBack).SetDelay(0.3f).OnComplete(tokentomove.Despawn);
                TweenTickCount = 0.6f;
                tokentomove.QuebraAnexadoLaterais();
                
            }

            // The bird is chosen when any two tokens differ in both row and column, meaning the
            // group is not one straight line. For example, an L made of
            // (0,0),(1,0),(2,0),(0,1),(0,2) gives a bird; a straight five gives a bomb; a straight
            // four gives a powered token with this token's sprite.
            bool CriaBird = false;
            for (int i = 0; i < tokensAMatar.Count; i++) {
                Token tkCheck1 = tokensAMatar[i];
                for (int j = 0; j < tokensAMatar.Count; j++) {
                    Token tkCheck2 = tokensAMatar[j];
                    if (tkCheck2.Anexasdoem.Linha != tkCheck1.Anexasdoem.Linha && tkCheck2.Anexasdoem.Coluna != tkCheck1.Anexasdoem.Coluna) {
                        CriaBird = true;
                        break;
                    }
                }
            }
            
            if (CriaBird) {
                justafterendedmove.SpawnAoMorrer = "humming";
                MasterAudio.PlaySound("sfx_generate_bat");
                MasterAudio.PlaySound("Queen's Garden Halloween - SFX 3 Power-Up");
            } else if (tokensAMatar.Count >= 5) {
                justafterendedmove.SpawnAoMorrer = "bomb";
                MasterAudio.PlaySound("sfx_generate_bomb2");
            } else {
                justafterendedmove.SpawnAoMorrer = tokenSprite.CurrentSprite.name;
                MasterAudio.PlaySound("sfx_generate_powerup");
            }

            Board.board.Statistics.Bomb++;
            MasterAudio.PlaySound("sfx-match-token1");
        } else {
            foreach (Token tokentomove in tokensAMatar)
            {
                
                tokentomove.KillMatch();
                tokentomove.CombinandoCom.Clear();
                tokentomove.CombinandoComLinha.Clear();
                tokentomove.CombinandoComColuna.Clear();
            }
            MasterAudio.PlaySound("sfx-match-token1");
        }
    }

    /// <summary>
    /// Walks left along the row from Coluna - 1 down to index 1, skipping empty cells. It returns
    /// false at the first invisible cell or different-sprite token, and true at the first
    /// same-sprite token that is still moving or tweening and is not already in CombinandoCom.
    /// </summary>
    bool TemUmParecidoQuePodeCair()
    {
        bool _val = false;
        int k = Anexasdoem.Coluna - 1;

        for (int i = k; i > 0; i--)
        {
            if (!Board.board.Tabs[i, Anexasdoem.Linha].Visible)
            {
                return false;
            }
            if (Board.board.Tabs[i, Anexasdoem.Linha].Token && Board.board.Tabs[i, Anexasdoem.Linha].Token.tokenSprite.spriteId != tokenSprite.spriteId)
            {
                return false;
            }
            Token checar = Board.board.Tabs[i, Anexasdoem.Linha].Token;
            if (checar && checar.tokenSprite.spriteId == tokenSprite.spriteId)
            {
                if (checar.EmMovimento > 0 || checar.TweenTickCount > 0)
                {
                    if (!CombinandoCom.Contains(checar))
                    {
                        return true;
                    }
                }
            }
        }
        



        return _val;
    }
    /// <summary>
    /// Asks each existing neighbour cell to break whatever it holds; clearing
    /// NeedCheckQuebraLaterais turns this off.
    /// </summary>
    void QuebraAnexadoLaterais()
    {

            if (NeedCheckQuebraLaterais)
            {
                if (Anexasdoem.Left)
                {
                    Anexasdoem.Left.QuebraSeTiverAlgo();
                }
                if (Anexasdoem.Right)
                {
                    Anexasdoem.Right.QuebraSeTiverAlgo();
                }
                if (Anexasdoem.Top)
                {
                    Anexasdoem.Top.QuebraSeTiverAlgo();
                }
                if (Anexasdoem.Down)
                {
                    Anexasdoem.Down.QuebraSeTiverAlgo();
                }
            }
    }
    /// <summary>
    /// Any bomb, superbomb or powered token in the group blocks the power-up merge, so those tokens
    /// fire their own effects instead.
    /// </summary>
    bool TemBomba(List<Token> tokensAMatar)
    {
        foreach (Token atual in tokensAMatar)
        {
            if (atual.Info.TipoToken == TipoToken.Bomb || atual.PoweredBomb || atual.Info.TipoToken == TipoToken.SuperBomb)
                return true;
        }
        return false;
    }

    bool TemPreso(List<Token> tokensAMatar)
    {
        foreach (Token atual in tokensAMatar)
        {
            if (atual.PresoPattern != string.Empty)
                return true;
        }
        return false;
    }
    public void TweenRotation(float Value)
    {
        Rotation = Value;
    }
    /// <summary>
    /// Returns the token with the lowest TempoParado. Because the test is &lt;=, the later entry
    /// wins a tie; after a swap the moved token's -5 usually makes it the choice.
    /// </summary>
    Token TokenAcabouMover(List<Token> tokensAMatar)
    {
        Token MaiorTempoParado = tokensAMatar[0];
        foreach (Token novoatual in tokensAMatar)
        {
            if (novoatual.TempoParado <= MaiorTempoParado.TempoParado)
            {
                MaiorTempoParado = novoatual;
            }
        }
        return MaiorTempoParado;
    }

    /// <summary>
    /// A restrained token loses one layer instead of dying, and an already-blocked one is skipped,
    /// so a token matched twice spawns one effect. The effect's sorting order of 4 puts it below
    /// the token's order of 5 set in OnSpawned.
    /// </summary>
    void KillMatch()
    {
        
        if (CheckPreso())
        {
            return;
        }

        if (Blocked)
        {
            return;
        }

        Blocked = true;
        ScaleUpDown.Active = false;
        FadeInOutEffect.FadeOut();


        transform.DOScale(new Vector3(0f, 0f, 0f), 0.5f).SetEase(Ease.InBounce);
        TweenTickCount = 0.5f;
        Transform effect = PoolManager.Pools["BoardItems"].Spawn("TokenMatchEffect", Anexasdoem.transform.position, Quaternion.identity);
        effect.GetComponent<Renderer>().sortingOrder = 4;

        Mata();
    }
    /// <summary>
    /// Peels one layer: "chain_2" becomes "chain_1", while "chain_1", "ice2" and "vines" are
    /// removed with their break effect and sound. Any non-empty pattern returns true even if it is
    /// unrecognised and stays in place, so callers treat the hit as absorbed.
    /// </summary>
    public bool CheckPreso()
    {
        if (!Anexasdoem)
            return false;
        if (PresoPattern != String.Empty)
        {
            if (PresoPattern == "chain_1")
            {
                PoolManager.Pools["BoardItems"].Spawn("prefab_chainbreak", Anexasdoem.PositionCameraInterface(), Quaternion.identity);
                PresoPattern = string.Empty;
                MasterAudio.PlaySound("sfx_chain_break");
            }
            else if (PresoPattern == "chain_2")
            {
                PoolManager.Pools["BoardItems"].Spawn("prefab_chainbreak", Anexasdoem.PositionCameraInterface(), Quaternion.identity);
                PresoPattern = "chain_1";
                PresoSprite.SetSprite("chain_1");
                PresoChainSprite.gameObject.SetActive(false);
                TremeChain();
                MasterAudio.PlaySound("sfx_chain_break");
            }
            else if (PresoPattern == "ice2") {
                PoolManager.Pools["BoardItems"].Spawn("prefab_icebreak", Anexasdoem.PositionCameraInterface(), Quaternion.identity);
                MasterAudio.PlaySound("sfx-breaking-ice-tile");
                PresoPattern = string.Empty;
            } else if (PresoPattern == "vines") {
                PoolManager.Pools["BoardItems"].Spawn("prefab_vinebreak", Anexasdoem.PositionCameraInterface(), Quaternion.identity);
                MasterAudio.PlaySound("sfx-breaking-vine");
                PresoPattern = string.Empty;
            }
            JaQuebrouCoisasEmbaixo = true;
            return true;
        }
        return false;
    }
    /// <summary>
    /// The restraint check comes first, so a chained or iced token absorbs the hit. A token that is
    /// fading, or still moving without MataMesmoEmMovimento, is left alone. Bombs and superbombs
    /// detonate, and the token is then blocked, shrunk to zero over 0.4 s and faded, with
    /// TweenTickCount matching that duration.
    /// </summary>
    public void Mata(bool MataMesmoEmMovimento = false)
    {

        if (CheckPreso())
        {
            return;
        }
        Board.board.CheckNoMoreMoves = 0;
        if (FadeInOutEffect.Fading() || (!MataMesmoEmMovimento && EmMovimento > 0))
            return;

       if (Info.TipoToken == TipoToken.Bomb)
        {
            ExplodeBomb();
        }
        if (Info.TipoToken == TipoToken.SuperBomb)
        {
            ExplodeSuperBomb();
        }

        Blocked = true;
        transform.DOScale(new Vector3(0f, 0f, 0f), 0.4f).SetEase(Ease.InBack);
        FadeInOutEffect.FadeOut();
        TweenTickCount = 0.4f;
    }

    /// <summary>
    /// An empty name picks a random entry from the board's AvailableTokens. The resulting sprite id
    /// is cached in spriteId for neighbour comparisons.
    /// </summary>
    public void TrocaTipo(string _tokenname = "")
    {
        string tokenName;

        if (_tokenname == string.Empty)
        {
            tokenName = Board.board.Info.AvailableTokens[UnityEngine.Random.Range(0,Board.board.Info.AvailableTokens.Count)];
        } else {
            tokenName = _tokenname;
        }
            gameObject.GetComponent<tk2dSprite>().SetSprite(tokenName);
            spriteId = gameObject.GetComponent<tk2dSprite>().spriteId;
    }
    /// <summary>
    /// Links the cell and snaps to its exact position at once, with no slide and with the cell's
    /// own z, unlike Init.
    /// </summary>
    public void MovePara(int coluna, int linha)
    {   
        Anexasdoem = Board.board.Tabs[coluna, linha];
        Board.board.Tabs[coluna, linha].Token = this;
        transform.position = new Vector3(Anexasdoem.transform.position.x, Anexasdoem.transform.position.y, Anexasdoem.transform.position.z);
    }
    /// <summary>
    /// Links the cell without moving the token, so Update slides it there; Caindo makes it bounce
    /// four frames after landing if it moved for more than 0.1 s.
    /// </summary>
    public void Derruba( int Col, int Row)
    {
        Anexasdoem = Board.board.Tabs[Col, Row];
        Board.board.Tabs[Col, Row].Token = this;
        NeedCheckPrecisaQuicar = 0;
        Caindo = true;
    }
    /// <summary>
    /// Both tokens trade places visually over 1 s and are drawn one sorting order higher meanwhile.
    /// EndShuffle, called when this token's tween completes, swaps the cell links and restores both
    /// sorting orders.
    /// </summary>
    public void FazShuffleCom(Token token2)
    {
        FazendoShuffleCom = token2;
        token2.FazendoShuffleCom = this;
        tokenSprite.SortingOrder = tokenSprite.SortingOrder + 1;
        token2.tokenSprite.SortingOrder = token2.tokenSprite.SortingOrder + 1;


        transform.DOMove(token2.gameObject.transform.position, 1).OnComplete(EndShuffle);
        token2.gameObject.transform.DOMove(gameObject.transform.position, 1);
        TweenTickCount = 1;
        
    }

    void EndShuffle()
    {
        TrocaPosicaoCom(FazendoShuffleCom);
        tokenSprite.SortingOrder = tokenSprite.SortingOrder - 1;
  
        if (FazendoShuffleCom)
        {
            FazendoShuffleCom.tokenSprite.SortingOrder = FazendoShuffleCom.tokenSprite.SortingOrder - 1;
            FazendoShuffleCom.FazendoShuffleCom = null;
        }
        FazendoShuffleCom = null;
    }

    /// <summary>
    /// Unlinks FazendoShuffleCom rather than _token, so _token must be the current shuffle partner.
    /// Both links are cleared before relinking so the setter does not wipe the partner's new cell.
    /// </summary>
    public void TrocaPosicaoCom(Token _token)
    {
        if (!_token)
            return;

        BoardTab tChangeThisPos = Anexasdoem;
        BoardTab tChangeToPos = _token.Anexasdoem;

        Desanexa();
        FazendoShuffleCom.Desanexa();

        Anexasdoem = tChangeToPos;
        _token.Anexasdoem = tChangeThisPos;
    }

    /// <summary>
    /// True only when this is a plain Token and every given token exists, passes the full focus
    /// check and has the same spriteId. An empty array also gives true.
    /// </summary>
    public bool CombinaCom(Token[] boardTokens)
    {      
        if (Info.TipoToken != TipoToken.Token)
            return false;
        foreach (Token t in boardTokens)
        {
            if (!t || !t.PodeFocar() || t.spriteId != spriteId)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Rotation shake whose duration is 1 / _speed seconds; for example, a speed of 2 gives 0.5 s.
    /// </summary>
    public void Treme(float _speed = 1)
    {
        transform.DOShakeRotation(1 / _speed, new Vector3(0, 0, 0.5f), 10, 90);
    }

    /// <summary>
    /// Exact float equality works because Update snaps overshoots exactly onto the cell position.
    /// </summary>
    public bool NaPosicaoAnexado()
    {
        return _transform.position.x == Anexasdoem.cachedTrasnform.position.x && _transform.position.y == Anexasdoem.cachedTrasnform.position.y;
    }

    public bool GrowWeed() {

        // The int overload returns 0 to 99. Each band of 25 values tries the four neighbours in a
        // different order, and the first one that qualifies becomes weed; for example, a roll of
        // 30 tries down, up, right, left.
        float roll = UnityEngine.Random.Range(0, 100);
        if (roll < 25) {
            if (CheckWeedLeft()) {
                return true;
            } else if (CheckWeedRight()) {
                return true;
            } else if (CheckWeedUp()) {
                return true;
            } else if (CheckWeedDown()) {
                return true;
            }    
        } else if (roll < 50) {
            if (CheckWeedDown()) {
                return true;
            } else if (CheckWeedUp()) {
                return true;
            } else if (CheckWeedRight()) {
                return true;
            } else if (CheckWeedLeft()) {
                return true;
            } 
        } else if (roll < 75) {
            if (CheckWeedUp()) {
                return true;
            } else if (CheckWeedRight()) {
                return true;
            } else if (CheckWeedLeft()) {
                return true;
            } else if (CheckWeedDown()) {
                return true;
            }  
        } else {
            if (CheckWeedRight()) {
                return true;
            } else if (CheckWeedUp()) {
                return true;
            } else if (CheckWeedLeft()) {
                return true;
            } else if (CheckWeedDown()) {
                return true;
            } 
        }
        return false;
    }

    /// <summary>
    /// A neighbour qualifies when it exists, passes the full focus check and is not a butterfly. It
    /// is marked "Weed", readied with every side effect off and despawned, and OnDespawned then
    /// puts a Weed token in its cell.
    /// </summary>
    bool CheckWeedDown() {
        Token tkCheck = Board.board.BoardTokenInColunaLinha(Anexasdoem.Coluna, Anexasdoem.Linha + 1 );
        if (tkCheck && tkCheck.PodeFocar() && tkCheck.Info.TipoToken != TipoToken.Butterfly) {
            tkCheck.SpawnAoMorrer = "Weed";
            tkCheck.BeforeDespawn(false, false, false);
            tkCheck.Despawn();
            return true;
        }
        return false;
    }

    bool CheckWeedUp() {
        Token tkCheck = Board.board.BoardTokenInColunaLinha(Anexasdoem.Coluna, Anexasdoem.Linha - 1 );
        if (tkCheck && tkCheck.PodeFocar() && tkCheck.Info.TipoToken != TipoToken.Butterfly) {
            tkCheck.SpawnAoMorrer = "Weed";
            tkCheck.BeforeDespawn(false, false, false);
            tkCheck.Despawn();
            return true;
        }
        return false;
    }

    bool CheckWeedRight() {
        Token tkCheck = Board.board.BoardTokenInColunaLinha(Anexasdoem.Coluna + 1, Anexasdoem.Linha );
        if (tkCheck && tkCheck.PodeFocar() && tkCheck.Info.TipoToken != TipoToken.Butterfly) {
            tkCheck.SpawnAoMorrer = "Weed";
            tkCheck.BeforeDespawn(false, false, false);
            tkCheck.Despawn();
            return true;
        }
        return false;
    }

    bool CheckWeedLeft() {
        Token tkCheck = Board.board.BoardTokenInColunaLinha(Anexasdoem.Coluna - 1, Anexasdoem.Linha );
        if (tkCheck && tkCheck.PodeFocar() && tkCheck.Info.TipoToken != TipoToken.Butterfly) {
            tkCheck.SpawnAoMorrer = "Weed";
            tkCheck.BeforeDespawn(false, false, false);
            tkCheck.Despawn();
            return true;
        }
        return false;
    }
}
