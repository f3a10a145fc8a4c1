/*
 * Fills order and fill counts into the price-ladder grid _flex, then refreshes its totals row and
 * a net-position label. Order() takes one pipe-delimited message from OrdQue and drops it unless
 * it matches the contract selected in comboBox3. It formats the message price to the board's
 * decimal count to find its ladder row through htPrcing, and copies six counts from htOrder into
 * fixed columns. It then calls Cal_DealCnt, which sums those columns into row 1, derives average
 * prices and sets label6, and then ProgChk. UserParamDT_Init builds the two-column schema of
 * sUserParamDT.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.Client;
using C1.Win.C1FlexGrid;
using Jalnotec.Order;
using Jalnotec.Stocks;
using Jalnotec.UI;
using Jalnotec.Common;
using Jalnotec.Messages;

namespace DALREBEX.FUNCTION
{
	public partial class Flash5 : UserControl
	{
		private void Order()
		{
			if (_flex.Rows == null)
				return;
			string tt = _flex.Rows.Count.ToString();
			if (tt.IndexOf("例外") >= 0)
				return;

			try
			{
				if ( _flex.Cols.Count < 1 ) // 沒有欄位
					return;
				if ( _flex.Rows.Count < 3 ) // 沒有資料
					return;

				int srow = 0; 
								
				int nTotalNoOfBit = 0;

				if ( OrdQue.Count == 0) // 沒有價格資料
					return;

				// Only one message is consumed per call, and it is removed before any check, so a
				// message rejected below is not retried. Index 0 of its fields is never read.
				string s = (string)OrdQue.Dequeue();
								
				string[] ldta	= s.Split('|');
				string et		= ldta[1].ToString();	// Type
				string edby		= ldta[2].ToString(); // 商品簡碼
				string edrd		= ldta[3].ToString(); // 日期
				string edp		= ldta[4].ToString();
				string eb		= ldta[5].ToString();
				string dealprice= ldta[6].ToString(); // Next Price
				string dealprice_org	= dealprice;

				// The selected item's ID is comma-separated; index 3 is a two-digit year, so "24"
				// with month "06" gives the date "202406" compared against the message.
				string sellide		= ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
				string[] ss		= sellide.Split(',');
				string ss0		= ss[0].ToString();	// Segment
				string ss1		= ss[1].ToString(); // 商品
				string ss2		= "20"	+ ss[3].ToString();	// Contract Year
				string ss3		= ss[4].ToString();	// Contract Month
				string ss4		= ss[2].ToString();	// ExchangeID
				string ss5		= ss[5].ToString();

				sFunctions.getCP(edp);

				// The commodity comparison uses the board's commodity ID, replacing the value
				// taken from the combo ID.
				ss1 = fenrenoSwitch.getCommodityID(Board).Trim();

				if (ss1 != edby || edrd != ss2 + ss3 || edp != ss4 || eb != ss5)
					return;					

				// When GetBaseDenominator returns nonzero, FixPoint replaces Denominator as the
				// number of decimal places used for formatting below.
				sDeator = Board.Denominator;
				// 分母為32分母, 分母為0
				nTotalNoOfBit = Display.GetBaseDenominator((int)sDeator);
				if (nTotalNoOfBit != 0) 
				{
					bGetBaseDenominator = true;
					sDeator = Board.FixPoint;
				}
				else
					bGetBaseDenominator = false;

				if ( et == "PATS" )
				{
					// PATS prices go through Rep2Price and, on fractional boards,
					// FixStringToFloat_Flash10 before the common formatting.
					dealprice = sFunctions.Rep2Price(edby, dealprice);

					if (bGetBaseDenominator)
					{
						double aa = Display.FixStringToFloat_Flash10(dealprice, (int)Board.Denominator);
						dealprice = aa.ToString();
					};

					double cc = Convert.ToDouble( dealprice );
					// The format string has sDeator zeros after the point, e.g. sDeator 2 gives
					// "0.00", so 123.5 becomes "123.50" and matches the htPrcing key.
					dealprice = cc.ToString ("0.".PadRight((int) sDeator +2, '0'));
				}
				else
				{					
					double cc = Convert.ToDouble( dealprice );
					dealprice = cc.ToString ("0.".PadRight((int) sDeator +2, '0'));
				}

				// htPrcing gives an index relative to the first data row; 2 is added because row 1
				// holds the totals written by Cal_DealCnt.
				srow = Convert.ToInt16 ( htPrcing[dealprice]) + 2;
				if (srow < 2) // 掛單價不存在於報價列表中.
					return; 

				double mm = Convert.ToDouble(dealprice);
				dealprice=mm.ToString();
				string mess="";				
				// The lookup key uses the raw message price dealprice_org, not the reformatted
				// one, plus comboBox9's text; no entry means nothing to show.
				if (htOrder[et+"|"+edby+"|"+edrd+"|"+edp+"|"+eb+"|"+dealprice_org+"|"+comboBox9.Text.ToString()] == null)
					return;
				else
					mess = htOrder[et+"|"+edby+"|"+edrd+"|"+edp+"|"+eb+"|"+dealprice_org+"|"+comboBox9.Text.ToString()].ToString();

				
				// Fields 1 and 5 go to columns 7 and 13, fields 2 and 6 to columns 6 and 14,
				// fields 3 and 7 to columns 25 and 26; "0" becomes an empty string so the cell
				// shows blank.
				string[] ssmess = mess.Split('|');

				string BMon395 			 = Convert.ToString(ssmess[1]);
				if (BMon395=="0") BMon395="";
				string BMon395ing 		 = Convert.ToString(ssmess[5]);
				if (BMon395ing=="0") BMon395ing="";
				string BDealCnt 		 = Convert.ToString(ssmess[2]);
				if (BDealCnt=="0") BDealCnt="";
				string BDealCnting 		 = Convert.ToString(ssmess[6]);
				if (BDealCnting=="0") BDealCnting="";
				string SDealCnt 		 = Convert.ToString(ssmess[3]);
				if (SDealCnt=="0") SDealCnt="";
				string SDealCnting 		 = Convert.ToString(ssmess[7]);
				if (SDealCnting=="0") SDealCnting="";
				
				// Each cell is written only when it currently holds a value; otherwise the row and
				// grid size are logged instead.
				if (_flex[srow, 7] != null)
					_flex[srow, 7] = BMon395;					
				else
					EventLogs.WriteLine("[Flash5]Order() :_flex[srow, 7] = null ===> srow="+srow.ToString()+" ; _flex.Rows.Count="+_flex.Rows.Count.ToString());

				if (_flex[srow, 13] != null)
					_flex[srow, 13] = BMon395ing;
				else
					EventLogs.WriteLine("[Flash5]Order() :_flex[srow, 13] = null ===> srow="+srow.ToString()+" ; _flex.Rows.Count="+_flex.Rows.Count.ToString());
				
				if (_flex[srow, 6] != null)
					_flex[srow, 6] = BDealCnt;
				else
					EventLogs.WriteLine("[Flash5]Order() :_flex[srow, 6] = null ===> srow="+srow.ToString()+" ; _flex.Rows.Count="+_flex.Rows.Count.ToString());

				if (_flex[srow, 14] != null)
					_flex[srow, 14] = BDealCnting;
				else
					EventLogs.WriteLine("[Flash5]Order() :_flex[srow, 14] = null ===> srow="+srow.ToString()+" ; _flex.Rows.Count="+_flex.Rows.Count.ToString());

				if (_flex[srow, 25] != null)
					_flex[srow, 25] = SDealCnt;
				else
					EventLogs.WriteLine("[Flash5]Order() :_flex[srow, 25] = null ===> srow="+srow.ToString()+" ; _flex.Rows.Count="+_flex.Rows.Count.ToString());

				if (_flex[srow, 26] != null)
					_flex[srow, 26] = SDealCnting;		
				else
					EventLogs.WriteLine("[Flash5]Order() :_flex[srow, 26] = null ===> srow="+srow.ToString()+" ; _flex.Rows.Count="+_flex.Rows.Count.ToString());
				
				// Totals are recomputed after every single-row update.
				Cal_DealCnt();

				ProgChk();
				return;

			}
			catch (Exception e)
			{
				// Any failure, such as a message with too few fields or no selection in comboBox3,
				// is logged and swallowed.
				EventLogs.WriteLine("[Flash5] Order error."+e.ToString());
			}
		}

		/// <summary>
		/// Recomputes row 1 from the data rows and the net count in label6; Order() calls it after
		/// each cell update.
		/// </summary>
		private void Cal_DealCnt()
		{
			if ( _flex.Cols.Count < 1 ) // 沒有欄位
				return;
			if ( _flex.Rows.Count < 3 ) // 沒有資料
				return;
			
			
			try
			{			
				string sellide		= ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
				string[] s		= sellide.Split(',');
				string s1		= s[1].ToString(); // 商品
				string s2		= "20"	+ s[3].ToString();	// Contract Year
				string s3		= s[4].ToString();	// Contract Month


				// Sums rows 2 through the last row for each count column into row 1.
				_flex[1, 7] = Convert.ToString(_flex.Aggregate(AggregateEnum.Sum, 2, 7, _flex.Rows.Count-1 , 7));
				_flex[1, 13] = Convert.ToString(_flex.Aggregate(AggregateEnum.Sum, 2, 13, _flex.Rows.Count-1 , 13));
				_flex[1, 6] = Convert.ToString(_flex.Aggregate(AggregateEnum.Sum, 2, 6, _flex.Rows.Count-1 , 6));
				_flex[1, 14] = Convert.ToString(_flex.Aggregate(AggregateEnum.Sum, 2, 14, _flex.Rows.Count-1 , 14));
				_flex[1, 25] = Convert.ToString(_flex.Aggregate(AggregateEnum.Sum, 2, 25, _flex.Rows.Count-1 , 25));
				_flex[1, 26] = Convert.ToString(_flex.Aggregate(AggregateEnum.Sum, 2, 26, _flex.Rows.Count-1 , 26));
								
				try
				{
					// These are fields, so a conversion that throws leaves its previous value in
					// place for the math below.
					BTdealcnt = Convert.ToDouble( _flex[1,6].ToString());
					STdealcnt = Convert.ToDouble( _flex[1,14].ToString());
				}
				catch(Exception e)
				{
					EventLogs.WriteLine("[Flash5]err.Cal_DealCnt error. [BTdealcnt]_flex[1, 6].ToString()"+_flex[1, 6].ToString());
					EventLogs.WriteLine("[Flash5]err.Cal_DealCnt error. [STdealcnt]_flex[1, 14].ToString()"+_flex[1, 14].ToString());
					EventLogs.WriteLine("[Flash5]err.Cal_DealCnt error."+e.ToString());
				}

				var bprice = Convert.ToString("0");
				var sprice = Convert.ToString("0");

				// The average is the column 25 total divided by the column 6 total, e.g. 2500 / 5
				// gives "500"; "#.##" rounds to two places and drops trailing zeros.
				if (BTdealcnt > 0)
				{
					// Only on exchange "TIM" is the summed column used as is; every other exchange
					// converts it through Rep2Price first.
					var loc_exchange = System.Text.Encoding.ASCII.GetString(Board.fKey.ExchangeID).Trim();
					var loc_psum = Convert.ToString("0");
					if (loc_exchange != "TIM")
					{
						loc_psum=sFunctions.Rep2Price(s1, _flex[1,25].ToString());
					}
					else
					{
						loc_psum=_flex[1,25].ToString();
					}
					try
					{
						bprice = (Convert.ToDouble(loc_psum)/BTdealcnt).ToString("#.##");
					}
					catch(Exception e)
					{
						EventLogs.WriteLine("[Flash5]err.Cal_DealCnt error. [psum] : " +loc_psum);
						EventLogs.WriteLine("[Flash5]err.Cal_DealCnt error. [BTdealcnt] : "+BTdealcnt.ToString());
						EventLogs.WriteLine("[Flash5]err.Cal_DealCnt error."+e.ToString());
					}
				}
				if (STdealcnt > 0)
				{
					var loc_exchange = System.Text.Encoding.ASCII.GetString(Board.fKey.ExchangeID).Trim();
					var loc_psum = Convert.ToString("0");
					if (loc_exchange != "TIM")
					{
						loc_psum=sFunctions.Rep2Price(s1, _flex[1,26].ToString());
					}
					else
					{
						loc_psum=_flex[1,26].ToString();
					}
					try
					{
						sprice = (Convert.ToDouble(loc_psum)/STdealcnt).ToString("#.##");
					}
					catch(Exception e)
					{
						EventLogs.WriteLine("[Flash5]err.Cal_DealCnt error. [psum] : " +loc_psum);
						EventLogs.WriteLine("[Flash5]err.Cal_DealCnt error. [STdealcnt] : "+STdealcnt.ToString());
						EventLogs.WriteLine("[Flash5]err.Cal_DealCnt error."+e.ToString());
					}
				}

				// The count and average share one cell on two lines, e.g. "5\n500", replacing the
				// plain sum written above.
				_flex[1, 6] = BTdealcnt.ToString()+"\n"+bprice.ToString();
				_flex[1, 14] = STdealcnt.ToString()+"\n"+sprice.ToString();
				
				// LDProd is added as an absolute value to the sell side when zero or negative and
				// to the buy side when positive.
				if (LDProd <= 0) 
					STdealcnt += Math.Abs(LDProd);
				else if (LDProd > 0) 
					BTdealcnt += Math.Abs(LDProd);

				// Runs before the net is computed, which reads mon395_cnt.
				CalMon395cnt();

				// Example: BT 5, ST 3, LDProd -2 makes ST 5; with mon395_cnt 1 the net is -1,
				// shown as "-1" in dark green. Positive nets are red with "+", zero is blue.
				if (BTdealcnt-STdealcnt-mon395_cnt > 0)
				{
					label6.Text = "+"+Convert.ToString(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt));
					label6.ForeColor = Color.Red;
				}
				else if (BTdealcnt-STdealcnt-mon395_cnt == 0)
				{
					label6.Text = Convert.ToString(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt))+"";
					label6.ForeColor = Color.Blue;
				}
				else
				{
					label6.Text = "-"+Convert.ToString(Math.Abs(BTdealcnt-STdealcnt-mon395_cnt));
					label6.ForeColor = Color.DarkGreen;
				}
					
				EventLogs.WriteLine("[Flash5]"+comboBox3.Text+"--->"+this.label6.Text);
			}
			catch (Exception e)
			{
				EventLogs.WriteLine("[Flash5]err.Cal_DealCnt error."+e.ToString());
			}
			
		}
		/// <summary>
		/// Calling this twice would throw, since DataTable rejects a duplicate column name.
		/// </summary>
		private void UserParamDT_Init() 
		{ 
			// 設定資料表結構
			sUserParamDT.Columns.Add("Controls", typeof(System.String)); 
			sUserParamDT.Columns.Add("Value", typeof(System.String)); 
			// As the primary key, Controls must be unique and non-null in every row added later.
			sUserParamDT.PrimaryKey = new DataColumn[] { sUserParamDT.Columns["Controls"] } ; 
		} 
	}
}
