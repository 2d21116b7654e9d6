/*
 * Exported through MEF as the module registrar with id XPR-Driver and version 1, it fills the
 * Unity container passed to RegisterModule. RegisterModule first enables interception and
 * registers the interceptor controller. It then runs the shared UI registrar and finally
 * auto-registers this module's widget systems, errors, properties, reducers and image.
 * SetDevelopmentMode mirrors the development flag into the SDK constants.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using GeneralModuleCore.Dtos;
using GeneralModuleUi.Device;
using GeneralModuleUi.Module;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProductUtils.Module;
using Unity;
using Unity.AutoRegistration;
using Unity.Injection;
using Unity.Interception.ContainerIntegration;
using Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception;
using Unity.Lifetime;
using Unity.Registration;
using XprDriver.Device;
using XprDriver.Holders;
using XprDriverModuleSdk.Device;
using XprDriverModuleSdk.Utils;
using XprDriver.Mvvm.Models;
using XprDriver.Mvvm.ViewExecutors;
using XprDriver.Mvvm.ViewModels;

namespace XprDriver.Module
{
    [Export(typeof(IModuleRegistrar))]
    [ExportMetadata("Id", "XPR-Driver")]
    [ExportMetadata("Version", 1)]
    public class XprDriverRegistrar : AbstracModuleRegistrar
    {
        protected override Assembly AssemblyRegistrar { get; } = Assembly.GetExecutingAssembly();

        public override string Id { get; } = "XPR-Driver";

        protected override void RegisterModule(UnityContainer container, bool isDevelopment)
        {
            // The Interception extension has to be added before any registration that carries
            // interceptor injection members, or those members cannot be applied.
            container.AddNewExtension<Interception>();
            var interceptorList = new List<InjectionMember>
                {
                    new InterceptionBehavior<InterceptionBehavior>(),
                    new Interceptor<InterfaceInterceptor>()
                };

            // The per-resolve lifetime gives every Resolve call its own wrapper. The interface
            // interceptor wraps that wrapper in a proxy that runs the InterceptionBehavior class
            // on each interface call.
            container.RegisterType<IXprDriverInterceptorController, XprDriverInterceptorController>(
                new PerResolveLifetimeManager(),
                interceptorList.ToArray()
            );

            new GeneralUiRegistrar().Register(container, isDevelopment);
            RegisterModuleErrorsAndProperties(container);
        }

        protected void RegisterModuleErrorsAndProperties(UnityContainer container)
        {
            var referencedAssemblies = GetReferencedAssemblies();

            // Implementations are registered as named singletons, so several classes can implement
            // one interface side by side; module images get a single unnamed default mapping
            // instead.
            container.ConfigureAutoRegistration()
                .Exclude(type => IsClassFromCurrentOrReferencedAssemblyExclude(type, referencedAssemblies))
                .Include(If.Implements<IUiDeviceSystem>, Then.Register().UsingSingletonMode().WithTypeName())
                .Include(If.Implements<IDeviceError>, Then.Register().UsingSingletonMode().WithTypeName())
                .Include(If.Implements<IPropertyWithKey>,
                    Then.Register().UsingSingletonMode().WithTypeName())
                .Include(If.Implements<GeneralModuleUi.Redux.IWidgetReducer>,
                    Then.Register().UsingSingletonMode().WithTypeName())
                .Include(If.Implements<IModuleImage>,
                    Then.Register().UsingSingletonMode())
                .ApplyAutoRegistration();
        }

        protected string[] GetReferencedAssemblies()
        {
            // Keeps only referenced assemblies without a public key token, that is without a
            // strong name, and returns their full names for the exclusion filter above.
            return Assembly.GetExecutingAssembly().GetReferencedAssemblies()
                .Where(assembly => assembly.GetPublicKeyToken().Length == 0)
                .Select(assemblyWithName => assemblyWithName.FullName).ToArray();
        }

        protected override void SetDevelopmentMode(bool isDevelopment, UnityContainer container)
        {
            base.SetDevelopmentMode(isDevelopment, container);

            // This is read after the base call so that SDK code sees the flag as it stands once
            // the base has run.
            XprDriverSdkConstants.IsDevelopment = DevelopmentHolder.IsDevelopment;
        }
    }
}
