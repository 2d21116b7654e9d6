using EvmeVo.Dtos;
using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// The product selected in the products toolbox.
    /// </summary>
    public class SelectProductAction : IAction
    {
        public SelectProductAction(ProductItemState product)
        {
            Product = product;
        }

        public ProductItemState Product { get; }
    }
}
