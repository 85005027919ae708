// Stand-in of Android's resource table: finds layout/menu XML under Host.ResourceDir and reads values/*.xml (strings, colors).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Android.Content.Res
{
    public static class ResourceFiles
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        public static readonly XNamespace ToolsNs = "http://schemas.android.com/tools";

        static readonly object gate = new object();
        static readonly Dictionary<string, XDocument> docs = new Dictionary<string, XDocument>();
        static string valuesDir;
        static Dictionary<string, Dictionary<string, string>> values;

        public static string Dir
        {
            get
            {
                var d = Android.App.Host.ResourceDir;
                return string.IsNullOrEmpty(d) ? Path.Combine(AppContext.BaseDirectory, "Resources") : d;
            }
        }

        // The XML file of a resource id of the given kind ("layout", "menu", "anim"), e.g. layout/MainLogin.xml.
        public static XDocument Load(string kind, int id)
        {
            var name = ResourceIds.NameOf(kind, id);
            if (name == null)
                throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " is not a " + kind + " of the app's Resource class");
            return Load(kind, name);
        }

        public static XDocument Load(string kind, string name)
        {
            var path = Find(Path.Combine(Dir, kind), name);
            if (path == null)
                throw new Resources.NotFoundException("No " + kind + "/" + name + ".xml in " + Dir);
            lock (gate)
            {
                if (!docs.TryGetValue(path, out var doc))
                {
                    doc = XDocument.Load(path);
                    docs[path] = doc;
                }
                return doc;
            }
        }

        static string Find(string dir, string name)
        {
            if (!Directory.Exists(dir)) return null;
            foreach (var ext in new[] { ".xml", ".axml" })
            {
                var p = Path.Combine(dir, name + ext);
                if (File.Exists(p)) return p;
            }
            return Directory.GetFiles(dir).FirstOrDefault(f =>
                string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
        }

        // A value of values/*.xml: kind "string", "color", "dimen"...; references (@string/x) are followed.
        public static string Value(string kind, string name)
        {
            var all = Values();
            for (int depth = 0; depth < 10; depth++)
            {
                if (!all.TryGetValue(kind, out var m) || !m.TryGetValue(name, out var v)) return null;
                var r = ParseReference(v);
                if (r == null) return v;
                kind = r.Value.kind; name = r.Value.name;
            }
            return null;
        }

        // "@string/x", "@+id/x", "@android:string/x" -> (kind, name); null when not a reference.
        public static (string kind, string name, bool framework)? ParseReference(string s)
        {
            if (string.IsNullOrEmpty(s) || s[0] != '@' || s.Length < 3) return null;
            var body = s.Substring(1).TrimStart('+');
            bool framework = false;
            if (body.StartsWith("android:")) { framework = true; body = body.Substring(8); }
            int slash = body.IndexOf('/');
            if (slash <= 0) return null;
            return (body.Substring(0, slash), body.Substring(slash + 1), framework);
        }

        // The text an attribute shows: a literal, or the value of @string/x.
        public static string Text(string attr)
        {
            if (attr == null) return null;
            var r = ParseReference(attr);
            if (r == null) return Unescape(attr);
            // A framework reference such as @android:string/ok shows its bare name here, where
            // Android shows the framework's string.
            if (r.Value.framework) return r.Value.name;
            return Value(r.Value.kind, r.Value.name) ?? attr;
        }

        static Dictionary<string, Dictionary<string, string>> Values()
        {
            lock (gate)
            {
                var dir = Path.Combine(Dir, "values");
                if (values != null && valuesDir == dir) return values;
                var v = new Dictionary<string, Dictionary<string, string>>();
                if (Directory.Exists(dir))
                {
                    foreach (var file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                    {
                        XDocument doc;
                        // An unreadable file is skipped, where Android's build fails on it.
                        try { doc = XDocument.Load(file); } catch (Exception) { continue; }
                        foreach (var e in doc.Root?.Elements() ?? Enumerable.Empty<XElement>())
                        {
                            var name = (string)e.Attribute("name");
                            if (name == null) continue;
                            var kind = e.Name.LocalName == "item" ? ((string)e.Attribute("type") ?? "item") : e.Name.LocalName;
                            if (!v.TryGetValue(kind, out var m)) v[kind] = m = new Dictionary<string, string>();
                            // A name repeated, in one file or across files, keeps its last value,
                            // with files taken in ordinal order, where Android's build rejects
                            // duplicate resources.
                            m[name] = kind == "string" ? Unescape(StringContent(e)) : e.Value.Trim();
                        }
                    }
                }
                values = v;
                valuesDir = dir;
                return v;
            }
        }

        // A <string> may hold markup (<b>, <u>); its text is what shows.
        static string StringContent(XElement e) => string.Concat(e.DescendantNodes().OfType<XText>().Select(t => t.Value));

        // Android's string escapes: surrounding quotes, \' \" \n \t \@ \\, and whitespace collapsed outside quotes.
        public static string Unescape(string s)
        {
            if (s == null) return null;
            // Only quotes around the whole text are removed, and whitespace is never collapsed,
            // where Android drops every unescaped quote and collapses whitespace outside quotes.
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            else if (s.IndexOf('\\') < 0) return s;
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
