/*
 * Gives the products part of the toolbox state, as ToolboxReducer keeps it.
 */
using OptoProduct.Redux.State;

namespace OptoProduct.Redux.Selectors
{
    public class ProductsSelector : IProductsSelector
    {
        public ProductsState Select(ReduxState state)
        {
            return state.ToolboxState.Products;
        }
    }
}
