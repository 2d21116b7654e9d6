/*
 * Declares no members; its whole contract comes from IInterceptorInitializationController.
 */
using LorsaLix.Device;

namespace EvmeVo.Device.Gardasoft
{
    public interface IInterceptorInitializationGardasoftController : IInterceptorInitializationController
    {
    }
}
