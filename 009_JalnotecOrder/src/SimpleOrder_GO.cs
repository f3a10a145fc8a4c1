/*
 * Runs the option-order panel of this order control. Choosing a product fills the name, month,
 * strike and order-type controls from GLOPTXMLChk lookups, and Enter keys move focus from one
 * field to the next. Sending checks the user level and the inputs, may ask for confirmation,
 * builds a GLFutureOrder, sends it and puts a report row at the top of dtReports. Buy or sell is
 * read from label30's colour, and order times come from gDT, which timer2 advances. Drag-drop
 * handlers turn a quoted text record into a QuotationBoard with a fixed side, and a checkbox
 * switches the Taiwan futures panel between one-leg and spread layouts.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Microsoft.VisualBasic;

using static Jalnotec.Client.ClientLogin;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using System.Threading;


namespace Jalnotec.Order
{
	public partial class SimpleOrder : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 選擇權數量確認
		/// </summary>
		private void GLOptQty_Leave(object sender, System.EventArgs e)
		{
			// Empty text is accepted, and int.Parse is used only as a check with its result thrown
			// away: "12" passes, while "1.5", "abc" or a value beyond Int32 range throws and lands
			// in the catch.
			if ( GLOptQty.Text != "" )
			{
				try
				{
					int.Parse(GLOptQty.Text);
				}
				catch(Exception ex)
				{
					// The text is cleared and focus is put back so the box is not left holding
					// text that fails the parse.
					MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					GLOptQty.Text = "";
					GLOptQty.Focus();
				}
			}
		}
		/// <summary>
		/// 選擇權單子
		/// </summary>
		private void GLOptComno_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter steps along the entry chain: product, month, strike, price, then the send
			// button.
			if (e.KeyChar == '\r')
			{
				GLOptComym.Focus();
				GLOptComym.Select();
			}
		}

		/// <summary>
		/// 選擇權商品選項(條件：選動商品double改變下面選項)
		/// </summary>
		private void GLOptComno_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// A cleared product stops here and leaves the dependent lists as they were.
			if(GLOptComno.Text == "")
				return;
			string sTempResult = "";
			// GLOptName2 is required to be non-empty by the send validation, so a product with no
			// full name from the lookup can never be sent.
			sTempResult = GLOPTXMLChk.ComFullname(GLOptComno.Text);
			GLOptName2.Text = sTempResult;

			sTempResult = GLOPTXMLChk.ComExhname(GLOptComno.Text);
			GLOptName1.Text = sTempResult;
			// The old price belonged to the previous product, so it is cleared.
			GLOptUtprice.Text = "";

			// The month list arrives as one comma-separated string, e.g. "A,B" gives two items. An
			// empty string still splits into one empty item, so SelectedIndex = 0 below cannot go
			// out of range.
			sTempResult = GLOPTXMLChk.ComYmList(GLOptComno.Text);
			string[] SplitString;
			SplitString = sTempResult.Split(',');
			GLOptComym.Items.Clear();
			for (int i = 0; i < SplitString.Length ; i++)
			{					
				GLOptComym.Items.Add(SplitString[i].ToString());
			}
			GLOptComym.SelectedIndex = 0;

			sTempResult = GLOPTXMLChk.StkpriceList(GLOptComno.Text);
			SplitString = sTempResult.Split(',');
			GLOptStkprice.Items.Clear();
			for (int i = 0; i < SplitString.Length ; i++)
			{					
				GLOptStkprice.Items.Add(SplitString[i].ToString());
			}
			GLOptStkprice.SelectedIndex=0;
			// The full month list was just loaded, so near-month is reset to match it.
			GLOptNearMonth.Checked=false;
			
			// The order-type flags are comma-separated: field 0 enables limit, field 1 enables
			// market, and field 4 is read for day trading. The string must have at least five
			// fields, or the indexing below throws.
			string ordTypeStr=GLOPTXMLChk.RefcoGLComnoOrdtyp(GLOptComno.Text).Trim();

			GLOptLmt.Visible = true;
			GLOptMkt.Visible = true;
			GLOptDTY.Visible = true;
			GLOptDTN.Visible = true;
			// All four buttons start disabled, and only a "1" flag turns limit or market back on.
			GLOptLmt.Enabled = false;
			GLOptMkt.Enabled = false;
			GLOptDTY.Enabled = false;
			GLOptDTN.Enabled = false;

			string[] OrdType=ordTypeStr.Split(',');
			if(OrdType[0]=="1")
			{
                    GLOptLmt.Enabled = true;
			}
			if(OrdType[1]=="1")
			{
				GLOptMkt.Enabled = true;
			}
            // Either value of field 4 leaves both day-trade buttons disabled with DTN checked, so
            // a send after a product change reports dtover "N".
            if (OrdType[4] == "1")
            {
                GLOptDTY.Enabled = false;
                GLOptDTN.Enabled = false;
                GLOptDTN.Checked = true;
            }
            else
            {
                GLOptDTY.Enabled = false;
                GLOptDTN.Enabled = false;
                GLOptDTN.Checked = true;
            }
			
		}

		/// <summary>
		/// 選擇權商品月份(新增)
		/// </summary>
		private void GLOptComym_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				GLOptStkprice.Focus();
				GLOptStkprice.Select();
			}
		}

		/// <summary>
		/// 選擇權履約價(新增)
		/// </summary>
		private void GLOptStkprice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				GLOptUtprice.Focus();
				GLOptUtprice.Select();
			}
		}
		
		/// <summary>
		/// 選擇權委託價(新增)
		/// </summary>
		private void GLOptUtprice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter on the price only moves focus to the send button; it does not send.
			if (e.KeyChar == '\r')
			{
				GLOptButton1.Focus();
				GLOptButton1.Select();
			}
		}

		/// <summary>
		/// 選擇權單月(條件：選擇單月或全月double改變下面選項)
		/// </summary>
		private void GLOptNearMonth_CheckedChanged(object sender, System.EventArgs e)
		{
			// Nothing is loaded until a product has filled the month list.
			if(GLOptComym.Items.Count > 0)
			{
				if(GLOptNearMonth.Checked)
				{
					// Near-month keeps only item 0, the first month from the lookup, and removes
					// the rest from index 1 onward.
					while(GLOptComym.Items.Count > 1)
					{
						GLOptComym.Items.RemoveAt(1);
					}
					GLOptComym.SelectedIndex=0;
				}
				else
				{
					// Unchecking rebuilds the full list from the lookup in the same way a product
					// change does.
					string sTempResult = "";
					sTempResult = GLOPTXMLChk.ComYmList(GLOptComno.Text);
					string[] SplitString;
					SplitString = sTempResult.Split(',');
					GLOptComym.Items.Clear();
					for (int i = 0; i < SplitString.Length ; i++)
					{					
						GLOptComym.Items.Add(SplitString[i].ToString());
					}
					GLOptComym.SelectedIndex=0;
				}
			}
		}
	
		/// <summary>
		/// 選擇權刪單
		/// </summary>
		private void GLOptButton2_Click(object sender, System.EventArgs e)
		{
			// The buy handler runs before the fields are cleared.
			GLOptBuy_Click(sender,EventArgs.Empty);

			GLOptQty.Text  = "";
			GLOptComno.Text  = "";
			GLOptComym.Text  = "";
			GLOptStkprice.Text  = "";
			GLOptComym.Items.Clear();
			GLOptStkprice.Items.Clear();
			GLOptCall.Checked = true;
			GLOptUtprice.Text = "";
            GLOptLmt.Checked = true;
            GLOptDTN.Checked = true;
			GLOptName1.Text = "";
			GLOptName2.Text = "";
			// Product selection disables the day-trade buttons, so clearing re-enables them;
			// picking a product again disables them once more.
			GLOptDTY.Enabled = true;
			GLOptDTN.Enabled = true;
		}
		
		/// <summary>
		/// 選擇權下單
		/// </summary>
		private void GLOptButton1_Click(object sender, System.EventArgs e)
		{
			// The button stays disabled with this caption until sendOrderGLOpt restores it; each
			// of that method's return paths does so.
			GLOptButton1.Text = "送出中...";
			GLOptButton1.Enabled = false;
			// Sending starts on a worker thread; sendOrderGLOpt touches controls and shows dialogs,
			// so it moves its work onto the UI thread.
			thdTemp = new Thread(new ThreadStart(sendOrderGLOpt));
			thdTemp.Start();
			OrderTimer.Start();
		}
		
		/// <summary>
		/// 選擇權送出委託單
		/// </summary>
		private void sendOrderGLOpt()
		{
			// On the worker thread, Invoke runs this same method on the UI thread and blocks until
			// it finishes, so every control access below happens on the UI thread.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(sendOrderGLOpt));
				return;
			}
			// A failed user-level check stops the send before any input is validated.
			bool mUserLvlCheck=UserLvlCheck();
			if (mUserLvlCheck==false)
			{
				GLOptButton1.Text = "直接送出";
				GLOptButton1.Enabled = true;
				return;
			}

			if( GLOptQty.Text == "" || GLOptComno.Text == "" || GLOptComym.Text =="" || GLOptStkprice.Text == "" || GLOptName2.Text == "")
			{
				MessageBox.Show("所填入下單資訊不正確，請確認！","輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				GLOptQty.Focus();
				GLOptButton1.Text = "直接送出";
				GLOptButton1.Enabled = true;
				return;
			}
			else if(GLOptLmt.Checked && this.GLOptUtprice.Text == "")
			{
				MessageBox.Show("所填入下單資訊不正確，請確認！","輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				GLOptUtprice.Focus();
				GLOptButton1.Text = "直接送出";
				GLOptButton1.Enabled = true;
				return;
			}
			// The confirmation dialog appears only when GLOptSendChk is checked; otherwise the
			// order goes straight to sending.
			if(GLOptSendChk.Checked == true)
			{
				string PSString="";
				// A DarkRed label30 means buy and any other colour means sell; the same test picks
				// the side at the dialog and in the order.
				if(label30.ForeColor==System.Drawing.Color.DarkRed)
				{
					PSString = " (買Buy) ";
				}
				else
				{
					PSString = " (賣Sell) ";
				}
				string Message="";
				if(GLOptMkt.Checked==true)
				{
					Message= "是否送出委託單" + PSString + "？\n請注意！此筆為市價單！";
				}
				else
				{
					Message= "是否送出委託單" + PSString + "？";
				}
				// For example, a confirmed limit call on strike 100 for 2 lots adds the product
				// and month, then "100 CALL  2 口", then the LMT line and the price line.
				Message=Message + "\n\n" + GLOptComno.Text + " " + GLOptComym.Text;
				if(GLOptCall.Checked)
				{
					Message=Message + "\n\n" + GLOptStkprice.Text + " CALL";
				}
				if(GLOptPut.Checked)
				{
					Message=Message + "\n\n" + GLOptStkprice.Text + " PUT";
				}
				Message=Message + "  " + GLOptQty.Text + " 口";

				if(GLOptLmt.Checked)
				{
					Message= Message + "\n\n委託別:LMT";
					Message=Message + "\n\n委託價:" + GLOptUtprice.Text;
				}
				else if(GLOptMkt.Checked)
				{
					Message= Message + "\n\n委託別:MKT";
				}


				MsgForm frmMsgForm = new MsgForm( Message );
				string BuySellStr;
				if(label30.ForeColor==System.Drawing.Color.DarkRed)
				{
					BuySellStr="B";
				}
				else
				{
					BuySellStr="S";
				}
				// A false result from FormShow cancels the send and restores the button.
				if(!frmMsgForm.FormShow(BuySellStr))
				{
					GLOptButton1.Text = "直接送出";
					GLOptButton1.Enabled = true;
					return;
				}
			}
			//開始送出委託單
			GLFutureOrder orderGL=new GLFutureOrder();				
			
			orderGL.PRF_CA_CN=this.PRF_CA_CN;
			orderGL.PRF_CA_SUBJECT=this.PRF_CA_SUBJECT;
			

			string milliseconds="";
			// The millisecond is padded to three digits, so 7 becomes "007", 42 becomes "042" and
			// 123 stays as it is. It comes from the system clock, while the seconds part comes
			// from gDT.
			milliseconds=System.DateTime.Now.Millisecond.ToString();
			if(milliseconds.Length==1)
				milliseconds="00" + milliseconds;
			else if(milliseconds.Length==2)
				milliseconds="0" +milliseconds;
			// The three timestamps are the same string and go into the URL as T01, T02 and T03.
			string gstrtimenow1=gDT.ToString("yyyy/MM/dd HH:mm:ss") + "." + milliseconds; 
			string gstrtimenow2=gDT.ToString("yyyy/MM/dd HH:mm:ss") + "." + milliseconds; 
			string gstrtimenow3=gDT.ToString("yyyy/MM/dd HH:mm:ss") + "." + milliseconds; 
			orderGL.sendURL=msendURL + "/GLProject/processGLOrderAll.aspx?UK=" + mUK + "&ap=N&vip=" + Jalnotec.Client.ClientLogin.CurrentClientLogin.UserIP + "&app=MyOption" + "&T01=" + gstrtimenow1 + "&T02=" + gstrtimenow2 + "&T03=" + gstrtimenow3;
			// New orders send command "0". The success row records "0" and the failure row records
			// "5".
			orderGL.command="0";
			orderGL.actno=mACTNO;
			orderGL.actname=mUserName;
			orderGL.login="bos";

			if(GLOptLmt.Checked)
			{
				orderGL.ordtype="LMT";
			}
			else if(GLOptMkt.Checked)
			{
				orderGL.ordtype="MKT";
			}
			// Only the text before the first space is sent as comno, e.g. "ABC Option" becomes
			// "ABC". The minimum-price lookup below uses the full text instead.
			string [] sArry = GLOptComno.Text.Split(' ');
			orderGL.comno = sArry[0];
			orderGL.comym=GLOptComym.Text;
			orderGL.qty=GLOptQty.Text;
			if(label30.ForeColor==System.Drawing.Color.DarkRed)
			{
				orderGL.ps="B";
			}
			else
			{
				orderGL.ps="S";
			}
			orderGL.company=mCompany;
			// T1 uses the fixed "yyyy/MM/dd HH:mm:ss" layout; the report rows later cut it at
			// character 11 to keep "HH:mm:ss".
			orderGL.T1=gDT.ToString("yyyy/MM/dd HH:mm:ss");

			// Since product selection leaves DTN checked and DTY disabled, this normally gives
			// "N".
			if(GLOptDTY.Checked)
			{
				orderGL.dtover="Y";
			}
			else
			{
				orderGL.dtover="N";
			}
			String GLOptminprc2;
			GLOptminprc2=FuturecomymChk.Getminprc2(GLOptComno.Text);
			// Market and stop orders send price "0". Any other type sends the price text exactly
			// as typed, e.g. "12.5", with utprice2 "0".
			if(orderGL.ordtype=="MKT" || orderGL.ordtype=="STP")
			{
				orderGL.utprice="0";
				orderGL.utprice2="0";
			}
			else
			{
				orderGL.utprice=GLOptUtprice.Text;
				orderGL.utprice2="0";
			}
			orderGL.utprice4="0";
			orderGL.utprice5="0";
			orderGL.minprc2=GLOptminprc2;
			orderGL.utprice6=GLOptminprc2;
			orderGL.Operator = "bos";
			
			// If neither call nor put is checked, cp is not set here.
			if(GLOptCall.Checked)
			{
				orderGL.cp="C";
			}
			if (GLOptPut.Checked)
			{
				orderGL.cp="P";
			}
			orderGL.stkprice = GLOptStkprice.Text;


			// Any exception from sending or from filling the report row is shown to the user, and
			// the button below is still restored.
			try
			{
				orderGL.SendMessage();
				// After SendMessage the order's result fields are read: rtn "1" takes the success
				// path, and any other value records a failure row.
				if(orderGL.rtn=="1")
				{
					// An accepted order gets a local row only when the view-others right is not
					// FORBIDDEN; otherwise nothing is recorded here.
					if(RealClientLogin.SpecFunctionRight(SpecFunctionNo.Order_GOpt_查詢他人委託單)!=SpecFuncRightLevel.FORBIDDEN)
					{
						DataRow dr=dtReports.NewRow();
						dr["ReportTime"]=orderGL.rectime;
						dr["ordno"]=orderGL.ordno;
						dr["comno"]=orderGL.comno;
						// The first two characters of the month are dropped, e.g. "202406" becomes
						// "2406". A month shorter than two characters throws and ends in the
						// catch.
						dr["comym"]=orderGL.comym.Substring(2,orderGL.comym.Length-2);
						string psStr="";
						string ordTypeStr="";
						if(orderGL.ps == "B")
						{
							psStr="買";
						}
						if(orderGL.ps == "S")
						{
							psStr="賣";
						}
						// The type column joins a type word with the side word, e.g. LMT with B
						// gives "限買". Types other than MKT and LMT keep their raw code, as in
						// "STP買".
						if(orderGL.ordtype == "MKT")
						{
							ordTypeStr="市" + psStr;
						}
						else if(orderGL.ordtype == "LMT")
						{
							ordTypeStr="限" + psStr;
						}
						else
						{
							ordTypeStr = orderGL.ordtype + psStr;
						}
						dr["ordtype"]=ordTypeStr;
						dr["Rordtype"]=orderGL.ordtype;
						dr["utprice"]=orderGL.utprice;
						dr["qty"]=orderGL.qty;
						// The row starts in a processing state and goes in at index 0, so the
						// newest order is listed first.
						dr["status"]="委託處理中...";
						dr["ps"]=orderGL.ps;
						dr["Del"]="";
						dr["Sub"]="";
						dr["stkprice"]=orderGL.stkprice;
						dr["cp"]=orderGL.cp;
						dr["opens"]=orderGL.opens;
						dr["command"]="0";
						dr["cnt"]="1";
						dr["TPrice"]=orderGL.triggerprice;
						dr["closeTRD"]="N";
						// The date comes from the system clock and the time from T1. For a T1
						// ending in " 09:30:05", the result is the eight-digit date followed by
						// "09:30:05".
						dr["orderTime"]=System.DateTime.Now.ToString("yyyyMMdd")+orderGL.T1.Substring(11,orderGL.T1.Length-11);
						dr["spreadtype"]="N";
						dr["actno"]=orderGL.actno;
						dr["company"]=orderGL.company;
						dr["Del"]="";
						dr["Sub"]="";
						dtReports.Rows.InsertAt(dr,0);
					}
				}
				else
				{
					// A failed order is recorded whatever the user's rights, with command "5" and
					// closeTRD "Y".
					DataRow dr=dtReports.NewRow();
					dr["ReportTime"]=orderGL.rectime;
					// If no receive time came back, the current system time is used instead.
					if(dr["ReportTime"].ToString()=="")
					{
						dr["ReportTime"]=System.DateTime.Now.ToString("HH:mm:ss");
					}
					// An empty order number is replaced by the failure text so the row still shows
					// something.
					if(orderGL.ordno!="")
					{
						dr["ordno"]=orderGL.ordno;
					}
					else
					{
						dr["ordno"]="下單失敗";
					}
					dr["comno"]=orderGL.comno;
					// Same two-character trim as the success row; a throw here ends in the catch
					// below, so the failure is shown but not recorded.
					dr["comym"]=orderGL.comym.Substring(2,orderGL.comym.Length-2);
					string psStr="";
					string ordTypeStr="";
					if(orderGL.ps == "B")
					{
						psStr="買";
					}
					if(orderGL.ps == "S")
					{
						psStr="賣";
					}
					if(orderGL.ordtype == "MKT")
					{
						ordTypeStr="市" + psStr;
					}
					else if(orderGL.ordtype == "LMT")
					{
						ordTypeStr="限" + psStr;
					}
					else
					{
						ordTypeStr = orderGL.ordtype + psStr;
					}
					dr["ordtype"]=ordTypeStr;
					dr["Rordtype"]=orderGL.ordtype;
					dr["utprice"]=orderGL.utprice;
					dr["qty"]=orderGL.qty;
					// rtn "0" copies the status returned with the order, and any other code is
					// turned into text by getRtnMessage using the order type.
					if(orderGL.rtn!="1"&&orderGL.rtn!="0")
						dr["status"]=getRtnMessage(orderGL.ordtype,orderGL.rtn);
					else if(orderGL.rtn=="0")
					{
						dr["status"]=orderGL.status;
					}
					else
					{
						dr["status"]=orderGL.status;
					}
					dr["ps"]=orderGL.ps;
					dr["Del"]="";
					dr["Sub"]="";
					dr["stkprice"]=orderGL.stkprice;
					dr["cp"]=orderGL.cp;
					dr["opens"]=orderGL.opens;
					dr["command"]="5";
					dr["cnt"]="1";
					dr["TPrice"]=orderGL.triggerprice;
					dr["closeTRD"]="Y";
					dr["orderTime"]=System.DateTime.Now.ToString("yyyyMMdd")+orderGL.T1.Substring(11,orderGL.T1.Length-11);
					dr["spreadtype"]="N";
					dr["actno"]=orderGL.actno;
					dr["company"]=orderGL.company;
					dtReports.Rows.InsertAt(dr,0);
					// OrderStatus is set only on this failure path and holds the status just
					// written to the row.
					OrderStatus=dr["status"].ToString();
				}
				// The SendOrderEvent callback runs for both outcomes, but only under the same view-others right
				// that gates the success row.
				if (RealClientLogin.SpecFunctionRight(SpecFunctionNo.Order_GOpt_查詢他人委託單)!=SpecFuncRightLevel.FORBIDDEN)
				{
					if(SendOrderEvent!=null)
					{
						SendOrderEvent();
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "下單錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			GLOptButton1.Text = "直接送出";
			GLOptButton1.Enabled = true;
			return;
		}

		/// <summary>
		/// 文華未平倉的填入
		/// </summary>
		private void comboBoxWorldFutureMonth_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Without a product name no lookup is made and label39 keeps its previous state.
			if(comboBoxWorldFutureName.Text == "")
				return;
			label39.Visible = true;
			string strWarnDT="";
			// The warning date is looked up by name and month together; an empty result still
			// shows the label with the missing-data text.
			strWarnDT=FuturecomymChk.Getwarndt(comboBoxWorldFutureName.Text,comboBoxWorldFutureMonth.Text);
			if(strWarnDT!="")
			{
				label39.Text="警示日期 " +strWarnDT;
			}
			else
			{
				label39.Text="警示日期 XML沒有資料";
			}
		}
		
		#region SetPSbtn1
		private void fsButton1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only string data gets the Copy effect; any other drag leaves the effect unset, so it
			// cannot be dropped.
			if(e.Data.GetDataPresent(typeof(string)))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void fsButton1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Buttons 1, 6 and 11 and GLOptBuy pass "B"; buttons 2, 7 and 12 and GLOptSell pass
			// "S". The dropped text is parsed the same way in each case.
			DragDropToDo(e.Data.GetData(typeof(string)).ToString(),"B");
		}
		#endregion

		#region SetPSbtn2
		private void fsButton2_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(string)))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void fsButton2_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			DragDropToDo(e.Data.GetData(typeof(string)).ToString(),"S");
		}
		#endregion

		#region PSbtn6
		private void fsButton6_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(string)))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void fsButton6_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			DragDropToDo(e.Data.GetData(typeof(string)).ToString(),"B");
		}
		#endregion

		#region PSbtn7
		private void fsButton7_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(string)))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void fsButton7_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			DragDropToDo(e.Data.GetData(typeof(string)).ToString(),"S");
		}
		#endregion

		#region SetPSbtn11
		private void fsButton11_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(string)))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void fsButton11_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			DragDropToDo(e.Data.GetData(typeof(string)).ToString(),"B");
		}
		#endregion

		#region SetPSbtn12
		private void fsButton12_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(string)))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void fsButton12_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			DragDropToDo(e.Data.GetData(typeof(string)).ToString(),"S");
		}
		#endregion


		#region SetPSGLOptBuy
		private void GLOptBuy_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(string)))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void GLOptBuy_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			DragDropToDo(e.Data.GetData(typeof(string)).ToString(),"B");
		}
		#endregion

		#region SetPSGLOptSell
		private void GLOptSell_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(string)))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void GLOptSell_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			DragDropToDo(e.Data.GetData(typeof(string)).ToString(),"S");
		}
		#endregion

		/// <summary>
		/// The dropped text is cut at single quotes, and the part after the first quote must hold
		/// at least eight comma-separated fields; fewer fields throw from the indexing below.
		/// </summary>
		private void DragDropToDo(string DragDropStr,string ps)
		{
			string[] str1=DragDropStr.Split('\'');
			string[] str2=str1[1].Split(',');
			// Field 6 is split at '@', and the part before it becomes the QuotationBoard key.
			string[] str3=str2[6].Split('@');
			QuotationBoard qb = new QuotationBoard(null,str3[0]);
			// Field 5 goes through decimal and then float before being turned back to text, so
			// "12.30" becomes "12.3".
			qb.AddFutureKey(str2[0],str2[1],str2[4],str2[2],str2[3],((float)Convert.ToDecimal(str2[5])).ToString());
			// Double quotes in field 7 become single quotes before it is stored as the order
			// price.
			qb.OrderPrice=str2[7].Replace("\"","'");
			string sTime;
			// The setting date is the first three digits of the current year, then field 2, then
			// field 3 padded to two characters. For example, fields "5" and "3" give the year
			// prefix followed by "503".
			if(str2[3].Length==2)
			{
				sTime=System.DateTime.Now.Year.ToString().Substring(0,3) + str2[2] + str2[3];
			}
			else
			{
				sTime=System.DateTime.Now.Year.ToString().Substring(0,3) + str2[2] + "0" + str2[3];
			}
					
			qb.SettingDate=sTime;
			SetInformation(qb,ps,1);
		}
		#region 停損觸發價

		private void GLOptLmt_Click(object sender, System.EventArgs e)
		{
			GLOptUtprice.Enabled = true;
		}

		/// <summary>
		/// Market is the only type that disables the price box and clears it, which matches the
		/// send code's "0" price for MKT.
		/// </summary>
		private void GLOptMkt_Click(object sender, System.EventArgs e)
		{
			GLOptUtprice.Enabled = false;
			GLOptUtprice.Text = "";
		}

		private void GLOptStp_Click(object sender, System.EventArgs e)
		{			
			GLOptUtprice.Enabled = true;
		}

		private void GLOptSwl_Click(object sender, System.EventArgs e)
		{
			GLOptUtprice.Enabled = true;
		}
		#endregion
		/// <summary>
		/// Each switch moves four controls and labComShow 31 pixels left when checked and back when
		/// unchecked. CheckedChanged fires only on a real change, so the moves stay paired as long
		/// as nothing else moves these controls.
		/// </summary>
		private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
		{
			//轉為兩筆
			if(checkBox2.Checked)
			{
				labelPrice.Text="價差";
				comboBoxTaiwanFutureMonth2.Visible=true;
				// Spread mode forces day trading to "no" and locks both buttons, and fsButton5 is
				// disabled.
				TIMDtY.Enabled=false;
				TIMDtN.Enabled=false;
				labTaiwanFutureName.Location=new Point(labTaiwanFutureName.Location.X-31, labTaiwanFutureName.Location.Y);
				labelQuantity.Location=new Point(labelQuantity.Location.X-31, labelQuantity.Location.Y);
				textBoxTaiwanFutureQuantity.Location=new Point(textBoxTaiwanFutureQuantity.Location.X-31, textBoxTaiwanFutureQuantity.Location.Y);
				comboBoxTaiwanFutureName.Location=new Point(comboBoxTaiwanFutureName.Location.X-31, comboBoxTaiwanFutureName.Location.Y);

				label42.Visible=true;
				label43.Visible=true;
				label44.Visible=true;
				labComShow.Location=new Point(labComShow.Location.X-31, labComShow.Location.Y);

				fsButton5.Enabled=false;
				TIMDtN.Checked=true;
			}
			else//轉為一筆
			{
				labelPrice.Text="委託價";
				comboBoxTaiwanFutureMonth2.Visible=false;
				TIMDtY.Enabled=true;
				TIMDtN.Enabled=true;
				labTaiwanFutureName.Location=new Point(labTaiwanFutureName.Location.X+31, labTaiwanFutureName.Location.Y);
				labelQuantity.Location=new Point(labelQuantity.Location.X+31, labelQuantity.Location.Y);
				textBoxTaiwanFutureQuantity.Location=new Point(textBoxTaiwanFutureQuantity.Location.X+31, textBoxTaiwanFutureQuantity.Location.Y);
				comboBoxTaiwanFutureName.Location=new Point(comboBoxTaiwanFutureName.Location.X+31, comboBoxTaiwanFutureName.Location.Y);

				label42.Visible=false;
				label43.Visible=false;
				label44.Visible=false;
				labComShow.Location=new Point(labComShow.Location.X+31, labComShow.Location.Y);

				fsButton5.Enabled=true;
				// Back in single mode, the day-trade choice is taken from checkBox4: checked
				// selects Y, otherwise N.
				if(TIMDtY.Enabled&&TIMDtN.Enabled)
				{
					if(checkBox4.Checked)
					{
						TIMDtY.Checked=true;
					}
					else
					{
						TIMDtN.Checked=true;
					}
				}
			}
						
			// The product text is cut at its first space, e.g. "ABC 2 legs" becomes "ABC"; text
			// without a space is assigned back unchanged.
			if(comboBoxTaiwanFutureName.Text.IndexOf(" ")!=-1)
				comboBoxTaiwanFutureName.Text=comboBoxTaiwanFutureName.Text.Substring(0,comboBoxTaiwanFutureName.Text.IndexOf(" "));
			else
				comboBoxTaiwanFutureName.Text=comboBoxTaiwanFutureName.Text;

			this.comboBoxTaiwanFutureName.Focus();
		}

		private void comboBoxTaiwanFutureMonth2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter and leaving the box both run the same second-month handler.
			if (e.KeyChar == '\r')
			{
				comboBoxTaiwanFutureMonthEnter2();
			}
		}

		private void comboBoxTaiwanFutureMonth2_Leave(object sender, System.EventArgs e)
		{
			comboBoxTaiwanFutureMonthEnter2();
		}

		private void comboBoxTaiwanFutureName_TextChanged(object sender, System.EventArgs e)
		{
			comboBoxTaiwanFutureNameEnter();


			// Both month lists are rebuilt from one comma-separated lookup. An empty result leaves
			// both lists empty instead of adding one blank item.
			string commymlist = TimcomymChk.ComboXmlString(comboBoxTaiwanFutureName.Text);
			this.comboBoxTaiwanFutureMonth.Items.Clear();
			this.comboBoxTaiwanFutureMonth2.Items.Clear();
			if(commymlist != "")
			{
				string[] strCommymlist = commymlist.Split(',');
				for(int i=0 ;i<strCommymlist.Length;i++)
				{
					this.comboBoxTaiwanFutureMonth.Items.Add(strCommymlist[i].ToString());
					this.comboBoxTaiwanFutureMonth2.Items.Add(strCommymlist[i].ToString());
				}
			}

		}

		private void timer2_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Each Elapsed event adds exactly one second to gDT rather than reading the system
			// clock, so the shown time and the order stamps follow gDT's own starting value.
			gDT = gDT.AddSeconds(1);
			label45.Text = gDT.ToString("yyyy/MM/dd HH:mm:ss"); 
		}
	}
}
