namespace WaveControl
{
    internal enum StockStyle
    {
        Stock,          //台股
        TaiwanFuture,   //台指期
        WorldFuture,    //國際期貨
        WorldOption,    //國際選擇權
        /// <summary>
        /// Fallback when the instrument kind cannot be determined.
        /// </summary>
        None            //不確定
    }
}
