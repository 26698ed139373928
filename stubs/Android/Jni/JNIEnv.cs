// Stands in for Mono.Android's JNIEnv and XAPeerMembers: raw JNI calls by handle, served by the stand-in VM (JavaVm).
using System;
using Java.Interop;

namespace Android.Runtime
{
    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    public static class JNIEnv
    {
        /// <summary>Allocates an object of a Java class; its constructor runs in FinishCreateInstance.</summary>
        public static IntPtr StartCreateInstance(string jniClassName, string signature, params JValue[] constructorParameters)
        {
            return JavaVm.Allocate(jniClassName);
        }

        public static unsafe void FinishCreateInstance(IntPtr instance, string signature, params JValue[] constructorParameters)
        {
            fixed (JValue* args = constructorParameters)
            {
                JavaVm.Construct(instance, signature, JavaVm.ReadArguments(signature, (JniArgumentValue*)args));
            }
        }

        /// <summary>
        /// Creates the Java object behind a view the inflater found in a layout (a class registered
        /// with DoNotGenerateAcw): the Java (Context, AttributeSet) constructor runs now; the caller
        /// then wraps the returned local reference in the managed peer with TransferLocalRef.
        /// </summary>
        public static IntPtr NewJavaViewInstance(string jniClassName, Android.Content.Context context, Android.Util.IAttributeSet attrs)
        {
            const string signature = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
            IntPtr handle = JavaVm.Allocate(jniClassName);
            JavaVm.Construct(handle, signature, new object[] { context, attrs });
            return handle;
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return JavaVm.NewLocalRef(value);
        }

        public static void DeleteLocalRef(IntPtr jobject)
        {
            JavaVm.DeleteRef(jobject);
        }

        public static IntPtr NewGlobalRef(IntPtr jobject)
        {
            return JavaVm.NewLocalRef(JavaVm.Resolve(jobject));
        }

        public static void DeleteGlobalRef(IntPtr jobject)
        {
            JavaVm.DeleteRef(jobject);
        }

        /// <summary>Classes live as long as the process, so the class handle needs no reference of its own.</summary>
        public static IntPtr GetObjectClass(IntPtr jobject)
        {
            return JavaVm.ClassHandle(JavaVm.ClassNameOf(JavaVm.Resolve(jobject)));
        }

        public static bool IsInstanceOf(IntPtr jobject, IntPtr jclass)
        {
            return JavaVm.IsInstanceOf(JavaVm.Resolve(jobject), (JavaClass)JavaVm.Resolve(jclass));
        }

        public static string GetClassNameFromInstance(IntPtr jobject)
        {
            return JavaVm.ClassNameOf(JavaVm.Resolve(jobject)).Replace('/', '.');
        }

        public static IntPtr GetMethodID(IntPtr jclass, string name, string signature)
        {
            return JavaVm.MethodId(name + "." + signature);
        }

        /// <summary>A virtual Java call: a managed override registered through a connector wins.</summary>
        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            string id = JavaVm.MethodName(jmethod);
            JavaVm.Call(JavaVm.Resolve(jobject), id, JavaVm.ReadArguments(id, (JniArgumentValue*)parms));
        }
    }
}
