using System;

/// <summary>
/// Game clock and experience table. The clock starts at the system time and Main.Update advances
/// it by the frame time, so build timers stamped from it follow play time.
/// </summary>
public static class GameEconomy
{
	public static DateTime CurrentTime = DateTime.Now;

	/// <summary>
	/// XP needed to leave a level: 50 at level 1, 5 more for each level after it.
	/// </summary>
	public static int XPToLevelUp(int xpLevel)
	{
		return 45 + 5 * xpLevel;
	}
}
