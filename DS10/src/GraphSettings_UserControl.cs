/*
 * Builds the graph settings panel in code: a title, two numeric boxes for the X and Y axis maxima,
 * and a check box for the comparison graph. Label widths depend on the display language. The
 * constructor lays out the controls first. It then loads the stored maxima from DS10Constants,
 * putting a fixed default in place of any out-of-range value, and only then attaches the change
 * handlers, so from then on each value change writes the new maximum straight back to
 * DS10Constants. The check box reads DS10Constants.IS_DUAL_GRAPH_USE on Load and writes it back on
 * each Click, so the static settings in DS10Constants are the state this panel shares with the
 * rest of the program.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DS10
{
    public partial class GraphSettings_UserControl : UserControl
    {
        public GraphSettings_UserControl()
        {
            InitializeComponent();
            InitCtrl();
            InitNumeric();

            // The handlers are attached only after InitNumeric, so loading the stored maxima into
            // the boxes does not call SetGraphMaxX or SetGraphMaxY back.
            numericUpDown_XAxis.ValueChanged += new EventHandler(numericUpDown_XAxis_ValueChanged);
            numericUpDown_YAxis.ValueChanged += new EventHandler(numericUpDown_YAxis_ValueChanged);
        }
        /// <summary>
        /// Load is wired in the designer and runs after the constructor, when the control is first
        /// shown. Setting Checked from code raises no Click event, so checkBox_DualGraph_Click does
        /// not write the flag straight back.
        /// </summary>
        private void Graph_Settings_UserControl_Load(object sender, EventArgs e)
        {
            InitDualGraph(); //20201112
        }

        /// <summary>
        /// コントロール初期化
        /// </summary>
        private void InitCtrl()
        {
            // One bold font object is shared by the title, both labels, both numeric boxes and the
            // check box.
            Font FONT = new Font(DS10Constants.GetFontName(),DS10Constants.CTRL_FONT_SIZE, FontStyle.Bold);
            // x, y, w and h act as a moving layout cursor that is reused for each control. The
            // title takes the top row at (0, 0), 200 by 20.
            int x=0, y = 0, w = 200, h = 20;

            //タイトル1
            label_Title1.AutoSize = false;
            label_Title1.TextAlign = ContentAlignment.MiddleLeft;
            label_Title1.ForeColor = Color.Black;
            label_Title1.BackColor = DS10Constants.TAB2_COLOR;
            label_Title1.Font = FONT;
            label_Title1.Bounds = new Rectangle(x, y, w, h);
            label_Title1.Text = Properties.Resources.GraphSettings_Title;
            label_Title1.BorderStyle = BorderStyle.FixedSingle;

            //X軸最大値　ラベル
            x = 10;
            y = 40;
            h = 20;
            // The Visible = true set further down in this method overrides this, so the check box
            // is shown once InitCtrl finishes.
            checkBox_DualGraph.Visible = false; //20201112
            x = 10;
            y = 40;
            // Labels are 100 px wide for Japanese or Chinese and 120 px otherwise. The English
            // text needs more room, and the numeric box shifts right with the label.
            if (DS10Constants.OS_LANG_JP == DS10Constants.GetLang())
            {//和文
                w = 100;
            }
            else if (DS10Constants.OS_LANG_CH == DS10Constants.GetLang())
            {//中文
                w = 100;
            }
            else
            {//英文
                w = 120;
            }

            h = 22;

            label_XAxis.AutoSize = false;
            label_XAxis.TextAlign = ContentAlignment.MiddleLeft;
            label_XAxis.ForeColor = Color.Black;
            label_XAxis.BackColor = DS10Constants.TAB2_COLOR;
            label_XAxis.Font = FONT;
            label_XAxis.Bounds = new Rectangle(x, y, w, h);
            label_XAxis.Text = Properties.Resources.GraphSettings_Msg2;

            //X軸最大値　数値入力
            x = label_XAxis.Bounds.X + label_XAxis.Bounds.Width + 5;
            w = 100;
            h = 20;

            numericUpDown_XAxis.AutoSize = false;
            numericUpDown_XAxis.TextAlign = HorizontalAlignment.Center;
            numericUpDown_XAxis.Font = FONT;
            numericUpDown_XAxis.Bounds = new Rectangle(x, y, w, h);

            //Y軸最大値　ラベル
            x = 10;
            // The Y row sits 30 px below the X row, which is at y = 40, and is laid out the same
            // way.
            y = 70;
            if (DS10Constants.OS_LANG_JP == DS10Constants.GetLang())
            {//和文
                w = 100;
            }
            else if (DS10Constants.OS_LANG_CH == DS10Constants.GetLang())
            {//中文
                w = 100;
            }
            else
            {//英文
                w = 120;
            }
            h = 22;

            label_YAxis.AutoSize = false;
            label_YAxis.TextAlign = ContentAlignment.MiddleLeft;
            label_YAxis.ForeColor = Color.Black;
            label_YAxis.BackColor = DS10Constants.TAB2_COLOR;
            label_YAxis.Font = FONT;
            label_YAxis.Bounds = new Rectangle(x, y, w, h);
            label_YAxis.Text = Properties.Resources.GraphSettings_Msg3;

            //Y軸最大値　数値入力
            x = label_YAxis.Bounds.X + label_YAxis.Bounds.Width + 5;
            w = 100;
            h = 20;

            numericUpDown_YAxis.AutoSize = false;
            numericUpDown_YAxis.TextAlign = HorizontalAlignment.Center;
            numericUpDown_YAxis.Font = FONT;
            numericUpDown_YAxis.Bounds = new Rectangle(x, y, w, h);

            //20200924 重複注意喚起
            checkBox_DualGraph.AutoSize = false;
            checkBox_DualGraph.TextAlign = ContentAlignment.MiddleLeft;
            checkBox_DualGraph.Font = FONT;
            checkBox_DualGraph.Visible = true;

            // The check box takes the third row at y = 100 and is 200 wide. h is still 20, left
            // over from the Y box.
            x = 10;
            y = 100;
            w = 200;
            checkBox_DualGraph.SetBounds(x, y, w, h);
            checkBox_DualGraph.Text = Properties.Resources.GraphSettings_Msg4;
        }

        private void InitNumeric()
        {
            int wInt = 0;

            //X軸最大値
            numericUpDown_XAxis.Minimum = 60;
            numericUpDown_XAxis.Maximum = 600;
            numericUpDown_XAxis.Increment = 60;

            wInt = DS10Constants.GetGraphMaxX();
            // The range check guards the Value assignment against that exception. A stored 0 or
            // 900 falls back to 300. Increment only steps the arrows, so an in-range stored value
            // such as 90 is kept as it is.
            if (60 <= wInt && wInt <= 600)
            {
                numericUpDown_XAxis.Value = DS10Constants.GetGraphMaxX();
            }
            else
            {
                numericUpDown_XAxis.Value = 300;
            }

            //Y軸最大値
            numericUpDown_YAxis.Minimum = 50;
            numericUpDown_YAxis.Maximum = 350;
            numericUpDown_YAxis.Increment = 50;

            wInt = DS10Constants.GetGraphMaxY();
            if (50 <= wInt  && wInt <= 350)
            {
                numericUpDown_YAxis.Value = DS10Constants.GetGraphMaxY();
            }
            else
            {
                numericUpDown_YAxis.Value = 350;
            }
        }

        /// <summary>
        /// X軸最大値　変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown_XAxis_ValueChanged(object sender, EventArgs e)
        {
            // Runs on every change, including each arrow press. The control has already held the
            // value within 60 to 600, so DS10Constants receives only in-range maxima.
            int X = (Int32)((System.Windows.Forms.NumericUpDown)sender).Value;
            DS10Constants.SetGraphMaxX(X);
        }

        /// <summary>
        /// Y軸最大値　変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown_YAxis_ValueChanged(object sender, EventArgs e)
        {
            // Same as the X handler, within 50 to 350.
            int Y = (Int32)((System.Windows.Forms.NumericUpDown)sender).Value;
            DS10Constants.SetGraphMaxY(Y);
        }  

        /// <summary>
        /// 自動スケーリング Check/UnCheck初期値設定
        /// </summary>
        private void SetAutoScale()
        {
            if (DS10Constants.IsGraphAuto())
            {
                checkBox_DualGraph.Checked = true;
            }
            else
            {
                checkBox_DualGraph.Checked = false;
            }
        }

        /// <summary>
        /// 自動スケーリング用    20201112
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_AutoScale_CheckedChanged(object sender, EventArgs e)
        {
            DS10Constants.SetGraphAuto(((System.Windows.Forms.CheckBox)sender).Checked);
        }

        /// <summary>
        /// 2軸重ね合わせ表示用
        /// </summary>
        private void InitDualGraph()
        {
            if (DS10Constants.IS_DUAL_GRAPH_USE)
            {
                checkBox_DualGraph.Checked = true;
            }
            else
            {
                checkBox_DualGraph.Checked = false;
            }
        }

        /// <summary>
        /// チェックボックスのチェック状態を設定に反映
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_DualGraph_Click(object sender, EventArgs e)
        {
            // CheckBox toggles Checked before it raises Click, so Checked already holds the state
            // the user just chose. A keyboard toggle raises Click as well.
            if (checkBox_DualGraph.Checked)
            {
                DS10Constants.IS_DUAL_GRAPH_USE = true;
            }
            else
            {
                DS10Constants.IS_DUAL_GRAPH_USE = false;
            }
        }
    }
}
