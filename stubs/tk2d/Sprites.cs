// Replacement of 2D Toolkit (tk2d): sprites, sprite collections, text mesh; art is missing, so a sprite keeps its state (written from the game's calls).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A sprite of a collection: its name and bounds (center, size; zero, as no art exists).</summary>
public class tk2dSpriteDefinition
{
    public string name;
    public Vector3[] boundsData = { Vector3.zero, Vector3.zero };
}

/// <summary>A named set of sprites. Any name is accepted: an unknown one is added, so ids of equal names match.</summary>
public class tk2dSpriteCollectionData : UnityEngine.Object
{
    static tk2dSpriteCollectionData s_default;
    /// <summary>The collection of sprites given none.</summary>
    public static tk2dSpriteCollectionData Default => s_default ?? (s_default = new tk2dSpriteCollectionData { name = "Default" });

    public List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();

    public int GetSpriteIdByName(string spriteName)
    {
        int i = spriteDefinitions.FindIndex(d => d.name == spriteName);
        if (i >= 0) return i;
        spriteDefinitions.Add(new tk2dSpriteDefinition { name = spriteName });
        return spriteDefinitions.Count - 1;
    }

    internal tk2dSpriteDefinition Get(int id)
    {
        while (spriteDefinitions.Count <= id) spriteDefinitions.Add(new tk2dSpriteDefinition { name = "" });
        return spriteDefinitions[Math.Max(id, 0)];
    }
}

static class tk2dRenderers
{
    /// <summary>tk2d's meshes need a renderer on their object (sortingOrder, enabled).</summary>
    internal static Renderer Of(GameObject go)
    {
        var r = go.GetComponent<Renderer>();
        return r ? r : go.AddComponent<MeshRenderer>();
    }
}

public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] tk2dSpriteCollectionData collection;
    [SerializeField] int _spriteId;
    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;

    protected virtual void Awake() => tk2dRenderers.Of(gameObject);

    public tk2dSpriteCollectionData Collection => collection ? collection : tk2dSpriteCollectionData.Default;
    public int spriteId { get => _spriteId; set => _spriteId = value; }
    public tk2dSpriteDefinition CurrentSprite => Collection.Get(_spriteId);

    public bool SetSprite(string spriteName) { _spriteId = Collection.GetSpriteIdByName(spriteName); return true; }
    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        collection = newCollection;
        return SetSprite(spriteName);
    }

    public Color color { get => _color; set => _color = value; }
    public Vector3 scale { get => _scale; set => _scale = value; }
    /// <summary>Flipping mirrors the sprite's scale on that axis.</summary>
    public bool FlipX
    {
        get => _scale.x < 0;
        set => _scale = new Vector3(Mathf.Abs(_scale.x) * (value ? -1 : 1), _scale.y, _scale.z);
    }
    public int SortingOrder
    {
        get => tk2dRenderers.Of(gameObject).sortingOrder;
        set => tk2dRenderers.Of(gameObject).sortingOrder = value;
    }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField] Vector2 _dimensions = new Vector2(50, 50);
    public Vector2 dimensions { get => _dimensions; set => _dimensions = value; }
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    [SerializeField] Rect _clipRect = new Rect(0, 0, 1, 1);
    /// <summary>The shown part of the sprite, in 0..1 of its size.</summary>
    public Rect ClipRect { get => _clipRect; set => _clipRect = value; }
}

public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = "";

    void Awake() => tk2dRenderers.Of(gameObject);

    public string text { get => _text; set => _text = value ?? ""; }
}
