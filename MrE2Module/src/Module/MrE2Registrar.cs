using System.ComponentModel.Composition;
using System.Reflection;
using GeneralModuleUi.Device;
using GeneralModuleUi.Module;
using MrE2Module.Device;
using MrE2ModuleSdk.Utils;
using OptoProductUtils.Module;
using Unity;
using Unity.Interception.ContainerIntegration;
using Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception;
using Unity.Lifetime;

namespace MrE2Module.Module
{
    /// <summary>
    /// The MR-E-2 module, found by MEF in Modules/MR-E-2/. The base's convention registers the rest
    /// of this assembly: the resolver, holder and services once, the executors and view models per
    /// resolve, and the UI systems, the property key and the reducers by type name.
    /// </summary>
    [Export(typeof(IModuleRegistrar))]
    [ExportMetadata("Id", "MR-E-2")]
    [ExportMetadata("Version", 1)]
    public class MrE2Registrar : AbstracModuleRegistrar
    {
        protected override Assembly AssemblyRegistrar { get; } = Assembly.GetExecutingAssembly();

        public override string Id { get; } = "MR-E-2";

        protected override void RegisterModule(UnityContainer container, bool isDevelopment)
        {
            // Each resolve builds a new controller wrapped in an interface proxy that runs the
            // interception behaviour around every call.
            container.AddNewExtension<Interception>();
            container.RegisterType<IMrE2ForMr15Dash30InterceptorController, MrE2ForMr15Dash30InterceptorController>(
                new PerResolveLifetimeManager(),
                new InterceptionBehavior<InterceptionBehavior>(),
                new Interceptor<InterfaceInterceptor>());

            new GeneralUiRegistrar().Register(container, isDevelopment);
        }

        protected override void SetDevelopmentMode(bool isDevelopment, UnityContainer container)
        {
            base.SetDevelopmentMode(isDevelopment, container);

            // In development mode the controllers use the SDK's dummy transporter.
            MrE2ModuleSdkConstants.IsDevelopment = DevelopmentHolder.IsDevelopment;
        }
    }
}
