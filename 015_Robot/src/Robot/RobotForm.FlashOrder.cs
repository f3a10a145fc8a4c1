//RobotForm.cs
using System;
using System.Drawing;
using System.Timers ;
using System.Threading ;
using Rensaren;
using Rensaren.Browser ;
using Rensaren.Common;
using System.Windows.Forms;
using static DALREBEX.FUNCTION.Flash5 ;
using Jalnotec.Stocks ;
using Jalnotec.UI;
using DALREBEX.GALDELOR.GlobalVInfo ;

namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form 
	{

		/// <summary>
		/// 直接送單 (含送單風控, 停損單, 反向單)
		/// </summary>
		private void DirectSendOrder(string sender, object _qb, string Name, string Qty, string Opens, string NewOrder, string DayTrade, string Account, string company, SpecOrderInfo.SpecOrderTypeEnum specType, object condition)
		{
			// Stays false until SendOrder returns. It decides whether the log text after the send
			// reads as a success or a failure, and whether an error box is shown.
			bool isSuccess = false;
			string errMsg = "";
			// Tab-terminated prefix naming the sending component. It starts every log line and
			// message that this method writes.
			string compName = "[" + getComponentName(sender) + "]\t";
			// The cast runs before any branch. A _qb that is not a QuotationBoard throws here, and
			// nothing is opened, registered or sent.
			Jalnotec.Stocks.QuotationBoard qb = (Jalnotec.Stocks.QuotationBoard)_qb;

			// Order-box requests only open the order box with price 0 and the parsed quantity,
			// then return. Convert.ToInt32 throws on a non-numeric Qty.
			if ( specType == SpecOrderInfo.SpecOrderTypeEnum.Spec003_OrderBox )
			{
				CallOrderBox( qb, Name, 0, Convert.ToInt32(Qty), Account );
				return;
			}

			// 停損單
			if ( specOrderProcess != null && specType == SpecOrderInfo.SpecOrderTypeEnum.Spec002_StopLimit )
			{
				// A user with no stop-loss right gets a message, and nothing is registered or
				// sent.
				if ( Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight( Jalnotec.Client.ClientLogin.SpecFunctionNo.StopLossOrder ) == Jalnotec.Client.ClientLogin.SpecFuncRightLevel.NoRight )
				{
					MessageBox.Show( "錯誤,  無停損單權限!!" );
					return;
				}

				// The stop-loss branch builds a report and hands it to specOrderProcess. It never
				// calls SendOrder, so this branch skips the risk check and the API readiness check
				// below.
				Jalnotec.Messages.MsgReport report = new Jalnotec.Messages.MsgReport();
				string comNo;
				// For "TIM" the raw commodity ID is used. Every other exchange's ID goes through
				// fenrenoSwitch.
				if ( qb.fKey.StringExchangeID == "TIM" )
					comNo = qb.fKey.StringCommodityID;
				else
					comNo = fenrenoSwitch.getCommodityID( qb );

				// The stop-loss entry takes its own serial number, separate from the one taken for
				// a direct send.
				report.SerialNo = Jalnotec.Messages.MsgReport.NextOrderSerialNo();
				report.Company = company;
				report.userid = Account;
				report.exh = "";
				report.comno = comNo;
				report.comYM = qb.fKey.transferSettlement();
				report.cp = qb.fKey.StringOption;
				// The strike is scaled by 10000 and formatted with no decimals. For example,
				// StrikePrice 95000000 gives 9500 and the string "9500".
				report.STKPrice = Convert.ToDouble( qb.fKey.StrikePrice / 10000f ).ToString("#");
				report.ps = Name;
				report.trdprc = qb.OrderPrice;
				report.qty = Qty;
				report.TPrice = "";
				report.code = "9999";
				report.opens = Opens;
				// OrderPrice parsed as a number: exactly 0 gives ordtype "2", and any other value
				// gives "1". A non-numeric price throws here.
				report.ordtype = Convert.ToDouble( report.trdprc ) == 0 ? "2" : "1";
				report.comtype = "0";
				report.Note = "";
				report.ordno = "";
				report.closeTRD = "N";
				report.TRDqty = "0";
				report.TRDTimes = "0";
				report.newOrder = NewOrder;
				report.dayTrade = DayTrade;
				report.timenow = DateTime.Now.ToString("yyyyMMddHH:mm:ss.fff");
				report.odrdt = DateTime.Now.ToString("yyyyMMddHH:mm:ss");

				// The registered entry holds the report plus the Clone() results of the stop-limit
				// condition and the quote board. The cast throws if condition is not a
				// Condition_Spec002_StopLimit.
				SpecOrderInfo info = new SpecOrderInfo();
				SpecOrderInfo.Condition_Spec002_StopLimit stopLimit = (SpecOrderInfo.Condition_Spec002_StopLimit)condition;
				info.specOrderType = specType;
				info.originalOrder = report;
				info.specOrderCondition = stopLimit.Clone();
				info.qb = qb.Clone();

				if ( specOrderProcess != null )
				{
					specOrderProcess.RegSpecOrderInfo( info );
				}
				// Returns after registering, so a stop-loss request never falls through to the
				// direct send below.
				return;
			}

			// 送單風控
			try
			{
				// The risk check runs only while needRMCheck is set. Any exception while building
				// or running it shows a message and aborts the send.
				if ( DALREBEX.GALDELOR.RM.RMCheck.needRMCheck )
				{
					string rmCompany = "";
					string rmAccount = "";
					bool isPass = false;
					string rmMsg = "";
					string logMsg = "";
					DateTime startTime = DateTime.Now;

					// The company is the first 7 characters of xmlUserID, and the account is
					// characters 7 to 9. For example, "ABCDEFG123" gives "ABCDEFG" and "123". An
					// ID shorter than 7 leaves both empty, and an ID of 7 to 9 characters leaves
					// only the account empty.
					if ( Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUserID.Length >= 7 )
					{
						rmCompany = Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUserID.Substring(0, 7);
					}
					if ( Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUserID.Length >= 10 )
					{
						rmAccount = Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUserID.Substring(7, 3);
					}

					string rmComNo;
					if ( qb.fKey.StringExchangeID == "TIM" )
						rmComNo = qb.fKey.StringCommodityID;
					else
						rmComNo = fenrenoSwitch.getCommodityID( qb );

					string rmSettleDate = qb.SettingDate;
					string rmQty = Qty.ToString();
					string rmPrice = qb.OrderPrice;
					string rmBS = Name;
					// Here the strike is divided as a double and converted without a format
					// string, unlike the report fields built in the two special-order branches.
					string rmStrike = Convert.ToString( qb.fKey.StrikePrice / 10000d );
					string rmCP = qb.fKey.StringOption;

					// Tab-and-comma separated record of every value passed to the risk check. It
					// goes to the RMCheck log whether the check passes or fails.
					logMsg = compName + "送單內容: \t" + rmCompany + "\t,\t" + rmAccount + "\t,\t" + rmComNo + "\t,\t" + rmSettleDate + "\t,\t" + rmQty + "\t,\t" + rmPrice + "\t,\t" + rmBS + "\t,\t" + rmStrike + "\t,\t" + rmCP;

					// rmMsg comes back by ref with the reason text that is logged and shown on
					// failure.
					isPass = DALREBEX.GALDELOR.RM.RMCheck.CheckOrderRight_TISC001( rmCompany, rmAccount, rmComNo, rmSettleDate, rmQty, rmPrice, rmBS, rmStrike, rmCP, ref rmMsg );

					// The elapsed time of the risk-check call alone, in milliseconds, is appended
					// to the same log line.
					TimeSpan diff = DateTime.Now.Subtract( startTime );
					logMsg = logMsg + "\t\tdiff=" + diff.TotalMilliseconds;

					// A failed check is logged, shown to the user and ends the method before any
					// order or reverse entry is made.
					if ( !isPass )
					{
						logMsg = logMsg + "\t送單風控 : 失敗  \t" + rmMsg;
						Jalnotec.Common.EventLogs.WriteLog( logMsg, "RMCheck" );
						MessageBox.Show( "送單風控 : 失敗 " + rmMsg );
						return;
					}
					Jalnotec.Common.EventLogs.WriteLog( logMsg, "RMCheck" );
				}
			}
			catch ( Exception exRM )
			{
				Jalnotec.Common.EventLogs.WriteLine( compName + "DirectSendOrder(...) chkecRM Exception : " + exRM.ToString() );
				MessageBox.Show( "檢查送單風控錯誤：" + exRM.ToString() );
				return;
			}

			// The send API is created on first use. Its readiness is still checked right after.
			if ( sendorderapi == null )
			{
				InitializeSendOrderAPI();
			}

			// When the API is not ready, the reason goes only to the event log, with no message
			// box, and nothing is sent.
			if ( !SendOrderAPI_ready( ref errMsg ) )
			{
				Jalnotec.Common.EventLogs.WriteLine( compName + "直接送出下單資訊失敗: " + errMsg + " : \t" + qb.fKey.GetID() + "\t" + qb.Name + "\t" + Name + "\t價格:" + qb.OrderPrice + "\t口數:" + Qty + "\tOpens:" + Opens + "\tNewOrder:" + NewOrder + "\tDayTrade:" + DayTrade );
				return;
			}

			// One serial number is shared by the reverse-order entry and the SendOrder call below.
			string serialNo = "";
			serialNo = Jalnotec.Messages.MsgReport.NextOrderSerialNo();

			// 反向單
			try
			{
				// The reverse entry is registered only for non-"TIM" exchanges, only when
				// specOrderProcess exists and only when a condition was supplied. It is registered
				// before the order itself is sent.
				if ( qb.fKey.StringExchangeID != "TIM" && specOrderProcess != null && specType == SpecOrderInfo.SpecOrderTypeEnum.Spec001_Reverse && condition != null )
				{
					Jalnotec.Messages.MsgReport report = new Jalnotec.Messages.MsgReport();

					report.SerialNo = serialNo;
					report.Company = company;
					report.userid = Account;
					report.exh = "";
					report.comno = fenrenoSwitch.getCommodityID( qb );
					report.comYM = qb.fKey.transferSettlement();
					report.cp = qb.fKey.StringOption;
					// Unlike the stop-loss branch, the strike keeps four decimals. For example,
					// 95000000 / 10000 gives "9500.0000".
					report.STKPrice = Convert.ToDouble( qb.fKey.StrikePrice / 10000f ).ToString("####.0000");
					report.ps = Name;
					report.trdprc = DALREBEX.ETCLibrary.OrderFunction.Price2Rep( report.comno, qb.OrderPrice );
					report.qty = Qty;
					report.TPrice = "";
					report.code = "9999";
					report.opens = Opens;
					report.Note = "";
					report.ordno = "";
					report.closeTRD = "N";
					report.TRDqty = "0";
					report.TRDTimes = "0";
					report.newOrder = NewOrder;
					report.dayTrade = DayTrade;
					report.timenow = DateTime.Now.ToString("yyyyMMddHH:mm:ss.fff");
					report.odrdt = DateTime.Now.ToString("yyyyMMddHH:mm:ss");

					SpecOrderInfo info = new SpecOrderInfo();
					info.specOrderType = specType;
					info.originalOrder = report;
					info.qb = qb.Clone();
					SpecOrderInfo.Condition_Spec001_Reverse reverse = (SpecOrderInfo.Condition_Spec001_Reverse)condition;
					// originalPrice is written on the caller's condition object, and only then is
					// that object cloned into the entry.
					reverse.originalPrice = Convert.ToDouble( report.trdprc );
					info.specOrderCondition = reverse.Clone();
					specOrderProcess.RegSpecOrderInfo( info );
				}
			}
			catch ( Exception exSpec )
			{
				// A failure while registering the reverse entry is only logged, and the direct
				// order is still sent.
				Jalnotec.Common.EventLogs.WriteLine( compName + "DirectSendOrder(...) specOrder Exception : " + exSpec.ToString() );
			}

			try
			{
				// This is the only place in the method where an order goes out. The shared
				// serialNo ties it to any reverse entry made above.
				isSuccess = sendorderapi.SendOrder( qb, Name, Qty, Opens, NewOrder, DayTrade, Account, company, serialNo );

				// The sound is played in its own try, so an audio failure cannot stop the logging
				// and the error message that follow.
				try
				{
					if ( UserInfo.EnableAlarmAudio_SendOrder && sound_sendOrder_direct_buffer != null )
					{
						sound_sendOrder_direct_buffer.Play( 0, Microsoft.DirectX.DirectSound.BufferPlayFlags.Default );
					}
				}
				catch ( Exception exSound )
				{
					Jalnotec.Common.EventLogs.WriteLine( compName + "DirectSendOrder(...) sound Exception : " + exSound.ToString() );
				}

				// errMsg here still holds whatever text SendOrderAPI_ready left in it, because
				// SendOrder does not take it.
				Jalnotec.Common.EventLogs.WriteLine( compName + "直接送出下單資訊" + ( isSuccess ? "" : "失敗" ) + errMsg + " : \t" + qb.fKey.GetID() + "\t" + qb.Name + "\t" + Name + "\t價格:" + qb.OrderPrice + "\t口數:" + Qty + "\tOpens:" + Opens + "\tNewOrder:" + NewOrder + "\tDayTrade:" + DayTrade );

				if ( !isSuccess )
				{
					MessageBox.Show( this, compName + "直接送出下單資訊失敗\n" + errMsg, "錯誤" );
				}
			}
			catch ( Exception exSend )
			{
				// An exception from SendOrder or from the logging is only written to the error
				// log, with no message box.
				Jalnotec.Common.EventLogs.WriteErrorLog( compName + "直接送單下單事件 Exception : " + exSend.ToString() );
			}
		}

		/// <summary>
		/// 閃電下單5 置中
		/// </summary>
		private bool flashorder5_form_SetCenterEvent()
		{
			try
			{
				// Visits every registered UI component and re-centres the grid of each
				// FlashOrder5_Form.
				for ( int i=0 ; i< ArrayList_Common.Count ; i++ )
				{
					CommonUIRule comR = null ;
					try
					{ 
						// If the cast fails, comR stays null. The is-test below is then false and
						// the item is skipped.
						comR = (Rensaren.Common.CommonUIRule )ArrayList_Common[i]; 
					}
					catch( Exception ex1 ) 
					{  
						Jalnotec.Common.EventLogs.WriteLine( "flash_SetCenterEvent() get ArrayList_Common : i=" + i + "\t" + ex1.Message );  
					}

					try
					{
						if ( comR is Rensaren.Order.FlashOrder5_Form  )
						{
							Rensaren.Order.FlashOrder5_Form flash5 = comR as Rensaren.Order.FlashOrder5_Form  ;
							try
							{
								// A failure in one form is logged, and the loop goes on with the
								// remaining forms.
								flash5.GridSetCenter() ;
							}
							catch ( Exception ex1 )
							{
								Jalnotec.Common.EventLogs.WriteLine( "flash5.GridSetCenter() Exception :  " + ex1.ToString()  );
							}
						}
					}
					catch ( Exception ex2 )
					{ 
						Jalnotec.Common.EventLogs.WriteLine( "flash_SetCenterEvent() for Exception i=" + i  + "\r\n" +  ex2.Message );  
					}
				}
			}
			catch ( Exception excenter )
			{
				Jalnotec.Common.EventLogs.WriteErrorLog( "flash5 CenterEvent Exception : " + excenter.ToString() );
			}
			// Returns true whatever happened in the loop, including when no FlashOrder5_Form is
			// open.
			return true;
		}

        private void timer_StockList_Elapsed(object sender, System.Timers.ElapsedEventArgs e) 
		{
		}
		
		/// <summary>
		/// 通知閃電下單5 表單更新部位
		/// </summary>
		private void pushOI2_Flash5() 
		{ 		
			// Both flags must be set before forms are told to reload positions.
			// GetUserPosition_thread sets isTableOIReady just before calling this.
			if ( !isTableOIReady )
			{ 
				return;
			}
			if ( !isRobotFormLoad )
			{ 
				return;
			}

			try
			{

				int i=0;

				for( i=0; i<ArrayList_Common.Count ; i++ )
				{
					CommonUIRule comR = null ;
					try
					{ 
						comR = (Rensaren.Common.CommonUIRule )ArrayList_Common[i]; 
					}
					catch( Exception ex1 ) 
					{  
						Jalnotec.Common.EventLogs.WriteLine( "pushOI2_Flash5() get ArrayList_Common : i=" + i + "\t" + ex1.Message );  
					}

					try
					{

						// Every open FlashOrder5_Form gets GetOI. One form's failure is logged and
						// does not stop the others.
						if ( comR is Rensaren.Order.FlashOrder5_Form  )
						{
							Rensaren.Order.FlashOrder5_Form flash5 = comR as Rensaren.Order.FlashOrder5_Form  ;

							try
							{
								flash5.GetOI() ;
								
							}
							catch ( Exception ex1 )
							{
								Jalnotec.Common.EventLogs.WriteLine( "pushOI2_Flash5() Flash5 GetOI()  " + ex1.ToString()  );
							}
						}
					
					}
					catch ( Exception ex2 )
					{ 
						Jalnotec.Common.EventLogs.WriteLine( "pushOI2_Flash5() loop Exception i=" + i  + "\r\n" +  ex2.Message );  
					}

				} // (1) end for

			}
			catch ( Exception exop2 ) 
			{
				Jalnotec.Common.EventLogs.WriteLine( "pushOI2_Flash5() Exception : " + exop2.ToString()  );
			}

		}// end function pushOI2_Flash5


		/// <summary>
		/// 通知閃電下單表單更新部位
		/// </summary>
		private void pushOI2_Flash() 
		{ 		
			// Same guards as pushOI2_Flash5. Until positions are loaded and the form is loaded,
			// the call does nothing.
			if ( !isTableOIReady )
			{ 
				return;
			}
			if ( !isRobotFormLoad )
			{ 
				return;
			}

			try
			{

				int i=0;

				for( i=0; i<ArrayList_Common.Count ; i++ )
				{
					CommonUIRule comR = null ;
					try
					{ 
						comR = (Rensaren.Common.CommonUIRule )ArrayList_Common[i]; 
					}
					catch( Exception ex1 ) 
					{  
						Jalnotec.Common.EventLogs.WriteLine( "pushOI2_Flash() get ArrayList_Common : i=" + i + "\t" + ex1.Message );  
					}

					try
					{

						// Only FlashOrder3_Form instances are refreshed here. FlashOrder5 forms
						// are handled by pushOI2_Flash5.
						if ( comR is Rensaren.Order.FlashOrder3_Form  )
						{
							Rensaren.Order.FlashOrder3_Form flash1 = comR as Rensaren.Order.FlashOrder3_Form  ;

							try
							{
								flash1.GetOI() ;
								
							}
							catch ( Exception ex1 )
							{
								Jalnotec.Common.EventLogs.WriteLine( "pushOI2_Flash() Flash GetOI()  " + ex1.ToString()  );
							}
						}
					
					}
					catch ( Exception ex2 )
					{ 
						Jalnotec.Common.EventLogs.WriteLine( "pushOI2_Flash() loop Exception i=" + i  + "\r\n" +  ex2.Message );  
					}

				} // (1) end for

			}
			catch ( Exception exop2 ) 
			{
				Jalnotec.Common.EventLogs.WriteLine( "pushOI2_Flash() Exception : " + exop2.ToString()  );
			}

		}// end function pushOI2_Flash


		/// <summary>
		/// 取得送單風控部位
		/// </summary>
		private void GetUserPosition_thread()
		{

			// isTableOIReady is set before both pushes because each push returns early while it is
			// false. A failed load leaves the flag and the forms untouched.
			if ( GetUserPosition() )
			{
				isTableOIReady = true;
				this.pushOI2_Flash();
				this.pushOI2_Flash5() ;
			}
          
			// The thread removes itself from list_thread as its last step, whether or not the load
			// succeeded.
			list_thread.Remove( System.Threading.Thread.CurrentThread );
		}


		/// <summary>
		/// 取得送單風控部位
		/// </summary>
		private bool GetUserPosition()
		{

			GetOI				oi					= new GetOI();

			// A null DataSet keeps the previous ReferenceData.dsOI and reports false. Any non-null
			// result replaces it.
			System.Data.DataSet tmpds  =  oi.LoadPosition();

			if ( tmpds!= null )
			{
				ReferenceData.dsOI = tmpds;

				Jalnotec.Common.EventLogs.WriteLine( "OI update" );
				return true;
			}
              
			return false;
		}


		private void  fm_focus( object sender )
		{
			// Invoked through BeginInvoke from frm_MouseEnter, so Activate runs later on the
			// form's own thread, after the mouse handler returns.
			Form tmp_form = (Form) sender;

			tmp_form.Activate();

		}
		
        /// <summary>
        /// 更改顏色
        /// </summary>
        private void frm_MouseEnter(object sender, System.EventArgs e)
        {
			Form tmp_form = (Form) sender;

			// Turns the form red while the mouse is over it. frm_MouseLeave sets it back to
			// silver.
			tmp_form.BackColor = Color.Red ;

			focus_func my_focus_func =  new focus_func( fm_focus );
			tmp_form.BeginInvoke( my_focus_func  ,  new object[] {  sender } );
        }

        /// <summary>
        /// 更改顏色
        /// </summary>
        private void frm_MouseLeave(object sender, System.EventArgs e)
        {
			Form tmp_form = (Form) sender;

			tmp_form.BackColor = Color.Silver ;
        }

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			testForm2 t2 = new testForm2();
			t2.Show();
		}

		private void netClient_WorldOptionConnectSuccessEvent()
		{
			Jalnotec.Common.EventLogs.WriteLine( "國際選擇權伺服器連線成功" );
			// On connect, status-bar panel 16 is set to icon 4 and the world-option key is sent
			// straight away.
			changeStatusBarValueInvoke(sBar, sBar.Panels[16], StateBarIcons[4]);
			this.netClient.SendWorldOptionKey();
		}

		private void netClient_WorldOptionConnectLoseEvent()
		{
			Jalnotec.Common.EventLogs.WriteLine( "與國際選擇權伺服器失去連線" );
		}

		private void netClient_WorldOptionDataArrivalEvent(Jalnotec.Client.InformationTableClient.DataTypes type, QuotationBoard qb)
		{
			try
			{
				// Updates arrive only for IDs already held in keepQuotationBoard. An unknown ID is
				// dropped without storing or forwarding it.
				QuotationBoard oldqb = (QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
				if (oldqb == null)
				{
					return;
				}
				// The new board replaces the stored one before forwarding. The old board is kept
				// only for the alarm comparison at the end.
				keepQuotationBoard[qb.fKey.GetID()] = qb;
				// WorldOption updates feed the head fields of every QuotationBoardlist, and
				// WorldOptionFull updates feed the full data. Other types are stored but not
				// forwarded.
				if (type == Jalnotec.Client.InformationTableClient.DataTypes.WorldOption)
				{
					foreach (CommonUIRule i in ArrayList_Common)
					{
						if (i is Rensaren.Browser.QuotationBoardlist)
						{
							Rensaren.Browser.QuotationBoardlist board = (Rensaren.Browser.QuotationBoardlist)i;
							board.qbc.SetQuotationBoardByWorldFutureHead(qb);
						}
					}
				}
				else if (type == Jalnotec.Client.InformationTableClient.DataTypes.WorldOptionFull)
				{
					foreach (CommonUIRule i in ArrayList_Common)
					{
						if (i is Rensaren.Browser.QuotationBoardlist)
						{
							Rensaren.Browser.QuotationBoardlist board = (Rensaren.Browser.QuotationBoardlist)i;
							board.qbc.SetQuotationBoardByWorldFutureData(qb);
						}
					}
				}
				// Alarms come from comparing the new board with the one it replaced. Any exception
				// anywhere in this handler is swallowed.
				AddMsgToQueueAlarm(qb.RelationAlarm(oldqb));
			}
			catch (Exception){}
		}

		private void menuItem_FlashOrder2_Click(object sender, System.EventArgs e)
		{
			OpenFlashOrder2_Form();
		}

		private void OpenFlashOrder2_Form()
		{
			QuotationBoard f_qb = GetFirstQBRecord();
			// The form starts on the first quote record. OrderEvent, FlashOrderEvent and
			// CancelAllOrderEvent are wired to this form's handlers through successive casts of
			// the same object.
			CommonUIRule cfmr = new Rensaren.Order.FlashOrder2_Form(f_qb, BestFive.FlashOrderUI2.FlashOrderType.Order_Flash2);
			cfmr.SetupColor();
			Rensaren.Order.CommonRule cfm_CommonRule = cfmr as Rensaren.Order.CommonRule;
			cfm_CommonRule.OrderEvent += new Rensaren.Order.OrderEventHandler(CallOrderBox);
			Rensaren.Order.FlashOrderRule cfm_FlashOrderRule = cfm_CommonRule as Rensaren.Order.FlashOrderRule;
			cfm_FlashOrderRule.FlashOrderEvent += new Rensaren.Order.FlashOrderEventHandler(flash_FlashOrderEvent);
			Rensaren.Order.CancelAllOrderRule cfm_CancelAllOrderRule = cfm_FlashOrderRule as Rensaren.Order.CancelAllOrderRule;
			cfm_CancelAllOrderRule.CancelAllOrderEvent += new Rensaren.Order.CancelAllOrderEventHandler(cancel_CancelAllOrderEvent);
			Rensaren.Order.FlashOrder2_Form fm = cfm_FlashOrderRule as Rensaren.Order.FlashOrder2_Form;
			fm.Mainform.Closing +=new System.ComponentModel.CancelEventHandler(SubForm_Closing);
			fm.Mainform.Owner = this;
			fm.Mainform.WindowState = FormWindowState.Normal;
			// The form is added to manageForms only when that manager exists. Nothing here calls
			// Show.
			if (manageForms != null)
				manageForms.Add(fm.Mainform, fm.Mainform.Text);
		}

		private void OpenFlashOrder3_Form()
		{

				// A FlashOrder5 form is always opened first, so each call opens two windows.
				OpenFlashOrder5_Form();
				CommonUIRule cfmr = new Rensaren.Order.FlashOrder3_Form(0,dsUserChooseGood,Jalnotec.Order.MsgProcess_All.mTempDtReports);
				cfmr.SetupColor();
			Rensaren.Order.FlashOrderRule cfm_FlashOrderRule = cfmr as Rensaren.Order.FlashOrderRule;
			cfm_FlashOrderRule.FlashOrderEvent += new Rensaren.Order.FlashOrderEventHandler(flash_FlashOrderEvent);
			Rensaren.Order.CancelAllOrderRule cfm_CancelAllOrderRule = cfm_FlashOrderRule as Rensaren.Order.CancelAllOrderRule;
			cfm_CancelAllOrderRule.CancelAllOrderEvent += new Rensaren.Order.CancelAllOrderEventHandler(cancel_CancelAllOrderEvent);
			Rensaren.Order.CancelListOrderRule cfm_CancelListOrderRule = cfm_CancelAllOrderRule as Rensaren.Order.CancelListOrderRule;
			cfm_CancelListOrderRule.CancelListOrderEvent += new Rensaren.Order.CancelListHandler(cancel_CancelListOrderEvent);
			Rensaren.Order.FlashOrder3_Form fm = cfm_FlashOrderRule as Rensaren.Order.FlashOrder3_Form;
			fm.Mainform.Closing +=new System.ComponentModel.CancelEventHandler(SubForm_Closing);
			fm.Mainform.Owner = this;
			fm.Mainform.WindowState = FormWindowState.Normal;
			// The position is set both before and after Show, and the height is reduced by 40 only
			// after showing.
			fm.Mainform.Top = 0;
			fm.Mainform.Left = 100;
			if (manageForms != null)
				manageForms.Add(fm.Mainform, fm.Mainform.Text);
			fm.Show();
			fm.Mainform.Top = 0;
			fm.Mainform.Left = 100;
			fm.Mainform.Height = fm.Mainform.Height - 40;
		}

		private void OpenFlashOrder5_Form()
		{
			// The form shares dsUserChooseGood, dtReportsOld and htStatistic_Report with this
			// window. Its centre, stop and quantity events route back to handlers in this class.
			CommonUIRule cfmr = new Rensaren.Order.FlashOrder5_Form(0,dsUserChooseGood,dtReportsOld,htStatistic_Report);
			cfmr.SetupColor();
			Rensaren.Order.FlashOrderRule cfm_FlashOrderRule = cfmr as Rensaren.Order.FlashOrderRule;
			cfm_FlashOrderRule.FlashOrderEvent += new Rensaren.Order.FlashOrderEventHandler(flash_FlashOrderEvent);
			Rensaren.Order.CancelAllOrderRule cfm_CancelAllOrderRule = cfm_FlashOrderRule as Rensaren.Order.CancelAllOrderRule;
			cfm_CancelAllOrderRule.CancelAllOrderEvent += new Rensaren.Order.CancelAllOrderEventHandler(cancel_CancelAllOrderEvent);
			Rensaren.Order.CancelListOrderRule cfm_CancelListOrderRule = cfm_CancelAllOrderRule as Rensaren.Order.CancelListOrderRule;
			cfm_CancelListOrderRule.CancelListOrderEvent += new Rensaren.Order.CancelListHandler(cancel_CancelListOrderEvent);
			Rensaren.Order.FlashOrder5_Form fm = cfm_FlashOrderRule as Rensaren.Order.FlashOrder5_Form;

			fm.SetCenterEvent += new DALREBEX.FUNCTION.Flash5.SetCenterHandler( flashorder5_form_SetCenterEvent );
			fm.StopProgEvent += new DALREBEX.FUNCTION.Flash5.StopProgHandler( flashorder5_form_StopProgEvent );
			fm.FITX_FIMTX_DQty_Event += new DALREBEX.FUNCTION.Flash5.ClickChangeHandler_FITX_FIMTX_DQty( flashorder5_form_FITX_FIMTX_DQty_Event) ;
			fm.Mainform.Closing +=new System.ComponentModel.CancelEventHandler(SubForm_Closing);
			fm.Mainform.Owner = this;
			fm.Mainform.WindowState = FormWindowState.Normal;
			fm.Mainform.Top = 0;
			fm.Mainform.Left = 100;

			try
			{
				fm.sfrmSetup.checkBox2.Checked = false ;
                // Preselects the near month of FITX on "TIM". If building or selecting it throws,
                // the error is logged and the form is still shown.
                Jalnotec.Stocks.QuotationBoard f_qb = new Jalnotec.Stocks.QuotationBoard("", "台期");
				f_qb.AddFutureKey("TIM", "FITX", "N", "0", "99", "0");
				f_qb = GetNearMonth(f_qb);
				fm.ProdSelect( f_qb.fKey );
			}
			catch( Exception ex )
			{  
				Jalnotec.Common.EventLogs.WriteLine( "OpenFlashOrder5_Form(...) Exception : " + ex.ToString() );  
			}
			
			if (manageForms != null)
				manageForms.Add(fm.Mainform, fm.Mainform.Text);
			fm.Show();

			fm.Mainform.Top = 0;
			fm.Mainform.Left = 100;
			// The position is reapplied after Show, and the height is reduced by 30, not the 40
			// used for FlashOrder3.
			fm.Mainform.Height = fm.Mainform.Height - 30;
		}

		private void flashorder5_form_FITX_FIMTX_DQty_Event()
		{
			bool isFind = false;
			try
			{
				for ( int i=0 ; i< ArrayList_Common.Count ; i++ )
				{
							
					CommonUIRule comR = null ;
					try
					{ 
						comR = (Rensaren.Common.CommonUIRule )ArrayList_Common[i]; 
					}
					catch( Exception ex1 ) 
					{  
						Jalnotec.Common.EventLogs.WriteLine( "flashorder5_form_FITX_FIMTX_DQty_Event() get ArrayList_Common : i=" + i + "\t" + ex1.Message );  
					}

					try
					{

						// Targets the first CNet_Form. A successful MON395_Request breaks out,
						// while a throwing one is logged and the loop tries the next CNet_Form.
						if ( comR is Rensaren.Order.CNet_Form  )
						{
							isFind = true;
							Rensaren.Order.CNet_Form cnet = comR as Rensaren.Order.CNet_Form  ;
							try
							{
								cnet.MON395_Request() ;
								break;
							}
							catch ( Exception ex1 )
							{
								Jalnotec.Common.EventLogs.WriteLine( "cnet.MON395_Run() Exception :  " + ex1.ToString()  );
							}
						}

					}
					catch ( Exception ex2 )
					{ 
						Jalnotec.Common.EventLogs.WriteLine( "flashorder5_form_FITX_FIMTX_DQty_Event() for Exception i=" + i  + "\r\n" +  ex2.Message );  
					}
			    }	

				// isFind is true once any CNet_Form exists, even if its request threw. The message
				// appears only when none is open.
				if ( !isFind )
				{
					MessageBox.Show( this, "您尚未開啟[即時部位]功能, 請先打開[即時部位] 再執行本功能" );
				}
			}
			catch ( Exception exidle )
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("flashorder5_form_FITX_FIMTX_DQty_Event Exception : " + exidle.ToString());
			}
		}
    }// end class RobotForm
}// end namespace Robot
