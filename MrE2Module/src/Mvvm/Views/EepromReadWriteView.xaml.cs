using System.Globalization;
using System.Windows.Controls;

namespace MrE2Module.Mvvm.Views
{
    public partial class EepromReadWriteView : UserControl
    {
        public EepromReadWriteView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A cell shows and takes its byte as hex digits, while the binding reads decimal text: an
        /// entry such as "1F" is handed on as "31". Other text is left to the binding, which
        /// rejects it.
        /// </summary>
        private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditingElement is TextBox textBox &&
                byte.TryParse(textBox.Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
            {
                textBox.Text = value.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
