using System;
using GeneralModuleUi.Mvvm.Module.Model;
using Redux;

namespace GeneralModuleUi.Redux
{
    /// <summary>
    /// Changes the model of the widgets of system Id for actions of ActionType. Modules register
    /// every implementation by name.
    /// </summary>
    public interface IWidgetReducer
    {
        Type ActionType { get; }

        long Id { get; }

        AbstractWidgetModel Execute(AbstractWidgetModel state, IAction action);
    }
}
