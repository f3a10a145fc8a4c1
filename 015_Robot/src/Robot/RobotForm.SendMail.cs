//RobotForm.cs
using System;
using System.Diagnostics;
using System.Drawing;
using Rensaren;
using Rensaren.Browser ;
using Rensaren.Common;
using System.Windows.Forms;
using static DALREBEX.FUNCTION.Flash5 ;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.Order;
using Jalnotec.UI;
using DALREBEX.GALDELOR.GlobalVInfo ;

namespace Robot
{
    /// <summary>
    /// RobotForm 的摘要描述。
    /// </summary>
    public partial class RobotForm : System.Windows.Forms.Form
    {
		private void menuItem_SendMail_Click(object sender, System.EventArgs e)
		{
			// (6)-1 抓螢幕畫面
			try
			{
				// Grabs a screenshot sized to the whole virtual screen, from handle 0 and offset
				// (0,0). It is saved as a GIF under the relative Logs folder, and any failure is
				// ignored.
				System.IntPtr WindowHandle = new System.IntPtr(0);
				Point ScreenOffSet = new Point(0,0);			
				System.Drawing.Rectangle rect = SystemInformation.VirtualScreen;

				Bitmap myBitmap=(Bitmap)ScreenImage.GetScreenshot( WindowHandle ,ScreenOffSet ,rect.Size );

				myBitmap.Save( "Logs\\UserScreen.gif", System.Drawing.Imaging.ImageFormat.Gif );
			}
			catch ( Exception )
			{
			}


			// (6)-2 開啟送出誤報連結	
			try
			{
				// If an ErrorReport process is already running, it is killed and this click starts
				// nothing. Only a click with no such process launches App\ErrorReport.exe.
				bool is_find_process = false;	

				string errorReport_ProcessName = "";

				errorReport_ProcessName ="ErrorReport.exe";

				Process[] array_process = System.Diagnostics.Process.GetProcesses();

				foreach ( Process tmp_p in array_process )
				{
					// a process that ended after GetProcesses has no name to read any more
					string name;
					try { name = tmp_p.ProcessName; }
					catch ( InvalidOperationException ) { continue; }
					if ( name == "ErrorReport" )
					{
						is_find_process = true;

						Jalnotec.Common.EventLogs.WriteErrorLog( "寄送紀錄設定表單已經存在!kill process" ); 
						tmp_p.Kill(); 
						break;
					}

				}
					
				Process p = new Process();
				p.StartInfo.WorkingDirectory = "App";
				// The logged-in user's xmlUserID is the only command-line argument.
				p.StartInfo.Arguments = Jalnotec.Client.ClientLogin.RealClientLogin.xmlUserID ;
				// the program in App\ by its full path: Mono takes a bare name from the current folder, not WorkingDirectory
				p.StartInfo.FileName = System.IO.Path.GetFullPath( System.IO.Path.Combine( p.StartInfo.WorkingDirectory, errorReport_ProcessName ) );

				if ( is_find_process == false ) 
				{
					p.Start(); 
				}
			}
			catch ( Exception ex1 )
			{
				// A failure while scanning, killing or starting the process is shown in a message
				// box.
				MessageBox.Show( "寄送紀錄設定:" + ex1.Message );
			}
		}
    }
}
