// Stands in for Mono.Android's Java.Lang.Object: a managed peer bound to a JNI handle of the stand-in VM (JavaVm).
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        IntPtr handle;
        readonly object boxed;

        // The Java-side object when this peer's class is one the stand-in VM replaces (com.teldazo.smrv);
        // null when this managed object is its own Java side (framework stand-ins, plain objects).
        internal JavaObject JavaSide;

        public Object()
        {
            handle = JavaVm.Add(this);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
            {
                SetHandle(handle, transfer);
            }
        }

        Object(object value) : this()
        {
            boxed = value;
        }

        /// <summary>Gives a peer made with a zero handle a plain handle of its own when Java needs one.</summary>
        internal void BindNewHandle()
        {
            handle = JavaVm.Add(this);
        }

        public IntPtr Handle
        {
            get { return handle; }
        }

        public JniObjectReference PeerReference
        {
            get { return new JniObjectReference(handle); }
        }

        public virtual JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected virtual Type ThresholdType
        {
            get { return typeof(Object); }
        }

        /// <summary>
        /// Binds this peer to a handle: the Java-side object behind it (if any) gets this peer, so
        /// GetObject returns this instance for the handle from now on.
        /// </summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            JavaVm.Attach(this, value, transfer);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return JavaVm.GetObject<T>(handle, transfer);
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return JavaVm.GetObject<T>(handle, transfer);
        }

        public void Dispose()
        {
            Dispose(true);
            if (handle != IntPtr.Zero)
            {
                JavaVm.Detach(this, handle);
                handle = IntPtr.Zero;
            }
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public override string ToString()
        {
            if (boxed != null)
            {
                return boxed.ToString();
            }
            return JavaVm.ClassNameOf(this).Replace('/', '.') + "@" + handle.ToString("x");
        }

        public static implicit operator Object(int value)
        {
            return new Object(value);
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new Object(value);
        }

        public static explicit operator string(Object value)
        {
            return value == null ? null : value.ToString();
        }
    }
}
