/*
 * Reads and writes measurement text files through the shared DS10Constants state, and asks the
 * user for paths with file dialogs. A saved file holds a version line, a sampling time, a row
 * count, a blank line, one comma-separated line of seven analysis values, and another blank line.
 * One row per sample follows, giving a time and four channel values divided by 10, and then
 * whatever the AnalyzeDataItem save routine adds. The readers parse that layout back into shared
 * receive buffers, multiplying each value by 10, and overwrite the shared sampling time, row count
 * and file version as they go. One reader fills the main buffer and the other fills the dual-graph
 * buffer.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace DS10
{
    /// <summary>
    /// Holds no fields; every method works on DS10Constants state or on its arguments, so any
    /// instance behaves the same.
    /// </summary>
    public class FileIO
    {
        /// <summary>
        /// ファイル保存
        /// </summary>
        /// <param name="defFileName"></param>
        public void SaveData_DS10M(string defFileName)
        {
            // The header values come from the shared analysis item, and the row count and buffer
            // come from DS10Constants, so these must already hold the data to save.
            AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
            int PFDNum = DS10Constants.GetRcvDataSize();
            UInt16[,] mPFData = null;

            // 吸引流量ファイル保存
            if (true)
            {
                mPFData = DS10Constants.GetRcvBuff_PF();
                int SamplingTime = DS10Constants.GetSamplingTime();

                // 保存ファイル名
                defFileName = string.Concat(defFileName, " DS-10S Data.txt");

                // インスタンスを生成
                FileIO mFileIO = new FileIO();
                // A fresh instance is used; because FileIO keeps no state, this behaves like
                // calling the method on the current instance.
                mFileIO.SaveMeasureFile_DS10S(item, defFileName, SamplingTime, PFDNum, mPFData);
            }
        }

        /// <summary>
        /// Returns true for any name without opening the file.
        /// </summary>
        private bool ReadMeasureAnalyzeData_DS10M(string fileName)
        {
            return true;
        }

        /// <summary>
        /// ファイルを選択して測定データを読み込む
        /// </summary>
        /// <returns></returns>
        public bool ReadMeasurementFile()
        {
            string fileName = string.Empty;
            // A cancelled dialog returns false before any shared value is changed.
            if (!GetDataFileName(ref fileName))
                return false;

            if (fileName.Length < 1)
                return false;

            return ReadMeasurementFile_DS10M(fileName);
        }

        /// <summary>
        /// 吸引流量測定データを記録したファイルを読み込み、異常値を還元させる
        /// </summary>
        /// <returns></returns>
        public bool ReadMeasurementFile_DS10M(string fileName)
        {
            // An empty name returns false without opening anything.
            if (fileName.Length < 1)
                return false;

            string line = string.Empty;
            // This StreamReader constructor also detects a byte order mark, so files written with
            // or without one are read the same way.
            using (StreamReader sr = new StreamReader(fileName, System.Text.Encoding.GetEncoding("utf-8")))
            {
                /* ヘッダ情報 */
                // ファイルのバージョン情報
                if ((line = sr.ReadLine()) is null)
                    return false;

                // getFileVer turns a non-numeric first line into 0 instead of throwing.
                int fileVer = getFileVer(line);
                if (fileVer < DS10Constants.FILE_VER_OLD)
                {
                    // Version 2 gets its own message only when it is below FILE_VER_OLD; every
                    // other version below that gets ErrorMessage4.
                    if (fileVer == 2)
                        MessageBox.Show(Properties.Resources.ErrorMessage7);
                    else
                        MessageBox.Show(Properties.Resources.ErrorMessage4);

                    sr.Close();
                    return false;
                }

                // サンプリング時間
                if ((line = sr.ReadLine()) is null)
                    return false;

                if (fileVer < DS10Constants.FILE_VER_OLD)
                    return false;

                // From here on, the shared version, sampling time and row count are overwritten
                // before the rest of the file is checked, so a file that fails later still leaves
                // them changed; int.Parse throws if the line is not a whole number.
                DS10Constants.FILE_VER = fileVer;
                DS10Constants.SetSamplingTime(int.Parse(line));

                // 収録データ件数
                if ((line = sr.ReadLine()) is null)
                    return false;

                // PFDNum both bounds the row loop and becomes the shared data size.
                int PFDNum = int.Parse(line);
                DS10Constants.SetRcvDataSize(PFDNum);

                // 改行のみ行
                if ((line = sr.ReadLine()) is null)
                    return false;

                /* 測定ヘッダ情報 00=測定開始日, 01=規格値CH1, 02=規格値CH2, 03=規格値CH3, 04=規格値CH4, 05,06（旧 09, 10)=閾値 */
                if ((line = sr.ReadLine()) is null)
                    return false;

                // 規格値を取り込む
                AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
                // Only files older than FILE_VER_NEW take their analysis values from this header
                // line; for newer files the line is read but not parsed here.
                if (DS10Constants.FILE_VER < DS10Constants.FILE_VER_NEW)
                    item.ReadAnalyzeData_DS10S(line);

                /* センサ1, 2, 3, 4のデータを読む */
                // ヘッダ
                if ((line = sr.ReadLine()) is null)
                    return false;

                // The line consumed just above is the blank line the savers write after the
                // header. The shared buffer is filled in place by row index, so its second
                // dimension must be at least PFDNum.
                UInt16[,] buff = DS10Constants.GetRcvBuff_PF();

                char[] delim = new char[] { DS10Constants.DELIMITER };

                // Column 0 holds the time and is not read, because the savers rebuild it from the
                // sampling time. A blank row ends the loop early and leaves later buffer columns
                // holding their earlier contents. Running out of lines returns false with the
                // buffer partly overwritten.
                for (int i = 0; i < PFDNum; i++)
                {
                    if ((line = sr.ReadLine()) is null)
                        return false;

                    if (line.Length <= 0)
                        break;

                    string[] dataItem = line.Split(delim);

                    // Values go back to tenths by truncation, so "12.3" becomes 123. Fields 1 to 3
                    // must exist in every row; field 4 is optional.
                    buff[0, i] = (UInt16)(double.Parse(dataItem[1]) * 10);
                    buff[1, i] = (UInt16)(double.Parse(dataItem[2]) * 10);
                    // The third and fourth channels (indexes 2 and 3) also pass through
                    // CheckTimeData before they are stored.
                    buff[2, i] = DS10Constants.CheckTimeData((UInt16)(double.Parse(dataItem[3]) * 10));
                    if (dataItem.Length > 4)
                    {
                        buff[3, i] = DS10Constants.CheckTimeData((UInt16)(double.Parse(dataItem[4]) * 10));
                    }
                    else
                        buff[3, i] = 0;
                }

                sr.Close();

                // After the stream is closed, files of version 2 and above are reopened by
                // item.ReadFile. If that returns false, the whole read fails even though the
                // buffer is already filled.
                if (DS10Constants.FILE_VER > 1)
                {
                    if (!item.ReadFile(fileName))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 読み込むファイルを選択する
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool GetDataFileName(ref string fileName)
        {
            var dlg = new OpenFileDialog();

            // [ファイルの種類]に表示される選択肢を指定する
            dlg.Filter = Properties.Resources.FileIO_Msg1;
            // FilterIndex is 1-based, so this selects the first filter in FileIO_Msg1.
            dlg.FilterIndex = 1;

            // タイトルを設定する
            dlg.Title = Properties.Resources.FileIO_Msg2;
            // RestoreDirectory puts the process's current directory back after the dialog closes;
            // the starting folder is set separately from the remembered folder.
            dlg.RestoreDirectory = true;
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;

            // 前回のフォルダ
            dlg.InitialDirectory = DS10Constants.GetFileDataFolder();

            //ダイアログを表示する
            if (dlg.ShowDialog() != DialogResult.OK)
                return false;

            // The chosen folder is stored so that the next open dialog starts there.
            fileName = dlg.FileName;
            DS10Constants.SetFileDataFolder(Path.GetDirectoryName(dlg.FileName));
            return true;
        }

        /// <summary>
        /// ファイルのバージョンを取得
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private int getFileVer(string line)
        {
            int ver = 0;

            try
            {
                // Any parse failure, including a null line, is caught and yields 0.
                ver = int.Parse(line);
            }
            catch
            {
                ver = 0;
            }

            return ver;
        }

        /// <summary>
        /// Names positions 0 to 3 of a data row: the time, then the first three channels.
        /// </summary>
        private enum MEASUREMENT_DATA_POS
        {
            Time = 0,
            CH1,
            CH2,
            CH3,
        }

        /// <summary>
        /// Seva file, DS-10S
        /// </summary>
        /// <param name="item"></param>
        /// <param name="defFileName"></param>
        /// <param name="SampTime"></param>
        /// <param name="pfdnum"></param>
        /// <param name="pfd"></param>
        public void SaveMeasureFile_DS10S(AnalyzeDataItem item, string defFileName, int SampTime, int pfdnum, UInt16[,] pfd)
        {
            var dlg = new SaveFileDialog();

            // 既定のファイル名
            dlg.FileName = defFileName;

            // 初期フォルダ
            dlg.InitialDirectory = string.Empty;

            // [ファイルの種類]に表示される選択肢を指定する
            dlg.Filter = Properties.Resources.FileIO_Msg1;

            // [ファイルの種類]ではじめに
            // 「すべてのファイル」が選択されているようにする
            dlg.FilterIndex = 1;

            // タイトルを設定する
            dlg.Title = Properties.Resources.FileIO_Msg3;

            // 前回のフォルダを復元する
            dlg.RestoreDirectory = true;
            // OverwritePrompt asks before replacing an existing file. A cancel at that prompt or
            // in the dialog returns without writing anything or saving settings.
            dlg.OverwritePrompt = true;
            dlg.CheckPathExists = true;

            //ダイアログを表示する
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            string fileName = dlg.FileName;

            //ファイルに追記
            string line = string.Empty;

            // 情報データ => PF_
            StringBuilder sb = new StringBuilder();
            // The whole file is built in memory first and written in one step at the end.
            MakeFileHeader(sb, SampTime, pfdnum);

            // PF計測データ
            DS10Constants.SetPodNo_Index(0);
            {
                line = string.Empty;
                // Items 0 to 5 each take a trailing comma and item 6 ends the line, which gives
                // seven fields.
                for (int i = 0; i < 6; i++)
                {
                    line = string.Concat(line, item.getItem(i), ",");
                }

                // 規格値 CtrlDot
                line = string.Concat(line, item.getItem(6));
                sb.AppendLine(line);
                line = string.Empty;
                // This blank line is the one the readers consume as the line before the data rows.
                sb.AppendLine("");
                for (int i = 0; i < pfdnum; i++)
                {
                    // The time is rebuilt as SampTime × i × 0.001; with SampTime 10 and i 250 it
                    // is 2.5, written as "0002.50".
                    line = (SampTime * i * 0.001).ToString("#0000.00") + ",";
                    // Stored tenths are written with one decimal: 123 becomes "12.3", which the
                    // readers turn back into 123.
                    line = string.Concat(line, (pfd[0, i] * 0.1).ToString("f1"), ",");
                    line = string.Concat(line, (pfd[1, i] * 0.1).ToString("f1"), ",");
                    line = string.Concat(line, (pfd[2, i] * 0.1).ToString("f1"), ",");
                    line = string.Concat(line, (pfd[3, i] * 0.1).ToString("f1"));
                    sb.AppendLine(line);
                }
            }

            // 配置パラメータをきろく
            SaveSettingsData_DS10S(true, sb);

            // 文字コードを指定してファイルを開く
            UTF8Encoding enc = new UTF8Encoding(false);
            // SaveSettingsData_DS10S has already appended the item's data to sb, and the file is
            // written even if that append reported failure. UTF8Encoding(false) writes no byte
            // order mark, and the false argument overwrites any existing file.
            using (StreamWriter f = new StreamWriter(fileName, false, enc))
            {
                f.Write(sb);
            }
        }

        /// <summary>
        /// ファイルヘッダ情報作成
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="SpTime"></param>
        /// <param name="pfdnum"></param>
        private void MakeFileHeader(StringBuilder sb, int SpTime, int pfdnum)
        {
            // Always stamps FILE_VER_NEW, whatever version the data was loaded from.
            sb.AppendLine(DS10Constants.FILE_VER_NEW.ToString());
            sb.AppendLine(SpTime.ToString());
            sb.AppendLine(pfdnum.ToString());
            sb.AppendLine("");
        }

        /// <summary>
        /// 各種データファイルへ保存
        /// </summary>
        private void SaveSettingsData_DS10S(bool bMsg, StringBuilder sb)
        {
            // データ読取
            AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
            // The success message appears only when the item's append succeeds and bMsg is set; a
            // failure shows nothing.
            if (!item.SaveFile_DS10S(sb))
                return;

            // メッセージ
            if (bMsg)
                MessageBox.Show(Properties.Resources.FileIO_Msg4);
        }

        /// <summary>
        /// 吸引流量測定データを記録したファイルを読み込み、異常値を還元させる
        /// </summary>
        /// <returns></returns>
        public bool ReadMeasurementFile_Dual()
        {
            string fileName = string.Empty;
            if (!GetDataFileName(ref fileName))
                return false;
           
            if (fileName.Length < 1)
                return false;

            return ReadMeasurementFile_DS10M_Dual(fileName);
        }

        /// <summary>
        /// 吸引流量測定データを記録したファイルを読み込み、異常値を還元させる
        /// </summary>
        /// <returns></returns>
        public bool ReadMeasurementFile_DS10M_Dual(string fileName)
        {
            if (fileName.Length < 1)
                return false;

            // Uses the same layout and checks as ReadMeasurementFile_DS10M, but stores the
            // sampling time, row count, item and buffer in their dual-graph counterparts. FILE_VER
            // is still the shared value.
            string line = string.Empty;
            using (StreamReader sr = new StreamReader(fileName, System.Text.Encoding.GetEncoding("utf-8")))
            {
                /* ヘッダ情報 */
                // ファイルのバージョン情報
                if ((line = sr.ReadLine()) is null)
                    return false;

                int fileVer = getFileVer(line);
                if (fileVer < DS10Constants.FILE_VER_OLD)
                {
                    if (fileVer == 2)
                        MessageBox.Show(Properties.Resources.ErrorMessage7);
                    else
                        MessageBox.Show(Properties.Resources.ErrorMessage4);

                    sr.Close();
                    return false;
                }

                // サンプリング時間
                if ((line = sr.ReadLine()) is null)
                    return false;

                if (fileVer < DS10Constants.FILE_VER_OLD)
                    return false;

                DS10Constants.FILE_VER = fileVer;
                DS10Constants.SetSamplingTime_DualGraph(int.Parse(line));

                // 収録データ件数
                if ((line = sr.ReadLine()) is null)
                    return false;

                int PFDNum = int.Parse(line);
                DS10Constants.SetRcvDataSize_DualGraph(PFDNum);

                // 改行のみ行
                if ((line = sr.ReadLine()) is null)
                    return false;

                /* 測定ヘッダ情報 00=測定開始日, 01=規格値CH1, 02=規格値CH2, 03=規格値CH3, 04=規格値CH4, 05,06（旧 09, 10)=閾値 */
                if ((line = sr.ReadLine()) is null)
                    return false;

                // 規格値を取り込む
                var item = DS10Constants.GetAnalyzeDataItem2();
                // Unlike the main reader, this one clears its buffer before parsing any rows.
                DS10Constants.ClearRcvBuff_DualGraph();
                if (DS10Constants.FILE_VER < DS10Constants.FILE_VER_NEW)
                    item.ReadAnalyzeData_DS10S(line);

                /* センサ1, 2, 3, 4のデータを読む */
                // ヘッダ
                if ((line = sr.ReadLine()) is null)
                    return false;

                UInt16[,] buff = DS10Constants.GetRcvBuff_PF_Dual();

                char[] delim = new char[] { DS10Constants.DELIMITER };

                for (int i = 0; i < PFDNum; i++)
                {
                    if ((line = sr.ReadLine()) is null)
                        return false;

                    if (line.Length <= 0)
                        break;

                    string[] dataItem = line.Split(delim);

                    buff[0, i] = (UInt16)(double.Parse(dataItem[1]) * 10);
                    buff[1, i] = (UInt16)(double.Parse(dataItem[2]) * 10);
                    buff[2, i] = DS10Constants.CheckTimeData((UInt16)(double.Parse(dataItem[3]) * 10));
                    if (dataItem.Length > 4)
                    {
                        buff[3, i] = DS10Constants.CheckTimeData((UInt16)(double.Parse(dataItem[4]) * 10));
                    }
                    else
                        buff[3, i] = 0;
                }

                // No item.ReadFile follows, so analysis values for the second item come only from
                // the header line, and only for files older than FILE_VER_NEW.
                sr.Close();
            }

            return true;
        }


        /// <summary>
        /// Seva file, DS-10M
        /// </summary>
        /// <param name="item"></param>
        /// <param name="defFileName"></param>
        /// <param name="SampTime"></param>
        /// <param name="pfdnum"></param>
        /// <param name="pfd"></param>
        public void SaveMeasureFile(AnalyzeDataItem item, string defFileName, int SampTime, int pfdnum, UInt16[,] pfd)
        {
            var dlg = new SaveFileDialog();

            // 既定のファイル名
            dlg.FileName = defFileName;

            // 初期フォルダ
            dlg.InitialDirectory = string.Empty;

            // [ファイルの種類]に表示される選択肢を指定する
            dlg.Filter = Properties.Resources.FileIO_Msg1;

            // [ファイルの種類]ではじめに
            // 「すべてのファイル」が選択されているようにする
            dlg.FilterIndex = 1;

            // タイトルを設定する
            dlg.Title = Properties.Resources.FileIO_Msg3;

            // 前回のフォルダを復元する
            dlg.RestoreDirectory = true;
            dlg.OverwritePrompt = true;
            dlg.CheckPathExists = true;

            //ダイアログを表示する
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            // The name is kept for SaveSettingsData. That call runs only after the writer is
            // closed, so the item's save can open the same file.
            string fileName = dlg.FileName;

            //ファイルに追記
            string line = string.Empty;

            // 情報データ => PF_
            StreamWriter sw = new StreamWriter(dlg.FileName, false, System.Text.Encoding.GetEncoding("utf-8"));
            // Encoding.GetEncoding("utf-8") makes this writer emit a byte order mark, unlike the
            // DS-10S saver; the header and rows otherwise match that saver's layout.
            sw.WriteLine(DS10Constants.FILE_VER_NEW.ToString());
            sw.WriteLine(SampTime.ToString());
            sw.WriteLine(pfdnum.ToString());
            sw.WriteLine("");

            // PF計測データ
            DS10Constants.SetPodNo_Index(0);
            {
                line = string.Empty;
                for (int i = 0; i < 6; i++)
                {
                    line = string.Concat(line, item.getItem(i), ",");
                }

                // 規格値 CtrlDot
                line = string.Concat(line, item.getItem(6));
                sw.WriteLine(line);
                line = string.Empty;
                sw.WriteLine("");
                for (int i = 0; i < pfdnum; i++)
                {
                    line = (SampTime * i * 0.001).ToString("#0000.00") + ",";
                    line = string.Concat(line, (pfd[0, i] * 0.1).ToString("f1"), ",");
                    line = string.Concat(line, (pfd[1, i] * 0.1).ToString("f1"), ",");
                    line = string.Concat(line, (pfd[2, i] * 0.1).ToString("f1"), ",");
                    line = string.Concat(line, (pfd[3, i] * 0.1).ToString("f1"));
                    sw.WriteLine(line);
                }
            }

            //ファイルのクローズ
            sw.Close();

            // 配置パラメータをきろく
            SaveSettingsData(true, fileName);
        }

        /// <summary>
        /// 各種データファイルへ保存
        /// </summary>
        private void SaveSettingsData(bool bMsg, string fileName)
        {
            // データ読取
            AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
            // Uses the shared item, not the item passed to SaveMeasureFile, so the saved settings
            // can differ from the header line written above.
            if (!item.SaveFile(fileName))
                return;

            // メッセージ
            if (bMsg)
                MessageBox.Show(Properties.Resources.FileIO_Msg4);
        }

        /// <summary>
        /// When First is true the file is replaced, otherwise the text is appended. Any IO error is
        /// swallowed and reported only as false.
        /// </summary>
        private bool SaveText(bool First, string fileName, string str)
        {
            System.Text.Encoding enc = System.Text.Encoding.UTF8;
            bool ret = true;

            try
            {
                if (First)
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
                // エラーを無視する
                ret = false;
            }

            return ret;
        }
    }
}
