namespace OptoProduct.Mvvm.Models
{
    /// <summary>
    /// The splash screen shows nothing of the state.
    /// </summary>
    public class SplashScreenModel
    {
    }
}
