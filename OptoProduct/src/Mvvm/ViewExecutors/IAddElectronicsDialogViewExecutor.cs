/*
 * The add-electronics dialog's executor: asynchronous searches for Ethernet devices and for setups
 * among given serial devices, and a search-finished flag.
 */
using System.Collections.Immutable;
using System.Threading.Tasks;
using EvmeVo.Dtos;
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Mvvm.Models;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public interface IAddElectronicsDialogViewExecutor : IViewExecutor<AddElectronicsDialogModel>
    {
        Task SearchEthernetDevices();

        Task SearchSetups(ImmutableList<DeviceDetailDto> comportDevices);

        void SearchFinished(bool finished);
    }
}
