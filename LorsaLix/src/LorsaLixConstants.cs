using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LorsaLix
{
    public static class LorsaLixConstants
    {
        /// <summary>
        /// The electronic types the program knows, as the portfolio table and the module ids spell
        /// them.
        /// </summary>
        public static class Electronics
        {
            public const string MrE2 = "MR-E-2";
            public const string Icc4CPwm = "ICC-4c/PWM";
            public const string XprDriver = "XPR-Driver";
            public const string GardasoftDriver = "Gardasoft-Driver";
            public const string GenICamCamera = "GenICamCamera";
            public const string FoVSetup = "FoVSetup";
            public const string GenICamGardasoftSetup = "GenICamGardasoftSetup";
        }

        /// <summary>
        /// The constant fields of a class such as Electronics; GetValue(null) gives each value.
        /// </summary>
        public static FieldInfo[] GetConstants(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                .Where(field => field.IsLiteral && !field.IsInitOnly)
                .ToArray();
        }

        /// <summary>
        /// Devices send values big-endian: the bytes are reversed in place on a little-endian host
        /// and left as they are otherwise.
        /// </summary>
        public static void ReverseArray(this byte[] bytes)
        {
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
        }

        /// <summary>
        /// The bitmap as a WPF image source, decoded at once, so it no longer needs the bitmap.
        /// </summary>
        public static ImageSource ImageSourceFromBitmap(Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Bmp);
                stream.Position = 0;
                return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }
    }
}
