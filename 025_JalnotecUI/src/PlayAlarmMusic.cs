/*
 * Plays alarm sounds through the Windows MCI string interface and offers static one-shot helpers
 * for PlaySound and console beeps. LoadMusic closes any device this instance opened, builds a
 * unique alias from the file name and a shared counter, and sends an open command. StartPlay,
 * StopPlay and Close then address the device by that alias. isMusicLoaded gates Close, and flag,
 * set by a successful play, gates the stop-and-rewind in StopPlay. Every MCI command goes through
 * exec_mci_command, which turns a nonzero MCI result into false and logs the error text.
 */
using System;
using System.Media;
using System.Runtime.InteropServices;
using System.Threading;
using Jalnotec.Common;


namespace Jalnotec.UI
{
    public class PlayAlarmMusic
    {
        /// <summary>
        /// Used by PlayFile for fire-and-forget playback, apart from the MCI device path.
        /// </summary>
        [DllImport("winmm.dll", SetLastError = true)]
        public static extern int PlaySound(string lpxzName, int hModul, int dwFlags);

        [Flags]
        public enum SoundFlags : int
        {
            SND_SYNC = 0x0000,        /* play synchronously (default) */
            SND_ASYNC = 0x0001,        /* play asynchronously */
            SND_NODEFAULT = 0x0002,        /* silence (!default) if sound not found */
            SND_MEMORY = 0x0004,        /* pszSound points to a memory file */
            SND_LOOP = 0x0008,        /* loop the sound until next sndPlaySound */
            SND_NOSTOP = 0x0010,        /* don't stop any currently playing sound */
            SND_NOWAIT = 0x00002000,        /* don't wait if the driver is busy */
            SND_ALIAS = 0x00010000,        /* name is a registry alias */
            SND_ALIAS_ID = 0x00110000,        /* alias is a predefined ID */
            SND_FILENAME = 0x00020000,        /* name is file name */
            SND_RESOURCE = 0x00040004,        /* name is resource name or atom */
        }

        /// <summary>
        /// The ANSI entry point is bound explicitly, so commands and returned text are passed as
        /// ANSI strings.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mciSendStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int mciSendString(string lpstrCommand, byte[] lpstrReturnString, int uReturnLength, int hwndCallback);
        [DllImport("winmm.dll", EntryPoint = "mciGetErrorStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool mciGetErrorString(int fdwError, byte[] lpszErrorText, int cchErrorText);

        /// <summary>
        /// Folder for bare file names, built from the current directory when the instance is
        /// created, so a later directory change does not affect it.
        /// </summary>
        private string SongPath = Environment.CurrentDirectory + @"\Sound";
        public string SongName;
        /// <summary>
        /// Shared by every instance and incremented before each load, so two loads of the same file
        /// get different aliases; it wraps to 0 after 99999.
        /// </summary>
        internal static long SongDeviceSerialNo;
        private string SongDeviceName;
        /// <summary>
        /// Set only by a successful play command; StopPlay, Close and a failed play all reset it.
        /// </summary>
        public bool flag;

        private bool isMusicLoaded = false;

        public PlayAlarmMusic()
        {
            // for change music use
        }
        public PlayAlarmMusic(string MusicFile)
        {
            LoadMusic(MusicFile);
        }
        //載入音效檔
        public bool LoadMusic(string MusicFile)
        {
            bool result = false;
            string mciCommand = "";     // mciSendString 的指令
            string openFile = "";

            // Null or empty names are logged and rejected before any device is touched, so the
            // sound already loaded stays open.
            if (MusicFile == null || MusicFile == "")
            {
                EventLogs.WriteErrorLog("LoadMusic() 未傳入音效檔名 : ");
                return false;
            }

            this.SongName = MusicFile;

            try
            {
                // Any device this instance opened is closed first, so each instance holds at most
                // one open alias; a failure here is logged and loading continues.
                Close();

            }
            catch (Exception close_e)
            {
                EventLogs.WriteErrorLog("LoadMusic(" + SongName + ") : Close() Excption : " + close_e.Message);
            }

            try
            {
                SongDeviceSerialNo++;
                SongDeviceSerialNo = SongDeviceSerialNo % 100000;
                // A name containing a backslash is treated as a full path, e.g. C:\Sounds\My
                // Alarm.wav with counter 7 opens that quoted path under alias My_Alarm.wav7.
                if (SongName.IndexOf(@"\") >= 0)
                {
                    openFile = "\"" + this.SongName + "\"";
                    int slash = this.SongName.LastIndexOf(@"\");
                    string devName = SongName.Substring(slash + 1, SongName.Length - slash - 1);
                    // Spaces are replaced so the alias stays one token in the open command.
                    this.SongDeviceName = @devName.Replace(" ", "_") + SongDeviceSerialNo;
 
                }
                else
                {
                    // A bare name is resolved under the Sound folder, e.g. ring.wav with counter 8
                    // opens the quoted path of ring.wav in that folder as alias ring.wav8, and
                    // SongName becomes the full path.
                    openFile = "\"" + this.SongPath + @"\" + this.SongName + "\"";
                    this.SongDeviceName = @SongName.Trim().Replace(" ", "_") + SongDeviceSerialNo;
                    this.SongName = this.SongPath + @"\" + this.SongName;
                }

                mciCommand = "open " + openFile + " alias " + SongDeviceName;

                result = exec_mci_command(mciCommand);
            }
            catch (Exception e)
            {
                // An exception leaves result false, so the assignment after the catch records the
                // load as failed either way.
                this.isMusicLoaded = false;
                EventLogs.WriteErrorLog("LoadMusic() 無法載入音效檔 : "
                    + openFile + ", alias:" + SongDeviceName + "\n" + e.Message);
            }

            this.isMusicLoaded = result;
            return result;
        }

        //開始播放
        public bool StartPlay()
        {
            bool result = false;
            string mciCommand = "";

            try
            {
                mciCommand = "play " + SongDeviceName;
                result = exec_mci_command(mciCommand);
            }
            catch (System.Exception e)
            {
                EventLogs.WriteErrorLog("StartPlay() 無法播放音效檔 : " + this.SongName
                    + "\n" + e.Message);
            }

            // A failed play also clears flag, so StopPlay will then send neither stop nor seek.
            flag = result;

            return result;
        }

        //停止播放
        public bool StopPlay()
        {
            bool result = false;

            try
            {
                // Stop and rewind are sent only after a successful play. The returned value is the
                // seek command's outcome, since it overwrites the stop result.
                if (flag == true)
                {
                    string mciCommand = "";
                    mciCommand = "stop " + SongDeviceName;
                    result = exec_mci_command(mciCommand);

                    // Seeking to the start makes the next play begin from the beginning, not from
                    // where it stopped.
                    mciCommand = "seek " + SongDeviceName + " to start";
                    result = exec_mci_command(mciCommand);
                }
            }
            catch (System.Exception e)
            {
                EventLogs.WriteErrorLog("StopPlay() 無法停止播放音效檔 : " + this.SongName + "\n" + e.Message);
            }

            flag = false;

            return result;
        }

        public bool Close()
        {
            bool result = false;
            try
            {
                // Without a loaded device no close command is sent and the method returns false,
                // but both state flags are still cleared.
                if (this.isMusicLoaded)
                {
                    string mciCommand = "";
                    mciCommand = "close " + SongDeviceName;
                    result = exec_mci_command(mciCommand);
                }
            }
            catch (System.Exception e)
            {
                EventLogs.WriteErrorLog("關閉播放音樂cache : " + this.SongName + "\n" + e.Message);

            }

            flag = false;
            this.isMusicLoaded = false;
            return result;
        }

        /// <summary>
        /// change the midi audio,called directly by other program.
        /// </summary>
        /// <param name="MusicFile"></param>
        public bool changeMusic(string MusicFile)
        {
            return LoadMusic(MusicFile);
        }

        /// <summary>
        /// execute the command of mci by mciSendString() windows API
        /// </summary>
        /// <param name="mciCommand">command for mci</param>
        private bool exec_mci_command(string mciCommand)
        {
            bool result = false;
            byte[] b = new byte[256];
            int nResult = 0;
            try
            {
                // MCI returns 0 on success; any other value is an error code, which is passed to
                // mciGetErrorString.
                nResult = mciSendString(mciCommand, b, b.Length, 0);
                result = (nResult == 0);
                if (result == false)
                {
                    string err;
                    Byte[] byte_Details = new Byte[256];
                    err = "mciSendString(" + mciCommand + ")\tnResult=" + nResult;
                    // The error text is appended only when MCI can describe the code. It is
                    // decoded with the system ANSI code page to match the ANSI entry point.
                    if (mciGetErrorString(nResult, byte_Details, byte_Details.Length))
                    {
                        err += "\t" + System.Text.Encoding.Default.GetString(byte_Details);
                    }
                    EventLogs.WriteErrorLog(err);
                }
            }
            catch (Exception err1)
            {
                EventLogs.WriteErrorLog("exec_mci_command(" + mciCommand + ") \tException : " + err1.Message);

            }

            return result;
        }

        #region 靜態方法
        /// <summary>
        /// Applies the same rule as LoadMusic: a name with a backslash is returned unchanged, and
        /// any other name is placed under the current directory's Sound folder. A null name throws
        /// inside the try, is logged, and yields an empty string.
        /// </summary>
        public static string getSoundFileFullPath(string filename)
        {
            string str = "";
            try
            {
                if (filename.IndexOf(@"\") >= 0)
                {
                    str = filename;
                }
                else
                {
                    str = System.Environment.CurrentDirectory + @"\Sound\" + filename;
                }
            }
            catch (System.Exception e)
            {
                EventLogs.WriteLine("getSoundFileFullPath() : " + filename + "\t" + e.ToString());
            }
            return str;
        }
        public static void PlayFile(string wavFile)
        {
            try
            {
                // The flags ask for asynchronous playback of a file name without waiting on a busy
                // driver, so the call returns at once and the PlaySound result is not checked.
                PlayAlarmMusic.PlaySound(wavFile, (int)IntPtr.Zero, (int)SoundFlags.SND_ASYNC | (int)SoundFlags.SND_NOWAIT | (int)SoundFlags.SND_FILENAME);
            }
            catch (System.Exception e)
            {
                EventLogs.WriteLine("PlayFile() : " + wavFile + "\t" + e.ToString());

            }
        }
        #region InvokeBeep()播放聲音 : 在獨立的thread中依照指定的 frequency發出聲音，不會造成UI的暫停反應
        /// <summary>
        /// Each call starts a new thread, so the caller does not block for the 200 ms beep.
        /// </summary>
        public static void InvokeBeep(int freq)
        {
            System.Threading.Thread thd = new Thread(new ParameterizedThreadStart(ThreadBeep));
            thd.Name = @"Beep" + freq.ToString();

            thd.Start(freq);
        }
        private static void ThreadBeep(object oFreq)
        {
            try
            {
                // Console.Beep throws for frequencies outside its accepted range; the exception is
                // swallowed so the thread ends quietly.
                int f = Convert.ToInt32(oFreq);
                Console.Beep(f, 200);
            }
            catch (Exception e)
            {
            }
        }
        private static void PlayBeep(int freq, int duration)
        {
            // Blocks the calling thread for the whole duration, unlike InvokeBeep.
            Console.Beep(freq, duration);
        }
        #endregion 
        #endregion
    }
}
