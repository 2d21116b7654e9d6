/*
 * Reads and writes one widget's mirror EEPROM through the controller for WidgetId.ElectronicId,
 * and validates the data with EepromStructureManager. A write first lays the model's rows over a
 * fresh read of the whole device image and builds a structure from the result. Only a non-null
 * structure lets WriteValues run, after which the CRC is updated if requested. After a write,
 * GetEepromDataWithUpdatedCrcAfterWrite rereads the first row from the device into the model.
 * PostConstructor must run before any method that uses Model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GeneralModuleUi.Dto;
using MrE2ModuleSdk.Device;
using LorsaLix.Device;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GeneralModuleUi.Redux;
using GeneralModuleUi.Services;
using Microsoft.Win32;
using MrE2Module.Device;
using MrE2Module.Mvvm.Models;
using MrE2Module.Redux.Actions;
using MrE2Module.Resources.Localization;
using MrE2Module.Services;
using LorsaLix.Dtos;
using Unity.Interception.Utilities;

namespace MrE2Module.Mvvm.ViewExecutors
{
    public class MirrorEepromReadWriteViewExecutor :
        AbstractEepromReadWriteViewExecutor<MirrorEepromReadWriteModel>,
        IMirrorEepromReadWriteViewExecutor
    {
        public MirrorEepromReadWriteViewExecutor() : base(1024)
        {
        }

        public override void PostConstructor()
        {
            Model = new MirrorEepromReadWriteModel(new[]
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

        protected override void SetEepromBytes(int index, byte[] bytes)
        {
            ProductControllersHolder.GetController(WidgetId.ElectronicId)
                .SetMirrorEepromBytes(index, bytes);
        }

        protected override void ReparseEeprom()
        {
            // Asks the controller to reparse the mirror EEPROM; the board executor's version of
            // this method does nothing.
            ProductControllersHolder.GetController(WidgetId.ElectronicId).ReparseMirrorEeprom();
        }

        public override void ToggleSettingsVisible()
        {
            Dispatch(new MirrorEepromToggleSettingsAction(WidgetId));
        }

        protected override void DispatchChangeEepromDataAction(List<EepromDataRow> eepromData)
        {
            // The list is copied into a new ObservableCollection for the action, while the row
            // objects remain shared.
            Dispatch(new ChangeMirrorEepromDataFileAction(WidgetId, new ObservableCollection<EepromDataRow>(eepromData)));
        }

        public override bool IsEepromCrcValid(List<EepromDataRow> eepromData)
        {
            // Joins the bytes of the non-null rows in list order and ignores Index; for example,
            // rows of 2 and 3 bytes give one 5-byte array.
            var eepromBytes = eepromData
                .Where(data => data?.Bytes != null)
                .SelectMany(dataRow => dataRow.Bytes)
                .ToArray();

            var eepromStructre = EepromStructureManager.InitializeStructure(eepromBytes);

            return EepromStructureManager.CheckEepromCrc(eepromStructre);
        }

        public override List<EepromDataRow> GetEepromDataWithUpdatedCrcAfterWrite()
        {
            var firstEeepromDataRow = Model.EepromData.FirstOrDefault();
            // With no rows there is nothing to refresh, so an empty list is returned.
            if (firstEeepromDataRow == null)
            {
                return Model.EepromData.ToList();
            }

            // Reads EepromRowLength bytes from the device at the first row's Index and copies them
            // over the start of that row's own Bytes, changing the model row in place. That Bytes
            // array must be at least as long as the bytes read.
            var eepromCrc = GetEepromBytes(firstEeepromDataRow.Index, EepromRowLength);
            Array.Copy(eepromCrc, Model.EepromData.First().Bytes, eepromCrc.Length);

            return Model.EepromData.ToList();
        }

        public override void LockEepromWriting()
        {
            ProductControllersHolder.GetController(WidgetId.ElectronicId).LockMirrorEepromWriting();
        }

        public override void UnlockEepromWriting()
        {
            ProductControllersHolder.GetController(WidgetId.ElectronicId).UnlockMirrorEepromWriting();
        }

        public override void WriteNewEepromValuesWithCrc(bool isCrcUpdate)
        {
            var eepromStructure = CheckEepromStructure(Model.EepromData);
            // A null structure is treated as a structure violation: nothing is written and a
            // warning is shown.
            if (eepromStructure != null)
            {
                WriteValues();

                if (isCrcUpdate)
                {
                    UpdateEepromCrc(eepromStructure);
                }
            }
            else
            {
                ShowNotification(Localization.EepromStructureViolation, ENotificationType.Warning, 5000);
            }
        }

        private IEepromStructure CheckEepromStructure(ObservableCollection<EepromDataRow> modelEepromData)
        {
            // The first argument is MaxEepromIndex divided by EepromRowLength, since sizeof(byte)
            // is 1; for example, 256 / (16 * 1) = 16. Null rows are dropped and the rest are
            // flattened into one device image.
            var eepromData = GetEepromRow(MaxEepromIndex / (EepromRowLength * sizeof(byte)), 0)
                .Where(data => data != null)
                .SelectMany(data => data.Bytes).ToArray();

            // Each model row's bytes overwrite the image with its Index used as a byte offset; for
            // example, a 16-byte row with Index 32 replaces bytes 32 to 47. A row that reaches
            // past the end of the image makes Array.Copy throw.
            modelEepromData.ForEach(eepromRow =>
                Array.Copy(eepromRow.Bytes, 0, eepromData, eepromRow.Index, eepromRow.Bytes.Length));

            return EepromStructureManager.InitializeStructure(eepromData);
        }

        protected override void UpdateEepromCrc(IEepromStructure eepromStructure)
        {
            var controller = ProductControllersHolder.GetController(WidgetId.ElectronicId);
            // The manager is handed the controller and returns nothing, so the CRC update happens
            // inside the manager.
            EepromStructureManager.UpdateEepromCrc(controller, eepromStructure);
        }

        protected override byte[] GetEepromBytes(int currentIndex, int length)
        {
            return ProductControllersHolder.GetController(WidgetId.ElectronicId)
                .GetMirrorEepromBytes(currentIndex, length);
        }
    }
}
