/*
 * Code-behind for the EEPROM grid view. It rewrites edited cell text from hexadecimal to decimal
 * before the edit commits, passes mouse-wheel scrolling from inner controls to the enclosing
 * WidgetScrollViewer, and collapses all five expanders on a left click.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GeneralXprActuatorsModule.Mvvm.Views
{
    /// <summary>
    /// Interaction logic for EepromReadWriteView.xaml
    /// </summary>
    public partial class EepromReadWriteView : UserControl
    {
        public EepromReadWriteView()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// This runs before the edit commits, so the grid receives the decimal text produced by
        /// ConvertToHexadecimal; text that cannot be parsed is left as typed.
        /// </summary>
        private void DataGrid_OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            ((TextBox)e.EditingElement).Text = ConvertToHexadecimal(((TextBox)e.EditingElement).Text);
        }

        /// <summary>
        /// Parses up to two hex digits and returns them as a decimal string. For example, "0x1F" is
        /// split on the 'x' to "1F" and yields "31", and "ABC" is cut to "AB" and yields "171". Any
        /// failure, including empty input, returns the input unchanged.
        /// </summary>
        private string ConvertToHexadecimal(string input)
        {
            try
            {
                string sub = input;
                if (input.Length > 1)
                {
                    if (input[1].Equals('x') || input[1].Equals('X'))
                    {
                        sub = input.Split(input[1])[1];
                    }
                }

                if (sub.Length > 2)
                {
                    sub = sub.Substring(0, 2);
                }

                var value = int.Parse(sub,NumberStyles.HexNumber);
                return value.ToString();
            }
            catch
            {
                return input;
            }
        }

        private void UIElement_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!e.Handled)
            {
                // Marking the original event handled stops the inner control from scrolling
                // itself; a new MouseWheelEvent is then raised on the outer scroll viewer instead.
                e.Handled = true;
                var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) { RoutedEvent = UIElement.MouseWheelEvent, Source = sender };
                var parent = this.FindParent<WidgetScrollViewer>(((Control) sender).Parent);

                parent.OnMouseWheelTrigger(eventArg);
            }
        }

        /// <summary>
        /// Walks up the visual tree one parent per call and returns the first ancestor of type T,
        /// or null at the root.
        /// </summary>
        private T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            //get parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            //we've reached the end of the tree
            if (parentObject == null) return null;

            //check if the parent matches the type we're looking for
            if (parentObject is T parent)
                return parent;
            else
            {
                //use recursion to proceed with next level
                return FindParent<T>(parentObject);
            }
        }

        private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            VelrolioExpander.IsExpanded = false;
            TiCommonActuatorInterfaceStructureExpander.IsExpanded = false;
            TiHeaderExpander.IsExpanded = false;
            AwgDataSetsExpander.IsExpanded = false;
            AwgEdgeTablesExpander.IsExpanded = false;
        }
    }
}
