// Stand-in for Microsoft's System.Windows.Forms.DataVisualization chart control, for running the
// program under Mono; the drawing is done by ZedGraph. Written from the program's calls.
// The chart control: it draws its first chart area and all series through a ZedGraph GraphPane,
// raises PostPaint over the drawing, answers hit tests on the plot, zooms by drag selection and
// prints into a given rectangle.

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using ZedGraph;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A chart control drawing line and step-line series over a grid.</summary>
    public class Chart : Control, ISupportInitialize
    {
        // Drawn for a series whose colour is empty.
        private static readonly Color DefaultSeriesColor = Color.SteelBlue;

        private readonly GraphPane pane = new GraphPane();
        private bool initializing;

        // Drag selection in progress, in control pixels.
        private bool selecting;
        private PointF selectionStart, selectionEnd;

        public Chart()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            ChartAreas = new ChartElementCollection<ChartArea>(this);
            Legends = new LegendCollection();
            Series = new ChartElementCollection<Series>(this);
            Printing = new PrintingManager(this);

            pane.Title.IsVisible = false;
            pane.Legend.IsVisible = false;
            pane.Border.IsVisible = false;
            pane.IsFontsScaled = false;
            pane.IsPenWidthScaled = false;
            pane.Chart.IsRectAuto = false;
            pane.Chart.Border.IsVisible = false;
            pane.X2Axis.IsVisible = false;
            pane.Y2Axis.IsVisible = false;
        }

        public ChartElementCollection<ChartArea> ChartAreas { get; }

        /// <summary>Kept only: no legend is drawn.</summary>
        public LegendCollection Legends { get; }

        public ChartElementCollection<Series> Series { get; }

        public PrintingManager Printing { get; }

        /// <summary>Kept only.</summary>
        public AntiAliasingStyles AntiAliasing { get; set; } = AntiAliasingStyles.All;

        /// <summary>Raised after the chart has been drawn on the control, with the control's
        /// Graphics, so that the handler can draw over it.</summary>
        public event EventHandler<ChartPaintEventArgs> PostPaint;

        /// <summary>One PlottingArea result when (x, y) lies in the plot of the first chart area
        /// and PlottingArea is asked for; otherwise none.</summary>
        public HitTestResult[] HitTest(int x, int y, bool ignoreTransparent, params ChartElementType[] requestedElement)
        {
            bool wanted = requestedElement == null || requestedElement.Length == 0
                || Array.IndexOf(requestedElement, ChartElementType.PlottingArea) >= 0;
            ChartArea area = ChartAreas.Count > 0 ? ChartAreas[0] : null;
            if (wanted && area != null && Contains(area.GetPlotRect(ClientRectangle), x, y))
            {
                return new[] { new HitTestResult(ChartElementType.PlottingArea, area) };
            }
            return new HitTestResult[0];
        }

        void ISupportInitialize.BeginInit()
        {
            initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            Invalidate();
        }

        internal void Changed()
        {
            if (!initializing)
            {
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics, ClientRectangle);
            PostPaint?.Invoke(this, new ChartPaintEventArgs(new ChartGraphics(e.Graphics)));
            if (selecting)
            {
                using (var brush = new SolidBrush(Color.FromArgb(80, Color.Gray)))
                {
                    e.Graphics.FillRectangle(brush, SelectionRect());
                }
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ChartArea area = ChartAreas.Count > 0 ? ChartAreas[0] : null;
            if (e.Button == MouseButtons.Left && area != null
                && (area.CursorX.IsUserSelectionEnabled || area.CursorY.IsUserSelectionEnabled)
                && Contains(area.GetPlotRect(ClientRectangle), e.X, e.Y))
            {
                selecting = true;
                selectionStart = selectionEnd = e.Location;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (selecting)
            {
                selectionEnd = e.Location;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (selecting)
            {
                selecting = false;
                selectionEnd = e.Location;
                ZoomToSelection();
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        /// <summary>Draws the whole chart into <paramref name="bounds"/> of <paramref name="g"/>.</summary>
        internal void Render(Graphics g, Rectangle bounds)
        {
            pane.Rect = bounds;
            pane.Fill = new Fill(BackColor);
            pane.CurveList.Clear();

            ChartArea area = ChartAreas.Count > 0 ? ChartAreas[0] : null;
            if (area == null)
            {
                using (var brush = new SolidBrush(BackColor))
                {
                    g.FillRectangle(brush, bounds);
                }
                return;
            }

            pane.Chart.Rect = area.GetPlotRect(bounds);
            Color plotBack = area.BackColor;
            pane.Chart.Fill = plotBack.IsEmpty || plotBack.A == 0 ? new Fill { Type = FillType.None } : new Fill(plotBack);

            foreach (Series series in Series)
            {
                var points = new PointPairList();
                foreach (DataPoint p in series.Points)
                {
                    points.Add(p.XValue, p.YValues.Length > 0 ? p.YValues[0] : 0);
                }
                Color color = series.Color.IsEmpty ? DefaultSeriesColor : series.Color;
                LineItem line = pane.AddCurve(series.Name, points, color, SymbolType.None);
                line.Label.IsVisible = false;
                line.Line.Width = 1;
                line.Line.IsAntiAlias = false;
                line.Line.StepType = series.ChartType == SeriesChartType.StepLine ? StepType.ForwardStep : StepType.NonStep;
            }

            string family = Font.FontFamily.Name;
            float unitsPerPoint = WorldUnitsPerPoint(g, family);
            area.AxisX.SetUp(pane.XAxis, family, unitsPerPoint);
            area.AxisY.SetUp(pane.YAxis, family, unitsPerPoint);
            pane.AxisChange(g);
            area.AxisX.AfterAxisChange(pane.XAxis);
            area.AxisY.AfterAxisChange(pane.YAxis);

            pane.Draw(g);
        }

        /// <summary>World units of <paramref name="g"/> in one point.</summary>
        private static float WorldUnitsPerPoint(Graphics g, string family)
        {
            using (var inPoints = new Font(family, 72f, GraphicsUnit.Point))
            using (var inWorld = new Font(family, 72f, GraphicsUnit.World))
            {
                return inPoints.GetHeight(g) / inWorld.GetHeight(g);
            }
        }

        private static bool Contains(RectangleF r, float x, float y)
        {
            return x >= r.Left && x <= r.Right && y >= r.Top && y <= r.Bottom;
        }

        /// <summary>The selection clipped to the plot; a direction whose cursor is off spans the plot.</summary>
        private RectangleF SelectionRect()
        {
            ChartArea area = ChartAreas[0];
            RectangleF plot = area.GetPlotRect(ClientRectangle);
            float x1 = plot.Left, x2 = plot.Right, y1 = plot.Top, y2 = plot.Bottom;
            if (area.CursorX.IsUserSelectionEnabled)
            {
                x1 = Math.Max(plot.Left, Math.Min(selectionStart.X, selectionEnd.X));
                x2 = Math.Min(plot.Right, Math.Max(selectionStart.X, selectionEnd.X));
            }
            if (area.CursorY.IsUserSelectionEnabled)
            {
                y1 = Math.Max(plot.Top, Math.Min(selectionStart.Y, selectionEnd.Y));
                y2 = Math.Min(plot.Bottom, Math.Max(selectionStart.Y, selectionEnd.Y));
            }
            return RectangleF.FromLTRB(x1, y1, Math.Max(x1, x2), Math.Max(y1, y2));
        }

        /// <summary>Zooms each zoomable axis whose cursor allows selection to the selected range,
        /// rounded to whole units, if the drag covered a few pixels along it.</summary>
        private void ZoomToSelection()
        {
            ChartArea area = ChartAreas.Count > 0 ? ChartAreas[0] : null;
            if (area == null)
            {
                return;
            }
            RectangleF sel = SelectionRect();
            if (area.CursorX.IsUserSelectionEnabled && area.AxisX.ScaleView.Zoomable && sel.Width >= 3)
            {
                ZoomAxis(area.AxisX, sel.Left, sel.Right);
            }
            if (area.CursorY.IsUserSelectionEnabled && area.AxisY.ScaleView.Zoomable && sel.Height >= 3)
            {
                ZoomAxis(area.AxisY, sel.Bottom, sel.Top);
            }
        }

        private static void ZoomAxis(Axis axis, float fromPixel, float toPixel)
        {
            double from = Math.Round(axis.PixelPositionToValue(fromPixel));
            double to = Math.Round(axis.PixelPositionToValue(toPixel));
            if (to > from)
            {
                axis.ScaleView.Zoom(from, to);
            }
        }
    }

    /// <summary>Prints the chart.</summary>
    public class PrintingManager
    {
        private readonly Chart chart;

        internal PrintingManager(Chart chart)
        {
            this.chart = chart;
        }

        /// <summary>Draws the chart into <paramref name="position"/> of <paramref name="graphics"/>
        /// (no PostPaint is raised for it).</summary>
        public void PrintPaint(Graphics graphics, Rectangle position)
        {
            chart.Render(graphics, position);
        }
    }

    /// <summary>Arguments of PostPaint.</summary>
    public class ChartPaintEventArgs : EventArgs
    {
        internal ChartPaintEventArgs(ChartGraphics chartGraphics)
        {
            ChartGraphics = chartGraphics;
        }

        public ChartGraphics ChartGraphics { get; }
    }

    /// <summary>The drawing surface handed to PostPaint.</summary>
    public class ChartGraphics
    {
        internal ChartGraphics(Graphics graphics)
        {
            Graphics = graphics;
        }

        /// <summary>The Graphics the chart was painted with.</summary>
        public Graphics Graphics { get; set; }
    }

    /// <summary>What a hit test found.</summary>
    public class HitTestResult
    {
        internal HitTestResult(ChartElementType type, ChartArea area)
        {
            ChartElementType = type;
            ChartArea = area;
        }

        public ChartElementType ChartElementType { get; }

        public ChartArea ChartArea { get; }
    }

    /// <summary>An area or a series of a chart.</summary>
    public abstract class ChartElement
    {
        internal Chart Chart;
    }

    /// <summary>The chart's areas (the first one is drawn) or its series (drawn in order); a
    /// change repaints the chart.</summary>
    public class ChartElementCollection<T> : Collection<T> where T : ChartElement
    {
        private readonly Chart chart;

        internal ChartElementCollection(Chart chart)
        {
            this.chart = chart;
        }

        protected override void InsertItem(int index, T item)
        {
            item.Chart = chart;
            base.InsertItem(index, item);
            chart.Changed();
        }

        protected override void SetItem(int index, T item)
        {
            item.Chart = chart;
            base.SetItem(index, item);
            chart.Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            chart.Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            chart.Changed();
        }
    }
}
