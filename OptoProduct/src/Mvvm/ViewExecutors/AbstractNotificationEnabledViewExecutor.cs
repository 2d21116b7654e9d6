/*
 * Lets executors show a timed notification through the store: the notification type picks a
 * colour, an open action is dispatched, and a close action follows after the delay, with both
 * actions tagged by one random id.
 */
using System;
using System.Windows.Media;
using GeneralModuleUi.Mvvm.Platform;
using GeneralModuleUi.Redux;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.State;
using LorsaLix.Dtos;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public abstract class AbstractNotificationEnabledViewExecutor<TSelector, TModel, TRootState> :
        AbstractViewExecutor<TSelector, TModel, TRootState>
        where TSelector : ISelector<TModel, TRootState>
        where TRootState : ReduxState
    {
        private Random random = new Random();


        /// <summary>
        /// The method returns at once, because the open, the wait and the close run on a
        /// thread-pool task. Example: with the default timeInMs, the close is dispatched about 5
        /// seconds after the open.
        /// </summary>
        public void ShowNotification(string notificationText, ENotificationType notificationType, int timeInMs = 5000)
        {
            var notificationColor = GetNotificationColor(notificationType);
            System.Threading.Tasks.Task.Run(async () =>
            {
                int id = random.Next();
                Store.Dispatch(new NotificationToggleOpenAction(true, notificationText, notificationColor, id));
                await System.Threading.Tasks.Task.Delay(timeInMs);
                Store.Dispatch(new NotificationToggleOpenAction(false, null, new Color(), id));
            });
        }

        private Color GetNotificationColor(ENotificationType notificationType)
        {
            // Types not listed here get a default Color, with every channel zero.
            return notificationType switch
            {
                ENotificationType.Error => Colors.Red,
                ENotificationType.Info => Colors.LimeGreen,
                ENotificationType.Warning => Colors.Gold,
                _ => new Color(),
            };
        }
    }
}
