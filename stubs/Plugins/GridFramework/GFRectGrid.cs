// Replacement of Grid Framework (GFRectGrid): a rectangular grid placed by its transform, with a spacing per axis.
using UnityEngine;

public class GFRectGrid : MonoBehaviour
{
    public Vector3 spacing = Vector3.one;

    /// <summary>Grid coordinates to world: origin at the transform's position, turned by its rotation.</summary>
    public Vector3 GridToWorld(Vector3 gridPoint) => transform.position + transform.rotation * Vector3.Scale(gridPoint, spacing);
}
