/*
 * Generic base for XPR EEPROM read/write view models. It inherits the shared read/write behaviour
 * and adds a bindable DecodedEeprom. Whenever the view executor reports a changed model, the base
 * handling runs first and the model's decoded structure is then copied into that property.
 */
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using GeneralXprActuatorsModule.Mvvm.Models;
using GeneralXprActuatorsModule.Resources;
using GeneralXprActuatorsModule.Services.EepromDecoders;
using Prism.Commands;

namespace GeneralXprActuatorsModule.Mvvm.ViewModels
{
    public abstract class AbstarctXprEepromReadWriteViewModel<TViewExecutor, TModel, TViewModel>
        : AbstractEepromReadWriteViewModel<TViewExecutor, TModel, TViewModel>
        where TViewExecutor : IGeneralEepromReadWriteViewExecutor<TModel>
        where TModel : AbstractXprEepromReadWriteModel
        where TViewModel : AbstractWidgetViewModel<TViewExecutor, TModel, TViewModel>
    {
        private XprEepromStructure _decodedEeprom;

        public XprEepromStructure DecodedEeprom
        {
            get => _decodedEeprom;
            set => SetProperty(ref _decodedEeprom, value);
        }

        public AbstarctXprEepromReadWriteViewModel()
        {
            // Sets the row count for every derived view model at construction, before any model
            // arrives.
            NumberOfRows = 560;
        }

        public override void OnViewExecutorChange(TModel model)
        {
            base.OnViewExecutorChange(model);

            if (DecodedEeprom != model.DecodedEeprom)
            {
                DecodedEeprom = model.DecodedEeprom;
            }
        }
    }
}
