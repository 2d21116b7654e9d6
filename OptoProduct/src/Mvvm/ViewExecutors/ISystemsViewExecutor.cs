/*
 * The systems toolbox's executor: puts a system's widget on the dashboard, collapses the toolbox,
 * closes all widgets and lists the systems again.
 */
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Dto;
using OptoProduct.Mvvm.Models;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public interface ISystemsViewExecutor : IViewExecutor<SystemsModel>
    {
        void AddNotExistingWidget(SystemState selectedSystem);

        void ToggleSystemsCollapse();

        void CloseAll();

        void Refresh();
    }
}
