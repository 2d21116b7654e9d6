using System;
using System.IO;
using Xunit;

namespace OptoProduct.Tests.Platform
{
    /// <summary>
    /// The loader's container and LoadedModules are static: the tests that load run one at a time.
    /// For them, the test module (this assembly, exporting TestModuleRegistrar) lies in its own
    /// folder of the Modules folder beside the tests.
    /// </summary>
    [CollectionDefinition(Name)]
    public class PlatformCollection : ICollectionFixture<PlatformCollection.TestModuleFolder>
    {
        public const string Name = "ApplicationCoreLoader";

        public class TestModuleFolder : IDisposable
        {
            private readonly string _folder = Path.Combine(AppContext.BaseDirectory, "Modules", "PlatformTestModule");

            public TestModuleFolder()
            {
                Directory.CreateDirectory(_folder);
                var assembly = typeof(TestModuleRegistrar).Assembly.Location;
                File.Copy(assembly, Path.Combine(_folder, Path.GetFileName(assembly)), true);
            }

            public void Dispose()
            {
                Directory.Delete(_folder, true);
            }
        }
    }
}
