// Stand-in for LiveCharts' LiveCharts.ChartValues<T>: the observable values of a chart series.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LiveCharts
{
    public class ChartValues<T> : ObservableCollection<T>
    {
        public ChartValues()
        {
        }

        public ChartValues(IEnumerable<T> collection) : base(collection)
        {
        }
    }
}
