// Stand-in for a GigE Vision camera, a device: the one camera on this machine that BGAPI2's system
// list (and the pylon camera finder) find. Its frames are computed from its features: a ramp on a
// 640 x 480 sensor (brighter to the right and down), binned (sum or average) and decimated, cut to
// the area of interest, mirrored by ReverseX/ReverseY, scaled by exposure time (10 ms gives the
// ramp as it is) and gain (dB), in Mono8. It runs free at its frame rate, or takes a frame per
// software trigger when TriggerMode is On.
using System;
using System.Net;
using System.Threading;

namespace BGAPI2
{
    public sealed class SimulatedGigECamera
    {
        public const string SerialNumber = "SIMCAM01";
        public const string Vendor = "Simulated";
        public const string Model = "GigE camera 640x480";

        /// <summary>
        /// The GenTL producer (system) that lists the camera.
        /// </summary>
        public const string GenTlProducer = "GigE Vision";

        /// <summary>
        /// The GigE Vision control port.
        /// </summary>
        public const int ControlPort = 3956;

        public const int SensorWidth = 640;
        public const int SensorHeight = 480;

        private const double ExposureOfPlainRamp = 10000;
        private const double HighestFrameRate = 30;

        private readonly object _syncRoot = new object();
        private readonly SemaphoreSlim _trigger = new SemaphoreSlim(0);
        private volatile bool _isAcquiring;

        public static SimulatedGigECamera Instance { get; } = new SimulatedGigECamera();

        /// <summary>
        /// The camera is on this machine.
        /// </summary>
        public static string IpAddress => IPAddress.Loopback.ToString();

        public static string FriendlyName => $"{Vendor} {Model} ({SerialNumber})";

        private SimulatedGigECamera()
        {
            var nodes = new NodeMap();
            Width = nodes.Add(new Node(_syncRoot, "Width", (long) SensorWidth, () => 16, () => Floor(FullWidth - Get(OffsetX), 8), 8));
            Height = nodes.Add(new Node(_syncRoot, "Height", (long) SensorHeight, () => 16, () => Floor(FullHeight - Get(OffsetY), 2), 2));
            OffsetX = nodes.Add(new Node(_syncRoot, "OffsetX", 0L, () => 0, () => Floor(FullWidth - Get(Width), 8), 8));
            OffsetY = nodes.Add(new Node(_syncRoot, "OffsetY", 0L, () => 0, () => Floor(FullHeight - Get(Height), 2), 2));
            foreach (var axis in new[] {"Horizontal", "Vertical"})
            {
                nodes.Add(new Node(_syncRoot, "Binning" + axis, 1L, () => 1, () => 4, changed: FitAreaOfInterest));
                nodes.Add(new Node(_syncRoot, "Binning" + axis + "Mode", "Sum", entries: new[] {"Sum", "Average"}));
                nodes.Add(new Node(_syncRoot, "Decimation" + axis, 1L, () => 1, () => 4, changed: FitAreaOfInterest));
            }
            nodes.Add(new Node(_syncRoot, "ReverseX", false));
            nodes.Add(new Node(_syncRoot, "ReverseY", false));
            nodes.Add(new Node(_syncRoot, "ExposureTime", ExposureOfPlainRamp, () => 20, () => 1000000));
            nodes.Add(new Node(_syncRoot, "ExposureAuto", "Off", entries: new[] {"Off", "Once", "Continuous"}));
            nodes.Add(new Node(_syncRoot, "Gain", 0.0, () => 0, () => 24));
            nodes.Add(new Node(_syncRoot, "GainAuto", "Off", entries: new[] {"Off", "Once", "Continuous"}));
            nodes.Add(new Node(_syncRoot, "Gamma", 1.0, () => 0.25, () => 4));
            nodes.Add(new Node(_syncRoot, "AcquisitionFrameRateEnable", false));
            nodes.Add(new Node(_syncRoot, "AcquisitionFrameRate", HighestFrameRate, () => 1, () => HighestFrameRate));
            nodes.Add(new Node(_syncRoot, "AcquisitionMode", "Continuous", entries: new[] {"SingleFrame", "Continuous"}));
            nodes.Add(new Node(_syncRoot, "AcquisitionStart", null, execute: () => _isAcquiring = true));
            nodes.Add(new Node(_syncRoot, "AcquisitionStop", null, execute: () => _isAcquiring = false));
            nodes.Add(new Node(_syncRoot, "AcquisitionAbort", null, execute: () => _isAcquiring = false));
            nodes.Add(new Node(_syncRoot, "TriggerMode", "Off", entries: new[] {"Off", "On"}));
            nodes.Add(new Node(_syncRoot, "TriggerSource", "Software", entries: new[] {"Software"}));
            nodes.Add(new Node(_syncRoot, "TriggerSoftware", null, execute: () => _trigger.Release()));
            nodes.Add(new Node(_syncRoot, "PixelFormat", "Mono8", entries: new[] {"Mono8"}));
            Nodes = nodes;
        }

        internal NodeMap Nodes { get; }

        internal int PayloadSize => SensorWidth * SensorHeight;

        private Node Width { get; }
        private Node Height { get; }
        private Node OffsetX { get; }
        private Node OffsetY { get; }

        private long FullWidth => Floor(SensorWidth / (Get(Nodes["BinningHorizontal"]) * Get(Nodes["DecimationHorizontal"])), 8);

        private long FullHeight => Floor(SensorHeight / (Get(Nodes["BinningVertical"]) * Get(Nodes["DecimationVertical"])), 2);

        private static long Get(Node node) => (long) node.Value;

        private static long Floor(long value, long increment) => value / increment * increment;

        /// <summary>
        /// After a binning or decimation change the area of interest shrinks to fit the smaller
        /// image, as a camera does.
        /// </summary>
        private void FitAreaOfInterest()
        {
            Width.Set(Math.Min(Get(Width), FullWidth));
            Height.Set(Math.Min(Get(Height), FullHeight));
            OffsetX.Set(Math.Min(Get(OffsetX), FullWidth - Get(Width)));
            OffsetY.Set(Math.Min(Get(OffsetY), FullHeight - Get(Height)));
        }

        /// <summary>
        /// Waits for the next frame: the frame period (or the exposure, if longer), or a software
        /// trigger. False when the wait was cancelled or the camera is not acquiring.
        /// </summary>
        internal bool WaitForFrame(CancellationToken cancellation)
        {
            try
            {
                if ((string) Nodes["TriggerMode"].Value == "On")
                {
                    return _trigger.Wait(100, cancellation) && _isAcquiring;
                }

                double frameRate = (bool) Nodes["AcquisitionFrameRateEnable"].Value ? (double) Nodes["AcquisitionFrameRate"].Value : HighestFrameRate;
                var period = Math.Max(1000 / frameRate, (double) Nodes["ExposureTime"].Value / 1000);
                return !cancellation.WaitHandle.WaitOne(TimeSpan.FromMilliseconds(period)) && _isAcquiring;
            }
            catch (OperationCanceledException)
            {
                return false;
            }
        }

        /// <summary>
        /// Computes one frame into the buffer from the features as they are now.
        /// </summary>
        internal void Render(Buffer buffer)
        {
            long width, height, offsetX, offsetY, binningX, binningY, decimationX, decimationY;
            bool reverseX, reverseY, isAverageX, isAverageY;
            double brightness;
            lock (_syncRoot)
            {
                width = Get(Width);
                height = Get(Height);
                offsetX = Get(OffsetX);
                offsetY = Get(OffsetY);
                binningX = Get(Nodes["BinningHorizontal"]);
                binningY = Get(Nodes["BinningVertical"]);
                decimationX = Get(Nodes["DecimationHorizontal"]);
                decimationY = Get(Nodes["DecimationVertical"]);
                isAverageX = (string) Nodes["BinningHorizontalMode"].Value == "Average";
                isAverageY = (string) Nodes["BinningVerticalMode"].Value == "Average";
                reverseX = (bool) Nodes["ReverseX"].Value;
                reverseY = (bool) Nodes["ReverseY"].Value;
                brightness = (double) Nodes["ExposureTime"].Value / ExposureOfPlainRamp * Math.Pow(10, (double) Nodes["Gain"].Value / 20);
                if ((string) Nodes["AcquisitionMode"].Value == "SingleFrame")
                {
                    _isAcquiring = false;
                }
            }

            var pixels = buffer.Memory;
            for (long y = 0; y < height; y++)
            {
                var sensorY = (offsetY + (reverseY ? height - 1 - y : y)) * decimationY * binningY;
                for (long x = 0; x < width; x++)
                {
                    var sensorX = (offsetX + (reverseX ? width - 1 - x : x)) * decimationX * binningX;
                    double sum = 0;
                    for (var j = 0; j < binningY; j++)
                    {
                        for (var i = 0; i < binningX; i++)
                        {
                            sum += 160.0 * (sensorX + i) / SensorWidth + 64.0 * (sensorY + j) / SensorHeight;
                        }
                    }

                    var value = sum / (isAverageX ? binningX : 1) / (isAverageY ? binningY : 1) * brightness;
                    pixels[y * width + x] = (byte) Math.Min(255, Math.Round(value));
                }
            }

            buffer.Fill("Mono8", (ulong) width, (ulong) height);
        }
    }
}
