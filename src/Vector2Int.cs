/*
 * Mutable pair of integer X and Y values.
 */
using UnityEngine;
public struct Vector2Int
{
    public int X;
    public int Y;

    public Vector2Int(int _x, int _y)
    {
        X = _x;
        Y = _y;
    }
}
