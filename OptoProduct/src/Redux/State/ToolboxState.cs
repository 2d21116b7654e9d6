namespace OptoProduct.Redux.State
{
    /// <summary>
    /// The toolboxes of the main window: the connected electronics and the products of the
    /// selected one.
    /// </summary>
    public class ToolboxState
    {
        public ToolboxState(ElectronicsState electronics, ProductsState products)
        {
            Electronics = electronics;
            Products = products;
        }

        public ElectronicsState Electronics { get; }

        public ProductsState Products { get; }
    }
}
