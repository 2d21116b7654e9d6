/*
 * Holds IsDevelopment, a static flag that any code can read or set. It starts as false.
 */
namespace BasicCameraModuleSdk.Utils
{
    public static class BasicCameraModuleSdkConstants
    {
        public static bool IsDevelopment { get; set; }
    }
}
