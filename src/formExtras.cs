using UnityEngine;

public class formExtras : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Privacy () {
		Application.OpenURL("http://www.studio.example/privacy/");
	}
	
	public void Credits ()
	{
		// Saving first, since leaving the scene drops unsaved progress.
		Main.main.Save ();
		Loading.instance.LoadLevel("credits", LoadingStyle.ScreenLoading);
	}
	
	public void CloseExtras () 
	{
		Utils.CloseDialog(Main.main.formExtras, 0f);
	}
}
