/*
 * Holds the shared state for a trading user control: event accessors, lookup tables, queues, price
 * arrays and order settings. The constructor builds the screen and keeps references to the
 * caller's report table and order hashtable. It then fills the login combo box in sorted order and
 * fills two further combo boxes from the supplied DataSet. Any exception during setup is only
 * logged, so the control can be left partly initialised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DALREBEX.GALDELOR;
using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.Order;
using Jalnotec.UI;
using Jalnotec.Client;
using Jalnotec.Stocks;

namespace DALREBEX.FUNCTION
{
    public partial class Flash5 : System.Windows.Forms.UserControl
    {
        #region 宣告
        #region 整頁切換的 event
        /// <summary>
        /// Each event accessor adds and removes subscribers on a private delegate field, so raising
        /// the event means invoking that field.
        /// </summary>
        public event SetCenterHandler SetCenterEvent
        {
            add { CenterCallback += value; }
            remove { CenterCallback -= value; }
        }

        public event StopProgHandler StopProgEvent
        {
            add { progStopCallback += value; }
            remove { progStopCallback -= value; }
        }

        public event ClickChangeHandler_FITX_FIMTX_DQty FITX_FIMTX_DQty_Event
        {
            add { FitxFimtxHandler += value; }
            remove { FitxFimtxHandler -= value; }
        }
        /// <summary>
        /// Because this event is static, its backing field fitxToFimtxCenter must also be static.
        /// Its subscribers are therefore shared by every Flash5 instance and stay until they are
        /// removed.
        /// </summary>
        public static event FITXtoFIMTX_Center FITXtoFIMTX_Center_Event
        {
            add { fitxToFimtxCenter += value; }
            remove { fitxToFimtxCenter -= value; }
        }

        public event FlashOrderHandler FlashOrderEvent
        {
            add { flashOrderCallback += value; }
            remove { flashOrderCallback -= value; }
        }

        public event CancelAllOrderHandler CancelAllOrderEvent
        {
            add { CancelAllHandler += value; }
            remove { CancelAllHandler -= value; }
        }

        public event CancelListHandler CancelListOrderEvent
        {
            add { cancelListCallback += value; }
            remove { cancelListCallback -= value; }
        }
        #endregion

        #region Button
        /// <summary>
        /// Both start at -1, which no zero-based row or column index can equal.
        /// </summary>
        private int iFocusRow = -1;
        private int iFocusCol = -1;
        #endregion

        #region 其他
        clsFunctions sFunctions = new clsFunctions();
        DataTable PriceTable = new DataTable("Price");//新增一個Table叫(Price)

        ordFrm sordFrm = new ordFrm();
        string combo3Value = "";
        string comno = "";
        string comYM = "";
        string cp = "";
        string stkprice = "";
        int i_Grid_dealprice = -1;

        private System.Windows.Forms.ToolTip ttTip = new ToolTip();
        #endregion

        #region 智慧單用
        SortedDictionary<double, string> MIT_B_SortDic = new SortedDictionary<double, string>();
        /// <summary>
        /// The buy dictionary keeps its keys in the default ascending double order. The sell
        /// dictionary orders its keys by the supplied comparer instead.
        /// </summary>
        SortedDictionary<double, string> MIT_S_SortDic = new SortedDictionary<double, string>(new DoubleDecreaseComparer());
        List<string> MIT_temp_List = new List<string>();
        Queue Smart_Order_Que = new Queue();
        #endregion

        #region OCO用
        int iOCO_count = 1;
        int OcoNumber = 1;
        string sOCO_clickData = "";
        SortedDictionary<double, string> OCO_B_SortDic = new SortedDictionary<double, string>();
        SortedDictionary<double, string> OCO_Up_SortDic = new SortedDictionary<double, string>();
        SortedDictionary<double, string> OCO_S_SortDic = new SortedDictionary<double, string>(new DoubleDecreaseComparer());
        SortedDictionary<double, string> OCO_Dn_SortDic = new SortedDictionary<double, string>(new DoubleDecreaseComparer());
        SortedDictionary<int, int> OCO_No_SortDic = new SortedDictionary<int, int>();
        #endregion

        #region GRID排序用
        Hashtable htPrcDT = new Hashtable();
        #endregion
        QuotationBoard Board = new QuotationBoard();
        string StkOption = "";
        string prdName = "";
        DataTable newReport = new DataTable();
        DataTable hisReport = new DataTable();
        DataTable AllReport = new DataTable();
        private DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.Condition_Spec001_Reverse condition = new DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.Condition_Spec001_Reverse();
        private DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.Condition_Spec003_ToUCMandate order_hold = new DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.Condition_Spec003_ToUCMandate();

        Hashtable FlashHT = new Hashtable();
        Hashtable DetalhHT = new Hashtable();


        private object apLock = new object();
        cntFrm scntFrm = new cntFrm();
        FenrenoSwitch fenrenoSwitch = new FenrenoSwitch("WorldFutureList.xml");

        object OrdersUpdate_Lock = new object();

        public DataTable sUserParamDT = new DataTable();
        string lastprod = "";
        /// <summary>
        /// Built with the same arguments as ActiveFutureKey but as a separate object, so changing
        /// one does not change the other.
        /// </summary>
        public FutureKey PublicFutureKey = new FutureKey("TIM", "FITX", "N", "0", "0", "0");
        Hashtable WorldFProd = new Hashtable();

        #region 下新單用
        FutureKey ActiveFutureKey = new FutureKey("TIM", "FITX", "N", "0", "0", "0");
        public frmSetup sfrmSetup = new frmSetup();
        bool btn29_flag = true;
        bool btn30_flag = true;
        #endregion

        #region 再傳用
        string net_orders = "";
        Hashtable htOrder = new Hashtable();
        Queue OrdQue = new Queue();
        #endregion

        #region 快速下單
        Queue<string> ClickQue = new Queue<string>();
        #endregion

        bool Redraw_flag = true;

        #region 價格
        Hashtable htPrcing = new Hashtable();
        Hashtable htPrcing_better = new Hashtable();

        /// <summary>
        /// Fixed at 50 slots each, so any index at 50 or above throws.
        /// </summary>
        int[] bkbidPrice = new int[50];
        int[] bkaskPrice = new int[50];
        bool Pricingtimer_flag = true;
        string bPrdname = "";
        #endregion

        Hashtable htProgm = new Hashtable();
        Hashtable htOIProd = new Hashtable();

        bool DiffPrive = true;
        bool InputFlag = true;
        string Hotkey_String = "";
        string CanlBefOrder_String = "";

        string BBeter = "0";
        string SBeter = "0";

        string bef_textBox1 = "";

        Hashtable BefOIHT = new Hashtable();

        System.Collections.Hashtable htMon395 = new System.Collections.Hashtable();

        public Queue PacketOrderQueue = new Queue();
        #endregion 宣告
        /// <summary>
        /// Exceptions stop setup at the failing step. Steps after it do not run, and the control
        /// stays on screen in that partial state.
        /// </summary>
        public Flash5(int uclaschoice, System.Data.DataSet ucholist, System.Data.DataTable Newreport, Hashtable NewHT)
        {
            try
            {
                InitializeComponent();//啟動元件的顯示畫面
                // These are references rather than copies. htOrder's own empty Hashtable is
                // replaced by the caller's table, and changes through either name affect the same
                // objects.
                UserlastChoice = uclaschoice;
                UserChooseList = ucholist;
                AllReport = Newreport;
                htOrder = NewHT;
                // Sorting the shared DefaultView puts the newest reports first for everyone who
                // reads that view. If the table has no ReportTime column, this throws and the rest
                // of the constructor is skipped.
                AllReport.DefaultView.Sort = "ReportTime desc";
                // The flag stays true while the list is rebuilt and its first item is selected,
                // and is cleared only afterwards. Setting SelectedIndex raises the
                // selection-change event, so a handler can check the flag during filling.
                comboBox9_SelectFlaq = true;
                comboBox9.Items.Clear();
                // ClientLoginList is copied into an array because its entries are enumerated as
                // DictionaryEntry values. Sorting the array with myArrange gives the combo box a
                // fixed order.
                DictionaryEntry[] ClientLoginArray = new DictionaryEntry[ClientLogin.ClientLoginList.Count];
                ClientLogin.ClientLoginList.CopyTo(ClientLoginArray, 0);

                Array.Sort(ClientLoginArray, new myArrange());

                foreach (DictionaryEntry dtEntry in ClientLoginArray)
                {
                    // The entry is looked up again by key to read its xmlCOMPANY. For company "A"
                    // and key "K", the item shows "A|K" and carries "K" as its value.
                    string sname = ((ClientLogin)ClientLogin.ClientLoginList[dtEntry.Key.ToString()]).xmlCOMPANY.ToString().Trim();
                    ListItem comboitem = new ListItem(sname + "|" + dtEntry.Key.ToString(), dtEntry.Key.ToString());
                    comboBox9.Items.Add(comboitem);
                }
                // With no logins nothing is selected, and SelectedIndex stays at -1.
                if (comboBox9.Items.Count > 0)
                {
                    comboBox9.SelectedIndex = 0;
                }
                comboBox9_SelectFlaq = false;
                TickCnt = "50";
                UserParamDT_Init();
                comboBox1.Items.Clear();
                comboBox7.Items.Clear();
                for (int i = 0; i < UserChooseList.Tables.Count; i++)
                {
                    comboBox1.Items.Add(UserChooseList.Tables[i].ToString());//加一個itme叫(mydataset.table)
                }
                // This reads Tables[0], so an empty DataSet throws here. That skips the rest of
                // setup, and the exception is caught and logged below. Only column 0 of each row
                // in the first table is added.
                for (int i = 0; i < UserChooseList.Tables[0].Rows.Count; i++)
                {
                    comboBox7.Items.Add(UserChooseList.Tables[0].Rows[i][0]);
                }
                htMon395.Clear();
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("[Flash5]Flash5 Exception : " + ex.Message);
            }
        }
    }
}
