// Stand-in for Microsoft's System.Windows.Forms.DataVisualization chart control, for running the
// program under Mono; the drawing is done by ZedGraph. Written from the program's calls.
// Only the enum members the program uses are here, with the values the documentation gives.

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>How a series is drawn: straight segments, or steps (across, then up or down).</summary>
    public enum SeriesChartType
    {
        Line = 3,
        StepLine = 5,
    }

    /// <summary>Line style of a grid.</summary>
    public enum ChartDashStyle
    {
        Dot = 4,
        Solid = 5,
    }

    /// <summary>What a hit test looks for. Only the plotting area is supported.</summary>
    public enum ChartElementType
    {
        PlottingArea = 2,
    }

    /// <summary>Anti-aliasing setting; kept, but the drawing is not anti-aliased either way.</summary>
    [Flags]
    public enum AntiAliasingStyles
    {
        None = 0,
        All = 3,
    }
}
