/*
 * GemToInterface flies gem sprites from a board position to the interface's gem label. Spawn takes
 * one pooled prefab per whole unit of value and starts Animate on each one. The final shrink tween
 * calls Die, which despawns the gem and credits the gem objective and statistics. Helpers has no
 * members.
 */
using DG.Tweening;
using UnityEngine;

public class GemToInterface : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public static void Spawn(float _value, Vector3 position)
    {
        // The loop runs once per whole unit: 2.5 spawns two gems, and a value below 1 spawns none,
        // though the sound still plays.
        for (int x = 1; x <= _value; x++)
        {
            Transform t = PathologicalGames.PoolManager.Pools["BoardItems"].Spawn("prefab_gem", position, Quaternion.identity);
            t.GetComponent<GemToInterface>().Animate(position);
        }

        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_gem");
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame takes a fresh random angle scaled by frame time, which gives a jittery spin.
        this.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360) * (Time.deltaTime * 2f)));
    }

    public void Animate(Vector3 _startPosition)
    {
        this.transform.position = _startPosition;

        this.transform.DOMove(LevelInterface.instance.GemLabel.transform.position, 1f, false);
        this.transform.DOScale(new Vector3(2f, 2f, 2f), 0.5f).SetEase(DG.Tweening.Ease.OutSine);
        // The gem grows to 2 over 0.5 s and shrinks from 0.8 s, so Die runs at 1.3 s.
        this.transform.DOScale(Vector3.zero, 0.5f).SetEase(DG.Tweening.Ease.InSine).SetDelay(0.8f).OnComplete(Die);
    }

    void Die()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_gem");

        PathologicalGames.PoolManager.Pools["BoardItems"].Despawn(this.gameObject.transform);

        // Each gem counts once toward the gem objective and adds 10 to the gem rewards.
        Board.board.Objectives.Gem.QtdeCompleted++;
        Board.board.Statistics.RewardsGem += 10;
    }

}

public class Helpers
{
}
