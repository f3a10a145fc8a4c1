/*
 * Appends timestamped lines tagged by level to a daily text file under the application's logs
 * directory, through one shared instance. The public WriteLog overloads build the file name from
 * the day of the month and put a level label, and optionally an assembly name, before the message.
 * They then pass it to the private WriteLog, which caps the size, creates missing folders and
 * appends the line. The name uses only the day, so the same file is reused on that day of every
 * month, and the size cap keeps it from growing without bound.
 */
namespace Normal.Logs
{
    using Normal.Environment;
    using System;
    using System.Diagnostics;
    using System.IO;

    public class EventLogs
    {
        private AppInformation appinformation;
        private static EventLogs eventlogs = new EventLogs();
        private LogType logtype;
        /// <summary>
        /// 1,048,576 bytes (1 MiB). A file larger than this is deleted before the next append,
        /// which then starts it afresh.
        /// </summary>
        private static int mFileSize = 0x100000;

        private EventLogs()
        {
            this.appinformation = AppInformation.obtainAppInformation();
        }

        ~EventLogs()
        {
            try
            {
            }
            catch (Exception exception)
            {
                this.WriteLog(exception.ToString(), LogType.Error);
            }
        }

        /// <summary>
        /// Returns the instance created at type load, and makes a new one only if the field is
        /// null.
        /// </summary>
        public static EventLogs obtainEventLogs()
        {
            if (eventlogs == null)
            {
                eventlogs = new EventLogs();
            }
            return eventlogs;
        }

        public void WriteLog(string str)
        {
            this.appinformation = AppInformation.obtainAppInformation();
            string fileName = "";
            // Day 5 gives "05.txt", so the path becomes LogsDirectory\05.txt.
            fileName = this.appinformation.LogsDirectory + "\\" + DateTime.Now.Day.ToString().PadLeft(2, '0') + ".txt";
            this.WriteLog(str, fileName);
        }

        public void WriteLog(string str, LogType type)
        {
            this.appinformation = AppInformation.obtainAppInformation();
            string fileName = "";
            fileName = this.appinformation.LogsDirectory + "\\" + DateTime.Now.Day.ToString().PadLeft(2, '0') + ".txt";
            // Each LogType puts its own label and " | " before the message. A value outside the
            // enum leaves the message without a label, as the switch has no default.
            switch (type)
            {
                case LogType.Error:
                    str = "錯誤 | " + str;
                    break;

                case LogType.Develop:
                    str = "開發 | " + str;
                    break;

                case LogType.Security:
                    str = "安全 | " + str;
                    break;

                case LogType.Normal:
                    str = "紀錄 | " + str;
                    break;

                case LogType.Warning:
                    str = "警告 | " + str;
                    break;
            }
            this.WriteLog(str, fileName);
        }

        public void WriteLog(string str, LogType type, string assemblyname)
        {
            this.appinformation = AppInformation.obtainAppInformation();
            string fileName = "";
            fileName = this.appinformation.LogsDirectory + "\\" + DateTime.Now.Day.ToString().PadLeft(2, '0') + ".txt";
            switch (type)
            {
                case LogType.Error:
                    // Same labels as the two-argument overload, with the assembly name in brackets
                    // between the label and the message.
                    str = "錯誤 | [" + assemblyname + "] : " + str;
                    break;

                case LogType.Develop:
                    str = "開發 | [" + assemblyname + "] : " + str;
                    break;

                case LogType.Security:
                    str = "安全 | [" + assemblyname + "] : " + str;
                    break;

                case LogType.Normal:
                    str = "紀錄 | [" + assemblyname + "] : " + str;
                    break;

                case LogType.Warning:
                    str = "警告 | [" + assemblyname + "] : " + str;
                    break;
            }
            this.WriteLog(str, fileName);
        }

        private void WriteLog(string str, string fileName)
        {
            try
            {
                // For an existing file only the size check runs. For a missing file the parent
                // folders are created first, because AppendText creates the file but not its
                // directories.
                if (File.Exists(fileName))
                {
                    FileInfo info = new FileInfo(fileName);
                    if (info.Length > mFileSize)
                    {
                        File.Delete(fileName);
                    }
                }
                else
                {
                    string path = "";
                    // Example: "C:\App\Logs\05.txt" splits into C:, App, Logs and 05.txt. The loop
                    // keeps C:, creates C:\App and C:\App\Logs if absent, and stops before the
                    // file name.
                    string[] parts = fileName.Split(new char[] { '\\' });
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (i == 0)
                        {
                            path = parts[i];
                        }
                        else
                        {
                            if (i == (parts.Length - 1))
                            {
                                break;
                            }
                            path = path + @"\" + parts[i];
                            DirectoryInfo info2 = new DirectoryInfo(path);
                            if (!info2.Exists)
                            {
                                info2.Create();
                            }
                        }
                    }
                }
                using (TextWriter writer = File.AppendText(fileName))
                {
                    lock (writer)
                    {
                        // An empty message writes a bare blank line with no timestamp. Any other
                        // message gets the current date-time and " | " in front.
                        if (str == "")
                        {
                            str = "\r\n";
                        }
                        else
                        {
                            str = DateTime.Now.ToString() + " | " + str;
                        }
                        writer.WriteLine(str);
                        writer.Flush();
                        writer.Close();
                    }
                }
            }
            catch (UnauthorizedAccessException exception)
            {
                // A read-only log file has that attribute cleared so that a later write can
                // succeed. The current message is not retried.
                FileInfo info3 = new FileInfo(fileName);
                if ((info3.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    info3.Attributes = FileAttributes.Normal;
                }
                Debug.WriteLine(exception.Message);
            }
            catch (Exception exception2)
            {
                // Any other failure is only written to the console and is not rethrown.
                Console.WriteLine(exception2.Message);
            }
        }

        /// <summary>
        /// Selects the label that the public overloads put before each message.
        /// </summary>
        public enum LogType
        {
            Error,
            Develop,
            Security,
            Normal,
            Warning
        }
    }
}
