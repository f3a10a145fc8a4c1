/*
 * A strip of buttons and checkboxes above a TechLineControl that passes user actions to that
 * parent. The zoom buttons change the parent's bar width, and the setting and history buttons call
 * the parent's own handlers. Each drawing checkbox pushes its state to the parent's main window,
 * to a static TechLineControl flag shared by all instances, and to the parent's TechLineParameter.
 * Every zoom or drawing change sets the parent's m_bMirrorModify. The unlink checkbox only raises
 * CheckBoxNoContactEvent and leaves the reaction to subscribers.
 */
namespace TechLine
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class ToolBarControl : System.Windows.Forms.UserControl
	{
		#region CheckBoxNoContactEvent
		/// <summary>
		/// Raised with no arguments on every toggle of the unlink checkbox, whether it becomes
		/// checked or unchecked; handlers read UnChangeCommodity to learn the new state.
		/// </summary>
		public delegate void CheckBoxNoContact();
		public event CheckBoxNoContact
			CheckBoxNoContactEvent;
		#endregion
		private System.Windows.Forms.CheckBox ckUnChange;
		private System.Windows.Forms.Button btnZoomOut;
		private System.Windows.Forms.Button btnZoomIn;
		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set once in the constructor and dereferenced by every handler, so the control needs a
		/// non-null parent.
		/// </summary>
		private TechLineControl m_Parent;
		private System.Windows.Forms.Button btnSetting;
		private System.Windows.Forms.CheckBox checkBoxDrawAvg;
		private System.Windows.Forms.CheckBox checkBoxIchimokuKinkoHyoDraw;
		internal System.Windows.Forms.CheckBox checkBoxBollingerBands;
		private System.Windows.Forms.Button btnShowHistory;
		public Color ColorCkBox{
			set{
				ckUnChange.ForeColor = value ;
				checkBoxBollingerBands.ForeColor = value ;
				checkBoxDrawAvg.ForeColor = value ;
				checkBoxIchimokuKinkoHyoDraw.ForeColor = value ;
			}

		}
		public Color ButtonBackColor{
			set{
				btnZoomIn.BackColor = value ;
				btnZoomIn.ForeColor = value ;
				btnZoomOut.BackColor = value ;
				btnZoomOut.ForeColor = value ;
				btnSetting.BackColor = value ;
				btnSetting.ForeColor = value ;
				// The history button's text colour comes from ColorSettings rather than from
				// value, and its back colour is left unchanged.
				btnShowHistory.ForeColor = ColorSettings.ColorPriceMarkText;
			}
		}
		public bool UnChangeCommodity
		{
			get{return ckUnChange.Checked;}
			set{ckUnChange.Checked = value;}
		}
		public bool ShowHistory
		{
			set
			{
				btnShowHistory.Enabled = value;
				btnShowHistory.Visible = value;
			}
		}
		public ToolBarControl(TechLineControl Parent)
		{
			// 此為 Windows.Forms 設計工具所需的
			InitializeComponent();
			m_Parent = Parent;
			// Setting Checked fires the CheckedChanged handlers when the value changes, and those
			// handlers write back through m_Parent. That is why m_Parent must be assigned before
			// these three lines.
			checkBoxBollingerBands.Checked = TechLineControl.BollingerBandsVisible;
			checkBoxDrawAvg.Checked = TechLineControl.TechLineAvgPriceVisible;
			checkBoxIchimokuKinkoHyoDraw.Checked = TechLineControl.IchimokuKinkoVisible; 
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
				if(components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		#region 元件設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolBarControl));
			this.ckUnChange = new System.Windows.Forms.CheckBox();
			this.btnZoomOut = new System.Windows.Forms.Button();
			this.btnZoomIn = new System.Windows.Forms.Button();
			this.btnSetting = new System.Windows.Forms.Button();
			this.btnShowHistory = new System.Windows.Forms.Button();
			this.checkBoxDrawAvg = new System.Windows.Forms.CheckBox();
			this.checkBoxIchimokuKinkoHyoDraw = new System.Windows.Forms.CheckBox();
			this.checkBoxBollingerBands = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// ckUnChange
			// 
			this.ckUnChange.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.ckUnChange.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ckUnChange.Location = new System.Drawing.Point(4, 3);
			this.ckUnChange.Name = "ckUnChange";
			this.ckUnChange.Size = new System.Drawing.Size(59, 18);
			this.ckUnChange.TabIndex = 0;
			this.ckUnChange.Text = "不連動";
			this.ckUnChange.CheckedChanged += new System.EventHandler(this.ckUnChange_CheckedChanged);
			// 
			// btnZoomOut
			// 
			this.btnZoomOut.BackColor = System.Drawing.SystemColors.Control;
			this.btnZoomOut.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.Image")));
			this.btnZoomOut.Location = new System.Drawing.Point(61, 3);
			this.btnZoomOut.Name = "btnZoomOut";
			this.btnZoomOut.Size = new System.Drawing.Size(18, 18);
			this.btnZoomOut.TabIndex = 1;
			this.btnZoomOut.UseVisualStyleBackColor = false;
			this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.BackColor = System.Drawing.SystemColors.Control;
			this.btnZoomIn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnZoomIn.ForeColor = System.Drawing.SystemColors.Control;
			this.btnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.Image")));
			this.btnZoomIn.Location = new System.Drawing.Point(85, 3);
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.Size = new System.Drawing.Size(18, 18);
			this.btnZoomIn.TabIndex = 2;
			this.btnZoomIn.UseVisualStyleBackColor = false;
			this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
			// 
			// btnSetting
			// 
			this.btnSetting.BackColor = System.Drawing.SystemColors.Control;
			this.btnSetting.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSetting.Image = ((System.Drawing.Image)(resources.GetObject("btnSetting.Image")));
			this.btnSetting.Location = new System.Drawing.Point(110, 3);
			this.btnSetting.Name = "btnSetting";
			this.btnSetting.Size = new System.Drawing.Size(18, 17);
			this.btnSetting.TabIndex = 3;
			this.btnSetting.UseVisualStyleBackColor = false;
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
			// 
			// btnShowHistory
			// 
			this.btnShowHistory.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnShowHistory.Enabled = false;
			this.btnShowHistory.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnShowHistory.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(51)), ((System.Byte)(51)), ((System.Byte)(51)));
			this.btnShowHistory.Location = new System.Drawing.Point(149, 2);
			this.btnShowHistory.Name = "btnShowHistory";
			this.btnShowHistory.Size = new System.Drawing.Size(44, 20);
			this.btnShowHistory.TabIndex = 4;
			this.btnShowHistory.Text = "歷史";
			this.btnShowHistory.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnShowHistory.Click += new System.EventHandler(this.btnShowHistory_Click);
			this.btnShowHistory.MouseEnter += new System.EventHandler(this.btnShowHistory_MouseEnter);
			// 
			// checkBoxDrawAvg
			// 
			this.checkBoxDrawAvg.AutoSize = true;
			this.checkBoxDrawAvg.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBoxDrawAvg.Location = new System.Drawing.Point(199, 4);
			this.checkBoxDrawAvg.Name = "checkBoxDrawAvg";
			this.checkBoxDrawAvg.Size = new System.Drawing.Size(48, 16);
			this.checkBoxDrawAvg.TabIndex = 5;
			this.checkBoxDrawAvg.Text = "均線";
			this.checkBoxDrawAvg.UseVisualStyleBackColor = true;
			this.checkBoxDrawAvg.CheckedChanged += new System.EventHandler(this.checkBoxDrawAvg_CheckedChanged);
			// 
			// checkBoxIchimokuKinkoHyoDraw
			// 
			this.checkBoxIchimokuKinkoHyoDraw.AutoSize = true;
			this.checkBoxIchimokuKinkoHyoDraw.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBoxIchimokuKinkoHyoDraw.Location = new System.Drawing.Point(248, 4);
			this.checkBoxIchimokuKinkoHyoDraw.Name = "checkBoxIchimokuKinkoHyoDraw";
			this.checkBoxIchimokuKinkoHyoDraw.Size = new System.Drawing.Size(84, 16);
			this.checkBoxIchimokuKinkoHyoDraw.TabIndex = 6;
			this.checkBoxIchimokuKinkoHyoDraw.Text = "一目均衡圖";
			this.checkBoxIchimokuKinkoHyoDraw.UseVisualStyleBackColor = true;
			this.checkBoxIchimokuKinkoHyoDraw.CheckedChanged += new System.EventHandler(this.checkBoxIchimokuKinkoHyoDraw_CheckedChanged);
			// 
			// checkBoxBollingerBands
			// 
			this.checkBoxBollingerBands.AutoSize = true;
			this.checkBoxBollingerBands.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBoxBollingerBands.Location = new System.Drawing.Point(337, 4);
			this.checkBoxBollingerBands.Name = "checkBoxBollingerBands";
			this.checkBoxBollingerBands.Size = new System.Drawing.Size(72, 16);
			this.checkBoxBollingerBands.TabIndex = 7;
			this.checkBoxBollingerBands.Text = "布林通道";
			this.checkBoxBollingerBands.UseVisualStyleBackColor = true;
			this.checkBoxBollingerBands.CheckedChanged += new System.EventHandler(this.checkBoxBollingerBands_CheckedChanged);
			// 
			// ToolBarControl
			// 
			this.Controls.Add(this.checkBoxBollingerBands);
			this.Controls.Add(this.checkBoxIchimokuKinkoHyoDraw);
			this.Controls.Add(this.checkBoxDrawAvg);
			this.Controls.Add(this.btnShowHistory);
			this.Controls.Add(this.btnSetting);
			this.Controls.Add(this.btnZoomIn);
			this.Controls.Add(this.btnZoomOut);
			this.Controls.Add(this.ckUnChange);
			this.ForeColor = System.Drawing.SystemColors.Control;
			this.Name = "ToolBarControl";
			this.Size = new System.Drawing.Size(700, 26);
			this.Load += new System.EventHandler(this.ToolBarControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void ToolBarControl_Load(object sender, System.EventArgs e)
		{
			LoadParamter();
		}

		/// <summary>
		/// Each checkbox ends up checked if either the saved flag or the static flag is true: a
		/// saved true gives true, and a saved false copies the static flag. For example, saved
		/// false with static true checks the box, and its CheckedChanged handler then stores true
		/// in the saved flag.
		/// </summary>
		public void LoadParamter()
		{
			if(!m_Parent.techLineParameter.isBollingerBandsDraw)
				this.checkBoxBollingerBands.Checked = TechLineControl.BollingerBandsVisible;
			else
				this.checkBoxBollingerBands.Checked = m_Parent.techLineParameter.isBollingerBandsDraw;
			
			if(!m_Parent.techLineParameter.isAvgLineDraw)
				this.checkBoxDrawAvg.Checked = TechLineControl.TechLineAvgPriceVisible; 
			else
				this.checkBoxDrawAvg.Checked = m_Parent.techLineParameter.isAvgLineDraw;
			
			if(!m_Parent.techLineParameter.isIchimokuKinkoHyoDraw)
				this.checkBoxIchimokuKinkoHyoDraw.Checked = TechLineControl.IchimokuKinkoVisible; 
			else
				this.checkBoxIchimokuKinkoHyoDraw.Checked = m_Parent.techLineParameter.isIchimokuKinkoHyoDraw;
		}

		/// <summary>
		/// Widens the parent's bars by 3 while the width is below 52, so from 50 the width can
		/// reach 53; at 52 or more the click does nothing.
		/// </summary>
		private void btnZoomIn_Click(object sender, System.EventArgs e)
		{
			if(m_Parent.TechBarWidth<52)
			{
				m_Parent.TechBarWidth+=3;
				m_Parent.m_bMirrorModify = true;
			}
		}

		/// <summary>
		/// Narrows the bars by 3 while the width is above 5, so from 6 the width drops to 3; at 5
		/// or less nothing happens.
		/// </summary>
		private void btnZoomOut_Click(object sender, System.EventArgs e)
		{
			if(m_Parent.TechBarWidth>5)
			{
				m_Parent.TechBarWidth-=3;
				m_Parent.m_bMirrorModify = true;
			}
		}

		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			m_Parent.btnSetting_Click(sender, e);
		}

		private void btnShowHistory_Click(object sender, System.EventArgs e)
		{
			m_Parent.btnHistory_Click(sender, e);
		}

		private void ckUnChange_CheckedChanged(object sender, System.EventArgs e)
		{
			if(CheckBoxNoContactEvent != null){
				CheckBoxNoContactEvent();
			}
		}

		/// <summary>
		/// Shows the hand cursor only when the button is enabled, because the designer sets Hand
		/// unconditionally.
		/// </summary>
		private void btnShowHistory_MouseEnter(object sender, System.EventArgs e)
		{
			if(!btnShowHistory.Enabled)
				this.btnShowHistory.Cursor = Cursors.Default;
			else
				this.btnShowHistory.Cursor = Cursors.Hand;
		}

		/// <summary>
		/// The order matters here. The checkbox value goes to the main window first, the static
		/// flag is then read back from MainWin.IchimokuKinkoHyoDraw, and the saved parameter copies
		/// the static flag, so all three end up holding what that property returns.
		/// </summary>
		private void checkBoxIchimokuKinkoHyoDraw_CheckedChanged(object sender, System.EventArgs e)
		{
			m_Parent.MainWin.IchimokuKinkoHyoDraw = ((System.Windows.Forms.CheckBox)sender).Checked;
			TechLineControl.IchimokuKinkoVisible = m_Parent.MainWin.IchimokuKinkoHyoDraw;
			m_Parent.techLineParameter.isIchimokuKinkoHyoDraw = TechLineControl.IchimokuKinkoVisible;
			m_Parent.m_bMirrorModify = true;
		}

		/// <summary>
		/// Same three-step propagation for the average line, through MainWin.AvgLineDraw.
		/// </summary>
		private void checkBoxDrawAvg_CheckedChanged(object sender, System.EventArgs e)
		{
			m_Parent.MainWin.AvgLineDraw = ((System.Windows.Forms.CheckBox)sender).Checked;
			TechLineControl.TechLineAvgPriceVisible = m_Parent.MainWin.AvgLineDraw;
			m_Parent.techLineParameter.isAvgLineDraw = TechLineControl.TechLineAvgPriceVisible;
			m_Parent.m_bMirrorModify = true;
		}

		/// <summary>
		/// Same three-step propagation for Bollinger Bands, through MainWin.BollingerBandsDraw.
		/// </summary>
		private void checkBoxBollingerBands_CheckedChanged(object sender, System.EventArgs e)
		{
			m_Parent.MainWin.BollingerBandsDraw = ((System.Windows.Forms.CheckBox)sender).Checked;
			TechLineControl.BollingerBandsVisible = m_Parent.MainWin.BollingerBandsDraw;
			m_Parent.techLineParameter.isBollingerBandsDraw = TechLineControl.BollingerBandsVisible;
			m_Parent.m_bMirrorModify = true;
		}
	}
}
