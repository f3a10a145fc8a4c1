/*
 * Keeps a process-wide string table loaded from a .resources file and looks up text by key.
 * ReadRobotString clears Items and then adds each resource's key and value as strings. GetString
 * returns the stored value, or the key itself when the key is not present.
 */
using System;
using System.Collections;
using System.Resources;

namespace Jalnotec.Common
{
	/// <summary>
	/// 多國語系處理
	/// </summary>
	public class LocalString
	{
		/// <summary>
		/// 暫存區
		/// </summary>
		public static Hashtable Items = new Hashtable(1000);


		/// <summary>
		/// constuctor
		/// </summary>
		public LocalString()
		{
		}

		/// <summary>
		/// 讀入機器人的語系檔
		/// </summary>
		/// <param name="location"></param>
		public static void ReadRobotString(string location)
		{
			try
			{
                // Because the table is cleared first, a failed load leaves it empty or partly
                // filled, and GetString then falls back to returning keys.
                Items.Clear();
                ResourceReader rsr = new ResourceReader(location);

                System.Collections.IDictionaryEnumerator rse = rsr.GetEnumerator();
				
                while (rse.MoveNext())
                {
                    // Values are stored through ToString, so a non-string resource keeps only its
                    // text form.
                    Items.Add(rse.Key.ToString(), rse.Value.ToString());
                }
			}
			catch (System.Exception exc)
			{
				EventLogs.WriteErrorLog("讀入資源檔:" + exc.Message);
			}
		}

		/// <summary>
		/// 取得資源檔描述
		/// </summary>
		/// <param name="key">關鍵字</param>
		/// <returns>描述</returns>
		public static string GetString(string key)
		{
			if(Items.ContainsKey(key))
			{
				return Items[key].ToString();
			}
			else //若沒有此資源, 回傳關鍵字本身
			{
				return key;
			}
		}
	}
}
