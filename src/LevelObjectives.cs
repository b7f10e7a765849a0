/*
 * Builds the row of objective icons at the top of a level from Board.board.Objectives. It creates
 * one LevelObjective prefab for each goal whose quantity is above zero and places the icons left
 * to right starting at StartX. Level.Start calls UpdateObjectives after the board's objectives are
 * started, and TokenParticle later flies toward these rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelObjectives : MonoBehaviour {

	public List<LevelObjective> Objectives = new List<LevelObjective>();

	public int StartX;
	public static LevelObjectives instance;
	public int TotalObjetivos;
	// Use this for initialization
	void Awake () {
		instance = this;
		// The first row sits at x -115, and each added row moves StartX on from here.
		StartX = -115;
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateObjectives()
	{
		// Only the gold, butterfly and gem goals are counted, and token goals never change
		// TotalObjetivos. Its value still decides the size and spacing of every row, token rows
		// included.
		TotalObjetivos = 0;
		if (Board.board.Objectives.SpecialToken1.Qtde > 0)
		{
			TotalObjetivos++;
		}
		if (Board.board.Objectives.Butterfly.Qtde > 0)
		{
			TotalObjetivos++;
		}
		if (Board.board.Objectives.Gem.Qtde > 0)
		{
			TotalObjetivos++;
		}


		if (Board.board.Objectives.SpecialToken1.Qtde > 0)
		{
			AddObjective("interface","goal_gold",Board.board.Objectives.SpecialToken1);
		}
		if(Board.board.Objectives.Butterfly.Qtde>0)
		{
			AddObjective("interface","goal_butterfly",Board.board.Objectives.Butterfly);
		}
		if(Board.board.Objectives.Gem.Qtde>0)
		{
			AddObjective("interface","goal_gem",Board.board.Objectives.Gem);
		}
			
		if(Board.board.Objectives.Token1.Qtde>0)
		{
			// Token goal n uses the n-th entry of AvailableTokens as its icon, so an active TokenN
			// needs at least n available tokens.
			AddObjective("interface",Board.board.Info.AvailableTokens[0],Board.board.Objectives.Token1);
		}
		if(Board.board.Objectives.Token2.Qtde>0)
		{
			AddObjective("interface",Board.board.Info.AvailableTokens[1],Board.board.Objectives.Token2);
		}
		if(Board.board.Objectives.Token3.Qtde>0)
		{
			AddObjective("interface",Board.board.Info.AvailableTokens[2],Board.board.Objectives.Token3);
		}
		if(Board.board.Objectives.Token4.Qtde>0)
		{
			AddObjective("interface",Board.board.Info.AvailableTokens[3],Board.board.Objectives.Token4);
		}
		if(Board.board.Objectives.Token5.Qtde>0)
		{
			AddObjective("interface",Board.board.Info.AvailableTokens[4],Board.board.Objectives.Token5);
		}
	}

	void AddObjective(string image, string spriteId, BoardObjective _objective)
	{
		GameObject o = (GameObject) Instantiate(Resources.Load("Prefabs/LevelObjective"));
		o.transform.parent = this.transform;
		o.GetComponent<LevelObjective>().Set(spriteId,_objective);
		o.gameObject.transform.localPosition = new Vector3(StartX,0,0);
		// With fewer than three counted goals, rows are full size and 95 apart, for example at
		// -115, -20 and 75. With three, they shrink to 0.75 and sit 70 apart: -115, -45, 25. Rows
		// are appended, and neither the list nor StartX is reset here.
		o.transform.localScale = TotalObjetivos<3?Vector3.one:new Vector3(0.75f,0.75f,0.75f);
		StartX += TotalObjetivos<3?95:70;
		Objectives.Add(o.GetComponent<LevelObjective>());

		o.GetComponent<LevelObjective>().Objective.spriteID = spriteId;
	}

	public LevelObjective GetSpecialObjective(string s)
	{
		foreach(LevelObjective o in Objectives)
		{
			// A row tied to SpecialToken1 matches only when s is "token_special_1", but a
			// butterfly row matches for any s, and the first match in list order wins. Returns
			// null when no row matches.
			if(o.Objective==Board.board.Objectives.SpecialToken1 && s=="token_special_1")
			{
				return o;
			}
			else
			if(o.Objective==Board.board.Objectives.Butterfly)
			return o;
		}
		return null;
	}
}
