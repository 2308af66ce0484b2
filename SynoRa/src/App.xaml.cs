/*
 * Makes the application single-instance and loads its localized strings. Application_Startup
 * points Constants.RCMUSB_ResourceDictionary at the application resources and swaps in the English
 * or Japanese dictionary first, so the duplicate-instance warning is already localized. It then
 * tries the named mutex, and on failure warns and shuts down. Application_Exit releases the mutex
 * only while this process still holds it.
 */
using System;
using System.Windows;
using System.Threading;
using System.Globalization;

namespace SynoRa
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        Mutex mutex = new Mutex(false, "SynoRa_Application");

        // ---------------------------------------------------------------
        void Application_Startup(object sender, StartupEventArgs e)
        {
            // グローバルリソースを反映する
            Constants.RCMUSB_ResourceDictionary = Application.Current.Resources;
            InitResources();

            // Mutexを取得できなかったら終了
            if (!mutex.WaitOne(0, false))
            {
                string msg = (string)Constants.RCMUSB_ResourceDictionary["APP_Msg1"];
                string title = (string)Constants.RCMUSB_ResourceDictionary["APP_Msg2"];
                MessageBox.Show(msg, title, MessageBoxButton.OK, MessageBoxImage.Warning);
                mutex.Close();
                // Cleared so Application_Exit, which Shutdown raises, does not call ReleaseMutex
                // on a mutex this instance never acquired.
                mutex = null;

                Shutdown();
            }
        }

        // ---------------------------------------------------------------
        void Application_Exit(object sender, ExitEventArgs e)
        {
            if (mutex != null)
            {
                mutex.ReleaseMutex();
                mutex.Close();
            }
        }

        // ----------------------------------------------------------------
        int GetLangNum()
        {
            int langId = (int)Ixmetor_Setup.LANG.EN;     // 英語

            // Only the exact name "ja-JP" selects Japanese; any other culture, including neutral
            // "ja", falls back to English.
            if (CultureInfo.CurrentCulture.Name == "ja-JP")
            {
                langId = (int)Ixmetor_Setup.LANG.JP;     // 日本語
            }

            return langId;
        }

        // ---------------------------------------------------------------
        void InitResources()
        {
            string fname = "English";

            // 日本語
            if (GetLangNum() == (int)Ixmetor_Setup.LANG.JP)
            {
                fname = "Japanese";
            }

            ResourceDictionary rc = new ResourceDictionary();
            rc.Source = new Uri(@"/SynoRa;component/Resources/" + fname + ".xaml", UriKind.Relative);
            // Replaces slot 0, so App.xaml must declare at least one merged dictionary;
            // Constants.RCMUSB_ResourceDictionary is the same Resources object and so sees the new
            // strings.
            Resources.MergedDictionaries[0] = rc;
        }
    }
}
