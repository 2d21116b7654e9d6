using System;
using System.Collections.Generic;
using LorsaLix.Device;

namespace SharedModuleSdk.Device
{
    public abstract partial class AbstractSpecificDeviceTransporter<TDriver, TInterfaceDriver>
    {
        protected int GetSystemRegisterValue(ESystemValueRegisters registerId)
        {
            return GetSystemRegisterValue((int) registerId);
        }

        /// <summary>
        /// Reads one int register with a GetValue frame. The 4-byte value starts at byte 4 of the
        /// reply. Without a reply the result is -1.
        /// </summary>
        protected int GetSystemRegisterValue(int registerId)
        {
            var message = ConstructMessage(ECommandId.GetValue, new List<byte[]> {GetRegisterIdBytes(registerId)});
            var response = Driver.SendMessageWithResponseLocked(message, CalculateResponseLength());
            if (response == null)
                return -1;

            return BitConverter.ToInt32(GetValueBytesFromResponse(response, Resources.SharedModuleSdkConstants.MessagePayloadStartIndex), 0);
        }
    }
}
