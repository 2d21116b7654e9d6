using GeneralModuleUi.Mvvm.Module.ViewModel;
using MrE2Module.Mvvm.Models;
using MrE2Module.Mvvm.ViewExecutors;

namespace MrE2Module.Mvvm.ViewModels
{
    public class MirrorEepromReadWriteViewModel : AbstractEepromReadWriteViewModel<IMirrorEepromReadWriteViewExecutor,
        MirrorEepromReadWriteModel, MirrorEepromReadWriteViewModel>
    {
        /// <summary>
        /// The first read covers the whole mirror EEPROM: 128 rows of 8 bytes.
        /// </summary>
        public MirrorEepromReadWriteViewModel()
        {
            StartIndex = 0;
            NumberOfRows = 128;
        }
    }
}
