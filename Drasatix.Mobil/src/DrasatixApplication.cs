/*
 * Builds the app's Autofac container when the process starts, then sets up NLog crash logging if
 * the app may write to external storage. OnCreate fixes the thread pool size, then calls
 * InitializeDependencyInjection and then InitializeLogger. That order is required because
 * InitializeLogger resolves ClientCrashManager and PlatformStorage from the static container.
 * Activities use the static Resolve helpers to get services from that single container, so those
 * helpers are only usable after OnCreate has built it. Error and Fatal entries raised through the
 * shared Logger event are forwarded to an NLog logger that writes crash.json, and unhandled
 * Android exceptions are recorded in ClientCrashManager.
 */
using Android.App;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Widget;
using Autofac;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Threading;
using GalaSoft.MvvmLight.Views;
using NLog;
using NLog.Config;
using NLog.Targets;
using System;
using System.IO;
using System.Threading;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.ClientCommon.Managers;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Drasatix.Mobil.ClientCommon.Network;
using Drasatix.Mobil.ClientCommon.Platform;
using Drasatix.Mobil.Common;
using Drasatix.Mobil.Platform;

namespace Drasatix.Mobil
{
    [Application(LargeHeap = true, HardwareAccelerated = true)]
    public class DrasatixApplication : Application
    {
        /// <summary>
        /// NLog logger named "CrashLogger". It stays unset until InitializeLogger runs with the
        /// storage permission granted, and the OnLogAdded handler reads it.
        /// </summary>
        protected NLog.Logger CrashLogger;
        /// <summary>
        /// Built once in InitializeDependencyInjection and shared by the whole process; Resolve
        /// must not be called before OnCreate has assigned it.
        /// </summary>
        protected static IContainer MainContainer;

        /// <summary>
        /// Types registered with SingleInstance below return the same instance on every call.
        /// </summary>
        public static T Resolve<T>()
        {
            return MainContainer.Resolve<T>();
        }

        /// <summary>
        /// Passes Autofac parameters, such as a TypedParameter, through to the constructor for
        /// values the container has no registration for.
        /// </summary>
        public static T Resolve<T>(params Autofac.Core.Parameter[] parameters)
        {
            return MainContainer.Resolve<T>(parameters);
        }

        /// <summary>
        /// Xamarin.Android uses this constructor to wrap the Java-side application object from its
        /// JNI handle.
        /// </summary>
        public DrasatixApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        { }

        private void InitializeDependencyInjection()
        {
            var builder = new ContainerBuilder();

            // This factory has no SingleInstance, so every resolution builds a new AndroidContext
            // around the activity current at that moment. It falls back to the application context
            // when no activity is tracked, for example early in startup.
            builder.Register<IPlatformContext>((ctx, parameters) =>
            {
                IPlatformContext platformContext;

                var activity = GalaSoft.MvvmLight.Views.CurrentActivityHolder.CurrentActivity;

                if (activity == null)
                {
                    platformContext = new AndroidContext(this.ApplicationContext);
                }
                else
                {
                    platformContext = new AndroidContext(activity);
                }

                return platformContext;
            });

            EditText edittex = new EditText(this.ApplicationContext);
            edittex.Text = "aa";
            edittex.TextChanged += (s, e) =>
            {
            };

            CheckBox chbox = new CheckBox(this.ApplicationContext);
            chbox.Checked = true;
            chbox.CheckedChange += (s, e) =>
            {
            };

            ProgressBar progb = new ProgressBar(this.ApplicationContext);
            progb.Progress = 50;
            progb.SetProgress(40, true);

            // A single storage instance rooted under "Drasatix" is shared by every consumer.
            builder.RegisterInstance<PlatformStorage>(new AndroidStorage(this.ApplicationContext, null, "Drasatix"));

            // Shared code depends only on the abstract platform types; each one is mapped to its
            // Android implementation and created once.
            builder.RegisterType<AndroidPlatformDetailsRetriever>().As<PlatformDetailsRetriever>().SingleInstance();
            builder.RegisterType<AndroidMessageDisplayer>().As<PlatformMessageDisplayer>().SingleInstance();

            builder.RegisterType<AndroidConnectivityChecker>().As<PlatformConnectivityChecker>().SingleInstance();

            builder.RegisterType<ClientInformationManager>().SingleInstance();
            builder.RegisterType<UserInformation>().SingleInstance();
            builder.RegisterType<ClientCrashManager>().SingleInstance();
            builder.RegisterType<CacheHandler>().SingleInstance();
            builder.RegisterType<ThreadSafeIdGenerator>().SingleInstance();

            // The base URL is supplied as a typed string parameter, so it fills APIHandler's
            // string constructor argument.
            builder.RegisterType<APIHandler>().WithParameter(new TypedParameter(typeof(string), DrasatixConstants.URLConstants.APIBaseURL)).SingleInstance();

            // Maps view-model keys to activity types; navigating with the key "LoginViewModel",
            // for instance, starts LoginActivity.
            var navigationService = new NavigationService();
            navigationService.Configure("SplashViewModel", typeof(SplashActivity));
            navigationService.Configure("LoginViewModel", typeof(LoginActivity));
            navigationService.Configure("ContainerViewModel", typeof(ContainerActivity));

            // Registered under its implemented interfaces so consumers can depend on the
            // navigation interface rather than the concrete class.
            builder.RegisterInstance(navigationService).AsImplementedInterfaces();

            // View models are singletons, so an activity that is recreated gets back the same view
            // model and its state.
            builder.RegisterType<SplashViewModel>().SingleInstance();
            builder.RegisterType<LoginViewModel>().SingleInstance();
            builder.RegisterType<MainViewModel>().SingleInstance();
            builder.RegisterType<ViewerViewModel>().SingleInstance();
            builder.RegisterType<ContainerViewModel>().SingleInstance();

            // Registrations are fixed from here on, and the static Resolve helpers become usable.
            MainContainer = builder.Build();

            // MvvmLight needs DispatcherHelper initialized before it can marshal work to the UI
            // thread; OnCreate runs on the main thread.
            DispatcherHelper.Initialize();

            // Each unhandled exception raised through the Android runtime is stored in the crash
            // manager with its message and stack trace.
            AndroidEnvironment.UnhandledExceptionRaiser += (sender, e) =>
            {
                var ex = e.Exception;

                var crashManager = Resolve<ClientCrashManager>();
                crashManager.Add(ex.Message, ex.StackTrace);
            };
        }

        /// <summary>
        /// Configures file logging only when WRITE_EXTERNAL_STORAGE is granted; otherwise the
        /// method does nothing and CrashLogger stays unset.
        /// </summary>
        public void InitializeLogger()
        {
            ClientCrashManager crashManager = Resolve<ClientCrashManager>();

            if (PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted)
            {
                string rootDirectory = Resolve<PlatformStorage>().GetFullPathFromRelative("");

                // These paths use string concatenation rather than Path.Combine, so rootDirectory
                // must already end with a separator for the folders to land inside it.
                string logDirectoryPath = rootDirectory + "Logs";
                string archiveDirectory = rootDirectory + "Logs/Archives";
                string crashArchive = rootDirectory + "Logs/Crashes";

                string logFilePath = Path.Combine(logDirectoryPath, "log.txt");
                string crashFilePath = Path.Combine(logDirectoryPath, "crash.json");

                if (!Directory.Exists(logDirectoryPath))
                {
                    Directory.CreateDirectory(logDirectoryPath);
                }

                if (!Directory.Exists(archiveDirectory))
                {
                    Directory.CreateDirectory(archiveDirectory);
                }

                if (!Directory.Exists(crashArchive))
                {
                    Directory.CreateDirectory(crashArchive);
                }

                // Writes only the raw message. On startup, any existing crash.json is moved into
                // Logs/Crashes under a name built from the date and a sequence number, so each
                // launch begins with a fresh file.
                FileTarget crashFileTarget = new FileTarget
                {
                    Name = "CrashFileTarget",
                    Layout = "${message}",
                    FileName = crashFilePath,
                    ArchiveFileName = Path.Combine(crashArchive, "crash.{#####}.json"),
                    ArchiveNumbering = ArchiveNumberingMode.DateAndSequence,
                    ArchiveDateFormat = "yyyyMMdd-HHmm",
                    ArchiveOldFileOnStartup = true
                };

                LoggingConfiguration logConfiguration = new LoggingConfiguration();

                logConfiguration.AddTarget("CrashFileTarget", crashFileTarget);

                // The minimum level is Fatal, so only Fatal events from the "CrashLogger" logger
                // are written to the crash file.
                LoggingRule crashlogRule = new LoggingRule("CrashLogger", LogLevel.Fatal, crashFileTarget);
                logConfiguration.LoggingRules.Add(crashlogRule);

                // Replaces the whole NLog configuration, which drops any targets set earlier.
                LogManager.Configuration = logConfiguration;

                CrashLogger = LogManager.GetLogger("CrashLogger");

                // Bridges the shared Logger to NLog: Error and Fatal entries are forwarded and
                // every other entry type is ignored.
                Drasatix.Mobil.ClientCommon.IO.Logger.OnLogAdded += (string entry, LogEntryType type) =>
                {
                    switch (type)
                    {
                        case LogEntryType.Error:
                            CrashLogger.Error(entry);
                            break;
                        case LogEntryType.Fatal:
                            CrashLogger.Fatal(entry);
                            break;
                        default:
                            break;
                    }
                };


            }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Setting the minimum and maximum to the same value fixes the pool at 32 worker
            // threads and 32 I/O completion threads.
            ThreadPool.SetMinThreads(32, 32);
            ThreadPool.SetMaxThreads(32, 32);

            // The container must exist first because InitializeLogger resolves services from it.
            InitializeDependencyInjection();
            InitializeLogger();


        }
    }
}
