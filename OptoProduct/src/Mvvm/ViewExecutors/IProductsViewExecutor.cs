/*
 * What the products toolbox calls to select a product or rename the selected one, possibly null.
 */
using EvmeVo.Dtos;
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Redux.State;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public interface IProductsViewExecutor : IViewExecutor<ProductsState>
    {
        void Select(ProductItemState product);

        void Rename(ProductItemState product);
    }
}
