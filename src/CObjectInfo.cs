using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Paving of a garden tile: "s" is a pathway, "p" a pond, anything else a paving id drawn with one
/// texture. Pathways and ponds pick their sprite from the paved neighbours.
/// </summary>
public class CObjectInfo
{
	public string SpriteName = string.Empty;
	public bool SingleTexture;
	[JsonIgnore]
	public CTile GridTile;

	/// <summary>
	/// Paves the tile with this paving, or clears its paving in delete mode (delete button or
	/// middle click), keeping the garden's pathway and pond lists right.
	/// </summary>
	public void ChangeTile(CTile tile, bool updateNeighbours)
	{
		if (tile.PathWay != null)
		{
			Garden.garden.GardenPathWay.Remove(tile);
			Garden.garden.GardenPool.Remove(tile);
		}
		bool deleting = (interfacePathWay.instance.Deleting || Input.GetMouseButtonDown(2)) && tile.PathWay != null;
		if (deleting)
		{
			tile.PathWay = null;
			tile.spriteNoChao.gameObject.SetActive(false);
		}
		else
		{
			tile.PathWay = new CObjectInfo { SpriteName = SpriteName, SingleTexture = SingleTexture, GridTile = tile };
			if (SpriteName == "s")
				Garden.garden.GardenPathWay.Add(tile);
			else
				Garden.garden.GardenPool.Add(tile);
		}
		UpdateTileAndNeightbouds(tile, updateNeighbours);
		// A bought paving gives the card's XP.
		int xp = IsoManager.instance.PathWaySendoConstruida.prefabObject.Information.XPonBuy;
		if (!deleting && xp > 0)
			XP_win.SpawnXP(tile.transform.position, xp);
	}

	/// <summary>
	/// Sets the sprite of the tile's paving and, when asked, of its four neighbours' pavings.
	/// </summary>
	public void UpdateTileAndNeightbouds(CTile tile, bool neighbours)
	{
		if (tile.PathWay != null)
		{
			tile.spriteNoChao.gameObject.SetActive(true);
			tile.spriteNoChao.SetSprite(tile.PathWay.TileSprite(tile));
		}
		if (!neighbours)
			return;
		foreach (CTile n in Neighbours(tile))
		{
			if (n != null && n.PathWay != null)
				n.PathWay.UpdateTileAndNeightbouds(n, false);
		}
	}

	/// <summary>
	/// Single textures use their id. Pathways and ponds add one digit per side (up, right, down,
	/// left): 1 when that neighbour has the same paving, so a lone pond is "p0000".
	/// </summary>
	string TileSprite(CTile tile)
	{
		if (SingleTexture)
			return SpriteName;
		string name = SpriteName;
		foreach (CTile n in Neighbours(tile))
			name += n != null && n.PathWay != null && n.PathWay.SpriteName == SpriteName ? "1" : "0";
		return name;
	}

	static CTile[] Neighbours(CTile tile)
	{
		int x = (int)tile.GridPosition.x, y = (int)tile.GridPosition.y;
		IsoManager iso = IsoManager.instance;
		return new CTile[] { iso.GetCTile(x, y - 1), iso.GetCTile(x + 1, y), iso.GetCTile(x, y + 1), iso.GetCTile(x - 1, y) };
	}
}
