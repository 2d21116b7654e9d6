/*
 * Pairs a check on raw EEPROM bytes, IsSupported, with DecodeEeprom, which turns them into an
 * XprEepromStructure.
 */
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralXprActuatorsModule.Dtos;

namespace GeneralXprActuatorsModule.Services.EepromDecoders
{
    public interface IXprEepromStructureDecoder
    {
        bool IsSupported(byte[] bytes);
        XprEepromStructure DecodeEeprom(byte[] bytes);
    }
}
