/*
 * Base for widget reducers tied to one action type and one device system. Execute casts the
 * incoming state and action to their typed forms, clones the state, and passes the clone to the
 * subclass's ExecuteReducer, so the subclass works on a copy rather than the caller's instance.
 */
using Redux;
using System;
using System.Diagnostics.CodeAnalysis;
using GeneralModuleUi.Mvvm.Module.Model;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace MrE2Module.Redux.Reducers
{
    public abstract class AbstractWidgetReducer<TModel, TSystem, TAction> : GeneralModuleUi.Redux.IWidgetReducer
        where TModel : AbstractWidgetModel
        where TSystem : IDeviceSystem, new()
        where TAction : class, IAction
    {
        public Type ActionType => typeof(TAction);
        /// <summary>
        /// Creates a new TSystem on every read, which the new() constraint permits, and returns its
        /// Id.
        /// </summary>
        public long Id => new TSystem().Id;

        public AbstractWidgetModel Execute(AbstractWidgetModel state, IAction action)
        {
            var model = state as TModel;
            var typedAction = action as TAction;
            // A state or action of another type becomes null through the as casts, and a null
            // model yields a null clone.
            var clone = (TModel) model?.Clone();
            return ExecuteReducer(clone, typedAction);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            Justification = "VisualStudio14Save breaks it")]
        protected abstract TModel ExecuteReducer(TModel newModel, TAction action);
    }
}
