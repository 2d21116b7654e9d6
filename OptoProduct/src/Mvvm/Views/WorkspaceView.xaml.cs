using System.Windows.Controls;

namespace OptoProduct.Mvvm.Views
{
    /// <summary>
    /// The dashboards: one tab each, and the widgets of the one shown.
    /// </summary>
    public partial class WorkspaceView : UserControl
    {
        public WorkspaceView()
        {
            InitializeComponent();
        }
    }
}
