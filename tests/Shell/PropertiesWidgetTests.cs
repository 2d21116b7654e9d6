/*
 * Tests check the keyed properties that the properties widget's executor loads for an XPR-Driver,
 * for its actuator and for an MR-E-2 mirror. Each test gets a container from a headless start,
 * then calls Load, which resolves the executor, runs PostConstructor, sets the widget id and calls
 * LoadProperties with the electronic type and, for a product widget, the product type. The
 * assertions then read the model's Properties list in order, keys first and then the Type value at
 * index 0. Keys are compared exactly as the executor yields them, trailing colons included.
 */
using System.Linq;
using EvmeVo.Services;
using GeneralModuleUi.Dto;
using LorsaLix.Dtos;
using OptoProduct.Mvvm.ViewExecutors;
using OptoProduct.Tests.MrE2Module;
using OptoProduct.Tests.Platform;
using OptoProduct.Tests.XprModule;
using Unity;
using Xunit;

namespace OptoProduct.Tests.Shell
{
    /// <summary>
    /// The properties widget's executor, as the platform builds it for a widget: with the widget's
    /// id, then the types it serves. The modules' pictures (System.Drawing and WPF) do not load
    /// here.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class PropertiesWidgetTests
    {
        [Fact]
        public void ThePropertiesExecutorLoadsTheXprDriversAndItsActuatorsKeyedProperties()
        {
            var shell = new ShellStart();
            var electronic = shell.AddXprDriver();
            var product = shell.Store.GetState().ToolboxState.Products.List.Single();

            // With no product id or properties in the widget id and a null product type, the
            // executor lists the driver's own keys, ending in the board version.
            var electronicWidget = Load(shell.Platform.Container, new WidgetId(new EntityId(2001, "Properties"), electronic.Id, null, null),
                XprDriverModuleStart.XprDriver, null);
            // The same entity id 2001 "Properties" is used, now with the actuator's id, properties
            // and product type, and the last key becomes the EEPROM version.
            var productWidget = Load(shell.Platform.Container, new WidgetId(new EntityId(2001, "Properties"), electronic.Id, product.Id, product.Properties),
                XprDriverModuleStart.XprDriver, product.Properties.Type);

            Assert.Equal(new[] {"Type", "Serial number", "Board version:"}, electronicWidget.Model.Properties.Select(property => property.Key));
            // Index 0 is the Type entry, which for the driver holds the electronic type's name.
            Assert.Equal("XPR-Driver", electronicWidget.Model.Properties[0].Value);
            Assert.Equal(new[] {"Type", "Serial number", "EEPROM version:"}, productWidget.Model.Properties.Select(property => property.Key));
            // For the actuator, the Type value is the product type's name, which carries its
            // driver in parentheses.
            Assert.Equal("XPR-Actuator (XPR-Driver)", productWidget.Model.Properties[0].Value);
        }

        /// <summary>
        /// The mirror's EEPROM version and subversion have their keys in the MR-E-2 module.
        /// </summary>
        [Fact]
        public void TheMrE2MirrorsPropertiesComeWithTheirEepromVersions()
        {
            var start = new MrE2ModuleStart();
            var electronic = start.Connect();
            // Single expects the MR-E-2 connection to yield exactly one product and throws
            // otherwise.
            var product = start.Container.Resolve<IProductManager>().GetProducts(electronic).Single();

            var widget = Load(start.Container, new WidgetId(new EntityId(2001, "Properties"), electronic.Id, product.Id, product.Properties),
                MrE2ModuleStart.MrE2, product.Properties.Type);

            // The mirror adds the EEPROM subversion key after the version key, for four keys in
            // all.
            Assert.Equal(new[] {"Type", "Serial number", "EEPROM version:", "EEPROM subversion:"},
                widget.Model.Properties.Select(property => property.Key));
        }

        /// <summary>
        /// The executor is returned after loading, so each test reads its Model directly.
        /// </summary>
        private static IPropertiesWidgetViewExecutor Load(UnityContainer container, WidgetId widgetId, ElectronicType electronicType,
            ProductType productType)
        {
            var executor = container.Resolve<IPropertiesWidgetViewExecutor>();
            executor.PostConstructor();
            executor.WidgetId = widgetId;
            executor.LoadProperties(electronicType, productType);
            return executor;
        }
    }
}
