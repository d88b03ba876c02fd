// Stand-in for the Ninject.Web.Common package, which no registry here serves: the Bootstrapper that keeps
// the site's one kernel and hands it to MVC, and the three HTTP modules that NinjectWebCommon names.
using System;
using System.Web;
using System.Web.Mvc;
using Ninject.Activation.Caching;

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernelInstance;

        public IKernel Kernel
        {
            get { return kernelInstance; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernelInstance = createKernelCallback();
            DependencyResolver.SetResolver(type => kernelInstance.TryGet(type), type => kernelInstance.GetAll(type));
        }

        public void ShutDown()
        {
            kernelInstance.Dispose();
            kernelInstance = null;
        }
    }

    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.EndRequest += (sender, e) => new Bootstrapper().Kernel.Components.Get<ICache>().Clear(HttpContext.Current);
        }

        public void Dispose()
        {
        }
    }

    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            foreach (IHttpModule module in new Bootstrapper().Kernel.GetAll<IHttpModule>())
            {
                module.Init(application);
            }
        }

        /// <summary>
        /// In this stub the body is empty, so the modules started in Init are never disposed; the
        /// package's module disposes each module it started.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        private readonly Func<IKernel> lazyKernel;

        public HttpApplicationInitializationHttpModule(Func<IKernel> lazyKernel)
        {
            this.lazyKernel = lazyKernel;
        }

        public void Init(HttpApplication application)
        {
            lazyKernel().Inject(application);
        }

        public void Dispose()
        {
        }
    }
}
