/*
 * Sends an HTML error-report email carrying the caller's message and attaches up to three of the
 * most recently written files found anywhere under the log directory. SendReport builds the
 * message, then the recursive GetFiles fills the list_files field. SendReport then orders the
 * files newest first, attaches the leading ones and sends the email through a fixed SMTP host.
 * Failures are shown in a message box, and the message is disposed in every case.
 */
using System;
using System.Net.Mail;
using System.Text;
using System.IO;
using System.Collections;
using System.Windows.Forms;

namespace Jalnotec.Common
{
	/// <summary>
	/// 錯誤回報的類別
	/// </summary>
	public class ErrorReport
	{
		private string receiver;
		private string subject;
		ArrayList list_files = new ArrayList();

		/// <summary>
		/// constructor
		/// </summary>
		public ErrorReport()
		{
		}

		/// <summary>
		/// 寄錯誤回報
		/// </summary>
		/// <param name="UserID">使用者編號</param>
		/// <param name="message">錯誤的訊息</param>
		public void SendReport(string UserID, string message)
		{
			MailMessage email = null;
			try
			{
				subject = "GALDELOR2.0 回報 : " + UserID;
				SmtpClient client = new SmtpClient("203.0.113.25");
				email = new MailMessage();
				email.From = new MailAddress("訊息通知<notify@mail.example>");
				email.Priority = MailPriority.Low;
				receiver = "errorreport@mail.example";
				email.To.Add(new MailAddress(receiver));
				email.Subject = subject;
				email.BodyEncoding = Encoding.UTF8;
				email.IsBodyHtml = true;
				email.Body = message;

				// list_files is an instance field, so it is cleared first; otherwise a second call
				// on the same object would also attach files from the previous scan.
				list_files.Clear();
				string files = EventLogs.LogDirectory;
				GetFiles(files);
				ArrayList array_files = new ArrayList();
				object swap = new Object();
				// Selection-style sort: for each position i, any later file with a newer write
				// time is swapped in, so position i ends up holding the newest remaining file,
				// which is then copied to array_files. Example: write times 1,3,2 become 3,1,2 at
				// i=0, then 3,2,1 at i=1.
				for (int i = 0; i < list_files.Count; i++)
				{
					for (int j = i; j < list_files.Count; j++)
					{
						if (((FileSystemInfo)list_files[i]).LastWriteTime < ((FileSystemInfo)list_files[j]).LastWriteTime)
						{
							swap = (FileSystemInfo)list_files[j];
							list_files[j] = (FileSystemInfo)list_files[i];
							list_files[i] = (FileSystemInfo)swap;
						}
					}
					array_files.Add((FileSystemInfo)list_files[i]);
				}

				// Only the three newest files are attached; if there are three or fewer, all of
				// them are attached.
				if (array_files.Count > 3)
				{
					for (int i = 0; i < 3; i++)
					{
						FileSystemInfo info = (FileSystemInfo)array_files[i];
						Attachment attachFile = new Attachment(info.FullName, "application/octet-stream");
						email.Attachments.Add(attachFile);
					}
				}
				else
				{
					foreach (FileSystemInfo i in array_files)
					{
						Attachment attachFile = new Attachment(i.FullName, "application/octet-stream");
						email.Attachments.Add(attachFile);
					}
				}

				client.Send(email);

			}
			catch (System.Exception Exc)
			{
				// The error is shown to the user and nothing is sent.
				MessageBox.Show(Exc.Message);
			}
			finally
			{
				if (email != null)
					email.Dispose();
			}
		}

		/// <summary>
		/// Walks the directory tree depth-first and adds every file. An error such as a missing or
		/// unreadable directory silently stops that directory's scan, so the list may be partial or
		/// empty.
		/// </summary>
		private void GetFiles(string path)    
		{    
			try 
			{
				DirectoryInfo dir = new DirectoryInfo(path);    
				FileSystemInfo[] children = dir.GetFileSystemInfos();
				foreach(FileSystemInfo info in children)
				{
					if (info is FileInfo)// 為檔案，則加入清單
					{
						list_files.Add(info);
					}
					else if(info is DirectoryInfo) // 為資料夾，則遞回呼叫
					{ 
						GetFiles(info.FullName);
					}
				}
			}
			catch (Exception) 
			{}
		}
	}
}
