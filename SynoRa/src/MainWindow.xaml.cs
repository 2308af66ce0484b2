using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace SynoRa
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        Ixmetor_Setup mSetUp;
        int mLangID;
        // Folder of the program, without a trailing separator; every file name in mSetUp is
        // relative to it.
        string mAppDir;

        // pnputil: 0 = done, 3010 = done and a restart is needed
        private const int ERROR_SUCCESS = 0;
        private const int ERROR_SUCCESS_REBOOT_REQUIRED = 3010;

        // ---------------------------------------------------------------
        public MainWindow()
        {
            InitializeComponent();

            mSetUp = new Ixmetor_Setup().Read();
            if (mSetUp == null)
            {
                // No readable SynoRa.xml: write the defaults beside the program and use them.
                mSetUp = new Ixmetor_Setup();
                mSetUp.Write();
            }
            mLangID = GetLangNum();
            mAppDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            this.Title = mSetUp.WND_TITLE[mLangID];

            string logo = Path.Combine(mAppDir, mSetUp.IMG, mSetUp.BMP);
            if (File.Exists(logo))
            {
                LogoImage.Source = new BitmapImage(new Uri(logo));
            }

            InitButton(Button1, mSetUp.BUTTON1_TEXT, mSetUp.BUTTON_APP);
            InitButton(Button2, mSetUp.BUTTON2_TEXT, mSetUp.BUTTON_USB);
            InitButton(Button3, mSetUp.BUTTON3_TEXT, mSetUp.BUTTON_DEV);
            InitButton(Button4, mSetUp.BUTTON4_TEXT, mSetUp.BUTTON_MAN);
            InitButton(Button5, mSetUp.BUTTON5_TEXT, mSetUp.BUTTON_END);

            // Bt_Two shows action buttons 1-2, Bt_Three 1-3, Bt_Four 1-4; End is always shown.
            Button[] actions = { Button1, Button2, Button3, Button4 };
            for (int i = Constants.MAIN_WND_TYPE + 2; i < actions.Length; i++)
            {
                actions[i].Visibility = Visibility.Collapsed;
            }

            GuideText.Text = GetMsgStr(mSetUp.BUTTON_NON[mLangID]);
        }

        // ---------------------------------------------------------------
        // Same choice as App.GetLangNum; the value indexes the Ixmetor_Setup.LANG slots.
        int GetLangNum()
        {
            int langId = (int)Ixmetor_Setup.LANG.EN;     // 英語

            if (CultureInfo.CurrentCulture.Name == "ja-JP")
            {
                langId = (int)Ixmetor_Setup.LANG.JP;     // 日本語
            }

            return langId;
        }

        // ---------------------------------------------------------------
        void InitButton(Button bt, string[] text, string[] guide)
        {
            bt.Content = text[mLangID];
            bt.MouseEnter += delegate (object sender, MouseEventArgs e)
            {
                GuideText.Text = GetMsgStr(guide[mLangID]);
            };
            bt.MouseLeave += delegate (object sender, MouseEventArgs e)
            {
                GuideText.Text = GetMsgStr(mSetUp.BUTTON_NON[mLangID]);
            };
        }

        // ---------------------------------------------------------------
        // アプリケーションのインストール
        private void OnAppClick(object sender, RoutedEventArgs e)
        {
            string exe = Path.Combine(mAppDir, mSetUp.EXE_NAME[mLangID]);
            if (!StartFile(exe))
            {
                ShowError(mSetUp.ERR_MSG3);
            }
        }

        // ---------------------------------------------------------------
        // USBドライバのインストール
        private void OnUsbClick(object sender, RoutedEventArgs e)
        {
            // Waits until the device is connected; nothing is installed if the user cancels.
            CheckUSB dlg = new CheckUSB(mSetUp, mLangID);
            dlg.Owner = this;
            dlg.ShowDialog();
            if (dlg.IsCancel)
            {
                return;
            }

            if (InstallUSBDriver())
            {
                MessageBox.Show(GetMsgStr(mSetUp.MSG1_TEXT[mLangID]), this.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                ShowError(mSetUp.ERR_MSG1);
            }
        }

        // ---------------------------------------------------------------
        // カメラアダプタードライバのインストール
        private void OnCameraClick(object sender, RoutedEventArgs e)
        {
            // CAMERA_FOLDER ends with a separator, so the file name is appended directly.
            string exe = Path.Combine(mAppDir, mSetUp.CAMERA_FOLDER +
                (Environment.Is64BitOperatingSystem ? mSetUp.CAMERA_DRIVER64 : mSetUp.CAMERA_DRIVER32));
            if (!StartFile(exe))
            {
                ShowError(mSetUp.ERR_MSG7);
            }
        }

        // ---------------------------------------------------------------
        // デバイスマネージャの表示
        private void OnDevMngClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("devmgmt.msc");
            }
            catch
            {
                ShowError(mSetUp.ERR_MSG2);
            }
        }

        // ---------------------------------------------------------------
        // 終了
        private void OnEndClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        // ---------------------------------------------------------------
        // Starts an installer in its own folder without waiting for it; false if it is missing or
        // does not start (for example when its elevation prompt is refused).
        bool StartFile(string exe)
        {
            if (!File.Exists(exe))
            {
                return false;
            }
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(exe);
                psi.UseShellExecute = true;
                psi.WorkingDirectory = Path.GetDirectoryName(exe);
                Process.Start(psi);
            }
            catch
            {
                return false;
            }
            return true;
        }

        // ---------------------------------------------------------------
        // Adds the driver package to the driver store and installs it on the connected device.
        bool InstallUSBDriver()
        {
            string inf;
            if (Environment.Is64BitOperatingSystem)
            {
                inf = Path.Combine(mAppDir, mSetUp.DRIVER64, mSetUp.INF64);
            }
            else
            {
                inf = Path.Combine(mAppDir, mSetUp.DRIVER32, mSetUp.INF);
            }
            if (!File.Exists(inf))
            {
                return false;
            }

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(Environment.SystemDirectory, "pnputil.exe"), "-i -a \"" + inf + "\"");
                // Driver installation needs administrator rights: ask for them.
                psi.UseShellExecute = true;
                psi.Verb = "runas";
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                using (Process p = Process.Start(psi))
                {
                    p.WaitForExit();
                    return p.ExitCode == ERROR_SUCCESS || p.ExitCode == ERROR_SUCCESS_REBOOT_REQUIRED;
                }
            }
            catch
            {
                return false;
            }
        }

        // ---------------------------------------------------------------
        void ShowError(string[] msg)
        {
            MessageBox.Show(GetMsgStr(msg[mLangID]), this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        // ---------------------------------------------------------------
        /// <summary>
        /// The texts of Ixmetor_Setup mark a line break with '$'.
        /// </summary>
        public static string GetMsgStr(string str)
        {
            return str.Replace("$", Environment.NewLine);
        }

        // ---------------------------------------------------------------
        /// <summary>
        /// True when a plug-and-play device whose ID starts with deviceID is present, with or
        /// without a driver.
        /// </summary>
        public static bool deviceIDCheck(string deviceID)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT DeviceID FROM Win32_PnPEntity"))
                using (ManagementObjectCollection devices = searcher.Get())
                {
                    foreach (ManagementBaseObject device in devices)
                    {
                        string id = device["DeviceID"] as string;
                        if (id != null && id.StartsWith(deviceID, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
                // WMI not answering counts as not found; CheckUSB asks again on its next tick.
            }
            return false;
        }
    }
}
