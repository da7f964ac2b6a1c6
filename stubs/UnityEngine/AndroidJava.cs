// Stand-in for Unity's bridge to the device's Java runtime (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy): there is no Java here,
// so a Java class name resolves to the C# stand-in marked [JavaClass(name)], and calls and proxy callbacks go by method name.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace StandIn
{
    /// <summary>Marks a stand-in for a Java class: AndroidJavaObject and AndroidJavaClass find it by this name.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class JavaClassAttribute : Attribute
    {
        public readonly string Name;
        public JavaClassAttribute(string name) { Name = name; }

        internal static Type Find(string name) =>
            typeof(JavaClassAttribute).Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<JavaClassAttribute>()?.Name == name)
            ?? throw new UnityEngine.AndroidJavaException("java.lang.ClassNotFoundException: " + name);

        // Calls the public method of that name whose parameters take the arguments; a Java exception comes out as AndroidJavaException.
        internal static object Invoke(Type type, object target, string methodName, object[] args)
        {
            args = args ?? new object[0];
            var method = type.GetMethods(BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance))
                .FirstOrDefault(m => m.Name == methodName && Accepts(m.GetParameters(), args));
            if (method == null) throw new UnityEngine.AndroidJavaException("java.lang.NoSuchMethodError: " + type.Name + "." + methodName);
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        static bool Accepts(ParameterInfo[] parameters, object[] args) =>
            parameters.Length == args.Length && parameters.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(ok => ok);
    }
}

namespace UnityEngine
{
    using StandIn;

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    /// <summary>A Java object: here, the instance of a Java class stand-in.</summary>
    public class AndroidJavaObject
    {
        internal object instance;

        internal AndroidJavaObject() { }

        public void Call(string methodName, params object[] args) => JavaClassAttribute.Invoke(instance.GetType(), instance, methodName, args);
        public T Call<T>(string methodName, params object[] args) => Result<T>(JavaClassAttribute.Invoke(instance.GetType(), instance, methodName, args));

        internal static T Result<T>(object value) =>
            typeof(T) == typeof(AndroidJavaObject) && value != null ? (T)(object)new AndroidJavaObject { instance = value } : (T)value;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className) { type = JavaClassAttribute.Find(className); }

        public T CallStatic<T>(string methodName, params object[] args) => Result<T>(JavaClassAttribute.Invoke(type, null, methodName, args));
    }

    /// <summary>A C# object that Java code sees as an implementation of javaInterface; Java's calls arrive through Invoke.</summary>
    public class AndroidJavaProxy
    {
        internal readonly string InterfaceName;

        public AndroidJavaProxy(string javaInterface) { InterfaceName = javaInterface; }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            JavaClassAttribute.Invoke(GetType(), this, methodName, args);
            return null;
        }
    }
}
