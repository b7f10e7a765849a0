using System.Collections;
using UnityEngine;

/// <summary>
/// Script para atribuir efeito de pulso de cor a sprites.
/// </summary>
public class PulseSpriteColor : MonoBehaviour
{
    /// <summary>
    /// Cor que representa o pulso atual do sprite.
    /// </summary>
    public Color pulseColor;

    /// <summary>
    /// Indica se está havendo alguma alteração de escala no sprite.
    /// </summary>
    public bool isScaling = false;

    /// <summary>
    /// Representa a duração de tempo do efeito de pulso de cor no sprite.
    /// </summary>
    public float PulseGlowDuration = 1f;

    /// <summary>
    /// Representa a duração de tempo do efeito de pulso de escala ao clicar num sprite.
    /// </summary>
    public float PulseClickEffectDuration = .05f;

    /// <summary>
    /// Cor inicial usada na animação de pulso quando há a possibilidade de click num sprite.
    /// </summary>
    public Color freeStartColor = Color.white;

    /// <summary>
    /// Cor final usada na animação de pulso quando há a possibilidade de click num sprite.
    /// </summary>
    public Color freeEndColor = new Color(0.6f, 0.6f, 0.6f);

    /// <summary>
    /// Cor inicial usada na animação de pulso quando não há a possibilidade de click num sprite.
    /// </summary>
    public Color blockedStartColor = Color.white;

    /// <summary>
    /// Cor final usada na animação de pulso quando não há a possibilidade de click num sprite.
    /// </summary>
    public Color blockedEndColor = new Color(0.6f, 0.6f, 0.6f);

    /// <summary>
    /// Representa a escala original do sprite ao iniciar.
    /// </summary>
    public Vector3 OriginalScale;

    /// <summary>
    /// Representa uma referência para o sprite em questão.
    /// </summary>
    private BaseSprite sprite;

    /// <summary>
    /// Cor inicial que esta sendo usada na animação de pulso do sprite.
    /// </summary>
    private Color startColorAnim;

    /// <summary>
    /// Cor final que esta sendo usada na animação de pulso do sprite.
    /// </summary>
    private Color endColorAnim;

    /// <summary>
    /// Representa um contador utilizado para efetuar a animação de pulso de cor.
    /// </summary>
    private float pulseCounter = 0f;

    /// <summary>
    /// Ao iniciar a execução do script, pega a referência para o sprite
    /// que contem o script.
    /// </summary>
    public void Awake()
    {
        // Requires a BaseSprite on the same object; the scale and colour captured here are what
        // ResetScaleAndColor and PulseSprite restore.
        sprite = gameObject.GetComponent<BaseSprite>();
        OriginalScale = sprite.Runtime.myTK2DFrontSprite.scale;
        pulseColor = sprite.Runtime.myTK2DFrontSprite.color;

        startColorAnim = freeStartColor;
        endColorAnim = freeEndColor;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Reinicia a escala e a cor do sprite para os valores originais.
    /// </summary>
    public void ResetScaleAndColor()
    {
        // Guards against the call arriving before Awake has run or after the sprite has been
        // destroyed.
        if (sprite)
        {
            sprite.Runtime.myTK2DFrontSprite.scale = OriginalScale;
            sprite.Runtime.myTK2DFrontSprite.color = freeStartColor;
        }
    }

    /// <summary>
    /// Atualiza o pulso de cor do sprite em questão.
    /// </summary>
    public void UpdatePulse()
    {
        float MyAlpha;
        if (sprite.Runtime.Blocked)
        {
            startColorAnim = blockedStartColor;
            endColorAnim = blockedEndColor;
            MyAlpha = 0.8f;
        }
        else
        {
            startColorAnim = freeStartColor;
            endColorAnim = freeEndColor;
            MyAlpha = 0.8f;
        }

        // The counter runs from 0 to 2 once per 2 * PulseGlowDuration; the fold below turns it
        // into a 0 to 1 to 0 triangle. Example: 1.25 gives 0.75.
        pulseCounter += Time.deltaTime / PulseGlowDuration;
        if (pulseCounter >= 2f)
            pulseCounter = 0;
        pulseColor = Color.Lerp(startColorAnim, endColorAnim, (pulseCounter > 1f) ? 2f - pulseCounter : pulseCounter);
        // Both states currently use the same 0.8 alpha factor, applied on top of the lerped
        // colour's alpha.
        sprite.Runtime.myTK2DFrontSprite.color = new Color(pulseColor.r, pulseColor.g, pulseColor.b, pulseColor.a * MyAlpha);
    }

    /// <summary>
    /// Efeito de pulso de escala ao clicar num sprite.
    /// </summary>
    public IEnumerator PulseSprite()
    {
        // A second click during a running pulse is ignored rather than restarted, so OriginalScale
        // is never overwritten mid-pulse.
        if (isScaling)
            yield break;

        isScaling = true;
        var startTime = Time.time;

        // Grows to 110% over PulseClickEffectDuration, holds for 0.1 s, then shrinks back over the
        // same duration.
        while (Time.time - startTime < PulseClickEffectDuration)
        {
            var amount = (Time.time - startTime) / PulseClickEffectDuration;

            sprite.Runtime.myTK2DFrontSprite.scale = Vector3.Lerp(OriginalScale, OriginalScale * 1.1f, amount);

            yield return null;
        }

        // Snaps to the exact peak because the loop can end just short of amount 1.
        sprite.Runtime.myTK2DFrontSprite.scale = OriginalScale * 1.1f;
        yield return new WaitForSeconds(.1f);
        startTime = Time.time;

        while (Time.time - startTime < PulseClickEffectDuration)
        {
            var amount = (Time.time - startTime) / PulseClickEffectDuration;

            sprite.Runtime.myTK2DFrontSprite.scale = Vector3.Lerp(OriginalScale * 1.1f, OriginalScale, amount);

            yield return null;
        }

        // The shrink loop can end slightly above OriginalScale, so the sprite scale is set back to
        // it exactly.
        sprite.Runtime.myTK2DFrontSprite.scale = OriginalScale;
        transform.localScale = Vector3.one;
        isScaling = false;
        StopCoroutine("PulseSprite");
    }

    /// <summary>
    /// Inicia o efeito de pulso de escala no sprite, caso ele não tenha sido
    /// iniciado ainda. (Somente pode haver a efetivação do pulso de escala quando ele
    /// esta parado)
    /// </summary>
    public void Pulse()
    {
        StartCoroutine("PulseSprite");
    }

    /// <summary>
    /// Caso o sprite esteja tendo seu efeito de pulso de escala atribuido,
    /// o pulso de escala é interrompido.
    /// </summary>
    public void StopPulse()
    {
        // Pulse starts the coroutine by name, so it stops by name; a stopped pulse lets the next
        // one run.
        StopCoroutine("PulseSprite");
        isScaling = false;
    }
}
