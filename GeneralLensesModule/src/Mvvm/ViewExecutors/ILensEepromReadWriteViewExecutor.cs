/*
 * Extends the general EEPROM executor contract with a query for the EEPROM size in bytes.
 */
using GeneralLensesModule.Mvvm.Models;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using Unity;

namespace GeneralLensesModule.Mvvm.ViewExecutors
{
    public interface ILensEepromReadWriteViewExecutor<TModel> : IGeneralEepromReadWriteViewExecutor<TModel>
        where TModel : AbstractLensEepromReadWriteModel
        
    {
        int GetNumberOfBytesInEeprom();
    }
}
