// Stand-in for Ninject and Ninject.Web.Common, not served here: what NinjectWebCommon calls, and a kernel that
// builds classes through their widest constructor, handed to MVC as Ninject's MVC package does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        Binding<T> Bind<T>();
        object Get(Type type);
    }

    public class Binding<T>
    {
        internal Dictionary<Type, Func<IKernel, object>> Bindings;

        public void To<U>() where U : T
        {
            Bindings[typeof(T)] = kernel => kernel.Get(typeof(U));
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            Bindings[typeof(T)] = kernel => method(kernel);
        }
    }

    public class StandardKernel : IKernel
    {
        readonly Dictionary<Type, Func<IKernel, object>> bindings = new Dictionary<Type, Func<IKernel, object>>();

        public Binding<T> Bind<T>()
        {
            return new Binding<T> { Bindings = bindings };
        }

        public object Get(Type type)
        {
            if (bindings.ContainsKey(type))
            {
                return bindings[type](this);
            }
            if (!type.IsClass || type.IsAbstract)
            {
                // An unbound interface or abstract class gives null here, unlike Ninject, which
                // throws an ActivationException.
                return null;
            }
            var constructor = type.GetConstructors().OrderBy(c => -c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Get(p.ParameterType)).ToArray());
        }

        public void Dispose()
        {
            bindings.Clear();
        }
    }
}

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernel)
        {
            kernel = createKernel();
            // GetServices always returns an empty array here, whereas Ninject's MVC resolver
            // returns every binding for the type.
            DependencyResolver.SetResolver(kernel.Get, type => new object[0]);
        }

        public void ShutDown()
        {
            kernel.Dispose();
        }
    }

    // This site needs none of the work of Ninject's modules.
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
        }

        public void Dispose()
        {
        }
    }

    public class OnePerRequestHttpModule : NinjectHttpModule
    {
    }

    public class HttpApplicationInitializationHttpModule : NinjectHttpModule
    {
    }
}
