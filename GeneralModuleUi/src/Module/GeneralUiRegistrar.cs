using System.Reflection;
using OptoProductUtils.Module;
using Unity;

namespace GeneralModuleUi.Module
{
    /// <summary>
    /// Registers the classes of this UI framework in a module's container by the registration
    /// convention. Module registrars call it from RegisterModule; it is not a module itself.
    /// </summary>
    public class GeneralUiRegistrar : AbstracModuleRegistrar
    {
        public override string Id { get; } = "GeneralModuleUi";

        protected override Assembly AssemblyRegistrar { get; } = typeof(GeneralUiRegistrar).Assembly;

        protected override void RegisterModule(UnityContainer container, bool isDevelopment)
        {
        }
    }
}
