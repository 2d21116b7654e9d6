using System.ComponentModel.Composition;
using System.Reflection;
using OptoProductUtils.Module;
using Unity;

namespace GenICamDriverModule.Module
{
    /// <summary>
    /// The GenICam camera module. Its holder, resolver, executor, view model and UI device system
    /// are registered by the convention of the base class.
    /// </summary>
    [Export(typeof(IModuleRegistrar))]
    [ExportMetadata("Id", "GenICamCamera")]
    [ExportMetadata("Version", 1)]
    public class GenICamCameraRegistrar : AbstracModuleRegistrar
    {
        protected override Assembly AssemblyRegistrar { get; } = Assembly.GetExecutingAssembly();

        public override string Id { get; } = "GenICamCamera";

        protected override void RegisterModule(UnityContainer container, bool isDevelopment)
        {
        }
    }
}
