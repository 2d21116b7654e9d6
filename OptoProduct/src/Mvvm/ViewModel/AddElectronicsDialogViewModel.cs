/*
 * Drives the dialog for choosing electronics to connect to, across three tabs: device list (index
 * 0), Ethernet devices (1) and saved setups (2). On open it asks the view executor to search
 * Ethernet devices and then setups, marking the search unfinished before and finished after. The
 * executor answers through OnViewExecutorChange, which rebuilds the lists, preselects the first
 * entry of each and decides whether Connect is shown. Connect builds an ElectronicSelectionResult
 * from the active tab's selection and closes the window. Refresh only sets RefreshPressed and
 * closes, leaving the caller to tell the two apart.
 */
using System.Collections.Immutable;
using System.Windows;
using GeneralModuleUi.Mvvm;
using GeneralModuleUi.Mvvm.Platform;
using Prism.Commands;
using OptoProduct.Dto;
using OptoProduct.Mvvm.Models;
using OptoProduct.Mvvm.ViewExecutors;
using OptoProduct.Redux.State;
using Localization = OptoProduct.Resources.Localization.Localization;
using System.Windows.Input;
using System.Linq;
using System.Collections.ObjectModel;
using EvmeVo.Dtos;
using System;
using System.Threading.Tasks;

namespace OptoProduct.Mvvm.ViewModel
{
    public class AddElectronicsDialogViewModel : AbstractDialogViewModel<IAddElectronicsDialogViewExecutor, AddElectronicsDialogModel, ReduxState>, IReturnValueDialog<ElectronicSelectionResult>
    {
        #region Commands

        public ICommand ConnectCommand { get; set; }
        public ICommand RefreshCommand { get; set; }
        public ICommand SearchEthernetDevicesCommand { get; set; }

        #endregion

        #region Variables

        /// <summary>
        /// Backs DeviceDetails; it is also the list handed to SearchSetups when the dialog opens.
        /// </summary>
        private ImmutableList<DeviceDetailDto> _itemList;
        private ObservableCollection<EthernetDeviceDetailDto> _ethernetItemList;
        private ObservableCollection<SetupDetailDto> _setupItemList;

        private DeviceDetailDto _selectedItem;
        private EthernetDeviceDetailDto _selectedEthernetItem;
        private SetupDetailDto _selectedSetup;
        private ElectronicSelectionResult _result;

        private bool _devicesFound;
        private bool _ethernetDevicesFound;
        private bool _refreshPressed;
        private int _selectedTabIndex;
        private bool _connectDisplayed;
        private bool _isComportsOnly;
        private bool _isSearchFinished;
        private bool _setupsFound;

        #endregion
        #region Getters and Setters

        public ImmutableList<DeviceDetailDto> DeviceDetails
        {
            get => _itemList;
            set
            {
                SetProperty(ref _itemList, value, nameof(DeviceDetails));
            }
        }

        public ObservableCollection<EthernetDeviceDetailDto> EthernetDeviceDetails
        {
            get => _ethernetItemList;
            set
            {
                SetProperty(ref _ethernetItemList, value, nameof(EthernetDeviceDetails));
            }
        }

        public ObservableCollection<SetupDetailDto> SetupList
        {
            get => _setupItemList;
            set
        {
            SetProperty(ref _setupItemList, value, nameof(SetupList));
        }
		}

        /// <summary>
        /// Starts true to match tab 0, which is the selected tab while _selectedTabIndex is still
        /// 0.
        /// </summary>
        private bool _comportsDisplayed = true;

        /// <summary>
        /// Connect and comport visibility are recomputed before the index is stored, from the found
        /// flag of the tab being entered. For example, value 1 gives ConnectDisplayed =
        /// EthernetDevicesFound and ComportsDisplayed = false, and value 2 uses SetupsFound with
        /// comports shown. Value 0 or any other value falls back to DevicesFound with comports
        /// shown.
        /// </summary>
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                ConnectDisplayed = DevicesFound;
                ComportsDisplayed = true;
                if (value == 1)
                {
                    ConnectDisplayed = EthernetDevicesFound;
                    ComportsDisplayed = false;
                }
                if (value == 2)
                {
                    ConnectDisplayed = SetupsFound;
                    ComportsDisplayed = true;
                }
                SetProperty(ref _selectedTabIndex, value, nameof(SelectedTabIndex));
            }
        }

        public bool ConnectDisplayed
        {
            get => _connectDisplayed;
            set
            {
                SetProperty(ref _connectDisplayed, value, nameof(ConnectDisplayed));
            }
        }

        public bool DevicesFound
        {
            get => _devicesFound;
            set
            {
                // Setting this also overwrites ConnectDisplayed, whichever tab is currently
                // selected.
                ConnectDisplayed = value;
                SetProperty(ref _devicesFound, value, nameof(DevicesFound));
            }
        }

        public bool EthernetDevicesFound
        {
            get => _ethernetDevicesFound;
            set
            {
                SetProperty(ref _ethernetDevicesFound, value, nameof(EthernetDevicesFound));
            }
        }

        public DeviceDetailDto SelectedItem
        {
            get => _selectedItem;
            set
            {
                SetProperty(ref _selectedItem, value, nameof(SelectedItem));
            }
        }

        public bool IsSearchFinished
        {
            get => _isSearchFinished;
            set
            {
                SetProperty(ref _isSearchFinished, value, nameof(IsSearchFinished));
            }
        }

        public EthernetDeviceDetailDto SelectedEthernetItem
        {
            get => _selectedEthernetItem;
            set
            {
                SetProperty(ref _selectedEthernetItem, value, nameof(SelectedEthernetItem));
            }
        }

        public SetupDetailDto SelectedSetup
        {
            get => _selectedSetup;
            set
            {
                SetProperty(ref _selectedSetup, value, nameof(SelectedSetup));
            }
        }

        public bool ComportsDisplayed
        {
            get => _comportsDisplayed;
            set
            {
                SetProperty(ref _comportsDisplayed, value, nameof(ComportsDisplayed));
            }
        }

        public bool RefreshPressed
        {
            get => _refreshPressed;
            set
            {
                SetProperty(ref _refreshPressed, value, nameof(RefreshPressed));
            }
        }
        #endregion

        public AddElectronicsDialogViewModel()
        {
            // The command parameter is expected to be the dialog Window; "as Window" yields null
            // for anything else, and that null is what reaches CloseDialog.
            ConnectCommand = new RelayDialogCommand(parameter => ConnectToDevice(parameter as Window));
            RefreshCommand = new RelayDialogCommand(parameter => RefreshDevices(parameter as Window));
            // Repeats only the Ethernet part of Search; setups are not searched again.
            // SearchFinished(false) and SearchFinished(true) bracket the await so the model can
            // report a search in progress.
            SearchEthernetDevicesCommand = new DelegateCommand(async () =>
            {
                ViewExecutor.SearchFinished(false);
                await ViewExecutor.SearchEthernetDevices();
                ViewExecutor.SearchFinished(true);
            });
        }

        private void RefreshDevices(Window window)
        {
            // Marks the close as a refresh request; Result is not touched, so it keeps whatever
            // value it had.
            RefreshPressed = true;
            CloseDialog(window);
        }

        private void ConnectToDevice(Window window)
        {
            // Cleared so that an earlier Refresh flag does not carry over into a Connect close.
            RefreshPressed = false;
            // Only the active tab's selection goes into the result, and the other two slots are
            // null; an index outside 0 to 2 leaves _result unchanged.
            switch (SelectedTabIndex)
            {
                case 0:
                    _result = new ElectronicSelectionResult(_selectedItem, null, null);
                    break;
                case 1:
                    _result = new ElectronicSelectionResult(null, _selectedEthernetItem, null);
                    break;
                case 2:
                    _result = new ElectronicSelectionResult(null, null, SelectedSetup);
                    break;
            }
            CloseDialog(window);
        }

        protected override void OnViewExecutorChange(AddElectronicsDialogModel model)
        {
            if (model is null)
            {
                return;
            }

            // Both collections are rebuilt from the model on every change, replacing the instances
            // the view was bound to, which is why the selections below are reassigned.
            EthernetDeviceDetails = new ObservableCollection<EthernetDeviceDetailDto>(model.EthernetDevices);
            SetupList = new ObservableCollection<SetupDetailDto>(model.Setups);

            // The first entry is preselected so Connect has something to use; when the list is
            // empty the previous selection is left as it was.
            if (EthernetDeviceDetails.Count > 0)
            {
                EthernetDevicesFound = true;
                SelectedEthernetItem = EthernetDeviceDetails.First();
            }  
            else
            {
                EthernetDevicesFound = false;
            }
            if(SetupList.Count > 0)
            {
                SetupsFound = true;
                SelectedSetup = SetupList.First();
            }
            else
            {
                SetupsFound = false;
            }
            // Connect visibility is recalculated only when the search state flips, using the same
            // tab rule as the SelectedTabIndex setter; other updates leave ConnectDisplayed as it
            // was.
            if (IsSearchFinished != model.IsSearchFinished)
            {
                IsSearchFinished = model.IsSearchFinished;
                ConnectDisplayed = DevicesFound;
                if (SelectedTabIndex == 1)
                {
                    ConnectDisplayed = EthernetDevicesFound;
                }
                if(SelectedTabIndex == 2)
                {
                    ConnectDisplayed = SetupsFound;
                }
            }
        }

        public bool SetupsFound
        {
            get => _setupsFound;
            set
            {
                SetProperty(ref _setupsFound, value, nameof(SetupsFound));
            }
        }

        #region IDialog implementation

        public override string Title => Localization.AddElectronics_Title;

        /// <summary>
        /// Read by the dialog's caller after closing; it stays null unless Connect or this setter
        /// assigns it.
        /// </summary>
        public ElectronicSelectionResult Result { get => _result; set => _result = value; }

        public bool IsComportsOnly
        {
            get
            {
                return _isComportsOnly;
            }
            set
            {
                SetProperty(ref _isComportsOnly, value, nameof(IsComportsOnly));
            }
        }

        /// <summary>
        /// Search is started without awaiting it, so the dialog opens while the executor is still
        /// searching.
        /// </summary>
        public override void OnDialogOpen()
        {
            Search();
        }

        /// <summary>
        /// Ethernet devices are searched before setups, setups are searched with the current device
        /// list, and SearchFinished(true) runs only after both awaits complete.
        /// </summary>
        async Task Search()
        {
            ViewExecutor.SearchFinished(false);
            await ViewExecutor.SearchEthernetDevices();
            await ViewExecutor.SearchSetups(this._itemList);
            ViewExecutor.SearchFinished(true);
        }
        #endregion
    }
}
