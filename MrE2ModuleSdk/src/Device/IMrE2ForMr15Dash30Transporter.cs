/*
 * Declares the transport-level operations for this device model. It extends IDeviceTransporter and
 * adds the same device reads and writes that IMrE2ForMr15Dash30DeviceController declares, plus
 * mode changes, DFU, error states and an error-flag reset. Parameter and return types match the
 * device controller's, including IList<float> for the arbitrary vector, so values pass between the
 * two with no conversion. The one signature difference is that WriteArbitraryVectorValues has no
 * default start index here. Connect and Disconnect, which the SdkCom controller declares, are not
 * declared here.
 */
namespace MrE2ModuleSdk.Device {
    using System.Collections.Generic;
    using GeneralModuleCore.Dtos;
    using MrE2ModuleSdk.Dto;
    using LorsaLix.Device;
    using LorsaLix.Dtos;

    public interface IMrE2ForMr15Dash30Transporter : IDeviceTransporter {
        /// <summary>
        /// The mode changes and GoToDfuMode return bool results, while most of the setters below
        /// return void.
        /// </summary>
        bool ChangeModeToPro();

        bool ChangeModeToSimple();

        /// <summary>
        /// Returns the same IDeviceErrorState array type as GetDeviceStatus on the SdkCom
        /// controller. ResetErrorFlags takes no argument for choosing entries.
        /// </summary>
        IDeviceErrorState[] GetDeviceErrorStates();

        void ResetErrorFlags();

        bool GoToDfuMode();

        /// <summary>
        /// Only the product serial number is declared here, with no electronic serial number call.
        /// </summary>
        string GetProductSerialNumber();

        /// <summary>
        /// Both EEPROM getters take a start index and a length. For example, index 32 with length 2
        /// asks for two bytes starting at offset 32.
        /// </summary>
        byte[] GetMirrorEepromBytes(int index, int length);

        byte[] GetBoardEepromBytes(int index, int length);

        /// <summary>
        /// The setters have no length argument, so the byte count is the length of inputBytes.
        /// </summary>
        void SetMirrorEepromBytes(int index, byte[] inputBytes);

        void SetBoardEepromBytes(int index, byte[] inputBytes);

        int GetEepromVersion();

        int GetEepromSubVersion();

        /// <summary>
        /// Firmware identity is split across an id, a branch, a single-char type and major, minor,
        /// revision and build numbers, and each is fetched separately.
        /// </summary>
        int GetBoardFirmwareId();

        int GetBoardFirmwareBranch();

        char GetBoardFirmwareType();

        int GetBoardFirmwareMajorVersion();

        int GetBoardFirmwareMinorVersion();

        int GetBoardFirmwareRevisionVersion();

        int GetBoardFirmwareBuildVersion();

        int GetPartConfiguration();

        int GetPartConfigurationVersion();

        int GetMaxPositiveCurrent();

        int GetMaxNegativeCurrent();

        /// <summary>
        /// Offset and gradient come in two int sets, labelled A and B.
        /// </summary>
        int GetTemperatureOffsetA();

        int GetTemperatureGradientA();

        int GetTemperatureOffsetB();

        int GetTemperatureGradientB();

        /// <summary>
        /// Input signal values are per-axis floats, and each Write has a matching Read taking the
        /// same EAxis.
        /// </summary>
        void WriteInputSignalCurrent(EAxis axis, float value);

        void WriteInputSignalAngle(EAxis axis, float value);

        void WriteInputSignalOpticalFeedback(EAxis axis, float value);

        float ReadInputSignalCurrent(EAxis axis);

        float ReadInputSignalAngle(EAxis axis);

        float ReadInputSignalOpticalFeedback(EAxis axis);

        float ReadInputSignalSignalGeneratorAmplitude(EAxis axis);

        float ReadInputSignalSignalGeneratorFrequency(EAxis axis);

        float ReadInputSignalSignalGeneratorOffset(EAxis axis);

        float ReadInputSignalSignalGeneratorPhaseDelay(EAxis axis);

        /// <summary>
        /// Shape and unit are raw int codes rather than an enum.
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

        /// <summary>
        /// Input stage selection uses the EmrE2InputStageSystems enum per axis, with a matching
        /// read.
        /// </summary>
        void ChangeActiveInputStageSystem(EAxis axis, EmrE2InputStageSystems selectedInputStageSystem);

        EmrE2InputStageSystems ReadActiveInputStageSystem(EAxis axis);

        /// <summary>
        /// Offset and scale each have a per-axis float read and write.
        /// </summary>
        void WriteInputConditioningOffsetAndScaleScale(EAxis axis, float value);

        float ReadInputConditioningOffsetAndScaleScale(EAxis axis);

        void WriteInputConditioningOffsetAndScaleOffset(EAxis axis, float value);

        float ReadInputConditioningOffsetAndScaleOffset(EAxis axis);

        EMrE2ControlModeSystems ReadActiveControlModeStageSystem(EAxis axis);

        /// <summary>
        /// This member takes the control mode before the axis, the reverse of the members near it.
        /// </summary>
        void ChangeActiveControlModeStageSystem(EMrE2ControlModeSystems mrE2ControlModeSystem, EAxis axis);

        /// <summary>
        /// These calls move every generator field at once through SignalGeneratorValuesDto, with
        /// the DTO ahead of the axis.
        /// </summary>
        void WriteInputSignalSignalGenerator(SignalGeneratorValuesDto axisValues, EAxis axis);

        SignalGeneratorValuesDto ReadInputSignalSignalGenerator(EAxis axis);

        IList<float> ReadArbitraryVectorValues(EAxis axis);

        /// <summary>
        /// requiredStartIndex has no default, unlike startIndex on both controller interfaces, so
        /// every caller states it.
        /// </summary>
        void WriteArbitraryVectorValues(EAxis axis, IList<float> values, int requiredStartIndex);

        void WriteInputSignalArbitraryVectorRunning(EAxis axis, bool running);

        bool ReadInputSignalArbitraryVectorRunning(EAxis axis);

        void WriteInputSignalArbitraryVectorUnit(EAxis axis, int unit);

        int ReadInputSignalArbitraryVectorUnit(EAxis axis);

        float ReadInputSignalArbitraryVectorSampleFrequency(EAxis axis);

        /// <summary>
        /// Minimum and maximum sample frequency have no setters.
        /// </summary>
        float ReadInputSignalArbitraryVectorMinimumSampleFrequency(EAxis axis);

        float ReadInputSignalArbitraryVectorMaximumSampleFrequency(EAxis axis);

        void WriteInputSignalArbitraryVectorSampleFrequency(EAxis axis, float value);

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
        /// Temperature thresholds and readings are ints and take no axis.
        /// </summary>
        void WriteTemperatureElectronicThreshold(int temperatureThreshold);

        int ReadTemperatureElectronicThreshold();

        void WriteTemperatureDeviceThreshold(int temperatureThreshold);

        int ReadTemperatureDeviceThreshold();

        int ReadTemperatureElectronic();

        int ReadTemperatureDevice();

        /// <summary>
        /// Snapshots are addressed by an int number with no bound in the signature.
        /// ReadNumberOfAvailableSnapshots is the only related count.
        /// </summary>
        void LoadSnapshot(int snapshotNumber);

        void SaveSnapshot(int snapshotNumber);

        int ReadNumberOfAvailableSnapshots();

        /// <summary>
        /// The generator unit read sits apart from the other generator members and returns an int,
        /// the same type WriteInputSignalSignalGeneratorUnit takes.
        /// </summary>
        int ReadInputSignalSignalGeneratorUnit(EAxis axis);

        float ReadControlModeOfPidPGain(EAxis axis);

        float ReadControlModeOfPidIGain(EAxis axis);

        float ReadControlModeOfPidDGain(EAxis axis);

        void WriteControlModeOfPidPGain(EAxis axis, float pGain);

        void WriteControlModeOfPidIGain(EAxis axis, float iGain);

        void WriteControlModeOfPidDGain(EAxis axis, float dGain);

        float ReadControlModeAnglePidPGain(EAxis axis);

        void WriteControlModeAnglePidPGain(EAxis axis, float pGain);

        float ReadControlModeAnglePidIGain(EAxis axis);

        void WriteControlModeAnglePidIGain(EAxis axis, float iGain);

        float ReadControlModeAnglePidDGain(EAxis axis);

        void WriteControlModeAnglePidDGain(EAxis axis, float dGain);

        /// <summary>
        /// Mirror and board EEPROM each have separate lock and unlock calls, matching the two
        /// EEPROM byte accessors.
        /// </summary>
        void UnlockMirrorEepromWriting();

        void LockMirrorEepromWriting();

        void LockBoardEepromWriting();

        void UnlockBoardEepromWriting();

        /// <summary>
        /// The startup snapshot takes the same int snapshotNumber parameter as LoadSnapshot and
        /// SaveSnapshot.
        /// </summary>
        int ReadStartupSnapshotNumber();

        void WriteStartupSnapshotNumber(int snapshotNumber);

        void SaveSnapshotMemoryPersistence();

        void ReparseMirrorEeprom();

        /// <summary>
        /// The linear output stage average limit period, average limit sum and cooldown period are
        /// per-axis floats, and each has a read and a write.
        /// </summary>
        float ReadLinearOutputStageAverageLimitPeriod(EAxis axis);

        void WriteLinearOutputStageAverageLimitPeriod(EAxis axis, float value);

        float ReadLinearOutputStageAverageLimitSum(EAxis axis);

        void WriteLinearOutputStageAverageLimitSum(EAxis axis, float value);

        float ReadLinearOutputStageCooldownPeriod(EAxis axis);

        void WriteLinearOutputStageCooldownPeriod(EAxis axis, float value);
    }
}
