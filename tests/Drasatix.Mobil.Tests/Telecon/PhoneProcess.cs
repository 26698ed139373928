using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Drasatix.Mobil.Tests.Telecon
{
    /// <summary>
    /// A phone in a process of its own (the app keeps static state, so one app a process): the
    /// Device program, pointed at the test's server by the inherited DRASATIX_SERVER, fed commands
    /// on its standard input, its output read as it comes.
    /// </summary>
    public sealed class PhoneProcess : IDisposable
    {
        private readonly Process Device;
        private readonly StringBuilder Output = new StringBuilder();
        private readonly string DataFolder = Path.Combine(Path.GetTempPath(), "drasatix-phone-" + Guid.NewGuid().ToString("N"));
        private int Taken;
        private int Marks;
        private int Echoes;

        /// <summary>Starts the Device program with its options (e.g. "--tablet") and a fresh data folder.</summary>
        public PhoneProcess(params string[] options)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Device.dll"));
            foreach (string option in options)
            {
                start.ArgumentList.Add(option);
            }
            start.ArgumentList.Add("--data");
            start.ArgumentList.Add(DataFolder);
            Device = Process.Start(start);
            Device.OutputDataReceived += (s, e) =>
            {
                lock (Output)
                {
                    Output.Append(e.Data).Append('\n');
                    Echoes += e.Data == "> wait 0" ? 1 : 0;
                }
            };
            Device.BeginOutputReadLine();
        }

        /// <summary>From the splash through the sign-on page to the main screen.</summary>
        public void SignIn(AppFixture app, string user, string password)
        {
            WaitFor("permission request");
            Send("allow");
            WaitFor("activity LoginActivity");
            Send("navigate WebViewLoginSSO " + app.ServerUrl + "/viewer/signon?username=" + user + "&password=" + password);
            WaitFor("permission request: android.permission.CAMERA");
            Send("deny");
        }

        /// <summary>Gives the commands, one a line, without waiting for them.</summary>
        public void Send(params string[] commands)
        {
            foreach (string command in commands)
            {
                Device.StandardInput.WriteLine(command);
            }
            Device.StandardInput.Flush();
        }

        /// <summary>
        /// Asks for the screen until every text was shown (on a screen or as an event) since the
        /// previous wait, and returns what was shown. Lines are compared without their indent.
        /// </summary>
        public string WaitFor(params string[] texts)
        {
            return Until(shown => texts.All(text => Unindented(shown).Contains(Unindented(text))), "\"" + string.Join("\", \"", texts) + "\"");
        }

        private static string Unindented(string text)
        {
            return Regex.Replace(text, @"\n *", "\n");
        }

        /// <summary>
        /// Asks for the screen until what was shown since the previous wait (the events and the
        /// screens, the latest last) fulfils the condition, and returns it. The device reads a line
        /// only when it is done with the one before, so the echo of a "wait 0" after "screen"
        /// closes the screen.
        /// </summary>
        public string Until(Func<string, bool> condition, string what)
        {
            DateTime deadline = DateTime.UtcNow + AppFixture.Patience;
            while (true)
            {
                Marks++;
                Send("screen", "wait 0");
                while (Volatile.Read(ref Echoes) < Marks && !Device.HasExited && DateTime.UtcNow < deadline)
                {
                    Thread.Sleep(20);
                }
                string shown;
                lock (Output)
                {
                    shown = Output.ToString(Taken, Output.Length - Taken);
                    if (condition(shown))
                    {
                        Taken = Output.Length;
                        return shown;
                    }
                }
                if (Device.HasExited || DateTime.UtcNow > deadline)
                {
                    throw new TimeoutException(what + " did not show within " + AppFixture.Patience + ":\n" + shown);
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>The screen now (with the events since the previous WaitFor).</summary>
        public string Screen()
        {
            return WaitFor("> screen");
        }

        public void Dispose()
        {
            if (!Device.HasExited)
            {
                Send("quit");
                Device.StandardInput.Close();
                if (!Device.WaitForExit(10000))
                {
                    Device.Kill();
                }
            }
            Device.Dispose();
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (IOException)
            {
                // A file still held: the temp folder keeps it.
            }
        }
    }
}
