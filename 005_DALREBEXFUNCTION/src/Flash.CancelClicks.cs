/*
 * Nested SourceGrid controllers for the Flash control: they handle the pointer entering, leaving
 * and clicking cells of a DataGrid bound to DataRowView rows. The Buy and Sell controllers read a
 * row's tag in column 10 and its price in column 4. They then scan a shared Hashtable of order
 * entries while holding a shared lock object, matching keys split by commas by side, product, two
 * further fields and price. On hover they build a tooltip listing the matching orders. On click
 * they join the matching order numbers into one comma-separated string and pass it to a cancel
 * delegate, asking for confirmation first when a checkbox is set.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Data;
using Jalnotec.Stocks;
using Jalnotec.Common;
using PacketFormat.Define.Request;
using PacketFormat.Define.Response;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using Jalnotec.UI;

namespace DALREBEX.FUNCTION
{
	/// <summary>
	/// Flash 的摘要描述。
	/// </summary>
	public partial class Flash : System.Windows.Forms.UserControl
	{
		#region 滑鼠事件

		/// <summary>
		/// 點按 [賣] 的 LinkController
		/// </summary>
		private partial class LinkDealClickSell : SourceGrid.Cells.Controllers.ControllerBase
		{
			public override void OnClick(CellContext sender, System.EventArgs e)
			{
				
			}
		}

		/// <summary>
		/// 進入表格時候
		/// </summary>
		private class LinkMouse : SourceGrid.Cells.Controllers.ControllerBase
		{
			/// <summary>
			/// Checkbox set when the pointer enters a cell and cleared when it leaves, so its state
			/// mirrors whether the pointer is over this grid's cells.
			/// </summary>
			private CheckBox scheckBox4;
#region 建構子
			public LinkMouse(CheckBox checkBox4)
			{
				scheckBox4=checkBox4;
			}
#endregion

			/// <summary>
			/// Sets the checkbox only if it is not already set, then clears the grid's current
			/// selection without raising selection events.
			/// </summary>
			public override void OnMouseEnter(CellContext sender, System.EventArgs e)
			{
				if(scheckBox4.Checked==false)
				{
					scheckBox4.Checked=true;
				}
				SourceGrid.DataGrid DG1=(SourceGrid.DataGrid)sender.Grid;
				DG1.Selection.ResetSelection(false);
				if(DG1.SelectedDataRows.Length==0)
				{
					return;
				}
			}
			
			public override void OnMouseLeave(CellContext sender, System.EventArgs e)
			{
				if(scheckBox4.Checked==true)
				{
					scheckBox4.Checked=false;
				}
			}
		}


		/// <summary>
		/// DateGrid價位滑入、滑出
		/// </summary>		
		private class DG1LinkMouse : SourceGrid.Cells.Controllers.ControllerBase
		{
			/// <summary>
			/// One shared ToolTip; SetToolTip attaches text to the whole grid, not to a cell, so
			/// the text is replaced as the pointer moves between columns.
			/// </summary>
			private System.Windows.Forms.ToolTip tip=null;
			public DG1LinkMouse(System.Windows.Forms.ToolTip ttTip)
			{
				tip=ttTip;
			}

			/// <summary>
			/// 進入表格時
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			public override void OnMouseEnter(CellContext sender, System.EventArgs e)
			{
				SourceGrid.DataGrid DG1=(SourceGrid.DataGrid)sender.Grid;
				// Columns 0 to 3 get the labels for open, high, low and last price; entering any
				// other column leaves the previous tooltip text in place.
				if(sender.Position.Column==0)
				{
					tip.ToolTipTitle = "說明";
					tip.ForeColor =System.Drawing.Color.Blue;
					tip.SetToolTip(DG1,"開盤價");
				}
				if(sender.Position.Column==1)
				{
					tip.ToolTipTitle = "說明";
					tip.ForeColor =System.Drawing.Color.Blue;
					tip.SetToolTip(DG1,"最高價");
				}
				if(sender.Position.Column==2)
				{
					tip.ToolTipTitle = "說明";
					tip.ForeColor =System.Drawing.Color.Blue;
					tip.SetToolTip(DG1,"最低價");
				}
				if(sender.Position.Column==3)
				{
					tip.ToolTipTitle = "說明";
					tip.ForeColor =System.Drawing.Color.Blue;
					tip.SetToolTip(DG1,"成交價");
				}
			}			
		}


		/// <summary>
		/// 點按 [買] 的 LinkController
		/// </summary>
		private class LinkOrderClickBuy : SourceGrid.Cells.Controllers.ControllerBase
		{
			private System.Windows.Forms.ToolTip tip=null;
			/// <summary>
			/// Order table shared with the owner; keys are comma-separated as
			/// Order,side,product,field3,field4,price,broker,order number, and values are the
			/// quantities shown in the tooltip.
			/// </summary>
			private Hashtable DetalhHT;
			private CancelListHandler CancelListOrderEvent;
			/// <summary>
			/// Lock object shared with the owner; both hover and click hold it while enumerating
			/// DetalhHT, because a Hashtable enumerator fails if the table changes during the loop.
			/// </summary>
			private Object apLock=null;
			/// <summary>
			/// checkBox3 decides whether the hover tooltip is shown; checkBox2 decides whether a
			/// click asks for confirmation before cancelling.
			/// </summary>
			private CheckBox scheckBox3;
			private CheckBox scheckBox2;
			private PlayAlarmMusic AlarmMusic3;
#region 建構子
			public LinkOrderClickBuy(System.Windows.Forms.ToolTip ttTip,Hashtable ht,CancelListHandler cancel,object aplock,CheckBox checkBox3,CheckBox checkBox2,PlayAlarmMusic sAlarmMusic3 )
			{
				tip=ttTip;
				DetalhHT=ht;
				CancelListOrderEvent=cancel;
				apLock=aplock;
				scheckBox3=checkBox3;
				scheckBox2=checkBox2;
				AlarmMusic3=sAlarmMusic3;
			}
#endregion
#region 刪單音效
			/// <summary>
			/// Restarts the alert sound: stops it if flag says it is playing, clears flag, then
			/// starts it again; any exception is logged and not rethrown.
			/// </summary>
			public void DeleteSound()
			{
				try
				{
					if(AlarmMusic3.flag==true)
					{
						AlarmMusic3.StopPlay();
					}
					AlarmMusic3.flag=false;
					AlarmMusic3.StartPlay();
				}
				catch(Exception e)
				{
					EventLogs.WriteLine("音效功能 Exception : "+e.Message);
				}
			}
#endregion
			public override void OnMouseEnter(CellContext sender, System.EventArgs e)
			{
				SourceGrid.DataGrid DG1=(SourceGrid.DataGrid)sender.Grid;
				// The selection is reset, and the row under the pointer is read from its
				// position. The method returns when no data row is there.
				DG1.Selection.ResetSelection(false);
				DataRowView dr1=(DataRowView)DG1.Rows.IndexToDataSourceRow(sender.Position.Row);
				if(dr1==null)
				{
					return;
				}
				
				// Column 10 holds the row tag as type,product,field3,field4; a tag without a comma
				// splits into one element and ends the hover with no tooltip change.
				string sendertag=dr1[10].ToString();
				string[] getsender;

				getsender=sendertag.Split(new Char[] { ',' });
				if(getsender.Length==1)
				{
					return;
				}
				string tag_type=getsender[0].ToString();
				string tag_pn=getsender[1].ToString();
				string tag_ym=getsender[2].ToString();
				string tag_col=getsender[3].ToString();
				// Column 4 holds the price text; rows labelled 均價, 成交 or 小計 are summary rows and
				// carry no orders, so they are skipped.
				string celltext=dr1[4].ToString();
				if(celltext.ToString().Trim()=="均價")
				{
					return;
				}
				if(celltext.ToString().Trim()=="成交")
				{
					return;
				}
				if(celltext.ToString().Trim()=="小計")
				{
					return;
				}
				string ToolTipText="";
				lock (apLock)
				{
					foreach(DictionaryEntry de in DetalhHT)
					{
						string q=de.Key.ToString();
						
						string[] getarray = q.Split(new Char[] { ',' });
						string key=getarray[0].ToString();
						if(key!="Order")
						{
							continue;
						}
						string type=getarray[1].ToString();
						if(type!="Buy")
						{
							continue;
						}
						string pn=getarray[2].ToString();
						if(pn!=tag_pn)
						{
							continue;
						}
						string aaa=getarray[3].ToString();
						string bbb=getarray[4].ToString();
						string price=getarray[5].ToString();
						string brok=getarray[6].ToString();
						string ordno=getarray[7].ToString();
						// field3 and field4 of the key are joined and compared with the tag's two
						// fields joined the same way.
						if((aaa+bbb)!=(tag_ym+tag_col))
						{
							continue;
						}
						if(celltext=="")
						{
							continue;
						}
						// Prices are compared as numbers, not text, so a cell of "100" matches a
						// key price of "100.0".
						if(Convert.ToDouble(celltext)!=Convert.ToDouble(price))
						{
							continue;
						}						
						// Each matching order adds one line: broker, order number, order price and
						// the quantity stored as the entry's value.
						ToolTipText=ToolTipText+brok+"     "+"單號: "+ordno+"    委託價: "+price+"  口數: "+de.Value+"\n";
					}
				}
						
				
				// The text is built either way; with checkBox3 cleared the method returns and the
				// tooltip keeps whatever text it had before.
				if(scheckBox3.Checked==false)
				{
					return;
				}
				this.tip.ToolTipTitle = "委託單(買)";
				this.tip.ForeColor = System.Drawing.Color.Red;
				this.tip.SetToolTip(DG1,ToolTipText);
			}

			/// <summary>
			/// Cancels every Buy order that sits at the price of the selected row, for the same
			/// product and fields as the row tag.
			/// </summary>
			public override void OnClick(CellContext sender, System.EventArgs e)
			{
				string NumStr="";
				string Price1="";
				string Amount="0";
				string Amount1="0";
				SourceGrid.DataGrid DG1=(SourceGrid.DataGrid)sender.Grid;
				// Works on the first selected row, not on the clicked position, so nothing happens
				// if the grid has no selection.
				if(DG1.SelectedDataRows.Length==0)
				{
					return;
				}
				DataRowView dr1=(DataRowView)DG1.SelectedDataRows[0];

				if(dr1[4].ToString().Trim()=="小計"||dr1[4].ToString().Trim()=="均價"||dr1[4].ToString().Trim()=="成交")
				{
					return;
				}
				
				string[] getsender=dr1[10].ToString().Split(new Char[] { ',' });
				// Tags with fewer than four parts cannot supply product, field3 and field4, so the
				// click is ignored.
				if(getsender.Length<4)
				{
					return;
				}
				string tag_pn=getsender[1].ToString();
				string tag_ym=getsender[2].ToString();
				string tag_col=getsender[3].ToString();
				// This loop holds apLock, as OnMouseEnter does. It matches Buy orders by
				// product, field3/field4 and price.
				lock (apLock)
				{
				foreach(DictionaryEntry de in DetalhHT)
				{
					string q=de.Key.ToString();
						
					string[] getarray = q.Split(new Char[] { ',' });
					string key=getarray[0].ToString();
					if(key!="Order")
					{
						continue;
					}
					string type=getarray[1].ToString();
					if(type!="Buy")
					{
						continue;
					}
					string aaa=getarray[3].ToString();
					string bbb=getarray[4].ToString();
					Price1=getarray[5].ToString();
					string brok=getarray[6].ToString();
					string ordno=getarray[7].ToString();
					if(getarray[2].ToString()!=tag_pn||(aaa+bbb)!=(tag_ym+tag_col))
					{
						continue;
					}
					if(dr1[4].ToString()=="")
					{
						continue;
					}
					if(Convert.ToDouble(Price1)!=Convert.ToDouble(dr1[4].ToString()))
					{
						continue;
					}
					// Amount1 keeps the row's price text and Amount keeps column 1, which is the
					// quantity shown in the confirmation message for the Buy side.
					Amount1=dr1[4].ToString().Trim();
					Amount=dr1[1].ToString();
					NumStr+=ordno+",";
				}
				}
				// Trims the trailing comma by adding a leading one: two matches "A1,A2," become
				// ",A1,A2," and then ",A1,A2"; with no match "" becomes "," and then "", which
				// returns below.
				NumStr=","+NumStr;  // 加上 ,號
				NumStr=NumStr.Substring(0,NumStr.Length-1);
				if(NumStr=="")
				{
					return;
				}
				DialogResult Result;
				// With checkBox2 set, the order list is sent only after the user answers Yes;
				// otherwise it is sent at once. In both cases the send is logged.
				if(scheckBox2.Checked==true)
				{
					Result=MessageBox.Show("確定是否 [刪除] 所有價位委託單: "+Amount1+",口數: "+Amount+" ","Confirm",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
					if(Result==DialogResult.Yes)
					{
						CancelListOrderEvent.Invoke(NumStr);
						EventLogs.WriteLine("[Flash]Delete Leave."+NumStr);
					}
				}
				else
				{
					CancelListOrderEvent.Invoke(NumStr);
					EventLogs.WriteLine("[Flash]Delete Leave."+NumStr);
				}

			}
		}

		/// <summary>
		/// 進入表格時再進入此表格 - 賣(1)
		/// </summary>
		private class LinkOrderClickSell : SourceGrid.Cells.Controllers.ControllerBase
		{
			private System.Windows.Forms.ToolTip tip=null;
			private Hashtable DetalhHT;
			private CancelListHandler CancelListOrderEvent;
			private Object apLock=null;
			private CheckBox scheckBox3;
			private CheckBox scheckBox2;
			private PlayAlarmMusic AlarmMusic3;
#region 建構子
			/// <summary>
			/// Takes the same arguments as LinkOrderClickBuy: tooltip, order table, cancel
			/// delegate, shared lock, tooltip checkbox, confirmation checkbox and alert sound.
			/// </summary>
			public LinkOrderClickSell(System.Windows.Forms.ToolTip ttTip,Hashtable ht,CancelListHandler cancel,object aplock,CheckBox checkBox3,CheckBox checkBox2,PlayAlarmMusic sAlarmMusic3 )
			{
				tip=ttTip;
				DetalhHT=ht;
				CancelListOrderEvent=cancel;
				apLock=aplock;
				scheckBox3=checkBox3;
				scheckBox2=checkBox2;
				AlarmMusic3=sAlarmMusic3;
			}
#endregion
#region 刪單音效
			public void DeleteSound()
			{
				try
				{
					if(AlarmMusic3.flag==true)
					{
						AlarmMusic3.StopPlay();
					}
					AlarmMusic3.flag=false;
					AlarmMusic3.StartPlay();
				}
				catch(Exception e)
				{
					EventLogs.WriteLine("音效功能 Exception : "+e.Message);
				}
			}
#endregion
			/// <summary>
			/// Mirrors the Buy hover but keeps only keys whose side is "Sell", and shows the list
			/// under a green title.
			/// </summary>
			public override void OnMouseEnter(CellContext sender, System.EventArgs e)
			{
				SourceGrid.DataGrid DG1=(SourceGrid.DataGrid)sender.Grid;
				DG1.Selection.ResetSelection(false);
				DataRowView dr1=(DataRowView)DG1.Rows.IndexToDataSourceRow(sender.Position.Row);
				if(dr1==null)
				{
					return;
				}
				
				string sendertag=dr1[10].ToString();
				string[] getsender;

				getsender=sendertag.Split(new Char[] { ',' });
				if(getsender.Length==1)
				{
					return;
				}
				string tag_type=getsender[0].ToString();
				string tag_pn=getsender[1].ToString();
				string tag_ym=getsender[2].ToString();
				string tag_col=getsender[3].ToString();
				string celltext=dr1[4].ToString();
				if(celltext.ToString().Trim()=="均價")
				{
					return;
				}
				if(celltext.ToString().Trim()=="成交")
				{
					return;
				}
				if(celltext.ToString().Trim()=="小計")
				{
					return;
				}
				string ToolTipText="";
				lock (apLock)
				{
					foreach(DictionaryEntry de in DetalhHT)
					{
						string q=de.Key.ToString();
						
						string[] getarray = q.Split(new Char[] { ',' });
						string key=getarray[0].ToString();
						if(key!="Order")
						{
							continue;
						}
						string type=getarray[1].ToString();
						if(type!="Sell")
						{
							continue;
						}
						string pn=getarray[2].ToString();
						if(pn!=tag_pn)
						{
							continue;
						}
						string aaa=getarray[3].ToString();
						string bbb=getarray[4].ToString();
						string price=getarray[5].ToString();
						string brok=getarray[6].ToString();
						string ordno=getarray[7].ToString();
						if((aaa+bbb)!=(tag_ym+tag_col))
						{
							continue;
						}
						if(celltext=="")
						{
							continue;
						}
						if(Convert.ToDouble(celltext)!=Convert.ToDouble(price))
						{
							continue;
						}						
						ToolTipText=ToolTipText+brok+"     "+"單號: "+ordno+"    委託價: "+price+"  口數: "+de.Value+"\n";
					}
				}
								
				if(scheckBox3.Checked==false)
				{
					return;
				}
				this.tip.ToolTipTitle = "委託單(賣)";
				this.tip.ForeColor = System.Drawing.Color.Green;
				this.tip.SetToolTip(DG1,ToolTipText);
			}

			/// <summary>
			/// Mirrors the Buy click for keys whose side is "Sell", joining matching order numbers
			/// and passing them to the cancel delegate.
			/// </summary>
			public override void OnClick(CellContext sender, System.EventArgs e)
			{
				string NumStr="";
				string Price1="";
				string Amount="0";
				string Amount1="0";
				SourceGrid.DataGrid DG1=(SourceGrid.DataGrid)sender.Grid;
				if(DG1.SelectedDataRows.Length==0)
				{
					return;
				}
				DataRowView dr1=(DataRowView)DG1.SelectedDataRows[0];

				if(dr1[4].ToString().Trim()=="小計"||dr1[4].ToString().Trim()=="均價"||dr1[4].ToString().Trim()=="成交")
				{
					return;
				}
				
				string[] getsender=dr1[10].ToString().Split(new Char[] { ',' });
				if(getsender.Length<4)
				{
					return;
				}
				string tag_pn=getsender[1].ToString();
				string tag_ym=getsender[2].ToString();
				string tag_col=getsender[3].ToString();
				// This scan holds apLock and matches Sell orders by product, field3/field4 and
				// price.
				lock (apLock)
				{
				foreach(DictionaryEntry de in DetalhHT)
				{
					string q=de.Key.ToString();
						
					string[] getarray = q.Split(new Char[] { ',' });
					string key=getarray[0].ToString();
					if(key!="Order")
					{
						continue;
					}
					string type=getarray[1].ToString();
					if(type!="Sell")
					{
						continue;
					}
					string aaa=getarray[3].ToString();
					string bbb=getarray[4].ToString();
					Price1=getarray[5].ToString();
					string brok=getarray[6].ToString();
					string ordno=getarray[7].ToString();
					if(getarray[2].ToString()!=tag_pn||(aaa+bbb)!=(tag_ym+tag_col))
					{
						continue;
					}
					// Here the price text is read before the empty check, so the confirmation
					// shows the row price even when matching fails at the empty check.
					Amount1=dr1[4].ToString().Trim();
					if(Amount1=="")
					{
						continue;
					}
					if(Convert.ToDouble(Price1)!=Convert.ToDouble(Amount1))
					{
						continue;
					}
					// The Sell side takes its quantity for the confirmation message from column 7,
					// where the Buy side uses column 1.
					Amount=dr1[7].ToString();
					NumStr+=ordno+",";
				}
				}
				NumStr=","+NumStr;  // 加上 ,號
				NumStr=NumStr.Substring(0,NumStr.Length-1);
				if(NumStr=="")
				{
					return;
				}
				DialogResult Result;
				if(scheckBox2.Checked==true)
				{
					Result=MessageBox.Show("確定是否 [刪除] 所有價位委託單: "+Amount1+",口數: "+Amount+" ","Confirm",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
					if(Result==DialogResult.Yes)
					{
						CancelListOrderEvent.Invoke(NumStr);
						EventLogs.WriteLine("[Flash]Delete Leave."+NumStr);
					}
				}
				else
				{
					CancelListOrderEvent.Invoke(NumStr);
					EventLogs.WriteLine("[Flash]Delete Leave."+NumStr);
				}

			}
		}
		/// <summary>
		/// Tooltip model that returns a fixed text for any cell whose row maps to a data source
		/// row, and an empty string otherwise; Default is one shared instance.
		/// </summary>
		private class MyToolTipModel : SourceGrid.Cells.Models.IToolTipText
		{
			public static readonly MyToolTipModel Default = new MyToolTipModel();

			public string GetToolTipText(CellContext cellContext)
			{
				SourceGrid.DataGrid DG1=(SourceGrid.DataGrid)cellContext.Grid;
				DataRowView drv3=(DataRowView)DG1.Rows.IndexToDataSourceRow(cellContext.Position.Row);
				
				if (drv3 != null)
				{
					return "Row is selected";
				}
				
				return string.Empty;
			}
		}
		#endregion
		// 觸價/條件 刪單
		public delegate bool CancelAllOrderHandler();
		// 觸價/條件 刪單 for list
		public delegate bool CancelListHandler(string OrdnoList);
		// setlabel代理類別。
		private delegate void SetLabel(QuotationBoard qb);
		// flashorder 給tradecontrol
		public delegate void FlashOrderHandler( Jalnotec.Stocks.QuotationBoard qb, string Name, string Qty, string Opens, string NewOrder, string DayTrade ,string Account);
		// setprcgrid 給 自已
		private delegate void SetPrcGrid(QuotationBoard senderQB, User_Wave_Now nowdata);
		// setprcgrid2 給 自己
		private delegate void SetPrcGrid2(QuotationBoard senderQB, User_K_Line nowdata);
		// setprcgrid3 給 自己
		private delegate void SetPrcGrid3(QuotationBoard senderQB, User_Wave_Head headdata);
		// setsound 給 自己
		private delegate void SetSound(string sound);
	}
}
