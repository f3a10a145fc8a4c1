/*
 * Reads and writes typed settings in one INI file through the Windows kernel32 private-profile
 * functions, addressed by section and key. The path is fixed at construction and passed to every
 * native call. Integers and booleans are stored as text, booleans as "1" or "0", and each read
 * falls back to the caller's default when the key is absent.
 */
namespace Wealth.Files {
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    public class INIFile {
        protected string m_FileName;
        [DllImport("kernel32", EntryPoint="WritePrivateProfileString")]
        static extern long WritePrivateProfileString(  string section,   string key,   string val,  string filePath);
        [DllImport("kernel32", EntryPoint="GetPrivateProfileString")]
        static extern int GetPrivateProfileString(
            string section,
            string key,
            string def,
            StringBuilder retVal,
            int size,
            string filePath);

        public string FileName => m_FileName;

        public INIFile(string fileName) {
            this.m_FileName = fileName;
        }

        public string ReadString(
                string section,
                string key,
                string def) {

            // The native call fills at most the builder's capacity, so stored values longer than
            // the buffer come back cut off.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString( section,   key,   def.ToString(),   temp,
                temp.Capacity, m_FileName);
            return temp.ToString();
        }

        public int ReadInteger(
                string section,
                string key,
                int def) {
            string temp = ReadString( section, key, def.ToString());
            try {
                // Text that is not a valid Int32, such as "abc" or "99999999999", makes the
                // conversion throw, and the default is returned instead.
                return Convert.ToInt32(temp);
            } catch (Exception) {
                return def;
            }
        }

        public bool ReadBoolean(
                string section,
                string key,
                bool def) {
            string temp = ReadString( section, key, def ? "1" : "0");
            // Only the exact text "1" reads as true, so a stored "true" or "yes" gives false.
            return temp.Equals("1");
        }

        public void WriteString(
                string section,
                string key,
                string val) {
            WritePrivateProfileString( section, key, val,   m_FileName);
        }

        public void WriteInteger(
                string section,
                string key,
                int val) {
            WriteString(  section, key, val.ToString());
        }

        public void WriteBoolean(
            string section,
            string key,
            bool val) {
            WriteString(  section, key,   val ? "1" : "0");
        }
    }


}
