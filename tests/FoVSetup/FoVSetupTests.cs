using System;
using System.Linq;
using EvmeVo.Services;
using FoVSetup.Holders;
using FoVSetup.Module;
using GeneralAutofocusSetup.Services;
using GenICamModuleSdk.Device;
using LorsaLix.Device;
using MrE2ModuleSdk.Device;
using OpenCvSharp;
using OptoProduct.Tests.Platform;
using Unity;
using Xunit;

namespace OptoProduct.Tests.FoVSetup
{
    /// <summary>
    /// The FoV setup as the program loads it: the setup search and connect and the lens and
    /// autofocus the extended FoV widget runs on. The widget's executor and model hold WPF
    /// image types and are followed by reading.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class FoVSetupTests
    {
        [Fact]
        public void TheSetupSearchOffersTheFovSetupsOfTheFoundElectronicsAndTheSetupConnectsAndDisconnects()
        {
            using var start = new FoVSetupModuleStart();

            var setups = start.SearchSetups().Where(setup => Equals(setup.ElectronicItem.Properties.Type, FoVSetupModuleStart.FoVSetupType)).ToList();
            var controller = start.Connect(setups.First());

            Assert.Equal(new[] {"FoVSetup1,SIMCAM01,GARD1234,DVLP1234", "FoVSetup2,SIMCAM01,GARD5678,DVLP1234"},
                setups.Select(setup => setup.ElectronicItem.Properties.SerialNumber));
            var contextResolver = start.Container.Resolve<IPlatformContextResolver>();
            var mrE2 = contextResolver.Resolve<IDeviceControllerResolver>(new LorsaLix.Dtos.ElectronicType("MR-E-2")).Get(start.Setup.RequiredDevices[1]);
            var camera = contextResolver.Resolve<IDeviceControllerResolver>(new LorsaLix.Dtos.ElectronicType("GenICamCamera")).Get(start.Setup.RequiredDevices[2]);
            Assert.Same(mrE2, controller.MrE2Controller);
            Assert.Same(camera, controller.GenICamController);
            Assert.True(start.Setup.IsSetup);
            // A setup has no controller of its own, so it has no electronic properties either.
            Assert.Null(start.ElectronicsManager.GetProperties(start.Setup.Id, FoVSetupModuleStart.FoVSetupType));

            start.ElectronicsManager.Disconnect(start.Setup);

            Assert.Null(start.ModuleContainer.Resolve<IFovSetupControllerHolder>().GetController(start.Setup.Id));
        }

        [Fact]
        public void AutofocusFindsTheFocalPowerAtWhichTheRegionIsSharpestWithinTheFineStep()
        {
            using var start = new FoVSetupModuleStart();
            var controller = start.ConnectFirstSetup();
            const float sharpestFocalPower = 0.93f;
            var focalPower = 0f;

            var result = start.ModuleContainer.Resolve<IAutofocusServiceManager>().Autofocus(Parameters(controller,
                () => Blurred(Math.Abs(focalPower - sharpestFocalPower)), value => focalPower = value));

            Assert.InRange(result.BestFocus, sharpestFocalPower - 0.04f, sharpestFocalPower + 0.04f);
        }

        [Fact]
        public void AutofocusOnASaturatedRegionThrowsOverExposure()
        {
            using var start = new FoVSetupModuleStart();
            var controller = start.ConnectFirstSetup();

            Assert.Throws<OverExposureException>(() => start.ModuleContainer.Resolve<IAutofocusServiceManager>()
                .Autofocus(Parameters(controller, () => new Mat(96, 128, MatType.CV_8UC1, Scalar.All(255)), _ => { })));
        }

        /// <summary>
        /// As the widget's executor asks for an autofocus: over the lens's range, in steps of 0.4
        /// then 0.04 dpt, on a region of 128 x 96 pixels, whose frames the camera cut to it gives.
        /// </summary>
        private static AutofocusParameters Parameters(IFovSetupController controller, Func<Mat> grabImage, Action<float> focalPowerSet)
        {
            var (minimum, maximum) = controller.LensDriver.ReadMinimumMaximumFocalPower();
            return new AutofocusParameters(controller.GenICamController, controller.LensDriver, grabImage, 64, 32, 128, 96,
                value =>
                {
                    controller.LensDriver.SetDiopter(value);
                    focalPowerSet(value);
                }, 0, minimum, maximum, 0.04f, 0.4f, null, false);
        }

        /// <summary>
        /// A checkerboard of 8-pixel squares, blurred the more, the further the lens is from focus.
        /// </summary>
        private static Mat Blurred(float defocus)
        {
            var image = new Mat(96, 128, MatType.CV_8UC1);
            for (var y = 0; y < 96; y++)
            for (var x = 0; x < 128; x++)
            {
                image.Set(y, x, (byte) ((x / 8 + y / 8) % 2 == 0 ? 64 : 192));
            }

            Cv2.GaussianBlur(image, image, new Size(0, 0), 0.3 + 4 * defocus);
            return image;
        }
    }
}
