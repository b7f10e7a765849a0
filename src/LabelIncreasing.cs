using DG.Tweening;
using TMPro;
using UnityEngine;

public class LabelIncreasing : MonoBehaviour
{
	public float OldValue;
	public float Value;
	/// <summary>
	/// -1 means "never set", so the first SetValue shows its value at once with no count-up.
	/// </summary>
	public float Current=-1;
	public float Lerp=-1;
    public TMPro.TextMeshPro label;

    // Use this for initialization
    void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if (Lerp>=0 && Lerp<1f)
		{
			// Lerp advances 2 per second, so each change counts up over 0.5 s.
			Lerp += Time.deltaTime*2f;
			Current = Mathf.SmoothStep(OldValue, Value, Lerp);
			label.text = ((int)Current).ToString();
		}
	}

	public void SetValue(float _value)
	{
		if (Current==-1)
		{
			Current = _value;
			label.text = ((int)Current).ToString();
		}
		
		// A new target during a count-up starts from the number shown now, not the old target.
		if (_value != Value)
		{
			Value = _value;
			OldValue = Current;
			Lerp = 0;
		}
	}
}
