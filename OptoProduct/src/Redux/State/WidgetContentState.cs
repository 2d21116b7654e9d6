using System.Threading;
using GeneralModuleUi.Mvvm.Module.Model;

namespace OptoProduct.Redux.State
{
    /// <summary>
    /// What one widget holds, on every dashboard that shows it: its model, and the source whose
    /// cancelling ends the widget's store subscription and its dispatches.
    /// </summary>
    public class WidgetContentState
    {
        public WidgetContentState(AbstractWidgetModel model, CancellationTokenSource tokenSource)
        {
            Model = model;
            TokenSource = tokenSource;
        }

        public AbstractWidgetModel Model { get; }

        public CancellationTokenSource TokenSource { get; }
    }
}
