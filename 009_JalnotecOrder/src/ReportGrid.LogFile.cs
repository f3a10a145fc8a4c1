/*
 * Appends one timestamped line per call to a per-day log file under the relative log folder, and
 * shows any failure in a message box instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Jalnotec.Order
{
    public partial class ReportGrid : System.Windows.Forms.UserControl
    {
        private void WriteLogFile(string input)
        {
            try
            {

                FileStream fs = new FileStream(".\\log\\log" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite);
                StreamWriter loger = new StreamWriter(fs);
                // OpenOrCreate keeps existing content, so seeking to the end makes the write
                // append rather than overwrite from the start.
                loger.BaseStream.Seek(0, SeekOrigin.End);
                string StrFtemp = "";
                StrFtemp = System.DateTime.Now.Millisecond.ToString();
                // Pads milliseconds to three digits, e.g. 7 becomes "007" and 45 becomes "045".
                if (StrFtemp.Length == 1) {
                    StrFtemp = "00" + StrFtemp;
                } else if(StrFtemp.Length == 2) {
                    StrFtemp = "0" + StrFtemp;
                }

                loger.WriteLine("{0} {1}", System.DateTime.Now.ToString("HH:mm:ss") + "." +StrFtemp, input);
                loger.Flush();
                loger.Close();

            }
            catch (Exception myEx)
            {
                MessageBox.Show(myEx.Message);
            }
        }
    }
}
