/*
 * Handles the buy side of a price-ladder grid inside ZoomCell. Clicking column 8 places a buy
 * order at a row's price, clicking column 7 cancels buys at that price, and OrdTotBuyCancel and
 * OrdTotSellCancel cancel every buy or sell order listed in oDetalhHT. Each grid path reads the
 * row price from column 10 of _owner, skips blank and summary rows, and takes company, commodity
 * and account fields from the comma-separated ID of the selected scomboBox3 item. Orders go out
 * through OrderSend, which picks the special order type and raises FlashOrderEvent, while cancels
 * go through oCancelListOrderEvent. OnBuyClick refreshes sOrderHold_flag and
 * scondition.conditionPrice right before each OrderSend call.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DALREBEX.GALDELOR; 
using System.Collections;
using Jalnotec;
using Jalnotec.UI;
using Jalnotec.Stocks;
using Jalnotec.Order;
using Jalnotec.Common;
using C1.Win.C1FlexGrid;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using Jalnotec.Client;

using Cell = C1.Win.C1FlexGrid.CellStyle;

namespace DALREBEX.FUNCTION
{
	public partial class Flash5 : System.Windows.Forms.UserControl
	{
		#region Members
		public partial class ZoomCell : PictureBox
		{
            /// <summary>
            /// Cancels buy orders at one price when column 7 is clicked. The request is a
            /// pipe-joined string comno|commodity|20+assetno+subno|cpno|accid|price|B handed to
            /// oCancelListOrderEvent with the account text from mcomboBox9.
            /// </summary>
            public void OrdBuyCancel(int row, int col)
			{

				if(col != 7) return;                                                                        

				string OrdStr ="";

                // Column 10 holds the row's price. Blank rows and the summary rows labelled 小計, 均價
                // and 成交 have no price to cancel at, so the click is ignored.
                if (((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).GetDataDisplay(row, 10).ToString().Trim() == "" || ((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).GetDataDisplay(row, 10).ToString().Trim() == "小計"
                    || ((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).GetDataDisplay(row, 10).ToString().Trim() == "均價" || ((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).GetDataDisplay(row, 10).ToString().Trim() == "成交")                
                    return; 

				//刪單，目前排除所有小計，均價，買賣變動數量等匯總的資訊
				string s = ((ListItem)scomboBox3.Items[scomboBox3.SelectedIndex]).ID.ToString();
				// The item ID must hold at least six comma-separated fields or the indexing below
				// throws. Field 2 is cpno, and fields 3 and 4 are the asset and sub numbers.
				string [] sArr = s.Split(new Char [] {','});

				string comno = sArr[0].ToString();
				//*** 商品代碼的修正
				string commodityid = sArr[1].ToString();	// 真實名稱為 commodityid 而非 contractid
				string assetno = sArr[3].ToString();
				string subno = sArr[4].ToString();
				string cpno = sArr[2].ToString();
				string accid = sArr[5].ToString();
                
                System.Text.Encoding.ASCII.GetString(quotationBoard.fKey.ExchangeID).Trim();
				// The commodity from the combo item is replaced by the one derived from
				// quotationBoard, so the cancel string names the board's commodity.
				commodityid = ssystexSwitch.getCommodityID(quotationBoard).Trim();   // 2008/8/22 get futures commodity id from stock commodity id
                //*** 商品代碼的修正 end
				if(row < ((C1.Win.C1FlexGrid.RowColCollection)((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).Rows).Fixed || col < ((C1.Win.C1FlexGrid.RowColCollection)((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).Cols).Fixed)
				{
					// A click in the fixed area never cancels at a price. On row 1 it sends the
					// same string with 0 in the price field to OrdTotBuyCancel, and on any other
					// fixed cell it does nothing.
					if(row == 1)
					{
						OrdTotBuyCancel(OrdStr = comno+"|"+commodityid+"|20" + assetno + subno + "|" + cpno + "|" +
                                                        accid + "|0|B");
					}
					return;
				}
                
                //CME 因為下單時有做價位滑價調整，所以刪單時要把傳到報價伺服器上的價位搞回來，否則 price 欄位的找不到相對的資料
				string newPriceCME = sFunctions.Price2Rep(commodityid, ((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).GetDataDisplay(row, 10).ToString().Trim());
				// Price2Rep converts the displayed price for this commodity. A result containing
				// an apostrophe after its first character is reformatted again by
				// FixStringToFixString2.
				if (newPriceCME.IndexOf('\'') > 0) { newPriceCME = FixStringToFixString2(newPriceCME); }
				// Example: assetno 1 and subno 2 make the third field 2012. The final B marks the
				// buy side.
				OrdStr = comno+"|"+commodityid+"|20" + assetno + subno + "|"+cpno+"|"+
                                                                    accid + "|" +
                                                                    newPriceCME.ToString().Trim() + "|B";
				if (OrdStr == "")
					return;                


				//刪單時跳出視窗來確認是否刪除該價位所有委託
				if(checkBox.Checked)
				{
					// With confirmation on, nothing is sent unless Yes is chosen. The dialog shows
					// the row's price.
					DialogResult result = MessageBox.Show("確定是否 [刪除] 所有價位委託單: "+((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).GetDataDisplay(row,10).ToString().Trim(), "Confirm",
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					
					if(result == System.Windows.Forms.DialogResult.Yes)
					{
						oCancelListOrderEvent(OrdStr, mcomboBox9.Text.ToString());
						EventLogs.WriteLine("[Flash5]Delete Leave." + OrdStr);
					}
				}
				else
				{
					// Without confirmation the cancel is raised at once, with no null check on the
					// handler.
					oCancelListOrderEvent(OrdStr, mcomboBox9.Text.ToString()); 
					EventLogs.WriteLine("[Flash5]Delete Leave." + OrdStr);
				}
                

			}//end function    

			//判斷是否是數字
			private bool isNumeric(string stringToCheck)
			{
				// The first alternative accepts an optional sign, digits with optional embedded
				// commas, an optional decimal point and an exponent whose sign is required, such
				// as -12, 1,000 or 3.5. The second alternative accepts forms like .5. Passing here
				// does not make a valid quantity, since OnBuyClick still applies short.TryParse
				// afterwards.
				Regex r = new Regex(@"(^[-+]?\d+(,?\d*)*\.?\d*([Ee][-+]\d*)?$)" +
					@"|(^[-+]?\d?(,?\d*)*\.\d+([Ee][-+]\d*)?$)");
				return r.Match(stringToCheck).Success;      
			}

            //預約單勾選狀態
            private void chk_OrderHold()
            {
                // Copies the hold checkbox into sOrderHold_flag. OnBuyClick reads that flag right
                // after this call to choose between a held and an immediate order.
                sOrderHold_flag = scheckBox22.Checked;
            }

            /// <summary>
            /// Chooses the order type and raises FlashOrderEvent. A held order goes as
            /// Spec003_ToUCMandate with sorder_hold whatever ProgType is. Otherwise ProgType true
            /// sends Spec001_Reverse with scondition, and false sends Normal with no extra data.
            /// The account passed on is mcomboBox9.Text; actno is not used.
            /// </summary>
            public void OrderSend(QuotationBoard qb,
				string bs,
				string qty, 
				string opens, 
				string neworder,
				string dayover,
				string actno, 
				string company,
				string utprice, 
                double conditionPrice,
                bool ProgType ,
                bool OrderHold_flag)
            {
                if (ProgType) //false:正常下單，true:程式單
                {
                    //新功能:停損後反向開倉
                    scondition.conditionPrice = Convert.ToDouble(conditionPrice);
                    // For a program order, scondition is reset first. Example: utprice 17250 and
                    // qty 3 give originalPrice 17250.0, originalQty 3 and execute_totalQty 0.
                    // Convert throws if utprice is not numeric or qty is outside Int16 range.
                    scondition.execute_totalQty = 0;
                    scondition.originalPrice = Convert.ToDouble(utprice);
                    scondition.originalQty = Convert.ToInt16(qty);
                    // A held program order still fills scondition above, but it sends sorder_hold
                    // instead of scondition.
                    if (OrderHold_flag) //20100325-add
                    {
                        FlashOrderEvent(qb, bs, qty, opens, neworder, dayover, mcomboBox9.Text, company, GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum.Spec003_ToUCMandate, sorder_hold);
                    }
                    else
                    {
                        FlashOrderEvent(qb, bs, qty, opens, neworder, dayover, mcomboBox9.Text, company, GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum.Spec001_Reverse, scondition);
                    }
                }
                else
                {
                    if (OrderHold_flag) //20100325-add
                    {
                        FlashOrderEvent(qb, bs, qty, opens, neworder, dayover, mcomboBox9.Text, company, GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum.Spec003_ToUCMandate, sorder_hold);
                    }
                    else
                    {
                        FlashOrderEvent(qb, bs, qty, opens, neworder, dayover, mcomboBox9.Text, company, GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum.Normal, null);
                    }
                }
            }

            //ORDER
            public void OnBuyClick(int row, int col, string prmPrice, string deKey, string ordcnt)
			{
				//委託區的位置    
				if (col != 8) return;

                // Row -1 means the price comes from prmPrice rather than a grid row, so the row
                // checks are skipped. Any other row must be a non-fixed row with a real price in
                // column 10.
                if (row != -1)
                {
                    if (row < ((C1.Win.C1FlexGrid.RowColCollection)((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).Rows).Fixed || col < ((C1.Win.C1FlexGrid.RowColCollection)((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).Cols).Fixed)
                        return;
                    //排除空白行於委託區
                    if (((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).GetDataDisplay(row, 10).ToString().Trim() == "" || ((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).GetDataDisplay(row, 10).ToString().Trim() == "小計"
                     || ((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).GetDataDisplay(row, 10).ToString().Trim() == "均價" || ((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).GetDataDisplay(row, 10).ToString().Trim() == "成交")
                        return;
                }

                // The confirmation form exists only when checkBox is checked. Later steps test frm
                // for null to decide whether to fill and show it.
                ordFrm frm = null; 
                    
                //下委託前先確認清單中的下單口數是否與輸入值相符
                if(checkBox.Checked)
                    frm = new ordFrm();

                //用來顯示買進/賣出並且做為列印用途相關資訊
                if(frm!=null)
                {
                    // Red labels mark the form as a buy.
                    frm.label10.Text = "買進";
                    frm.label10.ForeColor = Color.Red;
                    frm.label8.ForeColor = Color.Red;
                    frm.label1.ForeColor = Color.Red;
                }

				// Uses the same six-field layout as OrdBuyCancel. Here commodityid keeps the combo
				// value, and that value is what checkTime checks.
				string s = ((ListItem)scomboBox3.Items[scomboBox3.SelectedIndex]).ID.ToString();
				string [] sArr = s.Split(new Char [] {','});

				string comno = sArr[0].ToString();
				string commodityid = sArr[1].ToString();	// 真實名稱為 commodityid 而非 contractid
				string assetno = sArr[3].ToString();
				string subno = sArr[4].ToString();
				string cpno = sArr[2].ToString();
				string accid = sArr[5].ToString();
				
                sFunctions.getCP(assetno); 

				string name = scomboBox3.Text.ToString();
				if(frm!=null) //顯示欲搓合商品資訊
				{
					frm.label8.Text = name;
					if(row==-1)
						frm.label9.Text = prmPrice;
					else
						frm.label9.Text = ((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).GetDataDisplay(row,10).ToString().Trim(); 
				}
				// Only TWN and NKN have a session window; any other commodity passes. Outside the
				// window the order is refused with a warning.
				if(checkTime(commodityid) == false)
				{
					System.Windows.Forms.MessageBox.Show("此商品上午盤交易時間已過！", "系統警告", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

				// An empty ordcnt means a manual click, so the quantity box is used and a bad
				// entry gets a message. A non-empty ordcnt comes from a program order, so a bad
				// value is only logged with deKey.
				string qty = "0";
				if(ordcnt=="")
				{									
					if(isNumeric(sOrdCnt.Text.ToString())==false)
					{
						MessageBox.Show(this,sOrdCnt.Text.ToString()+"  非數字型態,請重新輸入!!!","警告");
						return;
					}
                    if (frm != null) //顯示欲搓合口數
                        frm.label12.Text = sOrdCnt.Text.ToString();
					
					
					qty = sOrdCnt.Text.ToString(); 
				}
				else
				{
					if(isNumeric(ordcnt.ToString())==false)
					{
						EventLogs.WriteLine("[Flash5]程式單口數非數字型態-買進:"+deKey.ToString());
						return;
					}

                    if (frm != null) //顯示欲搓合口數
                        frm.label12.Text = ordcnt.ToString();				
					
					qty = ordcnt.ToString(); 
				}
                // The quantity must be a whole number in Int16 range. Zero or negative
                // quantities are rejected.
                short qtyNum;
                // Example: 1,000 passes isNumeric but fails TryParse, and 40000 is beyond Int16
                // range, so both end here with the input-error box.
                if (qty == "0" || !short.TryParse(qty, out qtyNum) || qtyNum <= 0)
				{
					System.Windows.Forms.MessageBox.Show("下單口數不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

                string newprice = "0";
                
                // An explicit prmPrice wins over the grid cell. If neither gives a price, the
                // click is dropped silently.
                if (prmPrice == "")  
				{
					newprice = ((C1.Win.C1FlexGrid.C1FlexGridBase)_owner).GetDataDisplay(row,10).ToString().Trim();
				}
				else
				{
					newprice = prmPrice;
				}

				if (newprice == "") return;
				// The open/close and new-order choices are the IDs of the selected combo items,
				// and dayover comes from chk_dayover.
				string opens = ((ListItem)mcomboBox2.Items[mcomboBox2.SelectedIndex]).ID.ToString();
				string neworder = ((ListItem)mcomboBox4.Items[mcomboBox4.SelectedIndex]).ID.ToString();
				string dayover = chk_dayover();


                //判斷是變更已掛單委託
				if (row == -1)
				{
					// isOK is true when confirmation is off, or when the form returned OK.
					// dialogResult is a field, so it holds the answer of the last dialog shown.
					bool isOK = false;
					//加入 confirm form 的 check
					if(checkBox.Checked)
					{
                        if (frm != null)                        
                            dialogResult = frm.ShowDialog(); 

                        if (dialogResult == DialogResult.OK)
							isOK = true;                        
                    }
					else
					{
						isOK = true;
					}
					if(isOK) 
					{
						// Only key[0] of deKey is used, and only in the log line.
						string[] key = deKey.Split('|');

                        // With no FlashOrderEvent handler, nothing is sent and nothing is logged.
                        if (FlashOrderEvent != null)
                        {
                            // OrderPrice is set on the shared board before OrderSend, which passes
                            // the same board on to the event.
                            quotationBoard.OrderPrice = newprice;
                            chk_OrderHold(); //20100325-add

                            // The account ID is pipe-separated, and its first field is passed as
                            // the company argument.
                            string[] account = ((ListItem)mcomboBox9.Items[mcomboBox9.SelectedIndex]).ID.ToString().Split('|'); 
                            string accountNo = account[0].ToString();

                            ssystexSwitch.getCommodityID(quotationBoard).Trim();   // 2008/8/22 get futures commodity id from stock commodity id

							scondition.conditionPrice = 0; //zero 代表不是 spec 的單

                            // This branch always passes ProgType false, so it can produce only a
                            // Normal or a held order.
                            if (sOrderHold_flag) //20100325-add
                            {
                                OrderSend(quotationBoard, "B", qty, opens, neworder, dayover, mcomboBox9.Text, accountNo, newprice, scondition.conditionPrice, false, true);
                                EventLogs.WriteLine("[Flash5] " + key[0] + " Spec003_ToUCMandate Buy:B," + qty + "," + opens + "," + neworder + "," + dayover + "," + newprice);
                            }
                            else
                            {
                                OrderSend(quotationBoard, "B", qty, opens, neworder, dayover, mcomboBox9.Text, accountNo, newprice, scondition.conditionPrice, false, false);
                                EventLogs.WriteLine("[Flash5] " + key[0] + " Buy:B," + qty + "," + opens + "," + neworder + "," + dayover + "," + newprice);
                            }
						}
					}
				}
				else //changed mode
				{
					// Here the form is shown only when checkBox is checked. When it is not
					// checked, the order is sent without asking.
					if(checkBox.Checked)
					{
						if(frm!=null)
							dialogResult = frm.ShowDialog();
					}
					if(dialogResult == DialogResult.OK ||
						!checkBox.Checked)
					{
						if(FlashOrderEvent!=null)
						{
							quotationBoard.OrderPrice = newprice;
							//20081225-add
							if(chk_CanlBef()=="Y") 
							{
								// When chk_CanlBef returns Y, existing buy and sell orders are
								// cancelled through BuyCancel and SellCancel before the new order
								// goes out.
								BuyCancel();
								SellCancel();
							}
							
                            chk_OrderHold(); //20100325-add

							string[] account = ((ListItem)mcomboBox9.Items[mcomboBox9.SelectedIndex]).ID.ToString().Split('|'); 
							string accountNo = account[0].ToString();

                            String Commodityid="";
							Commodityid = ssystexSwitch.getCommodityID(quotationBoard).Trim();   // 2008/8/22 get futures commodity id from stock commodity id
                                                        
                            //新功能:停損後反向開倉
							scondition.conditionPrice = 0; //zero 代表不是 spec 的單
  
							if (scheckBox2.Checked)
							{
                                scondition.conditionPrice = Convert.ToDouble(sFunctions.Price2Rep(Commodityid, stextBox4.Text.ToString()));
								if(sOrderHold_flag) //20100325-add
								{
									OrderSend(quotationBoard, "B", qty, opens, neworder, dayover, mcomboBox9.Text, accountNo, newprice, scondition.conditionPrice, true, true);
									EventLogs.WriteLine((checkBox.Checked ? "[Flash5]Spec003_ToUCMandate Buy:B," : "[Flash5]Buy:B,")+qty+","+opens+","+neworder+","+dayover+","+newprice);
								}
								else
								{
									OrderSend(quotationBoard, "B", qty, opens, neworder, dayover, mcomboBox9.Text, accountNo, newprice, scondition.conditionPrice, true, false);
									EventLogs.WriteLine((checkBox.Checked ? "[Flash5]Spec001_Reverse Buy:B," : "[Flash5]Buy:B,")+qty+","+opens+","+neworder+","+dayover+","+newprice);
								}
							}							
							else
							{
                                if (sOrderHold_flag) //20100325-add
                                {
                                    OrderSend(quotationBoard, "B", qty, opens, neworder, dayover, mcomboBox9.Text, accountNo, newprice, scondition.conditionPrice, false, true);
                                    EventLogs.WriteLine((checkBox.Checked ? "[Flash5]Spec003_ToUCMandate Buy:B," : "[Flash5]Buy:B,") + qty + "," + opens + "," + neworder + "," + dayover + "," + newprice);
                                }
                                else
                                {
									OrderSend(quotationBoard, "B", qty, opens, neworder, dayover, mcomboBox9.Text, accountNo, newprice, scondition.conditionPrice, false, false);
									EventLogs.WriteLine("[Flash5]Buy:B,"+qty+","+opens+","+neworder+","+dayover+","+newprice);
								}
							}							
						}
					}//end of mode
				}//end of else
				

			}//End of OnBuyClick



            //刪除整個contract中的所有買進委託（存放在oDetalhHT Hashtable之中）
            public void OrdTotBuyCancel()
            {   
                // Collects every buy order number from oDetalhHT and sends them in one cancel
                // request. A key whose first comma field is Order and whose second is Buy supplies
                // its eighth field as the order number.
                string OrdStr = "";
                string OrdNo = "";
                try
                {
                    // Hashtable enumeration order is unspecified, so the numbers appear in no set
                    // order.
                    foreach (DictionaryEntry de in oDetalhHT)
                    {
                        // A key with fewer than eight fields throws when it is a buy order. The
                        // catch below then ends the whole cancel with only a log line.
                        string[] keyArr = de.Key.ToString().Split(new Char[] { ',' });
                        string Type = keyArr[0].ToString();

                        if (Type == "Order")
                        {
                            string BS = keyArr[1].ToString();
                            if (BS == "Buy")
                            {
                                OrdNo = keyArr[7].ToString();
                                OrdStr = OrdStr + OrdNo + ",";
                            }//---end if

                        }//---if(Type=="Order")
                    }

                    // Example: order numbers A1 and A2 build A1,A2, which becomes ,A1,A2, and then
                    // ,A1,A2 once the last character is dropped, so a leading comma stays. With no
                    // buy orders the string goes from empty to a single comma and back to empty,
                    // and the method returns.
                    OrdStr = "," + OrdStr;
                    OrdStr = OrdStr.Substring(0, OrdStr.Length - 1);
                    if (OrdStr == "")
                        return;

                    // Without a cancel handler, the collected list is dropped.
                    if (oCancelListOrderEvent != null)
                    {
                        if (checkBox.Checked)
                        {
                            DialogResult result = MessageBox.Show("確定是否 [刪除] 所有委託買單!!!", "Confirm",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                            if (result == System.Windows.Forms.DialogResult.Yes)
                            {
                                oCancelListOrderEvent(OrdStr, mcomboBox9.Text.ToString());
                                EventLogs.WriteLine("[Flash5]Delete Leave." + OrdStr);
                            }
                        }
                        else
                        {
                            oCancelListOrderEvent(OrdStr, mcomboBox9.Text.ToString());
                            EventLogs.WriteLine("[Flash5]Delete Leave." + OrdStr);
                        }
                    }
                }
                 
                catch (Exception ex)
                {
                    //no record or Contract not initiated yet
                    EventLogs.WriteLine("[Flash5]買全刪 Exception : " + ex.Message);
                }
            }

            //刪除整個contract中的所有賣出委託（存放在oDetalhHT Hashtable之中）
            public void OrdTotSellCancel()
            {   
                // Mirrors OrdTotBuyCancel for keys whose second field is Sell. Collection,
                // confirmation and logging work the same way.
                string OrdStr = "";
                string OrdNo = "";

                try
                {
                    foreach (DictionaryEntry de in oDetalhHT)
                    {
                        string[] keyArr = de.Key.ToString().Split(new Char[] { ',' });
                        string Type = keyArr[0].ToString();

                        if (Type == "Order")
                        {
                            string BS = keyArr[1].ToString();
                            if (BS == "Sell")
                            { 
                                OrdNo = keyArr[7].ToString();
                                OrdStr = OrdStr + OrdNo + ",";
                            }//---end if

                        }//---if(Type=="Order")
                    }

                    // Uses the same trimming as for buys: S1 alone becomes ,S1, and an empty list
                    // returns before any event is raised.
                    OrdStr = "," + OrdStr;
                    OrdStr = OrdStr.Substring(0, OrdStr.Length - 1);
                    if (OrdStr == "")
                        return;

                    if (oCancelListOrderEvent != null)
                    {
                        if (checkBox.Checked)
                        {
                            DialogResult result = MessageBox.Show("確定是否 [刪除] 所有委託賣單!!!", "Confirm",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                            if (result == System.Windows.Forms.DialogResult.Yes)
                            {
                                oCancelListOrderEvent(OrdStr, mcomboBox9.Text.ToString());
                                EventLogs.WriteLine("[Flash5]Delete Leave." + OrdStr);
                            }
                        }
                        else
                        {
                            oCancelListOrderEvent(OrdStr, mcomboBox9.Text.ToString());
                            EventLogs.WriteLine("[Flash5]Delete Leave." + OrdStr);
                        }
                    }
                }
                 
                catch (Exception ex)
                {
                    //no record or Contract not initiated yet
                    EventLogs.WriteLine("[Flash5]賣全刪 Exception : " + ex.Message);
                }
            }



            /// <summary>
            /// Returns whether the current time falls inside the session window for TWN or NKN.
            /// Other commodity codes are always allowed.
            /// </summary>
            private bool checkTime(string Comno)
			{
				
				bool outflag = true;
				
				// These defaults are always overwritten before use, since codes other than TWN and
				// NKN return early.
				string cShowStarBGtime="08:30";
				string cShowStarEDtime="13:50";
		


				if(Comno.Trim()=="TWN")
				{
					cShowStarBGtime="08:30";
					cShowStarEDtime="13:50";
					
				}
				else if(Comno.Trim()=="NKN")
				{
					cShowStarBGtime="07:30";
					cShowStarEDtime="14:30";
					

				}
				else
				{
					return true;
				}

				DateTime starBgTime ;
				DateTime starEdTime;
				// The window is built on today's date from the HH:mm strings. Start seconds are 0
				// and end seconds are 59, so the end minute is included. Example for TWN: 13:50:30
				// passes, while 13:51:00 and 08:29:59 fail.
				starBgTime = new DateTime(DateTime.Now.Year,
					DateTime.Now.Month,
					DateTime.Now.Day,
					Convert.ToInt16(cShowStarBGtime.Substring(0,2)),
					Convert.ToInt16(cShowStarBGtime.Substring(3,2)),
					00);
				starEdTime = new DateTime(DateTime.Now.Year,
					DateTime.Now.Month,
					DateTime.Now.Day,
					Convert.ToInt16(cShowStarEDtime.Substring(0,2)),
					Convert.ToInt16(cShowStarEDtime.Substring(3,2)),
					59);

				// Both bounds are inclusive through CompareTo. DateTime.Now is read again for each
				// comparison.
				if(((DateTime.Now.CompareTo(starBgTime))>= 0 && (DateTime.Now.CompareTo(starEdTime)<= 0)))
				{				
					outflag = true;
				}
				else
				{
					outflag = false;
				}

			
				return outflag;
		

			}//end function check

		}//end of zoom cell
		#endregion
	}//end of flash
}//End of namespace
