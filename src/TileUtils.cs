using UnityEngine;

/// <summary>
/// Placement helpers for the garden grid.
/// </summary>
public static class TileUtils
{
	/// <summary>
	/// Makes the tile under the screen point the hover tile. True when that tile is not the given
	/// current one.
	/// </summary>
	public static bool triggerHoverOnCTile(Vector2 screenPosition, CTile current)
	{
		Camera camera = IsoManager.instance.isoCamera.GetComponent<Camera>();
		CTile nearest = null;
		float best = float.MaxValue;
		// The tile whose centre shows nearest to the point is the one under it.
		foreach (CTile tile in IsoManager.instance.gridTileScripts)
		{
			if (tile == null)
				continue;
			float d = ((Vector2)camera.WorldToScreenPoint(tile.transform.position) - screenPosition).sqrMagnitude;
			if (d < best)
			{
				best = d;
				nearest = tile;
			}
		}
		if (nearest == null || nearest == current)
			return false;
		IsoManager.instance.tileHoverObject = nearest;
		return true;
	}

	/// <summary>
	/// Nearest tile to start (or to the grid centre when start is null) where the object can go:
	/// a pond tile with nothing built for a bridge, an empty unpaved tile for anything else. Null
	/// when there is none.
	/// </summary>
	public static CTile GetNearestFromCenterWhereFit(CSprite sprite, CTile start)
	{
		bool bridge = sprite.MyName == "bridge1" || sprite.MyName == "bridge2";
		Vector2 from = start != null ? start.GridPosition : IsoManager.instance.gridSize / 2;
		CTile nearest = null;
		float best = float.MaxValue;
		foreach (CTile tile in IsoManager.instance.gridTileScripts)
		{
			if (tile == null || tile == start)
				continue;
			if (bridge ? !(tile.TemPond() && tile.GameObjectBuilt == null) : !(tile.isEmpty() && tile.isEmptyPathway()))
				continue;
			float d = (tile.GridPosition - from).sqrMagnitude;
			if (d < best)
			{
				best = d;
				nearest = tile;
			}
		}
		return nearest;
	}
}
