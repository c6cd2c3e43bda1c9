// Stand-in for Unity's JNI bridge classes AndroidJavaObject and AndroidJavaClass. There is no Java
// here: a Java class is the C# class of the same full name in this assembly, and its methods are
// reached by name through reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>
        /// The C# object that stands for the Java object.
        /// </summary>
        private readonly object javaObject;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaObject = Activator.CreateInstance(findClass(className), unwrap(args));
        }

        internal AndroidJavaObject(object javaObject)
        {
            this.javaObject = javaObject;
        }

        public void Call(string methodName, params object[] args)
        {
            invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)invoke(methodName, args);
        }

        private object invoke(string methodName, object[] args)
        {
            MethodInfo method = javaObject.GetType().GetMethod(methodName);
            if (method == null)
            {
                throw new MissingMethodException(javaObject.GetType().FullName, methodName);
            }
            return method.Invoke(javaObject, unwrap(args));
        }

        internal static Type findClass(string className)
        {
            Type type = typeof(AndroidJavaObject).Assembly.GetType(className);
            if (type == null)
            {
                throw new TypeLoadException("No Java class " + className);
            }
            return type;
        }

        /// <summary>
        /// An AndroidJavaObject argument reaches Java as the object it holds.
        /// </summary>
        private static object[] unwrap(object[] args)
        {
            return args.Select(a => a is AndroidJavaObject o ? o.javaObject : a).ToArray();
        }
    }

    public class AndroidJavaClass
    {
        private readonly Type javaClass;

        public AndroidJavaClass(string className)
        {
            javaClass = AndroidJavaObject.findClass(className);
        }

        /// <summary>
        /// Reads a static field of the class; an AndroidJavaObject T holds the field's value.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            object value = javaClass.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(value);
            }
            return (T)value;
        }
    }
}
