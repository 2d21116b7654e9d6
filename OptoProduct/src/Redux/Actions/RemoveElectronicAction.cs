using EvmeVo.Dtos;
using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// An electronic was disconnected: the electronics toolbox drops it.
    /// </summary>
    public class RemoveElectronicAction : IAction
    {
        public RemoveElectronicAction(ElectronicItemState electronic)
        {
            Electronic = electronic;
        }

        public ElectronicItemState Electronic { get; }
    }
}
