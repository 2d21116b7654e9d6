using System.Windows.Media;

namespace FoVSetup.Mvvm.Models
{
    /// <summary>
    /// Settings for one FoV position: lens focal power, mirror angles, display rotation in degrees,
    /// and the latest live frame.
    /// </summary>
    public class FovImage
    {
        public FovImage(float focalPower, float angleX, float angleY, float rotation)
        {
            FocalPower = focalPower;
            AngleX = angleX;
            AngleY = angleY;
            Rotation = rotation;
        }

        public float FocalPower { get; set; }
        public float AngleX { get; set; }
        public float AngleY { get; set; }
        public float Rotation { get; set; }
        public ImageSource LiveViewImage { get; set; }
        /// <summary>
        /// Stored as the UI value times 1000, and sent to the camera only when
        /// ExposureTimeIsEnabled.
        /// </summary>
        public int ExposureTime { get; set; }
        public bool ExposureTimeIsEnabled { get; set; }
    }
}
