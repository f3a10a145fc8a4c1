/*
 * Computes and shows the net futures position for the contract picked in comboBox3, and keeps the
 * price ladder grid in step with it. Cal_Net takes the net lot count and walks the newest matching
 * fill rows in AllReport to get an average cost and an unrealized profit, which it shows in label1
 * and label3. prodload builds a new QuotationBoard and quote object for a product string. Cal_Net
 * and Fill_All then read the commodity ID from that Board. Fill_All copies per-price order and
 * fill counts from htOrder into _flex under a reentrancy flag, and DTSet defines the columns of
 * PriceTable. The selected comboBox3 item's ID is a comma list read the same way by every method
 * that parses it.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalnotec.Common;
using DALREBEX.Quote;
using Jalnotec.Stocks;
using Jalnotec.Client;


namespace DALREBEX.FUNCTION{
	public partial class Flash5 : System.Windows.Forms.UserControl {
		//計算所有資料
		public void Cal_Net(){
			// When setup check box 9 is ticked, the method returns before the labels are cleared,
			// so label1 and label3 keep whatever they last showed.
			if(sfrmSetup.checkBox9.Checked==true){
				return;
			}
			try{
				// The selected item's ID is a comma list: field 0 is the feed key, 1 the
				// commodity, 2 the call/put code, 3 and 4 the year and month parts, and 5 the
				// server name.
				string srow = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
				string[] logCon=srow.Split(new Char[]{','});
				string fKey1=logCon[0].ToString();
				string comno=logCon[1].ToString();
				string ym1=logCon[3].ToString();
				string ym2=logCon[4].ToString();
				string cp=logCon[2].ToString();
				string server_nm=logCon[5].ToString();
				string cpval="";	  
				cpval=sFunctions.getCP(cp);
				comboBox3.Text.ToString();
				string exnm=System.Text.Encoding.ASCII.GetString(Board.fKey.ExchangeID).Trim();
				// The commodity ID from the combo item is replaced by the one taken from Board.
				// The tick multiplier and the AllReport filter therefore follow the loaded board,
				// not the combo text.
				comno=fenrenoSwitch.getCommodityID(Board).Trim();
				// With no deal price the method returns here, before the labels are blanked, so
				// the old figures stay on screen.
				if(dealprice==0) return;
				DataSet ds=new DataSet();
				DataSetHelper helper=new DataSetHelper(ref ds); 
				int cal_octcnt=0;
				double cal_profit=0,cal_tot=0;
				dealavg=0;
				double cal_qprice=0;
				double cal_dealavg=0;
				label3.Text="";
				label1.Text="";
				// The multiplier turns a price difference into money per lot. A commodity not in
				// this chain keeps 0, which makes every profit 0 and shows " 0".
				cal_tick=0;
				if(comno=="FITX"){
					cal_tick=200;
				}else if(comno=="FIMTX"){
					cal_tick=50;	
				}else if(comno=="FITF"){
					cal_tick=1000;
				}else if(comno=="FITE"){
					cal_tick=4000;
				}else if(comno=="FIXI"){
					cal_tick=100;
				}
				net_orders="";
				//20090909 
				lock(AllReport){
					// The net position is bought lots minus sold lots minus mon395_cnt. A positive
					// value is handled as a long, a negative one as a short, and zero updates
					// nothing, so both labels stay blank.
					double dealcnt=BTdealcnt-STdealcnt-mon395_cnt;					
					// Call and put contracts skip the whole calculation and are left with blank
					// labels.
					if (cp!="C" && cp!="P"){	
						if(BTdealcnt-STdealcnt-mon395_cnt>0){
							DataRow[]   foundRows;
							// Fills are read newest first, so the average cost is built from the
							// most recent buys. Column 14 is the lot count, column 8 the price and
							// column 11 the first field of each net_orders line.
							foundRows   =   AllReport.Select(" ps='B' AND comno='"+comno+"' AND comym = '20"+ym1+ym2 +"'","Reporttime desc");	
							if(foundRows.Length>0){
								// Rows are added until their lots cover the net position. Example:
								// net 5 with newest rows of 3 and 4 lots takes all 3 lots from the
								// first row and 2 from the second.
								for (int i = 0; i <= foundRows.Length - 1; i++) {
									cal_octcnt=cal_octcnt+Convert.ToInt32(foundRows[i][14].ToString().Trim());
									if(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)-cal_octcnt>0){
										cal_tot=cal_tot+(Convert.ToDouble(foundRows[i][8].ToString().Trim())*Convert.ToInt32(foundRows[i][14].ToString().Trim()));
										net_orders=net_orders+foundRows[i][11].ToString().Trim()+"   "
											+foundRows[i][8].ToString().Trim()+"   "
											+foundRows[i][14].ToString().Trim()+"\n";
									}else if(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)-cal_octcnt==0){
										cal_tot=cal_tot+(Convert.ToDouble(foundRows[i][8].ToString().Trim())*Convert.ToInt32(foundRows[i][14].ToString().Trim()));
										net_orders=net_orders+foundRows[i][11].ToString().Trim()+"   "
											+foundRows[i][8].ToString().Trim()+"   "
											+foundRows[i][14].ToString().Trim()+"\n";
										break;
									}else if(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)-cal_octcnt<0){
										// cal_octcnt already includes this row, so this difference
										// is minus the lots still needed. Example: net 5,
										// cumulative 7, row 4 gives 7-5-4 = -2, and its absolute
										// value prices 2 lots.
										cal_dealavg=cal_octcnt-Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)-Convert.ToInt32(foundRows[i][14].ToString().Trim());
										cal_tot=cal_tot+(Convert.ToDouble(foundRows[i][8].ToString().Trim())*Math.Abs(cal_dealavg));
										net_orders=net_orders+foundRows[i][11].ToString().Trim()+"   "
											+foundRows[i][8].ToString().Trim()+"   "
											+Math.Abs(cal_dealavg).ToString().Trim()+"\n";
										break;
									}
								}					
								string cal_tot1="";	
								// The summed cost goes through Rep2Price for this commodity. An
								// empty result keeps the raw total.
								cal_tot1=sFunctions.Rep2Price(comno,cal_tot.ToString());//20090918 
								if(cal_tot1=="")
									cal_tot=cal_tot;
								else
									cal_tot=Convert.ToDouble(cal_tot1);
								
								double tfin_profit=0;
								double tfin_profit1=0;
								//標準
								if(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)-cal_octcnt>0){						
									// If the fills cover fewer lots than the net position, the
									// missing lots are priced at gYDayOIBPrc divided by gYDayOIB.
									tfin_profit=gYDayOIBPrc/gYDayOIB;
									tfin_profit1=tfin_profit*(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)-cal_octcnt);//數量
								}	
								// Average cost per lot. Example: 3 lots at 8000 plus 2 at 8010
								// give (24000+16020)/5 = 8004.
								dealavg=(cal_tot+tfin_profit1)/Math.Abs(BTdealcnt-STdealcnt-mon395_cnt);
								//增加小數點位數
								if(comno=="FITX"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.###"));
									} 
								}else if(comno=="FIMTX"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#"));
									} 
								}else if(comno=="FITF"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.##"));
									}
								}else if(comno=="FITE"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.##"));
									}
								}else if(comno=="FIXI"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.##"));
									}
								}
								cal_qprice=dealavg;	
								// A long profit is (last deal price - average) × lots ×
								// multiplier. Example for FITX: (8010-8004)×5×200 = 6000.
								cal_profit=(dealprice-cal_qprice)*Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)*cal_tick;//20090924
								// A gain is shown in red, while a loss or a zero is shown in dark
								// green.
								if(Convert.ToDouble(cal_profit)>0){
									label3.ForeColor=Color.Red;																	
									label3.Text=cal_profit.ToString("##,###");
									label1.Text=dealavg.ToString("##,###.##");
								}else{
									label3.ForeColor=Color.DarkGreen;																	
									label3.Text=cal_profit.ToString("##,###");
									label1.Text=dealavg.ToString("##,###.##");
								}
								// The "##,###" format prints nothing for zero, so the zero is
								// written explicitly.
								if(cal_profit==0){
									label3.Text=" 0";
								}
							}else{
								//---------找不到最後部位
								double tfin_profit=0;
								double tfin_profit1=0;
								//標準
								if(gYDayOIB>0){						
									// With no fill rows, the whole position is priced at the
									// ratio. It is multiplied by the lot count and then divided by
									// it again, so dealavg ends up equal to the ratio, or 0 when
									// gYDayOIB is not positive.
									tfin_profit=gYDayOIBPrc/gYDayOIB;
									tfin_profit1=tfin_profit*Math.Abs(BTdealcnt-STdealcnt-mon395_cnt);//數量
								}
								dealavg=tfin_profit1/Math.Abs(BTdealcnt-STdealcnt-mon395_cnt);
								string cal_tot1="0";
								// In this branch Rep2Price is applied to the per-lot average,
								// whereas the branch above applies it to the summed total.
								cal_tot1=sFunctions.Rep2Price(comno,dealavg.ToString());//20090918 
								if(cal_tot1=="")
									dealavg=dealavg;
								else
									dealavg=Convert.ToDouble(cal_tot1);
								
								//增加小數點位數
								if(comno=="FITX"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.###"));
									} 
								}else if(comno=="FIMTX"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#"));
									} 
								}else if(comno=="FITF"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.##"));
									}
								}else if(comno=="FITE"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.##"));
									}
								}else if(comno=="FIXI"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.##"));
									}
								}
								cal_qprice=dealavg;	
								cal_profit=(dealprice-cal_qprice)*Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)*cal_tick;//20090924
								if(Convert.ToDouble(cal_profit)>0){
									label3.ForeColor=Color.Red;	
									label3.Text=cal_profit.ToString("##,###");
									label1.Text=dealavg.ToString("##,###.##");
								}else{
									label3.ForeColor=Color.DarkGreen;	
									label3.Text=cal_profit.ToString("##,###");
									label1.Text=dealavg.ToString("##,###.##");
								}
								if(cal_profit==0){
									label3.Text=" 0";
								}
							}
						}else if(BTdealcnt-STdealcnt-mon395_cnt<0){
							DataRow[]   foundRows;
							// Short side: the same walk over sell fills, newest first, is used to
							// cover the absolute net position.
							foundRows   =   AllReport.Select(" ps='S' AND comno='"+comno+"'"+" AND comym = '20"+ym1+ym2 +"'","Reporttime desc");													
							if(foundRows.Length>0){
							for (int i = 0; i <= foundRows.Length - 1; i++){
									cal_octcnt=cal_octcnt+Convert.ToInt32(foundRows[i][14].ToString().Trim());								
									if(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)-cal_octcnt>0){
										cal_tot=cal_tot+(Convert.ToDouble(foundRows[i][8].ToString().Trim())*Convert.ToInt32(foundRows[i][14].ToString().Trim()));
										net_orders=net_orders+foundRows[i][11].ToString().Trim()+"   "
											+foundRows[i][8].ToString().Trim()+"   "
											+foundRows[i][14].ToString().Trim()+"\n";
									}else if(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)-cal_octcnt==0){
										cal_tot=cal_tot+(Convert.ToDouble(foundRows[i][8].ToString().Trim())*Convert.ToInt32(foundRows[i][14].ToString().Trim()));
										net_orders=net_orders+foundRows[i][11].ToString().Trim()+"   "
											+foundRows[i][8].ToString().Trim()+"   "
											+foundRows[i][14].ToString().Trim()+"\n";
										break;
									}else if(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)-cal_octcnt<0){
										cal_dealavg=cal_octcnt-Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)-Convert.ToInt32(foundRows[i][14].ToString().Trim());
										cal_tot=cal_tot+(Convert.ToDouble(foundRows[i][8].ToString().Trim())*Math.Abs(cal_dealavg));
										net_orders=net_orders+foundRows[i][11].ToString().Trim()+"   "
											+foundRows[i][8].ToString().Trim()+"   "
											+Math.Abs(cal_dealavg).ToString().Trim()+"\n";
										break;
									}
								}
								string cal_tot1="";	
								cal_tot1=sFunctions.Rep2Price(comno,cal_tot.ToString());//20090918 
								if(cal_tot1=="")
									cal_tot=cal_tot;
								else
									cal_tot=Convert.ToDouble(cal_tot1);

								double tfin_profit=0;
								double tfin_profit1=0;
								//標準
								if(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)-cal_octcnt>0){						
									// Lots not covered by the sell fills are priced at gYDayOISPrc
									// divided by gYDayOIS.
									tfin_profit=gYDayOISPrc/gYDayOIS;
									tfin_profit1=tfin_profit*(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)-cal_octcnt);//數量
								}
								dealavg=(cal_tot+tfin_profit1)/Math.Abs(BTdealcnt-STdealcnt-mon395_cnt);								
								//增加小數點位數
								if(comno=="FITX"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.###"));
									} 
								}else if(comno=="FIMTX"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#"));
									} 
								}else if(comno=="FITF"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.##"));
									}
								}else if(comno=="FITE"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.##"));
									}
								}else if(comno=="FIXI"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.##"));
									}
								}
								cal_qprice=dealavg;
								// For a short the sign is reversed: profit is (average - deal
								// price) × lots × multiplier. Example for FIMTX: (8004-8010)×2×50
								// = -600, which is shown in green.
								cal_profit=(cal_qprice-dealprice)*Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)*cal_tick;//20090924
								if(Convert.ToDouble(cal_profit)>0){
									label3.ForeColor=Color.Red;															
									label3.Text=cal_profit.ToString("##,###");
									label1.Text=dealavg.ToString("##,###.##");
								}else{
									label3.ForeColor=Color.DarkGreen;																	
									label3.Text=cal_profit.ToString("##,###");
									label1.Text=dealavg.ToString("##,###.##");
								}
								if(cal_profit==0){
									label3.Text=" 0";
								}
							}else{
								//------最後部位為零
								double tfin_profit=0;
								double tfin_profit1=0;
								//標準
								if(gYDayOIS>0){						
									// With no sell fills, the average is the gYDayOIS ratio, or 0
									// when gYDayOIS is not positive.
									tfin_profit=gYDayOISPrc/gYDayOIS;
									tfin_profit1=tfin_profit*Math.Abs(BTdealcnt-STdealcnt-mon395_cnt);//數量
								}
								dealavg=tfin_profit1/Math.Abs(BTdealcnt-STdealcnt-mon395_cnt);								
								string cal_tot1="0";
								cal_tot1=sFunctions.Rep2Price(comno,dealavg.ToString());//20090918 
								if(cal_tot1=="")
									dealavg=dealavg;
								else
									dealavg=Convert.ToDouble(cal_tot1);
								
								//增加小數點位數
								if(comno=="FITX"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.###"));
									} 
								}else if(comno=="FIMTX"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#"));
									} 
								}else if(comno=="FITF"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.##"));
									}
								}else if(comno=="FITE"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.##"));
									}
								}else if(comno=="FIXI"){
									if(dealavg>0){
										dealavg=Convert.ToDouble(Convert.ToDouble(dealavg).ToString("#.##"));
									}
								}
								cal_qprice=dealavg;
								// This uses the same reversed-sign formula as the short branch
								// with fills.
								cal_profit=(cal_qprice-dealprice)*Math.Abs(BTdealcnt-STdealcnt-mon395_cnt)*cal_tick;	//20090924							
								if(Convert.ToDouble(cal_profit)>0){
									label3.ForeColor=Color.Red;																	
									label3.Text=cal_profit.ToString("##,###");
									label1.Text=dealavg.ToString("##,###.##");
								}else{
									label3.ForeColor=Color.DarkGreen;																								
									label3.Text=cal_profit.ToString("##,###");
									label1.Text=dealavg.ToString("##,###.##");
								}
								if(cal_profit==0){
									label3.Text=" 0";
								}
							}
						}
					}
				}		
				// Label text that isNumeric rejects is blanked, except a trimmed "0", which is
				// normalized to "0".
				if(!isNumeric(label3.Text.ToString()) && label3.Text.ToString()!=""){
					if(label3.Text.ToString().Trim()=="0"){
						label3.Text="0";
					}else{		
						label3.Text="";
					}
				}
				if(!isNumeric(label1.Text.ToString()) && label1.Text.ToString()!=""){
					label1.Text="";
				}
			}catch(Exception ex){
				// Any failure, such as a short ID list or an unparsable column, is only logged.
				// The labels may then be left partly updated.
				EventLogs.WriteLine("[Flash5]Cal_Net Exception : "+ex.Message);				
			}
		}
		public void RunSound(string sound) {
		}
		#region This is for report event (PPIPCEvenyClass).
		public void SendReportEventToFlashOrder(string ACK,string Key) {	
		}
		
		#endregion 
		#region Subs
		
		/// <summary>
		/// Field 6 of the product string is set as the combo text. The selected item's ID, read on
		/// the next line, then supplies the contract fields. This parsing runs outside the try, so
		/// a malformed string or a missing selection throws to the caller.
		/// </summary>
		private void prodload(string prod){	
			string[] sval1=prod.ToString().Split(new Char[]{','});
			comboBox3.Text=sval1[6].ToString();
			string srow = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
			string[] logCon=srow.Split(new Char[]{','});
			string fKey1=logCon[0].ToString();
			string comno=logCon[1].ToString();
			string ym1=logCon[3].ToString();
			string ym2=logCon[4].ToString();
			string cp=logCon[2].ToString();			
			string server_nm=logCon[5].ToString();
			string cpval="";	  
			cpval=sFunctions.getCP(cp);//20091013
			try{						
				// Each call builds a fresh board and quote object and hands both to SetQuoteob.
				// Cal_Net and Fill_All later read the commodity ID from this Board.
				Board=new QuotationBoard();
				Board.AddFutureKey(fKey1,comno,cpval,ym1,ym2,server_nm);
				QuoteObject=new DALREBEX.Quote.tickNow(Board,"RobotWave");	
				// The TIM feed key gets the user key "Price5", and every other key keeps
				// "RobotWave".
				if(fKey1=="TIM"){			
					QuoteObject.UserKey="Price5";
				}else{
					QuoteObject.UserKey="RobotWave";
				}
				
				SetQuoteob(Board,QuoteObject);
			}catch(Exception e){
				// On failure the error is logged and the method returns early, so the "end" line
				// is written only after a successful setup.
				EventLogs.WriteLine("[Flash5]err. QuotationBoard Init."+e);
				return;
			}
			EventLogs.WriteLine("[Flash5]QuotationBoard end.");
		} 		
		/// <summary>
		/// Fill_All_flag blocks reentrant calls, and every exit path, including the catch, sets it
		/// back to false. If a new return is added without clearing the flag, all later calls are
		/// skipped.
		/// </summary>
		private void Fill_All(){
			try{//20090731
				if(Fill_All_flag==true)
					return;
				Fill_All_flag=true;

				if(comboBox3.SelectedIndex<0){//20091107 很多人遇到 Index and length must refer to a location within the string
					Fill_All_flag=false;
					return;
				}
					
				if(PriceTable.Rows.Count==0){
					Fill_All_flag=false;
					return;
				}
				int srow=0;
				string fKey="",comno="",comym="",cp="",server_nm="",price="",PriceType="";
				string B2cntord="",B1cntord="",Btradecntord="",Bcntord="",Scntord="",Stradecntord="";

				if(PriceTable.Rows.Count>0){				
					// Columns 6, 14, 7 and 13 are cleared from the first non-fixed row to the last
					// row, and row 1 of each is set to 0 before the counts are written again.
					GridColClear(this._flex.Rows.Fixed,6,(this._flex.Rows.Count-1),6);
					this._flex[1,6]=0;		
					GridColClear(this._flex.Rows.Fixed,14,(this._flex.Rows.Count-1),14);
					this._flex[1,14]=0;
					GridColClear(this._flex.Rows.Fixed,7,(this._flex.Rows.Count-1),7);
					this._flex[1,7]=0;		
					GridColClear(this._flex.Rows.Fixed,13,(this._flex.Rows.Count-1),13);
					this._flex[1,13]=0;
				}
				lock(htOrder){
					// Each htOrder key is split on '|' into feed key, commodity, year-month,
					// call/put, server name and price. Only entries for the selected contract are
					// used.
					foreach(System.Collections.DictionaryEntry dicn in htOrder){
						string skey = dicn.Key.ToString();
						string[] sval=skey.Split(new Char[]{'|'});
						fKey = sval[0];
						comno = sval[1];
						comym = sval[2];
						cp = sval[3];
						server_nm = sval[4];
						price = sval[5];
						PriceType = price;
						string srowid = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
						string[] logCon=srowid.Split(new Char[]{','});
						string comno1=logCon[1].ToString();
						string ym11=logCon[3].ToString();
						string ym21=logCon[4].ToString();
						string cp1=logCon[2].ToString();				
						string server_nm1=logCon[5].ToString();
						// The commodity is taken from Board, as in Cal_Net. The year-month is
						// rebuilt as "20" plus the two combo fields so it matches the key format.
						comno1=fenrenoSwitch.getCommodityID(Board).Trim();
						if(comno1==comno && comym == "20"+ym11 +ym21 && cp == cp1 && server_nm == server_nm1 ){
							sDeator=Board.Denominator;//20091002
							// When the board's denominator is a binary fraction, the decimal
							// places come from FixPoint instead, and PATS prices are converted
							// with FixStringToFloat_Flash10.
							if(Jalnotec.Messages.Display.GetBaseDenominator((int)sDeator)!=0){//檢查分點值是否為2進制 20090910
								bGetBaseDenominator=true;
								sDeator=Board.FixPoint;//20091002
							}else{							
								bGetBaseDenominator=false;
							}
							//20091002
							if( fKey== "PATS" ){
								price = sFunctions.Rep2Price(comno,price);//20090918 
								if(bGetBaseDenominator){
									price=Jalnotec.Messages.Display.FixStringToFloat_Flash10(price,(int)Board.Denominator).ToString();
								}
								// The format has sDeator zeros after the point. For example, 2
								// gives "0.00", so 8004.5 becomes "8004.50" and matches the keys
								// of htPrcing.
								price=Convert.ToDouble(price).ToString("0.".PadRight((int)sDeator+2,'0'));
							}else{
								price=Convert.ToDouble(price).ToString("0.".PadRight((int)sDeator+2,'0'));
							}
							// htPrcing maps a formatted price to its index, and the grid row is
							// that index plus 2. A price that is not on the ladder gives -1 and is
							// skipped.
							srow  =  htPrcing[price]==null ? -1 : Convert.ToInt16(htPrcing[price])+2;
							if(srow >=2 ){
								//20090923
								double dchk1=Convert.ToDouble(price);
								// price is rewritten here, but the lookup below uses PriceType,
								// the raw price from the key, together with comboBox9's text as a
								// seventh field.
								price=dchk1.ToString();
								//20090923																		
								if(htOrder[fKey+"|"+comno+"|"+comym+"|"+cp+"|"+server_nm+"|"+PriceType+"|"+comboBox9.Text.ToString()] != null) {							
									// The value is '|'-separated. Field 3 goes to column 25, field
									// 7 to 26, field 1 to 7, field 5 to 13, field 2 to 6 and field
									// 6 to 14, and a "0" count is shown as blank.
									string[] sval1=htOrder[fKey+"|"+comno+"|"+comym+"|"+cp+"|"+server_nm+"|"+PriceType+"|"+comboBox9.Text.ToString()].ToString().Split(new Char[]{'|'});							
									B2cntord=Convert.ToString(sval1[3]);
									if(B2cntord=="0"){B2cntord="";}
									// A cell is written only when it already holds a value. A null
									// cell is logged with the row and the grid's row count
									// instead.
									if(_flex[srow, 25] != null) { 
										_flex[srow, 25] = B2cntord; 
									} else {
										EventLogs.WriteLine("[Flash5]Fill_All() :_flex[srow, 25] = null ===> srow=" + srow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());
									}
									B1cntord=Convert.ToString(sval1[7]);
									if(B1cntord=="0"){B1cntord="";}
									if(_flex[srow, 26] != null) { 
										_flex[srow, 26] = B1cntord; 
									} else {
										EventLogs.WriteLine("[Flash5]Fill_All() :_flex[srow, 26] = null ===> srow=" + srow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());	
									}
									Bcntord=Convert.ToString(sval1[1]);
									if(Bcntord=="0"){Bcntord="";}
									if(_flex[srow, 7] != null) { 
										_flex[srow, 7] = Bcntord; 
									} else {
										EventLogs.WriteLine("[Flash5]Fill_All() :_flex[srow, 7] = null ===> srow=" + srow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());	
									}
									Scntord=Convert.ToString(sval1[5]);
									if(Scntord=="0"){Scntord="";}
									if(_flex[srow, 13] != null) { 
										_flex[srow, 13] = Scntord; 
									} else {
										EventLogs.WriteLine("[Flash5]Fill_All() :_flex[srow, 13] = null ===> srow=" + srow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());			
									}
									Btradecntord=Convert.ToString(sval1[2]);
									if(Btradecntord=="0"){Btradecntord="";}
									if(_flex[srow, 6] != null) { 
										_flex[srow, 6] = Btradecntord; 
									} else {
										EventLogs.WriteLine("[Flash5]Fill_All() :_flex[srow, 6] = null ===> srow=" + srow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());											
									}
									Stradecntord=Convert.ToString(sval1[6]);
									if(Stradecntord=="0"){Stradecntord="";}
									if(_flex[srow, 14] != null) { 
										_flex[srow, 14] = Stradecntord; 
									} else {
										EventLogs.WriteLine("[Flash5]Fill_All() :_flex[srow, 14] = null ===> srow=" + srow.ToString() + " ; _flex.Rows.Count=" + _flex.Rows.Count.ToString());						
									}
								}
							}
						}
					}
				}
				//20090812 復原計算總部位及委託是為了避免出現紅掛
				Cal_DealCnt();
				// The flag is cleared only after Cal_DealCnt returns, so a call made from inside
				// it is ignored.
				Fill_All_flag=false;
			}catch(Exception fa){
				// The flag is cleared here as well, so that one exception does not block every
				// later refresh.
				Fill_All_flag=false;
				EventLogs.WriteLine("[Flash5]err. Fill_All "+fa.ToString());//20090731
			}
		}
		#endregion 		
		#region 價格下單表單處理	
		/// <summary>
		/// Defines 27 columns in order. Positions 6, 7, 13 and 14 are 買成, 買委, 賣委 and 賣成, the same
		/// indexes that Fill_All clears in _flex, so inserting a column earlier in this list
		/// changes those positions.
		/// </summary>
		private void DTSet(){
			PriceTable.Columns.Add("備２買",typeof(string));
			PriceTable.Columns.Add("備１買",typeof(string));
			PriceTable.Columns.Add("利買",typeof(string));
			PriceTable.Columns.Add("損買",typeof(string));
			PriceTable.Columns.Add("Ｏ買",typeof(string));
			PriceTable.Columns.Add("觸買",typeof(string));
			PriceTable.Columns.Add("買成",typeof(string));
			PriceTable.Columns.Add("買委",typeof(string));
			PriceTable.Columns.Add("委買",typeof(string));
			PriceTable.Columns.Add("買",typeof(string));
			PriceTable.Columns.Add("價格",typeof(string));
			PriceTable.Columns.Add("賣",typeof(string));
			PriceTable.Columns.Add("委賣",typeof(string));
			PriceTable.Columns.Add("賣委",typeof(string));
			PriceTable.Columns.Add("賣成",typeof(string));
			PriceTable.Columns.Add("觸賣",typeof(string));
			PriceTable.Columns.Add("Ｏ賣",typeof(string));
			PriceTable.Columns.Add("損賣",typeof(string));
			PriceTable.Columns.Add("利賣",typeof(string));
			PriceTable.Columns.Add("備１賣",typeof(string));
			PriceTable.Columns.Add("備２賣",typeof(string));	
			PriceTable.Columns.Add("檔位",typeof(string));	
			PriceTable.Columns.Add("商品",typeof(string));	
			PriceTable.Columns.Add("順序",typeof(string));	
			// Only this price column is typed double, which lets the view sort by numeric value
			// instead of by text.
			PriceTable.Columns.Add("價格數字",typeof(double));	
			PriceTable.Columns.Add("買價均",typeof(string));
			PriceTable.Columns.Add("賣價均",typeof(string));	
			// The default view lists the highest price first.
			PriceTable.DefaultView.Sort = "價格數字 desc"; 
		}
		#endregion 
	}
}
