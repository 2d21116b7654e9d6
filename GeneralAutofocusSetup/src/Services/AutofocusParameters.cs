using System;
using GeneralAutofocusSetup.Device;
using GenICamModuleSdk.Device;
using OpenCvSharp;

namespace GeneralAutofocusSetup.Services
{
    /// <summary>
    /// One autofocus run: the setup's camera and lens, how a frame is grabbed and the lens set, the
    /// region to focus on in camera pixels, and the focal power range and steps in dioptres.
    /// </summary>
    public class AutofocusParameters
    {
        public AutofocusParameters(IGenICamDeviceController camera, IGeneralSetupLensDriver lensDriver, Func<Mat> grabImage,
            int pixelX, int pixelY, int pixelWidth, int pixelHeight, Action<float> setFocalPower, int settleTime,
            float focalPowerMinimum, float focalPowerMaximum, float fineStep, float coarseStep,
            Action<float, double> sharpnessMeasured, bool logSteps)
        {
            Camera = camera;
            LensDriver = lensDriver;
            GrabImage = grabImage;
            PixelX = pixelX;
            PixelY = pixelY;
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
            SetFocalPower = setFocalPower;
            SettleTime = settleTime;
            FocalPowerMinimum = focalPowerMinimum;
            FocalPowerMaximum = focalPowerMaximum;
            FineStep = fineStep;
            CoarseStep = coarseStep;
            SharpnessMeasured = sharpnessMeasured;
            LogSteps = logSteps;
        }

        public IGenICamDeviceController Camera { get; }

        public IGeneralSetupLensDriver LensDriver { get; }

        /// <summary>
        /// A new frame, which the autofocus disposes; null when the camera gives none.
        /// </summary>
        public Func<Mat> GrabImage { get; }

        public int PixelX { get; }

        public int PixelY { get; }

        public int PixelWidth { get; }

        public int PixelHeight { get; }

        /// <summary>
        /// Sets the lens to a focal power for one step.
        /// </summary>
        public Action<float> SetFocalPower { get; }

        /// <summary>
        /// Milliseconds the lens is given to settle after each step, before a frame is grabbed.
        /// </summary>
        public int SettleTime { get; }

        public float FocalPowerMinimum { get; }

        public float FocalPowerMaximum { get; }

        public float FineStep { get; }

        public float CoarseStep { get; }

        /// <summary>
        /// Told each focal power and the sharpness measured there; null when nobody listens.
        /// </summary>
        public Action<float, double> SharpnessMeasured { get; }

        /// <summary>
        /// Logs each focal power and its sharpness.
        /// </summary>
        public bool LogSteps { get; }
    }
}
