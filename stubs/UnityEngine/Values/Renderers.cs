// Stand-in of the Unity engine: Renderer, MeshRenderer, SpriteRenderer (draw nothing; not Unity's code).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        /// <summary>True when enabled, active and inside the view of an enabled scene camera.</summary>
        public bool isVisible
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return false;
                foreach (var c in Camera.allCameras) if (c.Sees(transform.position, gameObject.layer)) return true;
                return false;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
