namespace DALREBEX.FUNCTION
{
    /// <summary>
    /// The DALREBEX.FUNCTION helpers under the name BestFive uses (it calls the 3-argument FITtick
    /// for the price box step).
    /// </summary>
    internal class clsFunctions_BestFive : clsFunctions
    {
    }
}
