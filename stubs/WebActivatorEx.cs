// Stand-in for WebActivatorEx, not served here: runs the methods named by this assembly's
// PreApplicationStartMethod attributes at start, and by its ApplicationShutdownMethod ones at unload.
using System;
using System.Reflection;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.PreApplicationStartMethodAttribute), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : Attribute
    {
        readonly MethodInfo method;

        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            method = type.GetMethod(methodName);
        }

        public static void Run()
        {
            foreach (var a in typeof(PreApplicationStartMethodAttribute).Assembly.GetCustomAttributes<PreApplicationStartMethodAttribute>())
            {
                if (a is ApplicationShutdownMethodAttribute)
                {
                    // Here shutdown methods run when the app domain unloads; WebActivatorEx runs
                    // them from an HTTP module when the application shuts down.
                    AppDomain.CurrentDomain.DomainUnload += (sender, e) => a.method.Invoke(null, null);
                }
                else
                {
                    a.method.Invoke(null, null);
                }
            }
        }
    }

    public class ApplicationShutdownMethodAttribute : PreApplicationStartMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName)
        {
        }
    }
}
