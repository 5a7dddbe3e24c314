// Stand-in for UnityEngine's AssetBundle: reads the mod's placeholder bundle, a text file naming each asset and the prefabs' objects, components and field values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> byPath = new Dictionary<string, AssetBundle>();
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        string path;

        public static AssetBundle LoadFromFile(string path)
        {
            var full = Path.GetFullPath(path);
            // Here a path that is already loaded returns the same bundle, while Unity refuses to
            // load a bundle that is still loaded, logs an error and returns null.
            if (byPath.TryGetValue(full, out var b)) return b;
            if (!File.Exists(full)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            b = Read(File.ReadAllText(full), Path.GetFileNameWithoutExtension(full));
            b.path = full;
            return byPath[full] = b;
        }

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name, Type type)
        {
            if (name == null || !assets.TryGetValue(name, out var o)) return null;
            if (type.IsInstanceOfType(o)) return o;
            return o is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }

        // The placeholder format (a bad line is reported and skipped): one directive a line, '#' starts a comment, tokens split on whitespace, "double quotes" keep spaces.
        static AssetBundle Read(string text, string bundleName)
        {
            var b = new AssetBundle { name = bundleName };
            GameObject root = null;
            var pending = new List<(string[] t, int line)>();
            void Finish()
            {
                foreach (var (t, line) in pending) Apply(root, t, line);
                pending.Clear();
                root = null;
            }
            var lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                var t = Tokenize(lines[i]);
                if (t.Length == 0) continue;
                try
                {
                    switch (t[0])
                    {
                        case "asset":
                            Finish();
                            b.assets[Unquote(t[1])] = BlankAsset.Make(FindType(t[2]), Unquote(t[1]));
                            break;
                        case "prefab":
                            Finish();
                            root = Host.CreatePrefab(Unquote(t[1]));
                            b.assets[root.name] = root;
                            break;
                        case "object": ObjectAt(root, Unquote(t[1])); break;
                        case "component": Deserialized(ObjectAt(root, Unquote(t[1])).AddComponent(FindType(t[2]))); break;
                        case "set": case "add": pending.Add((t, i + 1)); break;
                        default: throw new FormatException("unknown directive " + t[0]);
                    }
                }
                catch (Exception e) { Debug.LogError(bundleName + " line " + (i + 1) + ": " + e.Message); }
            }
            Finish();
            return b;
        }

        // As Unity loads a serialized component: its public array fields are empty, never null.
        static void Deserialized(Component c)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
        }

        static void Apply(GameObject root, string[] t, int line)
        {
            try
            {
                var go = ObjectAt(root, Unquote(t[1]));
                // "<FullTypeName>[n]" names the n-th component of that type on the object.
                int hash = t[2].IndexOf('['), nth = hash > 0 ? int.Parse(t[2].Substring(hash + 1).TrimEnd(']')) : 0;
                var type = FindType(hash > 0 ? t[2].Substring(0, hash) : t[2]);
                var target = type == typeof(GameObject) ? (object)go : nth > 0 ? go.GetComponents(type)[nth] : go.GetComponent(type) ?? go.AddComponent(type);
                // "a.b[n].c" reaches through member values (made when null) and list elements to the member set or added to.
                var path = t[3].Split('.');
                foreach (var step in path.Take(path.Length - 1))
                {
                    int bracket = step.IndexOf('[');
                    var through = Member(target.GetType(), bracket > 0 ? step.Substring(0, bracket) : step);
                    var value = through.Get(target);
                    if (value == null) through.Set(target, value = Activator.CreateInstance(through.Type, true));
                    target = bracket > 0 ? ((IList)value)[int.Parse(step.Substring(bracket + 1).TrimEnd(']'))] : value;
                }
                var member = Member(target.GetType(), path[path.Length - 1]);
                if (t[0] == "set") { member.Set(target, Convert(root, string.Join(" ", t.Skip(4)), member.Type, t.Skip(4).ToArray())); return; }
                var current = member.Get(target);
                var elementType = member.Type.IsArray ? member.Type.GetElementType() : member.Type.GetGenericArguments()[0];
                var element = Convert(root, t.Length > 4 ? t[4] : "", elementType, t.Skip(4).ToArray());
                if (member.Type.IsArray)
                {
                    var old = (Array)current ?? Array.CreateInstance(elementType, 0);
                    var arr = Array.CreateInstance(elementType, old.Length + 1);
                    Array.Copy(old, arr, old.Length);
                    arr.SetValue(element, old.Length);
                    member.Set(target, arr);
                }
                else
                {
                    if (current == null) member.Set(target, current = Activator.CreateInstance(member.Type));
                    ((IList)current).Add(element);
                }
            }
            catch (Exception e) { Debug.LogError("bundle line " + line + ": " + (e.InnerException ?? e).Message); }
        }

        class MemberRef
        {
            public Type Type; public Func<object, object> Get; public Action<object, object> Set;
        }

        static MemberRef Member(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                const BindingFlags f = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                var fi = t.GetField(name, f);
                if (fi != null) return new MemberRef { Type = fi.FieldType, Get = fi.GetValue, Set = fi.SetValue };
                var pi = t.GetProperty(name, f);
                if (pi != null && pi.GetIndexParameters().Length == 0)
                    return new MemberRef { Type = pi.PropertyType, Get = pi.GetValue, Set = (o, v) => (pi.SetMethod ?? throw new MissingMemberException(type.Name, name + " (read-only)")).Invoke(o, new[] { v }) };
            }
            throw new MissingMemberException(type.FullName, name);
        }

        // A value: number, true/false, enum name(s) joined by '|', "string", null, @path, x,y[,z[,w]] for vectors, colors and quaternions, or k=v k=v for a struct or class.
        static object Convert(GameObject root, string value, Type type, string[] tokens)
        {
            var under = Nullable.GetUnderlyingType(type);
            if (under != null) return value == "null" ? null : Convert(root, value, under, tokens);
            if (tokens.Length > 1 || (tokens.Length == 1 && IsPair(tokens[0]) && !IsSimple(type)))
            {
                var o = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
                foreach (var kv in tokens)
                {
                    int eq = kv.IndexOf('=');
                    var m = Member(type, kv.Substring(0, eq));
                    m.Set(o, Convert(root, kv.Substring(eq + 1), m.Type, new[] { kv.Substring(eq + 1) }));
                }
                return o;
            }
            if (value == "null") return null;
            value = Unquote(value);
            if (value.StartsWith("@") && type != typeof(string))
            {
                var go = ObjectAt(root, Unquote(value.Substring(1)), false) ?? throw new FormatException("no object at " + value);
                if (type == typeof(GameObject) || type == typeof(Object) || type == typeof(object)) return go;
                if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type) ?? throw new FormatException("no " + type.Name + " at " + value);
                throw new FormatException("cannot refer to " + type.Name);
            }
            if (type == typeof(string) || type == typeof(object)) return value;
            if (type.IsEnum) return Enum.Parse(type, value.Replace('|', ','), true);
            if (type == typeof(bool)) return bool.Parse(value);
            if (type.IsPrimitive || type == typeof(decimal)) return System.Convert.ChangeType(value.TrimEnd('f', 'F'), type, CultureInfo.InvariantCulture);
            var n = value.Split(',').Select(s => float.Parse(s.Trim().TrimEnd('f', 'F'), CultureInfo.InvariantCulture)).ToArray();
            float at(int i, float d) => i < n.Length ? n[i] : d;
            if (type == typeof(Vector2)) return new Vector2(at(0, 0), at(1, 0));
            if (type == typeof(Vector3)) return new Vector3(at(0, 0), at(1, 0), at(2, 0));
            if (type == typeof(Vector4)) return new Vector4(at(0, 0), at(1, 0), at(2, 0), at(3, 0));
            if (type == typeof(Color)) return new Color(at(0, 0), at(1, 0), at(2, 0), at(3, 1));
            if (type == typeof(Quaternion)) return new Quaternion(at(0, 0), at(1, 0), at(2, 0), at(3, 1));
            throw new FormatException("cannot read '" + value + "' as " + type.Name);
        }

        static bool IsPair(string token) => !token.StartsWith("\"") && !token.StartsWith("@") && token.IndexOf('=') > 0;
        static bool IsSimple(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string);

        // The object at a slash path under the root ('.' is the root); made with its parents when create is set.
        static GameObject ObjectAt(GameObject root, string path, bool create = true)
        {
            if (root == null) throw new FormatException("no prefab started");
            var cur = root.transform;
            if (path == "." || path == "") return root;
            foreach (var part in path.Split('/'))
            {
                if (part == "" || part == ".") continue;
                Transform next = null;
                for (int i = 0; i < cur.childCount && next == null; i++) if (cur.GetChild(i).name == part) next = cur.GetChild(i);
                if (next == null)
                {
                    if (!create) return null;
                    next = new GameObject(part).transform;
                    next.SetParent(cur, false);
                    Host.AsPrefab(root);
                }
                cur = next;
            }
            return cur.gameObject;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static Type FindType(string name)
        {
            name = Unquote(name);
            if (types.TryGetValue(name, out var t)) return t;
            foreach (var n in new[] { name, "UnityEngine." + name, "UnityEngine.UI." + name })
            {
                t = Type.GetType(n);
                if (t == null) foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) if ((t = a.GetType(n)) != null) break;
                if (t != null) return types[name] = t;
            }
            throw new TypeLoadException("type not found: " + name);
        }

        static string Unquote(string s) => s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;

        // Splits on whitespace outside quotes; quotes stay on the token so that values can tell "null" from null.
        static string[] Tokenize(string line)
        {
            var list = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            foreach (var c in line)
            {
                if (c == '"') { quoted = !quoted; sb.Append(c); any = true; }
                else if (!quoted && !any && c == '#') break; // a comment starts at a token's start; Type#n inside a token is kept
                else if (!quoted && char.IsWhiteSpace(c)) { if (any) list.Add(sb.ToString()); sb.Clear(); any = false; }
                else { sb.Append(c); any = true; }
            }
            if (any) list.Add(sb.ToString());
            return list.ToArray();
        }
    }
}
