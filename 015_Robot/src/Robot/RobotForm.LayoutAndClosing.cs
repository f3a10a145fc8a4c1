/*
 * Builds several alternative screen arrangements inside panelCenter, loads a saved layout file,
 * shuts the form down, and routes incoming alarms to the alarm table and the user's chosen
 * notifications. Each layout method calls ClearFrames first. It then creates docked panels and
 * splitters and fills them with controls returned by the Setup* factory methods. The closing
 * handler runs each shutdown step in its own try block, saves settings, the layout and user data,
 * and then aborts the threads left in list_thread. Alarm messages collected by AddMsgToQueueAlarm
 * are drained by ProcessAlarm, which can pass them on to SetAlarmMultiOrderInformation.
 */
using System;
using System.Windows.Forms;

namespace Robot
{
	/// <summary>
	/// RobotForm 的摘要描述。
	/// </summary>
	public partial class RobotForm : System.Windows.Forms.Form
	{
		#region Layout
		/// <summary>
		/// 三分割 layout
		/// </summary>
		private void SetupLayout3()
		{ //三分割
			// Every layout builder here (SetupLayout3, SetupSinglePanel, SetupAsia_old,
			// VIPLayout_2) calls ClearFrames before adding anything to panelCenter.
			ClearFrames();

			this.Location = new System.Drawing.Point(0, 0);
			// This is paired with the ResumeLayout below, so docking runs once for the whole
			// container tree rather than after each Controls.Add.
			this.SuspendLayout();

			#region //Splitter
			// All splitters use TabIndex 0 and TabStop false, so keyboard tabbing skips them.
			System.Windows.Forms.Splitter splitter1 = new System.Windows.Forms.Splitter();
			splitter1.Name = "splitter1";
			splitter1.TabIndex = 0;
			splitter1.TabStop = false;
			System.Windows.Forms.Splitter splitter2 = new System.Windows.Forms.Splitter();
			splitter2.Name = "splitter2";
			splitter2.TabIndex = 0;
			splitter2.TabStop = false;
			System.Windows.Forms.Splitter splitter3 = new System.Windows.Forms.Splitter();
			splitter3.Name = "splitter3";
			splitter3.TabIndex = 0;
			splitter3.TabStop = false;
			System.Windows.Forms.Splitter splitter4 = new System.Windows.Forms.Splitter();
			splitter4.Name = "splitter4";
			splitter4.TabIndex = 0;
			splitter4.TabStop = false;
			#endregion

			#region //Panel
			// Location and Size are only starting values. Once the panel is docked Left, only its
			// 512 px width is kept, and the height comes from the parent.
			System.Windows.Forms.Panel panelQuotation = new System.Windows.Forms.Panel();
			panelQuotation.AutoScroll = true;
			panelQuotation.CausesValidation = false;
			panelQuotation.Dock = System.Windows.Forms.DockStyle.Left;
			panelQuotation.Location = new System.Drawing.Point(0, 0);
			panelQuotation.Name = "panelQuotation";
			panelQuotation.Size = new System.Drawing.Size(512, 384);
			panelQuotation.TabIndex = 15;

			System.Windows.Forms.Panel panelKline = new System.Windows.Forms.Panel();
			panelKline.AutoScroll = true;
			panelKline.Dock = System.Windows.Forms.DockStyle.Fill;
			panelKline.Location = new System.Drawing.Point(512, 0);
			panelKline.Name = "panelKline";
			panelKline.Size = new System.Drawing.Size(512, 384);
			panelKline.TabIndex = 16;

			System.Windows.Forms.Panel panelReport = new System.Windows.Forms.Panel();
			panelReport.AutoScroll = true;
			panelReport.Dock = System.Windows.Forms.DockStyle.Fill;
			panelReport.Location = new System.Drawing.Point(512, 384);
			panelReport.Name = "panelReport";
			panelReport.Size = new System.Drawing.Size(512, 384);
            panelReport.TabIndex = 20;

            System.Windows.Forms.Panel panelOrder = new System.Windows.Forms.Panel();
            panelOrder.Dock = System.Windows.Forms.DockStyle.Left;
            panelOrder.Location = new System.Drawing.Point(0, 384);
            // Only the Name differs by user type: "G" gets "panelGroupOrderBox" and everything
            // else gets "panelOrder". Docking and size are the same in both cases.
            if (Jalnotec.Client.ClientLogin.RealClientLogin.UserType == "G")
            {
                panelOrder.Name = "panelGroupOrderBox";
            }
            else
            {
                panelOrder.Name = "panelOrder";
            }

            panelOrder.Size = new System.Drawing.Size(512, 384);
            panelOrder.AutoScroll = true;
			panelOrder.TabIndex = 21;

			System.Windows.Forms.Panel panelDown = new System.Windows.Forms.Panel();
			// Docking is applied from the last-added control backward. panelOrder (Left) therefore
			// takes the left edge, splitter3 sits against it, and panelReport (Fill, added first)
			// takes what remains. Adding them in the opposite order would let the Fill panel claim
			// the space first.
			panelDown.Controls.Add(panelReport);
			splitter3.Dock = System.Windows.Forms.DockStyle.Left;
			panelDown.Controls.Add(splitter3);
			panelDown.Controls.Add(panelOrder);
			panelDown.Dock = System.Windows.Forms.DockStyle.Fill;
			// panelDown is added before splitter1 and panelTop. panelTop (Top, added last)
			// therefore gets the top 384 px, splitter1 lies under it, and panelDown fills the
			// rest.
			this.panelCenter.Controls.Add(panelDown);
			panelDown.Location = new System.Drawing.Point(0, 384);
			panelDown.Name = "panelDown";
			panelDown.Size = new System.Drawing.Size(1024, 384);

			System.Windows.Forms.Panel panelTop = new System.Windows.Forms.Panel();
			panelTop.Controls.Add(panelKline);
			// The same ordering rule applies in panelTop: panelQuotation (Left) is added last, so
			// it takes the left 512 px, splitter2 follows it, and panelKline fills the remainder.
			splitter2.Dock = System.Windows.Forms.DockStyle.Left;
			panelTop.Controls.Add(splitter2);
			splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelCenter.Controls.Add(splitter1);
			panelTop.Controls.Add(panelQuotation);
			panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelCenter.Controls.Add(panelTop);
			panelTop.Location = new System.Drawing.Point(0, 0);
			panelTop.Name = "panelTop";
			panelTop.Size = new System.Drawing.Size(1024, 384);
			#endregion //panel

			this.ResumeLayout();

			// Layout is resumed and then suspended again, so the docking pass has run before the
			// content controls are built. The sizes handed to SetupQuotationBoardList and
			// SetupOrder are the docked sizes.
			this.SuspendLayout();
			Jalnotec.UI.QuotationBoardList quotationBoardlist = this.SetupQuotationBoardList(panelQuotation.Size, 0, null);
			panelQuotation.Controls.Add(quotationBoardlist);
			Rensaren.Browser.TechlineControl techlineControl1 = SetupTechline();
			panelKline.Controls.Add(techlineControl1);
			// Both branches add the same control. An order control appears only when the
			// lowercased company name matches the literal and the user type is "F" or "G". For any
			// other combination panelOrder stays empty.
			if (Jalnotec.Client.CompanyInfo.CompanyName.ToLower() == "rensaren" && Jalnotec.Client.ClientLogin.RealClientLogin.UserType == "F")
			{
				panelOrder.Controls.Add((Control)this.SetupOrder(panelOrder.Size));
			}
			else if (Jalnotec.Client.CompanyInfo.CompanyName.ToLower() == "rensaren" && Jalnotec.Client.ClientLogin.RealClientLogin.UserType == "G")
			{
				panelOrder.Controls.Add((Control)this.SetupOrder(panelOrder.Size));
			}
			// The report window is added for every user, whatever the order-panel outcome.
			panelReport.Controls.Add(this.SetupReportWindow());
			this.ResumeLayout();
		}
		/// <summary>
		/// 個人版 layout
		/// </summary>
		/// <param name="again"></param>
		private void SetupSinglePanel(bool again)
		{
			// The form and panelCenter are both suspended here and resumed in the reverse order at
			// the end.
			this.SuspendLayout();
			this.panelCenter.SuspendLayout();
			ClearFrames();

			// When again is true, only ClearFrames runs and no new panel or board list is built.
			if (!again)
			{
				System.Windows.Forms.Panel panel_top = new System.Windows.Forms.Panel();

				panel_top.Name = "panel_top";
				panel_top.Location = new System.Drawing.Point(0, 0);
				panel_top.Dock = System.Windows.Forms.DockStyle.Fill;
				// The size is set explicitly although Fill will resize the panel. This lets the
				// board list below start at panelCenter's current client size.
				panel_top.Size = new System.Drawing.Size(this.panelCenter.Width, this.panelCenter.Height);
				this.panelCenter.Controls.Add(panel_top);
				// The fourth argument is a fixed string passed to this overload of
				// SetupQuotationBoardList. The other two arguments are the same 0 and null used in
				// SetupLayout3.
				Rensaren.Browser.QuotationBoardlist quotationBoardlist = this.SetupQuotationBoardList(new System.Drawing.Size(panel_top.Width, panel_top.Height), 0, null, "台灣期交所 TIM 近二月");
				quotationBoardlist.AutoScroll = true;
				quotationBoardlist.Dock = DockStyle.Fill;
				panel_top.Controls.Add(quotationBoardlist);

			}
			this.panelCenter.ResumeLayout();
			this.ResumeLayout();
		}

		/// <summary>
		/// SetupAsia
		/// </summary>
		private void SetupAsia()
		{
			// SetupAsia shows a service-suspended notice and builds no layout.
			System.Windows.Forms.MessageBox.Show("本服務因系統維護中，暫停提供此服務，若有疑問，\n\n請洽您的專屬營業員或洽詢本公司客服交易部，\n\n竭誠為您服務，謝謝！", "訊息");
		}
		private void SetupAsia_old()
		{
		
			this.SuspendLayout();
			ClearFrames();
			this.Location = new System.Drawing.Point(0, 0);
			System.Windows.Forms.Panel panel_top = new System.Windows.Forms.Panel();

			panel_top.Name = "panel_top";
			panel_top.Location = new System.Drawing.Point(0, 0);
			panel_top.Dock = System.Windows.Forms.DockStyle.Top;
			// Integer division runs before the multiply. For example, a height of 600 gives
			// 600/3*2 = 400 for the top, and the bottom starts at 400 with 200 px. With 601 the
			// result is still 400/200, and the Fill dock absorbs the spare pixel.
			panel_top.Size = new System.Drawing.Size(this.panelCenter.Width, this.panelCenter.Height / 3 * 2);
			System.Windows.Forms.Panel panel_buttom = new System.Windows.Forms.Panel();

			panel_buttom.Name = "panel_buttom";
			panel_buttom.Location = new System.Drawing.Point(0, this.panelCenter.Height / 3 * 2);
			panel_buttom.Dock = System.Windows.Forms.DockStyle.Fill;
			panel_buttom.Size = new System.Drawing.Size(this.panelCenter.Width, this.panelCenter.Height / 3);


			System.Windows.Forms.Panel panelOptionQuotation = new System.Windows.Forms.Panel();
			panelOptionQuotation.Name = "panelOptionQuotation";
			panelOptionQuotation.Dock = System.Windows.Forms.DockStyle.Fill;
			panelOptionQuotation.Location = new System.Drawing.Point(0, 0);
			// For a panel_top width of 1200, this gives 1200/6*4+30 = 830 for the option board and
			// 1200/6*2-30 = 370 for the chart, together 1200. Docking then replaces these starting
			// sizes.
			panelOptionQuotation.Size = new System.Drawing.Size(panel_top.Width / 6 * 4 + 30, panel_top.Height);

			System.Windows.Forms.Panel panelKline = new System.Windows.Forms.Panel();
			panelKline.Name = "panelKline";
			panelKline.Dock = System.Windows.Forms.DockStyle.Right;
			panelKline.Location = new System.Drawing.Point(panel_top.Width / 6 * 2 + 30, 0);
			panelKline.Size = new System.Drawing.Size(panel_top.Width / 6 * 2 - 30, panel_top.Height);

			System.Windows.Forms.Panel panelQuotation1 = new System.Windows.Forms.Panel();
			panelQuotation1.Name = "panelQuotation";
			panelQuotation1.Dock = System.Windows.Forms.DockStyle.Fill;
			panelQuotation1.Location = new System.Drawing.Point(0, panel_top.Height);
			panelQuotation1.Size = new System.Drawing.Size(panel_buttom.Width / 2, panel_buttom.Height);

			System.Windows.Forms.Panel panelQuotation = new System.Windows.Forms.Panel();
			panelQuotation.Name = "panelQuotation";
			panelQuotation.Dock = System.Windows.Forms.DockStyle.Right;
			panelQuotation.Location = new System.Drawing.Point(panel_top.Width / 6 * 2, panel_top.Height);
			panelQuotation.Size = new System.Drawing.Size(panel_buttom.Width / 2, panel_buttom.Height);

			System.Windows.Forms.Splitter splitter1 = new System.Windows.Forms.Splitter();
			splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			System.Windows.Forms.Splitter splitter2 = new System.Windows.Forms.Splitter();
			splitter2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			splitter2.Dock = System.Windows.Forms.DockStyle.Right;
			System.Windows.Forms.Splitter splitter3 = new System.Windows.Forms.Splitter();
			splitter3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			splitter3.Dock = System.Windows.Forms.DockStyle.Right;


			// panel_buttom (Fill) is added first and panel_top (Top) last, so panel_top is docked
			// at the top, splitter1 under it, and the bottom panel takes the rest.
			this.panelCenter.Controls.Add(panel_buttom);
			this.panelCenter.Controls.Add(splitter1);
			this.panelCenter.Controls.Add(panel_top);
			// Inside each half the Fill panel is added first and the Right-docked panel last.
			// panelQuotation and panelKline therefore hold the right edges, with their splitters
			// next to them.
			panel_buttom.Controls.Add(panelQuotation1);
			panel_buttom.Controls.Add(splitter3);
			panel_buttom.Controls.Add(panelQuotation);
			panel_top.Controls.Add(panelOptionQuotation);
			panel_top.Controls.Add(splitter2);
			panel_top.Controls.Add(panelKline);

			#region testKline
			// The chart is bound to a board built from hard-coded key values rather than one
			// chosen by the user.
			Jalnotec.Stocks.QuotationBoard board = new Jalnotec.Stocks.QuotationBoard("", "大阪日經706買17500");
			board.AddFutureKey("FFs", "18", "C", "8", "8", "17500");
			Rensaren.Browser.TechlineControl techlineControl1 = new Rensaren.Browser.TechlineControl(board);
			panelKline.Controls.Add(techlineControl1);
			#endregion

			#region 下單選擇權報價
			//下單選擇權報價
			Jalnotec.UI.OptionPriceBoard optionPriceBoard = SetupOptionPriceBoard("大阪日經權", panelOptionQuotation.Size);
			optionPriceBoard.Dock = DockStyle.Fill;
			panelOptionQuotation.Controls.Add(optionPriceBoard);
			#endregion

			#region 報價板
			//報價板
			Rensaren.Browser.QuotationBoardlist quotationBoardlist1 = this.SetupQuotationBoardList(new System.Drawing.Size(panel_buttom.Width / 2, panel_buttom.Height), 0, null, "台灣期交所 TIM 近二月");
			quotationBoardlist1.AutoScroll = true;
			quotationBoardlist1.Dock = DockStyle.Fill;
			panelQuotation.Controls.Add(quotationBoardlist1);

			// Both board lists are created at half the bottom panel's width. Their final widths
			// come from the Right and Fill docking of their parent panels.
			Rensaren.Browser.QuotationBoardlist quotationBoardlist2 = this.SetupQuotationBoardList(new System.Drawing.Size(panel_buttom.Width / 2, panel_buttom.Height), 0, null, "亞洲商品");
			quotationBoardlist2.AutoScroll = true;
			quotationBoardlist2.Dock = DockStyle.Fill;
			panelQuotation1.Controls.Add(quotationBoardlist2);
			#endregion
			this.ResumeLayout();
			
		}

		/// <summary>
		/// Each click rebuilds the three-way layout from scratch through SetupLayout3.
		/// </summary>
		private void mItemViewLayoutSetup1_Click(object sender, System.EventArgs e)
		{
			SetupLayout3();
		}

		/// <summary>
		/// VipLayout
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void VIPLayout_2(object sender, System.EventArgs e)
		{
			#region 新畫面規劃

			// Only panelCenter's layout is suspended here, and it is resumed at the end. The form
			// itself is not suspended.
			this.panelCenter.SuspendLayout();

			#region 分割畫面及版面融合
			// 分割畫面
			ClearFrames();
			this.Location = new System.Drawing.Point(0, 0);

			System.Windows.Forms.Splitter splitter1 = new System.Windows.Forms.Splitter();
			splitter1.Dock = System.Windows.Forms.DockStyle.Left;
			splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			System.Windows.Forms.Splitter splitter2 = new System.Windows.Forms.Splitter();
			splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			System.Windows.Forms.Splitter splitter3 = new System.Windows.Forms.Splitter();
			splitter3.Dock = System.Windows.Forms.DockStyle.Top;
			splitter3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			System.Windows.Forms.Splitter splitter4 = new System.Windows.Forms.Splitter();
			splitter4.Dock = System.Windows.Forms.DockStyle.Top;
			splitter4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			System.Windows.Forms.Splitter splitter5 = new System.Windows.Forms.Splitter();
			splitter5.Dock = System.Windows.Forms.DockStyle.Top;
			splitter5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			System.Windows.Forms.Panel panel_Left = new System.Windows.Forms.Panel();
			// Widths divide first, then multiply. A panelCenter width of 1000 gives 1000/25 = 40,
			// so 40*14 = 560 for the left side and 40*11 = 440 for the right. A width of 1010
			// still gives 560 and 440, because the remainder is dropped.
			panel_Left.Width = this.panelCenter.Width / 25 * 14;
			panel_Left.Height = this.panelCenter.Height;
			panel_Left.Dock = System.Windows.Forms.DockStyle.Left;
			panel_Left.Name = "panel_Left";

			System.Windows.Forms.Panel panel_right = new System.Windows.Forms.Panel();
			panel_right.Width = this.panelCenter.Width / 25 * 11;
			panel_right.Height = this.panelCenter.Height;
			panel_right.Dock = System.Windows.Forms.DockStyle.Fill;
			panel_right.Name = "panel_right";

			System.Windows.Forms.Panel panelleft_Button = new System.Windows.Forms.Panel();
			// With a width of 1000: 1000/130 = 7, so 7*102 = 714. With a height of 600: 600/120 =
			// 5, so 5*70 = 350. Because the panel docks Fill, these values are only starting
			// sizes.
			panelleft_Button.Width = this.panelCenter.Width / 130 * 102;
			panelleft_Button.Height = this.panelCenter.Height / 120 * 70;
			panelleft_Button.Dock = System.Windows.Forms.DockStyle.Fill;
			panelleft_Button.Name = "panelleft_Button";
            #endregion

            #region 左半邊
            System.Windows.Forms.Panel panelOptionQuotation = new System.Windows.Forms.Panel();
			panelOptionQuotation.Width = this.panelCenter.Width / 25 * 14;
			// For a height of 600 the left column's parts are 5*50 = 250 (option board), 5*40 =
			// 200 (first wave) and 5*30 = 150 (second wave). The last is Fill, so it takes
			// whatever height is left.
			panelOptionQuotation.Height = this.panelCenter.Height / 120 * 50;
			panelOptionQuotation.Location = new System.Drawing.Point(0, 0);
			panelOptionQuotation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelOptionQuotation.Dock = System.Windows.Forms.DockStyle.Top;
			//下單選擇權報價
			panelOptionQuotation.Controls.Add(SetupOptionPriceBoard(panelOptionQuotation.Size));
			// 記錄畫面
			panelOptionQuotation.Name = "panelOptionQuotation";

			System.Windows.Forms.Panel panelWave1 = new System.Windows.Forms.Panel();
			panelWave1.Width = this.panelCenter.Width / 25 * 14;
			panelWave1.Height = this.panelCenter.Height / 120 * 40;
			panelWave1.Location = new System.Drawing.Point(0, panelOptionQuotation.Height);
			panelWave1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelWave1.Dock = System.Windows.Forms.DockStyle.Top;
			//買權波段圖
			Jalnotec.Stocks.QuotationBoard tradeO7500 = new Jalnotec.Stocks.QuotationBoard("", "台指612買7500");
			tradeO7500.AddFutureKey("TIM", "TXO", "C", "6", "12", "7500.0000");
			// Each wave panel gets its own control from a separate argument-less SetupWAVEControl
			// call.
			panelWave1.Controls.Add(SetupWAVEControl());
			// 記錄畫面
			panelWave1.Name = "panelWave";

			System.Windows.Forms.Panel panelWave2 = new System.Windows.Forms.Panel();
			panelWave2.Width = this.panelCenter.Width / 25 * 14;
			panelWave2.Height = this.panelCenter.Height / 120 * 30;
			panelWave2.Location = new System.Drawing.Point(0, panelWave1.Top + panelWave1.Height);
			panelWave2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelWave2.Dock = System.Windows.Forms.DockStyle.Fill;
			panelWave2.AutoScroll = false;
			panelWave2.AllowDrop = false;
			//賣權波段圖
			Jalnotec.Stocks.QuotationBoard tradeO7000 = new Jalnotec.Stocks.QuotationBoard("", "台指612賣7000");
			tradeO7000.AddFutureKey("TIM", "TXO", "P", "6", "12", "7000.0000");
			panelWave2.Controls.Add(SetupWAVEControl());
			// 記錄畫面
			panelWave2.Name = "panelWave";

			System.Windows.Forms.Panel panelReport = new System.Windows.Forms.Panel();
			// The right column uses width/130*28. A width of 1000 gives 7*28 = 196 before docking
			// resizes it.
			panelReport.Width = this.panelCenter.Width / 130 * 28;
			panelReport.Height = this.panelCenter.Height / 120 * 50;
			// This Location is worked out from panelWave1's undocked position. The Top dock later
			// overrides it.
			panelReport.Location = new System.Drawing.Point(panelWave1.Left + panelWave1.Width, panelOptionQuotation.Top + panelOptionQuotation.Height);
			panelReport.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelReport.AllowDrop = true;
			panelReport.AutoScroll = true;

			panelReport.Dock = System.Windows.Forms.DockStyle.Top;
			panelReport.Controls.Add(SetupReportWindow());
			// 記錄畫面
			panelReport.Name = "panelReport";

			System.Windows.Forms.Panel panelOrder = new System.Windows.Forms.Panel();
			panelOrder.Width = this.panelCenter.Width / 130 * 28;
			panelOrder.Height = this.panelCenter.Height / 120 * 40;
			panelOrder.Location = new System.Drawing.Point(panelReport.Left, panelReport.Top + panelReport.Height);
			panelOrder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelOrder.AllowDrop = true;
			panelOrder.AutoScroll = true;
			panelOrder.Dock = System.Windows.Forms.DockStyle.Top;
			// If the user type is neither "F" nor "G", panelOrder gets no content and no Name.
			if (Jalnotec.Client.ClientLogin.RealClientLogin.UserType == "F")
			{
				panelOrder.Controls.Add((Control)this.SetupOrder(panelOrder.Size));
				// 記錄畫面
				panelOrder.Name = "panelOrder";
			}
			else if (Jalnotec.Client.ClientLogin.RealClientLogin.UserType == "G")
			{
				panelOrder.Controls.Add((Control)this.SetupOrder(panelOrder.Size));
				panelOrder.Name = "panelGroupOrderBox";
			}

			System.Windows.Forms.Panel panelWave3 = new System.Windows.Forms.Panel();			
			panelWave3.Width = this.panelCenter.Width / 130 * 28;
			panelWave3.Height = this.panelCenter.Height / 120 * 30;
			panelWave3.Location = new System.Drawing.Point(panelOrder.Left, panelOrder.Top + panelOrder.Height);
			panelWave3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelWave3.AllowDrop = true;
			panelWave3.Dock = System.Windows.Forms.DockStyle.Fill;
			//右上波段圖
			Jalnotec.Stocks.QuotationBoard wave3 = new Jalnotec.Stocks.QuotationBoard("I1001", "上市加權");
			wave3.AddFutureKey("     ", "I1001", "", "", "", "");
			panelWave3.Controls.Add(SetupWAVEControl());
			// 記錄畫面
			panelWave3.Name = "panelWave";
			#endregion

			this.panelCenter.Controls.Add(splitter1);
			panel_Left.Controls.Add(splitter2);
			// panelWave3 (Fill) goes in first and panelReport (Top) last. Docking therefore stacks
			// panelReport, splitter4, panelOrder and splitter5 from the top, and panelWave3 fills
			// the remainder.
			panel_right.Controls.Add(panelWave3);
			panel_right.Controls.Add(splitter5);
			panel_right.Controls.Add(panelOrder);
			panel_right.Controls.Add(splitter4);
			panel_right.Controls.Add(panelReport);
			this.panelCenter.Controls.Add(panel_right);
			// panelWave1 (Top) is added after panelWave2 (Fill), so panelWave1 sits above
			// splitter3 and panelWave2 fills below.
			panelleft_Button.Controls.Add(panelWave2);
			panelleft_Button.Controls.Add(splitter3);
			panelleft_Button.Controls.Add(panelWave1);
			panel_Left.Controls.Add(panelleft_Button);
			// panelOptionQuotation is the last Top-docked panel added to panel_Left, so it is
			// placed above panelleft_Button, which fills the rest.
			panel_Left.Controls.Add(panelOptionQuotation);
			this.panelCenter.Controls.Add(panel_Left);
			#endregion
			this.panelCenter.ResumeLayout();
		}
		#endregion

		#region 載入畫面配置
		private void mItemLoadLayout_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog openFileDialog1 = new OpenFileDialog();
			string workdir = System.IO.Directory.GetCurrentDirectory();
			// The dialog starts in the Layout folder under the current directory, captured before
			// the dialog opens.
			openFileDialog1.InitialDirectory = workdir + "\\Layout";
			openFileDialog1.DefaultExt = "lay";
			openFileDialog1.Filter = "Robot Layout (*.lay)|*.lay";
			if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// The file dialog can change the process's current directory. Restoring workdir
				// keeps relative paths such as "Data\\AppSets.xml" and "Data\\MainLayout.bin",
				// used at closing, pointing where they did before.
				System.IO.Directory.SetCurrentDirectory(workdir);
				try
				{
					// This is an exact string comparison with the full path, so only that exact
					// path form is rejected for non-"G" users under the matching company name.
					if (openFileDialog1.FileName == workdir + "\\Layout\\VIPLayout.lay" && Jalnotec.Client.CompanyInfo.CompanyName.ToLower() =="rensaren" && Jalnotec.Client.ClientLogin.RealClientLogin.UserType != "G")
					{
						System.Windows.Forms.MessageBox.Show("非群組帳號,無法使用!");
						return;
					}
					if (openFileDialog1.FileName != "")
					{
						// Open managed forms are closed before LoadDefaultLayout builds the new
						// layout. A failure anywhere in this block is only logged.
						if (this.manageForms != null)
						{
							this.manageForms.CloseAllForm();
						}
						this.LoadDefaultLayout(openFileDialog1.FileName);
					}
				}
				catch (System.Exception ex)
				{
					Jalnotec.Common.EventLogs.WriteLine("載入畫面配置選項" + ex.Message);
				}
				
			}
		}

		private void menuItemManageFormInterface_Click(object sender, System.EventArgs e)
		{
			// Checked is the opposite of visibility. Clicking while checked shows manageForms and
			// unchecks the item, and clicking while unchecked hides it and checks the item. So
			// Checked = true means the manager is hidden.
			if (this.menuItemManageFormInterface.Checked)
			{
				if (this.manageForms != null)
				{
					this.manageForms.Visible = true;
				}
				this.menuItemManageFormInterface.Checked = false;
			}
			else
			{
				if (this.manageForms != null)
				{
					this.manageForms.Visible = false;
				}
				this.menuItemManageFormInterface.Checked = true;
			}
		}
		#endregion

		#region RobotForm_Closing
		private void RobotForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		
			#region 釋放 RobotForm 裏，不確定是否正確關掉的 Thread

			try
			{

				// Each service is stopped in its own try block, so an exception from one is logged
				// and the following steps still run.
				try
				{
					if (specOrderProcess != null)
					{
						specOrderProcess.Stop();
						Jalnotec.Common.EventLogs.WriteLine($"RobotForm_Closing() 停止特殊單 : ");
					}

				}catch(Exception exx1)
				{
					Jalnotec.Common.EventLogs.WriteLine($"RobotForm_Closing() 停止特殊單 Exception : {exx1.ToString()}");
				}

				try
				{
					if (this.AlarmMusic != null)
					{
						this.AlarmMusic.StopPlay();
						this.AlarmMusic.Close();
					}
				}
				catch(Exception exx2)
				{
					Jalnotec.Common.EventLogs.WriteLine($"RobotForm_Closing Exception : {exx2.ToString()}");
				}

				try
				{
					// The send-order API is closed only when its special-function right is
					// anything other than Disable.
					if ( Jalnotec.Client.ClientLogin.RealClientLogin.
						SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.SendOrderAPI) != 
						Jalnotec.Client.ClientLogin.SpecFuncRightLevel.Disable)
					{
						sendorderapi.SendOrderAPI_Close();
					}
				}
				catch (Exception exx3)
				{
					Jalnotec.Common.EventLogs.WriteLine($"sendorderapi.SendOrderAPI_Close() Exception : {exx3.ToString()}");
				}

				// Logout runs inside the outer try. If it throws, the settings file below is not
				// written.
				Logout();

				System.Windows.Forms.FormWindowState state = this.WindowState;
				// A fresh AppSets object carries only the window state and the DDE menu flag. The
				// flag is read before InitalizeDDE(false) runs.
				Jalnotec.Common.AppSets sets = new Jalnotec.Common.AppSets();
				sets.CloseWindowState = state.ToString();
				sets.EnableDDE = this.mItemDDE.Checked;

				Jalnotec.Common.EventLogs.WriteLine("Closing DDE server ... ");
				this.InitalizeDDE(false);
				Jalnotec.Common.EventLogs.WriteLine("Closed DDE server ");

				// The relative path depends on the current directory, which mItemLoadLayout_Click
				// restores after its dialog.
				Jalnotec.Common.AppSets.WriteXml("Data\\AppSets.xml", sets);

			}
			catch (System.Exception)
			{
			
			}
			try
			{
				// The layout is saved only when the exit-save menu item is checked, and it
				// overwrites the main layout file each time.
				if (this.mItemExitSaveLayout.Checked)
				{
					this.SaveLayoutData("Data\\MainLayout.bin");
				}
			}
			catch (System.Exception)
			{
			
			}
			try
			{
				this.SaveUserInformation();
			}
			catch (System.Exception)
			{
			}
			
			try
			{
				if (this.notifyIconRobot.Visible)
				{
					this.notifyIconRobot.Visible = false;
				}
			}
			catch (System.Exception)
			{
			}

			try
			{
				// The timers are stopped first, then netClient and the report clients are closed.
				// An exception here skips the rest of this block but is logged.
				this.timerAlarm.Stop();
				this.timerMessageShow.Stop();
				this.timerReport.Stop();
				this.timer_main.Stop();

				if (this.netClient != null)
				{
					this.netClient.Close();
				}
				this.stopAllReportClient();
			}
			catch(System.Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteLine(" RobotForm.Closing() 關閉視窗釋放物件時，" + ex.ToString());
			}
			#endregion

			try
			{
				// The counter limits the whole loop, not each thread. Every pass handles
				// list_thread[0] and removes it, so at most 100 entries are processed and any
				// beyond that stay in the list.
				int WaitThreadTimes = 100; //一個 thread 若 100 次未結束，就停止
				for (int ii = 0; (this.list_thread.Count > 0) && (ii < WaitThreadTimes); ii++)
				{
					try
					{
						System.Threading.Thread th = (System.Threading.Thread)list_thread[0];
						// Threads that are Unstarted or Stopped are skipped. Any other state,
						// including a null entry check, leads to Abort only for live threads.
						if (th != null && (th.ThreadState & 
							(System.Threading.ThreadState.Unstarted | System.Threading.ThreadState.Stopped))==0)
						{
							th.Abort();
						}
					}
					catch (Exception exx1)
					{
						Jalnotec.Common.EventLogs.WriteLine($"list_thread[0].Abort() Exception : {ii}\t{exx1.Message}");
					}

					try
					{
						// Removal has its own try, so an exception from Abort still lets the entry
						// be removed and the loop advance to the next thread.
						list_thread.RemoveAt(0);
					}
					catch(Exception exx2)
					{
						Jalnotec.Common.EventLogs.WriteLine($"list_thread.RemoveAt(0) Exception : {exx2.Message}");
					}
				}
			}
			catch(Exception exx0)
			{
				Jalnotec.Common.EventLogs.WriteLine($"delele Thread : {exx0.Message}");
			}
			Jalnotec.Common.EventLogs.WriteLine($"RobotForm_Closing() end \t{e.Cancel}");
			// Cancel is forced to false after logging its earlier value, so the form closes
			// whatever an earlier handler set.
			e.Cancel = false;
		}

		private void stopAllReportClient()
		{

			// Each client is stopped inside its own try. An entry that fails the cast or the Stop
			// call is logged, and the loop continues with the rest.
			for (int i = 0; i < this.reportClientList.Count; i++)
			{
				try
				{
					Jalnotec.Client.ReportClient client = (Jalnotec.Client.ReportClient)this.reportClientList[i];
					client.Stop();
				}
				catch (System.Exception ex)
				{
					Jalnotec.Common.EventLogs.WriteLine("stopAllReportClient() Excepiotn : " + ex.Message);
				}
			}
		}

		private void SaveUserInformation()
		{
			try
			{
				// FileMode.Create replaces any existing file, so each save overwrites the previous
				// user settings completely.
				System.IO.Stream stream = new System.IO.FileStream("Data\\UserSetup.bin", System.IO.FileMode.Create);
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				formatter.Serialize(stream, this.UserInfo);
				stream.Close();
			}
			catch (System.Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("儲存使用者的設定發生錯誤，" + ex.Message);
			}
		}

		#endregion

		#region 警訊初始化

		/// <summary>
		/// Messages are enqueued in list order, so ProcessAlarm handles them first-in, first-out.
		/// </summary>
		private void AddMsgToQueueAlarm(System.Collections.ArrayList alist)
		{
			for (int i = 0; i < alist.Count; i++)
			{
				this.queueAlarmMessage.Enqueue(alist[i]);
			}
		}

		private void ProcessAlarm(System.Collections.Queue queue)
		{
			try
			{
				// The loop drains the queue completely. An exception ends the loop, and any
				// messages still queued wait for the next call.
				while (queue.Count > 0)
				{
					Jalnotec.Stocks.AlarmMessage msg = (Jalnotec.Stocks.AlarmMessage)queue.Dequeue();
					object[] values = new object[]{msg.State, msg.Name}; 
					// Rows.Find with two values needs dtAlarms to have a two-column primary key in
					// State, Name order. A message matching an existing row is dropped with no row
					// and no notification.
					System.Data.DataRow row = this.dtAlarms.Rows.Find(values); //使用trigger 條件 andor trigger name 找到警訊

					if (row == null) //if 找不到該警訊
					{
						try
						{
							// The table is locked only while the new row is built and inserted.
							// The notification steps below run outside the lock.
							System.Threading.Monitor.Enter(this.dtAlarms);
							System.Data.DataRow _row = this.dtAlarms.NewRow();
							_row["AlarmState"] = msg.State;
							// Only the time of day is stored, so alarms from different days show
							// the same ReportTime format.
							_row["ReportTime"] = msg.AlarmTime.ToString("HH:mm:ss");
							_row["Name"] = msg.Name;
							_row["Message"] = msg.Message;
							_row["FillPrice"] = msg.Price;
							_row["AlarmObject"] = msg;
							// Inserting at index 0 keeps the newest alarm at the top of the table.
							this.dtAlarms.Rows.InsertAt(_row, 0); //插入警訊視窗內
						}
						catch (System.Exception ex)
						{
							Jalnotec.Common.EventLogs.WriteErrorLog("Alarms Table Add Error" + ex.Message);
						}
						finally
						{
							System.Threading.Monitor.Exit(this.dtAlarms);
						}

						//===== 如果設定 右下角圖示通知是開啟的狀態 =======
						if (this.UserInfo.EnableSmallIcon) // 如果設定為開啟時
						{ 
							if (this.AlarmNotifyIcon == null)
							{
								// The icon is loaded from the embedded resource once, on the first
								// alarm, and reused afterwards.
								this.AlarmNotifyIcon = new System.Drawing.Icon(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Robot.Rensaren.ico"));
							}
							this.notifyIconRobot.Icon = this.AlarmNotifyIcon;
							this.notifyIconRobot.Visible = true; //出現在右下角
						}

						//============== 將警訊移至最上層 =================
						try
						{
							// Only the first form in alistAlarm is shown, restored to Normal and
							// activated.
							if (this.UserInfo.EnableAlarmTopForm && this.alistAlarm.Count > 0)
							{
								System.Windows.Forms.Form form = (System.Windows.Forms.Form)this.alistAlarm[0];
								if (!(form.Visible))
								{
									form.Show();
								}
								form.WindowState = System.Windows.Forms.FormWindowState.Normal;
								form.Activate();
							}
						}
						catch (System.Exception ex)
						{
							Jalnotec.Common.EventLogs.WriteErrorLog("警示視窗移至上層發生錯誤!!" + ex.Message);
						}

						//========== 訊息提示盒 ==========
						if (this.UserInfo.EnableAlarmMessageBox)
						{
							Jalnotec.UI.EventMessageBoxMsg messageBoxMsg = new Jalnotec.UI.EventMessageBoxMsg();
							messageBoxMsg.Title = msg.Name + "  " + msg.AlarmTime;
							messageBoxMsg.Content = msg.Message;
							// No box is shown here. The message is appended to alistPopMessages
							// and timerMessageShow is enabled.
							this.alistPopMessages.Add(messageBoxMsg);

							this.timerMessageShow.Enabled = true;
						}

						//==== 警示顯示所有交易個股複數下單列 =====
						if (this.UserInfo.EnableAlarmMultiOrderBar)
						{
							this.SetAlarmMultiOrderInformation(msg);
						}
						//====== 自動開啟下單單 ========
						if (this.UserInfo.EnableAlarmAutoOpenOrder)
						{
							this.SetAlarmOrderInformation(msg);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("處理警訊時發生錯誤!!" + ex.Message);
			}

		}

		private void SetAlarmMultiOrderInformation(Jalnotec.Stocks.AlarmMessage msg)
		{
			// The foreach casts every entry of the static list to CommonUIRule, and only entries
			// that also implement IMultiOrder are updated.
			foreach (Rensaren.Common.CommonUIRule item in RobotForm.ArrayList_Common)
			{
				if (item is Rensaren.Order.IMultiOrder)
				{
					Rensaren.Order.IMultiOrder multiOrder = item as Rensaren.Order.IMultiOrder;
					Jalnotec.Order.MutiOrderGrid orderGrid = multiOrder.MultiOrderGrid;

					// State picks which kind field applies: 1 uses UnderPriceOrderKind, 0 uses
					// OverPriceOrderKind and 2 uses BigAmountOrderKind. Kind 1 fills the buy-price
					// label and kind 2 the sell-price label. Any other state or kind leaves the
					// grid unchanged.
					if (msg.State == 1)
					{
						if (msg.LowData.UnderPriceOrderKind == 1)
						{
							// OrderPrice is written onto the message's shared LowData before
							// SetInformation. Every multi-order grid therefore receives the same
							// formatted price, and the value stays on the message afterwards.
							msg.LowData.OrderPrice = Jalnotec.Messages.Display.FixPointToString(msg.LowData.BailBuyPrice, (int)msg.LowData.FixPoint, (int)msg.LowData.Denominator);
							orderGrid.SetInformation(msg.LowData, "labBailBuyPrice", msg.Lot);
						}
						else if (msg.LowData.UnderPriceOrderKind == 2)
						{
							msg.LowData.OrderPrice = Jalnotec.Messages.Display.FixPointToString(msg.LowData.BailSellPrice, (int)msg.LowData.FixPoint, (int)msg.LowData.Denominator);
							orderGrid.SetInformation(msg.LowData, "labBailSalePrice", msg.Lot);
						}
					}
					else if (msg.State == 0)
					{
						if (msg.LowData.OverPriceOrderKind == 1)
						{
							msg.LowData.OrderPrice = Jalnotec.Messages.Display.FixPointToString(msg.LowData.BailBuyPrice, (int)msg.LowData.FixPoint, (int)msg.LowData.Denominator);
							orderGrid.SetInformation(msg.LowData, "labBailBuyPrice", msg.Lot);
						}
						else if (msg.LowData.OverPriceOrderKind == 2)
						{
							msg.LowData.OrderPrice = Jalnotec.Messages.Display.FixPointToString(msg.LowData.BailSellPrice, (int)msg.LowData.FixPoint, (int)msg.LowData.Denominator);
							orderGrid.SetInformation(msg.LowData, "labBailSalePrice", msg.Lot);
						}
					}
					else if (msg.State == 2)
					{

						if (msg.LowData.BigAmountOrderKind == 1)
						{
							msg.LowData.OrderPrice = Jalnotec.Messages.Display.FixPointToString(msg.LowData.BailBuyPrice, (int)msg.LowData.FixPoint, (int)msg.LowData.Denominator);
							orderGrid.SetInformation(msg.LowData, "labBailBuyPrice", msg.Lot);
						}
						else if (msg.LowData.BigAmountOrderKind == 2)
						{
							msg.LowData.OrderPrice = Jalnotec.Messages.Display.FixPointToString(msg.LowData.BailSellPrice, (int)msg.LowData.FixPoint, (int)msg.LowData.Denominator);
							orderGrid.SetInformation(msg.LowData, "labBailSalePrice", msg.Lot);				
						}
					}
				}
			}

		}
		#endregion
	}
}
