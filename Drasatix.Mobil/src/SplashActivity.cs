/*
 * Launcher activity that locks the screen orientation according to the device type. It ends the
 * process when it finds signs of root or when the major Android version is 8 or lower. It then
 * makes sure the app has write-storage permission before handing control to SplashViewModel. If
 * permission has to be requested, the result handler reruns the application's logger setup, which
 * was skipped at startup without the permission, and then navigates. Root is detected by checking
 * well-known su file paths, and CanRunRootCommands separately tries to run su and inspect the
 * reply to id.
 */
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using GalaSoft.MvvmLight.Views;
using Java.IO;
using NLog;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Process = Android.OS.Process;

namespace Drasatix.Mobil
{
    /// <summary>
    /// NoHistory removes the splash screen from the back stack once the next activity opens.
    /// Because ScreenSize is listed in ConfigChanges, size changes go to OnConfigurationChanged
    /// instead of recreating the activity.
    /// </summary>
    [Activity(Label = "@string/app_name", MainLauncher = true, NoHistory = true, Theme = "@style/SplashTheme", ConfigurationChanges = ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Locked)]
    public class SplashActivity : AppCompatActivityBase
    {
        /// <summary>
        /// The container singleton, resolved in BindMVVM.
        /// </summary>
        private SplashViewModel SplashVM;

        protected override void OnCreate(Bundle savedInstanceState)
        {


            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Splash);

            // The IsTablet resource boolean picks landscape for tablets and portrait for phones;
            // OnConfigurationChanged repeats the same rule.
            if (Resources.GetBoolean(Resource.Boolean.IsTablet))
            {
                RequestedOrientation = ScreenOrientation.Landscape;
            }
            else
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }

            var rooted = IsRooted();
            // Takes the major version from the release string: "9" gives 9 and "10.0" gives 10. A
            // release string whose first part is not numeric makes int.Parse throw.
            var androidVersion = int.Parse(Build.VERSION.Release.Split('.')[0]);

            if (rooted || androidVersion <= 8)
            {
                // Kills the app's own process, so no further startup work runs.
                Process.KillProcess(Process.MyPid());
            }
        }

        protected override void BindMVVM()
        {
            SplashVM = DrasatixApplication.Resolve<SplashViewModel>();

            // Without the permission, the app asks the user and leaves navigation to
            // OnRequestPermissionsResult; if it already has it, navigation happens immediately.
            if (PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) != Permission.Granted)
            {
                ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.WriteExternalStorage }, 134);
            }
            else
            {
                NavigateToInitialActivity();
            }
        }

        private void NavigateToInitialActivity()
        {
            // SplashViewModel.Navigate(null) is called only when this extra is null or empty.
            var notificationDataJson = Intent.GetStringExtra("NotificationData");

            if (string.IsNullOrEmpty(notificationDataJson))
            {
                this.SplashVM.Navigate(null);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // 134 matches the request code passed in BindMVVM. Logger setup and navigation run
            // whether or not the user granted the permission, and InitializeLogger checks the
            // permission again itself.
            if (requestCode == 134)
            {
                (this.Application as DrasatixApplication)?.InitializeLogger();
                NavigateToInitialActivity();
            }
        }

        /// <summary>
        /// Reapplies the tablet and phone orientation rule after configuration changes, since they
        /// are not handled by recreating the activity.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            if (Resources.GetBoolean(Resource.Boolean.IsTablet))
            {
                RequestedOrientation = ScreenOrientation.Landscape;
            }
            else
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
        }

        /// <summary>
        /// Starts su, sends id and reads one line of reply. A reply containing uid=0 means root
        /// access; no reply means access was denied or is unavailable. A Java exception, such as
        /// the one thrown when su cannot be started, makes the method return false.
        /// </summary>
        public bool CanRunRootCommands()
        {
            bool retval = false;
            try
            {
                var suProcess = Java.Lang.Runtime.GetRuntime().Exec("su");
                var os = new DataOutputStream(suProcess.OutputStream);
                var osRes = new DataInputStream(suProcess.InputStream);
                if (null != os && null != osRes)
                {
                    // Getting the id of the current user to check if this is root
                    os.WriteBytes("id\n");
                    os.Flush();

                    string currUid = osRes.ReadLine();
                    bool exitSu = false;
                    if (null == currUid)
                    {
                        retval = false;
                        exitSu = false;
                        System.Console.WriteLine("Can't get root access or denied by user");
                    }
                    else if (true == currUid.Contains("uid=0"))
                    {
                        retval = true;
                        exitSu = true;
                        System.Console.WriteLine("Root access granted");
                    }
                    else
                    {
                        retval = false;
                        exitSu = true;
                        System.Console.WriteLine("Root access rejected: " + currUid);
                    }

                    // Sends exit only when su replied, so that the shell it started finishes.
                    if (exitSu)
                    {
                        os.WriteBytes("exit\n");
                        os.Flush();
                    }
                }
            }
            catch (Java.Lang.Exception e)
            {
                retval = false;
                System.Console.WriteLine("Root access rejected [" + e.Class.Name + "] : " + e.Message);
            }

            return retval;
        }

        /// <summary>
        /// Treats the device as rooted when any of the listed files exists.
        /// </summary>
        public bool IsRooted()
        {
            bool isRoot = false;
            ILogger logger = LogManager.GetCurrentClassLogger();
            try
            {
                string[] paths = new string[]
                {
                    "/system/app/Superuser.apk",
                    "/sbin/su",
                    "/system/bin/su",
                    "/system/xbin/su",
                    "/data/local/xbin/su",
                    "/data/local/bin/su",
                    "/system/sd/xbin/su",
                    "/system/bin/failsafe/su",
                    "/data/local/su",
                    "/su/bin/su",
                    "/system/xbin/which"
                };

                // Any stops at the first path that exists.
                isRoot = paths.Any(System.IO.File.Exists);

                if (isRoot)
                {
                    logger.Info("Application can not run on rooted device");
                }

                return isRoot;
            }
            catch (Exception ex)
            {
                logger.Info("Can not detect system files. Considering not rooted : {0}", ex.Message);
            }

            return isRoot;
        }
    }
}
