using System.ComponentModel.Composition;
using LorsaLix.Device;
using OptoProductUtils.Module;
using Unity;
using Unity.Lifetime;

namespace OptoProduct.Tests.Platform
{
    /// <summary>
    /// A module as the loader finds it in Modules/: its registrar gives the ICC-4c/PWM electronic
    /// type (a type of the portfolio table that no module of the tree serves) a controller resolver.
    /// </summary>
    [Export(typeof(IModuleRegistrar))]
    [ExportMetadata("Id", ModuleId)]
    [ExportMetadata("Version", 1)]
    public class TestModuleRegistrar : IModuleRegistrar
    {
        public const string ModuleId = "ICC-4c/PWM";

        public string Id => ModuleId;

        public void Register(UnityContainer container, bool isDevelopment)
        {
            container.RegisterType<IDeviceControllerResolver, TestDeviceControllerResolver>(new ContainerControlledLifetimeManager());
        }
    }
}
