/*
 * Animates a pooled bird that flies to a token, carries it upward and then despawns both. EatToken
 * starts the tweens. From 1.7 s after spawn, Update detaches the token once and then pins it to
 * the bird's position every frame. Kill runs when the rise finishes.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class UseHammingBird : MonoBehaviour {

    public Token Token;
    public float TickCount;

    public bool PrecisaDesanexar;

    void Start()
    {
       

    }

    void Update()
    {
        TickCount += Time.deltaTime;
        if (TickCount> 1.7f) {

            if (PrecisaDesanexar) {
                Token.Desanexa();
                PrecisaDesanexar = false;
            }
            Token.transform.position = transform.position;

        }
    }

    public void OnSpawned()
    {
        TickCount = 0;
        PrecisaDesanexar = true;

    }

    public void EatToken(Vector3 _startPosition, Token _token)
    {
        Token = _token;
        gameObject.transform.position = _startPosition;

        tk2dSprite sprite=gameObject.GetComponent<tk2dSprite>();
        sprite.FlipX = _token.transform.position.x < gameObject.transform.position.x;


        Token.tokenSprite.GetComponent<Renderer>().sortingOrder = 1000;
        transform.DOMove(_token.transform.position, 1).SetEase(Ease.OutQuart);

        // Relative to the position at that moment and delayed 2 s from this call, so the 1-second
        // approach ends first.
        transform.DOMoveY(1000, 2).SetEase(Ease.InBack).SetRelative().SetDelay(2).OnComplete(Kill);
    }

    void Kill()
    {
        Token.tokenSprite.GetComponent<Renderer>().sortingOrder = 5;

        Token.Despawn();
        PoolManager.Pools["BoardItems"].Despawn(transform);
    }

}
