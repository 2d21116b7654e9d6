/*
 * Turns a device error code into its message by searching the error definitions registered for an
 * electronic type, falling back to a localized unknown-error text.
 */
#region

using System.Linq;
using OptoProduct.Resources.Localization;
using EvmeVo.Services;
using LorsaLix.Dtos;
using Unity;

#endregion

namespace OptoProduct.Services
{
    public class ErrorFlagsTranslatorManager : IErrorFlagsTranslatorManager
    {
        private IPlatformContextResolver _contextResolver;

        [Dependency]
        public IPlatformContextResolver ContextResolver
        {
            set => _contextResolver = value;
        }

        public string GetErrorMessage(ElectronicType electronicType, IDeviceErrorState error)
        {
            // A code with no matching definition gives null and so the fallback; two definitions
            // sharing a code make SingleOrDefault throw.
            return _contextResolver.ResolveAll<IDeviceError>(electronicType)
                                   .SingleOrDefault(deviceError => error.Code == deviceError.Code)
                                  ?.ErrorMessage ?? Localization.DeviceError_UnknownError;
        }
    }
}
