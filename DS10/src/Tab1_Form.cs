/*
 * Lays out and coordinates the first tab's user controls: a measurement list and an overall-judge
 * list that share one slot, a control panel, a pot-number selector, the main graph, a second graph
 * for dual display, and a strip for per-process graphs. The constructor only creates the controls;
 * their positions depend on the parent MainForm's size, so they are set on Load and again by
 * InitUserCtrl. The public methods switch between full, per-process and dual layouts by resizing
 * the main graph. Event handlers pass straight through to MainForm, and data is read from
 * DS10Constants' static buffers.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DS10
{
    /// <summary>
    /// Tab1 의 Form
    /// </summary>
    public partial class Tab1_Form : System.Windows.Forms.Form
    {
        #region Define 선언
		/// <summary>
		/// Pass-throughs to the DS10Constants sizes and buffers, returning the shared static arrays
		/// rather than copies.
		/// </summary>
		public int Get_pfdnum() { return (DS10Constants.GetRcvDataSize()); }
		public ushort[,] Get_pfd() { return DS10Constants.GetRcvBuff(); }
        public ushort[,] Get_pfd_pf() { return DS10Constants.GetRcvBuff_PF(); }
		public int Get_SampTime() { return (DS10Constants.GetSamplingTime()); }
        public int Get_SampTime_DualGraph() { return (DS10Constants.GetSamplingTime_DualGraph()); }
        public int Get_pfdnum_DualGraph() { return (DS10Constants.GetRcvDataSize_DualGraph()); }
        public ushort[,] Get_pfd_pf_DualGraph() { return DS10Constants.GetRcvBuff_PF_Dual(); }
		#endregion

        #region 맴버 변수 선언
		/// <summary>
		/// mCtrl3 and mCtrl6 are both Graph_UserControl, built with 0 and 1 respectively and given
		/// this form; mCtrl6 is the lower graph of the dual layout.
		/// </summary>
		private Graph_UserControl mCtrl6;
        private MeasureListView_UserControl mCtrl;
        private MeasureAllJudge_UserCtrl2 mCtrl1_3;
        private CtrlPanel_UserControl mCtrl2;
        private Graph_UserControl mCtrl3;
        private SelectPotNum_UserControl mCtrl4;
        private EachGraph_UserCtrl mCtrl5;
		#endregion

        #region 부모에서 받는 이벤트 처리
        /// <summary>
        /// Each handler casts Parent to MainForm and forwards the call; any other parent makes the
        /// cast throw InvalidCastException, and no parent makes the call throw
        /// NullReferenceException.
        /// </summary>
        public void DataReceive(object sender, EventArgs e)
        { ((MainForm)this.Parent).DataReceive(sender, e); }
        public void AppEnd(object sender, EventArgs e)
        { ((MainForm)this.Parent).AppEnd(sender, e); }
        public void MemoryUnitDataClear(object sender, EventArgs e)
        { ((MainForm)this.Parent).MemoryUnitDataClear(sender, e); }
        public void MeasureDataSave(object sender, EventArgs e)
        { ((MainForm)this.Parent).MeasureDataSave(sender, e); }
        public void DataPrint(object sender, EventArgs e)
        { ((MainForm)this.Parent).DataPrint(sender, e); }
        public void FormPrint(object sender, EventArgs e)
        { ((MainForm)this.Parent).FormPrint(sender, e); }
        #endregion

        #region Constructor
        /// <summary>
        /// Layout is left for Load, because Parent is not set yet while the constructor runs and
        /// MoveCtrlPos needs it.
        /// </summary>
        public Tab1_Form()
        {
            InitializeComponent();
            // UserCtrl 만들어서 내부에 넣기
            MakeUserCtrl();
        }
        #endregion
        #region 이벤트 핸들러
        private void Tab1_Form_Load(object sender, EventArgs e)
        { MoveCtrlPos(); }
        #endregion
        #region 상태 초기화
        /// <summary>
        /// Recomputes the layout before resetting each child, so a change in MainForm's size is
        /// picked up; mCtrl5 and mCtrl6 are not reset here.
        /// </summary>
        public void InitUserCtrl()
        {
            MoveCtrlPos();
            mCtrl.InitUserCtrl();
            mCtrl2.InitUserCtrl();
            mCtrl3.InitUserCtrl();
            mCtrl4.InitUserCtrl();
            mCtrl1_3.InitUserCtrl();
        }
        #endregion
        #region 이동 및 초기 크기 정하기
        /// <summary>
        /// mCtrl6 is added through MakeUserCtrl2 before the selector and the strip. mCtrl and
        /// mCtrl1_3 later get the same bounds, and ChangeMeasureListView decides which of the two
        /// is shown.
        /// </summary>
        private void MakeUserCtrl()
        {
            // MeasureListView 제어
            mCtrl = new MeasureListView_UserControl();
            this.Controls.Add(mCtrl);
			
			mCtrl2 = new CtrlPanel_UserControl();
			this.Controls.Add(mCtrl2);
			
			mCtrl3 = new Graph_UserControl(0,this);
			this.Controls.Add(mCtrl3);

            MakeUserCtrl2();

			mCtrl4 = new SelectPotNum_UserControl(this);
			this.Controls.Add(mCtrl4);
			mCtrl5 = new EachGraph_UserCtrl();
			this.Controls.Add(mCtrl5);

            mCtrl1_3 = new MeasureAllJudge_UserCtrl2();
            this.Controls.Add(mCtrl1_3);
        }
        private void MakeUserCtrl2()
        {
            mCtrl6 = new Graph_UserControl(1, this);
            this.Controls.Add(mCtrl6);
        }
        /// <summary>
        /// Worked layout with the current constants: the lists are 380 wide (400 - 20) and 180 high
        /// (280 - 100) at (10, 70), since 50 + 20 = 70. The panel then sits at 70 + 180 + 40 = 290
        /// with height 230, and the selector at mCtrl.Bottom = 250 with height 50. The local
        /// variables share names with DS10Constants fields but are independent of them.
        /// </summary>
        private void MoveCtrlPos()
        {
            int LIST_LEFT = 10;
            // Resize 하기 
            int LIST_WIDTH = DS10Constants.TAB_CTRL_WIDTH - 10*2;
            int LIST_HEIGHT = DS10Constants.LIST_HEIGHT - 100;

            int CTL_TOP = DS10Constants.TAB_CTRL_HEIGHT + 10*2;
            mCtrl.SetBounds(LIST_LEFT, CTL_TOP, LIST_WIDTH, LIST_HEIGHT);
            mCtrl.BorderStyle = BorderStyle.None;
            mCtrl.UpdateListViewSize(LIST_WIDTH, LIST_HEIGHT);

            LIST_HEIGHT = 230;
            CTL_TOP += mCtrl.Height + 40;
            mCtrl2.SetBounds(LIST_LEFT, CTL_TOP, LIST_WIDTH, LIST_HEIGHT);
            mCtrl2.BorderStyle = BorderStyle.FixedSingle;

			// Graphs fill the width left after the list, starting at MainForm's tab control width.
			int nGraphWidth = ((MainForm)this.Parent).ClientSize.Width - mCtrl.Width;
			int nGraphHeight = this.Height;
            int nGraphWidthPos = ((MainForm)this.Parent).GetTabCtrlWidth();
            int nGraphHeightPos = 0;
            mCtrl3.SetBounds(nGraphWidthPos, nGraphHeightPos, nGraphWidth, nGraphHeight);
            mCtrl3.BorderStyle = BorderStyle.None;

			LIST_LEFT = mCtrl.Left;
            CTL_TOP = mCtrl.Bottom;
			LIST_HEIGHT = 50;
            LIST_WIDTH = mCtrl.Width;
            mCtrl4.SetBounds(LIST_LEFT, CTL_TOP, LIST_WIDTH, LIST_HEIGHT);
			mCtrl4.BorderStyle = BorderStyle.None;
			
			// The per-process strip takes the bottom 150 pixels and stays disabled until
			// DrawEachGraph_SetUserCtrl enables it.
			nGraphHeight = 150;
			nGraphHeightPos = this.Height - 150;
            mCtrl5.SetBounds(nGraphWidthPos, nGraphHeightPos, nGraphWidth, nGraphHeight);
			mCtrl5.Enabled = false;

            MoveCtrlPos2();
                        
            LIST_WIDTH = DS10Constants.TAB_CTRL_WIDTH - 10 * 2;
            LIST_HEIGHT = DS10Constants.LIST_HEIGHT - 100;
            LIST_LEFT = 10;
            CTL_TOP = DS10Constants.TAB_CTRL_HEIGHT + 10 * 2;
            mCtrl1_3.SetBounds(LIST_LEFT, CTL_TOP, LIST_WIDTH, LIST_HEIGHT);
            mCtrl1_3.BorderStyle = BorderStyle.None;
            mCtrl1_3.UpdateListViewSize(LIST_WIDTH, LIST_HEIGHT);
        }

        /// <summary>
        /// Same geometry that StartDualGraph uses, the bottom half of the form, but the graph
        /// starts hidden.
        /// </summary>
        private void MoveCtrlPos2()
        {
            int ctrl_height = this.Height / 2;
            int ctrl_width = ((MainForm)this.Parent).ClientSize.Width - mCtrl.Width;
            int nGraphWidthPos = ((MainForm)this.Parent).GetTabCtrlWidth();
            int nGraphHeightPos = ctrl_height;
            mCtrl6.SetBounds(nGraphWidthPos, nGraphHeightPos, ctrl_width, ctrl_height);
            mCtrl6.BorderStyle = BorderStyle.None;
            mCtrl6.Visible = false;
        }
        #endregion
        #region Dual Graph
        /// <summary>
        /// Starting splits the graph area, with mCtrl3 in the top half and mCtrl6 in the bottom
        /// half. Stopping hides mCtrl6 and gives mCtrl3 back either the full height or, when the
        /// selector reports per-process mode, the full height minus the 150-pixel strip. mCtrl6's
        /// bounds are reset on both paths.
        /// </summary>
        public void StartDualGraph(bool bStart)
        {
            int ctrl_height = this.Height/2;
            int ctrl_width = ((MainForm)this.Parent).ClientSize.Width - mCtrl.Width;
            int nGraphWidthPos = ((MainForm)this.Parent).GetTabCtrlWidth();
            int nGraphHeightPos = ctrl_height;
            mCtrl6.SetBounds(nGraphWidthPos, nGraphHeightPos, ctrl_width, ctrl_height);
            mCtrl6.BorderStyle = BorderStyle.Fixed3D;
            
            nGraphHeightPos = 0;
            
            if (bStart)
            {
                mCtrl6.Visible = true;
                mCtrl3.SetBounds(nGraphWidthPos, nGraphHeightPos, ctrl_width, ctrl_height);
                mCtrl4.StartDualGraph(true);
                mCtrl6.UpDate_DualGraph_Scale();
            }
            else
            {
                mCtrl6.Visible = false;
                DS10Constants.GetAnalyzeDataItem2();
                if (IsEachGraph())
                {
                    DrawEachGraph_SetUserCtrl(true);
                }
                else
                {
                    ctrl_height = this.Height;
                    mCtrl3.SetBounds(nGraphWidthPos, nGraphHeightPos, ctrl_width, ctrl_height);
                }
                mCtrl4.StartDualGraph(false);
            }            
        }

        public void DisplayDualGraph()
        {
            mCtrl6.UpDate_DualGraph();
        }
        #endregion

        #region 측정값 목록 갱신
        public double GetGraphXMax() { return mCtrl3.GetGraphXMax(); }
        public double GetGraphXMin() { return mCtrl3.GetGraphXMin(); }
        public double GetGraphYMax() { return mCtrl3.GetGraphYMax(); }
        public double GetGraphYMin() { return mCtrl3.GetGraphYMin(); }

        public bool IsEachGraph()
        {
            return mCtrl4.IsEachGraph();
        }

        /// <summary>
        /// This overload without arguments only forwards to the control panel; the layout switch is
        /// done by StartDualGraph(bool).
        /// </summary>
        public void StartDualGraph()
        {
            mCtrl2.StartDualGraph();
        }

        /// <summary>
        /// Refreshes the measurement list, then the main graph, then has MainForm rebuild its
        /// per-process data, then the judge list.
        /// </summary>
        public void UpDateListView()
        {
            mCtrl.UpDateListView_DS10M();
            mCtrl3.UpDateListView();
            ((MainForm)this.Parent).SetEachGraph();
            mCtrl1_3.UpDateListView();
        }
        #endregion
        #region 공정별 Graph 표시
        /// <summary>
        /// 공정별 그래프 그리기
        /// </summary>
        public bool DrawEachGraph()
        {
            // Returns false and changes nothing when no samples are held. The start and end
            // indices come from MainForm, and the layout switches to per-process mode only when
            // mCtrl3 reports success; otherwise the current layout stays as it is.
            if (DS10Constants.GetRcvDataSize() < 1)
            { return false;}
            int start_index = 0;
            int end_index = 0;
            DS10Constants.GetAnalyzeDataItem();
            DS10Constants.GetPodNo_Index();
            start_index = ((MainForm)this.Parent).GetEachGraphStartIndex();
            end_index = ((MainForm)this.Parent).GetEachGraphEndIndex();

            if (mCtrl3.DrawEachGraph(start_index, end_index))
            {
                DrawEachGraph_SetUserCtrl(true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 전체 그래프 그리기
        /// </summary>
        public void DrawAllGraph()
        {
            // With no data nothing changes; otherwise the strip is disabled and mCtrl3 gets its
            // full height back before it draws.
            if (DS10Constants.GetRcvDataSize() < 1)
            { return; }
            DrawEachGraph_SetUserCtrl(false);
            mCtrl3.DrawAllGraph();
        }
        /// <summary>
        /// 공정별 그래프 그리기
        /// </summary>
        private void DrawEachGraph_SetUserCtrl(bool bSet)
        {
            // true shrinks mCtrl3 by the 150-pixel strip and fills mCtrl5 from MainForm's
            // EachGraph; false restores full height and disables the strip.
            int ctrl_width = ((MainForm)this.Parent).ClientSize.Width - mCtrl.Width;
            int ctrl_height = this.Height;
            int nGraphWidthPos = ((MainForm)this.Parent).GetTabCtrlWidth();
            int nGraphHeightPos = 0;

            if (bSet == true)
            {
                ctrl_height = this.Height - 150;
                mCtrl3.SetBounds(nGraphWidthPos, nGraphHeightPos, ctrl_width, ctrl_height);
                mCtrl5.Enabled = true;
                EachGraph each = ((MainForm)this.Parent).GetEachGraph();
                mCtrl5.UpDateListView(each);
            }
            else
            {
                mCtrl3.SetBounds(nGraphWidthPos, nGraphHeightPos, ctrl_width, ctrl_height);
                mCtrl5.Enabled = false;
            }
        }
        #endregion

        #region 측정 결과
        public void ChangeMeasureListView(int index)
        {
            // 0 shows the overall-judge list and 1 the measurement list; any other index leaves
            // visibility unchanged.
            if (0 == index)
            {
                mCtrl.Visible = false;
                mCtrl1_3.Visible = true;
            }
            else if (1 == index)
            {
                mCtrl.Visible = true;
                mCtrl1_3.Visible = false;
            }
        }
        #endregion
    }
}
