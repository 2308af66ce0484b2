/*
 * Holds every setting and display string of a setup launcher: folder and file names for drivers,
 * images and manuals, plus per-language window, button and message texts. The constructor fills
 * all of them through InitMsg, so every instance starts with these defaults, including one the
 * serializer creates. Write serializes a fresh default instance to SynoRa.xml beside the executing
 * assembly. Read deserializes that file into a new instance, where members present in the file
 * replace the defaults. Neither method changes the instance it is called on.
 */
using System.IO;
using System.Management;
using System.Text;//Encoding
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

namespace SynoRa{
    /// <summary>
    /// The root element name matches the class name, so the file's top element is Ixmetor_Setup.
    /// Public read/write properties and public array fields all become child elements; the const
    /// below does not.
    /// </summary>
    [XmlRoot("Ixmetor_Setup")]
    public class Ixmetor_Setup{
        /// <summary>
        /// Begins with a backslash because it is appended straight to a directory name with no
        /// separator; for an assembly in C:\App this gives C:\App\SynoRa.xml. Being const, it is
        /// never serialized.
        /// </summary>
        private const string XML_FileName = @"\SynoRa.xml";
        /// <summary>
        /// Relative folder path; by default it holds the same value as DRIVER32.
        /// </summary>
        public string DRIVER { get; set; }    //ドライバ
        public string IMG { get; set; }
        public string DRIVER32 { get; set; }    //ドライバ
        public string DRIVER64 { get; set; }    //ドライバ
        public string SYS { get; set; }    //ドライバ
        public string INF { get; set; }    //ドライバ
        public string INF64 { get; set; }    //ドライバ
        public string BMP { get; set; }
        public string NAME { get; set; }    //アプリケーション名
        /// <summary>
        /// Every per-language array has LANG.SIZE (3) slots indexed by LANG: 0 for JP, 1 for EN, 2
        /// for SP. These are public fields rather than properties, yet XmlSerializer still reads
        /// and writes them.
        /// </summary>
        public string[] EXE_NAME = new string[(int)LANG.SIZE];    //起動実行ファイル
        public string CAMERA_FOLDER { get; set; }    //カメラドライバ
        public string CAMERA_DRIVER32 { get; set; }    //カメラドライバ
        public string CAMERA_DRIVER64 { get; set; }    //カメラドライバ

        /// <summary>
        /// Window, button and message texts follow; several contain '$' characters, which are
        /// stored as-is here.
        /// </summary>
        public string[] WND_TITLE = new string[(int)LANG.SIZE];
        public string[] BUTTON1_TEXT = new string[(int)LANG.SIZE];    //ボタンの文字
        public string[] BUTTON2_TEXT = new string[(int)LANG.SIZE];
        public string[] BUTTON3_TEXT = new string[(int)LANG.SIZE];
        public string[] BUTTON4_TEXT = new string[(int)LANG.SIZE];
        public string[] BUTTON5_TEXT = new string[(int)LANG.SIZE];
        public string[] BUTTON_NON = new string[(int)LANG.SIZE];
        public string[] BUTTON_APP = new string[(int)LANG.SIZE];
        public string[] BUTTON_USB = new string[(int)LANG.SIZE];
        public string[] BUTTON_DEV = new string[(int)LANG.SIZE];
        public string[] BUTTON_MAN = new string[(int)LANG.SIZE];
        public string[] BUTTON_END = new string[(int)LANG.SIZE];

        public string[] TITLE = new string[(int)LANG.SIZE];    //メッセージ
        public string[] MSG1 = new string[(int)LANG.SIZE];
        public string[] MSG2 = new string[(int)LANG.SIZE];
        public string[] CANCEL = new string[(int)LANG.SIZE];
        public string[] ERR_MSG1 = new string[(int)LANG.SIZE];    //メッセージ
        public string[] ERR_MSG2 = new string[(int)LANG.SIZE];
        public string[] ERR_MSG3 = new string[(int)LANG.SIZE];
        public string[] ERR_MSG4 = new string[(int)LANG.SIZE];
        public string[] ERR_MSG5 = new string[(int)LANG.SIZE];
        public string[] ERR_MSG6 = new string[(int)LANG.SIZE];
        public string[] ERR_MSG7 = new string[(int)LANG.SIZE];
        public string[] DEV_MNG = new string[(int)LANG.SIZE];
        public string[] NEW_DEV = new string[(int)LANG.SIZE];
        public string[] NEW_DEV_VISTA = new string[(int)LANG.SIZE];
        public string[] INSERT_DISK = new string[(int)LANG.SIZE];
        /// <summary>
        /// Kept as a string rather than a number, so the XML holds plain text and code that uses it
        /// must parse it; the default is "2".
        /// </summary>
        public string DISPLAY_MODE { get; set; }

        /// <summary>
        /// The count is stored as text with a default of "1", while three manual slot arrays exist
        /// regardless of its value.
        /// </summary>
        public string MANUAL_NAME_NUM { get; set; }    //マニュアル数
        public string[] MANUAL_NAME1 = new string[(int)LANG.SIZE];    //マニュアル1file_name
        public string[] MANUAL_NAME2 = new string[(int)LANG.SIZE];    //マニュアル2file_name
        public string[] MANUAL_NAME3 = new string[(int)LANG.SIZE];    //マニュアル3file_name
        public string[] MANUAL_NAME1_TEXT = new string[(int)LANG.SIZE];    //マニュアル1フォームに表示するテキスト
        public string[] MANUAL_NAME2_TEXT = new string[(int)LANG.SIZE];    //マニュアル2フォームに表示するテキスト
        public string[] MANUAL_NAME3_TEXT = new string[(int)LANG.SIZE];    //マニュアル3フォームに表示するテキスト

        public string[] MSG1_TEXT = new string[(int)LANG.SIZE];    //manual
        public string[] MSG2_TEXT = new string[(int)LANG.SIZE];    //vcp

        /// <summary>
        /// Filling defaults here rather than in field initializers means XmlSerializer, which calls
        /// this constructor before applying the XML, leaves the defaults in any member the file
        /// omits.
        /// </summary>
        public Ixmetor_Setup(){
            InitMsg();
        }

        /// <summary>
        /// SIZE is a count sentinel, not a language: cast to int it gives 3, the length of every
        /// per-language array. Adding a language before SIZE grows all the arrays, but InitMsg must
        /// then fill the new index, or it stays null.
        /// </summary>
        public enum LANG{
            JP, EN, SP, SIZE
        }
        /// <summary>
        /// Follows the same sentinel pattern as LANG, with three model values; no field in this
        /// class is sized by it.
        /// </summary>
        public enum MODEL{
            TYPE1, TYPE2, TYPE3, SIZE
        }

        /// <summary>
        /// Public, so calling it again resets every default member to these values, overwriting
        /// anything loaded from XML. It assigns by index into existing arrays, so it relies on each
        /// one holding at least three slots.
        /// </summary>
        public void InitMsg()
        {
            // Paths are relative and use backslashes; nothing in this class resolves them against
            // a base folder.
            DRIVER = @"USB_Driver\Driver\X86";
            IMG = @"Img";
            DRIVER32 = @"USB_Driver\Driver\X86";
            DRIVER64 = @"USB_Driver\Driver\X64";
            SYS = "MUsb32.sys";
            INF = "IxmetorUSB.inf";
            INF64 = "IxmetorUSB.inf";
            BMP = "Ixmetor_Logo.bmp";
            NAME = "Application";    //アプリケーション名
            // Index 2 reuses the English setup path, just as most index-2 texts below repeat the
            // English ones.
            EXE_NAME[0] = @"Japanese\Setup.exe";    //起動実行ファイル
            EXE_NAME[1] = @"English\Setup.exe";
            EXE_NAME[2] = @"English\Setup.exe";

            // Japanese texts go at index 0 (LANG.JP).
            WND_TITLE[0] = "エグザンプル ソフトウェア インストーラ V2.03";
            BUTTON1_TEXT[0] = "アプリケーションソフトのインストール";    //ボタンの文字
            BUTTON2_TEXT[0] = "ＵＳＢドライバーのインストール";
            BUTTON3_TEXT[0] = "カメラアダプタードライバーのインストール";
            BUTTON4_TEXT[0] = "デバイスマネージャーの表示";
            BUTTON5_TEXT[0] = "終了";
            BUTTON_NON[0] = "エグザンプル製品のソフトウェアをインストールします。";
            BUTTON_APP[0] = "アプリケーションソフトをインストールします。$ボタンをクリックしてください。インストールをスタートします。";
            BUTTON_USB[0] = "エグザンプルＵＳＢドライバをインストールします。$パソコンとエグザンプルＵＳＢデバイスを接続してください。";
            BUTTON_DEV[0] = "カメラアダプターのドライバをインストールします。$パソコンとカメラアダプターを接続してください。";
            BUTTON_MAN[0] = "デバイスマネージャを表示します。$エグザンプルＵＳＢドライバのインストールを確認してください。";
            BUTTON_END[0] = "インストールを終了します。";

            TITLE[0] = "UＳＢデバイスの検出";    //メッセージ
            MSG1[0] = "ＵＳＢデバイスが接続されていません。$パソコンにＵＳＢデバイスを接続してください。";
            MSG2[0] = "パソコンに接続されたエグザンプルＵＳＢデバイスが見つかりました。";
            CANCEL[0] = "キャンセル";
            ERR_MSG1[0] = "ドライバーのインストールに失敗しました。";    //メッセージ
            ERR_MSG2[0] = "デバイスマネージャの表示に失敗しました。";
            ERR_MSG3[0] = "インストールソフトがＣＤ－ＲＯＭ内で見つかりません。";
            ERR_MSG4[0] = "Windows2000以前のパソコンにはインストール出来ません。";
            ERR_MSG5[0] = "取り扱い説明書が見つかりません。";
            ERR_MSG6[0] = "取り扱い説明書が表示できません。";
            ERR_MSG7[0] = "セットアップファイルが見つかりません。";
            DEV_MNG[0] = "デバイス マネージャ";
            NEW_DEV[0] = "新しいハードウェアの検出ウィザード";
            NEW_DEV_VISTA[0] = "新しいハードウェアが見つかりました";
            INSERT_DISK[0] = "ディスクの挿入";

            // English texts go at index 1 (LANG.EN).
            WND_TITLE[1] = "Ixmetor software installer V2.03";
            BUTTON1_TEXT[1] = "Application software install.";    //ボタンの文字
            BUTTON2_TEXT[1] = "USB driver install.";
            BUTTON3_TEXT[1] = "Camera adapter driver install.";
            BUTTON4_TEXT[1] = "Display of device manager.";
            BUTTON5_TEXT[1] = "End";
            BUTTON_NON[1] = "Ixmetor software is installed.";
            BUTTON_APP[1] = "Install the application software.Click the button. $The installation will start.";
            BUTTON_USB[1] = "Install the ixmetor USB driver. $Connect your computer to a USB device.";
            BUTTON_DEV[1] = "Install the camera adapter driver. $Connect your computer to the camera adapter.";
            BUTTON_MAN[1] = "Display the device manager.";
            BUTTON_END[1] = "The installation is ended.";

            TITLE[1] = "Search of the device";    //メッセージ
            MSG1[1] = "The USB device is not connected. $Please connect the USB device with the personal computer.";
            MSG2[1] = "The USB device connected with $       the personal computer was found.";
            CANCEL[1] = "Cancel";
            ERR_MSG1[1] = "Failed in the installation of the device driver. ";    //メッセージ
            ERR_MSG2[1] = "Failed in the display of device manager.";
            ERR_MSG3[1] = "he installation software was not found in the installation CD.";
            ERR_MSG4[1] = "It is not possible to install it in this OS.";
            ERR_MSG5[1] = "The instruction manual cannot be found.";
            ERR_MSG6[1] = "The instruction manual could not be opened.";
            ERR_MSG7[1] = "The setup file cannot be found.";
            DEV_MNG[1] = "Device Manager";
            NEW_DEV[1] = "Found New Hardware Wizard";
            NEW_DEV_VISTA[1] = "Found New Hardware";
            INSERT_DISK[1] = "Insert Disk";

            // Texts for index 2 (LANG.SP), largely identical to index 1.
            WND_TITLE[2] = "Ixmetor software instoller V2.03";
            BUTTON1_TEXT[2] = "Application software install.";    //ボタンの文字
            BUTTON2_TEXT[2] = "USB driver install.";
            BUTTON3_TEXT[2] = "Camera adapter driver install.";
            BUTTON4_TEXT[2] = "Display of device manager.";
            BUTTON5_TEXT[2] = "End";
            BUTTON_NON[2] = "Ixmetor software is installed.";
            BUTTON_APP[2] = "Install the application software.Click the button. $The installation will start.";
            BUTTON_USB[2] = "Install the ixmetor USB driver. $Connect your computer to a USB device.";
            BUTTON_DEV[2] = "Install the camera adapter driver. $Connect your computer to the camera adapter.";
            BUTTON_MAN[2] = "Display the device manager. ";
            BUTTON_END[2] = "The installation is ended.";

            TITLE[2] = "Search of the device";    //メッセージ
            MSG1[2] = "The USB device is not connected. $Please connect the USB device with the personal computer.";
            MSG2[2] = "The USB device connected with $       the personal computer was found.";
            CANCEL[2] = "Cancel";
            ERR_MSG1[2] = "Failed in the installation of the device driver.";    //メッセージ
            ERR_MSG2[2] = "Failed in the display of device manager.";
            ERR_MSG3[2] = "he installation software was not found in the installation CD.";
            ERR_MSG4[2] = "It is not possible to install it in this OS.";
            ERR_MSG5[2] = "The instruction manual cannot be found.";
            ERR_MSG6[2] = "The instruction manual could not be opened.";
            ERR_MSG7[2] = "The setup file cannot be found.";
            DEV_MNG[2] = "Device Manager";
            NEW_DEV[2] = "Found New Hardware Wizard";
            NEW_DEV_VISTA[2] = "Found New Hardware";
            INSERT_DISK[2] = "Insert Disk";

            // Ends with a backslash, so a file name can be appended directly: CAMERA_FOLDER plus
            // CAMERA_DRIVER32 gives Cam_Driver\drvInstaller.exe. Both the 32-bit and the 64-bit
            // entry name the same file by default.
            CAMERA_FOLDER = @"Cam_Driver\";
            CAMERA_DRIVER32 = "drvInstaller.exe";
            CAMERA_DRIVER64 = "drvInstaller.exe";

            DISPLAY_MODE = "2";
            MANUAL_NAME_NUM = "1"; //マニュアル数
            // Manual paths per language; each MANUAL_NAMEn array pairs by index with the
            // MANUAL_NAMEn_TEXT array below.
            MANUAL_NAME1[0] = @"Manual1\Manual.pdf";    //マニュアル1file_name
            MANUAL_NAME1[1] = @"Manual1\Manual(eng).pdf";
            MANUAL_NAME1[2] = @"Manual1\Manual(cha).pdf";
            MANUAL_NAME2[0] = @"Manual2\ManualIndex.pdf";    //マニュアル2file_name
            MANUAL_NAME2[1] = @"Manual2\ManualIndex(eng).pdf";
            MANUAL_NAME2[2] = @"Manual2\ManualIndex(cha).pdf";
            MANUAL_NAME3[0] = "予備";    //マニュアル3file_name
            MANUAL_NAME3[1] = "Reserve";
            MANUAL_NAME3[2] = "Reserve";

            MANUAL_NAME1_TEXT[0] = "デバイスマネージャを表示します。エグザンプルＵＳＢドライバのインストールを確認してください。";    //マニュアル1フォームに表示するテキスト
            MANUAL_NAME1_TEXT[1] = "Display the device manager.";
            MANUAL_NAME1_TEXT[2] = "Display the device manager.";
            MANUAL_NAME2_TEXT[0] = "機器の取り扱い説明書を表示します。";    //マニュアル2フォームに表示するテキスト
            MANUAL_NAME2_TEXT[1] = "Displays the instruction manual of the device. ";
            MANUAL_NAME2_TEXT[2] = "Displays the instruction manual of the device. ";
            MANUAL_NAME3_TEXT[0] = "予備";    //マニュアル3フォームに表示するテキスト
            MANUAL_NAME3_TEXT[1] = "Reserve";
            MANUAL_NAME3_TEXT[2] = "Reserve";
            MSG1_TEXT[0] = "USBドライバのインストールが完了しました。";
            MSG1_TEXT[1] = "Installation of usb driver is now complete.";
            MSG1_TEXT[2] = "Installation of usb driver is now complete.";
            MSG2_TEXT[0] = "仮想コムポートドライバのインストールが完了しました。";
            MSG2_TEXT[1] = "Installation of Vcp driver is now complete.";
            MSG2_TEXT[2] = "Installation of Vcp driver is now complete.";

        }

        //XMLファイルの作成
        public void Write()
        {

            // Serializes a brand-new instance, so the file always receives the InitMsg defaults,
            // not values changed on this object.
            Ixmetor_Setup setting = new Ixmetor_Setup();

            // Location is the full path of the assembly file. GetDirectoryName strips the file
            // name, and the leading backslash of XML_FileName supplies the separator.
            string xmlPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + XML_FileName;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Ixmetor_Setup));

                // Passing false for append truncates any existing file, and UTF8Encoding(false)
                // writes UTF-8 with no byte order mark.
                using (var sw = new StreamWriter(xmlPath, false, new UTF8Encoding(false)))
                {
                    serializer.Serialize(sw, setting);
                }
            }
            catch
            {
                // Any failure, such as an unwritable folder or a serializer error, is reported
                // only as "NG" and swallowed; no exception reaches the caller.
                MessageBox.Show("NG");
                return;
            }
            // Reached only after the using block has disposed the writer, so "OK" means the file
            // was flushed and closed.
            MessageBox.Show("OK");
        }

        //XMLファイルの読込
        public Ixmetor_Setup Read()
        {

            // Uses the same path derivation as Write, so both methods agree on the file location.
            string xmlPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + XML_FileName;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Ixmetor_Setup));
                XmlReaderSettings settings = new XmlReaderSettings();
                // The StreamReader decodes UTF-8 and also honours a byte order mark if one is
                // present, so files written by Write without a mark load the same way. The reader
                // settings are left at their defaults.
                using (StreamReader streamReader = new StreamReader(xmlPath, Encoding.UTF8))
                using (XmlReader xmlReader = XmlReader.Create(streamReader, settings))
                {
                    // Returns a new object built by the constructor and then overlaid with the
                    // file's contents. The current instance is untouched, so callers must use the
                    // return value.
                    return (Ixmetor_Setup)serializer.Deserialize(xmlReader);
                }
            }
            catch
            {
                // A missing file, malformed XML or a root element other than Ixmetor_Setup all end
                // here, so callers must handle a null result.
                return null;
            }
        }
    }


}
