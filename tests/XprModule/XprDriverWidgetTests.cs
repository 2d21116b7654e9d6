/*
 * Tests resolve the XPR-Driver widgets' executors and services from the module context of a fresh
 * XprDriverModuleStart. Executors that read the board finish asynchronously, so the tests wait
 * with SpinWait until a model flag or event shows up, bounded by a timeout. The signal generator
 * tests derive sample counts from frequency and the order 14 rate, and check amplitude and phase
 * against worked values.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using OptoProduct.Tests.Platform;
using XprDriver.Mvvm.ViewExecutors;
using XprDriver.Services;
using XprDriverModuleSdk.Device;
using Xunit;

namespace OptoProduct.Tests.XprModule
{
    /// <summary>
    /// The executors and services behind the XPR-Driver widgets, from the module's container, on
    /// the connected development XPR-Driver.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class XprDriverWidgetTests
    {
        [Fact]
        public void TheTemperatureExecutorPutsTheBoardTemperatureIntoItsModelUntilStopped()
        {
            var start = new XprDriverModuleStart();
            var executor = start.ResolveExecutor<ITemperatureSensorViewExecutor>(start.Connect());
            // A concurrent queue is used because the handler enqueues while the test thread checks
            // and counts.
            var temperatures = new ConcurrentQueue<int>();
            executor.OnModelChange += model => temperatures.Enqueue(model.Temperature);

            executor.StartUpdatingModel();
            // This waits up to 5 s for the first model change.
            Assert.True(SpinWait.SpinUntil(() => !temperatures.IsEmpty, 5000));
            executor.StopUpdatingModel();
            // The tick under way ends; a next one would come after the 2 s period.
            Thread.Sleep(500);
            // The count taken after the 500 ms settle must still hold 2 s later, a full period on,
            // which shows no tick ran after StopUpdatingModel.
            var updates = temperatures.Count;
            Thread.Sleep(2000);

            // The first reading is the dummy board's 32.
            Assert.Equal(32, temperatures.First());
            Assert.Equal(updates, temperatures.Count);
        }

        [Fact]
        public void TheEepromReadoutReadsTheWholeImageWithAValidCrcShowsItsFirstPageAndPagesThroughIt()
        {
            var start = new XprDriverModuleStart();
            var electronic = start.Connect();
            var executor = start.ResolveExecutor<IEepromReadoutViewExecutor>(electronic);
            var notifications = new List<string>();
            executor.ShowNotificationEvent += (text, type, time) => notifications.Add(text);

            // Reading 560 rows of 8 bytes covers 4480 bytes, so the last row starts at 559 * 8 =
            // 4472.
            executor.ReadEeprom(0, 560);
            Assert.True(SpinWait.SpinUntil(() => executor.Model.IsRwFinished, 10000));
            // The first page holds 10 rows, indexes 0, 8 up to 72.
            var firstPage = executor.Model.RenderedEepromData.Select(row => row.Index).ToList();
            executor.ChangeVectorValuesRowsPerPage(100);
            // At 100 rows per page, the next page is rows 100 to 199, indexes 800 to 1592.
            executor.EepromDataNextPage();

            Assert.Equal(Enumerable.Range(0, 10).Select(row => row * 8), firstPage);
            Assert.Equal(560, executor.Model.EepromDataNumberOfRows);
            // An empty notification list is what this test takes as a valid CRC.
            Assert.Empty(notifications);
            Assert.Equal(Enumerable.Range(100, 100).Select(row => row * 8), executor.Model.RenderedEepromData.Select(row => row.Index));
            var lastRow = executor.Model.EepromData.Last();
            Assert.Equal(4472, lastRow.Index);
            // The last row's bytes must match the controller's own read of 8 bytes at 4472.
            Assert.Equal(((IXprDriverDeviceController) start.GetController(electronic)).GetEepromBytes(4472, 8), lastRow.Bytes);
        }

        /// <summary>
        /// Start 5000 lies past the image and is cropped to one row at 4472, the last. Start -8 is
        /// cropped to 0, giving rows 0 and 8.
        /// </summary>
        [Theory]
        [InlineData(5000, 1, 4472)]
        [InlineData(-8, 2, 0)]
        public void AReadOutsideTheImageIsCroppedToIt(int startIndex, int numberOfRows, int firstRowIndex)
        {
            var start = new XprDriverModuleStart();
            var executor = start.ResolveExecutor<IEepromReadoutViewExecutor>(start.Connect());

            executor.ReadEeprom(startIndex, numberOfRows);
            Assert.True(SpinWait.SpinUntil(() => executor.Model.IsRwFinished, 10000));

            Assert.Equal(Enumerable.Range(0, numberOfRows).Select(row => firstRowIndex + row * 8), executor.Model.EepromData.Select(row => row.Index));
            // Cropping keeps every row at a full 8 bytes.
            Assert.All(executor.Model.EepromData, row => Assert.Equal(8, row.Bytes.Length));
        }

        /// <summary>
        /// The input system executor's waveform, generated as it generates axis 0 (order 14, 10 kHz),
        /// here with a gain of 2 and an offset of 0.1: one period, held at displacement / SAM.
        /// </summary>
        [Fact]
        public void TheSignalGeneratorMakesOnePeriodOfTheSquareWaveformOfTheGivenValues()
        {
            var service = new XprDriverModuleStart().ContextResolver.Resolve<ISignalGeneratorService>(XprDriverModuleStart.XprDriver);

            // At 50 Hz one period takes 200 samples, matching the count asserted below.
            var waveform = service.GenerateWaveformWithGainOffset(50, 0.45, 2, 2, 100, 100, 0, 2, 0.1, 14);

            Assert.Equal(200, waveform.Axis0Values.Count);
            Assert.Equal(new[] {0.0, 20.0}, new[] {waveform.Axis0Times.First(), waveform.Axis0Times.Last()});
            // The peak is gain times displacement over SAM plus offset: 2 * 0.45 / 2 + 0.1 = 0.55,
            // and the trough is -0.35.
            Assert.Equal(2 * 0.45 / 2 + 0.1, waveform.Axis0Values.Max(), 9);
            Assert.Equal(-2 * 0.45 / 2 + 0.1, waveform.Axis0Values.Min(), 9);
        }

        /// <summary>
        /// At 100 Hz half a period is 50 samples, shorter than the 66 of the transition: the
        /// period is the up and the down transition with no hold between them.
        /// </summary>
        [Fact]
        public void ATransitionLongerThanHalfThePeriodLeavesNoHold()
        {
            var service = new XprDriverModuleStart().ContextResolver.Resolve<ISignalGeneratorService>(XprDriverModuleStart.XprDriver);

            // At 100 Hz a period is 100 samples, half of it 50, shorter than the 66-sample
            // transition. The result is 132 samples, more than one period.
            var waveform = service.GenerateWaveformWithGainOffset(100, 0.45, 2, 2, 100, 100, 0, 1, 0, 14);

            Assert.Equal(2 * 66, waveform.Axis0Values.Count);
        }

        [Fact]
        public void TheEepromStructureHoldsTheBytesItIsGiven()
        {
            var bytes = new byte[] {0x42, 0x02, 0x58, 0x41};

            // The structure's Data holds the given bytes unchanged.
            Assert.Equal(bytes, new XprDriverEepromStructureManager().InitializeStructure(bytes).Data);
        }

        /// <summary>
        /// A 90° phase shifts by a quarter of the 200 samples, 50. A -90° phase gives 150, which is
        /// 200 - 50.
        /// </summary>
        [Theory]
        [InlineData(90, 50)]
        [InlineData(-90, 150)]
        public void ThePhaseOfAxis1RotatesItsWaveformByThatShareOfThePeriod(double phase, int shift)
        {
            var service = new XprDriverModuleStart().ContextResolver.Resolve<ISignalGeneratorService>(XprDriverModuleStart.XprDriver);

            var axis0 = service.GenerateWaveformWithGainOffset(50, 0.45, 2, 2, 100, 100, 0, 1, 0, 14).Axis0Values;
            var axis1 = service.GenerateWaveformWithGainOffset(50, 0.45, 2, 2, 100, 100, phase, 1, 0, 14).Axis0Values;

            // The phased waveform equals the unphased one rotated left by shift samples.
            Assert.Equal(axis0.Skip(shift).Concat(axis0.Take(shift)), axis1);
        }
    }
}
