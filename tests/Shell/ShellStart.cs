using System.Linq;
using EvmeVo.Dtos;
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Mvvm.ViewExecutors;
using OptoProduct.Mvvm.ViewModel;
using OptoProduct.Redux.State;
using OptoProduct.Services;
using OptoProduct.Tests.XprModule;
using Redux;
using Unity;

namespace OptoProduct.Tests.Shell
{
    /// <summary>
    /// The shell as App starts it, headless, with the XPR-Driver module: the poller listens, and the
    /// electronics toolbox's executor works on the shell's store. The user of the add-electronics
    /// dialog chooses the development XPR-Driver.
    /// </summary>
    internal class ShellStart
    {
        public ShellStart()
        {
            Platform = new XprDriverModuleStart();
            Platform.Container.RegisterInstance<IDialogService>(DialogService);
            Platform.Container.Resolve<IDeviceStatusPollingManager>().Initialize();
            Electronics = Platform.Container.Resolve<IElectronicsViewExecutor>();
            Store = Platform.Container.Resolve<IStore<ReduxState>>();
        }

        public XprDriverModuleStart Platform { get; }

        public ChoosingDialogService DialogService { get; } = new ChoosingDialogService();

        public IElectronicsViewExecutor Electronics { get; }

        public IStore<ReduxState> Store { get; }

        public ElectronicsState ElectronicsState => Store.GetState().ToolboxState.Electronics;

        public ElectronicItemState AddXprDriver()
        {
            Electronics.AddElectronics();
            return ElectronicsState.Selected;
        }

        /// <summary>
        /// Chooses the XPR-Driver among the serial devices that the dialog was opened with, as the
        /// dialog's Connect button does on its COM tab. The input dialog is answered with NewName,
        /// as its OK button does (null: as its Cancel button does).
        /// </summary>
        public class ChoosingDialogService : IDialogService
        {
            public string NewName { get; set; }

            public T OpenDialogFromTemplate<T>(object viewModel)
            {
                if (viewModel is DialogInputViewModel input)
                {
                    input.Result = NewName;
                    return (T) (object) input.Result;
                }

                var dialog = (AddElectronicsDialogViewModel) viewModel;
                dialog.Result = new ElectronicSelectionResult(dialog.DeviceDetails
                    .Single(device => Equals(device.ElectronicItem.Properties.Type, XprDriverModuleStart.XprDriver)), null, null);
                return (T) (object) dialog.Result;
            }
        }
    }
}
