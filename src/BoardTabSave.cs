/*
 * Stores a snapshot of one board tab: its position, spawn flags and special number, plus the token
 * type, sprite name and PresoPattern when the tab holds a token. The BoardTab constructor captures
 * a tab. Load writes the fields back, lets Init rebuild the tab from this snapshot and recreates
 * the board borders.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Extensions;

public class BoardTabSave{
    public int Coluna;
    public bool EmptyAtStart;
    public int Linha;
    public bool NoSpawn;
    public TipoToken TipoToken;
    public int TokenSpecial;
    public string PresoPattern = string.Empty;
    public string Token = string.Empty;

    public BoardTabSave(){
    }

    public BoardTabSave(BoardTab _tab){
        Linha = _tab.Linha;
        Coluna = _tab.Coluna;
        NoSpawn = _tab.NoSpawn;
        EmptyAtStart = _tab.Emptyatstart;
        TokenSpecial = _tab.TokenSpecial;
        if (_tab.Token){
            this.TipoToken = _tab.Token.Info.TipoToken;
            // The sprite name is stored only for plain tokens; other token types keep Token empty.
            if (this.TipoToken == TipoToken.Token){
                this.Token = _tab.Token.tokenSprite.CurrentSprite.name;
            }
            PresoPattern = _tab.Token.PresoPattern;
        }
    }

    public void Load(BoardTab _tab){
        _tab.Linha = Linha;
        _tab.Coluna = Coluna;
        _tab.NoSpawn = NoSpawn;
        _tab.Emptyatstart = EmptyAtStart;
        _tab.TokenSpecial = TokenSpecial;
        _tab.Init(Board.board, this);
        Board.board.CreateBorders();
    }
}
