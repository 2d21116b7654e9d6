using GeneralModuleUi.Device;
using GeneralModuleUi.Dto;
using LorsaLix.Dtos;

namespace OptoProduct.Device.Systems
{
    /// <summary>
    /// A system of the platform (id above 2000), whose widget serves the electronic or product
    /// whose types it is given. Each is registered in the platform's container.
    /// </summary>
    public interface IPlatformSystemUi
    {
        long Id { get; }

        string Label { get; }

        /// <summary>
        /// Whether the systems toolbox offers it for an electronic of the type.
        /// </summary>
        bool IsAvailable(ElectronicType electronicType);

        WidgetUi GetUiWidget(WidgetId widgetId, ElectronicType electronicType, ProductType productType);
    }
}
