/*
 * Code-behind for the EEPROM grid. After a cell edit it rewrites the typed hexadecimal text as a
 * decimal string. When an element's visibility changes, it blocks the calling thread for the first
 * two changes of each sender, keyed by the sender's hash code.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using GeneralLensesModule.Utils;

namespace GeneralLensesModule.Mvvm.Views
{
    /// <summary>
    /// Interaction logic for EepromReadWriteView.xaml
    /// </summary>
    public partial class EepromReadWriteView
    {
        private readonly Dictionary<int, int> _alreadyCalled = new Dictionary<int, int>();
        public EepromReadWriteView()
        {
            InitializeComponent();
        }

        private void DataGrid_OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            var textBox = (TextBox)e.EditingElement;
            textBox.Text = ConvertToHexadecimal(textBox.Text);
        }

        /// <summary>
        /// Accepts an optional prefix whose second character is x or X and keeps at most the first
        /// two hex digits: "0x1F" gives "31" and "ABC" gives "171". Input that fails to parse, such
        /// as "zz", is returned unchanged.
        /// </summary>
        private string ConvertToHexadecimal(string input)
        {
            try
            {
                var hex = input;
                if (input.Length > 1)
                {
                    if (input[1].Equals('x') || input[1].Equals('X'))
                    {
                        hex = input.Split(input[1])[1];
                    }
                }

                if (hex.Length > 2)
                {
                    hex = hex.Substring(0, 2);
                }

                return int.Parse(hex, NumberStyles.HexNumber).ToString();
            }
            catch
            {
                return input;
            }
        }

        private void UIElement_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!_alreadyCalled.ContainsKey(sender.GetHashCode()))
            {
                _alreadyCalled.Add(sender.GetHashCode(), 1);
            }
            else
            {
                _alreadyCalled[sender.GetHashCode()] += 1;
            }

            // Counts 1 and 2 sleep for PlotRenderInterval milliseconds; from the third change on,
            // the handler returns at once.
            if (_alreadyCalled[sender.GetHashCode()] < 3)
            {
                Thread.Sleep(GeneralLensesModuleConstants.PlotRenderInterval);
            }
        }
    }
}
