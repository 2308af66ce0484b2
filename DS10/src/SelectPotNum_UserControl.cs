using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DS10
{
	/// <summary>
	/// ポット番号の選択、工程別グラフの切替、測定結果リストの切替(測定値/全ポット判定)
	/// </summary>
	public class SelectPotNum_UserControl : UserControl
	{
		private Tab1_Form mParent;

		public SelectPotNum_UserControl(Tab1_Form parent)
		{
			mParent = parent;
			InitializeComponent();
			BackColor = DS10Constants.GetTab1Color();
			InitCtrl();

			// The handlers are attached after the first values are set, so building the control
			// does not redraw tab 1.
			numericUpDown1.ValueChanged += new EventHandler(numericUpDown1_ValueChanged);
			checkBox_EachGraph.CheckedChanged += new EventHandler(checkBox_EachGraph_CheckedChanged);
			checkBox_AllJudge.CheckedChanged += new EventHandler(checkBox_AllJudge_CheckedChanged);
		}

		private void InitCtrl()
		{
			Font font = new Font(DS10Constants.GetFontName(), DS10Constants.CTRL_FONT_SIZE, FontStyle.Bold);
			label1.Font = font;
			label1.Text = "Pot No.";
			label1.TextAlign = ContentAlignment.MiddleLeft;
			label1.SetBounds(0, 8, 70, 24);

			// As on the judgement value screen, 0 and 6 wrap round to 5 and 1.
			numericUpDown1.Font = font;
			numericUpDown1.Minimum = DS10Constants.MIN_POD_NO - 1;
			numericUpDown1.Maximum = DS10Constants.MAX_POD_NO + 1;
			numericUpDown1.Value = DS10Constants.GetPodNo_Index() + 1;
			numericUpDown1.SetBounds(70, 8, 50, 24);

			checkBox_EachGraph.Font = font;
			checkBox_EachGraph.Text = "Each stage";
			checkBox_EachGraph.SetBounds(135, 8, 115, 24);

			checkBox_AllJudge.Font = font;
			checkBox_AllJudge.Text = "All pots";
			checkBox_AllJudge.SetBounds(255, 8, 115, 24);
		}

		public void InitUserCtrl()
		{
			numericUpDown1.Value = DS10Constants.GetPodNo_Index() + 1;
			checkBox_AllJudge.Checked = DS10Constants.IS_PRINT_ALL_JUDGE;
			mParent.ChangeMeasureListView(DS10Constants.IS_PRINT_ALL_JUDGE ? 0 : 1);

			// Tab 1 has just been laid out anew, so the comparison or per-stage view shown before
			// is set up again.
			if (DS10Constants.IS_DUAL_GRAPH)
			{
				mParent.StartDualGraph(true);
				mParent.DisplayDualGraph();
			}
			else
			{
				checkBox_EachGraph.Enabled = true;
				if (IsEachGraph())
				{
					mParent.DrawEachGraph();
				}
			}
		}

		private void numericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			int index = (int)numericUpDown1.Value;
			if (index < DS10Constants.MIN_POD_NO)
			{
				// Setting Value raises this handler again with the wrapped number.
				numericUpDown1.Value = DS10Constants.MAX_POD_NO;
				return;
			}
			if (index > DS10Constants.MAX_POD_NO)
			{
				numericUpDown1.Value = DS10Constants.MIN_POD_NO;
				return;
			}

			DS10Constants.SetPodNo_Index(index - 1);
			// Without a measurement only the lists change; the graph has nothing to scale.
			if (DS10Constants.GetRcvDataSize() < 1)
			{
				mParent.InitUserCtrl();
				return;
			}
			mParent.UpDateListView();
			if (IsEachGraph())
			{
				mParent.DrawEachGraph();
			}
		}

		/// <summary>
		/// The per-stage view stays off when the pot has no stage to show.
		/// </summary>
		private void checkBox_EachGraph_CheckedChanged(object sender, EventArgs e)
		{
			if (!checkBox_EachGraph.Checked)
			{
				mParent.DrawAllGraph();
			}
			else if (!mParent.DrawEachGraph())
			{
				checkBox_EachGraph.Checked = false;
			}
		}

		private void checkBox_AllJudge_CheckedChanged(object sender, EventArgs e)
		{
			DS10Constants.IS_PRINT_ALL_JUDGE = checkBox_AllJudge.Checked;
			mParent.ChangeMeasureListView(checkBox_AllJudge.Checked ? 0 : 1);
			// The graph's verdict is hidden while all pots are listed.
			InvalidateAll(mParent);
		}

		/// <summary>
		/// Under Mono, Invalidate(true) does not reach the chart and the list header further down.
		/// </summary>
		private static void InvalidateAll(Control control)
		{
			control.Invalidate();
			foreach (Control child in control.Controls)
			{
				InvalidateAll(child);
			}
		}

		public bool IsEachGraph()
		{
			return checkBox_EachGraph.Checked;
		}

		/// <summary>
		/// While the comparison graph is shown the per-stage layout is not offered.
		/// </summary>
		public void StartDualGraph(bool bStart)
		{
			checkBox_EachGraph.Enabled = !bStart;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.checkBox_EachGraph = new System.Windows.Forms.CheckBox();
			this.checkBox_AllJudge = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// SelectPotNum_UserControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.checkBox_EachGraph);
			this.Controls.Add(this.checkBox_AllJudge);
			this.Name = "SelectPotNum_UserControl";
			this.Size = new System.Drawing.Size(380, 50);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);
		}

		private IContainer components = null;
		private Label label1;
		private NumericUpDown numericUpDown1;
		private CheckBox checkBox_EachGraph;
		private CheckBox checkBox_AllJudge;
	}
}
