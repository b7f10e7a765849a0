// Stand-in of the Unity engine: Camera (orthographic screen/world/viewport mapping, renders nothing; not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> s_all = new List<Camera>();
        float m_aspect = -1f;

        public Camera() { s_all.Add(this); }

        public bool orthographic = true; // only the orthographic projection is modelled
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public int cullingMask = -1;

        /// <summary>The first enabled, active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.activeInHierarchy) return c;
                }
                return null;
            }
        }

        /// <summary>Enabled cameras of active scene objects.</summary>
        public static Camera[] allCameras
        {
            get
            {
                s_all.RemoveAll(c => c == null);
                return s_all.FindAll(c => c.enabled && !c.go.isAsset && c.go.activeInHierarchy).ToArray();
            }
        }

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect { get => m_aspect > 0f ? m_aspect : (float)Screen.width / Screen.height; set => m_aspect = value; }
        public void ResetAspect() => m_aspect = -1f;

        // camera space: x right, y up, z forward (distance in front of the camera)
        Vector3 ToCamera(Vector3 world) => Quaternion.Inverse(transform.rotation) * (world - transform.position);
        Vector3 FromCamera(Vector3 local) => transform.position + transform.rotation * local;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = ToCamera(p);
            return new Vector3(l.x / (2f * orthographicSize * aspect) + 0.5f, l.y / (2f * orthographicSize) + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
            => FromCamera(new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z));
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));

        /// <summary>Whether a world point falls inside this camera's view (used by Renderer.isVisible).</summary>
        internal bool Sees(Vector3 p, int layer)
        {
            if ((cullingMask & (1 << layer)) == 0) return false;
            Vector3 v = WorldToViewportPoint(p);
            return v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f && v.z >= nearClipPlane && v.z <= farClipPlane;
        }
    }
}
