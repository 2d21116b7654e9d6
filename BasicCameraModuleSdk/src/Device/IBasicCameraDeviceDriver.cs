/*
 * Lowest-level camera contract, keyed by an integer camera index, that the transporter calls to
 * open captures, read frames and notify listeners.
 */
using System;
using OpenCvSharp.CPlusPlus;

namespace BasicCameraModuleSdk.Device
{
    public interface IBasicCameraDeviceDriver
    {
        bool Connect(int cameraId);
        void Disconnect();
        bool IsConnected();
        bool Reconnect();
        Mat GetImage();
        void Start();
        void Stop();
        void AddOnImageGrabbed(Action<Mat> imageGrabbed);
        void SetResolution(int cameraResolutionWidth, int cameraResolutionHeight);
    }
}
