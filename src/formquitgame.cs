using UnityEngine;

public class formQuitGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void QuitGame () 
	{
		// Has no effect in the editor; it only ends a built player.
		Application.Quit ();
	}

    public void CloseQuitGame () 
    {
        // Closes this dialog whichever reference opened it.
        Utils.CloseDialog(gameObject, 0f);
    }
}
