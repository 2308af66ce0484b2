/*
 * Hosts four settings panels on one form and places them: judgment values at the top left, oven
 * information below it, and the general and graph settings panels in a right-hand column. The
 * constructor creates the panels and adds them. They are positioned only on Load or through
 * InitUserCtrl, because the layout reads the parent's client size and casts the parent to
 * MainForm. InitUserCtrl runs that layout, refreshes the lists of three panels, and then lets the
 * judgment panel finish its own setup.
 */
using System;
using System.Windows.Forms;

namespace DS10
{
    public partial class Tab2_Form : Form
    {
        SetJudgmentValue_UserControl mCtrl2;
        SetOvenInfo_UserControl mCtrl3;
        Settings_UserControl mCtrl4;
        GraphSettings_UserControl mCtrl5;

        const int CTRL1_WIDTH = 600;
        /// <summary>
        /// This is static rather than const because MoveCtrlPos raises it to 200 for Chinese. Being
        /// static, the raised value stays for every Tab2_Form, and nothing here sets it back to
        /// 190.
        /// </summary>
        static int CTRL1_HEIGHT = 190;

        public Tab2_Form()
        {
            InitializeComponent();
            MakeUserCtrl();
        }

        private void Tab2_Form_Load(object sender, EventArgs e)
        {
            MoveCtrlPos();
        }

        public void InitUserCtrl()
        {
            MoveCtrlPos();
            UpDateListView();
            mCtrl2.InitUserCtrl();
        }

        /// <summary>
        /// ユーザコントロール作成
        /// </summary>
        private void MakeUserCtrl()      //ユーザコントロールから合成するコントロールを作る
        {
            mCtrl2 = new SetJudgmentValue_UserControl();       //判定値の設定 MAIN
            mCtrl2.BackColor = DS10Constants.TAB2_COLOR;
            mCtrl2.BorderStyle = BorderStyle.None;

            this.Controls.Add(mCtrl2);              //tab2画面に、mCtrl2画面を上乗せしている
            
            mCtrl3 = new SetOvenInfo_UserControl();            //判定履歴
            mCtrl3.BackColor = DS10Constants.TAB2_COLOR;
            mCtrl3.BorderStyle = BorderStyle.None;

            this.Controls.Add(mCtrl3);

            mCtrl4 = new Settings_UserControl();               //環境設定
            mCtrl4.BackColor = DS10Constants.TAB2_COLOR;
            mCtrl4.BorderStyle = BorderStyle.None;

            this.Controls.Add(mCtrl4);

            mCtrl5 = new GraphSettings_UserControl();          //グラフ設定
            mCtrl5.BackColor = DS10Constants.TAB2_COLOR;
            mCtrl5.BorderStyle = BorderStyle.None;

            this.Controls.Add(mCtrl5);
        }

        private void MoveCtrlPos()     //画面移動
        {
            if (DS10Constants.OS_LANG_CH == DS10Constants.GetLang())
            {//中文
                CTRL1_HEIGHT = 200;
            }

            //位置
            int gap = 20;
            // The form must already be parented to a MainForm, or the cast throws.
            int parentW = ((MainForm)(this.Parent)).ClientSize.Width;
            int parentH = ((MainForm)(this.Parent)).ClientSize.Height;

            //大きさ
            int w = CTRL1_WIDTH;
            int h = CTRL1_HEIGHT;

            //判定値設定画面　判定履歴位置・大きさ変更
            int ctrl2_w = w;
            int ctrl2_h = h;
            int Position_x = gap;
            // The top panel starts at x = 20 and y = 70, with 50 px plus the 20 px gap above it.
            int Position_y = 50 + gap;

            mCtrl2.SetBounds(Position_x, Position_y, ctrl2_w, ctrl2_h);
            
            // The list inside is 60 px narrower and 20 px shorter than the panel, for example 540
            // by 170 at the default height.
            mCtrl2.UpdateListViewSize(ctrl2_w - 60, ctrl2_h - gap);

            //環境設定　判定履歴位置・大きさ変更
            ctrl2_h = parentH - mCtrl2.Height - gap;
            Position_y = mCtrl2.Location.Y + mCtrl2.Height;
            mCtrl3.SetBounds(Position_x, Position_y, ctrl2_w, ctrl2_h);

            mCtrl3.UpdateListViewSize(ctrl2_w - 60, ctrl2_h);

            //判定値設定画面　環境設定位置・大きさ変更
            Position_x = mCtrl2.Location.X + mCtrl2.Width;
            Position_y = mCtrl2.Location.Y;
            w = 350;
            int gap_y = 140;
            h = CTRL1_HEIGHT + gap_y;
            mCtrl4.SetBounds(Position_x, Position_y, w, h);

            //判定値設定画面　判定履歴位置・大きさ変更
            Position_y = mCtrl2.Location.Y + mCtrl2.Height + gap_y;
            mCtrl5.SetBounds(Position_x, Position_y, w, h);
        }

        /// <summary>
        /// コントロールアップデート
        /// </summary>
        public void UpDateListView()
        {
            // The graph settings panel is not refreshed here. Its boxes keep the values loaded at
            // construction and on Load.
            mCtrl2.UpDateListView();                  //判定値の更新
            mCtrl3.UpDateListView();                  //判定履歴更新
            mCtrl4.UpDateListView();                  //環境設定更新
        }


        /// <summary>
        /// メインフォーム　再設定
        /// </summary>
        /// <param name="Width">横幅</param>
        /// <param name="Height">縦幅</param>
        public void ReSizeMainForm(int Width, int Height)
        {
        }
    }
}
