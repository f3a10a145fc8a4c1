using System;
using System.Net;
namespace DALREBEX.ETCLibrary
{
    /// <summary>
    /// 網路相關Function
    /// </summary>
    class NetWork
    {
        /// <summary>
        /// 透過URL字串查詢在DNS上對應的IP資訊
        /// </summary>
        /// <param name="url">欲查詢之IP資訊</param>
        /// <returns>回傳查詢的IP資訊</returns>
        public static IPHostEntry GetIPByDomain(string url)
        {
            //判斷url是否為null或是""
            if (url == null || url.Trim() == string.Empty)
            {
                // A null, empty or whitespace-only name returns null without a DNS lookup, so
                // callers must check for null before using the result.
                return null;
            }
            try
            {
                //取得IPHostEntry 表示對此主機名稱的特定 IP 的Internet 主機的位址資訊
                IPHostEntry hostAddressList = Dns.GetHostEntry(url);
                // Dns.GetHostEntry can also take an IP address string, so an address may be passed
                // in place of a host name.
                return hostAddressList;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        } // end of GetIPByDomain function

        /// <summary>
        /// 透過URL字串查詢在DNS上對應的IP資訊
        /// </summary>
        /// <param name="url">欲查詢之IP資訊</param>
        /// <param name="index">IP位址列表陣列中的IP位址</param>
        /// <returns>回傳查詢的IP位址</returns>
        public static IPAddress GetIPByDomain(string url, short index)
        {
            //判斷url是否為null或是""
            if (url == null || url.Trim() == string.Empty)
            {
                return null;
            }


            //當IP陣列索引小於0時則令為0
            if (index < 0)
            {
                // A negative index is clamped to 0, so the first address is returned rather than
                // an out-of-range error.
                index = 0;
            }

            try
            {
                //取得IPHostEntry 表示對此主機名稱的特定 IP 的Internet 主機的位址資訊
                IPHostEntry hostAddressList = Dns.GetHostEntry(url);
                //判斷IPHostEntry之IP位址列表長度是否大於0與陣列中的索引是否比IP位址列表長度小
                if (hostAddressList.AddressList.Length > 0 &&
                    index < hostAddressList.AddressList.Length)
                {
                    // The bounds check above keeps GetValue from throwing. An index past the end
                    // of the list falls through to the null return below.
                    return hostAddressList.AddressList.GetValue(index) as IPAddress;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        } // end of GetIPByDomain function
    } // end of NetWork class
} // end of DALREBEX.ETCLibrary
