/*
 * What the electronics toolbox's view model calls: add through a dialog, or select, remove,
 * reconnect or rename an electronic, which may be null.
 */
using EvmeVo.Dtos;
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Redux.State;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public interface IElectronicsViewExecutor : IViewExecutor<ElectronicsState>
    {
        void AddElectronics();

        void Select(ElectronicItemState electronic);

        void Remove(ElectronicItemState electronic);

        void Reconnect(ElectronicItemState electronic);

        void Rename(ElectronicItemState electronic);
    }
}
