/*
 * Drives a widget that steps a mirror, a lens and a camera through four stored positions and shows
 * the live frame for each one. WidgetOpen sets placeholders, puts both mirror axes in closed-loop
 * angle mode, applies Image0, and starts continuous capture and the cycle timer. Each timer tick
 * applies the next position and sleeps for the mirror settle time. _selectedImage is shared by the
 * timer thread, the grab callback and UI calls; it is -1 while a move is in progress, so frames
 * arriving then are dropped. User edits and autofocus stop the timer, change the devices, then
 * restart it.
 */
using FoVSetup.Holders;
using FoVSetup.Module;
using FoVSetup.Mvvm.Models;
using FoVSetup.Mvvm.Views;
using FoVSetup.Utils;
using GeneralAutofocusSetup.Device;
using GeneralAutofocusSetup.Services;
using GeneralModuleCore.Dtos;
using GeneralModuleCore.Services;
using GeneralModuleUi.Holders;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GenICamModuleSdk.Device;
using MrE2ModuleSdk.Dto;
using MrE2ModuleSdk.Services;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using LorsaLix;
using LorsaLix.Dtos;
using Prism.Mvvm;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Interop;
using Unity;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Timer = System.Timers.Timer;

namespace FoVSetup.Mvvm.ViewExecutors
{
    public class ExtendedFovWidgetViewExecutor :
        AbstractWidgetViewExecutor<ExtendedFovWidgetModel>, IExtendedFovWidgetViewExecutor
    {
        /// <summary>
        /// A System.Timers timer raises Elapsed on a thread-pool thread, so the Thread.Sleep in
        /// ChangeActiveImage does not block the UI thread.
        /// </summary>
        private Timer _cycleTimer;
        /// <summary>
        /// Milliseconds that ChangeActiveImage waits after commanding a new position.
        /// SetMirrorSettleTime changes it, and the new value applies from the next position change.
        /// </summary>
        private int _mirrorSettleTime = FovSetupConstants.MirrorSettleTime;
        /// <summary>
        /// Index 0 to 3 of the position whose frames are being shown; -1 while a position change is
        /// settling.
        /// </summary>
        private int _selectedImage;
        /// <summary>
        /// Null until FullScreenOpen first runs. After that, OnImageGrab also pushes each frame to
        /// this view.
        /// </summary>
        private FullScreenFovView _fullScreen ;
        [Dependency]
        public IFovSetupControllerHolder ControllerHolder { private get; set; }
        [Dependency]
        public IConvertManager ConvertManager { get; set; }
        [Dependency]
        public IAutofocusServiceManager AutofocusServiceManager { private get; set; }
        [Dependency]
        public IRequiredElectronicsHolder RequiredElectronicsHolder { private get; set; }
        [Dependency]
        public IPollingPauseManager PollingPauseManager { private get; set; }
        
        /// <summary>
        /// Builds the model with the constant defaults for the four positions and wires the timer.
        /// The timer does not run until WidgetOpen or WidgetReopen starts it.
        /// </summary>
        public override void PostConstructor()
        {
            Model = new ExtendedFovWidgetModel(
                new[] { new ActionButtonContextMenuItem(Resources.Localization.ExtendedFov_Settings, FovSetupConstants.ActionMenuIdSettings), new ActionButtonContextMenuItem(Resources.Localization.ExtendedFov_FullScreen, FovSetupConstants.ActionMenuIdFullScreenMode) },
                new FovImage(FovSetupConstants.Image0.FocalPower, FovSetupConstants.Image0.AngleX, FovSetupConstants.Image0.AngleY, FovSetupConstants.Image0.Rotation),
                new FovImage(FovSetupConstants.Image1.FocalPower, FovSetupConstants.Image1.AngleX, FovSetupConstants.Image1.AngleY, FovSetupConstants.Image1.Rotation),
                new FovImage(FovSetupConstants.Image2.FocalPower, FovSetupConstants.Image2.AngleX, FovSetupConstants.Image2.AngleY, FovSetupConstants.Image2.Rotation),
                new FovImage(FovSetupConstants.Image3.FocalPower, FovSetupConstants.Image3.AngleX, FovSetupConstants.Image3.AngleY, FovSetupConstants.Image3.Rotation));
            // Interval is in milliseconds per position; SetTimePerImage can change it later.
            _cycleTimer = new Timer { Interval = FovSetupConstants.TimePerImage };
            _cycleTimer.Elapsed += CycleTimerOnElapsed;
        }
        
        // ---   Handle Menu Item   ----------------------------------------------------
        public override void ExecuteMenuItem(int actionItemId)
        {
            // Ids other than the two menu constants are ignored.
            switch (actionItemId)
            {
                case FovSetupConstants.ActionMenuIdSettings: ToggleSettings(!Model.SettingsOpen); break;
                case FovSetupConstants.ActionMenuIdFullScreenMode: FullScreenOpen();break;
            }
        }
        public void ToggleSettings(bool open)
        {
            Model.SettingsOpen = open;
            PropagateModelChange(Model);
        }
        
        // ---   Handle Autofocus   ----------------------------------------------------
        public float GetExposureTimeMin()
        {
            // Dividing by 1000 gives the UI unit, and SetModelParameters multiplies by 1000 going
            // back. E.g. a camera value of 20000 becomes 20.
            return (float)ControllerHolder.GetController(WidgetId.ElectronicId).GenICamController.GetExposureTimeMin().Value/1000;
        }
        public float GetExposureTimeMax()
        {
            return (float)ControllerHolder.GetController(WidgetId.ElectronicId).GenICamController.GetExposureTimeMax().Value/1000;
        }
        public float GetExposureTime()
        {
            return (float)ControllerHolder.GetController(WidgetId.ElectronicId).GenICamController.GetExposureTime().Value/1000;
        }
        public void SetExposureTimeEnabled(int image, bool enabled)
        {
            // Only sets the flag. The camera picks it up the next time this position is applied or
            // its exposure time is edited.
            GetSelectedImage(image).ExposureTimeIsEnabled = enabled;
        }
        public void ResetPixelSize()
        {
            ControllerHolder.GetController(WidgetId.ElectronicId).GenICamController.ResetPixelSizeAndOffset();
        }
        
        /// <summary>
        /// Runs autofocus on the given position inside a pixel window and returns the best focal
        /// power found. If autofocus throws, it shows a notification and returns currentFocalPower
        /// unchanged.
        /// </summary>
        public float StartAutofocus(int selectedImage, float currentFocalPower, int pixelX, int pixelY, int pixelWidth, int pixelHeight, int settleTime, float focalPowerMinimum, float focalPowerMax)
        {
            var controller = ControllerHolder.GetController(WidgetId.ElectronicId);
            // stop cycle timer
            _cycleTimer.Stop();
            // change image parameters if necessary
            // e.g. user changed parameter manually and then started autofocus while this image is still active
            if (_selectedImage != selectedImage)
            {
                _selectedImage = selectedImage;
                SetImageParameters(controller, GetSelectedImage(selectedImage));
            }
            // pause polling
            Model.AutofocusRunning = true;
            // Makes ChangeValueInDeviceAsync ignore edits until the finally block clears the flag.
            PropagateModelChange(Model);
            // Polling is paused for every required electronics unit and restarted in the finally
            // block, whether autofocus succeeds or fails.
            foreach (var electronicsId in RequiredElectronicsHolder.GetRequiredElectronics())
            {
                PollingPauseManager.PausePolling(electronicsId);
            }
            try
            {
                // Autofocus gets two callbacks, one to grab a Mat frame and one to set the lens
                // diopter. The remaining literal arguments are fixed for this widget.
                return AutofocusServiceManager.Autofocus(new AutofocusParameters(
                    controller.GenICamController, 
                    controller.LensDriver, 
                    () => {
                        return GetImage(controller.GenICamController);
                    }, 
                    pixelX, 
                    pixelY, 
                    pixelWidth, 
                    pixelHeight, 
                    value => {SetDiopter(controller.LensDriver, value);}, 
                    settleTime, 
                    focalPowerMinimum, 
                    focalPowerMax, 
                    0.04f, 
                    0.4f,
                    null,
                    false)).BestFocus;
            }
            catch (Exception exception)
            {
                HandleException(exception);
                // An over-exposure is shown as a warning and any other exception as an error; in
                // both cases the caller gets its own focal power back.
                return currentFocalPower;
            }
            finally
            {
                // restart camera
                controller.GenICamController.ResetPixelSizeAndOffset();
                // After the pixel window is reset to full frame, continuous capture resumes so
                // live frames flow again before the timer restarts.
                controller.GenICamController.ContinuousShot();
                // activate controls
                Model.AutofocusRunning = false;
                PropagateModelChange(Model);
                // start cycle timer
                _cycleTimer.Start();
                // restart polling
                foreach (var electronicsId in RequiredElectronicsHolder.GetRequiredElectronics())
                {
                    PollingPauseManager.RestartPolling(electronicsId);
                }
            }
        }
        private void SetDiopter(IGeneralSetupLensDriver controllerLensDriver, float value)
        {
            controllerLensDriver.SetDiopter(value);
        }

        private Mat GetImage(IGenICamDeviceController cameraController)
        {
            return cameraController.GetMatImage();
        }

        public void SetMirrorSettleTime(int mirrorSettleTime)
        {
            _mirrorSettleTime = mirrorSettleTime;
        }
        private void HandleException(Exception exception)
        {
            if (exception is OverExposureException)
            {
                ShowNotification(GeneralAutofocusSetup.Resources.Localization.Localization.AutofocusWidgetView_OverExposureError, ENotificationType.Warning, 5000);
            }
            else
            {
                ShowNotification(GeneralAutofocusSetup.Resources.Localization.Localization.AutofocusWidgetView_AutofocusFailed, ENotificationType.Error, 5000);
            }
        }
        
        // ---   Handle Cycle Timer   --------------------------------------------------
        private void CycleTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            ChangeActiveImage();
        }

        /// <summary>
        /// Called from the timer thread. It commands the next position, waits for the hardware to
        /// settle, and only then marks that position as shown.
        /// </summary>
        private void ChangeActiveImage()
        {
            var controller = ControllerHolder.GetController(WidgetId.ElectronicId);
            var active = _selectedImage;
            // Wraps after the last position: 2 goes to 3, and 3 goes back to 0.
            var nextPosition = active + 1 > 3 ? 0 : active + 1;
            // While the index is -1, GetSelectedImage returns null, so OnImageGrab drops frames
            // taken during the move.
            _selectedImage = -1;
            SetImageParameters(controller, GetSelectedImage(nextPosition));
            // Need to sleep because both camera and mirror need time to change
            Thread.Sleep(_mirrorSettleTime);
            _selectedImage = nextPosition;
        }

        /// <summary>
        /// Writes a whole position to the hardware: X and Y mirror angles, then lens focal power,
        /// then either a fixed exposure time with auto exposure off or continuous auto exposure.
        /// Rotation is not sent to any device; it is only used when drawing frames.
        /// </summary>
        private void SetImageParameters(IFovSetupController controller, FovImage image)
        {
            // Write inputSignals angle immediately because cycle timer is stopped in case of autofocus
            controller.MrE2Controller.WriteInputSignalAngle(EAxis.X, image.AngleX);
            controller.MrE2Controller.WriteInputSignalAngle(EAxis.Y, image.AngleY);
            controller.LensDriver.SetDiopterWithResponse(image.FocalPower);
            if (image.ExposureTimeIsEnabled)
            {
                controller.GenICamController.SetAutoExposure(ECameraSettingOption.Off);
                controller.GenICamController.SetExposureTime(image.ExposureTime);
            }
            else
            {
                controller.GenICamController.SetAutoExposure(ECameraSettingOption.Continuous);
            }
        }
        
        // --- Handle Camera and Control Mode ------------------------------------------
        public void WidgetOpen()
        {
            var controller = ControllerHolder.GetController(WidgetId.ElectronicId);
            SetImagePlaceHolders(controller);
            // Both axes are put in closed-loop angle mode with a static-value input before the
            // first position is applied.
            controller.MrE2Controller.ChangeActiveControlModeStageSystem(EMrE2ControlModeSystems.ClosedLoopAngle, EAxis.X);
            controller.MrE2Controller.ChangeActiveControlModeStageSystem(EMrE2ControlModeSystems.ClosedLoopAngle, EAxis.Y);
            controller.MrE2Controller.ChangeActiveInputStageSystem(EAxis.X, EmrE2InputStageSystems.StaticValue);
            controller.MrE2Controller.ChangeActiveInputStageSystem(EAxis.Y, EmrE2InputStageSystems.StaticValue);
            SetImageParameters(controller, Model.Image0);
            // Overrides whatever exposure mode Image0 set, so the cycle starts with continuous
            // auto exposure.
            controller.GenICamController.SetAutoExposure(ECameraSettingOption.Continuous);
            // From here on, every grabbed frame arrives in OnImageGrab.
            controller.GenICamController.AddOnImageGrabEvent(OnImageGrab);
            controller.GenICamController.ContinuousShot();
            // Starts at 0 to match the Image0 parameters just applied.
            _selectedImage = 0;
            _cycleTimer.Start();
        }

        private void SetImagePlaceHolders(IFovSetupController controller)
        {
            // A blank bitmap the size of the camera frame gives all four slots a correctly sized
            // image before any frame arrives.
            var placeholder = new Bitmap(controller.GenICamController.GetWidth(),
                controller.GenICamController.GetHeight());
            Model.Image0.LiveViewImage = LorsaLixConstants.ImageSourceFromBitmap(placeholder);
            // A frozen WPF ImageSource is read-only and can be used from threads other than the
            // one that created it.
            Model.Image0.LiveViewImage.Freeze();
            Model.Image1.LiveViewImage = LorsaLixConstants.ImageSourceFromBitmap(placeholder);
            Model.Image1.LiveViewImage.Freeze();
            Model.Image2.LiveViewImage = LorsaLixConstants.ImageSourceFromBitmap(placeholder);
            Model.Image2.LiveViewImage.Freeze();
            Model.Image3.LiveViewImage = LorsaLixConstants.ImageSourceFromBitmap(placeholder);
            Model.Image3.LiveViewImage.Freeze();
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Restarts only the cycle at position 0 and continuous capture. The control modes,
        /// placeholders and grab handler from WidgetOpen stay as they were.
        /// </summary>
        public void WidgetReopen()
        {
            _selectedImage = 0;
            _cycleTimer.Start();
            ControllerHolder.GetController(WidgetId.ElectronicId).GenICamController.ContinuousShot();
        }

        public void WidgetClose()
        {
            // Stopping the timer first keeps a tick from commanding a new position after capture
            // has stopped.
            _cycleTimer.Stop();
            ControllerHolder.GetController(WidgetId.ElectronicId).GenICamController.Stop();
        }

        public (float minimum, float maximum) GetFocalPowerMinimumMaximum()
        {
            return ControllerHolder.GetController(WidgetId.ElectronicId).LensDriver.ReadMinimumMaximumFocalPower();
        }

        /// <summary>
        /// Returns at once if the value is invalid or autofocus is running. Otherwise it pauses the
        /// timer, makes the edited position the shown one, and applies the change on a worker task.
        /// The timer restarts only after that task finishes.
        /// </summary>
        public async Task ChangeValueInDeviceAsync(int position, EFoVParameters parameter, float value, bool valid)
        {
            if (!valid || Model.AutofocusRunning)
            {
                return;
            }

            _cycleTimer.Stop();
            // Editing a position other than the one on screen means all of its parameters must be
            // written, not just the edited one.
            var positionChanged = !(_selectedImage == position);
            _selectedImage = position;
            await Task.Factory.StartNew(() =>
            {
                SetModelParameters(GetSelectedImage(position), parameter, value, positionChanged);
            }, TaskCreationOptions.AttachedToParent);
            _cycleTimer.Start();
        }
        
        /// <summary>
        /// The value is in milliseconds. Stop and Start restart the countdown, so the next position
        /// change comes a full new interval after this call.
        /// </summary>
        public void SetTimePerImage(float value)
        {
            _cycleTimer.Stop();
            _cycleTimer.Interval = value;
            _cycleTimer.Start();
        }

        /// <summary>
        /// Stores the value in the image. If the position did not change, only the edited parameter
        /// is written to the device; otherwise SetImageParameters writes the whole position at the
        /// end.
        /// </summary>
        private void SetModelParameters(FovImage image, EFoVParameters parameter, float value, bool positionChanged)
        {
            var controller = ControllerHolder.GetController(WidgetId.ElectronicId);
            switch (parameter)
            {
                case EFoVParameters.AngleX: 
                    image.AngleX = value; 
                    if (!positionChanged)
                    {
                        controller.MrE2Controller.WriteInputSignalAngle(EAxis.X, image.AngleX);
                    }
                    break;
                case EFoVParameters.AngleY: 
                    image.AngleY = value; 
                    if (!positionChanged)
                    {
                        controller.MrE2Controller.WriteInputSignalAngle(EAxis.Y, image.AngleY);
                    }
                    break;
                case EFoVParameters.Rotation: 
                    // Rotation is only used for display, so nothing is written to the device.
                    image.Rotation = value;
                    break;
                case EFoVParameters.FocalPower: 
                    image.FocalPower = value;
                    if (!positionChanged)
                    {
                        controller.LensDriver.SetDiopterWithResponse(image.FocalPower);
                    }
                    break;
                case EFoVParameters.ExposureTime:
                    // E.g. 12.5 from the UI is stored as 12500; any fraction beyond three decimals
                    // is truncated by the int cast.
                    image.ExposureTime = (int)(value * 1000);
                    // Written only when this image uses a fixed exposure; otherwise auto exposure
                    // stays in control.
                    if (!positionChanged && image.ExposureTimeIsEnabled)
                    {
                        controller.GenICamController.SetAutoExposure(ECameraSettingOption.Off);
                        controller.GenICamController.SetExposureTime(image.ExposureTime);
                    }
                    break;
            }

            if (positionChanged)
            {
                SetImageParameters(controller, image);
            }
        }
        
        // --- Handle Live View Image --------------------------------------------------
        public void FullScreenOpen()
        {
            // Creates a new view on every call, seeds it with the latest frames and shows it
            // modally. ShowDialog blocks until the view closes, while OnImageGrab keeps updating
            // it through _fullScreen.
            _fullScreen = new FullScreenFovView();
            _fullScreen.FullScreenImage0.Source = Model.Image0.LiveViewImage;
            _fullScreen.FullScreenImage1.Source = Model.Image1.LiveViewImage;
            _fullScreen.FullScreenImage2.Source = Model.Image2.LiveViewImage;
            _fullScreen.FullScreenImage3.Source = Model.Image3.LiveViewImage;
            _fullScreen.ShowDialog();
        }
        private void OnImageGrab(Mat mat)
        {
            using var flipped = new Mat();
            // Flips each frame around the X axis, turning it upside down before display.
            Cv2.Flip(mat, flipped, FlipMode.X);
            // Read once: the cycle timer may switch the position while this frame is shown.
            var selectedImage = _selectedImage;
            var image = GetSelectedImage(selectedImage);
            // Null while a position change sets the index to -1, so those frames are dropped.
            if (image == null)
            {
                return;
            }
            using var frame = BitmapConverter.ToBitmap(flipped);
            using var copy = new Bitmap(frame);
            using var rotated = RotateImage(copy, image.Rotation);
            image.LiveViewImage = LorsaLixConstants.ImageSourceFromBitmap(rotated);
            image.LiveViewImage.Freeze();
            // Only updates the full-screen view if one has been opened.
            _fullScreen?.UpdateLiveImageSource(selectedImage, image.LiveViewImage);
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Maps 0 to 3 onto Image0 to Image3; any other index, including -1, yields null.
        /// </summary>
        private FovImage GetSelectedImage(int selectedImage)
        {
            switch (selectedImage)
            {
                case 0: return Model.Image0;
                case 1: return Model.Image1;
                case 2: return Model.Image2;
                case 3: return Model.Image3; 
                default: return null;
            }
        }

        /// <summary>
        /// Rotates the frame about its centre on a canvas the size of the original, then crops a
        /// centred rectangle sized by LargestRotatedRect. E.g. at angle 0 it returns a same-size
        /// copy.
        /// </summary>
        private Bitmap RotateImage(Bitmap b, float angle)
        {
            var rotatedRect = LargestRotatedRect(b.Width, b.Height, angle);
            using var bitmap = new Bitmap(b.Width, b.Height);
            using var g = Graphics.FromImage(bitmap);
            // Moving the origin to the centre, rotating and moving it back makes the rotation
            // pivot on the image centre instead of the top-left corner.
            g.TranslateTransform(b.Width / 2f, b.Height / 2f);
            g.RotateTransform(angle);
            g.TranslateTransform(-b.Width / 2f, -b.Height / 2f);
            g.DrawImage(b, new Point(0, 0));
            var cropped = new Bitmap(rotatedRect.Width, rotatedRect.Height);
            using var gfx = Graphics.FromImage(cropped);
            // The source rectangle is centred in the rotated canvas; for odd sizes, integer
            // halving shifts it by at most a pixel.
            gfx.DrawImage(bitmap, new Rectangle(new Point(0,0), new Size(cropped.Width, cropped.Height)), new Rectangle(new Point(bitmap.Width/2 - cropped.Width/2, bitmap.Height/2 - cropped.Height/2), new Size(cropped.Width, cropped.Height)), GraphicsUnit.Pixel);
            
            return cropped;
        }

        /// <summary>
        /// Angle is in degrees. Returns a rectangle with the w:h aspect ratio that fits inside the
        /// rotated frame.
        /// </summary>
        private (int Width, int Height) LargestRotatedRect(float w, float h, float angle)
        {
            angle = ConvertManager.ConvertDegreesToRadians(angle);
            // Gives the quarter turn the angle falls in, 0 to 3; the & 3 also wraps negative
            // angles. E.g. -30° gives floor(-0.33) = -1, and -1 & 3 = 3.
            var quadrant = (int) Math.Floor(angle / (Math.PI / 2)) & 3;
            // Odd quadrants are mirrored to π - angle, and alpha is then brought into [0, π). E.g.
            // both 30° and -30° end up with alpha = 30°.
            var sign_alpha = ((quadrant & 1) == 0) ? angle : Math.PI - angle;
            var alpha = (sign_alpha % Math.PI + Math.PI) % Math.PI;

            // Size of the axis-aligned bounding box of the rotated w × h frame.
            var bb_w = w * Math.Cos(alpha) + h * Math.Sin(alpha);
            var bb_h = w * Math.Sin(alpha) + h * Math.Cos(alpha);

            var gamma = w < h ? Math.Atan2(bb_w, bb_h) : Math.Atan2(bb_h, bb_w);

            var delta = Math.PI - alpha - gamma;

            var length = (w < h ? h : w) * Math.Cos(alpha) * Math.Sin(alpha) / Math.Sin(delta) * Math.Cos(gamma);

            var d = length * Math.Tan(gamma);

            // E.g. 100 × 100 at 45°: the bounding box is 141.42 square, gamma = π/4 and delta =
            // π/2, so length = d = 35.36, giving 70.71 × 70.71.
            var width = bb_w - 2.0 * d;
            var height = bb_h - 2.0 * length;

            // Each ratio is how much one side shrank relative to the original. The side that
            // shrank more is kept, and the other side is recomputed from it so the result keeps
            // the w:h aspect ratio.
            var ratio_w = (w - width) / w;
            var ratio_h = (h - height) / h;
            if (ratio_w > ratio_h)
            {
                height = width / w * h;
            }
            else
            {
                width = height / h * w;
            }

            // The casts truncate toward zero, so the 45° example above returns (70, 70).
            return ((int)width, (int)height);
        }
    }
}
