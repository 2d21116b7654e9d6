/*
 * Offers the device controller through an int-port, array-based surface in which each public
 * member passes its arguments to one private IMrE2ForMr15Dash30DeviceController and returns that
 * controller's result unchanged. Only two members do extra work: Connect turns the port number
 * into a ComPort, and the arbitrary-vector read copies the returned list into a float array.
 * Beyond the inner controller, the wrapper holds no state of its own and adds no checks, retries
 * or call ordering. Any rule about which call must come first is therefore up to the inner
 * controller. Per-axis members take an EAxis and pass it through as given to select the axis.
 */
using System.Collections.Generic;
using GeneralModuleCore.Dtos;
using MrE2ModuleSdk.Dto;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace MrE2ModuleSdk.Device
{
    public class MrE2ForMr15Dash30SdkComDeviceController : IMrE2ForMr15Dash30SdkComDeviceController
    {
        /// <summary>
        /// Created once when the wrapper is constructed, with both constructor arguments null, and
        /// never replaced. So Connect, Reconnect, Disconnect and every read or write on one wrapper
        /// reach the same inner controller, while two wrappers get two separate inner controllers.
        /// </summary>
        private readonly IMrE2ForMr15Dash30DeviceController _controller = new MrE2ForMr15Dash30DeviceController(null, null);
        /// <summary>
        /// Wraps the plain port number in a ComPort and returns the inner success flag as is; for
        /// example, Connect(3) passes new ComPort(3). The number is not range-checked here, so any
        /// int, including zero or a negative value, reaches ComPort.
        /// </summary>
        public bool Connect(int port)
        {
            return _controller.Connect(new ComPort(port));
        }

        /// <summary>
        /// Returns nothing and records nothing here, so a later IsConnected reports whatever the
        /// inner controller reports.
        /// </summary>
        public void Disconnect()
        {

            _controller.Disconnect();
        }

        /// <summary>
        /// Returns the inner controller's bool unchanged and does not touch the wrapper's field
        /// afterwards.
        /// </summary>
        public bool GoToDfuMode()
        {
            return _controller.GoToDfuMode();
        }

        /// <summary>
        /// The two mode changes return the inner success flag; nothing here remembers which mode
        /// was last chosen.
        /// </summary>
        public bool ChangeModeToPro()
        {
            return _controller.ChangeModeToPro();
        }

        public bool ChangeModeToSimple()
        {
            return _controller.ChangeModeToSimple();
        }

        /// <summary>
        /// Asks the inner controller on every call instead of caching, so the answer follows its
        /// current view after Connect, Disconnect or Reconnect.
        /// </summary>
        public bool IsConnected()
        {
            return _controller.IsConnected();
        }

        /// <summary>
        /// Takes no port, because the wrapper never stores the number given to Connect; any earlier
        /// port is known only to the inner controller.
        /// </summary>
        public bool Reconnect()
        {
            return _controller.Reconnect();
        }


        /// <summary>
        /// Both serial numbers come back as strings straight from the inner controller, with no
        /// formatting or null handling here.
        /// </summary>
        public string GetElectronicSerialNumber()
        {
            return _controller.GetElectronicSerialNumber();
        }

        public string GetProductSerialNumber()
        {
            return _controller.GetProductSerialNumber();
        }

        /// <summary>
        /// Reads length bytes starting at index; neither value is checked here, so bounds are left
        /// to the inner controller, and the Board variant below takes the same index and length
        /// pair.
        /// </summary>
        public byte[] GetMirrorEepromBytes(int index, int length)
        {
            return _controller.GetMirrorEepromBytes(index,length);
        }

        public byte[] GetBoardEepromBytes(int index, int length)
        {
            return _controller.GetBoardEepromBytes(index, length);
        }

        /// <summary>
        /// Writes the given bytes starting at index with no length check here; the eeprom write
        /// lock is handled by separate Lock and Unlock calls that also go straight through.
        /// </summary>
        public void SetMirrorEepromBytes(int index, byte[] bytes)
        {
            _controller.SetMirrorEepromBytes(index,bytes);
        }

        public void SetBoardEepromBytes(int index, byte[] bytes)
        {
            _controller.SetBoardEepromBytes(index, bytes);
        }


        /// <summary>
        /// Returns the inner array as is; its element type is the interface that the Errors classes
        /// implement, each of which pairs a severity with a single-bit code.
        /// </summary>
        public IDeviceErrorState[] GetDeviceStatus()
        {
            return _controller.GetDeviceStatus();
        }

        /// <summary>
        /// Keeps no local flag copy, so a later GetDeviceStatus reflects only what the inner
        /// controller reports after the reset.
        /// </summary>
        public void ResetErrorFlags()
        {
            _controller.ResetErrorFlags();
        }


        /// <summary>
        /// The firmware getters from here to GetBoardFirmwareBuildVersion each return one value
        /// directly: the type as a char and the others as int, and nothing here combines them into
        /// a version string.
        /// </summary>
        public int GetBoardFirmwareId()
        {
            return _controller.GetBoardFirmwareId();
        }

        public int GetBoardFirmwareBranch()
        {
            return _controller.GetBoardFirmwareBranch();
        }

        public char GetBoardFirmwareType()
        {
            return _controller.GetBoardFirmwareType();
        }

        public int GetBoardFirmwareMajorVersion()
        {
            return _controller.GetBoardFirmwareMajorVersion();
        }

        public int GetBoardFirmwareMinorVersion()
        {
            return _controller.GetBoardFirmwareMinorVersion();
        }

        public int GetBoardFirmwareRevisionVersion()
        {
            return _controller.GetBoardFirmwareRevisionVersion();
        }

        public int GetBoardFirmwareBuildVersion()
        {
            return _controller.GetBoardFirmwareBuildVersion();
        }

        /// <summary>
        /// The eeprom version, part configuration, current and temperature calibration getters that
        /// follow are plain int pass-throughs with no unit conversion in this wrapper.
        /// </summary>
        public int GetEepromVersion()
        {
            return _controller.GetEepromVersion();
        }

        public int GetEepromSubVersion()
        {
            return _controller.GetEepromSubVersion();
        }

        public int GetPartConfiguration()
        {
            return _controller.GetPartConfiguration();
        }

        public int GetPartConfigurationVersion()
        {
            return _controller.GetPartConfigurationVersion();
        }

        public int GetMaxPositiveCurrent()
        {
            return _controller.GetMaxPositiveCurrent();
        }

        public int GetMaxNegativeCurrent()
        {
            return _controller.GetMaxNegativeCurrent();
        }

        public int GetTemperatureOffsetA()
        {
            return _controller.GetTemperatureOffsetA();
        }

        public int GetTemperatureGradientA()
        {
            return _controller.GetTemperatureGradientA();
        }

        public int GetTemperatureOffsetB()
        {
            return _controller.GetTemperatureOffsetB();
        }

        public int GetTemperatureGradientB()
        {
            return _controller.GetTemperatureGradientB();
        }


        /// <summary>
        /// The input signal writers take one float per axis and pass it through without clamping;
        /// each matching Read method below returns the inner float for the same axis.
        /// </summary>
        public void WriteInputSignalCurrent(EAxis axis, float value)
        {
            _controller.WriteInputSignalCurrent(axis,value);
        }

        public void WriteInputSignalOpticalFeedback(EAxis axis, float value)
        {
            _controller.WriteInputSignalOpticalFeedback(axis, value);
        }

        public void WriteInputSignalAngle(EAxis axis, float value)
        {
            _controller.WriteInputSignalAngle(axis, value);
        }


        public float ReadInputSignalCurrent(EAxis axis)
        {
            return _controller.ReadInputSignalCurrent(axis);
        }

        public float ReadInputSignalAngle(EAxis axis)
        {
            return _controller.ReadInputSignalAngle(axis);
        }

        public float ReadInputSignalOpticalFeedback(EAxis axis)
        {
            return _controller.ReadInputSignalOpticalFeedback(axis);
        }


        /// <summary>
        /// Signal generator parameters are exchanged one at a time by these members, or all at once
        /// through the SignalGeneratorValuesDto pair further down.
        /// </summary>
        public float ReadInputSignalSignalGeneratorAmplitude(EAxis axis)
        {
            return _controller.ReadInputSignalSignalGeneratorAmplitude(axis);
        }


        public float ReadInputSignalSignalGeneratorFrequency(EAxis axis)
        {
            return _controller.ReadInputSignalSignalGeneratorFrequency(axis);
        }

        public float ReadInputSignalSignalGeneratorOffset(EAxis axis)
        {
            return _controller.ReadInputSignalSignalGeneratorOffset(axis);
        }

        public float ReadInputSignalSignalGeneratorPhaseDelay(EAxis axis)
        {
            return _controller.ReadInputSignalSignalGeneratorPhaseDelay(axis);
        }

        /// <summary>
        /// Shape, like unit below, is an int code rather than an enum, so its valid values are
        /// defined by the inner controller.
        /// </summary>
        public int ReadInputSignalSignalGeneratorShape(EAxis axis)
        {
            return _controller.ReadInputSignalSignalGeneratorShape(axis);
        }

        /// <summary>
        /// The running flag is written and read per axis; the wrapper itself neither starts nor
        /// stops anything.
        /// </summary>
        public void WriteInputSignalSignalGeneratorRunning(EAxis axis, bool isRunning)
        {
            _controller.WriteInputSignalSignalGeneratorRunning(axis, isRunning);
        }

        public bool ReadInputSignalSignalGeneratorRunning(EAxis axis)
        {
            return _controller.ReadInputSignalSignalGeneratorRunning(axis);
        }

        public void WriteInputSignalSignalGeneratorShape(EAxis axis, int value)
        {
            _controller.WriteInputSignalSignalGeneratorShape(axis,value);
        }

        public void WriteInputSignalSignalGeneratorAmplitude(EAxis axis, float value)
        {
            _controller.WriteInputSignalSignalGeneratorAmplitude(axis, value);
        }

        public void WriteInputSignalSignalGeneratorFrequency(EAxis axis, float value)
        {
            _controller.WriteInputSignalSignalGeneratorFrequency(axis, value);
        }

        public void WriteInputSignalSignalGeneratorOffset(EAxis axis, float offset)
        {
            _controller.WriteInputSignalSignalGeneratorOffset(axis, offset);
        }

        public void WriteInputSignalSignalGeneratorPhaseDelay(EAxis axis, float phaseDelay)
        {
            _controller.WriteInputSignalSignalGeneratorPhaseDelay(axis, phaseDelay);
        }

        public void WriteInputSignalSignalGeneratorUnit(EAxis axis, int unit)
        {
           _controller.WriteInputSignalSignalGeneratorUnit(axis, unit);
        }

        public int ReadInputSignalSignalGeneratorUnit(EAxis axis)
        {
            return _controller.ReadInputSignalSignalGeneratorUnit(axis);
        }


        /// <summary>
        /// Offset and scale are written separately as one float each per axis; no combined update
        /// is offered here.
        /// </summary>
        public void WriteInputConditioningOffsetAndScaleOffset(EAxis axis, float offset)
        {
            _controller.WriteInputConditioningOffsetAndScaleOffset(axis, offset);
        }

        public void WriteInputConditioningOffsetAndScaleScale(EAxis axis, float scale)
        {
            _controller.WriteInputConditioningOffsetAndScaleScale(axis, scale);
        }

        public float ReadInputConditioningOffsetAndScaleOffset(EAxis axis)
        {
            return _controller.ReadInputConditioningOffsetAndScaleOffset(axis);
        }
        public float ReadInputConditioningOffsetAndScaleScale(EAxis axis)
        {
            return _controller.ReadInputConditioningOffsetAndScaleScale(axis);
        }

        /// <summary>
        /// Selects the input stage per axis through the EmrE2InputStageSystems enum, the same type
        /// that ReadActiveInputStageSystem returns.
        /// </summary>
        public void ChangeActiveInputStageSystem(EAxis axis, EmrE2InputStageSystems inputStageSystem)
        {
            _controller.ChangeActiveInputStageSystem(axis, inputStageSystem);
        }

        public EmrE2InputStageSystems ReadActiveInputStageSystem(EAxis axis)
        {
            return _controller.ReadActiveInputStageSystem(axis);
        }

        public EMrE2ControlModeSystems ReadActiveControlModeStageSystem(EAxis axis)
        {
            return _controller.ReadActiveControlModeStageSystem(axis);
        }

        /// <summary>
        /// Unlike the other per-axis members, this one takes the mode first and the axis second and
        /// forwards them in that order. Callers should not swap them to match the Read method
        /// above.
        /// </summary>
        public void ChangeActiveControlModeStageSystem(EMrE2ControlModeSystems mrE2ControlModeSystem, EAxis axis)
        {
            _controller.ChangeActiveControlModeStageSystem(mrE2ControlModeSystem,axis);
        }

        /// <summary>
        /// Sends all generator values for one axis as a single DTO, with the DTO first and the axis
        /// second; the wrapper does not inspect its fields.
        /// </summary>
        public void WriteInputSignalSignalGenerator(SignalGeneratorValuesDto singleAxis, EAxis axis)
        {
            _controller.WriteInputSignalSignalGenerator(singleAxis, axis);
        }

        /// <summary>
        /// Returns the DTO built by the inner controller for the axis, unchanged.
        /// </summary>
        public SignalGeneratorValuesDto ReadInputSignalSignalGenerator(EAxis axis)
        {
            return _controller.ReadInputSignalSignalGenerator(axis);
        }

        /// <summary>
        /// Implemented explicitly, so it can only be called through an
        /// IMrE2ForMr15Dash30SdkComDeviceController reference, not through a variable typed as this
        /// class. It turns the inner IList into a new float array.
        /// </summary>
        float[] IMrE2ForMr15Dash30SdkComDeviceController.ReadArbitraryVectorValues(EAxis axis)
        {
            IList<float> values = _controller.ReadArbitraryVectorValues(axis);
            // Sized from the list count so every element fits; an empty list gives a zero-length
            // array.
            var floats = new float[values.Count];
            // Copies in index order, so floats[i] equals values[i]; a list of 0.5, 1.0 and 1.5
            // becomes the array {0.5f, 1.0f, 1.5f}.
            for (var i = 0; i < values.Count; i++)
            {
                floats[i] = values[i];
            }
            return floats;
        }

        /// <summary>
        /// startIndex defaults to 0 when left out and is forwarded with the array unchanged; it is
        /// not checked against the array length here.
        /// </summary>
        public void WriteArbitraryVectorValues(EAxis axis, float[] values, int startIndex = 0)
        {
            _controller.WriteArbitraryVectorValues(axis, values, startIndex);
        }

        public void WriteInputSignalArbitraryVectorRunning(EAxis axis, bool running)
        {
            _controller.WriteInputSignalArbitraryVectorRunning(axis, running);
        }

        public bool ReadInputSignalArbitraryVectorRunning(EAxis axis)
        {
            return _controller.ReadInputSignalArbitraryVectorRunning(axis);
        }

        /// <summary>
        /// The sample frequency setter does not compare the value with the minimum and maximum that
        /// the two getters below report.
        /// </summary>
        public void WriteInputSignalArbitraryVectorSampleFrequency(EAxis axis, float value)
        {
            _controller.WriteInputSignalArbitraryVectorSampleFrequency(axis, value);
        }

        public float ReadInputSignalArbitraryVectorMinimumSampleFrequency(EAxis axis)
        {
            return _controller.ReadInputSignalArbitraryVectorMinimumSampleFrequency(axis);
        }

        public float ReadInputSignalArbitraryVectorMaximumSampleFrequency(EAxis axis)
        {
            return _controller.ReadInputSignalArbitraryVectorMaximumSampleFrequency(axis);
        }

        /// <summary>
        /// The unit is an int option code passed through as given, matching the int returned by
        /// ReadInputSignalArbitraryVectorUnit.
        /// </summary>
        public void WriteInputSignalArbitraryVectorUnit(EAxis axis, int selectedOption)
        {
            _controller.WriteInputSignalArbitraryVectorUnit(axis, selectedOption);
        }

        public int ReadInputSignalArbitraryVectorUnit(EAxis axis)
        {
            return _controller.ReadInputSignalArbitraryVectorUnit(axis);
        }

        public float ReadInputSignalArbitraryVectorSampleFrequency(EAxis axis)
        {
            return _controller.ReadInputSignalArbitraryVectorSampleFrequency(axis);
        }


        /// <summary>
        /// Takes no arguments and returns nothing, so the wrapper gives the caller no success
        /// signal of its own.
        /// </summary>
        public void SaveVpuMemoryPersistence()
        {
            _controller.SaveVpuMemoryPersistence();
        }

        /// <summary>
        /// The current limit, optical feedback, angle and actual current members that follow are
        /// per-axis floats read or written with no conversion here.
        /// </summary>
        public float ReadLinearOutputStageCurrentLimit(EAxis axis)
        {
            return _controller.ReadLinearOutputStageCurrentLimit(axis);
        }

        public void WriteLinearOutputStageCurrentLimit(EAxis axis, float value)
        {
            _controller.WriteLinearOutputStageCurrentLimit(axis, value);
        }

        public float ReadActualOutputOpticalFeedback(EAxis axis)
        {
            return _controller.ReadActualOutputOpticalFeedback(axis);
        }

        public float ReadActualOutputAngle(EAxis axis)
        {
            return _controller.ReadActualOutputAngle(axis);
        }

        public float ReadLinearOutputStageActualCurrent(EAxis axis)
        {
            return _controller.ReadLinearOutputStageActualCurrent(axis);
        }

        /// <summary>
        /// The temperature thresholds and readings use int values for both the electronic and the
        /// device sensor, passed through unchanged.
        /// </summary>
        public void WriteTemperatureElectronicThreshold(int temperatureThreshold)
        {
            _controller.WriteTemperatureElectronicThreshold(temperatureThreshold);
        }

        public int ReadTemperatureElectronicThreshold()
        {
            return _controller.ReadTemperatureElectronicThreshold();
        }

        public void WriteTemperatureDeviceThreshold(int temperatureThreshold)
        {
            _controller.WriteTemperatureDeviceThreshold(temperatureThreshold);
        }

        public int ReadTemperatureDeviceThreshold()
        {
            return _controller.ReadTemperatureDeviceThreshold();
        }

        public int ReadTemperatureElectronic()
        {
            return _controller.ReadTemperatureElectronic();
        }

        public int ReadTemperatureDevice()
        {
            return _controller.ReadTemperatureDevice();
        }

        /// <summary>
        /// Snapshot numbers are not checked against ReadNumberOfAvailableSnapshots here; any range
        /// rule is up to the inner controller.
        /// </summary>
        public void LoadSnapshot(int snapshotNumber)
        {
            _controller.LoadSnapshot(snapshotNumber);
        }

        public void SaveSnapshot(int snapshotNumber)
        {
            _controller.SaveSnapshot(snapshotNumber);
        }

        public int ReadNumberOfAvailableSnapshots()
        {
            return _controller.ReadNumberOfAvailableSnapshots();
        }


        /// <summary>
        /// Each axis has two separate gain sets, this one and the Angle set further down; each gain
        /// is read and written on its own as a float.
        /// </summary>
        public float ReadControlModeOfPidPGain(EAxis axis)
        {
            return _controller.ReadControlModeOfPidPGain(axis);
        }

        public void WriteControlModeOfPidPGain(EAxis axis, float pGain)
        {
            _controller.WriteControlModeOfPidPGain(axis, pGain);
        }

        public float ReadControlModeOfPidIGain(EAxis axis)
        {
            return _controller.ReadControlModeOfPidIGain(axis);
        }

        public void WriteControlModeOfPidIGain(EAxis axis, float iGain)
        {
            _controller.WriteControlModeOfPidIGain(axis, iGain);
        }

        public float ReadControlModeOfPidDGain(EAxis axis)
        {
            return _controller.ReadControlModeOfPidDGain(axis);
        }

        public void WriteControlModeOfPidDGain(EAxis axis, float dGain)
        {
            _controller.WriteControlModeOfPidDGain(axis, dGain);
        }


        /// <summary>
        /// The Angle gains match the previous set one for one but are forwarded to their own inner
        /// methods.
        /// </summary>
        public float ReadControlModeAnglePidPGain(EAxis axis)
        {
            return _controller.ReadControlModeAnglePidPGain(axis);
        }

        public void WriteControlModeAnglePidPGain(EAxis axis, float pGain)
        {
            _controller.WriteControlModeAnglePidPGain(axis, pGain);
        }

        public float ReadControlModeAnglePidIGain(EAxis axis)
        {
            return _controller.ReadControlModeAnglePidIGain(axis);
        }

        public void WriteControlModeAnglePidIGain(EAxis axis, float iGain)
        {
            _controller.WriteControlModeAnglePidIGain(axis, iGain);
        }

        public float ReadControlModeAnglePidDGain(EAxis axis)
        {
            return _controller.ReadControlModeAnglePidDGain(axis);
        }

        public void WriteControlModeAnglePidDGain(EAxis axis, float dGain)
        {
            _controller.WriteControlModeAnglePidDGain(axis, dGain);
        }

        /// <summary>
        /// Neither lock call keeps a local flag, so the wrapper itself never refuses an eeprom
        /// write while locked; any refusal is up to the inner controller.
        /// </summary>
        public void LockMirrorEepromWriting()
        {
            _controller.LockMirrorEepromWriting();
        }

        public void UnlockMirrorEepromWriting()
        {
            _controller.UnlockMirrorEepromWriting();
        }

        public void LockBoardEepromWriting()
        {
            _controller.LockBoardEepromWriting();
        }

        public void UnlockBoardEepromWriting()
        {
            _controller.UnlockBoardEepromWriting();
        }

        /// <summary>
        /// The startup snapshot number is an int kept through the inner controller; saving it to
        /// persistent memory is a separate call, SaveSnapshotMemoryPersistence.
        /// </summary>
        public int ReadStartupSnapshotNumber()
        {
            return _controller.ReadStartupSnapshotNumber();
        }

        public void WriteStartupSnapshotNumber(int snapshotNumber)
        {
            _controller.WriteStartupSnapshotNumber(snapshotNumber);
        }

        public void SaveSnapshotMemoryPersistence()
        {
            _controller.SaveSnapshotMemoryPersistence();
        }

        /// <summary>
        /// A plain forward with no arguments; nothing here reads the eeprom back afterwards.
        /// </summary>
        public void ReparseMirrorEeprom()
        {
            _controller.ReparseMirrorEeprom();
        }

        /// <summary>
        /// The average limit period and sum, like the cooldown period below, are per-axis floats
        /// written and read with no validation in this wrapper.
        /// </summary>
        public float ReadLinearOutputStageAverageLimitPeriod(EAxis axis)
        {
            return _controller.ReadLinearOutputStageAverageLimitPeriod(axis);
        }

        public void WriteLinearOutputStageAverageLimitPeriod(EAxis axis, float value)
        {
            _controller.WriteLinearOutputStageAverageLimitPeriod(axis, value);
        }

        public float ReadLinearOutputStageAverageLimitSum(EAxis axis)
        {
            return _controller.ReadLinearOutputStageAverageLimitSum(axis);
        }

        public void WriteLinearOutputStageAverageLimitSum(EAxis axis, float value)
        {
            _controller.WriteLinearOutputStageAverageLimitSum(axis, value);
        }

        public float ReadLinearOutputStageCooldownPeriod(EAxis axis)
        {
            return _controller.ReadLinearOutputStageCooldownPeriod(axis);
        }

        public void WriteLinearOutputStageCooldownPeriod(EAxis axis, float value)
        {
            _controller.WriteLinearOutputStageCooldownPeriod(axis, value);
        }
    }
}
