// Stands in for the Java VM behind JNI: object handles and references, classes, the Java-side objects of replaced Java classes, and calls in both directions.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.Runtime;

namespace Java.Interop
{
    /// <summary>Marks a C# class or interface as the Java side of the named Java class.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, Inherited = false)]
    internal sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// The Java side of an object whose Java class is replaced in C# (stubs/Android/Smrv). Java
    /// methods are its C# methods named like the Java method with a capital first letter, Java
    /// constructors its C# constructors, Java fields its fields under their Java names. Java
    /// inheritance is C# inheritance. No field initializers here: Handle (and Peer, when the managed
    /// peer made the object) is set before the Java constructor runs.
    /// </summary>
    internal abstract class JavaObject
    {
        internal IntPtr Handle;
        internal Java.Lang.Object Peer;

        /// <summary>An object Java code makes with "new" gets its handle here; an allocated one already has it.</summary>
        protected JavaObject()
        {
            if (Handle == IntPtr.Zero)
            {
                JavaVm.Add(this);
            }
        }

        /// <summary>Runs when the managed peer is bound to this object.</summary>
        internal virtual void OnPeerAttached()
        {
        }

        /// <summary>A Java virtual call on target (this or another Java object); managed overrides win.</summary>
        protected static object Call(object target, string member, params object[] args)
        {
            return JavaVm.Call(target, member, args);
        }
    }

    /// <summary>A Java class object, as handed out by class handles.</summary>
    internal sealed class JavaClass
    {
        internal JavaClass(string name)
        {
            Name = name;
        }

        internal string Name { get; }

        internal IntPtr Handle;
    }

    internal static class JavaVm
    {
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        const BindingFlags AnyStatic = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Type[] PeerConstructor = { typeof(IntPtr), typeof(JniHandleOwnership) };

        sealed class Pin
        {
            internal object Target;
            internal int Count;
        }

        static readonly object gate = new object();
        // Every live Java object by handle. Weak: a Java-side object lives through its managed peer,
        // the Java fields that refer to it, or a pinned (local/global) reference.
        static readonly Dictionary<IntPtr, WeakReference<object>> objects = new Dictionary<IntPtr, WeakReference<object>>();
        static readonly Dictionary<IntPtr, Pin> pins = new Dictionary<IntPtr, Pin>();
        static readonly Dictionary<string, JavaClass> classes = new Dictionary<string, JavaClass>();
        static readonly Dictionary<string, IntPtr> methodIds = new Dictionary<string, IntPtr>();
        static readonly Dictionary<IntPtr, string> methodNames = new Dictionary<IntPtr, string>();
        static readonly Dictionary<string, List<Type>> managedTypes = new Dictionary<string, List<Type>>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
        static Dictionary<string, Type> sideTypes;
        static long lastHandle = 0x10000;
        static int sweepAt = 4096;

        static readonly ConcurrentDictionary<(Type, string), MethodBase> javaMembers = new ConcurrentDictionary<(Type, string), MethodBase>();
        static readonly ConcurrentDictionary<(Type, string), FieldInfo> javaFields = new ConcurrentDictionary<(Type, string), FieldInfo>();
        static readonly ConcurrentDictionary<(Type, string), MethodInfo> connectors = new ConcurrentDictionary<(Type, string), MethodInfo>();

        // ---- handles and references ----

        internal static IntPtr Add(object instance)
        {
            // Handles come from a counter stepping by 8 upwards from 0x10000. Real JNI references
            // are opaque and tied to the VM.
            IntPtr handle = new IntPtr(Interlocked.Add(ref lastHandle, 8));
            if (instance is JavaObject side)
            {
                side.Handle = handle;
            }
            lock (gate)
            {
                // Once the table holds sweepAt entries, handles whose objects were collected are
                // dropped. The threshold is then set to twice the live count, but never below
                // 4096, so sweeps stay rare as the table grows.
                if (objects.Count >= sweepAt)
                {
                    var dead = new List<IntPtr>();
                    foreach (KeyValuePair<IntPtr, WeakReference<object>> entry in objects)
                    {
                        if (!entry.Value.TryGetTarget(out object _))
                        {
                            dead.Add(entry.Key);
                        }
                    }
                    dead.ForEach(key => objects.Remove(key));
                    sweepAt = Math.Max(4096, objects.Count * 2);
                }
                objects[handle] = new WeakReference<object>(instance);
            }
            return handle;
        }

        internal static object Resolve(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }
            lock (gate)
            {
                if (objects.TryGetValue(handle, out WeakReference<object> weak) && weak.TryGetTarget(out object target))
                {
                    return target;
                }
            }
            // A stale or unknown handle throws here. In real JNI, using such a reference has
            // undefined behaviour, or aborts under CheckJNI.
            throw new InvalidOperationException("JNI handle 0x" + handle.ToString("x") + " refers to no live Java object.");
        }

        internal static IntPtr HandleOf(object instance)
        {
            if (instance is JavaObject side)
            {
                return side.Handle;
            }
            if (instance is Java.Lang.Object peer)
            {
                lock (gate)
                {
                    if (peer.Handle == IntPtr.Zero)
                    {
                        peer.BindNewHandle();
                    }
                }
                return peer.Handle;
            }
            return instance is JavaClass cls ? cls.Handle : IntPtr.Zero;
        }

        internal static Java.Lang.Object PeerOf(object instance)
        {
            return instance is JavaObject side ? side.Peer : instance as Java.Lang.Object;
        }

        /// <summary>A local (or global) reference: keeps the object alive until DeleteRef.</summary>
        internal static IntPtr NewLocalRef(object instance)
        {
            // Local and global references share one handle per object with a pin count. Real JNI
            // returns a distinct reference for each NewLocalRef and NewGlobalRef.
            IntPtr handle = HandleOf(instance);
            if (handle == IntPtr.Zero)
            {
                return handle;
            }
            lock (gate)
            {
                if (!pins.TryGetValue(handle, out Pin pin))
                {
                    pins[handle] = pin = new Pin { Target = instance };
                }
                pin.Count++;
            }
            return handle;
        }

        internal static void DeleteRef(IntPtr handle)
        {
            lock (gate)
            {
                // Deleting a handle that holds no pin does nothing, with no error.
                if (pins.TryGetValue(handle, out Pin pin) && --pin.Count == 0)
                {
                    pins.Remove(handle);
                }
            }
        }

        /// <summary>Binds a managed peer to a handle (Java.Lang.Object.SetHandle).</summary>
        internal static void Attach(Java.Lang.Object peer, IntPtr handle, JniHandleOwnership transfer)
        {
            JavaObject side = null;
            lock (gate)
            {
                if (objects.TryGetValue(handle, out WeakReference<object> weak) && weak.TryGetTarget(out object target) && target is JavaObject javaObject)
                {
                    side = javaObject;
                    side.Peer = peer;
                    peer.JavaSide = side;
                }
                else
                {
                    objects[handle] = new WeakReference<object>(peer);
                }
            }
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                DeleteRef(handle);
            }
            side?.OnPeerAttached();
        }

        /// <summary>A disposed peer lets go of its handle; a Java-side object stays behind it.</summary>
        internal static void Detach(Java.Lang.Object peer, IntPtr handle)
        {
            lock (gate)
            {
                JavaObject side = peer.JavaSide;
                if (side != null)
                {
                    side.Peer = null;
                    peer.JavaSide = null;
                }
                else
                {
                    objects.Remove(handle);
                }
            }
        }

        /// <summary>The managed peer for a handle: the same instance every time; made on first use.</summary>
        internal static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }
            object target = Resolve(handle);
            Java.Lang.Object peer = PeerOf(target) ?? Wrap((JavaObject)target, typeof(T));
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                DeleteRef(handle);
            }
            return (T)(object)peer;
        }

        static Java.Lang.Object Wrap(JavaObject side, Type wanted)
        {
            Type type = WrapperType(side.GetType(), wanted);
            ConstructorInfo ctor = type.GetConstructor(AnyInstance, null, PeerConstructor, null);
            ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, new object[] { side.Handle, JniHandleOwnership.DoNotTransfer }, null);
            return side.Peer;
        }

        /// <summary>The binding type to wrap a Java-only object in: the nearest Java class with a bound type that fits.</summary>
        static Type WrapperType(Type sideType, Type wanted)
        {
            var javaTypes = new List<Type>();
            for (Type t = sideType; t != typeof(JavaObject); t = t.BaseType)
            {
                javaTypes.Add(t);
            }
            javaTypes.AddRange(sideType.GetInterfaces());
            foreach (Type t in javaTypes)
            {
                JavaClassAttribute java = t.GetCustomAttribute<JavaClassAttribute>();
                if (java == null)
                {
                    continue;
                }
                foreach (Type bound in ManagedTypes(java.Name))
                {
                    // An interface is wrapped in the invoker its [Register] names; an abstract class's
                    // invoker is registered under the same Java name and comes up by itself.
                    string invoker = bound.IsInterface ? bound.GetCustomAttribute<RegisterAttribute>(false).Connector : null;
                    Type candidate = bound.IsInterface ? (string.IsNullOrEmpty(invoker) ? null : bound.Assembly.GetType(invoker)) : bound;
                    if (candidate != null && !candidate.IsAbstract && wanted.IsAssignableFrom(candidate) && candidate.GetConstructor(AnyInstance, null, PeerConstructor, null) != null)
                    {
                        return candidate;
                    }
                }
            }
            throw new InvalidCastException("No bound type " + wanted.FullName + " for Java class " + JavaName(sideType));
        }

        // ---- classes ----

        internal static IntPtr ClassHandle(string name)
        {
            lock (gate)
            {
                if (!classes.TryGetValue(name, out JavaClass cls))
                {
                    classes[name] = cls = new JavaClass(name);
                    // A class handle is made on first request for any name, with no check that the
                    // class exists. Real JNI's FindClass fails for an unknown class.
                    cls.Handle = Add(cls);
                }
                return cls.Handle;
            }
        }

        internal static string ClassNameOf(object instance)
        {
            object java = (instance as Java.Lang.Object)?.JavaSide ?? instance;
            return java is JavaClass ? "java/lang/Class" : JavaName(java.GetType());
        }

        static string JavaName(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                string name = t.GetCustomAttribute<JavaClassAttribute>()?.Name ?? t.GetCustomAttribute<RegisterAttribute>(false)?.Name;
                if (name != null)
                {
                    return name.Replace('.', '/');
                }
            }
            return "java/lang/Object";
        }

        internal static bool IsInstanceOf(object instance, JavaClass cls)
        {
            // A null object gives false here. JNI's IsInstanceOf returns true for null, since null
            // can be cast to any class.
            if (instance == null)
            {
                return false;
            }
            if (cls.Name == "java/lang/Object" || (SideType(cls.Name)?.IsInstanceOfType(instance) ?? false))
            {
                return true;
            }
            Java.Lang.Object peer = PeerOf(instance);
            return peer != null && ManagedTypes(cls.Name).Exists(t => t.IsInstanceOfType(peer));
        }

        /// <summary>The Java class to instantiate for a managed type: its nearest registered class with a Java side.</summary>
        internal static string JavaClassOf(Type managedType)
        {
            for (Type t = managedType; t != null; t = t.BaseType)
            {
                RegisterAttribute register = t.GetCustomAttribute<RegisterAttribute>(false);
                if (register != null && SideType(register.Name) != null)
                {
                    return register.Name;
                }
            }
            throw new InvalidOperationException("No Java class stands behind " + managedType.FullName);
        }

        static Type SideType(string javaClass)
        {
            if (sideTypes == null)
            {
                var found = new Dictionary<string, Type>();
                foreach (Type t in typeof(JavaVm).Assembly.GetTypes())
                {
                    JavaClassAttribute java = t.GetCustomAttribute<JavaClassAttribute>();
                    if (java != null)
                    {
                        found[java.Name] = t;
                    }
                }
                sideTypes = found;
            }
            sideTypes.TryGetValue(javaClass, out Type type);
            return type;
        }

        /// <summary>Managed types registered under a Java class name ([Register]), from the loaded assemblies.</summary>
        static List<Type> ManagedTypes(string javaClass)
        {
            lock (gate)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (!scanned.Add(assembly) || !References(assembly, typeof(JavaVm).Assembly))
                    {
                        continue;
                    }
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    foreach (Type t in types)
                    {
                        RegisterAttribute register = t?.GetCustomAttribute<RegisterAttribute>(false);
                        if (register != null)
                        {
                            if (!managedTypes.TryGetValue(register.Name, out List<Type> list))
                            {
                                managedTypes[register.Name] = list = new List<Type>();
                            }
                            list.Add(t);
                        }
                    }
                }
                return managedTypes.TryGetValue(javaClass, out List<Type> result) ? new List<Type>(result) : new List<Type>();
            }
        }

        static bool References(Assembly assembly, Assembly target)
        {
            if (assembly == target)
            {
                return true;
            }
            foreach (AssemblyName name in assembly.GetReferencedAssemblies())
            {
                if (name.Name == target.GetName().Name)
                {
                    return true;
                }
            }
            return false;
        }

        // ---- creating Java objects ----

        /// <summary>Allocates an object of a Java class whose constructor has not run; returns a local reference.</summary>
        internal static IntPtr Allocate(string javaClass)
        {
            Type type = SideType(javaClass) ?? throw new InvalidOperationException("No Java-side class " + javaClass);
            // Like JNI's AllocObject, no constructor or field initializer runs here. Fields keep
            // their default values until Construct.
            object instance = RuntimeHelpers.GetUninitializedObject(type);
            Add(instance);
            return NewLocalRef(instance);
        }

        /// <summary>Runs the Java constructor with the given signature on an allocated object.</summary>
        internal static void Construct(IntPtr handle, string signature, object[] args)
        {
            object target = Resolve(handle);
            MethodBase ctor = JavaMember(target.GetType(), ".ctor", signature);
            ctor.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // ---- calls ----

        internal static IntPtr MethodId(string member)
        {
            lock (gate)
            {
                if (!methodIds.TryGetValue(member, out IntPtr id))
                {
                    // IDs depend only on "name.signature", not on the class, and nothing checks
                    // that the method exists. A missing method surfaces as MissingMethodException
                    // at call time, where JNI's GetMethodID fails at once with NoSuchMethodError.
                    id = new IntPtr(methodIds.Count + 1);
                    methodIds[member] = id;
                    methodNames[id] = member;
                }
                return id;
            }
        }

        internal static string MethodName(IntPtr id)
        {
            lock (gate)
            {
                return methodNames[id];
            }
        }

        /// <summary>
        /// A Java virtual call made by Java code: if the object's managed peer is a managed subclass
        /// (or implementor) overriding the method, the call goes back to managed code through the
        /// connector its [Register] names; otherwise the Java-side implementation runs.
        /// </summary>
        internal static object Call(object target, string member, object[] args)
        {
            Java.Lang.Object peer = PeerOf(target);
            MethodInfo connector = peer == null ? null : Connector(peer.GetType(), member);
            return connector == null ? CallJava(target, member, args) : CallManaged(connector, peer, member, args);
        }

        /// <summary>Runs the Java-side implementation of a method.</summary>
        internal static object CallJava(object target, string member, object[] args)
        {
            if (!(target is JavaObject))
            {
                throw new MissingMethodException("No Java implementation of " + member + " on " + ClassNameOf(target));
            }
            int dot = member.IndexOf('.');
            MethodBase method = JavaMember(target.GetType(), member.Substring(0, dot), member.Substring(dot + 1));
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static object CallManaged(MethodInfo connector, Java.Lang.Object peer, string member, object[] args)
        {
            var handler = (Delegate)connector.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
            string signature = member.Substring(member.IndexOf('.') + 1);
            char[] kinds = ParameterKinds(signature);
            var native = new object[args.Length + 2];
            // The JNIEnv pointer passed to the managed callback is always zero, where a real VM
            // passes a valid environment.
            native[0] = IntPtr.Zero;
            native[1] = HandleOf(peer);
            for (int i = 0; i < args.Length; i++)
            {
                native[i + 2] = kinds[i] == 'L' ? HandleOf(args[i]) : args[i];
            }
            object result = handler.Method.Invoke(handler.Target, BindingFlags.DoNotWrapExceptions, null, native, null);
            if (signature[signature.Length - 1] != ';')
            {
                return result;
            }
            // An object-returning callback hands back a local reference. It is resolved, then
            // released, so the caller gets the object itself.
            object value = Resolve((IntPtr)result);
            DeleteRef((IntPtr)result);
            return value;
        }

        /// <summary>The connector getter of the [Register]ed Java method the managed type overrides or implements, or null.</summary>
        static MethodInfo Connector(Type peerType, string member)
        {
            return connectors.GetOrAdd((peerType, member), key =>
            {
                for (Type t = key.Item1; t != null && !IsBound(t); t = t.BaseType)
                {
                    foreach (MethodInfo method in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
                    {
                        MethodInfo root = method.GetBaseDefinition();
                        if (root != method && Registers(root, key.Item2, out string connector))
                        {
                            return ConnectorGetter(root.DeclaringType, connector);
                        }
                    }
                    foreach (Type face in t.GetInterfaces())
                    {
                        InterfaceMapping map = t.GetInterfaceMap(face);
                        for (int i = 0; i < map.InterfaceMethods.Length; i++)
                        {
                            if (!IsBound(map.TargetMethods[i].DeclaringType) && Registers(map.InterfaceMethods[i], key.Item2, out string connector))
                            {
                                return ConnectorGetter(face, connector);
                            }
                        }
                    }
                }
                return null;
            });
        }

        /// <summary>True for types whose Java code is the Java side itself (bindings, framework stand-ins), not a managed override.</summary>
        static bool IsBound(Type type)
        {
            return type == typeof(Java.Lang.Object) || type.Assembly == typeof(JavaVm).Assembly || (type.GetCustomAttribute<RegisterAttribute>(false)?.DoNotGenerateAcw ?? false);
        }

        static bool Registers(MethodInfo method, string member, out string connector)
        {
            RegisterAttribute register = method.GetCustomAttribute<RegisterAttribute>(false);
            connector = register?.Connector;
            return register != null && register.Signature != null && register.Name + "." + register.Signature == member;
        }

        /// <summary>"GetXHandler" on the declaring type, or "GetXHandler:Namespace.Type, Assembly".</summary>
        static MethodInfo ConnectorGetter(Type declaring, string connector)
        {
            int colon = connector.IndexOf(':');
            Type type = colon < 0 ? declaring : Type.GetType(connector.Substring(colon + 1), true);
            string name = colon < 0 ? connector : connector.Substring(0, colon);
            return type.GetMethod(name, AnyStatic, null, Type.EmptyTypes, null) ?? throw new MissingMethodException(type.FullName, name);
        }

        /// <summary>A Java-side method (or constructor, name ".ctor") by Java name and JNI signature.</summary>
        static MethodBase JavaMember(Type type, string name, string signature)
        {
            return javaMembers.GetOrAdd((type, name + "." + signature), key =>
            {
                char[] kinds = ParameterKinds(signature);
                char returns = signature[signature.IndexOf(')') + 1];
                IEnumerable<MethodBase> candidates = name == ".ctor" ? type.GetConstructors(AnyInstance) : (IEnumerable<MethodBase>)type.GetMethods(AnyInstance);
                // The Java name maps to the C# name by capitalising its first letter, so "onDraw"
                // is looked up as "OnDraw". Overloads are told apart only by kind letters: every
                // 'L' parameter matches any reference type, unlike JNI, which matches exact class
                // names.
                string csName = name == ".ctor" ? ".ctor" : char.ToUpperInvariant(name[0]) + name.Substring(1);
                foreach (MethodBase candidate in candidates)
                {
                    ParameterInfo[] parameters = candidate.GetParameters();
                    if (candidate.Name != csName || parameters.Length != kinds.Length)
                    {
                        continue;
                    }
                    bool same = candidate is ConstructorInfo ? returns == 'V' : KindOf(((MethodInfo)candidate).ReturnType) == returns;
                    for (int i = 0; same && i < kinds.Length; i++)
                    {
                        same = KindOf(parameters[i].ParameterType) == kinds[i];
                    }
                    if (same)
                    {
                        return candidate;
                    }
                }
                throw new MissingMethodException("Java class " + JavaName(type) + " has no method " + key.Item2);
            });
        }

        /// <summary>A Java-side field by its Java name ("mDownX.I").</summary>
        internal static FieldInfo Field(object target, string member)
        {
            return javaFields.GetOrAdd((target.GetType(), member), key =>
            {
                // Only the part before the dot is used. The type after it is not checked against
                // the field's type, as JNI's GetFieldID would.
                string name = key.Item2.Substring(0, key.Item2.IndexOf('.'));
                for (Type t = key.Item1; t != null; t = t.BaseType)
                {
                    FieldInfo field = t.GetField(name, AnyInstance | BindingFlags.DeclaredOnly);
                    if (field != null)
                    {
                        return field;
                    }
                }
                throw new MissingFieldException("Java class " + ClassNameOf(target) + " has no field " + key.Item2);
            });
        }

        // ---- JNI signatures and argument slots ----

        static char[] ParameterKinds(string signature)
        {
            var kinds = new List<char>();
            int i = signature.IndexOf('(') + 1;
            while (signature[i] != ')')
            {
                kinds.Add(signature[i]);
                i = signature[i] == 'L' ? signature.IndexOf(';', i) + 1 : i + 1;
            }
            return kinds.ToArray();
        }

        static char KindOf(Type type)
        {
            if (type == typeof(void))
            {
                return 'V';
            }
            if (type == typeof(bool))
            {
                return 'Z';
            }
            if (type == typeof(int))
            {
                return 'I';
            }
            return type == typeof(float) ? 'F' : 'L';
        }

        /// <summary>Reads the argument slots of a call or constructor with the given (member id or) signature.</summary>
        internal static unsafe object[] ReadArguments(string signature, JniArgumentValue* slots)
        {
            char[] kinds = ParameterKinds(signature);
            var args = new object[kinds.Length];
            for (int i = 0; i < kinds.Length; i++)
            {
                switch (kinds[i])
                {
                    case 'Z':
                        args[i] = slots[i].Z;
                        break;
                    case 'I':
                        args[i] = slots[i].I;
                        break;
                    case 'F':
                        args[i] = slots[i].F;
                        break;
                    case 'L':
                        args[i] = Resolve(slots[i].L);
                        break;
                    default:
                        // Only boolean, int, float and object arguments are read. Long, double,
                        // byte, char, short and array arguments, which JNI supports, throw here.
                        throw new NotSupportedException("JNI argument type " + kinds[i] + " in " + signature);
                }
            }
            return args;
        }
    }
}
