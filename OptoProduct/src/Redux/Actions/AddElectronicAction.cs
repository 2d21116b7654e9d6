using EvmeVo.Dtos;
using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// An electronic was connected: the electronics toolbox lists it.
    /// </summary>
    public class AddElectronicAction : IAction
    {
        public AddElectronicAction(ElectronicItemState electronic)
        {
            Electronic = electronic;
        }

        public ElectronicItemState Electronic { get; }
    }
}
