/*
 * Fades a token's sprites in or out frame by frame, and maps each token type to a sprite name and
 * a PodeCair flag. TokenFadeInFadeOut is a small state machine: FadeIn or FadeOut sets Status and
 * resets progress, and Update must then be called every frame to advance the alpha. When a fade-in
 * ends it tells the board to check combinations. When a fade-out ends it runs the token's
 * BeforeDespawn and Despawn. TokenInfo.Configure picks a random sprite variant for EarthGem and
 * Rock, and records Bomb and HummingBird creation on the tutorial when one exists.
 */
using System;
using PathologicalGames;
using UnityEngine;

[Serializable]
public class TokenFadeInFadeOut
{
    /// <summary>
    /// Token whose three sprites are faded; fixed at construction.
    /// </summary>
    private readonly Token Token;

    public float Alpha;

    /// <summary>
    /// Progress from 0 toward 1, advanced by deltaTime divided by the fade time; with 0.2 s at 60
    /// fps that is about 12 frames.
    /// </summary>
    public float FadeStatus;

    public float FadeInTime = 0.2f;

    public float FadeOutTime = 0.2f;

    /// <summary>
    /// -1 means fading in, 1 fading out and 0 idle; any other value makes Update do nothing.
    /// </summary>
    public int Status;

    public TokenFadeInFadeOut(Token _token)
    {
        Token = _token;
    }

    public void Update()
    {
        switch (Status)
        {
            case -1:
                FadeStatus += Time.deltaTime / FadeInTime;
                // Progress still advances when Anexasdoem is null; only the colour update is
                // skipped.
                if (Token.Anexasdoem != null)
                {
                    // Mathf.Lerp clamps its t to 0..1, so an overshooting FadeStatus still yields
                    // alpha 1.
                    Alpha = Mathf.Lerp(0f, 1f, FadeStatus);
                    UpdateColors(Alpha);
                }
                if (FadeStatus >= 1f)
                {
                    Status = 0;
                    // Combinations are checked only after a timed fade-in finishes, not after an
                    // instant one.
                    Board.board.NeedCheckCombinations=true;
                }

                break;
            case 1:
                FadeStatus += Time.deltaTime/FadeOutTime;
                if (Token.Anexasdoem != null)
                {
                    // Inverted ramp: FadeStatus 0.25 gives alpha 0.75, and overshoot clamps to 0.
                    Alpha = 1f - Mathf.Lerp(0f, 1f, FadeStatus);
                    UpdateColors(Alpha);
                }
                if (FadeStatus >= 1f)
                {
                    // Status is cleared before despawning, so Fading reports false from here on.
                    Status = 0;
                    Token.BeforeDespawn(true, Token.NeedCheckQuebraLaterais, true);
                    Token.Despawn();
                }

                break;
        }
    }

    public void UpdateColors(float _alpha)
    {
        // Keeps the token sprite's RGB and replaces only its alpha; the other two sprites then
        // copy this full colour.
        Token.tokenSprite.color = new Color(Token.tokenSprite.color.r, Token.tokenSprite.color.g, Token.tokenSprite.color.b, _alpha);
        Token.PresoSprite.color = Token.tokenSprite.color;
        Token.ButterflyAnimation.GetComponent<tk2dSprite>().color = Token.tokenSprite.color;

    }

    public void FadeIn(bool DeUmaVez = false)
    {
        Status = -1;
        FadeStatus = 0f;

        // DeUmaVez jumps straight to the end alpha and leaves Status idle, skipping the
        // end-of-fade actions that Update would run.
        if (DeUmaVez)
        {
            Status = 0;
            UpdateColors(1f);
         
        }
    }

    public void FadeOut(bool DeUmaVez = false)
    {
        Status = 1;
        FadeStatus = 0f;

        if (DeUmaVez)
        {
            Status = 0;
            UpdateColors(0f);

        }
    }

    public bool Fading()
    {
        return Status != 0;
    }
}

[Serializable]
public class TokenInfo
{
    public TipoToken TipoToken;

    /// <summary>
    /// False for Earth, EarthGem, Box, Rock and Weed; true for all other handled types.
    /// </summary>
    public bool PodeCair = true;

    /// <summary>
    /// Empty for a plain Token; otherwise the sprite name for the special type.
    /// </summary>
    public string TokenSprite;

    public void Configure(TipoToken _tipo)
    {
        TipoToken = _tipo;
        switch (_tipo)
        {
            case TipoToken.Token:
                PodeCair = true;
                TokenSprite = string.Empty;
                break;

            case TipoToken.Bomb:
                PodeCair = true;
                TokenSprite = "special_bomb";
				if ( LevelTutorial.instance )
				{
					LevelTutorial.instance.GerouBomb = true;
				}
				break;

            case TipoToken.HummingBird:
                PodeCair = true;
                TokenSprite = "bat00";
				if ( LevelTutorial.instance )
				{
					LevelTutorial.instance.GerouBat = true;
				}
				break;

            case TipoToken.SuperBomb:
                PodeCair = true;
                TokenSprite = "superbomb";
                break;

            case TipoToken.Butterfly:
                PodeCair = true;
                TokenSprite = "bubble";
                break;

            case TipoToken.Earth:
                PodeCair = false;
                TokenSprite = "earth1";
                break;

            case TipoToken.EarthGem:
                PodeCair = false;
                // Random.Range with ints excludes the max, so this yields 1, 2 or 3, each equally
                // likely.
                var i = UnityEngine.Random.Range(1, 4);
                if (i == 1)
                {
                    TokenSprite = "earth_gem1a";
                }
                else if (i == 2)
                {
                    TokenSprite = "earth_gem1b";
                }
                else
                {
                    TokenSprite = "earth_gem1c";
                }
                break;

            case TipoToken.Box:
                PodeCair = false;
                TokenSprite = "box1";
                break;

            case TipoToken.Rock:
                PodeCair = false;
                var r = UnityEngine.Random.Range(1, 4);

                if (r == 1)
                {
                    TokenSprite = "rock1";
                }
                else if (r == 2)
                {
                    TokenSprite = "rock2";
                }
                else
                {
                    TokenSprite = "rock3";
                }

                break;

            case TipoToken.RollingRock:
                PodeCair = true;
                TokenSprite = "rolling_rock";
                break;

            case TipoToken.Weed:
                PodeCair = false;
                TokenSprite = "weed07";
                break;

            default:
                // Any type without a case here throws.
                throw new ArgumentOutOfRangeException("_tipo");
        }
    }
}
