/*
 * Lets hosts drive a widget view model without knowing its generic types: giving its executors the
 * widget id and dispatch and notification handlers, pushing model changes, running menu items, and
 * calling lifecycle hooks.
 */
using System;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using LorsaLix.Dtos;
using Redux;

namespace GeneralModuleUi.Mvvm.Module.ViewModel
{
    /// <summary>
    /// AbstractWidgetViewModel forwards the register, propagate and menu calls to every executor in
    /// its ViewModelsFunctionEventList.
    /// </summary>
    public interface IWidgetViewModel
    {
        IWidgetViewExecutor ViewExecutorPlatform { get; }

        void RegisterWidgetId(WidgetId id);

        void RegisterDispatch(Action<IAction> action);

        void RegisterNotification(Action<string, ENotificationType, int> action);

        void UnregisterDispatch(Action<IAction> action);

        /// <summary>
        /// In AbstractWidgetViewModel the model must be that view model's own model type, or the
        /// cast throws.
        /// </summary>
        void PropagateModelChange(AbstractWidgetModel changedModel);

        void ExecuteMenuItem(int actionItemId);

        /// <summary>
        /// In AbstractWidgetViewModel each call appends the composed menu items again.
        /// </summary>
        void PostConstructor();

        void PostRegistration();

        void PostCloseWidget();

        void PostReopenWidget();
    }
}
