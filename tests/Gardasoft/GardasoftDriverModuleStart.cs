using System.Collections.Generic;
using System.Linq;
using EvmeVo;
using EvmeVo.Dtos;
using EvmeVo.Services;
using GardasoftDriverModuleSdk.Device;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProduct.Tests.Platform;
using Unity;

namespace OptoProduct.Tests.Gardasoft
{
    /// <summary>
    /// The program started headless with the Gardasoft-Driver module in Modules/Gardasoft-Driver/,
    /// and a development Gardasoft-Driver of the serial search connected as the add-electronics
    /// dialog connects it.
    /// </summary>
    internal class GardasoftDriverModuleStart
    {
        public static readonly ElectronicType GardasoftDriver = new ElectronicType("Gardasoft-Driver");

        public GardasoftDriverModuleStart()
        {
            Container = PlatformStart.Load();
            Container.RegisterInstance<IComportManager>(new ListedComportManager());
            ElectronicsManager = Container.Resolve<IElectronicsManager>();
        }

        public UnityContainer Container { get; }

        public IElectronicsManager ElectronicsManager { get; }

        public IPlatformContextResolver ContextResolver => Container.Resolve<IPlatformContextResolver>();

        /// <summary>
        /// The container the module registered its classes in.
        /// </summary>
        public UnityContainer ModuleContainer => Container.Resolve<ModuleContextDto>(GardasoftDriver.Type).Context;

        public ElectronicItemState Connect(string serialNumber = "GARD1234")
        {
            return ElectronicsManager.Connect(ElectronicsManager.GetAvailablePorts()
                .Single(device => device.ElectronicItem.Id.Name == serialNumber));
        }

        public IGardasoftDriverDeviceController GetController(ElectronicItemState electronic)
        {
            return (IGardasoftDriverDeviceController)ContextResolver.Resolve<IDeviceControllerResolver>(GardasoftDriver).Get(electronic.Id);
        }

        public IList<ProductItemState> GetProducts(ElectronicItemState electronic)
        {
            return Container.Resolve<IProductManager>().GetProducts(electronic);
        }

        /// <summary>
        /// As a widget gets its executor: from the module's container, then its model, then the
        /// widget id, of the lens or, for an electronic system, of the controller alone.
        /// </summary>
        public T ResolveExecutor<T>(ElectronicItemState electronic, bool ofLens = true) where T : IWidgetViewExecutor
        {
            var lens = GetProducts(electronic).Single();
            var executor = ContextResolver.Resolve<T>(GardasoftDriver);
            executor.PostConstructor();
            executor.WidgetId = ofLens
                ? new WidgetId(new EntityId(1, "Widget"), electronic.Id, lens.Id, lens.Properties)
                : new WidgetId(new EntityId(1, "Widget"), electronic.Id, null, null);
            return executor;
        }
    }
}
