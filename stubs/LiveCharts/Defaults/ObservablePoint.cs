// Stand-in for LiveCharts' LiveCharts.Defaults.ObservablePoint: a chart point of X and Y.
namespace LiveCharts.Defaults
{
    public class ObservablePoint
    {
        public ObservablePoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }
    }
}
