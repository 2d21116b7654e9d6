/*
 * Passes every connection call and ElectronicsType straight to an injected initialization
 * controller. It claims support only for the pid "A31E".
 */
using LorsaLix.Device;
using LorsaLix.Dtos;
using Unity.Attributes;

namespace EvmeVo.Device
{
    public class InterceptorInitializationZendalinController: IInterceptorInitializationZendalinController
    {
        private IInitializationZendalinDeviceController _sourceController;

        public bool IsSupportedController(string pid)
        {
            return pid == "A31E";
        }

        [Dependency]
        public IInitializationZendalinDeviceController SourceController { set => _sourceController = value; }

        /// <summary>
        /// Read through on every access, so it reflects the wrapped controller's latest Connect or
        /// Disconnect.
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
