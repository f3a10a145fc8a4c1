/*
 * Prices options and computes their sensitivities with Black-Scholes-style formulas. Every time
 * input is a day count divided by 256, and the rate is a tiny fixed value. The constructors store
 * a volatility and a remaining-day count (mSpareDays). Process then fills the price, delta, gamma,
 * vega, theta, rho and lambda fields that the properties expose. GetForecastPrice reads CallDelta,
 * CallGamma, PutDelta, PutGamma and CallVega from those fields, so it only gives meaningful
 * numbers after Process has run. GetImpv_bi and GetImpv each search for the volatility that
 * reproduces a quoted premium: the first halves its step around blackscholes, the second takes
 * Newton steps.
 */
using System;

namespace Jalnotec.Analyze
{
    public class OptionAnalyzePoints
    {
        /// <summary>
        /// Selects the call or put branch in the pricing, implied-volatility and forecast methods.
        /// </summary>
        public enum CallOrPut {Call,Put};
        /// <summary>
        /// Volatility used by every formula here. It is public, so callers can overwrite what a
        /// constructor set, and each method that checks it returns early or 0 when it is not
        /// positive.
        /// </summary>
        public double mHistoricalVolatility;
        /// <summary>
        /// Both constructors set this to 0.0000001, which keeps the "rate &lt;= 0" guards from
        /// tripping while contributing almost nothing to the results.
        /// </summary>
        private double mNoRiskInterestRate;
        /// <summary>
        /// Day count from LastTradeDate for the given year and month. Process(nowPrice,
        /// excercisePrice), GetImpv_bi, GetImpv, the win probabilities and the length of
        /// GetForecastPrice's daily arrays all depend on it.
        /// </summary>
        private double mSpareDays;
        private double mCallTheoryPrice;
        private double mPutTheoryPrice;
        private double mCallDelta;
        private double mPutDelta;
        /// <summary>
        /// Shared by CallGamma and PutGamma, so writing either one changes both.
        /// </summary>
        private double mGamma;
        /// <summary>
        /// Shared by CallVega and PutVega in the same way as mGamma.
        /// </summary>
        private double mVega;
        private double mCallTheta;
        private double mPutTheta;
        private double mCallRho;
        private double mPutRho;
        private double mCallLambda;
        private double mPutLambda;
        private NormalStdDistribute NS = new NormalStdDistribute();

        /// <summary>
        /// Takes its volatility from HistoricalVolatility.GetTaiwanFutureHistoryVolatility instead
        /// of from the caller.
        /// </summary>
        public OptionAnalyzePoints(int year, int month)
        {
            HistoricalVolatility HistoricalVolatility = new HistoricalVolatility();
            mHistoricalVolatility = HistoricalVolatility.GetTaiwanFutureHistoryVolatility;
            mNoRiskInterestRate =0.0000001;
            SetSpareDays(year, month);
        }

        public OptionAnalyzePoints(int year, int month,double hVol)
        {
            this.mHistoricalVolatility = hVol;
            mNoRiskInterestRate = 0.0000001;
            SetSpareDays(year, month);
        }

        /// <summary>
        /// Can be called again to point an existing instance at another contract month without
        /// rebuilding it.
        /// </summary>
        public void SetSpareDays(int year, int month)
        {
           LastTradeDate LastTradeDate = new LastTradeDate();
            mSpareDays = LastTradeDate.GetTaiwanFutureSpareDays(year, month);
        }

        /// <summary>
        /// Writes all the result properties in one pass. If volatility or rate is not positive, it
        /// returns without touching any field, so earlier values stay in place. Example: mSpareDays
        /// 64 gives sysdate 0.25 and Sqrt 0.5, and volatility 0.2 gives volsqrt 0.1.
        /// </summary>
        public void Process(float nowPrice, float excercisePrice)
        {
            if (mHistoricalVolatility <= 0)
                return;

            if (mNoRiskInterestRate <= 0)
                return;

            double d1, d2, fd1, fd2, fdd1;
            double sysdate = mSpareDays / 256;
            // The rate is scaled by sysdate here and multiplied by sysdate again in d1 and in the
            // discount exponents, so the rate term enters as rate × sysdate².
            double rfrate = mNoRiskInterestRate * sysdate;
            double Sqrt = Math.Sqrt(sysdate);
            double volsqrt = mHistoricalVolatility * Sqrt;

            d1 = (Math.Log(nowPrice / excercisePrice) + rfrate * sysdate) / volsqrt + 0.5 * volsqrt;
            d2 = d1 - volsqrt;
            fd1 = NS.getNormalStdDistribute(d1);
            fd2 = NS.getNormalStdDistribute(d2);
            CallTheoryPrice = nowPrice * fd1 - excercisePrice * Math.Exp(-rfrate * sysdate) * fd2;
            // The put price comes from the call price by parity (call − spot + discounted strike),
            // not from its own distribution terms.
            PutTheoryPrice = CallTheoryPrice - nowPrice + excercisePrice * Math.Exp(-rfrate * sysdate);
            this.CallDelta = fd1;
            this.PutDelta = fd1 - 1.0;
            fdd1 = NS.getNormalStdDensity(d1);
            this.CallGamma = fdd1 / (nowPrice * volsqrt);
            this.CallVega = nowPrice * Sqrt * fdd1;

            //計算方式一
            this.CallTheta = -(nowPrice * this.mHistoricalVolatility * fdd1 / (2 * Sqrt) + excercisePrice * rfrate * Math.Exp(-rfrate * sysdate) * fd2);
            this.PutTheta = -(nowPrice * this.mHistoricalVolatility * fdd1 / (2 * Sqrt)) + excercisePrice * rfrate * Math.Exp(-rfrate * sysdate) * (1 - fd2);

            // Theta is divided by 256 and then multiplied by 100. CallThetaDisplay and
            // PutThetaDisplay divide by 100 again, so the display value is the raw theta over 256.
            this.CallTheta = this.CallTheta / 256;
            this.PutTheta = this.PutTheta / 256;
            this.CallTheta = this.CallTheta * 100;
            this.PutTheta = this.PutTheta * 100;

            this.CallRho = sysdate * excercisePrice * Math.Exp(-rfrate * sysdate) * fd2;
            this.PutRho = -sysdate * excercisePrice * Math.Exp(-rfrate * sysdate) * (1 - fd2);
            // Lambda is delta × spot / price. A price that is not positive would make the division
            // meaningless, so lambda is set to 0 instead.
            if (this.CallTheoryPrice <= 0)
                this.CallLambda = 0;
            else
                this.CallLambda = this.CallDelta * nowPrice / this.CallTheoryPrice;

            if (this.PutTheoryPrice <= 0)
                this.PutTheoryPrice = this.PutLambda = 0;
            else
                this.PutLambda = this.PutDelta * nowPrice / this.PutTheoryPrice;
        }


        /// <summary>
        /// Same computation as the two-argument Process, but the caller's days value replaces
        /// mSpareDays. The instance's stored day count is left unchanged.
        /// </summary>
        public void Process(float nowPrice, float excercisePrice, float days)
        {
            if (mHistoricalVolatility <= 0)
                return;

            if (mNoRiskInterestRate <= 0)
                return;

            double d1, d2, fd1, fd2, fdd1;
            double sysdate = days / 256;
            double rfrate = mNoRiskInterestRate * sysdate;
            double Sqrt;
            Sqrt = Math.Sqrt(sysdate);
            double volsqrt = mHistoricalVolatility * Sqrt;

            d1 = (Math.Log(nowPrice / excercisePrice) + rfrate * sysdate) / volsqrt + 0.5 * volsqrt;
            d2 = d1 - volsqrt;
            fd1 = NS.getNormalStdDistribute(d1);
            fd2 = NS.getNormalStdDistribute(d2);
            CallTheoryPrice = nowPrice * fd1 - excercisePrice * Math.Exp(-rfrate * sysdate) * fd2;
            PutTheoryPrice = CallTheoryPrice - nowPrice + excercisePrice * Math.Exp(-rfrate * sysdate);
            this.CallDelta = fd1;
            this.PutDelta = fd1 - 1.0;

            fdd1 = NS.getNormalStdDensity(d1);
            this.CallGamma = fdd1 / (nowPrice * volsqrt);
            this.CallVega = nowPrice * Sqrt * fdd1;

            //計算方一
            this.CallTheta = -(nowPrice * this.mHistoricalVolatility * fdd1 / (2 * Sqrt) + excercisePrice * rfrate * Math.Exp(-rfrate * sysdate) * fd2);
            this.PutTheta = -(nowPrice * this.mHistoricalVolatility * fdd1 / (2 * Sqrt)) + excercisePrice * rfrate * Math.Exp(-rfrate * sysdate) * (1 - fd2);

            this.CallTheta = this.CallTheta / 256;
            this.PutTheta = this.PutTheta / 256;
            this.CallTheta = this.CallTheta * 100;
            this.PutTheta = this.PutTheta * 100;

            this.CallRho = sysdate * excercisePrice * Math.Exp(-rfrate * sysdate) * fd2;
            this.PutRho = -sysdate * excercisePrice * Math.Exp(-rfrate * sysdate) * (1 - fd2);
            if (this.CallTheoryPrice <= 0)
                this.CallLambda = 0;
            else
                this.CallLambda = this.CallDelta * nowPrice / this.CallTheoryPrice;

            if (this.PutTheoryPrice <= 0)
                this.PutTheoryPrice = this.PutLambda = 0;
            else
                this.PutLambda = this.PutDelta * nowPrice / this.PutTheoryPrice;
        }

       
        /// <summary>
        /// Returns a price without writing any field. It returns 0 when volatility or rate is not
        /// positive or days is negative. A put price is again derived from the call by parity.
        /// </summary>
        public double GetTheoryPrice(float nowPrice, float excercisePrice, float days, CallOrPut cp)
        {
            if (mHistoricalVolatility <= 0)
                return 0;

            if (mNoRiskInterestRate <= 0)
                return 0;

            if (days < 0)
              return 0;

            double d1, d2, fd1, fd2;
            double sysdate = days / 256;
            double rfrate = mNoRiskInterestRate * sysdate;
           

            d1 = (Math.Log(nowPrice / excercisePrice) + rfrate * sysdate) / (mHistoricalVolatility  * Math.Sqrt(sysdate)) +
                0.5 * mHistoricalVolatility * Math.Sqrt(sysdate);         
            d2 = d1 - mHistoricalVolatility * Math.Sqrt(sysdate);
            fd1 = NS.getNormalStdDistribute(d1);
            fd2 = NS.getNormalStdDistribute(d2);
            double cp0 = nowPrice * fd1 - excercisePrice * Math.Exp(-rfrate * sysdate) * fd2;
            double pp0 = cp0 - nowPrice + excercisePrice * Math.Exp(-rfrate * sysdate);
            if (cp == CallOrPut.Call)
                return cp0;
            else
                return pp0;
        }

        /// <summary>
        /// Standalone pricer used by GetImpv_bi. Both rate and volatility come in as arguments,
        /// while the day count is supplied by the caller.
        /// </summary>
        public double blackscholes(double underly, double iv, double rfrate, double strike, CallOrPut is_call, double expdays)
        {
            double d1, d2, fd1, fd2;
            double sysdate = expdays / 256;
            double _rfrate = rfrate * sysdate;
            double volsqrt = iv * Math.Sqrt(sysdate);

            d1 = (Math.Log(underly / strike) + _rfrate * sysdate) / volsqrt + 0.5 * volsqrt;
            d2 = d1 - volsqrt;
            // volsqrt is reused here to hold the discounted strike, which both the call and the
            // parity put formulas below need.
            volsqrt = strike * Math.Exp(-_rfrate * sysdate);

            fd1 = NS.getNormalStdDistribute(d1);
            fd2 = NS.getNormalStdDistribute(d2);
            double cp0 = underly * fd1 - volsqrt * fd2;
            double pp0 = volsqrt + cp0 - underly;

            if (is_call == CallOrPut.Call)
                return cp0;
            else
                return pp0;
        }

        /// <summary>
        /// Finds implied volatility by stepping. It starts at 0.5 with step 0.25, and each time the
        /// model price crosses the quoted price the step halves and reverses. Example: if the first
        /// price is above the quote, the step becomes −0.125 and vol moves to 0.375.
        /// </summary>
        public double GetImpv_bi(double underly, double strike, double optprice, CallOrPut is_call)
        {
            if (underly <= 0.0 || optprice <= 0.0 || strike <= 0.0)
            {
                return 0.0;
            }
            // Returns 0 when an in-the-money premium does not exceed intrinsic value. Example: a
            // call with underly 100, strike 90 and optprice 10 gives 0.
            if (is_call == CallOrPut.Call && strike < underly && optprice <= underly - strike || is_call != CallOrPut.Call && strike > underly && optprice <= strike - underly)
            {
                return 0.0;
            }
            double vol = 0.5;
            double step = 0.25;
            double price;
            while (true)
            {
                price = this.blackscholes(underly, vol, this.mNoRiskInterestRate, strike, is_call, this.mSpareDays);
                if (price > optprice && step > 0.0 || price < optprice && step < 0.0)
                {
                    step = -step * 0.5;
                }
                // Shrinks a negative step until it is smaller in size than vol, so vol cannot go
                // to zero or below.
                while (-step >= vol)
                {
                    step *= 0.5;
                }
                // A vol outside 1E-10 to 100000 counts as no solution and returns 0.
                if (vol < 1E-10 || vol > 100000)
                {
                    vol = 0.0;
                    break;
                }
                vol += step;
                // The step is added before this tolerance check, so the returned vol includes the
                // step taken after the matching price.
                if (Math.Abs(price - optprice) < 1E-07)
                    break;
            }
            return vol;
        }

        /// <summary>
        /// Finds implied volatility with Newton steps: IV ← IV − Diff / slope, starting at 0.5. It
        /// stops once |Diff| is within 1E-7 or after 20 iterations.
        /// </summary>
        public double GetImpv(float nowPrice, float excercisePrice, float OptionMoney, CallOrPut cp)
        {
            double IV = 0.5;
            double nextIV = 0;
            double d1, d2;
            double accuracy = 0.0000001;
            double sysdate = mSpareDays / 256;
            double rfrate = this.mNoRiskInterestRate * sysdate;
            double sqrtsysdate = Math.Sqrt(sysdate);
            double Diff = 1.0;
            double slope = 0.0;
            int iteration = 0;
            double factor,callPrice,putPrice;

            while (Math.Abs(Diff) > accuracy && iteration < 20)
            {
                factor = IV * sqrtsysdate;
                d1 = (Math.Log(nowPrice / excercisePrice) + rfrate * sysdate) / factor + 0.5 * factor;
                d2 = d1 - factor;
                factor = excercisePrice * Math.Exp(-rfrate * sysdate);
                callPrice = nowPrice * NS.getNormalStdDistribute(d1) - factor * NS.getNormalStdDistribute(d2);
                putPrice = callPrice - nowPrice + factor;
                if (cp == CallOrPut.Call)
                    Diff = callPrice - OptionMoney;
                else
                    Diff = putPrice - OptionMoney;
                if (Diff <= accuracy && iteration >= 20)
                    break;
                // dd1 and dd2 are the derivatives of d1 and d2 with respect to IV. Combined with
                // the density terms, they give slope, the derivative of the model price with
                // respect to IV.
                double dd1 = sqrtsysdate - (Math.Log(nowPrice / excercisePrice) + (rfrate + Math.Pow(IV, 2) / 2.0) * sysdate) / (Math.Pow(IV, 2) * sqrtsysdate);
                double dd2 = dd1 - sqrtsysdate;
                slope = nowPrice * NS.getNormalStdDensity(d1) * dd1 - factor * NS.getNormalStdDensity(d2) * dd2;
                // A zero slope would make the Newton division undefined, and a negative next IV
                // has no meaning, so both cases give 0.
                if (slope == 0.0)
                {
                    IV = 0.0;
                    break;
                }
                nextIV = IV - Diff / slope;
                if (nextIV < 0)
                {
                    IV = 0.0;
                    break;
                }
                IV = nextIV;
                iteration++;
            }
            // Any result above 10 is treated as failed and returned as 0.
            if (IV > 10)
            {
                return 0;
            }
            else
            {
                return IV;
            }
        }

        /// <summary>
        /// Applies NS to the d1-style expression with breakeven in the strike position. It returns
        /// 0 for a spot or breakeven that is not positive.
        /// </summary>
        public double GetCallWinProbability(float nowPrice, float breakeven)
        {
            if (nowPrice <= 0)
                return 0;

            if (breakeven <= 0)
                return 0;

            double d2;
            double sysdate = mSpareDays / 256;
            double rfrate = mNoRiskInterestRate * sysdate;
            double Sqrt = Math.Sqrt(sysdate);


            d2 = (Math.Log(nowPrice / breakeven) + rfrate * sysdate) / (mHistoricalVolatility * Sqrt) + 0.5 * mHistoricalVolatility * Sqrt;
            return NS.getNormalStdDistribute(d2);
        }

        public double GetPutWinProbability(float nowPrice, float breakeven)
        {
            if (nowPrice <= 0)
                return 0;

            if (breakeven <= 0)
                return 0;

            double fd2, d2;
            double sysdate = mSpareDays / 256;
            double rfrate = mNoRiskInterestRate * sysdate;
            double Sqrt = Math.Sqrt(sysdate);

            d2 = (Math.Log(nowPrice / breakeven) + rfrate * sysdate) / (mHistoricalVolatility * Sqrt) + 0.5 * mHistoricalVolatility * Sqrt;
            fd2 = NS.getNormalStdDistribute(d2);
            // |fd2 − 1| is the complement of the call-side figure. Example: 0.7 from NS gives 0.3.
            return Math.Abs(fd2 - 1);
        }

        /// <summary>
        /// Estimates the premium after days of decay if the underlying moves from SpotPrice to
        /// ForecastPrice. First the current premium is shifted by delta, gamma and vega; then the
        /// gap down to intrinsic value is spread over the remaining days. The greek properties must
        /// already hold values from Process.
        /// </summary>
        public double GetForecastPrice(float SpotPrice, float  ForecastPrice, float excercisePrice, float OptionMoney, float DiffVolatility, float days, CallOrPut cp)
        {
            //預測價
            //成交價
            //到期日

            if (mHistoricalVolatility <= 0)
                return 0;

            if (mNoRiskInterestRate <= 0)
                return 0;

            if (days < 0)
                return 0;

            double d1, d2, fd1, fd2, fdd1;  
            double sysdate;
            double rfrate;
            double Sqrt;
            double[] ThetaDay;
            double theta = 0,addgamma=0;
            double thetaSum = 0;
            double tgv=0;
            double tgv2=0;
            double tgp2=0;
            double tgp;
            

             // tgv is the assumed price move. It feeds the delta and gamma adjustment below.
             tgv=ForecastPrice -SpotPrice;

            // Here theta holds the intrinsic value at the forecast price. The gamma term is added
            // when the forecast is in the money and subtracted otherwise.
            if (cp == CallOrPut.Call)
            {
                if (ForecastPrice > excercisePrice)
                {
                     theta = ForecastPrice - excercisePrice;
                    addgamma=(tgv * CallDelta + CallDelta * CallGamma * tgv * tgv);
                }
                else
                {
                     theta = 0;
                    addgamma=(tgv * CallDelta - CallDelta * CallGamma * tgv * tgv);
                }
              
            }
            else
            {
                if (ForecastPrice < excercisePrice)
                {
                     theta = excercisePrice - ForecastPrice;
                    addgamma=(tgv * PutDelta + PutDelta * PutGamma * tgv * tgv);
                }
                else
                {
                     theta = 0;
                    addgamma=(tgv * PutDelta - PutDelta * PutGamma * tgv * tgv);
                }

            }
    

            // Adds the volatility shift × CallVega to the adjusted premium; the 100f and 100.0
            // cancel. CallVega is used for puts as well, and the premium is floored at the same
            // small value.
            if(OptionMoney + addgamma>0.10000000149011612)
            tgp2=OptionMoney + addgamma + DiffVolatility * 100f * CallVega / 100.0;
            else
            tgp2=0.10000000149011612;

            // Fewer than one whole day, after truncation, returns 0.
            if (!((int)days > 0))
               return 0;

            // One entry per remaining day. Entry i is the theta at the forecast price with
            // (mSpareDays − i)/256 left. If mSpareDays is below 1, the arrays are empty and the
            // method ends up returning 0.
            ThetaDay = new double[(int)mSpareDays];
            for (int i = 0; i < ThetaDay.Length; i++)
            {
                 sysdate = (mSpareDays - i) / 256;
                 rfrate = mNoRiskInterestRate * sysdate;
                 Sqrt = Math.Sqrt(sysdate);
                d1 = (Math.Log(ForecastPrice / excercisePrice) + rfrate * sysdate) / (mHistoricalVolatility * Sqrt) +
                    0.5 * mHistoricalVolatility * Sqrt;
                d2 = d1 - mHistoricalVolatility * Sqrt;
                fd1 = NS.getNormalStdDistribute(d1);
                fd2 = NS.getNormalStdDistribute(d2);
                tgv2 = ForecastPrice * fd1 - excercisePrice * Math.Exp(-rfrate * sysdate) * fd2;
                 tgp= tgv2- ForecastPrice + excercisePrice * Math.Exp(-rfrate * sysdate);                       
               fdd1 = 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-0.5 * d1 * d1);
                if (cp == CallOrPut.Call)
                {
                    ThetaDay[i] =  -(ForecastPrice * this.mHistoricalVolatility * fdd1 / (2 * Sqrt) 
                                + excercisePrice * rfrate * Math.Exp(-rfrate * sysdate) * fd2)/100;
                }
                else
                {
                    ThetaDay[i] =  -(ForecastPrice * this.mHistoricalVolatility * fdd1 / (2 * Sqrt)) + excercisePrice * rfrate * Math.Exp(-rfrate * sysdate) * (1 - fd2)/100;
                }
                thetaSum += ThetaDay[i];
            }

            double[] ThetaDay2 = new double[(int)mSpareDays];
            double[] Premium = new double[(int)mSpareDays];
            double CP = tgp2;

            for (int j = 0; j < ThetaDay2.Length; j++)
            {

                // Each day removes a share of (tgp2 − intrinsic) in proportion to its theta, and
                // the premium is floored at 0.1 each day. Example: three equal thetas, tgp2 50 and
                // intrinsic 20 give premiums 40, 30 and 20, and days 2 returns 30.
                ThetaDay2[j] =ThetaDay[j] / thetaSum  * (tgp2 - theta);
                if (CP - ThetaDay2[j] > 0.1)
                {
                    Premium[j] = CP - ThetaDay2[j];
                    CP = Premium[j];
                }
                else
                {
                    Premium[j] = 0.1;
                    CP = Premium[j];
                }
            }
            // days is 1-based: days 1 reads the first entry, and days beyond the array length
            // return 0.
            if (days > 0 && days <= Premium.Length)
                return Premium[(int)days - 1];
            else
                return 0;
        }

        public double CallTheoryPrice { get { return mCallTheoryPrice; } set { mCallTheoryPrice = value; } }
        public double PutTheoryPrice { get { return mPutTheoryPrice; } set { mPutTheoryPrice = value; } }
        public double CallDelta { get { return mCallDelta; } set { mCallDelta = value; } }
        public double PutDelta { get { return mPutDelta; } set { mPutDelta = value; } }
        public double CallGamma { get { return mGamma; } set { mGamma = value; } }
        public double PutGamma { get { return mGamma; } set { mGamma = value; } }
        /// <summary>
        /// Scaled by 1000 for display only. The raw gamma is what GetForecastPrice uses.
        /// </summary>
        public double GammaDisplay { get { return mGamma * 1000; } }
        public double CallVega { get { return mVega; } set { mVega = value; } }
        public double PutVega { get { return mVega; } set { mVega = value; } }
        public double VegaDisplay { get { return mVega / 100; } }
        public double CallTheta { get { return mCallTheta; } set { mCallTheta = value; } }

        public double CallThetaDisplay { get { return mCallTheta / 100; } }

        public double PutTheta { get { return mPutTheta; } set { mPutTheta = value; } }
        public double PutThetaDisplay { get { return mPutTheta / 100; } }

        public double CallRho { get { return mCallRho; } set { mCallRho = value; } }
        public double CallRhoDisplay { get { return mCallRho / 100; } }

        public double PutRho { get { return mPutRho; } set { mPutRho = value; } }
        public double PutRhoDisplay { get { return mPutRho / 100; } }

        public double CallLambda { get { return mCallLambda; } set { mCallLambda = value; } }
        /// <summary>
        /// Always returns the magnitude, so the negative put lambda from Process is shown as
        /// positive. The setter stores the sign unchanged.
        /// </summary>
        public double PutLambda { get { return Math.Abs(mPutLambda); } set { mPutLambda = value; } }
    }

   
}
