/*
 * Tests the GenICam module on the simulated GigE camera. Each test opens a GenICamModuleStart in a
 * using statement, connects the camera, and disconnects it on dispose so the next test can hold
 * the camera. A test sets camera values through the controller, then checks the widget's executor
 * or view model, or grabs images. Image tests fix exposure time and gain so two grabs of the same
 * area can be compared pixel for pixel. Grab handlers pass frames to the test thread through
 * blocking collections and reset events.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using BGAPI2;
using EvmeVo.Services;
using GeneralModuleUi.Dto;
using GenICamDriverModule.Mvvm.ViewModels;
using GenICamModuleSdk.Device;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OpenCvSharp;
using OptoProduct.Tests.Platform;
using Unity;
using Xunit;

namespace OptoProduct.Tests.GenICam
{
    /// <summary>
    /// The GenICam camera module as the program loads it, on the simulated GigE camera of this
    /// machine: the Ethernet search and connect, the camera properties widget and the image
    /// grab. The camera keeps its settings between tests, so each test sets those it reads.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class GenICamCameraTests
    {
        [Fact]
        public async Task TheEthernetSearchListsTheCameraOnThisMachineAndConnectOpensIt()
        {
            using var start = new GenICamModuleStart();

            // The search may list devices of other loaded modules, so it is filtered by type.
            // Single then fails on zero cameras or more than one.
            var camera = Assert.Single((await start.ElectronicsManager.GetAvailableEthernetDevices())
                .Where(device => Equals(device.ElectronicItem.Properties.Type, GenICamModuleStart.GenICamCamera)));
            var controller = start.Connect(camera);

            Assert.Equal(IPAddress.Loopback.ToString(), camera.IpPair.IpAddress);
            Assert.Equal(new ElectronicProperties(GenICamModuleStart.GenICamCamera, SimulatedGigECamera.SerialNumber), start.Electronic.Properties);
            Assert.True(controller.IsConnected());
            Assert.Equal(SimulatedGigECamera.SerialNumber, controller.GetElectronicSerialNumber());
            // This uses Same, not Equal, because the connected-interfaces manager holds the very
            // IpPair object the search returned.
            Assert.Same(camera.IpPair, Assert.Single(start.Container.Resolve<IConnectedInterfacesManager>().GetAllConnectedIpPairs()));
        }

        [Fact]
        public async Task TheExecutorReadsTheCameraValuesIntoItsModel()
        {
            using var start = new GenICamModuleStart();
            var controller = start.Connect();
            // The values are set before the executor is resolved, so GetValuesFromDevice reads
            // exactly these.
            controller.SetExposureTime(2500);
            controller.SetGainFactor(6);
            controller.SetMirrorAroundAxis(ECameraAxis.X, false);
            controller.SetMirrorAroundAxis(ECameraAxis.Y, true);
            controller.SetBinningMode(ECameraDiagonals.Rows, ECameraBinningMode.Average);
            controller.SetPixelSizeAndOffset(320, 240, 16, 8);
            var executor = start.ResolveExecutor();

            Assert.True(await executor.IsBinningAllowed());
            executor.GetValuesFromDevice();

            var model = executor.Model;
            Assert.Equal((2500.0, 6.0, "Off"), (model.ExposureTime, model.Gain, model.SelectedAutoExposureOption));
            Assert.Equal((true, false, true), (model.IsMirroringAllowed, model.IsMirrorAroundX, model.IsMirrorAroundY));
            // Only the rows binning mode was set to Average. The horizontal option reads back Sum,
            // and both binning factors are 1.
            Assert.Equal(("Sum", "Average", 1, 1), (model.SelectedHorizontalBinningOption, model.SelectedVerticalBinningOption, model.HorizontalBinning, model.VerticalBinning));
            Assert.Equal((320, 240, 16, 8), (model.Width, model.Height, model.OffsetX, model.OffsetY));
        }

        [Fact]
        public async Task SetToDeviceWritesTheEditedValuesAndTheCameraGrabsAgain()
        {
            using var start = new GenICamModuleStart();
            var controller = start.Connect();
            controller.SetMirrorAroundAxis(ECameraAxis.X, false);
            // Grabbing is started before the write, so the last assert shows that SetToDevice
            // leaves the camera grabbing.
            controller.ContinuousShot();
            var executor = start.ResolveExecutor();
            // The limit checks and the read fill the executor's state before the edits change it.
            executor.IsExposureTimeAllowed();
            executor.IsGainPresent();
            executor.GetValuesFromDevice();

            // The edits change only the executor's state. The controller keeps its values until
            // SetToDevice.
            executor.ChangeExposureTimeInState(4000);
            executor.ChangeGainInState(3);
            executor.SetIsMirrorAoundXInState(true);
            await executor.SetToDevice();

            Assert.Equal((4000.0, 3.0, true), (controller.GetExposureTime(), controller.GetGainFactor(), controller.GetMirrorAroundAxis(ECameraAxis.X)));
            Assert.True(controller.IsGrabbing());
        }

        /// <summary>
        /// The widget's view model, without the view's dispatcher: it validates an edited exposure
        /// time against the limits the executor read, and the executor writes only a valid one.
        /// SetToDevice sends what the model holds, and the camera refuses it.
        /// </summary>
        [Fact]
        public async Task AnExposureTimeOutsideTheCameraLimitsIsNotWrittenAndSetToDeviceFailsOnIt()
        {
            using var start = new GenICamModuleStart();
            var controller = start.Connect();
            controller.SetExposureTime(10000);
            // The view model is resolved from the module's container for the camera type. The next
            // steps set it up in this order: the executor's PostConstructor, the widget id, the
            // first model, then PostRegistration.
            var viewModel = start.ContextResolver.Resolve<CameraPropertiesWidgetViewModel>(GenICamModuleStart.GenICamCamera);
            var executor = viewModel.ViewExecutorModule;
            executor.PostConstructor();
            viewModel.RegisterWidgetId(new WidgetId(new EntityId(1, "Widget"), start.Electronic.Id, null, null));
            viewModel.OnViewExecutorChange(executor.Model);
            viewModel.PostRegistration();
            // A width above zero shows the model was filled from the camera, which happens off the
            // test thread.
            Assert.True(SpinWait.SpinUntil(() => executor.Model.Width > 0, 5000));

            viewModel.IsRealTimeInputEnabled = true;
            // With real-time input on, an edit goes straight to the camera. An edit above
            // ExposureTimeMax fails validation, so the camera keeps 10000.
            viewModel.ExposureTime = executor.Model.ExposureTimeMax + 1;
            Assert.Equal(10000.0, controller.GetExposureTime());
            viewModel.ExposureTime = 5000;
            // The valid value reaches the camera asynchronously, so the test polls for it.
            Assert.True(SpinWait.SpinUntil(() => controller.GetExposureTime() == 5000, 5000));

            viewModel.IsRealTimeInputEnabled = false;
            // With real-time input off, the invalid value stays in the model. ThrowsAnyAsync
            // accepts any ArgumentException subtype the camera raises.
            viewModel.ExposureTime = executor.Model.ExposureTimeMax + 1;
            await Assert.ThrowsAnyAsync<ArgumentException>(() => executor.SetToDevice());
            Assert.Equal(5000.0, controller.GetExposureTime());
        }

        [Fact]
        public void AGrabbedImageHasTheAreaOfInterestsSizeAndFollowsReverseX()
        {
            using var start = new GenICamModuleStart();
            var controller = start.Connect();
            controller.SetExposureTime(10000);
            controller.SetGainFactor(0);
            controller.SetMirrorAroundAxis(ECameraAxis.X, false);
            controller.SetMirrorAroundAxis(ECameraAxis.Y, false);
            controller.SetPixelSizeAndOffset(320, 240, 64, 32);

            // The area is 320 × 240 starting at 64, 32, so the image must have the size of the
            // area, not of the sensor.
            using var image = controller.GetMatImage();
            // The grab is stopped before reverse X changes.
            controller.Stop();
            controller.SetMirrorAroundAxis(ECameraAxis.X, true);
            using var reversed = controller.GetMatImage();

            Assert.Equal((320, 240), (image.Width, image.Height));
            // FlipMode.Y mirrors the image around the vertical axis, left to right. A norm of 0
            // means the reversed grab equals the flipped image pixel for pixel.
            using var flipped = image.Flip(FlipMode.Y);
            Assert.Equal(0, Cv2.Norm(flipped, reversed));
            // The unflipped image must differ, or the check above would also pass on a symmetric
            // picture.
            Assert.NotEqual(0, Cv2.Norm(image, reversed));
        }

        /// <summary>
        /// A handler holds its frame while the camera, now reversed, goes on filling its buffers.
        /// </summary>
        [Fact]
        public void AGrabHandlersFrameKeepsItsPixelsWhileTheCameraFillsItsBuffersAgain()
        {
            using var start = new GenICamModuleStart();
            var controller = start.Connect();
            controller.SetExposureTime(10000);
            controller.SetGainFactor(0);
            controller.SetMirrorAroundAxis(ECameraAxis.X, false);
            controller.SetPixelSizeAndOffset(200, 100, 0, 0);
            // held tells the test that the handler has a frame. release keeps the handler waiting
            // while the camera grabs on.
            var held = new ManualResetEventSlim();
            var release = new ManualResetEventSlim();
            var changes = new BlockingCollection<double>();
            controller.AddOnImageGrabEvent(frame =>
            {
                // A copy is made at arrival and compared after the wait with the frame the handler
                // still holds. A norm of 0 means the camera's later buffers did not overwrite that
                // frame.
                using var atArrival = frame.Clone();
                held.Set();
                release.Wait();
                changes.Add(Cv2.Norm(atArrival, frame));
            });

            controller.ContinuousShot();
            Assert.True(held.Wait(5000));
            controller.SetMirrorAroundAxis(ECameraAxis.X, true);
            // Half a second of reversed grabs lets the camera fill its buffers again before the
            // handler is released.
            Thread.Sleep(500);
            release.Set();

            Assert.True(changes.TryTake(out var change, 5000));
            Assert.Equal(0, change);
        }

        [Fact]
        public void AClosedCameraReconnectsAndGrabsAgain()
        {
            using var start = new GenICamModuleStart();
            var controller = start.Connect();
            controller.Disconnect();
            Assert.False(controller.IsConnected());

            // Reconnect takes the same electronic item, and the controller resolved before the
            // disconnect grabs again.
            Assert.True(start.ElectronicsManager.Reconnect(start.Electronic));

            using var image = controller.GetMatImage();
            Assert.NotNull(image);
        }

        [Fact]
        public void AfterContinuousShotTheGrabHandlersGetFramesOfTheAreaOfInterest()
        {
            using var start = new GenICamModuleStart();
            var controller = start.Connect();
            var frames = new BlockingCollection<Mat>();
            // Each frame is cloned, so every collected frame is the test's own copy. The handler
            // is added before the area is set and grabbing starts.
            controller.AddOnImageGrabEvent(frame => frames.Add(frame.Clone()));
            controller.SetExposureTime(10000);
            controller.SetGainFactor(0);
            controller.SetPixelSizeAndOffset(200, 100, 0, 0);

            controller.ContinuousShot();

            Assert.True(frames.TryTake(out var first, 5000));
            Assert.True(frames.TryTake(out var second, 5000));
            // Two frames show that grabbing goes on, and both have the 200 × 100 area.
            Assert.All(new[] {first, second}, frame => Assert.Equal((200, 100), (frame.Width, frame.Height)));
        }
    }
}
