using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using GeneralModuleCore.Device;
using GeneralModuleCore.Dtos;
using MrE2ModuleSdk.Device.Errors;
using MrE2ModuleSdk.Device.Registers;
using MrE2ModuleSdk.Dto;
using MrE2ModuleSdk.Services;
using MrE2ModuleSdk.Utils;
using LorsaLix.Device;
using LorsaLix.Dtos;
using LorsaLix;

namespace MrE2ModuleSdk.Device
{
    [ClassInterface(ClassInterfaceType.None)]
    public class
        MrE2ForMr15Dash30Transporter : AbstractZendalinSpecificDeviceTransporter<MrE2ForMr15Dash30DeviceDriver,
            IMrE2ForMr15Dash30DeviceDriver>, IMrE2ForMr15Dash30Transporter, IDeviceTransporter
    {
        private IConvertManager _convertManager;

        /// <summary>
        /// Return all ErrorStates
        /// </summary>
        public override IEnumerable<IDeviceErrorState> SpecificDeviceErrorList => new IDeviceErrorState[]
        {
            new DeviceIsDisconnected(),
            new DeviceWasDisconnected(),
            new ProxyIsOverheated(),
            new ProxyWasOverheated(),
            new MirrorIsOverheated(),
            new MirrorWasOverheated(),
            new MirrorEepromNotValid(),
            new LinearOutputLimitIsReached(),
            new LinearOutputLimitWasReached(),
            new LinearOutputAverageLimitIsReached(),
            new LinearOutputAverageLimitWasReached(),
            new XyInputIsTrimmed(),
            new XyInputWasTrimmed()
        };

        byte[] IMrE2ForMr15Dash30Transporter.GetBoardEepromBytes(int index, int length)
        {
            // Explicit interface member forwarding to the inherited board read.
            return GetBoardEepromBytes(index, length);
        }

        /// <summary>
        /// Returns data from the mirror eeprom.
        /// </summary>
        /// <param name="index">address where reading data should begin</param>
        /// <param name="length">length of data which should be read</param>
        /// <returns>requisited data</returns>
        public byte[] GetMirrorEepromBytes(int index, int length)
        {
            // The mirror memory is read through the device memory access of the base class.
            return GetDeviceEepromBytes(index, length);
        }

        /// <summary>
        /// Gets EEPROM version from MR15.
        /// </summary>
        /// <returns>Returns major version of updated EEPROM.</returns>
        public int GetEepromVersion()
        {
            return GetSystemRegisterValue((int) ESystemValueRegisters.DeviceEepromStructure);
        }

        /// <summary>
        /// Gets serial number of MR 1.5 from EEPROM.
        /// </summary>
        /// <returns>string representing serial number if connection is valid else null</returns>
        public string GetProductSerialNumber()
        {
            // Eight bytes from offset 6 of the mirror memory hold the serial number text.
            byte[] eepromBytes = GetDeviceEepromBytes(6, 8);
            if (eepromBytes == null)
            {
                return null;
            }

            // The bytes are decoded as UTF-8 as read, so any padding bytes stay in the returned
            // string.
            return System.Text.Encoding.UTF8.GetString(eepromBytes);
        }

        /// <summary>
        /// Gets EEPROM subversion from MR15.
        /// </summary>
        /// <returns>Returns minor version of updated EEPROM.</returns>
        public int GetEepromSubVersion()
        {
            return GetSystemRegisterValue((int) ESystemValueRegisters.DeviceEepromSubVersion);
        }

        /// <summary>
        /// Gets Board software branch.
        /// </summary>
        /// <returns>Returns one character that represents the branch of the Board software.</returns>
        public int GetBoardFirmwareBranch()
        {
            return GetSystemRegisterValue((int) ESystemValueRegisters.FwBranch);
        }

        /// <summary>
        /// Gets type of main board firmware 
        /// </summary>
        /// <returns>Returns one character by which you have to decide the type of main board firmware.</returns>
        public char GetBoardFirmwareType()
        {
            // The register value is cast straight to a character code.
            return (char) GetSystemRegisterValue((int) ESystemValueRegisters.FwType);
        }

        /// <summary>
        /// Gets Board software major version.
        /// </summary>
        /// <returns>Returns major version of Board software</returns>
        public int GetBoardFirmwareMajorVersion()
        {
            return GetSystemRegisterValue((int) ESystemValueRegisters.FwVersionMajor);
        }

        /// <summary>
        /// Gets Board software minor version.
        /// </summary>
        /// <returns>Returns minor version of Board software</returns>
        public int GetBoardFirmwareMinorVersion()
        {
            return GetSystemRegisterValue((int) ESystemValueRegisters.FwVersionMinor);
        }

        /// <summary>
        /// Gets Board software revision version.
        /// </summary>
        /// <returns>Returns revision version of Board firmware.</returns>
        public int GetBoardFirmwareRevisionVersion()
        {
            return GetSystemRegisterValue((int) ESystemValueRegisters.FwVersionRevision);
        }

        /// <summary>
        /// Gets Board firmware build version.
        /// </summary>
        /// <returns>Returns build version of Board software.</returns>
        public int GetBoardFirmwareBuildVersion()
        {
            return GetSystemRegisterValue((int) ESystemValueRegisters.FwBuild);
        }

        /// <summary>
        /// Gets value of PartConfiguration.
        /// </summary>
        /// <returns>Returns value of PartConfiguration.</returns>
        public int GetPartConfiguration()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.PartConfiguration);
        }

        /// <summary>
        /// Gets value of PartConfigurationVersion.
        /// </summary>
        /// <returns>Returns value of PartConfigurationVersion.</returns>
        public int GetPartConfigurationVersion()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.PartConfigurationVersion);
        }

        /// <summary>
        /// Gets value of MaxPositiveCurrent.
        /// </summary>
        /// <returns>Returns value of MaxPositiveCurrent.</returns>
        public int GetMaxPositiveCurrent()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.MaxPositiveCurrent);
        }

        /// <summary>
        /// Gets value of MaxNegativeCurrent.
        /// </summary>
        /// <returns>Returns value of MaxNegativeCurrent.</returns>
        public int GetMaxNegativeCurrent()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.MaxNegativeCurrent);
        }

        /// <summary>
        /// Gets value of TemperatureOffsetA.
        /// </summary>
        /// <returns>Returns value of TemperatureOffsetA.</returns>
        public int GetTemperatureOffsetA()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.TemperatureOffsetA);
        }

        /// <summary>
        /// Gets value of TemperatureGradientA.
        /// </summary>
        /// <returns>Returns value of TemperatureGradientA.</returns>
        public int GetTemperatureGradientA()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.TemperatureGradientA);
        }

        /// <summary>
        /// Gets value of TemperatureOffsetB.
        /// </summary>
        /// <returns>Returns value of TemperatureOffsetB.</returns>
        public int GetTemperatureOffsetB()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.TemperatureOffsetB);
        }

        /// <summary>
        /// Gets value of TemperatureGradientB.
        /// </summary>
        /// <returns>Returns value of TemperatureGradientB.</returns>
        public int GetTemperatureGradientB()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.TemperatureGradientB);
        }


        public MrE2ForMr15Dash30Transporter()
        {
            _convertManager = new ConvertManager();
        }


        /// <summary>
        /// Writes the current input signal for the specified axis.
        /// </summary>
        /// <param name="axis">The axis to be set.</param>
        /// <param name="value">The value to be set.</param>
        public void WriteInputSignalCurrent(EAxis axis, float value)
        {
            SetRegisterValueMrE2(
                axis == EAxis.X
                    ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism002CurrentX, value)
                    : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism002CurrentY, value)
            );
        }

        /// <summary>
        /// Writes the angle input signal for the specified axis.
        /// </summary>
        /// <param name="axis">The axis to be set.</param>
        /// <param name="value">The value to be set.</param>
        public void WriteInputSignalAngle(EAxis axis, float value)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism002AngleX, value)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism002AngleY, value)
            );
        }

        /// <summary>
        /// Writes the optical feedback input signal for the specified axis.
        /// </summary>
        /// <param name="axis">The axis to be set.</param>
        /// <param name="value">The value to be set.</param>
        public void WriteInputSignalOpticalFeedback(EAxis axis, float value)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism002OfX, value)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism002OfY, value)
            );
        }

        /// <summary>
        /// Reads a vector current from an axis.
        /// </summary>
        /// <param name="axis">The axis to read from.</param>
        /// <returns>Returns current of given axis.</returns>
        public float ReadInputSignalCurrent(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Ism002CurrentX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Ism002CurrentY);
        }

        /// <summary>
        /// Reads a vector angle from an axis.
        /// </summary>
        /// <param name="axis">The axis to read from.</param>
        /// <returns>Returns angle of given axis.</returns>
        public float ReadInputSignalAngle(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Ism002AngleX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Ism002AngleY);
        }

        /// <summary>
        /// Reads a vector optical feedback from an axis.
        /// </summary>
        /// <param name="axis">The axis to read from.</param>
        /// <returns>Returns optical feedback of given axis.</returns>
        public float ReadInputSignalOpticalFeedback(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Ism002OfX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Ism002OfY);
        }

        /// <summary>
        /// Reads a signal generator amplitude from an axis.
        /// </summary>
        /// <param name="axis">The axis to read from.</param>
        /// <returns>Returns the amplitude of the given axis.</returns>
        public float ReadInputSignalSignalGeneratorAmplitude(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Ism004AmplitudeX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Ism004AmplitudeY);
        }

        /// <summary>
        /// Reads a signal generator frequency from an axis.
        /// </summary>
        /// <param name="axis">The axis to read from.</param>
        /// <returns>Returns the frequency of the given axis.</returns>
        public float ReadInputSignalSignalGeneratorFrequency(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Ism004FrequencyX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Ism004FrequencyY);
        }

        /// <summary>
        /// Reads a signal generator offset from an axis.
        /// </summary>
        /// <param name="axis">The axis to read from.</param>
        /// <returns>Returns the offset of the given axis.</returns>
        public float ReadInputSignalSignalGeneratorOffset(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Ism004OffsetX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Ism004OffsetY);
        }

        /// <summary>
        /// Reads a signal generator phase delay from an axis.
        /// </summary>
        /// <param name="axis">The axis to read from.</param>
        /// <returns>Returns the phase delay of the given axis.</returns>
        public float ReadInputSignalSignalGeneratorPhaseDelay(EAxis axis)
        {
            float value = axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Ism004PhaseDelayX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Ism004PhaseDelayY);

            // The register holds radians; callers get degrees.
            return _convertManager.ConvertRadiansToDegrees(value);
        }

        /// <summary>
        /// Reads a signal generator shape from an axis.
        /// </summary>
        /// <param name="axis">The axis to read from.</param>
        /// <returns>Returns the shape of the given axis.</returns>
        public int ReadInputSignalSignalGeneratorShape(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueInt(EmrE2Registers.Ism004ShapeX)
                : GetSingleRegisterValueInt(EmrE2Registers.Ism004ShapeY);
        }

        /// <summary>
        /// Writes the signal generator running state of the axis
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <param name="isRunning">The new state.</param>
        public void WriteInputSignalSignalGeneratorRunning(EAxis axis, bool isRunning)
        {
            // The running flag is stored as the integer 1 or 0.
            SetRegisterValueMrE2(
                axis == EAxis.X
                    ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004WaveformRunX,
                        isRunning ? 1 : 0)
                    : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004WaveformRunY,
                        isRunning ? 1 : 0)
            );
        }

        /// <summary>
        /// Reads the signal generator running state of the axis
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <returns>The state of the signal generator for the specified axis.</returns>
        public bool ReadInputSignalSignalGeneratorRunning(EAxis axis)
        {
            // Only exactly 1 counts as running; -1 from a failed read reads as stopped.
            return axis == EAxis.X
                ? GetSingleRegisterValueInt(EmrE2Registers.Ism004WaveformRunX) == 1
                : GetSingleRegisterValueInt(EmrE2Registers.Ism004WaveformRunY) == 1;
        }

        /// <summary>
        /// Writes the signal generator shape of the axis
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <param name="value">The value to be set.</param>
        public void WriteInputSignalSignalGeneratorShape(EAxis axis, int value)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004ShapeX, value)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004ShapeY, value)
            );
        }

        /// <summary>
        /// Writes the amplitude input signal for the specified axis.
        /// </summary>
        /// <param name="axis">The axis to be set.</param>
        /// <param name="value">The value to be set.</param>
        public void WriteInputSignalSignalGeneratorAmplitude(EAxis axis, float value)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004AmplitudeX, value)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004AmplitudeY, value)
            );
        }

        /// <summary>
        /// Writes the frequency input signal for the specified axis.
        /// </summary>
        /// <param name="axis">The axis to be set.</param>
        /// <param name="value">The value to be set.</param>
        public void WriteInputSignalSignalGeneratorFrequency(EAxis axis, float value)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004FrequencyX, value)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004FrequencyY, value)
            );
        }

        /// <summary>
        /// Writes the offset input signal for the specified axis.
        /// </summary>
        /// <param name="axis">The axis to be set.</param>
        /// <param name="offset">The offset to be set.</param>
        public void WriteInputSignalSignalGeneratorOffset(EAxis axis, float offset)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004OffsetX, offset)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004OffsetY, offset)
            );
        }

        /// <summary>
        /// Writes the phase delay input signal for the specified axis.
        /// </summary>
        /// <param name="axis">The axis to be set.</param>
        /// <param name="phaseDelay">The phase delay to be set.</param>
        public void WriteInputSignalSignalGeneratorPhaseDelay(EAxis axis, float phaseDelay)
        {
            // Callers pass degrees; the register expects radians.
            phaseDelay = _convertManager.ConvertDegreesToRadians(phaseDelay);

            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004PhaseDelayX,
                    phaseDelay)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004PhaseDelayY,
                    phaseDelay)
            );
        }

        public void WriteInputSignalSignalGeneratorUnit(EAxis axis, int unit)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004WaveformUnitX, unit)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004WaveformUnitY, unit)
            );
        }

        /// <summary>
        /// Selects the input stage system for the specified axis.
        /// </summary>
        /// <param name="axis">The axis to select for.</param>
        /// <param name="selectedInputStageSystemRegisters">The selected input stage system register.</param>
        public void ChangeActiveInputStageSystem(EAxis axis,
            EmrE2InputStageSystems selectedInputStageSystemRegisters)
        {
            // The selected input stage is translated into the axis-specific system id the register
            // expects.
            EmrE2SystemsRegisters systemId =
                MrE2EnumExtender.GetInputStageRegisterSystemId(selectedInputStageSystemRegisters, axis);

            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(
                axis == EAxis.X
                    ? EmrE2Registers.InputSignalStageSystemX
                    : EmrE2Registers.InputSignalStageSystemY, (int) systemId));
        }

        public EmrE2InputStageSystems ReadActiveInputStageSystem(EAxis axis)
        {
            int result = GetSingleRegisterValueInt(axis == EAxis.X
                ? EmrE2Registers.InputSignalStageSystemX
                : EmrE2Registers.InputSignalStageSystemY);

            // -1 is the failed-read value of GetSingleRegisterValueInt and maps to Unknown.
            if (result == -1)
            {
                return EmrE2InputStageSystems.Unknown;
            }

            // A value that is not a defined system id also maps to Unknown, so the lookup below
            // only sees known ids.
            if (!Enum.IsDefined(typeof(EmrE2SystemsRegisters), result))
            {
                return EmrE2InputStageSystems.Unknown;
            }

            return MrE2EnumExtender.GetInputStageApplicationSystemId((EmrE2SystemsRegisters) result, axis);
        }

        /// <summary>
        /// Writes the scale input signal for the specified axis.
        /// </summary>
        /// <param name="axis">The axis to be set.</param>
        /// <param name="value">The value to be set.</param>
        public void WriteInputConditioningOffsetAndScaleScale(EAxis axis, float value)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Icm001ScaleX, value)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Icm001ScaleY, value)
            );
        }

        /// <summary>
        /// Reads the scale of the input conditioning for the specified axis.
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <returns>Returns the scale of the given axis.</returns>
        public float ReadInputConditioningOffsetAndScaleScale(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Icm001ScaleX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Icm001ScaleY);
        }

        /// <summary>
        /// Writes the offset input signal for the specified axis.
        /// </summary>
        /// <param name="axis">The axis to be set.</param>
        /// <param name="value">The value to be set.</param>
        public void WriteInputConditioningOffsetAndScaleOffset(EAxis axis, float value)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Icm001OffsetX, value)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Icm001OffsetY, value)
            );
        }

        /// <summary>
        /// Reads the offset of the input conditioning for the specified axis.
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <returns>Returns the offset of the given axis.</returns>
        public float ReadInputConditioningOffsetAndScaleOffset(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Icm001OffsetX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Icm001OffsetY);
        }

        /// <summary>
        /// Writes the offset and scale of the input conditioning for the both axis.
        /// </summary>
        /// <param name="offsetX">The offset to be set for the X axis.</param>
        /// <param name="offsetY">The offset to be set for the Y axis.</param>
        /// <param name="scaleX">The scale to be set for the X axis.</param>
        /// <param name="scaleY">The scale to be set for the Y axis.</param>
        public void WriteInputConditioningOffsetAndScale(float offsetX, float offsetY, float scaleX, float scaleY)
        {
            SetMultipleRegistersValuesMrE2(
                new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Icm001OffsetX, offsetX),
                new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Icm001OffsetY, offsetY),
                new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Icm001ScaleX, scaleX),
                new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Icm001ScaleY, scaleY)
            );
        }

        /// <summary>
        /// Writes the SignalGenerator for an axis. the accumulation of multiple commands  is executed on the device.
        /// </summary>
        /// <param name="axisValues">Dto which wraps all registers which should be set.</param>
        /// <param name="axis">EAxis the task should be executed for.</param>
        public void WriteInputSignalSignalGenerator(SignalGeneratorValuesDto axisValues, EAxis axis)
        {
            // An axis other than X or Y writes nothing.
            switch (axis)
            {
                case EAxis.X:
                    SetMultipleRegistersValuesMrE2(
                        new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004AmplitudeX,
                            axisValues.Amplitude),
                        new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004FrequencyX,
                            axisValues.Frequency),
                        new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004OffsetX, axisValues.Offset),
                        new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004PhaseDelayX,
                            _convertManager.ConvertDegreesToRadians(axisValues.PhaseDelay)),
                        new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004ShapeX, axisValues.Shape),
                        new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004WaveformRunX,
                            axisValues.WaveformRun ? 1 : 0)
                    );
                    break;
                case EAxis.Y:
                    SetMultipleRegistersValuesMrE2(
                        new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004AmplitudeY,
                            axisValues.Amplitude),
                        new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004FrequencyY,
                            axisValues.Frequency),
                        new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004OffsetY, axisValues.Offset),
                        new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004PhaseDelayY,
                            _convertManager.ConvertDegreesToRadians(axisValues.PhaseDelay)),
                        new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004ShapeY, axisValues.Shape),
                        new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism004WaveformRunY,
                            axisValues.WaveformRun ? 1 : 0)
                    );
                    break;
            }
        }

        /// <summary>
        /// Reads the SignalGenerator for an axis.
        /// </summary>
        /// <param name="axis">EAxis the task should be executed for.</param>
        /// <returns>returns a dto containing all registers which are of interest.</returns>
        public SignalGeneratorValuesDto ReadInputSignalSignalGenerator(EAxis axis)
        {
            List<KeyValuePair<EmrE2Registers, ValueType>> values = new List<KeyValuePair<EmrE2Registers, ValueType>>();

            switch (axis)
            {
                case EAxis.X:
                    values = GetMultipleRegistersValue(
                        new EmrE2Registers[]
                        {
                            EmrE2Registers.Ism004AmplitudeX, EmrE2Registers.Ism004FrequencyX,
                            EmrE2Registers.Ism004OffsetX,
                            EmrE2Registers.Ism004PhaseDelayX,
                            EmrE2Registers.Ism004ShapeX, EmrE2Registers.Ism004WaveformRunX,
                        });
                    break;
                case EAxis.Y:
                    values = GetMultipleRegistersValue(
                        new EmrE2Registers[]
                        {
                            EmrE2Registers.Ism004AmplitudeY, EmrE2Registers.Ism004FrequencyY,
                            EmrE2Registers.Ism004OffsetY,
                            EmrE2Registers.Ism004PhaseDelayY,
                            EmrE2Registers.Ism004ShapeY, EmrE2Registers.Ism004WaveformRunY
                        });
                    break;
            }

            // A null or empty reply returns null instead of a partly filled dto.
            if (values == null || values.Count == 0)
            {
                return null;
            }

            // The values are read by position, so this order must match the register array above:
            // amplitude, frequency, offset, phase delay, shape, running flag.
            return new SignalGeneratorValuesDto(
                Convert.ToSingle(values[0].Value), Convert.ToSingle(values[1].Value),
                Convert.ToSingle(values[2].Value),
                _convertManager.ConvertRadiansToDegrees(Convert.ToSingle(values[3].Value)),
                Convert.ToInt32(values[4].Value),
                Convert.ToInt32(values[5].Value) == 1
            );
        }

        /// <summary>
        /// Returns the last loaded pattern in the VPU memory.
        /// </summary>
        /// <returns>All points from the VPU memory</returns>
        public IList<float> ReadArbitraryVectorValues(EAxis axis)
        {
            // A failed index read yields -1, which after scaling becomes -4 and still passes or
            // fails the index check like a real value.
            int startIndex = GetVectorStartIndex(axis);
            int endIndex = GetVectorEndIndex(axis);

            List<float> values = new List<float>();

            bool areIndexesValid = AreIndexesValid(startIndex, endIndex);

            if (!areIndexesValid)
            {
                return values;
            }

            int numberOfPoints = CalculateNumberOfPoints(endIndex, startIndex);

            // Points are fetched in blocks of ten per message; the last block may be shorter, e.g.
            // 25 points are read as 10, 10 and 5.
            for (int i = 0; i < numberOfPoints; i += 10)
            {
                int currentNumberOfPoints = GetCurrentNumberOfPoints(numberOfPoints, i);

                byte[] valuesAsBytes = GetVectorPointsForIndex(startIndex, i, currentNumberOfPoints);

                // A failed block is skipped silently, so the returned list can hold fewer points
                // than the stored indexes describe.
                if (valuesAsBytes != null)
                {
                    values = ConvertBytesToVectorPoints(currentNumberOfPoints, valuesAsBytes, values);
                }
            }

            return values;
        }

        private List<float> ConvertBytesToVectorPoints(int currentNumberOfPoints, byte[] valuesAsBytes,
            List<float> values)
        {
            for (int i = 0; i < currentNumberOfPoints; i++)
            {
                // Each point takes four bytes in the block; point i starts at byte i * 4.
                byte[] valueAsBytes = SubArray<byte>(valuesAsBytes, i * 4, 4);

                // Point bytes arrive big-endian and are reversed before conversion to a float on a
                // little-endian host.
                LorsaLixConstants.ReverseArray(valueAsBytes);

                values.Add(BitConverter.ToSingle(valueAsBytes, 0));
            }

            return values;
        }

        private byte[] GetVectorPointsForIndex(int startIndex, int i, int currentNumberOfPoints)
        {
            // The byte offset is the start byte plus four bytes per already-read point, e.g. start
            // 400 and i = 10 gives offset 440.
            return GetVpmBytes(startIndex + i * 4, currentNumberOfPoints * 4);
        }

        private int CalculateNumberOfPoints(int endIndex, int startIndex)
        {
            // Indexes are in bytes, so four bytes make one point, e.g. start 0 and end 400 give
            // 100 points.
            return (endIndex - startIndex) / 4;
        }

        private bool AreIndexesValid(int startIndex, int endIndex)
        {
            // Equal indexes are valid and give zero points, so an empty list is returned without
            // any memory read.
            return startIndex <= endIndex;
        }

        private int GetVectorEndIndex(EAxis axis)
        {
            // The register holds the index in points; multiplying by four turns it into a byte
            // offset in the memory.
            return GetSingleRegisterValueInt(axis == EAxis.X
                ? EmrE2Registers.Ism005VpuEndIndexX
                : EmrE2Registers.Ism005VpuEndIndexY) * 4;
        }

        private int GetVectorStartIndex(EAxis axis)
        {
            return GetSingleRegisterValueInt(axis == EAxis.X
                ? EmrE2Registers.Ism005VpuStartIndexX
                : EmrE2Registers.Ism005VpuStartIndexY) * 4;
        }

        /// <summary>
        /// Output is stopped before the new points are written and restarted only after the indexes
        /// are updated, so the generator never runs over a half-written pattern.
        /// </summary>
        public void WriteArbitraryVectorValues(EAxis axis, IList<float> values, int requiredStartIndex)
        {
            WriteInputSignalArbitraryVectorRunning(axis, false);

            int numberOfPoints = values.Count;

            // Points are sent ten per message, the same block size used when reading them back.
            for (int i = 0; i < numberOfPoints; i += 10)
            {
                int currentNumberOfPoints = GetCurrentNumberOfPoints(numberOfPoints, i);

                SetPointsInSingleMessage((int) axis, values, requiredStartIndex, currentNumberOfPoints, i,
                    numberOfPoints);
            }

            // Start and end are written after all points so that the indexes only ever describe
            // data already in memory.
            SetArbitraryVectorStartIndex(axis, requiredStartIndex, numberOfPoints);
            SetArbitraryVectorEndIndex(axis, requiredStartIndex, numberOfPoints);

            WriteInputSignalArbitraryVectorRunning(axis, true);
        }

        protected override int GetStartIndex(int numberOfPoints, int channel)
        {
            // Channel 0 starts at offset 0; any other channel starts right after the first
            // channel's points, four bytes each.
            return channel == 0 ? 0 : numberOfPoints * 4;
        }

        private void SetArbitraryVectorStartIndex(EAxis axis, int startIndex, int numberOfPoints)
        {
            // The Y pattern is placed directly after an X pattern of the same length, e.g. start 0
            // and 100 points give Y start 100.
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism005VpuStartIndexX, startIndex)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism005VpuStartIndexY,
                    startIndex + numberOfPoints)
            );
        }

        private void SetArbitraryVectorEndIndex(EAxis axis, int startIndex, int numberOfPoints)
        {
            // The Y end is start plus twice the point count, e.g. start 0 and 100 points give X
            // end 100 and Y end 200.
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism005VpuEndIndexX,
                    startIndex + numberOfPoints)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism005VpuEndIndexY,
                    startIndex + 2 * numberOfPoints)
            );
        }

        /// <summary>
        /// Writes the input signal arbitrary vector signal generator running state of an axis
        /// </summary>
        /// <param name="axis">The axis to write the running state for.</param>
        /// <param name="running">true = running, false = not running.</param>
        public void WriteInputSignalArbitraryVectorRunning(EAxis axis, bool running)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism005VpuRunX, running ? 1 : 0)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism005VpuRunY, running ? 1 : 0)
            );
        }

        /// <summary>
        /// Reads the input signal arbitrary vector signal generator running state of an axis
        /// </summary>
        /// <param name="axis">The axis to read the running state for.</param>
        /// <returns>Returns true if signal gen is running, false if not running.</returns>
        public bool ReadInputSignalArbitraryVectorRunning(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueInt(EmrE2Registers.Ism005VpuRunX) == 1
                : GetSingleRegisterValueInt(EmrE2Registers.Ism005VpuRunY) == 1;
        }

        /// <summary>
        /// Writes the unit of an input signal arbitrary vector generator of an axis.
        /// </summary>
        /// <param name="axis">The EAxis to set.</param>
        /// <param name="unit">The unit to set for the axis.</param>
        public void WriteInputSignalArbitraryVectorUnit(EAxis axis, int unit)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism005VpuUnitX, unit)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism005VpuUnitY, unit)
            );
        }

        /// <summary>
        /// Reads the unit of an input signal arbitrary vector generator for an axis.
        /// </summary>
        /// <param name="axis">The EAxis to read for.</param>
        /// <returns>Returns the unit of an axis.</returns>
        public int ReadInputSignalArbitraryVectorUnit(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueInt(EmrE2Registers.Ism005VpuUnitX)
                : GetSingleRegisterValueInt(EmrE2Registers.Ism005VpuUnitY);
        }

        /// <summary>
        /// Reads the Signal [kHz] of an input signal arbitrary vector generator for an axis.
        /// </summary>
        /// <param name="axis">The EAxis to read for.</param>
        /// <returns>Returns the signal of an axis.</returns>
        public float ReadInputSignalArbitraryVectorSampleFrequency(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Ism005VpuFrequencyX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Ism005VpuFrequencyY);
        }

        /// <summary>
        /// Reads the minimum Signal [kHz] of an input signal arbitrary vector generator for an axis.
        /// </summary>
        /// <param name="axis">The EAxis to read for.</param>
        /// <returns>Returns the minimum signal of an axis.</returns>
        public float ReadInputSignalArbitraryVectorMinimumSampleFrequency(EAxis axis)
        {
            float result = (axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Ism005VpuMinimumFrequencyX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Ism005VpuMinimumFrequencyY));

            // Only values strictly between 0 and 1 are passed through; anything else, including
            // NaN from a failed read, becomes 0.
            if (!(0 < result && result < 1))
                return 0;
            return result;
        }

        /// <summary>
        /// Reads the maximum Signal [kHz] of an input signal arbitrary vector generator for an axis.
        /// </summary>
        /// <param name="axis">The EAxis to read for.</param>
        /// <returns>Returns the maximum signal of an axis.</returns>
        public float ReadInputSignalArbitraryVectorMaximumSampleFrequency(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Ism005VpuMaximumFrequencyX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Ism005VpuMaximumFrequencyY);
        }


        /// <summary>
        /// Writes the Signal [kHz] of an input signal arbitrary vector generator for an axis.
        /// </summary>
        /// <param name="axis">The EAxis to read for.</param>
        /// <param name="value">The new frequency value to set.</param>
        public void WriteInputSignalArbitraryVectorSampleFrequency(EAxis axis, float value)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism005VpuFrequencyX, value)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Ism005VpuFrequencyY, value)
            );
        }

        /// <summary>
        /// Saves the vpu memory to the Flash memory.
        /// </summary>
        public void SaveVpuMemoryPersistence()
        {
            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.VpuPersistenceSave, 0));
        }

        /// <summary>
        /// Reads the current limit of the linear output stage (scanner driver) for the specified axis. 
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <returns>Returns the current limit in A.</returns>
        public float ReadLinearOutputStageCurrentLimit(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Osm001CurrentLimitX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Osm001CurrentLimitY);
        }

        /// <summary>
        /// Writes the current limit of the linear output stage (scanner driver) for the specified axis. 
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <param name="value">The current value in A.</param>
        public void WriteLinearOutputStageCurrentLimit(EAxis axis, float value)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Osm001CurrentLimitX, value)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Osm001CurrentLimitY, value)
            );
        }

        /// <summary>
        /// Reads the optical feedback signal (yaw and optical real time data information) written back from the
        /// controlled part of the mirror. In principle the position of the mirror.
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <returns>Returns the optical feedback.</returns>
        public float ReadActualOutputOpticalFeedback(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.ActualOutputOpticalFeedbackX)
                : GetSingleRegisterValueFloat(EmrE2Registers.ActualOutputOpticalFeedbackY);
        }

        /// <summary>
        /// Reads the actual output angle in °.
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <returns>Returns the actual output angle</returns>
        public float ReadActualOutputAngle(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.ActualOutputAngleX)
                : GetSingleRegisterValueFloat(EmrE2Registers.ActualOutputAngleY);
        }

        /// <summary>
        /// Reads the actual current of the linear output stage (scanner driver) for the specified axis. 
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <returns>Returns the current value in A.</returns>
        public float ReadLinearOutputStageActualCurrent(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Osm001OutputCurrentX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Osm001OutputCurrentY);
        }
        
        /// <summary>
        /// Writes the electronic temperature threshold in hundredth of °C which keeps the board from overheating.
        /// </summary>
        /// <param name="temperatureThreshold">The temperature threshold in hundredth of °C.</param>
        public void WriteTemperatureElectronicThreshold(int temperatureThreshold)
        {
            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.ProxyTemperatureTreshlod,
                temperatureThreshold));
        }

        /// <summary>
        /// Reads the electronic temperature threshold in hundredth of °C which keeps the board from overheating.
        /// </summary>
        /// <returns>Returns the electronic temperature threshold in hundredth of °C.</returns>
        public int ReadTemperatureElectronicThreshold()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.ProxyTemperatureTreshlod);
        }

        /// <summary>
        /// Reads the overall device temperature in hundredth of °C.
        /// </summary>
        /// <returns>Returns the temperature in hundredth of °C.</returns>
        public int ReadTemperatureDevice()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.DeviceTemperature);
        }

        /// <summary>
        /// Reads the temperaturein hundredth of °C of the board electronic.
        /// </summary>
        /// <returns>Returns the temperature in hundredth of °C.</returns>
        public int ReadTemperatureElectronic()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.ProxyTemperature);
        }

        /// <summary>
        /// Writes the overall temperature threshold in hundredth of °C which keeps the device from overheating.
        /// </summary>
        /// <param name="temperatureThreshold">The temperature threshold in hundredth of °C.</param>
        public void WriteTemperatureDeviceThreshold(int temperatureThreshold)
        {
            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.DeviceTemperatureTreshlod,
                temperatureThreshold));
        }

        /// <summary>
        /// Reads the overall temperature threshold in hundredth of °C which keeps the device from overheating.
        /// </summary>
        /// <returns>Returns the temperature threshold in hundredth of °C</returns>
        public int ReadTemperatureDeviceThreshold()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.DeviceTemperatureTreshlod);
        }

        /// <summary>
        /// Loads the snapshot.
        /// </summary>
        /// <param name="snapshotNumber">The snapshot number.</param>
        public void LoadSnapshot(int snapshotNumber)
        {
            HandleSnapshot(snapshotNumber);
        }

        /// <summary>
        /// Saves the snapshot.
        /// </summary>
        /// <param name="snapshotNumber">The snapshot number.</param>
        public void SaveSnapshot(int snapshotNumber)
        {
            HandleSnapshot(snapshotNumber, true);
        }

        /// <summary>
        /// Reads the number of available snapshots.
        /// </summary>
        /// <returns>The number of snapshots that are stored in the FLASH memory of MR15.</returns>
        public int ReadNumberOfAvailableSnapshots()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.AvailableSnapshots);
        }

        /// <summary>
        /// Reads the unit of an input signal signal  generator for an axis.
        /// </summary>
        /// <param name="axis">The EAxis to read for.</param>
        /// <returns>Returns the unit of an axis.</returns>
        public int ReadInputSignalSignalGeneratorUnit(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueInt(EmrE2Registers.Ism004WaveformUnitX)
                : GetSingleRegisterValueInt(EmrE2Registers.Ism004WaveformUnitY);
        }

        /// <summary>
        /// Reads the proportional factor (P) of the control mode.
        /// </summary>
        /// <param name="axis">The corresponding axis.</param>
        /// <returns>The proportional factor (P) of the control mode.</returns>
        public float ReadControlModeOfPidPGain(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Cmm002PGainX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Cmm002PGainY);
        }

        /// <summary>
        /// Reads the integral factor (I) of the control mode.
        /// </summary>
        /// <param name="axis">The corresponding axis.</param>
        /// <returns>The integral factor (I) of the control mode.</returns>
        public float ReadControlModeOfPidIGain(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Cmm002IGainX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Cmm002IGainY);
        }

        /// <summary>
        /// Reads the derivative factor (D) of the control mode.
        /// </summary>
        /// <param name="axis">The corresponding axis.</param>
        /// <returns>The derivative factor (D) of the control mode.</returns>
        public float ReadControlModeOfPidDGain(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Cmm002DGainX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Cmm002DGainY);
        }

        /// <summary>
        /// Writes the proportional factor (P) of the control mode.
        /// </summary>
        /// <param name="axis">The corresponding axis.</param>
        /// <param name="pGain">The new proportional factor (P) to write.</param>
        public void WriteControlModeOfPidPGain(EAxis axis, float pGain)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Cmm002PGainX, pGain)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Cmm002PGainY, pGain)
            );
        }

        /// <summary>
        /// Writes the integral factor (I) of the control mode.
        /// </summary>
        /// <param name="axis">The corresponding axis.</param>
        /// <param name="iGain">The new integral factor (I) to write.</param>
        public void WriteControlModeOfPidIGain(EAxis axis, float iGain)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Cmm002IGainX, iGain)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Cmm002IGainY, iGain)
            );
        }

        /// <summary>
        /// Writes the derivative factor (D) of the control mode.
        /// </summary>
        /// <param name="axis">The corresponding axis.</param>
        /// <param name="dGain">The new derivative factor (D) to write.</param>
        public void WriteControlModeOfPidDGain(EAxis axis, float dGain)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Cmm002DGainX, dGain)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Cmm002DGainY, dGain)
            );
        }

        /// <summary>
        /// Reads the proportional factor (P) of the control mode.
        /// </summary>
        /// <param name="axis">The corresponding axis.</param>
        /// <returns>The proportional factor (P) of the control mode.</returns>
        public float ReadControlModeAnglePidPGain(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Cmm003PGainX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Cmm003PGainY);
        }

        /// <summary>
        /// Writes the proportional factor (P) of the control mode.
        /// </summary>
        /// <param name="axis">The corresponding axis.</param>
        /// <param name="pGain">The new proportional factor (P) to write.</param>
        public void WriteControlModeAnglePidPGain(EAxis axis, float pGain)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Cmm003PGainX, pGain)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Cmm003PGainY, pGain)
            );
        }

        /// <summary>
        /// Reads the integral factor (I) of the control mode.
        /// </summary>
        /// <param name="axis">The corresponding axis.</param>
        /// <returns>The integral factor (I) of the control mode.</returns>
        public float ReadControlModeAnglePidIGain(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Cmm003IGainX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Cmm003IGainY);
        }

        /// <summary>
        /// Writes the integral factor (I) of the control mode.
        /// </summary>
        /// <param name="axis">The corresponding axis.</param>
        /// <param name="iGain">The new integral factor (I) to write.</param>
        public void WriteControlModeAnglePidIGain(EAxis axis, float iGain)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Cmm003IGainX, iGain)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Cmm003IGainY, iGain)
            );
        }

        /// <summary>
        /// Reads the derivative factor (D) of the control mode.
        /// </summary>
        /// <param name="axis">The corresponding axis.</param>
        /// <returns>The derivative factor (D) of the control mode.</returns>
        public float ReadControlModeAnglePidDGain(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Cmm003DGainX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Cmm003DGainY);
        }

        /// <summary>
        /// Writes the derivative factor (D) of the control mode.
        /// </summary>
        /// <param name="axis">The corresponding axis.</param>
        /// <param name="dGain">The new derivative factor (D) to write.</param>
        public void WriteControlModeAnglePidDGain(EAxis axis, float dGain)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Cmm003DGainX, dGain)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Cmm003DGainY, dGain)
            );
        }

        /// <summary>
        /// Unlocks mirror eeprom for writing.
        /// </summary>
        public void UnlockMirrorEepromWriting()
        {
            // Writing this exact float to the lock register unlocks writing; writing 0 locks it
            // again.
            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.MirrorEepromLock,
                MrE2ModuleSdkConstants.MirrorEepromUnlockValue));
        }

        /// <summary>
        /// Locks mirror eeprom for writing.
        /// </summary>
        public void LockMirrorEepromWriting()
        {
            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.MirrorEepromLock, 0));
        }

        /// <summary>
        /// Locks board eeprom for writing.
        /// </summary>
        public void LockBoardEepromWriting()
        {
            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.BoardEepromLock, 0));
        }

        /// <summary>
        /// Unlocks board eeprom for writing.
        /// </summary>
        public void UnlockBoardEepromWriting()
        {
            // Writing this exact float to the board lock register unlocks writing; 0 locks it.
            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.BoardEepromLock,
                MrE2ModuleSdkConstants.BoardEepromUnlockValue));
        }

        /// <summary>
        /// Reads the start-up snapshot number
        /// </summary>
        /// <returns>Returns the start-up snapshot number.</returns>
        public int ReadStartupSnapshotNumber()
        {
            return GetSingleRegisterValueInt(EmrE2Registers.StartupSnapshot);
        }

        /// <summary>
        /// Writes the start-up snapshot number
        /// </summary>
        /// <param name="snapshotNumber">The snapshot number to set for start up.</param>
        public void WriteStartupSnapshotNumber(int snapshotNumber)
        {
            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.StartupSnapshot,
                snapshotNumber));
        }

        /// <summary>
        /// Saves the snapshot data to the Flash memory.
        /// </summary>
        public void SaveSnapshotMemoryPersistence()
        {
            // This writes the same register as SaveVpuMemoryPersistence.
            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.VpuPersistenceSave, 0));
        }

        /// <summary>
        /// Invokes a mirror eeprom repare employing error correction codes.
        /// </summary>
        public void ReparseMirrorEeprom()
        {
            // Reading this register triggers the repair; the value read is discarded.
            GetSingleRegisterValueFloat(EmrE2Registers.ReparseEeprom);
        }

        /// <summary>
        /// Reads the period of the average limit filter of the linear output stage (scanner driver) for the
        /// specified axis. 
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <returns>Returns the average limit period in s.</returns>
        public float ReadLinearOutputStageAverageLimitPeriod(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Osm001AverageLimitPeriodX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Osm001AverageLimitPeriodY);
        }

        /// <summary>
        /// Writes the period of the average limit filter of the linear output stage (scanner driver) for the
        /// specified axis. 
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <param name="value">The average limit period value in s to be set.</param>
        public void WriteLinearOutputStageAverageLimitPeriod(EAxis axis, float value)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Osm001AverageLimitPeriodX, value)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Osm001AverageLimitPeriodY, value)
            );
        }
        /// <summary>
        /// Reads the sum limit of the average limit filter of the linear output stage (scanner driver) for the
        /// specified axis. 
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <returns>Returns the average limit sum in °.</returns>
        public float ReadLinearOutputStageAverageLimitSum(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Osm001AverageLimitSumX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Osm001AverageLimitSumY);
        }

        /// <summary>
        /// Writes the sum limit of the average limit filter of the linear output stage (scanner driver) for the
        /// specified axis. 
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <param name="value">The average limit sum value in ° to be set.</param>
        public void WriteLinearOutputStageAverageLimitSum(EAxis axis, float value)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Osm001AverageLimitSumX, value)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Osm001AverageLimitSumY, value)
            );
        }

        /// <summary>
        /// Reads the cooldown period of the linear output stage (scanner driver) for the specified axis. 
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <returns>Returns the cooldown period value in s.</returns>
        public float ReadLinearOutputStageCooldownPeriod(EAxis axis)
        {
            return axis == EAxis.X
                ? GetSingleRegisterValueFloat(EmrE2Registers.Osm001CooldownPeriodX)
                : GetSingleRegisterValueFloat(EmrE2Registers.Osm001CooldownPeriodY);
        }

        /// <summary>
        /// Writes the cooldown period of the linear output stage (scanner driver) for the specified axis. 
        /// </summary>
        /// <param name="axis">The relevant axis.</param>
        /// <param name="value">The cooldown period value in s to be set.</param>
        public void WriteLinearOutputStageCooldownPeriod(EAxis axis, float value)
        {
            SetRegisterValueMrE2(axis == EAxis.X
                ? new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Osm001CooldownPeriodX, value)
                : new KeyValuePair<EmrE2Registers, ValueType>(EmrE2Registers.Osm001CooldownPeriodY, value)
            );
        }

        /// <summary>
        /// Method to handle snapshot saving and loading.
        /// </summary>
        /// <param name="snapshotNumber">The snapshot number to write to MR15.</param>
        /// <param name="isSave">if set to <c>true</c>to save the snapshot.</param>
        /// <remarks>Method handles saving and loading the snapshot.</remarks>
        private void HandleSnapshot(int snapshotNumber, bool isSave = false)
        {
            // Convert.ToByte throws OverflowException for numbers outside 0 to 255.
            byte[] snapshotBytes = new byte[] {Convert.ToByte(snapshotNumber)};
            // The command byte selects the action: 5 saves the snapshot, 4 loads it.
            byte[] command = MergePartsOfMessage(snapshotBytes, (byte) (isSave ? ECommandId.StoreSnapshotConfiguration : ECommandId.LoadSnapshotConfiguration));

            // The snapshot command expects no response, so success is not confirmed here.
            Driver.SendMessageNoResponseLocked(command);
        }

        /// <summary>
        /// Reads the currently active control mode stage system for the specified axis.
        /// </summary>
        /// <param name="axis">The axis to be read for.</param>
        /// <returns>Returns the currently active control mode stage system for the specified axis.</returns>
        public EMrE2ControlModeSystems ReadActiveControlModeStageSystem(EAxis axis)
        {
            EmrE2Registers registerToRead = axis == EAxis.X
                ? EmrE2Registers.ControlModeStageSystemX
                : EmrE2Registers.ControlModeStageSystemY;

            // Both X and Y system ids are accepted for either axis; any unknown value, including
            // -1 from a failed read, is reported as open loop.
            switch ((EmrE2SystemsRegisters) GetSingleRegisterValueInt(registerToRead))
            {
                case EmrE2SystemsRegisters.SystemIdS3OpenLoopX:
                    return EMrE2ControlModeSystems.OpenLoop;
                case EmrE2SystemsRegisters.SystemIdS3OfCloseLoopX:
                    return EMrE2ControlModeSystems.ClosedLoopOf;
                case EmrE2SystemsRegisters.SystemIdS3OpenLoopY:
                    return EMrE2ControlModeSystems.OpenLoop;
                case EmrE2SystemsRegisters.SystemIdS3OfCloseLoopY:
                    return EMrE2ControlModeSystems.ClosedLoopOf;
                case EmrE2SystemsRegisters.SystemIdS3AngleCloseLoopX:
                    return EMrE2ControlModeSystems.ClosedLoopAngle;
                case EmrE2SystemsRegisters.SystemIdS3AngleCloseLoopY:
                    return EMrE2ControlModeSystems.ClosedLoopAngle;
                default:
                    return EMrE2ControlModeSystems.OpenLoop;
            }
        }

        /// <summary>
        /// Selects the control mode stage system for the specified axis.
        /// </summary>
        /// <param name="mrE2ControlModeSystem">The selected control mode stage system register.</param>
        /// <param name="axis">The axis to select for.</param>
        public void ChangeActiveControlModeStageSystem(EMrE2ControlModeSystems mrE2ControlModeSystem, EAxis axis)
        {
            switch (axis)
            {
                case EAxis.X:
                    // A mode outside the three handled values writes nothing.
                    switch (mrE2ControlModeSystem)
                    {
                        case EMrE2ControlModeSystems.ClosedLoopOf:
                            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(
                                EmrE2Registers.ControlModeStageSystemX,
                                (int) EmrE2SystemsRegisters.SystemIdS3OfCloseLoopX));
                            break;
                        case EMrE2ControlModeSystems.OpenLoop:
                            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(
                                EmrE2Registers.ControlModeStageSystemX,
                                (int) EmrE2SystemsRegisters.SystemIdS3OpenLoopX));
                            break;
                        case EMrE2ControlModeSystems.ClosedLoopAngle:
                            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(
                                EmrE2Registers.ControlModeStageSystemX,
                                (int) EmrE2SystemsRegisters.SystemIdS3AngleCloseLoopX));
                            break;
                    }

                    break;
                case EAxis.Y:
                    switch (mrE2ControlModeSystem)
                    {
                        case EMrE2ControlModeSystems.ClosedLoopOf:
                            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(
                                EmrE2Registers.ControlModeStageSystemY,
                                (int) EmrE2SystemsRegisters.SystemIdS3OfCloseLoopY));
                            break;
                        case EMrE2ControlModeSystems.OpenLoop:
                            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(
                                EmrE2Registers.ControlModeStageSystemY,
                                (int) EmrE2SystemsRegisters.SystemIdS3OpenLoopY));
                            break;
                        case EMrE2ControlModeSystems.ClosedLoopAngle:
                            SetRegisterValueMrE2(new KeyValuePair<EmrE2Registers, ValueType>(
                                EmrE2Registers.ControlModeStageSystemY,
                                (int) EmrE2SystemsRegisters.SystemIdS3AngleCloseLoopY));
                            break;
                    }

                    break;
            }
        }

        private int GetSingleRegisterValueInt(EmrE2Registers registerId)
        {
            KeyValuePair<EmrE2Registers, ValueType> value = GetSingleMrE2RegisterValueBytes(registerId);

            // A missing response is reported as -1, so callers cannot tell a failed read from a
            // register that really holds -1.
            return value.Value != null ? Convert.ToInt32(value.Value) : -1;
        }

        private float GetSingleRegisterValueFloat(EmrE2Registers registerId)
        {
            KeyValuePair<EmrE2Registers, ValueType> value = GetSingleMrE2RegisterValueBytes(registerId);

            // A missing response is reported as NaN; any comparison with NaN is false, so callers
            // checking ranges treat it as out of range.
            return value.Value != null ? Convert.ToSingle(value.Value) : float.NaN;
        }

        private List<KeyValuePair<EmrE2Registers, ValueType>> GetMultipleRegistersValue(
            params EmrE2Registers[] registerId)
        {
            return GetMultipleMrE2RegisterValueBytes(registerId);
        }

        private KeyValuePair<EmrE2Registers, ValueType> GetSingleMrE2RegisterValueBytes(EmrE2Registers registerId)
        {
            List<byte[]> ids = GetRegisterIdsBytesArray(new int[] {(int) registerId});

            byte[] command =
                ConstructMessage(ECommandId.GetValue, ids, null, 1);

            byte[] response = Driver.SendMessageWithResponseLocked(command, CalculateResponseLength(1));

            // On a null response an empty pair is returned whose Value is null, which the typed
            // getters turn into -1 or NaN.
            return response != null
                ? GetRegisterValuePairs(response, new EmrE2Registers[] {registerId})[0]
                : new KeyValuePair<EmrE2Registers, ValueType>();
        }

        private List<KeyValuePair<EmrE2Registers, ValueType>> GetMultipleMrE2RegisterValueBytes(
            EmrE2Registers[] registerIds)
        {
            int numberOfRegisters = registerIds.Length;

            // The count check runs before the message is built, so an oversized request is handled
            // before anything is sent.
            RegisterCountCheck(numberOfRegisters);

            List<byte[]> registerIdsBytesArray =
                GetRegisterIdsBytesArray(Array.ConvertAll(registerIds, input => (int) input));

            byte[] command = ConstructMessage(ECommandId.GetMultipleValues, registerIdsBytesArray, null,
                numberOfRegisters);

            byte[] response =
                Driver.SendMessageWithResponseLocked(command, CalculateResponseLength(numberOfRegisters));

            if (response == null)
            {
                return null;
            }

            // The register count in the response header must equal the number requested; any
            // mismatch yields null, so the values are never read from a short or misaligned reply.
            return GetRegisterCountFromMessage(response) == numberOfRegisters
                ? GetRegisterValuePairs(response, registerIds)
                : null;
        }

        private int GetRegisterCountFromMessage(byte[] response)
        {
            byte[] lengthBytes = new byte[2];
            // Bytes 4 and 5 of a multiple-register response hold the register count in big-endian
            // order, so they are reversed before BitConverter reads them on a little-endian host.
            Array.Copy(response, 4, lengthBytes, 0, 2);
            LorsaLixConstants.ReverseArray(lengthBytes);

            return BitConverter.ToInt16(lengthBytes, 0);
        }

        private List<KeyValuePair<EmrE2Registers, ValueType>> GetRegisterValuePairs(byte[] response,
            params EmrE2Registers[] registerIds)
        {
            List<KeyValuePair<EmrE2Registers, ValueType>> values =
                new List<KeyValuePair<EmrE2Registers, ValueType>>();

            int responseHeaderLength = 4;
            // A multiple-register response carries a two-byte count after the four-byte header, so
            // value bytes start at offset 6 instead of 4.
            if (IsMultipleRegisters(registerIds.Length))
            {
                responseHeaderLength += 2;
            }

            int j = 0;
            foreach (EmrE2Registers registerId in registerIds)
            {
                byte[] valuesBytes = GetValueBytesFromResponse(response, responseHeaderLength, j);

                values.Add(new KeyValuePair<EmrE2Registers, ValueType>(registerId,
                    BytesToValue(valuesBytes, registerId)));

                j++;
            }

            return values;
        }

        private void SetRegisterValueMrE2(KeyValuePair<EmrE2Registers, ValueType> registerValuePairMrE2)
        {
            KeyValuePair<int, ValueType>
                registerValuePair = new KeyValuePair<int, ValueType>((int) registerValuePairMrE2.Key,
                    registerValuePairMrE2.Value);

            SetRegisterValue(registerValuePair);
        }

        private void SetMultipleRegistersValuesMrE2(
            params KeyValuePair<EmrE2Registers, ValueType>[] registerValuePairsMrE2)
        {
            KeyValuePair<int, ValueType>[] registerValuePairs = new KeyValuePair<int, ValueType>[
                registerValuePairsMrE2.Length];

            for (int i = 0; i < registerValuePairsMrE2.Length; i++)
            {
                registerValuePairs[i] = new KeyValuePair<int, ValueType>((int) registerValuePairsMrE2[i].Key,
                    registerValuePairsMrE2[i].Value);
            }

            SetMultipleRegistersValues(registerValuePairs);
        }

        private ValueType BytesToValue(byte[] registerValue, EmrE2Registers registerId)
        {
            // The register's description string decides the decoding: registers described as
            // "float" are read as IEEE single precision, all others as a 32-bit integer.
            return registerId.ToDescriptionString().Equals("float")
                ? BitConverter.ToSingle(registerValue, 0)
                : BitConverter.ToInt32(registerValue, 0);
        }

        bool IMrE2ForMr15Dash30Transporter.ChangeModeToPro()
        {
            // Explicit interface members forward to the base class so the interface exposes them.
            return base.ChangeModeToPro();
        }

        bool IMrE2ForMr15Dash30Transporter.ChangeModeToSimple()
        {
            return base.ChangeModeToSimple();
        }

        IDeviceErrorState[] IMrE2ForMr15Dash30Transporter.GetDeviceErrorStates()
        {
            return base.GetDeviceErrorStates();
        }

        void IMrE2ForMr15Dash30Transporter.ResetErrorFlags()
        {
            base.ResetErrorFlags();
        }

        bool IMrE2ForMr15Dash30Transporter.GoToDfuMode()
        {
            return base.GoToDfuMode();
        }

        void IMrE2ForMr15Dash30Transporter.SetMirrorEepromBytes(int index, byte[] inputBytes)
        {
            base.SetMirrorEepromBytes(index, inputBytes);
        }

        void IMrE2ForMr15Dash30Transporter.SetBoardEepromBytes(int index, byte[] inputBytes)
        {
            base.SetBoardEepromBytes(index, inputBytes);
        }

        int IMrE2ForMr15Dash30Transporter.GetBoardFirmwareId()
        {
            return base.GetBoardFirmwareId();
        }
    }
}
