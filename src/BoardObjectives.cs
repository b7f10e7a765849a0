/*
 * Groups the board's eight objectives and gives each its gold per unit, then combines them into
 * one completion check and one gold total. Start sets the same per-unit values the constructor
 * sets.
 */
using UnityEngine;

[System.Serializable]
public class BoardObjectives
{
	public BoardObjective Butterfly;
	public BoardObjective SpecialToken1;
	public BoardObjective Token1;
	public BoardObjective Token2;
	public BoardObjective Token3;
	public BoardObjective Token4;
	public BoardObjective Token5;
	public BoardObjective Gem;


	public BoardObjectives ()
	{
		Token1 = new BoardObjective (1);
		Token2 = new BoardObjective (1);
		Token3 = new BoardObjective (1);
		Token4 = new BoardObjective (1);
		Token5 = new BoardObjective (1);
		SpecialToken1 = new BoardObjective (2);
		Butterfly = new BoardObjective (5);
		Gem = new BoardObjective (0);
	}

	public int TotalGold ()
	{
		// Gem is left out of this sum; its per-unit value is 0 anyway.
		return Token1.Gold () + Token2.Gold () + Token3.Gold () + Token4.Gold () + Token5.Gold () + SpecialToken1.Gold () + Butterfly.Gold ();
	}

	public void Start ()
	{
		Token1.GoldValue = 1;
		Token2.GoldValue = 1;
		Token3.GoldValue = 1;
		Token4.GoldValue = 1;
		Token5.GoldValue = 1;
		SpecialToken1.GoldValue = 2;
		Butterfly.GoldValue = 5;
		Gem.GoldValue = 0;
	}

	public void Clear ()
	{
		// Only these three are reset; Token1 to Token5 keep their counts and progress.
		SpecialToken1.Clear ();
		Butterfly.Clear ();
		Gem.Clear ();
	}

	public bool Completed ()
	{
		// All eight must pass, so any one objective with a LevelObjective and unmet progress keeps
		// the level open.
		return 
			SpecialToken1.Completed () && 
		Token1.Completed () &&
		Token2.Completed () &&
		Token3.Completed () &&
		Token4.Completed () &&
		Token5.Completed () &&
		Butterfly.Completed () &&
		Gem.Completed ();
	}
}
