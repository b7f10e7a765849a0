using UnityEngine;

using TMPro;

public class formError : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds the most recently woken instance.
    /// </summary>
    public static formError instance;

    public TextMeshPro message;
    // Use this for initialization
    void Awake()
    {
        instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Show(string text)
    {
        message.text = text;
        Utils.ShowDialog(gameObject, 0f, 1f, false);
    }
}
