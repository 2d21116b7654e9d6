using EvmeVo.Dtos;
using GeneralModuleCore.Services;
using LorsaLix.Dtos;
using OptoProduct.Tests.XprModule;
using Unity;
using Xunit;

namespace OptoProduct.Tests.Platform
{
    /// <summary>
    /// The pause and restart of an electronic's polling that a module asks for, on the connected
    /// development XPR-Driver.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class PollingPauseTests
    {
        [Fact]
        public void AModulePausesAndRestartsThePollingOfAnElectronic()
        {
            var start = new XprDriverModuleStart();
            var electronic = start.Connect();
            var pollingPauseManager = start.Container.Resolve<ModuleContextDto>(XprDriverModuleStart.XprDriver.Type)
                .Context.Resolve<IPollingPauseManager>();

            pollingPauseManager.PausePolling(electronic.Id.Copy());
            pollingPauseManager.RestartPolling(electronic.Id.Copy());

            Assert.Equal(new[] {"added ABCD4567", "removed ABCD4567", "added ABCD4567"}, start.PollingEvents);
        }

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
