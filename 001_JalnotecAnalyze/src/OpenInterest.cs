/*
 * Fetches option open-interest figures from the FutureDetail web service. PowerOI starts an
 * asynchronous request in its constructor, stores the reply in its callback, and then raises
 * DataArrivedEvent; PowerOITable exposes the first returned table. OpenInterest calls the service
 * synchronously in its constructor and copies the first row into fields that its read-only
 * properties return. In both classes, failures are only written to the error log, so callers see
 * null or zero values.
 */
using System;
using System.Configuration;
using System.Data;
using Jalnotec.Common;
using DALREBEX.GALDELOR.GlobalVInfo;

namespace Jalnotec.Analyze
{
    public class PowerOI
    {
        public delegate void DataArrivedHandler();
        /// <summary>
        /// Raised from the completion callback, on whatever thread finishes the call, not the
        /// constructor's caller. Attach a handler right after construction: if the reply arrives
        /// first, no event fires, but PowerOITable still returns the data.
        /// </summary>
        public event DataArrivedHandler DataArrivedEvent = null;
        private DataSet mDs;
        private string mCommodityID = "";
        private int mYear = 0;
        private int mMonth = 0;

        public PowerOI(string commodityID, int year, int month)
        {
            mCommodityID = commodityID;
            // Four-digit years above 2000 are reduced, so 2008 becomes 8 while 98 or 2000 are kept
            // as given.
            if (year > 2000)
                mYear = year - 2000;
            else
                mYear = year;
            mMonth = month;

            try
            {
                // The url built here is assigned to ws.Url so the client uses the configured
                // endpoint.
                string url = ConfigurationSettings.AppSettings["Robot.TradeList"];
                url += "\\FutureDetail.asmx";
                FutureDetail.FutureDetail ws = new FutureDetail.FutureDetail();
                ws.Url = url;
                if (Network.proxy!=null) ws.Proxy= Network.proxy;
                ws.Timeout = 60 * 1000;
                AsyncCallback callback = new AsyncCallback(callbackGetFutureOpenInterestYesterday);
                // Returns at once; the client is passed as the async state so that the callback
                // can finish the call on the same object.
                IAsyncResult tmp = ws.BegingetFutureOpenInterestYesterday(mCommodityID, mYear, mMonth, callback, ws);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("呼叫PowerOI Web Service失敗，" + ex.Message);
            }
        }

        /// <summary>
        /// On failure, the error is logged, mDs stays as it was, and no event is raised.
        /// </summary>
        private void callbackGetFutureOpenInterestYesterday(IAsyncResult ar)
        {
            try
            {
                FutureDetail.FutureDetail ws = (FutureDetail.FutureDetail)(ar.AsyncState);
                mDs = ws.EndgetFutureOpenInterestYesterday(ar);
                if (DataArrivedEvent != null) DataArrivedEvent();
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("取得PowerOI失敗，" + ex.Message);
            }
        }
        /// <summary>
        /// Null until a reply has arrived, or when the reply has no tables.
        /// </summary>
        public DataTable PowerOITable //昨日買賣權未平倉成交比
        {
            get
            {
                if (mDs == null)
                    return null;
                else
                    if (mDs.Tables.Count > 0)
                    return mDs.Tables[0];
                else
                    return null;
            }
        }
    }



    public class OpenInterest
    {
        private DataSet mDs;
        private string mCommodityID = "";
        private int mYear = 0;
        private int mMonth = 0;
        private int mBuyTotalOI = 0;
        private int mSellTotalOI = 0;
        private float mPCRatro = 0.0f;
        private float mBuyAvgOI = 0.0f;
        private float mSellAvgOI = 0.0f;

        /// <summary>
        /// Blocks for up to the 60-second timeout. The year is passed unchanged, unlike in PowerOI.
        /// </summary>
        public OpenInterest(string commodityID, int year, int month)
        {
            mCommodityID = commodityID;
            mYear = year;
            mMonth = month;

            string url = ConfigurationSettings.AppSettings["Robot.TradeList"];
            url += "\\FutureDetail.asmx";
            FutureDetail.FutureDetail ws = null;
            try
            {
                ws = new FutureDetail.FutureDetail();
                ws.Url = url;
                if (Network.proxy!=null) ws.Proxy= Network.proxy;
                ws.Timeout = 60 * 1000;
                mDs = ws.getOpenInterest(commodityID, year, month);
                // Only the first row is read. An empty reply or any exception leaves every
                // property at zero, which looks the same as real zero figures.
                if (mDs != null)
                {
                    if (mDs.Tables.Count > 0)
                    {
                        if (mDs.Tables[0].Rows.Count > 0)
                        {
                            mBuyTotalOI = Convert.ToInt32(mDs.Tables[0].Rows[0]["BuyTotalOI"]);
                            mSellTotalOI = Convert.ToInt32(mDs.Tables[0].Rows[0]["SellTotalOI"]);
                            mPCRatro = Convert.ToSingle(mDs.Tables[0].Rows[0]["PdivideC"]);
                            mBuyAvgOI = Convert.ToSingle(mDs.Tables[0].Rows[0]["BuyAvgOI"]);
                            mSellAvgOI = Convert.ToSingle(mDs.Tables[0].Rows[0]["SellAvgOI"]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("Get OpenInterest has error." + ex.Message);
            }
        }
        public   int BuyTotalOI   //昨日未平倉買進方總口數
        {
            get
            {
                return mBuyTotalOI;
            }
        }

        public  int SellTotalOI  //昨日未平倉賣出方總口數
        {
            get
            {
                return mSellTotalOI;
            }
        }

        public  float PCRatro  //買賣權未平倉成交比
        {
            get
            {
                return mPCRatro;
            }
        }

        public  float BuyAvgOI  //買進方平均口數
        {
            get
            {
                return mBuyAvgOI;
            }
        }

        public  float SellAvgOI //賣出方平均口數
        {
            get
            {
                return mSellAvgOI;
            }
        }
    }
}
