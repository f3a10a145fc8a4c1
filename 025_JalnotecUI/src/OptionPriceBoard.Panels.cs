/*
 * Builds the option quote board's bottom statistics grid and its top title bar, and applies each
 * incoming quote to the matching strike row. CreateStatePanel fills the shared labAmount grid with
 * captions. SetInformation later writes call and put totals, quantity-weighted average profit/loss
 * points and the put/call volume ratio into that grid. CreateQuotationTitle fills a product list
 * and a settlement-month list from the option tables, and adds a checkbox and a button to the
 * title strip. SetInformation sends quotes marked "N" to the title labels and "C" or "P" quotes to
 * the row whose strike label matches. Dispose detaches the InfoClient handlers before disposing
 * the controls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;

using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.Client;

using System.Drawing.Text; 
using System.Data;

namespace Jalnotec.UI
{
	/// <summary>
	/// 台指選擇權報價
	/// </summary>
	public partial class OptionPriceBoard : System.Windows.Forms.UserControl, IGrid
	{
		/// <summary>
		/// Three rows by seven columns: row 0 holds column captions and column 0 holds row
		/// captions. SetInformation writes only cells [1,1], [1,2], [1,3], [2,1] and [2,2].
		/// </summary>
		private Label[,]					labAmount = new Label[3,7];

		// 建立狀態草稿
		private Panel CreateStatePanel()
		{
			//最下層面板
			pstate = new Panel();
			pstate.Name = "State";
			// Three rows, each 22 pixels plus one border, matching the height of each row panel
			// below; with BorderWidth 1 this gives 69.
			pstate.Size = new Size(this.Width, 22 * 3  + BorderWidth * 3);
			pstate.Dock = DockStyle.Bottom;
			pstate.BackColor = mBackColor;

			//最上層面板
			Panel [] panel = new Panel[3];
			for(int i=0; i<3; i++)
			{
				panel[i] = new Panel();
				// Docked to the top and added in reverse order at the end of the method, so
				// panel[0] (the caption row) ends up uppermost.
				panel[i].Dock = DockStyle.Top;
				panel[i].Height = 22 + BorderWidth;
				panel[i].BackColor = evenBuyBackColor;

				for(int j=0; j<7; j++)
				{
					labAmount[i,j] = new Label();
					labAmount[i,j].Font = titleFont;
					labAmount[i,j].ForeColor = evenBuyForeColor;
					labAmount[i,j].BackColor = evenBuyBackColor;
					// Labels are placed by hand rather than docked; with BorderWidth 1, column 3
					// starts at 3*110+3 = 333.
					labAmount[i,j].Left = j*110+ j*BorderWidth;
					labAmount[i,j].Top = BorderWidth;
					labAmount[i,j].Width = 110;
					labAmount[i,j].Height = 22;
  
					if(i == 0 || j == 0)
						labAmount[i,j].TextAlign = ContentAlignment.MiddleRight;
					else
						labAmount[i,j].TextAlign = ContentAlignment.MiddleRight;

					if(i == 0 || j == 0)
					{
						labAmount[i,j].BackColor = evenBuyBackColor;
						labAmount[i,j].ForeColor = evenBuyForeColor;
					}
				}
			}

			// Captions for columns 1 to 3 are call volume, put volume and their Put/Call ratio;
			// columns 4 to 6 are call open interest, put open interest and their ratio.
			labAmount[0,1].Text = LocalString.GetString("買權成交量");
			labAmount[0,1].BackColor = evenBuyBackColor;
			labAmount[0,1].ForeColor = evenBuyForeColor;

			labAmount[0,2].Text = LocalString.GetString("賣權成交量");
			labAmount[0,2].BackColor = evenBuyBackColor;
			labAmount[0,2].ForeColor = evenBuyForeColor;

			labAmount[0,3].Text = LocalString.GetString("Put/Call");
			labAmount[0,3].BackColor = evenBuyBackColor;
			labAmount[0,3].ForeColor = evenBuyForeColor;

			labAmount[0,4].Text = LocalString.GetString("買權未平倉量");
			labAmount[0,4].BackColor = evenBuyBackColor;
			labAmount[0,4].ForeColor = evenBuyForeColor;

			labAmount[0,5].Text = LocalString.GetString("賣權未平倉量");
			labAmount[0,5].BackColor = evenBuyBackColor;
			labAmount[0,5].ForeColor = evenBuyForeColor;

			labAmount[0,6].Text = LocalString.GetString("Put/Call");
			labAmount[0,6].BackColor = evenBuyBackColor;
			labAmount[0,6].ForeColor = evenBuyForeColor;

			// Row captions: row 1 is total volume, row 2 is average cost, and cell [0,0] is the
			// item caption.
			labAmount[1,0].Text = LocalString.GetString("總    量");
			labAmount[1,0].BackColor = evenBuyBackColor;
			labAmount[1,0].ForeColor = evenBuyForeColor;

			labAmount[2,0].Text = LocalString.GetString("平均成本");
			labAmount[2,0].BackColor = evenBuyBackColor;
			labAmount[2,0].ForeColor = evenBuyForeColor;

			labAmount[0,0].Text = LocalString.GetString("項目");
			labAmount[0,0].BackColor = evenBuyBackColor;
			labAmount[0,0].ForeColor = evenBuyForeColor;

			//加入
			for(int i=2; i>=0; i--)
			{
				// Docked controls are laid out starting from the last one added, so adding rows 2,
				// 1, 0 in that order stacks them top-down as 0, 1, 2.
				pstate.Controls.Add(panel[i]);
				for(int j=6; j>=0; j--)
				{
					panel[i].Controls.Add(labAmount[i,j]);
				}
			}

			return pstate;
		}

		/// <summary>
		/// If an exception escapes before the panel is created, it is logged, and the method
		/// returns whatever pQuotationTitle already held.
		/// </summary>
		private Panel CreateQuotationTitle()
		{
			try
			{
				// 現在選擇的商品
				labQuotationTitle = new Label();
				labQuotationTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
				labQuotationTitle.TextAlign = ContentAlignment.BottomLeft;
				labQuotationTitle.Text = LocalString.GetString("商品");
				labQuotationTitle.Location = new Point(0, 0);
				labQuotationTitle.Width = 130;
				labQuotationTitle.AutoSize = true;
				labQuotationTitle.Dock = DockStyle.Left;

				// 商品現價
				labGoodsIndex = new Label();
				labGoodsIndex.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
				labGoodsIndex.TextAlign = ContentAlignment.MiddleCenter;
				labGoodsIndex.Text = "";
				labGoodsIndex.Location = new Point(0, 0);
				labGoodsIndex.Width = 80;
				labGoodsIndex.Dock = DockStyle.Left;
				labGoodsIndex.Tag = new LabelColorQuotation(ControlTitleLabelFore, ControlTitleLabelBack, null);

				// 漲或跌
				labUpDownName = new Label();
				labUpDownName.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
				labUpDownName.TextAlign = ContentAlignment.MiddleCenter;
				labUpDownName.Text = LocalString.GetString("漲跌價：");
				labUpDownName.Location = new Point(0, 0);
				// With zero width and left docking, this caption takes up no visible room in the
				// strip.
				labUpDownName.Width = 0;
				labUpDownName.Dock = DockStyle.Left;

				// 最佳五檔的漲跌價
				labUpDownValue = new Label();
				labUpDownValue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
				labUpDownValue.TextAlign = ContentAlignment.MiddleLeft;
				labUpDownValue.Text = "";
				labUpDownValue.Location = new Point(0, 0);
				labUpDownValue.Width = 70;
				labUpDownValue.Dock = DockStyle.Left;
				labUpDownValue.Tag = new LabelColorQuotation(Colors.ControlTitleLabelFore , Colors.ControlTitleLabelBack, null);

				// 現在時間
				labTime = new Label();
				labTime.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
				labTime.TextAlign = ContentAlignment.MiddleCenter;
				labTime.Text = "";
				labTime.Location = new Point(0, 0);
				labTime.Width = 100;
				labTime.Dock = DockStyle.Left;

				// 商品選擇
				cbQuotationChoose = new ComboBox();
				cbQuotationChoose.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
				cbQuotationChoose.Width = 110;
				cbQuotationChoose.Location = new Point(0, 0);
				cbQuotationChoose.MaxDropDownItems = 30;
				cbQuotationChoose.Dock = DockStyle.Left;
				cbQuotationChoose.DropDownStyle = ComboBoxStyle.DropDownList;

				// Used as a set to skip duplicate names across both tables; it is cleared and
				// reused later for settlement months.
				Hashtable ha = new Hashtable();
				try
				{
					// Only call rows ("C") are read, so each underlying is listed once; rows named
					// 摩台權 are excluded. Each table has its own try, so a failure reading
					// dtGlOptions still lets dtOptions fill the list.
					for(int i = 0; i < dtGlOptions.Rows.Count; ++i )
					{
						// 移除摩台權選擇權商品
						if( dtGlOptions.Rows[i]["Options"].ToString() == "C" && dtGlOptions.Rows[i]["Org_FutureName"].ToString() != "摩台權" )
							if( !ha.ContainsKey(dtGlOptions.Rows[i]["Org_FutureName"]) )
							{
								ha.Add( dtGlOptions.Rows[i]["Org_FutureName"], null );
								cbQuotationChoose.Items.Add( dtGlOptions.Rows[i]["Org_FutureName"] );
							}
					}
				}
				catch(Exception ex)
				{
					EventLogs.WriteLine("OptionPriceBoard, CreateQuotationTitle() 國期商品;" + ex.Message);
				}
				
				try
				{
					for(int i = 0; i < dtOptions.Rows.Count; ++i )
					{
						if(dtOptions.Rows[i]["options"].ToString() == "C" )
							if( !ha.ContainsKey(dtOptions.Rows[i]["Org_FutureName"]) )
							{
								ha.Add( dtOptions.Rows[i]["Org_FutureName"], null );
								cbQuotationChoose.Items.Add( dtOptions.Rows[i]["Org_FutureName"] );
							}
					}
				}
				catch(Exception ex)
				{
					EventLogs.WriteLine("CreateQuotationTitle() CreateQuotationTitle() 台期商品;" + ex.Message);
				}

				cbQuotationChoose.SelectedValueChanged += new EventHandler(cbQuotationChoose_SelectedValueChanged);

				// 履約價格選擇
				cbStrikeChoose = new ComboBox();
				cbStrikeChoose.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
				cbStrikeChoose.Width = 70;
				cbStrikeChoose.Location = new Point(0, 0);
				cbStrikeChoose.Dock = DockStyle.Left;
				cbStrikeChoose.MaxDropDownItems = 10;
				cbStrikeChoose.SelectedValueChanged += new EventHandler(cbStrikeChoose_SelectedValueChanged);
				cbStrikeChoose.DropDownStyle = ComboBoxStyle.DropDownList;

				ha.Clear();
				DataRow[] droFuturesSymbol;
				string futurescode = "";
				string futurescodes = "";

				try
				{
					// 固定為台指選擇權
					droFuturesSymbol = dtOptions.Select("CommodityID = 'TXO' and options = 'C'", "rank, SettlementY,SettlementM");

					if( droFuturesSymbol.Length > 0 )
					{
						// The month is left-padded to two digits (3 becomes "03") and appended to
						// the year that FutureKey.SettlementADYear returns.
						futurescode = FutureKey.SettlementADYear(droFuturesSymbol[0]["SettlementY"]).ToString() + droFuturesSymbol[0]["SettlementM"].ToString().PadLeft(2, '0');
						cbStrikeChoose.Text = futurescode;

						for(int i = 0; i < droFuturesSymbol.Length; ++i)
						{
							// The duplicate check keys on the raw SettlementY, while the listed
							// text uses the converted year; each distinct year-and-month pair adds
							// one item.
							if( !ha.ContainsKey( droFuturesSymbol[i]["SettlementY"].ToString() + droFuturesSymbol[i]["SettlementM"].ToString().PadLeft(2, '0') ) )
							{
								ha.Add(droFuturesSymbol[i]["SettlementY"].ToString() + droFuturesSymbol[i]["SettlementM"].ToString().PadLeft(2, '0'), null );
								
								futurescode = FutureKey.SettlementADYear(droFuturesSymbol[i]["SettlementY"]).ToString() + droFuturesSymbol[i]["SettlementM"].ToString().PadLeft(2, '0');
								cbStrikeChoose.Items.Add(futurescode);
							}
						}
					}
				}
				catch(Exception ex)
				{
					EventLogs.WriteLine("OptionPriceBoard, CreateQuotationTitle()  加入所有的履約價;" + ex.Message);
				}

				for(int i = 0; i < cbStrikeChoose.Items.Count; ++i)
				{
					// Builds a comma-led list of all month items; items "A" and "B" give ",A,B".
					futurescodes += "," + cbStrikeChoose.Items[i].ToString();
                }
		
				// 履約價格全部
				cxAllStrikePrice = new CheckBox();
				cxAllStrikePrice.Location = new Point(0, 0);
				cxAllStrikePrice.Width = 95;
				cxAllStrikePrice.Dock = DockStyle.Left;
				cxAllStrikePrice.Checked = false;
				cbStrikeChoose.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
				cxAllStrikePrice.Text = "全部履約價";
				cxAllStrikePrice.TextAlign = ContentAlignment.MiddleLeft;
				cxAllStrikePrice.ThreeState = false;
				cxAllStrikePrice.CheckedChanged += new EventHandler(cxAllStrikePrice_CheckedChanged);

				bInformation = new Button();
				bInformation.Location = new Point(0, 0);
				bInformation.Dock = System.Windows.Forms.DockStyle.Left;
				bInformation.Font = new System.Drawing.Font("Book Antiqua", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				bInformation.Text = "I";
				bInformation.TextAlign = ContentAlignment.MiddleCenter;
				bInformation.Width = 20;
				bInformation.Click += new EventHandler(bInformation_Click);

				pQuotationTitle = new Panel();
				pQuotationTitle.BorderStyle = BorderStyle.FixedSingle;
				pQuotationTitle.Height = 22;
				pQuotationTitle.Location = new Point(0, 0);
				pQuotationTitle.Dock = DockStyle.Top;
				// All these controls dock left, and the last one added sits leftmost. From left to
				// right they show: title, price, up/down caption, up/down value, time, product
				// box, month box, checkbox and button.
				pQuotationTitle.Controls.Add(bInformation);
				pQuotationTitle.Controls.Add(cxAllStrikePrice);
				pQuotationTitle.Controls.Add(cbStrikeChoose);
				pQuotationTitle.Controls.Add(cbQuotationChoose);
				pQuotationTitle.Controls.Add(labTime);
				pQuotationTitle.Controls.Add(labUpDownValue);
				pQuotationTitle.Controls.Add(labUpDownName);
				pQuotationTitle.Controls.Add(labGoodsIndex);
				pQuotationTitle.Controls.Add(labQuotationTitle);
			}
			catch(Exception e)
			{
				EventLogs.WriteLine("OptionPriceBoard, CreateQuotationTitle() : " + e.Message);
			}

			return pQuotationTitle;
		}

		/// <summary>
		/// 設定選擇權名稱
		/// </summary>
		/// <param name="optionname">選擇權名稱</param>
		public void SetOptionName(string optionname)
		{
			// 找到卡控要改變選項的Index
			try
			{
				// foreach over Items gives no position, so index counts along. The first item
				// whose text equals optionname is selected. With no match, the selection is left
				// unchanged. Exceptions are shown in a message box rather than rethrown.
				int index = -1;
				foreach(object tmpobj in cbQuotationChoose.Items)
				{
					++index;
					if(tmpobj.ToString() == optionname)
					{
						cbQuotationChoose.SelectedIndex = index;
						return;
					}
				}
				return;
			}
			catch(Exception e)
			{
				MessageBox.Show("設定選擇權商品至" + optionname + " : " + e.Message);
			}
		}

		// 清除資源
		protected override void Dispose( bool disposing )
		{
			try
			{
				// The timer is stopped and every InfoClient handler removed first, so quote and
				// connect events no longer call into this control once its controls are disposed.
				// A new delegate to the same method and target removes the existing subscription.
				timerLabelEffect.Stop();
				
				InfoClient.FutureDataArrivalEvent		-= new InformationTableClient.FutureDataArrivalHandler(this.InfoClient_FutureDataArrivalEvent);
				InfoClient.WorldDataArrivalEvent		-= new InformationTableClient.WorldDataArrivalHandler(this.InfoClient_WorldDataArrivalEvent);
				InfoClient.WorldOptionDataArrivalEvent	-= new InformationTableClient.WorldOptionDataArrivalHandler(this.InfoClient_WorldOptionDataArrivalEvent);
				InfoClient.StockDataArrivalEvent		-= new InformationTableClient.StockDataArrivalHandler(this.InfoClient_StockDataArrivalEvent);
				InfoClient.FutureConnectSuccessEvent	-= new InformationTableClient.FutureConnectSuccessHandler(this.InfoClient_FutureConnectSuccessEvent);
				InfoClient.WorldConnectSuccessEvent		-= new InformationTableClient.WorldConnectSuccessHandler(this.InfoClient_WorldConnectSuccessEvent);
				InfoClient.WorldOptionConnectSuccessEvent -= new InformationTableClient.WorldOptionConnectHandler(this.InfoClient_WorldOptionConnectSuccessEvent);
				InfoClient.StockConnectSuccessEvent		-= new InformationTableClient.StockConnectSuccessHandler(this.InfoClient_StockConnectSuccessEvent);

				// Exceptions in this block are swallowed, so the second block still runs
				// components.Dispose and base.Dispose.
				cbQuotationChoose.Dispose();
				cbStrikeChoose.Dispose();
				pQuotationTitle.Dispose();
				timerLabelEffect.Dispose();
			}
			catch(Exception)
			{}

			try
			{
				// The designer container is disposed only on an explicit Dispose, not during
				// finalization.
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}
			catch(Exception)
			{}
		}
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenuOptionPanel = new System.Windows.Forms.ContextMenu();
			// 
			// contextMenuOptionPanel
			// 
			this.ContextMenu = this.contextMenuOptionPanel;
			// 
			// OptionPriceBoard
			// 
			this.Name = "OptionPriceBoard";
			this.AutoScroll = true;
			this.Load += new System.EventHandler(this.OptionPriceBoard_Load);

		}
		#endregion

		//設定資訊表格
		private void SetInformation(QuotationBoard Info)
		{
			// "N" marks the underlying product itself: its name, time, price and change go to the
			// title bar instead of a strike row.
			if(Info.fKey.StringOption == "N")	//商品現價
			{
				labQuotationTitle.Text = Info.Name + "：";
				labTime.Text = Info.ProcessTime;

				// Each price is first colored by CompareReferPrice against the reference and limit
				// prices. Its text then goes through CheckLabelChange, formatted with N2 (two
				// decimals with group separators).
				CompareReferPrice(labGoodsIndex, Info.FillPrice,
					Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
				CheckLabelChange(labGoodsIndex, Info.FillPrice.ToString("N2"));

				CheckLabelChange(labUpDownValue, FormatUpDownPrice(labUpDownValue, Info.UpDownPrice, Info.FixPoint, Info.Denominator));
			}
			else //獲取所有的期權
			{
                // The key's strike is scaled by 10000 (165000000 becomes 16500). It is matched
                // against the strike label text parsed as a double; empty labels are skipped, and
                // equality is exact.
                double strikeprice = Info.fKey.StrikePrice/10000d;
				for(int i = 0; i < labName.Length; ++i)
					if(labName[i].Text != "")
						if(Convert.ToDouble(labName[i].Text) == strikeprice)
						{
							if(Info.fKey.StringOption == "C")
							{
								// The Tag is read, given the new quote and written back, so the
								// update holds whether LabelColorQuotation is a class or a struct.
								LabelColorQuotation lcbbb	= ((LabelColorQuotation)(labBuyBailBuyPrice[i].Tag));
								lcbbb.qb = Info;
								labBuyBailBuyPrice[i].Tag = lcbbb;
                                
								LabelColorQuotation lcbbs	= ((LabelColorQuotation)(labBuyBailSalePrice[i].Tag));
								lcbbs.qb = Info;
								labBuyBailSalePrice[i].Tag = lcbbs;

								CompareReferPrice(labBuyBailBuyPrice[i], Info.BailBuyPrice,
									Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labBuyBailBuyPrice[i], Info.BailBuyPrice.ToString("N2"));

								CompareReferPrice(labBuyBailSalePrice[i], Info.BailSellPrice,
									Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labBuyBailSalePrice[i], Info.BailSellPrice.ToString("N2"));

								CompareReferPrice(labBuyFillPrice[i], Info.FillPrice,
									Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labBuyFillPrice[i], Info.FillPrice.ToString("N2"));

								CheckLabelChange(labBuyUpDownPrice[i], FormatUpDownPrice(labBuyUpDownPrice[i], Info.UpDownPrice, Info.FixPoint, Info.Denominator));

								//成交量
								CompareAmount( labBuyFillAmount[i], Info );
								labBuyFillAmount[i].Text = Info.UnitQuantity;
								labBuyFillAllAmount[i].Text = Info.TotalQuantity;

								CompareReferPrice(labBuyHighPrice[i], Info.TodayMaxPrice,
									Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labBuyHighPrice[i], Info.TodayMaxPrice.ToString("N2"));

								CompareReferPrice(labBuyLowPrice[i], Info.TodayMinPrice,
									Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labBuyLowPrice[i], Info.TodayMinPrice.ToString("N2"));

								//============================
								//損益點計算
								//============================
								if(Info.FillPrice <= 0)
								{
									if(Info.SettlementPrice <= 0)
									{
										labBuyProfitLossPoint[i].Text = ((float)(Info.ReferPrice + Info.StrikePrice)).ToString("F2");
									}
									else
									{
										labBuyProfitLossPoint[i].Text = ((float)(Info.SettlementPrice + Info.StrikePrice)).ToString("F2");
									}
								}
								else
								{
									labBuyProfitLossPoint[i].Text = ((float)(Info.FillPrice + Info.StrikePrice)).ToString("F2");
								}

								// Parsed back from the shown text, so the stored value carries the
								// same two-decimal rounding as the label.
								Info.ProfitLossPoint = float.Parse(labBuyProfitLossPoint[i].Text);

								float callTotalAmount = 0f;
								decimal avgtmp = new decimal(0);
								// Sums TotalQuantity over every cached call in oldList, skipping
								// nulls, and weights each profit/loss point by it. Calls of 10 at
								// 16620 and 30 at 16700 give total 40 and average
								// (166200+501000)/40 = 16680.00. A non-numeric quantity makes
								// float.Parse throw here.
								foreach(QuotationBoard tmpqb in oldList.Values)
								{
									if(tmpqb.fKey.StringOption == "C")
										if(tmpqb.TotalQuantity != null)
										{
											callTotalAmount += float.Parse(tmpqb.TotalQuantity);
											avgtmp += (decimal)((float)(tmpqb.ProfitLossPoint * float.Parse(tmpqb.TotalQuantity)));
										}
								}

								labAmount[1, 1].Text = callTotalAmount.ToString();

								// When the call total is zero, the average cell keeps its previous
								// text instead of dividing by zero.
								if(callTotalAmount != 0)
								{
									labAmount[2, 1].Text = (avgtmp / (decimal)((float)callTotalAmount)).ToString("F2");
								}

								// The Put/Call volume ratio is put total over call total to four
								// decimals; 300 and 200 give 1.5000. It is computed only when both
								// totals are shown and the call total is not zero.
								if(labAmount[1, 2].Text != "" && labAmount[1, 1].Text != "" && float.Parse(labAmount[1, 1].Text) != 0)
								{
									labAmount[1, 3].Text = ((float)((float)float.Parse(labAmount[1, 2].Text) / (float)float.Parse(labAmount[1, 1].Text))).ToString("F4");
								}

								//============================
								//選取時的Tag
								//============================
								if(i >= 0 && i < labelCall.Length  && labelCall.Length > 0)
								{
									labelCall[i].Tag = Info;
								}

								if(i >= 0 && i < list_qbcall.Count && list_qbcall.Count > 0)
								{
									list_qbcall[i] = Info;
								}
								// Stops at the first row whose strike matches.
								break;
							}
							else if(Info.fKey.StringOption == "P")
							{
								LabelColorQuotation lcsbb	= ((LabelColorQuotation)(labSellBailBuyPrice[i].Tag));
								lcsbb.qb = Info;
								labSellBailBuyPrice[i].Tag = lcsbb;

								LabelColorQuotation lcbbs	= ((LabelColorQuotation)(labSellBailSalePrice[i].Tag));
								lcbbs.qb = Info;
								labSellBailSalePrice[i].Tag = lcbbs;

								CompareReferPrice(labSellBailBuyPrice[i], Info.BailBuyPrice,
									Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labSellBailBuyPrice[i], Info.BailBuyPrice.ToString("N2"));

								CompareReferPrice(labSellBailSalePrice[i], Info.BailSellPrice,
									Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labSellBailSalePrice[i], Info.BailSellPrice.ToString("N2"));

								CompareReferPrice(labSellFillPrice[i], Info.FillPrice,
									Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labSellFillPrice[i], Info.FillPrice.ToString("N2"));

								CheckLabelChange(labSellUpDownPrice[i], FormatUpDownPrice(labSellUpDownPrice[i], Info.UpDownPrice, Info.FixPoint, Info.Denominator));

								//成交量
								CompareAmount( labSellFillAmount[i], Info );
								labSellFillAmount[i].Text = Info.UnitQuantity;
								labSellFillAllAmount[i].Text = Info.TotalQuantity;

								CompareReferPrice(labSellHighPrice[i], Info.TodayMaxPrice,
									Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labSellHighPrice[i], Info.TodayMaxPrice.ToString("N2"));

								CompareReferPrice(labSellLowPrice[i], Info.TodayMinPrice,
									Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labSellLowPrice[i], Info.TodayMinPrice.ToString("N2"));

								//============================
								//損益點計算
								//============================
								if(Info.FillPrice <= 0)
								{
									if(Info.SettlementPrice <= 0)
									{
										// A put's profit/loss point is strike minus premium, with
										// the same fallback order as calls; strike 16500 with fill
										// 80 gives 16420.00.
										labSellProfitLossPoint[i].Text = ((float)(Info.StrikePrice - Info.ReferPrice)).ToString("F2");
									}
									else
									{
										labSellProfitLossPoint[i].Text = ((float)(Info.StrikePrice - Info.SettlementPrice)).ToString("F2");
									}
								}
								else
								{
									labSellProfitLossPoint[i].Text = ((float)(Info.StrikePrice - Info.FillPrice)).ToString("F2");
								}

								Info.ProfitLossPoint = float.Parse(labSellProfitLossPoint[i].Text);
								float putTotalAmount = 0f;
								decimal avgtmp = new decimal(0);
								foreach(QuotationBoard tmpqb in oldList.Values)
								{
									if(tmpqb.fKey.StringOption == "P")
										if(tmpqb.TotalQuantity != null)
										{
											putTotalAmount += float.Parse(tmpqb.TotalQuantity);
											avgtmp += (decimal)((float)(tmpqb.ProfitLossPoint * float.Parse(tmpqb.TotalQuantity)));
										}
								}

								// The put total is written before the shared ratio is recomputed,
								// so the ratio refreshes whichever side's quote arrives.
								labAmount[1, 2].Text = putTotalAmount.ToString();

								if(putTotalAmount != 0)
								{
									labAmount[2, 2].Text = (avgtmp / (decimal)((float)putTotalAmount)).ToString("F2");
								}

								if(labAmount[1, 2].Text != "" && labAmount[1, 1].Text != "" && float.Parse(labAmount[1, 1].Text) != 0)
								{
									labAmount[1, 3].Text = ((float)((float)float.Parse(labAmount[1, 2].Text) / (float)float.Parse(labAmount[1, 1].Text))).ToString("F4");
								}

								//============================
								//選取時的Tag
								//============================
								if(i >= 0 && i < labelPut.Length  && labelPut.Length > 0)
								{
									labelPut[i].Tag = Info;
								}

								if(i >= 0 && i < list_qbput.Count  && list_qbput.Count > 0)
								{
									list_qbput[i] = Info;
								}
								break;
							}
							else
							{
								// Quotes with any other option letter stop the search without
								// touching the row.
								break;
							}
						}
			}
		}
	}	
}	
