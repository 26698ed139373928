// Stands in for the phone: runs the app on the Android stand-in, takes the device commands and gives back what was shown.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.OS;

namespace Device
{
    public sealed class PhoneOptions
    {
        public bool Tablet { get; set; }

        /// <summary>Build.VERSION.Release; the app stops itself on 8 and lower.</summary>
        public string Android { get; set; } = "10";

        /// <summary>The device's storage: the app's files, its android_id. Kept between runs unless a fresh folder is given.</summary>
        public string DataFolder { get; set; } = Path.Combine(Path.GetTempPath(), "drasatix-device");
    }

    /// <summary>
    /// The app keeps static state (its DI container, view models, the activity stack), so one Phone
    /// runs per process. Run gives one command to the UI thread, lets what it posts settle and
    /// returns the lines shown meanwhile; WaitFor polls the screen while the app works on other threads.
    /// </summary>
    public sealed class Phone
    {
        static Phone started;

        readonly List<string> output = new List<string>();
        readonly Action<string> echo;
        int taken;

        Phone(Action<string> echo)
        {
            this.echo = echo;
        }

        public static Phone Start(PhoneOptions options, Action<string> echo = null)
        {
            lock (typeof(Phone))
            {
                if (started != null)
                {
                    throw new InvalidOperationException("The app keeps static state: start one phone per process.");
                }
                started = new Phone(echo);
            }
            Build.VERSION.Release = options.Android;
            ActivityThread.Tablet = options.Tablet;
            ActivityThread.DataFolder = Directory.CreateDirectory(options.DataFolder).FullName;
            ActivityThread.Output = started.Write;
            ActivityThread.Boot(Assembly.Load("Drasatix.Mobil"));
            // The boot (the application and its first activity) is one message on the UI thread and
            // can outlast Settle's 3 s on a busy machine: wait for it first.
            OnUi(() => { });
            started.Settle();
            return started;
        }

        public bool Running
        {
            get { return !ActivityThread.Dead; }
        }

        public string Run(string command)
        {
            string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string verb = words.Length == 0 ? "" : words[0];
            string rest = words.Length > 1 ? words[1].Trim() : "";
            if (verb == "wait")
            {
                int millis;
                Thread.Sleep(int.TryParse(rest, out millis) ? millis : 0);
            }
            else if (verb == "quit")
            {
                ActivityThread.Dead = true;
                Looper.MainLooper.Quit();
                Write("quit");
            }
            else if (!Running)
            {
                Write("? the app is not running");
            }
            else if (verb.Length > 0)
            {
                OnUi(() =>
                {
                    try
                    {
                        Commands.Execute(verb, rest, Write);
                    }
                    catch (DeviceException e)
                    {
                        Write("? " + e.Message);
                    }
                });
            }
            Settle();
            return TakeOutput();
        }

        /// <summary>Polls the screen and the shown lines until the text appears; TimeoutException (with the last screen) if it does not.</summary>
        public string WaitFor(string text, TimeSpan timeout)
        {
            DateTime deadline = DateTime.UtcNow + timeout;
            string events = "";
            while (true)
            {
                events += TakeOutput();
                string screen = "";
                if (Running)
                {
                    OnUi(() => screen = Commands.Screen());
                }
                if ((events + screen).Contains(text))
                {
                    return events + screen;
                }
                if (!Running || DateTime.UtcNow > deadline)
                {
                    throw new TimeoutException("\"" + text + "\" did not show within " + timeout + ":\n" + events + screen);
                }
                Thread.Sleep(100);
            }
        }

        void Write(string line)
        {
            lock (output)
            {
                output.Add(line);
            }
            echo?.Invoke(line);
        }

        int Shown
        {
            get { lock (output) { return output.Count; } }
        }

        /// <summary>Lines shown since Start or the previous Run/WaitFor/TakeOutput: events and command answers.</summary>
        public string TakeOutput()
        {
            lock (output)
            {
                string lines = string.Concat(output.Skip(taken).Select(line => line + "\n"));
                taken = output.Count;
                return lines;
            }
        }

        /// <summary>Runs work on the UI thread and waits; what the app throws there goes to its crash handling.</summary>
        static void OnUi(Action work)
        {
            Looper looper = Looper.MainLooper;
            using (var done = new ManualResetEventSlim())
            {
                looper.Post(() =>
                {
                    try
                    {
                        work();
                    }
                    finally
                    {
                        done.Set();
                    }
                }, 0);
                while (!done.Wait(50) && !looper.IsQuit)
                {
                }
            }
        }

        /// <summary>Waits until the UI thread has nothing due within 300 ms and nothing new was shown for 100 ms (3 s at most).</summary>
        void Settle()
        {
            Looper looper = Looper.MainLooper;
            DateTime deadline = DateTime.UtcNow.AddSeconds(3);
            int quiet = 0;
            int lines = Shown;
            while (DateTime.UtcNow < deadline && !looper.IsQuit && quiet < 4)
            {
                Thread.Sleep(25);
                bool idle = looper.IsIdle(300) && lines == Shown;
                quiet = idle ? quiet + 1 : 0;
                lines = Shown;
            }
        }
    }

    internal sealed class DeviceException : Exception
    {
        public DeviceException(string message) : base(message)
        {
        }
    }
}
