/*
 * Backs the firmware update widget, showing the chosen file path, the electronic type name and the
 * progress and warning visibility. Browse and update actions are forwarded to the view executor
 * module. After registration the widget tells the module which electronic type it serves. The
 * module then reports back through OnViewExecutorChange, which copies each model value only when
 * it differs from the current one. File selection, the update itself and the resulting state all
 * come from the module via the model.
 */
using GeneralModuleUi.Mvvm.Module.ViewModel;
using GeneralModuleUi.Mvvm.Platform;
using GeneralModuleUi.Services;
using OptoProduct.Mvvm.ViewExecutors;
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.State;
using OptoProduct.Resources.Localization;
using OptoProduct.Services;
using EvmeVo;
using System.Windows.Input;

namespace OptoProduct.Mvvm.ViewModel
{
    public class UpdateUtilityWidgetViewModel : AbstractPlatformWidgetViewModel<IUpdateUtilityWidgetViewExecutor, UpdateUtilityWidgetModel, UpdateUtilityWidgetViewModel>
    {
        string _filePath;

        public ICommand UpdateFirmwareCommand { get; set; }
        public ICommand BrowseFilesCommand { get; set; }

        public UpdateUtilityWidgetViewModel()
        {
            UpdateFirmwareCommand = new Prism.Commands.DelegateCommand(UpdateFirmware);
            BrowseFilesCommand = new Prism.Commands.DelegateCommand(BrowseFiles);
        }

        public string FilePath
        {
            get => _filePath;
            set
            {
                SetProperty(ref _filePath, value);
            }
        }

        string _electronicTypeName;
        public string ElectronicTypeName
        {
            get => _electronicTypeName;
            set
            {
                SetProperty(ref _electronicTypeName, value);
            }
        }

        System.Windows.Visibility _updateInProgressVisibility;
        public System.Windows.Visibility UpdateInProgressVisibility
        {
            get => _updateInProgressVisibility;
            set
            {
                SetProperty(ref _updateInProgressVisibility, value);
            }
        }

        bool _isUpdateNotInProgress;
        public bool IsUpdateNotInProgress
        {
            get => _isUpdateNotInProgress;
            set
            {
                SetProperty(ref _isUpdateNotInProgress, value);
            }
        }

        /// <summary>
        /// Passes the base class's ElectronicType to the module, the only value this widget sends
        /// it.
        /// </summary>
        public override void PostRegistration()
        {
            ViewExecutorModule.SetElectronicType(ElectronicType);
        }

        bool _isUpdateEnabled;
        public bool IsUpdateEnabled
        {
            get => _isUpdateEnabled;
            set
            {
                SetProperty(ref _isUpdateEnabled, value);
            }
        }

        public override void OnViewExecutorChange(UpdateUtilityWidgetModel model)
        {
            if (model is null)
            {
                return;
            }
            // Each field is compared first, so unchanged values are not written again.
            if (this.FilePath != model.Path)
            {
                this.FilePath = model.Path;
            }
            // The progress indicator follows the inverted flag: true (no update running) gives
            // Hidden, and false gives Visible. Hidden keeps the indicator's layout space, unlike
            // Collapsed. Visibility is recomputed only when the flag changes, so the two stay in
            // step as long as both are set here.
            if (this.IsUpdateNotInProgress != model.IsUpdateNotInProgress)
            {
                this.IsUpdateNotInProgress = model.IsUpdateNotInProgress;
                if (model.IsUpdateNotInProgress)
                {
                    this.UpdateInProgressVisibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    this.UpdateInProgressVisibility = System.Windows.Visibility.Visible;
                }
            }
            if (this.UpdateWarningMessageVisibility != model.UpdateWarningMessageVisibility)
            {
                this.UpdateWarningMessageVisibility = model.UpdateWarningMessageVisibility;
            }
            // The model's ElectronicType holds the displayed name, distinct from the
            // ElectronicType property passed to the module in PostRegistration.
            if (ElectronicTypeName != model.ElectronicType)
            {
                ElectronicTypeName = model.ElectronicType;
            }
        }

        System.Windows.Visibility _updateWarningMessageVisibility;
        public System.Windows.Visibility UpdateWarningMessageVisibility
        {
            get => _updateWarningMessageVisibility;
            set
            {
                SetProperty(ref _updateWarningMessageVisibility, value);
            }
        }

        /// <summary>
        /// UpdateFirmware passes no path; the file in use is whatever the module holds, and that
        /// path reaches the view through model.Path.
        /// </summary>
        void UpdateFirmware()
        {
            ViewExecutorModule.UpdateFirmware();
        }

        void BrowseFiles()
        {
            ViewExecutorModule.BrowseFiles();
        }
    }
}
