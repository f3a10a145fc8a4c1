/*
 * Loads open positions for the account into grid1 and turns a click on a row's first-column button
 * into a prefilled closing order on one of the order tabs. SetDataToGrid clears OIReports and
 * grid1, then sends an asynchronous HTTP request chosen by radioButton4 or radioButton5.
 * UpdateControl runs on the UI thread and copies each XML node into a new OIReports row. It then
 * draws one grid row per table row. The click handlers read key values back from the clicked grid
 * row and look up the matching record in OIReports or OIReports2, so the grid cells and those
 * tables must stay in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using SourceGrid2;
using SourceGrid2.DataModels;
using SourceGrid2.VisualModels;

using System.Xml;
using System.Data;
using SourceLibrary;


namespace Jalnotec.Order
{
	/// <summary>
	/// UCMandateRensaren
	/// </summary>
	public partial class UCMandateRensaren : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Appends one OIReports row per XML node and draws the grid from the table. "F" and any
		/// other value differ in the XML element names read, the row order, the font size and the
		/// click handler bound to the button.
		/// </summary>
		private void UpdateControl(Control c, XmlNodeList nodeList,string F_or_G)
			// 20081204 safe thread call
		{
			// When called off the UI thread, the method re-enters itself through Invoke with the
			// same three arguments, so every table and grid change happens on the UI thread;
			// Invoke blocks the caller until that run finishes.
			if (this.InvokeRequired)
			{
				UpdateControlCallback d = new UpdateControlCallback(UpdateControl);

				this.Invoke(d, new object[] { c, nodeList ,F_or_G});
				
			} else {
				if (F_or_G =="F") {
				    if (nodeList.Count > 0)
				    {
					
					    // The grid gets nodeList.Count data rows plus header row 0. This count
					    // matches the table only because SetDataToGrid clears OIReports before it
					    // sends the request.
					    grid1.Redim(nodeList.Count+1, 12);
					    for (int i=0; i < nodeList.Count; i++)
					    {
						    DataRow OIreportRow = OIReports.NewRow();
						
						    OIreportRow["button"] = "Y";
						    // Every node must carry all of these children: SelectSingleNode
						    // returns null for a missing element, and reading InnerText on null
						    // throws. The element names stkprc, callput and mktpre1 differ from
						    // the column names they fill.
						    OIreportRow["ordno"] = nodeList.Item(i).SelectSingleNode("ordno").InnerText;
						    OIreportRow["trddt"] = nodeList.Item(i).SelectSingleNode("trddt").InnerText;
						    OIreportRow["ps"] = nodeList.Item(i).SelectSingleNode("ps").InnerText.Trim();
						    OIreportRow["qty"] = nodeList.Item(i).SelectSingleNode("qty").InnerText;
						    OIreportRow["comno"] = nodeList.Item(i).SelectSingleNode("comno").InnerText.Trim();

						    OIreportRow["comym"] = nodeList.Item(i).SelectSingleNode("comym").InnerText.Trim();
						    OIreportRow["stkprice"] = nodeList.Item(i).SelectSingleNode("stkprc").InnerText;
						    OIreportRow["cp"] = nodeList.Item(i).SelectSingleNode("callput").InnerText.Trim();
						    OIreportRow["trdprc1"] = nodeList.Item(i).SelectSingleNode("trdprc1").InnerText;
						    OIreportRow["mktprc1"] = nodeList.Item(i).SelectSingleNode("mktpre1").InnerText;
						    OIreportRow["prtlos"] = nodeList.Item(i).SelectSingleNode("prtlos").InnerText;
						    OIReports.Rows.Add(OIreportRow);
					    }
					
					    // An empty filter returns every row. The order is a string sort on ordno,
					    // descending, so "0000123" comes before "0000099".
					    DataRow[] dataRows = OIReports.Select("", "ordno desc");
					    int r=1;
						    foreach (DataRow row in dataRows)
						    {
							    // A fresh model for each row lets each row keep its own colour.
							    // After the loop the field points at the last row's model.
							    this.l_TitleModel = new SourceGrid2.VisualModels.Common(false);
							    this.l_TitleModel.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
							    this.l_TitleModel.Font = new Font("Arial",9f,FontStyle.Bold);
							    // Only an exact "B" gets the buy colour; any other side value,
							    // including an empty one, gets the sell colour.
							    if (row["ps"].ToString().Trim() == "B") {
								    this.l_TitleModel.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
							    } else {
								    this.l_TitleModel.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
							    }
						
							    // For these two company codes, a row whose ordno has "1" as its
							    // seventh character gets a plain text cell instead of a button.
							    // CellButton_Click reaches that leg through the row that has "2"
							    // in the same place. Substring(6,1) needs an ordno of at least
							    // seven characters.
							    if (mCompany=="F021009" | mCompany=="F021XXX")
							    { 
								    if (row["ordno"].ToString().Substring(6,1) != "1") 
								    {
									    grid1[r,0] = new SourceGrid2.Cells.Real.Button ("平倉", new SourceGrid2.PositionEventHandler(this.CellButton_Click));
										
								    } 
								    else 
								    {
									    grid1[r,0] = new SourceGrid2.Cells.Real.Cell ("組合單",null,this.l_TitleModel);
									
								    }
							    }
							    else
							    {
								    grid1[r,0] = new SourceGrid2.Cells.Real.Button ("平倉", new SourceGrid2.PositionEventHandler(this.CellButton_Click));
							    }
							    // Column order matters: the click handlers read ordno from column
							    // 1 of grid1.
							    grid1[r,1] = new SourceGrid2.Cells.Real.Cell (row["ordno"],null,this.l_TitleModel);  
								    grid1[r,2] = new SourceGrid2.Cells.Real.Cell (row["trddt"],null,this.l_TitleModel);  
								    grid1[r,3] = new SourceGrid2.Cells.Real.Cell (row["ps"],null,this.l_TitleModel);  
								    grid1[r,4] = new SourceGrid2.Cells.Real.Cell (row["qty"],null,this.l_TitleModel);  
								    grid1[r,5] = new SourceGrid2.Cells.Real.Cell (row["comno"],null,this.l_TitleModel);  
								    grid1[r,6] = new SourceGrid2.Cells.Real.Cell (row["comym"],null,this.l_TitleModel);  
								    grid1[r,7] = new SourceGrid2.Cells.Real.Cell (row["stkprice"],null,this.l_TitleModel);  
								    grid1[r,8] = new SourceGrid2.Cells.Real.Cell (row["cp"],null,this.l_TitleModel);  
									    grid1[r,9] = new SourceGrid2.Cells.Real.Cell (row["trdprc1"],null,this.l_TitleModel);  
									    grid1[r,10] = new SourceGrid2.Cells.Real.Cell (row["mktprc1"],null,this.l_TitleModel);  
									    grid1[r,11] = new SourceGrid2.Cells.Real.Cell (row["prtlos"],null,this.l_TitleModel);    

									    grid1[r,1].VisualModel = this.l_TitleModel;
									    grid1[r,2].VisualModel = this.l_TitleModel;
									    grid1[r,3].VisualModel = this.l_TitleModel;
									    grid1[r,4].VisualModel = this.l_TitleModel;
									    grid1[r,5].VisualModel = this.l_TitleModel;
									    grid1[r,6].VisualModel = this.l_TitleModel;
									    grid1[r,7].VisualModel = this.l_TitleModel;
									    grid1[r,8].VisualModel = this.l_TitleModel;
									    grid1[r,9].VisualModel = this.l_TitleModel;
									    grid1[r,10].VisualModel = this.l_TitleModel;
									    grid1[r,11].VisualModel = this.l_TitleModel;
							    // Row r of the grid matches dataRows[r-1]; row 0 stays the header.
							    grid1.Rows[r].Height =25;
								    r=r+1;
						    }
				    }
				} else {
					if (nodeList.Count > 0)
					{
						for (int i=0; i < nodeList.Count; i++)
						{
							DataRow OIreportRow = OIReports.NewRow();
						
								OIreportRow["button"] = "Y";
								OIreportRow["ordno"] = nodeList.Item(i).SelectSingleNode("ordno").InnerText;
								OIreportRow["trddt"] = nodeList.Item(i).SelectSingleNode("trddt").InnerText;
								OIreportRow["ps"] = nodeList.Item(i).SelectSingleNode("ps").InnerText.Trim();
								OIreportRow["qty"] = nodeList.Item(i).SelectSingleNode("qty").InnerText;
								OIreportRow["comno"] = nodeList.Item(i).SelectSingleNode("comno").InnerText.Trim();
						
								OIreportRow["comym"] = nodeList.Item(i).SelectSingleNode("comym").InnerText.Trim();
								OIreportRow["stkprice"] = nodeList.Item(i).SelectSingleNode("stkprice").InnerText;
								OIreportRow["cp"] = nodeList.Item(i).SelectSingleNode("cp").InnerText.Trim();
								OIreportRow["trdprc1"] = nodeList.Item(i).SelectSingleNode("trdpre1").InnerText;
								OIreportRow["mktprc1"] = nodeList.Item(i).SelectSingleNode("mktpre1").InnerText;
								OIreportRow["prtlos"] = nodeList.Item(i).SelectSingleNode("prtlos").InnerText;
								OIReports.Rows.Add(OIreportRow);
						}
						// Unlike the "F" branch, only rows with a non-empty ordno are drawn, in
						// table order with no sort. The grid is resized from this filtered count,
						// not from nodeList.Count.
						DataRow[] OIrows = OIReports.Select("ordno <> ''");

							grid1.Redim(OIrows.Length+1,12);
							int r=1;
							foreach (DataRow row in OIrows)
							{
								this.l_TitleModel = new SourceGrid2.VisualModels.Common(false);
								this.l_TitleModel.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
								this.l_TitleModel.Font = new Font("Arial",8f,FontStyle.Bold);
								if (row["ps"].ToString().Trim() == "B") {
									this.l_TitleModel.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
								} else {
									this.l_TitleModel.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
								}

								// Every row here gets a button, with no company check, and clicks
								// go to CellButton_Click2.
								grid1[r,0] = new SourceGrid2.Cells.Real.Button ("平倉", new SourceGrid2.PositionEventHandler(this.CellButton_Click2));
								grid1[r,1] = new SourceGrid2.Cells.Real.Cell (row["ordno"],null,this.l_TitleModel);  
								grid1[r,2] = new SourceGrid2.Cells.Real.Cell (row["trddt"],null,this.l_TitleModel);  
								grid1[r,3] = new SourceGrid2.Cells.Real.Cell (row["ps"],null,this.l_TitleModel);  
								grid1[r,4] = new SourceGrid2.Cells.Real.Cell (row["qty"],null,this.l_TitleModel);  
								grid1[r,5] = new SourceGrid2.Cells.Real.Cell (row["comno"],null,this.l_TitleModel);  
								grid1[r,6] = new SourceGrid2.Cells.Real.Cell (row["comym"],null,this.l_TitleModel);  
								grid1[r,7] = new SourceGrid2.Cells.Real.Cell (row["stkprice"],null,this.l_TitleModel);  
								grid1[r,8] = new SourceGrid2.Cells.Real.Cell (row["cp"],null,this.l_TitleModel);  
								grid1[r,9] = new SourceGrid2.Cells.Real.Cell (row["trdprc1"],null,this.l_TitleModel);  
								grid1[r,10] = new SourceGrid2.Cells.Real.Cell (row["mktprc1"],null,this.l_TitleModel);  
								grid1[r,11] = new SourceGrid2.Cells.Real.Cell (row["prtlos"],null,this.l_TitleModel);    
								grid1[r,1].VisualModel = this.l_TitleModel;
								grid1[r,2].VisualModel = this.l_TitleModel;
								grid1[r,3].VisualModel = this.l_TitleModel;
								grid1[r,4].VisualModel = this.l_TitleModel;
								grid1[r,5].VisualModel = this.l_TitleModel;
								grid1[r,6].VisualModel = this.l_TitleModel;
								grid1[r,7].VisualModel = this.l_TitleModel;
								grid1[r,8].VisualModel = this.l_TitleModel;
								grid1[r,9].VisualModel = this.l_TitleModel;
								grid1[r,10].VisualModel = this.l_TitleModel;
								grid1[r,11].VisualModel = this.l_TitleModel;
								grid1.Rows[r].Height =25;
								r=r+1;
							}
					}
				}
			}
		}
		/// <summary>
		/// Starts one asynchronous load of the open-position list. The method returns before any
		/// data arrives.
		/// </summary>
		private void SetDataToGrid() {
		
			// A string flag stops a second load while one is running. It is set here and cleared
			// by the callback, or below when no market applies and no request is sent.
			if (SetDataToGrid_DO_Flaq=="1")
			{
				return;
			}
			SetDataToGrid_DO_Flaq="1";

			// Emptying the table and cutting the grid back to its header row means the callback
			// appends to a clean table.
			OIReports.Clear();
			grid1.Redim(1,12);
			grid1.InvalidateCells();
			string sendURL=msendURL;

			// radioButton5 is tested first, and a radio button counts only while it is both
			// enabled and checked.
			if (radioButton5.Enabled && radioButton5.Checked)
			{
				sendURL = sendURL + "/FutureGLWeb/fowopt.aspx?UK=" + mUK;
				request5 = (HttpWebRequest)WebRequest.Create(sendURL);
				// BeginGetResponse returns at once and completes on a thread-pool thread. Any form
				// update made from the callback must therefore be marshalled, as UpdateControl
				// does.
				request5.BeginGetResponse(SetDataToGrid_myCallback, null);
			}
			else if (radioButton4.Enabled && radioButton4.Checked)
			{
				// The two company codes use a different URL path; both paths share callback 2.
				if (mCompany=="F021009" || mCompany=="F021XXX")
				{
					sendURL = sendURL + "/EvnevelTW/fbtopd.aspx?UK=" + mUK;
					request6 = (HttpWebRequest)WebRequest.Create(sendURL);
					request6.BeginGetResponse(SetDataToGrid_myCallback2, null);
				}
				else
				{
					sendURL = sendURL + "/FutureGLWeb/fbtopd_tandem.aspx?UK=" + mUK;
					request6 = (HttpWebRequest)WebRequest.Create(sendURL);
					request6.BeginGetResponse(SetDataToGrid_myCallback2, null);
				}
			}
			else
			{
				// No market is selected, so no callback will run; clearing the flag here keeps
				// later loads possible.
				SetDataToGrid_DO_Flaq="0";
			}
		}
		/// <summary>
		/// Prefills the world-future order tab from the clicked row: product, side, quantity and
		/// month.
		/// </summary>
		private void CellButton_Click2(object sender, SourceGrid2.PositionEventArgs e)
		{
			String myStr;
			// The code assumes Position.ToString() yields row and column separated by ';'. Index 0
			// is the grid row, and index 1 being "0" limits the action to clicks in the button
			// column.
			myStr = (e.Position).ToString();
			String[] myArray;
			char[] tempChar1 = {';'};
			myArray = myStr.Split(tempChar1);
			if (myArray[1] == "0") { 
				
				DataRow[] DataRows = null;
				// The lookup runs only while one of these two tabs is selected. The tab captions
				// are compared as literal text.
				if (tabOrder.SelectedTab.Text == "未平倉") {
					DataRows = OIReports.Select("ordno = '" + grid1[Convert.ToInt16(myArray[0]),1].Value + "'");
				}
				else if (tabOrder.SelectedTab.Text == "彙倉") 
				{
					// grid2 columns 3, 5 and 6 hold ps, comno and comym, and all three must match.
					DataRows = OIReports2.Select("ps = '" + grid2[Convert.ToInt16(myArray[0]),3].Value + "' and comno = '" + grid2[Convert.ToInt16(myArray[0]),5].Value + "' and comym = '" + grid2[Convert.ToInt16(myArray[0]),6].Value + "'");
				}
				
				tabOrder.SelectedTab = this.tabPageWorldFuture;

				comboBoxWorldFutureName.Text = DataRows[0]["comno"].ToString();
				// "B" calls fsButton12_Click and "S" calls fsButton11_Click; any other side calls
				// neither.
				if (DataRows[0]["ps"].ToString()=="B")
				{
					fsButton12_Click(sender,null);
				}
				else if (DataRows[0]["ps"].ToString()=="S")
				{
					fsButton11_Click(sender,null);
				}
				textBoxWorldFutureQuantity.Text = DataRows[0]["qty"].ToString();
				textBoxTaiwanFuturePrice.Text ="";
				textBoxTaiwanFuturePrice.Focus();
				textBoxTaiwanFuturePrice.Select();
				// Combo items are texts whose first space-separated word is the product code. With
				// comno "AB", the item "AB Sample" matches. Each match sets SelectedIndex, so the
				// last matching item wins.
				for (int i=0;i<=comboBoxWorldFutureName.Items.Count-1;i++)
				{
					String tempStr = comboBoxWorldFutureName.Items[i].ToString();
					char[] tempChar = {' '};
					String[] TempArray = tempStr.Split(tempChar);
					if (TempArray[0] == DataRows[0]["comno"].ToString()) 
					{
						comboBoxWorldFutureName.SelectedIndex=i;
					}
				}
				comboBoxWorldFutureMonth.Text = DataRows[0]["comym"].ToString();
			}
		}
		/// <summary>
		/// Prefills a closing order for a Taiwan future or option. It uses a second leg when the
		/// clicked row has one.
		/// </summary>
		private void CellButton_Click(object sender, SourceGrid2.PositionEventArgs e)
		{
			String myStr;
			myStr = (e.Position).ToString();
			String[] myArray;
			char[] tempChar1 = {';'};
			myArray = myStr.Split(tempChar1);
			if (myArray[1] == "0") { 
				
				DataRow[] DataRows = null;
				DataRow[] DataRows2 = null;
				if (tabOrder.SelectedTab.Text == "未平倉") {
					DataRows = OIReports.Select("ordno = '" + grid1[Convert.ToInt16(myArray[0]),1].Value + "'");
					if (mCompany=="F021009" | mCompany=="F021XXX") {
						// The second leg's ordno keeps the first six characters and the eighth
						// character and puts "2" in seventh place. For example, "A000011B" becomes
						// "A000012B". Any characters after the eighth are dropped.
						DataRows2 = OIReports.Select("ordno = '" + grid1[Convert.ToInt16(myArray[0]),1].Value.ToString().Substring(0,6) + "2" + grid1[Convert.ToInt16(myArray[0]),1].Value.ToString().Substring(7,1) + "'");
					} else {
						// The filter "ordno = 'N'" gives an empty array unless some ordno is
						// exactly "N". An empty result sends the code below down the single-leg
						// path.
						DataRows2 = OIReports.Select("ordno = 'N'");
					}
				}
				else if (tabOrder.SelectedTab.Text == "彙倉") 
				{
					// The row is matched on five grid2 cells: side, product, month, call/put and
					// strike.
					DataRows = OIReports2.Select("ps = '" + grid2[Convert.ToInt16(myArray[0]),3].Value + "' and comno = '" + grid2[Convert.ToInt16(myArray[0]),5].Value + "' and comym = '" + grid2[Convert.ToInt16(myArray[0]),6].Value + "' and cp = '" + grid2[Convert.ToInt16(myArray[0]),8].Value + "' and stkprice = '" + grid2[Convert.ToInt16(myArray[0]),7].Value + "'");
					if (mCompany=="F021009" | mCompany=="F021XXX") {
						try
						{
							// The second leg is looked up from the grid row directly below the
							// clicked one.
							DataRows2 = OIReports2.Select("ps = '" + grid2[Convert.ToInt16(myArray[0])+1,3].Value + "' and comno = '" + grid2[Convert.ToInt16(myArray[0])+1,5].Value + "' and comym = '" + grid2[Convert.ToInt16(myArray[0])+1,6].Value + "' and cp = '" + grid2[Convert.ToInt16(myArray[0])+1,8].Value + "' and stkprice = '" + grid2[Convert.ToInt16(myArray[0])+1,7].Value + "'");
							// The next row counts as a second leg only if its button column holds
							// "組合單"; otherwise the single-leg path is used.
							if (DataRows2[0]["button"].ToString() != "組合單") {
								DataRows2 = OIReports.Select("ordno = 'N'");
							}
						}
						catch (Exception)
						{
							// This also covers a click on the last grid row and a next row that
							// matches no record, where DataRows2[0] throws.
							DataRows2 = OIReports.Select("ordno = 'N'");
						}
					} else {
						DataRows2 = OIReports.Select("ordno = 'N'");
					}
				}
				// cp "N" marks a future and opens the futures tab; any other value opens the
				// options tab.
				if (DataRows[0]["cp"].ToString() == "N") { 
					if (DataRows2.Length <= 0) {
						tabOrder.SelectedTab = this.tabPageTaiwanFuture;
						checkBox2.Checked = false;
						// For a single future, "B" calls fsButton2_Click and "S" calls
						// fsButton1_Click; checkBox2 is cleared first.
						if (DataRows[0]["ps"].ToString()=="B")
						{
							fsButton2_Click(sender,null);
						}
						else if (DataRows[0]["ps"].ToString()=="S")
						{
							fsButton1_Click(sender,null);
						}
						textBoxTaiwanFutureQuantity.Text = DataRows[0]["qty"].ToString();
						comboBoxTaiwanFutureName.Text = DataRows[0]["comno"].ToString();
						comboBoxTaiwanFutureMonth.Text = DataRows[0]["comym"].ToString();
						textBoxTaiwanFuturePrice.Text ="";
						textBoxTaiwanFuturePrice.Focus();
						textBoxTaiwanFuturePrice.Select();
					} else {
						// Long-then-short calls fsButton1_Click and short-then-long calls
						// fsButton2_Click. Two legs on the same side call neither, but the fields
						// are still filled.
						if (DataRows[0]["ps"].ToString()=="B" & DataRows2[0]["ps"].ToString()=="S")
						{
							fsButton1_Click(sender,null);
						}
						else if (DataRows[0]["ps"].ToString()=="S" & DataRows2[0]["ps"].ToString()=="B")
						{
							fsButton2_Click(sender,null);
						}
						tabOrder.SelectedTab = this.tabPageTaiwanFuture;
						// Ticking checkBox2 and filling the second month puts the futures tab in
						// its two-month mode.
						checkBox2.Checked = true;
						textBoxTaiwanFutureQuantity.Text = DataRows[0]["qty"].ToString();
						comboBoxTaiwanFutureName.Text = DataRows[0]["comno"].ToString();
						comboBoxTaiwanFutureMonth.Text = DataRows[0]["comym"].ToString();
						comboBoxTaiwanFutureMonth2.Text = DataRows2[0]["comym"].ToString();
						textBoxTaiwanFuturePrice.Text ="";
						textBoxTaiwanFuturePrice.Focus();
						textBoxTaiwanFuturePrice.Select();
					}
				} else if (DataRows[0]["cp"].ToString() != "N") { 
					if (DataRows2.Length <= 0) {
					

					tabOrder.SelectedTab = this.tabPageTaiwanOption;
					// For a single option, checkBoxOptionMin is cleared, and "B" calls
					// fsButton7_Click while "S" calls fsButton6_Click.
					checkBoxOptionMin.Checked = false;
					if (DataRows[0]["ps"].ToString()=="B")
					{
						fsButton7_Click(sender,null);
					}
					else if (DataRows[0]["ps"].ToString()=="S")
					{
						fsButton6_Click(sender,null);
					}
					textBoxOptionQuantity.Text = DataRows[0]["qty"].ToString();
					comboBoxOptionName.Text = DataRows[0]["comno"].ToString();
					comboBoxOptionName.Focus();
					comboBoxOptionMonth1.Text = DataRows[0]["comym"].ToString();
					comboBoxOptionMonth1.Focus();
					if (DataRows[0]["cp"].ToString()=="C") 
					{
						OptCall.Checked=true;
					} 
					else if (DataRows[0]["cp"].ToString()=="P") 
					{
						OptPut.Checked=true;
					}
					textBoxOptionPrice.Text ="";
					textBoxOptionPrice.Focus();
					textBoxOptionPrice.Select();
					// The order-type combo is set to the same "平倉" text shown on the grid button.
					comboNewOrder.Text="平倉"; 
					comboBoxStrikePrice1.Text = DataRows[0]["stkprice"].ToString();
					} else {
						tabOrder.SelectedTab = this.tabPageTaiwanOption;
						// In the two-leg option case, each leg's side, call/put, month and strike
						// are set separately.
						checkBoxOptionMin.Checked = true;
						comboBoxSpreadType.Text = "未定義";
						// Each leg gets the opposite side: "B" checks the sell radio button and
						// "S" checks the buy radio button.
						if (DataRows[0]["ps"].ToString()=="B")
						{
							radioButtonSellOpt.Checked = true;
						}
						else if (DataRows[0]["ps"].ToString()=="S")
						{
							radioButtonBuyOpt.Checked = true;
						}

						if (DataRows2[0]["ps"].ToString()=="B")
						{
							radioButtonSellOpt2.Checked = true;
						}
						else if (DataRows2[0]["ps"].ToString()=="S")
						{
							radioButtonBuyOpt2.Checked = true;
						}

						textBoxOptionQuantity.Text = DataRows[0]["qty"].ToString();
						comboBoxOptionName.Text = DataRows[0]["comno"].ToString();
						comboBoxOptionName.Focus();
						comboBoxOptionMonth1.Text = DataRows[0]["comym"].ToString();
						comboBoxOptionMonth2.Text = DataRows2[0]["comym"].ToString();

						if (DataRows[0]["cp"].ToString()=="C") 
						{
							OptCall.Checked=true;
						} 
						else if (DataRows[0]["cp"].ToString()=="P") 
						{
							OptPut.Checked=true;
						}

						if (DataRows2[0]["cp"].ToString()=="C") 
						{
							OptCall2.Checked=true;
						} 
						else if (DataRows2[0]["cp"].ToString()=="P") 
						{
							OptPut2.Checked=true;
						}

						textBoxOptionPrice.Text ="";
						textBoxOptionPrice.Focus();
						textBoxOptionPrice.Select();
						comboNewOrder.Text="平倉"; 
						comboBoxStrikePrice1.Text = DataRows[0]["stkprice"].ToString();
						comboBoxStrikePrice2.Text = DataRows2[0]["stkprice"].ToString();
					}
				}				
			}
		}

		/// <summary>
		/// Manual reload of the open-position grid. While a load is in flight the call returns at
		/// once.
		/// </summary>
		private void button10_Click(object sender, System.EventArgs e)
		{
			SetDataToGrid();
		}
	


		private void button11_Click(object sender, System.EventArgs e)
		{
			SetDataToGrid2();
		}

		/// <summary>
		/// CheckedChanged fires both on the button that loses its check and on the one that gains
		/// it. The Checked test keeps a switch between markets to one reload.
		/// </summary>
		private void radioButton4_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButton4.Checked)
			{
				SetDataToGrid();
			}
		}

		private void radioButton5_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButton5.Checked)
			{
				SetDataToGrid();
			}
		}

		/// <summary>
		/// 覆寫ProcessKeyPreview函式
		/// </summary>
		/// <param name="m"></param>
		/// <returns></returns>
		protected override bool ProcessKeyPreview ( ref Message m )		
		{			
			// ProcessKeyEventArgs gets the message first, and a true result stops further
			// processing. Next, the ProcessKeyEventArgsTemp flag can swallow the key; only then
			// does the base class see it.
			if( this.ProcessKeyEventArgs(ref m) ) return true;	
			
			// 是否處理鍵盤事件
			if(this.ProcessKeyEventArgsTemp==true) return true;
			return base.ProcessKeyPreview (ref m);	
		}		
	}
}
