/*
 * Describes the layout of the settings file. INI_STR holds one row per setting, giving its
 * section, key and default value as strings. The INI_* integer constants are row numbers into
 * INI_STR, and INIFileIO uses the same numbers as positions in its in-memory list. Both the file
 * order and the list order therefore follow the row order in INI_STR. Adding a setting means
 * adding a row, giving it the next constant and raising INI_DATA_SIZE, all in step.
 */
namespace DS10
{
    class INIFileSettings
    {
        public const string INI_FILE_NAME = "DS-10S.ini";   //ファイル生成時の名称は「DS-10S.ini」
        /// <summary>
        /// Must equal the number of rows in INI_STR, which is 18. Read and MakeDefaultList loop
        /// this many times and index INI_STR by the loop counter.
        /// </summary>
        public const int INI_DATA_SIZE = 18;

        /// <summary>
        /// The constants run from 0 to 17 in the same order as the rows of INI_STR. For example,
        /// INI_GRAPH_X_MAX = 5 selects the row GRAPH / X_MAX / "300".
        /// </summary>
        public const int INI_FILE_DATA_FOLDER = 0;
        public const int INI_MAIN_UNIT_COM_PORT = 1;
        /// <summary>
        /// On first run SetLanguage replaces the default "10" with 0, 1 or 2.
        /// </summary>
        public const int INI_DISPLAY_LANGUAGE = 2;
        public const int INI_JUDGE_NG_DISPLAY = 3;
        public const int INI_GRAPH_AUTO_SCALE = 4;
        /// <summary>
        /// The defaults of 300 for X_MAX and 350 for Y_MAX are also the fallbacks
        /// GraphSettings_UserControl uses when a stored maximum is out of range.
        /// </summary>
        public const int INI_GRAPH_X_MAX = 5;
        public const int INI_GRAPH_X_MIN = 6;
        public const int INI_GRAPH_X_INT = 7;
        public const int INI_GRAPH_Y_MAX = 8;
        public const int INI_GRAPH_Y_MIN = 9;
        public const int INI_GRAPH_Y_INT = 10;
        public const int INI_COMM_MANUAL = 11;
        public const int INI_COMM_PORT = 12;
        public const int INI_MODEL_TYPE = 13;
        public const int INI_DISPLAY_DECIMAL_POINT = 14;
        public const int INI_PRINT_PREVIEW = 15;        //20200925 印刷プレビュー
        public const int INI_GRAPH_DUAL_GRAPH_USE = 16; //20200925 2軸重ね合わせ
        public const int INI_DISPLAY_WIN7_MAG = 17;     //20200925 WIN7拡大

        /// <summary>
        /// INIファイルの設定
        /// </summary>
        public static string[,] INI_STR = new string[,]{{"FILE", "DATA_FOLDER", "C:\\"},
                                                        {"MAIN_UNIT", "COM_PORT", "1"},
                                                        {"DISPLAY", "LANGUAGE", "10"},
                                                        {"JUDGE", "NG_DISPLAY", "0"},
                                                        {"GRAPH", "AUTO_SCALE", "0"},
                                                        {"GRAPH", "X_MAX", "300"},
                                                        {"GRAPH", "X_MIN", "0"},
                                                        {"GRAPH", "X_INT", "10"},
                                                        {"GRAPH", "Y_MAX", "350"},
                                                        {"GRAPH", "Y_MIN", "0"},
                                                        {"GRAPH", "Y_INT", "10"},
                                                        {"COMM", "MANUAL", "0"},
                                                        {"COMM", "PORT", "0"},
                                                        {"MODEL", "TYPE", "0"},
                                                        {"DISPLAY", "DECIMAL_POINT", "1"},
                                                        {"PRINT", "PREVIEW", "0"},      //20200925 印刷プレビュー
                                                        {"GRAPH", "DUAL_GRAPH_USE", "0"},  //20200925 2軸重ね合わせ
                                                        {"DISPLAY", "WIN7_MAG", "0"},      //20200925 WIN7拡大
        };
    }
}
