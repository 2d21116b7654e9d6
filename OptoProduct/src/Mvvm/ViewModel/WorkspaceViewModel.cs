/*
 * Mirrors the store's workspace state for the dashboards' view. On each state change it resets the
 * tab list and the selected index, and it builds new widget items for the dashboard shown. What
 * the user does goes only to the workspace executor, and this view model's fields change only when
 * the new state comes back. Each widget item takes its view from the holder and binds its menu and
 * close commands to its widget id.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Windows.Input;
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Mvvm.ViewExecutors;
using OptoProduct.Redux.State;
using Prism.Commands;

namespace OptoProduct.Mvvm.ViewModel
{
    /// <summary>
    /// The dashboards: their tabs, and the widgets of the one shown, each with its view, its menu
    /// and its close button.
    /// </summary>
    public class WorkspaceViewModel : AbstractViewModel<IWorkspaceViewExecutor, WorkspaceState, ReduxState>
    {
        private ImmutableList<DashboardState> _dashboards;
        /// <summary>
        /// Written only by OnViewExecutorChange. The setter never writes it, so a tab the user
        /// picks counts as selected only once the store hands it back.
        /// </summary>
        private int _selectedDashboardIndex;
        private ImmutableList<DashboardWidgetItem> _widgets;

        public WorkspaceViewModel()
        {
            AddDashboardCommand = new DelegateCommand(() => ViewExecutor.AddDashboard());
            // ElementAtOrDefault passes null rather than throwing when the index is outside
            // Dashboards.
            OpenRenameDialogCommand = new DelegateCommand(() =>
                ViewExecutor.RenameDashboard(Dashboards.ElementAtOrDefault(SelectedDashboardIndex)));
        }

        public ICommand AddDashboardCommand { get; }

        public ICommand OpenRenameDialogCommand { get; }

        public ImmutableList<DashboardState> Dashboards
        {
            get => _dashboards;
            set => SetProperty(ref _dashboards, value);
        }

        /// <summary>
        /// A dashboard the user picks goes to the store, which shows it.
        /// </summary>
        public int SelectedDashboardIndex
        {
            get => _selectedDashboardIndex;
            set
            {
                // A negative index, such as the -1 a WPF selector reports with nothing selected,
                // is ignored. So is the index already shown, so picking the shown tab dispatches
                // nothing.
                if (value >= 0 && value != _selectedDashboardIndex)
                {
                    ViewExecutor.SelectDashboard(value);
                }
            }
        }

        public ImmutableList<DashboardWidgetItem> Widgets
        {
            get => _widgets;
            set => SetProperty(ref _widgets, value);
        }

        protected override void OnViewExecutorChange(WorkspaceState model)
        {
            Dashboards = model.Dashboards;
            // Set directly and raised by hand, since the public setter would dispatch a
            // SelectDashboardAction back to the store.
            _selectedDashboardIndex = model.SelectedDashboardIndex;
            RaisePropertyChanged(nameof(SelectedDashboardIndex));
            // Indexes without a check, so the state's selected index must lie within Dashboards.
            // The items are rebuilt on every change: a dashboard with two widgets gets two new
            // DashboardWidgetItem objects each time.
            Widgets = model.Dashboards[model.SelectedDashboardIndex].WidgetList
                .Select(widget => new DashboardWidgetItem(widget, ViewExecutor))
                .ToImmutableList();
        }
    }

    /// <summary>
    /// A widget on the dashboard shown.
    /// </summary>
    public class DashboardWidgetItem
    {
        public DashboardWidgetItem(WidgetWrapperState widget, IWorkspaceViewExecutor workspace)
        {
            var widgetId = widget.WidgetWrapperId.WidgetId;
            Title = widgetId.Id.Name;
            // Fetched once, when the item is built, and null when the holder has no view for the
            // id.
            View = workspace.GetWidgetView(widgetId);
            // There is one menu entry for each action in the widget model's ActionList, in its
            // order. An action with Id 3 runs ExecuteMenuItem(widgetId, 3), which reaches the
            // widget's view model through the holder.
            MenuItems = widget.Content.Model.ActionList
                .Select(item => new KeyValuePair<string, ICommand>(item.ActionName,
                    new DelegateCommand(() => workspace.ExecuteMenuItem(widgetId, item.Id))))
                .ToImmutableList();
            // Goes through the executor, which runs the widget's close hook only when no other
            // dashboard holds it.
            CloseCommand = new DelegateCommand(() => workspace.CloseWidget(widgetId));
        }

        public string Title { get; }

        public object View { get; }

        public ImmutableList<KeyValuePair<string, ICommand>> MenuItems { get; }

        public ICommand CloseCommand { get; }
    }
}
