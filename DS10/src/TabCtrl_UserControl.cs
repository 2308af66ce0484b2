using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DS10
{
	/// <summary>
	/// 画面左上のタブ。Tab1_Form と Tab2_Form を MainForm の子フォームとして持ち、一つずつ表示する。
	/// </summary>
	public class TabCtrl_UserControl : UserControl
	{
		private MainForm mMainForm;
		private Tab1_Form mTab1;
		private Tab2_Form mTab2;
		private Button[] mTabButton = new Button[(int)DS10Constants.TAB.TAB3];
		private int mTabIndex = (int)DS10Constants.TAB.TAB1;

		public TabCtrl_UserControl(MainForm mainForm)
		{
			mMainForm = mainForm;
			InitializeComponent();
		}

		/// <summary>
		/// タブとタブ画面を作成し、タブ1を表示する。MainForm の Load から呼ばれる。
		/// </summary>
		public void MakeTabCtrl()
		{
			// The tab forms are built only now, after MainForm has read the settings and tables.
			mTab1 = new Tab1_Form();
			mTab2 = new Tab2_Form();
			Form[] forms = { mTab1, mTab2 };
			Color[] colors = { DS10Constants.GetTab1Color(), DS10Constants.TAB2_COLOR };
			string[] titles = { Properties.Resources.TAB1_TITLE, Properties.Resources.TAB2_TITLE };
			Font font = new Font(DS10Constants.GetFontName(), DS10Constants.CTRL_FONT_SIZE, FontStyle.Bold);
			for (int i = 0; i < forms.Length; i++)
			{
				// Both forms cast Parent to MainForm, so they sit in MainForm itself, under this tab.
				forms[i].TopLevel = false;
				forms[i].FormBorderStyle = FormBorderStyle.None;
				forms[i].BackColor = colors[i];
				forms[i].Parent = mMainForm;
				forms[i].Bounds = mMainForm.ClientRectangle;

				mTabButton[i] = new Button();
				mTabButton[i].Font = font;
				mTabButton[i].Text = titles[i];
				mTabButton[i].Tag = i;
				mTabButton[i].FlatStyle = FlatStyle.Flat;
				mTabButton[i].Bounds = new Rectangle(DS10Constants.TAB_WIDTH * i, 0, DS10Constants.TAB_WIDTH, DS10Constants.TAB_HEIGHT);
				mTabButton[i].Click += new EventHandler(TabButton_Click);
				this.Controls.Add(mTabButton[i]);
			}

			// Laid out before their windows are made: under Mono, a control whose border style
			// changes after it has a window leaves the old window's contents on screen.
			mTab1.InitUserCtrl();
			mTab2.InitUserCtrl();
			// The windows are made now, under the tab strip. A form whose window is only made when
			// it is first shown comes up over the strip.
			foreach (Form form in forms)
			{
				IntPtr handle = form.Handle;
			}

			ShowTab((int)DS10Constants.TAB.TAB1);
		}

		private void TabButton_Click(object sender, EventArgs e)
		{
			ShowTab((int)((Button)sender).Tag);
		}

		/// <summary>
		/// 選択したタブ画面を表示して初期化する
		/// </summary>
		private void ShowTab(int index)
		{
			mTabIndex = index;
			for (int i = 0; i < mTabButton.Length; i++)
			{
				mTabButton[i].BackColor = (i == index) ? ((i == 0) ? DS10Constants.GetTab1Color() : DS10Constants.TAB2_COLOR) : SystemColors.Control;
			}

			if (index == (int)DS10Constants.TAB.TAB1)
			{
				mTab2.Visible = false;
				mTab1.Visible = true;
				mTab1.InitUserCtrl();
			}
			else
			{
				mTab1.Visible = false;
				mTab2.Visible = true;
				mTab2.InitUserCtrl();
			}
			// The tab strip stays over the tab forms.
			this.BringToFront();
		}

		/// <summary>
		/// MainForm のサイズ変更：タブ画面をクライアント領域に合わせ、表示中の画面を配置し直す
		/// </summary>
		public void ReSizeMainForm(int Width, int Height)
		{
			// The first resize comes from MainForm's Load before the tab forms exist.
			if (mTab1 == null)
			{
				return;
			}
			mTab1.Bounds = mMainForm.ClientRectangle;
			mTab2.Bounds = mMainForm.ClientRectangle;
			mTab2.ReSizeMainForm(Width, Height);
			ShowTab(mTabIndex);
		}

		/// <summary>
		/// 受信後にタブ1の表示を更新する
		/// </summary>
		public void UpDateListView()
		{
			if (mTab1 != null)
			{
				mTab1.UpDateListView();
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
			// TabCtrl_UserControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "TabCtrl_UserControl";
			this.Size = new System.Drawing.Size(DS10Constants.TAB_CTRL_WIDTH, DS10Constants.TAB_CTRL_HEIGHT);
			this.ResumeLayout(false);
		}

		private IContainer components = null;
	}
}
