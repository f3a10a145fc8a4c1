/*
 * Holds one shared instance that can pack a list of error events into a flat byte buffer of
 * fixed-size records. Packing failures are reported to both the console and the event log. The
 * constructor ties the instance to the shared EventLogs and AppInformation objects.
 */
namespace Trace
{
    using Normal.Design;
    using Normal.Environment;
    using Normal.Logs;
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Text;

    public class ErrorReport
    {
        private AppInformation appinformation;
        private AssemblyName assemblyname = new AssemblyName();
        private static ErrorReport errorreport = new ErrorReport();
        private ArrayList list_errorevent = new ArrayList(20);
        private EventLogs logs;

        private ErrorReport()
        {
            this.logs = EventLogs.obtainEventLogs();
            this.appinformation = AppInformation.obtainAppInformation();
            // Console and log output from this class is tagged with the name "Normal".
            this.assemblyname.Name = "Normal";
        }

        private void EncodePacket(ArrayList errorlist)
        {
            // Each record takes 130 bytes: 20 for the date, 100 for the message and 10 for the log
            // type. Three events, for example, need 390 bytes.
            byte[] destinationArray = new byte[errorlist.Count * 130];
            int destinationIndex = 0;
            try
            {
                foreach (ErrorEventArgs args in errorlist)
                {
                    byte[] bytes = new byte[20];
                    // UTF-16 uses two bytes per character, so the date keeps at most 10
                    // characters. A shorter text leaves zeros in the rest of its slot, because a
                    // new array starts zeroed.
                    bytes = Encoding.Unicode.GetBytes(args.HappenedTime.ToShortDateString());
                    Array.Copy(bytes, 0, destinationArray, destinationIndex, Math.Min(bytes.Length, 20));
                    destinationIndex += 20;
                    byte[] buffer2 = new byte[100];
                    buffer2 = Encoding.Unicode.GetBytes(args.Message);
                    // A message over 50 characters exceeds its 100-byte slot and is cut to fit.
                    Array.Copy(buffer2, 0, destinationArray, destinationIndex, Math.Min(buffer2.Length, 100));
                    destinationIndex += 100;
                    byte[] buffer = new byte[10];
                    // A type name of five characters, such as "Error", fills the 10-byte slot
                    // exactly. A longer one such as "Warning" keeps only "Warni".
                    buffer = Encoding.Unicode.GetBytes(args.LogType.ToString());
                    Array.Copy(buffer, 0, destinationArray, destinationIndex, Math.Min(buffer.Length, 10));
                    destinationIndex += 10;
                }
            }
            catch (IndexOutOfRangeException exception)
            {
                // Besides the console, the same exception text goes to the daily log file with the
                // Error label.
                ConsoleMessage.OutputErrorToConsole(exception.ToString(), this.assemblyname);
                this.logs.WriteLog(exception.ToString(), EventLogs.LogType.Error, this.assemblyname.Name);
            }
        }

        public static ErrorReport obtainErrorReport()
        {
            if (errorreport == null)
            {
                errorreport = new ErrorReport();
            }
            return errorreport;
        }
    }
}
