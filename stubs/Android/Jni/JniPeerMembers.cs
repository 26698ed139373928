// Stands in for Java.Interop's peer member tables: binding calls by JNI class, "name.(signature)R" or "field.T", routed to the stand-in VM.
using System;
using System.Runtime.InteropServices;

namespace Java.Interop
{
    public interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }

        JniPeerMembers JniPeerMembers { get; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    /// <summary>One JNI argument slot; same layout as Android.Runtime.JValue.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        /// <summary>
        /// Only boolean, int, float and handle slots exist here, and only their constructors. The
        /// Java.Interop struct also carries byte, char, short, long and double slots and has
        /// constructors for those types.
        /// </summary>
        [FieldOffset(0)] internal bool Z;
        [FieldOffset(0)] internal int I;
        [FieldOffset(0)] internal float F;
        [FieldOffset(0)] internal IntPtr L;

        public JniArgumentValue(bool value) : this()
        {
            Z = value;
        }

        public JniArgumentValue(int value) : this()
        {
            I = value;
        }

        public JniArgumentValue(float value) : this()
        {
            F = value;
        }

        public JniArgumentValue(IntPtr value) : this()
        {
            L = value;
        }
    }

    public sealed class JniType
    {
        internal JniType(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>The class object's handle; classes live as long as the process.</summary>
        public JniObjectReference PeerReference
        {
            get { return new JniObjectReference(JavaVm.ClassHandle(Name)); }
        }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods();
            InstanceFields = new JniInstanceFields();
        }

        public Type ManagedPeerType { get; }

        public JniType JniPeerType { get; }

        public JniInstanceMethods InstanceMethods { get; }

        public JniInstanceFields InstanceFields { get; }

        /// <summary>
        /// Managed-to-Java calls. They run the Java-side implementation and never come back to a
        /// managed override, so an override that calls base does not recurse.
        /// </summary>
        public sealed class JniInstanceMethods
        {
            internal JniInstanceMethods()
            {
            }

            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            {
                return new JniObjectReference(JavaVm.Allocate(JavaVm.JavaClassOf(declaringType)));
            }

            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
                JavaVm.Construct(self.PeerReference.Handle, constructorSignature, JavaVm.ReadArguments(constructorSignature, parameters));
            }

            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                Call(encodedMember, self, parameters);
            }

            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return (bool)Call(encodedMember, self, parameters);
            }

            public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return (int)Call(encodedMember, self, parameters);
            }

            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return new JniObjectReference(JavaVm.NewLocalRef(Call(encodedMember, self, parameters)));
            }

            public unsafe void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                Call(encodedMember, self, parameters);
            }

            public unsafe bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return (bool)Call(encodedMember, self, parameters);
            }

            public unsafe JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return new JniObjectReference(JavaVm.NewLocalRef(Call(encodedMember, self, parameters)));
            }

            static unsafe object Call(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                object target = JavaVm.Resolve(self.PeerReference.Handle);
                return JavaVm.CallJava(target, encodedMember, JavaVm.ReadArguments(encodedMember, parameters));
            }
        }

        /// <summary>Reads and writes the Java-side object's fields, e.g. "mDownX.I".</summary>
        public sealed class JniInstanceFields
        {
            internal JniInstanceFields()
            {
            }

            public bool GetBooleanValue(string encodedMember, IJavaPeerable self)
            {
                return (bool)Get(encodedMember, self);
            }

            public int GetInt32Value(string encodedMember, IJavaPeerable self)
            {
                return (int)Get(encodedMember, self);
            }

            public float GetSingleValue(string encodedMember, IJavaPeerable self)
            {
                return (float)Get(encodedMember, self);
            }

            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self)
            {
                return new JniObjectReference(JavaVm.NewLocalRef(Get(encodedMember, self)));
            }

            public void SetValue(string encodedMember, IJavaPeerable self, bool value)
            {
                Set(encodedMember, self, value);
            }

            public void SetValue(string encodedMember, IJavaPeerable self, int value)
            {
                Set(encodedMember, self, value);
            }

            public void SetValue(string encodedMember, IJavaPeerable self, float value)
            {
                Set(encodedMember, self, value);
            }

            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value)
            {
                Set(encodedMember, self, JavaVm.Resolve(value.Handle));
            }

            static object Get(string encodedMember, IJavaPeerable self)
            {
                object target = JavaVm.Resolve(self.PeerReference.Handle);
                return JavaVm.Field(target, encodedMember).GetValue(target);
            }

            static void Set(string encodedMember, IJavaPeerable self, object value)
            {
                object target = JavaVm.Resolve(self.PeerReference.Handle);
                JavaVm.Field(target, encodedMember).SetValue(target, value);
            }
        }
    }

    /// <summary>
    /// Keeps the one implementor object behind a binding's events: created and handed to the Java
    /// setter with the first handler, dropped with the last. Only a weak reference is kept here; the
    /// Java listener field is what keeps the implementor alive.
    /// </summary>
    public static class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            TImplementor impl = implementor == null ? null : implementor.Target as TImplementor;
            if (impl == null)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            TImplementor impl = implementor == null ? null : implementor.Target as TImplementor;
            if (impl == null)
            {
                return;
            }
            remove(impl);
            if (empty(impl))
            {
                unsetListener(impl);
                impl.Dispose();
                implementor = null;
            }
        }
    }
}
