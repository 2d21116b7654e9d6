/*
 * Carries an electronic and its new name, which ToolboxReducer writes into the electronic's id
 * before rebuilding the electronics list.
 */
using EvmeVo.Dtos;
using Redux;

namespace OptoProduct.Redux.Actions
{
    public class RenameElectronicAction : IAction
    {
        public RenameElectronicAction(ElectronicItemState electronic, string name)
        {
            Electronic = electronic;
            Name = name;
        }

        public ElectronicItemState Electronic { get; }

        public string Name { get; }
    }
}
