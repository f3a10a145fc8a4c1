using System;

namespace Jalnotec.Messages
{
    /// <summary>
    /// AccountBalance 的摘要描述。
    /// </summary>
    public class AccountBalance
    {
        public string company = "";
        public string actno = "";
        public string actname = "";
        public AccountMarket actType = AccountMarket.FUTURE_TW;
        public string tactno = "";
        public string broker = "";
        public string caltime = "";

        /// <summary>
        /// Equity, made up of val + ordmarg + premium; the details carry separate futures and
        /// options amounts.
        /// </summary>
        public double amt = 0;				//權益數, val + ordmarg + premium , 明細中有 futures & options amt
        public double premium = 0;			//權利金
		public string currency = "";			//幣別
		public double val = 0;				//有價證券

        public double ctdab = 0;			//cash + do&dj
        public double dwamt = 0;			//出入金
        public double prtlos = 0;			//未平倉損益(PL)
        public double mktval = 0;			//市值
        public double ordmarg = 0;			//Open order margin
        public double fee = 0;				//手續費
        public double InitialMargin = 0;	//原始保證金

        public double tmiamt = 0;			//原始保証金
        public double tmmamt = 0;			//維持保証金
        public double tmexcess = 0;			//追繳保證金 or 超額保證金 
        public double mrgRate = 0;			//保証金追縳比率
        public double matnRate = 0;			//維持保証金水準

        public double actBalance = 0;		//real time 帳戶餘額
        /// <summary>
        /// Excess minus open-position PL. A positive value is surplus margin and a negative value
        /// is a margin call.
        /// </summary>
        public double tmexcess1 = 0;		//追繳餘額 (TMEXCESS - 未平倉損益) , > 0 是超額保證金, < 0 追繳保證金

        public double optequity = 0;		//選擇權權益數
        public double optRate = 0;			//選擇權追繳比例

        /// <summary>
        /// Same balance worked out another way, as equity minus initial margin.
        /// </summary>
        public double tmexcess2 = 0;		//追繳餘額(另一方式計算) (權益數 - 原始保証金)

        public double exrate = 0;			//匯率
        public double ntmktval = 0;			//新台幣市值

        public double ntval = 0;			//台幣有價證券

        public double ntexcess1 = 0;	    //台幣追繳餘額
        public double ntexcess2 = 0;		//台幣追繳餘額(另一方式計算出來)

        public double ntrate_a = 0;			//台幣保證金率(1)
        public double ntrate_b = 0;			//台幣保證金率(2)

        //*****************************
        //最佳賣權成價值, 已與 BuyOptionValue 相加
        //*****************************
        public double BuyOptionValue = 0;
        public double SellOptionValue = 0;

        /// <summary>
        /// Derived from tmexcess2 minus equity, not reported by the server.
        /// </summary>
        public double posPrtlos = 0;	    //未平倉損益(PL) , 由TMEXCESS2-權益數 計出

        public double osprtlos = 0;			//已平倉損益(PL) , 由台期該回傳欄位取得
        public double UnRealizePremium = 0; //前日未實現權利金
        public double TodayTOT_fee = 0;		//本日 註銷及交割 手續費

        public static string getAccuntMarketName(AccountMarket code)
        {
            switch (code)
            {
                case AccountMarket.FUTURE_TW: return "台期";
                case AccountMarket.FUTURE_GL: return "國期";
                case AccountMarket.FUTURE_STOCK: return "證券";
                // Any value outside the three named markets is shown as its enum name or number,
                // so new markets still get a label.
                default: return Convert.ToString(code);
            }
        }
        public enum AccountMarket
        {
            /// <summary>
            /// Numbering starts at 1, so FUTURE_GL is 2 and FUTURE_STOCK is 3. A
            /// default-initialised value of 0 matches none of them.
            /// </summary>
            FUTURE_TW = 1 //	· 台期帳戶  
            , FUTURE_GL //	· 海外期貨帳戶
            , FUTURE_STOCK   //· 證券帳戶 
        }
    }
}
