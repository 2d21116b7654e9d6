/*
 * Does not read the state; each call builds a new splash screen model.
 */
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.State;

namespace OptoProduct.Redux.Selectors
{
    public class SplashScreenSelector : ISplashScreenSelector
    {
        public SplashScreenModel Select(ReduxState state)
        {
            return new SplashScreenModel();
        }
    }
}
