/*
 * OptionRegion describes one option order: spot price, contract count, contract price and premium.
 * Process turns it into a break-even point, a maximum loss and profit in money, and a profit/loss
 * table built by ProfitAndLossPoint. Each constructor reads the money multiplier from OptionSetup
 * for the given code. Only the full constructor runs Process; with the other two, the caller sets
 * the public fields and then calls Process.
 */
using Jalnotec.Stocks;

namespace Jalnotec.Analyze
{
    public class OptionRegion
    {
        /// <summary>
        /// Each constructor replaces this default with OptionSetup.OptionMultiple for the code.
        /// </summary>
        private int RightPriceUnit = 50; // 一大點50元 //
        public int MaxLossPoint;
        public int MaxProfitPoint;
        public float ProfitLossPoint;
        /// <summary>
        /// Stays null until Process passes its checks and matches one of the four buy/sell and
        /// call/put branches.
        /// </summary>
        public float[,] ProfitLossTable;
        public float SpotPrice;
        public int Amount;
        public float OrderContractPrice;
        public float OrderOptionMoney;
        public enum Commerce { Buy, Sell };
        public Commerce BuyOrSell;
        public enum CommerceOption { Call, Put }
        public CommerceOption CallOrPut;
        private float mStrikePriceGap;
        private int FutureKind;

        /// <summary>
        /// Leaves every order field at its default, so BuyOrSell is Buy, CallOrPut is Call and the
        /// private gap stays 0.
        /// </summary>
        public OptionRegion(OptionSetup.Code code)
        {
            OptionSetup setup = new OptionSetup(code);
            RightPriceUnit = setup.OptionMultiple;
            FutureKind = (int)code;

        }


        /// <summary>
        /// Does not call Process, and BuyOrSell and CallOrPut stay Buy and Call until they are
        /// assigned.
        /// </summary>
        public OptionRegion(float spotPrice, int amount, float orderContractPrice, float orderOptionMoney, float Gap,
            OptionSetup.Code code)
        {
            SpotPrice = spotPrice;
            Amount = amount;
            OrderContractPrice = orderContractPrice;
            OrderOptionMoney = orderOptionMoney;
            OptionSetup setup = new OptionSetup(code);
            RightPriceUnit = setup.OptionMultiple;
            FutureKind = (int)code;

            mStrikePriceGap = Gap;
        }

        public OptionRegion(float spotPrice, Commerce commerce, CommerceOption commerceOption, int amount, 
            float orderContractPrice, float orderOptionMoney, float Gap,
            OptionSetup.Code code)
        {
            BuyOrSell = commerce;
            CallOrPut = commerceOption;
            SpotPrice = spotPrice;
            Amount = amount;
            OrderContractPrice = orderContractPrice;
            OrderOptionMoney = orderOptionMoney;
            OptionSetup setup = new OptionSetup(code);
            RightPriceUnit = setup.OptionMultiple;
            FutureKind = (int)code;

            mStrikePriceGap = Gap;
            Process();
        }

        public void Process()
        {
            // 檢查合理性 //
            if (SpotPrice < 0) return;
            // A failed check returns early and keeps any results from an earlier run; an Amount of
            // zero passes.
            if (Amount < 0) return;
            if (OrderContractPrice <= 0) return;
            if (OrderOptionMoney <= 0) return;

            float[,] PLTable;
            // FutureKind holds the constructor's code as an int, so it is cast back to
            // OptionSetup.Code here.
            ProfitAndLossPoint PLPoint = new ProfitAndLossPoint((OptionSetup.Code)FutureKind);
            if (BuyOrSell == Commerce.Buy)
            {
                if (CallOrPut == CommerceOption.Call)
                {
                    // Break-even for a call is the contract price plus the premium, for example
                    // 9000 + 120 = 9120.
                    ProfitLossPoint = OrderContractPrice + OrderOptionMoney;
                    // The premium times the multiplier, for example 120 * 50 = 6000. The 0.001
                    // keeps a float product just below a whole number from truncating one lower.
                    // Amount is not applied.
                    MaxLossPoint = (int)(OrderOptionMoney * RightPriceUnit + 0.001);
                    // int.MaxValue stands for an unbounded amount.
                    MaxProfitPoint = int.MaxValue;
                    PLTable = PLPoint.ProcessBuyCall(SpotPrice, Amount, OrderContractPrice, OrderOptionMoney, mStrikePriceGap);

                    ProfitLossTable = PLTable;
                }
                else if (CallOrPut == CommerceOption.Put)
                {
                    // Break-even for a put is the contract price minus the premium, for example
                    // 9000 - 120 = 8880.
                    ProfitLossPoint = OrderContractPrice - OrderOptionMoney;
                    MaxLossPoint = (int)(OrderOptionMoney * RightPriceUnit + 0.001);
                    MaxProfitPoint = int.MaxValue;
                    PLTable = PLPoint.ProcessBuyPut(SpotPrice, Amount, OrderContractPrice, OrderOptionMoney, mStrikePriceGap);
                    ProfitLossTable = PLTable;
                }
            }
            else if (BuyOrSell == Commerce.Sell)
            {
                if (CallOrPut == CommerceOption.Call)
                {
                    ProfitLossPoint = OrderContractPrice + OrderOptionMoney;
                    // For a seller the two limits swap: the loss is unbounded and the profit is
                    // capped at the premium received.
                    MaxLossPoint = int.MaxValue;
                    MaxProfitPoint = (int)(OrderOptionMoney * RightPriceUnit + 0.001);
                    PLTable = PLPoint.ProcessSellCall(SpotPrice, Amount, OrderContractPrice, OrderOptionMoney, mStrikePriceGap);
                    ProfitLossTable = PLTable;
                }
                else if (CallOrPut == CommerceOption.Put)
                {
                    ProfitLossPoint = OrderContractPrice - OrderOptionMoney;
                    MaxLossPoint = int.MaxValue;
                    MaxProfitPoint = (int)(OrderOptionMoney * RightPriceUnit + 0.001);
                    PLTable = PLPoint.ProcessSellPut(SpotPrice, Amount, OrderContractPrice, OrderOptionMoney, mStrikePriceGap);
                    ProfitLossTable = PLTable;
                }
            }
        }
    }
}
