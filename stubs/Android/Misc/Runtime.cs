// Stands in for Android.Runtime's resource and crash hooks and for the framework's own resource ids (Android.Resource, Android.Manifest).
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }

        public bool IsApplication { get; set; }
    }

    /// <summary>
    /// There is no Handled property here, unlike Android.Runtime's args, so a handler cannot mark
    /// the exception handled.
    /// </summary>
    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>Shows the app an exception the UI thread did not catch, before the app is ended.</summary>
        internal static void Raise(Exception exception)
        {
            UnhandledExceptionRaiser?.Invoke(null, new RaiseThrowableEventArgs(exception));
        }
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Tabcontent = 0x01020011;
            public const int Tabs = 0x01020013;
        }

        public static class Layout
        {
            public const int SimpleListItem1 = 0x01090003;
            public const int SimpleDropDownItem1Line = 0x0109000a;
        }
    }

    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Annotation
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class TargetApiAttribute : Attribute
    {
        public int Value { get; set; }
    }
}

namespace Android.Util
{
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
    }
}
