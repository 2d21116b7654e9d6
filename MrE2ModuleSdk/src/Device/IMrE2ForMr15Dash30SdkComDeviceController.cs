/*
 * Declares the connection-level controller for this device model. Connect, Disconnect, Reconnect
 * and IsConnected handle the link over a numbered port, and the remaining members read and write
 * the same device fields as IMrE2ForMr15Dash30DeviceController. It extends no interface, so
 * connection, mode change, DFU, error status and electronic serial number are all declared
 * directly here. Arbitrary vector values cross this interface as float[] rather than IList<float>.
 * Error states come from GetDeviceStatus, which the transporter names GetDeviceErrorStates.
 * Nothing in the signatures makes Connect come before the other calls.
 */
namespace MrE2ModuleSdk.Device {
    using GeneralModuleCore.Dtos;
    using MrE2ModuleSdk.Dto;
    using LorsaLix.Dtos;

    public interface IMrE2ForMr15Dash30SdkComDeviceController {
        /// <summary>
        /// Connect returns a bool result, and the port is a plain int with no range expressed in
        /// the signature.
        /// </summary>
        bool Connect(int port);

        void Disconnect();

        /// <summary>
        /// GoToDfuMode and the two mode changes also return bool, while most of the setters below
        /// return void.
        /// </summary>
        bool GoToDfuMode();

        bool ChangeModeToPro();

        bool ChangeModeToSimple();

        bool IsConnected();

        /// <summary>
        /// Reconnect takes no port argument, unlike Connect.
        /// </summary>
        bool Reconnect();

        /// <summary>
        /// This interface exposes two serial numbers, electronic and product. The device controller
        /// interface declares only the product one.
        /// </summary>
        string GetElectronicSerialNumber();

        string GetProductSerialNumber();

        /// <summary>
        /// Both EEPROM getters take a start index and a length. For example, index 0 with length 8
        /// asks for the first eight bytes.
        /// </summary>
        byte[] GetMirrorEepromBytes(int index, int length);

        byte[] GetBoardEepromBytes(int index, int length);

        /// <summary>
        /// The setters have no length argument, so the array passed in carries the byte count.
        /// </summary>
        void SetMirrorEepromBytes(int index, byte[] bytes);

        void SetBoardEepromBytes(int index, byte[] bytes);

        /// <summary>
        /// Returns an array of IDeviceErrorState. ResetErrorFlags takes no argument for choosing
        /// particular entries of that array.
        /// </summary>
        IDeviceErrorState[] GetDeviceStatus();

        void ResetErrorFlags();

        int GetEepromVersion();

        int GetEepromSubVersion();

        /// <summary>
        /// Firmware identity is split across an id, a branch, a single-char type and major, minor,
        /// revision and build numbers, and each has its own call.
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

        void WriteInputSignalOpticalFeedback(EAxis axis, float value);

        void WriteInputSignalAngle(EAxis axis, float value);

        float ReadInputSignalCurrent(EAxis axis);

        float ReadInputSignalAngle(EAxis axis);

        float ReadInputSignalOpticalFeedback(EAxis axis);

        float ReadInputSignalSignalGeneratorAmplitude(EAxis axis);

        float ReadInputSignalSignalGeneratorFrequency(EAxis axis);

        float ReadInputSignalSignalGeneratorOffset(EAxis axis);

        float ReadInputSignalSignalGeneratorPhaseDelay(EAxis axis);

        /// <summary>
        /// Shape and unit are raw int codes rather than an enum, so the signature does not restrict
        /// them.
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
        /// Input stage selection uses the EmrE2InputStageSystems enum per axis.
        /// </summary>
        void ChangeActiveInputStageSystem(EAxis axis, EmrE2InputStageSystems inputStageSystem);

        EmrE2InputStageSystems ReadActiveInputStageSystem(EAxis axis);

        EMrE2ControlModeSystems ReadActiveControlModeStageSystem(EAxis axis);

        /// <summary>
        /// This member takes the control mode before the axis, the reverse of the members near it.
        /// </summary>
        void ChangeActiveControlModeStageSystem(EMrE2ControlModeSystems mrE2ControlModeSystem, EAxis axis);

        /// <summary>
        /// The DTO versions move every generator field at once, and the DTO comes before the axis.
        /// </summary>
        void WriteInputSignalSignalGenerator(SignalGeneratorValuesDto singleAxis, EAxis axis);

        SignalGeneratorValuesDto ReadInputSignalSignalGenerator(EAxis axis);

        /// <summary>
        /// Vector values are float[] here. WriteArbitraryVectorValues defaults startIndex to 0, as
        /// in IMrE2ForMr15Dash30DeviceController.
        /// </summary>
        float[] ReadArbitraryVectorValues(EAxis axis);

        void WriteArbitraryVectorValues(EAxis axis, float[] values, int startIndex = 0);

        void WriteInputSignalArbitraryVectorRunning(EAxis axis, bool running);

        bool ReadInputSignalArbitraryVectorRunning(EAxis axis);

        void WriteInputSignalArbitraryVectorSampleFrequency(EAxis axis, float value);

        /// <summary>
        /// Minimum and maximum sample frequency have no setters, and only the current sample
        /// frequency can be written.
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
        /// ReadNumberOfAvailableSnapshots is the only related count exposed.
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
        /// Mirror and board EEPROM each have separate lock and unlock calls, matching the two
        /// EEPROM byte accessors.
        /// </summary>
        void LockMirrorEepromWriting();

        void UnlockMirrorEepromWriting();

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
