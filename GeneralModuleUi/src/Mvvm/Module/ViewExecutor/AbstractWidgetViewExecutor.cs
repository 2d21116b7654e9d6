/*
 * Base for widget executors, which keep the widget's current model and reach the outside only
 * through events. Model updates raise OnModelChange, actions leave through DispatchModel tagged
 * with WidgetId, and notifications go out through ShowNotificationEvent. With no subscriber, each
 * of these calls does nothing.
 */
using System;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Platform;
using GeneralModuleUi.Redux;
using LorsaLix.Dtos;
using Redux;

namespace GeneralModuleUi.Mvvm.Module.ViewExecutor
{
    public abstract class AbstractWidgetViewExecutor<TModel> : IWidgetViewExecutor<TModel>
        where TModel : AbstractWidgetModel
    {
        public abstract void PostConstructor();

        public TModel Model { get; protected set; }

        public WidgetId WidgetId { get; set; }

        public virtual void ExecuteMenuItem(int actionItemId)
        {
        }

        public event Action<TModel> OnModelChange;
        public event Action<IAction> DispatchModel;
        public event Action<string, ENotificationType, int> ShowNotificationEvent;

        protected void Dispatch(IWidgetAction action)
        {
            // The id is written into the action object itself before it is raised.
            action.WidgetId = WidgetId;
            DispatchModel?.Invoke(action);
        }

        protected void Dispatch(params IWidgetAction[] actions)
        {
            // Several actions leave as one wrapper carrying WidgetId; this code does not set the
            // inner actions' own ids.
            DispatchModel?.Invoke(new EnumerableWidgetAction(WidgetId, actions));
        }

        protected void ShowNotification(string notificationText, ENotificationType notificationType, int notificationTimeMs = 5000)
        {
            ShowNotificationEvent?.Invoke(notificationText, notificationType, notificationTimeMs);
        }

        protected void TriggerModelChanged(TModel model)
        {
            Model = model;
            OnModelChange?.Invoke(model);
        }

        public void PropagateModelChange(object model)
        {
            // With as, a model of another type becomes null and is still stored and raised.
            TriggerModelChanged(model as TModel);
        }

        public AbstractWidgetModel MvvmModel
        {
            get { return Model; }
        }

        public void Unregister()
        {
        }
    }
}
