// Stand-in for LiveCharts.Wpf's CartesianChart: a plain control in its place that draws no chart.
using System.Windows.Controls;

namespace LiveCharts.Wpf
{
    public class CartesianChart : Control
    {
    }
}
