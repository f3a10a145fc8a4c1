/*
 * Plays sound files through the Windows MCI string interface in winmm.dll. Add, or changeMusic,
 * closes any file opened before and opens the new one under a unique alias. Play, Stop and Close
 * then send MCI commands to that alias through exec_mci_command, which turns the MCI return code
 * into a bool and logs failures. isMusicLoaded records whether the open succeeded and gates Close;
 * the public flag records whether Play succeeded and gates Stop. Add must run before Play, since
 * the alias is set there.
 */
using System;
using System.Text;
using System.Windows;
using System.Runtime.InteropServices;
using Jalnotec.Common;


namespace Jalnotec.UI
{//==============================================
	public class Sound
	{
		/// <summary>
		/// mciSendString returns 0 on success and fills the return buffer; mciGetErrorString turns
		/// a nonzero code into text.
		/// </summary>
		[DllImport("winmm.dll", EntryPoint = "mciSendStringA", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
		public static extern int mciSendString(string lpstrCommand, [Out] byte[] lpstrReturnString, int uReturnLength, int hwndCallback);

		[DllImport("winmm.dll", EntryPoint = "mciGetErrorStringA", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
		public static extern bool mciGetErrorString(int fdwError, [Out] byte[] lpszErrorText, int cchErrorText);

		private string SongName;
		/// <summary>
		/// Bare file names given to Add are looked up in a Sound folder under the working directory
		/// as it was when this object was created.
		/// </summary>
		private string SongPath = System.Environment.CurrentDirectory + "\\Sound";
		private string AppPath = System.Environment.CurrentDirectory;
		/// <summary>
		/// Shared by every instance so open files get different aliases; it is incremented before
		/// use and wraps to 0 after 99999.
		/// </summary>
		internal static long SongDeviceSerialNo = 0;
		private string SongDeviceName;
		public bool flag = false;
		private bool isMusicLoaded = false;

		public Sound() { }

		/// <summary>
		/// add :載入mid file進到記憶體cache，避免反覆存取硬碟才能撥放mid檔。
		/// </summary>
		/// <param name="SoundFile"></param>
		/// <returns></returns>
		public bool Add(string SoundFile)
		{//==============================
			bool flag = false;
			string pCommand = "";
			// A null name falls back to w1.mid in the Sound folder.
			if (SoundFile != null)
			{
				SongName = SoundFile;
			}
			else
			{
				SongName = "w1.mid";
			}

			try
			{
				// Releases the alias from an earlier Add before the next file is opened.
				this.Close();
			}
			catch (Exception ex)
			{
				EventLogs.WriteErrorLog("Add(" + SongName + ") : Close() Excption : " + ex.Message);
			}
			string pFileName = "";             
			//  call native window device driver to acceelerate the MIDI device
			try
			{//------------------------------------------------------------
				// setup unique device name
				SongDeviceSerialNo++;
				SongDeviceSerialNo %= 100000;
				// A backslash means a full path, and the alias comes from the part after the last
				// backslash: dir\my song.mid with serial 7 gives my_song.mid7. The quotes keep
				// spaces in the path intact.
				if (SongName.IndexOf(@"\") >= 0)
				{//----------------------------------
					// SongName = 完整路徑加檔名
					pFileName = "\"" + SongName + "\"";
					// 找出檔名最尾端
					int lastp = SongName.LastIndexOf(@"\");
					string afterPath = SongName.Substring(lastp + 1);
					SongDeviceName = afterPath.Replace(" ", "_") + SongDeviceSerialNo;
				}//===============================
				else
				{//===============================
					// SongName = 檔名
					pFileName = "\"" + SongPath + "\\" + SongName + "\"";
					// Spaces become underscores because the MCI command string is split on spaces.
					SongDeviceName = SongName.Trim().Replace(" ", "_") + SongDeviceSerialNo;
				}
				pCommand = "open " + pFileName + " alias " + SongDeviceName;
				flag = exec_mci_command(pCommand);
			}//============================
			catch (Exception e)
			{//=================================
				isMusicLoaded = false; //有些pc under xp 會發生 type mpegvideo 錯誤 add : 2003/10/14 
				EventLogs.WriteErrorLog("LoadMusic() 無法載入音效檔 : " + pFileName + ", alias:" + SongDeviceName + "\n" + e.Message);
			}
			// An exception leaves flag false, so the loaded state matches the returned result.
			isMusicLoaded = flag; // add : 2003/10/14
			//==============================
			return flag;
		}


		public bool Play()
		{//============================
			bool flag = false;
			string pCommand;
			try
			{//--------------------
				// Stopping first rewinds a sound played before, so a replay starts from the
				// beginning.
				this.Stop();
				pCommand = "play " + SongDeviceName;
				flag = exec_mci_command(pCommand);
			}//-------------------
			catch (Exception e)
			{//-------------------
				EventLogs.WriteErrorLog("Play() 無法播放音效檔 : " + SongName + "\n" + e.Message);
			}
			this.flag = flag;
			//==============
			return flag;
		}

		public bool Stop()
		{//============================
			bool flag = false;
			try
			{//-----------------
				// Commands are sent only after a successful Play; the value returned is the seek
				// result, which overwrites the stop result.
				if (this.flag)
				{//--------------
					string pCommand;
					pCommand = "stop " + SongDeviceName;
					flag = exec_mci_command(pCommand);
					pCommand = "seek " + SongDeviceName + " to start";
					flag = exec_mci_command(pCommand);
				}//-----------------
			}//-----------------
			catch (Exception e)
			{//----------------

				EventLogs.WriteErrorLog("Stop() 無法停止播放音效檔 : " + SongName + "\n" + e.Message);
			}
			this.flag = false;// add : 2003/10/14
			//============================
			return flag;
		}

		public bool Close()
		{//============================
			bool flag = false;
			try
			{//----------------
				// Only a successfully opened alias is closed; both state fields are cleared either
				// way.
				if (this.isMusicLoaded)
				{//------------
					string pCommand;
					pCommand = "close " + SongDeviceName;
					flag = exec_mci_command(pCommand);
				}//-------------
			}//-------------------
			catch (Exception e)
			{//------------------
				EventLogs.WriteErrorLog("關閉播放音樂cache : " + SongName + "\n" + e.Message);
			}
			this.flag = false; // add : 2003/10/14
			isMusicLoaded = false;
			//============================
			return flag;
		}

		public bool changeMusic(string MusicFile)
		{//============================================
			return Add(MusicFile);
		}

		private bool exec_mci_command(string mciCommand)
		{//=============================================
			bool flag = false;
			// The 256-byte buffers receive any MCI return text or error text.
			byte[] cmdReturnString = new byte[256];
			int result = 0;
			try
			{//-------------------------
				result = mciSendString(mciCommand, cmdReturnString, cmdReturnString.Length, 0);
				flag = (result == 0);
				if (!flag)
				{//---------------
					string err_msg = "";
					byte[] errmsg = new byte[256];
					bool errFlag = false;
					err_msg = "mciSendString(" + mciCommand + ")\tnResult=" + result;
					errFlag = mciGetErrorString(result, errmsg, errmsg.Length);
					if (errFlag)
					{
						// Encoding.Default decodes the ANSI error text from the byte buffer.
						err_msg = err_msg + "\t" + System.Text.Encoding.Default.GetString(errmsg);
					}
					EventLogs.WriteErrorLog(err_msg);
				}//--------------
			}//-----------------------
			catch (Exception e)
			{//-----------------------
				EventLogs.WriteErrorLog("exec_mci_command(" + mciCommand + ") \tException : " + e.Message);
			}
			//===============================
			return flag;
		}


	};
};
