using System.Collections.Immutable;
using EvmeVo.Dtos;

namespace OptoProduct.Redux.State
{
    /// <summary>
    /// The products of the selected electronic, and the selected product (null when none is).
    /// </summary>
    public class ProductsState
    {
        public ProductsState(ImmutableList<ProductItemState> list, ProductItemState selected)
        {
            List = list;
            Selected = selected;
        }

        public ImmutableList<ProductItemState> List { get; }

        public ProductItemState Selected { get; }
    }
}
