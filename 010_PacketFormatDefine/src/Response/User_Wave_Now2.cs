/*
 * Decodes an FE order-book packet into four parallel 20-slot arrays: bid prices, bid quantities,
 * ask prices and ask quantities. After the product id in byte 1 and a time built from bytes 2–5,
 * four consecutive blocks of fifteen 4-byte values start at byte 6, so a full packet needs 6 + 4 ×
 * 15 × 4 = 246 bytes. Each block fills slots 5–19 of its array, leaving slots 0–4 at 0. The byte[]
 * constructor writes bid, time and the four arrays; the getters below return their backing fields
 * as they stand.
 */
namespace PacketFormat.Define.Response
{
    using System;

    /// <summary>
    /// 即時五檔封包
    /// 
    /// </summary>
    public class User_Wave_Now2 : PacketBase
    {
        /// <summary>
        /// Stays 0xFE, since the byte[] constructor does not read byte 0.
        /// </summary>
        private byte btranscode = (byte)0xfe;   //交易代碼FEH
        private byte bid;                       //即時五檔代碼ID
        private int time;                       //時間

        private int bestfivebuyprice1;          //五檔買進價量
        private int bestfivebuyprice2;            
        private int bestfivebuyprice3;
        private int bestfivebuyprice4;
        private int bestfivebuyprice5;
        private int bestbuyquantity1;
        private int bestbuyquantity2;
        private int bestbuyquantity3;
        private int bestbuyquantity4;
        private int bestbuyquantity5;
        private int bestfivesellprice1;
        private int bestfivesellprice2;
        private int bestfivesellprice3;
        private int bestfivesellprice4;
        private int bestfivesellprice5;
        private int bestsellquantity1;
        private int bestsellquantity2;
        private int bestsellquantity3;
        private int bestsellquantity4;
        private int bestsellquantity5;          //五檔賣出價量

        private int totalquantity;              //累計成交量
        private int totalbuycount;              //累計成交筆數_買
        private int totalsellcount;             //累計成交筆數_賣
        private int buyorder;                   //買進價
        private int buyquantity;                //買進量
        private int sellorder;                  //賣出價
        private int sellquantity;               //賣出量
        private char fixpoint;                  //小數位數

        private int totalbuyquantity;           //買進揭示量
        private int totalsellquantity;          //賣出揭示量

        //
        // 五檔封包格式，使用20檔累積量價格
        //
        public int[] bid_price = new int[20];
        /// <summary>
        /// Index k here pairs with bid_price[k]: both come from entry k − 5 of their blocks.
        /// </summary>
        public int[] bid_qty = new int[20];
        /// <summary>
        /// ask_price[k] and ask_qty[k] pair the same way, from the two later blocks.
        /// </summary>
        public int[] ask_price = new int[20];
        public int[] ask_qty = new int[20];

        private int nCombineBuyOrder;           //組合單委託價
        private int nCombineBuyQuantity;        //組合單委託量
        private int nCombineSellOrder;          //組合單委託價
        private int nCombineSellQuantity;       //組合單委託量
        private int nCombineTotalQty;           //組合單匹配量

        private int nDerivedBuyPrice;           //衍生單買進價
        private int nDerivedBuyQuantity;        //衍生單買進量
        private int nDerivedSellPrice;          //衍生單賣出價
        private int nDerivedSellQuantity;       //衍生單賣出量

        //////////////////////////////////////////////////////

        public User_Wave_Now2()
        {

        }

        /// <summary>
        /// The arrays are already allocated by their field initializers, so the constructor only
        /// overwrites slots and never replaces an array.
        /// </summary>
        public User_Wave_Now2(byte[] data)
        {
            // nCounter marks the start of the current 60-byte block and j the next byte to read.
            // After each loop j already points past the block, so nCounter = j moves to the next
            // one.
            int nCounter = 0;
            int j = 0;
            // A short or null array is absorbed by the catch. With 100 bytes, bid_price gets all
            // 15 values and bid_qty gets 8 (bytes 66–97) in slots 5–12, because the next entry
            // needs byte 101; both ask arrays stay 0.
            try
            {
                bid = data[1];                                                                                                                                  //填入商品代碼
                // Unlike User_K_Line, all four time bytes, 2–5, come from the packet.
                time = ByteToTime(data[2], data[3], data[4],data[5]);                                                                                      //填入時間
                j = 6;
                nCounter = j;                                                                                                                                   //從封包第6個byte開始處理
                for (int i = 0; i < 15; i++)                                                                                                                    //計算買量價，每類15筆
                {
                    // Recomputing j from nCounter on each pass makes entry i start at block start
                    // + 4i, so the four j++ only matter for the value j holds after the last
                    // entry.
                    j = nCounter + (i * 4);
                    // C# evaluates arguments left to right, so the four j++ pass bytes j, j+1,
                    // j+2, j+3 in order. The first entry reads 6–9 into bid_price[5]; the
                    // fifteenth reads 62–65 into bid_price[19] and leaves j at 66.
                    bid_price[i + 5] = ByteToInt(data[j++], data[j++], data[j++], data[j++]);                                                                   //填入數值，每個int占據32bits = 4bytes    
                }
                // Bid quantities therefore occupy bytes 66–125.
                nCounter = j;
                for (int i = 0; i < 15; i++)
                {
                    // Same stride of 4 from the new block start at 66: i = 0 reads 66–69 into
                    // bid_qty[5].
                    j = nCounter + (i * 4);
                    bid_qty[i + 5] = ByteToInt(data[j++], data[j++], data[j++], data[j++]);                                                                     
                }
                // Ask prices occupy bytes 126–185.
                nCounter = j;
                for (int i = 0; i < 15; i++)                                                                                                                     //計算賣量價
                {
                    // The block start is 126 here, so ask_price[5] comes from 126–129.
                    j = nCounter + (i * 4);
                    ask_price[i + 5] = ByteToInt(data[j++], data[j++], data[j++], data[j++]);
                }
                // Ask quantities occupy bytes 186–245, the last bytes needed.
                nCounter = j;
                for (int i = 0; i < 15; i++)
                {
                    // The block start is 186, so ask_qty[19] reads 242–245.
                    j = nCounter + (i * 4);
                    ask_qty[i + 5] = ByteToInt(data[j++], data[j++], data[j++], data[j++]);
                }
            }catch(Exception){
                // ignore
            }
        }
        
        /*
         * 以下為宣告GET系統自動訂定的屬性
         */
        //接著幫你把 getter 都宣告起來  
        public byte bID
        {
            get { return bid; }
        }
        public int Time
        {
            get { return time; }
        }
        /// <summary>
        /// Each getter returns its private field unchanged; none of them read the arrays filled by
        /// the constructor.
        /// </summary>
        public int BestFivePrice1
        {
            get { return bestfivebuyprice1; }
        }
        public int BestFivePrice2
        {
            get { return bestfivebuyprice2; }
        }       
        public int BestFivePrice3
        {
            get { return bestfivebuyprice3; }
        }
        public int BestFivePrice4
        {
            get { return bestfivebuyprice4; }
        }
        public int BestFivePrice5
        {
            get { return bestfivebuyprice5; }
        }
        public int BestBuyQuantity1
        {
            get { return bestbuyquantity1; }
        }
        public int BestBuyQuantity2
        {
            get { return bestbuyquantity2; }
        }
        public int BestBuyQuantity3
        {
            get { return bestbuyquantity3; }
        }
        public int BestBuyQuantity4
        {
            get { return bestbuyquantity4; }
        }
        public int BestBuyQuantity5
        {
           get { return bestbuyquantity5; }
        }
        public int BestFiveSellPrice1
        {
            get { return bestfivesellprice1; }
        }
        public int BestFiveSellPrice2
        {
            get { return bestfivesellprice2; }
        }
        public int BestFiveSellPrice3
        {
            get { return bestfivesellprice3; }
        }
        public int BestFiveSellPrice4
        {
            get { return bestfivesellprice4; }
        }
        public int BestFiveSellPrice5
        {
            get { return bestfivesellprice5; }
        }
        public int BestSellQuantity1
        {
            get { return bestsellquantity1; }
        }
        public int BestSellQuantity2
        {
            get { return bestsellquantity2; }
        }
        public int BestSellQuantity3
        {
            get { return bestsellquantity3; }
        }
        public int BestSellQuantity4
        {
            get { return bestsellquantity4; }
        }
        public int BestSellQuantity5  
        {
            get { return bestsellquantity5; }
        }
        public int TotalQuantity
        {
            get { return totalquantity; }
        }

        public int TotalBuyCount
        {
            get { return totalbuycount; }
        }

        public int TotalSellCount
        {
            get { return totalsellcount; }
        }
        public int BuyOrder
        {
            get { return buyorder; }
        }
        public int BuyQuantity
        {
            get { return buyquantity;  }
        }

        public int SellOrder
        {
            get { return sellorder; }
        }
        public int SellQuantity
        {
            get { return sellquantity; }
        }

        public char FixPoint
        {
            get { return fixpoint; }
        }

        public int TotalBuyQuantity
        {
            get { return totalbuyquantity; }
        }

        public int TotalSellQuantity
        {
            get { return totalsellquantity; }
        }


        /// <summary>
        /// The combined-order and derived-order getters follow the same pattern over their own
        /// private fields.
        /// </summary>
        public int CombineBuyOrder
        {
            get { return nCombineBuyOrder; }
        }
        public int CombineBuyQuantity
        {
            get { return nCombineBuyQuantity; }
        }
        public int CombineSellOrder
        {
            get { return nCombineSellOrder; }
        }
        public int CombineSellQuantity
        {
            get { return nCombineSellQuantity; }
        }
        public int CombineTotalQty
        {
            get { return nCombineTotalQty; }
        }
        public int DerivedBuyPrice
        {
            get { return nDerivedBuyPrice; }
        }
        public int DerivedBuyQuantity
        {
            get { return nDerivedBuyQuantity; }
        }
        public int DerivedSellPrice
        {
            get { return nDerivedSellPrice; }
        }
        public int DerivedSellQuantity
        {
            get { return nDerivedSellQuantity; }
        }

    }
}
