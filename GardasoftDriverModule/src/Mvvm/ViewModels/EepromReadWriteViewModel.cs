using GardasoftDriverModule.Mvvm.Models;
using GardasoftDriverModule.Mvvm.ViewExecutors;
using GeneralLensesModule.Mvvm.ViewModels;

namespace GardasoftDriverModule.Mvvm.ViewModels
{
    /// <summary>
    /// The lens EEPROM widget; the lens base reads the whole EEPROM once the widget opens.
    /// </summary>
    public class EepromReadWriteViewModel :
        AbstractLensEepromReadWriteViewModel<IEepromReadWriteViewExecutor, EepromReadWriteModel, EepromReadWriteViewModel>
    {
    }
}
