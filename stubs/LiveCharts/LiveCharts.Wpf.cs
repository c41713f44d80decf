/*
 * Stand-in for LiveCharts.Wpf, which the package registry does not serve. A chart renderer is not
 * rebuilt: RowSeries keeps the properties the view models set, and CartesianChart lists each series
 * of its Series collection as the label text its LabelPoint makes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts.Defaults;

namespace LiveCharts.Wpf
{
    public class RowSeries : ISeriesView
    {
        public string Title { get; set; }
        public IChartValues Values { get; set; }
        public Func<ChartPoint, string> LabelPoint { get; set; }
        public bool DataLabels { get; set; }
        public FontWeight FontWeight { get; set; }
        public double StrokeThickness { get; set; }
        public Brush Stroke { get; set; }
        public double RowPadding { get; set; }
        public Brush Foreground { get; set; }

        public override string ToString()
        {
            IEnumerable<double> values = Values.Cast<ObservableValue>().Select(v => v.Value);
            if (!DataLabels || LabelPoint == null)
                return Title + " " + string.Join(", ", values);
            return string.Join(", ", values.Select(v => LabelPoint(new ChartPoint { X = v })));
        }
    }

    public class CartesianChart : ItemsControl
    {
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(
            "Series", typeof(SeriesCollection), typeof(CartesianChart),
            new PropertyMetadata(null, (d, e) => ((CartesianChart)d).ItemsSource = (SeriesCollection)e.NewValue));

        public SeriesCollection Series
        {
            get { return (SeriesCollection)GetValue(SeriesProperty); }
            set { SetValue(SeriesProperty, value); }
        }
    }
}
