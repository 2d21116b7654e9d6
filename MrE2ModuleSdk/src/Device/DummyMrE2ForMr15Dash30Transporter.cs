/*
 * Implements IMrE2ForMr15Dash30Transporter entirely in memory, with no port traffic. Connect
 * empties a private register dictionary and seeds sixteen entries at zero. The axis-based
 * input-signal and signal-generator write methods then store values there, and the matching reads
 * return them through Convert.ToSingle or an int cast. Two byte arrays serve as board and mirror
 * EEPROM images: they are built once per instance, read with clipping and written with Array.Copy,
 * and the product serial number is decoded from the mirror image. Most other members return a
 * constant or do nothing, so the main ordering rule is that shape reads need Connect or a prior
 * shape write.
 */
using MrE2ModuleSdk.Dto;
using LorsaLix.Dtos;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using LorsaLix.Device;

namespace MrE2ModuleSdk.Device
{
    /// <summary>
    /// In-memory device link used in place of hardware. Input-signal and signal-generator values
    /// written through it are kept in a dictionary and read back, and the board and mirror EEPROMs
    /// are kept as byte images. Every other getter returns a fixed value, and every other setter
    /// does nothing.
    /// </summary>
    public class DummyMrE2ForMr15Dash30Transporter : IMrE2ForMr15Dash30Transporter
    {
        /// <summary>
        /// Keyed by the private enum below and holding boxed values of mixed types (double, float,
        /// int, bool). Because the field is typed as IDictionary, calls go through the interface,
        /// where Add throws ArgumentException for a key already present.
        /// </summary>
        private readonly IDictionary<EmrE2ForMr15Dash30Registers, object> _registers = new ConcurrentDictionary<EmrE2ForMr15Dash30Registers, object>();

        /// <summary>
        /// The board EEPROM (128 bytes) and the mirror EEPROM (1024 bytes), the sizes the EEPROM
        /// widgets read. Unlike the registers they keep their content across Connect.
        /// </summary>
        private readonly byte[] _boardEeprom = new byte[128];
        /// <summary>
        /// The static builder returns a new array on each call, so separate instances never share
        /// mirror contents.
        /// </summary>
        private readonly byte[] _mirrorEeprom = CreateMirrorEeprom();

        /// <summary>
        /// The members are used only as dictionary keys, never as numbers, so their order has no
        /// effect (PhaseDelayY before PhaseDelayX included). Running and Unit each have a single
        /// member that serves both axes.
        /// </summary>
        private enum EmrE2ForMr15Dash30Registers
        {
            InputSignalCurrentX,
            InputSignalCurrentY,
            InputSignalOpticalFeedbackX,
            InputSignalOpticalFeedbackY,
            InputSignalAngleX,
            InputSignalAngleY,
            InputSignalSignalGeneratorRunning,
            InputSignalSignalGeneratorUnit,
            InputSignalSignalGeneratorShapeX,
            InputSignalSignalGeneratorShapeY,
            InputSignalSignalGeneratorAmplitudeX,
            InputSignalSignalGeneratorAmplitudeY,
            InputSignalSignalGeneratorFrequencyX,
            InputSignalSignalGeneratorFrequencyY,
            InputSignalSignalGeneratorOffsetX,
            InputSignalSignalGeneratorOffsetY,
            InputSignalSignalGeneratorPhaseDelayY,
            InputSignalSignalGeneratorPhaseDelayX
        }

        /// <summary>
        /// Builds a new array of thirteen error objects on each access. It lists the kinds this
        /// device can report, while GetDeviceErrorStates never reports any of them as active.
        /// </summary>
        public IEnumerable<IDeviceErrorState> SpecificDeviceErrorList =>
            new IDeviceErrorState[]
            {
                new Errors.DeviceIsDisconnected(), new Errors.DeviceWasDisconnected(),
                new Errors.ProxyIsOverheated(), new Errors.ProxyWasOverheated(),
                new Errors.MirrorIsOverheated(), new Errors.MirrorWasOverheated(),
                new Errors.MirrorEepromNotValid(), new Errors.LinearOutputLimitIsReached(),
                new Errors.LinearOutputLimitWasReached(), new Errors.LinearOutputAverageLimitIsReached(),
                new Errors.LinearOutputAverageLimitWasReached(), new Errors.XyInputIsTrimmed(),
                new Errors.XyInputWasTrimmed()
            };

        /// <summary>
        /// Reports success and changes no state.
        /// </summary>
        public bool GoToDfuMode()
        {
            return true;
        }

        /// <summary>
        /// The port argument is never used, so any value, null included, gives the same result.
        /// </summary>
        public bool Connect(IDevicePort port)
        {
            // Clearing must come first, because the seeding uses Add, which throws on a key that
            // is already present. A second Connect without this step would fail. It also discards
            // every value written since the last Connect, including the Running and Unit entries,
            // which are not reseeded.
            _registers.Clear();

            // After this step, every axis register reads 0 rather than missing, so the shape reads
            // can unbox safely.
            InitializeDeviceRegistrars();

            return true;
        }

        /// <summary>
        /// Seeds sixteen of the eighteen enum keys. Only Running and Unit are left out; they appear
        /// on their first write.
        /// </summary>
        private void InitializeDeviceRegistrars()
        {
            // Float registers are seeded as double 0.0, while the writes store float. The reads
            // pass both through Convert.ToSingle, so either type reads back correctly.
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalAngleX, 0.0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalAngleY, 0.0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalCurrentX, 0.0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalCurrentY, 0.0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalOpticalFeedbackX, 0.0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalOpticalFeedbackY, 0.0);
            // Shape registers are seeded as int 0 rather than 0.0, because
            // ReadInputSignalSignalGeneratorShape unboxes with an (int) cast, which only accepts a
            // boxed int.
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorShapeX, 0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorAmplitudeX, 0.0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorFrequencyX, 0.0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorOffsetX, 0.0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorPhaseDelayX, 0.0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorShapeY, 0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorAmplitudeY, 0.0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorFrequencyY, 0.0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorOffsetY, 0.0);
            _registers.Add(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorPhaseDelayY, 0.0);
        }

        /// <summary>
        /// A mirror EEPROM that reads as valid: product serial "PPPP1234" at byte 6, versions 0 at
        /// bytes 1-2 with their CRC-8 at byte 0, and the CRC-16 of the data (bytes 5 to 1013) at
        /// bytes 3-4, high byte first.
        /// </summary>
        private static byte[] CreateMirrorEeprom()
        {
            // Every byte starts at zero. Only bytes 0 and 3-13 are written below.
            var eeprom = new byte[1024];
            // Writes the eight ASCII characters to bytes 6 through 13. GetProductSerialNumber
            // decodes this same range.
            System.Text.Encoding.UTF8.GetBytes("PPPP1234", 0, 8, eeprom, 6);
            var crcCcittManager = new GeneralModuleCore.Services.CrcCcittManager();
            // The 8-bit checksum covers bytes 1 and 2 as they stand, both left at their default.
            eeprom[0] = crcCcittManager.CrcCcitt8Bit(new[] {eeprom[1], eeprom[2]});
            // This must run after the serial is written, because the range Skip(5).Take(1009)
            // covers bytes 5 through 1013 (5 + 1009 = 1014 is the first excluded index), which
            // includes the serial. Bytes 1014 to 1023 are not covered.
            var dataCrc = crcCcittManager.CrcCcitt16Bit(eeprom.Skip(5).Take(1009).ToArray());
            // The (byte) casts keep the low eight bits. For example, a checksum of 0xABCD is
            // stored as byte 3 = 0xAB and byte 4 = 0xCD.
            eeprom[3] = (byte) (dataCrc >> 8);
            eeprom[4] = (byte) dataCrc;
            return eeprom;
        }

        /// <summary>
        /// The eight bytes at offset 6 of the mirror EEPROM, as the real transporter reads them.
        /// </summary>
        public string GetProductSerialNumber()
        {
            // Reads the live image, so a SetMirrorEepromBytes call that covers bytes 6-13 changes
            // what this returns.
            return System.Text.Encoding.UTF8.GetString(_mirrorEeprom, 6, 8);
        }

        /// <summary>
        /// A copy of the bytes from index; a range past the end gives the bytes up to the end.
        /// </summary>
        public byte[] GetMirrorEepromBytes(int index, int length)
        {
            // Skip and Take return a new array, so a caller changing the result does not alter the
            // image. A negative index is treated as 0: (-3, 4) gives bytes 0-3. A length of zero
            // or less gives an empty array.
            return _mirrorEeprom.Skip(index).Take(length).ToArray();
        }

        /// <summary>
        /// Same clipping as the mirror read, over the 128-byte image.
        /// </summary>
        public byte[] GetBoardEepromBytes(int index, int length)
        {
            // For example, (120, 16) returns the 8 bytes at indexes 120 to 127.
            return _boardEeprom.Skip(index).Take(length).ToArray();
        }

        /// <summary>
        /// Unlike the reads, writes are not clipped. Nothing here recomputes bytes 0, 3 or 4, so
        /// changing bytes 5 to 1013 leaves the stored checksums as they were unless the caller also
        /// writes them.
        /// </summary>
        public void SetMirrorEepromBytes(int index, byte[] inputBytes)
        {
            // Array.Copy checks the range before copying. Index 1020 with 8 bytes needs 1028 >
            // 1024 and throws ArgumentException with nothing written. A null array throws
            // ArgumentNullException, and a negative index throws ArgumentOutOfRangeException.
            Array.Copy(inputBytes, 0, _mirrorEeprom, index, inputBytes.Length);
        }

        /// <summary>
        /// For example, index 120 with 16 bytes needs 136 &gt; 128 and throws without writing any
        /// byte.
        /// </summary>
        public void SetBoardEepromBytes(int index, byte[] inputBytes)
        {
            Array.Copy(inputBytes, 0, _boardEeprom, index, inputBytes.Length);
        }

        /// <summary>
        /// Stays true even after Disconnect.
        /// </summary>
        public bool IsConnected()
        {
            return true;
        }

        /// <summary>
        /// Reports success without reseeding the registers, unlike Connect.
        /// </summary>
        public bool Reconnect()
        {
            return true;
        }

        /// <summary>
        /// A fixed string, unlike the product serial, which is read from the mirror image.
        /// </summary>
        public string GetElectronicSerialNumber()
        {
            return "EEEE1234";
        }

        public string GetProductType()
        {
            return "MR-15-30";
        }

        public string GetElectronicType()
        {
            return "MR-E-2";
        }

        /// <summary>
        /// A new empty array on each call, so no error is ever active. ResetErrorFlags below has
        /// nothing to clear.
        /// </summary>
        public IDeviceErrorState[] GetDeviceErrorStates()
        {
            return new IDeviceErrorState[] { };
        }

        public void ResetErrorFlags()
        {
        }

        /// <summary>
        /// This getter and every getter below it through GetDeviceTemperature return the same fixed
        /// -2, read from no state.
        /// </summary>
        public int GetEepromVersion()
        {
            return -2;
        }

        public int GetEepromSubVersion()
        {
            return -2;
        }

        public int GetBoardFirmwareId()
        {
            return -2;
        }

        public int GetBoardFirmwareMajorVersion()
        {
            return -2;
        }

        public int GetBoardFirmwareMinorVersion()
        {
            return -2;
        }

        public int GetBoardFirmwareRevisionVersion()
        {
            return -2;
        }

        public int GetBoardFirmwareBuildVersion()
        {
            return -2;
        }

        public int GetPartConfiguration()
        {
            return -2;
        }

        public int GetPartConfigurationVersion()
        {
            return -2;
        }

        public int GetMaxPositiveCurrent()
        {
            return -2;
        }

        public int GetMaxNegativeCurrent()
        {
            return -2;
        }

        public int GetTemperatureOffsetA()
        {
            return -2;
        }

        public int GetTemperatureGradientA()
        {
            return -2;
        }

        public int GetTemperatureOffsetB()
        {
            return -2;
        }

        public int GetTemperatureGradientB()
        {
            return -2;
        }

        public int GetProxyBoardTemperature()
        {
            return -2;
        }

        public int GetDeviceTemperature()
        {
            return -2;
        }

        /// <summary>
        /// Stores nothing. This path bypasses the register dictionary that the per-field
        /// signal-generator writes fill.
        /// </summary>
        public void WriteInputSignalSignalGenerator(SignalGeneratorValuesDto axisValues, GeneralModuleCore.Dtos.EAxis axis)
        {
        }

        /// <summary>
        /// An explicit interface implementation, so it can be called only through an
        /// IMrE2ForMr15Dash30Transporter reference.
        /// </summary>
        SignalGeneratorValuesDto IMrE2ForMr15Dash30Transporter.ReadInputSignalSignalGenerator(GeneralModuleCore.Dtos.EAxis axis)
        {
            // Returns the same constant values for either axis. Values given to
            // WriteInputSignalSignalGenerator are not kept.
            return new SignalGeneratorValuesDto(0,0,0,0,0, true);
        }

        /// <summary>
        /// Forwards to the public method, so callers through the interface and through the class
        /// get the same lists.
        /// </summary>
        IList<float> IMrE2ForMr15Dash30Transporter.ReadArbitraryVectorValues(GeneralModuleCore.Dtos.EAxis axis)
        {
            return ReadArbitraryVectorValues(axis);
        }

        public void WriteArbitraryVectorValues(GeneralModuleCore.Dtos.EAxis axis, IList<float> values,int requiredStartIndex)
        {
        }

        /// <summary>
        /// Builds a new list on each call. Any axis other than X gets the second list.
        /// </summary>
        public IList<float> ReadArbitraryVectorValues(GeneralModuleCore.Dtos.EAxis axis)
        {
            if (axis == GeneralModuleCore.Dtos.EAxis.X)
            {
                return new List<float>{2.56f, 5.87f, 3.52f};
            }
            else
            {
                return new List<float> {1.42f, 0.64f, 1.89f};
            }
        }

        /// <summary>
        /// The arbitrary-vector running and unit writes store nothing. Their reads below return
        /// false and 0 whatever was written.
        /// </summary>
        public void WriteInputSignalArbitraryVectorRunning(GeneralModuleCore.Dtos.EAxis axis, bool running)
        {
        }

        public bool ReadInputSignalArbitraryVectorRunning(GeneralModuleCore.Dtos.EAxis axis)
        {
            return false;
        }

        public void WriteInputSignalArbitraryVectorUnit(GeneralModuleCore.Dtos.EAxis axis, int unit)
        {
        }

        public int ReadInputSignalArbitraryVectorUnit(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        /// <summary>
        /// Sample frequency reads are fixed: current 0, minimum 0, maximum 1e4f (10000). The
        /// frequency write below stores nothing.
        /// </summary>
        public float ReadInputSignalArbitraryVectorSampleFrequency(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public float ReadInputSignalArbitraryVectorMinimumSampleFrequency(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public float ReadInputSignalArbitraryVectorMaximumSampleFrequency(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 1e4f;
        }

        public void WriteInputSignalArbitraryVectorSampleFrequency(GeneralModuleCore.Dtos.EAxis axis, float value)
        {
        }

        /// <summary>
        /// Persistence calls like this one and SaveSnapshotMemoryPersistence do nothing.
        /// </summary>
        public void SaveVpuMemoryPersistence()
        {
        }

        /// <summary>
        /// Output-stage limits and the actual-output readings below all return 0, and their writes
        /// store nothing.
        /// </summary>
        public float ReadLinearOutputStageCurrentLimit(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public void WriteLinearOutputStageCurrentLimit(GeneralModuleCore.Dtos.EAxis axis, float value)
        {
        }

        public float ReadActualOutputOpticalFeedback(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public float ReadActualOutputAngle(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public float ReadLinearOutputStageActualCurrent(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        /// <summary>
        /// Threshold writes store nothing, and both threshold reads return 0.
        /// </summary>
        public void WriteTemperatureElectronicThreshold(int temperatureThreshold)
        {
        }

        public int ReadTemperatureElectronicThreshold()
        {
            return 0;
        }

        /// <summary>
        /// Both temperature reads return a fixed -1, distinct from the -2 of GetDeviceTemperature
        /// and GetProxyBoardTemperature.
        /// </summary>
        public int ReadTemperatureDevice()
        {
            return -1;
        }

        public int ReadTemperatureElectronic()
        {
            return -1;
        }

        public void WriteTemperatureDeviceThreshold(int temperatureThreshold)
        {
        }

        public int ReadTemperatureDeviceThreshold()
        {
            return 0;
        }

        /// <summary>
        /// Loading and saving do nothing, while ReadNumberOfAvailableSnapshots reports one.
        /// </summary>
        public void LoadSnapshot(int snapshotNumber)
        {
        }

        public void SaveSnapshot(int snapshotNumber)
        {
        }

        public int ReadNumberOfAvailableSnapshots()
        {
            return 1;
        }

        /// <summary>
        /// A fixed 0. The Unit entry stored by WriteInputSignalSignalGeneratorUnit is not consulted
        /// here.
        /// </summary>
        public int ReadInputSignalSignalGeneratorUnit(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        /// <summary>
        /// Every PID gain read in this group and in the angle group below returns 0, and every gain
        /// write stores nothing.
        /// </summary>
        public float ReadControlModeOfPidPGain(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public float ReadControlModeOfPidIGain(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public float ReadControlModeOfPidDGain(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public void WriteControlModeOfPidPGain(GeneralModuleCore.Dtos.EAxis axis, float pGain)
        {
        }

        public void WriteControlModeOfPidIGain(GeneralModuleCore.Dtos.EAxis axis, float iGain)
        {
        }

        public void WriteControlModeOfPidDGain(GeneralModuleCore.Dtos.EAxis axis, float dGain)
        {
        }

        public float ReadControlModeAnglePidPGain(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public void WriteControlModeAnglePidPGain(GeneralModuleCore.Dtos.EAxis axis, float pGain)
        {
        }

        public float ReadControlModeAnglePidIGain(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public void WriteControlModeAnglePidIGain(GeneralModuleCore.Dtos.EAxis axis, float iGain)
        {
        }

        public float ReadControlModeAnglePidDGain(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public void WriteControlModeAnglePidDGain(GeneralModuleCore.Dtos.EAxis axis, float dGain)
        {
        }

        /// <summary>
        /// The lock and unlock calls do nothing, so Set*EepromBytes writes go through whatever lock
        /// state a caller assumes.
        /// </summary>
        public void UnlockMirrorEepromWriting()
        {
        }

        public void LockMirrorEepromWriting()
        {
        }

        public void LockBoardEepromWriting()
        {
        }

        public void UnlockBoardEepromWriting()
        {
        }

        /// <summary>
        /// Always 0, whatever WriteStartupSnapshotNumber was given.
        /// </summary>
        public int ReadStartupSnapshotNumber()
        {
            return 0;
        }

        public void WriteStartupSnapshotNumber(int snapshotNumber)
        {
        }

        public void SaveSnapshotMemoryPersistence()
        {
        }

        /// <summary>
        /// Does nothing. Mirror writes are already visible to the next read, since every read goes
        /// to the array directly.
        /// </summary>
        public void ReparseMirrorEeprom()
        {
        }

        /// <summary>
        /// The average-limit period, sum and cooldown reads through
        /// WriteLinearOutputStageCooldownPeriod return 0 and store nothing.
        /// </summary>
        public float ReadLinearOutputStageAverageLimitPeriod(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public void WriteLinearOutputStageAverageLimitPeriod(GeneralModuleCore.Dtos.EAxis axis, float value)
        {
        }

        public float ReadLinearOutputStageAverageLimitSum(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public void WriteLinearOutputStageAverageLimitSum(GeneralModuleCore.Dtos.EAxis axis, float value)
        {
        }

        public float ReadLinearOutputStageCooldownPeriod(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        public void WriteLinearOutputStageCooldownPeriod(GeneralModuleCore.Dtos.EAxis axis, float value)
        {
        }

        /// <summary>
        /// Branch and type are fixed at 0 and 'A'.
        /// </summary>
        public int GetBoardFirmwareBranch()
        {
            return 0;
        }

        public char GetBoardFirmwareType()
        {
            return 'A';
        }

        /// <summary>
        /// UpsertDictionary stores the float as given, overwriting the value that Connect seeded.
        /// </summary>
        public void WriteInputSignalCurrent(GeneralModuleCore.Dtos.EAxis axis, float value)
        {
            // There is no default branch: an axis other than X or Y is ignored without error,
            // while the matching read throws for it.
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    UpsertDictionary(value, EmrE2ForMr15Dash30Registers.InputSignalCurrentX);
                    break;
                case GeneralModuleCore.Dtos.EAxis.Y:
                    UpsertDictionary(value, EmrE2ForMr15Dash30Registers.InputSignalCurrentY);
                    break;
            }
        }

        public void WriteInputSignalAngle(GeneralModuleCore.Dtos.EAxis axis, float value)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    UpsertDictionary(value, EmrE2ForMr15Dash30Registers.InputSignalAngleX);
                    break;
                case GeneralModuleCore.Dtos.EAxis.Y:
                    UpsertDictionary(value, EmrE2ForMr15Dash30Registers.InputSignalAngleY);
                    break;
            }
        }

        public void WriteInputSignalOpticalFeedback(GeneralModuleCore.Dtos.EAxis axis, float value)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    UpsertDictionary(value, EmrE2ForMr15Dash30Registers.InputSignalOpticalFeedbackX);
                    break;
                case GeneralModuleCore.Dtos.EAxis.Y:
                    UpsertDictionary(value, EmrE2ForMr15Dash30Registers.InputSignalOpticalFeedbackY);
                    break;
            }
        }

        /// <summary>
        /// Together with the angle, optical-feedback and signal-generator reads below, this follows
        /// one pattern: select the key by axis, fetch the stored value, and convert it to float.
        /// </summary>
        public float ReadInputSignalCurrent(GeneralModuleCore.Dtos.EAxis axis)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    // Convert.ToSingle accepts the seeded double and the written float alike, and
                    // turns the null returned for a missing key into 0. For example, after Connect
                    // this reads 0; after WriteInputSignalCurrent(X, 1.5f) it reads 1.5.
                    return Convert.ToSingle(ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalCurrentX));
                case GeneralModuleCore.Dtos.EAxis.Y:
                    return Convert.ToSingle(ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalCurrentY));
                default:
                    // Only X and Y have registers, so any other axis value ends here.
                    throw new NotSupportedException("axis");
            }
        }

        public float ReadInputSignalAngle(GeneralModuleCore.Dtos.EAxis axis)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    return Convert.ToSingle(ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalAngleX));
                case GeneralModuleCore.Dtos.EAxis.Y:
                    return Convert.ToSingle(ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalAngleY));
                default:
                    throw new NotSupportedException("axis");
            }
        }

        public float ReadInputSignalOpticalFeedback(GeneralModuleCore.Dtos.EAxis axis)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    return
                        Convert.ToSingle(ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalOpticalFeedbackX));
                case GeneralModuleCore.Dtos.EAxis.Y:
                    return
                        Convert.ToSingle(ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalOpticalFeedbackY));
                default:
                    throw new NotSupportedException("axis");
            }
        }

        /// <summary>
        /// Does nothing, so registers and EEPROM images stay as they are and IsConnected still
        /// reports true.
        /// </summary>
        public void Disconnect()
        {
        }

        /// <summary>
        /// Before Connect or a write, the key is missing and this returns 0 through
        /// Convert.ToSingle rather than throwing.
        /// </summary>
        public float ReadInputSignalSignalGeneratorAmplitude(GeneralModuleCore.Dtos.EAxis axis)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    return Convert.ToSingle(
                        ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorAmplitudeX));
                case GeneralModuleCore.Dtos.EAxis.Y:
                    return Convert.ToSingle(
                        ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorAmplitudeY));
                default:
                    throw new NotSupportedException("axis");
            }
        }

        public float ReadInputSignalSignalGeneratorFrequency(GeneralModuleCore.Dtos.EAxis axis)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    return Convert.ToSingle(
                        ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorFrequencyX));
                case GeneralModuleCore.Dtos.EAxis.Y:
                    return Convert.ToSingle(
                        ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorFrequencyY));
                default:
                    throw new NotSupportedException("axis");
            }
        }

        public float ReadInputSignalSignalGeneratorOffset(GeneralModuleCore.Dtos.EAxis axis)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    return Convert.ToSingle(
                        ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorOffsetX));
                case GeneralModuleCore.Dtos.EAxis.Y:
                    return Convert.ToSingle(
                        ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorOffsetY));
                default:
                    throw new NotSupportedException("axis");
            }
        }

        public float ReadInputSignalSignalGeneratorPhaseDelay(GeneralModuleCore.Dtos.EAxis axis)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    return Convert.ToSingle(ReadOrDefaultDictionary(
                        EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorPhaseDelayX));
                case GeneralModuleCore.Dtos.EAxis.Y:
                    return Convert.ToSingle(ReadOrDefaultDictionary(
                        EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorPhaseDelayY));
                default:
                    throw new NotSupportedException("axis");
            }
        }

        /// <summary>
        /// The one register read that is not converted, so the stored value has to be a boxed int.
        /// </summary>
        public int ReadInputSignalSignalGeneratorShape(GeneralModuleCore.Dtos.EAxis axis)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    // Connect and WriteInputSignalSignalGeneratorShape both store int. If neither
                    // has run, ReadOrDefaultDictionary returns null and the cast throws
                    // NullReferenceException.
                    return (int) ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorShapeX);
                case GeneralModuleCore.Dtos.EAxis.Y:
                    return (int) ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorShapeY);
                default:
                    throw new NotSupportedException("axis");
            }
        }

        /// <summary>
        /// The axis is not part of the key, so X and Y share one entry and the later write wins.
        /// Connect does not seed this key, so the first write adds it.
        /// </summary>
        public void WriteInputSignalSignalGeneratorRunning(GeneralModuleCore.Dtos.EAxis axis, bool isRunning)
        {
            UpsertDictionary(isRunning, EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorRunning);
        }

        /// <summary>
        /// A fixed false. The Running entry in the dictionary is not consulted.
        /// </summary>
        public bool ReadInputSignalSignalGeneratorRunning(GeneralModuleCore.Dtos.EAxis axis)
        {
            return false;
        }

        /// <summary>
        /// Stores the int as given, with no range check on the shape value.
        /// </summary>
        public void WriteInputSignalSignalGeneratorShape(GeneralModuleCore.Dtos.EAxis axis, int value)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    UpsertDictionary(value, EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorShapeX);
                    break;
                case GeneralModuleCore.Dtos.EAxis.Y:
                    UpsertDictionary(value, EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorShapeY);
                    break;
            }
        }

        public void WriteInputSignalSignalGeneratorAmplitude(GeneralModuleCore.Dtos.EAxis axis, float value)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    UpsertDictionary(value, EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorAmplitudeX);
                    break;
                case GeneralModuleCore.Dtos.EAxis.Y:
                    UpsertDictionary(value, EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorAmplitudeY);
                    break;
            }
        }

        public void WriteInputSignalSignalGeneratorFrequency(GeneralModuleCore.Dtos.EAxis axis, float value)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    UpsertDictionary(value, EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorFrequencyX);
                    break;
                case GeneralModuleCore.Dtos.EAxis.Y:
                    UpsertDictionary(value, EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorFrequencyY);
                    break;
            }
        }

        public void WriteInputSignalSignalGeneratorOffset(GeneralModuleCore.Dtos.EAxis axis, float offset)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    UpsertDictionary(offset, EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorOffsetX);
                    break;
                case GeneralModuleCore.Dtos.EAxis.Y:
                    UpsertDictionary(offset, EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorOffsetY);
                    break;
            }
        }

        public void WriteInputSignalSignalGeneratorPhaseDelay(GeneralModuleCore.Dtos.EAxis axis, float phaseDelay)
        {
            switch (axis)
            {
                case GeneralModuleCore.Dtos.EAxis.X:
                    UpsertDictionary(phaseDelay, EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorPhaseDelayX);
                    break;
                case GeneralModuleCore.Dtos.EAxis.Y:
                    UpsertDictionary(phaseDelay, EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorPhaseDelayY);
                    break;
            }
        }

        /// <summary>
        /// Like Running, this is one entry shared by both axes, and the axis argument does not
        /// affect the key.
        /// </summary>
        public void WriteInputSignalSignalGeneratorUnit(GeneralModuleCore.Dtos.EAxis axis, int unit)
        {
            UpsertDictionary(unit, EmrE2ForMr15Dash30Registers.InputSignalSignalGeneratorUnit);
        }


        /// <summary>
        /// Does nothing, so ReadActiveInputStageSystem below keeps returning StaticValue.
        /// </summary>
        public void ChangeActiveInputStageSystem(GeneralModuleCore.Dtos.EAxis axis, EmrE2InputStageSystems selectedInputStageSystem)
        {
        }

        public EmrE2InputStageSystems ReadActiveInputStageSystem(GeneralModuleCore.Dtos.EAxis axis)
        {
            return EmrE2InputStageSystems.StaticValue;
        }
        
        /// <summary>
        /// Both mode changes report success and keep no mode state.
        /// </summary>
        public bool ChangeModeToPro()
        {
            return true;
        }

        public bool ChangeModeToSimple()
        {
            return true;
        }

        /// <summary>
        /// Conditioning writes store nothing, and the reads return a fixed scale of 1 and a fixed
        /// offset of 0.
        /// </summary>
        public void WriteInputConditioningOffsetAndScaleScale(GeneralModuleCore.Dtos.EAxis axis, float value)
        {
            
        }

        public float ReadInputConditioningOffsetAndScaleScale(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 1;
        }

        public void WriteInputConditioningOffsetAndScaleOffset(GeneralModuleCore.Dtos.EAxis axis, float value)
        {
            
        }

        public float ReadInputConditioningOffsetAndScaleOffset(GeneralModuleCore.Dtos.EAxis axis)
        {
            return 0;
        }

        /// <summary>
        /// Always OpenLoop for every axis.
        /// </summary>
        public EMrE2ControlModeSystems ReadActiveControlModeStageSystem(GeneralModuleCore.Dtos.EAxis axis)
        {
            return EMrE2ControlModeSystems.OpenLoop;
        }

        /// <summary>
        /// Takes the system first and the axis second, the reverse of the argument order in the
        /// other axis methods. It does nothing.
        /// </summary>
        public void ChangeActiveControlModeStageSystem(EMrE2ControlModeSystems mrE2ControlModeSystem, GeneralModuleCore.Dtos.EAxis axis)
        {
            
        }

        /// <summary>
        /// Adds the key when it is absent and overwrites it otherwise, so a write succeeds whether
        /// or not Connect seeded that key. Values are kept boxed in the type the caller passed.
        /// </summary>
        private void UpsertDictionary(object value, EmrE2ForMr15Dash30Registers key)
        {
            // The check comes first because, through IDictionary, Add throws for a key already
            // present.
            if (!_registers.ContainsKey(key))
                _registers.Add(key, value);
            else
                _registers[key] = value;
        }

        /// <summary>
        /// Returns null for a missing key instead of the KeyNotFoundException the indexer would
        /// raise. The float reads turn that null into 0, but the shape read's cast does not.
        /// </summary>
        private object ReadOrDefaultDictionary(EmrE2ForMr15Dash30Registers key)
        {
            if (!_registers.ContainsKey(key))
                return null;
            else
                return _registers[key];
        }
    }
}
