/*
 * Holds process-wide settings as public static fields that any code can read or overwrite. The
 * empty constructor adds nothing, so every value lives in these statics.
 */
using System.Windows.Forms;

namespace valvovo
{
    class StaticIni
    {
        public static string ConnString;
        public static string ConnStringOledb;
        public static bool dxEnabled = false;
        public static bool _key = false;
        public static string _User="张三";
        public static string _UserPwd = "";
        public static string branchName="示例门店";
        public static string branchCode="";
        public static string branchRemark = "";
        public static int orderLimit=1;
        public StaticIni()
        {
           
        }

    }
}
