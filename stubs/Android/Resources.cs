// Stand-in for Android's resource system and layout inflater: the app's Resource class and Resources/ XML, resolved by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android
{
    /// <summary>
    /// Stands in for Android's Manifest, android.R, the app's Resource class, resource values,
    /// layout inflation and assets by reading the app's Resource class through reflection and the
    /// XML under AppResources.Directory. Ids and names are loaded per kind on first use and cached
    /// under one lock; a layout is inflated by walking its XML, creating each view by reflection,
    /// applying the attributes handled here and recursing into children and includes.
    /// </summary>
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
            public const string Nfc = "android.permission.NFC";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
        }
    }

    // Framework resources (android.R).
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
        }
    }

    // The app's generated Resource class (found by reflection) and its Resources folder.
    public static class AppResources
    {
        static readonly object gate = new object();
        static Type resourceClass;
        static readonly Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>();
        static readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>();
        static Dictionary<string, string> values;
        static int nextId = 0x7f200000;

        static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
        {
            ["id"] = "Id", ["layout"] = "Layout", ["color"] = "Color", ["drawable"] = "Drawable", ["mipmap"] = "Mipmap",
            ["anim"] = "Animation", ["dimen"] = "Dimension", ["raw"] = "Raw", ["style"] = "Style", ["menu"] = "Menu",
            ["string"] = "String",
        };

        // The folder holding layout/, values/, menu/, anim/ ...; by default Resources beside the program.
        public static string Directory { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        // The app's Resource class; by default the type named Resource with a nested Id class in the app's assemblies.
        public static Type ResourceClass
        {
            get => resourceClass ??= AppDomain.CurrentDomain.GetAssemblies().Where(a => a != typeof(AppResources).Assembly)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            set { lock (gate) { resourceClass = value; names.Clear(); ids.Clear(); } }
        }

        internal static void Use(Assembly assembly)
        {
            if (resourceClass == null && assembly != typeof(AppResources).Assembly)
                resourceClass = assembly.GetExportedTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
        }

        static void Load(string kind)
        {
            if (names.ContainsKey(kind)) return;
            var byId = names[kind] = new Dictionary<int, string>();
            var byName = ids[kind] = new Dictionary<string, int>();
            foreach (var f in ResourceClass?.GetNestedType(kind)?.GetFields(BindingFlags.Public | BindingFlags.Static) ?? new FieldInfo[0])
            {
                if (f.FieldType != typeof(int)) continue;
                var id = (int)f.GetValue(null);
                byId.TryAdd(id, f.Name);
                byName[f.Name] = id;
            }
        }

        public static string Name(string kind, int id)
        {
            lock (gate)
            {
                Load(kind);
                return names[kind].TryGetValue(id, out var n) ? n : throw new Resources.NotFoundException($"Resource {kind} #0x{id:x}");
            }
        }

        public static string NameOrNumber(string kind, int id)
        {
            lock (gate)
            {
                Load(kind);
                return names[kind].TryGetValue(id, out var n) ? n : id.ToString();
            }
        }

        public static int Id(string kind, string name)
        {
            lock (gate)
            {
                Load(kind);
                if (ids[kind].TryGetValue(name, out var id)) return id;
                // A name only the XML declares gets an id of its own, as aapt would give it.
                id = nextId++;
                ids[kind][name] = id;
                names[kind][id] = name;
                return id;
            }
        }

        // "@+id/x", "@id/x", "@layout/x", "@android:id/home" ... to an id.
        public static int IdOf(string reference)
        {
            if (string.IsNullOrEmpty(reference)) return -1;
            // Only the home id is known among framework ids; any other @android:id/ reference
            // gives -1, whereas Android resolves every framework id.
            if (reference.StartsWith("@android:id/")) return reference == "@android:id/home" ? Android.Resource.Id.Home : -1;
            var parts = reference.TrimStart('@', '+').Split('/');
            return Id(kinds.TryGetValue(parts[0], out var kind) ? kind : parts[0], parts[1]);
        }

        static string FolderOf(string kind) => kinds.First(k => k.Value == kind).Key;

        public static XDocument TryXml(string folder, int id)
        {
            var path = Path.Combine(Directory, folder, Name(kinds[folder], id) + ".xml");
            return File.Exists(path) ? XDocument.Load(path) : null;
        }

        public static XDocument Xml(string folder, int id) =>
            TryXml(folder, id) ?? throw new Resources.NotFoundException($"No file {folder}/{Name(kinds[folder], id)}.xml in {Directory}");

        public static XDocument Xml(string folder, string name)
        {
            var path = Path.Combine(Directory, folder, name + ".xml");
            return File.Exists(path) ? XDocument.Load(path) : throw new Resources.NotFoundException($"No file {folder}/{name}.xml in {Directory}");
        }

        // values/*.xml as "type/name" -> text.
        static Dictionary<string, string> Values()
        {
            lock (gate)
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                var dir = Path.Combine(Directory, "values");
                if (System.IO.Directory.Exists(dir))
                    foreach (var file in System.IO.Directory.GetFiles(dir, "*.xml"))
                        foreach (var e in XDocument.Load(file).Root.Elements().Where(e => e.Attribute("name") != null))
                            values[(e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName) + "/" + (string)e.Attribute("name")] = e.Value.Trim();
                return values;
            }
        }

        public static string Value(string type, string name)
        {
            var v = Values().TryGetValue(type + "/" + name, out var s) ? s : throw new Resources.NotFoundException($"No {type} named {name}");
            return v.StartsWith("@") ? Value(v.Substring(1).Split('/')[0], v.Split('/')[1]) : v;
        }

        // A text attribute: a literal or @string/x.
        public static string Text(string value) =>
            value != null && value.StartsWith("@string/") ? Value("string", value.Substring(8)) : value;

        public static Color ParseColor(string value)
        {
            if (value.StartsWith("@color/")) value = Value("color", value.Substring(7));
            var hex = value.TrimStart('#');
            if (hex.Length <= 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            if (hex.Length == 6) hex = "ff" + hex;
            return new Color((int)uint.Parse(hex, NumberStyles.HexNumber));
        }

        public static Color Color(int id) => ParseColor(Value("color", Name("Color", id)));

        /// <summary>
        /// Units other than dp, dip and sp, such as pt, in or mm, give the bare number as pixels,
        /// whereas Android converts them. sp is scaled by Density alone, where Android uses the
        /// scaled density that includes the font scale.
        /// </summary>
        public static float Dimension(int id, DisplayMetrics metrics)
        {
            var v = Value("dimen", Name("Dimension", id));
            var unit = new string(v.SkipWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            var number = float.Parse(v.Substring(0, v.Length - unit.Length), CultureInfo.InvariantCulture);
            return unit == "dp" || unit == "dip" || unit == "sp" ? number * metrics.Density : number;
        }
    }

    // Builds views from layout XML.
    public static class LayoutXml
    {
        public static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static string Attr(XElement e, string name) => (string)e.Attribute(Android + name);

        public static View Inflate(Context context, int layout, ViewGroup root, bool attachToRoot)
        {
            var top = AppResources.Xml("layout", layout).Root;
            if (top.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(context, top, root);
                return root;
            }
            var view = Create(context, top, root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        static void AddChildren(Context context, XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                // The tag is skipped here, whereas Android's inflater gives focus to the enclosing
                // view.
                if (child.Name.LocalName == "requestFocus") continue;
                if (child.Name.LocalName != "include")
                {
                    parent.AddView(Create(context, child, parent));
                    continue;
                }
                var included = AppResources.Xml("layout", ((string)child.Attribute("layout")).Split('/')[1]).Root;
                if (included.Name.LocalName == "merge")
                {
                    AddChildren(context, included, parent);
                    continue;
                }
                var view = Create(context, included, parent);
                // Only id and visibility on the include tag override the included root; Android
                // also applies layout_width and layout_height given on the include.
                if (Attr(child, "id") != null) view.Id = AppResources.IdOf(Attr(child, "id"));
                if (Attr(child, "visibility") != null) view.Visibility = Visibility(Attr(child, "visibility"));
                parent.AddView(view);
            }
        }

        static View Create(Context context, XElement element, ViewGroup parent)
        {
            var type = TypeOf(element.Name.LocalName);
            var attrs = new XmlAttributeSet(element);
            var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            var view = ctor != null ? (View)ctor.Invoke(new object[] { context, attrs })
                : (View)Activator.CreateInstance(type, context);
            Apply(view, element, parent);
            if (view is ViewGroup group && !(view is AdapterView)) AddChildren(context, element, group);
            view.FinishInflate();
            return view;
        }

        static Type TypeOf(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out var known)) return known;
                var views = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                    .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract).ToList();
                Type type;
                if (!name.Contains('.'))
                    type = name == "view" ? typeof(View)
                        : views.FirstOrDefault(t => t.FullName == "Android.Widget." + name || t.FullName == "Android.Views." + name);
                else // androidx.appcompat.widget.Toolbar, or an app view by C# or Java-style (lower-case namespace) name
                    type = views.FirstOrDefault(t => string.Equals(t.FullName.Replace('+', '.'), name, StringComparison.OrdinalIgnoreCase));
                // An unknown tag throws InvalidOperationException here, where Android throws
                // InflateException.
                return types[name] = type ?? throw new InvalidOperationException($"Binary XML: error inflating class {name}");
            }
        }

        static ViewStates Visibility(string value) =>
            value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;

        static int Size(string value, Context context) => value switch
        {
            null => ViewGroup.LayoutParams.WrapContent,
            "match_parent" or "fill_parent" => ViewGroup.LayoutParams.MatchParent,
            "wrap_content" => ViewGroup.LayoutParams.WrapContent,
            _ when value.StartsWith("@dimen/") => (int)AppResources.Dimension(AppResources.IdOf(value), context.Resources.DisplayMetrics),
            _ when float.TryParse(new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()), NumberStyles.Float, CultureInfo.InvariantCulture, out var n)
                => (int)(n * (value.EndsWith("px") ? 1 : context.Resources.DisplayMetrics.Density)),
            _ => ViewGroup.LayoutParams.WrapContent, // theme attributes (?attr/...) are not resolved here
        };

        static void Apply(View view, XElement e, ViewGroup parent)
        {
            string a;
            if ((a = Attr(e, "id")) != null) view.Id = AppResources.IdOf(a);
            if ((a = Attr(e, "visibility")) != null) view.Visibility = Visibility(a);
            if ((a = Attr(e, "enabled")) != null) view.Enabled = a != "false";
            if ((a = Attr(e, "tag")) != null) view.Tag = new Java.Lang.String(AppResources.Text(a));
            if ((a = Attr(e, "background")) != null)
            {
                if (a.StartsWith("#") || a.StartsWith("@color/")) view.SetBackgroundColor(AppResources.ParseColor(a));
                else if (a.StartsWith("@")) view.SetBackgroundResource(AppResources.IdOf(a));
            }
            if (parent != null && (Attr(e, "layout_width") != null || Attr(e, "layout_height") != null))
            {
                var lp = parent.GenerateLayoutParams(Size(Attr(e, "layout_width"), view.Context), Size(Attr(e, "layout_height"), view.Context));
                if (lp is LinearLayout.LayoutParams ll && float.TryParse(Attr(e, "layout_weight"), NumberStyles.Float, CultureInfo.InvariantCulture, out var w)) ll.Weight = w;
                view.LayoutParameters = lp;
            }
            if (view is TextView text)
            {
                if ((a = Attr(e, "text")) != null) text.Text = AppResources.Text(a);
                if ((a = Attr(e, "hint")) != null) text.Hint = AppResources.Text(a);
                if ((a = Attr(e, "textColor")) != null && (a.StartsWith("#") || a.StartsWith("@color/"))) text.SetTextColor(AppResources.ParseColor(a));
                if ((a = Attr(e, "inputType")) != null) text.InputType = Text.InputTypesParser.Parse(a);
            }
            if (view is CompoundButton button && (a = Attr(e, "checked")) != null) button.Checked = a == "true";
            if (view is LinearLayout linear) linear.Orientation = Attr(e, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
            if (view is ImageView image && (a = Attr(e, "src")) != null && a.StartsWith("@")) image.SetImageResource(AppResources.IdOf(a));
        }
    }

    sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly List<XAttribute> attributes;
        public XmlAttributeSet(XElement element) { attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList(); }
        public int AttributeCount => attributes.Count;
        public string GetAttributeName(int index) => attributes[index].Name.LocalName;
        public string GetAttributeValue(int index) => attributes[index].Value;
        public string GetAttributeValue(string namespaceUri, string name) =>
            attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Color GetColor(int id) => AppResources.Color(id);
        public float GetDimension(int id) => AppResources.Dimension(id, DisplayMetrics);
        /// <summary>
        /// A name that does not exist gets a newly minted id through Id, unlike Android, whose
        /// getIdentifier returns 0 when no resource matches.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => AppResources.IdOf("@" + defType + "/" + name);

        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    public class AssetManager : Java.Lang.Object
    {
        // Assets beside the program in Assets/.
        public static string Directory { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "Assets");
        internal string PathOf(string name) => System.IO.Path.Combine(Directory, name);

        public AssetFileDescriptor OpenFd(string fileName)
        {
            var path = PathOf(fileName);
            if (!File.Exists(path)) throw new Java.IO.FileNotFoundException(fileName);
            return new AssetFileDescriptor(path);
        }
    }

    public class AssetFileDescriptor : Java.Lang.Object
    {
        internal AssetFileDescriptor(string path) { Path = path; }
        public string Path { get; }
    }
}
