/*
 * Pops up one objective icon on the level-completed screen. Show stores Total and Gold and scales
 * the icon in after a delay. When that tween ends, Magic starts the Count coroutine, which ramps
 * the displayed quantity from 0 to Total and then spawns a coin bonus from the icon's position.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using TMPro;

public class ObjectiveCompleted : MonoBehaviour
{
    public tk2dSprite spriteObjective;
    public TextMeshPro labelQtde;

    public int Total;
    public int Gold;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Show(string _sprite, float _delay, int _total, int _gold)
    {
        spriteObjective.SetSprite(_sprite);
        this.gameObject.transform.localScale = Vector3.zero;
        this.gameObject.SetActive(true);
        // Magic runs only when the bounce finishes, so counting starts after the delay plus 0.2
        // seconds.
        this.transform.DOScale(Vector3.one, 0.2f).SetDelay(_delay).SetEase(Ease.OutBounce).OnComplete(Magic);
        Total = _total;
        Gold = _gold;
        if (_sprite == "token_special_1")
            spriteObjective.scale = new Vector3(0.7f,0.7f,0.7f);
        else
            spriteObjective.scale = Vector3.one;
    }

    void Magic()
    {
        StartCoroutine("Count");
    }

    public IEnumerator Count()
    {
        var Value = 0f;
        var InitialGold = formLevelCompleted.instance.Gold;
        while (Value < 1f)
        {
            // Value grows by 2 per second, so the ramp takes about half a second; for example,
            // Total 12 at Value 0.5 shows " x6". The sound plays on every frame of the ramp.
            Value = Mathf.Clamp(Value + Time.deltaTime * 2f, 0, 1f);
            labelQtde.text = " x" + (int) (Total*Value);
            MasterAudio.PlaySound("sfx-results-number-increase");
            yield return null;
        }

        // Gem objectives pay Total times 10 as gems, so 12 gems give 120; every other sprite pays
        // the stored Gold as gold.
        if (spriteObjective.CurrentSprite.name == "gem")
        {
            CoinBonusLevelCompleted.Spawn((Total*10), this.transform.position, "gem");
        }
        else
        {
            CoinBonusLevelCompleted.Spawn(Gold, this.transform.position, "gold");
        }

    }

    public void Hide()
    {
        // Hide only shrinks the icon to zero scale; the object stays active.
        this.gameObject.transform.localScale = Vector3.zero;
    }
}
