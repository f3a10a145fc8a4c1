/*
 * Keeps a fixed set of product codes in a table so that a code can be quickly checked for
 * membership. The constructor fills the table, and lookups afterwards return the code itself or an
 * empty string.
 */
using System.Collections; 
using System.Windows.Forms; 

namespace Jalnotec.Order
{
	/// <summary>
	/// SpeedyOrder 的摘要描述。
	/// </summary>
	public class SpeedyOrder
	{
        private System.Collections.Hashtable SpeedyOrderHT = new System.Collections.Hashtable();

		public SpeedyOrder()//將速下單商品代號定義進HashTable，以便加快檢查速度。
		{
            SpeedyOrderHT.Add("FITX","FITX");
			SpeedyOrderHT.Add("FIMTX","FIMTX");
			SpeedyOrderHT.Add("FITE","FITE");
			SpeedyOrderHT.Add("FITF","FITF");
			SpeedyOrderHT.Add("FIXI","FIXI"); 
			SpeedyOrderHT.Add("FIGT","FIGT"); 
			SpeedyOrderHT.Add("FIT5","FIT5"); 
			SpeedyOrderHT.Add("FITG","FITG"); 
			SpeedyOrderHT.Add("FIGD","FIGD");
			SpeedyOrderHT.Add("FIGB","FIGB");
			SpeedyOrderHT.Add("FICP","FICP"); 
			SpeedyOrderHT.Add("FIMS","FIMS");
        }
        /// <summary>
        /// A key that is present returns the same string, because keys and values are equal. A
        /// missing key returns "", and matching is case-sensitive, so "fitx" gives "". A null key
        /// makes the Hashtable indexer throw ArgumentNullException.
        /// </summary>
        public string GetOrderValuesByKey(string Key)//利用Key值撈商品代號
        {
            lock (SpeedyOrderHT)
            {
                if (SpeedyOrderHT[Key] != null)
                    return (string)SpeedyOrderHT[Key];
                else
                    return "";
            }
        }
	}
}
