// Stand-in of the Unity engine: ParticleSystem (particle counts computed from emission rate and lifetime, nothing drawn; not Unity's code).
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float m_start = float.NaN, m_stop = float.PositiveInfinity; // Time.time of Play / Stop; NaN = not played

        public float duration { get; set; } = 1f;
        public bool loop { get; set; }
        public float startLifetime { get; set; } = 1f;
        public float emissionRate { get; set; } = 50f;
        public int maxParticles { get; set; } = 1000;
        public bool playOnAwake { get; set; } = true;

        /// <summary>Unity restarts a play-on-awake system each time its object becomes active; the engine loop calls this then.</summary>
        internal void OnEnable() { if (playOnAwake) { m_start = float.NaN; Play(false); } }

        float EmitEnd => Math.Min(loop ? float.PositiveInfinity : m_start + duration, m_stop);
        bool Emitting => !float.IsNaN(m_start) && Time.time < EmitEnd;

        /// <summary>Particles emitted during the last startLifetime seconds of the emission window.</summary>
        public int particleCount
        {
            get
            {
                if (float.IsNaN(m_start)) return 0;
                float now = Time.time, from = Math.Max(m_start, now - startLifetime), to = Math.Min(now, EmitEnd);
                return to <= from ? 0 : Math.Min(maxParticles, (int)Math.Ceiling((to - from) * emissionRate));
            }
        }

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            if (!Emitting) { m_start = Time.time; m_stop = float.PositiveInfinity; }
            if (withChildren) foreach (var c in Children()) c.Play(false);
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            if (Emitting) m_stop = Time.time;
            if (withChildren) foreach (var c in Children()) c.Stop(false);
        }
        public bool IsAlive(bool withChildren)
        {
            if (Emitting || particleCount > 0) return true;
            if (withChildren) foreach (var c in Children()) if (c.IsAlive(false)) return true;
            return false;
        }

        System.Collections.Generic.IEnumerable<ParticleSystem> Children()
        {
            foreach (var c in GetComponentsInChildren<ParticleSystem>(true)) if (c != this) yield return c;
        }
    }
}
