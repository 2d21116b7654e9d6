/*
 * Cleans up the device of every electronic the product manager knows, resolving services from the
 * application's static container when called; the exit handler has the EventHandler signature so
 * it can be attached to an exit event.
 */
#region

using System;
using EvmeVo.Services;
using LorsaLix.Dtos;
using Unity;

#endregion

namespace OptoProduct.Services
{
    public class ExitCleanUpManager
    {
        public void CleanUpDevices()
        {
            var platformContextResolver = ApplicationCoreLoader.IoCContainer.Resolve<IPlatformContextResolver>();
            var allElectronics = ApplicationCoreLoader.IoCContainer.Resolve<IProductManager>().GetAllElectronics();

            foreach (var electronic in allElectronics)
            {
                // The controller resolver is chosen by the electronic's type, then asked for the
                // controller matching that electronic's id.
                var controllerResolver = platformContextResolver.Resolve<LorsaLix.Device.IDeviceControllerResolver>(electronic.Properties.Type);

                controllerResolver.Get(electronic.Id).CleanUpDevice();
            }
        }

        public void OnApplicationExitCleanUp(object sender, EventArgs e)
        {
            CleanUpDevices();
        }
    }
}
