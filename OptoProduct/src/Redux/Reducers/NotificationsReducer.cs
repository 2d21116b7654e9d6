using System.Collections.Immutable;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.State;
using Redux;

namespace OptoProduct.Redux.Reducers
{
    /// <summary>
    /// Keeps the open notifications: each opens with its id and closes by it.
    /// </summary>
    public static class NotificationsReducer
    {
        public static ImmutableList<NotificationState> Execute(ImmutableList<NotificationState> state, IAction action)
        {
            if (!(action is NotificationToggleOpenAction toggle))
            {
                return state;
            }

            return toggle.Open
                ? state.Add(new NotificationState(toggle.Id, toggle.Text, toggle.Color))
                : state.RemoveAll(notification => notification.Id == toggle.Id);
        }
    }
}
