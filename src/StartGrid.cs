/*
 * Unity component that also runs in edit mode, holding grid settings plus an odd-number check.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StartGrid : MonoBehaviour
{
    public IsoManager isoManagerScript;
    public Vector2 TileSize;
    public GameObject floor;
    public bool generateGridObjects = false;
    internal GFRectGrid grid;

    private void Start()
    {
    }

    bool IsOdd(int value)
    {
        // -3 % 2 is -1, which is nonzero, so negative odd values also count as odd.
        return value % 2 == 0 ? false : true;
    }
}
