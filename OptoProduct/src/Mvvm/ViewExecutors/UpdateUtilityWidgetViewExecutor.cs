/*
 * Runs a firmware update for the electronic device behind one widget. The single context-menu item
 * leads to UpdateFirmware, which checks the chosen file, locks the UI, shows a warning, pauses
 * port polling and starts a BackgroundWorker. DoUpdate switches the device into update mode, runs
 * the update through the IUpdateUtility that supports this electronic id and reports the result.
 * FinishUpdating then reconnects or restarts polling and unlocks the UI. SetElectronicType is
 * needed before an update, because the device controller is resolved by the stored electronic
 * type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using OptoProduct.Mvvm.Models;
using OptoProduct.Resources.Localization;
using OptoProduct.Services;
using EvmeVo;
using EvmeVo.Services;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProductUtils.Module;
using Unity;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public class UpdateUtilityWidgetViewExecutor : AbstractWidgetViewExecutor<UpdateUtilityWidgetModel>, IUpdateUtilityWidgetViewExecutor
    {
        private ElectronicType _electronicType;
        /// <summary>
        /// This is the action id of the single menu item built in PostConstructor, and
        /// ExecuteMenuItem compares against it.
        /// </summary>
        private const int UpdateFirmwareId = 0;

        /// <summary>
        /// DoUpdate sets this to true on each run and sets it to false only when the retry also
        /// finds no DFU device; FinishUpdating then restarts polling without reconnecting.
        /// </summary>
        private bool _reconnect = true;
        
        private IPlatformContextResolver _platformContextResolver;
        private IConnectionManager _connectionManager;

        [Dependency]
        public IPlatformContextResolver PlatformContextResolver
        {
            set => _platformContextResolver = value;
        }
        
        [Dependency]
        public IConnectionManager ConnectionManager
        {
            set => _connectionManager = value;
        }

        /// <summary>
        /// Setting the property also copies the type's Type into the model and pushes the model to
        /// the view.
        /// </summary>
        public ElectronicType ElectronicType
        {
            get => _electronicType;
            set
            {
                _electronicType = value;
                Model.ElectronicType = value.Type;
                PropagateModelChange(Model);
            }
        }

        private IUpdateUtility GetSupportedUpdateManager()
        {
            // SingleOrDefault returns null when no registered update utility supports the
            // electronic id and throws when more than one does; callers using ?. treat null as
            // unsupported.
            return _platformContextResolver
                .ResolveAll<IUpdateUtility>()
                .SingleOrDefault(updateManager => updateManager.IsSupportedRequiredUpdateManager(WidgetId.ElectronicId));
        }

        public override void PostConstructor()
        {
            Model = new UpdateUtilityWidgetModel(
                new[] {new ActionButtonContextMenuItem(Localization.UpdateFirmware, UpdateFirmwareId)},
                string.Empty,
                string.Empty,
                true,
                System.Windows.Visibility.Hidden);
        }

        public override void ExecuteMenuItem(int actionItemId)
        {
            if (actionItemId == UpdateFirmwareId)
            {
                UpdateFirmware();
            }
        }

        public void UpdateFirmware()
        {
            // CheckFilePath returns true when the update must not start, after it has shown the
            // reason.
            if (CheckFilePath())
                return;
            
            // The UI is locked and polling is paused before the worker starts, and FinishUpdating
            // undoes both.
            Model.IsUpdateNotInProgress = false;
            Model.UpdateWarningMessageVisibility = System.Windows.Visibility.Visible;
            
            PropagateModelChange(Model);
            _connectionManager.PausePollingPort(WidgetId.ElectronicId);
            CreateUpdateWorker();
        }

        private void CreateUpdateWorker()
        {
            var dfuUpdateWorker = new BackgroundWorker();
            dfuUpdateWorker.DoWork += DoUpdate;
            dfuUpdateWorker.RunWorkerCompleted += FinishUpdating;
            dfuUpdateWorker.RunWorkerAsync();
        }

        private bool CheckFilePath()
        {
            if (string.IsNullOrEmpty(Model.Path))
            {
                ShowNotification(Localization.DfuUpdateFileMissingError, ENotificationType.Error, 5000);
                return true;
            }

            // A null update utility makes this comparison true, so an unsupported device is
            // reported as a missing file. Example: an empty path gives the missing-file error,
            // while a set path with no supporting utility gives FileNotExistError.
            if (GetSupportedUpdateManager()?.CheckIfFileExists(Model.Path) != true)
            {
                ShowNotification(Localization.FileNotExistError, ENotificationType.Error, 5000);
                return true;
            }

            return false;
        }

        private void DoUpdate(object sender, DoWorkEventArgs e)
        {
            SwitchDeviceToFwUpdateMode();
            
            _reconnect = true;
            // With no supporting utility the status is null, which matches no case below and
            // reaches the default branch; the worker then ends with that exception, and
            // FinishUpdating reports it as a failed update.
            var updateStatus = GetSupportedUpdateManager()?.UpdateFirmware(Model.Path);

            // When no DFU device is found, the warning is hidden and a modal box asking for a
            // power cycle is shown on the UI thread. The worker waits on Invoke until that box is
            // closed, then retries the update once with the warning shown again.
            if (updateStatus == EUpdateStatus.NoDfuDevice)
            {
                Model.UpdateWarningMessageVisibility = System.Windows.Visibility.Hidden;
                PropagateModelChange(Model);
                System.Windows.Application.Current.Dispatcher?.Invoke(() => {
                    System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow ?? throw new InvalidOperationException(), Localization.UpdateUtility_PowerCycleNeeded_Message, Localization.UpdateUtility_PowerCycleNeeded_Header, System.Windows.MessageBoxButton.OK);
                });
                
                Model.UpdateWarningMessageVisibility = System.Windows.Visibility.Visible;
                PropagateModelChange(Model);
                
                updateStatus = GetSupportedUpdateManager()?.UpdateFirmware(Model.Path);
            }

            switch (updateStatus)
            {
                case EUpdateStatus.UpdateSuccess:
                    ShowNotification(Localization.UpdateSuccess, ENotificationType.Info, 5000);
                    break;

                case EUpdateStatus.FilePathMissingError:
                    ShowNotification(Localization.DfuUpdateFileMissingError, ENotificationType.Error, 5000);
                    break;

                case EUpdateStatus.NoDfuDevice:
                    ShowNotification(Localization.NoDfuDeviceError, ENotificationType.Error, 5000);
                    // Reconnecting is skipped because the retry also found no device.
                    _reconnect = false;
                    break;

                case EUpdateStatus.UpdateError:
                    ShowNotification(Localization.UpdateFailed, ENotificationType.Error, 5000);
                    break;
                
                case EUpdateStatus.FileNotExistError:
                    ShowNotification(Localization.FileNotExistError, ENotificationType.Error, 5000);
                    break;
                
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void SwitchDeviceToFwUpdateMode()
        {
            ISpecificDeviceController device = _platformContextResolver.Resolve<IDeviceControllerResolver>(_electronicType).Get(WidgetId.ElectronicId);
            // A failed switch only shows a notification, and DoUpdate still attempts the update.
            if (!GetSupportedUpdateManager().SwitchDeviceToFwUpdateMode(device))
            {
                ShowNotification(Localization.PortClosedError, ENotificationType.Error, 5000);
            }
        }

        /// <summary>
        /// Runs after DoWork ends whether it succeeded or threw, so the UI is always unlocked and
        /// the warning hidden again; a throw is shown as a failed update.
        /// </summary>
        private void FinishUpdating(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ShowNotification(Localization.UpdateFailed, ENotificationType.Error, 5000);
            }

            // Both branches restart the polling that UpdateFirmware paused; on this branch
            // ReconnectToPort restarts it after its reconnect attempt.
            if (_reconnect)
            {
                ReconnectToPort();
            }
            else
            {
                _connectionManager.RestartPollingPort(WidgetId.ElectronicId);
            }
            
            Model.IsUpdateNotInProgress = true;
            Model.UpdateWarningMessageVisibility = System.Windows.Visibility.Hidden;
            PropagateModelChange(Model);
        }

        private void ReconnectToPort()
        {
            var device = _platformContextResolver.Resolve<IDeviceControllerResolver>(_electronicType).Get(WidgetId.ElectronicId);
            // PostUpdate runs only after a successful reconnect, and polling restarts however this
            // ends.
            if (device.Reconnect())
            {
               if (!GetSupportedUpdateManager().PostUpdate(device))
               {
                   ShowNotification(Localization.PortClosedError, ENotificationType.Error, 5000);
               }
            }
            else
            {
                ShowNotification(Localization.ReconnectingFailed, ENotificationType.Error, 5000);
            }
            _connectionManager.RestartPollingPort(WidgetId.ElectronicId);
        }

        public void BrowseFiles()
        {
            var filePath = GetSupportedUpdateManager()?.GetUpdateFilePath();
            
            // A null path, whether from the utility or because no utility supports this
            // electronic, leaves the model unchanged.
            if (filePath != null) 
            {
                Model.Path = filePath;
                PropagateModelChange(Model);
            }
        }

        public void SetElectronicType(ElectronicType electronicType)
        {
            ElectronicType = electronicType;
            // After storing the type, the method warns if no update utility supports this widget's
            // electronic id.
            if (GetSupportedUpdateManager() is not null) return;
            ShowNotification(Localization.UpdateNotSupported, ENotificationType.Error, 5000);
        }
    }
}
