// Stand-in of the Unity engine: Texture, Texture2D, Sprite (image sizes only, no pixels drawn; not Unity's code).
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        protected int m_width, m_height;
        public int width => m_width;
        public int height => m_height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_width = width; m_height = height; }

        /// <summary>Reads the size of a PNG or JPEG image; other data leaves the texture unchanged and returns false.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                m_width = Be(data, 16, 4); m_height = Be(data, 20, 4);
                return true;
            }
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 9 < data.Length;)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte m = data[i + 1];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    { m_height = Be(data, i + 5, 2); m_width = Be(data, i + 7, 2); return true; }
                    if (m == 0xD8 || m == 0x01 || (m >= 0xD0 && m <= 0xD7) || m == 0xFF) { i += m == 0xFF ? 1 : 2; continue; }
                    i += 2 + Be(data, i + 2, 2);
                }
            }
            return false;
        }
        static int Be(byte[] d, int at, int n) { int v = 0; for (int k = 0; k < n; k++) v = (v << 8) | d[at + k]; return v; }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }
}
