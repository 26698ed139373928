// Stands in for the Android system around the app: the UI thread, the activity stack and lifecycle, permission prompts, device settings and the device's output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    internal enum LifeState
    {
        Initial,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }

    internal sealed class ProcessEndedException : Exception
    {
        public ProcessEndedException(string reason) : base(reason)
        {
        }
    }

    internal static class ActivityThread
    {
        static readonly object printGate = new object();
        static readonly List<(Activity Activity, string[] Permissions, int RequestCode)> asks = new List<(Activity Activity, string[] Permissions, int RequestCode)>();
        static Activity announced;

        internal static Action<string> Output;
        internal static bool Tablet;
        internal static bool DeviceTurned;
        internal static string DataFolder;
        internal static Application App;
        internal static Resources Resources;
        internal static bool Dead;
        internal static bool KeyboardShown;
        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static readonly HashSet<string> Granted = new HashSet<string>();

        internal static Activity Top
        {
            get { return Stack.LastOrDefault(); }
        }

        internal static float Density
        {
            // Each kind of device has one fixed density here, 3 for the phone and 2 for the
            // tablet, while real devices report whatever their own screens have.
            get { return Tablet ? 2f : 3f; }
        }

        /// <summary>Phone 1080x1920 upright, tablet 1920x1200 landscape until turned; a fixed requested orientation wins over the device's.</summary>
        internal static Size Screen(ScreenOrientation requested)
        {
            int shortSide = Tablet ? 1200 : 1080;
            const int longSide = 1920;
            bool landscape = requested == ScreenOrientation.Landscape
                || (requested != ScreenOrientation.Portrait && Tablet != DeviceTurned);
            return landscape ? new Size(longSide, shortSide) : new Size(shortSide, longSide);
        }

        internal static void Print(string line)
        {
            lock (printGate)
            {
                Output?.Invoke(line);
            }
        }

        /// <summary>Starts the UI thread, creates the app's Application and opens its launcher activity.</summary>
        internal static void Boot(Assembly app)
        {
            Looper.StartMain(Uncaught).Post(() =>
            {
                Resources = new Resources(app);
                Type applicationType = app.GetTypes().Single(t => t.IsSubclassOf(typeof(Application)) && t.IsDefined(typeof(ApplicationAttribute)));
                App = (Application)Activator.CreateInstance(applicationType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                App.OnCreate();
                Type launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                Launch(new Intent(App, launcher));
            }, 0);
        }

        internal static void StartActivity(Intent intent)
        {
            Looper.MainLooper.Post(() => Launch(intent), 0);
        }

        static void Launch(Intent intent)
        {
            Activity previous = Top;
            if (previous != null)
            {
                Bring(previous, LifeState.Paused);
            }
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Stack.Add(activity);
            Bring(activity, LifeState.Resumed);
            Announce();
            if (previous != null && Stack.Contains(previous))
            {
                Bring(previous, LifeState.Stopped);
                if (previous.Attribute.NoHistory)
                {
                    Remove(previous);
                }
            }
        }

        internal static void Finish(Activity activity)
        {
            Looper.MainLooper.Post(() =>
            {
                if (activity != Top)
                {
                    Remove(activity);
                    return;
                }
                Bring(activity, LifeState.Paused);
                Stack.Remove(activity);
                if (Top != null)
                {
                    Bring(Top, LifeState.Resumed);
                }
                Announce();
                Bring(activity, LifeState.Destroyed);
            }, 0);
        }

        static void Remove(Activity activity)
        {
            Bring(activity, LifeState.Destroyed);
            Stack.Remove(activity);
        }

        /// <summary>Walks an activity through the lifecycle callbacks up to Resumed or down to Paused, Stopped or Destroyed.</summary>
        static void Bring(Activity activity, LifeState target)
        {
            while (activity.State != target)
            {
                LifeState state = activity.State;
                if (target == LifeState.Resumed)
                {
                    if (state == LifeState.Initial)
                    {
                        activity.Perform(LifeState.Created);
                    }
                    else
                    {
                        activity.Perform(state == LifeState.Created || state == LifeState.Stopped ? LifeState.Started : LifeState.Resumed);
                    }
                }
                else if (state == LifeState.Resumed)
                {
                    activity.Perform(LifeState.Paused);
                }
                else if ((state == LifeState.Paused || state == LifeState.Started) && target != LifeState.Paused)
                {
                    activity.Perform(LifeState.Stopped);
                }
                else if (target == LifeState.Destroyed)
                {
                    activity.Perform(LifeState.Destroyed);
                }
                else
                {
                    break;
                }
            }
        }

        static void Announce()
        {
            if (Top != announced)
            {
                announced = Top;
                Print(Top == null ? "home screen: no activity open" : "activity: " + Top.GetType().Name);
            }
        }

        /// <summary>The device was turned: the top activity gets OnConfigurationChanged if it handles ScreenSize, else it is recreated.</summary>
        internal static void Rotate()
        {
            DeviceTurned = !DeviceTurned;
            Activity activity = Top;
            if (activity == null)
            {
                return;
            }
            Size size = activity.WindowSize;
            Print("configuration changed: " + size.Width + "x" + size.Height);
            // The requested orientation is not checked here, so an activity fixed to portrait or
            // landscape is still told of the change or recreated. Android leaves such an
            // activity's configuration as it is when the device turns.
            if ((activity.Attribute.ConfigurationChanges & ConfigChanges.ScreenSize) != 0)
            {
                activity.PerformConfigurationChanged(new Configuration());
                return;
            }
            Remove(activity);
            Launch(activity.Intent);
        }

        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var ask = (activity, permissions, requestCode);
            if (permissions.All(Granted.Contains))
            {
                Looper.MainLooper.Post(() => Deliver(ask), 0);
                return;
            }
            asks.Add(ask);
            if (asks.Count == 1)
            {
                Looper.MainLooper.Post(ShowAsk, 0);
            }
        }

        /// <summary>The system's permission prompt is an activity of its own: the asking activity pauses under it.</summary>
        static void ShowAsk()
        {
            Print("permission request: " + PendingAsk + " (allow / deny)");
            if (asks[0].Activity.State == LifeState.Resumed)
            {
                Bring(asks[0].Activity, LifeState.Paused);
            }
        }

        internal static string PendingAsk
        {
            get { return asks.Count == 0 ? null : string.Join(", ", asks[0].Permissions.Where(p => !Granted.Contains(p))); }
        }

        internal static bool Answer(bool allow)
        {
            if (asks.Count == 0)
            {
                return false;
            }
            var ask = asks[0];
            asks.RemoveAt(0);
            if (allow)
            {
                // One answer grants or denies every permission in the request together. Android
                // asks about each permission or permission group in turn, so a real request can
                // come back partly granted.
                Granted.UnionWith(ask.Permissions);
            }
            Deliver(ask);
            if (asks.Count > 0)
            {
                ShowAsk();
            }
            else if (Top != null && Top.State == LifeState.Paused)
            {
                Bring(Top, LifeState.Resumed);
            }
            return true;
        }

        static void Deliver((Activity Activity, string[] Permissions, int RequestCode) ask)
        {
            if (ask.Activity.State != LifeState.Destroyed)
            {
                Permission[] results = ask.Permissions.Select(p => Granted.Contains(p) ? Permission.Granted : Permission.Denied).ToArray();
                ask.Activity.OnRequestPermissionsResult(ask.RequestCode, ask.Permissions, results);
            }
        }

        /// <summary>Views attached to a window may only be touched on the UI thread, as ViewRootImpl insists.</summary>
        internal static void CheckThread(string what)
        {
            Looper main = Looper.MainLooper;
            if (main != null && Thread.CurrentThread != main.Thread)
            {
                Print("error: " + what + " touched off the UI thread");
                throw new Java.Lang.Exception("android.view.ViewRootImpl$CalledFromWrongThreadException: Only the original thread that created a view hierarchy can touch its views.");
            }
        }

        internal static void Kill(string reason)
        {
            if (!Dead)
            {
                Dead = true;
                Print("process ended: " + reason);
                Looper.MainLooper?.Quit();
            }
            throw new ProcessEndedException(reason);
        }

        /// <summary>What the UI thread did not catch goes to AndroidEnvironment's handlers, then ends the app.</summary>
        static void Uncaught(Exception exception)
        {
            while (exception is TargetInvocationException && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
            if (Dead || exception is ProcessEndedException)
            {
                return;
            }
            try
            {
                AndroidEnvironment.Raise(exception);
            }
            catch (Exception handlerFailure)
            {
                Print("error: the unhandled-exception handler failed: " + handlerFailure.Message);
            }
            Dead = true;
            Print("crash: " + exception);
            Looper.MainLooper.Quit();
        }
    }

    internal struct Size
    {
        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }
}
