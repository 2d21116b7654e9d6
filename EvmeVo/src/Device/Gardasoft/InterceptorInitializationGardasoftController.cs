/*
 * Wraps the injected Gardasoft initialization controller and forwards every connection call to it.
 * It adds IsSupportedController, which probes candidate ports by opening and closing them.
 */
using EvmeVo.KnowledgeBase;
using LorsaLix.Device;
using LorsaLix.Dtos;
using Unity;

namespace EvmeVo.Device.Gardasoft
{
    public class InterceptorInitializationGardasoftController : IInterceptorInitializationGardasoftController
    {
        /// <summary>
        /// Set only through SourceController by Unity injection; every member dereferences it.
        /// </summary>
        private IInitializationGardasoftController _sourceController;
        
        [Dependency]
        public IInitializationGardasoftController SourceController { set { _sourceController = value; } }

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

        public bool IsSupportedController(IDevicePort device)
        {
            var result = false;
            // Only FTDI and CP2102 PIDs are probed. PIDs are compared with ordinal, case-sensitive
            // ==, so "ea60" would not match "EA60". Disconnect runs even when Connect fails, and
            // the result is that of Connect.
            if (device.Pid == EvmeVoConstants.FtdiPid || device.Pid == EvmeVoConstants.CP2102Pid)
            {
                result = Connect(device);
                Disconnect();
            }

            return result;
        }
    }
}
