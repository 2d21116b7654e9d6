/*
 * WPF user control whose code-behind only loads its XAML layout.
 */
using System.Windows.Controls;

namespace XprDriver.Mvvm.Views
{
    public partial class InputSystemView : UserControl
    {
        public InputSystemView()
        {
            InitializeComponent();
        }
    }
}
