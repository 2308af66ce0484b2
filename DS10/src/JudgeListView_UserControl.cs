/*
 * Shows a judgment table as a ListView in details mode, with gridlines, three columns and five
 * fixed rows whose titles come from resources. On Load, the control resizes itself to its parent,
 * then builds the columns and rows and stretches the list over the whole control. InitUserCtrl
 * later fits the list to the control again and gives the third column whatever width the first two
 * leave. That call indexes Columns[2], so it needs MakeListView to have run first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace DS10
{
    public partial class JudgeListView_UserControl : UserControl
    {
        /// <summary>
        /// Sets the size of LIST_ITEM and the number of rows MakeListView adds.
        /// </summary>
        const int LIST_ITEM_NO = 5;

        string[] LIST_ITEM = new string[LIST_ITEM_NO];
        int[] LIST_WIDTH = new int[3];

        public JudgeListView_UserControl()
        {
            InitializeComponent();
            InitListItem();
        }

        private void InitListItem()
        {
            LIST_ITEM[0] = Properties.Resources.Item2;
            LIST_ITEM[1] = Properties.Resources.Item3;
            LIST_ITEM[2] = Properties.Resources.Item4;
            LIST_ITEM[3] = Properties.Resources.Item5;
            LIST_ITEM[4] = Properties.Resources.Item6;

            LIST_WIDTH[0] = 120;
            LIST_WIDTH[1] = 120;
            LIST_WIDTH[2] = 100;
        }

        private void JudgeListView_UserControl_Load(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                // The parent must be a Tab2_Form, because any other parent type throws
                // InvalidCastException here. With no parent, the designer size of 332 by 304 is
                // kept.
                this.Width = ((Tab2_Form)(this.Parent)).Width;
                this.Height = ((Tab2_Form)(this.Parent)).Height;
            }

            MakeListView();
        }

        public void InitUserCtrl()
        {
            int parentW = this.Width;
            int parentH = this.Height;
            int parentX = 0;
            int parentY = 0;

            listView1.Bounds = new Rectangle(parentX, parentY, parentW, parentH);
            // Uses the columns' current widths. For example, a 332 px control with two 120 px
            // columns gives 332 - 120 - 120 - 5 = 87.
            int thirdW = parentW - listView1.Columns[0].Width - listView1.Columns[1].Width - 5; 
            listView1.Columns[2].Width = thirdW;
        }

        /// <summary>
        /// ListView 作成
        /// </summary>
        private void MakeListView()
        {
            listView1.GridLines = true;
            listView1.Sorting = SortOrder.None;
            listView1.View = View.Details;

            listView1.Columns.Add("Title", LIST_WIDTH[0], HorizontalAlignment.Center);
            listView1.Columns.Add("Judgment value", LIST_WIDTH[1], HorizontalAlignment.Center);
            // The third column starts at zero width until InitUserCtrl sizes it.
            listView1.Columns.Add("Range ", 0, HorizontalAlignment.Center);

            for (int i = 0; i < LIST_ITEM_NO; i++)
            {   
                listView1.Items.Add(LIST_ITEM[i]);
            }

           //サイズ調整　20200924
            int parentW = this.Width;
            int parentH = this.Height;
            int parentX = 0;
            int parentY = 0;

            listView1.Bounds = new Rectangle(parentX, parentY, parentW, parentH);
        }

        /// <summary>
        /// ListView 値更新
        /// </summary>
        public void UpDateListView()
        {
        }

        /// <summary>
        /// リスト表示用テキスト作成
        /// </summary>
        /// <param name="listview">ListViewクラスのオブジェクト</param>
        private void SetJudgmentValue(System.Windows.Forms.ListView listview)
        {
        }
    }
}
