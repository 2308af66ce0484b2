/*
 * Shows one row per measured item for the currently selected pot: item name, formatted value, and
 * the judgement range from AnalyzeDataItem. Items not displayed for the pot show
 * DS10Constants.UN_USE_STR, and values that fail judgement turn red when NG display is on. The
 * list is rebuilt whole by UpDateListView_DS10M. That runs at start, on each call from outside,
 * and each time the control becomes visible.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DS10
{
	/// <summary>
	/// 選択中のポットの測定値をリストビューで表示するユーザーコントロール
	/// </summary>
	public class MeasureListView_UserControl : UserControl
	{
		/// <summary>
		/// InitListItem fills indexes 0 to 6 only, so rows past the seventh would get no title.
		/// </summary>
		private const int LIST_ITEM_NO = AnalyzeDataItem.LIST_ITEM_NO;
		private string[] LIST_ITEM = new string[LIST_ITEM_NO];
		private int[] LIST_WIDTH = new int[3];

		public MeasureListView_UserControl()
		{
			InitializeComponent();

			InitListItem();
			MakeListView();
		}

		/// <summary>
		/// リスト項目名と列幅
		/// </summary>
		private void InitListItem()
		{
			LIST_ITEM[0] = Properties.Resources.MeasureListView_UserControl_Item1_PF;
			LIST_ITEM[1] = Properties.Resources.MeasureListView_UserControl_Item2_PF;
			LIST_ITEM[2] = Properties.Resources.MeasureListView_UserControl_Item3_PF;
			LIST_ITEM[3] = Properties.Resources.MeasureListView_UserControl_Item4_PF;
			LIST_ITEM[4] = Properties.Resources.MeasureListView_UserControl_Item5_PF;
			LIST_ITEM[5] = Properties.Resources.MeasureListView_UserControl_Item6_PF;
			LIST_ITEM[6] = Properties.Resources.MeasureListView_UserControl_Item7_PF;

			LIST_WIDTH[0] = 170;
			LIST_WIDTH[1] = 80;
			LIST_WIDTH[2] = 120;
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
			listView1.Font = new Font(DS10Constants.GetFontName(), DS10Constants.LIST_VIEW_FONT_SIZE, FontStyle.Regular);
			if (DS10Constants.IS_WIN7_BIG_SCREEN)
			{
				// On the large-screen setting this font, in regular style at its own size,
				// replaces the one just set.
				listView1.Font = new Font(DS10Constants.GetFontName(), DS10Constants.IS_WIN7_BIG_SCREEN_FONT_SIZE);
			}

			listView1.Columns.Add(Properties.Resources.MeasureListView_ListTitle1, LIST_WIDTH[0], HorizontalAlignment.Left);
			listView1.Columns.Add(Properties.Resources.MeasureListView_ListTitle2, LIST_WIDTH[1], HorizontalAlignment.Center);
			listView1.Columns.Add(Properties.Resources.MeasureListView_ListTitle3, LIST_WIDTH[2], HorizontalAlignment.Center);
		}

		public void InitUserCtrl()
		{
			UpDateListView_DS10M();
		}

		/// <summary>
		/// 親Viewの大きさに合わせて、このリストViewを調整する
		/// </summary>
		public void UpdateListViewSize(int parentWidth, int parentHeight)
		{
			if (parentWidth <= 0) return;

			// At a parent width of 380 the range column gets 380 - 170 - 80 - 4 = 126.
			listView1.Bounds = new Rectangle(0, 0, parentWidth, parentHeight);
			// The range column takes the width left after the first two.
			listView1.Columns[2].Width = parentWidth - LIST_WIDTH[0] - LIST_WIDTH[1] - 4;
		}

		/// <summary>
		/// 選択中のポットの測定値、判定範囲を表示し、NG の値を赤で示す
		/// </summary>
		public void UpDateListView_DS10M()
		{
			AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
			// The stored pot index is zero-based; index 0 is pot 1, the number the judgement calls
			// take.
			int podno = DS10Constants.GetPodNo_Index() + 1;

			ArrayList range = new ArrayList();
			item.GetJudgementRange_DS10M(range);

			listView1.BeginUpdate();
			listView1.Items.Clear();
			for (int i = 0; i < LIST_ITEM_NO; i++)
			{
				ListViewItem row = listView1.Items.Add(LIST_ITEM[i]);
				row.UseItemStyleForSubItems = false;

				string str = item.getItemWithFormat(i);
				// 表示しない場合に、ハイフン挿入
				if (!item.IsJudgeDisplay(podno, i))
				{
					str = DS10Constants.UN_USE_STR;
				}
				ListViewItem.ListViewSubItem value = row.SubItems.Add(str);
				// Red needs both the NG display setting and a failed judgement; otherwise the
				// default colour stays.
				if (DS10Constants.isNGDisplay() && !IsJudgement(item, podno, i))
				{
					value.ForeColor = Color.Red;
				}

				// Rows past the end of the range list get an empty range cell instead of an index
				// error.
				row.SubItems.Add(i < range.Count ? range[i].ToString() : string.Empty);
			}
			listView1.EndUpdate();
		}

		/// <summary>
		/// Mono shows a list filled while it was hidden with a blank header, so it is filled again
		/// when it is shown.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			// Calling the base first keeps the VisibleChanged event raised before the refill.
			base.OnVisibleChanged(e);
			if (Visible)
			{
				UpDateListView_DS10M();
			}
		}

		/// <summary>
		/// Dip time and the items from X speed on are stored in tenths, so they are judged through
		/// ChangeJudgeValueXYAxis, the same as the printed report does.
		/// </summary>
		private bool IsJudgement(AnalyzeDataItem item, int podno, int index)
		{
			if (index == AnalyzeDataItem.JUDGE_PREHEAT_INDEX || index == AnalyzeDataItem.JUDGE_DIP_TEMP_INDEX)
			{
				// Preheat and dip temperature are compared as stored, with no conversion.
				return item.IsJudgement(podno, index, item.getItem(index));
			}
			return item.IsJudgement(podno, index, DS10Constants.ChangeJudgeValueXYAxis(item.getItem(index)));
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
			// MeasureListView_UserControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.listView1);
			this.Name = "MeasureListView_UserControl";
			this.Size = new System.Drawing.Size(380, 180);
			this.ResumeLayout(false);
		}

		private IContainer components = null;
		private ListView listView1;
	}
}
