/*
 * Gathers per-board statistics such as movements, matches, time played and rewards, and counts
 * blockers from a scan of the board. Update zeroes the obstacle counters and recounts them from
 * the current tabs of Board.board, so the counts reflect the board only at the moment of the call.
 * TotalGold and ToExcel read the shared Board.board and Main.main instances, not only this
 * object's fields.
 */
using UnityEngine;

[System.Serializable]
public class BoardStatistics
{
	public int Bomb;
	public int Box;
	public int Chain1;
	public int Chain2;
	public int Earth;
	public int EarthGem;
	public int Gold;
	public int Joker;
	public int LevelGem;
	public int Matchs;
	public int Movements;
	public int Power1;
	public int Power2;
	public int Power3;
	public int Power4;
	public int Rock;
	public int Score;
	public int Shuffle;
	public float TimePlaying;
	public int RewardsCoin = 0;
	public int RewardsGem = 0;

	public BoardStatistics ()
	{

	}

	public void Update ()
	{
		// Reset first because the loop below recounts from scratch; without it each call would add
		// to the previous counts.
		Box = 0;
		Earth = 0;
		EarthGem = 0;
		Chain1 = 0;
		Chain2 = 0;
		Rock = 0;

		CoinBonus.UpdateCoins ();
        
		// A token's chain pattern and its type are counted independently, so one chained token can
		// raise two counters.
		foreach (BoardTab tab in Board.board.Tabs) {
			if (tab.Token) {

				if (tab.Token.PresoPattern == "chain_1") {
					Chain1++;
				}
				if  (tab.Token.PresoPattern == "chain_2") {
					Chain2++;
				}
				if (tab.Token.Info.TipoToken == TipoToken.Rock) {
					Rock++;
				}
				if (tab.Token.Info.TipoToken == TipoToken.Box) {
					Box++;
				}
				if (tab.Token.Info.TipoToken == TipoToken.Earth) {
					Earth++;
				}
				if (tab.Token.Info.TipoToken == TipoToken.EarthGem) {
					EarthGem++;
				}
			}
		}
	}

 

	
	public string ToExcel ()
	{
		
		// Builds one semicolon-separated row: level, gold, gem rewards, whole seconds played,
		// movements and matches; gold is read through Board.board.Statistics.
		return string.Format ("{0};{1};{2};{3};{4};{5};\r\n",
			Board.board.Info.Level,
			Board.board.Statistics.TotalGold (),
			Board.board.Statistics.RewardsGem,
			(int)TimePlaying,
			Movements,
			Matchs
		);
	}

	public int TotalGold ()
	{
		int total = Board.board.Objectives.Token1.Gold () + Board.board.Objectives.Token2.Gold () + Board.board.Objectives.Token3.Gold () + Board.board.Objectives.Token4.Gold () + Board.board.Objectives.Token5.Gold ();
		total += Board.board.Objectives.SpecialToken1.Gold ();
		total += Board.board.Objectives.Butterfly.Gold ();
		total += Board.board.Objectives.Gem.Gold ();

        // Level base gold is always added, 250 by default.
        total += Board.board.Info.LevelGold;

        int mov = Mathf.CeilToInt(Board.board.Info.MovementsLimit - Board.board.Statistics.Movements);
        // Remaining seconds divided by 3 and rounded up: TimeLimit 240 and TimePlaying 100.5 give
        // 139.5 / 3 = 46.5, so 47 gold; going over the limit makes this negative.
        int seg = Mathf.CeilToInt((Board.board.Info.TimeLimit - Board.board.Statistics.TimePlaying) / 3);

        // The time bonus counts only in timed mode.
        if (Main.main.player.GameMode == GameMode.gmTimed)
        {
            total += seg;
        }

        return total;
    }
}
