/*
 * Controller contract that adds single-frame reads, streaming start and stop, frame listeners and
 * resolution changes to the framework's controller interfaces.
 */
using System;
using OpenCvSharp.CPlusPlus;
using LorsaLix.Device;

namespace BasicCameraModuleSdk.Device
{
    public interface IBasicCameraDeviceController : ISpecificDeviceController, IElectronicController
    {
        Mat GetImage();
        void Start();
        void Stop();
        void AddOnImageGrabbed(Action<Mat> imageGrabbed);
        void SetResolution(int cameraResolutionWidth, int cameraResolutionHeight);
    }
}
