/*
 * Manages polling of electronic items' ports and raises events when a port is added or removed.
 */
using System;
using EvmeVo.Dtos;
using LorsaLix.Dtos;

namespace EvmeVo
{
    public interface IConnectionManager
    {
        void StartPollingPort(ElectronicItemState electronic);
        void RestartPollingPort(EntityId electronicId);
        void StopPollingPort(ElectronicItemState devicePort);
        void PausePollingPort(EntityId electronicId);
        event Action<ElectronicItemState> PortAdded;
        event Action<ElectronicItemState> PortRemoved;
        void Initialize();
    }
}
