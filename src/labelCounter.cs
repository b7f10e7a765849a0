/*
 * Label that shows a number, jumping to the first value assigned. After that it tweens over one
 * second from the previous value to each new one. The number is formatted through StringFormat, or
 * rounded up to an integer when StringFormat is empty.
 */
using UnityEngine;

using DG.Tweening;
using TMPro;



public class labelCounter : MonoBehaviour
{
    private bool Started = false;
    public string StringFormat;

    private float _oldvalue;
    private float _value;

    public TextMeshPro label;

    public float Value
    {
        set
        {
            _oldvalue = _value;
            _value = value;
            // The first assignment shows the value at once, without a tween.
            if (!Started)
            {
                Started = true;
                updatelabel(_value);
            }
            else
            {
                if (_oldvalue != _value)
                {
                    // The tween writes each step back into _value. A new assignment made mid-tween
                    // therefore starts its tween from the partly tweened number, not the old
                    // target.
                    DOTween.To(() => _oldvalue, x =>
                    {
                        _value = x;
                        updatelabel(x);
                    }, _value, 1).SetEase(Ease.InOutSine);
                }
            }
        }
    }

    void updatelabel(float _value)
    {
        // With an empty StringFormat the value is rounded up, so 2.1 shows as "3".
        if (StringFormat != string.Empty)
            label.text = string.Format(StringFormat, _value);
        else
            label.text = Mathf.CeilToInt(_value).ToString();
    }

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
