/*
 * Selector contract that reads the products state from the shell's state.
 */
using GeneralModuleUi.Redux;
using OptoProduct.Redux.State;

namespace OptoProduct.Redux.Selectors
{
    public interface IProductsSelector : ISelector<ProductsState, ReduxState>
    {
    }
}
