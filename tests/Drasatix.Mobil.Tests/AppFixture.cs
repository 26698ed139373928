using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Device;
using GalaSoft.MvvmLight.Threading;
using Microsoft.AspNetCore.Builder;
using Xunit;
using ServerProgram = Server.Program;

namespace Drasatix.Mobil.Tests
{
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>
    /// The replacement server in this process on a free loopback port, and the app as it is joined
    /// (DrasatixApplication, then the splash) running on the phone with a fresh data folder, taken
    /// to the sign-in screen. The app keeps static state, so every test that needs the server or
    /// the app shares this one fixture through the "App" collection.
    /// </summary>
    public sealed class AppFixture : IAsyncLifetime
    {
        public static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);

        private static int Port;
        private WebApplication Server;
        private string DataFolder;

        public Phone Phone { get; private set; }

        public string ServerUrl
        {
            get { return "http://127.0.0.1:" + Port; }
        }

        /// <summary>
        /// DrasatixConstants.URLConstants reads DRASATIX_SERVER once into static readonly fields, so
        /// the port is picked and the variable set when this assembly loads, before any test runs.
        /// </summary>
        [ModuleInitializer]
        internal static void PointAppAtServer()
        {
            Port = FreePort();
            Environment.SetEnvironmentVariable("DRASATIX_SERVER", "http://127.0.0.1:" + Port);
        }

        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>An object from the running app's container.</summary>
        public T Resolve<T>()
        {
            return DrasatixApplication.Resolve<T>();
        }

        public async Task InitializeAsync()
        {
            Server = await ServerProgram.StartAsync(Port);
            DataFolder = Path.Combine(Path.GetTempPath(), "drasatix-tests-" + Guid.NewGuid().ToString("N"));
            Phone = Phone.Start(new PhoneOptions { DataFolder = DataFolder });
            // The splash asks for storage: allowed, the app sets up its crash log and goes on to sign-in.
            Phone.WaitFor("permission request", Patience);
            Phone.Run("allow");
            Phone.WaitFor("activity LoginActivity", Patience);
        }

        /// <summary>
        /// Runs work on the app's UI thread, where a tap would run it (view models raise changes
        /// that bound views and open screens act on), and waits; what it throws is thrown here.
        /// </summary>
        public void OnUi(Action work)
        {
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    try
                    {
                        work();
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                if (!done.Wait(Patience))
                {
                    throw new TimeoutException("The UI thread did not run the work within " + Patience);
                }
            }
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>Polls until the app has done what it does on its own threads; TimeoutException naming it otherwise.</summary>
        public static void WaitUntil(Func<bool> condition, string what)
        {
            DateTime deadline = DateTime.UtcNow + Patience;
            while (!condition())
            {
                if (DateTime.UtcNow > deadline)
                {
                    throw new TimeoutException("Not within " + Patience + ": " + what);
                }
                Thread.Sleep(50);
            }
        }

        public async Task DisposeAsync()
        {
            Phone?.Run("quit");
            if (Server != null)
            {
                await Server.StopAsync();
                await Server.DisposeAsync();
            }
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (Exception e) when (e is IOException || e is ArgumentNullException)
            {
                // Not made, or a file still held by the app's logger: the temp folder keeps it.
            }
        }
    }
}
