/*
 * Serializable data for a board and its level: the grid size and offsets, the available tokens,
 * and the gold, movement and time limits that BoardStatistics.TotalGold reads.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BoardInfo
{
	public List<string> AvailableTokens;
	public int Offsetx = 0;
	public int Offsety = 0;
	public int TabHeight = 0;
	public int TabWidth = 0;
	public int TotalColunas = 0;
	public int TotalLinhas = 0;
	public int TotalMovimentos = 0;
	public int Background = 1;
	public int Level = -1;
    public int LevelGold = 250;
    public int MovementsLimit = 100;
    public int TimeLimit = 240;
}
