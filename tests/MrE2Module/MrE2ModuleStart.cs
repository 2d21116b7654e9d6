using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvmeVo.Dtos;
using EvmeVo.Services;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GeneralModuleUi.Redux;
using LorsaLix.Device;
using LorsaLix.Dtos;
using MrE2Module.Services;
using OptoProduct.Tests.Platform;
using Unity;

namespace OptoProduct.Tests.MrE2Module
{
    /// <summary>
    /// The program started headless with the MR-E-2 module in Modules/MR-E-2/, and the development
    /// MR-E-2 connected as the add-electronics dialog connects it. The file dialogs of import and
    /// export pick one temporary file.
    /// </summary>
    internal class MrE2ModuleStart
    {
        public static readonly ElectronicType MrE2 = new ElectronicType("MR-E-2");

        public MrE2ModuleStart()
        {
            Container = PlatformStart.Load();
            Container.RegisterInstance<IComportManager>(new ListedComportManager());
            Container.Resolve<ModuleContextDto>(MrE2.Type).Context.RegisterInstance<IFileHandlerManager>(new PickedFile(FilePath));
            ElectronicsManager = Container.Resolve<IElectronicsManager>();
        }

        public UnityContainer Container { get; }

        public IElectronicsManager ElectronicsManager { get; }

        public IPlatformContextResolver ContextResolver => Container.Resolve<IPlatformContextResolver>();

        public string FilePath { get; } = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");

        public List<string> Notifications { get; } = new List<string>();

        public ElectronicItemState Connect()
        {
            return ElectronicsManager.Connect(ElectronicsManager.GetAvailablePorts()
                .Single(device => Equals(device.ElectronicItem.Properties.Type, MrE2)));
        }

        public ISpecificDeviceController GetController(ElectronicItemState electronic)
        {
            return ContextResolver.Resolve<IDeviceControllerResolver>(MrE2).Get(electronic.Id);
        }

        /// <summary>
        /// As a widget of the mirror gets its executor: from the module's container, then its model,
        /// then the widget id. Its actions go through the module's reducers back into it, as the
        /// shell's store does, and its notifications are collected.
        /// </summary>
        public T ResolveExecutor<T>(ElectronicItemState electronic) where T : IWidgetViewExecutor
        {
            var product = Container.Resolve<IProductManager>().GetProducts(electronic).Single();
            var executor = ContextResolver.Resolve<T>(MrE2);
            executor.PostConstructor();
            executor.WidgetId = new WidgetId(new EntityId(1, "Widget"), electronic.Id, product.Id, product.Properties);
            var reducers = ContextResolver.ResolveAll<IWidgetReducer>(MrE2);
            executor.DispatchModel += action => executor.PropagateModelChange(reducers
                .Single(reducer => reducer.ActionType == action.GetType()).Execute(executor.MvvmModel, action));
            executor.ShowNotificationEvent += (text, type, time) => Notifications.Add(text);
            return executor;
        }

        private class PickedFile : IFileHandlerManager
        {
            private readonly string _path;

            public PickedFile(string path)
            {
                _path = path;
            }

            public string GetFilePathWithOpenFileDialog(string extension, string filter)
            {
                return _path;
            }

            public string GetFilePathWithSaveFileDialog(string fileName, string extension, string filter)
            {
                return _path;
            }
        }
    }
}
