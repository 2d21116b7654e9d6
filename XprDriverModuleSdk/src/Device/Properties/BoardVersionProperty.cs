using LorsaLix.Dtos;

namespace XprDriverModuleSdk.Device.Properties
{
    /// <summary>
    /// The board version.
    /// </summary>
    public class BoardVersionProperty : IProperty
    {
        /// <summary>
        /// Initializes the board version property.
        /// </summary>
        /// <param name="property">The board version.</param>
        public BoardVersionProperty(string property = null)
        {
            // A null value is allowed and stored as is.
            Property = property;
        }

        /// <inheritdoc />
        /// <seealso cref="GeneralModuleCore.Dtos.GeneralProductProperties.PROPERTY_BOARD_VERSION"/>
        public int Id => 11;

        /// <inheritdoc />
        public string Property { get; }
    }
}
