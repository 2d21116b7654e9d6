using System.Collections.Immutable;
using EvmeVo.Dtos;
using OptoProduct.Mvvm.Models;

namespace OptoProduct.Redux.State
{
    /// <summary>
    /// The root state of the shell's store. A reducer replaces a part only when an action changes
    /// it, so a view executor that watches a part is told only then.
    /// </summary>
    public class ReduxState
    {
        /// <summary>
        /// The state at the start: no electronic, no search result, no dialog open.
        /// </summary>
        public static readonly ReduxState Initial = new ReduxState(
            new ToolboxState(new ElectronicsState(ImmutableList<ElectronicToolboxItem>.Empty, null),
                new ProductsState(ImmutableList<ProductItemState>.Empty, null)),
            new AddElectronicsDialogModel(ImmutableList<EthernetDeviceDetailDto>.Empty, ImmutableList<SetupDetailDto>.Empty, false),
            false);

        public ReduxState(ToolboxState toolboxState, AddElectronicsDialogModel dialogState, bool isShadowWindowOpen)
        {
            ToolboxState = toolboxState;
            DialogState = dialogState;
            IsShadowWindowOpen = isShadowWindowOpen;
        }

        public ToolboxState ToolboxState { get; }

        /// <summary>
        /// What the search of the add-electronics dialog found, and whether it has finished.
        /// </summary>
        public AddElectronicsDialogModel DialogState { get; }

        /// <summary>
        /// True while a dialog is open: a shadow then covers the main window.
        /// </summary>
        public bool IsShadowWindowOpen { get; }
    }
}
