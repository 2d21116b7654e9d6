/*
 * Relays each pause or restart request straight to the matching event's subscribers; it keeps no
 * state of its own.
 */
using System;
using LorsaLix.Dtos;

namespace GeneralModuleCore.Services
{
    public class PollingPauseManager : IPollingPauseManager
    {
        public event Action<EntityId> PausePollingEvent;

        public event Action<EntityId> RestartPollingEvent;

        public void PausePolling(EntityId electronicId)
        {
            // Without subscribers the request is dropped.
            PausePollingEvent?.Invoke(electronicId);
        }

        public void RestartPolling(EntityId electronicId)
        {
            RestartPollingEvent?.Invoke(electronicId);
        }
    }
}
