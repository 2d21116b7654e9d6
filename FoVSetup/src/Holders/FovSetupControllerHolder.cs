/*
 * Looks up the FoV setup controller stored for an electronics id by passing the id unchanged to
 * the base holder's Get.
 */
using FoVSetup.Module;
using GeneralModuleUi.Holders;
using LorsaLix;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace FoVSetup.Holders
{
    public class FovSetupControllerHolder : AbstractHolder<EntityId, IFovSetupController>, IFovSetupControllerHolder
    {
        public IFovSetupController GetController(EntityId electronicsId)
        {
            return Get(electronicsId);
        }
    }
}
