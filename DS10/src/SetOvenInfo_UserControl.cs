/*
 * Shows the reflow oven settings in one list and the per-zone temperatures and lengths in another.
 * A left click on an editable value cell opens a ListViewInputBox over that cell. When input
 * finishes, the handler writes the new text into the shared AnalyzeDataItem and UpDateListView
 * rebuilds both lists from it, so the lists show what the data item holds. The constructor only
 * builds columns; rows appear once UpDateListView is called.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DS10
{
	/// <summary>
	/// リフロー炉の情報：日付、測定者、炉名、コンベア速度、O2濃度、予熱ゾーン数(リスト1)と
	/// ゾーンごとの温度・長さ(リスト2)。値のセルをクリックして直接編集する。
	/// </summary>
	public class SetOvenInfo_UserControl : UserControl
	{
		//リフロー情報の項目数(編集できるのは全長を除く6項目)
		const int REFLOW_ITEM_NO = 7;
		/// <summary>
		/// Rows 0 to 5 of the first list can be edited; row 6, the full preheat length, is
		/// computed.
		/// </summary>
		const int REFLOW_EDIT_NO = 6;
		//ゾーン数(予熱5ゾーン + Dip1, Dip2)
		const int ZONE_NO = 7;
		/// <summary>
		/// Zone rows 0 to 4 are preheat zones with a length; rows 5 and 6 are the dip zones.
		/// </summary>
		const int PREHEAT_ZONE_NO = 5;

		public SetOvenInfo_UserControl()
		{
			InitializeComponent();
			this.BackColor = DS10Constants.TAB2_COLOR;
			MakeListView();
		}

		/// <summary>
		/// Adds the columns once. The rows are filled by UpDateListView, once the tables are read.
		/// </summary>
		private void MakeListView()
		{
			Font font = new Font(DS10Constants.GetFontName(), 10, FontStyle.Bold);
			label1.Font = font;
			label1.ForeColor = Color.Black;
			label1.BackColor = DS10Constants.TAB2_COLOR;
			label1.AutoSize = false;
			label1.TextAlign = ContentAlignment.MiddleLeft;
			label1.Bounds = new Rectangle(0, 0, 160, 20);
			label1.Text = Properties.Resources.ReflowOven_Title1;
			label1.BorderStyle = BorderStyle.FixedSingle;

			Font font2 = new Font(DS10Constants.GetFontName(), 10, FontStyle.Regular);
			foreach (ListView lv in new ListView[] { listView1, listView2 })
			{
				lv.FullRowSelect = true;
				lv.GridLines = true;
				lv.Sorting = SortOrder.None;
				lv.View = View.Details;
				lv.LabelEdit = false;
				lv.TabStop = false;
				lv.Font = font2;
			}

			listView1.Columns.Add("", 130, HorizontalAlignment.Left);
			listView1.Columns.Add("", 120, HorizontalAlignment.Center);
			listView1.HeaderStyle = ColumnHeaderStyle.None;

			listView2.Columns.Add(Properties.Resources.SetOvenInfo_ListTitle1, 70, HorizontalAlignment.Center);
			listView2.Columns.Add(Properties.Resources.SetOvenInfo_ListTitle2, 90, HorizontalAlignment.Center);
			listView2.Columns.Add(Properties.Resources.SetOvenInfo_ListTitle3, 90, HorizontalAlignment.Center);
		}

		/// <summary>
		/// 現在のリフロー情報とゾーン情報を表示
		/// </summary>
		public void UpDateListView()
		{
			AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();

			listView1.Items.Clear();
			string[] title = {
				Properties.Resources.ReflowOven_Title7,		// 0.日付
				Properties.Resources.ReflowOven_Title8,		// 1.氏名
				Properties.Resources.ReflowOven_Title2,		// 2.炉名
				Properties.Resources.ReflowOven_Title3,		// 3.炉速度
				Properties.Resources.ReflowOven_Title4,		// 4.O2濃度
				Properties.Resources.ReflowOven_Title6,		// 5.加熱ゾーン数
				Properties.Resources.ReflowOven_Title5,		// 6.加熱ゾーン長
			};
			string[] value = GetReflowData(item);
			for (int i = 0; i < REFLOW_ITEM_NO; i++)
			{
				listView1.Items.Add(title[i]).SubItems.Add(value[i]);
			}

			ArrayList temp = new ArrayList();
			item.GetTemp(temp);
			ArrayList length = new ArrayList();
			item.GetLength(length);
			listView2.Items.Clear();
			// Only as many zone rows are added as temperatures exist, up to seven.
			for (int i = 0; i < ZONE_NO && i < temp.Count; i++)
			{
				// Rows 0 to 4 are labelled 1 to 5, and rows 5 and 6 Dip1 and Dip2.
				string zone = (i < PREHEAT_ZONE_NO) ? (i + 1).ToString() : "Dip" + (i - PREHEAT_ZONE_NO + 1);
				ListViewItem row = listView2.Items.Add(zone);
				row.SubItems.Add(temp[i].ToString());
				// Dip zones have no length.
				row.SubItems.Add((i < PREHEAT_ZONE_NO) ? length[i].ToString() : string.Empty);
			}
		}

		/// <summary>
		/// Date, measurer, machine, conveyor speed, O2, preheat zone count and the full length of
		/// the preheat zones, in the list's row order.
		/// </summary>
		private string[] GetReflowData(AnalyzeDataItem item)
		{
			// The full length is computed from the preheat count text turned into a number, so it
			// follows the count shown in row 5.
			string preheatNum = item.GetPreheatNumber();
			return new string[] {
				item.GetDate(), item.GetName(), item.GetMachineName(), item.GetConvSpeed(), item.GetO2Conc(),
				preheatNum, item.GetFullLength(DS10Constants.getStringToInt(preheatNum)).ToString() };
		}

		/// <summary>
		/// 親Viewの大きさに合わせて、2つのリストを左右に並べる
		/// </summary>
		public void UpdateListViewSize(int parentWidth, int parentHeight)
		{
			if (parentWidth <= 0) return;

			int top = 30;
			// At a 600 by 300 parent the lists are 250 high; the first is 320 wide with a 186-wide
			// value column, and the second starts at x 330 and is 270 wide.
			int h = Math.Max(0, parentHeight - top - 20);
			int w1 = parentWidth / 2 + 20;
			listView1.Bounds = new Rectangle(0, top, w1, h);
			listView1.Columns[1].Width = w1 - listView1.Columns[0].Width - 4;
			listView2.Bounds = new Rectangle(w1 + 10, top, parentWidth - w1 - 10, h);
		}

		private void listView1_MouseClick(object sender, MouseEventArgs e)
		{
			//[入力]リストのマウスのクリックした場所チェック
			ListViewHitTestInfo info = listView1.HitTest(e.X, e.Y);
			// Only the value column of the six settings is edited; the full length is computed.
			if (info.SubItem != null && e.Button == MouseButtons.Left &&
				info.Item.SubItems.IndexOf(info.SubItem) == 1 && info.Item.Index < REFLOW_EDIT_NO)
			{
				// The box is placed over column 1 of the clicked row; its FinishInput handler
				// stores the text.
				ListViewInputBox input = new ListViewInputBox(listView1, info.Item, 1);
				input.FinishInput += new ListViewInputBox.InputEventHandler(input_FinishInput_Reflow);
				input.Show();
			}
		}

		private void listView2_MouseClick(object sender, MouseEventArgs e)
		{
			ListViewHitTestInfo info = listView2.HitTest(e.X, e.Y);
			if (info.SubItem == null || e.Button != MouseButtons.Left)
			{
				return;
			}
			// Column 0 is the zone name and is never edited.
			int subindex = info.Item.SubItems.IndexOf(info.SubItem);
			// Temperature for every zone, length for the preheat zones only.
			if (subindex == 1 || (subindex == 2 && info.Item.Index < PREHEAT_ZONE_NO))
			{
				ListViewInputBox input = new ListViewInputBox(listView2, info.Item, subindex);
				input.FinishInput += new ListViewInputBox.InputEventHandler(input_FinishInput_Zone);
				input.Show();
			}
		}

		private void input_FinishInput_Reflow(object sender, ListViewInputBox.InputEventArgs e)
		{
			AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
			// All current values are read back and only the edited row replaced, so the other five
			// settings are written unchanged.
			string[] value = GetReflowData(item);
			value[e.index] = e.data;
			// Only the first six values are passed; the full length in value[6] is not stored but
			// recalculated by UpDateListView.
			item.SetReflowData(value[0], value[1], value[2], value[3], value[4], value[5]);
			UpDateListView();
		}

		private void input_FinishInput_Zone(object sender, ListViewInputBox.InputEventArgs e)
		{
			// ゾーン番号は１から開始
			AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
			if (e.subitem_index == 1)
			{
				// The row index is zero-based and the setters take the zone number, so row 0 sets
				// zone 1.
				item.SetTemp(e.index + 1, e.data);
			}
			else if (e.subitem_index == 2)
			{
				item.SetLength(e.index + 1, e.data);
			}
			UpDateListView();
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
			this.listView1 = new System.Windows.Forms.ListView();
			this.listView2 = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Location = new System.Drawing.Point(0, 30);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(290, 150);
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseClick);
			// 
			// listView2
			// 
			this.listView2.Location = new System.Drawing.Point(300, 30);
			this.listView2.Name = "listView2";
			this.listView2.Size = new System.Drawing.Size(250, 150);
			this.listView2.UseCompatibleStateImageBehavior = false;
			this.listView2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView2_MouseClick);
			// 
			// SetOvenInfo_UserControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.listView2);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.label1);
			this.Name = "SetOvenInfo_UserControl";
			this.Size = new System.Drawing.Size(600, 300);
			this.ResumeLayout(false);
		}

		private IContainer components = null;
		private Label label1;
		private ListView listView1;
		private ListView listView2;
	}
}
