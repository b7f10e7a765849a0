// Stand-in of the Unity engine: Animator, AnimatorStateInfo (parameters kept, no controller: the state stays "Base.Idle"; not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int m_full;
        public int nameHash => m_full;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();

        public void SetInteger(string name, int value) => m_params[name] = value;

        /// <summary>No controller: every animator stays in the "Idle" state of its "Base" layer.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { m_full = StringToHash("Base.Idle") };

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
