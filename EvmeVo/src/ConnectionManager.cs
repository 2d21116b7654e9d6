/*
 * Turns polling requests into PortAdded and PortRemoved events for whoever subscribes. Start and
 * stop pass the given port straight through. Pause and restart arrive from the pause manager by
 * id: they are looked up among the product manager's electronics and raise the same events, or
 * nothing when no electronic has that id. Initialize must run after injection, since it subscribes
 * to PollingPauseManager.
 */
using System;
using System.Linq;
using GeneralModuleCore.Services;
using EvmeVo.Dtos;
using EvmeVo.Services;
using LorsaLix.Dtos;
using Unity;

namespace EvmeVo
{
    public class ConnectionManager : IConnectionManager
    {
        private IProductManager _productManager;

        [Dependency]
        public IProductManager ProductManager
        {
            set => _productManager = value;
        }

        [Dependency]
        public IPollingPauseManager PollingPauseManager { private get; set; }

        public void StartPollingPort(ElectronicItemState electronic)
        {
            PortAdded?.Invoke(electronic);
        }

        public void RestartPollingPort(EntityId electronicId)
        {
            var devicePort = GetDevicePortFromId(electronicId);

            if (devicePort != null)
            {
                PortAdded?.Invoke(devicePort);
            }
        }

        private ElectronicItemState GetDevicePortFromId(EntityId electronicId)
        {
            // SingleOrDefault gives null when nothing matches and throws when two electronics
            // share the id.
            return _productManager.GetAllElectronics().SingleOrDefault(electronic => Equals(electronic.Id, electronicId));
        }

        public void StopPollingPort(ElectronicItemState devicePort)
        {
            PortRemoved?.Invoke(devicePort);
        }

        public void PausePollingPort(EntityId electronicId)
        {
            var devicePort = GetDevicePortFromId(electronicId);

            if (devicePort != null)
            {
                PortRemoved?.Invoke(devicePort);
            }
        }

        public event Action<ElectronicItemState> PortAdded;
        public event Action<ElectronicItemState> PortRemoved;

        /// <summary>
        /// Each call adds another subscription, so a second call makes every pause or restart raise
        /// its event twice.
        /// </summary>
        public void Initialize()
        {
            PollingPauseManager.PausePollingEvent += PausePollingPort;
            PollingPauseManager.RestartPollingEvent += RestartPollingPort;
        }
    }
}
