using System.Windows.Controls;

namespace OptoProduct.Mvvm.Views
{
    /// <summary>
    /// A dialog that asks for one text, such as a new name.
    /// </summary>
    public partial class DialogInputView : UserControl
    {
        public DialogInputView()
        {
            InitializeComponent();
        }
    }
}
