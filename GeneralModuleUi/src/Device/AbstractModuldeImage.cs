/*
 * Converts the subclass's bitmap for a product type into a WPF control, passing it through an
 * in-memory PNG.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using LorsaLix.Dtos;
using Image = System.Windows.Controls.Image;

namespace GeneralModuleUi.Device
{
    /// <summary>
    /// Shows the module's bitmap for a product type (null: the electronic alone) in a control.
    /// </summary>
    public abstract class AbstractModuldeImage : IModuleImage
    {
        protected abstract Bitmap GetBitmap(ProductType productType);

        public UserControl GetImage(ProductType productType)
        {
            using (var stream = new MemoryStream())
            {
                GetBitmap(productType).Save(stream, ImageFormat.Png);
                // Rewinds after saving, which leaves the position at the end.
                stream.Position = 0;
                // OnLoad decodes the image now, so it outlives the stream disposed at the end of
                // the using block.
                var source = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                return new UserControl { Content = new Image { Source = source } };
            }
        }
    }
}
