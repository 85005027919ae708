// Stand-in of the Xamarin resource id lookup (Resource.designer.cs): names <-> ids by reflection on the app's Resource class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Content.Res
{
    public static class ResourceIds
    {
        static readonly object gate = new object();
        static Assembly loadedFrom;
        // kind ("id", "layout", "string", "drawable", "mipmap", "color", "anim", "menu"...) -> name -> id
        static Dictionary<string, Dictionary<string, int>> byKind = new Dictionary<string, Dictionary<string, int>>();
        // kind -> id -> name
        static Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>();

        static readonly Dictionary<string, string> kindOfClass = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Animation", "anim" }, { "Animator", "animator" }, { "Attribute", "attr" }, { "Boolean", "bool" },
            { "Dimension", "dimen" }, { "Integer", "integer" }, { "Array", "array" }, { "Styleable", "styleable" },
        };

        // The kind as written in XML ("@anim/x") from a kind or a nested class name ("Animation").
        public static string Kind(string kindOrClass)
        {
            if (kindOfClass.TryGetValue(kindOrClass, out var k)) return k;
            return kindOrClass.ToLowerInvariant();
        }

        public static int IdOf(string kind, string name)
        {
            var map = Map(Kind(kind));
            return map != null && name != null && map.TryGetValue(name, out var id) ? id : 0;
        }

        // The name of an id: Resource.Id first, then any other kind.
        public static string NameOf(int id)
        {
            if (id == 0) return null;
            var n = NameOf("id", id);
            if (n != null) return n;
            Load();
            foreach (var kv in names)
                if (kv.Value.TryGetValue(id, out var name)) return name;
            return null;
        }

        public static string NameOf(string kind, int id)
        {
            Load();
            return names.TryGetValue(Kind(kind), out var m) && m.TryGetValue(id, out var n) ? n : null;
        }

        // "drawable/x" or "mipmap/x" for a drawable id (what an ImageView shows).
        public static string ImageNameOf(int id)
        {
            foreach (var kind in new[] { "drawable", "mipmap", "color" })
            {
                var n = NameOf(kind, id);
                if (n != null) return kind + "/" + n;
            }
            return NameOf(id);
        }

        static Dictionary<string, int> Map(string kind)
        {
            Load();
            return byKind.TryGetValue(kind, out var m) ? m : null;
        }

        // The app's Resource class: the top-level type named "Resource" in Host.AppAssembly
        // (or, when that is not set, in the first loaded assembly other than this one that has one).
        public static Type ResourceClass()
        {
            var asm = Android.App.Host.AppAssembly;
            if (asm != null) return FindResource(asm);
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a == typeof(ResourceIds).Assembly || a.IsDynamic) continue;
                var t = FindResource(a);
                if (t != null) return t;
            }
            return null;
        }

        static Type FindResource(Assembly asm)
        {
            Type[] types;
            try { types = asm.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            return types.Where(t => t.Name == "Resource" && !t.IsNested && t.GetNestedType("Id") != null)
                        .OrderBy(t => t.Namespace == asm.GetName().Name ? 0 : 1).FirstOrDefault();
        }

        static void Load()
        {
            lock (gate)
            {
                var type = ResourceClass();
                var asm = type?.Assembly;
                if (asm == loadedFrom && byKind.Count > 0) return;
                byKind = new Dictionary<string, Dictionary<string, int>>();
                names = new Dictionary<string, Dictionary<int, string>>();
                loadedFrom = asm;
                if (type == null) return;
                foreach (var nested in type.GetNestedTypes())
                {
                    var kind = Kind(nested.Name);
                    var map = new Dictionary<string, int>();
                    var rev = new Dictionary<int, string>();
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (f.FieldType != typeof(int)) continue;
                        int v = (int)f.GetValue(null);
                        map[f.Name] = v;
                        if (!rev.ContainsKey(v)) rev[v] = f.Name;
                    }
                    byKind[kind] = map;
                    names[kind] = rev;
                }
            }
        }
    }
}
