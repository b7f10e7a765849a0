/*
 * Pulses a sprite's scale between 1 and 1.1 at one unit per second, so each grow or shrink half
 * takes 0.1 s.
 */
using UnityEngine;

public class TokenSelecionadoEffect : MonoBehaviour
{
	bool Aumenta;
	float scale;
	tk2dSprite sprite;
	
	// Use this for initialization
	void Start()
	{
		sprite = gameObject.GetComponent<tk2dSprite>();
		// Aumenta starts false, so the pulse first shrinks from this starting scale down to 1.
		scale = sprite.scale.x;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (Aumenta)
		{
			scale += (Time.deltaTime);
			if (scale > 1.1f)
			{
				scale = 1.1f;
				Aumenta = false;
			}
			sprite.scale = new Vector3( scale, scale, scale);
		}
		else
		{
			scale -= (Time.deltaTime);
			if (scale < 1f)
			{
				scale = 1f;
				Aumenta = true;
			}
			sprite.scale = new Vector3( scale, scale, scale);
		}
	}
}
