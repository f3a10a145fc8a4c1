/*
 * Builds a map from future name to index code, reading TaiwanFutureList.xml on a background thread
 * that the constructor starts. Contains looks a name up in that map. Until loading finishes, or if
 * the file fails to load, lookups return null, because the map is empty.
 */
using System;
using System.Data;
using System.Collections;
using System.Threading;
using Jalnotec.Common;

namespace Robot
{
    public class IndexCode
    {
        private Hashtable mTable = new Hashtable(30);
        public IndexCode()
        {
            Thread thread_init = new Thread(new ThreadStart(LoadInfomation));
            thread_init.Start();
        }

        private void LoadInfomation()
        {
            try
            {
                DataSet ds = new DataSet();
                ds.ReadXml("TaiwanFutureList.xml", XmlReadMode.Auto);
                if (ds.Tables.Count > 0)
                {
                    // Rows whose IndexCode is empty are left out.
                    DataRow[] drs = ds.Tables[0].Select("IndexCode <> ''");
                    foreach (DataRow dr in drs)
                    {
                        try
                        {
                            // A repeated FutureName makes Hashtable.Add throw. The throw is
                            // swallowed, so the first code for that name is kept.
                            mTable.Add(dr["FutureName"].ToString(), dr["IndexCode"].ToString());
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("初始化IndexCode視窗時，" + ex.Message);
            }
        }

        /// <summary>
        /// 查表商品名稱
        /// </summary>
        public string Contains(string Name)
        {
            if (mTable.Contains(Name))
            {
                return mTable[Name].ToString();
            }
            // A name that is not in the map returns null rather than throwing.
            return null;
        }
    }
}
