using System;

namespace MrE2Module.Services
{
    /// <summary>
    /// Implementations may return a deployment version rather than the assembly's own.
    /// </summary>
    public interface IAssemblyVersionManager
    {
        /// <summary>
        ///     Get the executing Assembly's Version
        /// </summary>
        Version GetAssemblyVersion();
    }
}
