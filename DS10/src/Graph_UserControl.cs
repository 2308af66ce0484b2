/*
 * Plots up to four sampled channels of a profile on a chart inside a user control, with a status
 * strip above that holds colored channel labels and the cursor's plot coordinates. Data is pulled
 * from the parent Tab1_Form: UpDateListView fetches the sample count, sampling period and the pfd
 * array, auto-scales the axes when enabled, and DrawProfile rebuilds the series, while
 * UpDate_DualGraph uses the dual-graph getters and copies the axis range from mParent instead. The
 * Load event runs MoveGraphPos, initProf and InitGraphMenu in that order, and initProf must run
 * before DrawProfile because it creates the four series that DrawProfile fills. Mouse movement
 * updates the coordinate label and, when the crosshair is on, stores the position that
 * Prof_PostPaint draws as gold lines over the plot. The right-click menu toggles zoom, the
 * auto-scale flag shared through DS10Constants, and the crosshair.
 */
using Microsoft.VisualBasic;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace DS10
{
    public class Graph_UserControl : UserControl
    {
        /// <summary>
        /// Zoom mode flag, flipped by the first submenu item and shown as that item's check mark on
        /// right-click.
        /// </summary>
        private bool mGraphMag;
        /// <summary>
        /// Graph number given to the constructor; any value above zero hides the four channel
        /// labels and suppresses the OK/NG verdict.
        /// </summary>
        private int mGraphNo;
        /// <summary>
        /// Form whose axis limits SyncScale copies; set once in the constructor.
        /// </summary>
        private Tab1_Form mParent;
        /// <summary>
        /// Number of samples per channel, used as the column count when reading pfd.
        /// </summary>
        private int pfdnum;
        /// <summary>
        /// Sampling period; it is divided by 1000 to give the X spacing between samples.
        /// </summary>
        private int SampTime;
        /// <summary>
        /// Sample data indexed [channel, sample]; rows 0 and 1 hold values in tenths, and rows 2
        /// and 3 are plotted unscaled.
        /// </summary>
        private ushort[,] pfd;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataVisualization.Charting.Chart Prof;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_S4;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_S1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_S2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_S3;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;

        /// <summary>
        /// Last mouse position in chart pixels, read by Prof_PostPaint; while its X lies left of
        /// the plot area, as at the initial 0, no crosshair is drawn.
        /// </summary>
        private System.Drawing.Point mPoint = new System.Drawing.Point(0, 0);

        /// <summary>
        /// Casting Parent throws InvalidCastException unless the control sits directly on a
        /// Tab1_Form. The fields are overwritten even when pfd comes back null, but the chart is
        /// left untouched in that case.
        /// </summary>
        public void UpDate_DualGraph()
        {
            pfdnum = ((Tab1_Form)(this.Parent)).Get_pfdnum_DualGraph();
            SampTime = ((Tab1_Form)(this.Parent)).Get_SampTime_DualGraph();
            pfd = ((Tab1_Form)(this.Parent)).Get_pfd_pf_DualGraph();

            if ((pfd != null))
            {
                SyncScale();
                DrawProfile();
            }
        }


        /// <summary>
        /// Copies all four axis limits from mParent so this chart shows the same range; unlike
        /// UpDateListView, no auto-scaling is done here.
        /// </summary>
        private void SyncScale()
        {
            Prof.ChartAreas[0].AxisX.Maximum = mParent.GetGraphXMax();
            Prof.ChartAreas[0].AxisX.Minimum = mParent.GetGraphXMin();
            Prof.ChartAreas[0].AxisY.Maximum = mParent.GetGraphYMax();
            Prof.ChartAreas[0].AxisY.Minimum = mParent.GetGraphYMin();
        }

        /// <summary>
        /// Return the live axis limits, including any set by AutoScaling, DrawEachGraph, SyncScale
        /// or the menu handlers.
        /// </summary>
        public double GetGraphXMax()
        {
            return Prof.ChartAreas[0].AxisX.Maximum;
        }

        public double GetGraphXMin()
        {

            return Prof.ChartAreas[0].AxisX.Minimum;
        }

        public double GetGraphYMax()
        {

            return Prof.ChartAreas[0].AxisY.Maximum;

        }

        public double GetGraphYMin()
        {

            return Prof.ChartAreas[0].AxisY.Minimum;
        }

        /// <summary>
        /// Re-applies the parent's axis range without redrawing the data.
        /// </summary>
        public void UpDate_DualGraph_Scale()
        {
            SyncScale();
        }


        /// <summary>
        /// Hit-testing only the plotting area means a pointer over axes or margins changes nothing,
        /// so the label keeps its last value.
        /// </summary>
        private void DispMousePos(Object sender, MouseEventArgs e)
        {
            Point mPos = e.Location;


            foreach (HitTestResult res in Prof.HitTest(mPos.X, mPos.Y, false, (new ChartElementType[1] { ChartElementType.PlottingArea })))
            {
                if ((res.ChartElementType == ChartElementType.PlottingArea))
                {
                    double xval = res.ChartArea.AxisX.PixelPositionToValue(mPos.X);
                    double yval = res.ChartArea.AxisY.PixelPositionToValue(mPos.Y);
                    // The format receives Y first and X second, so the resource string must place
                    // its arguments in that order.
                    toolStripStatusLabel1.Text = string.Format(DS10.Properties.Resources.Graph_Msg1, yval, xval);

                    if ((mbOnGraphLine))
                    {
                        // Only stored while the crosshair is on; Invalidate makes the chart
                        // repaint, and Prof_PostPaint then draws at the new point.
                        mPoint.X = mPos.X;
                        mPoint.Y = mPos.Y;
                        Prof.Invalidate();
                    }

                }
            }
        }

        private void MoveMouseLine(Object sender, MouseEventArgs e)
        {
            Point mPos = e.Location;


            foreach (HitTestResult res in Prof.HitTest(mPos.X, mPos.Y, false, (new ChartElementType[1] { ChartElementType.PlottingArea })))
            {
                if ((res.ChartElementType == ChartElementType.PlottingArea))
                {
                }
            }
        }


        private void Prof_Paint(object sender, PaintEventArgs e)
        {
        }




        /// <summary>
        /// Runs after the chart has rendered, so the verdict text and crosshair are drawn on top of
        /// the series.
        /// </summary>
        private void Prof_PostPaint(object sender, ChartPaintEventArgs e)
        {
            Graphics g = e.ChartGraphics.Graphics;
            Display_OK_NG(g);

            Axis axisAx = Prof.ChartAreas[0].AxisX;
            Axis axisAy = Prof.ChartAreas[0].AxisY;

            double Area_X1 = axisAx.ValueToPixelPosition(axisAx.Minimum);
            double Area_X2 = axisAx.ValueToPixelPosition(axisAx.Maximum);

            // Pixel Y grows downward, so the axis maximum gives the top edge and the minimum gives
            // the bottom edge.
            double Area_Y1 = axisAy.ValueToPixelPosition(axisAy.Maximum);
            double Area_Y2 = axisAy.ValueToPixelPosition(axisAy.Minimum);

            if (mPoint.X < Area_X1)
            {
                return;
            }

            // With the crosshair off the pen takes the chart area's back color, which initProf
            // sets to Transparent.
            Pen aPen;
            if ((mbOnGraphLine))
            {
                aPen = new System.Drawing.Pen(System.Drawing.Color.Gold); ;
            }
            else
            {
                aPen = new System.Drawing.Pen(Prof.ChartAreas[0].BackColor);
            }
            // Vertical line through the mouse X from top to bottom of the plot, then horizontal
            // line through the mouse Y from left to right.
            g.DrawLine(aPen, mPoint.X, (int)Area_Y1, mPoint.X, (int)Area_Y2);
            g.DrawLine(aPen, (int)Area_X1, mPoint.Y, (int)Area_X2, mPoint.Y);
            aPen.Dispose();

        }

        /// <summary>
        /// Draws the OK or NG verdict only when the graph number is zero or less,
        /// IS_PRINT_ALL_JUDGE is off and at least one received data item exists.
        /// </summary>
        private void Display_OK_NG(Graphics graphics)
        {
            if (0 < mGraphNo)
            {
                return;
            }

            if ((DS10Constants.IS_PRINT_ALL_JUDGE))
            {
                return;
            }

            if (DS10Constants.GetRcvDataSize() < 1 )
            {
                return;
            }

            // Position is a fraction of the control size; for the designer size 384x280 this gives
            // X = 38 and Y = (int)19.6 = 19.
            int X = (int)((((float)Width / 10) * 1));
            int Y = (int)((((float)Height / 10) * 0.7f));


            Point point = new Point(X, Y);
            Font font = new Font(DS10Constants.GetFontName(), DS10Constants.OK_NG_FONT_SIZE);
            string str = DS10.Properties.Resources.String_NG;
            AnalyzeDataItem analyzeItem = DS10Constants.GetAnalyzeDataItem();
            // The analysis group number is one-based, the pod index plus one.
            int analyzeGrpNo = DS10Constants.GetPodNo_Index() + 1;
            bool bJudge = analyzeItem.IsJudgementOkAll(analyzeGrpNo);
            if ((bJudge))
            {
                str = DS10.Properties.Resources.String_OK;
            }

            SolidBrush colorBrush = null;
            // Blue or red only when isNGDisplay() is on; otherwise both verdicts use the same
            // neutral color.
            if ((DS10Constants.isNGDisplay()))
            {
                if ((bJudge))
                {
                    colorBrush = new SolidBrush(Color.CornflowerBlue);
                }
                else
                {
                    colorBrush = new SolidBrush(Color.Red);
                }

            } else
            {
                colorBrush = new SolidBrush(Color.DarkSlateGray);
            }
            // Font and brush are created on every paint, so both are disposed immediately after
            // drawing.
            graphics.DrawString(str, font, colorBrush, point);
            font.Dispose();
            colorBrush.Dispose();

        }
        /// <summary>
        /// InitializeComponent must run first because it creates every control configured below.
        /// MouseMove and PostPaint are wired here, while MouseClick is wired in
        /// InitializeComponent.
        /// </summary>
        public Graph_UserControl(int graphNo, Tab1_Form tab1)
        {
            InitializeComponent();

            mGraphNo = graphNo;
            mParent = tab1;

            if ((DS10Constants.IS_WIN7_BIG_SCREEN))
            {
                statusStrip1.Font = new Font(DS10Constants.GetFontName(), DS10Constants.IS_WIN7_BIG_SCREEN_FONT_SIZE);
            }

            statusStrip1.BackColor = DS10Constants.GetTab1Color();
            toolStripStatusLabel_S4.Text = string.Format(DS10.Properties.Resources.Graph_Msg1, 0, 0);

            Prof.MouseMove += Prof_MouseMove;
            Prof.PostPaint += Prof_PostPaint;

            InitGraphLineLabel();

            // Shows zero coordinates until the first mouse move over the plot area.
            toolStripStatusLabel1.Text = string.Format(DS10.Properties.Resources.Graph_Msg1, (float)0, (float)0);
        }
       
        /// <summary>
        /// For graph numbers zero or less, labels S1 to S4 act as a legend: their text colors match
        /// the series colors chosen in initProf.
        /// </summary>
        void InitGraphLineLabel()
        {
            if (0 < mGraphNo)
            {
                toolStripStatusLabel_S1.Visible = false;
                toolStripStatusLabel_S2.Visible = false;
                toolStripStatusLabel_S3.Visible = false;
                toolStripStatusLabel_S4.Visible = false;
                return;
            }

            toolStripStatusLabel_S1.BackColor = Color.DarkSlateGray;
            toolStripStatusLabel_S1.ForeColor = DS10Constants.PREHEAT_COLOR;
            toolStripStatusLabel_S1.Text = DS10.Properties.Resources.Graph_UserControl_Str1;

            toolStripStatusLabel_S2.BackColor = Color.DarkSlateGray;
            toolStripStatusLabel_S2.ForeColor = DS10Constants.SOLDER_COLOR;
            toolStripStatusLabel_S2.Text = DS10.Properties.Resources.Graph_UserControl_Str2;

            toolStripStatusLabel_S3.BackColor = Color.DarkSlateGray;
            toolStripStatusLabel_S3.ForeColor = DS10Constants.DIP_COLOR;
            toolStripStatusLabel_S3.Text = DS10.Properties.Resources.Graph_UserControl_Str4;

            toolStripStatusLabel_S4.BackColor = Color.DarkSlateGray;
            toolStripStatusLabel_S4.ForeColor = DS10Constants.DIP2_COLOR;
            toolStripStatusLabel_S4.Text = DS10.Properties.Resources.Graph_UserControl_Str5;

        }

        /// <summary>
        /// initProf replaces the designer's single series with the four data series, and the
        /// context menu is built here, so its items stay null until Load runs.
        /// </summary>
        private void Graph_UserControl_Load(object sender, EventArgs e)
        {
            MoveGraphPos();
            initProf();
            InitGraphMenu();

        }

        private void Graph_UserControl_Resize(object sender, EventArgs e)
        {
            MoveGraphPos();
        }

        public void InitUserCtrl()
        {
            MoveGraphPos();
            ResetGraphScale();
        }

        /// <summary>
        /// Places the chart with a 10-pixel margin on the top, bottom and left and a 30-pixel
        /// margin on the right; at 384x280 the bounds are (10, 10, 344, 260).
        /// </summary>
        private void MoveGraphPos()
        {
            BackColor = DS10Constants.GetTab1Color();

            int cGraph_edge = 10;

            int cGraph_x = cGraph_edge;
            int cGraph_y = cGraph_edge;
            int cGraph_width = this.Width - cGraph_edge * 4;
            int cGraph_height = this.Height - cGraph_edge * 2;
            Prof.Bounds = new System.Drawing.Rectangle(cGraph_x, cGraph_y, cGraph_width, cGraph_height);
        }


        /// <summary>
        /// The inner plot position is fixed in percent of the chart area, so the plot keeps its
        /// place when the control is resized.
        /// </summary>
        private void initProf()
        {

            Prof.BackColor = Color.DarkSlateGray;
            Prof.ChartAreas[0].BackColor = System.Drawing.Color.Transparent;

            Prof.ChartAreas[0].InnerPlotPosition.Auto = false;
            Prof.ChartAreas[0].InnerPlotPosition.Width = 100;
            Prof.ChartAreas[0].InnerPlotPosition.Height = 90;
            Prof.ChartAreas[0].InnerPlotPosition.X = 8;
            Prof.ChartAreas[0].InnerPlotPosition.Y = 4;

            Prof.ChartAreas[0].AxisX.LineColor = System.Drawing.Color.White;
            Prof.ChartAreas[0].AxisY.LineColor = System.Drawing.Color.White;

            SetAxisInfo(Prof.ChartAreas[0].AxisY);
            SetAxisInfo(Prof.ChartAreas[0].AxisX);
            Prof.ChartAreas[0].AxisX.MinorGrid.Enabled = (true);

            //y
            Prof.ChartAreas[0].AxisY.Minimum = 0;
            Prof.ChartAreas[0].AxisY.Maximum = 100;

            // X gets a major grid every 60 units with minor lines every 10, and Y gets a major
            // grid every 50 with minor lines every 10.
            Prof.ChartAreas[0].AxisX.MinorGrid.Interval = 10;
            Prof.ChartAreas[0].AxisX.Interval = 60;

            Prof.ChartAreas[0].AxisY.MinorGrid.Interval = 10;
            Prof.ChartAreas[0].AxisY.Interval = 50;



            Prof.AntiAliasing = AntiAliasingStyles.None;

            //plot
            System.Windows.Forms.DataVisualization.Charting.Series mSeriesPlot_1 = new System.Windows.Forms.DataVisualization.Charting.Series();

            mSeriesPlot_1.ChartType = SeriesChartType.Line;
            mSeriesPlot_1.Color = DS10Constants.PREHEAT_COLOR;
            mSeriesPlot_1.IsVisibleInLegend = false;
            mSeriesPlot_1.IsValueShownAsLabel = false;

            System.Windows.Forms.DataVisualization.Charting.Series mSeriesPlot_2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            {
                mSeriesPlot_2.ChartType = SeriesChartType.Line;
                mSeriesPlot_2.Color = DS10Constants.SOLDER_COLOR;
                mSeriesPlot_2.IsVisibleInLegend = false;
                mSeriesPlot_2.IsValueShownAsLabel = false;

                mSeriesPlot_2.LabelBackColor = Prof.BackColor;
            }

            // Channels 3 and 4 use step lines, so each value is held flat until the next sample;
            // channels 1 and 2 use straight line segments.
            System.Windows.Forms.DataVisualization.Charting.Series mSeriesPlot_3 = new System.Windows.Forms.DataVisualization.Charting.Series();
           
             mSeriesPlot_3.ChartType = SeriesChartType.StepLine;
            mSeriesPlot_3.Color = DS10Constants.DIP_COLOR;
            mSeriesPlot_3.IsVisibleInLegend = false;
            mSeriesPlot_3.IsValueShownAsLabel = false;

            System.Windows.Forms.DataVisualization.Charting.Series mSeriesPlot_4 = null;

            mSeriesPlot_4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            {
                mSeriesPlot_4.ChartType = SeriesChartType.StepLine;
                mSeriesPlot_4.Color = DS10Constants.DIP2_COLOR;
                mSeriesPlot_4.IsVisibleInLegend = false;
                mSeriesPlot_4.IsValueShownAsLabel = false;
            }


            // Clear removes the designer's Series1, and the add order then decides which series
            // each DS10Constants.GraphSeries value reaches in DrawProfile.
            Prof.Series.Clear();
            Prof.Series.Add(mSeriesPlot_1);
            Prof.Series.Add(mSeriesPlot_2);
            Prof.Series.Add(mSeriesPlot_3);
            Prof.Series.Add(mSeriesPlot_4);

            Prof.ChartAreas[0].AxisX.Minimum = DS10Constants.GetGraphMinX();
            Prof.ChartAreas[0].AxisY.Minimum = DS10Constants.GetGraphMinY();
            Prof.ChartAreas[0].AxisX.Maximum = DS10Constants.GetGraphMaxX();
            Prof.ChartAreas[0].AxisY.Maximum = DS10Constants.GetGraphMaxY();

            // Seeds the preheat series with one point of Y = 0; DrawProfile clears it before
            // plotting.
            Prof.Series[DS10Constants.GraphSeries.PREHEAT].Points.Add(new[] { 0d });

        }

        /// <summary>
        /// Setting the auto-fit minimum and maximum both to 8 keeps axis labels at size 8.
        /// </summary>
        private void SetAxisInfo(Axis axisInfo)
        {
            axisInfo.LabelAutoFitMinFontSize = 8;
            axisInfo.LabelAutoFitMaxFontSize = 8;

            axisInfo.LabelStyle.ForeColor = Color.White;

            axisInfo.TitleForeColor = Color.White;

            axisInfo.MajorGrid.Enabled = true;
            axisInfo.MajorGrid.LineColor = Color.Gray;
            axisInfo.MajorTickMark.LineColor = Color.White;

            axisInfo.MinorGrid.Enabled = true;
            axisInfo.MinorGrid.LineDashStyle = ChartDashStyle.Dot;
            axisInfo.MinorGrid.LineColor = Color.Gray;

        }




        /// <summary>
        /// When on, dragging with the mouse selects a range on either axis and zooms into it, and
        /// scrolling follows the cursor; when off, user selection is disabled.
        /// </summary>
        private void ChartZoomOn(bool bOn)
        {

            //X軸
            Prof.ChartAreas[0].AxisX.ScaleView.Zoomable = (bOn);

            //Y軸
            Prof.ChartAreas[0].AxisY.ScaleView.Zoomable = (bOn);

            //CursorX CursorY
            Prof.ChartAreas[0].CursorX.AutoScroll = (bOn);
            Prof.ChartAreas[0].CursorY.AutoScroll = (bOn);


            //マウスで選択した範囲で拡大可能にする。(初期値：false)
            Prof.ChartAreas[0].CursorX.IsUserSelectionEnabled = (bOn);
            Prof.ChartAreas[0].CursorY.IsUserSelectionEnabled = (bOn);


            Prof.ChartAreas[0].AxisX.ScaleView.Zoomable = (bOn);
            Prof.ChartAreas[0].AxisY.ScaleView.Zoomable = (bOn);

        }

        /// <summary>
        /// Precondition: initProf has run and pfd has at least pfdnum columns and three rows, or
        /// four when isDS10PF is true. Each series is cleared first, so repeated calls replace the
        /// data instead of appending.
        /// </summary>
        public void DrawProfile()
        {
            if ((Prof.Series[DS10Constants.GraphSeries.PREHEAT].Points.Count > 0))
            {
                Prof.Series[DS10Constants.GraphSeries.PREHEAT].Points.Clear();
            }

            if ((Prof.Series[DS10Constants.GraphSeries.SOLDER].Points.Count > 0))
            {
                Prof.Series[DS10Constants.GraphSeries.SOLDER].Points.Clear();
            }

            if ((Prof.Series[DS10Constants.GraphSeries.DIP].Points.Count > 0))
            {
                Prof.Series[DS10Constants.GraphSeries.DIP].Points.Clear();
            }

            if ((Prof.Series[DS10Constants.GraphSeries.DIP2].Points.Count > 0))
            {
                Prof.Series[DS10Constants.GraphSeries.DIP2].Points.Clear();
            }

            double myX = 0;
            for (int i = 0; i < pfdnum; i++)
            {

                // X is the sample index times SampTime / 1000; with SampTime 500, sample 4 lands
                // at X = 2.0.
                myX = i * (SampTime / 1000.0);
                // Rows 0 and 1 are scaled by 0.1, so a raw 2345 plots as 234.5.
                Prof.Series[DS10Constants.GraphSeries.PREHEAT].Points.AddXY(myX, pfd[0, i] * 0.1);
                Prof.Series[DS10Constants.GraphSeries.SOLDER].Points.AddXY(myX, pfd[1, i] * 0.1);
                Prof.Series[DS10Constants.GraphSeries.DIP].Points.AddXY(myX, pfd[2, i]);

                if (DS10Constants.isDS10PF())
                {
                    Prof.Series[DS10Constants.GraphSeries.DIP2].Points.AddXY(myX, pfd[3, i]); 
                }
            }
        }

        /// <summary>
        /// Only runs when the shared auto flag is set. The Y maximum comes from rows 0 and 1 only,
        /// and the axis minima are not changed.
        /// </summary>
        private void AutoScaling()
        {
            if (!(DS10Constants.IsGraphAuto()))
            {
                return;
            }

            double myMax = 0;
            for (int i = 0; i < pfdnum; i++)
            {

                if (myMax < pfd[0, i] * 0.1)
                {
                    myMax = pfd[0, i] * 0.1;
                }

                if (myMax < pfd[1, i] * 0.1)
                {
                    myMax = pfd[1, i] * 0.1;
                }
            }

            // Integer division: with SampTime 100 there are 10 samples per unit, so 1250 samples
            // give totalTime 125.
            int totalTime = pfdnum / (1000 / SampTime);

            if (totalTime < 60)
            {
                Prof.ChartAreas[0].AxisX.Maximum = 60;
            }
            else
            {
                int quotient = totalTime / 60;
                // Rounds up past the total in steps of 60 and always adds one step: 125 gives 2 *
                // 60 + 60 = 180, and exactly 120 also gives 180.
                Prof.ChartAreas[0].AxisX.Maximum = quotient * 60 + 60;
            }

            double myY = myMax / 50;

            if (myY < 1)
            {
                Prof.ChartAreas[0].AxisY.Maximum = 50;
            }
            else
            {
                // A scaled maximum of 234.5 gives myY 4.69, so the Y maximum becomes (4 + 1) * 50
                // = 250; anything under 50 gives 50.
                Prof.ChartAreas[0].AxisY.Maximum = ((int)myY + 1) * 50;
            }

        }



        /// <summary>
        /// Regular data path: unlike UpDate_DualGraph, it auto-scales from the data instead of
        /// copying the parent's range. Nothing is drawn when pfd is null.
        /// </summary>
        public void UpDateListView()
        {
            pfdnum = ((Tab1_Form)(this.Parent)).Get_pfdnum();
            SampTime = ((Tab1_Form)(this.Parent)).Get_SampTime();
            pfd = ((Tab1_Form)(this.Parent)).Get_pfd_pf();

            if ((pfd != null))
            {
                AutoScaling();
                DrawProfile();
            }
        }

        /// <summary>
        /// The menu opens at the cursor converted to chart coordinates, and the check marks are
        /// refreshed from the current state on each right-click.
        /// </summary>
        private void Prof_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var p = System.Windows.Forms.Cursor.Position;
               
                System.Drawing.Point point = this.Prof.PointToClient(p);
                contextMenuStrip1.Show(this.Prof, point);

                if (null != mSubItem1)
                {
                    mSubItem1.Checked = mGraphMag;
                }
                if (null != mSubItem2)
                {
                    mSubItem2.Checked = DS10Constants.IsGraphAuto();
                }

                if (null != mSubItem3)
                {
                    mSubItem3.Checked = mbOnGraphLine;
                }
               
            }
        }


        /// <summary>
        /// Restores only the configured maxima and leaves the minima as they are; in auto mode it
        /// does nothing.
        /// </summary>
        public void ResetGraphScale()
        {
            if (!DS10Constants.IsGraphAuto())
            {
                Prof.ChartAreas[0].AxisX.Maximum = DS10Constants.GetGraphMaxX();
                Prof.ChartAreas[0].AxisY.Maximum = DS10Constants.GetGraphMaxY();
            }
        }

        private void Prof_MouseMove(object sender, MouseEventArgs e)
        {
            DispMousePos(sender, e);
        }

        /// <summary>
        /// Converts sample indexes to X values and widens the range outward to multiples of 10.
        /// With sampling time 100, indexes 155 to 420 give 15.5 to 42, so the axis becomes 10 to
        /// 50. It returns false with the axis unchanged when either time is zero, for example when
        /// startIndex is 0.
        /// </summary>
        public bool DrawEachGraph(int startIndex, int endIndex)
        {

            double sTime, eTime;
            
            sTime = startIndex * DS10Constants.GetSamplingTime() / (double)1000;
            eTime = endIndex * DS10Constants.GetSamplingTime() / (double)1000;


            if (0 == sTime || 0 == eTime)
            {
                return false;
            }

            int x = (int)(sTime / 10);
            int y = (int)(eTime / 10) + 1;

            Prof.ChartAreas[0].AxisX.Minimum = x * 10;
            Prof.ChartAreas[0].AxisX.Maximum = y * 10;

            return true;
        }

        /// <summary>
        /// Resets the X minimum to 0, then forces auto mode just for UpDateListView so AutoScaling
        /// recomputes the maxima, and restores the user's setting afterwards.
        /// </summary>
        public void DrawAllGraph()
        {

            Prof.ChartAreas[0].AxisX.Minimum = 0;
   

            bool bAuto = DS10Constants.IsGraphAuto();

            DS10Constants.SetGraphAuto(true);
            UpDateListView();
            DS10Constants.SetGraphAuto(bAuto);

        }



        /// <summary>
        /// Designer layout: the status strip is docked at the top, and the placeholder Series1 is
        /// replaced by initProf during Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.Prof = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_S1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_S2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_S3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_S4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.Prof)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Prof
            // 
            chartArea1.Name = "ChartArea1";
            this.Prof.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.Prof.Legends.Add(legend1);
            this.Prof.Location = new System.Drawing.Point(41, 28);
            this.Prof.Name = "Prof";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.Prof.Series.Add(series1);
            this.Prof.Size = new System.Drawing.Size(203, 216);
            this.Prof.TabIndex = 0;
            this.Prof.Text = "chart1";
            this.Prof.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Prof_MouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.Top;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_S1,
            this.toolStripStatusLabel_S2,
            this.toolStripStatusLabel_S3,
            this.toolStripStatusLabel_S4,
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(384, 23);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel_S1
            // 
            this.toolStripStatusLabel_S1.AutoSize = false;
            this.toolStripStatusLabel_S1.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.toolStripStatusLabel_S1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_S1.Name = "toolStripStatusLabel_S1";
            this.toolStripStatusLabel_S1.Size = new System.Drawing.Size(70, 18);
            this.toolStripStatusLabel_S1.Text = "toolStripStatusLabel2";
            // 
            // toolStripStatusLabel_S2
            // 
            this.toolStripStatusLabel_S2.AutoSize = false;
            this.toolStripStatusLabel_S2.Name = "toolStripStatusLabel_S2";
            this.toolStripStatusLabel_S2.Size = new System.Drawing.Size(60, 18);
            this.toolStripStatusLabel_S2.Text = "toolStripStatusLabel2";
            // 
            // toolStripStatusLabel_S3
            // 
            this.toolStripStatusLabel_S3.AutoSize = false;
            this.toolStripStatusLabel_S3.Name = "toolStripStatusLabel_S3";
            this.toolStripStatusLabel_S3.Size = new System.Drawing.Size(60, 18);
            this.toolStripStatusLabel_S3.Text = "toolStripStatusLabel2";
            // 
            // toolStripStatusLabel_S4
            // 
            this.toolStripStatusLabel_S4.Name = "toolStripStatusLabel_S4";
            this.toolStripStatusLabel_S4.Size = new System.Drawing.Size(118, 18);
            this.toolStripStatusLabel_S4.Text = "toolStripStatusLabel4";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(118, 15);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // Graph_UserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.Prof);
            this.Name = "Graph_UserControl";
            this.Size = new System.Drawing.Size(384, 280);
            this.Load += new System.EventHandler(this.Graph_UserControl_Load);
            this.Resize += new System.EventHandler(this.Graph_UserControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.Prof)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Menu items created by InitGraphMenu; they are null before Load, which is why
        /// Prof_MouseClick checks them.
        /// </summary>
        ToolStripMenuItem mItem;
        ToolStripMenuItem mSubItem1;
        ToolStripMenuItem mSubItem2;
        /// <summary>
        /// Crosshair toggle, read by DispMousePos and Prof_PostPaint and flipped by the third
        /// submenu item.
        /// </summary>
        bool mbOnGraphLine;
        ToolStripMenuItem mSubItem3;

        /// <summary>
        /// Clearing first keeps the menu from collecting duplicate items if it is built again. All
        /// three toggles sit under a single parent item.
        /// </summary>
        void InitGraphMenu()
        {
            contextMenuStrip1.Items.Clear();
            mItem = new ToolStripMenuItem();
            mItem.Text = DS10.Properties.Resources.Graph_Menu1;

            mSubItem1 = new ToolStripMenuItem();
            mSubItem1.Text = DS10.Properties.Resources.Graph_Menu2;
            mSubItem1.Click += this.contextMenuStrip_SubMenu1Click;
            mItem.DropDownItems.Add(mSubItem1);

            mSubItem2 = new ToolStripMenuItem();
            mSubItem2.Text = DS10.Properties.Resources.Graph_Menu3;
            mSubItem2.Click += this.contextMenuStrip_SubMenu2Click;
            mItem.DropDownItems.Add(mSubItem2);

            contextMenuStrip1.Items.Add(mItem);

            mSubItem3 = new ToolStripMenuItem();
            mSubItem3.Text = DS10.Properties.Resources.Graph_Menu4;
            mSubItem3.Click += this.contextMenuStrip_SubMenu3Click;
            mItem.DropDownItems.Add(mSubItem3);


            contextMenuStrip1.Items.Add(mItem);
        }

        /// <summary>
        /// Turning zoom off resets both axes to the fully unzoomed view and restores the default
        /// cursor; turning it on shows a cross cursor.
        /// </summary>
        private void contextMenuStrip_SubMenu1Click(object sender, System.EventArgs e)
        {

            if ((mGraphMag))
            {
                mGraphMag = false;
            }
            else
            {
                mGraphMag = true;
            }

            ChartZoomOn(mGraphMag);

            if (!mGraphMag)
            {
                Prof.ChartAreas[0].AxisX.ScaleView.ZoomReset(0);
                Prof.ChartAreas[0].AxisY.ScaleView.ZoomReset(0);
                Cursor = Cursors.Default;
            }
            else
            {
                Cursor = Cursors.Cross;
            }
        }

        /// <summary>
        /// The auto flag lives in DS10Constants, so toggling it affects every reader of that flag.
        /// Turning it off restores the configured maxima at once, while turning it on only rescales
        /// at the next UpDateListView.
        /// </summary>
        private void contextMenuStrip_SubMenu2Click(object sender, System.EventArgs e)
        {
            bool bAuto = DS10Constants.IsGraphAuto();

            if ((bAuto))
            {
                bAuto = false;
            }
            else
            {
                bAuto = true;
            }

            DS10Constants.SetGraphAuto(bAuto);

            if (!DS10Constants.IsGraphAuto())
            {
                Prof.ChartAreas[0].AxisX.Maximum = DS10Constants.GetGraphMaxX();
                Prof.ChartAreas[0].AxisY.Maximum = DS10Constants.GetGraphMaxY();
            }
        }

        /// <summary>
        /// Turning the crosshair off repaints the chart at once; turning it on draws nothing until
        /// the next mouse move over the plot area stores a point.
        /// </summary>
        private void contextMenuStrip_SubMenu3Click(object sender, System.EventArgs e)
        {

            if ((mbOnGraphLine))
            {
                mbOnGraphLine = false;
                Prof.Invalidate();
            }
            else
            {
                mbOnGraphLine = true;

            }
        }

        /// <summary>
        /// components owns contextMenuStrip1, because the menu was created with it as its
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
