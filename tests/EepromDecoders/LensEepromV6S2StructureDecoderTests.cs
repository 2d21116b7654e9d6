/*
 * Builds 256-byte version 6.2 lens EEPROM images by writing each field bit by bit where the
 * decoder reads it. Each test then decodes one and compares the header values and
 * temperature-series points, or checks the version test and the cap on series.
 */
using System.Linq;
using System.Text;
using EepromDecodersModule.EepromDecoders;
using Xunit;

namespace OptoProduct.Tests.EepromDecoders
{
    public class LensEepromV6S2StructureDecoderTests
    {
        /// <summary>
        /// The series follow the 276-bit header; with 5 points of 28 bits a series takes 154 bits,
        /// the points start 14 bits into it.
        /// </summary>
        private const int FirstSeriesStart = 276;
        private const int SeriesLength = 154;

        [Fact]
        public void DecodeEeprom_ReadsHeaderAndAnnouncedTemperatureSeries()
        {
            // Only the bytes written below are non-zero, so every other field decodes from zeros.
            var image = CreateImage(6, 2);
            // The serial number takes the 8 bytes from 6 to 13.
            Encoding.ASCII.GetBytes("LENS0001").CopyTo(image, 6);
            SetBits(image, 130, 10, 300);  // Max positive current, across bytes 16 and 17
            SetBits(image, 185, 10, 350);  // Drift Parameter Temperature: 350 / 10 - 10
            SetBits(image, 272, 4, 1);     // Number of series: stored minus one
            // Point 0 of the first series has its focal power at bits 290 to 301 and its current
            // at bits 302 to 317.
            SetPoint(image, FirstSeriesStart, 0, 1000, 1234);
            SetPoint(image, FirstSeriesStart, 4, 1100, 5000);
            // The second series starts at bit 276 + 154 = 430.
            SetPoint(image, FirstSeriesStart + SeriesLength, 0, 2000, 100);
            var decoder = new LensEepromV6S2StructureDecoder();

            Assert.True(decoder.IsSupported(image));
            var structure = decoder.DecodeEeprom(image);

            var header = structure.Header.ToDictionary(value => value.Name, value => value.GetValue());
            Assert.Equal("LENS0001", header["Serial number"]);
            Assert.Equal(300, header["Max positive current"]);
            Assert.Equal(25.0f, header["Drift Parameter Temperature"]);
            Assert.Equal(2, header["Number of series"]);
            Assert.Equal(2, structure.TemperatureSeries.Count);
            // Series points that were never written still count, so each series reports all 5
            // points.
            Assert.All(structure.TemperatureSeries, series => Assert.Equal(5, series.MeasurementSeriesPoints.Count));
            // Traced from the stored values, focal power is (raw - 1000) / 200 and current is raw
            // / 100. Raw 1000 gives 0.0 and raw 1234 gives 12.34 here, 1100 and 5000 give 0.5 and
            // 50.0, and 2000 and 100 give 1.0 and 5.0.
            Assert.Equal(new object[] { 0.0f, 12.34f }, Point(structure, 0, 0));
            Assert.Equal(new object[] { 0.5f, 50.0f }, Point(structure, 0, 4));
            Assert.Equal(new object[] { 5.0f, 1.0f }, Point(structure, 1, 0));
        }

        [Theory]
        [InlineData(6, 1)]
        [InlineData(5, 2)]
        public void IsSupported_RefusesOtherVersions(int version, int subVersion)
        {
            // Each row changes only one of version and sub-version, so the decoder accepts only 6
            // with 2.
            Assert.False(new LensEepromV6S2StructureDecoder().IsSupported(CreateImage(version, subVersion)));
        }

        [Fact]
        public void DecodeEeprom_ReadsAtMostTenSeries()
        {
            var image = CreateImage(6, 2);
            // The 4-bit field at its maximum 15 announces 16 series, which would need 276 + 16 *
            // 154 = 2740 bits, more than the image's 2048, while 10 series end at bit 1816.
            SetBits(image, 272, 4, 15);

            Assert.Equal(10, new LensEepromV6S2StructureDecoder().DecodeEeprom(image).TemperatureSeries.Count);
        }

        private static byte[] CreateImage(int version, int subVersion)
        {
            var image = new byte[256];
            image[1] = (byte)version;
            image[2] = (byte)subVersion;
            return image;
        }

        private static void SetPoint(byte[] image, int seriesStart, int point, int focalPower, int current)
        {
            // Point p of a series has its 12-bit focal power 14 + 28p bits in and its 16-bit
            // current 12 bits later. Point 4, for example, starts 126 bits into the series.
            SetBits(image, seriesStart + 14 + point * 28, 12, focalPower);
            SetBits(image, seriesStart + 26 + point * 28, 16, current);
        }

        /// <summary>
        /// Bit n of the image is bit n % 8 of byte n / 8; a value is stored lowest bit first.
        /// </summary>
        private static void SetBits(byte[] image, int startIndex, int bitLength, int value)
        {
            // The loop only sets bits and never clears them, so a field must be written into
            // zeros. For example, SetBits(image, 272, 4, 1) sets bit 0 of byte 34 and leaves bits
            // 273 to 275 as they were.
            for (var i = 0; i < bitLength; i++)
            {
                if (((value >> i) & 1) == 1)
                {
                    image[(startIndex + i) / 8] |= (byte)(1 << ((startIndex + i) % 8));
                }
            }
        }

        private static object[] Point(LensEepromStructure structure, int series, int point)
        {
            // Gives a point's decoded values in the decoder's order, focal power first, then
            // current.
            return structure.TemperatureSeries[series].MeasurementSeriesPoints[point].Select(value => value.GetValue()).ToArray();
        }
    }
}
