/*
 * Keeps registered special orders in the inherited SpecOrderHashList and turns quotes and fills
 * into new plain orders raised through FlashOrderEvent. Quotes reach
 * netClient_CommodityDataArrivalEvent only between Start and Stop, and only stop-limit entries
 * react to them. Fills arrive through newExecuteReport whether or not the process is running. Both
 * paths read or update the list under its SyncRoot lock, then delete entries and raise
 * FlashOrderEvent after the lock is released.
 */
using System;
using System.Collections;
using Jalnotec.Messages;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.Client;

namespace DALREBEX.GALDELOR.GlobalVInfo
{
    /// <summary>
    /// 特殊單處理: the SpecOrderDB of registered special orders, worked from the quotes and the
    /// fill reports.
    /// - Spec002_StopLimit: while running, each quote of the order's commodity is checked against
    ///   the trigger (Condition_Spec002_StopLimit.getNewOrderDirection); when it fires, the order is
    ///   handed to FlashOrderEvent at orderPrice as a plain order and removed.
    /// - Spec001_Reverse: each fill (newExecuteReport) of the original order number gives a
    ///   reverse order (opposite side, fill price +/- conditionPrice, filled qty) through
    ///   FlashOrderEvent; the entry is removed once originalQty is filled.
    /// </summary>
    public class SpecOrderProcess : SpecOrderDB
    {
        /// <summary>
        /// Receives each order this class produces; both calls here pass Spec000_NULL and a null
        /// condition, so handlers get a plain order.
        /// </summary>
        public delegate void FlashOrderEventHandler(object qb, string Name, string Qty, string Opens, string NewOrder, string dayTrade,
            string account, string company, SpecOrderInfo.SpecOrderTypeEnum specType, object condition);
        public event FlashOrderEventHandler FlashOrderEvent;

        /// <summary> 執行中 </summary>
        public bool running = false;

        /// <summary>
        /// Quote source. When it is null, Start, Stop and RegSpecOrderInfo skip their subscription
        /// steps, and stop-limit orders never see a quote.
        /// </summary>
        private InformationTableClient netClient;

        public SpecOrderProcess(InformationTableClient client)
        {
            netClient = client;
            Create();
        }

        public void Start()
        {
            // The running guard keeps the handler from being attached twice, which would run every
            // quote through the trigger check twice.
            if (running) return;
            if (netClient != null)
                netClient.CommodityDataArrivalEvent += new InformationTableClient.CommodityDataArrivalHandler(netClient_CommodityDataArrivalEvent);
            running = true;
        }

        public void Stop()
        {
            if (!running) return;
            running = false;
            // A new delegate for the same method and instance compares equal, so this removes the
            // handler attached in Start.
            if (netClient != null)
                netClient.CommodityDataArrivalEvent -= new InformationTableClient.CommodityDataArrivalHandler(netClient_CommodityDataArrivalEvent);
        }

        /// <summary> 停止某類特殊單 (its entries are deleted, each raising OrderListChangedEvent) </summary>
        public void Stop(SpecOrderInfo.SpecOrderTypeEnum specType)
        {
            // Matching entries are gathered under the lock and deleted afterwards, because
            // removing entries while Values is being enumerated would break the loop.
            ArrayList stopped = new ArrayList();
            lock (SpecOrderHashList.SyncRoot)
                foreach (SpecOrderInfo info in SpecOrderHashList.Values)
                    if (info.specOrderType == specType) stopped.Add(info);
            foreach (SpecOrderInfo info in stopped)
                delete(info);
        }

        /// <summary> 登錄特殊單; stop-limit commodities are subscribed for quotes. </summary>
        public bool RegSpecOrderInfo(SpecOrderInfo info)
        {
            // A quote subscription follows only a successful Add; reverse orders are driven by
            // fills and need no quotes.
            bool ok = Add(info);
            if (ok && info.specOrderType == SpecOrderInfo.SpecOrderTypeEnum.Spec002_StopLimit && info.qb != null && netClient != null)
            {
                netClient.OrderCommodity(info.qb.fKey);
                netClient.SendCommodityKey();
            }
            return ok;
        }

        /// <summary> 取消某委託書號的反向單 </summary>
        public bool unRegSpecOrderInfoByOrderNo(string orderNo)
        {
            return delete(SpecOrderInfo.SpecOrderTypeEnum.Spec001_Reverse, orderNo);
        }

        /// <summary> 成交回報 (ID 244): the reverse order for this fill </summary>
        public bool newExecuteReport(SpecOrderInfo.SpecOrderTypeEnum specType, MsgReport fill)
        {
            if (SpecOrderHashList == null || fill == null) return false;
            // The key is built from the type and the fill's order number, so every fill of one
            // original order finds the same entry. A missing entry or a non-reverse condition
            // returns false.
            string key = getKey_2Phase_pkey(specType, "", fill.ordno);
            SpecOrderInfo info = (SpecOrderInfo)SpecOrderHashList[key];
            if (info == null) return false;
            SpecOrderInfo.Condition_Spec001_Reverse cond = info.specOrderCondition as SpecOrderInfo.Condition_Spec001_Reverse;
            if (cond == null) return false;

            // Identifies a fill by its order number, times, quantity and price, e.g.
            // "A1,1,2,17500". A report repeated with the same values is refused at the next check
            // and sends no second reverse order.
            string fillKey = fill.ordno + "," + fill.TRDTimes + "," + fill.TRDqty + "," + fill.trdprc;
            int fillQty;
            lock (SpecOrderHashList.SyncRoot)
            {
                if (cond.executeOrdNoList.ContainsKey(fillKey)) return false;
                cond.executeOrdNoList.Add(fillKey, fill);
                // Parsing through double accepts quantities written as "2.0"; the value is then
                // rounded to an int.
                fillQty = Convert.ToInt32(Convert.ToDouble(fill.TRDqty));
                cond.execute_totalQty += fillQty;
                if (cond.originalQty == 0)
                    cond.originalQty = Convert.ToInt32(Convert.ToDouble(info.originalOrder.qty));
            }

            string newPS = cond.getNewOrderDirecttion(info.originalOrder.ps);
            double newPrice = cond.getNewOrderPrice(info.originalOrder.ps, Convert.ToDouble(fill.trdprc));
            QuotationBoard qb = info.qb.Clone();
            qb.OrderPrice = newPrice.ToString();
            qb.dOrderPrice = (float)newPrice;
            EventLogs.WriteLine("SpecOrderProcess::newExecuteReport() reverse " + fill.ordno + " : " + newPS + " " + fillQty + " @" + newPrice);
            // Without a subscriber no reverse order goes out, yet the fill stays counted and true
            // is still returned.
            if (FlashOrderEvent != null)
                FlashOrderEvent(qb, newPS, fillQty.ToString(), info.originalOrder.opens, "N", info.originalOrder.dayTrade,
                    info.originalOrder.userid, info.originalOrder.Company, SpecOrderInfo.SpecOrderTypeEnum.Spec000_NULL, null);

            // Example: with originalQty 5, fills of 2 then 3 give totals 2 and 5. The second fill
            // still sends its reverse order, and then the entry is deleted.
            if (cond.execute_totalQty >= cond.originalQty)
                delete(info);
            return true;
        }

        private void netClient_CommodityDataArrivalEvent(InformationTableClient.DataTypes type, QuotationBoard qb)
        {
            if (!running || qb == null || SpecOrderHashList == null || type != InformationTableClient.DataTypes.Data) return;
            // A zero fill price or the commodity's null value carries no trade price to test, so
            // no trigger can fire from it.
            if (qb.FillPrice == 0 || qb.FillPrice == qb.CommodityNullValue) return;

            ArrayList fired = new ArrayList();
            // Only Open stop-limit entries whose commodity ID matches the quote's are tested
            // against its fill price.
            lock (SpecOrderHashList.SyncRoot)
            {
                foreach (SpecOrderInfo info in SpecOrderHashList.Values)
                {
                    if (info.specOrderType != SpecOrderInfo.SpecOrderTypeEnum.Spec002_StopLimit) continue;
                    if (info.closed != SpecOrderInfo.SpecStatusEnum.Open || info.qb == null) continue;
                    if (info.qb.fKey.GetID() != qb.fKey.GetID()) continue;
                    SpecOrderInfo.Condition_Spec002_StopLimit cond = info.specOrderCondition as SpecOrderInfo.Condition_Spec002_StopLimit;
                    if (cond == null) continue;
                    // An empty string means the trigger has not been reached. The returned
                    // direction is not used further, because the order goes out on the original
                    // side.
                    if (cond.getNewOrderDirection(info.originalOrder.ps, qb.FillPrice) != "")
                        fired.Add(info);
                }
            }

            foreach (SpecOrderInfo info in fired)
            {
                SpecOrderInfo.Condition_Spec002_StopLimit cond = (SpecOrderInfo.Condition_Spec002_StopLimit)info.specOrderCondition;
                // Each entry is deleted before its order is raised, so a later quote no longer
                // finds it and cannot fire it again.
                delete(info);
                QuotationBoard orderQb = info.qb.Clone();
                // The order goes out at the condition's orderPrice, not at the fill price that
                // triggered it.
                orderQb.OrderPrice = cond.orderPrice.ToString();
                orderQb.dOrderPrice = (float)cond.orderPrice;
                EventLogs.WriteLine("SpecOrderProcess: stop-limit " + info.key + " triggered at " + qb.FillPrice + ", order " + info.originalOrder.ps + " " + info.originalOrder.qty + " @" + cond.orderPrice);
                if (FlashOrderEvent != null)
                    FlashOrderEvent(orderQb, info.originalOrder.ps, info.originalOrder.qty, info.originalOrder.opens, info.originalOrder.newOrder,
                        info.originalOrder.dayTrade, info.originalOrder.userid, info.originalOrder.Company, SpecOrderInfo.SpecOrderTypeEnum.Spec000_NULL, null);
            }
        }
    }
}
