using EepromDecodersModule.Dto;
using System.Collections.Generic;

namespace EepromDecodersModule.EepromDecoders
{
    /// <summary>
    /// One implementation per EEPROM structure version. IsSupported reports whether this decoder
    /// handles the version found in the given bytes.
    /// </summary>
    public interface ILensEepromStructureDecoder
    {
        /// <summary>
        /// Проверка поддерживаемости декодером версии структуры EEPROM
        /// </summary>
        bool IsSupported(byte[] bytes);

        /// <summary>
        /// Декодирование EEROM по версии структуры
        /// </summary>
        LensEepromStructure DecodeEeprom(byte[] bytes);

        /// <summary>
        /// Декодирование только header EEROM
        /// </summary>
        List<EepromValue> DecodeEepromHeader(byte[] bytes);
    }
}
