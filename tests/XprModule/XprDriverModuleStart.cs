/*
 * Builds the platform container headless and replaces the COM port manager with
 * ListedComportManager. It also records each connection manager port event in PollingEvents as
 * "added" or "removed" plus the electronic's id name. Connect picks the one XPR-Driver among the
 * available ports, and GetController and ResolveExecutor work on that connected electronic.
 * ResolveExecutor also needs exactly one product under it.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVo;
using EvmeVo.Dtos;
using EvmeVo.Services;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProduct.Tests.Platform;
using Unity;

namespace OptoProduct.Tests.XprModule
{
    /// <summary>
    /// The program started headless with the XPR-Driver module in Modules/XPR-Driver/, and the
    /// development XPR-Driver connected as the add-electronics dialog connects it.
    /// </summary>
    internal class XprDriverModuleStart
    {
        public static readonly ElectronicType XprDriver = new ElectronicType("XPR-Driver");

        public XprDriverModuleStart()
        {
            Container = PlatformStart.Load();
            // This is registered before IConnectionManager and IElectronicsManager are resolved
            // below.
            Container.RegisterInstance<IComportManager>(new ListedComportManager());
            // The handlers append in arrival order, and tests compare the whole list, so order and
            // count both matter.
            Container.Resolve<IConnectionManager>().PortAdded += electronic => PollingEvents.Add("added " + electronic.Id.Name);
            Container.Resolve<IConnectionManager>().PortRemoved += electronic => PollingEvents.Add("removed " + electronic.Id.Name);
            ElectronicsManager = Container.Resolve<IElectronicsManager>();
        }

        public UnityContainer Container { get; }

        public IElectronicsManager ElectronicsManager { get; }

        public List<string> PollingEvents { get; } = new List<string>();

        public IPlatformContextResolver ContextResolver => Container.Resolve<IPlatformContextResolver>();

        public ElectronicItemState Connect()
        {
            // Single throws unless exactly one available port carries the XPR-Driver type.
            return ElectronicsManager.Connect(ElectronicsManager.GetAvailablePorts()
                .Single(device => Equals(device.ElectronicItem.Properties.Type, XprDriver)));
        }

        public ISpecificDeviceController GetController(ElectronicItemState electronic)
        {
            // The controller resolver comes from the module context keyed by the XPR-Driver type.
            // After a disconnect it returns null for the id.
            return ContextResolver.Resolve<IDeviceControllerResolver>(XprDriver).Get(electronic.Id);
        }

        /// <summary>
        /// As a widget of the actuator gets its executor: from the module's container, then its
        /// model, then the widget id.
        /// </summary>
        public T ResolveExecutor<T>(ElectronicItemState electronic) where T : IWidgetViewExecutor
        {
            // Single throws unless the electronic has exactly one product.
            var product = Container.Resolve<IProductManager>().GetProducts(electronic).Single();
            var executor = ContextResolver.Resolve<T>(XprDriver);
            executor.PostConstructor();
            // The widget id uses entity 1 "Widget" with the actuator's id and properties.
            executor.WidgetId = new WidgetId(new EntityId(1, "Widget"), electronic.Id, product.Id, product.Properties);
            return executor;
        }
    }
}
