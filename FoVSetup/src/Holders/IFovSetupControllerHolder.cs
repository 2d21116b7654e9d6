/*
 * Holder contract mapping an electronics entity id to its FoV setup controller, with direct
 * lookup.
 */
using FoVSetup.Module;
using GeneralModuleUi.Holders;
using LorsaLix.Dtos;

namespace FoVSetup.Holders
{
  public interface IFovSetupControllerHolder :IHolder<EntityId, IFovSetupController>
  {
    IFovSetupController GetController(EntityId electronicsId);
  }
}
