// Stand-in for Microsoft's System.Windows.Forms.DataVisualization chart control, for running the
// program under Mono; the drawing is done by ZedGraph. Written from the program's calls.
// An axis of a chart area: its range, interval, grids, tick marks, labels and zoom views, and
// the conversions between axis values and pixel positions in the chart control.

using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>The X or Y axis of a chart area.</summary>
    public class Axis
    {
        private double minimum = double.NaN;
        private double maximum = double.NaN;
        private double interval;
        private Color lineColor = Color.Black;
        private int labelAutoFitMaxFontSize = 10;

        internal readonly ChartArea Area;
        internal readonly bool IsX;

        // The range ZedGraph chose at the last drawing, used while Minimum or Maximum is not set.
        internal double AutoMinimum = 0;
        internal double AutoMaximum = 100;

        internal Axis(ChartArea area, bool isX)
        {
            Area = area;
            IsX = isX;
            LabelStyle = new LabelStyle(this);
            MajorGrid = new Grid(this, true);
            MinorGrid = new Grid(this, false);
            MajorTickMark = new TickMark(this);
            ScaleView = new AxisScaleView(this);
        }

        /// <summary>Lowest value shown; NaN lets the data decide.</summary>
        public double Minimum
        {
            get { return double.IsNaN(minimum) ? AutoMinimum : minimum; }
            set { minimum = value; Changed(); }
        }

        /// <summary>Highest value shown; NaN lets the data decide.</summary>
        public double Maximum
        {
            get { return double.IsNaN(maximum) ? AutoMaximum : maximum; }
            set { maximum = value; Changed(); }
        }

        /// <summary>Step between labels, major grid lines and major tick marks; 0 is automatic.</summary>
        public double Interval
        {
            get { return interval; }
            set { interval = value; Changed(); }
        }

        /// <summary>Colour of the axis line.</summary>
        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; Changed(); }
        }

        /// <summary>Kept only: the axis has no title.</summary>
        public Color TitleForeColor { get; set; } = Color.Black;

        /// <summary>Kept only.</summary>
        public int LabelAutoFitMinFontSize { get; set; } = 6;

        /// <summary>The labels are drawn at this size in points.</summary>
        public int LabelAutoFitMaxFontSize
        {
            get { return labelAutoFitMaxFontSize; }
            set { labelAutoFitMaxFontSize = value; Changed(); }
        }

        public LabelStyle LabelStyle { get; }

        public Grid MajorGrid { get; }

        public Grid MinorGrid { get; }

        public TickMark MajorTickMark { get; }

        public AxisScaleView ScaleView { get; }

        /// <summary>Axis value at a pixel position (X or Y, as for this axis) in the chart control.</summary>
        public double PixelPositionToValue(double position)
        {
            GetViewRange(out double min, out double max);
            RectangleF plot = PlotRectOnScreen();
            if (IsX)
            {
                return plot.Width <= 0 ? min : min + (position - plot.Left) / plot.Width * (max - min);
            }
            return plot.Height <= 0 ? min : min + (plot.Bottom - position) / plot.Height * (max - min);
        }

        /// <summary>Pixel position (X or Y, as for this axis) in the chart control of an axis value.</summary>
        public double ValueToPixelPosition(double axisValue)
        {
            GetViewRange(out double min, out double max);
            RectangleF plot = PlotRectOnScreen();
            double fraction = (axisValue - min) / (max - min);
            if (IsX)
            {
                return plot.Left + fraction * plot.Width;
            }
            return plot.Bottom - fraction * plot.Height;
        }

        internal void Changed()
        {
            Area.Changed();
        }

        private RectangleF PlotRectOnScreen()
        {
            Chart chart = Area.Chart;
            return chart == null ? RectangleF.Empty : Area.GetPlotRect(chart.ClientRectangle);
        }

        /// <summary>The range shown: the zoom view if there is one, else Minimum to Maximum.</summary>
        internal void GetViewRange(out double min, out double max)
        {
            if (ScaleView.IsZoomed)
            {
                min = ScaleView.ViewMinimum;
                max = ScaleView.ViewMaximum;
            }
            else
            {
                min = Minimum;
                max = Maximum;
            }
            if (!(max > min))
            {
                max = min + 1;
            }
        }

        /// <summary>Sets up a ZedGraph axis to draw this one; ZedGraph's AxisChange runs after.
        /// ZedGraph measures fonts and tick marks in the Graphics' world units.</summary>
        internal void SetUp(ZedGraph.Axis z, string fontFamily, float unitsPerPoint)
        {
            ZedGraph.Scale s = z.Scale;
            double min = minimum, max = maximum;
            if (ScaleView.IsZoomed)
            {
                GetViewRange(out min, out max);
            }
            else if (!double.IsNaN(min) && !double.IsNaN(max) && !(max > min))
            {
                max = min + 1;
            }
            s.MinAuto = double.IsNaN(min);
            s.MaxAuto = double.IsNaN(max);
            if (!s.MinAuto) s.Min = min;
            if (!s.MaxAuto) s.Max = max;
            s.MinGrace = 0;
            s.MaxGrace = 0;

            s.MajorStepAuto = !(interval > 0);
            if (!s.MajorStepAuto) s.MajorStep = interval;
            double minorStep = MinorGrid.Interval > 0 ? MinorGrid.Interval : (interval > 0 ? interval / 5 : 0);
            s.MinorStepAuto = !(minorStep > 0);
            if (!s.MinorStepAuto) s.MinorStep = minorStep;
            s.BaseTic = ZedGraph.PointPair.Missing;

            s.MagAuto = false;
            s.Mag = 0;
            s.FormatAuto = false;
            s.Format = "g";
            s.FontSpec.Family = fontFamily;
            s.FontSpec.Size = labelAutoFitMaxFontSize * unitsPerPoint;
            s.FontSpec.FontColor = LabelStyle.ForeColor;
            s.FontSpec.IsAntiAlias = false;
            s.FontSpec.Border.IsVisible = false;
            s.FontSpec.Fill.IsVisible = false;

            z.IsVisible = true;
            z.Title.IsVisible = false;
            z.Color = lineColor;
            z.IsAxisSegmentVisible = true;

            MajorGrid.SetUp(z.MajorGrid);
            z.MajorGrid.IsZeroLine = false;
            MinorGrid.SetUp(z.MinorGrid);

            z.MajorTic.Color = MajorTickMark.LineColor;
            z.MajorTic.Size = 4 * unitsPerPoint;
            z.MajorTic.IsOutside = true;
            z.MajorTic.IsInside = false;
            z.MajorTic.IsOpposite = false;
            z.MajorTic.IsCrossOutside = false;
            z.MajorTic.IsCrossInside = false;
            z.MinorTic.IsOutside = false;
            z.MinorTic.IsInside = false;
            z.MinorTic.IsOpposite = false;
            z.MinorTic.IsCrossOutside = false;
            z.MinorTic.IsCrossInside = false;
        }

        /// <summary>After ZedGraph's AxisChange: notes the range it chose, and when no multiple of
        /// the interval falls in the range, starts the labels at the range's low end so that the
        /// axis still has labels.</summary>
        internal void AfterAxisChange(ZedGraph.Axis z)
        {
            ZedGraph.Scale s = z.Scale;
            if (!ScaleView.IsZoomed)
            {
                AutoMinimum = s.Min;
                AutoMaximum = s.Max;
            }
            double step = s.MajorStep;
            if (step > 0 && Math.Ceiling(s.Min / step - 1e-9) * step > s.Max + step * 1e-9)
            {
                s.BaseTic = s.Min;
            }
        }
    }

    /// <summary>The zoomed views of an axis, most recent last.</summary>
    public class AxisScaleView
    {
        private readonly Axis axis;
        private readonly List<KeyValuePair<double, double>> views = new List<KeyValuePair<double, double>>();

        internal AxisScaleView(Axis axis)
        {
            this.axis = axis;
        }

        /// <summary>Whether a drag selection with the area's cursor zooms this axis.</summary>
        public bool Zoomable { get; set; } = true;

        /// <summary>Goes back the given number of zoom views; 0 goes back to the full axis range.</summary>
        public void ZoomReset(int numberOfViews)
        {
            if (numberOfViews <= 0 || numberOfViews >= views.Count)
            {
                views.Clear();
            }
            else
            {
                views.RemoveRange(views.Count - numberOfViews, numberOfViews);
            }
            axis.Changed();
        }

        internal bool IsZoomed => views.Count > 0;

        internal double ViewMinimum => views[views.Count - 1].Key;

        internal double ViewMaximum => views[views.Count - 1].Value;

        internal void Zoom(double from, double to)
        {
            views.Add(new KeyValuePair<double, double>(Math.Min(from, to), Math.Max(from, to)));
            axis.Changed();
        }
    }

    /// <summary>Major or minor grid lines of an axis.</summary>
    public class Grid
    {
        private readonly Axis axis;
        private bool enabled;
        private Color lineColor = Color.Black;
        private ChartDashStyle lineDashStyle = ChartDashStyle.Solid;
        private double interval;

        internal Grid(Axis axis, bool enabled)
        {
            this.axis = axis;
            this.enabled = enabled;
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; axis.Changed(); }
        }

        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; axis.Changed(); }
        }

        public ChartDashStyle LineDashStyle
        {
            get { return lineDashStyle; }
            set { lineDashStyle = value; axis.Changed(); }
        }

        /// <summary>Step between grid lines. Used for the minor grid (0: a fifth of the axis
        /// interval); the major grid follows the axis interval.</summary>
        public double Interval
        {
            get { return interval; }
            set { interval = value; axis.Changed(); }
        }

        internal void SetUp(ZedGraph.MinorGrid z)
        {
            z.IsVisible = enabled;
            z.Color = lineColor;
            z.PenWidth = 1;
            if (lineDashStyle == ChartDashStyle.Dot)
            {
                z.DashOn = 1;
                z.DashOff = 1;
            }
            else
            {
                z.DashOn = 1;
                z.DashOff = 0;
            }
        }
    }

    /// <summary>The major tick marks of an axis, drawn outside the plot.</summary>
    public class TickMark
    {
        private readonly Axis axis;
        private Color lineColor = Color.Black;

        internal TickMark(Axis axis)
        {
            this.axis = axis;
        }

        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; axis.Changed(); }
        }
    }

    /// <summary>The labels of an axis.</summary>
    public class LabelStyle
    {
        private readonly Axis axis;
        private Color foreColor = Color.Black;

        internal LabelStyle(Axis axis)
        {
            this.axis = axis;
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; axis.Changed(); }
        }
    }
}
