/*
 * Reads and writes one widget's board EEPROM; every device call goes to the controller that
 * ProductControllersHolder returns for WidgetId.ElectronicId. It has no structure or CRC step:
 * IsEepromCrcValid always returns true, ReparseEeprom and UpdateEepromCrc do nothing, and a write
 * with or without a CRC update is a plain WriteValues. PostConstructor must run before any method
 * that reads Model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GeneralModuleUi.Dto;
using MrE2ModuleSdk.Device;
using LorsaLix.Device;
using GeneralModuleUi.Mvvm;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GeneralModuleUi.Redux;
using GeneralModuleUi.Services;
using MrE2Module.Device;
using MrE2Module.Mvvm.Models;
using MrE2Module.Redux.Actions;
using MrE2Module.Resources.Localization;
using MrE2Module.Services;

namespace MrE2Module.Mvvm.ViewExecutors
{
    public class BoardEepromReadWriteViewExecutor : AbstractEepromReadWriteViewExecutor<BoardEepromReadWriteModel>,
        IBoardEepromReadWriteViewExecutor
    {
        public BoardEepromReadWriteViewExecutor() : base(128)
        {
        }

        public override void PostConstructor()
        {
            // Starts with two empty row collections, and with Import and Export menu items
            // carrying ids 1 and 2.
            Model = new BoardEepromReadWriteModel(new[]
                {
                    new ActionButtonContextMenuItem(Localization.ImportFile, 1),
                    new ActionButtonContextMenuItem(Localization.ExportFile, 2)
                },
                new ObservableCollection<EepromDataRow>(),
                new ObservableCollection<EepromDataRow>(),
                false,
                true,
                0,
                // Pages of 10 rows, the smallest page size the view offers, so that a read shows
                // its first page at once.
                10,
                0);
        }

        /// <summary>
        /// Writes the bytes at index to the board EEPROM of this widget's electronics.
        /// </summary>
        protected override void SetEepromBytes(int index, byte[] bytes)
        {
            ProductControllersHolder.GetController(WidgetId.ElectronicId)
                .SetBoardEepromBytes(index, bytes);
        }

        /// <summary>
        /// Has no effect for the board EEPROM.
        /// </summary>
        protected override void ReparseEeprom()
        {
        }

        public override void ToggleSettingsVisible()
        {
            Dispatch(new BoardEepromToggleSettingsAction(WidgetId));
        }

        protected override void DispatchChangeEepromDataAction(List<EepromDataRow> eepromData)
        {
            // The list is copied into a new ObservableCollection, so later changes to the caller's
            // list do not reach the dispatched action; the row objects themselves are still
            // shared.
            Dispatch(new ChangeBoardEepromDataFileAction(WidgetId, new ObservableCollection<EepromDataRow>(eepromData)));
        }

        public override bool IsEepromCrcValid(List<EepromDataRow> eepromData)
        {
            return true;
        }

        public override List<EepromDataRow> GetEepromDataWithUpdatedCrcAfterWrite()
        {
            // Nothing is read back from the device: this returns a new list holding the same row
            // objects already in the model.
            return Model.EepromData.ToList();
        }

        public override void LockEepromWriting()
        {
            ProductControllersHolder.GetController(WidgetId.ElectronicId).LockBoardEepromWriting();
        }

        public override void UnlockEepromWriting()
        {
            ProductControllersHolder.GetController(WidgetId.ElectronicId).UnlockBoardEepromWriting();
        }

        public override void WriteNewEepromValuesWithCrc(bool isCrcUpdate)
        {
            // isCrcUpdate is ignored, and the rows are written exactly as they are.
            WriteValues();
        }

        protected override void UpdateEepromCrc(IEepromStructure eepromStructure)
        {
        }

        protected override byte[] GetEepromBytes(int currentIndex, int length)
        {
            return ProductControllersHolder.GetController(WidgetId.ElectronicId)
                .GetBoardEepromBytes(currentIndex, length);
        }
    }
}
