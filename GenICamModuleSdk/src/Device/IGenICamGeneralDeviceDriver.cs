/*
 * Contract for driving one camera. GenICamDeviceController implements it by forwarding each member
 * to GenICamDeviceDriver, and IGenICamDeviceController extends it. Frames reach a caller two ways:
 * pulled as an OpenCV Mat with GetMatImage, or pushed to handlers added with AddOnImageGrabEvent.
 * Most features come as a setter, a getter and min/max getters. Binning, subsampling and mirroring
 * take the image direction or axis as an argument, so each direction is set and read on its own.
 */
using System;
using LorsaLix.Device;
using OpenCvSharp;

namespace GenICamModuleSdk.Device
{
    /// <summary>
    /// One GenICam camera: connection, acquisition, frames and features. A getter returns null
    /// where the camera lacks the feature.
    /// </summary>
    public interface IGenICamGeneralDeviceDriver
    {
        /// <summary>
        /// GenICamDeviceController always passes a CameraIpAddressPortPair here, building one from
        /// a plain pair when needed.
        /// </summary>
        bool Connect(IIpAddressPortPair ipPair);

        void Disconnect();

        bool IsConnected();

        bool Reconnect();

        string GetCameraSerialNumber();

        bool IsGrabbing();

        void ContinuousShot();

        void Stop();

        /// <summary>
        /// The default of 3 applies to calls made through this interface; an implementing class's
        /// own default applies to calls made through that class type.
        /// </summary>
        Mat GetMatImage(int retries = 3);

        void AddOnImageGrabEvent(Action<Mat> onImageGrab);

        void SetAutoExposure(ECameraSettingOption cameraSettingOption);

        ECameraSettingOption? GetAutoExposure();

        void SetExposureTime(double exposureTime);

        double? GetExposureTime();

        double? GetExposureTimeMin();

        double? GetExposureTimeMax();

        void SetAutoGain(ECameraSettingOption cameraSettingOption);

        ECameraSettingOption? GetAutoGain();

        void SetGainFactor(double gain);

        double? GetGainFactor();

        double? GetGainMin();

        double? GetGainMax();

        void SetGammaFactor(double gamma);

        double? GetGammaFactor();

        double? GetGammaMin();

        double? GetGammaMax();

        void SetFrameRateEnabled(bool isEnabled);

        bool? GetFrameRateEnabled();

        void SetFrameRate(double frameRate);

        double? GetFrameRate();

        double? GetFrameRateMin();

        double? GetFrameRateMax();

        bool GetBinningAllowed();

        /// <summary>
        /// Binning takes an int, while subsampling takes a long.
        /// </summary>
        void SetBinning(ECameraDiagonals diagonal, int binningValue);

        int GetBinning(ECameraDiagonals diagonal);

        int GetBinningMin(ECameraDiagonals diagonal);

        int GetBinningMax(ECameraDiagonals diagonal);

        void SetBinningMode(ECameraDiagonals diagonal, ECameraBinningMode binningMode);

        ECameraBinningMode GetBinningMode(ECameraDiagonals diagonal);

        bool GetSubSamplingAllowed();

        void SetSubSampling(ECameraDiagonals diagonal, long subSampling);

        long? GetSubSampling(ECameraDiagonals diagonal);

        long GetSubSamplingMin(ECameraDiagonals diagonal);

        long GetSubSamplingMax(ECameraDiagonals diagonal);

        void SetMirrorAroundAxis(ECameraAxis axis, bool mirror);

        bool? GetMirrorAroundAxis(ECameraAxis axis);

        int GetWidth();

        int GetWidthMin();

        int GetWidthMax();

        int GetHeight();

        int GetHeightMin();

        int GetHeightMax();

        /// <summary>
        /// Offsets expose only a minimum getter, not a maximum.
        /// </summary>
        int GetOffsetX();

        int GetOffsetXMin();

        int GetOffsetY();

        int GetOffsetYMin();

        /// <summary>
        /// Stops acquisition and sets the area of interest; each value is rounded down to the
        /// camera's increment.
        /// </summary>
        void SetPixelSizeAndOffset(long width, long height, long offsetX, long offsetY);

        void ResetPixelSizeAndOffset();
    }
}
