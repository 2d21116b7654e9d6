using EvmeVo.Dtos;
using OptoProduct.Mvvm.ViewExecutors;
using OptoProduct.Redux.State;
using Prism.Commands;

namespace OptoProduct.Mvvm.ViewModel
{
    /// <summary>
    /// Toolbox of the products of the selected electronic; renames the selected one.
    /// </summary>
    public class ProductsViewModel : AbstractToolboxWithSelectedViewModel<IProductsViewExecutor, ProductsState, ProductItemState>
    {
        public ProductsViewModel()
        {
            OpenRenameDialogCommand = new DelegateCommand(() => ViewExecutor.Rename(Selected));
        }

        /// <summary>
        /// As in the electronics toolbox, only a selection the user makes goes to the store.
        /// </summary>
        internal override void SelectedItemChanged(ProductItemState value)
        {
            if (value != null && !Equals(value, SelectedItemValue))
            {
                ViewExecutor.Select(value);
            }
        }

        protected override void OnViewExecutorChange(ProductsState model)
        {
            List = model.List;
            SelectedItemValue = model.Selected;
            RaisePropertyChanged(nameof(Selected));
        }
    }
}
