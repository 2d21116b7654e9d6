using System.Collections.Generic;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace OptoProduct.Tests.Platform
{
    /// <summary>
    /// The test module's controllers, one per electronic id.
    /// </summary>
    public class TestDeviceControllerResolver : IDeviceControllerResolver
    {
        public Dictionary<EntityId, TestDeviceController> Controllers { get; } = new Dictionary<EntityId, TestDeviceController>();

        public ISpecificDeviceController Resolve(ElectronicProperties electronicProperties, EntityId electronicId, EConnectionType connectionType)
        {
            var controller = new TestDeviceController(electronicProperties);
            Controllers[electronicId] = controller;
            return controller;
        }

        public ISpecificDeviceController Get(EntityId electronicId)
        {
            return Controllers.TryGetValue(electronicId, out var controller) ? controller : null;
        }

        public void Unregister(EntityId electronicId)
        {
            Controllers.Remove(electronicId);
        }
    }
}
