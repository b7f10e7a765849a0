using UnityEngine;

/// <summary>
/// Garden tutorial: holds the arrows that point the player at the store and its cards, and
/// remembers which card groups have been unlocked.
/// </summary>
public class GardenTutorial : MonoBehaviour
{
	public static GardenTutorial instance;
	public ArrowTutorial[] Arrows;
	public bool ManMadeUnlocked;
	public bool HalloweenUnlocked;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Hides the arrows marked AutoHide, or every arrow when all is true.
	/// </summary>
	public void CloseAllArrows(bool all = false)
	{
		foreach (ArrowTutorial arrow in Arrows)
		{
			if (arrow && (all || arrow.AutoHide))
				arrow.DisableNow();
		}
	}
}
