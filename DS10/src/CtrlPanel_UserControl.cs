/*
 * Builds eight command buttons on tab 1 and lays them out two per row in four rows, resizing them
 * with the control. Each click is forwarded to a method of the parent Tab1_Form. The exception is
 * reading a file, which goes to FileIO first and refreshes the parent's list only when the read
 * succeeds. The comparison button toggles the shared DS10Constants.IS_DUAL_GRAPH flag and tells
 * the parent to open or close the second graph, so the control must sit directly on a Tab1_Form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DS10
{
	/// <summary>
	/// 操作ボタンのパネル。各ボタンは Tab1_Form の中継メソッドを通して MainForm の処理を呼ぶ。
	/// </summary>
	public class CtrlPanel_UserControl : UserControl
	{
		/// <summary>
		/// The text and handler arrays in MakeButton and the two-by-four grid in the resize handler
		/// all assume exactly eight buttons.
		/// </summary>
		private const int BUTTON_NO = 8;
		private Button[] mButton = new Button[BUTTON_NO];

		public CtrlPanel_UserControl()
		{
			InitializeComponent();
			BackColor = DS10Constants.GetTab1Color();
			MakeButton();
			// The Resize handler is attached in InitializeComponent only after Size is set, so the
			// first layout is done here by hand; at 380 by 230 each button is 175 by 45.
			CtrlPanel_UserControl_Resize(this, EventArgs.Empty);
		}

		/// <summary>
		/// ボタン作成：受信、メモリクリア、保存、読込、印刷、画面印刷、比較、終了
		/// </summary>
		private void MakeButton()
		{
			string[] text = {
				Properties.Resources.CtrlPanel_Button1,
				Properties.Resources.CtrlPanel_Button2,
				Properties.Resources.CtrlPanel_Button3,
				Properties.Resources.CtrlPanel_Button4,
				Properties.Resources.CtrlPanel_Button5,
				Properties.Resources.CtrlPanel_Button6,
				Properties.Resources.CtrlPanel_Button7,
				Properties.Resources.CtrlPanel_Button8,
			};
			EventHandler[] handler = {
				Button1_Click, Button2_Click, Button3_Click, Button4_Click,
				Button5_Click, Button6_Click, Button7_Click, Button8_Click,
			};
			Font font = new Font(DS10Constants.GetFontName(), DS10Constants.CTRL_FONT_SIZE, FontStyle.Bold);
			for (int i = 0; i < BUTTON_NO; i++)
			{
				mButton[i] = new Button();
				mButton[i].Font = font;
				mButton[i].Text = text[i];
				mButton[i].UseVisualStyleBackColor = true;
				// text[i] and handler[i] are matched by position, so both arrays must list the
				// buttons in the same order.
				mButton[i].Click += handler[i];
				this.Controls.Add(mButton[i]);
			}
		}

		/// <summary>
		/// 比較ボタンは2連グラフ使用時だけ表示する
		/// </summary>
		public void InitUserCtrl()
		{
			// Without the setting the comparison is closed too.
			if (!DS10Constants.IS_DUAL_GRAPH_USE)
			{
				DS10Constants.IS_DUAL_GRAPH = false;
			}
			// Index 6 is the seventh button, wired to Button7_Click, the comparison graph.
			mButton[6].Visible = DS10Constants.IS_DUAL_GRAPH_USE;
		}

		/// <summary>
		/// ボタンを2列に配置する
		/// </summary>
		private void CtrlPanel_UserControl_Resize(object sender, EventArgs e)
		{
			int gap = 10;
			int w = (this.ClientSize.Width - gap * 3) / 2;
			int h = (this.ClientSize.Height - gap * 5) / 4;
			for (int i = 0; i < BUTTON_NO; i++)
			{
				// i % 2 picks the column and i / 2 the row; for i = 5 at the default size the
				// button sits at x 195, y 120.
				mButton[i].SetBounds(gap + (w + gap) * (i % 2), gap + (h + gap) * (i / 2), w, h);
			}
		}

		private Tab1_Form GetParent()
		{
			// A parent of any other type makes this cast throw, so every forwarding button depends
			// on being placed on a Tab1_Form.
			return (Tab1_Form)this.Parent;
		}

		// 受信
		private void Button1_Click(object sender, EventArgs e)
		{
			GetParent().DataReceive(sender, e);
		}

		// メモリクリア
		private void Button2_Click(object sender, EventArgs e)
		{
			GetParent().MemoryUnitDataClear(sender, e);
		}

		// 保存
		private void Button3_Click(object sender, EventArgs e)
		{
			GetParent().MeasureDataSave(sender, e);
		}

		// 読込：読めたら Tab1 を更新
		private void Button4_Click(object sender, EventArgs e)
		{
			FileIO fio = new FileIO();
			if (fio.ReadMeasurementFile())
			{
				GetParent().UpDateListView();
			}
		}

		// 印刷
		private void Button5_Click(object sender, EventArgs e)
		{
			GetParent().DataPrint(sender, e);
		}

		// 画面印刷
		private void Button6_Click(object sender, EventArgs e)
		{
			GetParent().FormPrint(sender, e);
		}

		// 比較グラフ
		private void Button7_Click(object sender, EventArgs e)
		{
			StartDualGraph();
		}

		// 終了
		private void Button8_Click(object sender, EventArgs e)
		{
			GetParent().AppEnd(sender, e);
		}

		/// <summary>
		/// While the comparison graph is shown this closes it; otherwise it loads a second file and
		/// shows it under the first.
		/// </summary>
		public void StartDualGraph()
		{
			if (DS10Constants.IS_DUAL_GRAPH)
			{
				DS10Constants.IS_DUAL_GRAPH = false;
				GetParent().StartDualGraph(false);
				return;
			}

			FileIO fio = new FileIO();
			if (fio.ReadMeasurementFile_Dual())
			{
				// The flag is set only after the second file reads successfully, so a failed read
				// keeps the single graph.
				DS10Constants.IS_DUAL_GRAPH = true;
				GetParent().StartDualGraph(true);
				GetParent().DisplayDualGraph();
			}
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
			this.SuspendLayout();
			// 
			// CtrlPanel_UserControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "CtrlPanel_UserControl";
			this.Size = new System.Drawing.Size(380, 230);
			this.Resize += new System.EventHandler(this.CtrlPanel_UserControl_Resize);
			this.ResumeLayout(false);
		}

		private IContainer components = null;
	}
}
