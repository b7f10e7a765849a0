/*
 * Menu panel whose options button, hooked up in Start, opens the options dialog modally.
 */
using UnityEngine;

public class formMenu : MonoBehaviour
{
    public tk2dUIItem btOptions;

    void Start()
    {
        btOptions.OnReleaseUIItem += Options;
    }

    void Options(tk2dUIItem obj)
    {
        Utils.ShowDialog(Main.main.formOptions, 0f, 1f, true);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
