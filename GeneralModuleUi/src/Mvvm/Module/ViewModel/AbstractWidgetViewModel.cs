/*
 * Ties a widget view model to its executor, which Unity injects through InjectedViewExecutor
 * before PostConstructor runs. ViewModelsFunctionEventList names the view models, by default only
 * this one, whose executors receive the widget id, dispatch and notification handlers, menu clicks
 * and model changes; each entry also picks the part of the model meant for it. PostConstructor
 * merges the other entries' menu items into this executor's list, adds validation rules and
 * renders the current model. Later executor changes are marshalled to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using LorsaLix.Dtos;
using Unity;
using Unity.Interception.Utilities;

namespace GeneralModuleUi.Mvvm.Module.ViewModel
{
    public abstract class AbstractWidgetViewModel<TViewExecutor, TModel, TViewModel> : AbstractNotifyDataErrorInfoViewModel<TViewModel>, IWidgetViewModel
        where TViewExecutor : IWidgetViewExecutor<TModel>
        where TModel : AbstractWidgetModel
        where TViewModel : AbstractWidgetViewModel<TViewExecutor, TModel, TViewModel>
    {
        public TViewExecutor ViewExecutorModule;

        public IWidgetViewExecutor ViewExecutorPlatform => ViewExecutorModule;

        [Dependency]
        public TViewExecutor InjectedViewExecutor
        {
            set => ViewExecutorModule = value;
        }

        public abstract void OnViewExecutorChange(TModel model);

        public virtual void PostConstructor()
        {
            // Entries that resolve to this view model are skipped, since its own items are already
            // in the list.
            IEnumerable<ActionButtonContextMenuItem> viewModelsContextMenu = ViewModelsFunctionEventList
                .Where(viewModelFunc => !viewModelFunc.Item1(((TViewModel)this)).Equals(this))
                .SelectMany(viewModelFunc => viewModelFunc.Item1(((TViewModel)this)).ViewExecutorPlatform.MvvmModel.ActionList);
            // Replaces the list on the executor's model; a second call would append the items
            // again.
            ViewExecutorPlatform.MvvmModel.ActionList = ViewExecutorPlatform.MvvmModel.ActionList.AddRange(viewModelsContextMenu);
            AddValidationRules();
            // Subscribing before the first render means a change raised after this line is not
            // missed.
            ViewExecutorModule.OnModelChange += OnViewExecutorChangeOnMainThread;
            OnViewExecutorChange(ViewExecutorModule.Model);
        }

        public virtual void PostRegistration()
        {
        }

        public virtual void PostCloseWidget()
        {
        }

        public virtual void PostReopenWidget()
        {
        }

        private void OnViewExecutorChangeOnMainThread(TModel model)
        {
            // Invoke blocks the executor's thread until the UI thread has run the handler; with no
            // dispatcher nothing runs.
            Application.Current.Dispatcher?.Invoke(() => OnViewExecutorChange(model));
        }

        protected virtual void AddValidationRules()
        {
        }

        public void RegisterWidgetId(WidgetId id)
        {
            ViewModelsFunctionEventList.ForEach(viewModelFunc => viewModelFunc.Item1(((TViewModel)this)).ViewExecutorPlatform.WidgetId = id);
        }

        public void RegisterDispatch(Action<global::Redux.IAction> action)
        {
            ViewModelsFunctionEventList.ForEach(viewModelFunc => viewModelFunc.Item1(((TViewModel)this)).ViewExecutorPlatform.DispatchModel += action);
        }

        public void RegisterNotification(Action<string, ENotificationType, int> action)
        {
            ViewModelsFunctionEventList.ForEach(viewModelFunc => viewModelFunc.Item1(((TViewModel)this)).ViewExecutorPlatform.ShowNotificationEvent += action);
        }

        public void UnregisterDispatch(Action<global::Redux.IAction> action)
        {
            ViewModelsFunctionEventList.ForEach(viewModelFunc => viewModelFunc.Item1(((TViewModel)this)).ViewExecutorPlatform.DispatchModel -= action);
        }

        public void PropagateModelChange(AbstractWidgetModel changedModel)
        {
            // The cast to TModel throws if the model is of another type; each entry's ModelFunc
            // then picks the part for that executor.
            ViewModelsFunctionEventList.ForEach(viewModelFunc => viewModelFunc.Item1(((TViewModel)this)).ViewExecutorPlatform.PropagateModelChange(viewModelFunc.Item2((TModel)(changedModel))));
        }

        public void ExecuteMenuItem(int actionItemId)
        {
            ViewModelsFunctionEventList.ForEach(viewModelFunc => viewModelFunc.Item1(((TViewModel)this)).ViewExecutorPlatform.ExecuteMenuItem(actionItemId));
        }

        /// <summary>
        /// A new list is built on each access; the default entry maps both view model and model to
        /// themselves.
        /// </summary>
        protected virtual IList<(Func<TViewModel, IWidgetViewModel> ExecutorFunc,
                    Func<TModel, AbstractWidgetModel> ModelFunc)> ViewModelsFunctionEventList =>
                new List<(Func<TViewModel, IWidgetViewModel> ExecutorFunc, Func<TModel, AbstractWidgetModel> ModelFunc)>
                {
                    (a => a, a => a)
                };

        protected void SetPropertyIfStable(FloatDataModel source, Action action)
        {
            // Samples Value three times 100 ms apart on the thread pool and runs action there only
            // if each sample is within 0.0001 of the first; a move from 5.0 to 5.2 during that
            // time cancels it.
            Task.Run(async () =>
            {
                var isStable = true;
                var originalValue = source.Value;

                for (int check = 0; check < 3; check++)
                {
                    await System.Threading.Tasks.Task.Delay(100);

                    if (Math.Abs(source.Value - originalValue) > 0.0001)
                    {
                        isStable = false;
                        break;
                    }
                }

                if (isStable)
                {
                    action();
                }
            });
        }
    }
}
