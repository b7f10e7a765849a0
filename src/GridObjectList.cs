using System.Collections.Generic;

/// <summary>
/// How many of each garden object (by name) are placed, one GridObject per name.
/// </summary>
public class GridObjectList : List<GridObject>
{
	/// <summary>
	/// Recounts from the garden's live objects; objects still being placed are not counted.
	/// </summary>
	public void UpdateCounter()
	{
		Clear();
		foreach (CSprite sprite in CSprite.CSpriteList.items)
		{
			if (!sprite || !sprite.placed)
				continue;
			GridObject item = Find(o => o.Id == sprite.MyName);
			if (item == null)
				Add(new GridObject(sprite.MyName, 1));
			else
				item.Qtde++;
		}
	}
}
