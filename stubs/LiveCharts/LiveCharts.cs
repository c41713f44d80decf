/*
 * Stand-in for the LiveCharts core library, which the package registry does not serve. It holds
 * only what the view models use: a SeriesCollection of series, ChartValues<T> and
 * Defaults.ObservableValue. Nothing here takes a WPF type.
 */
using System.Collections;
using System.Collections.ObjectModel;

namespace LiveCharts
{
    public interface ISeriesView
    {
        string Title { get; }
        IChartValues Values { get; }
    }

    public interface IChartValues : IList
    {
    }

    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
    }

    public class SeriesCollection : ObservableCollection<ISeriesView>
    {
    }

    /// <summary>
    /// The point a label is made for; in a row series X is the value.
    /// </summary>
    public class ChartPoint
    {
        public double X { get; set; }
    }
}

namespace LiveCharts.Defaults
{
    public class ObservableValue
    {
        public ObservableValue(double value)
        {
            Value = value;
        }

        public double Value { get; set; }
    }
}
