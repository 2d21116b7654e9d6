using MrE2ModuleSdk.Services;
using System;

namespace MrE2ModuleSdk.Services
{
    /// <summary>
    /// Convert manager implementation 
    /// </summary>
    public class ConvertManager : IConvertManager
    {
        /// <summary>
        /// Method to convert radians to degrees
        /// </summary>
        /// <param name="radians">Value to be converted</param>
        /// <returns>the converted value</returns>
        public float ConvertRadiansToDegrees(float radians)
        {
            // The product is computed in double and then cast to float, so very large inputs can
            // round or become infinity. Example: 1.0 gives about 57.29578.
            return (float)(radians * (180.0 / Math.PI));
        }

        /// <summary>
        /// Method to convert degrees to radians
        /// </summary>
        /// <param name="degrees">Value to be converted</param>
        /// <returns>the converted value</returns>
        public float ConvertDegreesToRadians(float degrees)
        {
            // Same double-then-float path as the reverse conversion. Example: 180 gives about
            // 3.141593, so a round trip may not return the exact input.
            return (float)(degrees * (Math.PI / 180));
        }
    }
}
