/*
 * Keeps four settings tables in memory as DataTables, loads them from CSV files in a folder under
 * the user's Documents directory, and writes them back. Read must run first: it sets the folder
 * name that the other loaders and SaveDB use and creates the folder. For each table, a file that
 * is missing, unreadable or has no rows makes it write a default CSV and read it once more.
 * Callers then read and change cells through per-column getters and setters that address rows by
 * position, or by pod number and position for the per-pod table. Other routines copy sections
 * marked by bracketed titles to and from a combined text file or a StringBuilder, and judge a
 * measured value against a pod's target, range and range type.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DS10
{
    public class AnalyzeFileIO
    {
        /// <summary>
        /// Column positions in the six-column analyze table. Members are cast to int to index
        /// DataRow cells and split CSV fields, so the order must match ANALYZE_TBL_HEADER. Size is
        /// the column count, 6, used as the minimum field count when a line is parsed.
        /// </summary>
        private enum ANALYZE_SET_TBL_POS
        {
            ID = 0,
            Title,
            Value,
            Range,
            RangeType,
            Unit,
            Size
        };

        /// <summary>
        /// Column positions in the per-pod analyze table: the same columns as above, shifted right
        /// by the leading PodNo. Size is 7, and several readers also use it as the number of rows
        /// each pod has, which matches the seven items per pod in the default file.
        /// </summary>
        private enum ANALYZE_SET_TBL_POS_DS10M
        {
            PodNo = 0,
            ID,
            Title,
            Value,
            Range,
            RangeType,
            Unit,
            Size

        };

        /// <summary>
        /// Column positions in the oven table, matching OVEN_SET_TBL_HEADER. Size, 5, is the
        /// minimum field count a line needs in SetOvenTblFromFile.
        /// </summary>
        private enum OVEN_SET_TBL_POS
        {
            ID = 0,
            ZoneNumber,
            Temperature,
            Length,
            Type,
            Size
        };
        
        /// <summary>
        /// Column positions in the single-row reflow table, matching REFLOW_SET_TBL_HEADER. Size,
        /// 7, is the minimum field count accepted by SetReflowTblFromFile.
        /// </summary>
        private enum REFLOW_SET_TBL_POS
        {
            Date = 0,
            Name,
            MachineName,
            ConveyorSpeed,
            O2_Conc,
            FullLength,
            PreheatNumber,
            Size
        };

        /// <summary>
        /// Folder name below the application path, null until Read sets it. ReadOven and ReadReflow
        /// take its Length, so calling them before Read throws a NullReferenceException.
        /// </summary>
        string mDbFolder;
        private readonly string DATA_FOLDER = "DBData";

        private const string SEPARATOR = ",";
        private const string ANALYZE_SET_TBL = "Analyze_SetTbl.csv";
        /// <summary>
        /// Header line written first to the default CSV. ReadCSV turns its fields into column
        /// names, but cells are reached by position, so the enums depend on the column order, not
        /// on the spelling.
        /// </summary>
        private const string ANALYZE_TBL_HEADER = "ID,Title,Value,Range,RangeType,Unit";

        private const string OVEN_SET_TBL = "Oven_SetTbl.csv";
        private const string OVEN_SET_TBL_HEADER = "ID, ZoneNumber,Temperature, Length, Type";
        private const string REFLOW_SET_TBL = "Reflow_SetTbl2.csv";
        private const string REFLOW_SET_TBL_HEADER = "Date,Name,MachineName,ConveyorSpeed," +
                                 "O2_Conc,FullLength,PreheatNumber";

        private const string ANALYZE_SET_TBL_DS10M = "Analyze_DS10M_SetTbl.csv";
        private const string ANALYZE_TBL_HEADER_DS10M = "PodNo,ID,Title,Value,Range,RangeType,Unit";

        /// <summary>
        /// Shared result flag written only by ReadAnalyze_DS10M. readTbl and the other loaders
        /// declare their own local bRes, which hides it.
        /// </summary>
        private bool bRes = false;

        /// <summary>
        /// In-memory tables filled by ReadCSV. The Read*SetTbl methods may replace these objects
        /// with new empty ones, so code must read the fields each time rather than keep a
        /// reference.
        /// </summary>
        DataTable mAnalyzeTbl = new DataTable();
        DataTable mOvenTbl = new DataTable();
        DataTable mReflowTbl = new DataTable();

        DataTable mAnalyzeTbl_DS10M = new DataTable();

        public AnalyzeFileIO()
        {
            mDbFolder = null;
        }

        /// <summary>
        /// Sets the folder name, creates the folder, then loads the analyze table, the reflow
        /// table, the oven table and the per-pod table in that order. Only the per-pod result is
        /// returned. The result of the analyze retry and the return values of ReadReflow and
        /// ReadOven are discarded.
        /// </summary>
        public bool Read()
        {
            mDbFolder = DATA_FOLDER;

            //フォルダが存在しなければ作る
            string folder = getDataFolderName(mDbFolder);

            // CreateDirectory also creates missing parent folders, so the first run builds the
            // whole path under Documents.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            if (!ReadAnalyzeSetTbl(mDbFolder))
            {
                System.Console.WriteLine("Read PumpSetTbl Error.");

                // The default file is written and read once more. If this second read also fails,
                // mAnalyzeTbl stays without rows and the getters below return empty lists.
                MakeDefaultDBFile_AnalyzeData(folder);
                ReadAnalyzeSetTbl(mDbFolder);
            }

            ReadReflow();
            ReadOven();

            return ReadAnalyze_DS10M();
        }

        /// <summary>
        /// Saves the four tables through SaveDB_DS10S. The folder comes from mDbFolder, so Read
        /// must have run first.
        /// </summary>
        public bool SaveDB()
        {
            return SaveDB_DS10S();
        }

        public bool SaveDB_DS10S()
        {
            // Each table is written in turn to its own CSV, overwriting the file, and the first
            // false stops the sequence. SaveTableToCSV returns true unless it throws, so a write
            // error surfaces as an exception, and the tables written before it stay written.
            string folder = getDataFolderName(mDbFolder);


            string tmp = folder + ANALYZE_SET_TBL;
            if (!SaveTableToCSV(mAnalyzeTbl, tmp, SEPARATOR))
            {
                return false;
            }

            tmp = folder + REFLOW_SET_TBL;
            if (!SaveTableToCSV(mReflowTbl, tmp, SEPARATOR))
            {
                return false;
            }

            tmp = folder + OVEN_SET_TBL;
            if (!SaveTableToCSV(mOvenTbl, tmp, SEPARATOR))
            {
                return false;
            }

            tmp = folder + ANALYZE_SET_TBL_DS10M;
            if (!SaveTableToCSV(mAnalyzeTbl_DS10M, tmp, SEPARATOR))
            {
                return false;
            }
            return true;


        }

        private bool ReadAnalyzeSetTbl( string dbFolder)
        {
            string folder = getDataFolderName(dbFolder);
            string filename = folder + ANALYZE_SET_TBL;

            if (!readTbl(filename, mAnalyzeTbl))
            {
                return false;
            }
            // A file with a header but no data rows still passes readTbl. The table is discarded
            // and replaced because ReadCSV adds columns from the header, and rereading into a
            // table that already has those column names would throw a DuplicateNameException.
            if (0 == mAnalyzeTbl.Rows.Count)
            {
                mAnalyzeTbl.Clear();
                mAnalyzeTbl.Dispose();
                mAnalyzeTbl = new DataTable();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false without a message when the file is missing. An IOException shows only the
        /// exception type name. Any other exception, such as a data line with fewer fields than the
        /// header, shows the generic text.
        /// </summary>
        private bool readTbl(string fileName, DataTable dataTbl)
        {
            bool bRes = false;

            string strExceptionMessage = "ReadCSVtoTable Error.";
            if (!File.Exists(fileName))
            {
                strExceptionMessage = String.Format("Not find {0}", fileName);
                return bRes;
            }

            try
            {
                bRes = ReadCSVtoTable(dataTbl, fileName, SEPARATOR);
            }
            catch (IOException ex)
            {
                strExceptionMessage = String.Format("{0}", ex.GetType().Name);
                MessageBox.Show(strExceptionMessage);
            }
            catch
            {
                MessageBox.Show(strExceptionMessage);
            }
            // A parse that throws leaves the columns and part of the rows in the table. It is
            // emptied, so that the caller's retry reads into it afresh.
            if (!bRes)
            {
                dataTbl.Reset();
            }

            return bRes;
        }

        /// <summary>
        /// Reads with a header line and without quote handling, so a quoted field keeps its quote
        /// characters. Success means at least one column was created; an empty file creates none
        /// and returns false.
        /// </summary>
        private bool ReadCSVtoTable(DataTable dt, string fileName, string separator)
        {
            bool hasHeader = true;
            bool quote = false;

            ReadCSV(dt, hasHeader, fileName, separator, quote);

            if (dt.Columns.Count < 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// dbFolderName is the full folder path ending in a separator, as built by
        /// getDataFolderName, because the file name is appended directly.
        /// </summary>
        private void MakeDefaultDBFile_AnalyzeData(string dbFolderName)
        {

            string filename = dbFolderName + ANALYZE_SET_TBL;
            MakeAnalyzeSetTblDefaultData(filename, ANALYZE_TBL_HEADER);
        }

        private void MakeAnalyzeSetTblDefaultData(string fileName, string sHeader)
        {
            StreamWriter sw = null;
            try
            {
                // Overwrites any existing file (append is false) and writes UTF-8.
                sw = new StreamWriter(fileName, false, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                if (sw != null)
                {
                    sw.Close();
                }
                // The file cannot be created: the error is shown and no default is written.
                MessageBox.Show(ex.Message);
                return;
            }
            // A header plus seven rows of six comma-separated fields, IDs 1 to 7, in
            // ANALYZE_SET_TBL_POS order.
            sw.WriteLine(sHeader);

            string defaultData = "1,Preheat,160,5,0,0";
            sw.WriteLine(defaultData);

            defaultData = "2,DipTime,2.0,0.2,0,0";
            sw.WriteLine(defaultData);

            defaultData = "3,SolderTemp,230,5,0,0";
            sw.WriteLine(defaultData);

            defaultData = "4,XSpeed,1.0,0.1,0,0";
            sw.WriteLine(defaultData);

            defaultData = "5,YSpeed,1.0,0.1,0,0";
            sw.WriteLine(defaultData);

            defaultData = "6,XSolderLength,1.0,0.1,0,0";
            sw.WriteLine(defaultData);

            defaultData = "7,YSolderLength,1.0,0.1,0,0";
            sw.WriteLine(defaultData);

            sw.Close();
        }

        /// <summary>
        /// Fills the caller's list with one string per table row in row order, so list index i
        /// matches row i and the index taken by the setters below. The same holds for the Title and
        /// Unit getters.
        /// </summary>
        public void getValueFromAnalyzeSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();

            foreach (DataRow dr in mAnalyzeTbl.Rows)
            {
                arrayList.Add(dr[(int)ANALYZE_SET_TBL_POS.Value].ToString());
            }
        }

        public void getRangeFromAnalyzeSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();
            // The range is shown only where RangeType reads exactly "0", and any other text,
            // including "00", gives "-". Example: a row with Range 5 and RangeType 0 adds "5";
            // with RangeType 1 it adds "-".
            string zero_str = 0.ToString();

            foreach (DataRow dr in mAnalyzeTbl.Rows)
            {
                if (zero_str.Equals(dr[(int)ANALYZE_SET_TBL_POS.RangeType].ToString()))
                {
                    arrayList.Add(dr[(int)ANALYZE_SET_TBL_POS.Range].ToString());
                }
                else
                {
                    arrayList.Add("-");
                }
            }
        }

        public void getJudgementRangeFromAnalyzeSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();

            // Three parallel lists are filled from the same rows, so position i in each refers to
            // the same row.
            ArrayList arraylist_value = new ArrayList();
            ArrayList arraylist_range = new ArrayList();
            ArrayList arraylist_rangetype = new ArrayList();

            foreach (DataRow dr in mAnalyzeTbl.Rows)
            {
                arraylist_value.Add(dr[(int)ANALYZE_SET_TBL_POS.Value].ToString());
                arraylist_range.Add(dr[(int)ANALYZE_SET_TBL_POS.Range].ToString());
                arraylist_rangetype.Add(dr[(int)ANALYZE_SET_TBL_POS.RangeType].ToString());
            }

            double dValue = 0;
            double dRange = 0;
            int iRangeType = 0;
            string strRange;

            for (int i = 0; i < arraylist_value.Count; i++)
            {
                dValue = DS10Constants.getStringToDouble(arraylist_value[i].ToString());
                dRange = DS10Constants.getStringToDouble(arraylist_range[i].ToString());
                iRangeType = DS10Constants.getStringToInt(arraylist_rangetype[i].ToString());

                // Example: Value 160 and Range 5 with the plus-minus type give "155 - 165". A
                // range type that matches none of the four constants adds nothing, so the result
                // can be shorter than the table and later positions shift.
                if (iRangeType == DS10Constants.RENGE_TYPE_PM)
                {
                    strRange = String.Format("{0} - {1}", dValue - dRange, dValue + dRange);
                    arrayList.Add(strRange);
                }
                else if (iRangeType == DS10Constants.RENGE_TYPE_MAX)
                {
                    // The max and min types show the resource prefix followed by Value alone;
                    // Range is not used for them.
                    strRange = Properties.Resources.RENGE_TYPE_MAX_STR + String.Format("{0}", dValue);
                    arrayList.Add(strRange);
                }
                else if (iRangeType == DS10Constants.RENGE_TYPE_MIN)
                {
                    strRange = Properties.Resources.RENGE_TYPE_MIN_STR + String.Format("{0}", dValue);
                    arrayList.Add(strRange);
                }
                else if (iRangeType == DS10Constants.RENGE_TYPE_UNUSE)
                {
                    strRange = "---";
                    arrayList.Add(strRange);
                }
            }
        }

        public void getTitleFromAnalyzeSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();

            foreach (DataRow dr in mAnalyzeTbl.Rows)
            {
                arrayList.Add(dr[(int)ANALYZE_SET_TBL_POS.Title].ToString());
            }
        }

        /// <summary>
        /// Converts each raw RangeType cell into display text through
        /// DS10Constants.GetRangeTypeStr, one entry per row.
        /// </summary>
        public void getRangeTypeFromAnalyzeSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();
            string str;

            foreach (DataRow dr in mAnalyzeTbl.Rows)
            {
                str = DS10Constants.GetRangeTypeStr(dr[(int)ANALYZE_SET_TBL_POS.RangeType].ToString());
                arrayList.Add(str);
            }
        }

        public void getUnitFromAnalyzeSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();

            foreach (DataRow dr in mAnalyzeTbl.Rows)
            {
                arrayList.Add(dr[(int)ANALYZE_SET_TBL_POS.Unit].ToString());
            }
        }

        /// <summary>
        /// index is a row position as used by the getters, and a value outside the table throws.
        /// AcceptChanges commits the edit at once, so the table keeps no pending changes. Nothing
        /// reaches disk until SaveDB.
        /// </summary>
        public void setValueToAnalyzeSetTbl_WhereIndex(int index, string data)
        {
            mAnalyzeTbl.Rows[index][(int)ANALYZE_SET_TBL_POS.Value] = data;
            mAnalyzeTbl.AcceptChanges();
        }

        /// <summary>
        /// Same row addressing and immediate commit as the Value setter; the string is stored as
        /// given.
        /// </summary>
        public void setRangeToAnalyzeSetTbl_WhereIndex(int index, string data)
        {
            mAnalyzeTbl.Rows[index][(int)ANALYZE_SET_TBL_POS.Range] = data;
            mAnalyzeTbl.AcceptChanges();
        }

        public void setRangeTypeToAnalyzeSetTbl_WhereIndex(int index, string data)
        {
            mAnalyzeTbl.Rows[index][(int)ANALYZE_SET_TBL_POS.RangeType] = data;
            mAnalyzeTbl.AcceptChanges();
        }

        /// <summary>
        /// Appends to fileName rather than overwriting it, so the section follows whatever the
        /// caller already wrote. Each SaveText call opens and closes the file.
        /// </summary>
        public bool saveAnalyzeTblToFile(string fileName)
        {
            FileIO fileIO = new FileIO();

            string saveStr = "[Analyze Data]\r\n";
            if (!SaveText(false, fileName, saveStr))
            {
                return false;
            }

            // Same column list as ANALYZE_TBL_HEADER, written literally with CRLF.
            saveStr = "ID,Title,Value,Range,RangeType,Unit\r\n";
            if (!SaveText(false, fileName, saveStr))
            {
                return false;
            }

            // Fields are joined without quoting, so a value that contains a comma would split into
            // extra fields when it is read back with Split(',').
            foreach (DataRow dr in mAnalyzeTbl.Rows)
            {
                saveStr = dr[(int)ANALYZE_SET_TBL_POS.ID].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS.Title].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS.Value].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS.Range].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS.RangeType].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS.Unit].ToString();
                saveStr += "\r\n";

                if (!SaveText(false, fileName, saveStr))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same layout as saveAnalyzeTblToFile, but built in a StringBuilder. AppendLine ends lines
        /// with Environment.NewLine instead of a literal CRLF, and the method always returns true.
        /// </summary>
        public bool saveAnalyzeTblToFile_DS10S(StringBuilder sb)
        {
            string saveStr = "[Analyze Data]";
            sb.AppendLine(saveStr);

            saveStr = ANALYZE_TBL_HEADER;
            sb.AppendLine(saveStr);

            foreach (DataRow dr in mAnalyzeTbl.Rows)
            {
                saveStr = dr[(int)ANALYZE_SET_TBL_POS.ID].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS.Title].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS.Value].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS.Range].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS.RangeType].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS.Unit].ToString();
                sb.AppendLine(saveStr);
            }
            return true;
        }

        /// <summary>
        /// Reads the [Analyze Data] section back into the existing rows of mAnalyzeTbl by position.
        /// No rows are added, so the table must already hold as many rows as there are data lines.
        /// </summary>
        public bool readAnalyzeTblFromFile(string fileName)
        {
            string[] lines;
            // File.ReadAllLines throws if the file cannot be opened, and that exception is not
            // caught here.
            lines = System.IO.File.ReadAllLines(fileName);

            int maxLine = lines.Length;

            if (maxLine < 1)
            {
                return false;
            }

            int index;

            // A result below 1 ends the read, so the title must appear on the second line or
            // later.
            index = DS10Constants.SearchDataTitle("[Analyze Data]", lines);

            if (index < 1)
            {
                return false;
            }

            // Skips the title to reach the header line, then the header to reach the first data
            // line; if either is missing the method returns false. Example: title at 3, header at
            // 4, data from 5.
            index++;
            if (index >= maxLine)
            {
                return false;
            }

            string hdrline;
            hdrline = lines[index];
            index++;
            if (index >= maxLine)
            {
                return false;
            }

            // Up to seven data lines (ANALYZE_SET_TBL_POS_DS10M.Size) go to rows 0 to 6, and the
            // loop stops early at the end of the file. If the section is shorter, lines after it,
            // such as the next title, are consumed too; SetAnalyzeTblFromFile skips them because
            // they have too few fields.
            for (int i = 0; i < (int)ANALYZE_SET_TBL_POS_DS10M.Size; i++)
            {
                SetAnalyzeTblFromFile(i, lines[index]);
                index++;
                if (index >= maxLine)
                {
                    break;
                }
            }

            // Commits all the edited rows in one step.
            mAnalyzeTbl.AcceptChanges();

            return true;
        }

        /// <summary>
        /// First set to true replaces the file and false appends to it, both in UTF-8. Any
        /// exception is caught and reported only as false, so the caller learns nothing about the
        /// cause.
        /// </summary>
        private bool SaveText(bool First, string fileName, string str)
        {
            Encoding enc = Encoding.UTF8;
            bool Bres = true;
            try
            {
                if (true == First)
                {
                    System.IO.File.WriteAllText(fileName, str, enc);
                }
                else
                {
                    System.IO.File.AppendAllText(fileName, str, enc);
                }
            }
            catch
            {
                Bres = false;
            }
            return Bres;
        }

        private void SetAnalyzeTblFromFile(int index, string line)
        {
            string[] parameters;

            // Lines with fewer than six fields are ignored and leave the row unchanged. Fields
            // beyond Unit are dropped. index must be an existing row, or the indexer throws.
            parameters = line.Split(',');

            if (parameters.Length < (int)ANALYZE_SET_TBL_POS.Size)
            {
                return;
            }

            DataRow dr = mAnalyzeTbl.Rows[index];

            dr[(int)ANALYZE_SET_TBL_POS.ID] = parameters[(int)ANALYZE_SET_TBL_POS.ID];
            dr[(int)ANALYZE_SET_TBL_POS.Title] = parameters[(int)ANALYZE_SET_TBL_POS.Title];
            dr[(int)ANALYZE_SET_TBL_POS.Value] = parameters[(int)ANALYZE_SET_TBL_POS.Value];
            dr[(int)ANALYZE_SET_TBL_POS.Range] = parameters[(int)ANALYZE_SET_TBL_POS.Range];
            dr[(int)ANALYZE_SET_TBL_POS.RangeType] = parameters[(int)ANALYZE_SET_TBL_POS.RangeType];
            dr[(int)ANALYZE_SET_TBL_POS.Unit] = parameters[(int)ANALYZE_SET_TBL_POS.Unit];
        }

        private string getDataFolderName(string dbFolder)
        {
            // Gives Documents\ixmetor\DS-10S\<dbFolder>\ with a trailing backslash, so file names
            // are appended directly.
            return GetAppPath() + "\\" + dbFolder + "\\";
        }

        private string GetAppPath()
        {
            string appPath;
            appPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            appPath += "\\ixmetor\\DS-10S\\";
            return appPath;
        }

        /// <summary>
        /// Public helper that appends columns and rows to dt without clearing it first, so it
        /// expects a table with no columns. With hasHeader the first record names the columns.
        /// Without it, unnamed columns are added and the first record becomes a data row.
        /// </summary>
        public void ReadCSV(DataTable dt, bool hasHeader, string fileName, string separator, bool quote)
        {
            using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(fileName, Encoding.UTF8))
            {
                //読取方法指定
                parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;

                //区切り位置指定
                parser.SetDelimiters(separator);

                //フィールドを囲んでいるダブルクォートの有効
                parser.HasFieldsEnclosedInQuotes = quote;

                //列設定
                if (!parser.EndOfData)
                {
                    // The first record sets the column count for the whole file.
                    string[] fields = parser.ReadFields();
                    int colCount = fields.Length;
                    //ヘッダ有無で判断
                    if (hasHeader)
                    {
                        for (int col = 0; col < colCount; col++)
                        {
                            dt.Columns.Add(new DataColumn(fields[col]));
                        }
                    }
                    else
                    {
                        for (int col = 0; col < colCount; col++)
                        {
                            dt.Columns.Add(new DataColumn());
                        }

                        DataRow dtRow = dt.NewRow();
                        for (int col = 0; col < colCount; col++)
                        {
                            dtRow[col] = fields[col];
                        }
                        dt.Rows.Add(dtRow);
                    }
                }

                //一行読込ループ
                while (!parser.EndOfData)
                {
                    //フィールドを配列読込
                    string[] fields = parser.ReadFields();

                    DataRow dtRow = dt.NewRow();

                    // Each later record fills exactly as many cells as there are columns. Extra
                    // fields are dropped, and a shorter record throws IndexOutOfRangeException,
                    // which readTbl catches.
                    for (int col = 0; col < dt.Columns.Count; col++)
                    {
                        dtRow[col] = fields[col];
                    }
                    dt.Rows.Add(dtRow);
                }
            }
        }

        /// <summary>
        /// Writes dt to fileName and replaces the file. With a nonempty quote, each value is
        /// wrapped in it and every quote inside the value is replaced by replace: quote "\"" and
        /// replace "\"\"" turn a"b into "a""b". With an empty quote, values are written as they
        /// are.
        /// </summary>
        public void SaveToCSV(DataTable dt, string fileName, bool hasHeader, string separator, string quote, string replace)
        {
            int intRowCount = dt.Rows.Count;
            int intColCount = dt.Columns.Count;
            string saveWord;

            using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                //ヘッダー部
                if (hasHeader)
                {
                    for (int col = 0; col < intColCount; col++)
                    {
                        if (quote != "")
                        {
                            saveWord = dt.Columns[col].ColumnName.Replace(quote, replace);
                        }
                        else
                        {
                            saveWord = dt.Columns[col].ColumnName;
                        }

                        // The last column ends the line instead of adding a separator, so a row of
                        // three columns becomes a,b,c followed by a newline.
                        if (col != intColCount - 1)
                        {
                            sw.Write(quote + saveWord + quote + separator);
                        }
                        else
                        {
                            sw.WriteLine(quote + saveWord + quote);
                        }
                    }
                }

                //データ部
                for (int row = 0; row < intRowCount; row++)
                {
                    for (int col = 0; col < intColCount; col++)
                    {
                        if (quote != "")
                        {
                            saveWord = dt.Rows[row][col].ToString().Replace(quote, replace);
                        }
                        else
                        {
                            saveWord = dt.Rows[row][col].ToString();
                        }

                        if (col != intColCount - 1)
                        {
                            sw.Write(quote + saveWord + quote + separator);
                        }
                        else
                        {
                            sw.WriteLine(quote + saveWord + quote);
                        }
                    }
                }
                sw.Close();
            }
        }

        /// <summary>
        /// Writes the header and rows with the class separator and no quoting. The result is true
        /// whenever SaveToCSV returns, so errors arrive as exceptions.
        /// </summary>
        private bool SaveTableToCSV(DataTable dt, string fileName, string separator)
        {
            bool hasHeader = true;
            SaveToCSV(dt, fileName, hasHeader, SEPARATOR, String.Empty, String.Empty);
            return true;
        }

        /// <summary>
        /// OvenSetTable Section
        /// </summary>
        public bool ReadOven()
        {
            // Needs Read to have set mDbFolder and created the folder; otherwise it returns false
            // and leaves the table as it is.
            if (mDbFolder.Length < 1)
            {
                return false;
            }

            string folder = getDataFolderName(mDbFolder);

            if (!Directory.Exists(folder))
            {
                return false;
            }

            bool bRes = true;
            if (!ReadOvenSetTbl(mDbFolder))
            {
                System.Console.WriteLine("Read OvenSetTbl Error.");

                // The default file is written and read again, and the method returns the result of
                // that second read.
                MakeDefaultDBFile_OvenData(folder);

                bRes = false;
                if (ReadOvenSetTbl(mDbFolder))
                {
                    bRes = true;
                }
            }
            return bRes;
        }

        private bool ReadOvenSetTbl(string dbFolder)
        {
            string folder = getDataFolderName(dbFolder);
            string filename = folder + OVEN_SET_TBL;

            if (!readTbl(filename, mOvenTbl))
            {
                return false;
            }

            // As with the analyze table, an empty table is replaced so that a retry can add the
            // header columns again.
            if (0 == mOvenTbl.Rows.Count)
            {
                mOvenTbl.Clear();
                mOvenTbl.Dispose();
                mOvenTbl = new DataTable();
                return false;
            }
            return true;
        }

        private void MakeDefaultDBFile_OvenData(string dbFolderName)
        {
            string filename = dbFolderName + OVEN_SET_TBL;
            MakeOvenSetTblDefaultData(filename, OVEN_SET_TBL_HEADER);
        }

        private void MakeOvenSetTblDefaultData(string fileName, string sHeader)
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(fileName, false, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                if (null != sw)
                {
                    sw.Close();
                }
                // The file cannot be created: the error is shown and no default is written.
                MessageBox.Show(ex.Message);
                return;
            }
            // Writes the header, then rows 1 to 5 with zone equal to ID and type 0, then rows 6
            // and 7 with type 1. Temperature and length start at 0. Example: i = 0 gives
            // "1,1,0,0,0".
            sw.WriteLine(sHeader);

            // This initial value is overwritten on the first pass of the loop.
            string defaultData = "1,1,0,0,0";
            for (int i = 0; i < 5; i++)
            {
                defaultData = String.Format("{0},{1},0,0,0", i + 1, i + 1);
                sw.WriteLine(defaultData);
            }

            defaultData = "6,6,0,0,1";
            sw.WriteLine(defaultData);
            defaultData = "7,7,0,0,1";
            sw.WriteLine(defaultData);

            sw.Close();
        }

        /// <summary>
        /// One temperature string per oven row in row order; the length getter below works the same
        /// way.
        /// </summary>
        public void getTempFromOvenSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();

            foreach (DataRow dr in mOvenTbl.Rows)
            {
                arrayList.Add(dr[(int)OVEN_SET_TBL_POS.Temperature].ToString());
            }
        }

        public void getLengthFromOvenSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();

            foreach (DataRow dr in mOvenTbl.Rows)
            {
                arrayList.Add(dr[(int)OVEN_SET_TBL_POS.Length].ToString());
            }
        }

        public void setTempToOvenSetTbl_WhereIndex(int index, string data)
        {
            DataRow dr = mOvenTbl.Rows[index];
            // The five preheat rows 0..4 get zone number index+1 and type 0. The dip rows 5 and 6
            // get zone 1 and type 1. The row is fetched first, so an index past the table throws
            // before these checks.
            if ((0 <= index) && (4 >= index))
            {
                dr[(int)OVEN_SET_TBL_POS.Temperature] = data;
                dr[(int)OVEN_SET_TBL_POS.ZoneNumber] = (index + 1).ToString();
                dr[(int)OVEN_SET_TBL_POS.Type] = "0";
            }
            else if (5 == index)
            {
                dr[(int)OVEN_SET_TBL_POS.Temperature] = data;
                dr[(int)OVEN_SET_TBL_POS.ZoneNumber] = 1;
                dr[(int)OVEN_SET_TBL_POS.Type] = "1";
            }
            else if (6 == index)
            {
                dr[(int)OVEN_SET_TBL_POS.Temperature] = data;
                dr[(int)OVEN_SET_TBL_POS.ZoneNumber] = 1;
                dr[(int)OVEN_SET_TBL_POS.Type] = "1";
            }

            mOvenTbl.AcceptChanges();
        }

        public void setLengthToOvenSetTbl_WhereIndex(int index, string data)
        {
            DataRow dr = mOvenTbl.Rows[index];

            // The length is stored before the index checks, so any existing row gets the new
            // length even when no branch below matches.
            dr[(int)OVEN_SET_TBL_POS.Length] = data;

            // Rows 0 to 5 get zone index+1 and type 0. At index 6 the length just written is
            // replaced by "0", and the row gets zone 1 and type 1.
            if ((0 <= index) && (5 >= index))
            {
                dr[(int)OVEN_SET_TBL_POS.Length] = data;
                dr[(int)OVEN_SET_TBL_POS.ZoneNumber] = (index + 1).ToString();
                dr[(int)OVEN_SET_TBL_POS.Type] = "0";
            }
            else if (6 == index)
            {
                dr[(int)OVEN_SET_TBL_POS.Length] = "0";
                dr[(int)OVEN_SET_TBL_POS.ZoneNumber] = 1;
                dr[(int)OVEN_SET_TBL_POS.Type] = "1";
            }
            else if (7 == index)
            {
                dr[(int)OVEN_SET_TBL_POS.Length] = "0";
                dr[(int)OVEN_SET_TBL_POS.ZoneNumber] = 1;
                dr[(int)OVEN_SET_TBL_POS.Type] = "1";
            }

            mOvenTbl.AcceptChanges();
        }

        /// <summary>
        /// Appends the [Oven Data] section, its header and one CRLF line per row to fileName, in
        /// the same way as the analyze section.
        /// </summary>
        public bool saveOvenTblToFile(string fileName)
        {
            FileIO fileIO = new FileIO();

            string saveStr = "[Oven Data]\r\n";
            if (!SaveText(false, fileName, saveStr))
            {
                return false;
            }

            saveStr = "ID, ZoneNumber,Temperature, Length, Type\r\n";
            if (!SaveText(false, fileName, saveStr))
            {
                return false;
            }

            foreach (DataRow dr in mOvenTbl.Rows)
            {
                saveStr = dr[(int)OVEN_SET_TBL_POS.ID].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)OVEN_SET_TBL_POS.ZoneNumber].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)OVEN_SET_TBL_POS.Temperature].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)OVEN_SET_TBL_POS.Length].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)OVEN_SET_TBL_POS.Type].ToString();
                saveStr += "\r\n";

                if (!SaveText(false, fileName, saveStr))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// StringBuilder form of the oven section. The header comes from OVEN_SET_TBL_HEADER, which
        /// is identical to the literal in the file variant.
        /// </summary>
        public bool saveOvenTblToFile_DS10S(StringBuilder sb)
        {
            string saveStr = "[Oven Data]";
            sb.AppendLine(saveStr);

            saveStr = OVEN_SET_TBL_HEADER;
            sb.AppendLine(saveStr);

            foreach (DataRow dr in mOvenTbl.Rows)
            {
                saveStr = dr[(int)OVEN_SET_TBL_POS.ID].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)OVEN_SET_TBL_POS.ZoneNumber].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)OVEN_SET_TBL_POS.Temperature].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)OVEN_SET_TBL_POS.Length].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)OVEN_SET_TBL_POS.Type].ToString();
                sb.AppendLine(saveStr);
            }
            return true;
        }

        /// <summary>
        /// Same section walk as readAnalyzeTblFromFile, then up to seven lines into oven rows 0 to
        /// 6, which must already exist.
        /// </summary>
        public bool readOvenTblFromFile(string fileName)
        {
            string[] lines;
            lines = System.IO.File.ReadAllLines(fileName);

            int maxLine = lines.Length;

            if (maxLine < 1)
            {
                return false;
            }

            int index;

            index = DS10Constants.SearchDataTitle("[Oven Data]", lines);

            if (index < 1)
            {
                return false;
            }

            index++;
            if (index >= maxLine)
            {
                return false;
            }

            String hdrline;
            hdrline = lines[index];
            index++;
            if (index >= maxLine)
            {
                return false;
            }

            // The count of 7 is the number of rows in the default oven file.
            for (int i = 0; i < 7; i++)
            {
                SetOvenTblFromFile(i, lines[index]);
                index++;
                if (index >= maxLine)
                {
                    break;
                }
            }

            mOvenTbl.AcceptChanges();

            return true;
        }

        private void SetOvenTblFromFile(int index, string line)
        {
            string[] parameters;

            parameters = line.Split(',');

            // Lines with fewer than five fields leave the row as it is.
            if (parameters.Length < (int)OVEN_SET_TBL_POS.Size)
            {
                return;
            }

            DataRow dr = mOvenTbl.Rows[index];
            dr[(int)OVEN_SET_TBL_POS.ID] = parameters[(int)OVEN_SET_TBL_POS.ID];
            dr[(int)OVEN_SET_TBL_POS.ZoneNumber] = parameters[(int)OVEN_SET_TBL_POS.ZoneNumber];
            dr[(int)OVEN_SET_TBL_POS.Temperature] = parameters[(int)OVEN_SET_TBL_POS.Temperature];
            dr[(int)OVEN_SET_TBL_POS.Length] = parameters[(int)OVEN_SET_TBL_POS.Length];
            dr[(int)OVEN_SET_TBL_POS.Type] = parameters[(int)OVEN_SET_TBL_POS.Type];
        }

        /// <summary>
        /// Sums the Length cells of the first PreheatNum rows and always includes row 0. Example:
        /// lengths 100, 200 and 300 with PreheatNum 3 give 600, and PreheatNum 0 or 1 gives 100. An
        /// empty table, or a PreheatNum larger than the row count, makes the list indexer throw.
        /// </summary>
        public int getFullLengthFromOvenTbl(int PreheatNum)
        {
            int iFullLength = 0;
            ArrayList arrayList = new ArrayList();

            getLengthFromOvenSetTbl(arrayList);

            iFullLength = DS10Constants.getStringToInt(arrayList[0].ToString());

            for (int lp = 1; lp < PreheatNum; lp++)
            {
                if (lp > PreheatNum) break;

                iFullLength += DS10Constants.getStringToInt(arrayList[lp].ToString());
            }
            return iFullLength;
        }

        /// <summary>
        /// ReflowSetTable Section
        /// </summary>
        public bool ReadReflow()
        {

            // Same folder checks and default-and-retry pattern as ReadOven, for the reflow file.
            if (mDbFolder.Length < 1)
            {
                return false;
            }

            string folder = getDataFolderName(mDbFolder);

            if (!Directory.Exists(folder))
            {
                return false;
            }

            bool bRes = true;
            if (!ReadReflowSetTbl(mDbFolder))
            {
                System.Console.WriteLine("Read ReflowSetTbl Error.");

                MakeDefaultDBFile_ReflowData(folder);

                bRes = false;
                if (ReadReflowSetTbl(mDbFolder))
                {
                    bRes = true;
                }
            }
            return bRes;
        }

        private bool ReadReflowSetTbl(string dbFolder)
        {
            string folder = getDataFolderName(dbFolder);
            string filename = folder + REFLOW_SET_TBL;

            if (!readTbl(filename, mReflowTbl))
            {
                return false;
            }

            if (0 == mReflowTbl.Rows.Count)
            {
                mReflowTbl.Clear();
                mReflowTbl.Dispose();
                mReflowTbl = new DataTable();
                return false;
            }
            return true;
        }

        private void MakeDefaultDBFile_ReflowData(string dbFolderName)
        {
            string filename = dbFolderName + REFLOW_SET_TBL;
            MakeReflowSetTblDefaultData(filename, REFLOW_SET_TBL_HEADER);
        }

        private void MakeReflowSetTblDefaultData(string fileName, string sHeader)
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(fileName, false, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                if (null != sw)
                {
                    sw.Close();
                }
                // The file cannot be created: the error is shown and no default is written.
                MessageBox.Show(ex.Message);
                return;
            }
            sw.WriteLine(sHeader);

            // One data row of seven fields. The table is used as a single record, and every getter
            // and setter below reads or writes row 0.
            string defaultData = "Date,Name,Machine Name,0.0,0,0,5";
            sw.WriteLine(defaultData);

            sw.Close();
        }

        /// <summary>
        /// Row 0 must exist. ReadReflowSetTbl rejects a file with no rows, but if the default retry
        /// also failed, the table has no rows and this indexer throws.
        /// </summary>
        public string getDateFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.Date].ToString();
        }

        public void setDateToReflowSetTbl(string data)
        {
            mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.Date] = data;
            mReflowTbl.AcceptChanges();
        }

        public string getNameFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.Name].ToString();
        }

        public void setNameToReflowSetTbl(string data)
        {
            mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.Name] = data;
            mReflowTbl.AcceptChanges();
        }

        public string getMachineNameFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.MachineName].ToString();
        }

        public void setMachineNameToReflowSetTbl(string data)
        {
            mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.MachineName] = data;
            mReflowTbl.AcceptChanges();
        }

        public string getConvSpeedFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.ConveyorSpeed].ToString();
        }

        public void setConvSpeedToReflowSetTbl(string data)
        {
            mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.ConveyorSpeed] = data;
            mReflowTbl.AcceptChanges();
        }

        public string getO2ConcFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.O2_Conc].ToString();
        }

        public void setO2ConcToReflowSetTbl(string data)
        {
            mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.O2_Conc] = data;
            mReflowTbl.AcceptChanges();
        }

        public string getFullLengthFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.FullLength].ToString();
        }

        public string getPreheatNumberFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.PreheatNumber].ToString();
        }

        public void setPreheatNumberToReflowSetTbl(string data)
        {
            mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.PreheatNumber] = data;
            mReflowTbl.AcceptChanges();
        }

        /// <summary>
        /// Appends the [Reflow Data] section to fileName; with one row this is a single data line.
        /// </summary>
        public bool saveReflowTblToFile(string fileName)
        {
            FileIO fileIO = new FileIO();

            string saveStr = "[Reflow Data]\r\n";
            if (!SaveText(false, fileName, saveStr))
            {
                return false;
            }

            saveStr = "Date,Name,MachineName,ConveyorSpeed,O2_Conc,FullLength,PreheatNumber\r\n";
            if (!SaveText(false, fileName, saveStr))
            {
                return false;
            }

            foreach (DataRow dr in mReflowTbl.Rows)
            {
                saveStr = dr[(int)REFLOW_SET_TBL_POS.Date].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)REFLOW_SET_TBL_POS.Name].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)REFLOW_SET_TBL_POS.MachineName].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)REFLOW_SET_TBL_POS.ConveyorSpeed].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)REFLOW_SET_TBL_POS.O2_Conc].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)REFLOW_SET_TBL_POS.FullLength].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)REFLOW_SET_TBL_POS.PreheatNumber].ToString();
                saveStr += "\r\n";

                if (!SaveText(false, fileName, saveStr))
                {
                    return false;
                }
            }
            return true;
        }

        public bool saveReflowTblToFile_DS10S(StringBuilder sb)
        {
            string saveStr = "[Reflow Data]";
            sb.AppendLine(saveStr);

            saveStr = REFLOW_SET_TBL_HEADER;
            sb.AppendLine(saveStr);

            foreach (DataRow dr in mReflowTbl.Rows)
            {
                saveStr = dr[(int)REFLOW_SET_TBL_POS.Date].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)REFLOW_SET_TBL_POS.Name].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)REFLOW_SET_TBL_POS.MachineName].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)REFLOW_SET_TBL_POS.ConveyorSpeed].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)REFLOW_SET_TBL_POS.O2_Conc].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)REFLOW_SET_TBL_POS.FullLength].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)REFLOW_SET_TBL_POS.PreheatNumber].ToString();
                sb.AppendLine(saveStr);
            }
            return true;
        }

        public bool readReflowTblFromFile(string fileName)
        {
            string[] lines;
            lines = System.IO.File.ReadAllLines(fileName);

            int maxLine = lines.Length;

            if (maxLine < 1)
            {
                return false;
            }

            int index;

            index = DS10Constants.SearchDataTitle("[Reflow Data]", lines);

            if (index < 1)
            {
                return false;
            }

            index++;
            if (index >= maxLine)
            {
                return false;
            }

            String hdrline;
            hdrline = lines[index];
            index++;
            if (index >= maxLine)
            {
                return false;
            }

            // Only the first line after the header is read, into row 0, which matches the
            // single-record layout.
            SetReflowTblFromFile(0, lines[index]);

            mReflowTbl.AcceptChanges();

            return true;
        }

        private void SetReflowTblFromFile(int index, string line)
        {
            string[] parameters;

            parameters = line.Split(',');

            // Lines with fewer than seven fields are ignored, and row 0 keeps its old values.
            if (parameters.Length < (int)REFLOW_SET_TBL_POS.Size)
            {
                return;
            }

            DataRow dr = mReflowTbl.Rows[index];

            dr[(int)REFLOW_SET_TBL_POS.Date] = parameters[(int)REFLOW_SET_TBL_POS.Date];
            dr[(int)REFLOW_SET_TBL_POS.Name] = parameters[(int)REFLOW_SET_TBL_POS.Name];
            dr[(int)REFLOW_SET_TBL_POS.MachineName] = parameters[(int)REFLOW_SET_TBL_POS.MachineName];
            dr[(int)REFLOW_SET_TBL_POS.ConveyorSpeed] = parameters[(int)REFLOW_SET_TBL_POS.ConveyorSpeed];
            dr[(int)REFLOW_SET_TBL_POS.O2_Conc] = parameters[(int)REFLOW_SET_TBL_POS.O2_Conc];
            dr[(int)REFLOW_SET_TBL_POS.FullLength] = parameters[(int)REFLOW_SET_TBL_POS.FullLength];
            dr[(int)REFLOW_SET_TBL_POS.PreheatNumber] = parameters[(int)REFLOW_SET_TBL_POS.PreheatNumber];
        }

        /// <summary>
        /// Same default-and-retry pattern as ReadOven, but the result passes through the class
        /// field bRes before it is returned to Read.
        /// </summary>
        private bool ReadAnalyze_DS10M()
        {
            string folder = getDataFolderName(mDbFolder);

            bRes = true;
            if (!ReadAnalyzeSetTbl_DS10M(mDbFolder))
            {
                System.Console.WriteLine("Analyze_DS10M_SetTbl Error.");

                MakeDefaultDBFile_AnalyzeData_DS10M(folder);

                bRes = false;
                if (ReadAnalyzeSetTbl_DS10M(mDbFolder))
                {
                    bRes = true;
                }
            }
            return bRes;
        }

        private bool ReadAnalyzeSetTbl_DS10M(string dbFolder)
        {
            string folder = getDataFolderName(dbFolder);
            string filename = folder + ANALYZE_SET_TBL_DS10M;

            if (!readTbl(filename, mAnalyzeTbl_DS10M))
            {
                return false;
            }
            if (0 == mAnalyzeTbl_DS10M.Rows.Count)
            {
                mAnalyzeTbl_DS10M.Clear();
                mAnalyzeTbl_DS10M.Dispose();
                mAnalyzeTbl_DS10M = new DataTable();
                return false;
            }
            return true;
        }

        private void MakeDefaultDBFile_AnalyzeData_DS10M(string dbFolderName)
        {

            string filename = dbFolderName + ANALYZE_SET_TBL_DS10M;
            MakeAnalyzeSetTblDefaultData_DS10M(filename, ANALYZE_TBL_HEADER_DS10M);
        }

        private void MakeAnalyzeSetTblDefaultData_DS10M(string fileName, string sHeader)
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(fileName, false, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                if (sw != null)
                {
                    sw.Close();
                }
                // The file cannot be created: the error is shown and no default is written.
                MessageBox.Show(ex.Message);
                return;
            }
            // For each pod number from 1 to MAX_POD_NO, the same seven items are written with the
            // pod number prepended. The table therefore holds MAX_POD_NO blocks of seven rows in
            // pod order, and SetAnalyzeTblFromFile_DS10M relies on this order to compute row
            // positions.
            sw.WriteLine(sHeader);

            string strTemp = string.Empty;
            string podNoStr = string.Empty;

            for (int i = 0; i < DS10Constants.MAX_POD_NO; ++i)
            {
                // Example: i = 0 gives the prefix "1," and the first line "1,1,Preheat,160,5,0,0".
                podNoStr = String.Format("{0},", i + 1);

                strTemp = "1,Preheat,160,5,0,0";
                sw.WriteLine(podNoStr + strTemp);

                strTemp = "2,DipTime,2.0,0.2,0,0";
                sw.WriteLine(podNoStr + strTemp);

                strTemp = "3,SolderTemp,230,5,0,0";
                sw.WriteLine(podNoStr + strTemp);

                strTemp = "4,XSpeed,1.0,0.1,0,0";
                sw.WriteLine(podNoStr + strTemp);

                strTemp = "5,YSpeed,1.0,0.1,0,0";
                sw.WriteLine(podNoStr + strTemp);

                strTemp = "6,XSolderLength,1.0,0.1,0,0";
                sw.WriteLine(podNoStr + strTemp);

                strTemp = "7,YSolderLength,1.0,0.1,0,0";
                sw.WriteLine(podNoStr + strTemp);
            }

            sw.Close();
        }

        /// <summary>
        /// Reads the per-pod settings section only when the file version constant is at or above
        /// FILE_VER_NEW, then always the measured-data section; false from either stops the read.
        /// ReadAllLines throws for a file that cannot be opened.
        /// </summary>
        public bool ReadMeasureAnalyzeData(string fileName)
        {
            string[] lines;
            lines = System.IO.File.ReadAllLines(fileName);

            if (lines.Length < 1)
            {
                return false;
            }

            if (DS10Constants.FILE_VER >= DS10Constants.FILE_VER_NEW)
            {
                if (!readAnalyzeSet(lines))
                {
                    return false;
                }
            }

            if (!readAnalyzeData(lines))
            {
                return false;
            }

            return true;
        }

        private bool readAnalyzeSet(string[] lines)
        {
            int lim = lines.Length;
            if (lim < 1)
            {
                return false;
            }

            int index;

            index = DS10Constants.SearchDataTitle("[DS10M_ANALYZE_SET]", lines);

            if (index < 1)
            {
                return false;
            }

            index++;
            if (index >= lim)
            {
                return false;
            }

            // Lines are read one after another from just after the title, MAX_POD_NO times seven
            // of them, and line k goes to row k of mAnalyzeTbl_DS10M. An empty line or the end of
            // the file returns false, and rows already written keep their new values.
            string[] paramArray = new string[(int)ANALYZE_SET_TBL_POS_DS10M.Size];
            string lineWord = String.Empty;
            int arrayIdx = 0;
            for (int i = 0; i < DS10Constants.MAX_POD_NO; ++i)
            {
                for (int j = 0; j < (int)ANALYZE_SET_TBL_POS_DS10M.Size; ++j)
                {
                    // arrayIdx counts lines across both loops, so it runs from 0 to MAX_POD_NO*7-1
                    // and is also the row position.
                    if (index + arrayIdx >= lim) return false;
                    lineWord = lines[index + arrayIdx];

                    if (lineWord.Length < 1) return false;

                    // Split uses DS10Constants.DELIMITER, not SEPARATOR. A line with fewer than
                    // six fields makes setAnalyzeSet_DS10M throw.
                    paramArray = lineWord.Split(DS10Constants.DELIMITER);
                    setAnalyzeSet_DS10M(arrayIdx, paramArray);

                    ++arrayIdx;
                }
            }

            return true;
        }

        private bool readAnalyzeData(string[] lines)
        {
            int lim = lines.Length;
            if (lim < 1)
            {
                return false;
            }

            int index;

            index = DS10Constants.SearchDataTitle("[DS10M_MEASURE_ANALYZE_DATA]", lines);

            if (index < 1)
            {
                return false;
            }

            index++;
            if (index >= lim)
            {
                return false;
            }

            // analyzeDataItem is the shared measured-data holder from DS10Constants; setItem
            // receives the pod position i together with the adjusted fields.
            AnalyzeDataItem analyzeDataItem = DS10Constants.GetAnalyzeDataItem();

            string[] paramArray = new string[(int)ANALYZE_SET_TBL_POS_DS10M.Size];
            string lineWord = String.Empty;
            // Exactly five consecutive lines are expected, one per pod, starting right after the
            // title. A file that ends before them returns false.
            for (int i = 0; i < DS10Constants.MAX_POD_NO; ++i)
            {
                if (index >= lim) return false;
                lineWord = lines[index];
                if (lineWord.Length < 1) return false;
                

                paramArray = lineWord.Split(DS10Constants.DELIMITER);

                // Every pod's line goes through the dip-time scaling.
                CheckDipTime(paramArray);
                // CheckDipTime has already scaled field 1, and CheckDecimalPoint only touches
                // fields 0 and 2, so the two adjustments do not affect each other.
                CheckDecimalPoint(paramArray);
                analyzeDataItem.setItem(i, paramArray);

                ++index;
            }
            return true;
        }

        /// <summary>
        /// Changes strArray in place. A line with fewer than two fields, an empty field 1, or a
        /// field 1 without a dot is left alone.
        /// </summary>
        private void CheckDipTime(string[] strArray)
        {
            if (strArray.Length < 2) return;

            string dipTime = strArray[1];
            if (dipTime.Length < 1) return;

            int iDotIdx = dipTime.IndexOf(".");
            if (iDotIdx < 0)
            {
                return;
            }

            double dip = DS10Constants.getStringToDouble(dipTime);

            // A dip time written with a decimal point is scaled by ten. Example: "2.5" becomes
            // "25". Values without a dot are left as they are.
            strArray[1] = String.Format("{0}", dip*10);
        }

        /// <summary>
        /// Changes strArray in place. When IsDecimalPoint is false, fields 0 and 2 are rounded to
        /// whole numbers with the f0 format: "159.6" becomes "160". When it is true they stay as
        /// read. The array needs at least three fields, or the indexer throws.
        /// </summary>
        private void CheckDecimalPoint(string[] strArray)
        {
            if (DS10Constants.IsDecimalPoint())
            {
                return;
            }

            double dStrVal = 0;

            dStrVal = DS10Constants.getStringToDouble(strArray[0]);
            strArray[0] = string.Format("{0:f0}", dStrVal);

            dStrVal = DS10Constants.getStringToDouble(strArray[2]);
            strArray[2] = String.Format("{0:f0}", dStrVal);
        }

        private void setAnalyzeSet_DS10M(int index, string[] strArray)
        {
            DataRow dr = mAnalyzeTbl_DS10M.Rows[index];

            // The ANALYZE_SET_TBL_POS casts are only the positions 0 to 5 here, so field k of the
            // line goes to column k for k from 0 to 5 (PodNo through RangeType). The Unit column
            // keeps its previous value, and index must be an existing row.
            dr[(int)ANALYZE_SET_TBL_POS_DS10M.PodNo] = strArray[(int)ANALYZE_SET_TBL_POS.ID];
            dr[(int)ANALYZE_SET_TBL_POS_DS10M.ID] = strArray[(int)ANALYZE_SET_TBL_POS.Title];
            dr[(int)ANALYZE_SET_TBL_POS_DS10M.Title] = strArray[(int)ANALYZE_SET_TBL_POS.Value];
            dr[(int)ANALYZE_SET_TBL_POS_DS10M.Value] = strArray[(int)ANALYZE_SET_TBL_POS.Range];
            dr[(int)ANALYZE_SET_TBL_POS_DS10M.Range] = strArray[(int)ANALYZE_SET_TBL_POS.RangeType];
            dr[(int)ANALYZE_SET_TBL_POS_DS10M.RangeType] = strArray[(int)ANALYZE_SET_TBL_POS.Unit];
            mAnalyzeTbl_DS10M.AcceptChanges();
        }

        /// <summary>
        /// Appends two sections to fileName: the settings title with one line per per-pod row, then
        /// the measured-data title with one line per pod. The first failed write returns false and
        /// leaves a partial section in the file.
        /// </summary>
        public bool saveDS10M_AnalyzeData(string fileName)
        {
            string saveStr = "[DS10M_ANALYZE_SET]\r\n";
            if (!SaveText(false, fileName, saveStr))
            {
                return false;
            }

            if (!saveDS10M_AnalyzeSet(fileName))
            {
                return false;
            }

            saveStr = "[DS10M_MEASURE_ANALYZE_DATA]\r\n";
            if (!SaveText(false, fileName, saveStr))
            {
                return false;
            }

            if (!saveDS10M_MeasureData(fileName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same sequence as saveDS10M_AnalyzeData, appending to the given file.
        /// </summary>
        public bool saveDS10M_AnalyzeData_DS10S(string fileName)
        {
            string saveStr = "[DS10M_ANALYZE_SET]\r\n";
            if (!SaveText(false, fileName, saveStr))
            {
                return false;
            }

            if (!saveDS10M_AnalyzeSet(fileName))
            {
                return false;
            }

            saveStr = "[DS10M_MEASURE_ANALYZE_DATA]\r\n";
            if (!SaveText(false, fileName, saveStr))
            {
                return false;
            }

            if (!saveDS10M_MeasureData(fileName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// StringBuilder form of the two sections, in the layout that readAnalyzeSet and
        /// readAnalyzeData read back.
        /// </summary>
        public bool saveDS10M_AnalyzeData_DS10S(StringBuilder sb)
        {
            string saveStr = "[DS10M_ANALYZE_SET]";
            // The title is on its own line here, as in the file variant.
            sb.AppendLine(saveStr);

            if (!saveDS10M_AnalyzeSet_DS10S(sb))
            {
                return false;
            }

            saveStr = "[DS10M_MEASURE_ANALYZE_DATA]";
            sb.AppendLine(saveStr);

            if (!saveDS10M_MeasureData_DS10S(sb))
            {
                return false;
            }

            return true;
        }

        private bool saveDS10M_AnalyzeSet(string fileName)
        {
            string saveStr = string.Empty;

            // One CRLF line of seven fields per row in table order, so with the default layout the
            // pods follow each other in blocks of seven.
            foreach (DataRow dr in mAnalyzeTbl_DS10M.Rows)
            {
                saveStr = dr[(int)ANALYZE_SET_TBL_POS_DS10M.PodNo].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS_DS10M.ID].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS_DS10M.Title].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS_DS10M.Value].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS_DS10M.Range].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS_DS10M.RangeType].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS_DS10M.Unit].ToString();
                saveStr += "\r\n";

                if (!SaveText(false, fileName, saveStr))
                {
                    return false;
                }
            }
            return true;
        }

        private bool saveDS10M_AnalyzeSet_DS10S(StringBuilder sb)
        {
            string saveStr = string.Empty;

            foreach (DataRow dr in mAnalyzeTbl_DS10M.Rows)
            {
                saveStr = dr[(int)ANALYZE_SET_TBL_POS_DS10M.PodNo].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS_DS10M.ID].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS_DS10M.Title].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS_DS10M.Value].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS_DS10M.Range].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS_DS10M.RangeType].ToString();
                saveStr += SEPARATOR;
                saveStr += dr[(int)ANALYZE_SET_TBL_POS_DS10M.Unit].ToString();
                sb.AppendLine(saveStr);
            }
            return true;
        }

        private bool saveDS10M_MeasureData(string fileName)
        {
            AnalyzeDataItem analyzeDataItem = DS10Constants.GetAnalyzeDataItem();
            string saveStr = string.Empty;
            int iSavedPodNo_Idx = 0;

            for (int i = 0; i < DS10Constants.MAX_POD_NO; ++i)
            {
                // getItem is read after SetPodNo_Index(i), so each line holds what the shared item
                // returns while pod index i is selected. Items 0 to 5 are each followed by the
                // separator and item 6 ends the line, seven fields in all.
                DS10Constants.SetPodNo_Index(i);

                saveStr = string.Empty;
                for (int j = 0; j < (int)ANALYZE_SET_TBL_POS_DS10M.Unit; ++j)
                {
                    saveStr += analyzeDataItem.getItem(j);
                    saveStr += SEPARATOR;
                }
                saveStr += analyzeDataItem.getItem((int)ANALYZE_SET_TBL_POS_DS10M.Unit);
                saveStr += "\r\n";
                if (!SaveText(false, fileName, saveStr))
                {
                    return false;
                }
            }
            // After the loop the pod index is set to 0, whatever it was before the call.
            DS10Constants.SetPodNo_Index(iSavedPodNo_Idx);
            return true;
        }

        private bool saveDS10M_MeasureData_DS10S(StringBuilder sb)
        {
            AnalyzeDataItem analyzeDataItem = DS10Constants.GetAnalyzeDataItem();
            string saveStr = string.Empty;
            int iSavedPodNo_Idx = 0;

            for (int i = 0; i < DS10Constants.MAX_POD_NO; ++i)
            {
                DS10Constants.SetPodNo_Index(i);

                saveStr = string.Empty;
                for (int j = 0; j < (int)ANALYZE_SET_TBL_POS_DS10M.Unit; ++j)
                {
                    saveStr += analyzeDataItem.getItem(j);
                    saveStr += SEPARATOR;
                }
                saveStr += analyzeDataItem.getItem((int)ANALYZE_SET_TBL_POS_DS10M.Unit);
                sb.AppendLine(saveStr);
            }
            DS10Constants.SetPodNo_Index(iSavedPodNo_Idx);
            return true;
        }

        /// <summary>
        /// Looks up the target, range and range type of item index for pod_no and checks value
        /// against them. A null value, an unknown pod or fewer than seven rows for the pod give
        /// false. The unused type, or a type matching none of the four constants, gives true. index
        /// must be below the pod's row count, or the list indexer throws.
        /// </summary>
        public bool IsJudgement(int pod_no, int index, string value)
        {
            if (null == value) return false;

            double dValueForJudgement = DS10Constants.getStringToDouble(value);

            //目標値取得
            ArrayList arrayList_value = new ArrayList();
            getValueFromAnalyzeSetTbl_DS10M(pod_no, arrayList_value);

            if (arrayList_value.Count < (int)ANALYZE_SET_TBL_POS_DS10M.Size)
            {
                return false;
            }

            double dValue = DS10Constants.getStringToDouble(arrayList_value[index].ToString());

            //レンジ取得
            ArrayList arrayList_range = new ArrayList();
            getRangeFromAnalyzeSetTbl_DS10M(pod_no, arrayList_range);
            if (arrayList_range.Count < (int)ANALYZE_SET_TBL_POS_DS10M.Size)
            {
                return false;
            }

            // For rows whose RangeType is not "0", the entry here is "-"; dRange is used only by
            // the plus-minus check.
            string strRange = arrayList_range[index].ToString();
            double dRange = DS10Constants.getStringToDouble(strRange);

            //RangeType取得
            ArrayList arrayList_rangeType = new ArrayList();
            getRangeTypeNoFromAnalyzeSetTbl_DS10M(pod_no, arrayList_rangeType);

            if (arrayList_rangeType.Count < (int)ANALYZE_SET_TBL_POS_DS10M.Size)
            {
                return false;
            }

            // The type is parsed as an integer and held in a double, and comparing it with the
            // integer constants still matches exactly.
            double iRangeType = DS10Constants.getStringToInt(arrayList_rangeType[index].ToString());

            //判定
            bool bRet = true;
            if (iRangeType == DS10Constants.RENGE_TYPE_PM)
            {
                bRet = IsPlusMinusJudgement(dValue, dValueForJudgement, dRange);
            }
            else if (DS10Constants.RENGE_TYPE_MAX == iRangeType)
            {
                bRet = IsMaxJudgement(dValue, dValueForJudgement);
            }
            else if (DS10Constants.RENGE_TYPE_MIN == iRangeType)
            {
                bRet = IsMinJudgement(dValue, dValueForJudgement);
            }
            else if (DS10Constants.RENGE_TYPE_UNUSE == iRangeType)
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// judge is the target and value is the measurement. Both bounds are rounded to one decimal
        /// place and are inclusive. Example: target 160 with range 5 gives 155 to 165, so 165
        /// passes and 165.1 fails.
        /// </summary>
        private bool IsPlusMinusJudgement(double judge, double value, double range)
        {
            double dMax = Math.Round((judge + range), 1);
            double dMin = Math.Round((judge - range), 1);

            if (dMin <= value && value <= dMax)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A value equal to max passes; only a larger one fails. The min check below is the mirror
        /// image.
        /// </summary>
        private bool IsMaxJudgement(double max, double value)
        {
            if (value > max)
            {
                return false;
            }
            return true;
        }

        private bool IsMinJudgement(double min, double value)
        {
            if (value < min)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True unless the pod's range type for this item is the unused one, or the pod has fewer
        /// than seven rows.
        /// </summary>
        public bool IsJudgeDisplay(int pod_no, int index)
        {
            //RangeType取得
            ArrayList arrayList_rangeType = new ArrayList();
            getRangeTypeNoFromAnalyzeSetTbl_DS10M(pod_no, arrayList_rangeType);

            if (arrayList_rangeType.Count < (int)ANALYZE_SET_TBL_POS_DS10M.Size)
            {
                return false;
            }

            int iRangeType = DS10Constants.getStringToInt(arrayList_rangeType[index].ToString());

            if (DS10Constants.RENGE_TYPE_UNUSE == iRangeType)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pod numbers outside MIN_POD_NO to MAX_POD_NO return before Clear, so the caller's list
        /// keeps whatever it held. A row matches when its PodNo text equals pod_no.ToString(): "1"
        /// matches pod 1, "01" does not.
        /// </summary>
        public void getValueFromAnalyzeSetTbl_DS10M(int pod_no, ArrayList arrayList)
        {
            if (pod_no < DS10Constants.MIN_POD_NO) return;
            if (pod_no > DS10Constants.MAX_POD_NO) return;

            arrayList.Clear();
            string strPodNo = pod_no.ToString();
            foreach (DataRow dr in mAnalyzeTbl_DS10M.Rows)
            {
                if (strPodNo.Equals(dr[(int)ANALYZE_SET_TBL_POS_DS10M.PodNo].ToString()))
                {
                    arrayList.Add(dr[(int)ANALYZE_SET_TBL_POS_DS10M.Value].ToString());
                }
            }             
        }

        /// <summary>
        /// There is no pod range check here, so an unknown pod yields an empty list. The range is
        /// shown only where RangeType reads exactly "0".
        /// </summary>
        public void getRangeFromAnalyzeSetTbl_DS10M(int pod_no, ArrayList arrayList)
        {
            arrayList.Clear();
            string podNoStr = pod_no.ToString();
            string zero_str = 0.ToString();
            foreach (DataRow dr in mAnalyzeTbl_DS10M.Rows)
            {
                if (podNoStr.Equals(dr[(int)ANALYZE_SET_TBL_POS_DS10M.PodNo].ToString()))
                {
                    if (zero_str.Equals(dr[(int)ANALYZE_SET_TBL_POS_DS10M.RangeType].ToString()))
                    {
                        arrayList.Add(dr[(int)ANALYZE_SET_TBL_POS_DS10M.Range].ToString());
                    }
                    else
                    {
                        arrayList.Add("-");
                    }
                }
            }
        }

        /// <summary>
        /// Gives display text through GetRangeTypeStr for each row of the pod.
        /// getRangeTypeNoFromAnalyzeSetTbl_DS10M below returns the raw cells that IsJudgement and
        /// IsJudgeDisplay parse.
        /// </summary>
        public void getRangeTypeFromAnalyzeSetTbl_DS10M(int pod_no, ArrayList arrayList)
        {
            arrayList.Clear();
            string podNoStr = pod_no.ToString();
            string strRangeType = string.Empty;

            foreach (DataRow dr in mAnalyzeTbl_DS10M.Rows)
            {
                if (podNoStr.Equals(dr[(int)ANALYZE_SET_TBL_POS_DS10M.PodNo].ToString()))
                {
                    strRangeType = DS10Constants.GetRangeTypeStr(dr[(int)ANALYZE_SET_TBL_POS_DS10M.RangeType].ToString());
                    arrayList.Add(strRangeType);
                }
            }
        }

        public void getRangeTypeNoFromAnalyzeSetTbl_DS10M(int pod_no, ArrayList arrayList)
        {
            arrayList.Clear();
            string podNoStr = pod_no.ToString();
            string strRangeType = string.Empty;

            foreach (DataRow dr in mAnalyzeTbl_DS10M.Rows)
            {
                if (podNoStr.Equals(dr[(int)ANALYZE_SET_TBL_POS_DS10M.PodNo].ToString()))
                {
                    strRangeType = dr[(int)ANALYZE_SET_TBL_POS_DS10M.RangeType].ToString();
                    arrayList.Add(strRangeType);
                }
            }
        }

        /// <summary>
        /// Same formatting as getJudgementRangeFromAnalyzeSetTbl, restricted to the rows of pod_no.
        /// </summary>
        public void getJudgementRangeFromAnalyzeSetTbl_DS10M(int pod_no, ArrayList arrayList)
        {
            arrayList.Clear();
            string strPodNo = pod_no.ToString();

            ArrayList arraylist_value = new ArrayList();
            ArrayList arraylist_range = new ArrayList();
            ArrayList arraylist_rangetype = new ArrayList();

            foreach (DataRow dr in mAnalyzeTbl_DS10M.Rows)
            {
                if (strPodNo.Equals(dr[(int)ANALYZE_SET_TBL_POS_DS10M.PodNo].ToString()))
                {
                    arraylist_value.Add(dr[(int)ANALYZE_SET_TBL_POS_DS10M.Value].ToString());
                    arraylist_range.Add(dr[(int)ANALYZE_SET_TBL_POS_DS10M.Range].ToString());
                    arraylist_rangetype.Add(dr[(int)ANALYZE_SET_TBL_POS_DS10M.RangeType].ToString());
                }
            }

            double dValue = 0;
            double dRange = 0;
            int iRangeType = 0;
            string strRange;

            for (int i = 0; i < arraylist_value.Count; i++)
            {
                dValue = DS10Constants.getStringToDouble(arraylist_value[i].ToString());
                dRange = DS10Constants.getStringToDouble(arraylist_range[i].ToString());
                iRangeType = DS10Constants.getStringToInt(arraylist_rangetype[i].ToString());

                if (iRangeType == DS10Constants.RENGE_TYPE_PM)
                {
                    strRange = String.Format("{0} - {1}", dValue - dRange, dValue + dRange);
                    arrayList.Add(strRange);
                }
                else if (iRangeType == DS10Constants.RENGE_TYPE_MAX)
                {
                    strRange = Properties.Resources.RENGE_TYPE_MAX_STR + String.Format("{0}", dValue);
                    arrayList.Add(strRange);
                }
                else if (iRangeType == DS10Constants.RENGE_TYPE_MIN)
                {
                    strRange = Properties.Resources.RENGE_TYPE_MIN_STR + String.Format("{0}", dValue);
                    arrayList.Add(strRange);
                }
                else if (iRangeType == DS10Constants.RENGE_TYPE_UNUSE)
                {
                    strRange = "---";
                    arrayList.Add(strRange);
                }
            }
        }

        /// <summary>
        /// index counts only the rows of pod_no, in table order. Example: with the default layout,
        /// pod 2 and index 3 select the fourth row whose PodNo is "2", which is row 10. If no row
        /// matches, nothing changes, but AcceptChanges still runs.
        /// </summary>
        public void setValueToAnalyzeSetTbl_DS10M_WherePodNoandIndex(int pod_no, int index, string data)
        {
            string strPodNo = pod_no.ToString();

            int iWhereIndex = 0;

            foreach (DataRow dr in mAnalyzeTbl_DS10M.Rows)
            {
                if (strPodNo.Equals(dr[(int)ANALYZE_SET_TBL_POS_DS10M.PodNo].ToString()))
                {
                    if (iWhereIndex == index)
                    {
                        dr[(int)ANALYZE_SET_TBL_POS_DS10M.Value] = data;
                        break;
                    }
                    iWhereIndex++;
                }
            }
            mAnalyzeTbl_DS10M.AcceptChanges();
        }

        /// <summary>
        /// Same pod-relative addressing as the Value setter; the RangeType setter below works the
        /// same way.
        /// </summary>
        public void setRangeToAnalyzeSetTbl_DS10M_WherePodNoandIndex(int pod_no, int index, string data)
        {
            string strPodNo = pod_no.ToString();
            int iWhereIndex = 0;

            foreach (DataRow dr in mAnalyzeTbl_DS10M.Rows)
            {
                if (strPodNo.Equals(dr[(int)ANALYZE_SET_TBL_POS_DS10M.PodNo].ToString()))
                {
                    if (iWhereIndex == index)
                    {
                        dr[(int)ANALYZE_SET_TBL_POS_DS10M.Range] = data;
                        break;
                    }
                    iWhereIndex++;
                }
            }
            mAnalyzeTbl_DS10M.AcceptChanges();
        }

        public void setRangeTypeToAnalyzeSetTbl_DS10M_WherePodNoandIndex(int pod_no, int index, string data)
        {
            string strPodNo = pod_no.ToString();
            int iWhereIndex = 0;

            foreach (DataRow dr in mAnalyzeTbl_DS10M.Rows)
            {
                if (strPodNo.Equals(dr[(int)ANALYZE_SET_TBL_POS_DS10M.PodNo].ToString()))
                {
                    if (iWhereIndex == index)
                    {
                        dr[(int)ANALYZE_SET_TBL_POS_DS10M.RangeType] = data;
                        break;
                    }
                    iWhereIndex++;
                }
            }
            mAnalyzeTbl_DS10M.AcceptChanges();
        }

        /// <summary>
        /// Reads an [Analyze Data] section in the six-column single-pod layout and copies each line
        /// to the same item position in every pod block of mAnalyzeTbl_DS10M.
        /// </summary>
        public bool readAnalyzeTblFromFile_DS10M(string fileName)
        {
            string[] lines;
            lines = System.IO.File.ReadAllLines(fileName);

            int maxLine = lines.Length;

            if (maxLine < 1)
            {
                return false;
            }

            int index;

            index = DS10Constants.SearchDataTitle("[Analyze Data]", lines);

            if (index < 1)
            {
                return false;
            }

            index++;
            if (index >= maxLine)
            {
                return false;
            }

            string hdrline;
            hdrline = lines[index];
            index++;
            if (index >= maxLine)
            {
                return false;
            }

            // Reads up to seven lines, for item positions 0 to 6, and stops early at the end of
            // the file.
            for (int i = 0; i < (int)ANALYZE_SET_TBL_POS_DS10M.Size; i++)
            {
                SetAnalyzeTblFromFile_DS10M(i, lines[index]);
                index++;
                if (index >= maxLine)
                {
                    break;
                }
            }
            return true;
        }

        private void SetAnalyzeTblFromFile_DS10M(int index, string line)
        {
            string[] parameters = line.Split(',');

            // A line with fewer than six fields leaves every pod's row unchanged.
            if (parameters.Length < (int)ANALYZE_SET_TBL_POS.Size)
            {
                return;
            }

            for (int podNo_Idx = 0; podNo_Idx < DS10Constants.MAX_POD_NO; ++podNo_Idx)
            {
                // Rows are found by position, which relies on the default layout of seven rows per
                // pod in pod order. Example: item 2 for the third pod (podNo_Idx 2) is row 2 + 2*7
                // = 16. PodNo is rewritten as podNo_Idx+1, so the row stays matched to its block.
                int iRowIdx = index + (podNo_Idx * (int)ANALYZE_SET_TBL_POS_DS10M.Size);
                DataRow dr = mAnalyzeTbl_DS10M.Rows[iRowIdx];

                dr[(int)ANALYZE_SET_TBL_POS_DS10M.PodNo] = (podNo_Idx + 1).ToString();
                dr[(int)ANALYZE_SET_TBL_POS_DS10M.ID] = parameters[(int)ANALYZE_SET_TBL_POS.ID];
                dr[(int)ANALYZE_SET_TBL_POS_DS10M.Title] = parameters[(int)ANALYZE_SET_TBL_POS.Title];
                dr[(int)ANALYZE_SET_TBL_POS_DS10M.Value] = parameters[(int)ANALYZE_SET_TBL_POS.Value];
                dr[(int)ANALYZE_SET_TBL_POS_DS10M.Range] = parameters[(int)ANALYZE_SET_TBL_POS.Range];
                dr[(int)ANALYZE_SET_TBL_POS_DS10M.RangeType] = parameters[(int)ANALYZE_SET_TBL_POS.RangeType];
                dr[(int)ANALYZE_SET_TBL_POS_DS10M.Unit] = parameters[(int)ANALYZE_SET_TBL_POS.Unit];
            }
        }
    }
}
