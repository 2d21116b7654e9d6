/*
 * Kind of a notification; the values are numbered 0 to 3 in order.
 */
namespace LorsaLix.Dtos
{
    public enum ENotificationType
    {
        Success,
        Info,
        Warning,
        Error
    }
}
