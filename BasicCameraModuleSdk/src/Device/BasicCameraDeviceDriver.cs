/*
 * Wraps an OpenCV VideoCapture for one camera index. It delivers frames either on demand through
 * GetImage or by pushing them to registered listeners. Connect opens the capture, requests
 * 1920x1080 at 30 fps and starts a background polling task. That task reads a frame only while
 * Start has set _running and no earlier frame is still with the listeners. _captureLock keeps
 * reads apart from Disconnect, which clears _videoCapture so that later reads are skipped.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using OpenCvSharp;
using OpenCvSharp.CPlusPlus;

namespace BasicCameraModuleSdk.Device
{
    public class BasicCameraDeviceDriver : IBasicCameraDeviceDriver
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private int _cameraId;
        private VideoCapture _videoCapture;
        private bool _running;
        private Action<Mat> _onImageGrab;
        /// <summary>
        /// This flag is set when a frame read begins and cleared when its listener task ends. While
        /// it is set, the polling loop skips reads, so frames do not pile up behind a slow
        /// listener.
        /// </summary>
        private bool _processing;
        /// <summary>
        /// Guards _videoCapture: one read at a time, and no read while Disconnect disposes it.
        /// </summary>
        private readonly object _captureLock = new object();


        public BasicCameraDeviceDriver()
        {
            _cameraId = 0;
        }

        public bool Connect(int cameraId)
        {
            _cameraId = cameraId;
            _videoCapture = new VideoCapture(cameraId);
            // When opening fails, Disconnect disposes and clears the capture, and IsConnected then
            // reports false.
            if (!_videoCapture.IsOpened())
            {
                Disconnect();
                return false;
            }
            _videoCapture.Set(CaptureProperty.FrameWidth, 1920);
            _videoCapture.Set(CaptureProperty.FrameHeight, 1080);
            _videoCapture.Set(CaptureProperty.Fps, 30);

            // Polling starts at once, but no frame is read until Start sets _running.
            OnImageGrabbed();
            return true;
        }

        public void Start()
        {
            _running = true;
        }

        public void Stop()
        {
            _running = false;
        }

        public void AddOnImageGrabbed(Action<Mat> imageGrabbed)
        {
            // Each added handler joins a multicast delegate. Every handler receives each frame,
            // and the shared Mat is disposed only after all of them return.
            _onImageGrab += imageGrabbed;
        }

        public void SetResolution(int cameraResolutionWidth, int cameraResolutionHeight)
        {
            // Streaming is paused around the size change. Start then resumes it even if streaming
            // was stopped before this call.
            Stop();
            _videoCapture.Set(CaptureProperty.FrameWidth, cameraResolutionWidth);
            _videoCapture.Set(CaptureProperty.FrameHeight, cameraResolutionHeight);
            Start();
        }

        private void OnImageGrabbed()
        {

            // The poll delay comes from the reported rate, read once when polling begins. For
            // example, 30 fps gives 1000/30 = 33.3, rounded to 33 ms. A reported rate of 0 falls
            // back to 33 ms.
            var sleepTime = _videoCapture.Fps != 0 ? (int)Math.Round(1000 / _videoCapture.Fps) : 33;
            Task.Run(
                () =>
            {
                while (true)
                {
                    if (_running && !_processing)
                    {
                        _processing = true;
                        try
                        {
                            lock (_captureLock)
                            {
                                if (_videoCapture != null)
                                {
                                    var frame = new Mat();
                                    _videoCapture.Read(frame);

                                    // Listeners run on a separate task so the poll loop keeps its
                                    // timing. _processing blocks further reads until this task
                                    // clears the flag and frees the frame.
                                    Task.Run(() =>
                                    {
                                        try
                                        {
                                            // Exceptions from listeners are swallowed, so the
                                            // finally block still resets _processing. This
                                            // includes the exception raised when no listener has
                                            // been added.
                                            _onImageGrab(frame);
                                        }
                                        catch
                                        {
                                            //ignored
                                        }
                                        finally
                                        {
                                            _processing = false;
                                            // The frame is disposed once the listeners return, so
                                            // a listener must copy any image it needs to keep.
                                            frame.Dispose();
                                        }
                                    });
                                }
                                else
                                {
                                    // Disconnected since the check above: no listener task clears it.
                                    _processing = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Clearing the flag after a failed read lets the next poll try again.
                            _processing = false;
                            Logger.Error(ex);
                        }
                    }

                    System.Threading.Thread.Sleep(sleepTime);
                }
            });
        }

        public void Disconnect()
        {
            // Stop comes first so the poll loop starts no new reads. The lock then waits for any
            // read in progress before the capture is freed.
            Stop();
            lock (_captureLock)
            {
                _videoCapture.Dispose();
                _videoCapture = null;
            }
        }

        public bool IsConnected() => _videoCapture != null;

        public bool Reconnect()
        {
            // This reopens the stored index but skips Connect's size and rate requests and does
            // not start a new polling task.
            _videoCapture = new VideoCapture(_cameraId);
            return _videoCapture.IsOpened();
        }

        public Mat GetImage()
        {
            Mat mat = new Mat();
            try
            {
                lock (_captureLock)
                {
                    if (_videoCapture != null)
                    {
                        _videoCapture.Read(mat);
                        // The caller owns the returned Mat. When there is no capture or the read
                        // throws, the Mat is disposed and null is returned.
                        return mat;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            mat.Dispose();
            return null;
        }
    }
}
