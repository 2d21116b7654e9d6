using System.Linq;
using LorsaLix.Dtos;
using OptoProduct.Mvvm.Models;
using OptoProduct.Mvvm.ViewExecutors;
using OptoProduct.Mvvm.ViewModel;
using OptoProduct.Mvvm.Views;
using OptoProduct.Resources.Localization;
using OptoProduct.Services;

namespace OptoProduct.Device.Systems
{
    /// <summary>
    /// The firmware update of an electronic, offered for the types an update utility supports. Its
    /// id is 3000 and above, so its widget serves the electronic alone, whichever product is
    /// selected.
    /// </summary>
    public class UpdateUtilityPlatformSystemUi : AbstractPlatformSystemUi<IUpdateUtilityWidgetViewExecutor, UpdateUtilityWidgetModel, UpdateUtilityWidgetViewModel>
    {
        public override long Id => 3001;

        public override string Label => Localization.UpdateFirmware;

        public override bool IsAvailable(ElectronicType electronicType)
        {
            return ContextResolver.ResolveAll<IUpdateUtility>().Any(utility => utility.IsSupportedRequiredUpdateManager(electronicType.Type));
        }

        protected override object CreateView(UpdateUtilityWidgetViewModel viewModel)
        {
            return new UpdateUtilityWidgetView {DataContext = viewModel};
        }
    }
}
