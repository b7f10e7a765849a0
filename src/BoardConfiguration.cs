/*
 * Holds one serializable speed setting for the board, defaulting to 400.
 */
using UnityEngine;

[System.Serializable]
public class BoardConfiguration
{
    public int QuedaSpeed = 400;
}
