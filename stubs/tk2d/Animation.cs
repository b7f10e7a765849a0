// Replacement of 2D Toolkit (tk2d): sprite animations played in the frame loop (written from the game's calls).
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, Once }

    public string name;
    public float fps = 30;
    /// <summary>The sprite name shown by each frame (null: the sprite is left as it is).</summary>
    public string[] frames = new string[0];
    public WrapMode wrapMode = WrapMode.Loop;
}

/// <summary>A library of clips, kept on a prefab (Resources.Load(path, typeof(tk2dSpriteAnimation)) returns this component).</summary>
public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    public tk2dSpriteAnimationClip GetClipByName(string clipName) => Array.Find(clips, c => c != null && c.name == clipName);
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    [SerializeField] tk2dSpriteAnimation library;
    [SerializeField] int defaultClipId;

    tk2dSpriteAnimationClip currentClip;
    float clipTime, clipFps = -1;
    bool playing;

    /// <summary>Called when a clip that plays once reaches its end.</summary>
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    public tk2dSpriteAnimation Library { get => library; set => library = value; }
    tk2dSpriteAnimationClip DefaultClip =>
        library != null && defaultClipId >= 0 && defaultClipId < library.clips.Length ? library.clips[defaultClipId] : null;
    public float ClipFps { get => clipFps > 0 ? clipFps : currentClip != null ? currentClip.fps : 0; set => clipFps = value; }

    public tk2dBaseSprite Sprite
    {
        get
        {
            var s = GetComponent<tk2dBaseSprite>();
            return s ? s : gameObject.AddComponent<tk2dSprite>();
        }
    }

    /// <summary>Plays the named clip of the library; without art an unknown name plays a blank one-second clip once.</summary>
    public void Play(string clipName)
    {
        clipFps = -1;
        Play((library != null ? library.GetClipByName(clipName) : null) ?? Placeholder(clipName));
    }

    /// <summary>Plays the current clip, or the default one, at the fps set by ClipFps if any.</summary>
    public void Play() => Play(currentClip ?? DefaultClip ?? Placeholder("default"));

    void Play(tk2dSpriteAnimationClip clip)
    {
        if (playing && currentClip != null && currentClip.name == clip.name) return; // already playing: no restart
        currentClip = clip;
        clipTime = 0;
        playing = true;
        ShowFrame(0);
    }

    static tk2dSpriteAnimationClip Placeholder(string clipName) =>
        new tk2dSpriteAnimationClip { name = clipName, frames = new string[30], wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };

    void ShowFrame(int i)
    {
        if (currentClip.frames.Length == 0) return;
        string f = currentClip.frames[Math.Min(i, currentClip.frames.Length - 1)];
        if (f != null) Sprite.SetSprite(f);
    }

    void LateUpdate()
    {
        if (!playing || currentClip == null) return;
        clipTime += Time.deltaTime * ClipFps;
        int n = currentClip.frames.Length;
        if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && clipTime >= n)
        {
            playing = false;
            ShowFrame(n - 1);
            AnimationCompleted?.Invoke(this, currentClip);
        }
        else if (n > 0) ShowFrame((int)clipTime % n);
    }
}
