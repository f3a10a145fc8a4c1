/*
 * Holds program-wide settings and objects. Static fields are a single copy for the whole process,
 * while instance fields such as page counters, sort settings, adapters and file dialogs belong to
 * each clsVariables object. Nothing here runs code beyond field initializers.
 */
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Data.OleDb;

namespace TPriceReport
{
    /// <summary>
    /// Summary description for Variables.
    /// </summary>
    class clsVariables
    {
        public static OleDbDataReader sOleDbDataReader;
        public int iPageCurrent;
        public int iPageNext;
        public int iPagePrevious;
        public int iPageTotal;
       public int iColumnToSort;
        public int iTimerCount;
        public long sImageFileLength;
        public static byte[] sBarrImg;
        public static string sUsername;
        public static string sUserFullname;
        public static string sUserLogin;
        public static string sUserLogout;
        public static string sUserType;


        public static string sCompanyName;
        public static string sContactName;
        public static string sCompanyAddress;
        public static string sPhoneNumber;
        public static string sFaxNumber;
        public static string sEmailAddress;
        public static string sWebAddress;
        //常用排序控制項
        public SortOrder OrderOfSort;
        public CaseInsensitiveComparer ObjectCompare;
        /// <summary>
        /// Left null, so creating a clsVariables does not build a clsFunctions.
        /// </summary>
        public clsFunctions lvColumnSorter;

        /// <summary>
        /// One connection for the whole process, created with no connection string.
        /// </summary>
        public static OleDbConnection sOleDbConnection = new OleDbConnection();
        /// <summary>
        /// The adapter, command and data set are new, empty objects for each instance.
        /// </summary>
        public OleDbDataAdapter sOleDbDataAdapter = new OleDbDataAdapter();
        public OleDbCommand sOleDbCommand = new OleDbCommand();
        public DataSet sDataSet = new DataSet();

        /// <summary>
        /// Defaults only; no code in this class reads them.
        /// </summary>
        public int iSeconds= 2;
        public int iTradeCnt = 30;
       //下單定義 ==Start==
        public static string IB_CODE;
        public static string COMPANY;
        public static string AENO;
        public static string ACTNO;
        public static string ACTNAME;
        public static string LOGIN;
        public static string SOPERATOR;
        public static string DTOVER;
        public static string SPREAD;
        public static string TraderID;

        public static string ETRADE;
        public static string ETRADETEST;
        //下單定義 ==End==
        public OpenFileDialog openIMG = new OpenFileDialog();
        public SaveFileDialog saveIMG = new SaveFileDialog();

        /// <summary>
        /// These static flags start false and are shared by every caller.
        /// </summary>
        public static bool nonNumberEntered = false;
        public static string sMessageBox = "期貨信託系統 beta1.1";

        public static bool boolConnected = false;
       
    }
}
