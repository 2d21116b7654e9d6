/*
 * Chooses the module picture: the base unit image when there is no product type, and the actuator
 * image for any product type.
 */
using System.Drawing;
using GeneralModuleUi.Device;
using LorsaLix.Dtos;
using XprDriverModule.Properties;

namespace XprDriverModule.Resources
{
    public class ModuleImage : AbstractModuldeImage
    {
        protected override Bitmap GetBitmap(ProductType productType)
        {
            return productType == null ? Properties.Resources.XPR_Driver_base_unit : Properties.Resources.XPR_Actuator;
        }
    }
}
