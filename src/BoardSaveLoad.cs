using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Level file of the match-3 board, Resources/Levels/&lt;level&gt;.xml: the board's info, its
/// objectives and every visible cell. The editor writes it under Application.dataPath, which is
/// the same folder the game loads it from.
/// </summary>
public class BoardSaveLoad
{
	public class Objective
	{
		public int Qtde;
		public string spriteID = string.Empty;
	}

	public BoardInfo Info;
	public List<Objective> Objectives = new List<Objective>();
	public List<BoardTabSave> Tabs = new List<BoardTabSave>();

	public BoardSaveLoad()
	{
	}

	public BoardSaveLoad(Board board)
	{
		Info = board.Info;
		foreach (BoardObjective o in Slots(board.Objectives))
			Objectives.Add(new Objective { Qtde = o.Qtde, spriteID = o.spriteID });
		foreach (BoardTab tab in board.Tabs)
		{
			if (tab.Visible)
				Tabs.Add(new BoardTabSave(tab));
		}
	}

	public void Save()
	{
		string path = FilePath(Info.Level);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using (StreamWriter writer = new StreamWriter(path))
			new XmlSerializer(typeof(BoardSaveLoad)).Serialize(writer, this);
	}

	/// <summary>
	/// Builds the level on Board.board. False, with the board untouched, when the level has no file.
	/// </summary>
	public static bool Load(int level)
	{
		string xml;
		if (File.Exists(FilePath(level)))
		{
			xml = File.ReadAllText(FilePath(level));
		}
		else
		{
			TextAsset asset = Resources.Load("Levels/" + level) as TextAsset;
			if (asset == null)
				return false;
			xml = asset.text;
		}
		BoardSaveLoad data;
		using (StringReader reader = new StringReader(xml))
			data = (BoardSaveLoad)new XmlSerializer(typeof(BoardSaveLoad)).Deserialize(reader);

		Board board = Board.board;
		board.Info = data.Info;
		board.Info.Level = level;
		// NewBoard replaces the objectives, so they are filled after it.
		board.NewBoard();
		BoardObjective[] slots = Slots(board.Objectives);
		for (int i = 0; i < slots.Length && i < data.Objectives.Count; i++)
		{
			slots[i].Qtde = data.Objectives[i].Qtde;
			slots[i].spriteID = data.Objectives[i].spriteID;
		}
		foreach (BoardTabSave tab in data.Tabs)
			tab.Load(board.Tabs[tab.Coluna, tab.Linha]);
		return true;
	}

	static string FilePath(int level)
	{
		return Application.dataPath + "/Resources/Levels/" + level + ".xml";
	}

	static BoardObjective[] Slots(BoardObjectives o)
	{
		return new BoardObjective[] { o.Token1, o.Token2, o.Token3, o.Token4, o.Token5, o.SpecialToken1, o.Butterfly, o.Gem };
	}
}
