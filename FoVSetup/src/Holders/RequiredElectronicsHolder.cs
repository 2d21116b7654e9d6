/*
 * Keeps the last stored list of required electronics ids and hands back that same list reference.
 */
using System.Collections.Generic;
using GeneralModuleUi.Holders;
using LorsaLix.Dtos;

namespace FoVSetup.Holders
{
	public class RequiredElectronicsHolder : IRequiredElectronicsHolder
	{
		private List<EntityId> _requiredElectronicsIds;

		public void StoreRequiredElectronics(List<EntityId> requiredElectronicsIds)
		{
			_requiredElectronicsIds = requiredElectronicsIds;
		}

		public List<EntityId> GetRequiredElectronics()
		{
			// Returns null until StoreRequiredElectronics is first called.
			return _requiredElectronicsIds;
		}
	}
}
