using System.Windows.Controls;
using LorsaLix.Dtos;

namespace GeneralModuleUi.Device
{
    /// <summary>
    /// The picture of a module's electronic, or of the product on it, for the properties widget.
    /// Each module registers one.
    /// </summary>
    public interface IModuleImage
    {
        UserControl GetImage(ProductType productType);
    }
}
