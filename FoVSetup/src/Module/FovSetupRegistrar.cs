/*
 * Exported through MEF as the module registrar with id FoVSetup and version 1, and fills a Unity
 * container with the module's types. RegisterModule first adds the Interception extension and
 * registers the intercepted controller. It then runs the general UI registrar and auto-registers
 * device systems, device errors, keyed properties, widget reducers and module images from the
 * module's assemblies. Finally it adds the convert and autofocus managers as singletons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using Unity;
using Unity.AutoRegistration;
using Unity.Interception;
using Unity.Injection;
using Unity.Interception.ContainerIntegration;
using Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception;
using Unity.Lifetime;
using Unity.Registration;
using GeneralModuleCore.Device;
using GeneralModuleCore.Services;
using GeneralModuleUi.Device;
using GeneralModuleUi.Module;
using GeneralModuleUi.Redux;
using GeneralModuleUi.Services;
using LorsaLix.Dtos;
using LorsaLix.Device;
using FoVSetup.Holders;
using FoVSetup.Mvvm.Models;
using FoVSetup.Mvvm.ViewExecutors;
using GenICamModuleSdk.Device;
using MrE2ModuleSdk.Device;
using MrE2ModuleSdk.Services;
using OptoProductUtils.Module;
using GeneralAutofocusSetup.Services;

namespace FoVSetup.Module
{
    [Export(typeof(IModuleRegistrar))]
    [ExportMetadata("Id", "FoVSetup")]
    [ExportMetadata("Version", 1)]
    public class FovSetupRegistrar : AbstracModuleRegistrar
    {
        public override string Id
        {
            get { return "FoVSetup"; }
        }

        protected override Assembly AssemblyRegistrar => Assembly.GetExecutingAssembly();

        protected override void RegisterModule(UnityContainer container, bool isDevelopment)
        {
            // The extension has to be present before the registration below, whose injection
            // members configure an interception behavior and an interface interceptor.
            container.AddNewExtension<Interception>();
            var injectionMemberFovSetup = new List<InjectionMember>
            {
                new InterceptionBehavior<GeneralModuleUi.Device.InterceptionBehavior>(),
                new Interceptor<InterfaceInterceptor>()
            };
            // PerResolveLifetimeManager shares one instance within a single resolve call. The
            // interface interceptor routes calls made through IFovSetupInterceptorController
            // through the general UI InterceptionBehavior.
            container.RegisterType<IFovSetupInterceptorController, FovSetupInterceptorController>(new PerResolveLifetimeManager(), injectionMemberFovSetup.ToArray());
            
            var generalUiRegistrar = new GeneralModuleUi.Module.GeneralUiRegistrar();
            generalUiRegistrar.Register(container, isDevelopment);
            
            RegisterModuleErrorsAndProperties(container);
            RegisterServiceAsSingleton<IConvertManager, ConvertManager>(container);
            RegisterServiceAsSingleton<IAutofocusServiceManager, AutofocusServiceManager>(container);
        }

        private void RegisterModuleErrorsAndProperties(UnityContainer container)
        {
            var referencedAssemblies = GetReferencedAssemblies();
            // The exclude predicate gets the referenced assembly names that are not strong-named.
            // WithTypeName registers each match under a name, so several implementations of the
            // same interface can be registered side by side.
            container.ConfigureAutoRegistration()
                .Exclude(type => IsClassFromCurrentOrReferencedAssemblyExclude(type, referencedAssemblies))
                .Include(If.Implements<IUiDeviceSystem>, Then.Register().UsingSingletonMode().WithTypeName())
                .Include(If.Implements<IDeviceError>, Then.Register().UsingSingletonMode().WithTypeName())
                .Include(If.Implements<IPropertyWithKey>, Then.Register().UsingSingletonMode().WithTypeName())
                .Include(If.Implements<IWidgetReducer>, Then.Register().UsingSingletonMode().WithTypeName())
                .Include(If.Implements<IModuleImage>, Then.Register().UsingSingletonMode())
                .ApplyAutoRegistration();
        }

        /// <summary>
        /// Returns the full names of referenced assemblies whose public key token is empty, that
        /// is, those without a strong name.
        /// </summary>
        protected string[] GetReferencedAssemblies()
        {
            return Assembly.GetExecutingAssembly().GetReferencedAssemblies()
                .Where(assembly => assembly.GetPublicKeyToken().Length == 0)
                .Select(assemblyWithName => assemblyWithName.FullName)
                .ToArray();
        }
    }
}
