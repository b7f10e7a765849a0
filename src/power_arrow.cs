/*
 * Moves a pooled arrow projectile across the board and clears tokens it touches. SpawnArrow takes
 * an instance from the "BoardItems" pool, turns it to face its direction and records its starting
 * tab. Update moves it in a straight line each frame. Ordinary tokens it passes are removed with
 * Mata(true) and the arrow keeps going. Blocking tokens make it spawn an explosion and return to
 * the pool. Once it leaves the screen, a one-second countdown returns it to the pool.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class power_arrow : MonoBehaviour
{
    /// <summary>
    /// Seconds until the arrow returns to the pool; 0 means no countdown is running.
    /// </summary>
    public float DieIn;

    public Direction Direction;

    /// <summary>
    /// Tab hit most recently, so the same tab is not processed again.
    /// </summary>
    public BoardTab LastTab;

    public float Speed = 300f;

    private void Start()
    {
    }
    
    private void Update()
    {
        if (DieIn > 0f)
        {
            DieIn -= Time.deltaTime;
            if (DieIn <= 0f)
            {
                PoolManager.Pools["BoardItems"].Despawn(transform);
            }
        }

        switch (Direction)
        {
            case Direction.Up:
                // Moves Speed units per second; 300 at 60 fps is 5 units a frame. z is forced to
                // 0.
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + Time.deltaTime * Speed, 0f);
                break;

            case Direction.Down:
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - Time.deltaTime * Speed, 0f);
                break;
            case Direction.Left:
                gameObject.transform.position = new Vector3(gameObject.transform.position.x - Time.deltaTime * Speed, gameObject.transform.position.y, 0f);
                break;

            case Direction.Right:
                gameObject.transform.position = new Vector3(gameObject.transform.position.x + Time.deltaTime * Speed, gameObject.transform.position.y, 0f);
                break;
        }
    }

    public static void SpawnArrow(Direction _dir, Vector3 _pos, BoardTab _tab)
    {
        // The pooled instance is reused as is, so every field that matters is set below.
        var arrow = PoolManager.Pools["BoardItems"].Spawn("power_arrow", _pos, Quaternion.identity).GetComponent<power_arrow>();
        
        switch (_dir)
        {
            case Direction.Up:
                arrow.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                

                break;

            case Direction.Down:
                // Rotation about z: Up 0, Down 180, Left 90 and Right -90 degrees.
                arrow.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 180f);


                break;

            case Direction.Left:
                arrow.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 90f);


                break;

            case Direction.Right:
                arrow.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, -90f);


                break;
        }

        // Starts with the spawning tab, so the token the arrow leaves from is skipped.
        arrow.LastTab = _tab;
        arrow.Direction = _dir;

    }

    public void OnTriggerEnter(Collider collision)
    {
        var token = collision.gameObject.GetComponent<Token>();

        if (token && LastTab != token.Anexasdoem)
        {
            // These types, and any token with a non-empty PresoPattern, stop the arrow instead of
            // being cleared.
            if ((token.Info.TipoToken == TipoToken.Earth) ||
                    (token.Info.TipoToken == TipoToken.EarthGem) ||
                    (token.Info.TipoToken == TipoToken.RollingRock) ||
                    (token.Info.TipoToken == TipoToken.Rock) ||
                    (token.Info.TipoToken == TipoToken.Butterfly) ||
                    (token.Info.TipoToken == TipoToken.Box) ||
                    (token.PresoPattern != string.Empty))
            {
                // A Butterfly returns here with no effect, so the arrow passes through it.
                if (token.Info.TipoToken != TipoToken.Butterfly)
                {
                    PoolManager.Pools["BoardItems"].Spawn("bomb_explode", token.transform.position, Quaternion.identity);

                    // When QuebraSeTiverAlgo returns true nothing more is done to the token;
                    // otherwise Mata(false) runs with lateral checks off.
                    if (token.Anexasdoem.QuebraSeTiverAlgo())
                    {
                    }
                    else
                    {
                        token.NeedCheckQuebraLaterais = false;
                        token.Mata(false);
                    }

                    // Despawns only if the pool still counts this arrow as spawned.
                    if (PoolManager.Pools["BoardItems"].IsSpawned(transform))
                    {
                        PoolManager.Pools["BoardItems"].Despawn(transform);
                    }
                }

                return;
            }
            // Ordinary token: the tab is recorded, the token is removed with Mata(true), and the
            // arrow keeps flying.
            LastTab = token.Anexasdoem;

            token.NeedCheckQuebraLaterais = false;
            token.Mata(true);
        }
    }

    public void OnBecameInvisible()
    {
        // Update returns the arrow to the pool one second after it leaves view.
        DieIn = 1f;
    }

    public void OnSpawned()
    {
        // Clears any countdown left over from the instance's previous use.
        DieIn = 0f;
    }
}
