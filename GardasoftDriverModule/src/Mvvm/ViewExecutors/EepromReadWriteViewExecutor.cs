/*
 * Connects the shared lens EEPROM read/write view to this driver. GetEepromBytes and
 * SetEepromBytes forward a start index with a length, or a start index with bytes, to the device
 * controller for the widget's electronic id. Nothing is cached here. Reparsing, locking and
 * unlocking are empty, so this executor adds no step around reads and writes.
 */
namespace GardasoftDriverModule.Mvvm.ViewExecutors
{
    using GardasoftDriverModule.Holders;
    using GardasoftDriverModule.Mvvm.Models;
    using GardasoftDriverModule.Resources;
    using GardasoftDriverModule.Services;

    using GeneralLensesModule.Mvvm.ViewExecutors;

    using GeneralModuleUi.Mvvm.Module.Model;

    using Unity;
    using System.Collections.ObjectModel;
    using GeneralModuleUi.Dto;

    public class EepromReadWriteViewExecutor
        : AbstractLensEepromReadWriteViewExecutor<EepromReadWriteModel, IImportExportManager>,
          IEepromReadWriteViewExecutor
    {
        [Dependency]
        public IGardasoftDriverDeviceControllerHolder ProductControllersHolder { private get; set; }

        public override void PostConstructor()
        {
            // Menu ids 1 and 2 are the import and export actions handled by the base class. Pages
            // are of 10 rows, the smallest page size the view offers, so that a read shows its
            // first page at once.
            Model = new EepromReadWriteModel(
                new[]
                    {
                        new ActionButtonContextMenuItem(Localization.Import, 1),
                        new ActionButtonContextMenuItem(Localization.Export, 2)
                    },
                new ObservableCollection<EepromDataRow>(),
                new ObservableCollection<EepromDataRow>(),
                false,
                true,
                0,
                10,
                0);
        }

        public EepromReadWriteViewExecutor()
            : base(104)
        {
        }

        /// <summary>
        /// The controller is looked up again on every call, and the result comes straight from the
        /// device.
        /// </summary>
        protected override byte[] GetEepromBytes(int currentIndex, int length)
        {
            return ProductControllersHolder.GetController(WidgetId.ElectronicId)
                .GetEepromBytes(currentIndex, length);
        }

        protected override void SetEepromBytes(int index, byte[] bytes)
        {
            ProductControllersHolder.GetController(WidgetId.ElectronicId).SetEepromBytes(index, bytes);
        }

        /// <summary>
        /// This is a no-op, because this executor holds no parsed form of the EEPROM that would
        /// need rebuilding.
        /// </summary>
        protected override void ReparseEeprom()
        {
        }

        /// <summary>
        /// Lock and unlock are no-ops, so this executor never blocks writing.
        /// </summary>
        public override void LockEepromWriting()
        {
        }

        public override void UnlockEepromWriting()
        {
        }
    }
}
