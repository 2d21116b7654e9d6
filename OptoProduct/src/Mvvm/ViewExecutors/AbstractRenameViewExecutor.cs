/*
 * Renames an item by asking for a new name in a dialog and dispatching the action that the
 * caller's factory builds from it. The dialog service and platform context resolver arrive by
 * property injection and are kept in protected fields for derived executors.
 */
using GeneralModuleUi.Mvvm.Platform;
using GeneralModuleUi.Redux;
using OptoProduct.Mvvm.ViewModel;
using OptoProduct.Resources.Localization;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.State;
using OptoProduct.Services;
using EvmeVo.Services;
using Redux;
using System;
using Unity;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public abstract class AbstractRenameViewExecutor<TSelector, TModel, TRootState> : AbstractNotificationEnabledViewExecutor<TSelector, TModel, TRootState>
        where TSelector : ISelector<TModel, TRootState>
        where TRootState : ReduxState
    {
        protected IDialogService DialogService;
        protected IPlatformContextResolver ContextResolver;

        /// <summary>
        /// Unity assigns these write-only properties after construction, so DialogService is set
        /// before any rename dialog can open.
        /// </summary>
        [Dependency]
        public IDialogService InjectedDialogService
        {
            set => DialogService = value;
        }

        [Dependency]
        public IPlatformContextResolver PlatformContextResolver
        {
            set => ContextResolver = value;
        }

        /// <summary>
        /// The rename dialog opens inside OpenDialog along with a shadow-window toggle action.
        /// </summary>
        protected void RenameSelectedItem(object selectedItem, string name, string category, Func<string, IAction> action)
        {
            OpenDialog(() =>
            {
                AskForRenaming(selectedItem, name, category, action);
            }, new ToggleShadowWindowAction());
        }
        /// <summary>
        /// A cancelled dialog, or no selected item, dispatches nothing; otherwise the action
        /// factory builds the rename action from the new name.
        /// </summary>
        private void AskForRenaming(object selectedItem, string name, string category, Func<string, IAction> action)
        {
            // The dialog starts with the current name filled in, and its title joins the localized
            // rename text and the category, as in "Rename Dashboard".
            var viewModel = new DialogInputViewModel(name, Localization.Rename + " " + category, Localization.NewName);
            var newName = DialogService.OpenDialogFromTemplate<string>(viewModel);
            // The selected item is checked only after the dialog closes, so the dialog still opens
            // when nothing is selected.
            if (selectedItem == null || newName == null) { return; }
            Dispatch(action(newName));
        }
    }
}
