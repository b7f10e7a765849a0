/*
 * Drives a tk2d character sprite: a direction name picks a walk, look or plant clip and a
 * horizontal flip, and an alpha is applied to the sprite and its shadow. ActiveAnimation and
 * Visible call AdjustiVisibility only when their value changes. FadeIn and FadeOut only set a
 * state, and Update advances it each frame, changing Alpha and reapplying it until the fade ends
 * and the state returns to Idle. Start collects children tagged MultipleAnimation and applies the
 * initial clip.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultipleAnimation : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Set it through ActiveAnimation at runtime so the clip is reapplied; a direct write takes
    /// effect only at the next AdjustiVisibility call.
    /// </summary>
    public string _activeAnimation;
    private bool _visible = true;
    private List<GameObject> Animations;
    public tk2dSpriteAnimator Animation;
    public tk2dSprite Shadow;
    /// <summary>
    /// Under Idle, Update leaves Alpha alone; FadeIn and FadeOut ramp it toward 1 or 0.
    /// </summary>
    public Visibility Visibility = Visibility.Idle;
    /// <summary>
    /// Alpha used while Visible is true; Update clamps it to 0 to 1 during fades.
    /// </summary>
    public float Alpha = 1f;
    #endregion

    #region Methods
    public string ActiveAnimation
    {
        get { return _activeAnimation; }
        set
        {
            if (value != _activeAnimation)
            {
                _activeAnimation = value;
                AdjustiVisibility();
            }
            _activeAnimation = value;
        }
    }

    public void FadeOut()
    {
        Visibility = Visibility.FadeOut;
    }

    public void FadeIn()
    {
        Visibility = Visibility.FadeIn;
    }

    /// <summary>
    /// Each action has only a down clip and an up clip; Left and Right reuse them with the sprite
    /// scale mirrored on x. A name matched by no case keeps the current clip and scale and only has
    /// its alpha reapplied.
    /// </summary>
    public void AdjustiVisibility()
    {
        switch (_activeAnimation)
        {
            case "Down":
                Animation.Play("walk_down");
                Animation.Sprite.scale = new Vector3(1, 1, 1);
                break;
            case "Left":
                Animation.Play("walk_down");
                Animation.Sprite.scale = new Vector3(-1, 1, 1);
                break;
            case "Up":
                Animation.Play("walk_up");
                Animation.Sprite.scale = new Vector3(1, 1, 1);
                break;
            case "Right":
                Animation.Play("walk_up");
                Animation.Sprite.scale = new Vector3(-1, 1, 1);
                break;
            //-------- Look ---------///
            case "Look_Down":
                Animation.Play("look_walk_down");
                Animation.Sprite.scale = new Vector3(1, 1, 1);
                break;
            case "Look_Left":
                Animation.Play("look_walk_down");
                Animation.Sprite.scale = new Vector3(-1, 1, 1);
                break;
            case "Look_Up":
                Animation.Play("look_walk_up");
                Animation.Sprite.scale = new Vector3(1, 1, 1);
                break;
            case "Look_Right":
                Animation.Play("look_walk_up");
                Animation.Sprite.scale = new Vector3(-1, 1, 1);
                break;
            //-------- Plant ---------///
            case "Plant_Down":
                Animation.Play("plant_down");
                Animation.Sprite.scale = new Vector3(-1, 1, 1);
                break;
            case "Plant_Left":
                Animation.Play("plant_down");
                Animation.Sprite.scale = new Vector3(1, 1, 1);
                break;
            case "Plant_Right":
                Animation.Play("plant_up");
                Animation.Sprite.scale = new Vector3(-1, 1, 1);
                break;
            case "Plant_Up":
                Animation.Play("plant_up");
                Animation.Sprite.scale = new Vector3(1, 1, 1);
                break;
        }

        // A character that is not Visible is drawn fully transparent, shadow included.
        var alpha = _visible ? Alpha : 0f;
        Animation.Sprite.color = new Color(Animation.Sprite.color.r, Animation.Sprite.color.g, Animation.Sprite.color.b, alpha);
        // The shadow takes the character sprite's red, green and blue, not its own, with the same
        // alpha.
        Shadow.color = new Color(Animation.Sprite.color.r, Animation.Sprite.color.g, Animation.Sprite.color.b, alpha);
    }

    public bool Visible
    {
        get { return _visible; }
        set
        {
            // An unchanged value skips AdjustiVisibility, so setting the same visibility again
            // does not replay the clip.
            if (value != _visible)
            {
                _visible = value;
                AdjustiVisibility();
            }
            else
                _visible = value;
        }
    }

    private void Start()
    {
        Animations = new List<GameObject>();
        foreach (Transform child in transform)
        {
            if (child.tag == "MultipleAnimation")
            {
                Animations.Add(child.gameObject);
            }
        }

        // Applies the clip set in the inspector; the setter would skip it because the value is
        // unchanged.
        AdjustiVisibility();
    }

    private void Update()
    {
        switch (Visibility)
        {
            case Visibility.FadeIn:

                // Rates per second: an object named Gardener(Clone) fades in over 1 second and out
                // over 0.5, and any other fades in over 4 and out over 2. Example: another
                // character at 60 fps gains 1/240 per frame and reaches 1 after 240 frames.
                if (name == "Gardener(Clone)")
                    Alpha = Mathf.Clamp(Alpha + Time.deltaTime, 0f, 1f);
                else
                    Alpha = Mathf.Clamp(Alpha + (Time.deltaTime / 4f), 0f, 1f);


                // At the end the state returns to Idle, so the AdjustiVisibility call below makes
                // the last alpha write of the fade.
                if (Alpha >= 1f)
                {
                    Visibility = Visibility.Idle;
                    Alpha = 1f;
                }

                // Called every frame of a fade, which also reapplies the clip for the current
                // ActiveAnimation.
                AdjustiVisibility();
                break;
            case Visibility.FadeOut:
                if (name == "Gardener(Clone)")
                    Alpha = Mathf.Clamp(Alpha - Time.deltaTime * 2f, 0f, 1f);
                else
                    Alpha = Mathf.Clamp(Alpha - (Time.deltaTime / 2f), 0f, 1f);

                if (Alpha <= 0f)
                {
                    Visibility = Visibility.Idle;
                    Alpha = 0f;
                }

                AdjustiVisibility();

                break;
        }
    }
    #endregion
}
