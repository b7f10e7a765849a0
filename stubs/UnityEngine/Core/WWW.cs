// Stand-in of the Unity engine: WWW, reading file:// URLs and local paths at once (plain stand-in, not Unity's code).
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        readonly byte[] bytes = new byte[0]; // no data: other hosts' URLs, missing files

        public WWW(string url)
        {
            var path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
            if (!path.Contains("://") && File.Exists(path)) bytes = File.ReadAllBytes(path);
        }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }
    }
}
