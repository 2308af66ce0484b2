/*
 * Holds the program's shared settings and working data as static members of one class: serial-port
 * naming, graph scale limits, display and print flags, font and colour choices, and the buffers
 * that receive measured samples (a three-row primary buffer, a four-row PF buffer and a second
 * four-row buffer for a dual graph). SetMainUnitIniData fills most settings from an INIFileIO
 * object in one pass, and other code then reads and changes them through small get/set methods.
 * Every value lives for the whole process and is shared by all forms. The buffer getters hand out
 * the arrays themselves, so callers write into the same storage that readers see. Sample counts
 * are stored separately through SetRcvDataSize and its dual-graph counterpart, so they must be
 * kept in step with what was written. Parsing helpers turn text into numbers, returning 0 instead
 * of throwing on bad input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Resources;

namespace DS10
{
	/// <summary>
	/// 하는 곳
	/// </summary>
	public class DS10Constants
	{
        #region 2개 그래프 생성을 위한 추가 데이터
        /// <summary>
        /// Second set of four rows of RCV_BUFF_SIZE samples, kept apart from RCV_BUFF_PF so a dual
        /// graph has its own data; 4 × 512000 ushorts is about 4 MB.
        /// </summary>
        static ushort[,] RCV_BUFF_PF_DUAL = new ushort[4, RCV_BUFF_SIZE];

        /// <summary>
        /// IS_DUAL_GRAPH_USE is loaded in SetMainUnitIniData, where an INI value of 0 gives false
        /// and any other value gives true.
        /// </summary>
        public static bool IS_DUAL_GRAPH_USE = false;
        public static bool IS_DUAL_GRAPH = false;
        #endregion
        #region
        /// <summary>
        /// Returns the array itself, not a copy, so anything the caller writes lands in the shared
        /// static buffer.
        /// </summary>
        public static ushort[,] GetRcvBuff_PF_Dual() { return RCV_BUFF_PF_DUAL; }
        #endregion
        #region
        /// <summary>
        /// Zeroes all four rows over the whole RCV_BUFF_SIZE length, not just up to
        /// GetRcvDataSize_DualGraph, so samples left past the end of a shorter new capture are
        /// cleared too.
        /// </summary>
        public static void ClearRcvBuff_DualGraph()
        {
            for (int j = 0; j < RCV_BUFF_SIZE; j++)
            {
                RCV_BUFF_PF_DUAL[0, j] = 0;
                RCV_BUFF_PF_DUAL[1, j] = 0;
                RCV_BUFF_PF_DUAL[2, j] = 0;
                RCV_BUFF_PF_DUAL[3, j] = 0;
            }
        }
        #endregion
        #region
        /// <summary>
        /// Analysis item for the second graph, paired with ANALYZEDATA_ITEM for the first; created
        /// once and shared for the life of the process.
        /// </summary>
        private static AnalyzeDataItem ANALYZEDATA_ITEM2 = new AnalyzeDataItem();
        #endregion
        #region 2개 그래프 생성을 위한 추가 데이터
        public static AnalyzeDataItem GetAnalyzeDataItem2() { return ANALYZEDATA_ITEM2; }
        /// <summary>
        /// Sample count and sampling time for the dual-graph buffer, set and read through the
        /// accessors below independently of RCV_DATA_SIZE and SAMPLING_TIME.
        /// </summary>
        private static int RCV_DATA_SIZE_DUAL_GRAPH = 0;
        private static int SAMPLING_TIME_DUAL_GRAPH = 0;
        public static void SetRcvDataSize_DualGraph(int n) { RCV_DATA_SIZE_DUAL_GRAPH = n; }
        public static int GetRcvDataSize_DualGraph() { return RCV_DATA_SIZE_DUAL_GRAPH; }
        public static void SetSamplingTime_DualGraph(int n) { SAMPLING_TIME_DUAL_GRAPH = n; }
        public static int GetSamplingTime_DualGraph() { return SAMPLING_TIME_DUAL_GRAPH; }
        #endregion

        #region 측정기 종류
        /// <summary>
        /// 측정기 종류 : DS-10, DS-10 Flux&Paste
        /// </summary>
        public enum DS10_TYPE
        {
            DS10 = 0,
            DS10PF = 1,	// PF : Top+Botm
            SIZE
        };
        /// <summary>
        /// Stored type index, meant to match DS10_TYPE values, where SIZE equals the number of real
        /// types, 2.
        /// </summary>
        private static int DS10_Type = 0;
        public static void SetDS10Type(int n) { DS10_Type = n; }
        #endregion

        /// <summary>
        /// Flux&Paste 여부
        /// </summary>
        /// <returns>true : Flux&Paste</returns>
        public static bool isDS10PF() 
        {
            // Returns true on every call; the stored DS10_Type is not read here.
            return true;
        }
      
        public static ushort[,] GetRcvBuff_PF() {  return RCV_BUFF_PF;  }

        /// <summary>
        /// Four rows of RCV_BUFF_SIZE samples for the PF data; the size is a const, so the array is
        /// ready even though it is declared after its getter.
        /// </summary>
        static ushort[,] RCV_BUFF_PF = new ushort[4, RCV_BUFF_SIZE];
        #region

        /// <summary>
        /// 512000 × 4 × 2 × 2 = 8,192,000; because it is computed from RCV_BUFF_SIZE, changing that
        /// constant changes this size too.
        /// </summary>
        public static int GetTempBuffSize() { return (RCV_BUFF_SIZE * 4 * 2 * 2); }
        #endregion
        #region
        /// <summary>
        /// Reads sData as a whole number of tenths and formats it with one decimal: "253" gives
        /// "25.3" and "-5" gives "-0.5". Null or empty input gives an empty string. Text that
        /// int.Parse rejects, such as "25.3", becomes 0 and gives "0.0".
        /// </summary>
        public static string ChangeJudgeValueXYAxis(string sData)
        {
            string strValue = string.Empty;
            if (sData == null)
                return strValue;
            if (sData.Length < 1)
                return strValue;
            double value = getStringToInt(sData) / 10.0;
            return string.Format("{0:f1}", value);
        }
        #endregion
        /// <summary>
        /// Values strictly between 1 and VIEW_SIZE_X (1000) are replaced by 64000, while 0, 1 and
        /// anything from 1000 up pass through unchanged; for example 500 returns 64000 and 1000
        /// returns 1000.
        /// </summary>
        public static ushort CheckTimeData(ushort data)
        {
            if (data > 1 && data < DS10Constants.VIEW_SIZE_X)
                return 64000;
            else
                return data;
        }
		#region 통신 포트
		/// <summary>
		/// Serial port name; GetCommPortNum returns the text after its first three characters.
		/// </summary>
		public static string PORT_NAME = "COM1";
        #endregion
        #region
        public static void SetProgressValue(int n) { COMM_PROGRESS_VALUE = n; }
        public static int GetProgressValue() { return COMM_PROGRESS_VALUE; }
        public static void CommPortStopIs( bool b ) { COMM_PORT_STOP = b; }
        public static bool IsCommPortStop() { return COMM_PORT_STOP; }
        /// <summary>
        /// Progress value and stop flag are plain static fields shared through the accessors above;
        /// nothing in this class resets them.
        /// </summary>
        static int COMM_PROGRESS_VALUE = 0;
        static bool COMM_PORT_STOP = false;
        #endregion
        #region
        /// <summary>
        /// Returns everything after the first three characters of PORT_NAME: "COM12" gives "12",
        /// and a name shorter than four characters gives "1". The prefix is not checked, so "USB3"
        /// would give "3".
        /// </summary>
        public static string GetCommPortNum()
        {
            if (PORT_NAME.Length < 4)
                return "1";
            string strCommNum = PORT_NAME.Substring(3, PORT_NAME.Length-3);
            if (strCommNum.Length < 1)
                return "1";
            return strCommNum;
        }
        #endregion
        #region 통신 포트 수동 설정
        private static bool isCommPortManual = false;
        /// <summary>
        /// commNum starts at 0, so GetCommNum can return 0 until SetCommNum has been called.
        /// </summary>
        private static int commNum = 0;
        public static void CommPortManualIs(bool b) { isCommPortManual = b; }
        public static bool IsCommPortManual() { return isCommPortManual; }
        /// <summary>
        /// Values below 1 are clamped to 1, so 0 and -3 both store 1; larger numbers are stored as
        /// given.
        /// </summary>
        public static void SetCommNum(int n)
        {
            if (n < 1)
                commNum = 1;
            else
                commNum = n;
        }
        public static int GetCommNum() { return commNum; }
        #endregion
		#region File Format 버전
		/// <summary>
		/// File format version in use; it starts at FILE_VER_OLD and is compared against the
		/// version constants below.
		/// </summary>
		public static int FILE_VER = FILE_VER_OLD;
		public const int FILE_VER_OLD = 10;		// 3.00 한 그래프
        public const int FILE_VER_NEW = 100;		// 4.00 0.1초단위 값 적용 수파일 형식
        public const string FILE_VER_TITLE = "[FileIO Version]";
        //
        public const int FILE_VER_NEW2 = 110;				// 100 한 그래프
        #endregion
		#region
		// 전체 통신 버퍼
		public const int RCV_BUFF_SIZE = 512000;
		#endregion
		#region View 화면 크기
		/// <summary>
		/// Drawing area size; VIEW_SIZE_X is also the upper bound of the range that CheckTimeData
		/// rewrites.
		/// </summary>
		public const int VIEW_SIZE_X = 1000;
		public const int VIEW_SIZE_Y = 600;
		#endregion
        #region 파일 엔코딩 UTF-8
        // 측정값 저장
        public const string FILE_ENCODE = "utf-8";
        #endregion
		#region UI 크기 (고정 항목 조정)
        /// <summary>
        /// Tab1_Form derives its list width from TAB_CTRL_WIDTH minus 20 and its list top from
        /// TAB_CTRL_HEIGHT plus 20.
        /// </summary>
        public const int TAB_CTRL_WIDTH = 400;  // Tab 옆 설정 패널 가로 길이
        public const int TAB_CTRL_HEIGHT = 50;  // Tab 옆 설정 패널 세로 길이
		public const int TAB_WIDTH = 100;
		public const int TAB_HEIGHT = 50;
 
        public const int LIST_TOP = 0;
        public const int LIST_LEFT = 0;
        public const int LIST_WIDTH = 400;  
        /// <summary>
        /// Tab1_Form sizes its result lists at LIST_HEIGHT minus 100, which is 180 pixels.
        /// </summary>
        public const int LIST_HEIGHT = 280;
        #endregion
        #region 통신 데이터 요청 주기 : 1초 
        public const int COMM_ONE_LINE_SIZE = 36;
		#endregion
        #region OS Language
        public const int OS_LANG_US = 0;
        public const int OS_LANG_JP = 1;
        public const int OS_LANG_CH = 2;
        /// <summary>
        /// OS_LANG is loaded from the INI LANG key and chooses the font in GetFontName.
        /// </summary>
        public static int OS_LANG = 0;
        public static int SOFT_LANG = 0;
        public static int GetLang() { return OS_LANG; }
        #endregion
        #region
        public const int LIST_VIEW_FONT_SIZE = 10;
        public const int LIST_VIEW_FONT_SIZE2 = 8;
        public const int CTRL_FONT_SIZE = 10;
        public const string CTRL_FONT_NAME_JP = "MS UI Gothic";
        public const string CTRL_FONT_NAME_US = "MS UI Gothic";
        public const string CTRL_FONT_NAME_CH = "SimHei";
        /// <summary>
        /// US is the default: only OS_LANG_JP and OS_LANG_CH change the result, so any other value,
        /// such as 5 from a bad INI entry, yields the US font. The JP and US names are currently
        /// the same font.
        /// </summary>
        public static string GetFontName()
        {
            string strFontName = CTRL_FONT_NAME_US;
            if (OS_LANG_JP == GetLang())
                strFontName = CTRL_FONT_NAME_JP;
            else if (OS_LANG_CH == GetLang())
                strFontName = CTRL_FONT_NAME_CH;
            return strFontName;
        }
        #endregion
		#region
		public const int OK_NG_FONT_SIZE = 20;
		#endregion
		#region Color
        private static readonly Color TAB1_COLOR_S = Color.LightGreen;
        private static readonly Color TAB1_COLOR_M = Color.LightBlue;
        public static readonly Color TAB2_COLOR = Color.LightYellow;
        /// <summary>
        /// Returns TAB1_COLOR_M, which is LightBlue.
        /// </summary>
        public static Color GetTab1Color() { return TAB1_COLOR_M; }
        #endregion
		#region 그래프 시리즈 색상
		/// <summary>
		/// Series indices 0 to 3; each one pairs with the colour field of the same name below.
		/// </summary>
		public static class GraphSeries
		{
			public const int PREHEAT = 0;
			public const int SOLDER = 1;
			public const int DIP = 2;
            public const int DIP2 = 3;
		}
        public static Color PREHEAT_COLOR = ColorTranslator.FromHtml("#00FF00");
        public static Color SOLDER_COLOR = ColorTranslator.FromHtml("#00FFFF");
        public static Color DIP_COLOR = ColorTranslator.FromHtml("#FF0000");
        public static Color DIP2_COLOR = ColorTranslator.FromHtml("#FF00FF");
        #endregion
        #region 탭
        /// <summary>
        /// TAB_SIZE comes after the last tab, so it equals the number of tabs, 3.
        /// </summary>
        public enum TAB
		{
			TAB1 = 0,
			TAB2 = 1,
			TAB3 = 2,
			TAB_SIZE
		};
        #endregion
		#region 목록 구분자
		public const string COMMA = ",";
		#region 측정데이터 출력 에러 수정
		public const char CHR_COMMA = ',';
		#endregion
        /// <summary>
        /// DELIMITER is a static field that can be changed at run time, unlike the COMMA and
        /// CHR_COMMA constants.
        /// </summary>
        public static char DELIMITER = ',';
        public const string DOT = ".";
        public const string CRLF = "\r\n";
        /// <summary>
        /// Section headers in saved files; SearchDataTitle finds them by exact, whole-line match.
        /// </summary>
        public const string ANALYZE_DATA_TITLE = "[Analyze Data]";
        public const string OVEN_DATA_TITLE = "[Oven Data]";
        public const string REFLOW_DATA_TITLE = "[Reflow Data]";
        public const string DS10M_ANALYZE_SET = "[DS10M_ANALYZE_SET]";
        public const string DS10M_MEASURE_ANALYZE_DATA = "[DS10M_MEASURE_ANALYZE_DATA]";
        #endregion
        #region Pod 번호 범위
        /// <summary>
        /// Pod numbers run from 1 to 5 inclusive; SetPodNo_Index stores its argument without
        /// checking it against this range.
        /// </summary>
        public const int MAX_POD_NO = 5;
        public const int MIN_POD_NO = 1;
        #endregion
		#region 설정 단위
		public const int UNIT_MM = 0;
        public const int UNIT_INCH = 1;
        public const string UNIT_STR_MM = "mm";
        public const string UNIT_STR_INCH = "inch";
        #endregion
		#region List 상/하한 설정 Type
		/// <summary>
		/// Codes for how a list limit is expressed; GetRangeTypeStr compares their string forms to
		/// pick display text.
		/// </summary>
		public const int RENGE_TYPE_PM = 0;
        public const int RENGE_TYPE_MAX = 1;
        public const int RENGE_TYPE_MIN = 2;
        public const int RENGE_TYPE_UNUSE = 3;
        public static readonly string UN_USE_STR = "---";
        #endregion
		#region 측정값 표시제어 및 범위값
		/// <summary>
		/// Inverted encoding: 0 means NG values are displayed and any other value means they are
		/// not. SetMainUnitIniData stores the INI DISPLAY value here unchanged.
		/// </summary>
		public static int NG_DISPLAY = 0;
        public static int GetNGDisplay() { return NG_DISPLAY; }
        /// <summary>
        /// true stores 0 and false stores 1, following the inverted encoding of NG_DISPLAY.
        /// </summary>
        public static void SetNGDisplay(bool b)
        {
            if (b)
                NG_DISPLAY = 0;
            else
                NG_DISPLAY = 1;
        }
        public static bool isNGDisplay()
        {
            if (NG_DISPLAY == 0)
                return true;
            else
                return false;
        }
        #endregion
        #region
        /// <summary>
        /// Default data folder, replaced by the INI FOLDER value in SetMainUnitIniData or by
        /// SetFileDataFolder.
        /// </summary>
        private static string FILE_DATA_FOLDER = "C:\\";
        #endregion
		#region Graph Scale
		private const int GRAPH_AUTO = 0;
		private const int GRAPH_MANUAL = 1;
		/// <summary>
		/// Holds the raw INI value; IsGraphAuto counts only GRAPH_AUTO (0) as automatic, and any
		/// other number as manual.
		/// </summary>
		private static int GRAPH_AUTO_SCALE = GRAPH_AUTO;
        #endregion
		#region
		/// <summary>
		/// Defaults are X 0 to 300 and Y 0 to 350, each with 5 divisions; SetMainUnitIniData
		/// restores the two maxima to these defaults when the INI gives 0 or less.
		/// </summary>
		private static int GRAPH_X_MAX = 300;
        #endregion
		#region
		private static int GRAPH_X_MIN = 0;
        #endregion
		#region
		private static int GRAPH_X_NUM = 5;
        #endregion
		#region
		private static int GRAPH_Y_MAX = 350;
        #endregion
		#region
		private static int GRAPH_Y_MIN = 0;
        #endregion
		#region
		private static int GRAPH_Y_NUM = 5;
        #endregion
        #region
        public static string GetFileDataFolder() { return FILE_DATA_FOLDER; }
        public static void SetFileDataFolder(string folder) { FILE_DATA_FOLDER = folder; }
        #endregion
        #region
        private static bool isDecimalPoint = true; // true:소수점 표시, false:기호 표시
        #endregion
        #region
        private static bool isPrintPreview = false; // true:출력 미리보기, false:바로 출력
        public static void SetDecimalPoint(bool b) { isDecimalPoint = b; }
        public static bool IsDecimalPoint() { return isDecimalPoint; }
        public static void SetPrintPreview(bool b) { isPrintPreview = b; }
        public static bool IsPrintPreview() { return isPrintPreview; }
        #endregion
		#region INI 파일 설정
		public static bool IS_WIN7_BIG_SCREEN = false;
		public static float IS_WIN7_BIG_SCREEN_FONT_SIZE = 7;
		public static bool IS_PRINT_ALL_JUDGE = false;
        #endregion

		#region INI 측정 통신 및 통계 설정 
		/// <summary>
		/// Overwrites the defaults above in a single pass. Only X_MAX and Y_MAX are guarded,
		/// falling back to 300 and 350 when the value read is 0 or below; X_MIN, Y_MIN and the
		/// division counts are taken as read. Each flag key treats 0 as false and any other integer
		/// as true.
		/// </summary>
		public static void SetMainUnitIniData(INIFileIO iniFile)
		{
			FILE_DATA_FOLDER = iniFile.ReadINIFile((int)INIFileIO.UnitIniData.FOLDER);
			OS_LANG = iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.LANG);		
			NG_DISPLAY = iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.DISPLAY);
			
			//시스템 구성 설정
			GRAPH_AUTO_SCALE = iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.AUTO);
			GRAPH_X_MAX = iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.X_MAX);
            if (GRAPH_X_MAX <= 0) GRAPH_X_MAX = 300;
			GRAPH_X_MIN = iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.X_MIN);
			GRAPH_X_NUM = iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.X_NUM);
			GRAPH_Y_MAX = iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.Y_MAX);
            if (GRAPH_Y_MAX <= 0) GRAPH_Y_MAX = 350;
			GRAPH_Y_MIN = iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.Y_MIN);
			GRAPH_Y_NUM = iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.Y_NUM);

            if (iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.DECIMALPOINT) == 0)
                SetDecimalPoint(false);
            else
                SetDecimalPoint(true);
            if (iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.PRINTPREVIEW) == 0)
                SetPrintPreview(false);
            else
                SetPrintPreview(true);
            if( iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.IS_DUAL_GRAPH_USE) == 0 )
                IS_DUAL_GRAPH_USE = false;
            else
                IS_DUAL_GRAPH_USE = true;
			if (iniFile.ReadINIFileINT((int)INIFileIO.UnitIniData.IS_WIN7_BIG_SCREEN) == 0)
				IS_WIN7_BIG_SCREEN = false;
			else
				IS_WIN7_BIG_SCREEN = true;
		}
		#endregion
		#region 통계 분석 설정
		/// <summary>
		/// Primary analysis item and sampling time, the counterparts of the dual-graph pair near
		/// the top of the class.
		/// </summary>
		static AnalyzeDataItem ANALYZEDATA_ITEM = new AnalyzeDataItem();
		static int SAMPLING_TIME = 0;
		public static AnalyzeDataItem GetAnalyzeDataItem() { return ANALYZEDATA_ITEM; }
		public static void SetSamplingTime(int n) { SAMPLING_TIME = n; }
		public static int GetSamplingTime() { return SAMPLING_TIME; }
		#endregion
		#region 측정 데이터
		static int RCV_DATA_SIZE = 0;
		/// <summary>
		/// Primary receive buffer of three rows of 87040 samples, a fixed size that does not follow
		/// RCV_BUFF_SIZE. RCV_DATA_SIZE says how many columns hold data, and Tab1_Form treats a
		/// size below 1 as having no data.
		/// </summary>
		static ushort[,] RCV_BUFF = new ushort[3, 87040];
		public static void SetRcvDataSize(int n) { RCV_DATA_SIZE = n; }
		public static int GetRcvDataSize() { return RCV_DATA_SIZE; }
		public static ushort[,] GetRcvBuff() { return RCV_BUFF; }
		#endregion
        #region
        /// <summary>
        /// Compares against the strings "1", "2" and "3"; "0" and any other text fall through to
        /// the RENGE_TYPE_PM_STR resource. A null argument throws when Equals is called on it.
        /// </summary>
        public static String GetRangeTypeStr(String rangeType)
        {
            if (rangeType.Equals("" + RENGE_TYPE_MAX))
                return Properties.Resources.RENGE_TYPE_MAX_STR;
            else if (rangeType.Equals("" + RENGE_TYPE_MIN))
                return Properties.Resources.RENGE_TYPE_MIN_STR;
            else if (rangeType.Equals("" + RENGE_TYPE_UNUSE))
                return Properties.Resources.RENGE_TYPE_UNUSE;
            else
                return Properties.Resources.RENGE_TYPE_PM_STR;
        }
		#endregion
        #region
        /// <summary>
        /// Starts with the degree unit and replaces it only for the three listed measure titles;
        /// every other title keeps the degree unit.
        /// </summary>
        public static String getFormatUnit(int type)
        {
            String format_unit = "(" + Properties.Resources.UnitDeg + ")";
            if (type == (int)DS10Defines.DS10MeasureTitle.STANDOFF)
                format_unit = "(" + Properties.Resources.UnitSec + ")";
            else if (type == (int)DS10Defines.DS10MeasureTitle.WET_TIME)
                format_unit = "(mm/sec)";
            else if (type == (int)DS10Defines.DS10MeasureTitle.WET_LENGTH)
                format_unit = "(mm)";
            return format_unit;
        }
        #endregion
        #region
        /// <summary>
        /// Empty text and text that Double.Parse rejects both give 0.0, and the parse follows the
        /// current culture. Results are rounded to one decimal with Math.Round's round-to-even
        /// midpoint rule, so "12.36" gives 12.4 and "0.25" gives 0.2. A null argument throws when
        /// Length is read.
        /// </summary>
        public static double getStringToDouble(string value)
        {
            if (value.Length < 1) return (0.0);
            double getvalue = 0.0;
            try
            {
                getvalue = Double.Parse(value);
            }
            catch
            {
                getvalue = 0.0;
            }
            return (Math.Round(getvalue, 1));
        }

        /// <summary>
        /// Returns 0 for empty text and for anything int.Parse rejects, including decimals such as
        /// "12.5" and out-of-range numbers such as "3000000000", so a real 0 and a bad entry give
        /// the same result.
        /// </summary>
        public static int getStringToInt(string value)
        {
            if (value.Length < 1) return (0);
            int getvalue = 0;
            try
            {
                getvalue = int.Parse(value);
            }
            catch
            {
                getvalue = 0;
            }
            return (getvalue);
        }
        #endregion
        #region
        /// <summary>
        /// Chart kept for printing; it is null until SetPrintChart is called, so callers of
        /// GetPrintChart must allow for null.
        /// </summary>
        static Chart gPrintChrt = null;
        #endregion
        #region
        public static void SetPrintChart(Chart chart)
        {
            gPrintChrt = chart;
        }

        public static Chart GetPrintChart()
        {
            return gPrintChrt;
        }
        #endregion
		#region 그래프 스케일 설정
		/// <summary>
        /// 그래프 Scale Setting 자동/수동 설정 상태 확인
		/// </summary>
		/// <returns>true : 자동</returns>
        public static bool IsGraphAuto() { if (GRAPH_AUTO_SCALE == GRAPH_AUTO) return true; else return false; }
        public static int GetGraphAuto() { return (GRAPH_AUTO_SCALE); }
        /// <summary>
        /// Maps true to GRAPH_AUTO (0) and false to GRAPH_MANUAL (1).
        /// </summary>
        public static void SetGraphAuto(bool bAuto)
        {
            if (bAuto)
                GRAPH_AUTO_SCALE = GRAPH_AUTO;
            else
                GRAPH_AUTO_SCALE = GRAPH_MANUAL;
        }
        /// <summary>
        /// Setters store values as given, with no fallback for zero or negative maxima; the minima
        /// have no setter in this class.
        /// </summary>
        public static int GetGraphMaxX(){ return (GRAPH_X_MAX); }
        public static void SetGraphMaxX(int n) { GRAPH_X_MAX = n; }
        public static int GetGraphMinX() { return (GRAPH_X_MIN); }
        public static int GetGraphNumX() { return (GRAPH_X_NUM); }
        public static void SetGraphNumX(int n) { GRAPH_X_NUM = n; }
        public static int GetGraphMaxY(){ return (GRAPH_Y_MAX); }
        public static void SetGraphMaxY(int n) { GRAPH_Y_MAX = n; }
        public static int GetGraphMinY() { return (GRAPH_Y_MIN); }
        public static int GetGraphNumY() { return (GRAPH_Y_NUM); }
        public static void SetGraphNumY(int n) { GRAPH_Y_NUM = n; }
        #endregion
        #region
        public static int SearchDataTitle(string strHeader, string[] lines)
        {
            int len = lines.Length;
            if (len < 1)
                return 0;
            int j = 0;
            foreach (string str in lines)
            {
                if (strHeader.Equals(str))
                    break;
                j++;
                if (j >= len) return (0);
            }
            return j;
        }
        /// <summary>
        /// Selected pod index, stored as passed.
        /// </summary>
        static int POD_NO_INDEX = 0;
        public static void SetPodNo_Index(int pod_no)
        {
            POD_NO_INDEX = pod_no;
        }
        public static int GetPodNo_Index()
        {
            return POD_NO_INDEX;
        }
        #endregion
	}
}
