using UnityEngine;
using DG.Tweening;
using PathologicalGames;



/// <summary>
/// Bird power-up: the bird flies in from a random corner to a blocked token, waits 0.5 s, then
/// flies off and frees the token.
/// </summary>
public class Power2 : MonoBehaviour {
	public bool Morto;
	public float PauseTickCount;
	private Token Token;

	public tk2dSprite bird;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Morto && PauseTickCount>0)
		{
			PauseTickCount-=Time.deltaTime;
			// After arriving, the bird waits PauseTickCount before the token is freed and possibly
			// destroyed.
			if(PauseTickCount<=0)
			{
				// sair voando
				transform.DOMoveY(1000, 1.0f).SetRelative().SetEase(Ease.InBack).OnComplete(Kill);;
				// liberar o token
				this.Token.Blocked = false;

				if(this.Token.Anexasdoem!=null)
				{
					// The token is destroyed only when its attachment does not break on its own
					// and the token is not held in place; otherwise it is just unblocked.
					if(this.Token.Anexasdoem.QuebraSeTiverAlgo()==false && this.Token.CheckPreso()==false)
					{
						if(this.Token.Anexasdoem.TokenSpecial>0)
						{
							this.Token.Anexasdoem.KillSpecialToken();
						}
						this.Token.Mata(false);
					}
				}
			}
		}
	}

	void Kill() {
		PathologicalGames.PoolManager.Pools["BoardItems"].Despawn(this.transform);
	}


	public void UsePower(Vector3 _position, Token _token)
	{
		Token = _token;
		bird.color = Color.white;
		Morto = false;
		// Morto must be reset here because pooled birds are reused.
		PauseTickCount = 0.5f;
		// bloquear o token
		_token.Blocked = true;
		// The sprite faces toward the token side given by _position.
		if(_position.x >= _token.transform.position.x)
		{
			gameObject.transform.localScale = new Vector3(1f,1f,1f);
		}
		else
		{
			gameObject.transform.localScale = new Vector3(-1f,1f,1f);
		}

		// sorteia de que lado aparece
		int x;
		// Range(0,10) on ints gives 0 to 9, so each corner has an even chance.
		if(Random.Range(0,10)<5)
		{
			x = -1300;
		}
		else
		x = 1300;

		//sorteia y
		int y;
		if(Random.Range(0,10)<5)
		{
			y = -800;
		}
		else
		y = 800;

		// aparecer
		gameObject.transform.position = new Vector3(x,y,gameObject.transform.position.z);
		// voar até o token
		transform.DOMove(_token.transform.position,1.5f+Random.Range(0f,1.5f)).SetEase(Ease.InOutSine).OnComplete(KillToken);
		// quando chegar mata o token
	}

	public void KillToken()
	{
		Morto = true;
	}
}
