using System;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Common;

namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form
	{
		#region 即時新聞
		/// <summary>
		/// 開啟即時新聞視窗 (menu 即時新聞, toolbar 新聞)
		/// </summary>
		private void OpenNewsForm()
		{
			OpenNewsForm(640, 480, 150, 150);
		}

		/// <summary>
		/// The news page in a window named "News" (one at a time; a second call brings it to the
		/// front). The layout restores it with its saved bounds.
		/// </summary>
		private void OpenNewsForm(int width, int height, int left, int top)
		{
			try
			{
				Form sf = FindFormName("News");
				if (sf == null)
				{
					Rensaren.News.RensarenNews news = SetupPanelNews();

					sf = new Form();
					sf.Name = "News";
					sf.Owner = this;
					sf.Icon = this.Icon;
					sf.Text = LocalString.GetString("News");
					sf.ShowInTaskbar = false;
					sf.StartPosition = FormStartPosition.Manual;
					sf.Location = new Point(left, top);
					sf.Size = new Size(width, height);
					sf.WindowState = FormWindowState.Normal;
					sf.Controls.Add(news);
					sf.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
					sf.Show();

					if (manageForms != null)
					{
						manageForms.Add(sf, sf.Text);
					}
				}
				else
				{
					sf.Activate();
					sf.WindowState = FormWindowState.Normal;
				}
			}
			catch (Exception ex)
			{
				EventLogs.WriteErrorLog("開啟即時新聞 : " + ex.ToString());
			}
		}

		/// <summary>
		/// The news page as a docked panel (layout panel "panelNews"), joined to ArrayList_Common.
		/// </summary>
		private Rensaren.News.RensarenNews SetupPanelNews()
		{
			Rensaren.News.RensarenNews news = new Rensaren.News.RensarenNews(mWebNewsURL);
			news.Dock = DockStyle.Fill;
			news.Regedit(ArrayList_Common);
			return news;
		}
		#endregion
	}
}
