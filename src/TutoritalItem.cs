using UnityEngine;

/// <summary>
/// A match-3 tutorial pointer; it keeps itself in LevelTutorial.Items so closing a tutorial hides
/// every one.
/// </summary>
public class TutoritalItem : MonoBehaviour
{
	void Awake()
	{
		LevelTutorial.Items.Add(this);
	}

	void OnDestroy()
	{
		LevelTutorial.Items.Remove(this);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Some()
	{
		gameObject.SetActive(false);
	}
}
