using System.Collections.Immutable;
using EvmeVo.Dtos;
using OptoProduct.Dto;
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.Reducers;

namespace OptoProduct.Redux.State
{
    /// <summary>
    /// The root state of the shell's store. A reducer replaces a part only when an action changes
    /// it, so a view executor that watches a part is told only then.
    /// </summary>
    public class ReduxState
    {
        /// <summary>
        /// The state at the start: no electronic, no search result, no dialog open, the systems
        /// toolbox expanded and empty, one empty dashboard, no notification.
        /// </summary>
        public static readonly ReduxState Initial = new ReduxState(
            new ToolboxState(new ElectronicsState(ImmutableList<ElectronicToolboxItem>.Empty, null),
                new ProductsState(ImmutableList<ProductItemState>.Empty, null)),
            new AddElectronicsDialogModel(ImmutableList<EthernetDeviceDetailDto>.Empty, ImmutableList<SetupDetailDto>.Empty, false),
            false,
            new SystemsState(ImmutableList<SystemState>.Empty, ImmutableList<SystemState>.Empty, true),
            new WorkspaceState(ImmutableList.Create(WorkspaceReducer.NewDashboard(1)), 0, ImmutableList<WidgetHolderItem>.Empty),
            ImmutableList<NotificationState>.Empty);

        public ReduxState(ToolboxState toolboxState, AddElectronicsDialogModel dialogState, bool isShadowWindowOpen,
            SystemsState systemsState, WorkspaceState workspaceState, ImmutableList<NotificationState> notifications)
        {
            ToolboxState = toolboxState;
            DialogState = dialogState;
            IsShadowWindowOpen = isShadowWindowOpen;
            SystemsState = systemsState;
            WorkspaceState = workspaceState;
            Notifications = notifications;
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

        public SystemsState SystemsState { get; }

        public WorkspaceState WorkspaceState { get; }

        /// <summary>
        /// The notifications open now, the oldest first.
        /// </summary>
        public ImmutableList<NotificationState> Notifications { get; }
    }
}
