// Stand-in for Unity's Android JNI bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy): calls go by Java class and method name to the C# classes marked [JavaClass].
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace JavaSide
{
    /// <summary>Marks a C# class as the stand-in for the named Java class.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class JavaClassAttribute : Attribute
    {
        public readonly string Name;
        public JavaClassAttribute(string name) { Name = name; }
    }
}

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        private static Dictionary<string, Type> s_classes;
        private readonly Type _type;
        private readonly object _target;

        public AndroidJavaObject(string className, params object[] args)
        {
            _type = FindClass(className);
            object[] converted;
            foreach (ConstructorInfo c in _type.GetConstructors())
            {
                if (TryConvertArgs(c.GetParameters(), Args(args), out converted))
                {
                    _target = Run(c, null, converted);
                    return;
                }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + ".<init>");
        }

        protected AndroidJavaObject(Type type, object target)
        {
            _type = type;
            _target = target;
        }

        /// <summary>Host side: wraps a C# object standing for a Java object; null stays null.</summary>
        public static AndroidJavaObject Wrap(object target)
        {
            if (target == null || target is AndroidJavaObject) return (AndroidJavaObject)target;
            return new AndroidJavaObject(target.GetType(), target);
        }

        /// <summary>
        /// Call and CallStatic both go through Dispatch here, so either one reaches static and
        /// instance methods alike; in Unity, Call looks up only instance methods and CallStatic
        /// only static ones.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { return ConvertResult<T>(Dispatch(methodName, args)); }
        public void Call(string methodName, params object[] args) { Dispatch(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return ConvertResult<T>(Dispatch(methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Dispatch(methodName, args); }

        public T GetStatic<T>(string fieldName)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
            PropertyInfo p = _type.GetProperty(fieldName, flags);
            if (p != null) return ConvertResult<T>(Run(p.GetGetMethod(), null, new object[0]));
            FieldInfo f = _type.GetField(fieldName, flags);
            if (f != null) return ConvertResult<T>(f.GetValue(null));
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
        }

        /// <summary>
        /// Releases nothing in this stub, unlike Unity, where Dispose frees the JNI global
        /// reference the object holds.
        /// </summary>
        public void Dispose() { }

        private object Dispatch(string methodName, object[] args)
        {
            args = Args(args);
            object[] converted;
            foreach (MethodInfo m in _type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
            {
                if (m.Name != methodName || !TryConvertArgs(m.GetParameters(), args, out converted)) continue;
                if (!m.IsStatic && _target == null)
                    throw new AndroidJavaException("java.lang.NullPointerException: " + methodName + " needs an instance");
                return Run(m, m.IsStatic ? null : _target, converted);
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + _type.Name + "." + methodName + " with " + args.Length + " arguments");
        }

        private static object[] Args(object[] args)
        {
            // A lone null passed as the params array means one null argument.
            return args ?? new object[] { null };
        }

        internal static object Run(MethodBase m, object target, object[] args)
        {
            try
            {
                return m is ConstructorInfo ? ((ConstructorInfo)m).Invoke(args) : m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static Type FindClass(string className)
        {
            if (s_classes == null)
            {
                var map = new Dictionary<string, Type>();
                foreach (Type t in typeof(AndroidJavaObject).Assembly.GetTypes())
                {
                    var attr = t.GetCustomAttribute<JavaSide.JavaClassAttribute>();
                    if (attr != null) map[attr.Name] = t;
                }
                s_classes = map;
            }
            Type type;
            if (className == null || !s_classes.TryGetValue(className, out type))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            return type;
        }

        internal static bool TryConvertArgs(ParameterInfo[] ps, object[] args, out object[] converted)
        {
            converted = new object[args.Length];
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < args.Length; i++)
            {
                if (!TryConvert(args[i], ps[i].ParameterType, out converted[i])) return false;
            }
            return true;
        }

        private static bool TryConvert(object arg, Type type, out object result)
        {
            AndroidJavaObject wrapped = arg as AndroidJavaObject;
            if (wrapped != null && !typeof(AndroidJavaObject).IsAssignableFrom(type)) arg = wrapped._target;
            result = arg;
            if (arg == null) return !type.IsValueType;
            if (type.IsInstanceOfType(arg)) return true;
            // A number of one type matches a parameter of any other numeric type here, so an int
            // argument fits a long parameter; Unity instead builds the JNI signature from each
            // argument's own type, so such a mismatch finds no method there.
            if (IsNumber(arg.GetType()) && IsNumber(type))
            {
                result = Convert.ChangeType(arg, type);
                return true;
            }
            if (type == typeof(AndroidJavaObject) && !(arg is string) && !arg.GetType().IsPrimitive)
            {
                result = Wrap(arg);
                return true;
            }
            return false;
        }

        internal static T ConvertResult<T>(object result)
        {
            if (result == null) return default(T);
            if (result is T) return (T)result;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)Wrap(result);
            if (IsNumber(typeof(T)) && IsNumber(result.GetType())) return (T)Convert.ChangeType(result, typeof(T));
            throw new AndroidJavaException("java.lang.ClassCastException: " + result.GetType().Name + " to " + typeof(T).Name);
        }

        private static bool IsNumber(Type t)
        {
            return t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte)
                || t == typeof(sbyte) || t == typeof(float) || t == typeof(double);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className), null) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string JavaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            JavaInterface = javaInterface;
        }

        /// <summary>Called by the Java side: runs the C# method of that name, wrapping arguments into AndroidJavaObject where asked.</summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            if (args == null) args = new object[0];
            object[] converted;
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (m.Name == methodName && AndroidJavaObject.TryConvertArgs(m.GetParameters(), args, out converted))
                {
                    return AndroidJavaObject.Wrap(AndroidJavaObject.Run(m, this, converted));
                }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + JavaInterface + "." + methodName);
        }
    }
}
