/*
 * Shows the download list. FillData writes one row per file and resets the count, and
 * CheckDownloadStatus marks one row done per call and refreshes the count line. StartClosingTimer
 * raises CloseFormEvent three seconds later.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Leader
{
	/// <summary>
	/// 下載清單: lists the files to download and marks each one as it arrives; closes its form a moment after the last.
	/// </summary>
	public class ListMessage : System.Windows.Forms.UserControl
	{
		public delegate void delegate_closeForm();
		public event delegate_closeForm CloseFormEvent;

		private System.Windows.Forms.ListView listViewFiles;
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.ColumnHeader columnSize;
		private System.Windows.Forms.ColumnHeader columnState;
		private System.Windows.Forms.Label labelCount;
		private System.Windows.Forms.Timer timerClosing;
		private int downloaded = 0;

		public ListMessage()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.listViewFiles = new System.Windows.Forms.ListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnSize = new System.Windows.Forms.ColumnHeader();
			this.columnState = new System.Windows.Forms.ColumnHeader();
			this.labelCount = new System.Windows.Forms.Label();
			this.timerClosing = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			this.columnName.Text = "檔案";
			this.columnName.Width = 180;
			this.columnSize.Text = "大小";
			this.columnSize.Width = 70;
			this.columnState.Text = "狀態";
			this.columnState.Width = 70;
			this.listViewFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnName, this.columnSize, this.columnState });
			this.listViewFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewFiles.FullRowSelect = true;
			this.listViewFiles.Name = "listViewFiles";
			this.listViewFiles.View = System.Windows.Forms.View.Details;
			this.labelCount.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelCount.Name = "labelCount";
			this.labelCount.Size = new System.Drawing.Size(350, 24);
			this.labelCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.timerClosing.Interval = 3000;
			this.timerClosing.Tick += new System.EventHandler(this.timerClosing_Tick);
			this.Controls.Add(this.listViewFiles);
			this.Controls.Add(this.labelCount);
			this.Name = "ListMessage";
			this.Size = new System.Drawing.Size(350, 560);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 填入要下載的檔案 (DownLoadFile)
		/// </summary>
		public void FillData(ArrayList files)
		{
			listViewFiles.Items.Clear();
			downloaded = 0;
			foreach (DownLoadFile file in files)
			{
				ListViewItem item = new ListViewItem(new string[] { file.Path.Trim() + file.Name, file.Size, "等待下載" });
				// The tag holds the bare name, without the path shown in the first column, and it
				// is what CheckDownloadStatus matches against.
				item.Tag = file.Name;
				listViewFiles.Items.Add(item);
			}
			labelCount.Text = "已下載 0 / " + listViewFiles.Items.Count;
		}

		/// <summary>
		/// 標示檔案已下載
		/// </summary>
		public void CheckDownloadStatus(string name)
		{
			foreach (ListViewItem item in listViewFiles.Items)
			{
				// Only the first matching row not yet done is marked, so two files with the same
				// name need two calls. An unknown name only refreshes the label.
				if ((string)item.Tag == name && item.SubItems[2].Text != "完成")
				{
					item.SubItems[2].Text = "完成";
					item.ForeColor = Color.Blue;
					downloaded++;
					break;
				}
			}
			labelCount.Text = "已下載 " + downloaded + " / " + listViewFiles.Items.Count;
		}

		/// <summary>
		/// 下載結束後, 稍候關閉清單表單
		/// </summary>
		public void StartClosingTimer()
		{
			timerClosing.Start();
		}

		private void timerClosing_Tick(object sender, EventArgs e)
		{
			// Stopping first makes the timer fire once for each StartClosingTimer call.
			timerClosing.Stop();
			if (CloseFormEvent != null) CloseFormEvent();
		}
	}
}
