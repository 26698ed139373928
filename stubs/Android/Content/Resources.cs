// Stands in for Android.Content.Res: resources found through the app's Resource class and its embedded Resources/ files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Runtime;

namespace Android.Content.Res
{
    public sealed class Configuration : Java.Lang.Object
    {
    }

    public sealed class Resources : Java.Lang.Object
    {
        // Framework layouts behind Android.Resource.Layout: a single TextView.
        const string FrameworkTextItem = "<TextView />";

        readonly Assembly app;
        readonly Dictionary<int, KeyValuePair<string, string>> names = new Dictionary<int, KeyValuePair<string, string>>();
        readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        internal Resources(Assembly app)
        {
            this.app = app;
            var designer = app.GetCustomAttribute<ResourceDesignerAttribute>();
            if (designer == null)
            {
                throw new InvalidOperationException(app.GetName().Name + " has no [assembly: ResourceDesigner] attribute");
            }
            Index(app.GetType(designer.FullName, true), "");
            Index(typeof(Android.Resource), "android:");
            // Only files directly under Resources/values/ are read, so qualified folders such as
            // values-fr or values-sw600dp never apply, while Android picks among them by the
            // device's configuration.
            foreach (string name in app.GetManifestResourceNames().Where(n => n.StartsWith("Resources/values/", StringComparison.Ordinal)))
            {
                using (Stream stream = app.GetManifestResourceStream(name))
                {
                    foreach (XElement element in XDocument.Load(stream).Root.Elements())
                    {
                        string kind = element.Name.LocalName == "item" ? (string)element.Attribute("type") : element.Name.LocalName;
                        values[kind + "/" + (string)element.Attribute("name")] = Unescape(element.Value);
                    }
                }
            }
        }

        void Index(Type resourceClass, string prefix)
        {
            foreach (Type kind in resourceClass.GetNestedTypes())
            {
                foreach (FieldInfo field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    int id = (int)field.GetValue(null);
                    // The app's names keep their case (isTablet and IsTablet differ); the framework's are matched in lower case.
                    string key = prefix + kind.Name.ToLowerInvariant() + "/" + (prefix.Length > 0 ? field.Name.ToLowerInvariant() : field.Name);
                    names[id] = new KeyValuePair<string, string>(kind.Name, field.Name);
                    ids[key] = id;
                }
            }
        }

        static string Unescape(string text)
        {
            text = text.Trim();
            if (text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"')
            {
                text = text.Substring(1, text.Length - 2);
            }
            return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\\\", "\\");
        }

        /// <summary>The field name of a resource id ("ButtonSSO"), or null.</summary>
        internal string NameOf(int id)
        {
            KeyValuePair<string, string> entry;
            return names.TryGetValue(id, out entry) ? entry.Value : null;
        }

        /// <summary>Resolves "@+id/x", "@id/x", "@android:id/x", "@layout/x" and the like; 0 when unknown.</summary>
        internal int IdOf(string reference)
        {
            string key = reference.TrimStart('@', '+');
            int slash = key.IndexOf('/');
            bool framework = key.StartsWith("android:", StringComparison.Ordinal);
            key = key.Substring(0, slash).ToLowerInvariant() + "/" + (framework ? key.Substring(slash + 1).ToLowerInvariant() : key.Substring(slash + 1));
            int id;
            return ids.TryGetValue(key, out id) ? id : 0;
        }

        /// <summary>An attribute value: "@string/x" gives the string, anything else stays as written.</summary>
        internal string Text(string value)
        {
            return value != null && value.StartsWith("@string/", StringComparison.Ordinal) ? GetString(IdOf(value)) : value;
        }

        string Value(int id, string kind)
        {
            KeyValuePair<string, string> entry;
            string value;
            if (names.TryGetValue(id, out entry) && values.TryGetValue(kind + "/" + entry.Value, out value))
            {
                return value;
            }
            throw new Java.Lang.Exception("android.content.res.Resources$NotFoundException: " + kind + " resource ID #0x" + id.ToString("x"));
        }

        public string GetString(int id)
        {
            return Value(id, "string");
        }

        /// <summary>The IsTablet/isTablet bools follow the device's tablet setting; others come from values/*.xml.</summary>
        public bool GetBoolean(int id)
        {
            if (string.Equals(NameOf(id), "isTablet", StringComparison.OrdinalIgnoreCase))
            {
                return ActivityThread.Tablet;
            }
            return bool.Parse(Value(id, "bool"));
        }

        internal XElement Layout(int id)
        {
            if (id == Android.Resource.Layout.SimpleListItem1 || id == Android.Resource.Layout.SimpleDropDownItem1Line)
            {
                return XElement.Parse(FrameworkTextItem);
            }
            return XDocument.Load(Open(id, "Layout", "layout", ".xml")).Root;
        }

        /// <summary>Checks that a drawable exists, as the framework does when one is loaded.</summary>
        internal string DrawableName(int id)
        {
            // Only a .png file counts as the drawable here. Android also loads drawables from XML,
            // .jpg and .webp files, which throw NotFoundException in this stub.
            Open(id, "Drawable", "drawable", ".png").Dispose();
            return NameOf(id);
        }

        Stream Open(int id, string kind, string folder, string extension)
        {
            KeyValuePair<string, string> entry;
            // Resource file names are lower case for aapt; the Resource fields may keep the app's casing.
            string file = names.TryGetValue(id, out entry) && entry.Key == kind
                ? app.GetManifestResourceNames().FirstOrDefault(n => string.Equals(n, "Resources/" + folder + "/" + entry.Value + extension, StringComparison.OrdinalIgnoreCase))
                : null;
            Stream stream = file == null ? null : app.GetManifestResourceStream(file);
            if (stream == null)
            {
                throw new Java.Lang.Exception("android.content.res.Resources$NotFoundException: " + folder + " resource ID #0x" + id.ToString("x"));
            }
            return stream;
        }
    }
}
