using System;

/// <summary>
/// What a walker is: its animation library under Resources/Personagens, its home tile and its
/// kind of visitor.
/// </summary>
[Serializable]
public class WalkerConfig
{
	public string AnimName = string.Empty;
	public CTile Castle;
	public VisitorType VisitorType;
}
