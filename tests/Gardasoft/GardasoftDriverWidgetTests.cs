/*
 * Runs the Gardasoft-Driver widget executors against the development device. Each test builds its
 * own GardasoftDriverModuleStart, connects the device, resolves an executor as a widget would, and
 * checks the executor's model against the device. EEPROM tests go through Read, which starts a
 * read and then polls IsRwFinished because the read finishes in the background. The import and
 * export tests register a ChosenFileImportExportManager in the module's container before resolving
 * the executor, so both file dialogs give one temporary file. The temperature test collects the
 * OnModelChange events of the executor's periodic update.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GardasoftDriverModule.Mvvm.ViewExecutors;
using GardasoftDriverModule.Services;
using GeneralModuleUi.Resources;
using OptoProduct.Tests.Platform;
using Unity;
using Xunit;

namespace OptoProduct.Tests.Gardasoft
{
    /// <summary>
    /// The executors behind the Gardasoft-Driver widgets, from the module's container, on a
    /// connected development Gardasoft-Driver. The Yes/No boxes before clearing and writing are
    /// WPF: the tests go on from where a Yes leads.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class GardasoftDriverWidgetTests
    {
        [Fact]
        public async Task TheConfigurationExecutorShowsTheConfigurationAndAfterAClearTheClearedOne()
        {
            var start = new GardasoftDriverModuleStart();
            var electronic = start.Connect();
            // False gives a widget id with no lens, which is the kind of id the electronic
            // system's widget has.
            var executor = start.ResolveExecutor<IConfigurationViewExecutor>(electronic, false);

            await executor.GetConfiguration();
            // The rows are turned into strings here, so the second read cannot change what the
            // first assert compares.
            var configured = executor.Model.ConfigurationList.Select(row => $"{row.Key}: {row.Value}").ToList();
            // The clear goes to the device controller and not through the executor, so the
            // executor only sees it by reading the configuration again.
            start.GetController(electronic).ClearConfiguration();
            await executor.GetConfiguration();

            Assert.Equal(new[]
            {
                "Channel: 1", "Operation mode: Switched", "Active focal power [dpt]: 2.5", "Idle focal power [dpt]: -1.25",
                "IP address: 127.0.0.1", "Trigger sense: Active", "Analog profile: 0 V: -2 dpt, 10 V: 3 dpt",
                "Waveform: Sine 10 Hz, -1 to 2 dpt", "No EEPROM range: Off", "Cable length: 2 m", "Option flags: 0x00",
                "Lens resonant frequency: 210 Hz", "Step sequence: 4 steps, 50 ms"
            }, configured);
            // After the clear, the operation mode, focal powers, trigger sense, analog profile and
            // step sequence are reset, and the waveform row is gone, so there are twelve rows
            // instead of thirteen. Channel, IP address, cable length, option flags and resonant
            // frequency stay as they were.
            Assert.Equal(new[]
            {
                "Channel: 1", "Operation mode: Continuous", "Active focal power [dpt]: 0", "Idle focal power [dpt]: 0",
                "IP address: 127.0.0.1", "Trigger sense: Idle", "Analog profile: None", "No EEPROM range: Off",
                "Cable length: 2 m", "Option flags: 0x00", "Lens resonant frequency: 210 Hz", "Step sequence: None"
            }, executor.Model.ConfigurationList.Select(row => $"{row.Key}: {row.Value}"));
        }

        [Fact]
        public void TheLensEepromIsReadWholeShowsItsFirstPageIsDecodedAndAWrittenRowIsReadBack()
        {
            var start = new GardasoftDriverModuleStart();
            var electronic = start.Connect();
            var executor = start.ResolveExecutor<IEepromReadWriteViewExecutor>(electronic);

            // Row indices step by 8, so each row holds 8 bytes and the byte count divided by 8
            // gives the row count, 32 here.
            var rows = executor.GetNumberOfBytesInEeprom() / 8;
            Read(executor, rows);
            // RenderedEepromData is the page the view shows, the first 10 rows at indices 0 to 72.
            // It is copied here, before the write and the second read.
            var firstPage = executor.Model.RenderedEepromData.Select(row => row.Index).ToList();
            var decoded = executor.Model.DecodedEeprom;
            // The last row starts at 31 × 8 = 248, the address the controller is read at the end
            // to show the edit reached the device.
            executor.Model.EepromData.Last().Bytes[0] = 0xAB;
            ((EepromReadWriteViewExecutor) executor).WriteNewEepromValuesWithCrc(false);
            // Reading the whole memory again makes the model's last row come from the device
            // instead of from the edit.
            Read(executor, rows);

            Assert.Equal(32, rows);
            Assert.Equal(Enumerable.Range(0, 32).Select(row => row * 8), executor.Model.EepromData.Select(row => row.Index));
            Assert.Equal(Enumerable.Range(0, 10).Select(row => row * 8), firstPage);
            Assert.Equal("LENS1234", decoded.Header.Single(value => value.Name == "Serial number").GetValue());
            var series = Assert.Single(decoded.TemperatureSeries);
            Assert.Equal(new object[] {4.0f, 100.0f}, series.MeasurementSeriesPoints[4].Select(value => value.GetValue()));
            Assert.Equal(0xAB, executor.Model.EepromData.Last().Bytes[0]);
            Assert.Equal(0xAB, start.GetController(electronic).GetEepromBytes(248, 1)[0]);

            // A read of only 4 rows replaces the model's rows and leaves no decoded EEPROM.
            Read(executor, 4);
            Assert.Equal(4, executor.Model.EepromData.Count);
            Assert.Null(executor.Model.DecodedEeprom);
        }

        [Fact]
        public void AnExportedLensEepromImportedAgainRestoresItsRows()
        {
            var start = new GardasoftDriverModuleStart();
            var file = new ChosenFileImportExportManager();
            // This has to come before ResolveExecutor, so the executor resolved from the module's
            // container gets the temporary-file manager.
            start.ModuleContainer.RegisterInstance<IImportExportManager>(file);
            var executor = start.ResolveExecutor<IEepromReadWriteViewExecutor>(start.Connect());
            var notifications = new List<string>();
            executor.ShowNotificationEvent += (text, type, time) => notifications.Add(text);
            Read(executor, executor.GetNumberOfBytesInEeprom() / 8);
            // ToList copies the read rows, so they survive the DeleteRows below.
            var read = executor.Model.EepromData.ToList();
            object shownPage = null;
            // The handler is hooked after the read, so shownPage holds the page from the last
            // model change made by the menu items.
            executor.OnModelChange += model => shownPage = model.RenderedEepromData;

            // Menu item 2 exports and item 1 imports, as the order of the asserted notifications
            // shows. All rows are deleted in between, so the rows after the import can only come
            // from the file.
            executor.ExecuteMenuItem(2);
            executor.DeleteRows(read);
            executor.ExecuteMenuItem(1);

            Assert.Equal(new[] {Localization.ExportSuccess, Localization.ImportSuccess}, notifications);
            // The view is handed the page rebuilt from the imported rows.
            Assert.Same(executor.Model.RenderedEepromData, shownPage);
            // Rows are compared by index and by the hex text of their bytes, so equal contents
            // pass whichever arrays hold them.
            Assert.Equal(read.Select(row => (row.Index, Convert.ToHexString(row.Bytes))),
                executor.Model.EepromData.Select(row => (row.Index, Convert.ToHexString(row.Bytes))));
            Assert.Equal("LENS1234", executor.Model.DecodedEeprom.Header.Single(value => value.Name == "Serial number").GetValue());
            File.Delete(file.Path);
        }

        /// <summary>
        /// A byte that is no hex number makes the parse fail: the import gives nothing, and the rows
        /// stay as read.
        /// </summary>
        [Fact]
        public void AnImportOfAMalformedFileIsRefusedAndKeepsTheRows()
        {
            var start = new GardasoftDriverModuleStart();
            var file = new ChosenFileImportExportManager();
            // Two rows of 8 hex bytes, where the second row begins with zz.
            File.WriteAllText(file.Path, "06 ,02 ,00 ,00 ,00 ,00 ,4C ,45 \nzz ,4E ,53 ,31 ,32 ,33 ,34 ,00 \n");
            start.ModuleContainer.RegisterInstance<IImportExportManager>(file);
            var executor = start.ResolveExecutor<IEepromReadWriteViewExecutor>(start.Connect());
            var notifications = new List<string>();
            executor.ShowNotificationEvent += (text, type, time) => notifications.Add(text);
            Read(executor, 32);
            // The list object itself is kept, so the Same assert below shows the refused import
            // left the model's rows in place.
            var read = executor.Model.EepromData;

            executor.ExecuteMenuItem(1);

            Assert.Equal(new[] {Localization.ImportFailed}, notifications);
            Assert.Same(read, executor.Model.EepromData);
            File.Delete(file.Path);
        }

        [Fact]
        public void TheTemperatureExecutorPutsTheLensTemperatureIntoItsModelUntilStopped()
        {
            var start = new GardasoftDriverModuleStart();
            var executor = start.ResolveExecutor<ITemperatureSensorViewExecutor>(start.Connect());
            var temperatures = new ConcurrentQueue<float>();
            // This is a ConcurrentQueue because model changes come from the executor's periodic
            // update, which may run off the test thread.
            executor.OnModelChange += model => temperatures.Enqueue(model.LensTemperature);

            executor.StartUpdatingModel();
            Assert.True(SpinWait.SpinUntil(() => !temperatures.IsEmpty, 5000));
            executor.StopUpdatingModel();
            // The tick under way ends; a next one would come after the 2 s period.
            Thread.Sleep(500);
            // The count is taken once the tick under way is done. Two more seconds, a full period,
            // with no new entry shows the updates have stopped.
            var updates = temperatures.Count;
            Thread.Sleep(2000);

            // 31.5 is the lens temperature the development device gives.
            Assert.Equal(31.5f, temperatures.First());
            Assert.Equal(updates, temperatures.Count);
        }

        private static void Read(IEepromReadWriteViewExecutor executor, int rows)
        {
            // Reads rows from the start of the memory. The read finishes in the background, so the
            // helper polls IsRwFinished for up to 10 s and fails the test if it stays false.
            executor.ReadEeprom(0, rows);
            Assert.True(SpinWait.SpinUntil(() => executor.Model.IsRwFinished, 10000));
        }

        /// <summary>
        /// The file the user would choose in the open and save dialogs (WPF): one temporary file.
        /// </summary>
        private class ChosenFileImportExportManager : ImportExportManager
        {
            /// <summary>
            /// GetTempFileName creates an empty file once per instance. Both dialogs return this
            /// one path, so an export and a later import meet in the same file.
            /// </summary>
            public string Path { get; } = System.IO.Path.GetTempFileName();

            protected override string HandleFilePath(string fileExtension, string fileFilter) => Path;

            protected override string HandleSaveFilePath(string fileName, string fileExtension, string fileFilter) => Path;
        }
    }
}
