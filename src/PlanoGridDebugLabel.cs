using UnityEngine;

/// <summary>
/// Shows the parent CTile's grid position as "x -y", refreshed every frame.
/// </summary>
public class PlanoGridDebugLabel : MonoBehaviour {

	CTile tile;
	tk2dTextMesh text;
	// Use this for initialization
	void Start () {
		tile = transform.parent.gameObject.GetComponent<CTile> ();
		text = gameObject.GetComponent<tk2dTextMesh> ();
	}
	
	// Update is called once per frame
	void Update () {

		text.text = (int)tile.GridPosition.x + " -" + (int)tile.GridPosition.y ;
	}
}
