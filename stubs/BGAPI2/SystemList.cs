// Stand-in for BGAPI2's system list, systems, interfaces and devices: one GenTL producer (system)
// with one network interface, on which the simulated camera of this machine is the one device.
// As with the SDK, a list shows its entries after Refresh, and an interface lists its devices
// only while it and its system are open. A device is opened by one holder at a time.
using System.Collections.Generic;
using System.Linq;

namespace BGAPI2
{
    public class SystemList
    {
        private readonly System _system = new System();

        public static SystemList Instance { get; } = new SystemList();

        public IEnumerable<System> Values { get; private set; } = Enumerable.Empty<System>();

        public void Refresh()
        {
            Values = new[] {_system};
        }
    }

    public class System
    {
        internal System()
        {
            Interfaces = new InterfaceList(this);
        }

        public string DisplayName => SimulatedGigECamera.GenTlProducer;

        public bool IsOpen { get; private set; }

        public InterfaceList Interfaces { get; }

        public void Open()
        {
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
        }
    }

    public class InterfaceList
    {
        private readonly System _system;
        private readonly Interface _interface = new Interface();

        internal InterfaceList(System system)
        {
            _system = system;
        }

        public IEnumerable<Interface> Values { get; private set; } = Enumerable.Empty<Interface>();

        /// <summary>
        /// The timeout is ignored here, and the list is rebuilt at once; the BGAPI2 SDK instead
        /// uses it as the wait, in milliseconds, for discovering interfaces.
        /// </summary>
        public void Refresh(ulong timeout)
        {
            Values = _system.IsOpen ? new[] {_interface} : Enumerable.Empty<Interface>();
        }
    }

    public class Interface
    {
        internal Interface()
        {
            Devices = new DeviceList(this);
        }

        public bool IsOpen { get; private set; }

        public DeviceList Devices { get; }

        public void Open()
        {
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
        }
    }

    public class DeviceList
    {
        private readonly Interface _interface;
        private readonly Device _camera = new Device(SimulatedGigECamera.Instance);
        private Dictionary<string, Device> _devices = new Dictionary<string, Device>();

        internal DeviceList(Interface networkInterface)
        {
            _interface = networkInterface;
        }

        public IEnumerable<string> Keys => _devices.Keys;

        public IEnumerable<Device> Values => _devices.Values;

        /// <summary>
        /// The timeout is ignored here, and the list is rebuilt at once; the BGAPI2 SDK instead
        /// waits up to that many milliseconds for devices to answer.
        /// </summary>
        public void Refresh(ulong timeout)
        {
            _devices = _interface.IsOpen
                ? new Dictionary<string, Device> {{_camera.Id, _camera}}
                : new Dictionary<string, Device>();
        }
    }

    public class Device
    {
        private readonly DataStream _dataStream;

        internal Device(SimulatedGigECamera camera)
        {
            RemoteNodeList = camera.Nodes;
            _dataStream = new DataStream(camera);
            DataStreams = new DataStreamList(this);
        }

        /// <summary>
        /// The camera is opened by its serial number.
        /// </summary>
        public string Id => SimulatedGigECamera.SerialNumber;

        public string SerialNumber => SimulatedGigECamera.SerialNumber;

        public string Vendor => SimulatedGigECamera.Vendor;

        public bool IsOpen { get; private set; }

        public NodeMap RemoteNodeList { get; }

        public DataStreamList DataStreams { get; }

        internal IEnumerable<DataStream> OpenDataStreams => IsOpen ? new[] {_dataStream} : Enumerable.Empty<DataStream>();

        public void Open()
        {
            if (IsOpen)
            {
                throw new global::System.InvalidOperationException($"The camera {Id} is already open.");
            }

            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
        }
    }

    public class DataStreamList
    {
        private readonly Device _device;

        internal DataStreamList(Device device)
        {
            _device = device;
        }

        public IEnumerable<DataStream> Values { get; private set; } = Enumerable.Empty<DataStream>();

        public void Refresh()
        {
            Values = _device.OpenDataStreams.ToList();
        }
    }
}
