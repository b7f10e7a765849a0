/*
 * Throws a pooled sprite upward from its current spot, spinning and drifting sideways, fades it
 * out over five seconds and returns it to the pool. SetDestino must run before Update, since it
 * caches the sprite and draws the random drift, spin and peak height that Update uses.
 */
using PathologicalGames;
using UnityEngine;

public class SpecialTokenFound : MonoBehaviour
{
	float Accel;
	public LevelObjective Destino;
	public float Lerp;
	public Vector3 OriginalPosition;
	bool PullDown;
	float RandomPosition;
	float XRot;
	float YRot;
	tk2dSprite sprite;
	float YMax;
	
	// Use this for initialization
	void Start()
	{
	
	}
	
	public void Awake()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
		// At 0.2 per second the fade runs from opaque to clear in 5 s, and then Completed despawns
		// the object.
		Lerp += Time.deltaTime*.2f;
		
		sprite.color = Color.Lerp( new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 0), Lerp);
		
		if (Lerp>=1)
			Completed();
		
		this.transform.position = new Vector3(this.transform.position.x +(RandomPosition*(Time.deltaTime*5f)), this.transform.position.y + (Accel*Time.deltaTime), this.transform.position.z);
		
		this.transform.Rotate (XRot*Time.deltaTime, YRot*Time.deltaTime, 0);
		
		// Upward speed grows by 2200 per second until the object first passes YMax. Above YMax it
		// loses 2720 per second, and once back below YMax the speed stays fixed, so the object
		// falls at a steady rate.
		if (!PullDown)
			Accel += (550*Time.deltaTime)*4f;
		
		if (this.transform.position.y > YMax)
		{
			PullDown = true;
			Accel -= (680*Time.deltaTime)*4f;
		}
	}
	
	public void SetDestino(string _sprite)
	{
		OriginalPosition = this.gameObject.transform.position;
		sprite = this.gameObject.GetComponent<tk2dSprite>();
		sprite.SetSprite(_sprite);
		
		gameObject.transform.localScale = Vector3.one;
		Lerp = 0;
		RandomPosition = Random.Range(-40,40);
		XRot = Random.Range(-150, 150);
		YRot = Random.Range(-150, 150);
		PullDown = false;
		// The peak is 50 to 149 units above the start, because integer Random.Range excludes its
		// maximum; the drift likewise ranges from -40 to 39.
		YMax = this.transform.position.y + Random.Range (50,150);
		Accel = 0;
		// Calling Update at once applies the first step's movement and color immediately.
		Update();
	}
	
	void Completed()
	{
		PoolManager.Pools["BoardItems"].Despawn(this.transform);
	}
}
