/*
 * Adapts a camera to the device-controller framework by forwarding connection, frame and streaming
 * calls to a BasicCameraDeviceTransporter, which in turn drives an OpenCV capture. The product,
 * error and IP-connection members return empty arrays or false, or do nothing. A frame listener is
 * registered with AddOnImageGrabbed. Start and Stop only switch whether the driver's polling loop
 * reads frames and hands them to that listener.
 */
using System;
using GeneralModuleCore.Device;
using OpenCvSharp.CPlusPlus;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace BasicCameraModuleSdk.Device
{
    public class BasicCameraDeviceController : AbstractDeviceController<IBasicCameraDeviceTransporter>, IBasicCameraDeviceController
    {
        public ElectronicProperties ElectronicsType { get; }

        public BasicCameraDeviceController(ElectronicProperties electronicsType)
        {
            ElectronicsType = electronicsType;
            // The transporter is stored in the inherited _transporter field, which every
            // forwarding member below uses. The electronicsType argument is only kept in the
            // property.
            _transporter = new BasicCameraDeviceTransporter();
        }

        /// <summary>
        /// Only the port's Id reaches the transporter. The transporter keeps it as the camera
        /// index, uses it as its serial number and hands it to the driver.
        /// </summary>
        public bool Connect(IDevicePort port) => _transporter.Connect(port.Id);

        public ProductProperties[] ProductTypesList
        {
            get { return new ProductProperties[0]; }
        }

        public IProperty[] GetProductProperties(ProductProperties product)
        {
            return new IProperty[0];
        }

        public IDeviceErrorState[] GetDeviceErrorsAndWarnings() => new IDeviceErrorState[0];

        public void ResetErrorFlags()
        {

        }

        public override void CleanUpDevice()
        {

        }

        public void AssignProducts()
        {

        }

        public bool Connect(IIpAddressPortPair ipPair)
        {
            return false;
        }

        public bool IsProductRefreshAllowed()
        {
            return false;
        }

        public Mat GetImage() => _transporter.GetImage();

        public void Start() => _transporter.Start();

        public void Stop() => _transporter.Stop();

        public void AddOnImageGrabbed(Action<Mat> imageGrabbed) => _transporter.AddOnImageGrabbed(imageGrabbed);

        public void SetResolution(int cameraResolutionWidth, int cameraResolutionHeight) => _transporter.SetResolution(cameraResolutionWidth, cameraResolutionHeight);

        /// <summary>
        /// These explicit interface implementations send IDeviceController calls to the base-class
        /// members, so callers using that interface get the base behaviour.
        /// </summary>
        void IDeviceController.Disconnect(bool cleanUp)
        {
            base.Disconnect(cleanUp);
        }

        bool IDeviceController.IsConnected()
        {
            return base.IsConnected();
        }

        bool IDeviceController.Reconnect()
        {
            return base.Reconnect();
        }
    }
}
