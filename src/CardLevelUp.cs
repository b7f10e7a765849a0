/*
 * Shrinks a sprite's scale in steps of 0.01 on all three axes until its width fits within 184 and
 * then its height fits within 144.
 */
using UnityEngine;

public class CardLevelUp : MonoBehaviour {

    public tk2dSprite sprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void FitSprite()
    {
        // With a width of 200 from boundsData[1] at scale 1, about eight steps bring the scale
        // near 0.92, where 200 × scale reaches 184.
        while (sprite.CurrentSprite.boundsData[1].x * sprite.transform.localScale.x > 184)
        {
            sprite.transform.localScale = new Vector3(
                sprite.transform.localScale.x - 0.01f,
                sprite.transform.localScale.y - 0.01f,
                sprite.transform.localScale.z - 0.01f);
        }

        // This pass starts from the scale the width pass left, so it can only shrink further.
        while (sprite.CurrentSprite.boundsData[1].y * sprite.transform.localScale.y > 144)
        {
            sprite.transform.localScale = new Vector3(
                sprite.transform.localScale.x - 0.01f,
                sprite.transform.localScale.y - 0.01f,
                sprite.transform.localScale.z - 0.01f);
        }
    }
   
}
