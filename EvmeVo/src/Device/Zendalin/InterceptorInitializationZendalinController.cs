/*
 * Wraps the injected Zendalin initialization controller, forwards the connection calls to it, and
 * decides whether a port belongs to a Zendalin unit.
 */
using EvmeVo.KnowledgeBase;
using LorsaLix.Device;
using LorsaLix.Dtos;
using Unity;

namespace EvmeVo.Device.Zendalin
{
    /// <summary>
    /// Zendalin PIDs are accepted without opening the port. FTDI and CP2102 ports are probed with
    /// a connect followed by a disconnect.
    /// </summary>
    public class InterceptorInitializationZendalinController : IInterceptorInitializationZendalinController
    {
        /// <summary>
        /// Set only through SourceController by Unity injection; every member except the
        /// Zendalin-PID branch dereferences it.
        /// </summary>
        private IInitializationZendalinDeviceController _sourceController;

        public bool IsSupportedController(IDevicePort device)
        {
            if (device.Pid == EvmeVoConstants.ZendalinPid)
            {
                return true;
            }
            var result = false;
            // Any other PID returns false. PIDs are compared with case-sensitive ==. With
            // InitializationZendalinController as the source, the Disconnect that always follows
            // the probe also sets ElectronicsType to null.
            if (device.Pid == EvmeVoConstants.FtdiPid || device.Pid == EvmeVoConstants.CP2102Pid)
            {
                result = Connect(device);
                Disconnect();
            }

            return result;
        }

        [Dependency]
        public IInitializationZendalinDeviceController SourceController
        {
            set { _sourceController = value; }
        }

        /// <summary>
        /// Reads the source controller's value on every access, so it reflects the most recent
        /// Connect or Disconnect.
        /// </summary>
        public ElectronicProperties ElectronicsType => _sourceController.ElectronicsType;

        public bool Connect(IDevicePort port)
        {
            return _sourceController.Connect(port);
        }

        public void Disconnect()
        {
            _sourceController.Disconnect();
        }

        public bool IsConnected()
        {
            return _sourceController.IsConnected();
        }

        public bool Reconnect()
        {
            return _sourceController.Reconnect();
        }

    }
}
