// Stand-in for Unity's AndroidJavaProxy: the C# side of a Java interface. The Java side (here the
// C# stand-ins of the Java classes) calls back through Invoke.
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        internal readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        /// <summary>
        /// Calls the proxy's own method of that name, private ones included.
        /// </summary>
        public virtual void Invoke(string methodName, object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                throw new System.MissingMethodException(GetType().FullName, methodName);
            }
            method.Invoke(this, args);
        }
    }
}
