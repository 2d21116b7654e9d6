using System;
using LorsaLix.Device;
using LorsaLix.Dtos;
using EvmeVo.KnowledgeBase;

namespace EvmeVo.Device
{
    /// <summary>
    /// Transporter sending default answer for device to stick functionalty function.
    /// </summary>
    public class DummyInitializationTransporter : IInitializationTransporter
    {
        /// <summary>
        /// This function tells a connected device to change its mode to pro-mode and does not delays the answer. 
        /// </summary>
        /// <returns>Returns always true.</returns>
        public bool ChangeModeToPro()
        {
            // No command is sent. The call reports success immediately, so code that waits for a
            // mode change continues at once.
            return true;
        }

        /// <summary>
        /// This function tells a connected device to change its mode to simple-mode and does not delays the answer.
        /// </summary>
        /// <returns>Returns always true.</returns>
        public bool ChangeModeToSimple()
        {
            return true;
        }

        /// <summary>
        /// This function tells a connected device to go into the device firmware update mode.
        /// </summary>
        /// <returns>Returns always true.</returns>
        public bool GoToDfuMode()
        {
            return true;
        }

        /// <summary>
        /// This function connects a device transporter to a device.
        /// </summary>
        /// <param name="port"> Object containing the port name and PID of the device to connect.</param>
        /// <returns>Returns always true.</returns>
        public bool Connect(IDevicePort port)
        {
            // The port is ignored and success is always reported. Connect in
            // InitializationController therefore goes on to its PID lookup with whatever port it
            // was given.
            return true;
        }

        /// <summary>
        /// This function disconnects the device.
        /// </summary>
        public void Disconnect()
        {
        }

        /// <summary>
        /// This function checks the actual connection state.
        /// </summary>
        /// <returns>Returns always true.</returns>
        public bool IsConnected()
        {
            // Stays true even after Disconnect, because this transporter keeps no connection
            // state.
            return true;
        }

        /// <summary>
        /// Checks whether the Controller is still connected and opens a connection if the connection is lost.
        /// </summary>
        /// <returns>Returns always true.</returns>
        public bool Reconnect()
        {
            // Always reports a live connection, so reconnect logic is never exercised against this
            // transporter.
            return true;
        }

        /// <summary>
        /// This function returns the serial number of the electronic board.
        /// </summary>
        /// <returns>Returns the serial number of the electronic board as string.</returns>
        public string GetElectronicSerialNumber()
        {
            // Each call returns a fresh random serial. It is not null, so the null check in
            // InitializationController.Connect always passes with this transporter.
            return GetSerialNumber();
        }

        /// <summary>
        /// This function returns the serial number of the product board.
        /// </summary>
        /// <returns>Returns the serial number of the product board as string.</returns>
        public string GetProductSerialNumber()
        {
            // Drawn independently of the electronic serial, so the product and electronic serials
            // of the dummy device never share a value by design.
            return GetSerialNumber();
        }

        /// <summary>
        /// This function returns the bytes from the EEPROM. This EEPROM contains mirror specific bytes.
        /// </summary>
        /// <param name="index">The index at which to start the reading.</param>
        /// <param name="length">The number of bytes to read.</param>
        /// <returns>Returns always null.</returns>
        public byte[] GetMirrorEepromBytes(int index, int length)
        {
            // Callers reading EEPROM through this transporter receive null rather than an empty
            // array and must handle that. The index and length are ignored.
            return null;
        }

        /// <summary>
        /// This function returns the bytes from the EEPROM. This EEPROM contains board specific bytes.
        /// </summary>
        /// <param name="index">The index at which to start the reading.</param>
        /// <param name="length">The number of bytes to read.</param>
        /// <returns>Returns always null.</returns>
        public byte[] GetBoardEepromBytes(int index, int length)
        {
            // Returns null for any range, just like the mirror EEPROM read, so board data is never
            // available in tests.
            return null;
        }

        /// <summary>
        /// This function loads some bytes to the EEPROM. This EEPROM contains mirror specific bytes.
        /// </summary>
        /// <param name="index">The index at which to start to write the bytes.</param>
        /// <param name="inputBytes">The bytes to write to the EEPROM.</param>
        public void SetMirrorEepromBytes(int index, byte[] inputBytes)
        {
        }

        /// <summary>
        /// This function loads some bytes to the EEPROM. This EEPROM contains board specific bytes.
        /// </summary>
        /// <param name="index">The index at which to start to write the bytes.</param>
        /// <param name="inputBytes">The bytes to write to the EEPROM.</param>
        public void SetBoardEepromBytes(int index, byte[] inputBytes)
        {
        }

        /// <summary>
        /// This function returns the type of the laser product board.
        /// </summary>
        /// <returns>Returns the laser product board type as a string.</returns>
        public string GetProductType()
        {
            // A fixed type string, so every dummy device reports the same product board whatever
            // port it was connected on.
            return "MR-15-30";
        }

        /// <summary>
        /// This function returns the type of the electronic board.
        /// </summary>
        /// <returns>Returns the electronic board type as a string.</returns>
        public string GetElectronicType()
        {
            // A fixed electronic board type that matches the value returned by
            // InitializationTransporter, so both transporters report the same board.
            return "MR-E-2";
        }

        /// <summary>
        /// This function loads some bytes to the VPM-EEPROM.
        /// </summary>
        /// <param name="index">The index at which to start writing the bytes.</param>
        /// <param name="inputBytes">The bytes to write to the EEPROM.</param>
        public void SetVpmBytes(int index, byte[] inputBytes)
        {
        }

        /// <summary>
        /// This function returns the bytes from the VPM-EEPROM.
        /// </summary>
        /// <param name="index">The index at which to start the reading.</param>
        /// <param name="length">The number of bytes to read.</param>
        /// <returns>Returns always null.</returns>
        public byte[] GetVpmBytes(int index, int length)
        {
            return null;
        }

        /// <summary>
        /// Gets the device error state, that vary between product and scanhead devices.
        /// </summary>
        /// <returns>Returns an empty list of device error states.</returns>
        public EDeviceErrorState[] GetDeviceErrorStates()
        {
            // Returns an empty array, never null, so callers can iterate it without a null check
            // and always see an error-free device.
            return new EDeviceErrorState[0];
        }

        /// <summary>
        /// Resets the error flags
        /// </summary>
        public void ResetErrorFlags()
        {
        }

        /// <summary>
        /// This function returns the eeprom version 
        /// </summary>
        /// <returns>Returns the eepr version</returns>
        public int GetEepromVersion()
        {
            // The same fixed value is returned by every version and configuration getter below,
            // regardless of the device.
            return -2;
        }

        /// <summary>
        ///  This function returns the eeprom sub version 
        /// </summary>
        /// <returns>Returns the eepr version</returns>
        public int GetEepromSubVersion()
        {
            return -2;
        }

        /// <summary>
        /// This function returns the electronic config
        /// </summary>
        /// <returns>Returns the electonic config</returns>
        public int GetPartConfiguration()

        {
            return -2;
        }

        /// <summary>
        /// This function returns the electonic config version
        /// </summary>
        /// <returns>Returns the electonic config</returns>
        public int GetPartConfigurationVersion()
        {
            return -2;
        }

        /// <summary>
        /// Maximum allowed current
        /// </summary>
        /// <returns>Returns the Maximum allowed current</returns>
        public int MaxPositiveCurrent()
        {
            return -2;
        }

        /// <summary>
        /// One generator is shared by every instance, so serial numbers from different dummy
        /// transporters come from a single sequence instead of repeating per instance.
        /// </summary>
        private static readonly System.Random _randomGenerator = new System.Random();


        /// <summary>
        /// Builds a fake serial from four uppercase letters followed by a four-digit number, for
        /// example "KQPD4821". A new value is produced on each call, so two calls never have to
        /// agree.
        /// </summary>
        protected string GetSerialNumber()
        {
            // Random.Next excludes its upper bound, so the numeric part always has exactly four
            // digits and never a leading zero.
            return GetRandomPrefix() + _randomGenerator.Next(1000, 9999);
        }

        /// <summary>
        /// Static so it can use the shared generator without an instance. It is protected so
        /// derived test transporters can build their own serials with the same format.
        /// </summary>
        protected static string GetRandomPrefix()
        {
            // Starts empty and grows by one character per pass. Four passes give a fixed prefix
            // length of four.
            string prefix = "";
            for (int i = 0; i < 4; i++)
            {
                int randValue = _randomGenerator.Next(0, 25);
                // Adding the offset to the random value maps it onto the uppercase ASCII letters
                // starting at 'A', so the prefix holds only capital letters.
                prefix += (Char)(randValue + 65);
            }
            return prefix;
        }
    }
}
