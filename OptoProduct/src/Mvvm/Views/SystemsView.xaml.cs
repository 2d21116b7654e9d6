using System.Windows.Controls;

namespace OptoProduct.Mvvm.Views
{
    /// <summary>
    /// The systems toolbox: the systems of the selected electronic or product, then the other ones.
    /// </summary>
    public partial class SystemsView : UserControl
    {
        public SystemsView()
        {
            InitializeComponent();
        }
    }
}
