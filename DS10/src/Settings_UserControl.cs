/*
 * Shows the language, NG display, COM port mode and number, decimal point and print preview
 * settings, loaded from DS10Constants by UpDateListView. Nothing is written back while the
 * controls change; the Set button copies every value into DS10Constants at once. Choosing manual
 * port mode enables the port number box, and automatic mode disables it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DS10
{
	/// <summary>
	/// 環境設定：言語、NG表示、COMポート(自動/手動と番号)、小数点表示、印刷プレビュー。
	/// 設定ボタンで DS10Constants に書き込み、終了時に INI ファイルへ保存される。
	/// </summary>
	public class Settings_UserControl : UserControl
	{
		public Settings_UserControl()
		{
			InitializeComponent();
			InitCtrl();
		}

		/// <summary>
		/// コントロール初期化
		/// </summary>
		private void InitCtrl()
		{
			Font FONT = new Font(DS10Constants.GetFontName(), (float)10.0, FontStyle.Bold);
			// Labels sit at x 10 and are 150 wide; each input starts at x2 = 165, and rows are 30
			// pixels apart from y 35.
			int x = 10, w = 150, h = 22, x2 = x + w + 5, w2 = 150;

			label_Title1.AutoSize = false;
			label_Title1.TextAlign = ContentAlignment.MiddleLeft;
			label_Title1.ForeColor = Color.Black;
			label_Title1.BackColor = DS10Constants.TAB2_COLOR;
			label_Title1.Font = FONT;
			label_Title1.Bounds = new Rectangle(0, 0, 200, 20);
			label_Title1.Text = Properties.Resources.Settings_Title1;
			label_Title1.BorderStyle = BorderStyle.FixedSingle;

			// labels[i] takes titles[i], so the two arrays must list the six settings in the same
			// order.
			Label[] labels = { label_Lang, label_NG, label_Comm, label_CommNum, label_Decimal, label_Preview };
			string[] titles = {
				Properties.Resources.Settings_Title2,
				Properties.Resources.Settings_Title3,
				Properties.Resources.Settings_Title4,
				Properties.Resources.Settings_Title7,
				Properties.Resources.Settings_Title8,
				Properties.Resources.Settings_Title9,
			};
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].AutoSize = false;
				labels[i].TextAlign = ContentAlignment.MiddleLeft;
				labels[i].Font = FONT;
				labels[i].Text = titles[i];
			}

			label_Lang.SetBounds(x, 35, w, h);
			// OS_LANG 0:英文 1:和文 2:中文
			comboBox_Lang.DropDownStyle = ComboBoxStyle.DropDownList;
			// The selected index is stored as OS_LANG as it stands, so this item order is the
			// numeric mapping.
			comboBox_Lang.Items.AddRange(new object[] { "English", "Japanese", "Chinese" });
			comboBox_Lang.Font = FONT;
			comboBox_Lang.SetBounds(x2, 35, w2, h);

			label_NG.SetBounds(x, 65, w, h);
			checkBox_NG.SetBounds(x2, 65, w2, h);

			label_Comm.SetBounds(x, 95, w, h);
			radioButton_Auto.Font = FONT;
			radioButton_Auto.Text = Properties.Resources.Settings_Title5;
			radioButton_Auto.SetBounds(x2, 95, 80, h);
			radioButton_Manual.Font = FONT;
			radioButton_Manual.Text = Properties.Resources.Settings_Title6;
			radioButton_Manual.SetBounds(x2 + 80, 95, 80, h);

			label_CommNum.SetBounds(x, 125, w, h);
			numericUpDown_CommNum.Font = FONT;
			numericUpDown_CommNum.Minimum = 1;
			// The port number range is 1 to 99, which UpDateListView and the Set button both rely
			// on.
			numericUpDown_CommNum.Maximum = 99;
			numericUpDown_CommNum.SetBounds(x2, 125, 70, h);

			label_Decimal.SetBounds(x, 155, w, h);
			checkBox_Decimal.SetBounds(x2, 155, w2, h);

			label_Preview.SetBounds(x, 185, w, h);
			checkBox_Preview.SetBounds(x2, 185, w2, h);

			button_Set.Font = FONT;
			button_Set.Text = Properties.Resources.Settings_Button;
			button_Set.UseVisualStyleBackColor = true;
			button_Set.SetBounds(x2, 220, 100, 30);
			button_Set.Click += new EventHandler(button_Set_Click);

			// Attached before UpDateListView runs, so setting Checked there also updates the
			// number box's state.
			radioButton_Manual.CheckedChanged += new EventHandler(radioButton_Manual_CheckedChanged);
		}

		/// <summary>
		/// 現在の設定値を表示
		/// </summary>
		public void UpDateListView()
		{
			// An OS_LANG outside the three items shows English, index 0; for example 5 becomes 0,
			// and pressing Set would then store 0.
			comboBox_Lang.SelectedIndex = (DS10Constants.OS_LANG >= 0 && DS10Constants.OS_LANG < comboBox_Lang.Items.Count) ? DS10Constants.OS_LANG : 0;
			checkBox_NG.Checked = DS10Constants.isNGDisplay();
			radioButton_Manual.Checked = DS10Constants.IsCommPortManual();
			radioButton_Auto.Checked = !DS10Constants.IsCommPortManual();
			// Clamped because a NumericUpDown throws when Value is set outside Minimum and
			// Maximum; 0 shows as 1 and 120 as 99.
			numericUpDown_CommNum.Value = Math.Max(1, Math.Min(99, DS10Constants.GetCommNum()));
			// Set directly too, since the CheckedChanged handler only runs when the manual radio's
			// state actually changes.
			numericUpDown_CommNum.Enabled = DS10Constants.IsCommPortManual();
			checkBox_Decimal.Checked = DS10Constants.IsDecimalPoint();
			checkBox_Preview.Checked = DS10Constants.IsPrintPreview();
		}

		private void radioButton_Manual_CheckedChanged(object sender, EventArgs e)
		{
			numericUpDown_CommNum.Enabled = radioButton_Manual.Checked;
		}

		/// <summary>
		/// 設定を反映。言語は次回起動時に有効。
		/// </summary>
		private void button_Set_Click(object sender, EventArgs e)
		{
			DS10Constants.OS_LANG = comboBox_Lang.SelectedIndex;
			DS10Constants.SetNGDisplay(checkBox_NG.Checked);
			DS10Constants.CommPortManualIs(radioButton_Manual.Checked);
			// The decimal value fits an int because the box keeps it within 1 to 99.
			DS10Constants.SetCommNum((int)numericUpDown_CommNum.Value);
			DS10Constants.SetDecimalPoint(checkBox_Decimal.Checked);
			DS10Constants.SetPrintPreview(checkBox_Preview.Checked);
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
			this.label_Title1 = new System.Windows.Forms.Label();
			this.label_Lang = new System.Windows.Forms.Label();
			this.comboBox_Lang = new System.Windows.Forms.ComboBox();
			this.label_NG = new System.Windows.Forms.Label();
			this.checkBox_NG = new System.Windows.Forms.CheckBox();
			this.label_Comm = new System.Windows.Forms.Label();
			this.radioButton_Auto = new System.Windows.Forms.RadioButton();
			this.radioButton_Manual = new System.Windows.Forms.RadioButton();
			this.label_CommNum = new System.Windows.Forms.Label();
			this.numericUpDown_CommNum = new System.Windows.Forms.NumericUpDown();
			this.label_Decimal = new System.Windows.Forms.Label();
			this.checkBox_Decimal = new System.Windows.Forms.CheckBox();
			this.label_Preview = new System.Windows.Forms.Label();
			this.checkBox_Preview = new System.Windows.Forms.CheckBox();
			this.button_Set = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CommNum)).BeginInit();
			this.SuspendLayout();
			// 
			// Settings_UserControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label_Title1, this.label_Lang, this.comboBox_Lang, this.label_NG, this.checkBox_NG,
				this.label_Comm, this.radioButton_Auto, this.radioButton_Manual, this.label_CommNum,
				this.numericUpDown_CommNum, this.label_Decimal, this.checkBox_Decimal, this.label_Preview,
				this.checkBox_Preview, this.button_Set});
			this.Name = "Settings_UserControl";
			this.Size = new System.Drawing.Size(350, 330);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CommNum)).EndInit();
			this.ResumeLayout(false);
		}

		private IContainer components = null;
		private Label label_Title1;
		private Label label_Lang;
		private ComboBox comboBox_Lang;
		private Label label_NG;
		private CheckBox checkBox_NG;
		private Label label_Comm;
		private RadioButton radioButton_Auto;
		private RadioButton radioButton_Manual;
		private Label label_CommNum;
		private NumericUpDown numericUpDown_CommNum;
		private Label label_Decimal;
		private CheckBox checkBox_Decimal;
		private Label label_Preview;
		private CheckBox checkBox_Preview;
		private Button button_Set;
	}
}
