/*
 * Declares the per-axis operations a caller runs on this device model. These cover identity,
 * firmware and EEPROM fields; input signals and the signal generator and arbitrary vector sources;
 * the two PID gain sets; output-stage limits; temperature thresholds; and snapshots. It extends
 * ISpecificZendalinDeviceController, so members inherited from there are not listed. Its members
 * match IMrE2ForMr15Dash30Transporter closely, apart from the mode change, DFU, error-state and
 * error-flag calls that only the transporter declares. Like the transporter, it passes arbitrary
 * vector values as IList<float>, while the SdkCom controller uses float[]. Nothing in the
 * signatures enforces a call order, so the caller chooses when to use the lock, unlock, save and
 * persistence members.
 */
namespace MrE2ModuleSdk.Device {
    using System.Collections.Generic;
    using GeneralModuleCore.Dtos;
    using MrE2ModuleSdk.Dto;
    using LorsaLix.Device;

    public interface IMrE2ForMr15Dash30DeviceController : ISpecificZendalinDeviceController {
        string GetProductSerialNumber();

        int GetBoardFirmwareId();

        int GetBoardFirmwareBranch();

        char GetBoardFirmwareType();

        int GetBoardFirmwareMajorVersion();

        int GetBoardFirmwareMinorVersion();

        int GetBoardFirmwareRevisionVersion();

        int GetBoardFirmwareBuildVersion();

        int GetEepromVersion();

        int GetEepromSubVersion();

        /// <summary>
        /// Both EEPROM getters take a start index and a length. For example, index 16 with length 4
        /// asks for the four bytes that begin at offset 16.
        /// </summary>
        byte[] GetMirrorEepromBytes(int index, int length);

        byte[] GetBoardEepromBytes(int index, int length);

        /// <summary>
        /// The setters take only a start index, with no length argument, so the byte count comes
        /// from the array passed in.
        /// </summary>
        void SetMirrorEepromBytes(int index, byte[] bytes);

        void SetBoardEepromBytes(int index, byte[] bytes);

        int GetPartConfiguration();

        int GetPartConfigurationVersion();

        int GetMaxPositiveCurrent();

        int GetMaxNegativeCurrent();

        /// <summary>
        /// Offset and gradient come in two sets, A and B, and each value is returned as a plain
        /// int.
        /// </summary>
        int GetTemperatureOffsetA();

        int GetTemperatureGradientA();

        int GetTemperatureOffsetB();

        int GetTemperatureGradientB();

        /// <summary>
        /// Input signal values are per-axis floats, and each Write here has a matching Read further
        /// down that takes the same EAxis.
        /// </summary>
        void WriteInputSignalCurrent(EAxis axis, float value);

        void WriteInputSignalOpticalFeedback(EAxis axis, float value);

        void WriteInputSignalAngle(EAxis axis, float value);

        float ReadInputSignalCurrent(EAxis axis);

        float ReadInputSignalAngle(EAxis axis);

        float ReadInputSignalOpticalFeedback(EAxis axis);

        /// <summary>
        /// Each generator field can be read on its own here. WriteInputSignalSignalGenerator and
        /// ReadInputSignalSignalGenerator further down move all of them at once through a
        /// SignalGeneratorValuesDto.
        /// </summary>
        float ReadInputSignalSignalGeneratorAmplitude(EAxis axis);

        float ReadInputSignalSignalGeneratorFrequency(EAxis axis);

        float ReadInputSignalSignalGeneratorOffset(EAxis axis);

        float ReadInputSignalSignalGeneratorPhaseDelay(EAxis axis);

        /// <summary>
        /// Shape and unit travel as raw int codes rather than an enum, so the interface itself puts
        /// no limit on which values can be passed.
        /// </summary>
        int ReadInputSignalSignalGeneratorShape(EAxis axis);

        void WriteInputSignalSignalGeneratorRunning(EAxis axis, bool isRunning);

        bool ReadInputSignalSignalGeneratorRunning(EAxis axis);

        void WriteInputSignalSignalGeneratorShape(EAxis axis, int value);

        void WriteInputSignalSignalGeneratorAmplitude(EAxis axis, float value);

        void WriteInputSignalSignalGeneratorFrequency(EAxis axis, float value);

        void WriteInputSignalSignalGeneratorOffset(EAxis axis, float offset);

        void WriteInputSignalSignalGeneratorPhaseDelay(EAxis axis, float phaseDelay);

        void WriteInputSignalSignalGeneratorUnit(EAxis axis, int unit);

        int ReadInputSignalSignalGeneratorUnit(EAxis axis);

        void WriteInputConditioningOffsetAndScaleOffset(EAxis axis, float offset);

        void WriteInputConditioningOffsetAndScaleScale(EAxis axis, float scale);

        float ReadInputConditioningOffsetAndScaleOffset(EAxis axis);

        float ReadInputConditioningOffsetAndScaleScale(EAxis axis);

        /// <summary>
        /// Input stage selection is per axis and uses the EmrE2InputStageSystems enum, and it has a
        /// matching read below.
        /// </summary>
        void ChangeActiveInputStageSystem(EAxis axis, EmrE2InputStageSystems inputStageSystem);

        EmrE2InputStageSystems ReadActiveInputStageSystem(EAxis axis);

        EMrE2ControlModeSystems ReadActiveControlModeStageSystem(EAxis axis);

        /// <summary>
        /// Unlike the members around it, this one takes the control mode first and the axis second.
        /// </summary>
        void ChangeActiveControlModeStageSystem(EMrE2ControlModeSystems mrE2ControlModeSystem, EAxis axis);

        /// <summary>
        /// This is the whole-DTO counterpart of the single-field generator calls above, and here
        /// too the DTO comes before the axis.
        /// </summary>
        void WriteInputSignalSignalGenerator(SignalGeneratorValuesDto singleAxis, EAxis axis);

        SignalGeneratorValuesDto ReadInputSignalSignalGenerator(EAxis axis);

        IList<float> ReadArbitraryVectorValues(EAxis axis);

        /// <summary>
        /// startIndex defaults to 0, so a caller that omits it passes 0.
        /// IMrE2ForMr15Dash30Transporter gives no such default and needs the index stated.
        /// </summary>
        void WriteArbitraryVectorValues(EAxis axis, IList<float> values, int startIndex = 0);

        void WriteInputSignalArbitraryVectorRunning(EAxis axis, bool running);

        bool ReadInputSignalArbitraryVectorRunning(EAxis axis);

        void WriteInputSignalArbitraryVectorSampleFrequency(EAxis axis, float value);

        /// <summary>
        /// Minimum and maximum sample frequency can only be read, and only the current sample
        /// frequency has a setter.
        /// </summary>
        float ReadInputSignalArbitraryVectorMinimumSampleFrequency(EAxis axis);

        float ReadInputSignalArbitraryVectorMaximumSampleFrequency(EAxis axis);

        void WriteInputSignalArbitraryVectorUnit(EAxis axis, int selectedOption);

        int ReadInputSignalArbitraryVectorUnit(EAxis axis);

        float ReadInputSignalArbitraryVectorSampleFrequency(EAxis axis);

        /// <summary>
        /// This member takes no axis, unlike the per-axis setters around it.
        /// </summary>
        void SaveVpuMemoryPersistence();

        float ReadLinearOutputStageCurrentLimit(EAxis axis);

        void WriteLinearOutputStageCurrentLimit(EAxis axis, float value);

        float ReadActualOutputOpticalFeedback(EAxis axis);

        float ReadActualOutputAngle(EAxis axis);

        float ReadLinearOutputStageActualCurrent(EAxis axis);

        /// <summary>
        /// Temperature thresholds and readings are ints with no axis argument, unlike the float
        /// per-axis values.
        /// </summary>
        void WriteTemperatureElectronicThreshold(int temperatureThreshold);

        int ReadTemperatureElectronicThreshold();

        void WriteTemperatureDeviceThreshold(int temperatureThreshold);

        int ReadTemperatureDeviceThreshold();

        int ReadTemperatureElectronic();

        int ReadTemperatureDevice();

        /// <summary>
        /// Snapshots are addressed by an int number, and the interface sets no bound on it.
        /// ReadNumberOfAvailableSnapshots is the only related count it exposes.
        /// </summary>
        void LoadSnapshot(int snapshotNumber);

        void SaveSnapshot(int snapshotNumber);

        int ReadNumberOfAvailableSnapshots();

        float ReadControlModeOfPidPGain(EAxis axis);

        void WriteControlModeOfPidPGain(EAxis axis, float pGain);

        float ReadControlModeOfPidIGain(EAxis axis);

        void WriteControlModeOfPidIGain(EAxis axis, float iGain);

        float ReadControlModeOfPidDGain(EAxis axis);

        void WriteControlModeOfPidDGain(EAxis axis, float dGain);

        float ReadControlModeAnglePidPGain(EAxis axis);

        void WriteControlModeAnglePidPGain(EAxis axis, float pGain);

        float ReadControlModeAnglePidIGain(EAxis axis);

        void WriteControlModeAnglePidIGain(EAxis axis, float iGain);

        float ReadControlModeAnglePidDGain(EAxis axis);

        void WriteControlModeAnglePidDGain(EAxis axis, float dGain);

        /// <summary>
        /// Mirror and board EEPROM each have their own lock and unlock calls, matching the two byte
        /// getter/setter pairs above.
        /// </summary>
        void UnlockMirrorEepromWriting();

        void LockMirrorEepromWriting();

        void LockBoardEepromWriting();

        void UnlockBoardEepromWriting();

        /// <summary>
        /// The startup snapshot uses the same int snapshotNumber parameter as LoadSnapshot and
        /// SaveSnapshot.
        /// </summary>
        int ReadStartupSnapshotNumber();

        void WriteStartupSnapshotNumber(int snapshotNumber);

        void SaveSnapshotMemoryPersistence();

        void ReparseMirrorEeprom();

        /// <summary>
        /// Average limit period, average limit sum and cooldown period are per-axis float settings
        /// for the linear output stage, and each has a read and a write.
        /// </summary>
        float ReadLinearOutputStageAverageLimitPeriod(EAxis axis);

        void WriteLinearOutputStageAverageLimitPeriod(EAxis axis, float value);

        float ReadLinearOutputStageAverageLimitSum(EAxis axis);

        void WriteLinearOutputStageAverageLimitSum(EAxis axis, float value);

        float ReadLinearOutputStageCooldownPeriod(EAxis axis);

        void WriteLinearOutputStageCooldownPeriod(EAxis axis, float value);
    }
}
