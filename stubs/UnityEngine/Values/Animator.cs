// Stand-in of the Unity engine: Animator, AnimatorStateInfo (parameters and the current state kept, no clips played; not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int m_full, m_short; internal float m_time;
        public int nameHash => m_full;
        public float normalizedTime => m_time;
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_full || h == m_short; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        string m_state = "Base.Idle"; // no controller: every animator starts in the "Idle" state of its "Base" layer
        float m_stateStart = float.NaN;

        public float speed { get; set; } = 1f;

        public void SetInteger(string name, int value) => m_params[name] = value;
        public void SetFloat(string name, float value) => m_params[name] = value;
        public void SetBool(string name, bool value) => m_params[name] = value;
        public void SetTrigger(string name) => m_params[name] = true;

        /// <summary>Enters a state: "Idle" is taken in the "Base" layer, "Layer.State" as given.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            m_state = stateName.Contains(".") ? stateName : "Base." + stateName;
            m_stateStart = Time.time - normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (float.IsNaN(m_stateStart)) m_stateStart = Time.time;
            return new AnimatorStateInfo
            {
                m_full = StringToHash(m_state), m_short = StringToHash(m_state.Substring(m_state.LastIndexOf('.') + 1)),
                m_time = (Time.time - m_stateStart) * speed, // clips last 1 s
            };
        }

        /// <summary>CRC-32 of the UTF-8 name, as Unity hashes state and parameter names.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }
    }
}
