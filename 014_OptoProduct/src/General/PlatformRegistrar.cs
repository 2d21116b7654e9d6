using System.Reflection;
using OptoProductUtils.Module;
using Unity;

namespace OptoProduct.General
{
    /// <summary>
    /// The platformRegistrar of ApplicationCoreLoader.Load: the shell's services, by the
    /// registration convention, before the core's.
    /// </summary>
    public class PlatformRegistrar : AbstracModuleRegistrar
    {
        protected override Assembly AssemblyRegistrar => Assembly.GetExecutingAssembly();

        /// <summary>
        /// The convention already registers the shell's services, and the core's (its managers,
        /// holders, and the searchers and interceptors by name); nothing is left for here yet.
        /// </summary>
        protected override void RegisterModule(UnityContainer container, bool isDevelopment)
        {
        }

        public override string Id => "Platform";
    }
}
