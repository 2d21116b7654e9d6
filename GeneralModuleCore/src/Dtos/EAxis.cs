/*
 * Two-axis selector with X fixed at 0 and Y at 1.
 */
namespace GeneralModuleCore.Dtos
{
	public enum EAxis
    {
        X = 0,
        Y = 1
    }
}
