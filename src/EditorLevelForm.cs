using UnityEngine;

/// <summary>
/// The board editor's load and save-as dialogs: a level number field. Ok loads the typed level, or
/// saves the board as it, then closes the dialog.
/// </summary>
public class EditorLevelForm : MonoBehaviour{
    public tk2dUITextInput LevelInput;
    public bool Save;

    void OnEnable(){
        LevelInput.Text = Board.board && Board.board.Info.Level > 0 ? Board.board.Info.Level.ToString() : "";
    }

    public void Ok(){
        int level;
        if (int.TryParse(LevelInput.Text, out level) && level > 0){
            if (!Save && BoardSaveLoad.Load(level)){
                Main.main.player.Level = level;
            }
            if (Save){
                Board.board.Info.Level = level;
                BoardEditor.instance.SaveOk();
            }
        }
        BoardEditor.instance.Close();
    }
}
