/*
 * Holds application-wide settings as mutable static fields whose defaults come from the two enums,
 * plus the shared resource dictionary that App assigns at startup.
 */
namespace SynoRa
{
    public class Constants
    {
        public static int MAIN_WND_TYPE    = (int)MAIN_WND_TYPE_NUM.Bt_Three;
        public static int USB_INSTALL_FUNC = (int)USB_INSTALL_FUNC_NUM.DS10;

        public static System.Windows.ResourceDictionary RCMUSB_ResourceDictionary = null;

        public enum MAIN_WND_TYPE_NUM
        {
            Bt_Two = 0,
            Bt_Three = 1,
            Bt_Four = 2,
            SIZE
        };

        public enum USB_INSTALL_FUNC_NUM   
        { 
            TMR = 0,
            VAM5 = 1,
            DS10 = 2,
            SIZE
        };
    }
}
