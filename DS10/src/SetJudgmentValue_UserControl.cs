/*
 * Shows and edits per-pod judgment settings in a seven-row details list, with a spinner that picks
 * the pod number. The constructor fills the row names and column widths, then loads the current
 * pod's values, and the Load event adds the four columns and redraws. Each redraw clears the rows
 * and rebuilds them from the AnalyzeDataItem returned by DS10Constants.GetAnalyzeDataItem.
 * Clicking a value, range or range-type cell opens an inline editor, and its finish handler writes
 * the text back through the matching setter and redraws. The selected pod is kept in DS10Constants
 * as a zero-based index and shown one-based.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace DS10
{
	/// <summary>
	/// SetJudgmentValue_UserControl の概要の説明です。
	/// </summary>
	public partial class SetJudgmentValue_UserControl : System.Windows.Forms.UserControl
	{

		//項目表示数
		const int LIST_ITEM_NO = 7;
		//リストの列数
		const int	LIST_COLUMN_NO = 7;

        /// <summary>
        /// Sets the spinner one step wider than the valid pod range on each side, so stepping past
        /// either end gives a value the change handler can wrap. The handler is attached only after
        /// Value is set, so the initial assignment does not trigger it.
        /// </summary>
        private void InitPodNo()
        {
            //inspectionNo
            numericUpDown1.Maximum = DS10Constants.MAX_POD_NO + 1;
            numericUpDown1.Minimum = DS10Constants.MIN_POD_NO - 1;
            // The stored index is zero-based, so index 0 is shown as pod 1.
            numericUpDown1.Value = DS10Constants.GetPodNo_Index() + 1;

            //リスト表示
            DrawListValue_DS10M();

            //イベントセット
            numericUpDown1.ValueChanged += new System.EventHandler(numericUpDown1_ValueChanged);

        }
        /// <summary>
        /// Rebuilds the list in this order: the rows are the LIST_ITEM names, then each of the
        /// three getters fills the ArrayList with one value per row, which SetDBValue appends as
        /// the next column. A getter result whose count is not LIST_COLUMN_NO is skipped, so that
        /// column is left out for every row.
        /// </summary>
        private void DrawListValue_DS10M()
        {
            //リストクリア
            if (listView1.Items.Count > 0)
            {
                // Clearing the items also drops their subitems, so each redraw starts from the
                // name column only.
                listView1.Items.Clear();
            }

            //リスト表示
            for (int i = 0; i < LIST_ITEM_NO; i++)
            {
                // Needs InitListItem to have run already, which the constructor ensures by calling
                // it before InitPodNo.
                listView1.Items.Add(LIST_ITEM[i]);
            }

            //値取得
            AnalyzeDataItem dataItem = DS10Constants.GetAnalyzeDataItem();

            //リスト値セット
            ArrayList al;
            al = new ArrayList();

            //リストに値をセットする
            dataItem.GetValue_DS10M(al);
            if (al.Count == LIST_COLUMN_NO)
            {
                SetDBValue(al);
            }

            //リストに値をセットする
            dataItem.GetRange_DS10M(al);
            if (al.Count == LIST_COLUMN_NO)
            {
                SetDBValue(al);
            }

            //リストに値をセットする
            dataItem.GetRangeType_DS10M(al);
            if (al.Count == LIST_COLUMN_NO)
            {
                SetDBValue(al);
            }
        }
        /// <summary>
        /// Wraps out-of-range values: MIN_POD_NO - 1 becomes MAX_POD_NO, and MAX_POD_NO + 1 becomes
        /// MIN_POD_NO. Assigning Value here raises this event again with the in-range value, so the
        /// inner call also stores the index and redraws.
        /// </summary>
        private void numericUpDown1_ValueChanged( object sender, System.EventArgs e )
        {
            int index;

            index = (int) numericUpDown1.Value;

            if (index < DS10Constants.MIN_POD_NO)
            {
                numericUpDown1.Value = DS10Constants.MAX_POD_NO;
                index = DS10Constants.MAX_POD_NO;
            }
            else if (index > DS10Constants.MAX_POD_NO)
            {
                numericUpDown1.Value = DS10Constants.MIN_POD_NO;
                index = DS10Constants.MIN_POD_NO;
            }

            // Stores the pod as a zero-based index, so pod 1 is saved as 0.
            DS10Constants.SetPodNo_Index(index - 1);
            DrawListValue_DS10M();

        }

		/// <summary>
		/// Row names, one per list row, filled from resources by InitListItem.
		/// </summary>
		private String[] LIST_ITEM = new string[LIST_ITEM_NO];

		//リストの列の幅を保存 
		private int[] LIST_WIDTH = new int[LIST_COLUMN_NO - 3];

		/// <summary>
		/// 必要なコンストラクタ
		/// </summary>
		public SetJudgmentValue_UserControl()
		{
			// ユーザーコントロールデザイナのサポートに必要です。
			InitializeComponent();
            // Same background colour that MakeListView gives the title label.
            this.BackColor = DS10Constants.TAB2_COLOR;

			// すべての初期化を InitializeComponent() への
			// 呼び出しの後に追加します。
			// リスト項目名をセット
			InitListItem();

            //総合判定
            InitPodNo();

		}

		/// <summary>
		/// Columns are added only here, after the constructor has already filled the rows, so
		/// MakeListView ends with a redraw once the columns exist.
		/// </summary>
		private void SetJudgmentValue_UserControl1_Load(object sender, System.EventArgs e)
		{
			//リスト作成
			MakeListView();
		}

		/// <summary>
		/// Loads the seven localized row names and the four column widths. Japanese and Chinese use
		/// a 200-pixel first column, and other languages use 220.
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

            if (DS10Constants.GetLang() == DS10Constants.OS_LANG_JP)
			{
				LIST_WIDTH[0] = 200;
				LIST_WIDTH[1] = 100;
				LIST_WIDTH[2] = 100;
				LIST_WIDTH[3] = 100;
            }
            else if (DS10Constants.GetLang() == DS10Constants.OS_LANG_CH)
            {
                LIST_WIDTH[0] = 200;
                LIST_WIDTH[1] = 100;
                LIST_WIDTH[2] = 100;
                LIST_WIDTH[3] = 100;
            }
			else
			{
				LIST_WIDTH[0] = 220;
				LIST_WIDTH[1] = 100;
				LIST_WIDTH[2] = 100;
				LIST_WIDTH[3] = 100;
			}
		}

		/// <summary>
		/// Styles the title label and sets up the list as a non-editable details grid with four
		/// centred columns sized from LIST_WIDTH. It then sets the fonts and bounds and redraws.
		/// </summary>
		private void MakeListView()
		{
			//リストのプロパティセット
			int left = 0;
			int top = 0;
			int width = 160;
			int height = 20;
            
			Font font;
			font = new Font(DS10Constants.GetFontName(),DS10Constants.CTRL_FONT_SIZE,FontStyle.Bold);
			label1.Font = font;
			label1.ForeColor = Color.Black;
			label1.BackColor = DS10Constants.TAB2_COLOR;
			label1.AutoSize = false;
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			label1.Bounds = new System.Drawing.Rectangle(left,top,width,height);
			label1.Text = Properties.Resources.SetJudgement_Title1;
			label1.BorderStyle = BorderStyle.FixedSingle;
            
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Sorting = System.Windows.Forms.SortOrder.None;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.LabelEdit = false;
			this.listView1.TabStop = false;

			//ヘッダ作成
			//身長値
			this.listView1.Columns.Add(
				Properties.Resources.SetJudgmentValue_ListTitle1,
				LIST_WIDTH[0],
				System.Windows.Forms.HorizontalAlignment.Center);
			//範囲（2つ）
			this.listView1.Columns.Add(
				Properties.Resources.SetJudgmentValue_ListTitle2,
				LIST_WIDTH[1],
				System.Windows.Forms.HorizontalAlignment.Center);
			this.listView1.Columns.Add(
				Properties.Resources.SetJudgmentValue_ListTitle3,
				LIST_WIDTH[2],
				System.Windows.Forms.HorizontalAlignment.Center);
			//範囲形式
			this.listView1.Columns.Add(
				Properties.Resources.SetJudgmentValue_ListTitle4,
				LIST_WIDTH[3],
				System.Windows.Forms.HorizontalAlignment.Center);

			listView1.Font = new Font(DS10Constants.GetFontName(),DS10Constants.LIST_VIEW_FONT_SIZE,FontStyle.Regular);

			// On large Windows 7 screens, the regular-size font set just above is replaced by one
			// with the large-screen size.
			if (DS10Constants.IS_WIN7_BIG_SCREEN)
			{
				listView1.Font = new Font(
						DS10Constants.GetFontName(),
						DS10Constants.IS_WIN7_BIG_SCREEN_FONT_SIZE);

			}

			left = 0;
			top  = 30;
			// Six rows of 20 pixels; UpdateListViewSize later resets the height from the actual
			// row bounds.
			height=6*20;
			if (DS10Constants.GetLang() == DS10Constants.OS_LANG_JP)
			{
				width = 540; //520 + 20;
			}
            else if (DS10Constants.GetLang() == DS10Constants.OS_LANG_CH)
            {
                width = 540; //520 + 20;
            }
			else
			{
				width = 560;//540 + 20;
			}
			this.listView1.Bounds = new Rectangle(left,top,width,height);


			//２件表示
			DisplayDefData();
		}

		/// <summary>
		/// Reloads the control for the pod stored in DS10Constants. Setting Value raises the change
		/// handler if it differs from the shown pod, and the list is redrawn again afterwards in
		/// either case.
		/// </summary>
		public void InitUserCtrl()
		{
			//グローバル変数
			int podNo = DS10Constants.GetPodNo_Index() + 1;
			
			numericUpDown1.Value = podNo;
            DrawListValue_DS10M();

			//位置
			int x = this.label2.Right + 5;
			// Places the spinner 5 pixels right of label2 on the top edge and keeps its own size.
			int y = 0;
			int w = numericUpDown1.Width;
			int h = numericUpDown1.Height; 

			numericUpDown1.SetBounds(x,y,w,h);
		}

		private void DisplayDefData()
		{
            DrawListValue_DS10M();
		}

		/// <summary>
		/// Handles a finished text edit for the edited row: column 1 goes to SetValue_DS10M and
		/// column 2 to SetRange_DS10M, then the list is redrawn. Other columns are ignored.
		/// </summary>
		private void input_FinishInput(object sender, ListViewInputBox.InputEventArgs e)
		{
			//[入力]マウスのセンサをクリックしたアイテム情報で更新する 

			//アイテム情報されいに編集できているか確認する
			int index	 = e.index;
			int subindex = e.subitem_index;
			string title = e.Title;
			string data	 = e.data;

			AnalyzeDataItem dataItem = DS10Constants.GetAnalyzeDataItem();

			if (subindex == 1)
			{
				//範囲１
				dataItem.SetValue_DS10M(index, data);

				DrawListValue_DS10M();

			}
			else if (subindex == 2)
			{
				//範囲２
				dataItem.SetRange_DS10M(index, data);

				DrawListValue_DS10M();
			}
		}

		/// <summary>
		/// Handles a finished range-type choice in column 3. It matches the chosen text against the
		/// range-type resource strings and stores the matching constant as text.
		/// </summary>
		private void input_FinishInputComboBox(object sender, ListViewInputComboBox.InputComboBoxEventArgs e)
		{
			//[入力]マウスのセンサをクリックしたアイテム情報で更新する 

			//アイテム情報が正しく編集できているか確認する
			int index	 = e.index;
			int subindex = e.subitem_index;
			string title = e.Title;
			string data	 = e.data;
			int rangeType = 0;
			AnalyzeDataItem dataItem = DS10Constants.GetAnalyzeDataItem();

			if (subindex == 3)
			{
				//範囲形式
					
				bool isSetRangeValue = false;
				if (data.Equals(Properties.Resources.RENGE_TYPE_PM_STR))
				{
					rangeType = DS10Constants.RENGE_TYPE_PM;
					isSetRangeValue = false;
				}
				else if (data.Equals(Properties.Resources.RENGE_TYPE_MAX_STR))
				{
					rangeType = DS10Constants.RENGE_TYPE_MAX;
					isSetRangeValue = true;
				}
				else if (data.Equals(Properties.Resources.RENGE_TYPE_MIN_STR))
				{
					rangeType = DS10Constants.RENGE_TYPE_MIN;
					isSetRangeValue = true;
				}
				else if (data.Equals(Properties.Resources.RENGE_TYPE_UNUSE))
				{
					rangeType = DS10Constants.RENGE_TYPE_UNUSE;
					isSetRangeValue = true;
				}
				dataItem.SetRangeType_DS10M(index, rangeType.ToString());

				// Any type other than the PM type also resets the row's range to "0". Text
				// matching none of the four strings stores 0 and leaves the range alone.
				if (isSetRangeValue)
				{
					//表示形式はPMではない場合は、
					//範囲１、範囲２を０で初期化してあげる
					string rangeValueStr = "0";

					dataItem.SetRange_DS10M(index, rangeValueStr);
				}


				DrawListValue_DS10M();
			}
		}

		/// <summary>
		/// Opens an inline editor on a left-click over a cell: columns 1 and 2 get a text box,
		/// column 3 a combo box, and the name column 0 gets none. A new editor is created on each
		/// click, with its finish event bound to the matching handler above.
		/// </summary>
		private void listView1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//[入力]リストのマウスのクリックした場所チェック
			ListViewHitTestInfo ListVHitTest_info = listView1.HitTest(e.X, e.Y);

			if(ListVHitTest_info.SubItem != null && e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				//リストのどの行をクリックしたか取得
				int subitem_index    = ListVHitTest_info.Item.SubItems.IndexOf(ListVHitTest_info.SubItem);

				if (subitem_index>0 && subitem_index<3)
				{
					//[入力]Boxビュー
					ListViewInputBox input = 
						new ListViewInputBox(listView1, ListVHitTest_info.Item, subitem_index);

					//フィニッシュイベント
					input.FinishInput += new ListViewInputBox.InputEventHandler(input_FinishInput);

					input.Show();
				}
				else if (subitem_index == 3)
				{
					//[入力]COMBOボックスよう
					ListViewInputComboBox input = new ListViewInputComboBox(listView1, ListVHitTest_info.Item, subitem_index);
					//フィニッシュイベント
					input.FinishInput += new ListViewInputComboBox.InputComboBoxEventHandler(input_FinishInputComboBox);
					input.Show();
				}
				
			}
		}

		public void UpDateListView()
		{
			DrawListValue_DS10M();
		}
		/// <summary>
		/// Appends entry i as the next subitem of row i, so it needs at least as many rows as
		/// entries. Lists shorter than LIST_COLUMN_NO are ignored.
		/// </summary>
		private void SetDBValue(ArrayList arrayList)
		{
			if (arrayList.Count < LIST_COLUMN_NO)
			{
				return;
			}
				for (int i=0;i<arrayList.Count;i++)
				{
					listView1.Items[i].SubItems.Add(arrayList[i].ToString());
				}
		}

		/// <summary>
		/// Keeps each column at its current width, so dragging a column edge has no effect.
		/// </summary>
		private void listView1_ColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
		{
			//リサイズ変更をキャンセルさせる
			e.NewWidth = listView1.Columns[e.ColumnIndex].Width;
			e.Cancel = true;
		}
		/// <summary>
		/// Fits the list to the parent: the width becomes parentWidth + 4, and column 3 takes what
		/// columns 0 to 2 leave. For example, parentWidth 600 with widths 200, 100 and 100 gives
		/// column 3 a width of 200. It returns early for a non-positive width or fewer than three
		/// columns.
		/// </summary>
		public void UpdateListViewSize(int parentWidth,int parentHeight)
		{
			//親Viewの大きさに合わせて、このリストViewを調整する

			//サイズ有効チェック
			if (parentWidth <= 0)	return;
			if (listView1.Columns.Count < 3)	return;

			listView1.Width = parentWidth + 4;

			//一番大きい幅(RESULT欄)
			LIST_WIDTH[3] = parentWidth - 
				(LIST_WIDTH[0] + LIST_WIDTH[1] + LIST_WIDTH[2]);
      
			listView1.Columns[3].Width = LIST_WIDTH[3];


			//高さの調整
			int h = 0;
			// The height is the sum of the row heights plus 28 pixels; for example, seven 18-pixel
			// rows give 126 + 28 = 154.
			for (int i=0;i<listView1.Items.Count;i++)
			{
				h = h + listView1.Items[i].Bounds.Height;
			}
			int h2 = 28;
			listView1.Height = h + h2;
		}

	}
}
