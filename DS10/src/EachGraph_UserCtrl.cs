/*
 * Shows the timings of one pot's stages in a details-mode ListView. The constructor fills the row
 * titles and column widths. The Load handler builds the columns from those widths and stretches
 * the list over the whole control. UpDateListView rebuilds five title rows. It then asks
 * EachGraph.GetPotData for the pot chosen by DS10Constants.GetPodNo_Index and writes each start,
 * end and interval triple into the next row.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace DS10
{
	/// <summary>
	/// 測定結果をリストビューで表示するユーザーコントロール
	/// </summary>
	public class EachGraph_UserCtrl : UserControl
	{
		/// <summary>
		/// There is one row per stage. GetPotData reads at most five stages (items pot*5 to
		/// pot*5+4), so j stays within these rows.
		/// </summary>
		private const int LIST_ITEM_NO = 5;
		private string[] LIST_ITEM = new string[LIST_ITEM_NO];
		/// <summary>
		/// There are four widths, one each for the title, start, end and interval columns.
		/// </summary>
		private int[] LIST_WIDTH = new int[LIST_ITEM_NO - 1 ];

		/// <summary>
		/// 測定結果をリストビューで表示するユーザーコントロールのコンストラクタ
		/// </summary>
		public EachGraph_UserCtrl()
		{
			InitializeComponent();

			// This must run before Load, because MakeListView reads LIST_WIDTH.
			InitListView();
		}


		/// <summary>
		/// リストビューアイテムを初期化
		/// </summary>
		private void EachGraph_UserCtrl_Load( object sender, EventArgs e )
		{
			MakeListView();
		}

		/// <summary>
		/// リストビューアイテムの名前とサイズを初期化する
		/// </summary>
		private void InitListView()
		{
			LIST_ITEM[0] = "Line1";
			LIST_ITEM[1] = "Line2";
			LIST_ITEM[2] = "Line3";
			LIST_ITEM[3] = "Line4";
			LIST_ITEM[4] = "Line5";
			LIST_WIDTH[0] = 100;
			LIST_WIDTH[1] = 110;
			LIST_WIDTH[2] = 110;
			LIST_WIDTH[3] = 110;
		}


		/// <summary>
		/// リストビューをデザインする
		/// </summary>
		private void MakeListView()
		{
			listView1.GridLines = true;
			listView1.Sorting = SortOrder.None;
			listView1.View = View.Details;
			listView1.Columns.Add( "Title", LIST_WIDTH[0] , HorizontalAlignment.Center );
			listView1.Columns.Add( "Start Time", LIST_WIDTH[1], HorizontalAlignment.Center );
			listView1.Columns.Add( "End Time", LIST_WIDTH[2], HorizontalAlignment.Center );
			listView1.Columns.Add( "Interval Time", LIST_WIDTH[3], HorizontalAlignment.Center );

			int width = this.Width;
			int height = this.Height;

			int x = 0;
			int y = 0;
			// This replaces the designer's location and size, so the list covers the control at
			// its size when it loads.
			listView1.Bounds = new Rectangle( x, y, width, height );
		}

		/// <summary>
		/// 任意の位置のポットの各段階の始点、終点、幅をリストビューに格納。
		/// </summary>
		public void UpDateListView( EachGraph eachGraph )
		{
			// アイテムが残っていたら消去する
			if( listView1.Items.Count > 0 )
			{
				// Rows are re-added on every call, so old rows are cleared first to keep row j
				// matching stage j.
				listView1.Items.Clear();
			}

			// リストビューの0番に「Line1~5」を入れておく
			for( int i = 0; i < LIST_ITEM_NO; i ++)
			{
				listView1.Items.Add( LIST_ITEM[i] );
			}

			int pot_no = DS10Constants.GetPodNo_Index();
			ArrayList arrayList = new ArrayList();

			// For example, a stage from 200 to 450 with a sampling of 10 becomes "2", "4.5",
			// "2.5".
			eachGraph.GetPotData( pot_no, arrayList );
			int max = arrayList.Count;

			int j = 0;
			// The step is 3 because each stage gives three strings. If fewer than five stages
			// exist, the remaining rows keep only their title.
			for( int i = 0; i < max; i += 3 )
			{
				listView1.Items[j].SubItems.Add( arrayList[i].ToString() );
				listView1.Items[j].SubItems.Add( arrayList[i+1].ToString() );
				listView1.Items[j].SubItems.Add( arrayList[i+2].ToString() );
				j ++;
			}
		}


		/// <summary>
		/// 使用中のリソースをすべてクリーンアップする
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		#region コンポーネント デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディターで変更しないでください。
		/// リストビューを設置する
		/// </summary>
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Location = new System.Drawing.Point(19, 17);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(480, 106);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			// 
			// EachGraph_UserCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.listView1);
			this.Name = "EachGraph_UserCtrl";
			this.Size = new System.Drawing.Size(517, 142);
			this.Load += new System.EventHandler( this.EachGraph_UserCtrl_Load );
			this.ResumeLayout(false);
		}
				
		#endregion

		private IContainer components;
		private ListView listView1;

	}// End of class EachGraph_UserCtrl
}// End of namespace DS10
