/*
 * Extends the framework's IDeviceTransporter with connecting by camera index and the same frame
 * and streaming calls the driver offers.
 */
using System;
using OpenCvSharp.CPlusPlus;
using LorsaLix.Device;

namespace BasicCameraModuleSdk.Device
{
    public interface IBasicCameraDeviceTransporter : IDeviceTransporter
    {
        bool Connect(int cameraId);
        Mat GetImage();
        void Start();
        void Stop();
        void AddOnImageGrabbed(Action<Mat> imageGrabbed);
        void SetResolution(int cameraResolutionWidth, int cameraResolutionHeight);
    }
}
