using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvmeVo;
using EvmeVo.Dtos;
using EvmeVo.Services;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.State;
using OptoProduct.Resources.Localization;
using Redux;
using Unity;

namespace OptoProduct.Services
{
    /// <summary>
    /// The poller behind the connection manager's events: polls the state of each electronic whose
    /// polling is started (PortAdded) until it is stopped or paused (PortRemoved), and hands each
    /// state to the electronics toolbox. An electronic that does not answer is shown as lost and
    /// polled again once it is reconnected.
    /// </summary>
    public class DeviceStatusPollingManager : IDeviceStatusPollingManager
    {
        private static readonly TimeSpan PollingPeriod = TimeSpan.FromSeconds(1);

        /// <summary>
        /// The running polling of each electronic; a poll holds the lock of its token source.
        /// </summary>
        private readonly Dictionary<ElectronicItemState, CancellationTokenSource> _pollings =
            new Dictionary<ElectronicItemState, CancellationTokenSource>();

        [Dependency]
        public IConnectionManager ConnectionManager { private get; set; }

        [Dependency]
        public IPlatformContextResolver ContextResolver { private get; set; }

        [Dependency]
        public IErrorFlagsTranslatorManager ErrorFlagsTranslatorManager { private get; set; }

        [Dependency]
        public IStore<ReduxState> Store { private get; set; }

        public void Initialize()
        {
            ConnectionManager.PortAdded += StartPolling;
            ConnectionManager.PortRemoved += StopPolling;
        }

        /// <summary>
        /// A restart replaces the electronic's polling that may still run.
        /// </summary>
        private void StartPolling(ElectronicItemState electronic)
        {
            var polling = new CancellationTokenSource();
            lock (_pollings)
            {
                StopPolling(electronic);
                _pollings[electronic] = polling;
            }

            Task.Run(() => PollUntilStopped(electronic, polling));
        }

        /// <summary>
        /// Waits for a poll under way, so that the port is not read any more once this returns: the
        /// caller may be about to close it.
        /// </summary>
        private void StopPolling(ElectronicItemState electronic)
        {
            CancellationTokenSource polling;
            lock (_pollings)
            {
                if (!_pollings.Remove(electronic, out polling))
                {
                    return;
                }
            }

            lock (polling)
            {
                polling.Cancel();
            }
        }

        private async Task PollUntilStopped(ElectronicItemState electronic, CancellationTokenSource polling)
        {
            try
            {
                while (true)
                {
                    await Task.Delay(PollingPeriod, polling.Token);
                    var status = Poll(electronic, polling);
                    Store.Dispatch(status);
                    if (status.ErrorType == EDeviceErrorType.DeviceNotResponding)
                    {
                        return;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Stopped or paused.
            }
        }

        /// <summary>
        /// The severity of the electronic's error states and their messages, one a line; no state
        /// gives None and an empty text.
        /// </summary>
        private ElectronicStatusChangedAction Poll(ElectronicItemState electronic, CancellationTokenSource polling)
        {
            IDeviceErrorState[] states;
            lock (polling)
            {
                polling.Token.ThrowIfCancellationRequested();
                states = ReadDeviceStatus(electronic);
            }

            if (states == null || states.Any(state => state.ErrorType == EDeviceErrorType.DeviceNotResponding))
            {
                return new ElectronicStatusChangedAction(electronic.Id, EDeviceErrorType.DeviceNotResponding,
                    Localization.DeviceError_NotResponding);
            }

            return new ElectronicStatusChangedAction(electronic.Id,
                states.Select(state => state.ErrorType).DefaultIfEmpty(EDeviceErrorType.None).Max(),
                string.Join(Environment.NewLine,
                    states.Select(state => ErrorFlagsTranslatorManager.GetErrorMessage(electronic.Properties.Type, state))));
        }

        /// <summary>
        /// Null when the electronic does not answer: its controller is gone or closed, or reading
        /// throws, as a serial port that was unplugged does.
        /// </summary>
        private IDeviceErrorState[] ReadDeviceStatus(ElectronicItemState electronic)
        {
            try
            {
                var controller = ContextResolver.Resolve<IDeviceControllerResolver>(electronic.Properties.Type).Get(electronic.Id);
                return controller != null && controller.IsConnected() ? controller.GetDeviceStatus() : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
