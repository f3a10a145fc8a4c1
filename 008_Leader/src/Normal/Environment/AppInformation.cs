/*
 * Holds process-wide settings in a single shared instance. The constructor reads the Debug,
 * Develop and Report flags from appSettings and creates Data and Logs folders under the current
 * working directory. obtainAppInformation hands out that one instance. The directory getters
 * rebuild their paths from the working directory on every read and create the folder if it is
 * missing.
 */
using System;
using System.IO;
using System.Configuration;

using Normal.Logs;

namespace Normal.Environment
{
    public class AppInformation
    {

        #region propertys
        /// <summary>
        /// Cached copy of the working directory. It is refreshed each time ApplicationDirectory is
        /// read, and the Logs and Data getters build their paths from it.
        /// </summary>
        private string applicationdirectory = null;

        public string ApplicationDirectory
        {
            // Reads CurrentDirectory on every call, so if the working directory changes later, the
            // Logs and Data paths follow it.
            get
            {
                applicationdirectory = System.Environment.CurrentDirectory.ToString();
                return applicationdirectory;
            }
        }

        /// <summary>
        /// Set only from the Debug appSetting or the debug setter; develop and debug are plain
        /// wrappers over this field and Develop.
        /// </summary>
        private bool Debug = false;

        public bool develop
        {
            get
            {
                return Develop;
            }
            set
            {
                Develop = value;
            }
        }

        public bool debug
        {
            get
            {
                return Debug;
            }
            set
            {
                Debug = value;
            }
        }

        private string logsdirectory = null;

        public string LogsDirectory
        {
            get
            {
                // The check reads ApplicationDirectory, which refreshes applicationdirectory
                // before it is joined with \Logs below; for example, C:\App gives C:\App\Logs.
                if (!Directory.Exists(ApplicationDirectory + "\\Logs"))
                {
                    Directory.CreateDirectory(ApplicationDirectory + "\\Logs");
                }

                logsdirectory = applicationdirectory + "\\Logs";
                return logsdirectory;
            }
        }

        private string datadirectory = null;

        public string DataDirectory
        {
            get
            {
                if (!Directory.Exists(ApplicationDirectory + "\\Data"))
                {
                    Directory.CreateDirectory(ApplicationDirectory + "\\Data");
                }
                datadirectory = applicationdirectory + "\\Data";
                return datadirectory;
            }
        }

        private bool Develop = false;

        private bool report;

        /// <summary>
        /// Read-only; only LoadAppInformation sets it, from the Report appSetting.
        /// </summary>
        public bool Report
        {
            get { return report; }            
        }

        private bool logwindow;

        public bool LogWindow
        {
            get
            {
                return logwindow;
            }
            set
            {
                logwindow = value;
            }
        }
        #endregion

        #region private instance
        /// <summary>
        /// Built when the type is first used; the private constructor stops other code from making
        /// more instances.
        /// </summary>
        private static AppInformation appinformation = new AppInformation();
        #endregion

        #region private constructors

        private AppInformation()
        {
            // A failure while reading config or creating folders is caught here, so construction
            // does not throw. Flags set before the failure keep their values, and the error is
            // logged only when eventlogs is set.
            try
            {
                LoadAppInformation();
            }
            catch (Exception e)
            {
                if (eventlogs != null)
                {
                    eventlogs.WriteLog("私有的建構子 : "+e.Message, EventLogs.LogType.Error);
                    eventlogs.WriteLog("私有的建構子 : " + e.ToString(), EventLogs.LogType.Develop);
                }
            }
        }
        #endregion

        #region static methods

        public static AppInformation obtainAppInformation()
        {
            if (appinformation == null)
            {
                appinformation = new AppInformation();
            }
            return appinformation;
        }
        #endregion

        #region obtain event logs

        private EventLogs eventlogs;

        #endregion

        /// <summary>
        /// Each flag turns on only when its appSetting is exactly "true"; "True" or a missing key
        /// leaves it false.
        /// </summary>
        private void LoadAppInformation()
        {
            if (ConfigurationSettings.AppSettings["Debug"] == "true")
                Debug = true;
            if (ConfigurationSettings.AppSettings["Develop"] == "true")
                Develop = true;

            if (ConfigurationSettings.AppSettings["Report"] == "true")
                report = true;

            applicationdirectory = System.Environment.CurrentDirectory.ToString();
            if (!Directory.Exists(ApplicationDirectory + "\\Data"))
            {
                Directory.CreateDirectory(ApplicationDirectory + "\\Data");
            }
            datadirectory = applicationdirectory + "\\Data";

            if (!Directory.Exists(ApplicationDirectory + "\\Logs"))
            {
                Directory.CreateDirectory(ApplicationDirectory + "\\Logs");
            }
            logsdirectory = applicationdirectory + "\\Logs";
        }

        private string reportip;

        /// <summary>
        /// Not loaded from configuration; stays null until a caller sets it.
        /// </summary>
        public string ReportIP
        {
            get { return reportip; }
            set { reportip = value; }
        }

        private int reportport;

        /// <summary>
        /// Not loaded from configuration; stays 0 until a caller sets it.
        /// </summary>
        public int ReportPort
        {
            get { return reportport; }
            set { reportport = value; }
        }
    }
}
