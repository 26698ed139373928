// Stands in for Android.Content: Context, Intent and the dialog click arguments.
using System;
using System.IO;
using Android.App;
using Android.Content.Res;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string ConnectivityService = "connectivity";

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual Resources Resources
        {
            get { return ActivityThread.Resources; }
        }

        public Context ApplicationContext
        {
            get { return ActivityThread.App; }
        }

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        /// <summary>The app's private folder: "files" inside the device's data folder.</summary>
        public Java.IO.File FilesDir
        {
            get
            {
                string path = Path.Combine(ActivityThread.DataFolder, "files");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService:
                    return new Android.Views.InputMethods.InputMethodManager();
                case ConnectivityService:
                    return new Android.Net.ConnectivityManager();
                // Only the input method and connectivity services exist here, and every other name
                // gives null, whereas Android returns a service for names such as window or
                // location.
                default:
                    return null;
            }
        }

        /// <summary>Like the system: the new activity is created on the UI thread once the current work returns.</summary>
        public void StartActivity(Intent intent)
        {
            ActivityThread.StartActivity(intent);
        }
    }

    public sealed class ContentResolver : Java.Lang.Object
    {
    }

    public class Intent : Java.Lang.Object
    {
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        internal Type Component { get; }

        /// <summary>The app starts its activities without extras, so there is none to find.</summary>
        public string GetStringExtra(string name)
        {
            return null;
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        Locked = 14,
    }

    [Flags]
    public enum ConfigChanges
    {
        ScreenSize = 0x400,
    }
}
