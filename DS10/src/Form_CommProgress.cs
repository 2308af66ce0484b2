/*
 * Shows communication progress by polling DS10Constants once a second and lets the user request a
 * stop. The constructor builds the controls, sets the bar range to 0 to 10000 and starts mTimer.
 * Each tick reads the shared progress value, widens the bar when needed and rewrites the label.
 * Abort only sets the shared stop flag, and closing the form stops the timer.
 */
using System;
using System.Windows.Forms;

namespace DS10
{
    public class Form_CommProgress : Form
    {
        /// <summary>
        /// The amount the bar's maximum grows by once progress reaches it.
        /// </summary>
        const int MAX_VALUE_BASE = 10000;

        System.Windows.Forms.Timer mTimer;
        public Form_CommProgress()
        {
            InitializeComponent();

            InitProgressBar();

            InitTimer();

            // 表題を設定
            this.Text = "Comunication message";
        }

        private void Form_CommProgress_Load(object sender, System.EventArgs e)
        {
            // These texts last only until the first tick, one second later, rewrites the label.
            label1.Text = Properties.Resources.Form_CommProgress_Msg3;
            button_Abort.Text = Properties.Resources.Form_CommProgress_Msg4;
        }

        void InitProgressBar()
        {
            progressBar1.Minimum = 0;
            progressBar1.Maximum = MAX_VALUE_BASE;
            progressBar1.Value = 0;
        }

        void InitTimer()
        {

            mTimer = new System.Windows.Forms.Timer();
            mTimer.Tick += OnTick_FormsTimer;
            mTimer.Interval = 1000;
            mTimer.Start();
        }

        /// <summary>
        /// フォームを閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_CommProgress_FormClosed(object sender, FormClosedEventArgs e)
        {
            mTimer.Stop();
        }

        private void OnTick_FormsTimer(object sender, EventArgs e)
        {
            int maxVal = progressBar1.Maximum;
            int currentVal = DS10Constants.GetProgressValue();

            // Once progress reaches the maximum, the maximum grows by one step, so 10000 of 10000
            // becomes 20000. A jump to 25000 also gives 20000 and leaves the bar unchanged on that
            // tick; the next tick raises the maximum to 30000 and shows the value.
            if (currentVal >= maxVal)
                progressBar1.Maximum = maxVal + MAX_VALUE_BASE;

            if (currentVal < progressBar1.Maximum)
                progressBar1.Value = currentVal;

            DisplayMessage();
        }

        /// <summary>
        /// 中止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Abort_Click(object sender, EventArgs e)
        {
            // Only sets the shared stop flag; nothing here closes the form, which has no control
            // box.
            DS10Constants.CommPortStopIs(true);
        }

        public void DisplayMessage()
        {
            // Shows the bar's value rather than the raw progress, so it lags on a tick that
            // skipped setting the bar.
            string totalBytes = string.Format(Properties.Resources.Form_CommProgress_Msg1, progressBar1.Value);
            string message = Properties.Resources.Form_CommProgress_Msg2 + " / " + totalBytes + " --- (" + DS10Constants.PORT_NAME+ ")";
            label1.Text = message;
        }

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button button_Abort;
        /// <summary>
        /// timer1 belongs to components and is disposed with it; polling uses mTimer instead.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components;
        private Label label1;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
            this.components = new System.ComponentModel.Container();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button_Abort = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(10, 46);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(400, 34);
            this.progressBar1.TabIndex = 0;
            // 
            // button_Abort
            // 
            this.button_Abort.Location = new System.Drawing.Point(162, 85);
            this.button_Abort.Name = "button_Abort";
            this.button_Abort.Size = new System.Drawing.Size(111, 35);
            this.button_Abort.TabIndex = 1;
            this.button_Abort.Text = "Abort";
            this.button_Abort.UseVisualStyleBackColor = true;
            this.button_Abort.Click += new System.EventHandler(this.button_Abort_Click);
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(400, 31);
            this.label1.TabIndex = 2;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Form_CommProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 127);

            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_Abort);
            this.Controls.Add(this.progressBar1);
            this.Name = "Form_CommProgress";
            this.Text = "Form_CommProgress";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_CommProgress_FormClosed);
            this.Load += new System.EventHandler(this.Form_CommProgress_Load);
            this.ResumeLayout(false);

        }
    }
}
