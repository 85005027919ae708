// Stand-in of Android.Net (Mono.Android): Uri (parse, file URIs, encoding). Android.Net.Http is imported but unused.
using System;
using System.Text;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new ArgumentNullException(nameof(uriString)));

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + Encode(file.AbsolutePath, "/"));

        public string Scheme { get { var i = text.IndexOf(':'); var s = text.IndexOfAny(new[] { '/', '?', '#' }); return i > 0 && (s < 0 || i < s) ? text.Substring(0, i) : null; } }

        /// <summary>
        /// A relative URI gives null, where Android returns its path; an opaque one such as
        /// mailto:a@b gives the text after the colon, where Android gives null.
        /// </summary>
        public string Path => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? Decode(u.AbsolutePath) : null;

        public override string ToString() => text;

        // As android.net.Uri.encode: everything but letters, digits, "_-!.~'()*" (and the allowed characters) is %-encoded as UTF-8.
        public static string Encode(string s) => Encode(s, null);

        public static string Encode(string s, string allow)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(s))
            {
                var c = (char)b;
                if (b < 128 && (char.IsLetterOrDigit(c) || "_-!.~'()*".IndexOf(c) >= 0 || (allow != null && allow.IndexOf(c) >= 0))) sb.Append(c);
                else sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        public static string Decode(string s) => s == null ? null : System.Uri.UnescapeDataString(s);

        public override bool Equals(object obj) => obj is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();
    }
}

namespace Android.Net.Http
{
    public sealed class SslError : Java.Lang.Object
    {
    }
}
