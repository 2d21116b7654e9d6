/*
 * Operations a view calls on an EEPROM read/write executor: reading a range of rows, writing with
 * an optional CRC update, inserting and deleting rows, toggling settings and paging.
 */
using System.Collections.Generic;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm;
using GeneralModuleUi.Mvvm.Module;

namespace GeneralModuleUi.Mvvm.Module.ViewExecutor
{
    public interface IGeneralEepromReadWriteViewExecutor<TModel> : IWidgetViewExecutor<TModel>
    {
        void WriteEeprom(bool isCrcUpdate);
        void DeleteRows(List<EepromDataRow> deleteRows);
        void InsertRow(EepromDataRow selectedRow);
        void ToggleSettingsVisible();
        void ReadEeprom(int startIndex, int numberOfRows);
        void ChangeVectorValuesRowsPerPage(int eepromDataRowsPerPage);
        void EepromDataNextPage();
        void EepromDataPreviousPage();
    }
}
