/*
 * Shows a waiting dialog that polls once per second for a USB device ID and reports whether it was
 * found. Each timer tick advances a wrapping progress bar and calls CheckUSBDriver. On a hit the
 * timer stops, the second message shows for two seconds, and IsCancel becomes false before the
 * window closes. Cancel, or closing the window any other way, leaves IsCancel true, so the caller
 * reads it after the dialog ends.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System;

namespace SynoRa
{
    /// <summary>
    /// Window_CheckUSB.xaml の相互作用ロジック
    /// </summary>
    public partial class CheckUSB : Window
    {
        public bool IsCancel
        {
            get; set;
        }
        private int mTimerCount;
        Ixmetor_Setup mSetUp;
        int mLangID;

        // USBドライバ確認用IDの文字列
        private const string MACHINE_ID            = "USB\\VID_0D20&PID_0100";
        private const string MACHINE_ID_REMOVE1_VISTA = "USB\\VID_0D20&PID_0100&REV_0100";

        DispatcherTimer _timer;

        // ---------------------------------------------------------
        public CheckUSB(Ixmetor_Setup setUp, int langID)
        {
            mSetUp = setUp;
            mLangID = langID;
            InitializeComponent();
            // Starts true so that any close without a detected device, including the title-bar
            // button, reads as cancelled.
            IsCancel = true;
            mTimerCount = 0;
            SetupTimer();
            this.Title = mSetUp.TITLE[mLangID];

            string msg1 = MainWindow.GetMsgStr(mSetUp.MSG1[mLangID]);
            MsgLabel.Content = msg1;
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            _timer.Stop();
            System.Threading.Thread.Sleep(200);
            IsCancel = true;
            Close();
        }

        // -------------------------------------------------------------------
        private void MyTimerMethod(object sender, EventArgs e)
        {
            mTimerCount++;
            // Wraps the bar: with Minimum 0 and Maximum 10, the tenth tick sets the count back to
            // 0 instead of showing 10.
            if (mTimerCount >= (int)CountProgress.Maximum)
            {
                mTimerCount = (int)CountProgress.Minimum;
            }
            CountProgress.Value = mTimerCount;

            if (CheckUSBDriver() == true)
            {
                _timer.Stop();
                MsgLabel.Content = mSetUp.MSG2[mLangID];
                // Pumps the dispatcher so the new label is drawn before the blocking Sleep freezes
                // the UI thread.
                DoEvents();
                System.Threading.Thread.Sleep(2000);
                IsCancel = false;
                Close();
            }
        }

        // ----------------------------------------------
        private void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherOperationCallback cb = new DispatcherOperationCallback(ExitFrames);
            // The background-priority callback runs only after higher-priority work such as
            // rendering, then ends the nested frame that PushFrame is running.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, cb, frame);
            Dispatcher.PushFrame(frame);
        }

        // ----------------------------------------------
        private object ExitFrames(object obj)
        {
            // フレームを中止する
            ((DispatcherFrame)obj).Continue = false;
            return null;
        }

        /*--------------------------------------------------*/
        private bool CheckUSBDriver()
        {
            return MainWindow.deviceIDCheck(MACHINE_ID);
        }

        // ---------------------------------------------------
        private void SetupTimer()
        {
            _timer = new DispatcherTimer();

            // 1秒間隔で設定する
            _timer.Interval = new TimeSpan(0, 0, 1);

            _timer.Tick += new EventHandler(MyTimerMethod);

            // Timer: Start
            _timer.Start();

            /// 終了時に Timer を停止する
            this.Closing += new System.ComponentModel.CancelEventHandler(StopTimer);
        }

        // ---------------------------------------------------
        private void StopTimer(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close path, including after OnCancelClick or a detection has already
            // stopped the timer.
            _timer.Stop();
        }
    }
}
