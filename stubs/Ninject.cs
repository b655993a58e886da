// Stand-in for Ninject and Ninject.Web.Common (and the hook of Ninject's MVC package), not served here:
// only what NinjectWebCommon calls. The kernel answers a bound type through its binding, builds another
// class through its widest constructor, and answers null for the rest, as MVC's resolver expects.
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
        internal Func<IKernel, object> Make;

        public void To<U>() where U : T
        {
            Make = kernel => kernel.Get(typeof(U));
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            Make = kernel => method(kernel);
        }
    }

    public class StandardKernel : IKernel
    {
        readonly Dictionary<Type, Func<IKernel, object>> bindings = new Dictionary<Type, Func<IKernel, object>>();

        public Binding<T> Bind<T>()
        {
            var binding = new Binding<T>();
            bindings[typeof(T)] = kernel => binding.Make(kernel);
            return binding;
        }

        public object Get(Type type)
        {
            if (bindings.ContainsKey(type))
            {
                return bindings[type](this);
            }
            if (!type.IsClass || type.IsAbstract)
            {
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
            DependencyResolver.SetResolver(kernel.Get, type => new object[0]);
        }

        public void ShutDown()
        {
            kernel.Dispose();
        }
    }

    // Ninject's per-request and start-up modules: this site needs none of their work.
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
