using TMPro;
using UnityEngine;

/// <summary>
/// The board editor's objectives dialog: a row for each objective, read from the board each time it
/// opens (the editor rebuilds the objectives on Save).
/// </summary>
public class EditorObjectives : MonoBehaviour{
    public TextMeshPro[] Rows;

    void OnEnable(){
        BoardObjectives o = Board.board.Objectives;
        string[] names = { "Token 1", "Token 2", "Token 3", "Token 4", "Token 5", "Special tiles", "Butterflies", "Gems" };
        BoardObjective[] objectives = { o.Token1, o.Token2, o.Token3, o.Token4, o.Token5, o.SpecialToken1, o.Butterfly, o.Gem };
        for (int i = 0; i < Rows.Length; i++){
            Rows[i].text = names[i] + ": " + (objectives[i].spriteID != "" ? objectives[i].spriteID + " " : "") + "x " + objectives[i].Qtde;
        }
    }
}
