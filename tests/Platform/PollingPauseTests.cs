using GeneralModuleCore.Services;
using LorsaLix.Dtos;
using OptoProduct.Tests.XprModule;
using Unity;
using Xunit;

namespace OptoProduct.Tests.Platform
{
    /// <summary>
    /// The pause and restart of an electronic's polling that a module asks for, for an electronic
    /// the platform does not hold.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class PollingPauseTests
    {
        [Fact]
        public void PausingAnElectronicThatIsNotHeldRaisesNothing()
        {
            var start = new XprDriverModuleStart();

            start.Container.Resolve<IPollingPauseManager>().PausePolling(new EntityId(4711, "DVLP1234"));
            start.Container.Resolve<IPollingPauseManager>().RestartPolling(new EntityId(4711, "DVLP1234"));

            Assert.Empty(start.PollingEvents);
        }
    }
}
