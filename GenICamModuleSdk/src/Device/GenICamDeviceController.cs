/*
 * Adapts the platform's device-controller contract to one network camera. The electronic's type
 * and serial number come from the ElectronicProperties given at construction. Connection state,
 * acquisition and every feature live in a private GenICamDeviceDriver created together with the
 * controller. Before connecting, an address pair is turned into a camera pair, so the driver
 * always gets a GenTL producer name. All other camera calls are one-line pass-throughs, so nothing
 * is cached here and every value read comes straight from the driver.
 */
using System;
using System.Collections.Generic;
using GeneralModuleCore.Device.Properties;
using GenICamModuleSdk.Utils;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OpenCvSharp;

namespace GenICamModuleSdk.Device
{
    /// <summary>
    /// The controller of one camera found on Ethernet: connects its driver and forwards every camera
    /// operation to it. A camera carries no products and reports no error states.
    /// </summary>
    public class GenICamDeviceController : IGenICamDeviceController
    {
        /// <summary>
        /// Created once with the controller and never replaced, so Disconnect, Reconnect and every
        /// later call reuse the same driver object.
        /// </summary>
        private readonly IGenICamGeneralDeviceDriver _driver = new GenICamDeviceDriver();

        /// <summary>
        /// GetElectronicProperties dereferences ElectronicsType.Type, so a null argument here makes
        /// that later call throw.
        /// </summary>
        public GenICamDeviceController(ElectronicProperties electronicsType)
        {
            ElectronicsType = electronicsType;
        }

        public ElectronicProperties ElectronicsType { get; }

        /// <summary>
        /// Starts empty, and AssignProducts only swaps in another empty list, so a reference taken
        /// before that call no longer points at the current list.
        /// </summary>
        public List<ProductProperties> ProductTypesList { get; private set; } = new List<ProductProperties>();

        /// <summary>
        /// A camera is not reached through a serial port.
        /// </summary>
        public bool Connect(IDevicePort port)
        {
            // Returns false without touching the driver, so this overload never connects a camera.
            return false;
        }

        /// <summary>
        /// Opens the camera by the id the search found, under the GenTL producer that lists GigE
        /// Vision cameras, unless the pair names its producer itself.
        /// </summary>
        public bool Connect(IIpAddressPortPair ipAddressPortPair)
        {
            // Any pair other than a CameraIpAddressPortPair is rebuilt from its address and id.
            // Its port is copied when it is an IpAddressPortPair and set to 0 otherwise. Example:
            // a plain IpAddressPortPair with port 3956 becomes a camera pair with port 3956 and
            // the GigE Vision producer. A null pair throws when IpAddress is read.
            return _driver.Connect(ipAddressPortPair as CameraIpAddressPortPair
                                   ?? new CameraIpAddressPortPair(ipAddressPortPair.IpAddress, (ipAddressPortPair as IpAddressPortPair)?.Port ?? 0,
                                       ipAddressPortPair.Id, GenICamModuleSdkConstants.GigEVisionGenTlProducer));
        }

        public void Disconnect() => _driver.Disconnect();

        public bool IsConnected() => _driver.IsConnected();

        public bool Reconnect() => _driver.Reconnect();

        public void AssignProducts()
        {
            ProductTypesList = new List<ProductProperties>();
        }

        /// <summary>
        /// This is the same driver call as GetCameraSerialNumber, so it returns the camera's own
        /// serial number, not ElectronicsType.SerialNumber, which GetElectronicProperties reports.
        /// </summary>
        public string GetElectronicSerialNumber() => _driver.GetCameraSerialNumber();

        public IProperty[] GetElectronicProperties()
        {
            // Built fresh on each call from ElectronicsType, not from the driver, so it needs no
            // connected camera.
            return new IProperty[]
            {
                new ElectronicTypeProperty(ElectronicsType.Type.Type),
                new ElectronicSerialNumberProperty(ElectronicsType.SerialNumber)
            };
        }

        /// <summary>
        /// Returns a new empty array for any product, including null.
        /// </summary>
        public IProperty[] GetProductProperties(ProductProperties product) => new IProperty[0];

        /// <summary>
        /// Returns a new empty array on each call, so callers can iterate without a null check.
        /// </summary>
        public IDeviceErrorState[] GetDeviceStatus() => new IDeviceErrorState[0];

        /// <summary>
        /// Empty, because GetDeviceStatus reports no error flags to clear.
        /// </summary>
        public void ResetErrorFlags()
        {
        }

        /// <summary>
        /// Leaves the camera not acquiring.
        /// </summary>
        public void CleanUpDevice() => _driver.Stop();

        public string GetCameraSerialNumber() => _driver.GetCameraSerialNumber();

        public bool IsGrabbing() => _driver.IsGrabbing();

        public void ContinuousShot() => _driver.ContinuousShot();

        public void Stop() => _driver.Stop();

        /// <summary>
        /// The default of 3 here applies when the call is made through this class. A call made
        /// through the interface uses the interface's default instead.
        /// </summary>
        public Mat GetMatImage(int retries = 3) => _driver.GetMatImage(retries);

        /// <summary>
        /// The handler goes straight to the driver; this class does not store it.
        /// </summary>
        public void AddOnImageGrabEvent(Action<Mat> onImageGrab) => _driver.AddOnImageGrabEvent(onImageGrab);

        public void SetAutoExposure(ECameraSettingOption cameraSettingOption) => _driver.SetAutoExposure(cameraSettingOption);

        /// <summary>
        /// A null from the driver, meaning the camera lacks the feature, is passed on unchanged.
        /// The same holds for each nullable getter that follows.
        /// </summary>
        public ECameraSettingOption? GetAutoExposure() => _driver.GetAutoExposure();

        public void SetExposureTime(double exposureTime) => _driver.SetExposureTime(exposureTime);

        public double? GetExposureTime() => _driver.GetExposureTime();

        public double? GetExposureTimeMin() => _driver.GetExposureTimeMin();

        public double? GetExposureTimeMax() => _driver.GetExposureTimeMax();

        public void SetAutoGain(ECameraSettingOption cameraSettingOption) => _driver.SetAutoGain(cameraSettingOption);

        public ECameraSettingOption? GetAutoGain() => _driver.GetAutoGain();

        public void SetGainFactor(double gain) => _driver.SetGainFactor(gain);

        public double? GetGainFactor() => _driver.GetGainFactor();

        public double? GetGainMin() => _driver.GetGainMin();

        public double? GetGainMax() => _driver.GetGainMax();

        public void SetGammaFactor(double gamma) => _driver.SetGammaFactor(gamma);

        public double? GetGammaFactor() => _driver.GetGammaFactor();

        public double? GetGammaMin() => _driver.GetGammaMin();

        public double? GetGammaMax() => _driver.GetGammaMax();

        public void SetFrameRateEnabled(bool isEnabled) => _driver.SetFrameRateEnabled(isEnabled);

        public bool? GetFrameRateEnabled() => _driver.GetFrameRateEnabled();

        public void SetFrameRate(double frameRate) => _driver.SetFrameRate(frameRate);

        public double? GetFrameRate() => _driver.GetFrameRate();

        public double? GetFrameRateMin() => _driver.GetFrameRateMin();

        public double? GetFrameRateMax() => _driver.GetFrameRateMax();

        /// <summary>
        /// Binning values, binning mode and the subsampling limits come back non-nullable, so
        /// unlike exposure, gain, gamma and frame rate, a missing feature cannot show up as null
        /// there.
        /// </summary>
        public bool GetBinningAllowed() => _driver.GetBinningAllowed();

        public void SetBinning(ECameraDiagonals diagonal, int binningValue) => _driver.SetBinning(diagonal, binningValue);

        public int GetBinning(ECameraDiagonals diagonal) => _driver.GetBinning(diagonal);

        public int GetBinningMin(ECameraDiagonals diagonal) => _driver.GetBinningMin(diagonal);

        public int GetBinningMax(ECameraDiagonals diagonal) => _driver.GetBinningMax(diagonal);

        public void SetBinningMode(ECameraDiagonals diagonal, ECameraBinningMode binningMode) => _driver.SetBinningMode(diagonal, binningMode);

        public ECameraBinningMode GetBinningMode(ECameraDiagonals diagonal) => _driver.GetBinningMode(diagonal);

        public bool GetSubSamplingAllowed() => _driver.GetSubSamplingAllowed();

        public void SetSubSampling(ECameraDiagonals diagonal, long subSampling) => _driver.SetSubSampling(diagonal, subSampling);

        public long? GetSubSampling(ECameraDiagonals diagonal) => _driver.GetSubSampling(diagonal);

        public long GetSubSamplingMin(ECameraDiagonals diagonal) => _driver.GetSubSamplingMin(diagonal);

        public long GetSubSamplingMax(ECameraDiagonals diagonal) => _driver.GetSubSamplingMax(diagonal);

        public void SetMirrorAroundAxis(ECameraAxis axis, bool mirror) => _driver.SetMirrorAroundAxis(axis, mirror);

        public bool? GetMirrorAroundAxis(ECameraAxis axis) => _driver.GetMirrorAroundAxis(axis);

        /// <summary>
        /// Width, height and offsets are plain ints with no null case. The offsets have minima but
        /// no maxima here.
        /// </summary>
        public int GetWidth() => _driver.GetWidth();

        public int GetWidthMin() => _driver.GetWidthMin();

        public int GetWidthMax() => _driver.GetWidthMax();

        public int GetHeight() => _driver.GetHeight();

        public int GetHeightMin() => _driver.GetHeightMin();

        public int GetHeightMax() => _driver.GetHeightMax();

        public int GetOffsetX() => _driver.GetOffsetX();

        public int GetOffsetXMin() => _driver.GetOffsetXMin();

        public int GetOffsetY() => _driver.GetOffsetY();

        public int GetOffsetYMin() => _driver.GetOffsetYMin();

        /// <summary>
        /// Forwarded unchanged. Because the driver rounds each value down to the camera's
        /// increment, GetWidth or GetHeight read afterwards can be smaller than requested.
        /// </summary>
        public void SetPixelSizeAndOffset(long width, long height, long offsetX, long offsetY) =>
            _driver.SetPixelSizeAndOffset(width, height, offsetX, offsetY);

        /// <summary>
        /// Pairs with SetPixelSizeAndOffset. The autofocus narrows the area this way and leaves
        /// restoring it to its caller.
        /// </summary>
        public void ResetPixelSizeAndOffset() => _driver.ResetPixelSizeAndOffset();
    }
}
