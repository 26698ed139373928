/*
 * Shows the message held by the base class as a long toast in one of five styles: default, error,
 * info, success or warning. Each method posts its toast to the UI thread, so callers may call it
 * from any thread. The context must be an Activity, because RunOnUiThread is reached through a
 * cast to Activity.
 */
using System;
using Android.Content;
using PolishedToast_Xamarin;
using Drasatix.Mobil.ClientCommon.Platform;

namespace Drasatix.Mobil.Platform
{
    public class AndroidMessageDisplayer : PlatformMessageDisplayer
    {
        Context Context;

        public AndroidMessageDisplayer(IPlatformContext platformContext)
        {
            // A non-Android platform context leaves the cast null and this line throws.
            Context = (platformContext as AndroidContext).Context;
        }

        public override void Default()
        {
            (this.Context as Android.App.Activity).RunOnUiThread(() =>
            {
                // PrivateUIMessage is read when the posted action runs, not when Default was
                // called. A message changed in between is the one that gets shown.
                PolishedToast.Create(this.Context, PrivateUIMessage.Message, Android.Widget.ToastLength.Long).Show();
            });
        }

        public override void Error()
        {
            (this.Context as Android.App.Activity).RunOnUiThread(() =>
            {
                PolishedToast.Error(this.Context, PrivateUIMessage.Message, Android.Widget.ToastLength.Long).Show();
            });
        }

        public override void Info()
        {
            (this.Context as Android.App.Activity).RunOnUiThread(() =>
            {
                PolishedToast.Info(this.Context, PrivateUIMessage.Message, Android.Widget.ToastLength.Long).Show();
            });
        }

        public override void Success()
        {
            (this.Context as Android.App.Activity).RunOnUiThread(() =>
            {
                PolishedToast.Success(this.Context, PrivateUIMessage.Message, Android.Widget.ToastLength.Long).Show();
            });
        }

        public override void Warning()
        {
            (this.Context as Android.App.Activity).RunOnUiThread(() =>
            {
                PolishedToast.Warning(this.Context, PrivateUIMessage.Message, Android.Widget.ToastLength.Long).Show();
            });
        }
    }
}
