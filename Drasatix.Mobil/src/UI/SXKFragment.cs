/*
 * Provides a support fragment base that creates its MVVM Light view helper and calls BindMVVM
 * once, on the fragment's first resume. ScreenEventArgs carries a screen id with an event.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using GalaSoft.MvvmLight.Views;
using Java.Lang;
using Object = Java.Lang.Object;

namespace Drasatix.Mobil.UI
{
    public class ScreenEventArgs : EventArgs
    {
        public int ScreenId
        {
            get;set;
        }
    }

    public class SXKFragment : Android.Support.V4.App.Fragment
    {
        protected MVVMLightAndroidSupportView MVVMView;

        public override void OnResume()
        {
            base.OnResume();

            // The null check keeps BindMVVM to one call per fragment instance, so later resumes do
            // not add duplicate bindings.
            if (MVVMView == null)
            {
                MVVMView = new MVVMLightAndroidSupportView(this);
                BindMVVM();

            }
        }

        /// <summary>
        /// Empty by default. Subclasses override it to set up their bindings, and it runs after the
        /// fragment's views exist because OnResume comes after view creation.
        /// </summary>
        protected virtual void BindMVVM()
        {

        }


    }
}
