namespace OptoProduct.Services
{
    public interface IDeviceStatusPollingManager
    {
        /// <summary>
        /// Starts listening to the connection manager; called once at the start.
        /// </summary>
        void Initialize();
    }
}
