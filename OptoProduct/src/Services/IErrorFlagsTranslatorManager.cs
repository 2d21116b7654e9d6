/*
 * Translates an error state into text; the poller joins these, one a line.
 */
using LorsaLix.Dtos;

namespace OptoProduct.Services
{
    public interface IErrorFlagsTranslatorManager
    {
        string GetErrorMessage(ElectronicType electronicType, IDeviceErrorState error);
    }
}
