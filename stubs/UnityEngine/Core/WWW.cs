// Stand-in of the Unity engine: WWW, reading file:// URLs and local paths at once (plain stand-in, not Unity's code).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
            var path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
            if (path.Contains("://")) error = "Cannot connect to destination host";
            else if (!File.Exists(path)) error = "Couldn't open file " + path;
            else bytes = File.ReadAllBytes(path);
        }

        public string url { get; }
        public string error { get; }
        public byte[] bytes { get; } = new byte[0];
        public bool isDone => true;
        public float progress => 1f;
        public string text => new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }
        public void Dispose() { }
    }
}
