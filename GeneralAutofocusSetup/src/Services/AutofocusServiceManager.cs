using System;
using System.Reflection;
using System.Threading;
using log4net;
using OpenCvSharp;

namespace GeneralAutofocusSetup.Services
{
    /// <summary>
    /// Focuses on a region by sweeping the lens: over the whole range in the coarse step, then in
    /// the fine step around the sharpest coarse focal power. The sharpness of a region is the
    /// variance of its Laplacian, which grows with the contrast of its edges.
    /// </summary>
    public class AutofocusServiceManager : IAutofocusServiceManager
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A region with more than this share of its pixels at full scale is over-exposed.
        /// </summary>
        private const double SaturatedShareLimit = 0.05;

        public AutofocusResult Autofocus(AutofocusParameters parameters)
        {
            // The camera sends the region alone, so its frames come sooner; the caller sets the full
            // frame back.
            parameters.Camera.SetPixelSizeAndOffset(parameters.PixelWidth, parameters.PixelHeight, parameters.PixelX, parameters.PixelY);
            var coarse = Sweep(parameters, parameters.FocalPowerMinimum, parameters.FocalPowerMaximum, parameters.CoarseStep);
            var fine = Sweep(parameters, Math.Max(parameters.FocalPowerMinimum, coarse - parameters.CoarseStep),
                Math.Min(parameters.FocalPowerMaximum, coarse + parameters.CoarseStep), parameters.FineStep);
            parameters.LensDriver.SetDiopterWithResponse(fine);
            return new AutofocusResult(fine);
        }

        /// <summary>
        /// The focal power from first to last, in steps, at which the region is sharpest; the first
        /// of equally sharp ones.
        /// </summary>
        private float Sweep(AutofocusParameters parameters, float first, float last, float step)
        {
            var bestFocalPower = first;
            var bestSharpness = double.MinValue;
            // Counted in whole steps, so that the sum of steps does not drift past the last one.
            var steps = (int) Math.Floor((last - first) / step + 1e-3);
            for (var index = 0; index <= steps; index++)
            {
                var focalPower = first + index * step;
                parameters.SetFocalPower(focalPower);
                Thread.Sleep(parameters.SettleTime);
                var sharpness = MeasureSharpness(parameters);
                parameters.SharpnessMeasured?.Invoke(focalPower, sharpness);
                if (parameters.LogSteps)
                {
                    Logger.Info($"Autofocus: {focalPower} dpt, sharpness {sharpness}");
                }

                if (sharpness > bestSharpness)
                {
                    bestSharpness = sharpness;
                    bestFocalPower = focalPower;
                }
            }

            return bestFocalPower;
        }

        /// <summary>
        /// The sharpness of the region in a new frame. A frame larger than the region (a camera
        /// that cannot send a region alone) is cut to it.
        /// </summary>
        private double MeasureSharpness(AutofocusParameters parameters)
        {
            using (var frame = parameters.GrabImage() ?? throw new InvalidOperationException("The camera gave no frame."))
            using (var region = frame.Width > parameters.PixelWidth || frame.Height > parameters.PixelHeight
                       ? new Mat(frame, new Rect(parameters.PixelX, parameters.PixelY, parameters.PixelWidth, parameters.PixelHeight))
                       : frame.Clone())
            using (var grey = ToGrey(region))
            using (var laplacian = new Mat())
            using (var saturated = new Mat())
            {
                Cv2.InRange(grey, new Scalar(255), new Scalar(255), saturated);
                if (Cv2.CountNonZero(saturated) > SaturatedShareLimit * grey.Total())
                {
                    throw new OverExposureException();
                }

                Cv2.Laplacian(grey, laplacian, MatType.CV_64F);
                Cv2.MeanStdDev(laplacian, out _, out var standardDeviation);
                return standardDeviation.Val0 * standardDeviation.Val0;
            }
        }

        /// <summary>
        /// One 8-bit channel: colours are weighed to grey, and 16-bit samples keep their upper 8
        /// bits, so a full-scale sample of any camera format is 255.
        /// </summary>
        private static Mat ToGrey(Mat region)
        {
            var grey = new Mat();
            if (region.Channels() == 1)
            {
                region.CopyTo(grey);
            }
            else
            {
                Cv2.CvtColor(region, grey, region.Channels() == 4 ? ColorConversionCodes.BGRA2GRAY : ColorConversionCodes.BGR2GRAY);
            }

            grey.ConvertTo(grey, MatType.CV_8U, grey.Depth() == MatType.CV_16U ? 1.0 / 256 : 1);
            return grey;
        }
    }
}
