using System;
using LorsaLix.Dtos;

namespace GeneralModuleCore.Services
{
    /// <summary>
    /// Lets a widget pause the status polling of an electronic while it talks to it at length (e.g.
    /// a live view), and restart it afterwards. The connection manager listens to the events.
    /// </summary>
    public interface IPollingPauseManager
    {
        event Action<EntityId> PausePollingEvent;

        event Action<EntityId> RestartPollingEvent;

        void PausePolling(EntityId electronicId);

        void RestartPolling(EntityId electronicId);
    }
}
