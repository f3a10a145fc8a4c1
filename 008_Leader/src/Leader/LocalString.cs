/*
 * Keeps a process-wide table of strings loaded from a compiled .resources file and looks them up
 * by key.
 */
namespace Leader
{
    using Normal.Design;
    using Normal.Logs;
    using System;
    using System.Collections;
    using System.Drawing.Imaging;
    using System.Reflection;
    using System.Resources;
    using System.Timers;
    using System.Windows.Forms;

    public class LocalString
    {
        public static Hashtable Items = new Hashtable(0x3e8);

        public LocalString()
        {
        }

        public static void ReadRobotString(string location)
        {
            try
            {
                // Old entries are dropped first, so a failed read leaves only the entries read
                // before the error, and the error is logged.
                Items.Clear();
                ResourceReader reader = new ResourceReader(location);
                IDictionaryEnumerator enumerator = reader.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Items.Add(enumerator.Key.ToString(), enumerator.Value.ToString());
                }
            }
            catch (Exception exception)
            {
                EventLogs.obtainEventLogs().WriteLog("讀入資源檔:" + exception.Message, EventLogs.LogType.Error, new AssemblyName { Name = "Leader" }.Name);
            }
        }

        public static string GetString(string key)
        {
            if (Items.ContainsKey(key))
            {
                return Items[key].ToString();
            }
            // A missing key returns the key itself, so callers still get text before
            // ReadRobotString has run.
            return key;
        }
    }
}
