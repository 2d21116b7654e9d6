/*
 * Sits between the controller and BasicCameraDeviceDriver. It creates the driver, remembers the
 * camera index given to Connect and forwards every other call unchanged.
 */
using System;
using OpenCvSharp.CPlusPlus;
using LorsaLix.Device;

namespace BasicCameraModuleSdk.Device
{
    public class BasicCameraDeviceTransporter : IBasicCameraDeviceTransporter
    {
        private IBasicCameraDeviceDriver _driver;
        private int _cameraId;

        public BasicCameraDeviceTransporter()
        {
            _driver = new BasicCameraDeviceDriver();
        }

        public bool Connect(int cameraId)
        {
            _cameraId = cameraId;
            return _driver.Connect(cameraId);
        }

        public void Disconnect()
        {
            _driver.Disconnect();
        }

        public bool IsConnected()
        {
            return _driver.IsConnected();
        }

        public bool Reconnect()
        {
            return _driver.Reconnect();
        }

        public string GetElectronicSerialNumber()
        {
            // The serial number is the camera index from the last Connect call, written as text.
            // For example, index 2 gives "2", and before any Connect call it is "0".
            return _cameraId.ToString();

        }

        public Mat GetImage() => _driver.GetImage();

        public void Start() => _driver.Start();

        public void Stop() => _driver.Stop();

        public void AddOnImageGrabbed(Action<Mat> imageGrabbed) => _driver.AddOnImageGrabbed(imageGrabbed);

        public void SetResolution(int cameraResolutionWidth, int cameraResolutionHeight) => _driver.SetResolution(cameraResolutionWidth, cameraResolutionHeight);
    }
}
