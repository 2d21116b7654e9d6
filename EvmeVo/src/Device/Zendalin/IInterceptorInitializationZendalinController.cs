/*
 * Declares no members; its whole contract comes from IInterceptorInitializationController.
 */
using LorsaLix.Device;

namespace EvmeVo.Device.Zendalin
{
    public interface IInterceptorInitializationZendalinController : IInterceptorInitializationController
    {
    }
}
