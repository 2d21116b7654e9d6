/*
 * The firmware update widget's executor: picks a .hex file, sets the electronic type and starts
 * the update.
 */
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using LorsaLix.Dtos;
using OptoProduct.Mvvm.Models;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public interface IUpdateUtilityWidgetViewExecutor : IWidgetViewExecutor<UpdateUtilityWidgetModel>
    {
        void UpdateFirmware();

        void BrowseFiles();

        void SetElectronicType(ElectronicType electronicType);
    }
}
