/*
 * Wires Ninject dependency injection into the web application's lifetime: WebActivatorEx calls
 * Start before the application starts and Stop when it shuts down. Start registers the per-request
 * and Ninject HTTP modules, then hands CreateKernel to the bootstrapper, which builds the kernel
 * once. RegisterServices supplies the repository binding that controller constructors receive.
 */
[assembly: WebActivatorEx.PreApplicationStartMethod(typeof(BloodDonationSystem.App_Start.NinjectWebCommon), "Start")]
[assembly: WebActivatorEx.ApplicationShutdownMethodAttribute(typeof(BloodDonationSystem.App_Start.NinjectWebCommon), "Stop")]

namespace BloodDonationSystem.App_Start
{
    using System;
    using System.Web;
    using BloodDonationSystem.Models;
    using Ninject.Web.Common;
    using Microsoft.Web.Infrastructure.DynamicModuleHelper;
    using Ninject;

    public static class NinjectWebCommon
    {
        private static readonly Bootstrapper bootstrapper = new Bootstrapper();
        public static void Start()
        {
          
            DynamicModuleUtility.RegisterModule(typeof(OnePerRequestHttpModule));
            DynamicModuleUtility.RegisterModule(typeof(NinjectHttpModule));
            // The modules must be registered before the kernel exists, because the bootstrapper's
            // kernel is what they resolve services from.
            bootstrapper.Initialize(CreateKernel);
        }
        
        public static void Stop()
        {
            bootstrapper.ShutDown();
        }
        
        private static IKernel CreateKernel()
        {
            var kernel = new StandardKernel();
            try
            {
                // Each call of the bound factory builds a new Bootstrapper and reads its Kernel.
                kernel.Bind<Func<IKernel>>().ToMethod(ctx => () => new Bootstrapper().Kernel);
                kernel.Bind<IHttpModule>().To<HttpApplicationInitializationHttpModule>();

                RegisterServices(kernel);
                return kernel;
            }
            catch
            {
                // A kernel that fails to configure is disposed before the exception is rethrown,
                // so startup fails rather than running with a half-built kernel.
                kernel.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Load your modules or register your services here!
        /// </summary>
        /// <param name="kernel">The kernel.</param>
        private static void RegisterServices(IKernel kernel)
        {
           // Each IDbRepository request gets a DbRepository, so both controllers' constructor
           // parameters are filled from here.
           kernel.Bind<IDbRepository>().To<DbRepository>();
        }        
    }
}
