using System.Collections.Immutable;
using EvmeVo.Dtos;
using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// The electronic selected in the electronics toolbox (null for none), with the products it holds.
    /// </summary>
    public class SelectElectronicAction : IAction
    {
        public SelectElectronicAction(ElectronicItemState electronic, ImmutableList<ProductItemState> products)
        {
            Electronic = electronic;
            Products = products;
        }

        public ElectronicItemState Electronic { get; }

        public ImmutableList<ProductItemState> Products { get; }
    }
}
