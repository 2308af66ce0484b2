/*
 * Main window that reads settings from an INI file and the registry, hosts the tab user control,
 * and drives a serial instrument. The instrument runs at 38400 baud, 8 data bits, no parity and
 * one stop bit, and takes short ASCII commands such as ":A", ":B", ":C" and ":E" ending in CR LF.
 * The constructor builds the designer controls, then MakeUserCtrl loads settings, sets the thread
 * culture, hides the designer buttons and adds the tab control; MainForm_Load then picks the port
 * name from the registry, sizes the window and creates the ComDS10 helper. Received or loaded
 * samples live in shared buffers with pfdnum as the count and SampTime as the sampling interval,
 * which the drawing, saving, printing and segmenting code read back. Closing stores the port in
 * the registry in FormClosing and writes the INI keys in FormClosed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace DS10
{
	/// <summary>
	/// MainWindow の概要の説明です。
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		// Win32APIのインスタンス（メモリデス）
		Bitmap memoryImage;

		/// <summary>
		/// Created in InitComDS10 during MainForm_Load with this form passed in; startCom_Thread
		/// hands it the port name to begin a transfer, so a transfer needs Load to have run first.
		/// </summary>
		ComDS10 mCom;
		/// <summary>
		/// Created on demand in startCom_Thread and set back to null in startCom_Thread_End, so
		/// each transfer after a finished one gets a fresh progress window.
		/// </summary>
		Form_CommProgress mProgressForm;
		/// <summary>
		/// Built once in the constructor; SetEachGraph clears and refills it from the received
		/// buffer, and the start and end index getters read from it.
		/// </summary>
		EachGraph mEachGraph;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Port name used by DS10Open. MainForm_Load sets it to "COM" plus the registry number,
		/// CommSearch replaces it with the port that answered, SetPortNum stores its argument
		/// unchanged, and FormClosing overwrites it with the value it saves.
		/// </summary>
		private string mPortName = string.Empty;
        private System.Windows.Forms.Button DataReceptionBt;
        private System.Windows.Forms.Button EndBt;
		private System.Windows.Forms.ListView DataListView;
		private System.Windows.Forms.Button MemAllClr;
		private System.Windows.Forms.DataVisualization.Charting.Chart Prof;
		private System.Windows.Forms.Button DataSave;
		private System.Windows.Forms.Button DataLoad;
		/// <summary>
		/// Replaced by a new SerialPort on every DS10Open or CommSearch attempt; CommandA, CommRead
		/// and DataReception all work on whichever instance is current here.
		/// </summary>
		private System.IO.Ports.SerialPort mPort;
		private System.Windows.Forms.Button buDataPrint;
		private System.Windows.Forms.Button buFormPrint;

		/// <summary>
		/// Sample count for the three-row pfd layout. DataReception, DataLoad and TEST set it,
		/// DrawProfile loops over it and Get_pfdnum exposes it; DataReception resets it to 0 first,
		/// so a transfer without an end marker reports no samples.
		/// </summary>
		private int pfdnum;
		/// <summary>
		/// Sampling interval, taken from the device reply in CommandA or from the second line of a
		/// loaded file. DrawProfile divides by 1000 / SampTime, so it needs a value from 1 to 1000.
		/// </summary>
		private int SampTime;
		/// <summary>
		/// Gap kept between the chart's right and bottom edges and the form's edges; set to 28 by
		/// 51 in MainForm_Load and reused by MainForm_Resize.
		/// </summary>
		private System.Drawing.Size MarginRB;

		/// <summary>
		/// Raster operation code for BitBlt that copies source pixels to the destination unchanged
		/// (the GDI SRCCOPY value).
		/// </summary>
		const int SRCCOPY = 13369376;

		private INIFileIO mIniFileIO;

		/// <summary>
		/// Created in MakeUserCtrl before any settings are read; ExitApp writes the same keys back
		/// through it when the form closes.
		/// </summary>
		private INIFileIO mIniFile;
		/// <summary>
		/// Tab control created in MakeUserCtrl; layout, list refresh and resizing are forwarded to
		/// it.
		/// </summary>
		private TabCtrl_UserControl mCtrl;

		// add 2009/04/09 解析データ挿入 >>
		ushort[,] pfd = new ushort[3, 87040];
		/// <summary>
		/// Cleared at the start of DataReception and set to the current time, in the thread
		/// culture's default format, after a transfer completes; that text is passed on to the
		/// analyze data item.
		/// </summary>
		private string mDate;
		// add 2009/04/09 解析データ挿入 <<

		public MainForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// MakeUserCtrl sets the thread culture before creating the tab control, so resources
			// looked up through the current UI culture from then on follow the chosen language;
			// the designer controls above were already built under the previous culture.
			MakeUserCtrl();
            InitEachGraph();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the components container is released, and only when called from Dispose rather
			// than from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.DataReceptionBt = new System.Windows.Forms.Button();
            this.EndBt = new System.Windows.Forms.Button();
            this.DataListView = new System.Windows.Forms.ListView();
            this.MemAllClr = new System.Windows.Forms.Button();
            this.Prof = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.DataSave = new System.Windows.Forms.Button();
            this.DataLoad = new System.Windows.Forms.Button();
            this.buDataPrint = new System.Windows.Forms.Button();
            this.buFormPrint = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.Prof)).BeginInit();
            this.SuspendLayout();
            // 
            // DataReceptionBt
            // 
            resources.ApplyResources(this.DataReceptionBt, "DataReceptionBt");
            this.DataReceptionBt.Name = "DataReceptionBt";
            this.DataReceptionBt.UseVisualStyleBackColor = true;
            this.DataReceptionBt.Click += new System.EventHandler(this.DataReceptionBt_Click);
            // 
            // EndBt
            // 
            resources.ApplyResources(this.EndBt, "EndBt");
            this.EndBt.Name = "EndBt";
            this.EndBt.UseVisualStyleBackColor = true;
            this.EndBt.Click += new System.EventHandler(this.EndBt_Click);
            // 
            // DataListView
            // 
            resources.ApplyResources(this.DataListView, "DataListView");
            this.DataListView.Name = "DataListView";
            this.DataListView.UseCompatibleStateImageBehavior = false;
            // 
            // MemAllClr
            // 
            resources.ApplyResources(this.MemAllClr, "MemAllClr");
            this.MemAllClr.Name = "MemAllClr";
            this.MemAllClr.UseVisualStyleBackColor = true;
            this.MemAllClr.Click += new System.EventHandler(this.MemAllClr_Click);
            // 
            // Prof
            // 
            resources.ApplyResources(this.Prof, "Prof");
            chartArea1.Name = "ChartArea1";
            this.Prof.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.Prof.Legends.Add(legend1);
            this.Prof.Name = "Prof";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.Prof.Series.Add(series1);
            // 
            // DataSave
            // 
            resources.ApplyResources(this.DataSave, "DataSave");
            this.DataSave.Name = "DataSave";
            this.DataSave.UseVisualStyleBackColor = true;
            this.DataSave.Click += new System.EventHandler(this.DataSave_Click);
            // 
            // DataLoad
            // 
            resources.ApplyResources(this.DataLoad, "DataLoad");
            this.DataLoad.Name = "DataLoad";
            this.DataLoad.UseVisualStyleBackColor = true;
            this.DataLoad.Click += new System.EventHandler(this.DataLoad_Click);
            // 
            // buDataPrint
            // 
            resources.ApplyResources(this.buDataPrint, "buDataPrint");
            this.buDataPrint.Name = "buDataPrint";
            this.buDataPrint.UseVisualStyleBackColor = true;
            this.buDataPrint.Click += new System.EventHandler(this.buDataPrint_Click);
            // 
            // buFormPrint
            // 
            resources.ApplyResources(this.buFormPrint, "buFormPrint");
            this.buFormPrint.Name = "buFormPrint";
            this.buFormPrint.UseVisualStyleBackColor = true;
            this.buFormPrint.Click += new System.EventHandler(this.buFormPrint_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buFormPrint);
            this.Controls.Add(this.buDataPrint);
            this.Controls.Add(this.DataLoad);
            this.Controls.Add(this.DataSave);
            this.Controls.Add(this.Prof);
            this.Controls.Add(this.MemAllClr);
            this.Controls.Add(this.DataListView);
            this.Controls.Add(this.EndBt);
            this.Controls.Add(this.DataReceptionBt);
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.Prof)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Order matters here: the INI object must exist before SetMainUnitIniData reads it,
		/// SetFirstLang runs before ChangeLang so that an OS_LANG above 2 is replaced first, and
		/// the designer buttons are hidden before the tab control is added.
		/// </summary>
		private void MakeUserCtrl()
		{
			//--- ユーザコントロール作成 ---
			mIniFile = new INIFileIO();

			// ユーザコントロール用構造体にデータ代入
			DS10Constants.SetMainUnitIniData(mIniFile);

			// OS言語判別
			SetFirstLang();

			// 言語設定
			ChangeLang(DS10Constants.OS_LANG);

			//ユーザコントロール作成・初期化
			SetCtrl(false);	//ユーザコントロールの時はボタン非表示

			// The control receives this form as its owner and is then added to this form's
			// controls.
			mCtrl = new TabCtrl_UserControl(this);
			this.Controls.Add(mCtrl);
			// ---- add 2009/04/27 秒表示対応 >> ---
			Prof.Visible = false;
			// ---- add 2009/04/27 秒表示対応 << ---

            this.Text = DS10.Properties.Resources.Version;

            //　判定値データ読み込み
			DS10Constants.GetAnalyzeDataItem().Read();

			// add 2009/03/03 COM port 修正 >>
			if (mIniFile.ReadINIFileINT(INIFileSettings.INI_COMM_MANUAL) == 0)
			{
				// The COMM MANUAL key is 0 for automatic port detection and nonzero for manual.
				// ExitApp writes it back with the same meaning.
				DS10Constants.CommPortManualIs(false);	// COM port 自動検出 : 暫定2009/01/27
			} else
			{
				DS10Constants.CommPortManualIs(true);	// COM port 手動検出 : 暫定2009/01/27
			}
			// The COMM PORT key holds the port number, and "COM" is prefixed to form the port name.
			int comNum = mIniFile.ReadINIFileINT(INIFileSettings.INI_COMM_PORT);
			// For an INI port value of 3 this stores 3 and sets the name to "COM3". MainForm_Load
			// replaces PORT_NAME later with the name built from the registry value, since it runs
			// after the constructor.
			DS10Constants.SetCommNum(comNum);
			DS10Constants.PORT_NAME = "COM" + comNum;
			// add 2009/03/03 COM port 修正 <<
		}

		/// <summary>
		/// Called from FormClosed. The analyze data item is written first, then every setting goes
		/// into the INI object, and Write is called last, after all keys are set.
		/// </summary>
		private void ExitApp(){
			//---INIFile処理（決定値読み出しMainUnit.ini）---

			DS10Constants.GetAnalyzeDataItem().Write();

			// These keys must match what SetMainUnitIniData and MakeUserCtrl read at start-up. The
			// MODEL TYPE key is always written as 1.
			mIniFile.WriteINIFileINT(INIFileSettings.INI_DISPLAY_LANGUAGE, DS10Constants.OS_LANG);
			mIniFile.WriteINIFileINT(INIFileSettings.INI_JUDGE_NG_DISPLAY, DS10Constants.GetNGDisplay());
			mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_AUTO_SCALE, DS10Constants.GetGraphAuto());
			mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_X_MAX, DS10Constants.GetGraphMaxX());
			mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_X_MIN, DS10Constants.GetGraphMinX());
			mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_X_INT, DS10Constants.GetGraphNumX());
			mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_Y_MAX, DS10Constants.GetGraphMaxY());
			mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_Y_MIN, DS10Constants.GetGraphMinY());
			mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_Y_INT, DS10Constants.GetGraphNumY());
			// add 2009/03/03 COM port 修正 >>
			if (DS10Constants.IsCommPortManual())
			{
				mIniFile.WriteINIFileINT(INIFileSettings.INI_COMM_MANUAL, 1);	// COM port 自動検出 : (手動)暫定2009/01/27
			} else
			{
				mIniFile.WriteINIFileINT(INIFileSettings.INI_COMM_MANUAL, 0);	// COM port 自動検出 : (自動)暫定2009/01/27
			}
			mIniFile.WriteINIFileINT(INIFileSettings.INI_COMM_PORT, DS10Constants.GetCommNum());
			// add 2009/03/03 COM port 修正 >>
			mIniFile.WriteINIFileINT(INIFileSettings.INI_MODEL_TYPE, 1);	// sampling time(暫定2009/04/09)
			// Flags are stored as 1 for true and 0 for false, the same convention as the COMM
			// MANUAL key above.
			if (DS10Constants.IsDecimalPoint())
			{
				mIniFile.WriteINIFileINT(INIFileSettings.INI_DISPLAY_DECIMAL_POINT, 1);	// 測定有効小数点：なしあり：暫定2009/05/12
			} else
			{
				mIniFile.WriteINIFileINT(INIFileSettings.INI_DISPLAY_DECIMAL_POINT, 0);	// 測定有効小数点：なし：暫定2009/05/12
			}
			if (DS10Constants.IsPrintPreview())
			{
				mIniFile.WriteINIFileINT(INIFileSettings.INI_PRINT_PREVIEW, 1);	// add 2009/11/05 印刷のプレビュー暫定
			} else
			{
				mIniFile.WriteINIFileINT(INIFileSettings.INI_PRINT_PREVIEW, 0);	// add 2009/11/05 印刷のプレビュー暫定
			}
			if (DS10Constants.IS_DUAL_GRAPH_USE)
			{
				mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_DUAL_GRAPH_USE, 1);	// add 2010/05/06 二連独立判定（暫定）
			} else
			{
				mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_DUAL_GRAPH_USE, 0);	// add 2010/05/06 二連独立判定（暫定）
			}
				if (DS10Constants.IS_WIN7_BIG_SCREEN)
				{
					mIniFile.WriteINIFileINT(INIFileSettings.INI_DISPLAY_WIN7_MAG, 1);
				}
				else
				{
					mIniFile.WriteINIFileINT(INIFileSettings.INI_DISPLAY_WIN7_MAG, 0);
				}

			mIniFile.Write();
		}

		/// <summary>
		/// Runs after the constructor, so the port name chosen here replaces the one MakeUserCtrl
		/// set from the INI file. Window, tab control and communication helper are then set up in
		/// that order.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// レジストリにシリアルポート番号が保存されているかをチェックして、保存されていれば、それを使用
			// 保存されていなければ、COM1使用
			RegistryKey regKey;
			try
			{
				// CreateSubKey opens the key under the current user, creating it if needed, and
				// GetValue returns null when the value is absent; any exception is ignored and the
				// name is left as it was.
				regKey  = Registry.CurrentUser.CreateSubKey("Software\\Ixmetor\\DS-10S");
				mPortName = (string)regKey.GetValue("COM Port");
			}
			catch
			{ }

			// A missing registry value defaults to port 1. The registry holds the number, and the
			// port is opened by its name.
			if(mPortName == null)
				mPortName = "1";

			// For a stored value of "3" the name becomes "COM3"; FormClosing saves the value that
			// the next start reads here.
			mPortName = "COM" + mPortName;
			DS10Constants.PORT_NAME = mPortName;

			pfdnum = 0;

			// 初期設定ファイル読み込み
			mIniFileIO = new INIFileIO();

			// add 2004/09/05 >>
			MarginRB.Width = 28;
			MarginRB.Height = 51;

			// Stretch the chart to the right and bottom edges minus the margins; with a form 1000
			// wide and the chart at left 400, the width becomes 1000 - 400 - 28 = 572.
			Prof.Width = this.Width - Prof.Left - MarginRB.Width;
			Prof.Height = this.Height - Prof.Top - MarginRB.Height;
			// add 2004/09/05 <<

			this.InitView();

			// InitView sets the window size first; the tab control is then placed at the top-left
			// and set up, and ComDS10 is created last.
			this.InitUserCtrl();

			this.InitComDS10();

		}

		/// <summary>
		/// The window is centred across the primary screen's width with its top at 0: a 1920-pixel
		/// screen and a 1000-pixel window give left = 460.
		/// </summary>
		private void InitView()
		{
			// 初期サイズ設定・画面上端の左右中央に配置
			this.Width = DS10Constants.VIEW_SIZE_X;
			this.Height = DS10Constants.VIEW_SIZE_Y;

			int screenWidth = Screen.PrimaryScreen.Bounds.Width;
			int height = this.Height;
			int width = this.Width;
			int left = (screenWidth - width) / 2;

			this.Bounds = new Rectangle(left, 0, width, height);
			StartPosition = FormStartPosition.Manual;
		}

		private void InitUserCtrl()
		{
			MoveCtrlPos();
			mCtrl.Parent = this;
		}

		/// <summary>
		/// Places the tab control at the form's top-left corner, keeping its own width and height,
		/// then has it run MakeTabCtrl.
		/// </summary>
		private void MoveCtrlPos()
		{
			// ユーザコントロールを左上に配置
			int width = mCtrl.Width;
			int height = mCtrl.Height;
			int left = 0;
			int top = 0;

			mCtrl.Bounds = new Rectangle(left, top, width, height);
			mCtrl.MakeTabCtrl();
		}

		/// <summary>
		/// FormClosing has already run by now, so the registry port is saved before ExitApp writes
		/// the INI file.
		/// </summary>
		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			ExitApp();

		}


		/// <summary>
		/// Whatever GetCommPortNum returns is stored as the "COM Port" value; MainForm_Load
		/// prefixes "COM" to it on the next start. Registry errors are swallowed so they do not
		/// stop the close.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// レジストリにポート番号を保存する

			// シリアルポートを保存
			mPortName = DS10Constants.GetCommPortNum();

			// シリアルポート番号を保存
			// 次回起動時に同じポート番号を使えるようにレジストリに保存
			try
			{
				RegistryKey regKey  = Registry.CurrentUser.CreateSubKey("Software\\Ixmetor\\DS-10S");
				regKey.SetValue("COM Port", mPortName);
			}
			catch{}
		}

		/// <summary>
		/// ListView.Clear removes columns as well as items, so this rebuilds the two columns and
		/// the seven labelled rows each time; DataLoad and doc_PrintPage rely on rows 0 to 6
		/// existing, with the value in each row's second subitem.
		/// </summary>
		private void DataListViewInit()
		{
			//体型判定表示欄
			DataListView.GridLines = true;
			DataListView.Sorting = SortOrder.None;
			DataListView.View = View.Details;
			DataListView.Columns.Add("", 220, HorizontalAlignment.Center);
			DataListView.Columns.Add("", 136, HorizontalAlignment.Center);
			DataListView.Items.Add(DS10.Properties.Resources.Item1);
			DataListView.Items.Add(DS10.Properties.Resources.Item2);
			DataListView.Items.Add(DS10.Properties.Resources.Item3);
			DataListView.Items.Add(DS10.Properties.Resources.Item4);
			DataListView.Items.Add(DS10.Properties.Resources.Item5);
			DataListView.Items.Add(DS10.Properties.Resources.Item6);
			DataListView.Items.Add(DS10.Properties.Resources.Item7);
			DataListView.HeaderStyle = ColumnHeaderStyle.None;
		}
		// Data Reception button Click

		// --------------------------------------------------------------

		private void DataReceptionBt_Click(object sender, System.EventArgs e)
		{
			// シリアルポート通信
			this.startCom();
		}		

		/// <summary>
		/// Synchronous transfer: CommandA sends the time and reads the sampling interval, ":B"
		/// returns one summary line parsed by ReceiveCommData, and ":C" returns binary samples read
		/// two bytes at a time until an 0xFF 0xFF marker. The samples go into the buffer from
		/// GetRcvBuff rather than into the pfd field.
		/// </summary>
		private void DataReception()
		{
			// Open DS-10S Port
			if(!this.DS10Open())
				return;

			// 保存用の日時(DD/MM/YYYY  時:分:秒　形式で入る)
			mDate = string.Empty;

			pfdnum = 0;
			this.Cursor = Cursors.WaitCursor;

			// Sends the current time and stores the reported sampling interval in SampTime; the
			// returned value is ignored here.
			this.CommandA();

			// The Start of Transfer Command Transmission
            byte[] cmndB = new byte[] { (byte)':', (byte)'B', 0x0D, 0x0A };
			mPort.Write(cmndB, 0, 4);

			string line = null;
			// ReadLine waits up to 1000 ms and strips the NewLine text, a line feed by default, so
			// a carriage return before it stays in the counted length.
			mPort.ReadTimeout = 1000;
			try
			{
				line = mPort.ReadLine();
			}
			catch(Exception ex)
			{
				// A one-character value makes the length check below fail, so a timeout or read
				// error also ends the transfer.
				line = "0";
				MessageBox.Show(ex.Message);
			}
	
			// add 2004/09/16 >>
			if (line.Length != DS10Constants.COMM_ONE_LINE_SIZE) 
			{
                // A reply that is not exactly 36 chars, including the "0" placed there after an
                // IOException or a time-out, closes the port and stops the transfer.
                MessageBox.Show(DS10.Properties.Resources.ErrorMessage2, DS10.Properties.Resources.ErrorMessage1, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				mPort.Close();
				this.Cursor = Cursors.Default;
				return;
			}
			// add 2004/09/16 <<

			// add 2004/10/07 >>
			// 判定データの保管
			if (!ReceiveCommData( line ))		// mAnalyzerから自動移植 2009-4-10
				return;
			// add 2004/10/07 <<

			// The Start of Transfer Command Transmission
			byte[] Res = new byte[0x40000];
            // Res holds up to 0x40000 bytes, but only the first 0x20000 are filled by the loop
            // below.
            byte[] cmndC = new byte[] { (byte)':', (byte)'C', 0x0D, 0x0A };

			// add 2004/08/19	>>
			ushort[,] prf = DS10Constants.GetRcvBuff();
			// add 2004/08/19	<<

			mPort.Write(cmndC, 0, 4);
			// After ":C" the code waits 300 ms, then reads 13 bytes into the start of Res; the
			// loop below also starts at offset 0 and overwrites them.
			Thread.Sleep(300);

			// add 2004/09/16 >>
			this.CommRead( mPort, ref Res, 0, 13, 1000 );
			// add 2004/09/16 <<

			for (int bbp=0; bbp < 0x20000; bbp += 2) {
				// Reads one 16-bit word per pass with up to a 1000 ms wait. A timed-out read
				// leaves those two bytes at zero, which is not the end marker, so the loop goes on
				// to the next word.
				this.CommRead( mPort, ref Res, bbp, 2, 1000 );

				Console.WriteLine("bbp = "+bbp);

				// Only a word of 0xFF 0xFF at an even offset ends the data; any other word is kept
				// and the scan continues.
				if ((Res[bbp + 0] != 0xFF) || (Res[bbp + 1] != 0xFF)) {
					continue;
				}
	
				// Each sample is 6 bytes, three 16-bit values in the machine's byte order. A
				// marker at bbp = 600 gives 600 / 2 / 3 = 100 samples built from bytes 0 to 599.
				// If no marker appears within 0x20000 bytes, pfdnum stays 0.
				for (int bp=0; bp < bbp / 2 / 3; bp ++) {
					prf[0, bp] = BitConverter.ToUInt16( Res, bp * 6 );
					prf[1, bp] = BitConverter.ToUInt16( Res, bp * 6 + 2 );
					prf[2, bp] = BitConverter.ToUInt16( Res, bp * 6 + 4 );
				}
				pfdnum = bbp / 2 / 3;
	
				break;
			}
			// SetRcvDataSize receives 0 when no marker was found; DataSave, buFormPrint_Click and
			// SetEachGraph each check GetRcvDataSize for at least 1 before doing anything.
			DS10Constants.SetRcvDataSize( pfdnum );

			//解析データ取得
			DS10Constants.GetAnalyzeDataItem();

			mPort.Close();
			this.Cursor = Cursors.Default;

			// 保存用の日時を更新
			System.DateTime dt = System.DateTime.Now;
			// DateTime.ToString uses the current culture's default format, which ChangeLang set.
			mDate = dt.ToString();
			DS10Constants.GetAnalyzeDataItem().SetDate(  mDate );

			UpDateListView();
		}
		
		/// <summary>
		/// Close raises FormClosing and FormClosed, which save the port and the settings.
		/// </summary>
		private void EndBt_Click(object sender, System.EventArgs e)
		{
			Close();		
		}

		/// <summary>
		/// Sends ":E" to the device, waits one second, then sends ":A" and closes the port; nothing
		/// from the ":E" step is read back.
		/// </summary>
		private void MemAllClr_Click(object sender, System.EventArgs e)
		{
			// Open DS-10S Port
			byte[] cmndE = new byte[]{(byte)':', (byte)'E', 0x0D, 0x0A};

			if (!this.DS10Open())
			{
				return;
			}
			

			this.Cursor = Cursors.WaitCursor;

			mPort.Write(cmndE, 0, 4);

			//2004/09/16 Sleep(200) から変更
			Thread.Sleep(1000);

			// データ送信モードから受信モードか、ローカルモードに復帰することを確認(必要を感じない)


			// コマンドＡを送って、自動登録を確認する

			this.CommandA();

			// PORTを閉じる
			mPort.Close();

			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Saving needs at least one received sample; the file name comes from DateTimeToString for
		/// the current time.
		/// </summary>
		private void DataSave_Click(object sender, System.EventArgs e)
		{
			if (DS10Constants.GetRcvDataSize() < 1)
			{
				MessageBox.Show(DS10.Properties.Resources.ErrorMessage3);
				return;
			}

			FileIO fio = new FileIO();
			string strDate = DateTimeToString(System.DateTime.Now);	 // 保存ファイル名を日付にする
			fio.SaveData_DS10M(strDate);
		}

		/// <summary>
		/// Expected file layout: a positive number, the sampling time, the sample count, one
		/// ignored line, seven delimited summary values, another ignored line, then one row per
		/// sample whose fields 1 to 3 become the three pfd rows.
		/// </summary>
		private void DataLoad_Click(object sender, System.EventArgs e)
		{
			//--- Openfile ---
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "Text file(*.txt)|*.txt";
			ofd.FilterIndex = 1;
			ofd.Title = "Please select the file you want to open";
			ofd.RestoreDirectory = true;
			ofd.CheckFileExists = true;
			ofd.CheckPathExists = true;

			// ダイアログボタンの[OK]ボタンがクリックされたとき、選択されたファイルをロードする
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				// The list is rebuilt before the file is read, so earlier values are gone even if
				// the file turns out to be short.
				DataListView.Clear();
				DataListViewInit();

				//---ファイル読み込み処理開始---
				string sLine = string.Empty;
				using (StreamReader sr = new StreamReader(ofd.FileName, Encoding.GetEncoding("utf-8")))
				{
					// Each early return leaves whatever was already parsed, such as SampTime or
					// pfdnum, in place.
					if ((sLine =sr.ReadLine())==null)
						return;

					// Only the sign of the first line is checked; zero or a negative number is
					// rejected with an error message.
					if (int.Parse(sLine) <= 0)
					{
						MessageBox.Show(DS10.Properties.Resources.ErrorMessage4);
						sr.Close();
						return;
					}
					if ((sLine =sr.ReadLine())==null)
						return;

					SampTime = int.Parse(sLine);

					if ((sLine =sr.ReadLine())==null)
						return;
					pfdnum = int.Parse(sLine);

					if ((sLine =sr.ReadLine())==null)
						return;

					if ((sLine =sr.ReadLine())==null)
						return;

					// The line needs at least seven fields; they fill the second column of rows 0
					// to 6 in order.
					string[] stbuff = sLine.Split(DS10Constants.DELIMITER);
					for(int i=0;i<7;i++)
					{
						DataListView.Items[i].SubItems.Add(stbuff[i]);
					}

					if ((sLine =sr.ReadLine())==null)
						return;

					for(int i=0;i<pfdnum;i++ )
					{
						if ((sLine = sr.ReadLine()) == null)
							return;

						if (sLine.Length > 0)
						{
							string[] stbuff2 = sLine.Split(DS10Constants.DELIMITER);
							// Field 0 is not read. double.Parse follows the current culture's
							// decimal separator; values are multiplied by 10 and truncated, so
							// "12.3" and "12.34" both become 123, which DrawProfile scales back to
							// 12.3 for rows 0 and 1.
							pfd[0, i] = (ushort)(double.Parse(stbuff2[1]) * 10);
							pfd[1, i] = (ushort)(double.Parse(stbuff2[2]) * 10);
							pfd[2, i] = (ushort)(double.Parse(stbuff2[3]) * 10);
						} else
						{
							// A blank row stops reading early; rows after it are not loaded.
							break;
						}
					}
					sr.Close();
				}
			}
		}

		/// <summary>
		/// Tries the current port name first and falls back to CommSearch when constructing or
		/// opening that port throws. A port that opens directly is returned without any device
		/// check.
		/// </summary>
		private bool DS10Open()
		{
			try
			{
				mPort = new System.IO.Ports.SerialPort(mPortName, 38400, System.IO.Ports.Parity.None, 8 , System.IO.Ports.StopBits.One);
			}
			catch			
			{			// エラーが起きた場合は検索処理へ
				if (CommSearch())
				{
					return true;
				} else
				{
                    MessageBox.Show(DS10.Properties.Resources.ErrorMessage5);
					return false;
				}
			}

			try		// 2004/09/13 ポート使用中や、ポートが存在しないと、ここでエラー発生
			{
				mPort.Open();

				//---DSRをディセーブル---
				// DSRをディセーブルに制御する。
				if(this.mPort.IsOpen)
				{
					// Both DTR and RTS are held low once the port is open.
					mPort.DtrEnable = mPort.RtsEnable = false;
				}

				return true;
			}
			catch	
			{			// エラーが起きた場合は検索処理へ
				// ポート使用中、ポート無しの場合

				// CommandAを送って、機器判定

				if (CommSearch())
				{
					return true;
				}
			}

			// 自動検索してみて、だめならエラーメッセージ
			MessageBox.Show(DS10.Properties.Resources.ErrorMessage5);
			return false;
		}

		/// <summary>
		/// Scans every port name the system reports, in that order. A port that fails to open is
		/// skipped; an open port counts as the device only when CommandA returns a nonzero sampling
		/// time, otherwise it is closed. The first match stays open in mPort and its name replaces
		/// mPortName.
		/// </summary>
		private bool CommSearch()
		{
			string[] PortName = SerialPort.GetPortNames();

            this.Cursor = Cursors.WaitCursor;
			
			// 以下、ポートを変えて機器のチェック

			foreach (string strPort in PortName)
			{
				//----------------------------------

				mPort = new System.IO.Ports.SerialPort(strPort, 38400, System.IO.Ports.Parity.None, 8 , System.IO.Ports.StopBits.One);

				try
				{
					mPort.Open();
				}
				catch
				{
					continue;
				}

				// This write limit and CommandA's 500 ms reply wait keep a silent port from
				// holding the scan for long.
				mPort.WriteTimeout = 500;

				// ポートがオープンしており、応答時間内(500ms)にデータが返ってきた場合、
				// データを調査する
				if(mPort.IsOpen)
				{
					// CommandAを送り、その戻り文字列で機器かどうかを判定

					if (this.CommandA() == 0)
					{
						mPort.Close();
						continue;
					}
					else
					{
						mPortName = strPort;
						mPort.DtrEnable = mPort.RtsEnable = false;
						this.Cursor = Cursors.Default;
						return true;
					}

				}		// if(mPort.IsOpen)の終わり
			}			// foreach(string strPort in PortName)の終わり

			// 通常使用で、機器が接続されていない場合はここに来るので、エラー表示不要

			this.Cursor = Cursors.Default;
			return false;

		}

		/// <summary>
		/// Polls every 10 ms until at least num bytes are buffered, then reads num bytes into Res
		/// at offset. With to = 1000 it gives up after about one second and returns false, leaving
		/// Res untouched. The open check uses the mPort field while the read uses sp; every call
		/// here passes mPort.
		/// </summary>
		private bool CommRead(System.IO.Ports.SerialPort sp, ref byte[] Res, int offset, int num, int to)
		{
			if (!mPort.IsOpen)
			{
				return false;
			}

			System.DateTime ct = System.DateTime.Now;

			while(sp.BytesToRead < num)
			{
				if (((System.DateTime.Now - ct).TotalMilliseconds) > to)
				{
					return false;
				}
				Thread.Sleep(10);
			}
			sp.Read(Res, offset, num);
			return true;
		}

		/// <summary>
		/// Builds a stamp with no separators: for ja-JP the order is four-digit year, month, day, a
		/// space, then hour, minute, second; for any other culture it is month, day, four-digit
		/// year, then the same time part.
		/// </summary>
		public string DateTimeToString(System.DateTime dt)
		{
			string strDate;

			if(CultureInfo.CurrentCulture.Name == "ja-JP")
			{
				strDate = string.Format("{0:d4}{1:d2}{2:d2} {3:d2}{4:d2}{5:d2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
			}
			else
			{
				strDate = string.Format("{0:d2}{1:d2}{2:d4} {3:d2}{4:d2}{5:d2}", dt.Month, dt.Day, dt.Year, dt.Hour, dt.Minute, dt.Second);
			}
			return strDate;
		}


		/// <summary>
		/// Sends ":A-HH-mm" plus CR LF carrying the current hour and minute, so 14:05 gives
		/// ":A-14-05", then waits up to 500 ms for 9 reply bytes. Returns 0 when the write throws
		/// or no reply arrives; otherwise returns the parsed sampling time, which is also stored in
		/// SampTime and through SetSamplingTime.
		/// </summary>
		private int CommandA()
		{

			System.DateTime dt = System.DateTime.Now;
			string tmstr = dt.ToString("HHmm");
	
			// CommandAを送って、自動登録を確認する
			byte[] Res = new byte[10];
			byte[] cmndA = new byte[] {(byte)':', (byte)'A', 0x2D, 0x30, 0x30, 0x2D, 0x30, 0x30, 0x0D, 0x0A};
			// Digits of the current time replace the '0' placeholders at indexes 3, 4, 6 and 7;
			// the '-' bytes at 2 and 5 stay.
			cmndA [3] = (byte)tmstr[0];
			cmndA [4] = (byte)tmstr[1];
			cmndA [6] = (byte)tmstr[2];
			cmndA [7] = (byte)tmstr[3];

			try 
			{
				mPort.Write(cmndA, 0, 10);
			}
			catch
			{
				return 0;
			}

			if (this.CommRead( mPort, ref Res, 0, 9, 500 ) == false)
			{
				return 0;
			}
			// Byte 9 is set to zero and each byte becomes one char, so the substring taken below
			// spans reply characters 4 to 8 plus this zero at index 9.
			Res[9] = 0;
			char[] buff = new char[10];
			Res.CopyTo(buff, 0);

			string line = new string(buff);

			SampTime = DS10Constants.getStringToInt(line.Substring(4, 6));
            
            DS10Constants.SetSamplingTime(SampTime);

			return SampTime;
			// エラー表示しないで駄目なら0を返して、通常のDS10Openの自動通信処理へ移行
		}

		/// <summary>
		/// Chart styling: a dark background, a fixed inner plot area, white axis lines and labels
		/// with gray major and dotted minor grids, and three series (green line, cyan line, red
		/// step line) matching the three rows DrawProfile plots.
		/// </summary>
		private void initProf()
		{
			// グラフ初期化
			Prof.BackColor = Color.DarkSlateGray;
			Prof.ChartAreas[0].BackColor = Color.Transparent;

			Prof.ChartAreas[0].InnerPlotPosition.Auto = false;
			Prof.ChartAreas[0].InnerPlotPosition.Width = 100.0F;
			Prof.ChartAreas[0].InnerPlotPosition.Height = 90.0F;
			Prof.ChartAreas[0].InnerPlotPosition.X = 8.0F;
			Prof.ChartAreas[0].InnerPlotPosition.Y = 4.0F;

			// Actionデリゲートを宣言
			Action<System.Windows.Forms.DataVisualization.Charting.Axis> GraphAxisColor = axisInfo =>
			{
				axisInfo.LabelAutoFitMinFontSize = 8;
				axisInfo.LabelAutoFitMaxFontSize = 8;
				axisInfo.LabelStyle.ForeColor = Color.White;
				axisInfo.TitleForeColor = Color.White;
				// メモリの色を指定
				axisInfo.MajorGrid.Enabled = true;
				axisInfo.MajorGrid.LineColor = Color.Gray;
				// メモリの色を指定
				axisInfo.MajorTickMark.LineColor = Color.White;
				// 補助線を表示するとメジャーメモリ間にグリッドが表示される
				axisInfo.MinorGrid.Enabled = true;
				axisInfo.MinorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
				axisInfo.MinorGrid.LineColor = Color.Gray;
			};
			// グラフ枠線色
			Prof.ChartAreas[0].AxisX.LineColor = Color.White;
			Prof.ChartAreas[0].AxisY.LineColor = Color.White;

			GraphAxisColor(Prof.ChartAreas[0].AxisY);
			GraphAxisColor(Prof.ChartAreas[0].AxisX);

			// グリッド線の設定
			Prof.ChartAreas[0].AxisX.MinorGrid.Interval = 10;
			Prof.ChartAreas[0].AxisX.MinorGrid.Enabled = true;
		
			// グラフ軸設定
			Prof.ChartAreas[0].AxisY.Minimum = 0;
			Prof.ChartAreas[0].AxisY.Maximum = 35;

			Prof.ChartAreas[0].AxisX.Interval = 60;
			Prof.ChartAreas[0].AxisY.Interval = 50;
			
			// ---- add 2009/04/27 秒表示対応バグ修正 >> ---
			Prof.AntiAliasing = System.Windows.Forms.DataVisualization.Charting.AntiAliasingStyles.None;
			// ---- add 2009/04/27 秒表示対応 << ---
			
			// Series[0] プロットデータ描画設定
			System.Windows.Forms.DataVisualization.Charting.Series sr0 = new System.Windows.Forms.DataVisualization.Charting.Series();
			sr0.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			sr0.Color = System.Drawing.ColorTranslator.FromHtml("#00FF00");
			sr0.IsVisibleInLegend = false;
			sr0.IsValueShownAsLabel = false;

			System.Windows.Forms.DataVisualization.Charting.Series sr1 = new System.Windows.Forms.DataVisualization.Charting.Series();
			sr1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			sr1.Color = System.Drawing.ColorTranslator.FromHtml("#00FFFF");
			sr1.IsVisibleInLegend = false;
			sr1.IsValueShownAsLabel = false;


			System.Windows.Forms.DataVisualization.Charting.Series sr2 = new System.Windows.Forms.DataVisualization.Charting.Series();
			sr2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StepLine;
			sr2.Color = System.Drawing.ColorTranslator.FromHtml("#FF0000");	// 赤
			sr2.IsVisibleInLegend = false;
			sr2.IsValueShownAsLabel = false;


	
			Prof.Series.Clear();
			Prof.Series.Add(sr0);
			Prof.Series.Add(sr1);
			Prof.Series.Add(sr2);

			// These limits replace the earlier Y range of 0 to 35, so the axes start at 0 to 300
			// by 0 to 350 until DrawProfile rescales them.
			Prof.ChartAreas[0].AxisX.Minimum = 0;
			Prof.ChartAreas[0].AxisX.Maximum = 300;

			Prof.ChartAreas[0].AxisY.Minimum = 0;
			Prof.ChartAreas[0].AxisY.Maximum = 350;

			// Series 0 starts with a single point at 0; DrawProfile clears it.
			Prof.Series[0].Points.Add(new double[] {0});
		}

		// add 2004/09/05 測定波形表示を最大にする >>
		private void DrawProfile()
		{
			// All three series are cleared and refilled from pfd, so the chart shows only the
			// current pfdnum samples.
			Prof.Series[0].Points.Clear();
			Prof.Series[1].Points.Clear();
			Prof.Series[2].Points.Clear();

			double yMax = 0;

			// Sample i is plotted at i * SampTime / 1000, so SampTime 100 spaces points 0.1 apart.
			// Rows 0 and 1 are scaled by 0.1 and set the Y range; row 2 is plotted raw and does
			// not affect yMax.
			for(int i=0; i<pfdnum; i++)
			{
				// 小数点スケールは暫定
                Prof.Series[0].Points.AddXY(i * SampTime / 1000.0, pfd[0, i] * 0.1);
				Prof.Series[1].Points.AddXY(i * SampTime / 1000.0, pfd[1, i] * 0.1);
				
				Prof.Series[2].Points.AddXY(i * SampTime / 1000.0, pfd[2, i]);

				// 最大値取得
				if(yMax < (pfd[0, i] * 0.1))
				{
					yMax = pfd[0, i] * 0.1;
				}
				if(yMax < (pfd[1, i] * 0.1))
				{
					yMax = pfd[1, i] * 0.1;
				}
			}

			// 最長1分単位で区切る
			// プロットデータ数を元に軸を決定する add20090506

			int mlen = pfdnum/(1000 / SampTime);
			// X ends at a whole multiple of 60 above the data, at least 60. With SampTime 100 and
			// 900 samples, 1000 / 100 = 10, mlen = 90, so the maximum is 90 / 60 * 60 + 60 = 120.
			if(mlen < 60)
			{
				Prof.ChartAreas[0].AxisX.Maximum = 60;
			} else
			{
				Prof.ChartAreas[0].AxisX.Maximum = mlen/60 * 60 + 60;
			}

			// Y ends at the next multiple of 50 above yMax, at least 50: yMax 123.4 gives (2 + 1)
			// * 50 = 150, and an exact 100 also gives 150.
			if((yMax / 50.0) < 1.0)
			{
				Prof.ChartAreas[0].AxisY.Maximum = 50;
			} else
			{
				Prof.ChartAreas[0].AxisY.Maximum = ((int)(yMax / 50.0) + 1) * 50;
			}
		}
		// add 2004/09/05 測定波形表示を最大にする <<

		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			// 最小サイズ制限
			if(this.Width < DS10Constants.VIEW_SIZE_X)
				return;
			if(this.Height < DS10Constants.VIEW_SIZE_Y)
				return;

			// Below the minimum size, the early returns above leave the chart and tab control at
			// their last size. Otherwise the chart is stretched as in MainForm_Load and the tab
			// control is resized to the form's new size.
			Prof.Width = this.Width - Prof.Left - MarginRB.Width;
			Prof.Height = this.Height - Prof.Top - MarginRB.Height;
			
			ReSizeMainForm(this.Width, this.Height);	// add 2004/09/07
		}
		
		/// <summary>
		/// Picks one of four Print methods from two settings: whether all judgements are printed
		/// and whether a preview is shown first.
		/// </summary>
		private void buDataPrint_Click(object sender, System.EventArgs e)
		{
            Print pt = new Print();
            if (DS10Constants.IS_PRINT_ALL_JUDGE)
            {
                if (DS10Constants.IsPrintPreview())
                {
                    pt.DataPrintPreView_AllJudge();
                }
                else
                {
                    pt.DataPrint_AllJudge();
                }
            }
            else
            {
                if (DS10Constants.IsPrintPreview())
                {
                    pt.DataPrintPreView();
                }
                else
                {
                    pt.DataPrint();
                }
            }
		}

		private void doc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// 印刷（プレビュー）
			
			int top = 100;		// 上端位置
			int head = top + 50;	// 項目表頭部
			int left = 100;		// 左位置

			int item = 280; 	// 項目幅
			int width = 540;	// 項目＋表示幅

			int height = 30;	// 項目高さ

			// フォント
			Font font = new Font(SystemFonts.DefaultFont.Name, 15, System.Drawing.FontStyle.Bold);
			Font fontBigB = new Font(SystemFonts.DefaultFont.Name, 25, System.Drawing.FontStyle.Bold);

			e.Graphics.DrawString("DS-10", fontBigB, Brushes.Black, left+3, top + 10);

			System.Drawing.Bitmap image2 = new Bitmap(DS10.Properties.Resources.IxmetorLogo);

			e.Graphics.DrawImage(image2, left+400, top, 150, 50);
		
			// 項目マス作成
			for(int i=0; i<9; i++)
			{
				e.Graphics.DrawLine(Pens.Black, new Point(left, head+height*i), new Point(left+width, head+height*i));
			}

			e.Graphics.DrawLine(Pens.Black, new Point(left, head), new Point(left, head+height*8));
			e.Graphics.DrawLine(Pens.Black, new Point(left+item, head), new Point(left+item, head+height*8));
			e.Graphics.DrawLine(Pens.Black, new Point(left+width, head), new Point(left+width, head+height*8));

			//---判定値リストボックスの項目データの出力---
			e.Graphics.DrawString(DS10.Properties.Resources.ItemT, font, Brushes.Black, left+3, head+5);
			e.Graphics.DrawString(DS10.Properties.Resources.Item1, font, Brushes.Black, left+3, head+height+5);
			e.Graphics.DrawString(DS10.Properties.Resources.Item2, font, Brushes.Black, left+3, head+height*2+5);
			e.Graphics.DrawString(DS10.Properties.Resources.Item3, font, Brushes.Black, left+3, head+height*3+5);
			e.Graphics.DrawString(DS10.Properties.Resources.Item4, font, Brushes.Black, left+3, head+height*4+5);
			e.Graphics.DrawString(DS10.Properties.Resources.Item5, font, Brushes.Black, left+3, head+height*5+5);
			e.Graphics.DrawString(DS10.Properties.Resources.Item6, font, Brushes.Black, left+3, head+height*6+5);
			e.Graphics.DrawString(DS10.Properties.Resources.Item7, font, Brushes.Black, left+3, head+height*7+5);

			//---判定値リストボックスの項目計算データの出力---
			e.Graphics.DrawString(System.DateTime.Now.ToString(), font , Brushes.Black, left+item+3, head+5);
			e.Graphics.DrawString(DataListView.Items[0].SubItems[1].Text.ToString(), font, Brushes.Black, left+item+3, head+height+5);

			e.Graphics.DrawString(DataListView.Items[1].SubItems[1].Text.ToString() + DS10.Properties.Resources.UnitDeg, font, Brushes.Black, left+item+3, head+height*2+5);
			e.Graphics.DrawString(DataListView.Items[2].SubItems[1].Text.ToString() + DS10.Properties.Resources.UnitDeg, font, Brushes.Black, left+item+3, head+height*3+5);
			e.Graphics.DrawString(DataListView.Items[3].SubItems[1].Text.ToString() + DS10.Properties.Resources.UnitDeg, font, Brushes.Black, left+item+3, head+height*4+5);
            e.Graphics.DrawString(DataListView.Items[4].SubItems[1].Text.ToString() + DS10.Properties.Resources.UnitSec, font, Brushes.Black, left + item + 3, head + height * 5 + 5);
            e.Graphics.DrawString(DataListView.Items[5].SubItems[1].Text.ToString() + DS10.Properties.Resources.UnitSec, font, Brushes.Black, left + item + 3, head + height * 6 + 5);
            e.Graphics.DrawString(DataListView.Items[6].SubItems[1].Text.ToString() + DS10.Properties.Resources.UnitSec, font, Brushes.Black, left + item + 3, head + height * 7 + 5);
		}


		/// <summary>
		/// Page handler for the form-capture print; memoryImage must hold a capture when it runs.
		/// The capture is drawn at the printable width minus 80 units on each side, its height
		/// scaled by that width over the page width: page width 850 and image height 600 give 690
		/// by 487.
		/// </summary>
		private void FormPrint(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// 印刷（プレビュー）
			
			int top = 50;		// 上端位置


			int head = top + 50;	// 項目表頭部
			int left = 80;		// 左位置

			// フォント
			Font fontBig = new Font(SystemFonts.DefaultFont.Name, 25, System.Drawing.FontStyle.Bold);

			e.Graphics.DrawString("DS-10S", fontBig, Brushes.Black, left+3, top + 10);

			System.Drawing.Bitmap logo = DS10.Properties.Resources.IxmetorLogo;
			System.Drawing.Bitmap image2 = new Bitmap(logo);

			// The logo is right-aligned: 150 wide, ending 80 units from the page's right edge.
			e.Graphics.DrawImage(image2, e.Graphics.VisibleClipBounds.Width - left - 150, top, 150, 50);

			// 日付表示
			Font fontdate = new Font(SystemFonts.DefaultFont.Name, 15, System.Drawing.FontStyle.Bold);
			e.Graphics.DrawString(System.DateTime.Now.ToString(), fontdate, Brushes.Black, left + 140 + 3, top + 20);


			int dspWidth = (int)(e.Graphics.VisibleClipBounds.Width - left * 2);
			int dspHeight = (int)(((double)dspWidth / e.Graphics.VisibleClipBounds.Width) * memoryImage.Size.Height);
			e.Graphics.DrawImage(memoryImage, left, head, dspWidth, dspHeight);
			fontBig.Dispose();
			fontdate.Dispose();
			image2.Dispose();
			logo.Dispose();
		}


		// Win32APIを使ってコントロールのスクリーン画像を取得する
		public Bitmap CaptureControl(System.Windows.Forms.Control ctrl)
		{
			Graphics g, mg;

			Bitmap bmp;
			IntPtr hdc, hmemdc;

			// Copies what is currently drawn in the control's client area into a new bitmap of the
			// same size; the caller owns and disposes the returned bitmap, as buFormPrint_Click
			// and DataPrintPreView do.
			g = ctrl.CreateGraphics();

			bmp = new Bitmap(ctrl.ClientRectangle.Width,
				ctrl.ClientRectangle.Height, g);

			mg = Graphics.FromImage(bmp);

			// HDC取得
			hdc = g.GetHdc();
			// Each HDC obtained here locks its Graphics until released, so both are released below
			// before the Graphics objects are disposed.
			hmemdc = mg.GetHdc();

			// ビットブロック転送。画面に描かれている図形をコピーする
			BitBlt(hmemdc, 0, 0, bmp.Width, bmp.Height, hdc, 0, 0, SRCCOPY);

			// リソースの解
			g.ReleaseHdc(hdc);
			mg.ReleaseHdc(hmemdc);

			mg.Dispose();

			g.Dispose();

			return bmp;
		}
		/// <summary>
		/// Declares the GDI block-transfer function; CaptureControl ignores its bool result.
		/// </summary>
		[DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest,
			int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);


		// add 2004/09/18 >>		
		private void TEST()
		{
			// Builds a synthetic buffer for the end-marker scan: the marker sits in the last two
			// bytes of the first 0x20000, so the scan reaches it at bbp = 0x1FFFE.
			byte[] Res = new byte[0x40000];

			// add 2004/09/17 >>
			Res[0x020000 - 2] = 255;		// 配列境界チェック監視用
			Res[0x020000 - 1] = 255;
			// add 2004/09/17 <<

			ushort[,] prf = DS10Constants.GetRcvBuff_PF();
			short bad2 = 0;
			for (int bbp=0; bbp < 0x20000; bbp += 2)
			{
				if ((Res[bbp + 0] == 0xFF) && (Res[bbp + 1] == 0xFF))
				{
					Res[bbp + 0] = 0;
					Res[bbp + 1] = 0;

					// Here records are 8 bytes across four rows of the GetRcvBuff_PF buffer. The
					// bound check stops at bp = 32768, where bp * 8 reaches 0x40000; the 512000
					// test never triggers first.
					for ( int bp = 0; bp < bbp / 2; bp ++) 
					{
						if (bp * 8 >= 0x040000 || bp * 8 >= 512000)
						{
							break;
						}
						prf[0, bp] = BitConverter.ToUInt16( Res, bp * 8 );
						prf[1, bp] = BitConverter.ToUInt16( Res, bp * 8 + 2 );
						prf[2, bp] = BitConverter.ToUInt16( Res, bp * 8 + 4 );
						prf[3, bp] = BitConverter.ToUInt16( Res, bp * 8 + 6 );
					}
					// With the marker at bbp = 131070 this gives 131070 / 2 / 3 + 1 = 21846.
					pfdnum = bbp / 2 / 3 + 1;

					break;

				}

				bad2++;
				Res[bbp + 0] = (byte)(bad2 & 0x00F0);
				Res[bbp + 0] = (byte)(bad2 & 0x000F);

			}
		
			DS10Constants.SetRcvDataSize( pfdnum );
		}

		// add 2004/09/18 <<

		#region ルーチン

		public void DataReceive(object sender , System.EventArgs e)
		{
			// These public handlers forward to the button handlers, so the same actions can be
			// started while SetCtrl(false) keeps the designer buttons hidden.
			this.DataReceptionBt_Click(sender ,e );
		}

		public void AppEnd(object sender , System.EventArgs e)
		{
			this.EndBt_Click(sender ,e );
		}
		
		public void MemoryUnitDataClear(object sender , System.EventArgs e)
		{
			this.MemAllClr_Click(sender ,e );
		}

		public void MeasureDataSave(object sender , System.EventArgs e)
		{
			this.DataSave_Click(sender ,e );
		}

		public void MeasureDataLoad(object sender , System.EventArgs e)
		{
			this.DataLoad_Click(sender ,e );
		}

		public void DataPrint(object sender , System.EventArgs e)
		{
			this.buDataPrint_Click(sender ,e );
		}

		/// <summary>
		/// This FormPrint overload takes EventArgs and starts printing; the overload taking
		/// PrintPageEventArgs draws the page, and the PrintPage handler binds to that one by its
		/// signature.
		/// </summary>
		public void FormPrint(object sender , System.EventArgs e)
		{
			this.buFormPrint_Click(sender , e );
		}

		private void SetCtrl(bool bDisp)
		{
			// Covers all seven designer buttons and the list view; MakeUserCtrl passes false so
			// that only the tab control is visible.
			System.Windows.Forms.Button[] bt = new Button[]{DataReceptionBt, EndBt, MemAllClr, DataSave, DataLoad, buDataPrint, buFormPrint}; 

			int num = bt.Length;
			for(int i=0; i<num; i++)
			{
				bt[i].Visible = bDisp;
			}

			DataListView.Visible = bDisp;
		}

		public int Get_pfdnum()
		{
			return pfdnum;
		}

		/// <summary>
		/// Returns the array itself, so callers share it with DataLoad and DrawProfile and their
		/// changes show up here.
		/// </summary>
		public ushort[,] Get_pfd()
		{
			return pfd;
		}

		public int Get_SampTime()
		{
			return SampTime;
		}

		public int GetTabCtrlWidth(){return mCtrl.Width;}

		/******************/
		//多言語関係設定
		/******************/
		//---言語変更(OS_LANG=0->regional.en 、OS_LANG=1->regional.jp)---
		public void ChangeLang(int nLang)
		{
			// OS_LANG_JP maps to ja-JP, OS_LANG_CH to zh-CN and any other value to en-US. Both
			// cultures are set on the current thread only: CurrentCulture drives formatting and
			// DateTimeToString's check, and CurrentUICulture picks the resources.
			if(nLang==DS10Constants.OS_LANG_JP)
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ja-JP" );
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ja-JP" );
			}else if(nLang==DS10Constants.OS_LANG_CH)
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN" );
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN" );
			}else
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US" );
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US" );
			}
		}

		/// <summary>
		/// ユーザコントロールのサイズに合わせて描画領域調整
		/// </summary>
		/// <param name="uHeight">ユーザコントロールの高さ</param>
		private void ReSizeMainForm(int uWidth, int uHeight)
		{
			mCtrl.ReSizeMainForm(uWidth, uHeight);	// ユーザコントロールのサイズ設定
		}

		private void SetFirstLang()
		{
			// Only a value above 2 is replaced, using the culture in effect before ChangeLang
			// runs; values 0 to 2 are kept as they are.
			if(DS10Constants.OS_LANG > 2)
			{
				if("ja-JP" == System.Globalization.CultureInfo.CurrentCulture.Name)
				{
					DS10Constants.OS_LANG = DS10Constants.OS_LANG_JP;
				}else
					if("zh-CN" == System.Globalization.CultureInfo.CurrentCulture.Name)
				{
					DS10Constants.OS_LANG = DS10Constants.OS_LANG_CH;
				}else
				{
					DS10Constants.OS_LANG = DS10Constants.OS_LANG_US;
				}
			}
		}

		private bool ReceiveCommData(string line)
		{
			// Parses the fixed-width summary line: three-character fields start at offsets 12, 16,
			// 20, 24, 28 and 32. Slot 0 is always "0" and slots 1 to 3 keep the raw text; slots 4
			// to 6 are converted by getStringToInt, multiplied by 0.1 and shown with one decimal,
			// so a converted 123 becomes 12.3 with the current culture's separator.
			if (line.Length != DS10Constants.COMM_ONE_LINE_SIZE)
			{
				return false;
			}

			string[] buff = new string[AnalyzeDataItem.LIST_ITEM_NO];

			buff[0] = ("0");

			int num1 = DS10Constants.getStringToInt(line.Substring(12, 3).ToString());
			buff[1] = (line.Substring(12, 3));

			buff[2] = (line.Substring(16, 3));	// 右振幅

			buff[3] = (line.Substring(20, 3));	// ラビングトルク

			int num4 = DS10Constants.getStringToInt(line.Substring(24, 3).ToString()); // Outer ABS A/B比率
			buff[4] = (string.Format("{0:f1}", num4 * 0.1));

			int num5 = DS10Constants.getStringToInt(line.Substring(28, 3).ToString()); // Inner ABS A/B比率
			buff[5] = (string.Format("{0:f1}", num5 * 0.1));

			int num6 = DS10Constants.getStringToInt(line.Substring(32, 3).ToString());
			buff[6] = (string.Format("{0:f1}", num6 * 0.1));

			// The seven values are stored as row 0 of the analyze data item; the tab control's
			// list is refreshed separately through UpDateListView.
			AnalyzeDataItem rowitem = DS10Constants.GetAnalyzeDataItem();
			rowitem.setItem(0, buff);
			return true;
		}

		private void UpDateListView()
		{
			// mCtrl is null only before MakeUserCtrl creates it; after that the refresh is
			// forwarded.
			if (mCtrl != null)
			{
				mCtrl.UpDateListView();
			}
		}

		private void buFormPrint_Click(object sender, System.EventArgs e)
		{

			// With preview enabled the whole job goes to DataPrintPreView, which makes its own
			// data check.
			if (DS10Constants.IsPrintPreview())
			{
				this.DataPrintPreView();
				return;
			}

			if (DS10Constants.GetRcvDataSize() < 1)
			{
                System.Windows.Forms.MessageBox.Show(DS10.Properties.Resources.ErrorMessage2, DS10.Properties.Resources.ErrorMessage1, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
			}

			// The form is captured before any dialog opens, so the print dialog is not over the
			// form when its pixels are copied.
			memoryImage = this.CaptureControl(this);

			//プリンターを開く
			PrintDocument doc = new PrintDocument();
			

			
			doc.PrintPage += new PrintPageEventHandler(this.FormPrint);
			

			//印刷ダイアログを表示し、印刷開始
			PrintDialog pd = new PrintDialog();
			pd.Document = doc;
			if(pd.ShowDialog() == DialogResult.OK)
			{
				doc.Print();
			}
			
			// Print draws its pages before returning, so memoryImage can be disposed right after;
			// if the dialog is cancelled it is disposed unused.
			memoryImage.Dispose();
		}

		public  void DataPrintPreView()
		{
			if (DS10Constants.GetRcvDataSize() < 1)
			{
				System.Windows.Forms.MessageBox.Show(DS10.Properties.Resources.ErrorMessage2, DS10.Properties.Resources.ErrorMessage1, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
			}

			// プロットデータの画像を取得取得
			memoryImage = this.CaptureControl(this);

			//プリンターを開く
			PrintDocument doc = new PrintDocument();
			
			// 印刷内容を描画するメソッドを登録
			doc.PrintPage += new PrintPageEventHandler(this.FormPrint);

			//印刷ダイアログを表示し、印刷開始
			PrintPreviewDialog pd = new PrintPreviewDialog();
			
			// The preview renders through FormPrint while the dialog is open, so memoryImage is
			// disposed only after ShowDialog returns.
			pd.WindowState = FormWindowState.Maximized;
			pd.Document = doc;
            
			if(pd.ShowDialog() == DialogResult.OK)
			{
				doc.Print();
			}

			memoryImage.Dispose();
		}

		// add 2004/09/17 <<
		#endregion

        #region DS10
        public void SetPortNum(string sNum)
        {
            // Stores the argument as given; unlike MainForm_Load, no "COM" prefix is added here.
            mPortName = sNum;
        }

        // ---- add 2009/04/14 ------
        private void InitComDS10()
        {
            mCom = new ComDS10(this);
        }

        /// <summary>
        /// Always takes the threaded path and returns true; the outcome is reported later through
        /// startCom_Thread_End.
        /// </summary>
        private bool startCom()
        {
            // thread通信
            startCom_Thread();

            return true;
        }

        // 手動：スレッド未実装
        private bool startCom_Manual()
        {
            // Builds the port name from the stored number, falling back to "COM1" below 1, so 0
            // gives COM1 and 4 gives COM4. DS10Open may change sPort by reference, and the updated
            // name is passed on to DataReception_PF2.
            Cursor.Current = Cursors.WaitCursor;

            // シリアルポートを保存
            string sPort = "COM" + DS10Constants.GetCommNum();
            if (DS10Constants.GetCommNum() < 1)
            {
                sPort = "COM1";
            }

            // シリアル通信接続
            if (!mCom.DS10Open(ref sPort))
            {
                Cursor.Current = Cursors.Default;
                return false;
            }
            if (!mCom.DataReception_PF2(sPort))
            {
                Cursor.Current = Cursors.Default;
                return false;
            }

            UpDateListView();

            Cursor.Current = Cursors.Default;
            return true;
        }

        private void startCom_Thread()
        {
            if (mProgressForm == null)
            {
                mProgressForm = new Form_CommProgress();
            }

            // The progress window is centred over this form before it is shown as an owned,
            // non-modal window, and the transfer then starts on the current mPortName.
            DisplayFormInCenter(mProgressForm);
            mProgressForm.Show(this);

            // シリアルポートを保存
            string sPort = mPortName;

            mCom.StartCommunication(sPort);
        }

        // 通信スレッド終了時に呼ぶ：通信終了後にプログレスフォームを閉じる
        public void startCom_Thread_End(bool bOK)
        {
            // 進捗ゲージ閉じる
            if (mProgressForm != null)
            {
                // Close disposes a window shown with Show, so the reference is cleared and
                // startCom_Thread creates a new one next time.
                mProgressForm.Close();
                mProgressForm = null;
            }

            // The list is refreshed only after a successful transfer.
            if (bOK)
            {
                UpDateListView();
            }
        }

        // ウィンドウの中央に配置/親フォームでPosition決めてあるよ
        private void DisplayFormInCenter(Form_CommProgress form)
        {
            // With this form at left 100 and 1000 wide and a 300-wide progress window, the left
            // edge is 100 + (1000 - 300) / 2 = 450.
            form.StartPosition = FormStartPosition.Manual;
            form.Left = this.Left + (this.Width - form.Width) / 2;
            form.Top = this.Top + (this.Height - form.Height) / 2;
        }
        #endregion

        #region EachGraph

        private void InitEachGraph()
        {
            mEachGraph = new EachGraph();
        }

        /// <summary>
        /// Does nothing without received samples. Row 2 pulses go to EachGraph slot 0 and row 3
        /// pulses to slot 1, both from the GetRcvBuff_PF buffer; comparing each sample with the
        /// next means the last sample is never a start or an end.
        /// </summary>
        public void SetEachGraph()
        {
            // 測定値なし
            int num = DS10Constants.GetRcvDataSize();
            if (num < 1)
            {
                return;
            }

            DS10Constants.GetPodNo_Index();
            // 最大：800列分 3行
            ushort[,] dat = DS10Constants.GetRcvBuff_PF();
            int ii = 0;
            int jj = 0;
            int kk = 0;

            mEachGraph.Clear();
            // A rise in a row marks a start and the next fall records the segment with the start
            // and end index, after which both are reset to 0. For row 2 values 0,0,5,5,0 this
            // calls Set(0, 1, 3). A fall with no prior rise records start 0. Row 2 keeps its start
            // in ii and row 3 in kk, so pulses of the two rows that overlap keep their own starts.
            for (int i = 0; i < num - 1; i++)
            {
                // データのスタート・ストップ位置を判断し
                if (dat[2, i] < dat[2, i + 1])	// ベース線から増加
                {
                    ii = i;
                }
                else if (dat[2, i] > dat[2, i + 1])		// ベース線に減少
                {
                    jj = i;
                    // クラス格納
                    mEachGraph.Set(0, ii, jj);
                    ii = 0;
                    jj = 0;
                }

                if (dat[3, i] < dat[3, i + 1])	// ベース線から増加
                {
                    kk = i;
                }
                else if (dat[3, i] > dat[3, i + 1])		// ベース線に減少
                {
                    jj = i;
                    // クラス格納
                    mEachGraph.Set(1, kk, jj);
                    kk = 0;
                    jj = 0;
                }
            }
        }

        // スタート終了位置
        public int GetEachGraphStartIndex()
        {
            // The slot to read is chosen by GetPodNo_Index, so the start and end getters both
            // follow the same current selection.
            int ind = DS10Constants.GetPodNo_Index();
            return mEachGraph.GetStartIndex(ind);
        }
        public int GetEachGraphEndIndex()
        {
            int ind = DS10Constants.GetPodNo_Index();
            return mEachGraph.GetEndIndex(ind);
        }

        // 取得
        public EachGraph GetEachGraph()
        {
            return mEachGraph;
        }
        #endregion
    }
}
