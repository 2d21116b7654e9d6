using System.Collections.Immutable;
using EvmeVo.Dtos;

namespace OptoProduct.Mvvm.Models
{
    /// <summary>
    /// What the add-electronics dialog shows beside the serial devices its opener hands it.
    /// </summary>
    public class AddElectronicsDialogModel
    {
        public AddElectronicsDialogModel(ImmutableList<EthernetDeviceDetailDto> ethernetDevices, ImmutableList<SetupDetailDto> setups,
            bool isSearchFinished)
        {
            EthernetDevices = ethernetDevices;
            Setups = setups;
            IsSearchFinished = isSearchFinished;
        }

        public ImmutableList<EthernetDeviceDetailDto> EthernetDevices { get; }

        public ImmutableList<SetupDetailDto> Setups { get; }

        public bool IsSearchFinished { get; }
    }
}
