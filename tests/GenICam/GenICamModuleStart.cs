using System;
using System.Linq;
using EvmeVo;
using EvmeVo.Dtos;
using EvmeVo.Services;
using GeneralModuleUi.Dto;
using GenICamDriverModule.Mvvm.ViewExecutors;
using GenICamModuleSdk.Device;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProduct.Tests.Platform;
using Unity;

namespace OptoProduct.Tests.GenICam
{
    /// <summary>
    /// The program started headless with the GenICam camera module in Modules/GenICamCamera/. The
    /// camera the GenICam search finds (the simulated camera on this machine) is connected as the
    /// add-electronics dialog connects it, and disconnected again at the end, since the camera
    /// takes one holder at a time.
    /// </summary>
    internal class GenICamModuleStart : IDisposable
    {
        public static readonly ElectronicType GenICamCamera = new ElectronicType("GenICamCamera");

        public GenICamModuleStart()
        {
            Container = PlatformStart.Load();
            ElectronicsManager = Container.Resolve<IElectronicsManager>();
        }

        public UnityContainer Container { get; }

        public IElectronicsManager ElectronicsManager { get; }

        public IPlatformContextResolver ContextResolver => Container.Resolve<IPlatformContextResolver>();

        public ElectronicItemState Electronic { get; private set; }

        public IGenICamDeviceController Connect()
        {
            return Connect(Container.Resolve<IEthernetDeviceSearcher>(nameof(GenICamEthernetDeviceSearcher)).SearchDevices().Result.Single());
        }

        public IGenICamDeviceController Connect(EthernetDeviceDetailDto camera)
        {
            Electronic = ElectronicsManager.Connect(camera);
            return (IGenICamDeviceController) ContextResolver.Resolve<IDeviceControllerResolver>(GenICamCamera).Get(Electronic.Id);
        }

        /// <summary>
        /// As a widget of the camera gets its executor: from the module's container, then its
        /// model, then the widget id.
        /// </summary>
        public ICameraPropertiesWidgetViewExecutor ResolveExecutor()
        {
            var executor = ContextResolver.Resolve<ICameraPropertiesWidgetViewExecutor>(GenICamCamera);
            executor.PostConstructor();
            executor.WidgetId = new WidgetId(new EntityId(1, "Widget"), Electronic.Id, null, null);
            return executor;
        }

        public void Dispose()
        {
            if (Electronic != null)
            {
                ElectronicsManager.Disconnect(Electronic);
            }
        }
    }
}
