/*
 * Keeps measurement results as strings in a five-pod by seven-item grid and passes settings reads
 * and writes through to one AnalyzeFileIO instance (judgement limits, reflow settings, oven zones,
 * file and database I/O). Most grid access uses the currently selected pod from
 * DS10Constants.GetPodNo_Index, while the _DS10M judgement accessors pass that zero-based index
 * plus one as a pod number. ReadAnalyzeData_DS10S fills pod 0 from one delimited line, storing dip
 * time in tenths, and fills every other pod with "0". getItemWithFormat scales the tenths-based
 * items back for display, and IsJudgementOkAll checks one pod's items against the stored limits in
 * enum order, stopping at the first failure.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Collections;

namespace DS10
{
    public class AnalyzeDataItem 
    {
        public enum ITEM_NO
        {
            PREHEAT_TEMP = 0,               //予備加熱温度
            DIP_TIME,                       //浸漬時間
            DIP_TEMP,                      //浸漬温度
            X_SPEED,                        //はんだ槽X方向速度
            Y_SPEED,                        //はんだ槽Y方向速度
            X_SOLDER_LENGTH,                //はんだ槽X方向長さ
            Y_SOLDER_LENGTH,                //はんだ槽Y方向長さ
            SIZE,                           //(要素数)
        };
        /// <summary>
        /// Equals 7 because SIZE follows the seven items. It is the item dimension of mItem and the
        /// loop bound in Copy, setItem, ReadAnalyzeData_DS10S and IsJudgementOkAll.
        /// </summary>
        public const int LIST_ITEM_NO = (int)ITEM_NO.SIZE;     //項目数
        public const int POD_NO = 5;

        string mSamplingTime;                       //計測採取日時
        /// <summary>
        /// Rows are pods 0 to POD_NO-1 and columns are ITEM_NO values. A null entry means the item
        /// was never set; getItemWithFormat turns that into an empty string, and IsData tests for
        /// it.
        /// </summary>
        string[,] mItem = new string[POD_NO, LIST_ITEM_NO];   //計測から得られるデータ

        AnalyzeFileIO mAnalyzeFileIO;   //データベースから直接取出しと保存 コンストラクタで生成

//      デフォルト値・上下限値・規格値タイプ（BOCか温度圧か）取得,セットで使用するindex番号//
        public const int JUDGE_PREHEAT_INDEX        = (int)ITEM_NO.PREHEAT_TEMP;
        public const int JUDGE_DIP_TIME_INDEX       = (int)ITEM_NO.DIP_TIME;
        public const int JUDGE_DIP_TEMP_INDEX       = (int)ITEM_NO.DIP_TEMP;
        public const int JUDGE_X_SPEED_INDEX        = (int)ITEM_NO.X_SPEED;
        public const int JUDGE_Y_SPEED_INDEX        = (int)ITEM_NO.Y_SPEED;
        public const int JUDGE_X_SOLDER_LENGTH      = (int)ITEM_NO.X_SOLDER_LENGTH;
        public const int JUDGE_Y_SOLDER_LENGTH      = (int)ITEM_NO.Y_SOLDER_LENGTH;

        /// <summary>
        /// Appends four table sections to the shared builder, then the version section header with
        /// FILE_VER_NEW2 as its value. It returns true whenever it reaches the end, because none of
        /// the write results are checked.
        /// </summary>
        public bool SaveFile_DS10S(StringBuilder sb)
        {
            mAnalyzeFileIO.saveAnalyzeTblToFile_DS10S(sb);
            mAnalyzeFileIO.saveReflowTblToFile_DS10S(sb);
            mAnalyzeFileIO.saveOvenTblToFile_DS10S(sb);
            mAnalyzeFileIO.saveDS10M_AnalyzeData_DS10S(sb);
            sb.AppendLine("[FileIO Version]");
            //0810SQL_SAVE_FIX　ファイル入出力バージョンを更新
            sb.AppendLine(DS10Constants.FILE_VER_NEW2.ToString());
            return true;
        }
        //void Constructor
        public AnalyzeDataItem() 
        {
            mSamplingTime = string.Empty;           
            // Allocates the grid again, so every entry is null and IsData returns false until a
            // row is filled.
            mItem = new string[POD_NO, LIST_ITEM_NO];
            mAnalyzeFileIO = new AnalyzeFileIO();
        }

        /// <summary>
        /// Copies the sampling time and only the currently selected pod's row. Rows of the other
        /// pods keep their old values.
        /// </summary>
        public void Copy(AnalyzeDataItem item)
        {
            int pod_no = DS10Constants.GetPodNo_Index();
            mSamplingTime = item.mSamplingTime;
            for (int n = 0; n < LIST_ITEM_NO; ++n)
            {
                mItem[pod_no, n] = item.mItem[pod_no, n];
            }
        }

        public string SamplingTime
        {
            set { mSamplingTime = value; }
            get { return mSamplingTime; }
        }
       
        public bool IsData()
        {
            // Only pod 0, item 0 is tested. ReadAnalyzeData_DS10S always sets that entry when it
            // accepts a line, so IsData is true after any successful read.
            if (null == mItem[0, 0])
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// strArray needs at least LIST_ITEM_NO elements and pod_no must be 0 to 4, or an
        /// IndexOutOfRangeException is thrown. The strings are copied into the grid one by one, so
        /// the caller's array is not kept.
        /// </summary>
        public void setItem(int pod_no, string[] strArray)
        {
            for (int i = 0; i < LIST_ITEM_NO; i++)
            {
                mItem[pod_no, i] = strArray[i];
            }
        }
        public string getItem(int index)
        {
            // Returns the stored text unchanged, which is null if unset. For dip time and the XY
            // items this value is in tenths.
            int pod_no = DS10Constants.GetPodNo_Index();
            return mItem[pod_no,index];
        }
        public string getItemWithFormat(int index)
        {
            int pod_no = DS10Constants.GetPodNo_Index();
            // An unset item is shown as an empty string instead of being parsed.
            if (null == mItem[pod_no, index])
            {
                return string.Empty;
            }
            double value = 0.0;
            string format = string.Empty;
            
            // Dip time and the four XY items are stored in tenths, so each is divided by 10. For
            // example, "35" becomes 3.5 and is shown as "3.5".
            if ((int)ITEM_NO.DIP_TIME == index)    //浸漬時間 0.0表記にする。
            {
                value = DS10Constants.getStringToDouble(mItem[pod_no,index]);
                format = string.Format("{0:f1}", value / 10.0);
            }
            else if((int)ITEM_NO.X_SPEED == index	|| 
                    (int)ITEM_NO.Y_SPEED == index	|| 
                    (int)ITEM_NO.X_SOLDER_LENGTH == index	|| 
                    (int)ITEM_NO.Y_SOLDER_LENGTH == index
                     ) //はんだ槽XY速度・長さ
            {
                value = DS10Constants.getStringToDouble(mItem[pod_no,index]);
                format = string.Format("{0:f1}", value / 10.0);
            }else{
                value = DS10Constants.getStringToDouble(mItem[pod_no,index]);
                
                // The remaining items (preheat and dip temperature) keep their stored scale.
                // "245.6" shows as "245.6" with one decimal place, or is rounded to "246" when
                // decimals are off.
                if (DS10Constants.IsDecimalPoint())
                {
                    format = string.Format("{0:F1}", value);
                }
                else
                {
                    format = string.Format("{0:F0}", value);
                }
            }
            return format;
        }

        //0810SQL_SAVE_FIX
        /// <summary>
        /// ファイル読込(一行)
        /// </summary>
        public bool ReadAnalyzeData_DS10S(string strLine)
        {
            // An empty line is rejected before any grid entry changes. A null line would throw at
            // the Length check.
            if (strLine.Length < 1)
            {
                return false;
            }

            // The length depends on the line and not on LIST_ITEM_NO. A line with fewer fields is
            // padded below with unset (null) items, since setItem indexes up to LIST_ITEM_NO-1.
            string[] strValue = strLine.Split(DS10Constants.DELIMITER);

            //浸積時間の小数点を補正
            if (2 < strValue.Length)
            {
                // The tenths conversion runs only when the line has at least three fields. A line
                // with exactly two fields keeps field 1 as it was read.
                double value = 0.0;

                string strDipTime = strValue[1];
                if (0 < strDipTime.Length)
                {
                    value = DS10Constants.getStringToDouble(strDipTime);
                }

                // The file stores dip time with one decimal place; multiplying by 10 keeps it in
                // the same tenths units that getItemWithFormat divides back out, so "3.5" is kept
                // as "35" and shown as "3.5". An empty field becomes "0".
                strValue[1] = string.Format("{0}", value * 10.0);
            }

            //一つめのPODにコピー
            if (strValue.Length < DS10.AnalyzeDataItem.LIST_ITEM_NO)
                Array.Resize(ref strValue, DS10.AnalyzeDataItem.LIST_ITEM_NO);
            // Fields beyond what the line provides are null after the resize, so those items read
            // back as empty text.
            setItem(0, strValue);

            // Reusing strValue here does not change pod 0, because setItem has already copied its
            // elements. The array filled with "0" is then given to each of pods 1 to 4.
            for (int i = 0; i < DS10.AnalyzeDataItem.LIST_ITEM_NO; i++)
            {
                strValue[i] = "0";
            }

            //次からはNNOでコピー
            for (int i = 1; i < POD_NO; i++)
                setItem(i, strValue);

            return true;
        }

        public void Read()
        {
            mAnalyzeFileIO.Read();
        }

        public void Write()
        {
            mAnalyzeFileIO.SaveDB();
        }

        //ファイル保存
        public bool SaveFile(string fileName)
        {
            // Each save writes to the same file name. Only the DS10M save result is returned;
            // results of the three earlier saves are ignored.
            mAnalyzeFileIO.saveAnalyzeTblToFile(fileName);        //AnalyzeTbl 保存
            mAnalyzeFileIO.saveReflowTblToFile(fileName);         //ReflowTbl  保存
            mAnalyzeFileIO.saveOvenTblToFile(fileName);           //OvenTbl    保存　
            return mAnalyzeFileIO.saveDS10M_AnalyzeData(fileName);       //DS10Mのデータを保存
        }
        
         //ファイル読み込み
        public bool ReadFile(string fileName)
        {
            // ret is overwritten by every read, so the value returned reflects only the last read
            // performed. Earlier failures are not reported.
            bool ret = false;
            // The file version decides which measurement reader runs. For older files, the DS10M
            // analyze table is read before the oven and reflow tables; for newer files, the DS10S
            // measure data is read after them.
            if (DS10Constants.FILE_VER < DS10Constants.FILE_VER_NEW)
            {
                //DS10Mのデータを読込
                ret = mAnalyzeFileIO.readAnalyzeTblFromFile_DS10M(fileName);
            }
            ret = mAnalyzeFileIO.readOvenTblFromFile(fileName);         //OvenTbl    読込
            ret = mAnalyzeFileIO.readReflowTblFromFile(fileName);       //ReflowTbl  読込

            
            if (DS10Constants.FILE_VER >= DS10Constants.FILE_VER_NEW)
            {
                //DS10Sのデータを読込
                ret = mAnalyzeFileIO.ReadMeasureAnalyzeData(fileName);
            }
 
            return ret;
        }
        //  商用機用の判定値読取り
        public void GetValue(ArrayList arrayList)
        {
            mAnalyzeFileIO.getValueFromAnalyzeSetTbl(arrayList);
        }
        public void GetRange(ArrayList arrayList)
        {
            mAnalyzeFileIO.getRangeFromAnalyzeSetTbl(arrayList);
        }
        public void GetJudgementRange(ArrayList arrayList)
        {
            mAnalyzeFileIO.getJudgementRangeFromAnalyzeSetTbl(arrayList);
        }
        public void GetRangeType(ArrayList arrayList)
        {
            mAnalyzeFileIO.getRangeTypeFromAnalyzeSetTbl(arrayList);
        }
        public void GetUnit(ArrayList arrayList)
        {
            mAnalyzeFileIO.getUnitFromAnalyzeSetTbl(arrayList);
        }
        public void GetTitle(ArrayList arrayList)
        {
            mAnalyzeFileIO.getTitleFromAnalyzeSetTbl(arrayList);
        }
        //判定値書込み
        public void SetValue(int index, string data)
        {
            // The data is passed on unchanged for the setting at this index. These non-_DS10M
            // setters do not use the selected pod.
            mAnalyzeFileIO.setValueToAnalyzeSetTbl_WhereIndex(index, data);           
        }
        public void SetRange(int index, string data)
        {
            mAnalyzeFileIO.setRangeToAnalyzeSetTbl_WhereIndex(index, data);
        }
        public void SetRangeType(int index, string data)
        {
            mAnalyzeFileIO.setRangeTypeToAnalyzeSetTbl_WhereIndex(index, data);
        }

        //    DS10M  判定値読取り
        public void GetValue_DS10M(ArrayList arrayList)
        {
            // GetPodNo_Index is zero-based, while the DS10M table calls take a pod number one
            // higher. For example, selected index 2 reads pod 3's settings. The same conversion is
            // repeated in each _DS10M accessor below.
            int PodNo = DS10Constants.GetPodNo_Index() + 1;
            mAnalyzeFileIO.getValueFromAnalyzeSetTbl_DS10M(PodNo, arrayList);
        }
        public void GetRange_DS10M(ArrayList arrayList)
        {
            int PodNo = DS10Constants.GetPodNo_Index() + 1;
            mAnalyzeFileIO.getRangeFromAnalyzeSetTbl_DS10M(PodNo, arrayList);
        }
        public void GetRangeType_DS10M(ArrayList arrayList)
        {
            int PodNo = DS10Constants.GetPodNo_Index() + 1;
            mAnalyzeFileIO.getRangeTypeFromAnalyzeSetTbl_DS10M(PodNo, arrayList);
        }
        public void GetJudgementRange_DS10M(ArrayList arrayList)
        {
            int PodNo = DS10Constants.GetPodNo_Index() + 1;
            mAnalyzeFileIO.getJudgementRangeFromAnalyzeSetTbl_DS10M(PodNo, arrayList);
        }

        //判定値書込み
        public void SetValue_DS10M(int index, string data)
        {
            int PodNo = DS10Constants.GetPodNo_Index() + 1;
            mAnalyzeFileIO.setValueToAnalyzeSetTbl_DS10M_WherePodNoandIndex(PodNo, index, data);
        }
        public void SetRange_DS10M(int index, string data)
        {
            int PodNo = DS10Constants.GetPodNo_Index() + 1;
            mAnalyzeFileIO.setRangeToAnalyzeSetTbl_DS10M_WherePodNoandIndex(PodNo, index, data);
        }
        public void SetRangeType_DS10M(int index, string data)
        {
            int PodNo = DS10Constants.GetPodNo_Index() + 1;
            mAnalyzeFileIO.setRangeTypeToAnalyzeSetTbl_DS10M_WherePodNoandIndex(PodNo, index, data);
        }

        //判定処理
        public bool IsJudgement(int pod_no, int index, String value)
        {
            // pod_no is passed through unchanged. IsJudgementOkAll supplies the one-based pod
            // number here.
            return mAnalyzeFileIO.IsJudgement(pod_no, index, value);
        }
        public bool IsJudgeDisplay(int pod_no, int index)
        {
            return mAnalyzeFileIO.IsJudgeDisplay(pod_no, index);
        }

        //リフロー設定の日付
        public string GetDate()
        {
            return mAnalyzeFileIO.getDateFromReflowSetTbl();
        }
        public void SetDate(string date)
        {
            mAnalyzeFileIO.setDateToReflowSetTbl(date);
        }
        //計測者名
        public string GetName()
        {
            return mAnalyzeFileIO.getNameFromReflowSetTbl();
        }
        //システム名
        public string GetMachineName()
        {
            return mAnalyzeFileIO.getMachineNameFromReflowSetTbl();
        }

        //リフロー設定のコンベア速度
        public string GetConvSpeed()
        {
            return mAnalyzeFileIO.getConvSpeedFromReflowSetTbl();
        }

        //リフロー設定の酸素濃度
        public string GetO2Conc()
        {
            return mAnalyzeFileIO.getO2ConcFromReflowSetTbl();
        }

        //リフロー設定の予熱数
        public string GetPreheatNumber()
        {
          return mAnalyzeFileIO.getPreheatNumberFromReflowSetTbl();
        }

        //リフロー設定
        public void SetReflowData(string date, string measurer, string machineName, string convSpeed, string O2Conc, string PreheatNum)
        {
            // Writes all six reflow fields in a single call, each through its own setter. SetDate
            // by contrast changes only the date.
            mAnalyzeFileIO.setDateToReflowSetTbl(date);
            mAnalyzeFileIO.setNameToReflowSetTbl(measurer);
            mAnalyzeFileIO.setMachineNameToReflowSetTbl(machineName);
            mAnalyzeFileIO.setConvSpeedToReflowSetTbl(convSpeed);
            mAnalyzeFileIO.setO2ConcToReflowSetTbl(O2Conc);
            mAnalyzeFileIO.setPreheatNumberToReflowSetTbl(PreheatNum);
        }

        //ゾーン温度取得
        public void GetTemp(ArrayList arrayList)
        {
            mAnalyzeFileIO.getTempFromOvenSetTbl(arrayList);
        }
        public void GetLength(ArrayList arrayList)
        {
            mAnalyzeFileIO.getLengthFromOvenSetTbl(arrayList);
        }
        //ゾーン温度書込み    ゾーン番号は１から開始。
        public void SetTemp(int zoneNum, string data)
        {
            // Zone numbers start at 1 but the table index starts at 0, so zone 1 is written to
            // index 0.
            mAnalyzeFileIO.setTempToOvenSetTbl_WhereIndex(zoneNum - 1, data);
        }
        public void SetLength(int zoneNum, string data)
        {
            mAnalyzeFileIO.setLengthToOvenSetTbl_WhereIndex(zoneNum - 1, data);
        }
        /// <summary>
        /// PreheatNum is passed unchanged to the oven table lookup, and its result is returned as
        /// is.
        /// </summary>
        public int GetFullLength(int PreheatNum)
        {
            return mAnalyzeFileIO.getFullLengthFromOvenTbl(PreheatNum);
        }

        public bool IsJudgementOkAll(int pod_no)
        {
            // pod_no is one-based here, so pod 1 reads grid row 0. A pod_no of 0 would give row -1
            // and throw.
            int idx = pod_no - 1;
            // The constants appear in ITEM_NO order, so Index[i] equals i and each grid column is
            // judged with its own index.
            int[] Index = { AnalyzeDataItem.JUDGE_PREHEAT_INDEX, AnalyzeDataItem.JUDGE_DIP_TIME_INDEX, AnalyzeDataItem.JUDGE_DIP_TEMP_INDEX, AnalyzeDataItem.JUDGE_X_SPEED_INDEX, AnalyzeDataItem.JUDGE_Y_SPEED_INDEX, AnalyzeDataItem.JUDGE_X_SOLDER_LENGTH, AnalyzeDataItem.JUDGE_Y_SOLDER_LENGTH };
            bool ret = true;
            for (int i = 0; i < LIST_ITEM_NO; i++)
            {
                // Preheat and dip temperature go to the judgement as stored. Dip time and the four
                // XY items are stored in tenths and pass through ChangeJudgeValueXYAxis before
                // judging.
                if (0 <= Index[i] && Index[i] < AnalyzeDataItem.JUDGE_X_SPEED_INDEX)
                {
                    if (AnalyzeDataItem.JUDGE_DIP_TIME_INDEX == Index[i])
                    {
                        ret = IsJudgement(pod_no, Index[i], DS10Constants.ChangeJudgeValueXYAxis(mItem[idx, i]));
                    }
                    else
                    {
                        ret = IsJudgement(pod_no, Index[i], mItem[idx, i]);
                    }
                }
                else
                {
                    ret = IsJudgement(pod_no, Index[i], DS10Constants.ChangeJudgeValueXYAxis(mItem[idx, i]));
                }
                // The first failing item ends the loop, so later items are not judged. True is
                // returned only when all seven pass.
                if (!ret)
                {
                    break;
                }
            }
            return ret;
        }
    }   //end of class
}
