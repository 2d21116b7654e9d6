using GeneralModuleUi.Mvvm.Module.ViewModel;
using MrE2Module.Mvvm.Models;
using MrE2Module.Mvvm.ViewExecutors;

namespace MrE2Module.Mvvm.ViewModels
{
    public class BoardEepromReadWriteViewModel : AbstractEepromReadWriteViewModel<IBoardEepromReadWriteViewExecutor,
        BoardEepromReadWriteModel, BoardEepromReadWriteViewModel>
    {
        /// <summary>
        /// The first read covers the whole board EEPROM: 16 rows of 8 bytes.
        /// </summary>
        public BoardEepromReadWriteViewModel()
        {
            StartIndex = 0;
            NumberOfRows = 16;
        }
    }
}
