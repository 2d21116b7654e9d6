using System.Collections.Generic;
using LorsaLix.Dtos;

namespace GeneralModuleUi.Holders
{
    /// <summary>
    /// Keeps the ids of the electronics a setup is built from.
    /// </summary>
    public interface IRequiredElectronicsHolder
    {
        void StoreRequiredElectronics(List<EntityId> requiredElectronicsIds);

        List<EntityId> GetRequiredElectronics();
    }
}
