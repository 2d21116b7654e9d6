/*
 * Drives one GenICam camera through the BGAPI2 library: it finds the device by id under a named
 * GenTL producer, opens it with one data stream of four queued buffers, exposes camera features as
 * typed getters and setters, and turns filled buffers into OpenCV Mats. Frames arrive in one of
 * two ways. In event mode each filled buffer raises mDataStream_NewBufferEvent, which copies it
 * and hands the copy to the subscribers added through AddOnImageGrabEvent on a pool thread. In
 * polling mode GetMatImage and GetImage wait for a buffer themselves, firing a software trigger
 * when TriggerMode is On, and UnregisterNewBufferEvent and RegisterNewBufferEvent switch between
 * the two. Connect must succeed first, since most members read _device, _dataStream or _mInterface
 * without checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using BGAPI2;
using BGAPI2.Events;
using GeneralModuleCore.Dtos;
using log4net;
using OpenCvSharp;
using LorsaLix.Device;

namespace GenICamModuleSdk.Device
{
    /// <summary>
    /// Holds one camera connection at a time; the BGAPI2 objects in the fields below are created by
    /// Connect and released by Disconnect.
    /// </summary>
    public class GenICamDeviceDriver : IGenICamGeneralDeviceDriver
    {
        /// <summary>
        /// Guards only _processing, which the buffer event handler, the delivery task started in
        /// InvokeNewMat and Stop all touch.
        /// </summary>
        private Object _lock = new object();
        /// <summary>
        /// Set by Connect from GetDevice and read by almost every member through its RemoteNodeList
        /// of camera features.
        /// </summary>
        private BGAPI2.Device _device;
        /// <summary>
        /// Id and producer name kept from the last Connect, so that Reconnect can build a new
        /// address pair from them alone.
        /// </summary>
        private string _id;
        private string _genTlProducer;
        /// <summary>
        /// Multicast delegate built by AddOnImageGrabEvent; stays null until a handler is added.
        /// </summary>
        private Action<Mat> _onImageGrab;
        /// <summary>
        /// The device's first data stream, opened in RegisterDataStreamEvent and closed in
        /// CloseDataStream.
        /// </summary>
        private DataStream _dataStream;
        /// <summary>
        /// The stream's list of four buffers; buffers are queued to the camera, taken back when
        /// filled and queued again.
        /// </summary>
        private BufferList _bufferList;
        /// <summary>
        /// Interface and system that contain the device, recorded by GetDevice. IsConnected
        /// refreshes _mInterface to see whether the device is still listed, and Disconnect closes
        /// both once nothing on them is open.
        /// </summary>
        private Interface _mInterface;
        private BGAPI2.System _mSystem;

        /// <summary>
        /// One logger for the class, named after the declaring type found by reflection.
        /// </summary>
        private static readonly ILog Logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Casts the pair to CameraIpAddressPortPair, so any other implementation throws an
        /// InvalidCastException that the catch turns into false. The device must be open before
        /// RegisterDataStreamEvent can reach its data streams. The id and producer are stored
        /// before Open, so Reconnect can retry with them even when opening fails.
        /// </summary>
        public bool Connect(IIpAddressPortPair ipPair)
        {
            try
            {
                // GetDevice returns null when no device matches; the Open call below then throws
                // and the catch returns false.
                _device = GetDevice(ipPair.Id, ((CameraIpAddressPortPair) ipPair).GenTlProducer);
                _id = ipPair.Id;
                _genTlProducer = ((CameraIpAddressPortPair) ipPair).GenTlProducer;
                _device.Open();
                RegisterDataStreamEvent();
                SetInitializationParameters();
                // The result comes from a fresh query of the interface's device list, not just
                // from Open having succeeded.
                return IsConnected();
            }
            catch (Exception e)
            {
                // Any failure in finding, opening or configuring the device is logged and reported
                // as false rather than thrown.
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Runs a single automatic white balance after connecting; a camera without a writable
        /// BalanceWhiteAuto node is left untouched.
        /// </summary>
        private void SetInitializationParameters() => 
            SetBalanceWhiteAuto(ECameraSettingOption.Once);

        /// <summary>
        /// Writes one of the three enum entries only when the node exists, is writable and lists
        /// that entry; otherwise nothing happens and no error is raised. SetAutoGain and
        /// SetAutoExposure follow the same pattern but do not check IsWriteable.
        /// </summary>
        private void SetBalanceWhiteAuto(ECameraSettingOption option)
        {
            if (_device.RemoteNodeList.GetNodePresent("BalanceWhiteAuto")
                && _device.RemoteNodeList["BalanceWhiteAuto"].IsWriteable)
            {
                // The enum's own entry list is checked because a camera may offer only some of
                // Off, Once and Continuous.
                NodeMap enumNodeList = _device.RemoteNodeList["BalanceWhiteAuto"].EnumNodeList;
                switch (option)
                {
                    case ECameraSettingOption.Off:
                        if (enumNodeList.GetNodePresent("Off"))
                            _device.RemoteNodeList["BalanceWhiteAuto"].Value = "Off";
                        break;
                    case ECameraSettingOption.Once:
                        if (enumNodeList.GetNodePresent("Once"))
                            _device.RemoteNodeList["BalanceWhiteAuto"].Value = "Once";
                        break;
                    case ECameraSettingOption.Continuous:
                        if (enumNodeList.GetNodePresent("Continuous"))
                            _device.RemoteNodeList["BalanceWhiteAuto"].Value = "Continuous";
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the first stream, gives it four buffers and sets the camera to free running with
        /// event delivery. Connect calls it once, after the device is open.
        /// </summary>
        private void RegisterDataStreamEvent()
        {
            //register a datastream buffer event
            DataStreamList datastreams = _device.DataStreams;
            // Refresh fills the stream list before Values is read; First throws if the device
            // offers no stream.
            datastreams.Refresh();
            //Open first data streams
            _dataStream = datastreams.Values.First();
            _dataStream.Open();

            _bufferList = _dataStream.BufferList;
            //add and queue four buffers
            for (var x = 0; x < 4; x++)
            {
                // Four buffers let the camera keep filling while earlier frames are still being
                // copied; a buffer is not filled until it is queued below.
                _bufferList.Add(new BGAPI2.Buffer());
            }
            foreach (KeyValuePair<string, BGAPI2.Buffer> pair in _bufferList)
            {
                // Queuing hands a buffer to the stream to be filled; the camera never writes into
                // an unqueued buffer.
                pair.Value.QueueBuffer();
            }
            //Set TriggerMode to off for continuous aquire
            _device.RemoteNodeList["TriggerMode"].Value = "Off";
            //Register a datastream event for new image in continuous aquire mode
            _dataStream.NewBufferEvent += mDataStream_NewBufferEvent;
            // EventHandler mode makes the library raise NewBufferEvent for each filled buffer. The
            // Timer mode used by ResetEventMode and UnregisterNewBufferEvent goes with fetching
            // buffers through GetFilledBuffer instead.
            _dataStream.RegisterNewBufferEvent(EventMode.EventHandler);
        }
        
        /// <summary>
        /// True while a frame taken by the event handler is being delivered; set and cleared under
        /// _lock. InvokeNewMat clears it when delivery ends, the incomplete-frame branch clears it
        /// at once, and Stop clears it.
        /// </summary>
        private bool _processing = false ;

        //catched up on newbuffer event
        void mDataStream_NewBufferEvent(object sender, NewBufferEventArgs mDsEvent)
        {
            // Drops frames while another is in delivery: when _processing is already true the
            // buffer is only queued again. Example: at 30 frames per second with a subscriber that
            // takes 100 ms, roughly two of every three frames skip the copy.
            try
            {
                BGAPI2.Buffer bufferFilled = mDsEvent.BufferObj;
                // The test and the set of _processing happen inside one lock, so they cannot
                // interleave with the reset done in InvokeNewMat or Stop.
                lock (_lock)
                {
                    if (_processing==false)
                    {
                        _processing= true;
                        if (bufferFilled == null)
                        {
                            _processing = false;
                            return;
                        }

                        if (bufferFilled.IsIncomplete == false)
                        {
                            // The copy has to be made before the buffer is queued again after the
                            // lock, because the camera may overwrite that memory as soon as it is
                            // queued.
                            Mat copy = CopyOfBuffer(bufferFilled);
                            // _processing stays true here; the task started by InvokeNewMat clears
                            // it once the subscribers have returned.
                            InvokeNewMat(copy);

                        }
                        else
                        {
                            // An incomplete frame is skipped and the gate reopened at once, so the
                            // next frame can be delivered.
                            _processing = false;
                        }
                    }
                }
                //Queue buffer again
                 bufferFilled.QueueBuffer();
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so nothing escapes into the library's event
                // call.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// BufferToMat mostly wraps the buffer's memory, which the camera fills again once the
        /// buffer is queued; the copy stays as it is.
        /// </summary>
        private Mat CopyOfBuffer(BGAPI2.Buffer buffer)
        {
            // Disposing the wrapper after Clone leaves only the cloned Mat, which owns its pixel
            // memory and which the caller must dispose.
            using (Mat image = BufferToMat(buffer))
            {
                return image.Clone();
            }
        }

        /// <summary>
        /// Chooses the Mat layout from the PixelFormat string. Every case starts at MemPtr plus
        /// ImageOffset and passes the row step in bytes, which is width times channels times bytes
        /// per channel. Example: BGR16 at width 1000 gives 1000 * 3 * 2 = 6000 bytes per row. Any
        /// format not listed throws ArgumentException.
        /// </summary>
        private Mat BufferToMat(BGAPI2.Buffer mBufferFilled)
        {
            if (mBufferFilled.PixelFormat == "Mono8")
            {
                // One byte per pixel, so the row step equals the width: a 1280-wide frame gives a
                // 1280-byte step.
                return Mat.FromPixelData((int) mBufferFilled.Height, (int) mBufferFilled.Width, MatType.CV_8UC1,
                    mBufferFilled.MemPtr+(int)mBufferFilled.ImageOffset, (int) mBufferFilled.Width);
            }
            else if (mBufferFilled.PixelFormat == "BGR8" || mBufferFilled.PixelFormat == "BGR8Packed")
            {
                // Three interleaved 8-bit channels: a 1280-wide frame gives 3840 bytes per row.
                return Mat.FromPixelData((int) mBufferFilled.Height, (int) mBufferFilled.Width, MatType.CV_8UC3,
                    mBufferFilled.MemPtr+(int)mBufferFilled.ImageOffset, (int) mBufferFilled.Width * 3);
            }
            else if (mBufferFilled.PixelFormat == "BayerRG8" || mBufferFilled.PixelFormat == "BayerGB8")
            {
                // Raw Bayer data is read as one 8-bit channel and then demosaiced by CvtColor into
                // a new three-channel Mat, whose memory is separate from the buffer.
                Mat srcBayer = Mat.FromPixelData((int) mBufferFilled.Height, (int) mBufferFilled.Width, MatType.CV_8UC1,
                    mBufferFilled.MemPtr+(int)mBufferFilled.ImageOffset, (int) mBufferFilled.Width);
                Mat dstImage = new Mat();
                // The outer test admits only these two patterns, so exactly one of the two
                // branches runs.
                if (mBufferFilled.PixelFormat == "BayerRG8")
                    Cv2.CvtColor(srcBayer, dstImage, ColorConversionCodes.BayerRG2RGB);
                else if (mBufferFilled.PixelFormat == "BayerGB8")
                    Cv2.CvtColor(srcBayer, dstImage, ColorConversionCodes.BayerGB2RGB);
                return dstImage;
            }
            else if (mBufferFilled.PixelFormat == "Mono16")
            {
                // Two bytes per pixel, so width 1280 gives a 2560-byte step; values are returned
                // unscaled.
                return Mat.FromPixelData((int) mBufferFilled.Height, (int) mBufferFilled.Width, MatType.CV_16UC1,
                    mBufferFilled.MemPtr+(int)mBufferFilled.ImageOffset, (int) mBufferFilled.Width * 2);
            }
            else if (mBufferFilled.PixelFormat == "Mono12")
            {
                Mat raw = Mat.FromPixelData((int) mBufferFilled.Height, (int) mBufferFilled.Width, MatType.CV_16UC1,
                    mBufferFilled.MemPtr+(int)mBufferFilled.ImageOffset, (int) mBufferFilled.Width * 2);
                // Scaling by 16 stretches 12-bit values to the 16-bit range: the maximum 4095
                // becomes 65520. Converting to the same type keeps size and depth, so the result
                // stays in this Mat.
                raw.ConvertTo(raw, MatType.CV_16UC1, 16, 0);
                return raw;
            }
            else if (mBufferFilled.PixelFormat == "Mono10" || mBufferFilled.PixelFormat == "BayerRG10" ||
                     mBufferFilled.PixelFormat == "BayerGB10")
            {
                Mat raw = Mat.FromPixelData((int) mBufferFilled.Height, (int) mBufferFilled.Width, MatType.CV_16UC1,
                    mBufferFilled.MemPtr+(int)mBufferFilled.ImageOffset, (int) mBufferFilled.Width * 2);
                // Scaling by 64 stretches 10-bit values to 16 bits: 1023 becomes 65472. The 10-bit
                // Bayer formats get the same scaling but stay one-channel, without the demosaicing
                // done for the 8-bit and 12-bit Bayer cases.
                raw.ConvertTo(raw, MatType.CV_16UC1, 64, 0);
                return raw;
            }
            else if (mBufferFilled.PixelFormat == "BGR16")
            {
                // Three 16-bit channels make six bytes per pixel.
                return Mat.FromPixelData((int) mBufferFilled.Height, (int) mBufferFilled.Width, MatType.CV_16UC3,
                    mBufferFilled.MemPtr+(int)mBufferFilled.ImageOffset, (int) mBufferFilled.Width * 3 * 2);
            }
            else if (mBufferFilled.PixelFormat == "BGR12")
            {
                Mat raw = Mat.FromPixelData((int) mBufferFilled.Height, (int) mBufferFilled.Width, MatType.CV_16UC3,
                    mBufferFilled.MemPtr+(int)mBufferFilled.ImageOffset, (int) mBufferFilled.Width * 3 * 2);
                // ConvertTo keeps the source channel count and takes only the depth from the type
                // argument, so this Mat stays three-channel while its 12-bit values are multiplied
                // by 16.
                raw.ConvertTo(raw, MatType.CV_16UC1, 16, 0);
                return raw;
            }
            else if (mBufferFilled.PixelFormat == "BayerRG12" || mBufferFilled.PixelFormat == "BayerGB12")
            {
                // Scaled to 16 bits first, as for Mono12, then demosaiced into a new 16-bit
                // three-channel Mat.
                Mat raw = Mat.FromPixelData((int) mBufferFilled.Height, (int) mBufferFilled.Width, MatType.CV_16UC1,
                    mBufferFilled.MemPtr+(int)mBufferFilled.ImageOffset, (int) mBufferFilled.Width * 2);
                raw.ConvertTo(raw, MatType.CV_16UC1, 16, 0);
                Mat dstImage = new Mat();
                if (mBufferFilled.PixelFormat == "BayerRG12")
                    Cv2.CvtColor(raw, dstImage, ColorConversionCodes.BayerRG2RGB);
                else if (mBufferFilled.PixelFormat == "BayerGB12")
                    Cv2.CvtColor(raw, dstImage, ColorConversionCodes.BayerGB2RGB);
                return dstImage;
            }
            else throw new ArgumentException("Unsupported");
        }
        
        /// <summary>
        /// Searches each producer system whose DisplayName equals genTlProducer, then each of its
        /// interfaces, for a device whose Id equals ipPairId. Systems and interfaces are opened if
        /// needed before their child lists are refreshed. On a match they stay open and are stored
        /// for IsConnected and Disconnect. Any that were opened here without a match are closed
        /// before the search moves on. Returns null when nothing matches.
        /// </summary>
        private BGAPI2.Device GetDevice(string ipPairId, string genTlProducer)
        {
            SystemList systems = SystemList.Instance;
            // Refresh rebuilds the producer list before it is scanned.
            systems.Refresh();
            foreach (BGAPI2.System system in systems.Values)
            {
                if (system.DisplayName != genTlProducer)
                    continue;

                // The earlier open state is remembered, so only what this method opened is closed
                // again and objects opened elsewhere are left alone.
                var systemWasOpen = system.IsOpen;
                if (!systemWasOpen)
                    system.Open();

                // The arguments to Refresh are discovery timeouts: 100 for interfaces here and 200
                // for devices below.
                system.Interfaces.Refresh(100);
                foreach (Interface iFace in system.Interfaces.Values)
                {
                    var interfaceWasOpen = iFace.IsOpen;
                    if (!interfaceWasOpen)
                        iFace.Open();
                    iFace.Devices.Refresh(200);
                    foreach (BGAPI2.Device device in iFace.Devices.Values)
                    {
                        if (device.Id == ipPairId)
                        {
                            _mInterface = iFace;
                            _mSystem = system;
                            // Returning here skips the closing code below, so the matching
                            // interface and system remain open.
                            return device;
                        }
                    }

                    if (!interfaceWasOpen)
                        iFace.Close();
                }

                if (!systemWasOpen)
                    system.Close();
            }

            return null;
        }

        /// <summary>
        /// Releases the stream and the device, and also their interface and system once nothing
        /// else on them is open. The two try blocks are separate, so a failure while closing the
        /// stream still lets the device be closed. Returns early only when no device was found.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (_device == null)
                    return;
                CloseDataStream();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            try
            {
                _device?.Close();
                // The interface and system may be shared with other opened devices, so each is
                // closed only when none of its devices or interfaces is still open.
                if (_mInterface.Devices.Values.All(dev => !dev.IsOpen))
                    _mInterface.Close();
                if(_mSystem.Interfaces.Values.All(inter=>!inter.IsOpen))
                    _mSystem.Close();
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Order matters: acquisition stops, buffers are taken off the queue, event delivery
        /// switches to Timer mode, buffers are revoked one by one, and only then does the stream
        /// close.
        /// </summary>
        private void CloseDataStream()
        {
            Stop();
            _bufferList.DiscardAllBuffers();
            ResetEventMode();
            ClearBuffers();
            _dataStream.Close();
        }

        /// <summary>
        /// Revokes the first remaining buffer until the list is empty; the loop ends only because
        /// each revoke lowers Count.
        /// </summary>
        private void ClearBuffers()
        {
            while (_bufferList.Count > 0)
            {
                var pair = _bufferList.Values.First();
                _bufferList.RevokeBuffer(pair);
            }
        }

        /// <summary>
        /// Leaves EventHandler mode so the library no longer raises buffer events; Timer mode is
        /// the mode in which buffers are fetched with GetFilledBuffer.
        /// </summary>
        private void ResetEventMode()
        {
            _dataStream.UnregisterNewBufferEvent();
            _dataStream.RegisterNewBufferEvent(EventMode.Timer);
        }

        /// <summary>
        /// Refreshes the interface's device list and requires both that the device is still listed
        /// and that it is open. Needs the _mInterface and _device set by a successful GetDevice.
        /// </summary>
        public bool IsConnected()
        {
            _mInterface.Devices.Refresh(100);
            var exists = _mInterface.Devices.Keys.Any(key => key.Equals(_device.Id));
            return _device.IsOpen && exists;
        }
        
        /// <summary>
        /// Returns at once while still connected; otherwise it tears down the connection and
        /// connects again from the stored id and producer.
        /// </summary>
        public bool Reconnect()
        {
            if (IsConnected())
                return true;

            try
            {
                Disconnect();
                // Only the stored id and GenTL producer are passed on. The result of Connect is
                // ignored, and IsConnected decides the return value.
                Connect(new CameraIpAddressPortPair(null, 0, _id, _genTlProducer));
                return IsConnected();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Values other than SingleFrame and Continuous are ignored; the node is written without a
        /// presence check.
        /// </summary>
        public void SetAcquireMode(EAcquisitionMode mode)
        {
            switch (mode) 
            { 
                case EAcquisitionMode.SingleFrame: 
                    _device.RemoteNodeList["AcquisitionMode"].Value = "SingleFrame"; 
                    break; 
                case EAcquisitionMode.Continuous: 
                    _device.RemoteNodeList["AcquisitionMode"].Value = "Continuous"; break; 
            }
        }

        /// <summary>
        /// Prefers the AcquisitionFrameRate node and falls back to AcquisitionFrameRateAbs, giving
        /// null when the camera has neither. GetFrameRateMax and GetFrameRateMin read Max and Min
        /// in the same order.
        /// </summary>
        public double? GetFrameRate()
        {
            if (_device.RemoteNodeList.GetNodePresent("AcquisitionFrameRate"))
            {
                return _device.RemoteNodeList["AcquisitionFrameRate"].Value;
            }
            if (_device.RemoteNodeList.GetNodePresent("AcquisitionFrameRateAbs"))
            {
                return _device.RemoteNodeList["AcquisitionFrameRateAbs"].Value;
            }
            return null;
        }

        public double? GetFrameRateMax()
        {
            if (_device.RemoteNodeList.GetNodePresent("AcquisitionFrameRate"))
            {
                return _device.RemoteNodeList["AcquisitionFrameRate"].Max;
            }
            if (_device.RemoteNodeList.GetNodePresent("AcquisitionFrameRateAbs"))
            {
                return _device.RemoteNodeList["AcquisitionFrameRateAbs"].Max;
            }
            return null;
        }

        public double? GetFrameRateMin()
        {
            if (_device.RemoteNodeList.GetNodePresent("AcquisitionFrameRate"))
            {
                return _device.RemoteNodeList["AcquisitionFrameRate"].Min;
            }
            if (_device.RemoteNodeList.GetNodePresent("AcquisitionFrameRateAbs"))
            {
                return _device.RemoteNodeList["AcquisitionFrameRateAbs"].Min;
            }
            return null;
        }

        /// <summary>
        /// Does nothing on cameras without AcquisitionFrameRateEnable; GetFrameRateEnabled reports
        /// such cameras with null.
        /// </summary>
        public void SetFrameRateEnabled(bool value)
        {
            if(_device.RemoteNodeList.GetNodePresent("AcquisitionFrameRateEnable"))
            {
                _device.RemoteNodeList["AcquisitionFrameRateEnable"].Value = value;
            }
        }

        public bool? GetFrameRateEnabled()
        {
            if (_device.RemoteNodeList.GetNodePresent("AcquisitionFrameRateEnable"))
            {
                return _device.RemoteNodeList["AcquisitionFrameRateEnable"].Value;
            }
            return null;
        }

        /// <summary>
        /// Same pattern as SetBalanceWhiteAuto, but the node is written without checking
        /// IsWriteable.
        /// </summary>
        public void SetAutoGain(ECameraSettingOption cameraSettingOption)
        {
            if (_device.RemoteNodeList.GetNodePresent("GainAuto"))
            {
                NodeMap enumNodeList = _device.RemoteNodeList["GainAuto"].EnumNodeList;
                switch (cameraSettingOption)
                {
                    case ECameraSettingOption.Off:
                        if (enumNodeList.GetNodePresent("Off"))
                            _device.RemoteNodeList["GainAuto"].Value = "Off";
                        break;
                    case ECameraSettingOption.Once:
                        if (enumNodeList.GetNodePresent("Once"))
                            _device.RemoteNodeList["GainAuto"].Value = "Once";
                        break;
                    case ECameraSettingOption.Continuous:
                        if (enumNodeList.GetNodePresent("Continuous"))
                            _device.RemoteNodeList["GainAuto"].Value = "Continuous";
                        break;
                }
            }
        }

        /// <summary>
        /// Maps the node's current string back to the enum; any other string, and a missing node,
        /// give null.
        /// </summary>
        public ECameraSettingOption? GetAutoGain()
        {
            if (_device.RemoteNodeList.GetNodePresent("GainAuto"))
            {
                string property = _device.RemoteNodeList["GainAuto"].Value;
                if (property == "Once") return ECameraSettingOption.Once;
                if (property == "Off") return ECameraSettingOption.Off;
                if (property == "Continuous") return ECameraSettingOption.Continuous;
            }
            return null;
        }

        /// <summary>
        /// Tries Gain first and GainAbs second, the same order GetGainMin uses; SetGainFactor and
        /// GetGainFactor use only Gain.
        /// </summary>
        public double? GetGainMax()
        {
            if (_device.RemoteNodeList.GetNodePresent("Gain"))
            {
                return _device.RemoteNodeList["Gain"].Max;
            }
            if (_device.RemoteNodeList.GetNodePresent("GainAbs"))
            {
                return _device.RemoteNodeList["GainAbs"].Max;
            }
            return null;
        }

        public double? GetGainMin()
        {
            if (_device.RemoteNodeList.GetNodePresent("Gain"))
            {
                return _device.RemoteNodeList["Gain"].Min;
            }
            if (_device.RemoteNodeList.GetNodePresent("GainAbs"))
            {
                return _device.RemoteNodeList["GainAbs"].Min;
            }
            return null;
        }

        /// <summary>
        /// Range of the Gamma node, or null when it is absent; SetGammaFactor does not check values
        /// against these limits itself.
        /// </summary>
        public double? GetGammaMin()
        {
            if(_device.RemoteNodeList.GetNodePresent("Gamma"))
            {
                return _device.RemoteNodeList["Gamma"].Min;
            }
            return null;
        }

        public double? GetGammaMax()
        {
            if (_device.RemoteNodeList.GetNodePresent("Gamma"))
            {
                return _device.RemoteNodeList["Gamma"].Max;
            }
            return null;
        }

        /// <summary>
        /// Cols selects the horizontal node and every other value the vertical one. There is no
        /// presence check; GetBinningAllowed reports whether both nodes exist.
        /// </summary>
        public void SetBinning(ECameraDiagonals diagonal, int binningValue)
        {
            if (diagonal == ECameraDiagonals.Cols)
            {
                _device.RemoteNodeList["BinningHorizontal"].Value = binningValue;
            }
            else
            {
                _device.RemoteNodeList["BinningVertical"].Value = binningValue;
            }

        }

        /// <summary>
        /// Same Cols-or-other split as SetBinning, reading the node's lower limit and casting it to
        /// int.
        /// </summary>
        public int GetBinningMin(ECameraDiagonals diagonal)
        {
            if (diagonal == ECameraDiagonals.Cols)
            {
                return (int)_device.RemoteNodeList["BinningHorizontal"].Min;
            }
            
            return (int)_device.RemoteNodeList["BinningVertical"].Min;
        }

        public int GetBinningMax(ECameraDiagonals diagonal)
        {
            if (diagonal == ECameraDiagonals.Cols)
            {
                return (int)_device.RemoteNodeList["BinningHorizontal"].Max;
            }
            return (int)_device.RemoteNodeList["BinningVertical"].Max;
        }

        /// <summary>
        /// Any mode other than Average is written as Sum.
        /// </summary>
        public void SetBinningMode(ECameraDiagonals diagonal, ECameraBinningMode binningMode)
        {
           string modeToSet = binningMode == ECameraBinningMode.Average ? "Average" : "Sum";
           if(diagonal == ECameraDiagonals.Cols)
           {
               _device.RemoteNodeList["BinningHorizontalMode"].Value = modeToSet;
           }
           else
           {
               _device.RemoteNodeList["BinningVerticalMode"].Value = modeToSet;
           }
        }

        /// <summary>
        /// Any node value other than Average is reported as Sum.
        /// </summary>
        public ECameraBinningMode GetBinningMode(ECameraDiagonals diagonal)
        {
            string type = diagonal == ECameraDiagonals.Cols
                ? _device.RemoteNodeList["BinningHorizontalMode"].Value
                : _device.RemoteNodeList["BinningVerticalMode"].Value;
            return type == "Average" ? ECameraBinningMode.Average : ECameraBinningMode.Sum;
        }

        public int GetBinning(ECameraDiagonals diagonal)
        {
            if (diagonal == ECameraDiagonals.Cols)
            {
                return (int)_device.RemoteNodeList["BinningHorizontal"].Value;
            }
            
            return (int)_device.RemoteNodeList["BinningVertical"].Value;
        }

        /// <summary>
        /// True only when both binning nodes exist.
        /// </summary>
        public bool GetBinningAllowed() => _device.RemoteNodeList.GetNodePresent("BinningHorizontal") 
                                   && _device.RemoteNodeList.GetNodePresent("BinningVertical");

        /// <summary>
        /// First reads the Min of DecimationHorizontal inside a try, and any exception from that
        /// read returns false. Only then are both decimation nodes checked for presence.
        /// </summary>
        public bool GetSubSamplingAllowed()
        {
            try
            {
                var min = _device.RemoteNodeList["DecimationHorizontal"].Min;
            }
            catch
            {
                return false;
            }

            if (_device.RemoteNodeList.GetNodePresent("DecimationHorizontal"))
            {
                return _device.RemoteNodeList.GetNodePresent("DecimationVertical");
            }

            return false;
        }

        /// <summary>
        /// Decimation limits per axis: Cols selects horizontal and anything else vertical, with no
        /// presence check, unlike GetSubSampling.
        /// </summary>
        public long GetSubSamplingMin(ECameraDiagonals diagonal)
        {
            if (diagonal == ECameraDiagonals.Cols)
                return (int)_device.RemoteNodeList["DecimationHorizontal"].Min;
            return (int) _device.RemoteNodeList[ "DecimationVertical"].Min;
        }

        public long GetSubSamplingMax(ECameraDiagonals diagonal)
        {
            if (diagonal == ECameraDiagonals.Cols)
                return (int)_device.RemoteNodeList["DecimationHorizontal"].Max;
            return (int) _device.RemoteNodeList[ "DecimationVertical"].Max;
        }

        /// <summary>
        /// The width, height and offset accessors read raw node values and limits with no presence
        /// checks.
        /// </summary>
        public int GetWidthMin() => (int) _device.RemoteNodeList["Width"].Min;

        public int GetWidthMax() => (int) _device.RemoteNodeList["Width"].Max;

        public int GetWidth() => (int) _device.RemoteNodeList["Width"].Value;

        public int GetOffsetXMin() => (int) _device.RemoteNodeList["OffsetX"].Min;

        public int GetOffsetX() => (int) _device.RemoteNodeList["OffsetX"].Value;

        public int GetHeightMin() => (int) _device.RemoteNodeList["Height"].Min;

        public int GetHeight() => (int) _device.RemoteNodeList["Height"].Value;

        public int GetHeightMax() => (int) _device.RemoteNodeList["Height"].Max;

        public int GetOffsetYMin() => (int) _device.RemoteNodeList["OffsetY"].Min;

        public int GetOffsetY() => (int) _device.RemoteNodeList["OffsetY"].Value;

        /// <summary>
        /// False both before the stream exists and while it is not acquiring.
        /// </summary>
        public bool IsGrabbing()
        {
            if (_dataStream !=null && _dataStream.IsGrabbing)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null when no device was found.
        /// </summary>
        public string GetCameraSerialNumber() => _device?.SerialNumber;

        /// <summary>
        /// GetMatImage
        /// Takes one Image and gives it back
        /// </summary>
        /// <returns>The new Image</returns>
        public Mat GetMatImage(int retries = 3)
        {
            // Starts continuous acquisition if needed, fires a software trigger when TriggerMode
            // is On, and waits for one filled buffer with a timeout of 1000. A missing, incomplete
            // or failing frame retries recursively with retries minus one, so the default 3 allows
            // up to four attempts before null.
            BGAPI2.Buffer bufferFilled = null;
            try
            {
                if (!_dataStream.IsGrabbing)
                {
                    ContinuousShot();
                }

                if ((string) _device.RemoteNodeList["TriggerMode"].Value == "On")
                {
                    _device.RemoteNodeList["TriggerSoftware"].Execute();
                }
                // GetFilledBuffer is the polling path; it returns null on timeout, which the retry
                // below handles.
                bufferFilled = _dataStream.GetFilledBuffer(1000);
                if (bufferFilled == null)
                {
                    return retries > 0 ? GetMatImage(retries - 1) : null;
                }

                if (bufferFilled.IsIncomplete == false)
                {
                    // The caller gets mat and the subscribers get a separate clone, because
                    // InvokeNewMat disposes whatever it receives once they return.
                    Mat mat = CopyOfBuffer(bufferFilled);
                    InvokeNewMat(mat.Clone());
                    return mat;
                }

                // For an incomplete frame the retry runs inside this call, so this buffer goes
                // back to the queue only after the retry returns, when finally runs.
                return retries > 0 ? GetMatImage(retries - 1) : null;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // Errors, including an unsupported pixel format from BufferToMat, are logged and
                // retried like a missing frame.
                return retries > 0 ? GetMatImage(retries - 1) : null;
            }
            finally { bufferFilled?.QueueBuffer(); }
        }

        /// <summary>
        /// Delivers the Mat on a thread-pool task, so the caller does not wait for the subscribers.
        /// The task owns copy and disposes it after all handlers return, so a handler must clone
        /// anything it keeps. Exceptions from handlers are swallowed, and so is the null call when
        /// no handler was added. Clearing _processing at the end lets the event handler accept the
        /// next frame.
        /// </summary>
        private void InvokeNewMat(Mat copy)
        {
            Task.Run(() =>
            {
                try
                {
                    _onImageGrab(copy);
                }
                catch
                {
                }
                finally
                {
                    copy.Dispose();
                    lock (_lock)
                    {
                        _processing = false;
                    }
                }
            });
        }
        
        public string GetVendor() => _device.Vendor;

        /// <summary>
        /// Writes only the Gain node, so a camera exposing only GainAbs is left unchanged, although
        /// GetGainMax and GetGainMin read GainAbs.
        /// </summary>
        public void SetGainFactor(double gain)
        {
            if (_device.RemoteNodeList.GetNodePresent("Gain"))
            {
                _device.RemoteNodeList["Gain"].Value = gain;
            }
        }

        public double? GetGainFactor()
        {
            if (_device.RemoteNodeList.GetNodePresent("Gain"))
            {
                return _device.RemoteNodeList["Gain"].Value;
            }

             return null;
        }

        public void SetGammaFactor(double gamma)
        {
            if (_device.RemoteNodeList.GetNodePresent("Gamma"))
            {
                _device.RemoteNodeList["Gamma"].Value = gamma;
            }
        }

        public double? GetGammaFactor()
        {
            if (_device.RemoteNodeList.GetNodePresent("Gamma"))
            {
                return _device.RemoteNodeList["Gamma"].Value;
            }
            return null;
        }

        /// <summary>
        /// Writes only AcquisitionFrameRate; the getters also read AcquisitionFrameRateAbs, which
        /// this method never sets.
        /// </summary>
        public void SetFrameRate(double frameRate)
        {
            if (_device.RemoteNodeList.GetNodePresent("AcquisitionFrameRate"))
            {
                _device.RemoteNodeList["AcquisitionFrameRate"].Value = frameRate;
            }
        }

        /// <summary>
        /// Cols writes the horizontal decimation node and any other value the vertical one, without
        /// a presence check.
        /// </summary>
        public void SetSubSampling(ECameraDiagonals diagonal, long subSampling)
        {
            if (diagonal == ECameraDiagonals.Cols)
                _device.RemoteNodeList["DecimationHorizontal"].Value = subSampling;
            else
                _device.RemoteNodeList["DecimationVertical"].Value = subSampling;
        }

        /// <summary>
        /// Unlike SetSubSampling, the vertical node is read only for Rows; any other enum value
        /// gives null.
        /// </summary>
        public long? GetSubSampling(ECameraDiagonals diagonal)
        {
            if (diagonal == ECameraDiagonals.Cols)
            {
                if(_device.RemoteNodeList.GetNodePresent("DecimationHorizontal"))
                    return _device.RemoteNodeList["DecimationHorizontal"].Value;
                return null;
            }

            if (diagonal == ECameraDiagonals.Rows)
            {
                if(_device.RemoteNodeList.GetNodePresent("DecimationVertical"))
                    return _device.RemoteNodeList["DecimationVertical"].Value;
                return null;
            }
            return null;
        }

        /// <summary>
        /// X selects ReverseX and every other axis ReverseY; absent nodes are skipped.
        /// </summary>
        public void SetMirrorAroundAxis(ECameraAxis axis, bool mirror)
        {
            string feature = axis == ECameraAxis.X ? "ReverseX" : "ReverseY";
            if (_device.RemoteNodeList.GetNodePresent(feature))
            {
                _device.RemoteNodeList[feature].Value = mirror;
            }
        }

        /// <summary>
        /// Also requires the node to be readable before returning its value.
        /// </summary>
        public bool? GetMirrorAroundAxis(ECameraAxis axis)
        {
            string feature = axis == ECameraAxis.X ? "ReverseX" : "ReverseY";
            if (_device.RemoteNodeList.GetNodePresent(feature)
                && _device.RemoteNodeList[feature].IsReadable)
            {
                return _device.RemoteNodeList[feature].Value;
            }
            return null;
        }

        public void SetAutoExposure(ECameraSettingOption cameraSettingOption)
        {
            if (_device.RemoteNodeList.GetNodePresent("ExposureAuto"))
            {
                var enumNodeList = _device.RemoteNodeList["ExposureAuto"].EnumNodeList;
                switch (cameraSettingOption)
                {
                    case ECameraSettingOption.Off:
                        if (enumNodeList.GetNodePresent("Off"))
                            _device.RemoteNodeList["ExposureAuto"].Value = "Off";
                        break;
                    case ECameraSettingOption.Once:
                        if (enumNodeList.GetNodePresent("Once"))
                            _device.RemoteNodeList["ExposureAuto"].Value = "Once";
                        break;
                    case ECameraSettingOption.Continuous:
                        if (enumNodeList.GetNodePresent("Continuous"))
                            _device.RemoteNodeList["ExposureAuto"].Value = "Continuous";
                        break;
                }
            }
        }

        /// <summary>
        /// Unlike GetAutoGain, any value other than Once or Continuous is reported as Off rather
        /// than null.
        /// </summary>
        public ECameraSettingOption? GetAutoExposure()
        {
            if (_device.RemoteNodeList.GetNodePresent("ExposureAuto"))
            {
                string property = _device.RemoteNodeList["ExposureAuto"].Value;
                if (property == "Once") return ECameraSettingOption.Once;
                return property == "Continuous" ? ECameraSettingOption.Continuous : ECameraSettingOption.Off;
            }

            return null;
        }

        /// <summary>
        /// Tries ExposureTime first and ExposureTimeAbs second, the same order the Max and Min
        /// getters use.
        /// </summary>
        public double? GetExposureTime()
        {
            if (_device.RemoteNodeList.GetNodePresent("ExposureTime"))
            {
                return _device.RemoteNodeList["ExposureTime"].Value;
            }

            if (_device.RemoteNodeList.GetNodePresent("ExposureTimeAbs"))
            {
                return _device.RemoteNodeList["ExposureTimeAbs"].Value;
            }

            return null;
        }
        
        /// <summary>
        /// Writes each exposure node the camera has, so a camera with both gets the same value in
        /// each.
        /// </summary>
        public void SetExposureTime(double exposureTime)
        {
            if (_device.RemoteNodeList.GetNodePresent("ExposureTime"))
            {
                _device.RemoteNodeList["ExposureTime"].Value = exposureTime;
            }
            if (_device.RemoteNodeList.GetNodePresent("ExposureTimeAbs"))
            {
                _device.RemoteNodeList["ExposureTimeAbs"].Value = exposureTime;
            }
        }

        public double? GetExposureTimeMax()
        {
            if (_device.RemoteNodeList.GetNodePresent("ExposureTime"))
            {
                return _device.RemoteNodeList["ExposureTime"].Max;
            }

            if (_device.RemoteNodeList.GetNodePresent("ExposureTimeAbs"))
            {
                return _device.RemoteNodeList["ExposureTimeAbs"].Max;
            }
            return null;
        }

        public double? GetExposureTimeMin()
        {
            if (_device.RemoteNodeList.GetNodePresent("ExposureTime"))
            {
                return _device.RemoteNodeList["ExposureTime"].Min;
            }

            if (_device.RemoteNodeList.GetNodePresent("ExposureTimeAbs"))
            {
                return _device.RemoteNodeList["ExposureTimeAbs"].Min;
            }
            return null;
        }

        /// <summary>
        /// Stops acquisition, zeroes both offsets, rounds each requested value down to its node's
        /// increment, then writes width and height before the offsets. Zeroing first keeps the new
        /// size from being checked against an old offset. Example: width 1001 with increment 8
        /// becomes 1000, and offsetX 13 with increment 4 becomes 12. Acquisition is not restarted
        /// here.
        /// </summary>
        public void SetPixelSizeAndOffset(long width, long height, long offsetX, long offsetY)
        {
            Stop();

            SetCameraParamter("OffsetX", 0);
            SetCameraParamter("OffsetY", 0);
            int widthInc = (int) _device.RemoteNodeList["Width"].Inc;
            width = (width / widthInc) * widthInc;

            int heightInc = (int) _device.RemoteNodeList["Height"].Inc;
            height = (height / heightInc) * heightInc;


            int offsetXInc = (int) _device.RemoteNodeList["OffsetX"].Inc;
            offsetX = (offsetX / offsetXInc) * offsetXInc;

            int offsetYInc = (int) _device.RemoteNodeList["OffsetY"].Inc;
            offsetY = (offsetY / offsetYInc) * offsetYInc;

            SetCameraParamter("Width", (int)width);
            SetCameraParamter("Height", (int) height);
            SetCameraParamter("OffsetX", (int) offsetX);
            SetCameraParamter("OffsetY", (int) offsetY);
        }
        /// <summary>
        /// Restores full sensor size only when the image is not already at it, zeroing the offsets
        /// before the size grows. A missing node reads as 0 through GetCameraParameter, which
        /// differs from Max and so triggers the reset.
        /// </summary>
        public void ResetPixelSizeAndOffset() {

            var width = GetCameraParameter("Width");
            var height = GetCameraParameter("Height");
            if (width != (int)_device.RemoteNodeList["Width"].Max ||
                height != (int)_device.RemoteNodeList["Height"].Max)
            {
                Stop();
                SetCameraParamter("OffsetX", 0);
                SetCameraParamter("OffsetY", 0);
                SetCameraParamter("Width", (int)_device.RemoteNodeList["Width"].Max);
                SetCameraParamter("Height", (int)_device.RemoteNodeList["Height"].Max);
            }


        }

        /// <summary>
        /// Writes nothing when the camera lacks the node.
        /// </summary>
        private void SetCameraParamter(string parameter, int value)
        {
            if (_device.RemoteNodeList.GetNodePresent(parameter))
            {
                _device.RemoteNodeList[parameter].Value = value;
            }
        }

        /// <summary>
        /// Returns 0 for a missing node, which callers cannot tell apart from a real zero.
        /// </summary>
        private int GetCameraParameter(string parameter)
        {
            if (_device.RemoteNodeList.GetNodePresent(parameter))
            {
                return (int)_device.RemoteNodeList[parameter].Value;
            }
            return 0;
        }
        
        /// <summary>
        /// Adds to the multicast delegate, so adding the same handler twice makes it run twice per
        /// frame.
        /// </summary>
        public void AddOnImageGrabEvent(Action<Mat> onImageGrab) => _onImageGrab += onImageGrab;

        /// <summary>
        /// Only selects SingleFrame mode; it neither starts acquisition nor grabs a frame.
        /// </summary>
        public void OneShot() {
            if (_device.RemoteNodeList["AcquisitionMode"].EnumNodeList.GetNodePresent("SingleFrame"))
            {
                _device.RemoteNodeList["AcquisitionMode"].Value = "SingleFrame"; //select single frame mode
            }
        }

        /// <summary>
        /// Selects Continuous mode if the camera offers it and it is not already set. When the
        /// stream is idle it starts the stream, then sends AcquisitionStart, then queues again any
        /// buffers that Stop discarded so the camera has somewhere to write. Nothing happens when
        /// the camera does not list Continuous.
        /// </summary>
        public void ContinuousShot()
        {
            if (_device.RemoteNodeList["AcquisitionMode"].EnumNodeList.GetNodePresent("Continuous"))
            {
                if ((string) _device.RemoteNodeList["AcquisitionMode"].Value != "Continuous")
                {
                    _device.RemoteNodeList["AcquisitionMode"].Value = "Continuous"; //select continuous aquisition mode
                }
                //Check if we are already capturing, else start capture
                if (_dataStream.IsGrabbing == false)
                {
                    _dataStream.StartAcquisition();
                    _device.RemoteNodeList["AcquisitionStart"].Execute();

                    //Queue buffers back to be reused in continuous aquire
                    foreach (KeyValuePair<string, BGAPI2.Buffer> pair in _bufferList)
                    {
                        if (pair.Value.IsQueued == false)
                        {
                            pair.Value.QueueBuffer();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stop
        /// </summary>
        public void Stop()
        {
            //Does the Device exist?
            if (_device == null)
            {
                // Returns quietly when no device was ever found.
                return;
            }
            //Check if we are still aquiring, send cancel command and stop aquisition.
            if (_dataStream.IsGrabbing)
            {
                // AcquisitionAbort is optional and is sent first when present; AcquisitionStop
                // follows unconditionally.
                if (_device.RemoteNodeList.GetNodePresent("AcquisitionAbort"))
                {
                    _device.RemoteNodeList["AcquisitionAbort"].Execute();
                }
                _device.RemoteNodeList["AcquisitionStop"].Execute();
                _dataStream.StopAcquisition();
                // Discarding takes the buffers off the queue; ContinuousShot queues them again on
                // the next start.
                _bufferList.DiscardAllBuffers();
                lock (_lock)
                {
                    // Cleared so that after a restart the event handler accepts frames again.
                    _processing = false;
                }
            }
        }

        /// <summary>
        /// Switches from event delivery to software-triggered polling. It removes the handler, puts
        /// the stream in Timer mode, turns TriggerMode On and picks whichever trigger entry the
        /// camera lists, SoftwareTrigger or Software. GetMatImage and GetImage then execute
        /// TriggerSoftware for each frame.
        /// </summary>
        public void UnregisterNewBufferEvent()
        {
            _dataStream.NewBufferEvent -= mDataStream_NewBufferEvent;
            _dataStream.UnregisterNewBufferEvent();
            _dataStream.RegisterNewBufferEvent(EventMode.Timer);
            _device.RemoteNodeList["TriggerMode"].Value = "On";
            var triggerSource = _device.RemoteNodeList["TriggerSource"].EnumNodeList;
            if (triggerSource.GetNodePresent("SoftwareTrigger"))
            {
                _device.RemoteNodeList["TriggerSource"].Value = "SoftwareTrigger";
            }
            else if (triggerSource.GetNodePresent("Software"))
            {
                _device.RemoteNodeList["TriggerSource"].Value = "Software";
            }
        }

        /// <summary>
        /// Reverses UnregisterNewBufferEvent, restoring free running with handler delivery, but
        /// leaves TriggerSource as it was. Calling it while the handler is attached attaches the
        /// handler a second time.
        /// </summary>
        public void RegisterNewBufferEvent()
        {
            //Set TriggerMode to off for continuous aquire
            _device.RemoteNodeList["TriggerMode"].Value = "Off";
            //Register a datastream event for new image in continuous aquire mode
            _dataStream.NewBufferEvent += mDataStream_NewBufferEvent;
            _dataStream.RegisterNewBufferEvent(EventMode.EventHandler);
        }

        /// <summary>
        /// One-Shot image acquisition - simply take one acqusition
        /// </summary>
        /// <returns>The new image</returns>
        public Image GetImage(int retries = 3)
        {
            // Same flow and retry count as GetMatImage, but returns the buffer's raw bytes with
            // its width and height, with no pixel format handling and no subscriber call.
            BGAPI2.Buffer bufferFilled = null;
            try
            {
                if (!_dataStream.IsGrabbing)
                {
                    ContinuousShot();
                }

                if ((string) _device.RemoteNodeList["TriggerMode"].Value == "On")
                {
                    _device.RemoteNodeList["TriggerSoftware"].Execute();
                }
                bufferFilled = _dataStream.GetFilledBuffer(1000);
                if (bufferFilled == null)
                {
                    return retries > 0 ? GetImage(retries - 1) : null;
                }

                if (bufferFilled.IsIncomplete == false)
                {
                    // The bytes must be copied out before finally queues the buffer again;
                    // SizeFilled bytes are copied starting at MemPtr.
                    byte[] memory = new byte[bufferFilled.SizeFilled];
                    Marshal.Copy(bufferFilled.MemPtr, memory, 0, (int) bufferFilled.SizeFilled);
                    return new Image(memory,
                        (int) bufferFilled.Width,
                        (int) bufferFilled.Height);
                }

                return retries > 0 ? GetImage(retries - 1) : null;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return retries > 0 ? GetImage(retries - 1) : null;
            }
            finally { bufferFilled?.QueueBuffer(); }
        }
    }
}
