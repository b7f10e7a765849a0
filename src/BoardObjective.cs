/*
 * Tracks one level objective: a required count, progress toward it and gold per unit, with checks
 * for whether it is still open or completed.
 */
using UnityEngine;

[System.Serializable]
public class BoardObjective
{
	public int GoldValue = 0;
	public LevelObjective LevelObjective;
	public int Qtde = 0;
	public int QtdeCompleted = 0;
	public string spriteID = string.Empty;

	public BoardObjective (int _gold)
	{
		GoldValue = _gold;
	}

	public void Clear ()
	{
		spriteID = string.Empty;
		Qtde = 0;
		QtdeCompleted = 0;
	}

	public bool ExistsAndNotCompleted ()
	{
		return LevelObjective && Qtde > 0 && QtdeCompleted < Qtde; 
	}

	public bool Completed ()
	{
		// When LevelObjective converts to false, the objective counts as completed, so an unset
		// objective never blocks the level.
		return !LevelObjective || QtdeCompleted >= Qtde; 
	}

	public int Gold ()
	{
		// Gold is paid for the full target count: Qtde 10 at GoldValue 2 gives 20, whatever
		// QtdeCompleted is.
		return Qtde * GoldValue;
	}
}
