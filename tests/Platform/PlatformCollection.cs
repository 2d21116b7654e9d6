using Xunit;

namespace OptoProduct.Tests.Platform
{
    /// <summary>
    /// The loader's container and LoadedModules are static: the tests that load run one at a time,
    /// with the modules the build lays out in the Modules folder beside the tests.
    /// </summary>
    [CollectionDefinition(Name)]
    public class PlatformCollection
    {
        public const string Name = "ApplicationCoreLoader";
    }
}
