using System;
using GeneralModuleCore.Dtos;

namespace GardasoftDriverModule.Services
{
    public class GardasoftDriverModeEnumToStringConverterService : IGardasoftDriverModeEnumToStringConverterService
    {
        /// <summary>
        /// The mode's description; a number no mode has is shown as that number.
        /// </summary>
        public string ConverModeToString(EGardasoftDriverMode mode)
        {
            return Enum.IsDefined(mode) ? mode.ToDescriptionString() : mode.ToString();
        }
    }
}
