/*
 * Fixes the generic lens EEPROM read/write executor contract to EepromReadWriteModel, adding no
 * members of its own.
 */
using GardasoftDriverModule.Mvvm.Models;
using GeneralLensesModule.Mvvm.ViewExecutors;

namespace GardasoftDriverModule.Mvvm.ViewExecutors
{
    public interface IEepromReadWriteViewExecutor : ILensEepromReadWriteViewExecutor<EepromReadWriteModel>
    {
    }
}
