/*
 * Talks to a device over a serial port at 38400 baud. It opens a named port or, if that fails,
 * scans every port for one that answers; it then exchanges short text commands and copies a binary
 * record stream into buffers held by DS10Constants. StartCommunication runs StartComSelect on a
 * worker task, which opens the port with DS10Open and receives with DataReception_DS10M, and then
 * reports the outcome to the form. Each reception routine keeps the same order: a time command
 * that yields the sampling time, then the ack request whose text line fills the per-pod analysis
 * table, then ack2, after which 16-bit records arrive until an FF FF pair. All methods share the
 * one mPort field: the reception routines use it as DS10Open left it and close it once the records
 * are in, and the stop flag in DS10Constants is polled throughout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;


namespace DS10
{
    public class ComDS10
    {
        #region
        /// <summary>
        /// Form told the outcome through startCom_Thread_End when StartCommunication finishes.
        /// </summary>
        MainForm mMainForm;
        /// <summary>
        /// The one port every method reads and writes. DS10Open and CommSearch replace it, and
        /// DataReception_DS10M and DataReception_PF2 set it to null after closing, so DS10Open must
        /// run again before the next transfer.
        /// </summary>
        SerialPort mPort;
        /// <summary>
        /// Sample of the dash-separated status line that SendCmdBAndRcvData parses: a 3-digit
        /// header field, then per pod a one-digit number and six 3-digit fields.
        /// </summary>
        private const string dummy_data = ":b-777-1-111-122-133-144-155-166-2-211-222-233-244-255-266-3-311-322-333-344-355-366-4-411-422-433-444-455-466\r";
        /// <summary>
        /// The same sample in the decimal layout handled by SendCmdBAndRcvData2, where the header
        /// field and each pod's second field are five characters with a period.
        /// </summary>
        private const string dummy_data2 = ":b-077.7-1-111-012.2-133-144-155-166-2-211-022.2-233-244-255-266-3-311-032.2-333-344-355-366-4-411-042.2-433-444-455-466\r";
        #endregion

        /// <summary>
        /// mMainFormの登録.
        /// </summary>
        /// <param name="mainForm"></param>
        public ComDS10(MainForm mainForm)
        {
            mMainForm = mainForm;
        }

        /// <summary>
        /// シリアルポート設定.
        /// 接続テスト
        /// </summary>
        /// <param name="portName"></param>
        /// <returns></returns>
        private bool CommSearch(string portName)
        {
            /*SerialPortクラスのインスタンスを作成する*/
            foreach (string candidatePortName in SerialPort.GetPortNames())
            {
                // Each candidate is tried with the same 38400 baud, 8 data bits, no parity, one
                // stop bit settings as DS10Open, and a port that fails to open is skipped.
                mPort = new SerialPort(candidatePortName, 38400, Parity.None, 8, StopBits.One);
                // デフォルト値を使ってオープン
                try
                {
                    mPort.Open();
                }
                catch
                {
                    continue;
                }
                // With a write time-out, CommandA's write fails within 500 ms on a port with no
                // listener instead of blocking, and CommandA then returns 0.
                mPort.WriteTimeout = 500;

                if (mPort.IsOpen)
                {
                    // A port counts as the device only if it answers the time command with a value
                    // above zero; any other port is closed before the next candidate.
                    if (CommandA() == 0)
                    {
                        mPort.Close();
                        continue;
                    }
                    // portName is passed by value, so callers learn the chosen port from
                    // mPort.PortName, as DS10Open does.
                    portName = candidatePortName;
                    mPort.DtrEnable = mPort.RtsEnable = false;
                    // The scan stops at the first port that answers, leaving mPort open on it with
                    // DTR and RTS low.
                    return (true);
                }
                continue;
            }
            return (false);
        }

        /// <summary>
        /// :A
        /// 血液分析器の時刻を時刻表示器の時刻に合わせる
        /// </summary>
        /// <returns></returns>
        private int CommandA()
        {
            // The current time as four digits fills the digit slots of the frame, so 14:05 gives
            // "1405" and the frame ":A-14-05" followed by CR LF.
            String NowDataFormat = System.DateTime.Now.ToString("HHmm");

            char[] buff = { ':', 'A', '-', '0', '0', '-', '0', '0', '\r', '\n' };
            buff[3] = NowDataFormat[0];
            buff[4] = NowDataFormat[1];
            buff[6] = NowDataFormat[2];
            buff[7] = NowDataFormat[3];
            
            try
            {
                // All 10 characters go out at once. A write time-out or a closed port returns 0,
                // which every caller treats as no device.
                mPort.Write(buff, 0, 10);
            }
            catch
            {
                return 0;
            }
            byte[] bytes = new byte[10];
            // The reply must bring 9 bytes within 500 ms; slot 9 is then zeroed so the string
            // built below has a fixed length of 10.
            if (CommRead(mPort, ref bytes, 0, 9, 500)==false)
            {
                return 0;
            }
            bytes[9] = 0;

            char[] sjis_code = new char[10];
            bytes.CopyTo(sjis_code, 0);
            string strdata = new string(sjis_code);
            Console.WriteLine(strdata);
            // Characters 4 to 9 of the reply, the last being the zero byte set above, go through
            // getStringToInt. The result is stored as the sampling time and also returned, so a
            // reply that parses to 0 or less reads as failure to callers.
            int iSetData = DS10Constants.getStringToInt(strdata.Substring(4, 6));
            DS10Constants.SetSamplingTime(iSetData);
                        
            return iSetData;
        }

        /// <summary>
        /// ステータス情報をセットする.
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private bool ReceiveCommData(string line)
        {
            // Any other length is rejected before the Substring calls, whose fields reach
            // character 34.
            if (line.Length != DS10Constants.COMM_ONE_LINE_SIZE) return (false);

            string[] item = { "0", null, null, null, null, null, null };

            int size = DS10Constants.getStringToInt(line.Substring(12, 3).ToString());
            item[1] = line.Substring(12, 3);

            item[2] = line.Substring(16, 3);
            item[3] = line.Substring(20, 3);
            int iSetData = DS10Constants.getStringToInt(line.Substring(24, 3).ToString());
            // Fields at 24, 28 and 32 are tenths: "123" parses to 123 and is formatted with one
            // decimal place as 12.3.
            item[4] = string.Format("{0:f1}", iSetData * 0.1);

            iSetData = DS10Constants.getStringToInt(line.Substring(28, 3).ToString());
            item[5] = string.Format("{0:f1}", iSetData * 0.1);

            iSetData = DS10Constants.getStringToInt(line.Substring(32, 3).ToString());
            item[6] = string.Format("{0:f1}", iSetData * 0.1);

            return (true);
        }

        /// <summary>
        /// Reads exactly num bytes into Res at offset. It returns false if the port is closed, the
        /// wait runs out, a stop is requested or Read returns nothing. The open check is on mPort,
        /// and every caller passes mPort as sp. On false, any bytes already buffered stay in the
        /// port for the next read.
        /// </summary>
        private bool CommRead(SerialPort sp, ref byte[] Res, int offset, int num, int to)
        {
            if (!mPort.IsOpen) return (false);
            DateTime dt = DateTime.Now;
            // Polls every 10 ms until num bytes are buffered. It returns false once 'to'
            // milliseconds pass, or at once on a stop request, since a read with nothing buffered
            // would wait for the device with no time-out.
            while (sp.BytesToRead < num)
            {
                if ((DateTime.Now - dt).TotalMilliseconds > to) return (false);
                Thread.Sleep(10);
                if (DS10Constants.IsCommPortStop())
                    return (false);
            }
            if (sp.Read(Res, offset, num) <= 0) return (false);

            return (true);
        }

        /// <summary>
        /// Same wait as CommRead, but on timeout it takes whatever is buffered and returns that
        /// count, which may be 0. There is no check for a stop request. With nothing buffered no
        /// read is made, since under Mono a read of 0 bytes waits for data.
        /// </summary>
        private int CommReadEx(SerialPort sp, ref byte[] Res, int offset, int num, int to)
        {
            if (!mPort.IsOpen) return (0);
            DateTime dt = DateTime.Now;
            while (sp.BytesToRead < num)
            {
                if ((DateTime.Now - dt).TotalMilliseconds > to)
                {
                    // The count reported is what was buffered when the time ran out, for example
                    // 300 of a requested 800. Bytes of Res past that count keep their earlier
                    // values.
                    num = sp.BytesToRead;
                    if (num > 0)
                        sp.Read(Res, offset, num);
                    return (num);
                }
                Thread.Sleep(10);
            }
            // At least num bytes are buffered here, and num is returned as the count.
            sp.Read(Res, offset, num);

            return (num);
        }

        
        public void DataReception(String portName)
        {
            // データ格納バッファを初期化
            string strDate = string.Empty;
            int iRcvSize = 0;

            // デバイスのサンプリング時刻を取得.
            int iSamplingTime = CommandA();
            // A value of 0 or less from CommandA (no reply or no number) ends the reception before
            // any data request, with the port closed.
            if (iSamplingTime <= 0)
            {
                mPort.Close();
                return;
            }
            // ヘッダ情報を設定する.
            byte[] ack = { 0x3A, 0x42, 0x0D, 0x0A };

            // The ack request asks for the one-line status reply read next. ReadLine gives up
            // after the 1000 ms ReadTimeout set below it.
            mPort.Write(ack, 0, 4);
            string line = null;
            mPort.ReadTimeout = 1000;
            try
            {
                // ステータス情報をラインから取得する.
                line = mPort.ReadLine();
            }
            catch (Exception e)
            {
                // "0" makes the length check below fail, so an I/O error or a time-out closes the
                // port and ends the reception.
                line = "0";
                MessageBox.Show(e.Message);
            }
            // Only a line of exactly COMM_ONE_LINE_SIZE characters goes on. ReadLine removes only
            // its NewLine text, a line feed by default, so a trailing carriage return still counts
            // in the length.
            if (line.Length != DS10Constants.COMM_ONE_LINE_SIZE)
            {
                MessageBox.Show(DS10.Properties.Resources.ErrorMessage2, 
                    DS10.Properties.Resources.ErrorMessage1, MessageBoxButtons.OK, MessageBoxIcon.Error);
                mPort.Close();
                return;
            }

            // ReceiveCommData repeats the same length check, so after the test above it passes
            // here.
            if (!ReceiveCommData(line))
            {
                return;
            }

            // The loop below reads pairs at even offsets under 131072, so at most the first 131072
            // bytes of this buffer are filled.
            byte[] RcvBuff = new byte[262144];
            byte[] ack2 = { 0x3A, 0x43, 0x0D, 0x0A };
            ushort[,] DataBuff = DS10Constants.GetRcvBuff();

            // ack2 starts the binary transfer. The 300 ms pause gives the device time to begin
            // sending before the header read.
            mPort.Write(ack2, 0, 4);
            System.Threading.Thread.Sleep(300);           

            // The first 13 bytes are a header that is only drained; records then overwrite RcvBuff
            // from offset 0.
            CommRead(mPort, ref RcvBuff, 0, 13, 1000);
            for(int i=0;i < 131072;i+=2)
            {
                // Bytes arrive two at a time at even offsets so each pair can be tested for the FF
                // FF end marker.
                CommRead(mPort, ref RcvBuff, i, 2, 1000);
                Console.WriteLine("bbp = " + i.ToString());
                if ((RcvBuff[i + 0] == 0xFF) && (RcvBuff[i + 1] == 0xFF))
                {
                    // Records are 6 bytes, three 16-bit words in machine byte order, so a marker
                    // at byte i follows i/6 records. With i = 12, (12/2)/3 = 2 records from bytes
                    // 0 to 11 fill DataBuff columns 0 and 1.
                    for (int j=0;j<(i / 2) / 3;j++)
                    {
                        DataBuff[0, j] = BitConverter.ToUInt16(RcvBuff, j * 6);
                        DataBuff[1, j] = BitConverter.ToUInt16(RcvBuff, j * 6 + 2);
                        DataBuff[2, j] = BitConverter.ToUInt16(RcvBuff, j * 6 + 4);
                    }
                    // Without a marker the loop runs to its end and the size stays 0.
                    iRcvSize = (i / 2) / 3;
                    break;
                }
            }
            DS10Constants.SetRcvDataSize(iRcvSize);

            // Elapsed time is the record count times the sampling time in ms, split into minutes,
            // seconds and hundredths. 1234 records at 50 ms give 61700 ms: min 1, sec 1, msec 70,
            // text "1:01.70"; the hundredths are not zero-padded.
            int min = (iRcvSize * iSamplingTime) / 60000;
            int sec = (iRcvSize * iSamplingTime - min * 60000) / 1000;
            int msec = (iRcvSize * iSamplingTime - min * 60000 - sec * 1000) / 10;
            String strtBuff = min.ToString() + ":" + sec.ToString("D2") + "." + msec.ToString();

            AnalyzeDataItem itemDate = DS10Constants.GetAnalyzeDataItem();


            mPort.Close();

            strDate = System.DateTime.Now.ToString();
            // The stored date is when the transfer ended, in the current culture's default format.
            DS10Constants.GetAnalyzeDataItem().SetDate(strDate);

            return;
        }

        /// <summary>
        /// シリアルポートのオープン.
        /// </summary>
        /// <param name="portName"></param>
        /// <returns></returns>
        public bool DS10Open(ref String portName)
        {
            // Any earlier port is closed and dropped first, so only one port is held at a time.
            if (mPort != null)
            {
                mPort.Close();
                mPort = null;
            }
            try
            {
                // If the constructor throws for a name SerialPort rejects, every port is scanned
                // instead. In that branch PORT_NAME and portName keep their values.
                mPort = new SerialPort(portName, 38400, Parity.None, 8, StopBits.One);
            }
            catch
            {
                if (CommSearch(portName))
                    return (true);
                MessageBox.Show(DS10.Properties.Resources.ErrorMessage5);
                 return (false);
            }
            try
            {
                // ポートを開く
                mPort.Open();
                if (mPort.IsOpen)
                {
                    // DTR and RTS are turned off on the open port, as CommSearch does.
                    mPort.DtrEnable = mPort.RtsEnable = false;
                }
                // No device exchange happens on this path, so a port that opens counts as success
                // even if nothing answers on it.
                DS10Constants.PORT_NAME = portName;
                return (true);
            }
            catch
            {
                // When the named port will not open, the scan looks for a port that answers
                // CommandA. The ref parameter and PORT_NAME then take that port's name, so a
                // request for COM1 answered on COM4 yields COM4.
                if (CommSearch(portName))
                {
                    portName = mPort.PortName;
                    DS10Constants.PORT_NAME = portName;
                    return (true);
                }
            }
            // Reached when neither the named port nor the scan gave a working port.
            MessageBox.Show(DS10.Properties.Resources.ErrorMessage5);
            return (false);
        }
        
        /// <summary>
        /// DS10M用のデータ取得処理
        /// </summary>
        /// <param name="portName"></param>
        public bool DataReception_DS10M(String portName)
        {
            // データ格納バッファを初期化
            string strDate = string.Empty;
            int iRcvSize = 0;

            // デバイスのサンプリング時刻を取得.
            int iSamplingTime = CommandA_PF();
            // CommandA_PF only asks for the sampling time and does not send the clock.
            if (iSamplingTime <= 0)
            {
                mPort.Close();
                MessageBox.Show(DS10.Properties.Resources.ErrorMessage5);
                return false;
            }

            // A failed status request is reported, but the transfer still goes on; the analysis
            // table keeps whatever SendCmdBAndRcvData managed to set.
            if (!SendCmdBAndRcvData())
            {
                MessageBox.Show(DS10.Properties.Resources.ErrorMessage8);
            }

            // The buffer size comes from DS10Constants, and the loop below reads at most its first
            // half.
            int iBuffBytes = DS10Constants.GetTempBuffSize();

            int progressCnt = 0;
            byte[] RcvBuff = new byte[iBuffBytes];
            byte[] ack2 = { 0x3A, 0x43, 0x0D, 0x0A };
            const int PFBYTE = 8;
            ushort[,] DataBuff = DS10Constants.GetRcvBuff_PF();
            ushort tmp16Buff = 0;

            mPort.Write(ack2, 0, 4);
            System.Threading.Thread.Sleep(300);

            // The 12-byte header is drained and then overwritten from offset 0.
            CommRead(mPort, ref RcvBuff, 0, 3*4, 1000);

            for (int i = 0; i < (iBuffBytes / 2); i += 2)
            {
                // A read that fails (the device fell silent, or a stop request) ends the transfer.
                if (CommRead(mPort, ref RcvBuff, i, 2, 1000) == false)
                {
                    break;
                }
                if ((RcvBuff[i + 0] == 0xFF) && (RcvBuff[i + 1] == 0xFF))
                {
                    // The marker bytes are zeroed so they do not reach DataBuff.
                    RcvBuff[i + 0] = 0x00;
                    RcvBuff[i + 1] = 0x00;

                    // Records are 8 bytes. j runs up to i/2, past the i/8 full records, and
                    // entries beyond the marker come from bytes never written, which are zero in
                    // this fresh array. The loop also stops once j*8 reaches the buffer size or
                    // 512000, which caps it at 64000 records.
                    for (int j = 0; j < (i/2); j++)
                    {
                        if (((j * PFBYTE) >= iBuffBytes) || ((j * PFBYTE) >= 512000))
                        {
                            break;
                        }
                        DataBuff[0, j] = BitConverter.ToUInt16(RcvBuff, j * PFBYTE);
                        DataBuff[1, j] = BitConverter.ToUInt16(RcvBuff, j * PFBYTE + 2); 
                        tmp16Buff = BitConverter.ToUInt16(RcvBuff, j * PFBYTE + 4); 
                        // The third and fourth words pass through CheckTimeData; the first two are
                        // stored as received.
                        DataBuff[2, j] = DS10Constants.CheckTimeData(tmp16Buff);
                        tmp16Buff = BitConverter.ToUInt16(RcvBuff, j * PFBYTE + 6);
                        DataBuff[3, j] = DS10Constants.CheckTimeData(tmp16Buff);
                    }

                    // The size is the full records before the marker plus one: a marker at byte 16
                    // gives (16/2)/(8/2)+1 = 3.
                    iRcvSize = (i / 2) / (PFBYTE / 2) + 1;
                    break;
                }
                // Progress goes up once per two-byte pair, so it counts pairs received, not
                // records.
                progressCnt++;
                DS10Constants.SetProgressValue(progressCnt);
                // A stop request ends the loop before a marker is seen, so the size stays 0 and
                // the method returns false.
                if (DS10Constants.IsCommPortStop())
                {
                    break;
                }
            }
            DS10Constants.SetRcvDataSize(iRcvSize);

            // The port is closed and released, so the next transfer needs DS10Open again.
            mPort.Close();
            mPort = null;

            strDate = System.DateTime.Now.ToString();
            DS10Constants.GetAnalyzeDataItem().SetDate(strDate);

            // Without the end marker (a stop or a failed read) nothing was received.
            return (iRcvSize > 0);
        }

        /// <summary>
        /// Looks for a '.' character. A period means the ':B' reply uses the decimal-field layout.
        /// </summary>
        private bool CheckPeriod(String line)
        {
            int iLineLen = line.Length;
            if (iLineLen < 1)
                return false;

            char _period = '.';
            for (int i = 0; i < iLineLen; i++)
            {
                if (_period.Equals(line[i]))
                {
                    return true;
                }
            }
            return false;
        }

        private bool SendCmdBAndRcvData()
        {
            // ヘッダ情報を設定する.
            byte[] ack = { 0x3A, 0x42, 0x0D, 0x0A };

            // Sends the ack request and expects one text line that describes the pods.
            mPort.Write(ack, 0, 4);
            string line = string.Empty;
            // A device that does not end the line ends the wait after a second (TimeoutException).
            mPort.ReadTimeout = 1000;
            try
            {
                // ステータス情報をラインから取得する.
                line = mPort.ReadLine();
                Console.WriteLine(line);
            }
            catch (Exception e)
            {
                line = "0";
                MessageBox.Show(e.Message);
                return false;
            }
            // An empty or one-character line counts as no reply.
            if (line.Length <= 1)
            {
                return false;
            }

            int iLineBytes = line.Length;

            // Lines under 32 characters are taken as the packed single-pod layout.
            // ReceiveCommData_PF stores pod 0, or zeros for every pod under 25 characters, but
            // false is still returned.
            if (iLineBytes < 32)
            {
                ReceiveCommData_PF(line);
                return false;
            }

            // A period anywhere in the line switches to the decimal layout.
            if (CheckPeriod(line))
            {
                return SendCmdBAndRcvData2(line);
            }

            AnalyzeDataItem analyzeDataItem = DS10Constants.GetAnalyzeDataItem();
            string[] item = { "0", null, null, null, null, null, null };

            // Dash layout, as in dummy_data: characters 3 to 5 hold the header field, and the
            // first pod block starts at 7. Each block is a one-digit pod number, read and
            // discarded, then six 3-digit fields with dashes between them.
            int n = 3;
            int len = 3;
            item[0] = line.Substring(n, len);
            n = 7;
            int i=0;
            for (i = 0; i < AnalyzeDataItem.POD_NO; i++)
            {
                len = 1;
                line.Substring(n, len);
                n += len + 1;
                len = 3;
                item[1] = line.Substring(n, len);
                n += len + 1;
                item[2] = line.Substring(n, len);
                n += len + 1;
                item[3] = line.Substring(n, len);
                n += len + 1;
                item[4] = line.Substring(n, len);
                n += len + 1;
                item[5] = line.Substring(n, len);
                n += len + 1;
                item[6] = line.Substring(n, len);
                // After the last field n is not moved past a dash, so it points at the separator
                // before the next block.
                n += len;
                analyzeDataItem.setItem(i, item);
                // A block plus its leading dash is 26 characters, so if fewer remain after n no
                // further pod fits and the rest of the table is zero-filled. With dummy_data (111
                // characters, carriage return included) blocks end at 32, 58, 84 and 110; the test
                // first holds at 110, so pods from index 4 on get zeros.
                if (n + 26 >= iLineBytes)
                {
                    i++;
                    SetDummyData(analyzeDataItem, i);
                    break;
                }
                n++;
            }

            return true;
        }

        private string CheckDecimalPoint(String rcvStr)
        {
            // When decimals are enabled the text is kept. Otherwise it is parsed and rounded to a
            // whole number, so "077.7" becomes "78" and "012.2" becomes "12".
            if (DS10Constants.IsDecimalPoint()){
                return rcvStr;
            }

            double result = DS10Constants.getStringToDouble(rcvStr);
            return string.Format("{0:f0}", result);
        }

        /// <summary>
        /// データ受信処理２
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private bool SendCmdBAndRcvData2(String line)
        {
            int iLineBytes = line.Length;

            AnalyzeDataItem analyzeDataItem = DS10Constants.GetAnalyzeDataItem();
            string[] item = { "0", null, null, null, null, null, null };

            // Decimal layout, as in dummy_data2: the header field is five characters at 3, and the
            // first pod block starts at 9.
            int n = 3;
            int len = 5;
            item[0] = line.Substring(n, len);
            item[0] = CheckDecimalPoint(item[0]);
            n = 9;

            int i = 0;
            for (i = 0; i < AnalyzeDataItem.POD_NO; i++)
            {            
                // Each block is the pod digit (discarded), a 3-digit field, a 5-character decimal
                // field, then four 3-digit fields.
                len = 1;                line.Substring(n, len);
                n += len + 1;
                len = 3;                    
                item[1] = line.Substring(n, len);
                n += len + 1;
                len = 5;                
                item[2] = line.Substring(n, len);
                item[2] = CheckDecimalPoint(item[2]);           
                n += len + 1;
                len = 3;                
                item[3] = line.Substring(n, len);
                n += len + 1;
                item[4] = line.Substring(n, len);
                n += len + 1;
                item[5] = line.Substring(n, len);
                n += len + 1;
                item[6] = line.Substring(n, len);
                n += len;
                analyzeDataItem.setItem(i, item);
                
                // n steps past the separator. With dummy_data2 (121 characters) the four blocks
                // leave n at 37, 65, 93 and 121, and the last reaches the length, so the loop
                // stops after four pods.
                n++;
                if (n >= iLineBytes)
                {
                    i++;
                    break;
                }
            }
            
            // Pods missing from the line are zero-filled.
            while (i < AnalyzeDataItem.POD_NO)
            {
                SetDummyData(analyzeDataItem, i);
                i++;
            }
            
            return true;
        }

        /// <summary>
        /// ダミーデータの作製
        /// </summary>
        /// <param name="item"></param>
        /// <param name="index"></param>
        private void SetDummyData(AnalyzeDataItem item, int index)
        {
            // Indexes of 7 or more are ignored. Otherwise every pod from index to POD_NO - 1 gets
            // LIST_ITEM_NO fields of "0".
            if (index >= 7)
            {
                return;
            }
            string[] tmp = new String[AnalyzeDataItem.LIST_ITEM_NO];
            for (int i = 0; i < AnalyzeDataItem.LIST_ITEM_NO; i++)
            {
                tmp[i] = "0";
            }
            for (int i = index; i < AnalyzeDataItem.POD_NO; i++)
            {
                item.setItem(i, tmp);
            }
        }

        /// <summary>
        /// データ受信処理（PF-120/D10)
        /// </summary>
        /// <param name="portName"></param>
        /// <returns></returns>
        public bool DataReceptionPF(String portName)
        {
            // 時刻情報を格納.
            string strDate = string.Empty;

            // デバイスのサンプリング時刻を取得.
            int iSamplingTime = CommandA_PF();
            // A sampling time below 1 ends the transfer with the port closed.
            if (iSamplingTime < 1)
            {
                mPort.Close();
                return false;
            }
            DS10Constants.SetSamplingTime(iSamplingTime);

            // ヘッダ情報を設定する.
            byte[] ack = { 0x3A, 0x42, 0x0D, 0x0A };

            mPort.Write(ack, 0, 4);
            string line = null;
            mPort.ReadTimeout = 1000;
            try
            {
                // ステータス情報をラインから取得する.
                line = mPort.ReadLine();
            }
            catch (Exception e)
            {
                // The "0" placeholder is under 25 characters, so ReceiveCommData_PF zero-fills
                // every pod and returns false.
                line = "0";
                MessageBox.Show(e.Message);
            }

            if (!ReceiveCommData_PF(line))
            {
                return false;
            }

            // Data is read in chunks of up to 800 bytes, a multiple of the 8-byte record size.
            int iBuffBytes = 800;
            byte[] RcvBuff = new byte[iBuffBytes];
            byte[] ack2 = { 0x3A, 0x43, 0x0D, 0x0A };

            mPort.Write(ack2, 0, 4);
            System.Threading.Thread.Sleep(300);

            // The 12-byte header goes into its own buffer and is not used further.
            byte[] RcvBuff2 = new byte[13];
            RcvBuff2[12] = 0x00;
            CommRead(mPort, ref RcvBuff2, 0, 12, 1000);

            int iRcvBytes = 0;
            int iRcvBufOffs = 0;
            bool loopC = true;
            int dataCount =0;
            ushort[,] DataBuff = DS10Constants.GetRcvBuff_PF();
            while (loopC)
            {
                // Clearing first makes bytes past a short chunk read as zero instead of as the
                // previous chunk's data.
                memset(ref RcvBuff, 0x00, iBuffBytes);
                // A timeout returns only the bytes already received. A device that falls silent
                // before sending FF FF gives no bytes, and that ends the reception as failed.
                iRcvBytes = CommReadEx(mPort, ref RcvBuff, 0, iBuffBytes, 1000);
                Console.WriteLine("RcvNo = {0}",iRcvBufOffs);
                if (iRcvBytes == 0)
                {
                    mPort.Close();
                    return false;
                }

                // Each chunk is walked 8 bytes at a time, so a marker is seen only at the start of
                // a record.
                for (int i = 0; i < iRcvBytes; )
                {
                    if ((RcvBuff[i + 0] == 0xFF) && (RcvBuff[i + 1] == 0xFF))
                    {
                        // At the FF FF marker the loop ends after this chunk. The marker's record
                        // is stored at dataCount with its first word zeroed, and 8 bytes are added
                        // to the count that feeds the data size.
                        loopC = false;
                        RcvBuff[i + 0] = 0x00;
                        RcvBuff[i + 1] = 0x00;
                        DataBuff[0, dataCount] = BitConverter.ToUInt16(RcvBuff, i );
                        DataBuff[1, dataCount] = BitConverter.ToUInt16(RcvBuff, i + 2 );
                        DataBuff[2, dataCount] = BitConverter.ToUInt16(RcvBuff, i + 4);
                        DataBuff[3, dataCount] = BitConverter.ToUInt16(RcvBuff, i + 6);
                        iRcvBytes += 8;
                        break;
                    }
                    DataBuff[0, dataCount] = BitConverter.ToUInt16(RcvBuff, i);
                    DataBuff[1, dataCount] = BitConverter.ToUInt16(RcvBuff, i + 2);
                    DataBuff[2, dataCount] = BitConverter.ToUInt16(RcvBuff, i + 4);
                    DataBuff[3, dataCount] = BitConverter.ToUInt16(RcvBuff, i + 6);
                    dataCount++;
                    i += 8;
                }
                // iRcvBufOffs totals bytes over all chunks. The size set below is that total
                // divided by 8, so two full 800-byte chunks contribute 200.
                iRcvBufOffs += iRcvBytes;
                // A 100 ms pause separates chunk reads.
                System.Threading.Thread.Sleep(100);
            }
            DS10Constants.SetRcvDataSize((iRcvBufOffs / 8));            
            mPort.Close();

            strDate = System.DateTime.Now.ToString();
            DS10Constants.GetAnalyzeDataItem().SetDate(strDate);
            
            return true;
        }

        private int CommandA_PF()
        {
            int iSamplingTime = 0;
           
            // Sends ":A" with CR LF and no clock digits; characters 5 and 6 of the reply hold the
            // sampling time.
            char[] buff = {':','A','\r','\n' };
            
            try
            {
                mPort.Write(buff, 0, 4);
            }
            catch
            {
                return 0;
            }
            byte[] bytes = new byte[10];
            bytes[9] = 0;
            // The 9-byte reply must arrive within 500 ms.
            if (CommRead(mPort, ref bytes, 0, 9, 500) == false)
            {
                return 0;
            }

            char[] sjis_code = new char[10];
            bytes.CopyTo(sjis_code, 0);
            string strdata = new string(sjis_code);

            if (strdata.Length < 6)
            {
                return 0;
            }

            // A reply with "10" at characters 5 and 6 gives 10. A value below 1 counts as no
            // device.
            iSamplingTime = DS10Constants.getStringToInt(strdata.Substring(5, 2));
            if (iSamplingTime < 1) { return 0; }

            DS10Constants.SetSamplingTime(iSamplingTime);

            return iSamplingTime;
        }

        /// <summary>
        /// コマンドBの結果を受信データから作成し、解析結果の配列に登録する(PF-120/D10用)
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private bool ReceiveCommData_PF(String line)
        {
            int n;
            int len;
            int dataIndex = 0;

            AnalyzeDataItem analyzeDataItem = DS10Constants.GetAnalyzeDataItem();
            string[] item = { "0", null, null, null, null, null, null };
            
            // All fields start as "0" so the zero-fill path below stores zeros.
            for (int j = 0; j < AnalyzeDataItem.LIST_ITEM_NO; j++)
            {
                item[j] = "0";
            }
            // The packed layout's last field ends at character 23. A line under 25 characters
            // fills every pod with zeros and returns false.
            if (line.Length < 25)
            {
                dataIndex = 0;
                for (int i = 0; i < AnalyzeDataItem.POD_NO; i++)
                {
                    analyzeDataItem.setItem(i, item);
                }
                return (false);
            }
            // Packed layout with no separators, seven 3-character fields from character 3. Field 0
            // and field 2 (at 9) stay as text, field 1 at 6 is tenths ("123" gives 12.3), and
            // fields 3 to 6 at 12, 15, 18 and 21 are parsed and printed without leading zeros
            // ("045" gives "45").
            n = 3;
            len = 3;
            item[0] = line.Substring(n, len);
            n += len;

            int result = DS10Constants.getStringToInt(line.Substring(n, len).ToString());
            item[1] = string.Format("{0:f1}", result * 0.1);
            n += len;

            item[2] = line.Substring(n, len);
            n += len;

            int iData = DS10Constants.getStringToInt(line.Substring(n, len).ToString());
            item[3] = string.Format("{0}", iData);
            n += len;

            iData = DS10Constants.getStringToInt(line.Substring(n, len).ToString());
            item[4] = string.Format("{0}", iData);
            n += len;

            iData = DS10Constants.getStringToInt(line.Substring(n, len).ToString());
            item[5] = string.Format("{0}", iData);
            n += len;

            iData = DS10Constants.getStringToInt(line.Substring(n, len).ToString());
            item[6] = string.Format("{0}", iData);
            n += len;

            analyzeDataItem.setItem(dataIndex, item);

            // Only pod 0 gets received values; pods 1 and up are set from the same array after it
            // is reset to zeros.
            for (int j = 0; j < AnalyzeDataItem.LIST_ITEM_NO; j++)
            {
                item[j] = "0";
            }

            // ダミーのデータをテーブルに登録する
            for (dataIndex = 1; dataIndex < AnalyzeDataItem.POD_NO; dataIndex++)
            {
                analyzeDataItem.setItem(dataIndex, item);
            }
            return (true);

        }

        /// <summary>
        /// コマンドBの結果を受信データから作成し、解析結果の配列に登録する
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private bool ReceiveCommData_PF2(String line)
        {
            // The same layout as ReceiveCommData_PF, but it needs at least 32 characters and does
            // not write zeros for short lines.
            if (line.Length < 32)
            {
                return (false);
            }

            string[] item = { "0", null, null, null, null, null, null };
            
            int n = 3;
            int len = 3;
            item[0] = line.Substring(n, len);
            n += len;
            
            int iData = DS10Constants.getStringToInt(line.Substring(n, len).ToString());
            item[1] = string.Format("{0:f1}", iData * 0.1);
            n += len;
            
            item[2] = line.Substring(n, len);
            n += len;
            
            iData = DS10Constants.getStringToInt(line.Substring(n, len).ToString());
            item[3] = string.Format("{0}", iData);
            n += len;
            
            iData = DS10Constants.getStringToInt(line.Substring(n, len).ToString());
            item[4] = string.Format("{0}", iData);
            n += len;
            
            iData = DS10Constants.getStringToInt(line.Substring(n, len).ToString());
            item[5] = string.Format("{0}",iData);
            n += len;
            
            iData = DS10Constants.getStringToInt(line.Substring(n, len).ToString());
            item[6] = string.Format("{0}",iData);
            n += len;

            AnalyzeDataItem analyzeDataItem = DS10Constants.GetAnalyzeDataItem();

            int i = 0;
            analyzeDataItem.setItem(i, item);

            for (int j = 0; j < AnalyzeDataItem.LIST_ITEM_NO; j++)
            {
                item[j] = "0";
            }

            // ダミーのデータをテーブルに登録する
            for (i = 1; i < AnalyzeDataItem.POD_NO; i++)
            {
                analyzeDataItem.setItem(i, item);
            }
            return (true);

        }
        /// <summary>
        /// メモリーの初期化処理
        /// </summary>
        /// <param name="tgt"></param>
        /// <param name="val"></param>
        /// <param name="bytesize"></param>
        private void memset(ref byte[] tgt,byte val,int bytesize)
        {
            // Sets the first bytesize bytes, so bytesize must not exceed the array length.
            for(int i=0;i<bytesize;i++)
            {
                tgt[i]=val;
            }            
        }

        private bool checkEndCode(ref byte[] target,int bytesize)
        {
            byte[] cBuff = new byte[2];
            // Pairs are checked only at even offsets, so an FF FF that starts at an odd offset is
            // not found. The bound bytesize - 1 keeps i + 1 in range.
            for (int i = 0; i < (bytesize-1); i += 2)
            {
                cBuff[0] = target[i];
                cBuff[1] = target[i + 1];
                if ((cBuff[0] == 0xFF) && (cBuff[1] == 0xFF))
                {
                    return true;
                }
            }
            return false;
        }

        public bool DataReception_PF2(string portName)
        {
            // データ格納バッファを初期化
            string strDate = string.Empty;
            int iRcvSize = 0;

            // デバイスのサンプリング時刻を取得.
            int iSamplingTime = CommandA();
            // This variant sends the clock with CommandA, where DataReception_DS10M uses
            // CommandA_PF.
            if (iSamplingTime <= 0)
            {
                mPort.Close();
                MessageBox.Show(DS10.Properties.Resources.ErrorMessage5);
                return false;
            }

            // ヘッダ情報を設定する.
            byte[] ack = { 0x3A, 0x42, 0x0D, 0x0A };

            mPort.Write(ack, 0, 4);
            string line = null;
            mPort.ReadTimeout = 1000;
            try
            {
                // ステータス情報をラインから取得する.
                line = mPort.ReadLine();
            }
            catch (Exception e)
            {
                line = "0";
                MessageBox.Show(e.Message);
                return false;
            }
            // A line of one character or less counts as no reply; ReceiveCommData_PF then needs 25
            // characters.
            if (line.Length <= 1)
            {
                MessageBox.Show(DS10.Properties.Resources.ErrorMessage5);
                return false;
            }


            if (!ReceiveCommData_PF(line))
            {
                return false;
            }

            int iBuffBytes = DS10Constants.GetTempBuffSize();

            byte[] RcvBuff = new byte[iBuffBytes];
            byte[] ack2 = { 0x3A, 0x43, 0x0D, 0x0A };
            const int PFBYTE = 8;
            ushort[,] DataBuff = DS10Constants.GetRcvBuff_PF();

            mPort.Write(ack2, 0, 4);
            System.Threading.Thread.Sleep(300);


            // The 12-byte header is drained as in DataReception_DS10M.
            CommRead(mPort, ref RcvBuff, 0, 3 * 4, 1000);
            int progressCnt = 0;
            for (int i = 0; i < (iBuffBytes / 2); i += 2)
            {

                if (CommRead(mPort, ref RcvBuff, i, 2, 1000) == false)
                {
                    break;
                }
                if ((RcvBuff[i + 0] == 0xFF) && (RcvBuff[i + 1] == 0xFF))
                {
                    RcvBuff[i + 0] = 0x00;
                    RcvBuff[i + 1] = 0x00;


                    // Records decode as in DataReception_DS10M but without CheckTimeData. Decoding
                    // stops at the first all-zero record, which is still counted.
                    for (int j = 0; j < (i / 2); j++)
                    {
                        if (((j * PFBYTE) >= iBuffBytes) || ((j * PFBYTE) >= 512000))
                        {
                            break;
                        }

                        DataBuff[0, j] = BitConverter.ToUInt16(RcvBuff, j * PFBYTE);
                        DataBuff[1, j] = BitConverter.ToUInt16(RcvBuff, j * PFBYTE + 2);
                        DataBuff[2, j] = BitConverter.ToUInt16(RcvBuff, j * PFBYTE + 4);
                        DataBuff[3, j] = BitConverter.ToUInt16(RcvBuff, j * PFBYTE + 6);
                        iRcvSize++;
                        if ((DataBuff[0, j] == 0x0) && (DataBuff[1, j] == 0x0) && 
                            (DataBuff[2, j] == 0x0) && (DataBuff[3, j] == 0x0))
                        {
                            break;
                        }
                    }
                    // One more is added after decoding, so the size is the decoded count plus one.
                    iRcvSize++;
                    break;
                }
                progressCnt++;
                DS10Constants.SetProgressValue(progressCnt);
                if (DS10Constants.IsCommPortStop())
                {
                    break;
                }
            }            
            DS10Constants.SetRcvDataSize(iRcvSize);

            mPort.Close();
            mPort = null;

            strDate = System.DateTime.Now.ToString();
            DS10Constants.GetAnalyzeDataItem().SetDate(strDate);

            // True is returned whether or not the end marker arrived.
            return true;
        }

        private bool DataReception2_PF2_CheckCmdA()
        {
            // A result of 0 or less means no usable reply from the time command.
            if (CommandA() <= 0)
            {
                MessageBox.Show(DS10.Properties.Resources.ErrorMessage5);
                return false;
            }
            return true;
        }

        private bool DataReception2_PF2_CmdB()
        {
            // ヘッダ情報を設定する.
            byte[] ack ={ 0x3A, 0x42, 0x0D, 0x0A };

            mPort.Write(ack, 0, 4);
            string line = null;
            mPort.ReadTimeout = 1000;
            try
            {
                // ステータス情報をラインから取得する.
                line = mPort.ReadLine();
            }
            catch (Exception e)
            {
                line = "0";
                MessageBox.Show(e.Message);
                return false;
            }
            if (line.Length <= 1)
            {
                MessageBox.Show(DS10.Properties.Resources.ErrorMessage5);
                return false;
            }


            // Success needs a line of at least 25 characters in the packed layout.
            if (!ReceiveCommData_PF(line))
            {
                return false;
            }
            return true;
        }

        public async void StartCommunication(String portName)
        {
            // Progress and the stop flag are reset before the worker starts, so a stop from an
            // earlier run does not end this one at once.
            DS10Constants.SetProgressValue(0);
            DS10Constants.CommPortStopIs(false);

            // The await resumes on the caller's context, the UI thread when the form calls this,
            // so the form and message boxes are handled there.
            if (await StartCommunicationJob(portName))
            {
                // タイムアウト検出
                if (DS10Constants.IsCommPortStop())
                {
                    // A stop requested during the transfer is reported as failure, even when the
                    // job returned true.
                    mMainForm.startCom_Thread_End(false);
                    MessageBox.Show(DS10.Properties.Resources.COMM_DS10_MSG2);
                }
                else
                {
                    // 戻りが取得したので、表示設定.
                    mMainForm.startCom_Thread_End(true);
                    MessageBox.Show(DS10.Properties.Resources.COMM_DS10_MSG1);
                }
            }
            else
            {
                mMainForm.startCom_Thread_End(false);
                MessageBox.Show(DS10.Properties.Resources.COMM_DS10_MSG2);
            }
        }

        private async Task<bool> StartCommunicationJob(String portName)
        {
            // Task.Run keeps the blocking port reads and sleeps off the calling thread.
            return await Task.Run(() =>
            {
                return StartComSelect(portName);
            });
        }

        private bool StartComSelect(string portName)
        {
            // In manual mode the port number from the settings replaces the passed name: 3 gives
            // "COM3", and 0 or less gives "COM1".
            if (DS10Constants.IsCommPortManual())
            {
                portName = "COM" + DS10Constants.GetCommNum().ToString();
                if (DS10Constants.GetCommNum() < 1)
                {
                    portName = "COM1";
                }
                DS10Constants.PORT_NAME = portName;
            }

            return startCom(portName);
        }

        private bool startCom(string portName)
        {
            // An empty name falls back to COM1.
            if (portName.Length < 1)
            {
                portName = "COM1";
            }
            // DS10Open may replace portName with a port found by scanning.
            if (DS10Open(ref portName) == false)
            {
                return (false);
            }
            bool ret = true;
            // The transfer routine used on this path is DataReception_DS10M.
            if (DataReception_DS10M(portName) == false)
            {
                ret = false;
            }
            return ret;
        }
    }
}
