using System.Collections.Generic;
using System.Linq;
using EvmeVo.Services;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Redux;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.State;
using Redux;

namespace OptoProduct.Redux.Reducers
{
    /// <summary>
    /// The reducer of the shell's store: each part of the state has its own reducer, which hands
    /// back the same part for an action that does not concern it.
    /// </summary>
    public static class ReduxStateReducer
    {
        public static ReduxState Execute(ReduxState state, IAction action, IPlatformContextResolver contextResolver)
        {
            return new ReduxState(ToolboxReducer.Execute(state.ToolboxState, action),
                DialogReducer.Execute(state.DialogState, action),
                action is ToggleShadowWindowAction ? !state.IsShadowWindowOpen : state.IsShadowWindowOpen,
                SystemsReducer.Execute(state.SystemsState, action),
                WorkspaceReducer.Execute(state.WorkspaceState, action,
                    widgetId => GetWidgetReducers(state.ToolboxState, widgetId, contextResolver)),
                NotificationsReducer.Execute(state.Notifications, action));
        }

        /// <summary>
        /// The reducers of the module of the widget's electronic; none once the electronic is gone.
        /// </summary>
        private static IEnumerable<IWidgetReducer> GetWidgetReducers(ToolboxState toolbox, WidgetId widgetId,
            IPlatformContextResolver contextResolver)
        {
            var item = toolbox.Electronics.List.SingleOrDefault(listed => Equals(listed.Electronic.Id, widgetId.ElectronicId));
            return item == null
                ? Enumerable.Empty<IWidgetReducer>()
                : contextResolver.ResolveAll<IWidgetReducer>(item.Electronic.Properties.Type);
        }
    }
}
