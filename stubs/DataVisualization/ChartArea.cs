// Stand-in for Microsoft's System.Windows.Forms.DataVisualization chart control, for running the
// program under Mono; the drawing is done by ZedGraph. Written from the program's calls.
// A chart area (its axes, plot position, back colour and selection cursors) and the collection
// of chart areas.

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>The area of the chart that holds the axes and the plot.</summary>
    public class ChartArea : ChartElement
    {
        // The area fills the chart less this fraction of its size on each side.
        private const float AreaMargin = 0.03f;

        private Color backColor = Color.Empty;


        public ChartArea()
        {
            AxisX = new Axis(this, true);
            AxisY = new Axis(this, false);
            InnerPlotPosition = new ElementPosition(this);
            CursorX = new Cursor();
            CursorY = new Cursor();
        }

        public string Name { get; set; } = "";

        /// <summary>Back colour of the plot; empty or transparent shows the chart's back colour.</summary>
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Changed(); }
        }

        /// <summary>Where the plot lies, in percent of the chart area.</summary>
        public ElementPosition InnerPlotPosition { get; }

        public Axis AxisX { get; }

        public Axis AxisY { get; }

        /// <summary>Drag selection along X.</summary>
        public Cursor CursorX { get; }

        /// <summary>Drag selection along Y.</summary>
        public Cursor CursorY { get; }

        internal void Changed()
        {
            Chart?.Changed();
        }

        /// <summary>The plot rectangle when the whole chart is drawn into <paramref name="bounds"/>.
        /// A position that reaches past the area is cut at the area's edge.</summary>
        internal RectangleF GetPlotRect(RectangleF bounds)
        {
            var area = new RectangleF(
                bounds.X + bounds.Width * AreaMargin,
                bounds.Y + bounds.Height * AreaMargin,
                bounds.Width * (1 - 2 * AreaMargin),
                bounds.Height * (1 - 2 * AreaMargin));

            float x = 8, y = 4, w = 88, h = 88;
            ElementPosition p = InnerPlotPosition;
            if (!p.Auto)
            {
                x = Clamp(p.X, 0, 100);
                y = Clamp(p.Y, 0, 100);
                w = Clamp(p.Width, 0, 100 - x);
                h = Clamp(p.Height, 0, 100 - y);
            }
            return new RectangleF(
                area.X + area.Width * x / 100,
                area.Y + area.Height * y / 100,
                area.Width * w / 100,
                area.Height * h / 100);
        }

        private static float Clamp(float v, float lo, float hi)
        {
            return v < lo ? lo : (v > hi ? hi : v);
        }
    }

    /// <summary>A position in percent. With Auto the plot takes a fixed default place.</summary>
    public class ElementPosition
    {
        private readonly ChartArea area;
        private bool auto = true;
        private float x, y, width, height;

        internal ElementPosition(ChartArea area)
        {
            this.area = area;
        }

        public bool Auto
        {
            get { return auto; }
            set { auto = value; area.Changed(); }
        }

        public float X
        {
            get { return x; }
            set { x = value; area.Changed(); }
        }

        public float Y
        {
            get { return y; }
            set { y = value; area.Changed(); }
        }

        public float Width
        {
            get { return width; }
            set { width = value; area.Changed(); }
        }

        public float Height
        {
            get { return height; }
            set { height = value; area.Changed(); }
        }
    }

    /// <summary>The selection cursor of one direction of a chart area. With
    /// IsUserSelectionEnabled, dragging over the plot zooms the zoomable axes to the selection.</summary>
    public class Cursor
    {
        internal Cursor()
        {
        }

        public bool IsUserSelectionEnabled { get; set; }

        /// <summary>Kept only: there are no scroll bars.</summary>
        public bool AutoScroll { get; set; } = true;
    }
}
