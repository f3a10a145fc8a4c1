using System;
using System.Collections.Generic;
using Jalnotec.Stocks;

namespace DALREBEX.GALDELOR.GlobalVInfo
{
    /// <summary>
    /// 主程式共用資訊: near-month key, hot-month list and the Taifex order channel, set by
    /// RobotForm at load (EasyOrder by default, OMS for users with the OmsOrder right).
    /// </summary>
    public class MainApplication
    {
        /// <summary>
        /// 台期下單通道. The program sets only EasyOrder or OMS; the other names the parts use for
        /// the second (OMS/API) channel stand for OMS. Temporary is a channel of its own.
        /// </summary>
        public enum enumTaiFexOrderChannel
        {
            EasyOrder = 0,
            OMS = 1,
            Temporary = 2,
            舊通路 = OMS,
            API = OMS,
            FSPRO_API = OMS,
            ChanelForDealSocket = OMS,
            mFutures = OMS,
            BOS = OMS,
            Channel2 = OMS,
            All = OMS,
            FIX = OMS,
            E300 = OMS
        }

        public static enumTaiFexOrderChannel TaiFexOrderChannel = enumTaiFexOrderChannel.EasyOrder;

        /// <summary> 台指期近月商品 </summary>
        public static FutureKey TWCommodity_nearMonth = null;

        /// <summary> 各商品熱門月 </summary>
        public static Dictionary<string, FutureKey> HotMonth_CommodityList = new Dictionary<string, FutureKey>();
    }
}
