/*
 * Connects a camera properties widget to a GenICam device controller: it keeps the widget's model,
 * fills it from the camera, and writes its values back to the camera. Most settings come in pairs
 * of methods. The InState method changes the model and calls PropagateModelChange. The InDevice
 * method writes a single value to the camera on a worker task, only when real-time input is on and
 * the value is valid, and it leaves the model alone. Probe methods (IsGammaPresent,
 * IsBinningAllowed and the like) and the Get…Min/Max methods load the camera's features and ranges
 * into the model. The allowed flags then decide which blocks SetToDevice and GetValuesFromDevice
 * touch, so the probes need to run before those two. Every call looks up the controller again from
 * the holder using the widget's ElectronicId.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GeneralModuleCore;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GeneralModuleUi.Mvvm.Platform;
using GenICamDriverModule.Holders;
using GenICamDriverModule.Mvvm.Models;
using GenICamDriverModule.Mvvm.ViewModels;
using GenICamDriverModule.Resources;
using GenICamModuleSdk.Device;
using Unity;

namespace GenICamDriverModule.Mvvm.ViewExecutors
{
    /// <summary>
    /// Model is the CameraPropertiesWidgetModel held by the base class. Every method that changes
    /// it after construction then calls PropagateModelChange, so the view receives the new state.
    /// </summary>
    public class CameraPropertiesWidgetViewExecutor : AbstractWidgetViewExecutor<CameraPropertiesWidgetModel>, ICameraPropertiesWidgetViewExecutor
    {
        /// <summary>
        /// Unity fills this through property injection. The getter is private, so only this class
        /// reads the holder. No controller is cached here: each method asks the holder again using
        /// the widget's ElectronicId.
        /// </summary>
        [Dependency]
        public IGenICamDeviceControllerHolder ControllerHolder { private get; set; }

        /// <summary>
        /// Builds the starting model with real-time input off, so every InDevice method returns
        /// without writing until SetRealTimeInput(true) is called. Both auto modes start at Off and
        /// both binning modes start at Sum. The option lists use the same Localization strings that
        /// the converters below compare against, so any entry chosen from these lists converts to a
        /// matching enum value.
        /// </summary>
        public override void PostConstructor()
        {
            // The context menu item carries CameraPropertiesMenuItem.GetValuesFromDevice cast to
            // int, and ExecuteMenuItem casts that id back to the enum to dispatch it.
            Model = new CameraPropertiesWidgetModel(
                modelContextMenuItems: new[]
                {
                    new ActionButtonContextMenuItem(
                        text: Localization.GetValuesFromDevice,
                        actionId: (int) CameraPropertiesMenuItem.GetValuesFromDevice
                ) },
                isRealTimeInputEnabled: false,
                autoExposureOptions: new List<string>()
                {
                    Localization.CameraProperties_AutoExposure_Off,
                    Localization.CameraProperties_AutoExposure_Once,
                    Localization.CameraProperties_AutoExposure_Continuous,
                },
                selectedAutoExposureOption: Localization.CameraProperties_AutoExposure_Off,
                selectedAutoGainOption: Localization.CameraProperties_AutoExposure_Off,
                binningOptions: new List<string>()
                {
                    Localization.CameraProperties_Binning_Sum,
                    Localization.CameraProperties_Binning_Average,
                },
                selectedHorizontalBinningOption: Localization.CameraProperties_Binning_Sum,
                selectedVerticalBinningOption: Localization.CameraProperties_Binning_Sum
            );
        }

        /// <summary>
        /// Handles only the GetValuesFromDevice item. Any other action id matches no case, and the
        /// switch does nothing.
        /// </summary>
        public override void ExecuteMenuItem(int actionId)
        {
            switch ((CameraPropertiesMenuItem)actionId)
            {
                case CameraPropertiesMenuItem.GetValuesFromDevice:
                    {
                        GetValuesFromDevice();
                        break;
                    }
            }
        }

        /// <summary>
        /// Writes the whole model to the camera in one batch and returns once every write has
        /// finished. Each lambda reads Model when its task runs, not when SetToDevice was called,
        /// so an edit made while the batch is running can still be picked up by a write that has
        /// not started yet.
        /// </summary>
        public async Task SetToDevice()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            // The grabbing state is read before Stop, so the finally block below restarts
            // acquisition only if it was running. A camera that was idle stays idle.
            var isGrabbing = controller.IsGrabbing();
            if (isGrabbing)
            {
                controller.Stop();
            }

            // The writes below run as separate thread-pool tasks. A manual value follows its auto
            // mode, and the image area follows all the others; the rest have no order between them.
            var tasks = new List<Task>();
            if (Model.IsExposureTimeAllowed)
            {
                // The selected text goes through ConvertStringToAutoExposureOption, so any string
                // other than the Once or Continuous text is sent as Off.
                var autoExposure = Task.Run(() => controller.SetAutoExposure(ConvertStringToAutoExposureOption(Model.SelectedAutoExposureOption)));
                tasks.Add(autoExposure);

                // The manual exposure time is sent only when auto exposure is Off. In Once or
                // Continuous mode the device chooses the value, so the model's number is not
                // written. It is sent once auto exposure is off, or the device ignores or refuses it.
                if (Model.SelectedAutoExposureOption == Localization.CameraProperties_AutoExposure_Off)
                {
                    // ContinueWith with no options runs after the auto-mode task ends in any
                    // state, faulted included. The continuation itself is put in the list, so an
                    // exception from SetExposureTime still reaches the final WhenAll.
                    tasks.Add(autoExposure.ContinueWith(_ => controller.SetExposureTime(Model.ExposureTime)));
                }
            }

            // Each block is guarded by an "Allowed" flag. These flags are filled by
            // IsExposureTimeAllowed, IsGammaPresent and the other probe methods (mirroring by
            // GetValuesFromDevice), so a probe that has not run leaves its block skipped.
            if (Model.IsGammaAllowed)
            {
                tasks.AddRange(new List<Task>()
                {
                    Task.Run(() => controller.SetGammaFactor(Model.Gamma)),
                });
            }

            if (Model.IsMirroringAllowed)
            {
                // The X and Y mirror writes are two independent tasks, each sending the model's
                // own flag for its axis.
                tasks.AddRange(new List<Task>()
                {
                    Task.Run(() => controller.SetMirrorAroundAxis(ECameraAxis.X, Model.IsMirrorAroundX)),
                    Task.Run(() => controller.SetMirrorAroundAxis(ECameraAxis.Y, Model.IsMirrorAroundY)),
                });
            }

            // The enabled flag is written whatever its value. The rate itself is queued only when
            // the flag is on, and its task is not ordered after the flag write.
            if (Model.IsFrameRateAllowed)
            {
                tasks.AddRange(new List<Task>()
                {
                    Task.Run(() => controller.SetFrameRateEnabled(isEnabled: Model.IsFrameRateEnabled)),
                });

                // This condition reads IsFrameRateEnabled now, while the batch is being built. The
                // queued lambda reads FrameRate later, when it runs.
                if (Model.IsFrameRateEnabled)
                {
                    tasks.Add(Task.Run(() => controller.SetFrameRate(Model.FrameRate)));
                }
            }

            if (Model.IsGainAllowed)
            {
                // Auto gain uses the same Off/Once/Continuous strings and the same converter as
                // auto exposure. For example, the Once text becomes ECameraSettingOption.Once.
                var autoGain = Task.Run(() => controller.SetAutoGain(ConvertStringToAutoExposureOption(Model.SelectedAutoGainOption)));
                tasks.Add(autoGain);

                // The gain value is written only when auto gain is Off, and after it, for the same
                // reasons as exposure time.
                if (Model.SelectedAutoGainOption == Localization.CameraProperties_AutoExposure_Off)
                {
                    tasks.Add(autoGain.ContinueWith(_ => controller.SetGainFactor(Model.Gain)));
                }
            }

            if (Model.IsBinningAllowed)
            {
                // Cols carries the horizontal values and Rows the vertical ones. All four writes
                // run concurrently, so for each axis the mode and the factor are not ordered
                // against each other.
                tasks.AddRange(new List<Task>()
                {
                    Task.Run(() => controller.SetBinningMode(ECameraDiagonals.Cols, ConvertStringToBinningOption(Model.SelectedHorizontalBinningOption))),
                    Task.Run(() => controller.SetBinning(ECameraDiagonals.Cols, Model.HorizontalBinning)),
                    Task.Run(() => controller.SetBinningMode(ECameraDiagonals.Rows, ConvertStringToBinningOption(Model.SelectedVerticalBinningOption))),
                    Task.Run(() => controller.SetBinning(ECameraDiagonals.Rows, Model.VerticalBinning)),
                });
            }

            if (Model.IsSubSamplingAllowed)
            {
                // Subsampling follows the same axis mapping: Cols for horizontal and Rows for
                // vertical.
                tasks.AddRange(new List<Task>()
                {
                    Task.Run(() => controller.SetSubSampling(ECameraDiagonals.Cols, Model.HorizontalSubSampling)),
                    Task.Run(() => controller.SetSubSampling(ECameraDiagonals.Rows, Model.VerticalSubSampling)),
                });
            }

            // The image area is always written, whatever the allowed flags say. Width, height and
            // both offsets go together in a single call, once the other writes are done, since
            // binning and subsampling change the area's limits.
            tasks.AddRange(new List<Task>()
            {
                Task.WhenAll(tasks).ContinueWith(_ => controller.SetPixelSizeAndOffset(Model.Width, Model.Height, Model.OffsetX, Model.OffsetY))
            });

            // If any write throws, WhenAll rethrows it, and acquisition is restarted all the same.
            try
            {
                // Task.WhenAll copies the list at the moment it is called. The image-area task
                // therefore waited on every write queued before it, and not on itself. This outer
                // WhenAll also covers that area task. When several tasks fail, await rethrows the
                // first exception.
                await Task.WhenAll(tasks);
            }
            finally
            {
                // isGrabbing was captured before Stop, so a camera that was idle at the start is
                // not started here.
                if (isGrabbing)
                {
                    controller.ContinuousShot();
                }
            }
        }

        /// <summary>
        /// Runs synchronously on the caller's thread and finishes with a single
        /// PropagateModelChange, so the view gets one update. A getter that returns null leaves 0,
        /// false or the Off/Sum text in the model. Binning and subsampling are read only when their
        /// allowed flags are already set by IsBinningAllowed and IsSubSamplingAllowed; otherwise
        /// those model values are left as they were.
        /// </summary>
        public void GetValuesFromDevice()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);

            Model.ExposureTime = controller.GetExposureTime() ?? 0;
            // `?? 0` turns a missing mode into the enum's zero value. The converter maps anything
            // other than Once or Continuous to the Off text.
            Model.SelectedAutoExposureOption = ConvertAutoExposureOptionToString(controller.GetAutoExposure() ?? 0);
            Model.Gain = controller.GetGainFactor() ?? 0;
            Model.SelectedAutoGainOption = ConvertAutoExposureOptionToString(controller.GetAutoGain() ?? 0);
            Model.FrameRate = controller.GetFrameRate() ?? 0;
            // A missing enabled flag reads as false, which also keeps SetToDevice from queuing a
            // frame rate write later.
            Model.IsFrameRateEnabled = controller.GetFrameRateEnabled() ?? false;
            Model.Gamma = controller.GetGammaFactor() ?? 0;

            if (Model.IsBinningAllowed)
            {
                // Any mode other than Average is shown as the Sum text.
                Model.SelectedHorizontalBinningOption = ConvertBinningOptionToString(controller.GetBinningMode(ECameraDiagonals.Cols));
                Model.HorizontalBinning = controller.GetBinning(ECameraDiagonals.Cols);

                Model.SelectedVerticalBinningOption = ConvertBinningOptionToString(controller.GetBinningMode(ECameraDiagonals.Rows));
                Model.VerticalBinning = controller.GetBinning(ECameraDiagonals.Rows);
            }

            if (Model.IsSubSamplingAllowed)
            {
                // A missing subsampling value is stored as 0.
                Model.HorizontalSubSampling = controller.GetSubSampling(ECameraDiagonals.Cols)??0;
                Model.VerticalSubSampling = controller.GetSubSampling(ECameraDiagonals.Rows)??0;
            }

            // Mirroring has no probe of its own: it is allowed where the camera reads it.
            Model.IsMirroringAllowed = controller.GetMirrorAroundAxis(ECameraAxis.X) != null;
            // IsMirroringAllowed depends only on the X read. The Y flag is read the same way, and
            // null becomes false.
            Model.IsMirrorAroundX = controller.GetMirrorAroundAxis(ECameraAxis.X) ?? false;
            Model.IsMirrorAroundY = controller.GetMirrorAroundAxis(ECameraAxis.Y) ?? false;

            // Width, height and the offsets are read without any flag check and stored as the
            // controller returns them.
            Model.Width = controller.GetWidth();
            Model.OffsetX = controller.GetOffsetX();
            Model.Height = controller.GetHeight();
            Model.OffsetY = controller.GetOffsetY();

            PropagateModelChange(Model);
        }

        /// <summary>
        /// Turns a device mode into one of the three option strings. For example, Continuous
        /// becomes CameraProperties_AutoExposure_Continuous, and Off or any other value becomes the
        /// Off text.
        /// </summary>
        private string ConvertAutoExposureOptionToString(ECameraSettingOption cameraSettingOption)
        {
            switch (cameraSettingOption)
            {
                case ECameraSettingOption.Once:
                    {
                        return Localization.CameraProperties_AutoExposure_Once;
                    }   
                case ECameraSettingOption.Continuous:
                    {
                        return Localization.CameraProperties_AutoExposure_Continuous;
                    }
                default:
                    {
                        return Localization.CameraProperties_AutoExposure_Off;
                    }
            }
        }

        /// <summary>
        /// Compares the text with the localized strings using exact string equality. The Once and
        /// Continuous texts map to their modes; anything else, null included, maps to Off. A round
        /// trip through ConvertAutoExposureOptionToString returns the same string for all three
        /// options. Both auto exposure and auto gain use this method.
        /// </summary>
        private ECameraSettingOption ConvertStringToAutoExposureOption(string autoExposure)
        {
            if (autoExposure == Localization.CameraProperties_AutoExposure_Once)
            {
                return ECameraSettingOption.Once;
            }

            if (autoExposure == Localization.CameraProperties_AutoExposure_Continuous)
            {
                return ECameraSettingOption.Continuous;
            }

            return ECameraSettingOption.Off;
        }

        /// <summary>
        /// Only the Average text gives ECameraBinningMode.Average. Every other string, null
        /// included, gives Sum.
        /// </summary>
        private ECameraBinningMode ConvertStringToBinningOption(string binningMode)
        {
            if (binningMode == Localization.CameraProperties_Binning_Average)
            {
                return ECameraBinningMode.Average;
            }

            return ECameraBinningMode.Sum;
        }

        /// <summary>
        /// Average maps to the Average text, and every other mode maps to the Sum text, which
        /// matches the reverse converter above.
        /// </summary>
        private string ConvertBinningOptionToString(ECameraBinningMode binningMode)
        {
            if (binningMode == ECameraBinningMode.Average)
            {
                return Localization.CameraProperties_Binning_Average;
            }

            return Localization.CameraProperties_Binning_Sum;
        }

        /// <summary>
        /// The InState half of the pair changes the model and the view only. Nothing reaches the
        /// camera until the InDevice method or SetToDevice runs.
        /// </summary>
        public void ChangeExposureTimeInState(float exposureTimeValue)
        {
            Model.ExposureTime = exposureTimeValue;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Returns a finished task without writing when real-time input is off or the value is
        /// invalid. The model is never updated here. The value is passed in as the task's state
        /// object and unboxed by the (float) cast, which works because a float was boxed.
        /// </summary>
        public async Task ChangeExposureTimeInDeviceAsync(float exposureTimeValue, bool isRealTimeInputEnabled, bool isValid)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            if (!isValid)
            {
                return;
            }
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);

            // Acquisition is not paused for exposure writes, unlike the binning, subsampling and
            // image-area writes further down.
            await Task.Factory.StartNew((i) => controller.SetExposureTime((float)i), exposureTimeValue,
                TaskCreationOptions.AttachedToParent);
        }

        /// <summary>
        /// The device read runs on the thread pool. The model is updated after the await, on the
        /// caller's context. A missing minimum is stored and returned as 0.
        /// </summary>
        public async Task<double> GetExposureTimeMin()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);

            var exposureTimeMin = await Task.Run(() => controller.GetExposureTimeMin());
            this.Model.ExposureTimeMin = exposureTimeMin ?? 0;
            PropagateModelChange(Model);

            return exposureTimeMin ?? 0;
        }

        /// <summary>
        /// Works like GetExposureTimeMin: a missing maximum is stored in ExposureTimeMax and
        /// returned as 0.
        /// </summary>
        public async Task<double> GetExposureTimeMax()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);

            var exposureTimeMax = await Task.Run(() => controller.GetExposureTimeMax());
            this.Model.ExposureTimeMax = exposureTimeMax ?? 0;
            PropagateModelChange(Model);

            return exposureTimeMax ?? 0;
        }

        /// <summary>
        /// Stores the flag for the view only. The InDevice methods take isRealTimeInputEnabled as a
        /// parameter and do not read it from Model, so callers must pass the flag themselves.
        /// </summary>
        public void SetRealTimeInput(bool value)
        {
            Model.IsRealTimeInputEnabled = value;
            PropagateModelChange(Model);
        }

        public void SetSelectedAutoExposureOptionInState(string value)
        {
            Model.SelectedAutoExposureOption = value;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// The text is converted inside the task, so an unknown string is sent as Off. Acquisition
        /// keeps running during this write.
        /// </summary>
        public async Task SetSelectedAutoExposureOptionInDevice(string value, bool isRealTimeInputEnabled)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);

            await Task.Factory.StartNew(i => controller.SetAutoExposure(ConvertStringToAutoExposureOption((string)i)), value, TaskCreationOptions.AttachedToParent);
        }

        /// <summary>
        /// The controller value is cast to float on the worker thread. Only the result is stored in
        /// FrameRateMin and returned.
        /// </summary>
        public async Task<float> GetFrameRateMin()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => (float)controller.GetFrameRateMin());
            Model.FrameRateMin = value;
            PropagateModelChange(Model);
            return value;
        }

        public async Task<float> GetFrameRateMax()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => (float)controller.GetFrameRateMax());
            Model.FrameRateMax = value;
            PropagateModelChange(Model);
            return value;
        }

        /// <summary>
        /// Uses the same guards and state-object pattern as ChangeExposureTimeInDeviceAsync. This
        /// sends only the rate and does not check whether frame-rate control is enabled.
        /// </summary>
        public async Task ChangeFrameRateInDeviceAsync(float frameRateValue, bool isRealTimeInputEnabled, bool isValid)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            if (!isValid)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);

            await Task.Factory.StartNew((i) => controller.SetFrameRate((float)i), frameRateValue,
                TaskCreationOptions.AttachedToParent);
        }

        public void ChangeFrameRateInState(float frameRateValue)
        {
            Model.FrameRate = frameRateValue;
            PropagateModelChange(Model);
        }

        public void SetFrameRateEnabledInState(bool value)
        {
            Model.IsFrameRateEnabled = value;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Passes the value through the lambda's closure instead of a state object. Acquisition is
        /// not paused.
        /// </summary>
        public async Task SetFrameRateEnabledInDeviceAsync(bool value, bool isRealTimeInputEnabled)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);

            await Task.Run(() => controller.SetFrameRateEnabled(value));
        }

        public void SetSelectedAutoGainOptionInState(string value)
        {
            Model.SelectedAutoGainOption = value;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Uses the auto-exposure converter, so the gain mode must be given as one of the three
        /// auto-exposure strings.
        /// </summary>
        public async Task SetSelectedAutoGainOptionInDevice(string value, bool isRealTimeInputEnabled)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);

            await Task.Factory.StartNew(i => controller.SetAutoGain(ConvertStringToAutoExposureOption((string)i)), value, TaskCreationOptions.AttachedToParent);
        }

        public void ChangeGainInState(float gainValue)
        {
            Model.Gain = gainValue;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Uses the same real-time and validity guards as the other numeric writes. The gain is
        /// sent whatever auto gain mode the model holds.
        /// </summary>
        public async Task ChangeGainInDeviceAsync(float gainValue, bool isRealTimeInputEnabled, bool isValid)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            if (!isValid)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);

            await Task.Factory.StartNew((i) => controller.SetGainFactor((float)i), gainValue,
                TaskCreationOptions.AttachedToParent);
        }

        /// <summary>
        /// Reads the lower gain bound on a worker thread, casts it to float, then stores it in
        /// GainMin and returns it.
        /// </summary>
        public async Task<float> GetGainMin()
        { 
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => (float)controller.GetGainMin());
            Model.GainMin = value;
            PropagateModelChange(Model);
            return value;
        }

        public async Task<float> GetGainMax()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => (float)controller.GetGainMax());
            Model.GainMax = value;
            PropagateModelChange(Model);
            return value;
        }

        public void ChangeGammaInState(float gammaValue)
        {
            Model.Gamma = gammaValue;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Gamma follows the exposure pattern: both guards apply, the value is unboxed from the
        /// state object, and acquisition is not paused.
        /// </summary>
        public async Task ChangeGammaInDeviceAsync(float gammaValue, bool isRealTimeInputEnabled, bool isValid)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            if (!isValid)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);

            await Task.Factory.StartNew((i) => controller.SetGammaFactor((float)i), gammaValue,
                TaskCreationOptions.AttachedToParent);
        }

        /// <summary>
        /// The gamma bounds are loaded one at a time. GammaMin and GammaMax each trigger their own
        /// PropagateModelChange.
        /// </summary>
        public async Task<float> GetGammaMin()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => (float)controller.GetGammaMin());
            Model.GammaMin = value;
            PropagateModelChange(Model);
            return value;
        }

        public async Task<float> GetGammaMax()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => (float)controller.GetGammaMax());
            Model.GammaMax = value;
            PropagateModelChange(Model);
            return value;
        }


        public void ChangeHorizontalBinningInState(int horizontalBinningValue)
        {
            Model.HorizontalBinning = horizontalBinningValue;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Horizontal binning is written to the Cols axis. When acquisition is running it is
        /// stopped before the write and restarted once the write task completes.
        /// </summary>
        public async Task ChangeHorizontalBinningInDeviceAsync(int horizontalBinningValue, bool isRealTimeInputEnabled, bool isValid)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            if (!isValid)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            // The grabbing state is read before Stop, so ContinuousShot below runs only when
            // acquisition was on at entry.
            var isGrabbing = controller.IsGrabbing();
            if (isGrabbing)
            {
                controller.Stop();
            }

            await Task.Factory.StartNew((i) => controller.SetBinning(ECameraDiagonals.Cols, (int)i), horizontalBinningValue,
                TaskCreationOptions.AttachedToParent);

            if (isGrabbing)
            {
                controller.ContinuousShot();
            }
        }

        /// <summary>
        /// The Cols bounds fill HorizontalBinningMin and HorizontalBinningMax. The Rows bounds
        /// further down fill the vertical pair.
        /// </summary>
        public async Task<int> GetHorizontalBinningMin()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => controller.GetBinningMin(ECameraDiagonals.Cols));
            Model.HorizontalBinningMin = value;
            PropagateModelChange(Model);
            return value;
        }

        public async Task<int> GetHorizontalBinningMax()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => controller.GetBinningMax(ECameraDiagonals.Cols));
            Model.HorizontalBinningMax = value;
            PropagateModelChange(Model);
            return value;
        }

        public void SetSelectedHorizontalBinningOptionInState(string selectedHorizontalBinningOption)
        {
            Model.SelectedHorizontalBinningOption = selectedHorizontalBinningOption;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// The text is converted inside the task, so any string other than the Average text is sent
        /// as Sum. Acquisition is paused around the write just as it is for the factor.
        /// </summary>
        public async Task SetSelectedHorizontalBinningOptionInDevice(string selectedHorizontalBinningOption, bool isRealTimeInputEnabled)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var isGrabbing = controller.IsGrabbing();
            if (isGrabbing)
            {
                controller.Stop();
            }

            await Task.Factory.StartNew(i => controller.SetBinningMode(ECameraDiagonals.Cols, ConvertStringToBinningOption((string)i)),
                selectedHorizontalBinningOption, TaskCreationOptions.AttachedToParent);
            if (isGrabbing)
            {
                controller.ContinuousShot();
            }
        }

        /// <summary>
        /// Sets the flag that gates the binning block in SetToDevice and the binning reads in
        /// GetValuesFromDevice. Until this method has run and returned true, neither of them
        /// touches binning.
        /// </summary>
        public async Task<bool> IsBinningAllowed()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => controller.GetBinningAllowed());
            Model.IsBinningAllowed = value;
            PropagateModelChange(Model);
            return value;
        }

        public async Task<int> GetVerticalBinningMin()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => controller.GetBinningMin(ECameraDiagonals.Rows));
            Model.VerticalBinningMin = value;
            PropagateModelChange(Model);
            return value;
        }

        public async Task<int> GetVerticalBinningMax()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => controller.GetBinningMax(ECameraDiagonals.Rows));
            Model.VerticalBinningMax = value;
            PropagateModelChange(Model);
            return value;
        }

        public void ChangeVerticalBinningInState(int verticalBinningValue)
        {
            Model.VerticalBinning = verticalBinningValue;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Uses the Rows axis and the same stop, write and restart sequence as the horizontal
        /// method.
        /// </summary>
        public async Task ChangeVerticalBinningInDeviceAsync(int verticalBinningValue, bool isRealTimeInputEnabled, bool isValid)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            if (!isValid)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var isGrabbing = controller.IsGrabbing();
            if (isGrabbing)
            {
                controller.Stop();
            }

            await Task.Factory.StartNew((i) => controller.SetBinning(ECameraDiagonals.Rows, (int)i), verticalBinningValue,
                TaskCreationOptions.AttachedToParent);

            if (isGrabbing)
            {
                controller.ContinuousShot();
            }
        }

        public void SetSelectedVerticalBinningOptionInState(string selectedVerticalBinningOption)
        {
            Model.SelectedVerticalBinningOption = selectedVerticalBinningOption;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Vertical counterpart of SetSelectedHorizontalBinningOptionInDevice, writing the mode on
        /// the Rows axis.
        /// </summary>
        public async Task SetSelectedVerticalBinningOptionInDevice(string selectedVerticalBinningOption, bool isRealTimeInputEnabled)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var isGrabbing = controller.IsGrabbing();
            if (isGrabbing)
            {
                controller.Stop();
            }

            await Task.Factory.StartNew(i => controller.SetBinningMode(ECameraDiagonals.Rows, ConvertStringToBinningOption((string)i)),
                selectedVerticalBinningOption, TaskCreationOptions.AttachedToParent);
            if (isGrabbing)
            {
                controller.ContinuousShot();
            }
        }


        public void ChangeVerticalSubSamplingInState(int value)
        {
            Model.VerticalSubSampling = value;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Vertical subsampling goes to the Rows axis, with acquisition paused while it is written.
        /// </summary>
        public async Task ChangeVerticalSubSamplingInDeviceAsync(int value, bool isRealTimeInputEnabled, bool isValid)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            if (!isValid)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var isGrabbing = controller.IsGrabbing();
            if (isGrabbing)
            {
                controller.Stop();
            }

            await Task.Factory.StartNew((i) => controller.SetSubSampling(ECameraDiagonals.Rows, (int)i), value,
                TaskCreationOptions.AttachedToParent);

            if (isGrabbing)
            {
                controller.ContinuousShot();
            }
        }

        public void ChangeHorizontalSubSamplingInState(int value)
        {
            Model.HorizontalSubSampling = value;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Horizontal subsampling goes to the Cols axis, with acquisition paused while it is
        /// written.
        /// </summary>
        public async Task ChangeHorizontalSubSamplingInDeviceAsync(int value, bool isRealTimeInputEnabled, bool isValid)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            if (!isValid)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var isGrabbing = controller.IsGrabbing();
            if (isGrabbing)
            {
                controller.Stop();
            }

            await Task.Factory.StartNew((i) => controller.SetSubSampling(ECameraDiagonals.Cols, (int)i), value,
                TaskCreationOptions.AttachedToParent);

            if (isGrabbing)
            {
                controller.ContinuousShot();
            }
        }

        /// <summary>
        /// Sets the flag that gates subsampling in both SetToDevice and GetValuesFromDevice.
        /// </summary>
        public async Task<bool> IsSubSamplingAllowed()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => controller.GetSubSamplingAllowed());
            Model.IsSubSamplingAllowed = value;
            PropagateModelChange(Model);
            return value;
        }

        /// <summary>
        /// Each subsampling bound is cast to int on the worker thread before it is stored and
        /// returned.
        /// </summary>
        public async Task<int> GetHorizontalSubSamplingMin()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => (int)controller.GetSubSamplingMin(ECameraDiagonals.Cols));
            Model.HorizontalSubSamplingMin = value;
            PropagateModelChange(Model);
            return value;
        }

        public async Task<int> GetHorizontalSubSamplingMax()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => (int)controller.GetSubSamplingMax(ECameraDiagonals.Cols));
            Model.HorizontalSubSamplingMax = value;
            PropagateModelChange(Model);
            return value;
        }

        public async Task<int> GetVerticalSubSamplingMin()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => (int)controller.GetSubSamplingMin(ECameraDiagonals.Rows));
            Model.VerticalSubSamplingMin = value;
            PropagateModelChange(Model);
            return value;
        }

        public async Task<int> GetVerticalSubSamplingMax()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var value = await Task.Run(() => (int)controller.GetSubSamplingMax(ECameraDiagonals.Rows));
            Model.VerticalSubSamplingMax = value;
            PropagateModelChange(Model);
            return value;
        }

        /// <summary>
        /// Mirroring writes check only the real-time flag: there is no validity argument and no
        /// acquisition pause.
        /// </summary>
        public async Task SetIsMirrorAroundXInDeviceAsync(bool value, bool isRealTimeInputEnabled)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);

            await Task.Run(() => controller.SetMirrorAroundAxis(ECameraAxis.X, value));
        }

        /// <summary>
        /// Changes the model only. The name is used as it stands by the interface and its callers.
        /// </summary>
        public void SetIsMirrorAoundXInState(bool value)
        {
            Model.IsMirrorAroundX = value;
            PropagateModelChange(Model);
        }

        public async Task SetIsMirrorAroundYInDeviceAsync(bool value, bool isRealTimeInputEnabled)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);

            await Task.Run(() => controller.SetMirrorAroundAxis(ECameraAxis.Y, value));
        }

        public void SetIsMirrorAoundYInState(bool value)
        {
            Model.IsMirrorAroundY = value;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Stores the result in WidthMin.
        /// </summary>
        public async Task<int> GetWidthAoIMin()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var widthMin = await Task.Run(() => controller.GetWidthMin());
            this.Model.WidthMin = widthMin;
            PropagateModelChange(Model);
            return widthMin;
        }

        /// <summary>
        /// Stores the result in MaxWidthOfAoI. GetHeightMax uses MaxHeightOfAoI in the same way.
        /// </summary>
        public async Task<int> GetWidthMax()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var widthMax = await Task.Run(() => controller.GetWidthMax());
            this.Model.MaxWidthOfAoI = widthMax;
            PropagateModelChange(Model);
            return widthMax;
        }

        public void ChangeWidthInState(int widthValue)
        {
            Model.Width = widthValue;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// The device sets width, height and both offsets in one call. Only the width comes from
        /// the argument; the other three are read from Model when the task runs. For example, width
        /// 640 with a model of Height 480, OffsetX 0 and OffsetY 0 sends (640, 480, 0, 0).
        /// Model.Width itself is not changed here.
        /// </summary>
        public async Task ChangeWidthInDeviceAsync(int widthValue, bool isRealTimeInputEnabled, bool isValid)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            if (!isValid)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var isGrabbing = controller.IsGrabbing();
            if (isGrabbing)
            {
                controller.Stop();
            }

            await Task.Factory.StartNew((i) => controller.SetPixelSizeAndOffset((int)i, Model.Height, Model.OffsetX, Model.OffsetY), widthValue,
                TaskCreationOptions.AttachedToParent);

            if (isGrabbing)
            {
                controller.ContinuousShot();
            }
        }

        public void ChangeOffsetXInState(int offsetXValue)
        {
            Model.OffsetX = offsetXValue;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Sends the new X offset together with the model's current width, height and Y offset,
        /// with acquisition paused around the call.
        /// </summary>
        public async Task ChangeOffsetXInDeviceAsync(int offsetXValue, bool isRealTimeInputEnabled, bool isValid)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            if (!isValid)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var isGrabbing = controller.IsGrabbing();
            if (isGrabbing)
            {
                controller.Stop();
            }

            await Task.Factory.StartNew((i) => controller.SetPixelSizeAndOffset(Model.Width, Model.Height, (int)i, Model.OffsetY), offsetXValue,
                TaskCreationOptions.AttachedToParent);

            if (isGrabbing)
            {
                controller.ContinuousShot();
            }
        }

        /// <summary>
        /// Stores the lowest allowed X offset in OffsetXMin for the view.
        /// </summary>
        public async Task<int> GetOffsetXMin()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var offsetXMin = await Task.Run(() => controller.GetOffsetXMin());
            this.Model.OffsetXMin = offsetXMin;
            PropagateModelChange(Model);
            return offsetXMin;
        }

        public async Task<int> GetHeightMin()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var heightMin = await Task.Run(() => controller.GetHeightMin());
            this.Model.HeightMin = heightMin;
            PropagateModelChange(Model);
            return heightMin;
        }

        public async Task<int> GetHeightMax()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var heightMax = await Task.Run(() => controller.GetHeightMax());
            this.Model.MaxHeightOfAoI = heightMax;
            PropagateModelChange(Model);
            return heightMax;
        }

        public void ChangeHeightInState(int heightValue)
        {
            Model.Height = heightValue;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Sends the new height together with the model's width and both offsets, pausing
        /// acquisition in the same way as the width write.
        /// </summary>
        public async Task ChangeHeightInDeviceAsync(int heightValue, bool isRealTimeInputEnabled, bool isValid)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            if (!isValid)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var isGrabbing = controller.IsGrabbing();
            if (isGrabbing)
            {
                controller.Stop();
            }

            await Task.Factory.StartNew((i) => controller.SetPixelSizeAndOffset(Model.Width, (int)i, Model.OffsetX, Model.OffsetY), heightValue,
                TaskCreationOptions.AttachedToParent);

            if (isGrabbing)
            {
                controller.ContinuousShot();
            }
        }

        public void ChangeOffsetYInState(int offsetYValue)
        {
            Model.OffsetY = offsetYValue;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Sends the new Y offset together with the model's width, height and X offset.
        /// </summary>
        public async Task ChangeOffsetYInDeviceAsync(int offsetYValue, bool isRealTimeInputEnabled, bool isValid)
        {
            if (!isRealTimeInputEnabled)
            {
                return;
            }

            if (!isValid)
            {
                return;
            }

            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var isGrabbing = controller.IsGrabbing();
            if (isGrabbing)
            {
                controller.Stop();
            }

            await Task.Factory.StartNew((i) => controller.SetPixelSizeAndOffset(Model.Width, Model.Height, Model.OffsetX, (int)i), offsetYValue,
                TaskCreationOptions.AttachedToParent);

            if (isGrabbing)
            {
                controller.ContinuousShot();
            }
        }

        public async Task<int> GetOffsetYMin()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            var offsetYMin = await Task.Run(() => controller.GetOffsetYMin());
            this.Model.OffsetYMin = offsetYMin;
            PropagateModelChange(Model);
            return offsetYMin;
        }

        /// <summary>
        /// Runs synchronously on the caller's thread, unlike the binning and subsampling probes.
        /// Gamma counts as present when the controller returns a non-null minimum, and the result
        /// sets the flag that gates gamma in SetToDevice.
        /// </summary>
        public bool IsGammaPresent()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            Model.IsGammaAllowed = (controller.GetGammaMin() != null) ? true : false;
            PropagateModelChange(Model);
            return Model.IsGammaAllowed;
        }

        /// <summary>
        /// Gain counts as present when its minimum is non-null. The result sets the flag that gates
        /// both the auto gain write and the gain write in SetToDevice.
        /// </summary>
        public bool IsGainPresent()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            Model.IsGainAllowed = (controller.GetGainMin() != null) ? true : false;
            PropagateModelChange(Model);
            return Model.IsGainAllowed;
        }

        /// <summary>
        /// Exposure counts as present when its minimum is non-null. The result sets the flag that
        /// gates the auto exposure and exposure time writes in SetToDevice.
        /// </summary>
        public bool IsExposureTimeAllowed()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            Model.IsExposureTimeAllowed = (controller.GetExposureTimeMin() != null) ? true : false;
            PropagateModelChange(Model);
            return Model.IsExposureTimeAllowed;
        }

        /// <summary>
        /// Frame rate counts as present when its minimum is non-null. The result sets the flag that
        /// gates the frame-rate block in SetToDevice.
        /// </summary>
        public bool IsFrameRateAllowed()
        {
            var controller = this.ControllerHolder.GetController(this.WidgetId.ElectronicId);
            Model.IsFrameRateAllowed = (controller.GetFrameRateMin() != null) ? true : false;
            PropagateModelChange(Model);
            return Model.IsFrameRateAllowed;
        }
    }
}
