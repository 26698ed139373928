// Stands in for Android.Views.LayoutInflater: builds view trees from the app's layout XML (framework widgets by tag, custom views and fragments by [Register] or type name).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static Dictionary<string, Type> types;

        readonly Context context;

        LayoutInflater(Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public static LayoutInflater FromContext(Context context)
        {
            return From(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            View view = Create(ActivityThread.Resources.Layout(resource));
            // The root is used only to attach here; Android also uses a non-null root that is not
            // attached to build the view's layout params from the XML.
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        View Create(XElement element)
        {
            if (element.Name.LocalName == "fragment")
            {
                return CreateFragment(element);
            }
            var attrs = new XmlAttributes(element);
            View view = Construct(Find(element.Name.LocalName, typeof(View)), attrs);
            view.Id = Id(element);
            Apply(view, attrs);
            foreach (XElement child in element.Elements())
            {
                ((ViewGroup)view).AddView(Create(child));
            }
            view.FinishInflateHook?.Invoke();
            return view;
        }

        /// <summary>Registered Java-side views (DoNotGenerateAcw) are made by the stand-in VM and wrapped; others run their (Context, IAttributeSet) constructor.</summary>
        View Construct(Type type, IAttributeSet attrs)
        {
            try
            {
                var register = type.GetCustomAttribute<RegisterAttribute>(false);
                ConstructorInfo peer = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
                if (register != null && register.DoNotGenerateAcw && peer != null)
                {
                    IntPtr handle = JNIEnv.NewJavaViewInstance(register.Name, context, attrs);
                    var view = (View)peer.Invoke(new object[] { handle, JniHandleOwnership.TransferLocalRef });
                    view.Context = context;
                    return view;
                }
                return (View)Activator.CreateInstance(type, context, attrs);
            }
            catch (TargetInvocationException e)
            {
                // The constructor's own exception is rethrown unwrapped; Android's inflater wraps
                // a failing view constructor's exception in an InflateException.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>A &lt;fragment class="…"/&gt;: the fragment is made, registered with the activity and asked for its view.</summary>
        View CreateFragment(XElement element)
        {
            string name = (string)element.Attribute("class") ?? (string)element.Attribute(AndroidNs + "name");
            var activity = context as FragmentActivity;
            if (activity == null)
            {
                throw new Java.Lang.Exception("android.view.InflateException: <fragment> " + name + " needs a FragmentActivity to inflate in");
            }
            var fragment = (Fragment)Activator.CreateInstance(Find(name, typeof(Fragment)));
            int id = Id(element);
            fragment.Attach(activity, id);
            // Android runs the fragment's attach and create callbacks before OnCreateView; this
            // stub calls OnCreateView alone.
            View view = fragment.OnCreateView(From(activity), null, null);
            if (view == null)
            {
                throw new Java.Lang.Exception("java.lang.IllegalStateException: Fragment " + name + " did not create a view.");
            }
            if (id != 0)
            {
                view.Id = id;
            }
            return view;
        }

        static int Id(XElement element)
        {
            string id = (string)element.Attribute(AndroidNs + "id");
            return id == null ? 0 : ActivityThread.Resources.IdOf(id);
        }

        void Apply(View view, XmlAttributes attrs)
        {
            string visibility = attrs["visibility"];
            if (visibility != null)
            {
                view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            }
            if (attrs["focusable"] == "false")
            {
                view.Focusable = false;
            }
            view.Hint = ActivityThread.Resources.Text(attrs["hint"]);
            string text = ActivityThread.Resources.Text(attrs["text"]);
            if (text != null && view is TextView textView)
            {
                textView.Text = text;
            }
            if (attrs["checked"] == "true" && view is CompoundButton button)
            {
                button.Checked = true;
            }
        }

        /// <summary>Finds a tag's class: a framework widget by its short name, else a [Register] name or a type name ignoring case.</summary>
        static Type Find(string tag, Type baseType)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                foreach (AssemblyName reference in ActivityThread.App.GetType().Assembly.GetReferencedAssemblies())
                {
                    Assembly.Load(reference);
                }
                foreach (Type type in AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).Where(t => t.IsClass && !t.IsAbstract && (typeof(View).IsAssignableFrom(t) || typeof(Fragment).IsAssignableFrom(t))))
                {
                    var register = type.GetCustomAttribute<RegisterAttribute>(false);
                    if (register != null)
                    {
                        types[register.Name.Replace('/', '.')] = type;
                    }
                    types[type.FullName] = type;
                    if (type.Assembly == typeof(View).Assembly && (type.Namespace == "Android.Widget" || type.Namespace == "Android.Webkit" || type.Namespace == "Android.Views"))
                    {
                        types[type.Name] = type;
                    }
                }
            }
            Type found;
            // Tags match ignoring case, and short names resolve only for Android.Widget,
            // Android.Webkit and Android.Views classes; Android matches class names exactly and
            // tries the android.widget, android.webkit and android.app prefixes before
            // android.view for names without a dot.
            if (!types.TryGetValue(tag, out found) || !baseType.IsAssignableFrom(found))
            {
                throw new Java.Lang.Exception("android.view.InflateException: Binary XML file: Error inflating class " + tag);
            }
            return found;
        }

        static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        sealed class XmlAttributes : Java.Lang.Object, IAttributeSet
        {
            readonly XElement element;

            public XmlAttributes(XElement element)
            {
                this.element = element;
            }

            public string this[string name]
            {
                get { return (string)element.Attribute(AndroidNs + name); }
            }
        }
    }
}
