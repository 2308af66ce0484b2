/*
 * Lists every pot from MIN_POD_NO to MAX_POD_NO with its overall OK or NG verdict, taken from the
 * shared AnalyzeDataItem. The verdict stays blank until data has been received. The list is
 * rebuilt from scratch on each UpDateListView call and resized by the parent through
 * UpdateListViewSize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DS10
{
	/// <summary>
	/// 全ポットの総合判定(OK/NG)をリストビューで表示するユーザーコントロール
	/// </summary>
	public class MeasureAllJudge_UserCtrl2 : UserControl
	{
		/// <summary>
		/// Pot numbers run up to this value inclusive, so it is the last pot number rather than a
		/// row count.
		/// </summary>
		private const int LIST_ITEM_NO = DS10Constants.MAX_POD_NO;
		private int[] LIST_WIDTH = new int[2];

		public MeasureAllJudge_UserCtrl2()
		{
			InitializeComponent();

			LIST_WIDTH[0] = 170;
			LIST_WIDTH[1] = 200;
			MakeListView();
		}

		/// <summary>
		/// リストビュー作成
		/// </summary>
		private void MakeListView()
		{
			listView1.FullRowSelect = true;
			listView1.GridLines = true;
			listView1.Sorting = SortOrder.None;
			listView1.View = View.Details;
			listView1.TabStop = false;
			listView1.HeaderStyle = ColumnHeaderStyle.None;
			listView1.Font = new Font(DS10Constants.GetFontName(), DS10Constants.LIST_VIEW_FONT_SIZE, FontStyle.Bold);

			listView1.Columns.Add("", LIST_WIDTH[0], HorizontalAlignment.Left);
			listView1.Columns.Add("", LIST_WIDTH[1], HorizontalAlignment.Center);
		}

		public void InitUserCtrl()
		{
			UpDateListView();
		}

		/// <summary>
		/// 親Viewの大きさに合わせて、このリストViewを調整する
		/// </summary>
		public void UpdateListViewSize(int parentWidth, int parentHeight)
		{
			if (parentWidth <= 0) return;

			listView1.Bounds = new Rectangle(0, 0, parentWidth, parentHeight);
			// The first column keeps its fixed 170; at a parent width of 380 the verdict column
			// gets 380 - 170 - 4 = 206.
			listView1.Columns[1].Width = parentWidth - LIST_WIDTH[0] - 4;
		}

		/// <summary>
		/// ポットごとの総合判定を表示する。測定値がなければ判定は空欄。
		/// </summary>
		public void UpDateListView()
		{
			AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
			bool isData = DS10Constants.GetRcvDataSize() >= 1;

			listView1.BeginUpdate();
			listView1.Items.Clear();
			for (int podno = DS10Constants.MIN_POD_NO; podno <= LIST_ITEM_NO; podno++)
			{
				ListViewItem row = listView1.Items.Add(String.Format(Properties.Resources.Print_Title2_2, podno));
				// Turned off so the ForeColor set on the verdict sub-item below takes effect.
				row.UseItemStyleForSubItems = false;
				if (!isData)
				{
					// An empty sub-item keeps every row at two cells when nothing has been
					// received.
					row.SubItems.Add(string.Empty);
					continue;
				}

				bool bJudge = item.IsJudgementOkAll(podno);
				ListViewItem.ListViewSubItem judge = row.SubItems.Add(bJudge ? Properties.Resources.String_OK : Properties.Resources.String_NG);
				// Blue or red only when NG display is on, as the graph shows its verdict.
				if (DS10Constants.isNGDisplay())
				{
					judge.ForeColor = bJudge ? Color.CornflowerBlue : Color.Red;
				}
			}
			listView1.EndUpdate();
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
			this.listView1 = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(380, 180);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			// 
			// MeasureAllJudge_UserCtrl2
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.listView1);
			this.Name = "MeasureAllJudge_UserCtrl2";
			this.Size = new System.Drawing.Size(380, 180);
			this.ResumeLayout(false);
		}

		private IContainer components = null;
		private ListView listView1;
	}
}
