using System.Collections.Immutable;
using System.Linq;
using EvmeVo.Dtos;
using LorsaLix.Dtos;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.State;
using Redux;

namespace OptoProduct.Redux.Reducers
{
    /// <summary>
    /// Keeps the electronics and products toolboxes: the connected electronics with their polled
    /// states, the selected electronic with its products, and the selected product, and their names.
    /// </summary>
    public static class ToolboxReducer
    {
        public static ToolboxState Execute(ToolboxState state, IAction action)
        {
            var electronics = state.Electronics;
            switch (action)
            {
                case AddElectronicAction add:
                    return new ToolboxState(new ElectronicsState(
                        electronics.List.Add(new ElectronicToolboxItem(add.Electronic, EDeviceErrorType.None, string.Empty)),
                        electronics.Selected), state.Products);
                case RemoveElectronicAction remove:
                    var list = electronics.List.RemoveAll(item => Equals(item.Electronic, remove.Electronic));
                    // The removed electronic's products go with it.
                    return Equals(electronics.Selected, remove.Electronic)
                        ? new ToolboxState(new ElectronicsState(list, null), new ProductsState(ImmutableList<ProductItemState>.Empty, null))
                        : new ToolboxState(new ElectronicsState(list, electronics.Selected), state.Products);
                case SelectElectronicAction select:
                    return new ToolboxState(new ElectronicsState(electronics.List, select.Electronic),
                        new ProductsState(select.Products, null));
                case SelectProductAction select:
                    return new ToolboxState(electronics, new ProductsState(state.Products.List, select.Product));
                case RenameElectronicAction rename:
                    // The name is the one of the id that the platform shares (its products, controllers
                    // and ports are kept under it), so it is renamed there too; a new list makes the toolbox show the name.
                    rename.Electronic.Id.Name = rename.Name;
                    return new ToolboxState(new ElectronicsState(ImmutableList.Create(electronics.List.ToArray()), electronics.Selected),
                        state.Products);
                case RenameProductAction rename:
                    rename.Product.Id.Name = rename.Name;
                    return new ToolboxState(electronics, new ProductsState(ImmutableList.Create(state.Products.List.ToArray()), state.Products.Selected));
                case ElectronicStatusChangedAction status:
                    var changed = ChangeStatus(electronics, status);
                    return changed == electronics ? state : new ToolboxState(changed, state.Products);
                default:
                    return state;
            }
        }

        /// <summary>
        /// The same state when the electronic is no longer listed or its state has not changed, as
        /// between most polls.
        /// </summary>
        private static ElectronicsState ChangeStatus(ElectronicsState electronics, ElectronicStatusChangedAction status)
        {
            var item = electronics.List.SingleOrDefault(listed => Equals(listed.Electronic.Id, status.ElectronicId));
            if (item == null || item.ErrorType == status.ErrorType && item.Status == status.Status)
            {
                return electronics;
            }

            return new ElectronicsState(
                electronics.List.Replace(item, new ElectronicToolboxItem(item.Electronic, status.ErrorType, status.Status)),
                electronics.Selected);
        }
    }
}
