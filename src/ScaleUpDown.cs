/*
 * Breathes an object's scale linearly between MinValue and MaxValue at Speed units per second,
 * writing to the tk2d sprite's scale when there is one and to the transform otherwise. UpDown 0
 * grows and 1 shrinks; only the x axis is tested, and reaching a bound snaps all three axes to it.
 */
using UnityEngine;
using PathologicalGames;

public class ScaleUpDown : MonoBehaviour {

    public tk2dSprite sprite;
    private int UpDown=0;
    public Vector3 Scale;

    public float MinValue = 0.9f;
    public float MaxValue = 1f;

    public bool Active = true;
    public float Speed = 1f;
   
    public bool PadraoMin = false;


    void Awake()
    {
       
        sprite = gameObject.GetComponent<tk2dSprite>();

        if (sprite !=null) {

            // The starting scale comes from here, so a non-uniform start moves every axis by the
            // same amount until the first bound makes it uniform.
            Scale = sprite.scale;
        }
        else {
            Scale = transform.localScale;
		}
    }

    void Update()
    {
           // When inactive, Scale is held at the resting value and the step below does not run.
           if (!Active) {
               if (PadraoMin)
               {
                   Scale = new Vector3(MinValue, MinValue, MinValue);
               }
               else {
                   Scale = new Vector3(MaxValue, MaxValue, MaxValue);
             }
           }
        else if (UpDown == 0)
        {
            // At Speed 1, a full swing from 0.9 to 1 takes 0.1 s.
            Scale = new Vector3(Scale.x + (Time.deltaTime * Speed), Scale.y + (Time.deltaTime * Speed), Scale.z + (Time.deltaTime * Speed));

            if (Scale.x > MaxValue)
            {
                Scale = new Vector3(MaxValue, MaxValue, MaxValue);

                UpDown = 1;
            }
        }
        else
        {
            Scale = new Vector3(Scale.x - (Time.deltaTime * Speed), Scale.y - (Time.deltaTime * Speed), Scale.z - (Time.deltaTime * Speed));

            if (Scale.x < MinValue)
            {
                Scale = new Vector3(MinValue, MinValue, MinValue);

                UpDown = 0;
            }
        }

        if (sprite != null) {

            sprite.scale = Scale;
        }else {
		    transform.localScale=Scale;
        }
       

    }
}
