/*
 * Carries a product and its new name, which ToolboxReducer writes into the product's id, keeping
 * the selected product.
 */
using EvmeVo.Dtos;
using Redux;

namespace OptoProduct.Redux.Actions
{
    public class RenameProductAction : IAction
    {
        public RenameProductAction(ProductItemState product, string name)
        {
            Product = product;
            Name = name;
        }

        public ProductItemState Product { get; }

        public string Name { get; }
    }
}
