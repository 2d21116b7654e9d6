using EvmeVo.Dtos;
using LorsaLix.Dtos;

namespace OptoProduct.Utils
{
    public static class OptoProductConstants
    {
        /// <summary>
        /// Stands for the electronic of a widget that needs none (system 3003), so that its widget id
        /// differs from those of the electronics' widgets. It has no type.
        /// </summary>
        public static readonly ElectronicItemState ElectronicNotRequiredWidget =
            new ElectronicItemState(new EntityId(0, string.Empty), new ElectronicProperties(null, null));
    }
}
