// Replacement of TextMesh Pro (TMPro.TextMeshPro): a label keeping its text, colour and visible-character count.
using System.Globalization;
using System.Text;
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int maxVisibleCharacters = 99999;

        public void SetText(string format, float arg0) { text = Format(format, arg0); }
        public void SetText(string format, float arg0, float arg1) { text = Format(format, arg0, arg1); }

        // TMP's rules: {i} prints argument i with no decimals, {i:d} with d decimals; any other
        // specifier after ':' is a .NET numeric format ({0:N0}); anything else is copied as is.
        public static string Format(string format, params float[] args)
        {
            if (format == null) return "";
            var sb = new StringBuilder();
            for (int i = 0; i < format.Length; i++)
            {
                int close = format[i] == '{' ? format.IndexOf('}', i) : -1;
                if (close > i + 1)
                {
                    string inner = format.Substring(i + 1, close - i - 1), spec = null;
                    int colon = inner.IndexOf(':');
                    if (colon >= 0) { spec = inner.Substring(colon + 1); inner = inner.Substring(0, colon); }
                    if (int.TryParse(inner, out int n) && n >= 0 && n < args.Length)
                    {
                        string f = string.IsNullOrEmpty(spec) ? "F0" : spec.Length == 1 && char.IsDigit(spec[0]) ? "F" + spec : spec;
                        sb.Append(args[n].ToString(f, CultureInfo.InvariantCulture));
                        i = close;
                        continue;
                    }
                }
                sb.Append(format[i]);
            }
            return sb.ToString();
        }
    }
}
