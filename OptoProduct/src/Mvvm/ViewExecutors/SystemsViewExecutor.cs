using System;
using System.Linq;
using System.Reactive.Linq;
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.Selectors;
using OptoProduct.Redux.State;
using Unity;

namespace OptoProduct.Mvvm.ViewExecutors
{
    /// <summary>
    /// The systems toolbox: lists the systems of the electronic or product selected in the
    /// toolboxes, puts a system's widget on the dashboard shown, collapses, and closes the
    /// dashboard's widgets.
    /// </summary>
    public class SystemsViewExecutor : AbstractAddRemoveWidgetViewExecutor<ISystemsSelector, SystemsModel, ReduxState>, ISystemsViewExecutor
    {
        [Dependency]
        public IWorkspaceViewExecutor Workspace { private get; set; }

        protected override object GetRelatedTreeParts(ReduxState state)
        {
            return state.SystemsState;
        }

        /// <summary>
        /// Called by Unity once injected: the systems are listed again each time another electronic
        /// or product is selected, and now.
        /// </summary>
        [InjectionMethod]
        public void RefreshOnSelection()
        {
            Store.DistinctUntilChanged(state => (state.ToolboxState.Electronics.Selected, state.ToolboxState.Products.Selected))
                .Subscribe(state => Refresh());
        }

        public void Refresh()
        {
            var toolbox = Store.GetState().ToolboxState;
            Dispatch(new RefreshSystemsAction(SystemsManager.GetSystems(toolbox.Electronics.Selected, toolbox.Products.Selected),
                SystemsManager.GetOtherSystems(toolbox.Electronics.Selected, toolbox.Products.Selected)));
        }

        public void ToggleSystemsCollapse()
        {
            Dispatch(new ToggleSystemsCollapseAction());
        }

        /// <summary>
        /// Closes each widget of the dashboard shown, as its close button does.
        /// </summary>
        public void CloseAll()
        {
            var workspace = Store.GetState().WorkspaceState;
            foreach (var widget in workspace.Dashboards[workspace.SelectedDashboardIndex].WidgetList.ToList())
            {
                Workspace.CloseWidget(widget.WidgetWrapperId.WidgetId);
            }
        }
    }
}
