using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using EepromDecodersModule.EepromDecoders;
using GardasoftDriverModule.Device;
using GardasoftDriverModuleSdk.Utils;
using GeneralModuleUi.Device;
using GeneralModuleUi.Module;
using GeneralModuleUi.Services;
using OptoProductUtils.Module;
using Unity;
using Unity.Interception.ContainerIntegration;
using Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception;
using Unity.Lifetime;

namespace GardasoftDriverModule.Module
{
    /// <summary>
    /// The Gardasoft-Driver module: MEF finds it through this export. The convention of the base
    /// registers the module's classes; this adds what it cannot see.
    /// </summary>
    [Export(typeof(IModuleRegistrar))]
    [ExportMetadata("Id", "Gardasoft-Driver")]
    [ExportMetadata("Version", 1)]
    public class GardasoftDriverRegistrar : AbstracModuleRegistrar
    {
        protected override Assembly AssemblyRegistrar { get; } = Assembly.GetExecutingAssembly();

        public override string Id { get; } = "Gardasoft-Driver";

        protected override void RegisterModule(UnityContainer container, bool isDevelopment)
        {
            // Each resolve builds a new controller behind an interface proxy, so the calls into it
            // pass through the logging behaviour.
            container.AddNewExtension<Interception>();
            container.RegisterType<IGardasoftDriverInterceptorController, GardasoftDriverInterceptorController>(
                new PerResolveLifetimeManager(),
                new InterceptionBehavior<InterceptionBehavior>(),
                new Interceptor<InterfaceInterceptor>());

            new GeneralUiRegistrar().Register(container, isDevelopment);

            // The lens EEPROM decoders of the decoders module, each under its name: the EEPROM
            // executor gets them as an array, which Unity fills from named registrations.
            foreach (var decoder in GetLoadableTypes(typeof(ILensEepromStructureDecoder).Assembly)
                         .Where(type => type.IsClass && !type.IsAbstract && typeof(ILensEepromStructureDecoder).IsAssignableFrom(type)))
            {
                container.RegisterType(typeof(ILensEepromStructureDecoder), decoder, decoder.Name);
            }

            // The lens EEPROM executors check and write no CRC (AbstractLensEepromReadWriteViewExecutor),
            // so the EEPROM structure manager the framework's executor asks for is none.
            container.RegisterInstance<IEepromStructureManager>(null);
        }

        protected override void SetDevelopmentMode(bool isDevelopment, UnityContainer container)
        {
            base.SetDevelopmentMode(isDevelopment, container);
            GardasoftDriverSdkConstants.IsDevelopment = DevelopmentHolder.IsDevelopment;
        }
    }
}
