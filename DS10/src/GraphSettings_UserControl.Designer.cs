namespace DS10
{
    partial class GraphSettings_UserControl
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Title1 = new System.Windows.Forms.Label();
            this.label_XAxis = new System.Windows.Forms.Label();
            this.label_YAxis = new System.Windows.Forms.Label();
            this.numericUpDown_XAxis = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_YAxis = new System.Windows.Forms.NumericUpDown();
            this.checkBox_DualGraph = new System.Windows.Forms.CheckBox();
           ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_XAxis)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_YAxis)).BeginInit();
            this.SuspendLayout();
           
            this.label_Title1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_Title1.Location = new System.Drawing.Point(15, 18);
            this.label_Title1.Name = "label_Title1";
            this.label_Title1.Size = new System.Drawing.Size(100, 23);
            this.label_Title1.TabIndex = 0;
            this.label_Title1.Text = "Graph Settings";
            this.label_Title1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            
            this.label_XAxis.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_XAxis.Location = new System.Drawing.Point(45, 59);
            this.label_XAxis.Name = "label_XAxis";
            this.label_XAxis.Size = new System.Drawing.Size(70, 23);
            this.label_XAxis.TabIndex = 1;
            this.label_XAxis.Text = "X Axis Max";
            this.label_XAxis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            
            this.label_YAxis.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_YAxis.Location = new System.Drawing.Point(45, 88);
            this.label_YAxis.Name = "label_YAxis";
            this.label_YAxis.Size = new System.Drawing.Size(70, 23);
            this.label_YAxis.TabIndex = 2;
            this.label_YAxis.Text = "Y Axis Max";
            this.label_YAxis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            
            this.numericUpDown_XAxis.Location = new System.Drawing.Point(122, 62);
            this.numericUpDown_XAxis.Name = "numericUpDown_XAxis";
            this.numericUpDown_XAxis.Size = new System.Drawing.Size(70, 19);
            this.numericUpDown_XAxis.TabIndex = 3;
            this.numericUpDown_XAxis.TabStop = false;
           
            this.numericUpDown_YAxis.Location = new System.Drawing.Point(122, 90);
            this.numericUpDown_YAxis.Name = "numericUpDown_YAxis";
            this.numericUpDown_YAxis.Size = new System.Drawing.Size(70, 19);
            this.numericUpDown_YAxis.TabIndex = 4;
            this.numericUpDown_YAxis.TabStop = false;

            // 
            // checkBox_DualGraph
            // 
            this.checkBox_DualGraph.Location = new System.Drawing.Point(45, 122);
            this.checkBox_DualGraph.Name = "checkBox_DualGraph";
            this.checkBox_DualGraph.Size = new System.Drawing.Size(120, 24);
            this.checkBox_DualGraph.TabIndex = 5;
            this.checkBox_DualGraph.TabStop = false;
            this.checkBox_DualGraph.Text = "Comparison graph";
            this.checkBox_DualGraph.UseVisualStyleBackColor = true;
            this.checkBox_DualGraph.Visible = false;  //20201112
            this.checkBox_DualGraph.Click += new System.EventHandler(this.checkBox_DualGraph_Click);
            //
            // GraphSettings_UserControl
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.checkBox_DualGraph);
            this.Controls.Add(this.numericUpDown_YAxis);
            this.Controls.Add(this.numericUpDown_XAxis);
            this.Controls.Add(this.label_YAxis);
            this.Controls.Add(this.label_XAxis);
            this.Controls.Add(this.label_Title1);
            this.Name = "GraphSettings_UserControl";
            this.Size = new System.Drawing.Size(230, 175);
            this.Load += new System.EventHandler(this.Graph_Settings_UserControl_Load);
           ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_XAxis)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_YAxis)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label label_Title1;
        private System.Windows.Forms.Label label_XAxis;
        private System.Windows.Forms.Label label_YAxis;
        private System.Windows.Forms.NumericUpDown numericUpDown_XAxis;
        private System.Windows.Forms.NumericUpDown numericUpDown_YAxis;
        private System.Windows.Forms.CheckBox checkBox_DualGraph;
    }
}
