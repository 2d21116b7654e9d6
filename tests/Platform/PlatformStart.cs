using EvmeVo;
using EvmeVo.KnowledgeBase;
using EvmeVo.Services;
using OptoProduct.General;
using Unity;

namespace OptoProduct.Tests.Platform
{
    /// <summary>
    /// The start as App does it, headless: Load with the shell's registrar, Initialize, then the
    /// connection manager. LoadedModules is emptied first, as in a new process.
    /// </summary>
    internal static class PlatformStart
    {
        public static UnityContainer Load(bool isDevelopment = true)
        {
            EvmeVoConstants.LoadedModules.Clear();
            var applicationCoreLoader = new ApplicationCoreLoader();
            applicationCoreLoader.Load(new PlatformRegistrar(), isDevelopment);
            applicationCoreLoader.Initialize();
            ApplicationCoreLoader.IoCContainer.Resolve<IConnectionManager>().Initialize();
            return ApplicationCoreLoader.IoCContainer;
        }
    }
}
