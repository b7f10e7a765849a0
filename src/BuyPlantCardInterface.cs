using System;
using TMPro;

/// <summary>
/// The plant card's own widgets: its titles, the name and info of the info face, the unlock level
/// shown while locked, and the two card faces tinted with the category colour.
/// </summary>
[Serializable]
public class BuyPlantCardInterface
{
	public TextMeshPro labelTitle;
	public TextMeshPro labelTitle2;
	public TextMeshPro labelName;
	public TextMeshPro labelInfo;
	public TextMeshPro Unlock_Level;
	public tk2dSprite BackCardSprite;
	public tk2dSprite FrontCardSprite;
}
