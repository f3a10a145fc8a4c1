/*
 * Defines the special-order record, a registry that stores those records, and shared network and
 * reference-data settings. SpecOrderInfo holds one special order: its type, its status, the report
 * it came from, and an untyped condition object. The nested Condition_* classes work out the side
 * and price of the follow-up order. SpecOrderDB keeps SpecOrderInfo objects in a synchronized
 * Hashtable under a two-phase key, which moves from a serial-number stage to an order-number stage
 * once the order number arrives, and it raises OrderListChangedEvent after each insert, re-key,
 * update or removal. Network loads server addresses from the application config and checks whether
 * the default system proxy applies to a URL, while ReferenceData only exposes static holders.
 */
using System;
using System.Collections;
using System.Xml;
using System.Data;

using Jalnotec.Messages;
using Jalnotec.Common;

using Jalnotec.Stocks;
using Jalnotec.Client;
using DALREBEX.ETCLibrary;

namespace DALREBEX.GALDELOR.GlobalVInfo
{
    /// <summary>
    /// 特殊單的類別。
    /// </summary>
    /// 

    public class SpecOrderInfo
    {
        /// <summary>
        /// The hashtable key under which SpecOrderDB stored this entry; Add and updateOrderNo set
        /// it, and it stays null until then.
        /// </summary>
        public string key;
        /// <summary>
        /// A sequence number that SpecOrderDB.Add takes from its Rank counter; the first Add after
        /// Create gives 1.
        /// </summary>
        public int rank;
        /// <summary>
        /// Local clock time at construction, not the time the entry was added to SpecOrderDB.
        /// </summary>
        public DateTime createTime;
        public MsgReport originalOrder;
        public SpecOrderTypeEnum specOrderType;
        public QuotationBoard qb;
        public Object specOrderCondition;
        /// <summary>
        /// Status life cycle as the shown code drives it: Pending at construction, Open after
        /// SpecOrderDB.Add, Closed from delete or from the trust close path in updateOrder_trustID.
        /// </summary>
        public SpecStatusEnum closed;

        public SpecOrderInfo()
        {
            createTime = System.DateTime.Now;
            closed = SpecStatusEnum.Pending;
        }

        //////////////////////////////////////////////////////////
        public enum SpecOrderTypeEnum
        {
            /// <summary>
            /// The four base members take the values 0 to 3, and getKey_2Phase_pkey writes that
            /// integer as the first key field, so reordering them would change every stored key.
            /// </summary>
            Spec000_NULL,
            Spec001_Reverse,
            Spec002_StopLimit,
            Spec003_ToUCMandate,
            // Names the other parts use for these kinds.
            Normal = Spec000_NULL,
            /// <summary>
            /// Each alias equals a base value, so comparisons such as the one in Clear(specType)
            /// treat, for example, Stop and Spec003_OrderBox as the same kind, and ToString on a
            /// shared value may print any of its names.
            /// </summary>
            Regular = Spec000_NULL,
            MKT = Spec000_NULL,
            AskPrice = Spec001_Reverse,
            ContractPrice = Spec001_Reverse,
            SPREAD = Spec001_Reverse,
            ProfitOrder_Heavy = Spec001_Reverse,
            Stop = Spec003_ToUCMandate,
            Triggered = Spec001_Reverse,
            RensarenFutureStopLimit = Spec002_StopLimit,
            Spec003_OrderBox = Spec003_ToUCMandate,
        }
        /// <summary>
        /// Values start at 1, so a default(SpecStatusEnum) of 0 matches no named state; this is why
        /// the SpecOrderInfo constructor sets Pending explicitly.
        /// </summary>
        public enum SpecStatusEnum
        {
            Pending = 1,
            Open = 2,
            Closed = 3,
        }
        //////////////////////////////////////////////////////////

        public class Condition_Spec001_Reverse
        {
            public double originalPrice;
            public int originalQty;
            public int execute_totalQty;
            public double conditionPrice;
            public Hashtable executeOrdNoList;

            /// <summary>
            /// conditionPrice is left at 0 here, so a fresh condition returns the old price
            /// unchanged until a caller sets it.
            /// </summary>
            public Condition_Spec001_Reverse()
            {
                originalPrice = 0;
                originalQty = 0;
                execute_totalQty = 0;
                executeOrdNoList = new Hashtable();
            }

            /// <summary>
            /// Flips the side without regard to case, so "b" gives "S" and "s" gives "B"; any other
            /// text, including an empty string, throws, and a null argument fails inside ToUpper.
            /// </summary>
            public string getNewOrderDirecttion(string OldExecuteDirection)
            {
                if (OldExecuteDirection.ToUpper() == "B") return "S";
                if (OldExecuteDirection.ToUpper() == "S") return "B";
                throw new Exception("getNewOrderDirecttion() direct error : " + OldExecuteDirection);
            }

            /// <summary>
            /// Adds the offset for a buy and subtracts it for a sell; with OldPrice 100 and
            /// conditionPrice 2, "B" gives 102 and "S" gives 98. A zero OldPrice throws before the
            /// side is checked.
            /// </summary>
            public double getNewOrderPrice(string OldExecuteDirection, double OldPrice)
            {
                if (OldPrice == 0) throw new Exception("getNewOrderPrice() price error : " + OldPrice);

                if (OldExecuteDirection.ToUpper() == "B") return OldPrice + conditionPrice;
                if (OldExecuteDirection.ToUpper() == "S") return OldPrice - conditionPrice;
                throw new Exception("getNewOrderPrice() direct error : " + OldExecuteDirection);
            }

            /// <summary>
            /// Copies the prices and quantities, but the copy starts with a new empty
            /// executeOrdNoList rather than the source's entries.
            /// </summary>
            public Condition_Spec001_Reverse Clone()
            {
                Condition_Spec001_Reverse newCond = new Condition_Spec001_Reverse();
                newCond.conditionPrice = this.conditionPrice;
                newCond.execute_totalQty = this.execute_totalQty;
                newCond.executeOrdNoList = new Hashtable();
                newCond.originalPrice = this.originalPrice;
                newCond.originalQty = this.originalQty;
                return newCond;
            }
        }//of class Condition_Spec001_Reverse

        public class Condition_Spec002_StopLimit
        {
            public double orderPrice;
            public double triggerPrice;

            public Condition_Spec002_StopLimit()
            {
            }

            /// <summary>
            /// Returns the original side only when the fill has reached the trigger, and otherwise
            /// an empty string. With triggerPrice 100: a "B" fill at 100 gives "B", a "B" fill at
            /// 99.5 gives "", and an "S" fill at 100 gives "S". The comparison is case-sensitive,
            /// so "b" always gives "".
            /// </summary>
            public string getNewOrderDirection(string orgPS, double fillPrice)
            {
                string newPS = "";
                if (orgPS == "B" && fillPrice >= this.triggerPrice)
                {
                    newPS = "B";
                }
                else if (orgPS == "S" && fillPrice <= this.triggerPrice)
                {
                    newPS = "S";
                }

                return newPS;
            }

            /// <summary>
            /// Copies both prices into a new instance.
            /// </summary>
            public Condition_Spec002_StopLimit Clone()
            {
                Condition_Spec002_StopLimit newCond = new Condition_Spec002_StopLimit();
                newCond.orderPrice = this.orderPrice;
                newCond.triggerPrice = this.triggerPrice;
                return newCond;
            }
        }//of class Condition_Spec002_StopLimit

        public class Condition_Spec003_ToUCMandate
        {
            public Condition_Spec003_ToUCMandate()
            {
            }

            /// <summary>
            /// Has no fields, so the clone is just a new instance.
            /// </summary>
            public Condition_Spec003_ToUCMandate Clone()
            {
                Condition_Spec003_ToUCMandate newCond = new Condition_Spec003_ToUCMandate();
                return newCond;
            }
        }//of class Condition_Spec003_ToUCMandate

    }//of class SpecOrderInfo

    /// <summary>
    /// Static holders shared by the whole process; the XmlDataDocument, DataTable and DataSet
    /// fields stay null until some code assigns them.
    /// </summary>
    public class ReferenceData
    {   
        public static XmlDataDocument FutureOrderXML; // 台指期權
        public static XmlDataDocument FutureGLOrderXML; // 國際期權
        public static XmlDataDocument FutureGLOptXML;
        public static XmlDataDocument OptionOrderXML;

        public static DataTable dtStock;
        public static DataTable dtStockIndex;
        public static DataTable dtTaiwanFuture;
        public static DataTable dtWorldFuture;

        public static DataSet dsOI; // 使用OIAP上的OI Table

        public static ArrayList CapitalAccountList = null;

    }

    /// <summary>
    /// Process-wide connection settings held as static fields; initialNetwork_AppConfig fills most
    /// of them, and the proxy field keeps its null value unless a caller assigns it.
    /// </summary>
    public class Network
    {
        public static System.Net.WebProxy proxy = null;

        public static string StockServer_DOMAIN = "";
        public static string StockServer_IP = "";
        public static int StockServer_PORT = 0;

        public static string TaiwanFutureServer_DOMAIN = "";
        public static string TaiwanFutureServer_IP = "";
        public static int TaiwanFutureServer_PORT = 0;

        public static string WorldFutureServer_DOMAIN = "";
        public static string WorldFutureServer_IP = "";
        public static int WorldFutureServer_PORT = 0;

        public static string WorldOptionServer_DOMAIN = "";
        public static string WorldOptionServer_IP = "";
        public static int WorldOptionServer_PORT = 0;

        public static string OrderServer_DOMAIN = "";
        public static string OrderServer_IP = "";

        public static string ReportServer_DOMAIN = "";
        public static string ReportServer_IP = "";
        public static int ReportServer_PORT = 0;
        public static string ReportServer_PORT_LIST = "";


        // ======================================================================
        // 以下目前還沒用到哦，目前還是只有Port 80打OMS
        // ======================================================================
        public static string OMSServer_DOMAIN = "";
        public static string OMSServer_IP = "";
        public static int OMSServer_PORT = 0;

        /// <summary>
        /// Empty arrays rather than null, so a caller can read Length (0) without a null check.
        /// </summary>
        public static string[] OMSServer_DOMAIN_LIST = new string[] { };
        public static string[] OMSServer_IP_LIST = new string[] { };
        public static int[] OMSServer_PORT_LIST = new int[] { };

        // ======================================================================

        public static void  initialNetwork_AppConfig()
        {
            // Each _IP field is a copy of its _DOMAIN text, and a missing port setting falls back
            // to 0. An exception is logged and not rethrown, so settings read before the failure
            // keep their new values and later ones keep their previous values.
            try
            {
                // 證券行情、成交、RSN
                StockServer_DOMAIN = AppSets.GetConfigString("StockServerURI", "");
                StockServer_IP = StockServer_DOMAIN;
                StockServer_PORT = AppSets.GetConfigInt("StockServerPort", 0);

                // 台股期貨/選擇權行情
                TaiwanFutureServer_DOMAIN = AppSets.GetConfigString("FutureServerURI", "");
                TaiwanFutureServer_IP = TaiwanFutureServer_DOMAIN;
                TaiwanFutureServer_PORT = AppSets.GetConfigInt("FutureServerPort", 0);

                // 國際商品行情
                WorldFutureServer_DOMAIN = AppSets.GetConfigString("WorldServerURI", "");
                WorldFutureServer_IP = WorldFutureServer_DOMAIN;
                WorldFutureServer_PORT = AppSets.GetConfigInt("WorldServerPort", 0);

                // 國際期貨選擇權
                WorldOptionServer_DOMAIN = AppSets.GetConfigString("WorldOptionserverURI", "");
                WorldOptionServer_IP = WorldOptionServer_DOMAIN;
                WorldOptionServer_PORT = AppSets.GetConfigInt("WorldOptionServerPort", 0);

                // 下單
                OrderServer_DOMAIN = AppSets.GetConfigString("OrderSendURL", "");
                OrderServer_IP = OrderServer_DOMAIN;

                //成交回報
                ReportServer_DOMAIN = AppSets.GetConfigString("ReportServerURI", "");
                ReportServer_IP = ReportServer_DOMAIN;
      
                // set default
                ReportServer_PORT_LIST = AppSets.GetConfigString("ReportServerPort", "");
                ReportServer_PORT = 80;

             
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("setupNetwork() step 1 Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Probes a fixed URL through the overload below. It returns null both when no proxy
        /// applies and when the probe fails, and it does not assign Network.proxy.
        /// </summary>
        public static System.Net.WebProxy testDefaultProxy() 
        {
            string testPath = "http://www.quote-portal.example";
            System.Net.WebProxy wp = null;

            try
            {
                wp = testDefaultProxy(testPath);
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("test proxy Exception : " + ex.ToString());
                wp = null;
            }

            return wp;
        }

        /// <summary>
        /// Asks the system default proxy which address it would use for pURL. GetProxy returns the
        /// same URI when the target bypasses the proxy, so an equal result means no proxy and gives
        /// null; any other result is wrapped as a WebProxy.
        /// </summary>
        public static System.Net.WebProxy testDefaultProxy(string pURL)
        {
            System.Net.IWebProxy iProxy = null;
            System.Uri uri1 = null;
            System.Uri uri2 = null;
            // This local variable shadows the static Network.proxy field, so assigning it here
            // never changes the shared setting.
            System.Net.WebProxy proxy = null;

            try
            {
                iProxy = System.Net.WebRequest.DefaultWebProxy;
                uri1 = new Uri(pURL);
                uri2 = iProxy.GetProxy(uri1);
                if (uri2.Equals(uri1))
                {
                    proxy = null;
                }
                else
                {
                    proxy = new System.Net.WebProxy(uri2);
                }
            }
            catch (Exception ex)
            {
                // If the Uri constructor failed, uri1 is still null, so the log falls back to the
                // raw pURL text.
                EventLogs.WriteLine("test proxy Exception : " + (uri1 == null ? pURL : uri1.ToString()) + "\n" + ex.ToString());
                proxy = null;
            }

            return proxy;

        }
    }


    /// <summary>
    /// A registry of special orders: Create must run before the other members, and the null checks
    /// in most methods make them log and return false or null when it has not.
    /// </summary>
    public class SpecOrderDB
    {
        /// <summary> 與一般訂閱/發育過的畫面可 push 相關聯的 Hashtable </summary>
        public Hashtable syncSpecOrderHashList = null;

        /// <summary> 證券特殊 Hash List. </summary>
        public Hashtable SpecOrderHashList = null;

        /// <summary> 商品 版本流水號 </summary>
        private int Rank;

        /// <summary>
        /// DELETE is an alias with the same value as Delete.
        /// </summary>
        public enum OrderListChangeActionEnum { New = 1, Update = 2, Delete = 3, DELETE = Delete };
        /// <summary>
        /// How the keys are passed: New sends "" as oldKey and the stored key as newKey; Update
        /// sends the stage-1 and stage-2 keys, or the same key twice; Delete sends the same key
        /// twice, and specOrderinfo is null when removal is by key.
        /// </summary>
        public delegate void OrderListChangedHandler(OrderListChangeActionEnum action, string oldKey, string newKey, SpecOrderInfo specOrderinfo);
        public event OrderListChangedHandler OrderListChangedEvent;

        /// <summary> constructor </summary>
        public SpecOrderDB()
        {
        }

        /// <summary> 解構子 </summary>
        ~SpecOrderDB()
        {
            // The finalizer clears the table and resets Rank.
            Clear();
        }

        /// <summary> dispose </summary>
        private void Dispose()
        {
            Clear();
        }

        /// <summary> 建立 </summary>
        public void Create()
        {
            //建立與 /市場行情 相關之 資料表   
            syncSpecOrderHashList = new Hashtable();
            // Both fields wrap the same underlying table. Writes in this class also lock SyncRoot
            // so that multi-step changes, such as the add-then-remove in updateOrderNo, happen as
            // one unit.
            SpecOrderHashList = Hashtable.Synchronized(syncSpecOrderHashList);

            Rank = 0;

        }

        /// <summary> 清空 </summary>
        public void Clear()
        {
            // Before Create the table is null, so only Rank is reset.
            if (SpecOrderHashList != null)
            {
                lock (SpecOrderHashList.SyncRoot)
                {
                    SpecOrderHashList.Clear();
                }
            }
            Rank = 0;
        }

        /// <summary> 清空 </summary>
        public void Clear(SpecOrderInfo.SpecOrderTypeEnum specType)
        {
            SpecOrderInfo c = null;
            string key;
            // Matching keys are collected first and removed afterwards, because removing from a
            // Hashtable while enumerating it invalidates the enumerator. This overload has no null
            // check, so Create must have run first.
            System.Collections.ArrayList removeList = new System.Collections.ArrayList();

            IDictionaryEnumerator iEnum = SpecOrderHashList.GetEnumerator();
            lock (SpecOrderHashList.SyncRoot)
            {
                while (iEnum.MoveNext())
                {
                    key = (string)iEnum.Key;
                    c = (SpecOrderInfo)iEnum.Value;
                    if (c.specOrderType == specType)
                    {
                        removeList.Add(key);
                    }
                }

                for (int i = 0; i < removeList.Count; i++)
                {
                    SpecOrderHashList.Remove(removeList[i]);
                }
            }            
            
            Console.WriteLine("Clear() : " + specType.ToString() + "\t" + removeList.Count.ToString());
        }

        /// <summary>
        /// Builds the storage key from the order's current state. For Spec001_Reverse, an empty
        /// ordno with SerialNo "S7" gives "1,1,S7", and ordno "K3" gives "1,2,K3".
        /// Spec002_StopLimit always has a non-empty PKey, so it is always stage 2, for example
        /// "2,2,&lt;qb.fKey.GetID()&gt;,&lt;SerialNo&gt;". Every other type throws.
        /// </summary>
        public string getKey(SpecOrderInfo specOrderInfo)
        {
            string key = "";
            switch (specOrderInfo.specOrderType)
            {
                case SpecOrderInfo.SpecOrderTypeEnum.Spec001_Reverse:
                    key = getKey_2Phase_pkey(specOrderInfo.specOrderType, specOrderInfo.originalOrder.SerialNo, specOrderInfo.originalOrder.ordno);
                    break;
                case SpecOrderInfo.SpecOrderTypeEnum.Spec002_StopLimit:
                    key = getKey_2Phase_pkey(specOrderInfo.specOrderType, "",
                        specOrderInfo.qb.fKey.GetID() + "," + specOrderInfo.originalOrder.SerialNo);
                    break;
                default:
                    throw new Exception("getKey(" + specOrderInfo.specOrderType.ToString() + ") no support this type");
            }
            return key;
        }

        /// <summary> </summary>
        public string getKey_2Phase_pkey(SpecOrderInfo.SpecOrderTypeEnum specType, string tempKey, string PKey)
        {
            string key = "";
            // An empty PKey selects stage 1, which keys the entry by tempKey while the order
            // number is still unknown; otherwise stage 2 keys it by PKey. With Spec001_Reverse,
            // ("A12", "") gives "1,1,A12" and ("A12", "X9") gives "1,2,X9".
            if (PKey == "")
            {
                //等主單 記SerialNo
                key = ((int)specType).ToString() + ",1," + tempKey;
            }
            else {
                key = ((int)specType).ToString() + ",2," + PKey;
            }
            return key;
        }//of public string getKey_2Phase_pkey (SpecOrderInfo.SpecOrderTypeEnum specType, string tempKey, string PKey)

        /// <summary> </summary>
        public bool keyLike(string sourceKeyString, string descKeyString)
        {
            bool like = false;

            // Compares only the third comma-separated field, so "1,1,A" and "1,2,A" count as
            // alike. A key with fewer than three fields throws IndexOutOfRangeException, and for
            // Spec002 keys the third field is only the qb.fKey.GetID() part.
            string[] sourceStr = sourceKeyString.Split(',');
            string[] descStr = descKeyString.Split(',');

            if (sourceStr[2] != descStr[2])
            {
                //pkey
                like = false; return like;
            }

            like = true;
            return like;

        }//of public bool keyLike(string sourceKeyString, string descKeyString)

        /// <summary> 加入 </summary>
        public bool Add(SpecOrderInfo specOrderInfo)
        {
            if (SpecOrderHashList == null)
            {
                EventLogs.WriteLine("SpecOrderDB::Add(...) SpecOrderHashList == null");
                return false;
            }

            // Rank rises before the duplicate check, so a rejected Add still uses up a number.
            specOrderInfo.rank = ++Rank;

            string key = getKey(specOrderInfo);

            // The lookup runs outside the lock; the insert itself is locked, and Hashtable.Add
            // throws if another thread has inserted the same key in between.
            SpecOrderInfo tempOrderInfo = (SpecOrderInfo)SpecOrderHashList[key];
            if (tempOrderInfo == null)
            {
                specOrderInfo.key = key;
                lock (SpecOrderHashList.SyncRoot)
                {
                    SpecOrderHashList.Add(key, specOrderInfo);
                }
            }
            else {
                EventLogs.WriteLine("SpecOrderDB::Add(...) SpecOrderInfo alareay exist key= " + key);
                return false;
            }
            // The entry is marked Open only after it is stored, and listeners are notified after
            // that.
            specOrderInfo.closed = SpecOrderInfo.SpecStatusEnum.Open;
            if (OrderListChangedEvent != null)
            {
                OrderListChangedEvent(OrderListChangeActionEnum.New, "", key, specOrderInfo);
            }

            return true;
        }//of public bool Add(

        /// <summary> 更新成交回檔 order no </summary>
        public bool updateOrderNo(SpecOrderInfo.SpecOrderTypeEnum specType, string serialNo, string orderNo)
        {
            if (SpecOrderHashList == null)
            {
                EventLogs.WriteLine("SpecOrderDB::updateOrderNo(...) SpecOrderHashList == null");
                return false;
            }

            EventLogs.WriteLine("updateOrderNo() :" + serialNo + "\t" + orderNo);
            // Looks up the stage-1 key built from serialNo, which is where Add put a Spec001 order
            // that had no ordno yet.
            string key = this.getKey_2Phase_pkey(specType, serialNo, ""); //塞成交回檔先放step0
            string key1 = "";

            SpecOrderInfo tempOrderInfo = (SpecOrderInfo)SpecOrderHashList[key];
            if (tempOrderInfo == null)
            {
                EventLogs.WriteLine("SpecOrderDB::updateOrderNo(" + serialNo + "," + orderNo +
                    ") cannot find serialNo, step1_key= " + key); return false;
            }

            try
            {
                // ordno is changed before the re-key, so getKey on this entry now yields the
                // stage-2 key that delete recomputes.
                tempOrderInfo.originalOrder.ordno = orderNo;
                key1 = getKey_2Phase_pkey(specType, serialNo, orderNo);
                lock (SpecOrderHashList.SyncRoot)
                {
                    tempOrderInfo.key = key1;
                    // The new key is added before the old one is removed. If key1 already exists,
                    // Add throws, the entry stays under its stage-1 key, and the method returns
                    // false without raising an event.
                    SpecOrderHashList.Add(key1, tempOrderInfo);
                    SpecOrderHashList.Remove(key);
                }

            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("SpecOrderProces::updateOrderNo(" + serialNo + "," + orderNo +
                    ") cannot add() step2_key= " + key1 + " Expcetion : " + ex.ToString());
                return false;
            }

            if (OrderListChangedEvent != null)
            {
                OrderListChangedEvent(OrderListChangeActionEnum.Update, key, key1, tempOrderInfo);
            }


            return true;


        }//of updateOrderNo

        /// <summary> 信託 (證券) </summary>
        public bool updateOrder_trustID(SpecOrderInfo.SpecOrderTypeEnum specType, MsgReport order)
        {
            // Only a report whose ID is 245 is handled; any other report returns false without
            // touching the table.
            if (order.ID != 245)
            {
                EventLogs.WriteLine("SpecOrderDB::updateOrder_trustID(...) not a trust");
                return false;
            }


            if (SpecOrderHashList == null)
            {
                EventLogs.WriteLine("SpecOrderDB::updateOrder_trustID(...) SpecOrderHashList == null");
                return false;
            }

            EventLogs.WriteLine("updateOrder_trustID()" + "\t" + order.ordno);

            // Looks for the entry under its stage-2 key, built from the report's ordno.
            string key = this.getKey_2Phase_pkey(specType, "", order.ordno);
            SpecOrderInfo theOrderInfo = (SpecOrderInfo)SpecOrderHashList[key];
            if (theOrderInfo == null) return false; //不是這個單 在特殊是失敗的情況下，回證券預埋信託後會取消原來要失敗的單

            // Replaces the stored report with the latest one, so later getKey calls on this entry
            // use the new report's ordno.
            theOrderInfo.originalOrder = order;

            // only for closeTRD, 因為不刪除前面會送兩筆委託回報.
            if (order.closeTRD == "Y" || Convert.ToInt32(order.qty) <= 0)
            {
                // A close flag of "Y" or a quantity of zero or less closes the entry and removes
                // it, which fires Delete. The method then returns false even though it acted, so
                // false means either "not found" or "closed".
                theOrderInfo.closed = SpecOrderInfo.SpecStatusEnum.Closed;
                delete(theOrderInfo);
                EventLogs.WriteLine("SpecOrderDB::updateOrder_trustID(orderno) : " + order.ordno
                    + " closed,delete ordno=" + order.ordno
                    + ",closeTRD=" + order.closeTRD
                    + " ,qty=" + order.qty);
                return false;
            }

            if (OrderListChangedEvent != null)
            {
                OrderListChangedEvent(OrderListChangeActionEnum.Update, key, key, theOrderInfo);
            }

            return true;
        }//of public bool updateOrder_trustID(SpecOrderInfo.SpecOrderTypeEnum specType, MsgReport order)

        /// <summary> 刪除 </summary>
        public bool delete(SpecOrderInfo specOrderInfo)
        {
            if (SpecOrderHashList == null)
            {
                EventLogs.WriteLine("SpecOrderDB::delete(...) SpecOrderHashList == null");
                return false;
            }

            specOrderInfo.closed = SpecOrderInfo.SpecStatusEnum.Closed;
            // The key is recomputed from the order with getKey rather than taken from its key
            // field, so for Spec001 it follows the current originalOrder.ordno.
            string key = getKey(specOrderInfo);

            lock (SpecOrderHashList.SyncRoot)
            {
                // The status is already Closed on the object that was passed in, even if nothing
                // is stored under the key. The event receives the stored instance, and the method
                // returns true whether or not a removal happened.
                specOrderInfo = (SpecOrderInfo)SpecOrderHashList[key];

                if (specOrderInfo != null)
                {
                    SpecOrderHashList.Remove(key);

                    EventLogs.WriteLine("SpecOrderDB::delete(SpecOrderInfo) : " + key);

                    if (OrderListChangedEvent != null)
                    {
                        OrderListChangedEvent(OrderListChangeActionEnum.Delete, key, key, specOrderInfo);
                    }
                }
            }

            return true;
        }

        /// <summary> 刪除 by program </summary>
        public void delete(string key)
        {
            // There is no null check here, so Create must have run. Removing an absent key is a
            // no-op for Hashtable, but the Delete event still fires, with null info.
            lock (SpecOrderHashList.SyncRoot)
            {
                SpecOrderHashList.Remove(key);
                if (OrderListChangedEvent != null)
                {
                    OrderListChangedEvent(OrderListChangeActionEnum.Delete, key, key, null);
                }

            }
        }

        public bool delete(SpecOrderInfo.SpecOrderTypeEnum spec, string orderNo)
        {
            if (SpecOrderHashList == null)
            {
                EventLogs.WriteLine("SpecOrderDB::delete(...) SpecOrderHashList == null");
                return false;
            }


            try
            {
                // Builds a Spec001_Reverse stage-2 key, so orderNo "K3" gives "1,2,K3"; the spec
                // argument only appears in the log message.
                string key = getKey_2Phase_pkey(SpecOrderInfo.SpecOrderTypeEnum.Spec001_Reverse, "", orderNo);
                this.delete(key);

                return true;
            }
            catch (Exception) 
            {
                EventLogs.WriteLine("SpecOrderDB::delete(...) Exception : " + spec.ToString() + "\t" + orderNo);

                return false; 
            }

        }//of public bool delete(SpecOrderInfo.SpecOrderTypeEnum spec, string orderNo)

        /// <summary> 取得 </summary>
        public SpecOrderInfo get(string key)
        {
            if (SpecOrderHashList == null)
            {
                EventLogs.WriteLine("SpecOrderDB::get(...) SpecOrderHashList == null");
                return null;
            }
            // The Hashtable indexer returns null for a missing key, so an unknown key gives null
            // rather than throwing.
            return (SpecOrderInfo)SpecOrderHashList[key];
        }

    }
}
