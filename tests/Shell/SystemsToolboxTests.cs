using System;
using System.Linq;
using System.Threading;
using GeneralModuleUi.Device;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using LorsaLix.Dtos;
using MrE2Module.Mvvm.Models;
using MrE2Module.Mvvm.ViewExecutors;
using MrE2ModuleSdk.Device.Systems;
using OptoProduct.Holders;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.State;
using OptoProduct.Services;
using OptoProduct.Tests.MrE2Module;
using OptoProduct.Tests.Platform;
using OptoProduct.Tests.XprModule;
using Redux;
using Unity;
using Xunit;
using XprText = XprDriverModule.Resources.Localization.Localization;

namespace OptoProduct.Tests.Shell
{
    /// <summary>
    /// The systems toolbox and the dashboards, on the shell's store. The systems toolbox's executor,
    /// whose model holds WPF values, and the modules' device systems, which name their WPF views,
    /// do not load here: the XPR-Driver's device systems are stood in for by their ids and names, and
    /// a widget is put on a dashboard with the action the executor dispatches.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class SystemsToolboxTests
    {
        [Fact]
        public void TheSystemsOfTheSelectedXprDriverAndOfItsActuatorComeFromThePortfolioTableAndTheModulesUiSystems()
        {
            var shell = new ShellStart();
            var module = shell.Platform.Container.Resolve<EvmeVo.Dtos.ModuleContextDto>(XprDriverModuleStart.XprDriver.Type).Context;
            module.RegisterInstance<IUiDeviceSystem>("Temperature", new DeviceSystem(1, XprText.TemperatureSensorName));
            module.RegisterInstance<IUiDeviceSystem>("Input", new DeviceSystem(2, XprText.InputSystemName));
            module.RegisterInstance<IUiDeviceSystem>("Eeprom", new DeviceSystem(3, XprText.EepromReadoutName));
            var systems = shell.Platform.Container.Resolve<ISystemsManager>();
            var electronic = shell.AddXprDriver();
            var product = shell.Store.GetState().ToolboxState.Products.List.Single();

            Assert.Equal(new[] {"2 " + XprText.InputSystemName}, Names(systems.GetSystems(electronic, null)));
            Assert.Equal(new[] {"2001 Properties"}, Names(systems.GetOtherSystems(electronic, null)));
            Assert.Equal(new[] {"1 " + XprText.TemperatureSensorName, "3 " + XprText.EepromReadoutName},
                Names(systems.GetSystems(electronic, product)));
            Assert.Equal(new[] {"2001 Properties"}, Names(systems.GetOtherSystems(electronic, product)));
        }

        /// <summary>
        /// A widget already on a dashboard is not added twice; on a second dashboard it shares its
        /// content, and closing it there keeps it for opening again.
        /// </summary>
        [Fact]
        public void AddingASystemPutsOneWidgetOnTheDashboardAndAddingItAgainDoesNot()
        {
            var shell = new ShellStart();
            var electronic = shell.AddXprDriver();
            var widgetId = new WidgetId(new EntityId(2001, "Properties (ABCD4567)"), electronic.Id, null, null);
            var content = new WidgetContentState(new AbstractWidgetModel(), new CancellationTokenSource());

            shell.Store.Dispatch(new AddSystemToDashboardAction(widgetId, null, content, -1));
            shell.Store.Dispatch(new AddSystemToDashboardAction(widgetId, null, content, -1));
            Assert.Single(Workspace(shell).Dashboards.Single().WidgetList);
            shell.Store.Dispatch(new AddDashboardAction());
            shell.Store.Dispatch(new AddSystemToDashboardAction(widgetId, null, content, -1));

            Assert.Equal(new[] {1, 1}, Workspace(shell).Dashboards.Select(dashboard => dashboard.WidgetList.Count));
            Assert.Same(content, Workspace(shell).Dashboards[1].WidgetList.Single().Content);
            Assert.True(shell.Platform.Container.Resolve<IWidgetViewHolder>().WidgetAlreadyOnOtherDashboard(widgetId));
            shell.Store.Dispatch(new CloseWidgetAction(widgetId));
            Assert.Empty(Workspace(shell).Dashboards[1].WidgetList);
            Assert.Same(content, Workspace(shell).AllWidgetList.Single().Content);
        }

        /// <summary>
        /// The board EEPROM widget's toggle goes through the store, whose reducer hands it to the
        /// MR-E-2 module's reducer of that action and system: the new model stands on the dashboard.
        /// </summary>
        [Fact]
        public void AWidgetsActionChangesItsModelInTheStoreThroughItsModulesReducer()
        {
            var start = new MrE2ModuleStart();
            var store = start.Container.Resolve<IStore<ReduxState>>();
            var electronic = start.Connect();
            store.Dispatch(new AddElectronicAction(electronic));
            var executor = start.ContextResolver.Resolve<IBoardEepromReadWriteViewExecutor>(MrE2ModuleStart.MrE2);
            executor.PostConstructor();
            executor.WidgetId = new WidgetId(new EntityId(new BoardEepromReadWriteDeviceSystem().Id, "Board EEPROM"), electronic.Id, null, null);
            executor.DispatchModel += action => store.Dispatch(action);
            store.Dispatch(new AddSystemToDashboardAction(executor.WidgetId, null,
                new WidgetContentState(executor.MvvmModel, new CancellationTokenSource()), -1));

            executor.ToggleSettingsVisible();

            var model = store.GetState().WorkspaceState.Dashboards.Single().WidgetList.Single().Content.Model;
            Assert.True(((BoardEepromReadWriteModel) model).IsSettingVisible);
            Assert.False(((BoardEepromReadWriteModel) executor.MvvmModel).IsSettingVisible);
            Assert.Same(model, store.GetState().WorkspaceState.AllWidgetList.Single().Content.Model);
        }

        private static WorkspaceState Workspace(ShellStart shell)
        {
            return shell.Store.GetState().WorkspaceState;
        }

        private static string[] Names(System.Collections.Generic.IEnumerable<Dto.SystemState> systems)
        {
            return systems.Select(system => system.Id.Id + " " + system.Id.Name).ToArray();
        }

        /// <summary>
        /// Stands in for a module's device system, which names its WPF view.
        /// </summary>
        private class DeviceSystem : IUiDeviceSystem
        {
            public DeviceSystem(long id, string label)
            {
                Id = id;
                Label = label;
            }

            public long Id { get; }

            public string Label { get; }

            public WidgetUi GetUiWidget(WidgetId widgetId)
            {
                throw new NotSupportedException();
            }
        }
    }
}
