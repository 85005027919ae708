// Stand-in of what a phone's screen shows: the device prints a view tree as text (visible views, one a line, indented by depth).
using System;
using System.Linq;
using System.Text;
using Android.Content.Res;

namespace Android.Views
{
    public static class ScreenPrinter
    {
        // "TypeName #idName: text" for every shown view that has an id or a text; rows of lists under "[i]".
        public static string Print(View root)
        {
            var w = new Writer();
            w.Print(root, 0);
            return w.ToString();
        }

        // Text on one line: line breaks and runs of blanks become one space.
        public static string OneLine(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            var parts = s.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None)
                         .Select(p => p.Trim()).Where(p => p.Length > 0);
            return string.Join(" ", parts);
        }

        public sealed class Writer
        {
            readonly StringBuilder sb = new StringBuilder();

            public void Line(int depth, string text)
            {
                sb.Append(' ', depth * 2).Append(text).Append('\n');
            }

            public void Print(View v, int depth)
            {
                if (v == null || v.Visibility != ViewStates.Visible) return;
                var idName = v.IdName ?? (v.Id != View.NoId ? ResourceIds.NameOf("id", v.Id) : null);
                var text = OneLine(v.ScreenText());
                int inner = depth;
                if (idName != null || !string.IsNullOrEmpty(text) || v.AlwaysPrinted)
                {
                    var line = v.GetType().Name + (idName != null ? " #" + idName : "") +
                               (string.IsNullOrEmpty(text) ? "" : ": " + text);
                    Line(depth, line);
                    inner = depth + 1;
                }
                v.PrintContent(this, inner);
            }

            public override string ToString() => sb.ToString();
        }
    }
}
