// Stand-in for the WebActivatorEx package, which no registry here serves: the two attributes the site
// uses, and what runs the methods they name, before the application starts and when it shuts down.
using System;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            Type = type;
            MethodName = methodName;
        }

        public Type Type { get; private set; }
        public string MethodName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ApplicationShutdownMethodAttribute : PreApplicationStartMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName)
            : base(type, methodName)
        {
        }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            Invoke(false);
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Invoke(true);
        }

        private static void Invoke(bool shutdown)
        {
            foreach (PreApplicationStartMethodAttribute attribute in typeof(ActivationManager).Assembly.GetCustomAttributes(typeof(PreApplicationStartMethodAttribute), false))
            {
                if (attribute is ApplicationShutdownMethodAttribute == shutdown)
                {
                    attribute.Type.GetMethod(attribute.MethodName).Invoke(null, null);
                }
            }
        }
    }
}
