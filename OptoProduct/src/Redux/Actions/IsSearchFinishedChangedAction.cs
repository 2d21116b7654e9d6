using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// The search of the add-electronics dialog has started (false) or finished (true).
    /// </summary>
    public class IsSearchFinishedChangedAction : IAction
    {
        public IsSearchFinishedChangedAction(bool isSearchFinished)
        {
            IsSearchFinished = isSearchFinished;
        }

        public bool IsSearchFinished { get; }
    }
}
