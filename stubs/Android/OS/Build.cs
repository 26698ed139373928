// Stands in for Android.OS.Build, Process, Bundle and IBinder: the device's identity and the app process.
using System;
using Android.App;

namespace Android.OS
{
    /// <summary>The API level; the app only casts it to int.</summary>
    public enum BuildVersionCodes
    {
    }

    public static class Build
    {
        public static string Manufacturer
        {
            get { return "Stand-in"; }
        }

        public static string Model
        {
            get { return ActivityThread.Tablet ? "Tablet" : "Phone"; }
        }

        public static class VERSION
        {
            static readonly int[] ApiLevels = { 0, 1, 5, 11, 14, 21, 23, 24, 26, 28, 29, 30, 31, 33, 34, 35, 36 };

            /// <summary>A device setting (the device's --android option); "10" unless set.</summary>
            public static string Release { get; internal set; } = "10";

            public static BuildVersionCodes SdkInt
            {
                get
                {
                    int major = int.Parse(Release.Split('.')[0]);
                    return (BuildVersionCodes)ApiLevels[Math.Clamp(major, 0, ApiLevels.Length - 1)];
                }
            }

            public static string Sdk
            {
                get { return ((int)SdkInt).ToString(); }
            }
        }
    }

    public static class Process
    {
        public static int MyPid()
        {
            return Environment.ProcessId;
        }

        /// <summary>Killing our own pid ends the app: the device prints it and runs nothing more of it.</summary>
        public static void KillProcess(int pid)
        {
            if (pid == MyPid())
            {
                ActivityThread.Kill("Process.KillProcess");
            }
        }
    }

    public sealed class Bundle : Java.Lang.Object
    {
    }

    public interface IBinder : Android.Runtime.IJavaObject
    {
    }
}
