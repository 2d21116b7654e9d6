using EvmeVo.Dtos;
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.Selectors;
using OptoProduct.Redux.State;

namespace OptoProduct.Mvvm.ViewExecutors
{
    /// <summary>
    /// The products toolbox: the products of the electronic selected in the electronics toolbox.
    /// </summary>
    public class ProductsViewExecutor : AbstractViewExecutor<IProductsSelector, ProductsState, ReduxState>, IProductsViewExecutor
    {
        protected override object GetRelatedTreeParts(ReduxState state)
        {
            return state.ToolboxState.Products;
        }

        public void Select(ProductItemState product)
        {
            Dispatch(new SelectProductAction(product));
        }
    }
}
