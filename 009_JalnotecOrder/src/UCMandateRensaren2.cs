/*
 * Fetches position data from a web service in the background and shows it in two grids on this
 * control. SetDataToGrid2 empties the OIReports2 table and grid2, picks a URL from the checked
 * radio button and starts an asynchronous request. The matching callback parses the XML reply,
 * selects its position nodes and passes them to UpdateControl3. UpdateControl3 moves onto the UI
 * thread, turns each node into buy and sell rows of OIReports2, then draws those rows into grid2.
 * SetDataToGrid2_DO_Flaq holds "1" while a grid2 query is in flight, and the callbacks reset it
 * and SetDataToGrid_DO_Flaq to "0" on success or failure, so a new query can start only after the
 * last one ends.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Net;
using Jalnotec.UI;
using Microsoft.VisualBasic;
using System .Drawing;
using SourceGrid2;


namespace Jalnotec.Order
{
    public partial class UCMandateRensaren : UserControl
    {
        /// <summary>
        /// Runs on a thread-pool thread when the request started for radioButton7 completes. It
        /// ends request3, parses the reply and fills grid2 in "G" mode. Any failure lands in the
        /// catch below, whether it comes from the network, the XML or the row building in
        /// UpdateControl3, because Control.Invoke rethrows on the calling thread.
        /// </summary>
        private void SetDataToGrid2_myCallback(IAsyncResult ar)
        {
            try
            {
                //參數設定
                using (HttpWebResponse response = (HttpWebResponse)request3.EndGetResponse(ar))
                using (StreamReader sr = new System.IO.StreamReader(response.GetResponseStream()))
                {

                // The reader wraps the whole response stream, and xmldoc.Load reads it to the end
                // before the response is closed below.
                XmlTextReader reader = new XmlTextReader(sr);
                // With no resolver, the reader fetches no external DTDs or entities that the reply
                // may reference.
                reader.XmlResolver = null;
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(reader);
                // The answer is closed once read (Mono keeps its connection otherwise).
                response.Close();

                XmlNode root; //xml的根本身 
                //建立root 
                root = xmldoc.DocumentElement;

                XmlNodeList nodeList;
                // "//foi068" matches foi068 elements at any depth, in document order, and each one
                // is a position record read by UpdateControl3. If none match, the list is empty
                // and grid2 keeps only the header row left by SetDataToGrid2.
                nodeList = root.SelectNodes("//foi068");

                // Control.Invoke inside UpdateControl3 blocks until the rows are built and drawn,
                // so the flag below drops only after grid2 is filled.
                UpdateControl3(this.grid2,nodeList,"G");

                // Back at "0", SetDataToGrid2 will start the next query instead of returning at
                // once.
                SetDataToGrid2_DO_Flaq = "0";
                }
            }
            catch (Exception objException)
            {
                // The flag is reset before the message box because the box blocks this thread
                // until the user closes it; resetting it afterwards would lock out new queries for
                // as long as the box stays open.
                SetDataToGrid2_DO_Flaq = "0";
                MessageBox.Show("彙倉查詢失敗！"+ objException.Message, "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }


        }

        /// <summary>
        /// Same flow as SetDataToGrid2_myCallback, for the radioButton6 request held in request4.
        /// The same XPath is used whichever of the two radioButton6 URLs was called, and the rows
        /// are built in "F" mode.
        /// </summary>
        private void SetDataToGrid2_myCallback2(IAsyncResult ar)
        {
            try
            {
                //參數設定
                using (HttpWebResponse response = (HttpWebResponse)request4.EndGetResponse(ar))
                using (StreamReader sr = new System.IO.StreamReader(response.GetResponseStream()))
                {

                XmlTextReader reader = new XmlTextReader(sr);
                reader.XmlResolver = null;
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(reader);
                response.Close();

                XmlNode root; //xml的根本身 
                //建立root 
                root = xmldoc.DocumentElement;

                XmlNodeList nodeList;
                nodeList = root.SelectNodes("//foi068");

                UpdateControl3(this.grid2, nodeList, "F");

                SetDataToGrid2_DO_Flaq = "0";
                }
            }
            catch (Exception objException)
            {
                SetDataToGrid2_DO_Flaq = "0";

                MessageBox.Show("彙倉查詢失敗！"+ objException.Message, "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }


        /// <summary>
        /// Builds OIReports2 rows from the position nodes and then redraws grid2 from every row in
        /// the table. F_or_G picks the layout: "F" reads whole prices and may pair spread records,
        /// and any other value is read as the "G" layout, with price parts and profit/loss fields.
        /// Rows are appended, so the caller must clear OIReports2 first, as SetDataToGrid2 does.
        /// The c argument is only passed along when re-invoking; the method always writes to grid2.
        /// </summary>
        private void UpdateControl3(Control c, XmlNodeList nodeList,string F_or_G)
        {
            // Callbacks arrive off the UI thread. This branch re-enters the same method on the
            // control's thread through an UpdateControlCallback3 delegate and returns, so all the
            // code below runs on the UI thread.
            if (this.InvokeRequired)
            {
                UpdateControlCallback3 d = new UpdateControlCallback3(this.UpdateControl3);
                this.Invoke(d, new object[] { c, nodeList, F_or_G });
                return;
            }

            if (F_or_G == "F")
            {
                // With no nodes, nothing is added and grid2 is not redimensioned.
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // A node can give up to two rows: a buy row ("B") when its buy quantity is
                        // not "0" and a sell row ("S") when its sell quantity is not "0". The test
                        // is a string compare, so a quantity such as "00" still makes a row.
                        if (nodeList.Item(i).SelectSingleNode("BCOPTQTY").InnerText != "0")
                        {
                            DataRow dr = OIReports2.NewRow();
                            // A button value of "Y" makes the drawing loop below put a 平倉 button
                            // in column 0 for this row.
                            dr["button"] = "Y";
                            dr["ordno"] = "";
                            dr["trddt"] = "";
                            dr["ps"] = "B";
                            dr["qty"] = nodeList.Item(i).SelectSingleNode("BCOPTQTY").InnerText;
                            dr["comno"] = nodeList.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
                            dr["comym"] = nodeList.Item(i).SelectSingleNode("COMYM").InnerText.Trim();
                            dr["stkprice"] = nodeList.Item(i).SelectSingleNode("STKPRC").InnerText.Trim();
                            dr["cp"] = nodeList.Item(i).SelectSingleNode("CALLPUT").InnerText.Trim();
                            // For these two company codes, BCOPTPRC is divided by the quantity and
                            // shown with four decimals: 150 over a quantity of 3 gives "50.0000".
                            // Other companies show BCOPTPRC exactly as received.
                            if (mCompany == "F021009" || mCompany == "F021XXX")
                            {
                                dr["trdprc1"] =
                                    Convert.ToDecimal(Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("BCOPTPRC").InnerText) /
                                                      Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("BCOPTQTY").InnerText))
                                        .ToString("##0.0000");
                            }
                            else
                            {
                                dr["trdprc1"] = nodeList.Item(i).SelectSingleNode("BCOPTPRC").InnerText;
                            }
                            dr["mktprc1"] = nodeList.Item(i).SelectSingleNode("MKTPRC").InnerText;
                            // F rows have no profit/loss value, so the column is left blank.
                            dr["prtlos"] = "";
                            OIReports2.Rows.Add(dr);
                        }

                        // The sell side mirrors the buy side above, using the SCOPT fields.
                        if (nodeList.Item(i).SelectSingleNode("SCOPTQTY").InnerText != "0")
                        {
                            DataRow dr1 = OIReports2.NewRow();
                            dr1["button"] = "Y";
                            dr1["ordno"] = "";
                            dr1["trddt"] = "";
                            dr1["ps"] = "S";
                            dr1["qty"] = nodeList.Item(i).SelectSingleNode("SCOPTQTY").InnerText;
                            dr1["comno"] = nodeList.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
                            dr1["comym"] = nodeList.Item(i).SelectSingleNode("COMYM").InnerText.Trim();
                            dr1["stkprice"] = nodeList.Item(i).SelectSingleNode("STKPRC").InnerText.Trim();
                            dr1["cp"] = nodeList.Item(i).SelectSingleNode("CALLPUT").InnerText.Trim();
                            if (mCompany == "F021009" || mCompany == "F021XXX")
                            {
                                dr1["trdprc1"] =
                                    Convert.ToDecimal(Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("SCOPTPRC").InnerText) /
                                                      Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("SCOPTQTY").InnerText))
                                        .ToString("##0.0000");
                            }
                            else
                            {
                                dr1["trdprc1"] = nodeList.Item(i).SelectSingleNode("SCOPTPRC").InnerText;
                            }
                            dr1["mktprc1"] = nodeList.Item(i).SelectSingleNode("MKTPRC").InnerText;
                            dr1["prtlos"] = "";
                            OIReports2.Rows.Add(dr1);
                        }

                        // For the same two companies, a record whose SPREAD is not "N" is followed
                        // by its paired leg. i is advanced so the next node is read here as a
                        // combination leg, and the for loop's own increment then steps past it.
                        // With nodes A (SPREAD "Y"), B and C, A gives normal rows, B gives 組合單
                        // rows and C is read next as a normal record.
                        if (mCompany == "F021009" || mCompany == "F021XXX")
                        {
                            if (nodeList.Item(i).SelectSingleNode("SPREAD").InnerText != "N")
                            {
                                i++;
                                if (nodeList.Item(i).SelectSingleNode("BCOPTQTY").InnerText != "0")
                                {
                                    DataRow dr = OIReports2.NewRow();
                                    // Any button value other than "Y" makes the drawing loop show
                                    // a plain 組合單 text cell instead of a close button.
                                    dr["button"] = "組合單";
                                    dr["ordno"] = "";
                                    dr["trddt"] = "";
                                    dr["ps"] = "B";
                                    dr["qty"] = nodeList.Item(i).SelectSingleNode("BCOPTQTY").InnerText;
                                    dr["comno"] = nodeList.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
                                    dr["comym"] = nodeList.Item(i).SelectSingleNode("COMYM").InnerText.Trim();
                                    dr["stkprice"] = nodeList.Item(i).SelectSingleNode("STKPRC").InnerText.Trim();
                                    dr["cp"] = nodeList.Item(i).SelectSingleNode("CALLPUT").InnerText.Trim();
                                    // The leg price is always shown per unit with four decimals,
                                    // as in the company branch above.
                                    dr["trdprc1"] =
                                        Convert.ToDecimal(Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("BCOPTPRC").InnerText) /
                                                          Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("BCOPTQTY").InnerText))
                                            .ToString("##0.0000");
                                    dr["mktprc1"] = nodeList.Item(i).SelectSingleNode("MKTPRC").InnerText;
                                    dr["prtlos"] = "";
                                    OIReports2.Rows.Add(dr);
                                }

                                if (nodeList.Item(i).SelectSingleNode("SCOPTQTY").InnerText != "0")
                                {
                                    DataRow dr1 = OIReports2.NewRow();
                                    dr1["button"] = "組合單";
                                    dr1["ordno"] = "";
                                    dr1["trddt"] = "";
                                    dr1["ps"] = "S";
                                    dr1["qty"] = nodeList.Item(i).SelectSingleNode("SCOPTQTY").InnerText;
                                    dr1["comno"] = nodeList.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
                                    dr1["comym"] = nodeList.Item(i).SelectSingleNode("COMYM").InnerText.Trim();
                                    dr1["stkprice"] = nodeList.Item(i).SelectSingleNode("STKPRC").InnerText.Trim();
                                    dr1["cp"] = nodeList.Item(i).SelectSingleNode("CALLPUT").InnerText.Trim();
                                    dr1["trdprc1"] =
                                        Convert.ToDecimal(Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("SCOPTPRC").InnerText) /
                                                          Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("SCOPTQTY").InnerText))
                                            .ToString("##0.0000");
                                    dr1["mktprc1"] = nodeList.Item(i).SelectSingleNode("MKTPRC").InnerText;
                                    dr1["prtlos"] = "";
                                    OIReports2.Rows.Add(dr1);
                                }
                            }

                        }
                  
                    }

                    // Select() with no filter returns every row of OIReports2, in table order.
                    DataRow[] dataRow = OIReports2.Select();

                    // The grid gets one extra row for the header at row 0, so 3 table rows give 4
                    // grid rows. The 12 columns are column 0 for the action cell and columns 1 to
                    // 11 for the fields from ordno to prtlos.
                    grid2.Redim(dataRow.Length + 1, 12);
                    int irow = 1;
                    foreach (DataRow drw in dataRow)
                    {

                        // Each row gets its own visual model because the row's cells all hold this
                        // instance and its fore colour is set per row.
                        l_TitleModel = new SourceGrid2.VisualModels.Common(false);
                        l_TitleModel.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
                        l_TitleModel.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Bold);


                        // Rows whose trimmed ps is "B" take the buy colour, and every other value,
                        // including "S", takes the sell colour.
                        if (drw["ps"].ToString().Trim() == "B")
                        {
                            l_TitleModel.ForeColor = Colors.OrderBuyClickForeColor;
                        }
                        else
                        {
                            l_TitleModel.ForeColor = Colors.OrderSellClickForeColor;
                        }

                        // "Y" rows get a 平倉 button wired to CellButton_Click. 組合單 legs get a text
                        // cell with no click handler.
                        if (drw["button"].ToString() == "Y")
                        {
                            grid2[irow, 0] = new SourceGrid2.Cells.Real.Button("平倉", new PositionEventHandler(CellButton_Click));
                        }
                        else
                        {
                            grid2[irow, 0] = new SourceGrid2.Cells.Real.Cell("組合單", null, l_TitleModel);
                        }
                        grid2[irow,1] = new SourceGrid2.Cells.Real.Cell(drw["ordno"],null, l_TitleModel );
                        grid2[irow,2] = new SourceGrid2.Cells.Real.Cell(drw["trddt"], null, l_TitleModel);
                        grid2[irow,3] = new SourceGrid2.Cells.Real.Cell(drw["ps"], null, l_TitleModel);
                        grid2[irow,4] = new SourceGrid2.Cells.Real.Cell(drw["qty"], null, l_TitleModel);
                        grid2[irow, 5] = new SourceGrid2.Cells.Real.Cell(drw["comno"], null, l_TitleModel);
                        grid2[irow, 6] = new SourceGrid2.Cells.Real.Cell(drw["comym"], null, l_TitleModel);
                        grid2[irow, 7] = new SourceGrid2.Cells.Real.Cell(drw["stkprice"], null, l_TitleModel);
                        grid2[irow, 8] = new SourceGrid2.Cells.Real.Cell(drw["cp"], null, l_TitleModel);
                        grid2[irow, 9] = new SourceGrid2.Cells.Real.Cell(drw["trdprc1"], null, l_TitleModel);
                        grid2[irow, 10] = new SourceGrid2.Cells.Real.Cell(drw["mktprc1"], null, l_TitleModel);
                        grid2[irow, 11] = new SourceGrid2.Cells.Real.Cell(drw["prtlos"], null, l_TitleModel);

                        // The row's model is assigned again to cells 1 to 11 after they are
                        // created, so every data cell in the row shares its colour and bold font.
                        grid2[irow, 1].VisualModel = l_TitleModel;
                        grid2[irow, 2].VisualModel = l_TitleModel;
                        grid2[irow, 3].VisualModel = l_TitleModel;
                        grid2[irow, 4].VisualModel = l_TitleModel;
                        grid2[irow, 5].VisualModel = l_TitleModel;
                        grid2[irow, 6].VisualModel = l_TitleModel;
                        grid2[irow, 7].VisualModel = l_TitleModel;
                        grid2[irow, 8].VisualModel = l_TitleModel;
                        grid2[irow, 9].VisualModel = l_TitleModel;
                        grid2[irow, 10].VisualModel = l_TitleModel;
                        grid2[irow, 11].VisualModel = l_TitleModel;

                        grid2.Rows[irow].Height = 25;

                        // irow starts at 1 and rises by one per table row, which matches the Redim
                        // size above.
                        irow = irow + 1;

                    }
                }
            }

            else
            {

                // "G" layout, used for any F_or_G other than "F". Every node with a non-"0"
                // quantity gives a row, with no company test and no spread pairing.
                if (nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        if (nodeList.Item(i).SelectSingleNode("BCOPTQTY").InnerText != "0")
                        {
                            DataRow dr = OIReports2.NewRow();
                            dr["button"] = "Y";
                            dr["ordno"] = "";
                            dr["trddt"] = "";
                            dr["ps"] = "B";
                            dr["qty"] = nodeList.Item(i).SelectSingleNode("BCOPTQTY").InnerText;
                            dr["comno"] = nodeList.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
                            dr["comym"] = nodeList.Item(i).SelectSingleNode("COMYM").InnerText.Trim();
                            dr["stkprice"] = nodeList.Item(i).SelectSingleNode("STKPRC").InnerText.Trim();
                            dr["cp"] = nodeList.Item(i).SelectSingleNode("CALLPUT").InnerText.Trim();
                            // The buy price arrives in up to three parts. When BCOPTPRC3 is 0 or
                            // 1, only BCOPTPRC1 is used, divided by the quantity. Otherwise the
                            // price is BCOPTPRC1 plus BCOPTPRC2 over BCOPTPRC3, with the division
                            // done first, then divided by the quantity: 12 + 1/4 = 12.25, and over
                            // a quantity of 5 that gives "2.4500". BCOPTPRC3 must parse as a
                            // 16-bit integer or the conversion throws.
                            if (Convert.ToInt16(nodeList.Item(i).SelectSingleNode("BCOPTPRC3").InnerText) <= 1 )
                                {
                                    dr["trdprc1"] = 
                                            Convert.ToDecimal(Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("BCOPTPRC1").InnerText) / 
                                            Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("BCOPTQTY").InnerText)).ToString("##0.0000");
                                }
                                else
                                {
                                    decimal trpde=Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("BCOPTPRC1").InnerText) + Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("BCOPTPRC2").InnerText) / Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("BCOPTPRC3").InnerText);
                                    dr["trdprc1"] = Convert.ToDecimal(trpde / Convert.ToDecimal(
                                        nodeList.Item(i).SelectSingleNode("BCOPTQTY").InnerText)).ToString("##0.0000");
                                }
                            dr["mktprc1"] = nodeList.Item(i).SelectSingleNode("MKTPRC").InnerText;
                            // G rows carry the buy-side profit/loss exactly as the service sends
                            // it.
                            dr["prtlos"] = nodeList.Item(i).SelectSingleNode("BPRTLOS").InnerText;
                            OIReports2.Rows.Add(dr);
                        }
                        if (nodeList.Item(i).SelectSingleNode("SCOPTQTY").InnerText!="0")
                                            {
                                                DataRow dr1 = OIReports2.NewRow();
                                                dr1["button"] = "Y";
                                                dr1["ordno"] = "";
                                                dr1["trddt"] = "";
                                                dr1["ps"] = "S";
                                                dr1["qty"] = nodeList.Item(i).SelectSingleNode("SCOPTQTY").InnerText;
                                                dr1["comno"] = nodeList.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
                                                dr1["comym"] = nodeList.Item(i).SelectSingleNode("COMYM").InnerText.Trim();
                                                dr1["stkprice"] = nodeList.Item(i).SelectSingleNode("STKPRC").InnerText.Trim();
                                                dr1["cp"] = nodeList.Item(i).SelectSingleNode("CALLPUT").InnerText.Trim();
                                                // The sell price uses the same three-part rule with
                                                // the SCOPTPRC fields and the sell quantity.
                                                if (Convert.ToInt16(nodeList.Item(i).SelectSingleNode("SCOPTPRC3").InnerText) <= 1 )
                                                {
                                                    dr1["trdprc1"] = 
                                                            Convert.ToDecimal(Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("SCOPTPRC1").InnerText) / 
                                                            Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("SCOPTQTY").InnerText)).ToString("##0.0000");;
                                                }
                                                else
                                                {
                                                    decimal trpde=Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("SCOPTPRC1").InnerText) + Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("SCOPTPRC2").InnerText) / Convert.ToDecimal(nodeList.Item(i).SelectSingleNode("SCOPTPRC3").InnerText);
                                                    dr1["trdprc1"] = Convert.ToDecimal(trpde / Convert.ToDecimal(
                                        nodeList.Item(i).SelectSingleNode("SCOPTQTY").InnerText)).ToString("##0.0000");
                                                }
                                                dr1["mktprc1"] = nodeList.Item(i).SelectSingleNode("MKTPRC").InnerText;
                                                // The sell-side profit/loss comes from its own
                                                // field, SPRTLOS.
                                                dr1["prtlos"] = nodeList.Item(i).SelectSingleNode("SPRTLOS").InnerText;
                                                OIReports2.Rows.Add(dr1);
                                            }
                    }

                    // The table holds only this query's rows because SetDataToGrid2 cleared it
                    // before the request.
                    DataRow[] dataRow = OIReports2.Select();

                    grid2.Redim(dataRow.Length + 1, 12);
                    int irow = 1;
                    foreach (DataRow drw in dataRow)
                    {

                        l_TitleModel = new SourceGrid2.VisualModels.Common(false);
                        l_TitleModel.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
                        // G rows use an 8-point font, one point smaller than F rows.
                        l_TitleModel.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Bold);


                        if (drw["ps"].ToString().Trim() == "B")
                        {
                            l_TitleModel.ForeColor = Colors.OrderBuyClickForeColor;
                        }
                        else
                        {
                            l_TitleModel.ForeColor = Colors.OrderSellClickForeColor;
                        }
                        // Every G row gets a close button, wired to CellButton_Click2 rather than
                        // the F handler, because G rows never carry a 組合單 marker.
                        grid2[irow, 0] = new SourceGrid2.Cells.Real.Button("平倉", new PositionEventHandler(CellButton_Click2));
                        grid2[irow,1] = new SourceGrid2.Cells.Real.Cell(drw["ordno"],null, l_TitleModel );
                        grid2[irow,2] = new SourceGrid2.Cells.Real.Cell(drw["trddt"], null, l_TitleModel);
                        grid2[irow,3] = new SourceGrid2.Cells.Real.Cell(drw["ps"], null, l_TitleModel);
                        grid2[irow,4] = new SourceGrid2.Cells.Real.Cell(drw["qty"], null, l_TitleModel);
                        grid2[irow, 5] = new SourceGrid2.Cells.Real.Cell(drw["comno"], null, l_TitleModel);
                        grid2[irow, 6] = new SourceGrid2.Cells.Real.Cell(drw["comym"], null, l_TitleModel);
                        grid2[irow, 7] = new SourceGrid2.Cells.Real.Cell(drw["stkprice"], null, l_TitleModel);
                        grid2[irow, 8] = new SourceGrid2.Cells.Real.Cell(drw["cp"], null, l_TitleModel);
                        grid2[irow, 9] = new SourceGrid2.Cells.Real.Cell(drw["trdprc1"], null, l_TitleModel);
                        grid2[irow, 10] = new SourceGrid2.Cells.Real.Cell(drw["mktprc1"], null, l_TitleModel);
                        grid2[irow, 11] = new SourceGrid2.Cells.Real.Cell(drw["prtlos"], null, l_TitleModel);

                        grid2[irow, 1].VisualModel = l_TitleModel;
                        grid2[irow, 2].VisualModel = l_TitleModel;
                        grid2[irow, 3].VisualModel = l_TitleModel;
                        grid2[irow, 4].VisualModel = l_TitleModel;
                        grid2[irow, 5].VisualModel = l_TitleModel;
                        grid2[irow, 6].VisualModel = l_TitleModel;
                        grid2[irow, 7].VisualModel = l_TitleModel;
                        grid2[irow, 8].VisualModel = l_TitleModel;
                        grid2[irow, 9].VisualModel = l_TitleModel;
                        grid2[irow, 10].VisualModel = l_TitleModel;
                        grid2[irow, 11].VisualModel = l_TitleModel;

                        grid2.Rows[irow].Height = 25;

                        irow = irow + 1;

                    }
                }
            }

        }


        /// <summary>
        /// Starts one asynchronous grid2 query. If a query is already in flight (flag "1"), it
        /// returns at once; otherwise it sets the flag, empties OIReports2 and cuts grid2 back to
        /// its header row before the reply arrives. The URL is msendURL plus a path chosen by the
        /// enabled and checked radio button. radioButton7 is tested first, so if both were on, only
        /// its request goes out. Each branch keeps its request in its own field because the
        /// callback reads it back to call EndGetResponse.
        /// </summary>
        private void SetDataToGrid2()
        {
            if (SetDataToGrid2_DO_Flaq == "1")
            {
                return;
            }

            SetDataToGrid2_DO_Flaq = "1";

            // Clearing now keeps rows from an earlier reply out of the next redraw, since
            // UpdateControl3 only appends.
            OIReports2.Clear();
            grid2.Redim(1, 12);
            // InvalidateCells makes the emptied grid repaint at once, while the reply is still
            // pending.
            grid2.InvalidateCells();

            string strSendUrl = msendURL;


            if (radioButton7.Enabled == true && radioButton7.Checked == true)
            {
                strSendUrl = strSendUrl + "/FutureGLWeb/foi068.aspx?UK=" + mUK;

                request3 = (HttpWebRequest)System.Net.WebRequest.Create(strSendUrl);
                // The state argument is null, so the callback finds the request through request3.
                request3.BeginGetResponse(new AsyncCallback(SetDataToGrid2_myCallback), null);
                return;
            }

            if (radioButton6.Enabled == true && radioButton6.Checked == true)
            {
                // The two listed company codes call foi068 with spread=diff, and UpdateControl3
                // reads SPREAD only for these same codes. Other companies call the foi068_tandem
                // page.
                if (mCompany=="F021009" || mCompany=="F021XXX")
                {
                    strSendUrl = strSendUrl + "/EvnevelTW/foi068.aspx?UK=" + mUK + "&spread=diff";
                }
                else
                {
                  strSendUrl = strSendUrl + "/EvnevelTW/foi068_tandem.aspx?UK=" + mUK;
                }

                request4 = (HttpWebRequest)System.Net.WebRequest.Create(strSendUrl);
                // The reply goes to SetDataToGrid2_myCallback2, which builds the rows in "F" mode.
                request4.BeginGetResponse(new AsyncCallback(SetDataToGrid2_myCallback2), null);
                return;
            }

            // No market applies, so no callback will reset the flag.
            SetDataToGrid2_DO_Flaq = "0";
        }

        /// <summary>
        /// Callback for the grid1 request held in request5. It parses the reply, takes every fowopt
        /// element, passes them to UpdateControl in "G" mode and then clears SetDataToGrid_DO_Flaq.
        /// </summary>
        private void SetDataToGrid_myCallback(IAsyncResult ar)
        {
            try
            {
                //參數設定
                using (HttpWebResponse response = (HttpWebResponse)request5.EndGetResponse(ar))
                using (StreamReader sr = new System.IO.StreamReader(response.GetResponseStream()))
                {

                XmlTextReader reader = new XmlTextReader(sr);
                reader.XmlResolver = null;
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(reader);
                response.Close();

                XmlNode root; //xml的根本身 
                //建立root 
                root = xmldoc.DocumentElement;

                XmlNodeList nodeList;
                // Matches fowopt elements at any depth. An empty match still reaches UpdateControl
                // as an empty list.
                nodeList = root.SelectNodes("//fowopt");

                UpdateControl(this.grid1, nodeList, "G");

                // The flag is cleared only after UpdateControl returns, whether the reply held
                // records or not.
                SetDataToGrid_DO_Flaq = "0";
                }
            }
            catch (Exception objException)
            {
                // Clearing comes before any message, so an open box does not keep the next grid1
                // query locked out.
                SetDataToGrid_DO_Flaq = "0";

                // A query that returns after the box was closed (or before it was shown) has no grid to fill.
                if (this.IsHandleCreated)
                    MessageBox.Show("平倉查詢失敗！"+ objException.Message, "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }


        }

        /// <summary>
        /// Same as SetDataToGrid_myCallback, but it ends request6, selects fbtopd elements and
        /// fills grid1 in "F" mode.
        /// </summary>
        private void SetDataToGrid_myCallback2(IAsyncResult ar)
        {
            try
            {
                //參數設定
                using (HttpWebResponse response = (HttpWebResponse)request6.EndGetResponse(ar))
                using (StreamReader sr = new System.IO.StreamReader(response.GetResponseStream()))
                {

                XmlTextReader reader = new XmlTextReader(sr);
                reader.XmlResolver = null;
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(reader);
                response.Close();

                XmlNode root;
                root = xmldoc.DocumentElement;

                XmlNodeList nodeList;
                // This reply's records are named fbtopd, unlike the fowopt records read for the G
                // request.
                nodeList = root.SelectNodes("//fbtopd");

                UpdateControl(this.grid1, nodeList, "F");

                SetDataToGrid_DO_Flaq = "0";
                }
            }
            catch (Exception ee)
            {
                // The flag is reset on failure as well, so a failed reply does not leave grid1
                // queries blocked.
                SetDataToGrid_DO_Flaq = "0";
                // A query that returns after the box was closed (or before it was shown) has no grid to fill.
                if (this.IsHandleCreated)
                    MessageBox.Show("平倉查詢失敗！"+ee.Message, "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
