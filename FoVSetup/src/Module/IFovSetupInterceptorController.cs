namespace FoVSetup.Module
{
    /// <summary>
    /// The setup controller as the module's container hands it out: behind the interception proxy.
    /// </summary>
    public interface IFovSetupInterceptorController : IFovSetupController
    {
    }
}
