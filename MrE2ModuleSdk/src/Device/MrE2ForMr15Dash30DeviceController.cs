/*
 * Gives the rest of the program one object for talking to an MR-E-2 board with an MR-15-30 mirror,
 * forwarding nearly every call to a transporter chosen at construction: the real one normally, a
 * dummy one when MrE2ModuleSdkConstants.IsDevelopment is set. Given a port, the constructor runs a
 * short probe. It connects, which also switches the board to pro mode, reads the mirror serial
 * number into ProductTypesList, then switches back to simple mode and disconnects. The transporter
 * is the only shared state, and this class keeps no connection or mode flags of its own. Calls
 * that read or write the board need a connection opened with Connect first.
 */
using System;
using System.Collections.Generic;
using GeneralModuleCore.Device.Properties;
using GeneralModuleCore.Dtos;
using MrE2ModuleSdk.Device.Properties;
using MrE2ModuleSdk.Dto;
using MrE2ModuleSdk.Utils;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace MrE2ModuleSdk.Device
{
	public class MrE2ForMr15Dash30DeviceController : IMrE2ForMr15Dash30DeviceController
	{
		/// <summary>
		/// Assigned once in the constructor and never replaced; every board operation in this class
		/// goes through it.
		/// </summary>
		private IMrE2ForMr15Dash30Transporter _transporter;

		public MrE2ForMr15Dash30DeviceController(ElectronicProperties electronicProperties, IDevicePort port)
		{
			// The cast gives both branches of the conditional the interface type, so the
			// expression has one type to assign to the field.
			_transporter = !MrE2ModuleSdkConstants.IsDevelopment ? (IMrE2ForMr15Dash30Transporter)new MrE2ForMr15Dash30Transporter() : new DummyMrE2ForMr15Dash30Transporter();
			ElectronicsType = electronicProperties;
			// With a null port no probe runs, and ProductTypesList stays null until AssignProducts
			// is called after a separate Connect.
			if (port != null) AssignProductPropertiesList(port);
		}

		private void AssignProductPropertiesList(IDevicePort port)
		{
			// Opens the port and enters pro mode when that succeeds; the finally block below
			// reverses both steps.
			Connect(port);

			try
			{
				AssignProducts();
			}
			finally
			{
				// Runs even if AssignProducts throws, so the board is asked to leave pro mode
				// before the exception reaches the caller. The mode switch is issued before
				// Disconnect, the same order CleanUpDevice uses.
				ChangeModeToSimple();
				Disconnect();
			}
		}

		/// <summary>
		/// Reads the serial number of the mirror on the connected board into a new product list.
		/// </summary>
		public void AssignProducts()
		{
			// A single transporter read, so the port must already be connected.
			var productTypeSerialNumber = GetProductSerialNumber();

			// A new list replaces the old one on every call, so repeated calls never accumulate
			// entries.
			ProductTypesList = new List<ProductProperties>();

			// A null serial or the no-device sentinel leaves the list empty. Any other value
			// yields exactly one entry of product type MR-15-30 carrying that serial.
			if (productTypeSerialNumber != null && !productTypeSerialNumber.Equals(MrE2ModuleSdkConstants.NoDeviceSerialNumber))
			{
				ProductTypesList.Add(new ProductProperties(new ProductType("MR-15-30"), productTypeSerialNumber));
			}
		}

		/// <summary>
		/// Replaced only by AssignProducts; null until the first call to it.
		/// </summary>
		public List<ProductProperties> ProductTypesList { get; private set; }
		/// <summary>
		/// Set once from the constructor argument; GetElectronicProperties takes the type and
		/// serial number from here rather than asking the board.
		/// </summary>
		public ElectronicProperties ElectronicsType { get; }

		public bool Connect(IDevicePort port)
		{
			// Returns the transporter's connection result unchanged.
			var status = _transporter.Connect(port);
			// Pro mode is requested only after a successful connection, and its own result is
			// discarded, so the return value reports the connection alone.
			if (status)
				_transporter.ChangeModeToPro();
			return status;
		}

		/// <summary>
		/// The MR-E-2 is reached over a COM port only, so an IP address connection always fails.
		/// </summary>
		public bool Connect(IIpAddressPortPair ipAddressPortPair)
		{
			return false;
		}

		public void Disconnect()
		{
			_transporter.Disconnect();
		}

		public bool GoToDfuMode()
		{
			return _transporter.GoToDfuMode();
		}

		public bool ChangeModeToPro()
		{
			return _transporter.ChangeModeToPro();
		}

		public bool ChangeModeToSimple()
		{
			return _transporter.ChangeModeToSimple();
		}

		public bool IsConnected()
		{
			return _transporter.IsConnected();
		}

		public bool Reconnect()
		{
			return _transporter.Reconnect();
		}

		public string GetElectronicSerialNumber()
		{
			return _transporter.GetElectronicSerialNumber();
		}

		public string GetProductSerialNumber()
		{
			return _transporter.GetProductSerialNumber();
		}

		/// <summary>
		/// Index and length go to the transporter unchanged; this class does no range checking on
		/// either.
		/// </summary>
		public byte[] GetMirrorEepromBytes(int index, int length)
		{
			return _transporter.GetMirrorEepromBytes(index, length);
		}

		public byte[] GetBoardEepromBytes(int index, int length)
		{
			return _transporter.GetBoardEepromBytes(index, length);
		}

		/// <summary>
		/// The byte array is handed over as is. This method does not call UnlockMirrorEepromWriting
		/// or LockMirrorEepromWriting itself, so any unlock and lock around it is left to the
		/// caller.
		/// </summary>
		public void SetMirrorEepromBytes(int index, byte[] bytes)
		{
			_transporter.SetMirrorEepromBytes(index, bytes);
		}

		public void SetBoardEepromBytes(int index, byte[] bytes)
		{
			_transporter.SetBoardEepromBytes(index, bytes);
		}

		public IProperty[] GetElectronicProperties()
		{
			// Type and serial number come from ElectronicsType, but the version string takes six
			// transporter reads, so a connection is needed. Example: major 1, minor 4, build 12,
			// id 2307, branch 3 and type 'R' give "1.4.12 (23-03-R)". The id is integer-divided by
			// 100, and D2 zero-pads the branch to two digits. GetBoardFirmwareRevisionVersion is
			// not part of the string.
			return new IProperty[]
			{
				new ElectronicTypeProperty(ElectronicsType.Type.Type),
				new ElectronicSerialNumberProperty(ElectronicsType.SerialNumber),
				new BoardVersionProperty(String.Format("{0}.{1}.{2} ({3}-{4:D2}-{5})", GetBoardFirmwareMajorVersion(), GetBoardFirmwareMinorVersion(), GetBoardFirmwareBuildVersion(), GetBoardFirmwareId()/100, GetBoardFirmwareBranch(), GetBoardFirmwareType())),
			};
		}

		public IProperty[] GetProductProperties(ProductProperties productProperty)
		{
			// Type and serial come from the passed ProductProperties. The two EEPROM version
			// numbers are read from the board at call time and turned into decimal strings.
			return new IProperty[]
			{
				new ProductTypeProperty(productProperty.Type.Type),
				new ProductSerialNumberProperty(productProperty.SerialNumber),
				new EepromVersionProperty(GetEepromVersion().ToString()),
				new EepromSubVersionProperty(GetEepromSubVersion().ToString())
			};
		}

		/// <summary>
		/// Returns whatever array the transporter builds; nothing is filtered or cached here.
		/// </summary>
		public IDeviceErrorState[] GetDeviceStatus()
		{
			return _transporter.GetDeviceErrorStates();
		}

		public void ResetErrorFlags()
		{
			_transporter.ResetErrorFlags();
		}

		/// <summary>
		/// Ends the session as the startup probe does: the board goes back to simple mode before the
		/// port closes, so it does not stay in pro mode after the program exits.
		/// </summary>
		public void CleanUpDevice()
		{
			ChangeModeToSimple();
			Disconnect();
		}

		public int GetEepromVersion()
		{
			return _transporter.GetEepromVersion();
		}

		public int GetEepromSubVersion()
		{
			return _transporter.GetEepromSubVersion();
		}

		public int GetBoardFirmwareId()
		{
			return _transporter.GetBoardFirmwareId();
		}

		public int GetBoardFirmwareBranch()
		{
			return _transporter.GetBoardFirmwareBranch();
		}

		public char GetBoardFirmwareType()
		{
			return _transporter.GetBoardFirmwareType();
		}

		/// <summary>
		/// Major, minor and build are also read one by one by GetElectronicProperties; each is a
		/// separate transporter call.
		/// </summary>
		public int GetBoardFirmwareMajorVersion()
		{
			return _transporter.GetBoardFirmwareMajorVersion();
		}

		public int GetBoardFirmwareMinorVersion()
		{
			return _transporter.GetBoardFirmwareMinorVersion();
		}

		public int GetBoardFirmwareRevisionVersion()
		{
			return _transporter.GetBoardFirmwareRevisionVersion();
		}

		public int GetBoardFirmwareBuildVersion()
		{
			return _transporter.GetBoardFirmwareBuildVersion();
		}

		public int GetPartConfiguration()
		{
			return _transporter.GetPartConfiguration();
		}

		public int GetPartConfigurationVersion()
		{
			return _transporter.GetPartConfigurationVersion();
		}

		public int GetMaxPositiveCurrent()
		{
			return _transporter.GetMaxPositiveCurrent();
		}

		public int GetMaxNegativeCurrent()
		{
			return _transporter.GetMaxNegativeCurrent();
		}

		public int GetTemperatureOffsetA()
		{
			return _transporter.GetTemperatureOffsetA();
		}

		public int GetTemperatureGradientA()
		{
			return _transporter.GetTemperatureGradientA();
		}

		public int GetTemperatureOffsetB()
		{
			return _transporter.GetTemperatureOffsetB();
		}

		public int GetTemperatureGradientB()
		{
			return _transporter.GetTemperatureGradientB();
		}

		/// <summary>
		/// Like the other axis setters below, this passes the axis and gain to the transporter
		/// unchanged; this class neither checks their range nor reads them back.
		/// </summary>
		public void WriteControlModeOfPidPGain(EAxis axis, float pGain)
		{
			_transporter.WriteControlModeOfPidPGain(axis, pGain);
		}

		public void WriteControlModeOfPidIGain(EAxis axis, float iGain)
		{
			_transporter.WriteControlModeOfPidIGain(axis, iGain);
		}

		public void WriteControlModeOfPidDGain(EAxis axis, float dGain)
		{
			_transporter.WriteControlModeOfPidDGain(axis, dGain);
		}

		/// <summary>
		/// The angle PID gains have their read and write calls together here, while the reads for
		/// the other PID gains sit near the end of the class.
		/// </summary>
		public float ReadControlModeAnglePidPGain(EAxis axis)
		{
			return _transporter.ReadControlModeAnglePidPGain(axis);
		}

		public void WriteControlModeAnglePidPGain(EAxis axis, float pGain)
		{
			_transporter.WriteControlModeAnglePidPGain(axis, pGain);
		}

		public float ReadControlModeAnglePidIGain(EAxis axis)
		{
			return _transporter.ReadControlModeAnglePidIGain(axis);
		}

		public void WriteControlModeAnglePidIGain(EAxis axis, float iGain)
		{
			_transporter.WriteControlModeAnglePidIGain(axis, iGain);
		}

		public float ReadControlModeAnglePidDGain(EAxis axis)
		{
			return _transporter.ReadControlModeAnglePidDGain(axis);
		}

		public void WriteControlModeAnglePidDGain(EAxis axis, float dGain)
		{
			_transporter.WriteControlModeAnglePidDGain(axis, dGain);
		}

		/// <summary>
		/// Only forwards the request. This class records no lock state, so it cannot tell whether
		/// mirror or board writing is currently unlocked.
		/// </summary>
		public void UnlockMirrorEepromWriting()
		{
			_transporter.UnlockMirrorEepromWriting();
		}

		public void LockMirrorEepromWriting()
		{
			_transporter.LockMirrorEepromWriting();
		}

		public void LockBoardEepromWriting()
		{
			_transporter.LockBoardEepromWriting();
		}

		public void UnlockBoardEepromWriting()
		{
			_transporter.UnlockBoardEepromWriting();
		}

		public int ReadStartupSnapshotNumber()
		{
			return _transporter.ReadStartupSnapshotNumber();
		}

		/// <summary>
		/// Writing the startup snapshot number and saving snapshot memory are separate calls; this
		/// class does not chain them.
		/// </summary>
		public void WriteStartupSnapshotNumber(int snapshotNumber)
		{
			_transporter.WriteStartupSnapshotNumber(snapshotNumber);
		}

		public void SaveSnapshotMemoryPersistence()
		{
			_transporter.SaveSnapshotMemoryPersistence();
		}

		public void ReparseMirrorEeprom()
		{
			_transporter.ReparseMirrorEeprom();
		}

		public float ReadLinearOutputStageAverageLimitPeriod(EAxis axis)
		{
			return _transporter.ReadLinearOutputStageAverageLimitPeriod(axis);
		}

		public void WriteLinearOutputStageAverageLimitPeriod(EAxis axis, float value)
		{
			_transporter.WriteLinearOutputStageAverageLimitPeriod(axis, value);
		}

		public float ReadLinearOutputStageAverageLimitSum(EAxis axis)
		{
			return _transporter.ReadLinearOutputStageAverageLimitSum(axis);
		}

		public void WriteLinearOutputStageAverageLimitSum(EAxis axis, float value)
		{
			_transporter.WriteLinearOutputStageAverageLimitSum(axis, value);
		}

		public float ReadLinearOutputStageCooldownPeriod(EAxis axis)
		{
			return _transporter.ReadLinearOutputStageCooldownPeriod(axis);
		}

		public void WriteLinearOutputStageCooldownPeriod(EAxis axis, float value)
		{
			_transporter.WriteLinearOutputStageCooldownPeriod(axis, value);
		}

		public void WriteInputSignalCurrent(EAxis axis, float value)
		{
			_transporter.WriteInputSignalCurrent(axis, value);
		}

		public void WriteInputSignalOpticalFeedback(EAxis axis, float value)
		{
			_transporter.WriteInputSignalOpticalFeedback(axis, value);
		}

		public void WriteInputSignalAngle(EAxis axis, float value)
		{
			_transporter.WriteInputSignalAngle(axis, value);
		}

		public float ReadInputSignalCurrent(EAxis axis)
		{
			return _transporter.ReadInputSignalCurrent(axis);
		}

		public float ReadInputSignalAngle(EAxis axis)
		{
			return _transporter.ReadInputSignalAngle(axis);
		}

		public float ReadInputSignalOpticalFeedback(EAxis axis)
		{
			return _transporter.ReadInputSignalOpticalFeedback(axis);
		}

		public float ReadInputSignalSignalGeneratorAmplitude(EAxis axis)
		{
			return _transporter.ReadInputSignalSignalGeneratorAmplitude(axis);
		}

		public float ReadInputSignalSignalGeneratorFrequency(EAxis axis)
		{
			return _transporter.ReadInputSignalSignalGeneratorFrequency(axis);
		}

		public float ReadInputSignalSignalGeneratorOffset(EAxis axis)
		{
			return _transporter.ReadInputSignalSignalGeneratorOffset(axis);
		}

		public float ReadInputSignalSignalGeneratorPhaseDelay(EAxis axis)
		{
			return _transporter.ReadInputSignalSignalGeneratorPhaseDelay(axis);
		}

		/// <summary>
		/// Shape is passed as a raw int here and in WriteInputSignalSignalGeneratorShape; this
		/// class does no mapping to named shapes.
		/// </summary>
		public int ReadInputSignalSignalGeneratorShape(EAxis axis)
		{
			return _transporter.ReadInputSignalSignalGeneratorShape(axis);
		}

		public void WriteInputSignalSignalGeneratorRunning(EAxis axis, bool isRunning)
		{
			_transporter.WriteInputSignalSignalGeneratorRunning(axis, isRunning);
		}

		public bool ReadInputSignalSignalGeneratorRunning(EAxis axis)
		{
			return _transporter.ReadInputSignalSignalGeneratorRunning(axis);
		}

		public void WriteInputSignalSignalGeneratorShape(EAxis axis, int value)
		{
			_transporter.WriteInputSignalSignalGeneratorShape(axis, value);
		}

		public void WriteInputSignalSignalGeneratorAmplitude(EAxis axis, float value)
		{
			_transporter.WriteInputSignalSignalGeneratorAmplitude(axis, value);
		}

		public void WriteInputSignalSignalGeneratorFrequency(EAxis axis, float value)
		{
			_transporter.WriteInputSignalSignalGeneratorFrequency(axis, value);
		}

		public void WriteInputSignalSignalGeneratorOffset(EAxis axis, float offset)
		{
			_transporter.WriteInputSignalSignalGeneratorOffset(axis, offset);
		}

		public void WriteInputSignalSignalGeneratorPhaseDelay(EAxis axis, float phaseDelay)
		{
			_transporter.WriteInputSignalSignalGeneratorPhaseDelay(axis, phaseDelay);
		}

		/// <summary>
		/// The unit is a raw int forwarded without mapping; ReadInputSignalSignalGeneratorUnit at
		/// the end of the class is its read counterpart.
		/// </summary>
		public void WriteInputSignalSignalGeneratorUnit(EAxis axis, int unit)
		{
			_transporter.WriteInputSignalSignalGeneratorUnit(axis, unit);
		}

		public void WriteInputConditioningOffsetAndScaleOffset(EAxis axis, float offset)
		{
			_transporter.WriteInputConditioningOffsetAndScaleOffset(axis, offset);
		}

		public void WriteInputConditioningOffsetAndScaleScale(EAxis axis, float scale)
		{
			_transporter.WriteInputConditioningOffsetAndScaleScale(axis, scale);
		}

		public float ReadInputConditioningOffsetAndScaleOffset(EAxis axis)
		{
			return _transporter.ReadInputConditioningOffsetAndScaleOffset(axis);
		}

		public float ReadInputConditioningOffsetAndScaleScale(EAxis axis)
		{
			return _transporter.ReadInputConditioningOffsetAndScaleScale(axis);
		}

		/// <summary>
		/// Takes the axis first and the input stage system second.
		/// </summary>
		public void ChangeActiveInputStageSystem(EAxis axis, EmrE2InputStageSystems inputStageSystem)
		{
			_transporter.ChangeActiveInputStageSystem(axis, inputStageSystem);
		}

		public EmrE2InputStageSystems ReadActiveInputStageSystem(EAxis axis)
		{
			return _transporter.ReadActiveInputStageSystem(axis);
		}

		public EMrE2ControlModeSystems ReadActiveControlModeStageSystem(EAxis axis)
		{
			return _transporter.ReadActiveControlModeStageSystem(axis);
		}

		/// <summary>
		/// Takes the system first and the axis second, the reverse of ChangeActiveInputStageSystem.
		/// Mixing up the order fails to compile because the two enum types differ.
		/// </summary>
		public void ChangeActiveControlModeStageSystem(EMrE2ControlModeSystems mrE2ControlModeSystem, EAxis axis)
		{
			_transporter.ChangeActiveControlModeStageSystem(mrE2ControlModeSystem, axis);
		}

		/// <summary>
		/// The whole generator setting goes over in one DTO, with the axis as the second argument;
		/// ReadInputSignalSignalGenerator returns the same DTO type.
		/// </summary>
		public void WriteInputSignalSignalGenerator(SignalGeneratorValuesDto singleAxis, EAxis axis)
		{
			_transporter.WriteInputSignalSignalGenerator(singleAxis, axis);
		}

		public SignalGeneratorValuesDto ReadInputSignalSignalGenerator(EAxis axis)
		{
			return _transporter.ReadInputSignalSignalGenerator(axis);
		}

		public IList<float> ReadArbitraryVectorValues(EAxis axis)
		{
			return _transporter.ReadArbitraryVectorValues(axis);
		}

		/// <summary>
		/// The list and startIndex go to the transporter unchanged; no bounds check against the
		/// vector length happens here.
		/// </summary>
		public void WriteArbitraryVectorValues(EAxis axis, IList<float> values, int startIndex)
		{
			_transporter.WriteArbitraryVectorValues(axis, values, startIndex);
		}

		public void WriteInputSignalArbitraryVectorRunning(EAxis axis, bool running)
		{
			_transporter.WriteInputSignalArbitraryVectorRunning(axis, running);
		}

		public bool ReadInputSignalArbitraryVectorRunning(EAxis axis)
		{
			return _transporter.ReadInputSignalArbitraryVectorRunning(axis);
		}

		public void WriteInputSignalArbitraryVectorSampleFrequency(EAxis axis, float value)
		{
			_transporter.WriteInputSignalArbitraryVectorSampleFrequency(axis, value);
		}

		/// <summary>
		/// Minimum and maximum sample frequency are only read. Nothing here clamps a value passed
		/// to WriteInputSignalArbitraryVectorSampleFrequency to that range.
		/// </summary>
		public float ReadInputSignalArbitraryVectorMinimumSampleFrequency(EAxis axis)
		{
			return _transporter.ReadInputSignalArbitraryVectorMinimumSampleFrequency(axis);
		}

		public float ReadInputSignalArbitraryVectorMaximumSampleFrequency(EAxis axis)
		{
			return _transporter.ReadInputSignalArbitraryVectorMaximumSampleFrequency(axis);
		}

		public void WriteInputSignalArbitraryVectorUnit(EAxis axis, int selectedOption)
		{
			_transporter.WriteInputSignalArbitraryVectorUnit(axis, selectedOption);
		}

		public int ReadInputSignalArbitraryVectorUnit(EAxis axis)
		{
			return _transporter.ReadInputSignalArbitraryVectorUnit(axis);
		}

		public float ReadInputSignalArbitraryVectorSampleFrequency(EAxis axis)
		{
			return _transporter.ReadInputSignalArbitraryVectorSampleFrequency(axis);
		}

		/// <summary>
		/// Separate from SaveSnapshotMemoryPersistence; each forwards its own request and neither
		/// calls the other.
		/// </summary>
		public void SaveVpuMemoryPersistence()
		{
			_transporter.SaveVpuMemoryPersistence();
		}

		public float ReadLinearOutputStageCurrentLimit(EAxis axis)
		{
			return _transporter.ReadLinearOutputStageCurrentLimit(axis);
		}

		public void WriteLinearOutputStageCurrentLimit(EAxis axis, float value)
		{
			_transporter.WriteLinearOutputStageCurrentLimit(axis, value);
		}

		public float ReadActualOutputOpticalFeedback(EAxis axis)
		{
			return _transporter.ReadActualOutputOpticalFeedback(axis);
		}

		public float ReadActualOutputAngle(EAxis axis)
		{
			return _transporter.ReadActualOutputAngle(axis);
		}

		public float ReadLinearOutputStageActualCurrent(EAxis axis)
		{
			return _transporter.ReadLinearOutputStageActualCurrent(axis);
		}

		/// <summary>
		/// Thresholds and readings are whole numbers passed through unchanged; no unit conversion
		/// happens here.
		/// </summary>
		public void WriteTemperatureElectronicThreshold(int temperatureThreshold)
		{
			_transporter.WriteTemperatureElectronicThreshold(temperatureThreshold);
		}

		public int ReadTemperatureElectronicThreshold()
		{
			return _transporter.ReadTemperatureElectronicThreshold();
		}

		public void WriteTemperatureDeviceThreshold(int temperatureThreshold)
		{
			_transporter.WriteTemperatureDeviceThreshold(temperatureThreshold);
		}

		public int ReadTemperatureDeviceThreshold()
		{
			return _transporter.ReadTemperatureDeviceThreshold();
		}

		public int ReadTemperatureElectronic()
		{
			return _transporter.ReadTemperatureElectronic();
		}

		public int ReadTemperatureDevice()
		{
			return _transporter.ReadTemperatureDevice();
		}

		/// <summary>
		/// The snapshot number is forwarded without checking it against
		/// ReadNumberOfAvailableSnapshots.
		/// </summary>
		public void LoadSnapshot(int snapshotNumber)
		{
			_transporter.LoadSnapshot(snapshotNumber);
		}

		public void SaveSnapshot(int snapshotNumber)
		{
			_transporter.SaveSnapshot(snapshotNumber);
		}

		public int ReadNumberOfAvailableSnapshots()
		{
			return _transporter.ReadNumberOfAvailableSnapshots();
		}

		/// <summary>
		/// These are the read counterparts of the WriteControlModeOfPid setters near the top of the
		/// class.
		/// </summary>
		public float ReadControlModeOfPidPGain(EAxis axis)
		{
			return _transporter.ReadControlModeOfPidPGain(axis);
		}

		public float ReadControlModeOfPidIGain(EAxis axis)
		{
			return _transporter.ReadControlModeOfPidIGain(axis);
		}

		public float ReadControlModeOfPidDGain(EAxis axis)
		{
			return _transporter.ReadControlModeOfPidDGain(axis);
		}

		public int ReadInputSignalSignalGeneratorUnit(EAxis axis)
		{
			return _transporter.ReadInputSignalSignalGeneratorUnit(axis);
		}
	}
}
