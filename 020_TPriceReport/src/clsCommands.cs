namespace TPriceReport
{
    /// <summary>
    /// Command holder of clsFunctions; clsFunctions only creates it.
    /// </summary>
    class clsCommands
    {
    }
}
