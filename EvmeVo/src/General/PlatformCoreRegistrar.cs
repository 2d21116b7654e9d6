/*
 * Registers this module's core services in Unity. In development mode it chooses dummy
 * transporters and a dummy electronic provider, and the real ones otherwise.
 */
using System.Reflection;
using EvmeVo.Device.Gardasoft;
using EvmeVo.Device.Zendalin;
using EvmeVo.Services;
using OptoProductUtils.Module;
using Unity;
using Unity.Injection;
using Unity.Lifetime;

namespace EvmeVo.General
{
    public class PlatformCoreRegistrar : AbstracModuleRegistrar
    {
        protected override Assembly AssemblyRegistrar => Assembly.GetExecutingAssembly();
        
        protected override void RegisterModule(UnityContainer container, bool isDevelopment)
        {
            // A container-controlled singleton. After construction, Unity calls PostConstructor
            // with ApplicationCoreLoader.IoCContainer as it stands when RegisterModule runs.
            container.RegisterType<IPlatformContextResolver, ContextResolver>(new ContainerControlledLifetimeManager(),
                new InjectionMethod(nameof(IPlatformContextResolver.PostConstructor), ApplicationCoreLoader.IoCContainer));
            
            // These registrations have no lifetime manager, so Unity's default applies and each
            // resolve builds a new instance.
            if (isDevelopment)
            {
                container.RegisterType<IInitializationGardasoftTransporter, DummyInitializationGardasoftTransporter>();
                container.RegisterType<IInitializationZendalinTransporter, DummyInitializationZendalinTransporter>();
                container.RegisterType<IElectronicProvider, DummyElectronicProvider>();
            }
            else
            {
                container.RegisterType<IInitializationGardasoftTransporter, InitializationGardasoftTransporter>();
                container.RegisterType<IInitializationZendalinTransporter, InitializationZendalinTransporter>();
                container.RegisterType<IElectronicProvider, ElectronicProvider>();
            }
        }
        
        public override string Id => "Core";
    }
}
