/*
 * Non-generic contract for widget executors, letting view models wire dispatch, notifications,
 * widget id and menu actions and push models typed only as object.
 */
using System;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using LorsaLix.Dtos;
using Redux;

namespace GeneralModuleUi.Mvvm.Module.ViewExecutor
{
    public interface IWidgetViewExecutor
    {
        event Action<IAction> DispatchModel;

        event Action<string, ENotificationType, int> ShowNotificationEvent;

        void PropagateModelChange(object model);

        AbstractWidgetModel MvvmModel { get; }

        WidgetId WidgetId { get; set; }

        void ExecuteMenuItem(int actionItemId);

        void PostConstructor();
    }
}
