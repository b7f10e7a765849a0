/*
 * XP_win drives pooled floating labels from GardenPool for XP gains and coin or gem spending. Each
 * spawn helper sets the text, speed and position. Update moves the label 100 × Speed units per
 * second and counts down TimeToDisappear. In the last second it fades the label and sprite, and it
 * despawns once the label alpha reaches zero. OnSpawned restores scale, timer and alpha on reuse.
 * SpawnXP also awards the XP.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;


public class XP_win : MonoBehaviour
{
    private TMPro.TextMeshPro labelAmmount;
    private tk2dSprite spriteXPup;
    public float TimeToDisappear = 2f;
    public float Speed = 1f;
    public static GameObject prefabXP_win;


    private float DefaultTimeToDesappear;


    void  Awake()
    {
        labelAmmount = gameObject.GetComponentInChildren<TMPro.TextMeshPro>();
        spriteXPup = gameObject.GetComponentInChildren<tk2dSprite>();
        // Captures the inspector value once, so each reuse restarts from it.
        DefaultTimeToDesappear = TimeToDisappear;
    }

    /// <summary>
    /// Runs when the pool hands the object out again, clearing scale, timer and alpha left from its
    /// last use.
    /// </summary>
    public void OnSpawned()
    {
        transform.localScale = Vector3.one;
        TimeToDisappear = DefaultTimeToDesappear;
        labelAmmount.color = new Color(labelAmmount.color.r, labelAmmount.color.g, labelAmmount.color.b, 1);
        spriteXPup.color = new Color(1f, 1f, 1f, 1);
    }

    void  Update()
    {
        TimeToDisappear -= Time.deltaTime;
        gameObject.transform.Translate(0, Time.deltaTime * 100 * Speed, 0);

        // Alpha drops by deltaTime per frame, so the label fades from 1 to 0 in about one second;
        // the sprite runs one frame's step ahead.
        if (TimeToDisappear <= 1f) {
            labelAmmount.color = new Color(labelAmmount.color.r, labelAmmount.color.g, labelAmmount.color.b, labelAmmount.color.a - Time.deltaTime);
            spriteXPup.color = new Color(1f, 1f, 1f, labelAmmount.color.a  - Time.deltaTime);
        }

        // Despawn depends on label alpha, not on the timer.
        if (labelAmmount.color.a <= 0f) {
            PoolManager.Pools ["GardenPool"].Despawn (gameObject.transform);
        }
        
    }

    public static void SpawnXP(Vector3 position, int ammount)
    {
        // At the maximum level nothing spawns and no XP is awarded.
        if (Main.main.player.XPLevel >= Main.MaxXPLevel)
            return;

        Transform xpToSpawn = PoolManager.Pools["GardenPool"].Spawn("XP_win") ;

        XP_win instance = xpToSpawn.GetComponent<XP_win>();
        instance.labelAmmount.text = "+ " + ammount;
        // Speed 3 rises 300 units per second.
        instance.Speed = 3f;
        xpToSpawn.position = position;

        Main.main.player.GanhouXP(ammount);
    }

    public static void SpawnCoin(Vector3 position, int ammount)
    {
        Transform xpToSpawn = PoolManager.Pools["GardenPool"].Spawn("Coin_use") ;

        XP_win instance = xpToSpawn.GetComponent<XP_win>();
        instance.labelAmmount.text = "- " + ammount;
        instance.Speed = 0.5f;
        xpToSpawn.position = position;
        // A coin lasts 2.5 s, 1.5 s before fading; it pops in at 0.2 s and shrinks from 1.5 s.
        instance.TimeToDisappear = 2.5f;
        instance.transform.localScale = Vector3.zero;
        instance.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutSine).SetDelay(0.2f);
        instance.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).SetDelay(1.5f);
    }

    public static void SpawnGem(Vector3 position, int ammount)
    {
        Transform xpToSpawn = PoolManager.Pools["GardenPool"].Spawn("Gem_use") ;

        XP_win instance = xpToSpawn.GetComponent<XP_win>();
        instance.labelAmmount.text = "- " + ammount;
        // Negative speed moves the gem label down; with TimeToDisappear 1 it fades from its first
        // frame.
        instance.Speed = -0.5f;
        xpToSpawn.position = position;
        instance.TimeToDisappear = 1f;
    }
}
