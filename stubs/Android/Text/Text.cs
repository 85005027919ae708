// Stand-in of Android.Text, .Method and .Style (Mono.Android): Html.FromHtml gives the text a TextView shows; links are not followed.
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    public interface ISpanned { }

    class SpannedString : Java.Lang.Object, ISpanned
    {
        readonly string text;
        public SpannedString(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public static class Html
    {
        // The displayed text: blanks collapsed, <br> and block ends as line breaks, tags dropped, entities decoded.
        public static ISpanned FromHtml(string source)
        {
            var s = source ?? "";
            s = Regex.Replace(s, @"<(script|style)\b.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\s+", " ");
            s = Regex.Replace(s, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"</?(p|h[1-6])(\s[^>]*)?>", "\n\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"</?(div|li|ul|ol|blockquote)(\s[^>]*)?>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]*>", "");
            s = WebUtility.HtmlDecode(s);
            s = Regex.Replace(s, @" *\n *", "\n");
            s = Regex.Replace(s, @"\n{3,}", "\n\n");
            return new SpannedString(s.Trim());
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        static readonly LinkMovementMethod instance = new LinkMovementMethod();
        public static IMovementMethod Instance => instance;
    }
}

namespace Android.Text.Style
{
    // The namespace is imported by the app; nothing of it is called.
    public class StyleSpan : Java.Lang.Object { }
}
