using System;
using LorsaLix.Dtos;

namespace LorsaLix.Utilities
{
    /// <summary>
    /// Tags an error state with its severity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ErrorStatePriorityAttribute : Attribute
    {
        public EDeviceErrorType Priority { get; }

        public ErrorStatePriorityAttribute(EDeviceErrorType priority)
        {
            Priority = priority;
        }
    }
}
