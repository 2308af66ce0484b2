/*
 * Prints measurement reports on a printer or in a maximized print preview, in two layouts: a
 * compact page with a block for every pod, and a larger page for the pod currently selected. Each
 * public entry point first checks the received-data count in DS10Constants and only shows an error
 * box when it is below one. Otherwise it creates a PrintDocument whose PrintPage handler builds
 * the fonts, calls the matching Draw method and then disposes the fonts. The Draw methods read
 * values, judgement results and oven settings from the AnalyzeDataItem returned by DS10Constants,
 * and place text at fixed coordinates in the page Graphics' default unit, hundredths of an inch.
 * The all-pod page visits each pod by changing the shared pod index in DS10Constants and puts the
 * index back afterwards, because the measurement helper reads that index to choose its pod.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;

namespace DS10
{
    /// <summary>
    /// Holds only constants, no per-instance state; every value it prints is read through
    /// DS10Constants while a page is being drawn.
    /// </summary>
    public class Print 
    {
        // 印刷関連のオブジェクト
        private const int TM2 = 100;
        private const int PT2 = 140;
        private const int PL2 = 70;
        private const int RS2 = 15;
        private const int XP1_2 = 320;
        private const int XP2_2 = 530;

        private const int TM = 100;
        private const int PT = 150;
        private const int PL = 70;
        private const int RS = 30;
        private const int XP1 = 320;
        private const int XP2 = 530;

        #region 全ジャッジ(印刷)

        // 全ジャッジ印刷メソッド
        public void DataPrint_AllJudge()
        {
            // With nothing received, the user gets an error box and no print dialog opens.
            if (DS10Constants.GetRcvDataSize() < 1)
            {
                MessageBox.Show(Properties.Resources.ErrorMessage2, Properties.Resources.ErrorMessage1, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PrintDocument doc = new PrintDocument();
            // The handler is attached before any dialog. Print and preview both raise PrintPage
            // into doc_PrintPage_AllJudge, and no handler sets HasMorePages, so the output is
            // always one page.
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage_AllJudge);
            PrintDialog pd = new PrintDialog();
            // 印刷ドキュメントの指定
            pd.Document = doc;

            // 印刷ダイアログの表示および印刷の実行
            if (pd.ShowDialog() == DialogResult.OK)
            {
                // Print runs only on OK, using the printer chosen in the dialog through
                // pd.Document. Cancelling leaves the document unprinted.
                doc.Print();
            }
        }

        // 全ジャッジ印刷プレビューメソッド
        public void DataPrintPreView_AllJudge()
        {
            if (DS10Constants.GetRcvDataSize() < 1)
            {
                MessageBox.Show(Properties.Resources.ErrorMessage2, Properties.Resources.ErrorMessage1, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PrintDocument doc = new PrintDocument();
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage_AllJudge);
            PrintPreviewDialog dlg = new PrintPreviewDialog();
            // The preview draws the page through the same handler. Printing from the preview
            // window raises PrintPage again, so the page is drawn anew.
            dlg.WindowState = FormWindowState.Maximized;
            dlg.Document = doc;
            dlg.ShowDialog();
        }

        // 全ジャッジ 印刷イベントハンドラ
        private void doc_PrintPage_AllJudge(object sender, PrintPageEventArgs e)
        {
            // Fonts are created for each page and disposed after drawing. This page uses 10 pt
            // text and a 20 pt title, smaller than the single-pod page's 15 and 25, because it
            // holds every pod.
            Font plainFont = new Font(SystemFonts.DefaultFont.Name, 10, FontStyle.Bold, GraphicsUnit.Point);
            Font titleFont = new Font(SystemFonts.DefaultFont.Name, 20, FontStyle.Bold, GraphicsUnit.Point);
            DrawAllJudge(e, titleFont, plainFont);
            plainFont.Dispose();
            titleFont.Dispose();
        }

        // 全ジャッジ印刷
        private void DrawAllJudge(PrintPageEventArgs e, Font tf, Font f)
        {
            // These locals hide the class constants of the same names. TM is the y of the title
            // and logo, PL is the left edge, PT is the vertical step from one pod block to the
            // next, RS is the row height, and PL+XP2 = 600 is the right end of each rule.
            int TM = 100;
            int PT = 140;
            int PL = 70;
            int XP2 = 530;
            int RS = 15;

            // タイトル
            string str = DS10.Properties.Resources.Print_Title1;
            if (DS10Constants.isDS10PF())
            {
                str += "S";
            }
            e.Graphics.DrawString(str, tf, Brushes.Black,
                PL + 3, TM + 10);

            Bitmap logo = Properties.Resources.IxmetorLogo;
            // The resource bitmap is copied before drawing, and both bitmaps are disposed
            // afterwards. The logo is scaled into a 150 by 50 box at x = PL+400 = 470, level with
            // the top of the title.
            Bitmap img = new Bitmap(logo);
            e.Graphics.DrawImage(img, PL + 400, TM, 150, 50);
            img.Dispose();
            logo.Dispose();

            // リフトオフ時間
            string potTitleStr = String.Empty;
            string string1 = Properties.Resources.Print_Title2;
            int podno = 0;
            int xPos, yPos;
            // The loop overwrites the shared pod index for each pod, so its current value is saved
            // here and restored once the loop ends.
            int SavePodNoIndex = DS10Constants.GetPodNo_Index();
            for (int i = 0; i < DS10Constants.MAX_POD_NO; i++)
            {
                // The index is set before drawing so that DrawMeasurementValue_DS10P_AllJudge,
                // which reads GetPodNo_Index, reports this pod.
                DS10Constants.SetPodNo_Index(i);
                podno = i + 1;
                potTitleStr = String.Format(Properties.Resources.Print_Title2_2, podno);

                // Each pod block is PT high. For pod 1 the header is at 140+15 = 155, its seven
                // value rows run from TopPos = 140+30 = 170 to 170+6*15 = 260, and pod 2's header
                // follows at 295.
                int yPos0 = PT * podno + RS;
                e.Graphics.DrawString(potTitleStr + string1, f, Brushes.Black, PL, yPos0);
                xPos = 393;
                yPos = PT * podno + RS;
                    
                // The OK/NG verdict for the whole pod shares the header row and sits at x = 393,
                // the column where the values start.
                DrawOkNg(e, f, podno, xPos, yPos);

                int TopPos = PT * podno + RS * 2;
                // With yIndex 0 the rows start at TopPos itself. The rule drawn next uses the same
                // TopPos, so it runs between the header and the first value row.
                DrawMeasurementValue_DS10P_AllJudge(e, tf, f, 0, TopPos);

                e.Graphics.DrawLine(Pens.Black,
                    new Point(PL, TopPos),
                    new Point(PL + XP2, TopPos));


            }
            DS10Constants.SetPodNo_Index(SavePodNoIndex);
            // オーブン情報 タイトル
            {
                // The oven block takes the slot a sixth pod would use: its title is at 140*6+15 =
                // 855 and its rule at 870. Pod blocks beyond the fifth would therefore run into
                // this block.
                yPos = PT * 6 + RS;
                string1 = Properties.Resources.Print_Title3;
                e.Graphics.DrawString(string1, f, Brushes.Black, PL, yPos);
                yPos = PT * 6 + RS*2;
                e.Graphics.DrawLine(Pens.Black,
                    new Point(PL, yPos),
                    new Point(PL + XP2, yPos));
            }
            yPos = PT * 6 + RS * 2;
            // Starting at 870, DrawOvenInfo_AllJudge draws seven label rows from 875 to 965 and a
            // three-row zone table from 995 to 1025, all above the footer rule.
            DrawOvenInfo_AllJudge(e, tf, f, 0, yPos);

            {
                
                // The footer rule is at 140*7+15*5 = 1055. Below it are the timestamp label at the
                // left and the time at x = PL+323 = 393, the values column.
                yPos = PT * 7 + RS * 5;
                e.Graphics.DrawLine(Pens.Black,
                    new Point(PL, yPos),
                    new Point(PL + XP2, yPos));

                string1 = Properties.Resources.ItemT;
                e.Graphics.DrawString(string1, f, Brushes.Black,
                    PL + 3, yPos);

                // The current local time is read each time the page is drawn, so a preview and a
                // later print can show different times.
                string1 = DateTime.Now.ToString();
                e.Graphics.DrawString(string1, f, Brushes.Black,
                    PL + 323, yPos);
            }

        }

        // 全ジャッジ 計測値 表示(データ　ＤＳ−１０Ｐ用)
        private void DrawMeasurementValue_DS10P_AllJudge(PrintPageEventArgs e, Font tf, Font f,int yIndex,int pt)
        {
            // These locals hide the class constants. Values go at x = 393, the same column as the
            // OK/NG mark in the header, and rows are 15 apart starting at pt.
            int PL = 70;
            int RS = 15;
            int XP1 = 393;

            int TopPos =  pt;
            string str = String.Empty;
            // Row j of this list labels item j, the item passed to getItem, getItemWithFormat and
            // IsJudgeDisplay. Reordering this array by itself would put names beside the wrong
            // values.
            string[] strarray = {
                                Properties.Resources.MeasureListView_UserControl_Item1_PF,      // 0.Lift-off Time
                                Properties.Resources.MeasureListView_UserControl_Item2_PF,      // 1.Lift-off Temperature
                                Properties.Resources.MeasureListView_UserControl_Item3_PF,      // 2.Tail Length
                                Properties.Resources.MeasureListView_UserControl_Item4_PF,      // 3.Tail Distance
                                Properties.Resources.MeasureListView_UserControl_Item5_PF,      // 4.Average Rate of Rise
                                Properties.Resources.MeasureListView_UserControl_Item6_PF,      // 5.Max Rate of Rise
                                Properties.Resources.MeasureListView_UserControl_Item7_PF       // 6.Max Rate of Rise Time
                        };

            // 項目名表示
            for (int i = 0; i < strarray.Length; i++)
            {
                e.Graphics.DrawString(strarray[i], f, Brushes.Black,
                    PL + 3, TopPos + RS * (i + yIndex));
            }

            AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
            // Maps each row to the judgement index used for it. The map is the identity, so row j
            // is judged as item j.
            int[] index = { 0, 1, 2, 3, 4, 5, 6 };

            bool Flag = false;
            // Black is used for normal values and red for a failed judgement. Both brushes are
            // created here and disposed at the end of the method.
            Brush[] brushes = {
                new SolidBrush( Color.Black),
                new SolidBrush( Color.Red),

            };
            Brush br = brushes[0];
            // The judgement calls take a one-based pod number, so the zero-based shared index is
            // raised by one.
            int podno = DS10Constants.GetPodNo_Index()+1;
            // Every entry of index is non-negative, so exactly one of the two branches below runs,
            // and Flag is recomputed on each pass. The JUDGE_DIP_TIME_INDEX item and items from
            // JUDGE_X_SPEED_INDEX upward go through ChangeJudgeValueXYAxis before being judged;
            // the other items are judged as stored.
            for (int j = 0; j < index.Length; j++)
            {
                // ジャッジ関数にわたす値を修正(Ｙ軸対応)
                if (0 <= index[j] && index[j] < AnalyzeDataItem.JUDGE_X_SPEED_INDEX)
                {
                    if (AnalyzeDataItem.JUDGE_DIP_TIME_INDEX == index[j])
                    {
                        Flag = item.IsJudgement(podno, index[j], DS10Constants.ChangeJudgeValueXYAxis(item.getItem(j)));
                    }
                    else
                    {
                        Flag = item.IsJudgement(podno, index[j], item.getItem(j));
                    }
                }
                else if (AnalyzeDataItem.JUDGE_X_SPEED_INDEX <= index[j])
                {
                    Flag = item.IsJudgement(podno, index[j], DS10Constants.ChangeJudgeValueXYAxis(item.getItem(j)));
                }

                // Without NG display every value stays black whatever Flag holds. With it, an item
                // whose judgement fails is drawn in red.
                br = brushes[0];
                // ＯＫ NG表示を参考書いて？ブラシ変更
                if (DS10Constants.isNGDisplay())
                {
                    if (!Flag)
                    {
                        br = brushes[1];
                    }
                    else
                    {
                        br = brushes[0];
                    }
                }

                // When IsJudgeDisplay turns the item off for this pod, UN_USE_STR replaces the
                // formatted value. The brush chosen above still applies to that placeholder.
                str = item.getItemWithFormat(j);
                // 表示しない場合に、ハイフン挿入
                if (!item.IsJudgeDisplay(podno, j))
                {
                    str = DS10Constants.UN_USE_STR;
                }
                e.Graphics.DrawString(str, f, br,
                    XP1, TopPos + RS * (j + yIndex));

            }
            // ジャッジラインを表示
            {
                br = brushes[0];
                // GetJudgementRange_DS10M fills the list. Each entry is drawn with ToString at x =
                // 603, one per row from the first value row, so entry j sits on row j.
                ArrayList range = new ArrayList();
                item.GetJudgementRange_DS10M(range);
                int xPos2 = 603;
                for (int j = 0; j < range.Count; j++)
                {
                    e.Graphics.DrawString(range[j].ToString(), f, br,
                    xPos2, TopPos + RS * (j + yIndex));
                }
            }
            // Only the two brushes made above are disposed. The stock Brushes.Black used elsewhere
            // is shared and must not be disposed.
            brushes[0].Dispose();
            brushes[1].Dispose();
        }
        // 全ジャッジ オーブン情報表示(データ　ＤＳ−１０Ｐ用)
        private void DrawOvenInfo_AllJudge(PrintPageEventArgs e, Font tf, Font f, int yIndex, int pt)
        {
            // Values go at PL+XP1+3 = 393, and every row sits 5 below its RS slot. With pt = 870
            // the rows fall at 875, 890, up to 965.
            int PL = 70;
            int XP1 = 320;
            int RS = 15;
            // The numbers in the item comments are out of sequence, but the array order decides
            // the layout. Row 5 (ReflowOven_Title6) sits beside GetPreheatNumber's value, and row
            // 6 (ReflowOven_Title5) sits beside the full length.
            string[] str = {
                                Properties.Resources.ReflowOven_Title7,      // 0.日付
                                Properties.Resources.ReflowOven_Title8,      // 1.氏名
                                Properties.Resources.ReflowOven_Title2,      // 2.炉名
                                Properties.Resources.ReflowOven_Title3,      // 3.炉速度
                                Properties.Resources.ReflowOven_Title4,      // 4.O2濃度
                                Properties.Resources.ReflowOven_Title6,      // 6.加熱ゾーン数
                                Properties.Resources.ReflowOven_Title5       // 5.加熱ゾーン長
                        };
            int TopPos = pt;
            // 項目名表示
            for (int i = 0; i < str.Length; i++)
            {
                e.Graphics.DrawString(str[i], f, Brushes.Black,
                    PL + 3, TopPos + RS * (i + yIndex) + 5);
            }
            string value;
            AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
            // 日付取り出し
            value = item.GetDate();
            e.Graphics.DrawString(value, f, Brushes.Black,
                PL + XP1 + 3, TopPos + RS * (yIndex) + 5);
            yIndex++;
            // 氏名取り出し
            value = item.GetName();
            e.Graphics.DrawString(value, f, Brushes.Black,
                PL + XP1 + 3, TopPos + RS * (yIndex) + 5);
            yIndex++;
            // 炉名取り出し
            value = item.GetMachineName();
            e.Graphics.DrawString(value, f, Brushes.Black,
                PL + XP1 + 3, TopPos + RS * (yIndex) + 5);
            yIndex++;
            // 炉速度取り出し
            value = item.GetConvSpeed();
            e.Graphics.DrawString(value, f, Brushes.Black,
                PL + XP1 + 3, TopPos + RS * (yIndex) + 5);
            yIndex++;
            // O2濃度取り出し
            value = item.GetO2Conc();
            e.Graphics.DrawString(value, f, Brushes.Black,
                PL + XP1 + 3, TopPos + RS * (yIndex) + 5);
            yIndex++;
            // 予熱層数
            value = item.GetPreheatNumber();
            e.Graphics.DrawString(value, f, Brushes.Black,
                PL + XP1 + 3, TopPos + RS * (yIndex) + 5);
            yIndex++;
            // The zone count shown on row 5 is parsed to an int here. That int sets how many zone
            // columns the table draws and is also passed to GetFullLength.
            int preheatZoneCount = DS10Constants.getStringToInt(value);
            value = item.GetFullLength(preheatZoneCount).ToString();
            e.Graphics.DrawString(value, f, Brushes.Black,
                PL + XP1 + 3, TopPos + RS * (yIndex) + 5);
                 // After this increment yIndex is 7, one past the last label row. The increment
                 // that follows leaves a blank row, so the table starts at row 8, which is 995
                 // when pt is 870.
                 yIndex++;
            // 表示ゾーンの温度と長さを表示
            yIndex++;
            {
                // Row yIndex holds the zone numbers, row yIndex+1 the GetTemp values and row
                // yIndex+2 the GetLength values, each headed by its ListTitle string in the left
                // column.
                value = Properties.Resources.SetOvenInfo_ListTitle1;
               e.Graphics.DrawString(value, f, Brushes.Black,
                    PL + 3, TopPos + RS * (yIndex) + 5);

               value = Properties.Resources.SetOvenInfo_ListTitle2;
               e.Graphics.DrawString(value, f, Brushes.Black,
                    PL + 3, TopPos + RS * (yIndex+1) + 5);

               value = Properties.Resources.SetOvenInfo_ListTitle3;
               e.Graphics.DrawString(value, f, Brushes.Black,
                    PL + 3, TopPos + RS * (yIndex+2) + 5);

                ArrayList temp = new ArrayList();
                item.GetTemp(temp);
                ArrayList length = new ArrayList();
                item.GetLength(length);
                // Zone columns start at PL+xw = 270 and step by yw = 65, so zone k (counting from
                // one) is at 270+65*(k-1). With 5 zones the last column is at 530.
                int xw = 145 + 45 + 5 + 5;
                int yw = 65;
                // i is declared outside the loop because its final value, the zone count, places
                // the Dip columns after the last zone.
                int i = 0;
                // temp and length must have at least preheatZoneCount entries. A zone count of 0 or
                // less draws no zone columns, but the Dip columns still follow.
                for (i = 0; i < preheatZoneCount; i++)
                {
                    value = String.Format("{0}", i + 1);
                    e.Graphics.DrawString(value, f, Brushes.Black,
                        PL + xw + (yw * i), TopPos + RS * (yIndex) + 5);

                    value = temp[i].ToString();
                    e.Graphics.DrawString(value, f, Brushes.Black,
                        PL + xw + (yw * i), TopPos + RS * (yIndex+1) + 5);

                    value = length[i].ToString();
                    e.Graphics.DrawString(value, f, Brushes.Black,
                        PL + xw + (yw * i), TopPos + RS * (yIndex+2) + 5);
                }

                // The Dip columns sit half a step further right than a zone column would: with 5
                // zones Dip1 is at 270+65*5+32 = 627. They read fixed temp slots 5 and 6 whatever
                // the zone count, and they have no length row.
                value = "Dip1";
                e.Graphics.DrawString(value, f, Brushes.Black,
                    PL + xw + (yw * i) + (yw / 2), TopPos + RS * (yIndex) + 5);
                value = temp[5].ToString();
                e.Graphics.DrawString(value, f, Brushes.Black,
                    PL + xw + (yw * i) + (yw / 2), TopPos + RS * (yIndex+1) + 5);

                // i moves on by one, so Dip2 is drawn one column step, 65 units, to the right of
                // Dip1.
                i++;
                value = "Dip2";
                e.Graphics.DrawString(value, f, Brushes.Black,
                    PL + xw + (yw * i) + (yw / 2), TopPos + RS * (yIndex) + 5);
                value = temp[6].ToString();
                e.Graphics.DrawString(value, f, Brushes.Black,
                    PL + xw + (yw * i) + (yw / 2), TopPos + RS * (yIndex+1) + 5);

            }
        }
        #endregion 全ジャッジ(印刷)

        // データ印刷メソッド
        public void DataPrint()
        {
            // This is the same empty-data guard as the all-pod print: below one received item only
            // the error box appears.
            if (DS10Constants.GetRcvDataSize() < 1)
            {
                MessageBox.Show(Properties.Resources.ErrorMessage2, Properties.Resources.ErrorMessage1, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PrintDocument doc = new PrintDocument();
            // Single-pod printing sends PrintPage to doc_PrintPage, which draws only the pod
            // chosen by the shared pod index.
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            PrintDialog pd = new PrintDialog();
            // 印刷ドキュメントの指定
            pd.Document = doc;

            // 印刷ダイアログの表示および印刷の実行
            if (pd.ShowDialog() == DialogResult.OK)
            {
                doc.Print();
            }
        }

        // データ印刷プレビューメソッド
        public void DataPrintPreView()
        {
            if (DS10Constants.GetRcvDataSize() < 1)
            {
                MessageBox.Show(Properties.Resources.ErrorMessage2, Properties.Resources.ErrorMessage1, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PrintDocument doc = new PrintDocument();
            // The preview uses the same handler as DataPrint, so it shows exactly the page that
            // would be printed.
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            PrintPreviewDialog dlg = new PrintPreviewDialog();
            dlg.WindowState = FormWindowState.Maximized;
            dlg.Document = doc;
            dlg.ShowDialog();
        }

        // 印刷イベントハンドラ
        private void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The fonts are larger than on the all-pod page, to go with the 30-unit row height of
            // the single-pod layout.
            Font plainFont = new Font(SystemFonts.DefaultFont.Name, 15, FontStyle.Bold, GraphicsUnit.Point);
            Font titleFont = new Font(SystemFonts.DefaultFont.Name, 25, FontStyle.Bold, GraphicsUnit.Point);
            DrawTitle(e, titleFont, plainFont);
            plainFont.Dispose();
            titleFont.Dispose();
        }

        // 情報印刷
        private void DrawTitle(PrintPageEventArgs e, Font tf, Font f)
        {
            // These are the locals for the single-pod layout, with rows 30 apart from PT = 150.
            // The header is at 180, the rule at 210, the measurement block starts at 215, the oven
            // title is at PT+RS*12 = 510 and its rule at 540.
            int TM = 100;
            int PT = 150;
            int PL = 70;
            int XP2 = 530;
            int RS = 30;

            // タイトル
            string str = DS10.Properties.Resources.Print_Title1;
            if(DS10Constants.isDS10PF())
            {
                str += "S";
            }
            e.Graphics.DrawString( str, tf, Brushes.Black,
                PL + 3, TM + 10);
            
            Bitmap logo = Properties.Resources.IxmetorLogo;
            Image img =new Bitmap( logo);
            e.Graphics.DrawImage(img,PL+400,TM,150,50);
            img.Dispose();
            logo.Dispose();

            // リフトオフ時間
            int podno = DS10Constants.GetPodNo_Index() + 1;
            string potTitleStr = String.Format(Properties.Resources.Print_Title2_2,podno);
            string string1 = Properties.Resources.Print_Title2;
            e.Graphics.DrawString(potTitleStr + string1, f, Brushes.Black,
                PL, PT + RS);
            int xPos = 393;
            int yPos = PT + RS;
            DrawOkNg(e, f, podno, xPos, yPos);

            // With yIndex 2, the helper's first row, the timestamp, falls at 150+60+5 = 215, just
            // below the rule drawn next at 210.
            DrawMeasurementValue_DS10P(e, tf, f, 2);

            e.Graphics.DrawLine(Pens.Black,
                new Point(PL, PT + RS * 2),
                new Point(PL + XP2, PT + RS * 2));
            // オーブン情報 タイトル
            {
                string1 = Properties.Resources.Print_Title3;
                // The oven block starts at row 12. The measurement block ends at row 9 (y = 425),
                // so rows 10 and 11 stay empty.
                e.Graphics.DrawString(string1, f, Brushes.Black,
                    PL, PT + RS * 12);
                e.Graphics.DrawLine(Pens.Black,
                    new Point(PL, PT + RS * 13),
                    new Point(PL + XP2, PT + RS * 13));
            }

            // yIndex 13 puts the first oven label right under the rule at PT+RS*13.
            DrawOvenInfo(e, tf, f, 13);
        }

        /// <summary>
        /// Draws nothing unless NG display is on. Otherwise it writes String_OK in blue when
        /// IsJudgementOkAll holds for the one-based podNo, or String_NG in red, at the given point.
        /// </summary>
        private void DrawOkNg(PrintPageEventArgs e, Font font, int podNo, int xPos, int yPos)
        {
            if (!DS10Constants.isNGDisplay())
            {
                return;
            }
            String str = Properties.Resources.String_NG;
            if (DS10Constants.GetAnalyzeDataItem().IsJudgementOkAll(podNo))
            {
                str = Properties.Resources.String_OK;
                e.Graphics.DrawString(str, font, Brushes.Blue, xPos, yPos);
            }
            else
            {
                e.Graphics.DrawString(str, font, Brushes.Red, xPos, yPos);
            }

        }

        // 計測値 表示(データ)
        private void DrawMeasurementValue(PrintPageEventArgs e, Font tf, Font f,int yIndex)
        {
        }
        // 計測値 表示(データ　ＤＳ−１０Ｐ用)
        private void DrawMeasurementValue_DS10P(PrintPageEventArgs e, Font tf, Font f,int yIndex)
        {
            // These locals hide the class constants. PT and RS must equal those in DrawTitle,
            // because rows here are placed from the caller's yIndex alone.
            int PL = 70;
            int RS = 30;
            int XP1 = 393;
            int PT = 150;

            int TopPos = PT+RS * yIndex + 5;

           
            // 日付文字列の横文字
            string str;
            // The timestamp row is at PT+RS*yIndex+5. yIndex is then raised by one, so with a
            // caller value of 2 the item rows are rows 3 to 9, from y = 245 to y = 425.
            TopPos = PT + RS * yIndex + 5;
            {
                str = Properties.Resources.ItemT;
                e.Graphics.DrawString(str, f, Brushes.Black,
                    PL + 3, TopPos);

                
                // The current local time, formatted by the current culture, is drawn in the values
                // column at x = 393.
                str = DateTime.Now.ToString();
                e.Graphics.DrawString(str, f, Brushes.Black,
                    393, TopPos);
                yIndex++;
            }
            // 項目数固定
            string[] strarray={
                                Properties.Resources.MeasureListView_UserControl_Item1_PF,      // 0.Lift-off Time
                                Properties.Resources.MeasureListView_UserControl_Item2_PF,      // 1.Lift-off Temperature
                                Properties.Resources.MeasureListView_UserControl_Item3_PF,      // 2.Tail Length
                                Properties.Resources.MeasureListView_UserControl_Item4_PF,      // 3.Tail Distance
                                Properties.Resources.MeasureListView_UserControl_Item5_PF,      // 4.Average Rate of Rise
                                Properties.Resources.MeasureListView_UserControl_Item6_PF,      // 5.Max Rate of Rise
                                Properties.Resources.MeasureListView_UserControl_Item7_PF       // 6.Max Rate of Rise Time
                        };
            
            // 項目名表示
            for (int i = 0; i < strarray.Length; i++)
            {
                e.Graphics.DrawString(strarray[i], f, Brushes.Black,
                    PL + 3, PT + RS * (i +yIndex) + 5);
            }
            
            AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
            int[] index = { 0, 1, 2, 3, 4, 5, 6 };

            // 表示位置
            int xPos;
            int yPos;

            bool Flag = false;
            Brush[] brushes = {
                new SolidBrush( Color.Black),
                new SolidBrush( Color.Red),

            };
            Brush br = brushes[0];
            // Pod numbers for the judgement calls are one-based, so this adds one to the shared
            // index.
            int podno = DS10Constants.GetPodNo_Index()+1;
            
            // Judging works as on the all-pod page. The identity index means one of the two
            // branches always runs, and the dip-time and X-speed items are converted by
            // ChangeJudgeValueXYAxis first.
            for (int j = 0; j < index.Length; j++)
            {
                
                xPos = XP1;             // 表示のＸ位置
                // 155 is PT+5, so each value lands on the same y as its label drawn at
                // PT+RS*row+5.
                yPos = 155 + RS * (j + yIndex);         // 表示のＹ位置

                // ジャッジ関数にわたす値を修正(Ｙ軸対応)
                if (0 <= index[j] && index[j] < AnalyzeDataItem.JUDGE_X_SPEED_INDEX)
                {
                    if (AnalyzeDataItem.JUDGE_DIP_TIME_INDEX == index[j])
                    {
                        Flag = item.IsJudgement(podno, index[j], DS10Constants.ChangeJudgeValueXYAxis(item.getItem(j)));
                    }
                    else
                    {
                        Flag = item.IsJudgement(podno, index[j], item.getItem(j));
                    }
                }
                else if (AnalyzeDataItem.JUDGE_X_SPEED_INDEX <= index[j])
                {
                    Flag = item.IsJudgement(podno, index[j], DS10Constants.ChangeJudgeValueXYAxis(item.getItem(j)));
                }

                br = brushes[0];
                // ＯＫ NG表示を参考書いて？ブラシ変更
                if (DS10Constants.isNGDisplay())
                {
                    if (!Flag)
                    {
                        br = brushes[1];
                    }
                    else
                    {
                        br = brushes[0];
                    }
                }

                str = item.getItemWithFormat(j);
                // 表示しない場合に、ハイフン挿入
                if (!item.IsJudgeDisplay(podno, j))
                {
                    str = DS10Constants.UN_USE_STR;
                }
                e.Graphics.DrawString(str, f, br,
                    xPos, yPos);
                
            }
            // ジャッジラインを表示
            {
                br = brushes[0];
                ArrayList range = new ArrayList();
                item.GetJudgementRange_DS10M(range);
                // Range entries use the item rows, starting from the first item row, at x = 603.
                int xPos2 = 603;
                for (int j = 0; j < range.Count; j++)
                {
                    e.Graphics.DrawString(range[j].ToString(), f, br,
                    xPos2, PT + RS * (j+yIndex) + 5);
                }
            }
            brushes[0].Dispose();
            brushes[1].Dispose();
        }

        // オーブン情報 表示
        private void DrawOvenInfo(PrintPageEventArgs e, Font tf, Font f,int yIndex)
        {
            // With yIndex 13, the seven labels land at 545 to 725 and their values at x = 393.
            // After one blank row, the zone table takes rows 21 to 23 (785, 815, 845).
            int PT = 150;
            int PL = 70;
            int RS = 30;
            string[] str = {
                                Properties.Resources.ReflowOven_Title7,      // 0.日付
                                Properties.Resources.ReflowOven_Title8,      // 1.氏名
                                Properties.Resources.ReflowOven_Title2,      // 2.炉名
                                Properties.Resources.ReflowOven_Title3,      // 3.炉速度
                                Properties.Resources.ReflowOven_Title4,      // 4.O2濃度
                                Properties.Resources.ReflowOven_Title6,      // 6.加熱ゾーン数
                                Properties.Resources.ReflowOven_Title5       // 5.加熱ゾーン長
                        };
            // 項目名表示
            for (int i = 0; i < str.Length; i++)
            {
                e.Graphics.DrawString(str[i], f, Brushes.Black,
                    PL + 3, PT + RS * (i + yIndex) + 5);
            }

            string value;
            AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
            // 日付取り出し
            value = item.GetDate();
            e.Graphics.DrawString(value, f, Brushes.Black,
                393, PT + RS * (yIndex) + 5);
            yIndex++;
            // 氏名取り出し
            value = item.GetName();
            e.Graphics.DrawString(value, f, Brushes.Black,
                393, PT + RS * (yIndex) + 5);
            yIndex++;
            // 炉名取り出し
            value = item.GetMachineName();
            e.Graphics.DrawString(value, f, Brushes.Black,
                393, PT + RS * (yIndex) + 5);
            yIndex++;
            // 炉速度取り出し
            value = item.GetConvSpeed();
            e.Graphics.DrawString(value, f, Brushes.Black,
                393, PT + RS * (yIndex) + 5);
            yIndex++;
            // O2濃度取り出し
            value = item.GetO2Conc();
            e.Graphics.DrawString(value, f, Brushes.Black,
                393, PT + RS * (yIndex) + 5);
            yIndex++;
            // 予熱層数
            value = item.GetPreheatNumber();
            e.Graphics.DrawString(value, f, Brushes.Black,
                393, PT + RS * (yIndex) + 5);
            yIndex++;
            // The parsed zone count drives both GetFullLength and the number of zone columns. A
            // count of 0 or less draws no zone columns and leaves Dip1 at 270+32 = 302.
            int preheatZoneCount = DS10Constants.getStringToInt(value);

            value = item.GetFullLength(preheatZoneCount).ToString();
            e.Graphics.DrawString(value, f, Brushes.Black,
                393, PT + RS * (yIndex) + 5);
            yIndex++;
            // 表示ゾーンの温度と長さを表示
             yIndex++;
            {
                value = Properties.Resources.SetOvenInfo_ListTitle1;
               e.Graphics.DrawString(value, f, Brushes.Black,
                    PL + 3, PT + RS * (yIndex) + 5);

               value = Properties.Resources.SetOvenInfo_ListTitle2;
               e.Graphics.DrawString(value, f, Brushes.Black,
                    PL + 3, PT + RS * (yIndex + 1) + 5);

               value = Properties.Resources.SetOvenInfo_ListTitle3;
               e.Graphics.DrawString(value, f, Brushes.Black,
                    PL + 3, PT + RS * (yIndex + 2) + 5);

               ArrayList temp = new ArrayList();
                item.GetTemp(temp);
                ArrayList length = new ArrayList();
                item.GetLength(length);
                // xw puts the first zone column at x = 270 and yw is the column step. With 5 zones
                // the columns sit at 270, 335, 400, 465 and 530, and Dip1 at 627.
                int xw = 145+45+5+5;
                int yw = 65;
                int i = 0;
                // temp and length need at least preheatZoneCount entries, and temp needs slots 5 and 6
                // for the Dip columns.
                for (i = 0; i <preheatZoneCount ; i++)
                {
                    value = String.Format("{0}", (i + 1));
                    e.Graphics.DrawString(value, f, Brushes.Black,
                        (PL + xw + (yw * i)), PT + RS * (yIndex) + 5);
                    
                    value = temp[i].ToString();
                    e.Graphics.DrawString(value, f, Brushes.Black,
                        PL + xw + (yw * i), PT + RS * (yIndex+1) + 5);
                    
                    value = length[i].ToString();
                    e.Graphics.DrawString(value, f, Brushes.Black,
                        PL + xw + (yw * i), PT + RS * (yIndex+2) + 5);
 
                }

                value = "Dip1";
                e.Graphics.DrawString(value, f, Brushes.Black,
                    PL + xw + (yw * i) + (yw / 2), PT + RS * (yIndex) + 5);
                value = temp[5].ToString();
                e.Graphics.DrawString(value, f, Brushes.Black,
                    PL + xw + (yw * i) + (yw / 2), PT + RS * (yIndex + 1) + 5);

                // i moves one column on, so Dip2 lands 65 to the right of Dip1; only a value from
                // temp slot 6 is shown under it.
                i++;

                value = "Dip2";
                e.Graphics.DrawString(value, f, Brushes.Black,
                     PL + xw + (yw * i) + (yw / 2), PT + RS * (yIndex) + 5);
                     value = temp[6].ToString();
                e.Graphics.DrawString(value, f, Brushes.Black,
                      PL + xw + (yw * i) + (yw / 2), PT + RS * (yIndex + 1) + 5);

            }
        }

        /// <summary>
        /// Paints the chart from GetPrintChart into a 600 by 280 box at (70, 850), after turning
        /// its background white and its axis lines and labels black. These colour changes are made
        /// on the chart object itself and stay on it after the call.
        /// </summary>
        private void DrawPrint(PrintPageEventArgs e)
        {
            Chart chart1 = DS10Constants.GetPrintChart();

            Color chartBackColor = chart1.BackColor;

            chart1.BackColor = Color.White;
            chart1.ChartAreas[0].BackColor = Color.White;
            chart1.ChartAreas[0].AxisX.LineColor = Color.Black;
            chart1.ChartAreas[0].AxisY.LineColor = Color.Black;
            chart1.ChartAreas[0].AxisX.LabelStyle.ForeColor = Color.Black;
            chart1.ChartAreas[0].AxisY.LabelStyle.ForeColor = Color.Black;
            
            int x0 = 70;
            int y0 = 850;
            int w = 600;
            int h = 280;
            Rectangle rect = new Rectangle(x0, y0, w, h);
            // PrintPaint draws into rect on the page's Graphics, so the box uses the same units as
            // the text coordinates elsewhere in this class.
            chart1.Printing.PrintPaint(e.Graphics, rect);

        }
 
    }
}
