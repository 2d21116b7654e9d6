using EvmeVo.Dtos;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.Selectors;
using OptoProduct.Redux.State;
using OptoProduct.Resources.Localization;

namespace OptoProduct.Mvvm.ViewExecutors
{
    /// <summary>
    /// The products toolbox: the products of the electronic selected in the electronics toolbox;
    /// selects and renames one.
    /// </summary>
    public class ProductsViewExecutor : AbstractRenameViewExecutor<IProductsSelector, ProductsState, ReduxState>, IProductsViewExecutor
    {
        protected override object GetRelatedTreeParts(ReduxState state)
        {
            return state.ToolboxState.Products;
        }

        public void Select(ProductItemState product)
        {
            Dispatch(new SelectProductAction(product));
        }

        public void Rename(ProductItemState product)
        {
            RenameSelectedItem(product, product?.Id.Name, Localization.Product,
                name => new RenameProductAction(product, name));
        }
    }
}
