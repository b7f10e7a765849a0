using UnityEngine;

/// <summary>
/// Shows the parent CTile's grid position as "x -y", refreshed every frame.
/// </summary>
public class PlanoGridDebugLabel : MonoBehaviour {

	CTile tile;
	tk2dTextMesh label;
	// Use this for initialization
	void Start () {
		tile = transform.parent.gameObject.GetComponent<CTile> ();
		label = gameObject.GetComponent<tk2dTextMesh> ();
	}
	
	// Update is called once per frame
	void Update () {

		label.text = (int)tile.GridPosition.x + " -" + (int)tile.GridPosition.y ;
	}
}
