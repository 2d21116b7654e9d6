/*
 * Builds a new workspace state for each action and leaves the old one as it was. Dashboard actions
 * add, show, rename or change one dashboard, found by index or by id. Besides the dashboards, the
 * state keeps AllWidgetList, one entry per widget id with its current content; closing a widget
 * leaves that entry, and widget actions look the widget up there first. A widget's new content is
 * then copied onto every dashboard that shows it, so the dashboards and AllWidgetList stay in
 * step.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Redux;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.State;
using OptoProduct.Resources.Localization;
using Redux;

namespace OptoProduct.Redux.Reducers
{
    /// <summary>
    /// Keeps the dashboards and their widgets. A widget's own actions change its model through the
    /// reducers of its module, which getWidgetReducers gives for the widget.
    /// </summary>
    public static class WorkspaceReducer
    {
        public static WorkspaceState Execute(WorkspaceState state, IAction action,
            Func<WidgetId, IEnumerable<IWidgetReducer>> getWidgetReducers)
        {
            switch (action)
            {
                case AddSystemToDashboardAction add:
                    return AddWidget(state, add);
                case CloseWidgetAction close:
                    // Only the dashboard shown loses the widget; its entry in AllWidgetList stays,
                    // so the same content can be put back later.
                    return ChangeDashboard(state, state.SelectedDashboardIndex, dashboard => new DashboardState(dashboard.Id, dashboard.Name,
                        dashboard.WidgetList.RemoveAll(widget => Equals(widget.WidgetWrapperId.WidgetId, close.WidgetId))));
                case AddDashboardAction _:
                    // The new id is one more than the largest so far, e.g. ids 1, 2 and 5 give 6;
                    // the new dashboard is last, so index Count - 1 shows it.
                    var dashboards = state.Dashboards.Add(NewDashboard(state.Dashboards.Max(dashboard => dashboard.Id) + 1));
                    return new WorkspaceState(dashboards, dashboards.Count - 1, state.AllWidgetList);
                case SelectDashboardAction select:
                    return new WorkspaceState(state.Dashboards, select.Index, state.AllWidgetList);
                case RenameDashboardAction rename:
                    return ChangeDashboard(state, state.Dashboards.FindIndex(dashboard => dashboard.Id == rename.DashboardId),
                        dashboard => new DashboardState(dashboard.Id, rename.Name, dashboard.WidgetList));
                // Comes after the typed cases, so an action not matched above that is an
                // IWidgetAction goes to the reducers of the widget's module.
                case IWidgetAction widgetAction:
                    return ChangeWidgetModel(state, widgetAction, getWidgetReducers);
                default:
                    return state;
            }
        }

        public static DashboardState NewDashboard(long id)
        {
            // The name is the localized dashboard word, a space and the id, so id 6 gives that
            // word followed by 6.
            return new DashboardState(id, $"{Localization.Dashboard} {id}", ImmutableList<WidgetWrapperState>.Empty);
        }

        /// <summary>
        /// A widget already on the dashboard stays there once; a widget shown elsewhere too keeps
        /// one entry in the list of all widgets.
        /// </summary>
        private static WorkspaceState AddWidget(WorkspaceState state, AddSystemToDashboardAction add)
        {
            // -1 stands for the dashboard shown; any other value is looked up by dashboard id.
            var index = add.DashboardId == -1
                ? state.SelectedDashboardIndex
                : state.Dashboards.FindIndex(dashboard => dashboard.Id == add.DashboardId);
            var target = state.Dashboards[index];
            // Adding a widget that the target dashboard already shows hands back the same state.
            if (target.WidgetList.Any(widget => Equals(widget.WidgetWrapperId.WidgetId, add.WidgetId)))
            {
                return state;
            }

            // The wrapper id pairs the dashboard's id with the widget's id, so one widget can sit
            // on several dashboards.
            var widget = new WidgetWrapperState(new WidgetWrapperId(target.Id, add.WidgetId), add.Content);
            var dashboards = state.Dashboards.SetItem(index, new DashboardState(target.Id, target.Name, target.WidgetList.Add(widget)));
            // When the widget id is already kept, its entry and content stay as they are; only the
            // dashboard entry takes add.Content.
            var allWidgets = state.AllWidgetList.Any(item => Equals(item.Id, add.WidgetId))
                ? state.AllWidgetList
                : state.AllWidgetList.Add(new WidgetHolderItem(add.WidgetId, add.Content));
            // The dashboard shown does not change, even when the widget went to another dashboard.
            return new WorkspaceState(dashboards, state.SelectedDashboardIndex, allWidgets);
        }

        private static WorkspaceState ChangeDashboard(WorkspaceState state, int index, Func<DashboardState, DashboardState> change)
        {
            // Replaces only the dashboard at index with the result of change and keeps the shown
            // index and AllWidgetList.
            return new WorkspaceState(state.Dashboards.SetItem(index, change(state.Dashboards[index])),
                state.SelectedDashboardIndex, state.AllWidgetList);
        }

        /// <summary>
        /// The widget's new content replaces the old one on every dashboard. An action for a widget
        /// that is no longer kept, or that no reducer of its module takes, changes nothing; the
        /// actions bundled in one are taken in order.
        /// </summary>
        private static WorkspaceState ChangeWidgetModel(WorkspaceState state, IWidgetAction action,
            Func<WidgetId, IEnumerable<IWidgetReducer>> getWidgetReducers)
        {
            // Widgets are found in AllWidgetList, not on the dashboards, so a closed widget still
            // takes its actions.
            var item = state.AllWidgetList.SingleOrDefault(widget => Equals(widget.Id, action.WidgetId));
            if (item == null)
            {
                return state;
            }

            // Of the module's reducers, only those whose Id equals item.Id.Id.Id are used.
            var reducers = getWidgetReducers(item.Id).Where(reducer => reducer.Id == item.Id.Id.Id).ToList();
            var actions = action is EnumerableWidgetAction bundle ? bundle.Actions : new[] {action};
            // Folds the actions over the model in order, e.g. a bundle of A then B runs A on the
            // kept model and B on A's result.
            var model = actions.Aggregate(item.Content.Model, (current, next) => Reduce(reducers, current, next));
            // When every step hands back the same model, nothing is rebuilt and the same state is
            // returned.
            if (model == item.Content.Model)
            {
                return state;
            }

            // The new model keeps the old content's TokenSource.
            var content = new WidgetContentState(model, item.Content.TokenSource);
            // Every dashboard is rebuilt, and each wrapper of this widget id keeps its own wrapper
            // id but takes the new content.
            return new WorkspaceState(
                state.Dashboards.Select(dashboard => new DashboardState(dashboard.Id, dashboard.Name,
                    dashboard.WidgetList.Select(widget => Equals(widget.WidgetWrapperId.WidgetId, item.Id)
                        ? new WidgetWrapperState(widget.WidgetWrapperId, content)
                        : widget).ToImmutableList())).ToImmutableList(),
                state.SelectedDashboardIndex,
                state.AllWidgetList.Replace(item, new WidgetHolderItem(item.Id, content)));
        }

        private static AbstractWidgetModel Reduce(IList<IWidgetReducer> reducers, AbstractWidgetModel model, IAction action)
        {
            // Matches the action's exact runtime type, so an action of a derived type finds no
            // reducer and leaves the model as it was.
            var reducer = reducers.SingleOrDefault(widgetReducer => widgetReducer.ActionType == action.GetType());
            return reducer == null ? model : reducer.Execute(model, action);
        }
    }
}
