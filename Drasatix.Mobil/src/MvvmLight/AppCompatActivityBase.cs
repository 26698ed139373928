using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.V7.App;

namespace GalaSoft.MvvmLight.Views
{
    /// <summary>
    /// The base of the app's activities: keeps the activity in front, BindMVVM and MVVMView.
    /// </summary>
    public class AppCompatActivityBase : AppCompatActivity
    {
        /// <summary>Activities created and not yet destroyed, oldest first (UI thread only).</summary>
        internal static readonly List<AppCompatActivityBase> Alive = new List<AppCompatActivityBase>();

        private readonly List<MVVMLightAndroidSupportView> Views = new List<MVVMLightAndroidSupportView>();

        protected MVVMLightAndroidSupportView MVVMView { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Alive.Add(this);
            CurrentActivityHolder.CurrentActivity = this;
            MVVMView = new MVVMLightAndroidSupportView(this);
        }

        /// <summary>
        /// BindMVVM runs on every start, after the subclass's OnCreate has found its views; an
        /// override that must bind once guards itself (ContainerActivity does).
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            BindMVVM();
        }

        protected override void OnResume()
        {
            base.OnResume();
            CurrentActivityHolder.CurrentActivity = this;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Alive.Remove(this);
            foreach (var view in Views)
            {
                view.Detach();
            }
            Views.Clear();
            if (CurrentActivityHolder.CurrentActivity == this)
            {
                CurrentActivityHolder.CurrentActivity = null;
            }
        }

        protected virtual void BindMVVM()
        {
        }

        /// <summary>The view's bindings end when this activity is destroyed.</summary>
        internal static void Track(Activity activity, MVVMLightAndroidSupportView view)
        {
            (activity as AppCompatActivityBase)?.Views.Add(view);
        }
    }
}
