/*
 * Pulses the alpha of the tk2d sprite and clipped sprite on this object up and down between Min
 * and Max for as long as Duration allows. Update raises Value toward Max while Status is Indo and
 * lowers it toward Min otherwise, flipping Status at each bound. It then writes Value times
 * RuntimeMultiplier over 255 into each sprite's alpha. Play restarts the pulse from Min, rising,
 * with an optional time limit. Stop sets that limit to zero, so the next Update hides the
 * renderer.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using Assets.SevenUtils.SpriteUtilities;

[ExecuteInEditMode]
public class Glow : MonoBehaviour {

    /// <summary>
    /// Glow sprite com 255 alpha
    /// </summary>
    public float Min = 0;
    public float Max = 255;
    public float GlowTime = 1;
    public float RuntimeMultiplier = 1;

    public GlowStatus Status;

    public float Value;

    public float Duration=-1;

    tk2dSprite _sprite;
    tk2dClippedSprite _spriteclipped;

  
    void Start()
    {
       
        _sprite = gameObject.GetComponent<tk2dSprite>();
        _spriteclipped = gameObject.GetComponent<tk2dClippedSprite>();
        Value = Min;
        RuntimeMultiplier = 1;
    }

    void Update()
    {

       
        // A Duration of -1 pulses with no end and a positive value counts down; zero or any other
        // negative value only disables the renderer.
        if (Duration == -1 ||Duration > 0)
        {

            GetComponent<Renderer>().enabled=true;

            if (Duration> 0) {
                Duration = Mathf.Clamp(Duration - Time.deltaTime,0,Duration);
            }

            if (Status == GlowStatus.Indo)
            {
                // The step is 255 per half GlowTime, whatever Min and Max are: GlowTime 1 and a
                // 0.016 s frame move Value by 8.16.
                Value = Mathf.Clamp(Value + Time.deltaTime * 255 / (GlowTime / 2),Min,Max);
                if (Value == Max)
                {
                    Status = GlowStatus.Vindo;
                }
            }
            else
            {
                Value = Mathf.Clamp(Value - Time.deltaTime * 255 / (GlowTime / 2), Min, Max);
                if (Value == Min)
                {
                    Status = GlowStatus.Indo;
                }
            }

            if (_sprite != null) {
                _sprite.color = new Color(_sprite.color.r, _sprite.color.g, _sprite.color.b, Value * RuntimeMultiplier / 255f);
            }

            if (_spriteclipped != null)
            {
                _spriteclipped.color = new Color(_spriteclipped.color.r, _spriteclipped.color.g, _spriteclipped.color.b, Value * RuntimeMultiplier / 255f);
            }

        }
        else
        {
            GetComponent<Renderer>().enabled = false;
        }

    }

    public void Play(float _duration=-1)
    {

        Duration = _duration;

        Value = Min;
        Status = GlowStatus.Indo;
    }

    public void Stop()
    {
      
        Duration = 0;
    }
}
