/*
 * Loads the current account's open positions as XML from a web page, copies them into the
 * OIReports table, and rebuilds grid2 from that table. Which of two radio buttons is enabled and
 * checked chooses the page and the parsing rules. Each foi068 node can yield a buy row and a sell
 * row, but only for sides whose quantity text is not "0". SetDataToGrid2 first clears the table
 * and shrinks the grid to its header row. So when neither button is selected, or the response has
 * no foi068 nodes, only the header remains. In the second branch a node marked as a spread pulls
 * in the following node as its second leg, and both legs show a plain label instead of a close
 * button.
 */
namespace Jalnotec.Order
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;
	using System.Xml;
	using Jalnotec.UI;
	using Jalnotec.Messages;
	using SourceLibrary.Configuration;
	using SourceGrid2;
	using SourceGrid2.DataModels;
	using SourceGrid2.VisualModels;
	using SourceGrid2.Cells.Real;

	public partial class SimpleOrder : System.Windows.Forms.UserControl
	{
        #region 指定帳戶的內容
		/// <summary>
		/// Rebuilds grid2 from scratch on every call. Any rows added to OIReports elsewhere are
		/// lost because the table is cleared first. The grid always keeps 12 columns: column 0
		/// holds the action button or label, and columns 1 to 11 hold the row fields in the order
		/// written below.
		/// </summary>
		private void SetDataToGrid2()
		{

            // Clearing the table and resizing to one row before any network call means a failed or
            // empty load never shows stale positions from a previous call.
            OIReports.Clear();
            grid2.Redim(1, 12);
            grid2.InvalidateCells();

			// msendURL is the base address. Each branch appends its own page path and the UK query
			// value to it.
			string strURLPath = this.msendURL;

			if( this.radioButton7.Enabled == true && this.radioButton7.Checked == true )
			{

				// This is the first branch, and its page is under FutureGLWeb. Rows built here
				// carry profit and loss values and a different click handler from the second
				// branch.
				strURLPath = strURLPath + "/FutureGLWeb/foi068.aspx?UK=" + this.mUK;

        		XmlDocument doc=new XmlDocument();
				// With the resolver set to null, DTDs or external entities referenced in the
				// response are not fetched while the document is parsed.
				doc.XmlResolver = null;
				doc.Load(strURLPath);
				XmlNode root=doc.DocumentElement;
				// The "//" path collects foi068 elements at any depth, in document order. Every
				// field read below uses SelectSingleNode on a child of that element.
				XmlNodeList nodesData = root.SelectNodes("//foi068");

				if( nodesData.Count > 0 )
				{
                   for( int i=0;i<nodesData.Count;i++)
                    {
                        // Buy and sell sides of one node are checked separately, so a node with
                        // both quantities nonzero produces two rows. The comparison is against the
                        // literal text "0", so a value such as "0.0" still counts as nonzero.
                        if( nodesData.Item(i).SelectSingleNode("BCOPTQTY").InnerText != "0" )
                        {
                            DataRow OIrow = OIReports.NewRow();
                            // ordno and trddt are always blank for these position rows. The button
                            // flag is always "Y" in this branch.
                            OIrow["button"] = "Y";
                            OIrow["ordno"] = "";
                            OIrow["trddt"] = "";
                            OIrow["ps"] = "B";
                            OIrow["qty"] = nodesData.Item(i).SelectSingleNode("BCOPTQTY").InnerText;
                            OIrow["comno"] = nodesData.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
                            OIrow["comym"] = nodesData.Item(i).SelectSingleNode("COMYM").InnerText.Trim();
                            OIrow["stkprice"] = nodesData.Item(i).SelectSingleNode("STKPRC").InnerText.Trim();
                            OIrow["cp"] = nodesData.Item(i).SelectSingleNode("CALLPUT").InnerText.Trim();
                            // The displayed trade price is the buy-side total divided by the
                            // quantity, formatted with at least one integer digit and four
                            // decimals. For example, BCOPTPRC1 "1500" with BCOPTQTY "3" gives
                            // "500.0000", and 1 over 2 gives "0.5000".
                            OIrow["trdprc1"] = (Convert.ToDecimal(nodesData.Item(i).SelectSingleNode("BCOPTPRC1").InnerText)/Convert.ToDecimal(nodesData.Item(i).SelectSingleNode("BCOPTQTY").InnerText)).ToString("##0.0000");

                            OIrow["mktprc1"] = nodesData.Item(i).SelectSingleNode("MKTPRC").InnerText;
                            // Profit and loss comes from the side-specific element: BPRTLOS for
                            // buy rows and SPRTLOS for sell rows.
                            OIrow["prtlos"] = nodesData.Item(i).SelectSingleNode("BPRTLOS").InnerText;
                            OIReports.Rows.Add(OIrow);
                        }
                        if (nodesData.Item(i).SelectSingleNode("SCOPTQTY").InnerText != "0")
                        {
                            DataRow OIrow = OIReports.NewRow();
                            OIrow["button"] = "Y";
                            OIrow["ordno"] = "";
                            OIrow["trddt"] = "";
                            OIrow["ps"] = "S";
                            OIrow["qty"] = nodesData.Item(i).SelectSingleNode("SCOPTQTY").InnerText;
                            OIrow["comno"] = nodesData.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
                            OIrow["comym"] = nodesData.Item(i).SelectSingleNode("COMYM").InnerText.Trim();
                            OIrow["stkprice"] = nodesData.Item(i).SelectSingleNode("STKPRC").InnerText.Trim();
                            OIrow["cp"] = nodesData.Item(i).SelectSingleNode("CALLPUT").InnerText.Trim();
                            // The sell side mirrors the buy side. It uses SCOPTPRC1 divided by
                            // SCOPTQTY.
                            OIrow["trdprc1"] = (Convert.ToDecimal(nodesData.Item(i).SelectSingleNode("SCOPTPRC1").InnerText)/Convert.ToDecimal(nodesData.Item(i).SelectSingleNode("SCOPTQTY").InnerText)).ToString("##0.0000");
                            OIrow["mktprc1"] = nodesData.Item(i).SelectSingleNode("MKTPRC").InnerText;
                            OIrow["prtlos"] = nodesData.Item(i).SelectSingleNode("SPRTLOS").InnerText;
                           OIReports.Rows.Add(OIrow);
                        }
                    }

					// Select with no filter returns every row in the table. These are exactly the
					// rows added above, since the table was cleared at the start.
					DataRow[] rows = OIReports.Select();
				
                    // One extra row is kept for the header at index 0, which is why nRow starts at
                    // 1.
                    grid2.Redim(rows.Length + 1, 12);

					int nRow = 1;

					// A new visual model is built for each row because its ForeColor depends on
					// that row's side. One shared model would give every cell using it the same
					// color.
					foreach( DataRow row in rows )
					{
			            // Title 1
						l_TitleModel = new SourceGrid2.VisualModels.Common(false);						
						l_TitleModel.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;

						// 買賣別
						if( row["ps"].ToString().Trim() == "B" )
						{
							l_TitleModel.ForeColor = Colors.OrderBuyClickForeColor;
						}
						else
						{
							l_TitleModel.ForeColor = Colors.OrderSellClickForeColor;
						}
                        // Every row in this branch gets the 平倉 button, wired to CellButton_Click2.
                        // The button column is not read here.
                        grid2[nRow, 0] = new SourceGrid2.Cells.Real.Button("平倉", new SourceGrid2.PositionEventHandler(this.CellButton_Click2));

                        grid2[nRow, 1] = new SourceGrid2.Cells.Real.Cell(row["ordno"], null, l_TitleModel);
                        grid2[nRow, 2] = new SourceGrid2.Cells.Real.Cell(row["trddt"], null, l_TitleModel);
                        grid2[nRow, 3] = new SourceGrid2.Cells.Real.Cell(row["ps"], null, l_TitleModel);
                        grid2[nRow, 4] = new SourceGrid2.Cells.Real.Cell(row["qty"], null, l_TitleModel);
                        grid2[nRow, 5] = new SourceGrid2.Cells.Real.Cell(row["comno"], null, l_TitleModel);
                        grid2[nRow, 6] = new SourceGrid2.Cells.Real.Cell(row["comym"], null, l_TitleModel);
                        grid2[nRow, 7] = new SourceGrid2.Cells.Real.Cell(row["stkprice"], null, l_TitleModel);
                        grid2[nRow, 8] = new SourceGrid2.Cells.Real.Cell(row["cp"], null, l_TitleModel);
                        grid2[nRow, 9] = new SourceGrid2.Cells.Real.Cell(row["trdprc1"], null, l_TitleModel);
                        grid2[nRow, 10] = new SourceGrid2.Cells.Real.Cell(row["mktprc1"], null, l_TitleModel);
                        grid2[nRow, 11] = new SourceGrid2.Cells.Real.Cell(row["prtlos"], null, l_TitleModel);

                        grid2[nRow, 1].VisualModel = l_TitleModel;
                        grid2[nRow, 2].VisualModel = l_TitleModel;
                        grid2[nRow, 3].VisualModel = l_TitleModel;
                        grid2[nRow, 4].VisualModel = l_TitleModel;
                        grid2[nRow, 5].VisualModel = l_TitleModel;
                        grid2[nRow, 6].VisualModel = l_TitleModel;
                        grid2[nRow, 7].VisualModel = l_TitleModel;
                        grid2[nRow, 8].VisualModel = l_TitleModel;
                        grid2[nRow, 9].VisualModel = l_TitleModel;
                        grid2[nRow, 10].VisualModel = l_TitleModel;
                        grid2[nRow, 11].VisualModel = l_TitleModel;

                        // A fixed height of 25 is applied to each data row. The header row's
                        // height is left unchanged.
                        grid2.Rows[nRow].Height = 25;
                        nRow++;
					}
				}
			}
			else if( this.radioButton6.Enabled == true && this.radioButton6.Checked == true )
			{
				XmlNodeList nodesData;

				// The same two-code check on mCompany is repeated below. It decides three things:
				// this page with spread=diff, whether trade price is divided by quantity, and
				// whether spread pairing is applied.
				if( this.mCompany == "F021009" || this.mCompany == "F021XXX" )
				{
					strURLPath = strURLPath + "/EvnevelTW/foi068.aspx?UK=" + this.mUK + "&spread=diff";

					XmlDocument doc=new XmlDocument();
					doc.XmlResolver = null;
					doc.Load(strURLPath);
					XmlNode root=doc.DocumentElement;
					nodesData = root.SelectNodes("//foi068");
				}
				else
				{
					// All other companies read the foi068_tandem page. That page also returns
					// foi068 elements, so the parsing below is shared.
					strURLPath = strURLPath + "/EvnevelTW/foi068_tandem.aspx?UK=" + this.mUK;

					XmlDocument doc=new XmlDocument();
					doc.XmlResolver = null;
					doc.Load(strURLPath);
					XmlNode root=doc.DocumentElement;
					nodesData = root.SelectNodes("//foi068");
				}

				// From here on, both pages are read through the same element names. The exceptions
				// are the price fields, which are BCOPTPRC/SCOPTPRC here rather than the ...PRC1
				// names used in the first branch.
				if( nodesData.Count > 0 )
				{
					for( int i=0;i<nodesData.Count;i++)
					{
						if( nodesData.Item(i).SelectSingleNode("BCOPTQTY").InnerText != "0" )
						{
							DataRow OIrow = OIReports.NewRow();
							OIrow["button"] = "Y";
							OIrow["ordno"] = "";
							OIrow["trddt"] = "";
							OIrow["ps"] = "B";
							OIrow["qty"] = nodesData.Item(i).SelectSingleNode("BCOPTQTY").InnerText;
							OIrow["comno"] = nodesData.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
							OIrow["comym"] = nodesData.Item(i).SelectSingleNode("COMYM").InnerText.Trim();
							OIrow["stkprice"] = nodesData.Item(i).SelectSingleNode("STKPRC").InnerText.Trim();
							OIrow["cp"] = nodesData.Item(i).SelectSingleNode("CALLPUT").InnerText.Trim();

							if( this.mCompany == "F021009" || this.mCompany == "F021XXX" )
							{
								// For the matching companies the price element holds a total, so
								// it is divided by the quantity. For example, "900" over "2" shows
								// "450.0000".
								OIrow["trdprc1"] = (Convert.ToDecimal(nodesData.Item(i).SelectSingleNode("BCOPTPRC").InnerText) / Convert.ToDecimal(nodesData.Item(i).SelectSingleNode("BCOPTQTY").InnerText)).ToString("##0.0000");
							}
							else
							{
								// Other companies get the price text exactly as sent, with no
								// division and no formatting.
								OIrow["trdprc1"] = nodesData.Item(i).SelectSingleNode("BCOPTPRC").InnerText;
							}

							OIrow["mktprc1"] = nodesData.Item(i).SelectSingleNode("MKTPRC").InnerText;
							// This branch fills no profit and loss value, so column 11 stays blank
							// for every row it adds.
							OIrow["prtlos"] = "";
							OIReports.Rows.Add(OIrow);
						}
						if( nodesData.Item(i).SelectSingleNode("SCOPTQTY").InnerText != "0" )
						{
							DataRow OIrow = OIReports.NewRow();
							OIrow["button"] = "Y";
							OIrow["ordno"] = "";
							OIrow["trddt"] = "";
							OIrow["ps"] = "S";
							OIrow["qty"] = nodesData.Item(i).SelectSingleNode("SCOPTQTY").InnerText;
							OIrow["comno"] = nodesData.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
							OIrow["comym"] = nodesData.Item(i).SelectSingleNode("COMYM").InnerText.Trim();
							OIrow["stkprice"] = nodesData.Item(i).SelectSingleNode("STKPRC").InnerText.Trim();
							OIrow["cp"] = nodesData.Item(i).SelectSingleNode("CALLPUT").InnerText.Trim();
							if( this.mCompany == "F021009" || this.mCompany == "F021XXX" )
							{
								OIrow["trdprc1"] = (Convert.ToDecimal(nodesData.Item(i).SelectSingleNode("SCOPTPRC").InnerText) / Convert.ToDecimal(nodesData.Item(i).SelectSingleNode("SCOPTQTY").InnerText)).ToString("##0.0000");
							}
							else
							{
								OIrow["trdprc1"] = nodesData.Item(i).SelectSingleNode("SCOPTPRC").InnerText;
							}
							OIrow["mktprc1"] = nodesData.Item(i).SelectSingleNode("MKTPRC").InnerText;
							OIrow["prtlos"] = "";
							OIReports.Rows.Add(OIrow);
						}
						// Spread pairing only happens for the matching companies. Other companies
						// treat every node as a single position.
						if( this.mCompany == "F021009" || this.mCompany == "F021XXX" )
						{

							// Any SPREAD value other than "N" marks this node as the first leg of
							// a combination. The next node is then read as the second leg.
							if( nodesData.Item(i).SelectSingleNode("SPREAD").InnerText != "N" )
							{

								// Advancing i here, together with the for loop's own increment,
								// means the second leg is not processed again as a standalone
								// node. Its own SPREAD value is never checked.
								i++;
								if( nodesData.Item(i).SelectSingleNode("BCOPTQTY").InnerText != "0" )
								{
									DataRow OIrow = OIReports.NewRow();
									// Rows from the second leg are flagged "組合單" instead of "Y".
									// The grid builder below uses this flag to show a label rather
									// than a close button.
									OIrow["button"] = "組合單";
									OIrow["ordno"] = "";
									OIrow["trddt"] = "";
									OIrow["ps"] = "B";
									OIrow["qty"] = nodesData.Item(i).SelectSingleNode("BCOPTQTY").InnerText;
									OIrow["comno"] = nodesData.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
									OIrow["comym"] = nodesData.Item(i).SelectSingleNode("COMYM").InnerText.Trim();
									OIrow["stkprice"] = nodesData.Item(i).SelectSingleNode("STKPRC").InnerText.Trim();
									OIrow["cp"] = nodesData.Item(i).SelectSingleNode("CALLPUT").InnerText.Trim();

									if( this.mCompany == "F021009" || this.mCompany == "F021XXX" )
									{
										OIrow["trdprc1"] = (Convert.ToDecimal(nodesData.Item(i).SelectSingleNode("BCOPTPRC").InnerText) / Convert.ToDecimal(nodesData.Item(i).SelectSingleNode("BCOPTQTY").InnerText)).ToString("##0.0000");
									}
									else
									{
										OIrow["trdprc1"] = nodesData.Item(i).SelectSingleNode("BCOPTPRC").InnerText;
									}

									OIrow["mktprc1"] = nodesData.Item(i).SelectSingleNode("MKTPRC").InnerText;
									OIrow["prtlos"] = "";
									OIReports.Rows.Add(OIrow);
								}
								if( nodesData.Item(i).SelectSingleNode("SCOPTQTY").InnerText != "0" )
								{
									DataRow OIrow = OIReports.NewRow();
									OIrow["button"] = "組合單";
									OIrow["ordno"] = "";
									OIrow["trddt"] = "";
									OIrow["ps"] = "S";
									OIrow["qty"] = nodesData.Item(i).SelectSingleNode("SCOPTQTY").InnerText;
									OIrow["comno"] = nodesData.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
									OIrow["comym"] = nodesData.Item(i).SelectSingleNode("COMYM").InnerText.Trim();
									OIrow["stkprice"] = nodesData.Item(i).SelectSingleNode("STKPRC").InnerText.Trim();
									OIrow["cp"] = nodesData.Item(i).SelectSingleNode("CALLPUT").InnerText.Trim();
									if( this.mCompany == "F021009" || this.mCompany == "F021XXX" )
									{
										OIrow["trdprc1"] = (Convert.ToDecimal(nodesData.Item(i).SelectSingleNode("SCOPTPRC").InnerText) / Convert.ToDecimal(nodesData.Item(i).SelectSingleNode("SCOPTQTY").InnerText)).ToString("##0.0000");
									}
									else
									{
										OIrow["trdprc1"] = nodesData.Item(i).SelectSingleNode("SCOPTPRC").InnerText;
									}
									OIrow["mktprc1"] = nodesData.Item(i).SelectSingleNode("MKTPRC").InnerText;
									OIrow["prtlos"] = "";
									OIReports.Rows.Add(OIrow);
								}
							}
						}
                    }

					// As in the first branch, the grid is resized to the table's row count plus
					// the header, and rows are written in table order.
					DataRow[] rows = OIReports.Select();
				
					grid2.Redim(rows.Length + 1, 12);

					int nRow = 1;

					foreach( DataRow row in rows )
					{
			            // Title 1
						l_TitleModel = new SourceGrid2.VisualModels.Common(false);					
						l_TitleModel.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
						
						// 買賣別
						if( row["ps"].ToString().Trim() == "B" )
						{
							l_TitleModel.ForeColor = Colors.OrderBuyClickForeColor;
						}
						else
						{
							l_TitleModel.ForeColor = Colors.OrderSellClickForeColor;
						}
                        // Only rows flagged "Y" get an active 平倉 button, handled by
                        // CellButton_Click. Any other flag value falls through to the label.
                        if (row["button"].ToString() == "Y")
                        {
                            grid2[nRow, 0] = new SourceGrid2.Cells.Real.Button("平倉", new SourceGrid2.PositionEventHandler(this.CellButton_Click));
                        }
                        else
                        {
                            // Second-leg rows get a plain text cell showing "組合單", colored with
                            // the row's side color, so they have no button to click.
                            grid2[nRow, 0] = new SourceGrid2.Cells.Real.Cell("組合單", null, l_TitleModel);
                        }

                        grid2[nRow, 1] = new SourceGrid2.Cells.Real.Cell(row["ordno"], null, l_TitleModel);
                        grid2[nRow, 2] = new SourceGrid2.Cells.Real.Cell(row["trddt"], null, l_TitleModel);
                        grid2[nRow, 3] = new SourceGrid2.Cells.Real.Cell(row["ps"], null, l_TitleModel);
                        grid2[nRow, 4] = new SourceGrid2.Cells.Real.Cell(row["qty"], null, l_TitleModel);
                        grid2[nRow, 5] = new SourceGrid2.Cells.Real.Cell(row["comno"], null, l_TitleModel);
                        grid2[nRow, 6] = new SourceGrid2.Cells.Real.Cell(row["comym"], null, l_TitleModel);
                        grid2[nRow, 7] = new SourceGrid2.Cells.Real.Cell(row["stkprice"], null, l_TitleModel);
                        grid2[nRow, 8] = new SourceGrid2.Cells.Real.Cell(row["cp"], null, l_TitleModel);
                        grid2[nRow, 9] = new SourceGrid2.Cells.Real.Cell(row["trdprc1"], null, l_TitleModel);
                        grid2[nRow, 10] = new SourceGrid2.Cells.Real.Cell(row["mktprc1"], null, l_TitleModel);
                        grid2[nRow, 11] = new SourceGrid2.Cells.Real.Cell(row["prtlos"], null, l_TitleModel);

                        grid2[nRow, 1].VisualModel = l_TitleModel;
                        grid2[nRow, 2].VisualModel = l_TitleModel;
                        grid2[nRow, 3].VisualModel = l_TitleModel;
                        grid2[nRow, 4].VisualModel = l_TitleModel;
                        grid2[nRow, 5].VisualModel = l_TitleModel;
                        grid2[nRow, 6].VisualModel = l_TitleModel;
                        grid2[nRow, 7].VisualModel = l_TitleModel;
                        grid2[nRow, 8].VisualModel = l_TitleModel;
                        grid2[nRow, 9].VisualModel = l_TitleModel;
                        grid2[nRow, 10].VisualModel = l_TitleModel;
                        grid2[nRow, 11].VisualModel = l_TitleModel;

                        // Row height matches the first branch, so both views lay out their data
                        // rows the same way.
                        grid2.Rows[nRow].Height = 25;
                        nRow++;
					}

				}
			}
		}
		#endregion
	}
}
