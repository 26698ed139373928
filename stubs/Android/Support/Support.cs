// Stands in for the Android support libraries the app uses: fragments, compat helpers, AppCompatActivity, Toolbar, Material buttons and Custom Tabs.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object
    {
        bool called;

        public FragmentActivity Activity { get; private set; }

        internal int Id { get; private set; }

        public Android.Content.Res.Resources Resources
        {
            // An unattached fragment fails here with a null reference, unlike Android, which
            // throws IllegalStateException for a fragment not attached to an activity.
            get { return Activity.Resources; }
        }

        public LayoutInflater LayoutInflater
        {
            get { return LayoutInflater.From(Activity); }
        }

        internal void Attach(FragmentActivity activity, int id)
        {
            Activity = activity;
            Id = id;
            activity.SupportFragmentManager.Fragments.Add(this);
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnResume()
        {
            called = true;
        }

        public virtual void OnPause()
        {
            called = true;
        }

        public virtual void OnDestroy()
        {
            called = true;
        }

        /// <summary>Runs a lifecycle callback with the activity's; like the framework, an override must call base.</summary>
        internal void Perform(LifeState state)
        {
            called = false;
            string callback = state == LifeState.Resumed ? "onResume" : state == LifeState.Paused ? "onPause" : "onDestroy";
            if (state == LifeState.Resumed)
            {
                OnResume();
            }
            else if (state == LifeState.Paused)
            {
                OnPause();
            }
            else
            {
                OnDestroy();
            }
            if (!called)
            {
                throw new Java.Lang.Exception("android.util.SuperNotCalledException: Fragment " + GetType().Name + " did not call through to super." + callback + "()");
            }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal List<Fragment> Fragments { get; } = new List<Fragment>();

        public Fragment FindFragmentById(int id)
        {
            return Fragments.LastOrDefault(f => f.Id == id);
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        public FragmentManager SupportFragmentManager { get; } = new FragmentManager();

        internal override void DispatchToFragments(LifeState state)
        {
            SupportFragmentManager.Fragments.ToList().ForEach(fragment => fragment.Perform(state));
        }
    }

    public static class ActivityCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            ActivityThread.RequestPermissions(activity, permissions, requestCode);
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class PermissionChecker
    {
        public const Permission PermissionGranted = Permission.Granted;

        public static Permission CheckSelfPermission(Context context, string permission)
        {
            // Only the granted list decides here and the context is ignored; Android's
            // PermissionChecker can also give PERMISSION_DENIED_APP_OP when an app op blocks a
            // granted permission.
            return ActivityThread.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        }
    }

    public static class ContextCompat
    {
        public static Drawable GetDrawable(Context context, int id)
        {
            return new Drawable(context.Resources.DrawableName(id));
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        internal string NavigationIcon { get; private set; }

        public void SetNavigationIcon(int resId)
        {
            NavigationIcon = Resources.DrawableName(resId);
        }

        /// <summary>A tap on the toolbar is taken as a tap on its navigation button, when it has one.</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            // Android's Toolbar takes every touch and fires its navigation click only for taps on
            // the navigation button; here a tap anywhere fires it, and with no icon the touch is
            // passed on.
            if (NavigationIcon == null)
            {
                return false;
            }
            if (e.ActionMasked == MotionEventActions.Up)
            {
                NavigationClick?.Invoke(this, new NavigationClickEventArgs());
            }
            return true;
        }

        public class NavigationClickEventArgs : EventArgs
        {
        }
    }
}

namespace Android.Support.Design.Widget
{
    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Android.Support.Design.Button
{
    public class MaterialButton : Android.Widget.Button
    {
        public MaterialButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Android.Support.CustomTabs
{
    public class CustomTabsIntent : Java.Lang.Object
    {
        CustomTabsIntent()
        {
        }

        /// <summary>Opens the page in the device's browser: the device prints the URL.</summary>
        public void LaunchUrl(Context context, Android.Net.Uri url)
        {
            ActivityThread.Print("browser: " + url);
        }

        public class Builder : Java.Lang.Object
        {
            public CustomTabsIntent Build()
            {
                return new CustomTabsIntent();
            }
        }
    }
}
