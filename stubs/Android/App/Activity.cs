// Stands in for Android.App.Activity and Application and their manifest attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public string Theme { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool LargeHeap { get; set; }

        public bool HardwareAccelerated { get; set; }
    }

    public class Application : Context
    {
        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Runs once on the UI thread before the first activity; the app's work goes in the override.</summary>
        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Context
    {
        bool called;

        public Activity()
        {
            Content = new FrameLayout(this, null) { WindowOwner = this };
        }

        internal LifeState State { get; private set; }

        /// <summary>The window's content frame, parent of the content view.</summary>
        internal FrameLayout Content { get; }

        internal View Focused { get; set; }

        internal List<AlertDialog> Dialogs { get; } = new List<AlertDialog>();

        internal IBinder WindowToken { get; } = new Token();

        internal ActivityAttribute Attribute
        {
            get { return GetType().GetCustomAttribute<ActivityAttribute>() ?? new ActivityAttribute(); }
        }

        internal Size WindowSize
        {
            get { return ActivityThread.Screen(RequestedOrientation); }
        }

        public Intent Intent { get; internal set; }

        public Application Application
        {
            get { return ActivityThread.App; }
        }

        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

        public View CurrentFocus
        {
            get { return Focused; }
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            called = true;
        }

        protected virtual void OnStart()
        {
            called = true;
        }

        protected virtual void OnResume()
        {
            called = true;
        }

        protected virtual void OnPause()
        {
            called = true;
        }

        protected virtual void OnStop()
        {
            called = true;
        }

        protected virtual void OnDestroy()
        {
            called = true;
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
            called = true;
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Requests made through ActivityCompat answer the activity only; there is nothing to forward.
        }

        public virtual void OnBackPressed()
        {
            // Back finishes the activity at once in this stub; the framework's Activity first pops
            // its fragment back stack and finishes only when that is empty.
            Finish();
        }

        public void Finish()
        {
            ActivityThread.Finish(this);
        }

        public void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            LayoutInflater.From(this).Inflate(layoutResID, Content, true);
        }

        public View FindViewById(int id)
        {
            return Content.Find(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MyLooper() == Looper.MainLooper)
            {
                action();
            }
            else
            {
                Looper.MainLooper.Post(action, 0);
            }
        }

        /// <summary>Runs one lifecycle callback and, like the framework, fails when the override did not call base.</summary>
        internal void Perform(LifeState state)
        {
            called = false;
            if (state == LifeState.Paused || state == LifeState.Destroyed)
            {
                DispatchToFragments(state);
            }
            string callback;
            switch (state)
            {
                case LifeState.Created:
                    callback = "onCreate";
                    // The saved state is always null in this stub; the framework passes the Bundle
                    // saved by onSaveInstanceState when it recreates an activity.
                    OnCreate(null);
                    break;
                case LifeState.Started:
                    callback = "onStart";
                    OnStart();
                    break;
                case LifeState.Resumed:
                    callback = "onResume";
                    OnResume();
                    break;
                case LifeState.Paused:
                    callback = "onPause";
                    OnPause();
                    break;
                case LifeState.Stopped:
                    callback = "onStop";
                    OnStop();
                    break;
                default:
                    callback = "onDestroy";
                    OnDestroy();
                    Dialogs.ToList().ForEach(dialog => dialog.Dismiss());
                    break;
            }
            CheckCalled(callback);
            State = state;
            if (state == LifeState.Resumed)
            {
                DispatchToFragments(state);
            }
        }

        internal void PerformConfigurationChanged(Configuration newConfig)
        {
            called = false;
            OnConfigurationChanged(newConfig);
            CheckCalled("onConfigurationChanged");
        }

        void CheckCalled(string callback)
        {
            if (!called)
            {
                throw new Java.Lang.Exception("android.util.SuperNotCalledException: Activity " + GetType().Name + " did not call through to super." + callback + "()");
            }
        }

        internal virtual void DispatchToFragments(LifeState state)
        {
        }

        sealed class Token : Java.Lang.Object, IBinder
        {
        }
    }
}
