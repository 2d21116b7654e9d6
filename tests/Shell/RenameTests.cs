/*
 * Renames the selected XPR-Driver twice through the toolbox executor, once answered with a name
 * and once cancelled, then checks the store, the product manager and the shadow window flag.
 */
using System.Linq;
using EvmeVo.Services;
using OptoProduct.Tests.Platform;
using Unity;
using Xunit;

namespace OptoProduct.Tests.Shell
{
    /// <summary>
    /// Renaming through the rename dialog, from the electronics toolbox.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class RenameTests
    {
        [Fact]
        public void TheNewNameFromTheDialogRenamesTheSelectedElectronicAndACancelledDialogKeepsIt()
        {
            var shell = new ShellStart();
            var electronic = shell.AddXprDriver();
            var list = shell.ElectronicsState.List;

            shell.DialogService.NewName = "Bench driver";
            shell.Electronics.Rename(electronic);
            // A null NewName answers the input dialog as Cancel does, so this second rename must
            // leave "Bench driver" in place.
            shell.DialogService.NewName = null;
            shell.Electronics.Rename(electronic);

            Assert.Equal("Bench driver", shell.ElectronicsState.List.Single().Electronic.Id.Name);
            // The rename replaces the electronics list with a new instance instead of changing the
            // old one.
            Assert.NotSame(list, shell.ElectronicsState.List);
            Assert.Equal("Bench driver", shell.Platform.Container.Resolve<IProductManager>().GetAllElectronics().Single().Id.Name);
            // The shadow window must be closed again after both dialogs.
            Assert.False(shell.Store.GetState().IsShadowWindowOpen);
        }
    }
}
