using System.Net.Sockets;

namespace DALREBEX.ETCLibrary 
{
    #region 列舉NTP資料型態
    /// <summary>
    /// 列舉NTP的Mode欄位
    /// </summary>
    public enum _Mode : int
    {
        /// <summary>
        /// 這個值大多為套件的發送者
        /// </summary>
        SymmetricActive = 0,
        /// <summary>
        /// 這個值大多為套件的接收者
        /// </summary>
        SymmetricPassive = 1,
        /// <summary>
        /// 這個值大多為套件的發送者
        /// </summary>
        Client = 2,
        /// <summary>
        /// 這個值大多為套件的接收者
        /// </summary>
        Server = 3,
        /// <summary>
        /// 這個值大多為套件的發送者
        /// </summary>
        Broadcast = 4,
        /// <summary>
        /// 不明
        /// </summary>
        Unknown = 5
    }
    /// <summary>
    /// 列舉NTP的Stratum欄位
    /// </summary>
    public enum _Stratum : int
    {
        /// <summary>
        /// 未指定
        /// </summary>
        Unspecified = 0,
        /// <summary>
        /// 主要參考聽，(e.g., 無線電鐘)
        /// </summary>
        PrimaryReference = 1,
        /// <summary>
        /// 副要參考源，(e.g., NTP Server)
        /// </summary>
        SecondaryReference = 2,
        /// <summary>
        /// Reserved
        /// </summary>
        Reserved = 3
    }
    /// <summary>
    /// 列舉NTP的Leap Indicator欄位
    /// </summary>
    public enum _LeapIndicator : int
    {
        /// <summary>
        /// 無警告
        /// </summary>
        NoWarning = 0,
        /// <summary>
        /// 有最後一分鐘 61秒
        /// </summary>
        LastMinute61 = 1,
        /// <summary>
        /// 有最後一分鐘 59秒
        /// </summary>
        LastMinute59 = 2,
        /// <summary>
        /// 警示中
        /// </summary>
        Alarm = 3
    }
    #endregion
}
