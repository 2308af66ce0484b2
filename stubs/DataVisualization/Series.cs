// Stand-in for Microsoft's System.Windows.Forms.DataVisualization chart control, for running the
// program under Mono; the drawing is done by ZedGraph. Written from the program's calls.
// Series, their points, legends, and the collections that hold them.

using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A named line of points drawn in the chart area.</summary>
    public class Series : ChartElement
    {
        private SeriesChartType chartType = SeriesChartType.Line;
        private Color color = Color.Empty;


        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public string Name { get; set; } = "";

        /// <summary>Name of the chart area; every series is drawn in the first area.</summary>
        public string ChartArea { get; set; } = "";

        /// <summary>Name of the legend; kept only, no legend is drawn.</summary>
        public string Legend { get; set; } = "";

        public SeriesChartType ChartType
        {
            get { return chartType; }
            set { chartType = value; Changed(); }
        }

        /// <summary>Line colour; empty means a default colour.</summary>
        public Color Color
        {
            get { return color; }
            set { color = value; Changed(); }
        }

        /// <summary>Kept only: no legend is drawn.</summary>
        public bool IsVisibleInLegend { get; set; } = true;

        /// <summary>Kept only: point values are never drawn as labels.</summary>
        public bool IsValueShownAsLabel { get; set; }

        /// <summary>Kept only: point values are never drawn as labels.</summary>
        public Color LabelBackColor { get; set; } = Color.Empty;

        public DataPointCollection Points { get; }

        internal void Changed()
        {
            Chart?.Changed();
        }
    }

    /// <summary>One X value with its Y values.</summary>
    public class DataPoint
    {
        internal DataPoint(double x, double[] y)
        {
            XValue = x;
            YValues = y;
        }

        internal double XValue { get; }

        internal double[] YValues { get; }
    }

    /// <summary>The points of a series, in the order they were added.</summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series series;

        internal DataPointCollection(Series series)
        {
            this.series = series;
        }

        /// <summary>Adds a point at X = 0 with the given Y values; returns it.</summary>
        public DataPoint Add(params double[] y)
        {
            var point = new DataPoint(0, y);
            Add(point);
            return point;
        }

        /// <summary>Adds a point; returns its index.</summary>
        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, new[] { yValue }));
            return Count - 1;
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            series.Changed();
        }

        protected override void SetItem(int index, DataPoint item)
        {
            base.SetItem(index, item);
            series.Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            series.Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            series.Changed();
        }
    }

    /// <summary>A legend. Kept by name only: no legend is drawn.</summary>
    public class Legend
    {
        public string Name { get; set; } = "";
    }

    /// <summary>The chart's legends (kept only).</summary>
    public class LegendCollection : Collection<Legend>
    {
        internal LegendCollection()
        {
        }
    }
}
