using LorsaLix.Dtos;

namespace OptoProduct.Services
{
    public interface IErrorFlagsTranslatorManager
    {
        string GetErrorMessage(ElectronicType electronicId, IDeviceErrorState error);
    }
}
