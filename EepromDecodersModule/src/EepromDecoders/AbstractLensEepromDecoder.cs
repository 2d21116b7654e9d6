using EepromDecodersModule.Dto;
using System.Collections.Generic;

namespace EepromDecodersModule.EepromDecoders
{
    /// <summary>
    /// Base of the lens decoders. Every lens layout stores its version in byte 1 and its
    /// sub-version in byte 2, after the version CRC, so IsSupported can read them before the
    /// layout is known.
    /// </summary>
    public abstract class AbstractLensEepromDecoder : AbstractEepromDecoder, ILensEepromStructureDecoder
    {
        /// <summary>
        /// Shared by all decoders; IsSupported decodes into these instances.
        /// </summary>
        public static readonly EepromValue Version = new EepromValue("Version", 8, 8, EValueType.Uint16, value => value);

        public static readonly EepromValue SubVersion = new EepromValue("Sub-version", 16, 8, EValueType.Uint16, value => value);

        protected AbstractLensEepromDecoder(bool littleEndian) : base(littleEndian)
        {
        }

        public abstract bool IsSupported(byte[] bytes);

        public abstract LensEepromStructure DecodeEeprom(byte[] bytes);

        public abstract List<EepromValue> DecodeEepromHeader(byte[] bytes);
    }
}
