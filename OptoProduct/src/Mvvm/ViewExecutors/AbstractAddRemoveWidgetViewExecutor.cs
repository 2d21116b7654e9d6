/*
 * Adds system widgets to the dashboards held in a Redux store and wires each new widget's view
 * model to that store. AddNotExistingWidget reads the selected electronic and product from the
 * toolbox state and adjusts them by system id range. It stops if an equal widget is already on the
 * selected dashboard. Otherwise AddWidgetToDashboard either reuses widget content found in the
 * workspace's widget list or builds a new view, view model and executor through the systems
 * manager. For a new widget, one CancellationTokenSource ties together the store subscription and
 * the view model's dispatch registration, and it is kept in the widget content state dispatched to
 * the store.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using GeneralModuleUi.Device;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using GeneralModuleUi.Redux;
using OptoProduct.Dto;
using OptoProduct.Holders;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.State;
using OptoProduct.Resources.Localization;
using OptoProduct.Services;
using OptoProduct.Utils;
using EvmeVo.Dtos;
using LorsaLix.Dtos;
using Unity;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public abstract class AbstractAddRemoveWidgetViewExecutor<TSelector, TModel, TRootState> :
        AbstractRenameViewExecutor<TSelector, TModel, TRootState>        
        where TSelector : ISelector<TModel, TRootState>
        where TRootState : ReduxState
    {
        /// <summary>
        /// These are filled by the setter-only [Dependency] properties below when Unity builds the
        /// executor, and they stay null until injection runs.
        /// </summary>
        protected ISystemsViewExecutor SystemsViewExecutor;
        protected IWidgetViewHolder WidgetViewHolder;
        protected ISystemsManager SystemsManager;

        [Dependency]
        public ISystemsViewExecutor InjectedSystemsViewExecutor
        {
            set => SystemsViewExecutor = value;
        }

        [Dependency]
        public IWidgetViewHolder InjectedWidgetViewHolder
        {
            set => WidgetViewHolder = value;
        }

        [Dependency]
        public ISystemsManager AvailableSystemsManager
        {
            set => SystemsManager = value;
        }

        public void AddNotExistingWidget(SystemState selectedSystem)
        {
            // With no selected system nothing is added and no notification is shown.
            if (selectedSystem is null)
            {
                return;
            }

            // Both selections are read from the toolbox state at call time and either may be null;
            // the electronic is checked only after the system-specific adjustment below.
            var selectedElectronic = Store.GetState().ToolboxState.Electronics.Selected;
            var selectedProduct = Store.GetState().ToolboxState.Products.Selected;

            // This runs before the null check so that a system needing no electronic gets a fixed
            // placeholder instead of an error; in that case it also clears the product through the
            // ref parameter.
            selectedElectronic = HandleElectronicNotRequiredWidget(selectedSystem, selectedElectronic, ref selectedProduct);
            if (selectedElectronic is null)
            {
                ShowNotification(Localization.SelectElectronicError, ENotificationType.Error, 5000);
                return;
            }
            // Example: system id 1500 or 3001 clears the product while 2500 keeps it, so in the
            // first case every product selection maps to the same widget id.
            selectedProduct = DropProductIfNotRequired(selectedSystem, selectedProduct);

            var widgetId = new WidgetId(
                selectedSystem.Id,
                selectedElectronic.Id,
                selectedProduct?.Id,
                selectedProduct?.Properties);

            // Only the selected dashboard is searched here, so a match on another dashboard does
            // not stop the add; AddWidgetToDashboard then looks the widget up again across the
            // workspace's widget list.
            var widgetState = Store.GetState()
                .WorkspaceState
                .Dashboards[Store.GetState().WorkspaceState.SelectedDashboardIndex]
                .WidgetList
                .FirstOrDefault(widget => Equals(widget.WidgetWrapperId.WidgetId, widgetId));

            if (widgetState != null)
            {
                return;
            }

            AddWidgetToDashboard(selectedSystem, selectedElectronic, selectedProduct);
            // Refresh is reached only when a widget was added.
            SystemsViewExecutor.Refresh();
        }

        private ProductItemState DropProductIfNotRequired(SystemState selectedSystem, ProductItemState selectedProduct)
        {
            // Ids 1000 to 1999 and 3000 and above lose their product; ids below 1000 and from 2000
            // to 2999 keep it.
            if (selectedSystem.Id.Id is >= 1000L   // product not required for senors
                                                        and < 2000L 
                || selectedSystem.Id.Id >= 3000L) // product not required for platform widgets (they don't use old IWidgetViewModel::OnProductSelectionChanged)
            {
                selectedProduct = null;
            }

            return selectedProduct;
        }

        private static ElectronicItemState HandleElectronicNotRequiredWidget(SystemState selectedSystem,
                                                        ElectronicItemState selectedElectronic,
                                                        ref ProductItemState selectedProduct)
        {
            if (IsElectronicRequired(selectedSystem)) return selectedElectronic;
            
            // only widget that doesn't depend on electronics is a Feedback Control Connector widget and it depends on Validated Device Switch setups
            // the actual electronics are selected there which overrides this one BUT we need this to create a unique widget id so that there
            // are no the same ids as for the default widgets
            selectedProduct = null;
            // The placeholder stands in for the electronic in the widget id, and
            // AddWidgetToDashboard skips renaming for this system because IsElectronicRequired
            // returns false.
            return OptoProductConstants.ElectronicNotRequiredWidget;
        }

        /// <summary>
        /// Only system id 3003 counts as not needing an electronic, and AddWidgetToDashboard reuses
        /// this check to decide whether to rename the widget id.
        /// </summary>
        private static bool IsElectronicRequired(SystemState selectedSystem)
        {
            // only widget that doesn't depend on electronics is a Feedback Control Connector widget and it depends on Validated Device Switch setups
            // the actual electronics are selected there which overrides the actually selected electronics
            return selectedSystem.Id.Id != 3003L;
        }

        /// <summary>
        /// Unlike AddNotExistingWidget, this does no duplicate check on the target dashboard and no
        /// electronic or product adjustment; dashboardId is passed unchanged in
        /// AddSystemToDashboardAction and defaults to -1.
        /// </summary>
        public void AddWidgetToDashboard(SystemState selectedSystem, ElectronicItemState selectedElectronic,
            ProductItemState selectedProduct, long dashboardId = -1)
        {
            // AssignNewWidgetId writes its name into this id, which holds the result of Copy()
            // rather than selectedSystem.Id itself.
            var widgetId = new WidgetId(
                selectedSystem.Id.Copy(),
                selectedElectronic.Id,
                selectedProduct?.Id,
                selectedProduct?.Properties
            );
            
            if (IsElectronicRequired(selectedSystem))
            {
                AssignNewWidgetId(selectedSystem.Id.Name, widgetId, selectedElectronic, selectedProduct);
            }

            var widget = GetWidgetContentIfAlreadyExists(widgetId);
            if (widget is not null)
            {
                // This is read before the dispatch, so it reflects where the widget was shown
                // before this add.
                var existsOnOtherDashboard = WidgetViewHolder.WidgetAlreadyOnOtherDashboard(widgetId);
                // The existing content is reused, including its model and token source, so no
                // second store subscription or dispatch registration is made.
                Dispatch(new AddSystemToDashboardAction(widgetId, selectedSystem, widget.Content, dashboardId));
                // only need to repaint it if the widget does not exist on other dashboards because if it already exist, it has already been repainted
                if (!existsOnOtherDashboard)
                {
                    var existingWidgetViewModel = WidgetViewHolder.GetWidgetViewModel(widgetId);
                    // Without a registered view model, the widget is still added to the store but
                    // is not reopened.
                    if (existingWidgetViewModel is null) return;
                    
                    existingWidgetViewModel.PostReopenWidget();
                }

                return;
            }

            var widgetUi = GetWidgetUi(selectedSystem, selectedElectronic, selectedProduct, widgetId);

            // Wiring happens before the view is registered and before the add action, so the view
            // model can already dispatch and receive model changes once the store holds the
            // widget.
            var changesHandlerTokenSource = RegisterExecutorChanges(widgetId, widgetUi.ViewModel);

            WidgetViewHolder.RegisterView(widgetId, widgetUi.View, widgetUi.ViewModel);
            var widgetContent = new WidgetContentState(widgetUi.Executor.MvvmModel, changesHandlerTokenSource);

            Dispatch(new AddSystemToDashboardAction(widgetId, selectedSystem, widgetContent, dashboardId));
            // PostRegistration runs last, after the view is registered and the widget is in the
            // store.
            widgetUi.ViewModel.PostRegistration();
        }

        private void AssignNewWidgetId(string systemName, WidgetId widgetId, ElectronicItemState selectedElectronic, ProductItemState selectedProduct)
        {
            // The product's name is used when there is a product, otherwise the electronic's name,
            // and NamingUtils combines it with the system name.
            var productName = selectedProduct?.Id.Name ?? selectedElectronic?.Id.Name;
            widgetId.Id.Name = NamingUtils.GetWidgetName(systemName, productName);
        }

        /// <summary>
        /// With a product id the match needs an equal product; without one, a widget with the same
        /// system and electronic and no product. SingleOrDefault throws if more than one matches.
        /// </summary>
        private WidgetHolderItem GetWidgetContentIfAlreadyExists(WidgetId widgetId)
        {
            if (widgetId.ProductId != null)
            {
                // The search runs over AllWidgetList rather than one dashboard's WidgetList.
                return Store.GetState().WorkspaceState.AllWidgetList.SingleOrDefault(widget =>
                    widget.Id.Id.Equals(widgetId.Id)
                    && widget.Id.ElectronicId.Equals(widgetId.ElectronicId)
                    && widget.Id.ProductId != null
                    && widget.Id.ProductId.Equals(widgetId.ProductId)
                );
            }
            else
            {
                return Store.GetState().WorkspaceState.AllWidgetList.SingleOrDefault(widget =>
                    widget.Id is not null
                    && widget.Id.Id.Equals(widgetId.Id)
                    && widget.Id.ElectronicId.Equals(widgetId.ElectronicId)
                    && widget.Id.ProductId == null
                );
            }
        }

        private WidgetUi GetWidgetUi(SystemState selectedSystem, ElectronicItemState selectedElectronic,
            ProductItemState selectedProduct, WidgetId widgetId)
        {
            // Ids above 2000 go to a platform system UI that also takes the electronic type and
            // the optional product type; the others go to a system UI chosen by electronic type
            // and system id. Example: 2500 and 3003 take the first path and 1500 takes the second.
            if (selectedSystem.Id.Id > 2000L)
            {
                return SystemsManager
                    .GetPlatformSystemUi(selectedSystem.Id.Id)
                    .GetUiWidget(widgetId, selectedElectronic.Properties.Type, selectedProduct?.Properties.Type);
            }
            
            return SystemsManager
                .GetSystemUi(selectedElectronic.Properties.Type, selectedSystem.Id.Id)
                .GetUiWidget(widgetId);
        }

        /// <summary>
        /// The returned source is stored in WidgetContentState, and cancelling it ends the store
        /// subscription and unregisters the view model's dispatch.
        /// </summary>
        private CancellationTokenSource RegisterExecutorChanges(WidgetId widgetId,
            IWidgetViewModel viewModel)
        {
            var tokenSource = new CancellationTokenSource();
            RegisterDispatch(viewModel, tokenSource);
            RegisterStoreChanged(widgetId, viewModel, tokenSource);
            return tokenSource;
        }

        private void RegisterStoreChanged(WidgetId widgetId, IWidgetViewModel viewModel, CancellationTokenSource tokenSource)
        {
            // DistinctUntilChanged keys on the WorkspaceState object, so the handler runs only
            // when that value differs from the previous one by default equality, and not on
            // changes elsewhere in the state.
            Store.DistinctUntilChanged(GetWidgetRelatedTreeState)
                .Subscribe(state =>
                {
                    // The lookup uses the dashboard selected at the time of the change; if this
                    // widget is not on it, or has no model, nothing is propagated.
                    var widgetState = state.WorkspaceState
                        .Dashboards[state.WorkspaceState.SelectedDashboardIndex]
                        .WidgetList
                        .SingleOrDefault(widget => Equals(widget.WidgetWrapperId.WidgetId, widgetId));

                    var widgetModel = widgetState?.Content.Model;
                    if (widgetModel is not null)
                    {
                        viewModel.PropagateModelChange(widgetModel);
                    }
                }, tokenSource.Token);
        }

        private object GetWidgetRelatedTreeState(ReduxState state)
        {
            return state.WorkspaceState;
        }

        private void RegisterDispatch(IWidgetViewModel viewModel, CancellationTokenSource tokenSource)
        {
            viewModel.RegisterDispatch(Dispatch);
            viewModel.RegisterNotification(ShowNotification);
            // Cancelling the token unregisters the same Dispatch delegate that was registered
            // above.
            tokenSource.Token.Register(() => { viewModel.UnregisterDispatch(Dispatch); });
        }
    }
}
