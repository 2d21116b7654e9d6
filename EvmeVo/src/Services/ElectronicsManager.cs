/*
 * Manages electronic units through per-type controller resolvers. Discovery probes free COM ports
 * one by one, runs the Ethernet and setup searchers in parallel, and keeps only results whose type
 * has a loaded module. Connecting a single unit resolves a controller and connects it. On success
 * it records the unit's products, starts polling and registers the port or IP pair, so later
 * searches skip that unit. Setups are assembled from the controllers the resolvers already hold
 * for their member units, and a count of connected setups is shared with the setup searchers.
 * Disconnect undoes these steps and finally drops the unit's products.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using OptoProductUtils.Module;
using EvmeVo.KnowledgeBase;
using EvmeVo.Dtos;
using LorsaLix;
using LorsaLix.Device;
using LorsaLix.Dtos;
using Unity;

namespace EvmeVo.Services
{
    /// <summary>
    /// Finds, connects and disconnects single units and combined setups, and offers only those
    /// whose type has a loaded module.
    /// </summary>
    public class ElectronicsManager : IoManager, IElectronicsManager
    {
        /// <summary>
        /// Each injected searcher runs once per GetAvailableEthernetDevices call; with an empty
        /// array the result is an empty list.
        /// </summary>
        [Dependency]
        public IEthernetDeviceSearcher[] EthernetDeviceSearchers { private get; set; }

        /// <summary>
        /// Each injected searcher runs once per GetAvailableSetups call, in parallel with the
        /// others.
        /// </summary>
        [Dependency]
        public ISetupSearcher[] SetupSearchers { private get; set; }

        [ImportMany]
        public IEnumerable<Lazy<IModuleRegistrar, IModuleRegistrarMetadata>> Registrators;

        /// <summary>
        /// Counts setups connected so far; searchers receive it when listing available setups.
        /// </summary>
        private long _availableSetupNumber;
        /// <summary>
        /// These three are filled only through the setter-only injection properties below, so they
        /// are null until the container has injected them.
        /// </summary>
        private IProductManager _productManager;
        private IElectronicProvider _electronicProvider;
        private IConnectionManager _connectionManager;

        /// <summary>
        /// Write-only, so the container can inject the value while the class reads only the field.
        /// </summary>
        [Dependency]
        public IProductManager ProductManager
        {
            set => _productManager = value;
        }

        [Dependency]
        public IElectronicProvider ElectronicProvider
        {
            set => _electronicProvider = value;
        }

        [Dependency]
        public IConnectionManager ConnectionManager
        {
            set => _connectionManager = value;
        }

        [Dependency]
        public IComportManager ComportManager { private get; set; }

        [Dependency]
        public IConnectedInterfacesManager ConnectedInterfacesManager { private get; set; }
        

        /// <summary>
        /// Gathers the controllers of all member units, COM ones first then Ethernet, and registers
        /// them as one setup.
        /// </summary>
        public ElectronicItemState Connect(SetupDetailDto setup, List<EntityId> requiredElectronics)
        {
            var setupDevices = new List<ISpecificDeviceController>();
            foreach (var device in setup.ComDevices)
            {
                // Get looks up a controller the resolver already holds for the member's id, rather
                // than calling Resolve as the single-unit Connect overloads do.
                var controller = GetResolver(device.ElectronicItem.Properties.Type)
                    .Get(device.ElectronicItem.Id);
                setupDevices.Add(controller);
            }
            foreach (var device in setup.EthernetDevices)
            {
                var controller = GetResolver(device.ElectronicItem.Properties.Type)
                    .Get(device.ElectronicItem.Id);
                setupDevices.Add(controller);
            }
            GetSetupResolver(setup.ElectronicItem.Properties.Type)
                .Resolve(setup.ElectronicItem.Id, setup.ElectronicItem.Properties, requiredElectronics, setupDevices.ToArray());
            // Unlike a single unit, a setup gets no products, no polling and no interface entry;
            // only the setup resolver's registration is made.
            var electronicItem = new ElectronicItemState(setup.ElectronicItem.Id,
                setup.ElectronicItem.Properties, requiredElectronics, true);
            // Bumped only after the setup resolver returned, so a throwing Resolve does not count.
            _availableSetupNumber++;
            return electronicItem;
        }

        public void Disconnect(ElectronicItemState electronic)
        {
            // A setup has no port of its own; only its registration is removed.
            if (electronic.IsSetup)
            {
                // Only the setup's own registration is removed; its member units stay connected
                // and registered.
                GetSetupResolver(electronic.Properties.Type).Unregister(electronic.Id);
            }
            else
            {
                // Polling stops before the controller disconnects, so the poller does not touch a
                // closing port.
                _connectionManager.StopPollingPort(electronic);
                // Get may return null, hence the null-conditional call below. Unregister and
                // RemoveInterface still run, so the id's registration and port entry are dropped
                // even without a live controller.
                var controller = GetResolver(electronic.Properties.Type)
                    .Get(electronic.Id);
                controller?.Disconnect();
                GetResolver(electronic.Properties.Type).Unregister(electronic.Id);
                // Once removed, the unit's COM port or IP address appears again in the
                // available-device searches.
                ConnectedInterfacesManager.RemoveInterface(electronic.Id);
            }
            // No longer held, so neither the exit clean-up nor a restart of polling reaches it.
            _productManager.RemoveAllProductsForElectronic(electronic);
        }

        /// <summary>
        /// Probes a port: connects only long enough to read the unit's identity, then always
        /// disconnects.
        /// </summary>
        public DeviceDetailDto TryToConnect(IDevicePort devicePort)
        {
            // No connect attempt is made when no initialization controller claims the port.
            var controller = GetSupportedInitializationController(devicePort);
            if (controller == null)
            {
                return null;
            }
            if (!controller.Connect(devicePort))
            {
                // Even a failed Connect is followed by Disconnect, so the probe ends the same way
                // on every path that reached Connect.
                controller.Disconnect();
                return null;
            }
            // The id falls back to the port name when the unit reports no serial. For example, a
            // unit on a port named COM3 that reports "NoSerialNumber" gets the id "COM3", while
            // one reporting "A12" gets the id "A12".
            var deviceDetailDto = new DeviceDetailDto(devicePort, 
                new ElectronicItemState(controller.ElectronicsType.SerialNumber == "NoSerialNumber" ? devicePort.Name : controller.ElectronicsType.SerialNumber, 
                    controller.ElectronicsType, null));
            controller.Disconnect();
            return deviceDetailDto;
        }

        /// <summary>
        /// SingleOrDefault throws if more than one initialization controller claims the port.
        /// </summary>
        private IInterceptorInitializationController GetSupportedInitializationController(IDevicePort devicePort)
        {
            // ResolveAll yields every registered initialization controller; if none claims the
            // port, the result is null.
            return ContextResolver.ResolveAll<IInterceptorInitializationController>().
                SingleOrDefault(
                    initController => initController.IsSupportedController(devicePort));
        }

        public ElectronicItemState Connect(DeviceDetailDto device)
        {
            // The controller is resolved for a COM connection; the Ethernet overload passes
            // ETHERNET instead.
            var specificController = GetResolver(device.ElectronicItem.Properties.Type)
                 .Resolve(device.ElectronicItem.Properties, device.ElectronicItem.Id, EConnectionType.COM_PORT);
            var connectionResult = specificController.Connect(device.Port);
            var electronicItemState = ElectronicItemState(connectionResult, specificController, device.ElectronicItem);
            if (electronicItemState == null)
            {
                return null;
            }
            // The port is recorded only after a successful connect, which keeps it out of later
            // GetAvailablePorts probes.
            ConnectedInterfacesManager.AddComport(electronicItemState.Id, device.Port);
            return electronicItemState;
        }

        /// <summary>
        /// On success assigns products, records them in the product manager and starts polling;
        /// returns null if not connected.
        /// </summary>
        private ElectronicItemState ElectronicItemState(bool connectionResult, ISpecificDeviceController specificController, ElectronicItemState deviceElectronicItem)
        {
            // The provider, not the raw bool, decides whether the connect attempt counts as
            // connected.
            if (!_electronicProvider.IsConnected(connectionResult))
            {
                return null;
            }
            specificController.AssignProducts();
            // The stored properties come from the connected controller's ElectronicsType, not from
            // the discovered item, and only the id is carried over.
            var electronicItemState = new ElectronicItemState(deviceElectronicItem.Id,
                specificController.ElectronicsType);

            // Products are recorded before polling starts. AddProductsInHolder uses
            // Dictionary.Add, so it throws if an equal state is already held.
            _productManager.AddProductsInHolder(electronicItemState, specificController.ProductTypesList.ToList());
            _connectionManager.StartPollingPort(electronicItemState);
            return electronicItemState;
        }

        public ElectronicItemState Connect(EthernetDeviceDetailDto device)
        {
            var controller = GetResolver(device.ElectronicItem.Properties.Type)
                .Resolve(device.ElectronicItem.Properties, device.ElectronicItem.Id.Copy(), EConnectionType.ETHERNET);
            var connectionResult = controller.Connect(device.IpPair);
            var electronicItemState = ElectronicItemState(connectionResult, controller, device.ElectronicItem);
            if (electronicItemState == null)
            {
                return null;
            }
            // Recording the IP pair makes GetAvailableEthernetDevices hide this address from later
            // searches.
            ConnectedInterfacesManager.AddIpPair(electronicItemState.Id, device.IpPair);
            return electronicItemState;
        }

        public ImmutableList<KeyValuePair<string, string>> GetProperties(EntityId electronicId, ElectronicType electronicType)
        {
            // GetController searches only loaded types. The direct cast throws
            // InvalidCastException if the found controller is not an ISpecificDeviceController.
            var controller = (ISpecificDeviceController)GetController(electronicId);
            if (controller != null)
            {
                // The keys combine the platform's general keys with the module's keys for this
                // type. Each property id must match exactly one of them, or Single throws.
                IList<IPropertyWithKey> propertiesKeys = GetPropertyKeys(electronicType);
                return controller.GetElectronicProperties()
                    .Select(property => new KeyValuePair<string, string> (propertiesKeys.Single(key => key.Id == property.Id).Key, property.Property)).ToList()
                    .ToImmutableList();
            }
            // Null here means no loaded type had a live controller for this id.
            return null;
        }
        
        /// <summary>
        /// A unit with no live controller counts as reconnected.
        /// </summary>
        public bool Reconnect(ElectronicItemState device)
        {
            // The controller is looked up by the state's own type, not by searching all types as
            // GetProperties does.
            var controller = GetResolver(device.Properties.Type).Get(device.Id);
            if (controller == null)
            {
                return true;
            }
            // When the reconnect fails, polling stays stopped and false is returned to the caller.
            var result = controller.Reconnect();
            if (result)
            {
                // Polling restarts only after a successful reconnect.
                _connectionManager.StartPollingPort(device);
            }
            return result;
        }

        public ImmutableList<DeviceDetailDto> GetAvailablePorts()
        {
            // The enumerable is lazy; ToImmutableList runs the port probes here.
            var devices = _electronicProvider.ProvideElectronics(GetAvailablePortEnumerable().ToImmutableList());
            // The filter runs after the provider, so the provider also sees units whose module is
            // not loaded.
            return FilterDevicesByLoadedModules(devices);
        }

        private ImmutableList<DeviceDetailDto> FilterDevicesByLoadedModules(ImmutableList<DeviceDetailDto> devices)
        {
            // A device stays only if its type name appears in LoadedModules.
            return devices.Where(device =>
                EvmeVo.KnowledgeBase.EvmeVoConstants.LoadedModules.Contains(device.ElectronicItem
                    .Properties.Type.Type)).ToImmutableList();
        }

        public async Task<ImmutableList<EthernetDeviceDetailDto>> GetAvailableEthernetDevices()
        {
            List<EthernetDeviceDetailDto> resultDevices = new List<EthernetDeviceDetailDto>();
            List<Task> tasks = new List<Task>();
            foreach (var searcher in EthernetDeviceSearchers)
            {
                // Each searcher runs on its own task; results are merged under a lock because List
                // is not thread-safe.
                tasks.Add(Task.Run(async () =>
                {
                    var moduleDevices = await searcher.SearchDevices();
                    lock (resultDevices)
                    {
                        resultDevices.AddRange(moduleDevices);
                    }
                }));
            }
            // If any searcher throws, this await rethrows and the method returns nothing, even
            // though other searchers may already have merged their results.
            await Task.WhenAll(tasks);
            List<IIpAddressPortPair> connected = ConnectedInterfacesManager.GetAllConnectedIpPairs();
            var devices = resultDevices.Where(device =>
                !connected.Any(connectedIp => connectedIp.IpAddress.Equals(device.IpPair.IpAddress)));
            return FilterDevicesByLoadedModules(devices.ToImmutableList());
        }
        
        private ImmutableList<EthernetDeviceDetailDto> FilterDevicesByLoadedModules(ImmutableList<EthernetDeviceDetailDto> devices)
        {
            return devices.Where(device =>
                EvmeVo.KnowledgeBase.EvmeVoConstants.LoadedModules.Contains(device.ElectronicItem
                    .Properties.Type.Type)).ToImmutableList();
        }

        public async Task<ImmutableList<SetupDetailDto>> GetAvailableSetups(List<DeviceDetailDto> comportDevices, List<EthernetDeviceDetailDto> ethernetDevices)
        {
            List<SetupDetailDto> resultDevices = new List<SetupDetailDto>();
            List<Task> tasks = new List<Task>();
            foreach (var searcher in SetupSearchers)
            {
                tasks.Add(Task.Run(async () =>
                {
                    // Every searcher sees the same count of connected setups taken when its task
                    // runs.
                    var moduleDevices = await searcher.GetSetups(comportDevices, ethernetDevices, _availableSetupNumber);
                    lock (resultDevices)
                    {
                        resultDevices.AddRange(moduleDevices);
                    }
                }));
            }
            // As with the Ethernet search, one failing setup searcher makes the whole call throw.
            await Task.WhenAll(tasks);
            // Setups are filtered by their own type only; their member units were filtered by the
            // callers' earlier searches.
            return FilterSetupsByLoadedModules(resultDevices.ToImmutableList());
        }

        private ImmutableList<SetupDetailDto> FilterSetupsByLoadedModules(ImmutableList<SetupDetailDto> devices)
        {
            return devices.Where(setup =>
                EvmeVo.KnowledgeBase.EvmeVoConstants.LoadedModules.Contains(setup.ElectronicItem
                    .Properties.Type.Type)).ToImmutableList();
        }

        private IEnumerable<DeviceDetailDto> GetAvailablePortEnumerable()
        {
            IEnumerable<ComPort> comports = ComportManager.GetAllComPorts();
            List<IDevicePort> connectedPorts = ConnectedInterfacesManager.GetAllConnectedComPorts();
            // Ports already in use are skipped so a connected unit is never probed again.
            var availableComports = comports.Except(connectedPorts);
            foreach (var port in availableComports)
            {
                // Probes run lazily while the sequence is enumerated, so ports are tried one at a
                // time in the order the comport manager lists them.
                var connectedPort = TryToConnect(port);
                if (connectedPort != null)
                {
                    // Only ports where an initialization controller claimed the port and connected
                    // are yielded; the rest are silently skipped.
                    yield return connectedPort;
                }
            }
        }
    }
}
