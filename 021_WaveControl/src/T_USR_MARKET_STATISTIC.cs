/// <summary>
/// Holds ten public integer fields as plain mutable data, with one method that resets them all.
/// </summary>
public class T_USR_MARKET_STATISTIC
{
    public int nTime;
    public int nPar;
    public int nUp;
    public int nDown;
    public int nUpBound;
    public int nDownBound;
    public int nBuy;
    public int nSell;
    public int nInner;
    public int nOuter;

    /// <summary>
    /// Sets all ten fields to zero, so the same instance can be reused.
    /// </summary>
    public void ClearData()
    {
        nTime = 0;
        nPar = 0;
        nUp = 0;
        nDown = 0;
        nUpBound = 0;
        nDownBound = 0;
        nBuy = 0;
        nSell = 0;
        nInner = 0;
        nOuter = 0;
    }
}
