/*
 * Shows a small status window with no control box, whose single picture box displays an image
 * chosen by a numeric state code passed to State.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
namespace Robot
{
	/// <summary>
	/// 狀態表示視窗
	/// </summary>
	public class StateForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pBoxState;
		private System.ComponentModel.Container components;
		
		/// <summary>
		/// 建構子
		/// </summary>
		public StateForm()
		{
			InitializeComponent();						
		}

		/// <summary>
		/// 解構時呼叫釋放所有物件
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// 啟始表單物件
		/// </summary>
		private void InitializeComponent()
		{
			this.pBoxState = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pBoxState
			// 
			this.pBoxState.Location = new System.Drawing.Point(0, 0);
			this.pBoxState.Name = "pBoxState";
			this.pBoxState.Size = new System.Drawing.Size(468, 60);
			this.pBoxState.TabIndex = 0;
			this.pBoxState.TabStop = false;
			// 
			// StateForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(460, 61);
			this.ControlBox = false;
			this.Controls.Add(this.pBoxState);
			this.Name = "StateForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Jalnotec.Common.LocalString.GetString("目前狀態");
			this.Load += new System.EventHandler(this.StateForm_Load);
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// 表單第一次被呼叫時執行
		/// </summary>
		private void StateForm_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 狀態顯示
		/// </summary>
		public void State(int states)
		{
			// Only code 1 is handled, loading Connecting.gif from the current directory. Any other
			// code leaves the current picture unchanged, and a missing file makes Image.FromFile
			// throw.
			switch (states)
			{
				case 1:
					pBoxState.Image = Image.FromFile("Connecting.gif");
					break;
			}
		}
	}
}
