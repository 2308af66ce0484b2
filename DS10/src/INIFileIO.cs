/*
 * Keeps the program's settings in an INI file under the user's Documents folder and mirrors them
 * in memory as a list of strings, indexed by the row numbers in INIFileSettings. INIFile is a thin
 * wrapper over the Windows GetPrivateProfileString and WritePrivateProfileString calls for one
 * file path. INIFileIO reads every row into its list when it is constructed. If the data-folder
 * entry comes back empty, it creates the folder and writes the defaults instead. Callers then read
 * and change entries through the typed ReadINIFile and WriteINIFile methods, which touch only the
 * list, and must call Write to push the list back to the file.
 */
using System;
using System.Text;
using System.Globalization;
using System.IO;

namespace DS10
{
    //Windows.iniファイルを書く為に使用
    class INIFile
    {
        /// <summary>
        /// Every native call is given this path, and nothing here checks that the file exists.
        /// </summary>
        string mFilePath;

        //ini 読込み・書込み宣言
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(
         string lpApplicationName,
         string lpKeyName,
         string lpDefault,
         System.Text.StringBuilder lpReturnedstring,
         int nSize,
         string lpFileName);

        /// <summary>
        /// WritePrivateProfileString creates a missing file, section or key, but not a missing
        /// folder.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern int WritePrivateProfileString(
         string lpApplicationName,
         string lpKeyName,
         string lpstring,
         string lpFileName);

        public INIFile(string filePath)
        {
            mFilePath = filePath;
        }

        /// <summary>
        /// Reading returns an empty string when the file, section or key is missing. Assigning
        /// writes through to the file at once.
        /// </summary>
        public string this[string section, string key]
        {
            get
            {
                // Iniファイルに書き込まれている項目の内容を返す
                System.Text.StringBuilder stb = new System.Text.StringBuilder(256);
                // The 256-character buffer includes the terminator, so a value longer than 255
                // characters comes back cut off.
                GetPrivateProfileString(section, key, string.Empty, stb, stb.Capacity, mFilePath);
                return stb.ToString();
            }

            set
            {
                // Iniファイルの項目に値を書き込む
                WritePrivateProfileString(section, key, value, mFilePath);
            }
        }

        /// <summary>
        /// Like the indexer getter, except that the caller chooses what is returned when the key or
        /// file is missing.
        /// </summary>
        public string GetValue(string section, string key, string defaultvalue)
        {
            // Iniファイルに書き込まれている項目の内容を返す
            System.Text.StringBuilder stb = new System.Text.StringBuilder(256);
            GetPrivateProfileString(section, key, defaultvalue, stb, stb.Capacity, mFilePath);
            return stb.ToString();
        }
    }     

    //INIファイルの設定値を読み書きする
    public class INIFileIO
    {
        /// <summary>
        /// Positions in the list that DS10Constants.SetMainUnitIniData reads; the same rows as in
        /// INIFileSettings.
        /// </summary>
        public enum UnitIniData
        {
            /// <summary>
            /// Each member equals its INIFileSettings row index, so casting a member to int gives
            /// its list position. For example, (int)X_MAX is 5.
            /// </summary>
            FOLDER = INIFileSettings.INI_FILE_DATA_FOLDER,
            LANG = INIFileSettings.INI_DISPLAY_LANGUAGE,
            DISPLAY = INIFileSettings.INI_JUDGE_NG_DISPLAY,
            AUTO = INIFileSettings.INI_GRAPH_AUTO_SCALE,
            X_MAX = INIFileSettings.INI_GRAPH_X_MAX,
            X_MIN = INIFileSettings.INI_GRAPH_X_MIN,
            X_NUM = INIFileSettings.INI_GRAPH_X_INT,
            Y_MAX = INIFileSettings.INI_GRAPH_Y_MAX,
            Y_MIN = INIFileSettings.INI_GRAPH_Y_MIN,
            Y_NUM = INIFileSettings.INI_GRAPH_Y_INT,
            DECIMALPOINT = INIFileSettings.INI_DISPLAY_DECIMAL_POINT,
            PRINTPREVIEW = INIFileSettings.INI_PRINT_PREVIEW,
            IS_DUAL_GRAPH_USE = INIFileSettings.INI_GRAPH_DUAL_GRAPH_USE,
            IS_WIN7_BIG_SCREEN = INIFileSettings.INI_DISPLAY_WIN7_MAG,
        };

        /// <summary>
        /// After Read, holds exactly INI_DATA_SIZE strings in INI_STR row order. Positions in this
        /// list are the indexes taken by ReadINIFile and WriteINIFile.
        /// </summary>
        System.Collections.ArrayList mIniDataList;   //色々なデータを入れるための入れ物

        /// <summary>
        /// Reading in the constructor means a new instance reflects the file as it is now. On first
        /// run, the constructor also creates the file.
        /// </summary>
        public INIFileIO()
        {
            mIniDataList = new System.Collections.ArrayList();
            Read();
        }

        private string getINIFolderName()
        {
            // Personal maps to the Documents folder. The trailing backslash lets getINIFileName
            // and MakeDataFolder append names directly.
            String stringPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return stringPath + "\\ixmetor\\DS-10S\\";
        }
        private string getINIFileName()
        {
            return getINIFolderName() + "DS-10S.ini";
        }

        /// <summary>
        /// 読み出し
        /// </summary>
        public void Read()
        {
            INIFile wIniFile = new INIFile(this.getINIFileName());
            // Only the data-folder entry is probed. A missing file, a missing key or an empty
            // value all lead into the first-run branch.
            string wstr = wIniFile[INIFileSettings.INI_STR[INIFileSettings.INI_FILE_DATA_FOLDER, 0], INIFileSettings.INI_STR[INIFileSettings.INI_FILE_DATA_FOLDER, 1]];                 //指定したファイル[セクション[ｷｰ]]を読み込んで値を代入
            if (wstr == String.Empty)
            {//INIファイルがない時

                // The folder must exist before Write, because WritePrivateProfileString does not
                // create directories.
                this.MakeINIFolder(); //iniフォルダを作成

                //INIファイルがない時はデフォルトの値で書き込み
                this.MakeDefaultList();   //デフォルト値を入れる
                this.Write();             //INIファイルに今の設定をかく
                // MakeDataFolder and SetLanguage only update the list, so the file receives the
                // data path and language on the next Write.
                this.MakeDataFolder();    //iniフォルダの下にDataフォルダ作る
                this.SetLanguage();        //言語設定
            }
            else
            {
                // Clearing first keeps a second Read from appending another full set of entries.
                // Keys missing from the file are stored as empty strings.
                mIniDataList.Clear();

                for (int ii = 0; ii < INIFileSettings.INI_DATA_SIZE; ii++)
                {
                    wstr = wIniFile[INIFileSettings.INI_STR[ii, 0], INIFileSettings.INI_STR[ii, 1]];
                    mIniDataList.Add(wstr);
                }
            }
        }

        /// <summary>
        /// 書き込み
        /// </summary>
        public void Write()
        {
            INIFile xIniFile = new INIFile(this.getINIFileName());

            // The loop pairs list position i with row i of INI_STR, so each value goes to its own
            // section and key.
            for (int i = 0; i < mIniDataList.Count; i++)
            {
                xIniFile[INIFileSettings.INI_STR[i, 0], INIFileSettings.INI_STR[i, 1]] = (string)mIniDataList[i];   //セクション[キー]＝　値
            }
        }

        /// <summary>
        /// INI ArrayList に書き込み
        /// </summary>
        /// <param name="nArrayNum">配列番号</param>
        /// <param name="value">書き込む値</param>
        public void WriteINIFile(int nArrayNum, string value)    //配列番号を指定してそこに値入れる
        {
            // Changes the in-memory copy only, and nothing reaches the file until Write runs. An
            // index outside 0 to Count - 1 makes ArrayList throw ArgumentOutOfRangeException.
            this.mIniDataList[nArrayNum] = value;    
        }

        /// <summary>
        ///  INI ArrayList から読み込み
        /// </summary>
        /// <param name="nArrayNum">配列番号</param>
        /// <returns>文字列返す</returns>
        public string ReadINIFile(int nArrayNum)     //読み込み
        {
            return (string)mIniDataList[nArrayNum];
        }

        /// <summary>
        /// INI Folder を作る
        /// </summary>
        private void MakeINIFolder()
        {
            string strDataDir = getINIFolderName();

            if (Directory.Exists(strDataDir))
            {//フォルダがあれば終了
                return;
            }

            // CreateDirectory builds both nested subfolders in one call.
            Directory.CreateDirectory(strDataDir);
        }

        void MakeDataFolder()
        {
            // The stored path ends in a backslash: the INI folder followed by "Data\".
            string wFolderPath = this.getINIFolderName() + "Data\\";

            // CreateDirectory does nothing if the folder already exists, so a second run does not
            // fail here.
            Directory.CreateDirectory(wFolderPath);

            this.WriteINIFile(INIFileSettings.INI_FILE_DATA_FOLDER, wFolderPath);
        }

        void SetLanguage()
        {
            // The culture name must match exactly: "ja-JP" gives Japanese and "zh-CN" gives
            // Chinese. Any other culture, such as "zh-TW" or "en-GB", falls through to English.
            string Lang = System.Globalization.CultureInfo.CurrentCulture.Name;
            int nLang = DS10Constants.OS_LANG_US;   //英文
            if (Lang =="ja-JP")
            {
               nLang = DS10Constants.OS_LANG_JP;   //和文
            }
            else if (Lang == "zh-CN")
            {
                nLang = DS10Constants.OS_LANG_CH;  //中文
            }

            this.WriteINIFileINT(INIFileSettings.INI_DISPLAY_LANGUAGE, nLang);
        }

        /// <summary>
        /// デフォルト値のリスト作成
        /// </summary>
        private void MakeDefaultList()
        {
            INIFile xIniFile = new INIFile(this.getINIFileName());

            mIniDataList.Clear();     //中身空にする

            for (int i=0; i<INIFileSettings.INI_DATA_SIZE; i++)
            {
                mIniDataList.Add(INIFileSettings.INI_STR[i,2]);  //デフォルト値を入れる
            }
        }

        /// <summary>
        /// int型のデータを ArrayList に書き込み
        /// </summary>
        /// <param name="nArrayNum">配列番号</param>
        /// <param name="Value">書き込む値</param>
        public void WriteINIFileINT(int nArrayNum, int Value)
        {
            string s;

            try
            {
                // An int formats as plain digits with an optional minus sign, for example 300
                // becomes "300".
                s = string.Format("{0}", Value);  //文字列に変換して代入
            }
            catch
            {
                s = "0";
            }

            this.WriteINIFile(nArrayNum, s); 
        }
        /// <summary>
        /// double型のデータを ArrayList に書き込み
        /// </summary>
        /// <param name="nArrayNum">配列番号</param>
        /// <param name="Value">書き込む値</param>
        public void WriteINIFileDouble(int nArrayNum, double Value)
        {
            string s;

            try
            {
                // The double is formatted with the current culture, so 0.5 becomes "0,5" where the
                // comma is the decimal separator. ReadINIFileDouble parses with the current
                // culture too, so the value reads back correctly only while the culture stays the
                // same.
                s = string.Format("{0}", Value);      //文字列に変換して代入
            }
            catch
            {
                s = "0";
            }

            this.WriteINIFile(nArrayNum, s);
        }

        /// <summary>
        /// ArrayList から int型のデータを読み込み
        /// </summary> 
        /// <param name="nArrayNum">配列番号</param>
        /// <returns>int型の整数</returns>
        public int ReadINIFileINT(int nArrayNum)  //int型で読み出し
        {
            string s;
            int ret;

            s = this.ReadINIFile(nArrayNum);

            // An empty entry, such as a key missing from the file, returns 0 without trying to
            // parse.
            if (s.Length < 1)
            {
                return 0;
            }

            try
            {
                // Text that is not an integer, or is outside the int range, such as "abc" or
                // "1.5", yields 0.
                ret = int.Parse(s);  //parse  文字を数値に変換　失敗すると例外発生
            }
            catch
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// ArrayList から double型のデータを読み込み
        /// </summary> 
        /// <param name="nArrayNum">配列番号</param>
        /// <returns>double型の実数</returns>
         public double ReadINIFileDouble(int nArrayNum)   //double型で読み出し
        {
            string s;
            double ret;

            s = this.ReadINIFile(nArrayNum);

            if (s.Length < 1)
            {
                return 0;
            }

            try
            {
                // Parsing uses the current culture, matching WriteINIFileDouble. Unparsable text
                // yields 0.0.
                ret = double.Parse(s);
            }
            catch
            {
                ret = 0.0;
            }

            return ret;
        }
    }
}
