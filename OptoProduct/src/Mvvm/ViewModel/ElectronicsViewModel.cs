using System.Linq;
using System.Windows.Input;
using OptoProduct.Mvvm.ViewExecutors;
using OptoProduct.Redux.State;
using Prism.Commands;

namespace OptoProduct.Mvvm.ViewModel
{
    /// <summary>
    /// Toolbox of the connected electronics: adds one through the add-electronics dialog, and
    /// removes, reconnects or renames the selected one.
    /// </summary>
    public class ElectronicsViewModel : AbstractToolboxWithSelectedViewModel<IElectronicsViewExecutor, ElectronicsState, ElectronicToolboxItem>
    {
        public ICommand AddElectronicsCommand { get; set; }

        public ICommand RemoveElectronicCommand { get; set; }

        public ICommand ReconnectCommand { get; set; }

        public ElectronicsViewModel()
        {
            AddElectronicsCommand = new DelegateCommand(() => ViewExecutor.AddElectronics());
            RemoveElectronicCommand = new DelegateCommand(() => ViewExecutor.Remove(Selected?.Electronic));
            ReconnectCommand = new DelegateCommand(() => ViewExecutor.Reconnect(Selected?.Electronic));
            OpenRenameDialogCommand = new DelegateCommand(() => ViewExecutor.Rename(Selected?.Electronic));
        }

        /// <summary>
        /// The list clears its selection when a new list replaces the old one: only a selection the
        /// user makes goes to the store, and the store's selection comes back with the model.
        /// </summary>
        internal override void SelectedItemChanged(ElectronicToolboxItem value)
        {
            if (value != null && !Equals(value.Electronic, SelectedItemValue?.Electronic))
            {
                ViewExecutor.Select(value.Electronic);
            }
        }

        protected override void OnViewExecutorChange(ElectronicsState model)
        {
            List = model.List;
            SelectedItemValue = model.List.FirstOrDefault(item => Equals(item.Electronic, model.Selected));
            RaisePropertyChanged(nameof(Selected));
        }
    }
}
