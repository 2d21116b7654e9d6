/*
 * Lens-specific view-model layer that mirrors the decoded EEPROM structure from the model and
 * derives chart column headers from it. PostRegistration sizes the grid from the executor's byte
 * count. OnViewExecutorChange replaces DecodedEeprom only when the model holds a different
 * instance.
 */
using System.Collections.Generic;
using System.Linq;
using EepromDecodersModule.Dto;
using EepromDecodersModule.EepromDecoders;
using GeneralLensesModule.Mvvm.Models;
using GeneralLensesModule.Mvvm.ViewExecutors;
using GeneralLensesModule.Utils;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using LiveCharts;
using LiveCharts.Defaults;
using Prism.Mvvm;

namespace GeneralLensesModule.Mvvm.ViewModels
{
    /// <summary>
    /// All lenses eeprom read write common logic
    /// </summary>
    /// <typeparam name="TViewExecutor"></typeparam>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TViewModel"></typeparam>
    public abstract class AbstractLensEepromReadWriteViewModel<TViewExecutor, TModel, TViewModel>
        : AbstractEepromReadWriteViewModel<TViewExecutor, TModel, TViewModel>
        where TViewExecutor : ILensEepromReadWriteViewExecutor<TModel>
        where TModel : AbstractLensEepromReadWriteModel
        where TViewModel : AbstractWidgetViewModel<TViewExecutor, TModel, TViewModel>
    {
        private bool _isRawRepresentation;
        private LensEepromStructure _decodedEeprom;
        private List<ChartValues<ObservablePoint>> _temperatureSeriesChartList;
        private List<string> _seriesPointColumnNames;

        public LensEepromStructure DecodedEeprom
        {
            get => _decodedEeprom;
            set
            {
                // Every assignment refreshes the column headers. A null value or a structure
                // without points keeps the previous names.
                SetProperty(ref _decodedEeprom, value);
                GetColumnHeaders();
            }
        }

        /// <summary>
        /// The headers are the names of the first two values of the first measurement point in the
        /// first temperature series.
        /// </summary>
        private void GetColumnHeaders()
        {
            if (_decodedEeprom == null) { return; }
            var firstPoint = _decodedEeprom.TemperatureSeries.FirstOrDefault()?.MeasurementSeriesPoints
                ?.FirstOrDefault();
            if (firstPoint == null) { return; }

            var seriesPointColumns = new List<string>();
            foreach (var eepromValue in firstPoint.Take(2))
            {
                seriesPointColumns.Add(eepromValue.Name);
            }
            SeriesPointColumnNames = seriesPointColumns;
        }

        public List<string> SeriesPointColumnNames
        {
            get => _seriesPointColumnNames;
            set => _seriesPointColumnNames = value;
        }

        public List<ChartValues<ObservablePoint>> TemperatureSeriesChartList
        {
            get => _temperatureSeriesChartList;
            set => SetProperty(ref _temperatureSeriesChartList, value);
        }

        public bool IsRawRepresentation
        {
            get => _isRawRepresentation;
            set => SetProperty(ref _isRawRepresentation, value);
        }

        public override void PostRegistration()
        {
            // Integer division by 8 bytes per row, so 256 bytes give 32 rows and a partial row is
            // dropped. The executor call also updates its max index.
            NumberOfRows = ViewExecutorModule.GetNumberOfBytesInEeprom() / GeneralLensesModuleConstants.Eeprom.BytesPerRow;
            base.PostRegistration();
        }

        public override void OnViewExecutorChange(TModel model)
        {
            base.OnViewExecutorChange(model);
            // This is a reference comparison, so the same decoded instance is not reassigned.
            if (DecodedEeprom != model.DecodedEeprom)
            {
                // Creating new object that is empty to prevent the chart from redrawing unnecessarily
                DecodedEeprom = new LensEepromStructure(
                    new List<EepromValue>(),
                    new List<TemperatureSeries>());
                // The placeholder is replaced at once by the model's structure, which may be null.
                DecodedEeprom = model.DecodedEeprom;
            }
        }
    }
}
