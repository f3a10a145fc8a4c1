/*
 * Fetches open positions from an XML web feed into the OIReports table and redraws grid1 with one
 * row per position, then turns a click on a row's first-column button into a prefilled closing
 * order on one of the order tabs. SetDataToGrid picks the feed by whether radioButton5 or
 * radioButton4 is enabled and checked, building the URL from msendURL, a path and mUK. OIReports
 * is shared state: the click handlers look rows up in it by values read from grid1 or grid2, so a
 * refresh must have filled it first. Buttons built for the radioButton5 feed call
 * CellButton_Click2, and those for the radioButton4 feed call CellButton_Click, which can also
 * pair a second row into a two-leg order.
 */
using System;
using System.Drawing ;
using System.Windows.Forms ;
using Jalnotec.Order;
using Jalnotec.Messages;
using C1.Win.C1FlexGrid;
using System.IO;
using System.Data;
using Microsoft.VisualBasic;
using Jalnotec.Client ;
using Jalnotec.Order;
using SourceGrid2;
using System.Data.SqlClient;
using System.Data.OleDb;


using System.Xml;

namespace Jalnotec.Order
{
    public partial class SimpleOrder : System.Windows.Forms.UserControl 
    {
        /// <summary>
        /// Rebuilds OIReports and grid1 from one feed. The XML load and every child lookup sit
        /// outside any try, so a network, parse or missing-element error is not caught here and
        /// reaches the calling click or CheckedChanged handler with the table already cleared.
        /// </summary>
        private void SetDataToGrid()
        {
            // The table is emptied before reading, so rows from an earlier fetch or from the other
            // feed never mix with the new ones; the unfiltered Select in the radioButton4 branch
            // depends on this.
            OIReports.Clear();
            // One header row and 12 columns: column 0 holds the action button and columns 1 to 11
            // hold the fields copied from each row. If the feed returns no nodes, the grid stays
            // at this header-only size.
            grid1.Redim(1, 12);
            grid1.InvalidateCells();
            // url starts as msendURL, and each branch appends its own feed path and the mUK query
            // value to it.
            string url = msendURL;
            if (radioButton5.Enabled && radioButton5.Checked)
            {
                url = msendURL;
                url = url + "/FutureGLWeb/fowopt.aspx?UK=" + mUK;
           
                XmlNode root;
                XmlNodeList nodes;

                XmlDocument doc = new XmlDocument();
                // With DtdProcessing.Prohibit, the reader throws an XmlException if the response
                // contains a DTD instead of processing it.
                using (XmlReader reader = XmlReader.Create(url, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                {
                    doc.Load(reader);
                }
                root = doc.DocumentElement;
                // "//fowopt" matches fowopt elements at any depth. Each one must contain every
                // child read below, because SelectSingleNode returns null for a missing child and
                // the following .InnerText then throws.
                nodes = root.SelectNodes("//fowopt");

                if (nodes.Count > 0)
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        DataRow dr = OIReports.NewRow();
                        // Each row fetched here gets "Y" in the button column.
                        dr["button"] = "Y";
                        dr["ordno"] = nodes.Item(i).SelectSingleNode("ordno").InnerText;
                        dr["trddt"] = nodes.Item(i).SelectSingleNode("trddt").InnerText;
                        // ps, comno, comym and cp are trimmed because later code compares them
                        // with literals such as "B", "S", "C", "P" and "N" and places them in
                        // Select filters; padding would make those matches fail.
                        dr["ps"] = nodes.Item(i).SelectSingleNode("ps").InnerText.Trim();
                        dr["qty"] = nodes.Item(i).SelectSingleNode("qty").InnerText;
                        dr["comno"] = nodes.Item(i).SelectSingleNode("comno").InnerText.Trim();
                        dr["comym"] = nodes.Item(i).SelectSingleNode("comym").InnerText.Trim();
                        dr["stkprice"] = nodes.Item(i).SelectSingleNode("stkprice").InnerText;
                        dr["cp"] = nodes.Item(i).SelectSingleNode("cp").InnerText.Trim();
                        // This feed names its price elements trdpre1 and mktpre1. They are stored
                        // under the columns trdprc1 and mktprc1 so both feeds share one table
                        // schema.
                        dr["trdprc1"] = nodes.Item(i).SelectSingleNode("trdpre1").InnerText;
                        dr["mktprc1"] = nodes.Item(i).SelectSingleNode("mktpre1").InnerText;
                        dr["prtlos"] = nodes.Item(i).SelectSingleNode("prtlos").InnerText;

                        OIReports.Rows.Add(dr);
                    }

                    // Rows whose ordno is empty are left out. The remaining rows keep the order in
                    // which they were added, which is the feed's order.
                    DataRow[] drs = OIReports.Select("ordno <> ''");
                    // The grid gets one row per selected position plus the header. For example,
                    // three matching rows give Redim(4, 12), and K fills rows 1 to 3.
                    grid1.Redim(drs.Length + 1, 12);
                    int K = 1;
                    foreach (DataRow tempRow in drs)
                    {
                        // Each row gets its own visual model because the fore color set below
                        // belongs to the model object, and all eleven data cells of the row share
                        // it. Reusing one instance would recolor earlier rows too.
                        l_TitleModel = new SourceGrid2.VisualModels.Common(false);
                        l_TitleModel.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
                        // Only a ps of exactly "B" gets the buy color; "S" and any other value get
                        // the sell color.
                        if (tempRow["ps"].ToString().Trim() == "B")//顏色
                        {
                            l_TitleModel.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                        }
                        else
                        {
                            l_TitleModel.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                        }

                        // The button's handler receives the clicked position and reads the order
                        // number back from column 1 of this row, so column 1 must keep holding
                        // ordno.
                        grid1[K, 0] = new SourceGrid2.Cells.Real.Button("平倉", new SourceGrid2.PositionEventHandler(this.CellButton_Click2));
                        grid1[K, 1] = new SourceGrid2.Cells.Real.Cell(tempRow["ordno"], null, this.l_TitleModel);
                        grid1[K, 2] = new SourceGrid2.Cells.Real.Cell(tempRow["trddt"], null, this.l_TitleModel);
                        grid1[K, 3] = new SourceGrid2.Cells.Real.Cell(tempRow["ps"], null, this.l_TitleModel);
                        grid1[K, 4] = new SourceGrid2.Cells.Real.Cell(tempRow["qty"], null, this.l_TitleModel);
                        grid1[K, 5] = new SourceGrid2.Cells.Real.Cell(tempRow["comno"], null, this.l_TitleModel);
                        grid1[K, 6] = new SourceGrid2.Cells.Real.Cell(tempRow["comym"], null, this.l_TitleModel);
                        grid1[K, 7] = new SourceGrid2.Cells.Real.Cell(tempRow["stkprice"], null, this.l_TitleModel);
                        grid1[K, 8] = new SourceGrid2.Cells.Real.Cell(tempRow["cp"], null, this.l_TitleModel);
                        grid1[K, 9] = new SourceGrid2.Cells.Real.Cell(tempRow["trdprc1"], null, this.l_TitleModel);
                        grid1[K, 10] = new SourceGrid2.Cells.Real.Cell(tempRow["mktprc1"], null, this.l_TitleModel);
                        grid1[K, 11] = new SourceGrid2.Cells.Real.Cell(tempRow["prtlos"], null, this.l_TitleModel);

                        grid1[K, 1].VisualModel = l_TitleModel;
                        grid1[K, 2].VisualModel = l_TitleModel;
                        grid1[K, 3].VisualModel = l_TitleModel;
                        grid1[K, 4].VisualModel = l_TitleModel;
                        grid1[K, 5].VisualModel = l_TitleModel;
                        grid1[K, 6].VisualModel = l_TitleModel;
                        grid1[K, 7].VisualModel = l_TitleModel;
                        grid1[K, 8].VisualModel = l_TitleModel;
                        grid1[K, 9].VisualModel = l_TitleModel;
                        grid1[K, 10].VisualModel = l_TitleModel;
                        grid1[K, 11].VisualModel = l_TitleModel;

                        // Rows get a fixed height of 25 regardless of content.
                        grid1.Rows[K].Height = 25;

                        K++;
                    }                    
                }
            } 

            if (radioButton4.Enabled && radioButton4.Checked)
            {
                XmlNodeList nodes;
                // These two mCompany codes choose a different feed path. They also turn on the
                // combination handling below and in CellButton_Click, which reads the seventh
                // character of ordno and pairs legs.
                if (mCompany == "F021009" || mCompany == "F021XXX")
                {
                    url = url + "/EvnevelTW/fbtopd.aspx?UK=" + mUK;

                    XmlDocument doc = new XmlDocument();
                    using (XmlReader reader = XmlReader.Create(url, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                    {
                        doc.Load(reader);
                    }
                    XmlNode root = doc.DocumentElement;
                    // Both feeds return fbtopd elements, so the code after this if/else treats
                    // them the same way.
                    nodes = root.SelectNodes("//fbtopd");
                }
                else
                {
                    url = url + "/FutureGLWeb/fbtopd_tandem.aspx?UK=" + mUK;

                    XmlDocument doc = new XmlDocument();
                    using (XmlReader reader = XmlReader.Create(url, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                    {
                        doc.Load(reader);
                    }
                    XmlNode root = doc.DocumentElement;
                    nodes = root.SelectNodes("//fbtopd");
                }

                if (nodes.Count > 0)
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        DataRow dr = OIReports.NewRow();
                        dr["button"] = "Y";
                        dr["ordno"] = nodes.Item(i).SelectSingleNode("ordno").InnerText;
                        dr["trddt"] = nodes.Item(i).SelectSingleNode("trddt").InnerText;
                        dr["ps"] = nodes.Item(i).SelectSingleNode("ps").InnerText.Trim();
                        dr["qty"] = nodes.Item(i).SelectSingleNode("qty").InnerText;
                        dr["comno"] = nodes.Item(i).SelectSingleNode("comno").InnerText.Trim();
                        dr["comym"] = nodes.Item(i).SelectSingleNode("comym").InnerText.Trim();
                        // This feed names its children stkprc, callput and trdprc1. They are
                        // mapped onto the same columns as the fowopt feed, so the grid and the
                        // click handlers read one schema.
                        dr["stkprice"] = nodes.Item(i).SelectSingleNode("stkprc").InnerText;
                        dr["cp"] = nodes.Item(i).SelectSingleNode("callput").InnerText.Trim();
                        dr["trdprc1"] = nodes.Item(i).SelectSingleNode("trdprc1").InnerText;
                        dr["mktprc1"] = nodes.Item(i).SelectSingleNode("mktpre1").InnerText;
                        dr["prtlos"] = nodes.Item(i).SelectSingleNode("prtlos").InnerText;
                        
                        
                        OIReports.Rows.Add(dr);
                    }

                    // All rows are taken, sorted by ordno as text in descending order. With the
                    // same six-character prefix, an order number with "2" at index 6 lists above
                    // one with "1" there.
                    DataRow[] drs = OIReports.Select("", "ordno desc");
                    grid1.Redim(drs.Length + 1, 12);
                    int K = 1;
                    foreach (DataRow tempRow in drs)
                    {
                        l_TitleModel = new SourceGrid2.VisualModels.Common(false);
                        l_TitleModel.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
                        if (tempRow["ps"].ToString().Trim() == "B")//顏色
                        {
                            l_TitleModel.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                        }
                        else
                        {
                            l_TitleModel.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                        }


                        if (mCompany == "F021009" || mCompany == "F021XXX")
                        {
                            // Substring(6, 1) is the seventh character, so ordno must be at least
                            // seven characters long or this throws. For example, "ABCDEF1G" gets a
                            // button, while "ABCDEF2G" gets the plain text cell "組合單", which has
                            // no click handler.
                            if (tempRow["ordno"].ToString().Substring(6, 1) == "1")
                            {
                                grid1[K, 0] = new SourceGrid2.Cells.Real.Button("平倉", new SourceGrid2.PositionEventHandler(this.CellButton_Click));
                            }
                            else
                            {
                                grid1[K, 0] = new SourceGrid2.Cells.Real.Cell("組合單", null, this.l_TitleModel);
                            }
                        }
                        else
                        {
                            // For other company codes, every row gets a button, whatever its order
                            // number.
                            grid1[K, 0] = new SourceGrid2.Cells.Real.Button("平倉", new SourceGrid2.PositionEventHandler(this.CellButton_Click));
                        }
                        grid1[K, 1] = new SourceGrid2.Cells.Real.Cell(tempRow["ordno"], null, this.l_TitleModel);
                        grid1[K, 2] = new SourceGrid2.Cells.Real.Cell(tempRow["trddt"], null, this.l_TitleModel);
                        grid1[K, 3] = new SourceGrid2.Cells.Real.Cell(tempRow["ps"], null, this.l_TitleModel);
                        grid1[K, 4] = new SourceGrid2.Cells.Real.Cell(tempRow["qty"], null, this.l_TitleModel);
                        grid1[K, 5] = new SourceGrid2.Cells.Real.Cell(tempRow["comno"], null, this.l_TitleModel);
                        grid1[K, 6] = new SourceGrid2.Cells.Real.Cell(tempRow["comym"], null, this.l_TitleModel);
                        grid1[K, 7] = new SourceGrid2.Cells.Real.Cell(tempRow["stkprice"], null, this.l_TitleModel);
                        grid1[K, 8] = new SourceGrid2.Cells.Real.Cell(tempRow["cp"], null, this.l_TitleModel);
                        grid1[K, 9] = new SourceGrid2.Cells.Real.Cell(tempRow["trdprc1"], null, this.l_TitleModel);
                        grid1[K, 10] = new SourceGrid2.Cells.Real.Cell(tempRow["mktprc1"], null, this.l_TitleModel);
                        grid1[K, 11] = new SourceGrid2.Cells.Real.Cell(tempRow["prtlos"], null, this.l_TitleModel);

                        grid1[K, 1].VisualModel = l_TitleModel;
                        grid1[K, 2].VisualModel = l_TitleModel;
                        grid1[K, 3].VisualModel = l_TitleModel;
                        grid1[K, 4].VisualModel = l_TitleModel;
                        grid1[K, 5].VisualModel = l_TitleModel;
                        grid1[K, 6].VisualModel = l_TitleModel;
                        grid1[K, 7].VisualModel = l_TitleModel;
                        grid1[K, 8].VisualModel = l_TitleModel;
                        grid1[K, 9].VisualModel = l_TitleModel;
                        grid1[K, 10].VisualModel = l_TitleModel;
                        grid1[K, 11].VisualModel = l_TitleModel;

                        grid1.Rows[K].Height = 25;

                        K++;
                    }                    
                }                   
            }
        }

        /// <summary>
        /// Handles a click in the button column for the world-future rows. The position text is
        /// split on ';', with element 0 used as the row and element 1 as the column. Only column 0
        /// acts, and the matched row's side, quantity, product and month are copied onto the
        /// world-future tab.
        /// </summary>
        private void CellButton_Click2(object sender, SourceGrid2.PositionEventArgs e)
        {
            string temp = e.Position.ToString();
            string[] strTemp = temp.Split(';'); 
            if (strTemp[1] == "0")
            {
                DataRow[] drs = null;
                // The handler expects one of these two tabs to be selected; with any other tab,
                // drs stays null and drs[0] below throws. Under "未平倉" the row is matched by the
                // ordno in grid1 column 1. Under "彙倉" it is matched by ps, comno and comym from
                // grid2 columns 3, 5 and 6.
                if (tabOrder.SelectedTab.Text == "未平倉")
                {
                    drs = OIReports.Select("ordno = '" + grid1[System.Convert.ToInt16(strTemp[0]), 1].Value.ToString() + "'");
                }
                else if (tabOrder.SelectedTab.Text == "彙倉")
                {
                    drs = OIReports.Select("ps = '" + grid2[System.Convert.ToInt16(strTemp[0]), 3].Value.ToString() + 
                                                                "' and comno = '" + grid2[System.Convert.ToInt16(strTemp[0]), 5].Value.ToString() +
                                                                "' and comym = '" + grid2[System.Convert.ToInt16(strTemp[0]), 6].Value.ToString() +
                                                                "'");
                }

                // The tab is switched before the side buttons and fields are set, so the controls
                // being filled belong to the visible page.
                tabOrder.SelectedTab = tabPageWorldFuture;
                // Only the first matching row is used. If several positions match the "彙倉" filter,
                // only that row's quantity is copied. A ps of "B" runs fsButton12_Click and "S"
                // runs fsButton11_Click; any other value leaves the side unchanged.
                if (drs[0]["ps"].ToString() == "B")
                {
                    this.fsButton12_Click(sender, null);
                }
                else if (drs[0]["ps"].ToString() == "S")
                {
                    this.fsButton11_Click(sender, null);
                }
                this.textBoxWorldFutureQuantity.Text = drs[0]["qty"].ToString();
                this.comboBoxWorldFutureName.Text = drs[0]["comno"].ToString();
                this.comboBoxWorldFutureName.Focus();
                this.comboBoxWorldFutureMonth.Text = drs[0]["comym"].ToString();
                this.textBoxTaiwanFuturePrice.Text = "";
                this.textBoxTaiwanFuturePrice.Focus();
                this.textBoxTaiwanFuturePrice.Select();

                // Combo items are read as space-separated text, and the first token is compared
                // with comno. The loop does not stop at a match, so the last matching item wins.
                // If nothing matches, the Text set above stays.
                for (int i = 0; i <= this.comboBoxWorldFutureName.Items.Count - 1; i++)
                {
                    string[] strING;
                    string temp2;
                    temp2 = this.comboBoxWorldFutureName.Items[i].ToString();
                    strING = temp2.Split(' ');
                    if (strING[0] == drs[0]["comno"].ToString())
                    {
                        this.comboBoxWorldFutureName.SelectedIndex = i;
                    }
                }
            }
        }

        /// <summary>
        /// Handles a click in the button column for the Taiwan futures and options rows. drs is the
        /// clicked position and drs2 its possible second leg. An empty drs2 leads to a single-leg
        /// order; a non-empty one fills both legs and turns on the two-leg checkbox.
        /// </summary>
        private void CellButton_Click(object sender, SourceGrid2.PositionEventArgs e)
        {
            string temp = e.Position.ToString();
            string[] strTemp = temp.Split(';');
            if (strTemp[1] == "0")
            {
                DataRow[] drs = null;
                DataRow[] drs2 = null;
                // As in CellButton_Click2, any tab other than these two leaves drs null, and
                // drs[0] below throws.
                if (tabOrder.SelectedTab.Text == "未平倉")
                {
                    drs = OIReports.Select("ordno = '" + grid1[System.Convert.ToInt16(strTemp[0]), 1].Value.ToString() + "'");
                    if (mCompany == "F021009" || mCompany == "F021XXX")
                    {
                        // The partner order number is the clicked one with index 6 replaced by
                        // "2". For example, "ABCDEF1G" becomes "ABCDEF" + "2" + "G" = "ABCDEF2G".
                        // This needs at least eight characters. For these companies, grid1 shows a
                        // button only where index 6 is "1".
                        drs2 = OIReports.Select("ordno = '" + grid1[System.Convert.ToInt16(strTemp[0]), 1].Value.ToString().Substring(0, 6) + "2" + grid1[System.Convert.ToInt16(strTemp[0]), 1].Value.ToString().Substring(7, 1) + "'");
                    }
                    else
                    {
                        // Selecting ordno 'N' gives the "no partner" result: the array is empty
                        // unless some row's ordno is literally N, and the Length check below then
                        // takes the single-leg path.
                        drs2 = OIReports.Select("ordno = 'N'");
                    }
                }
                else if (tabOrder.SelectedTab.Text == "彙倉")
                {
                    // The clicked "彙倉" row is matched on five fields, including cp from column 8
                    // and stkprice from column 7. All five are compared as text in the filter.
                    drs = OIReports.Select("ps = '" + grid2[System.Convert.ToInt16(strTemp[0]), 3].Value.ToString() +
                                                        "' and comno = '" + grid2[System.Convert.ToInt16(strTemp[0]), 5].Value.ToString() +
                                                        "' and comym = '" + grid2[System.Convert.ToInt16(strTemp[0]), 6].Value.ToString() +
                                                        "' and cp = '" + grid2[System.Convert.ToInt16(strTemp[0]), 8].Value.ToString() +
                                                        "' and stkprice = '" + grid2[System.Convert.ToInt16(strTemp[0]), 7].Value.ToString() + "'");
                    if (mCompany == "F021009" || mCompany == "F021XXX")
                    {
                        try
                        {
                            // The candidate partner is the grid2 row directly below the clicked
                            // one. If that row is past the end or the Select finds nothing, the
                            // grid access or drs2[0] throws and the catch falls back to no
                            // partner.
                            drs2 = OIReports.Select("ps = '" + grid2[System.Convert.ToInt16(strTemp[0]) + 1, 3].Value.ToString() +
                                                        "' and comno = '" + grid2[System.Convert.ToInt16(strTemp[0]) + 1, 5].Value.ToString() +
                                                        "' and comym = '" + grid2[System.Convert.ToInt16(strTemp[0]) + 1, 6].Value.ToString() +
                                                        "' and cp = '" + grid2[System.Convert.ToInt16(strTemp[0]) + 1, 8].Value.ToString() +
                                                        "' and stkprice = '" + grid2[System.Convert.ToInt16(strTemp[0]) + 1, 7].Value.ToString() + "'");
                            // The row below is kept as a second leg only when its button column
                            // holds "組合單"; otherwise it is replaced by the no-partner result.
                            if (drs2[0]["button"].ToString() != "組合單")
                            {
                                drs2 = OIReports.Select("ordno = 'N'");
                            }
                        }
                        catch (Exception)
                        {
                            drs2 = OIReports.Select("ordno = 'N'");
                        }
                    }
                    else
                    {
                        drs2 = OIReports.Select("ordno = 'N'");
                    }
                }

                // A cp of "N" sends the order to the Taiwan future tab; any other cp value sends
                // it to the option tab.
                if (drs[0]["cp"].ToString() == "N")
                {
                    // Single-leg future: checkBox2 is cleared. A ps of "B" runs fsButton2_Click
                    // and "S" runs fsButton1_Click.
                    if (drs2.Length <= 0)
                    {
                        tabOrder.SelectedTab = tabPageTaiwanFuture;
                        this.checkBox2.Checked = false;
                        if (drs[0]["ps"].ToString() == "B")
                        {
                            this.fsButton2_Click(sender, null);
                        }
                        else if (drs[0]["ps"].ToString() == "S")
                        {
                            this.fsButton1_Click(sender, null);
                        }
                        this.textBoxTaiwanFutureQuantity.Text = drs[0]["qty"].ToString();
                        this.comboBoxTaiwanFutureName.Text = drs[0]["comno"].ToString();
                        this.comboBoxTaiwanFutureMonth.Text = drs[0]["comym"].ToString();
                        this.textBoxTaiwanFuturePrice.Text = "";
                        this.textBoxTaiwanFuturePrice.Focus();
                        this.textBoxTaiwanFuturePrice.Select();
                    }
                    else 
                    {
                        // Two-leg future: a side button is pressed only when the legs are on
                        // opposite sides, B/S running fsButton1_Click and S/B running
                        // fsButton2_Click. If both legs share a side, neither runs and the side
                        // stays as it was. The second leg's month goes into
                        // comboBoxTaiwanFutureMonth2.
                        if (drs[0]["ps"].ToString() == "B" && drs2[0]["ps"].ToString() == "S")
                        {
                            this.fsButton1_Click(sender, null);
                        }
                        else if (drs[0]["ps"].ToString() == "S" && drs2[0]["ps"].ToString() == "B")
                        {
                            this.fsButton2_Click(sender, null);
                        }
                        tabOrder.SelectedTab = tabPageTaiwanFuture;
                        this.checkBox2.Checked = true;
                        this.textBoxTaiwanFutureQuantity.Text = drs[0]["qty"].ToString();
                        this.comboBoxTaiwanFutureName.Text = drs[0]["comno"].ToString();
                        this.comboBoxTaiwanFutureMonth.Text = drs[0]["comym"].ToString();
                        this.comboBoxTaiwanFutureMonth2.Text = drs2[0]["comym"].ToString();
                        this.textBoxTaiwanFuturePrice.Text = "";
                        this.textBoxTaiwanFuturePrice.Focus();
                        this.textBoxTaiwanFuturePrice.Select();
                    }
                }
                else
                {
                    if (drs2.Length <= 0)
                    {
                        // Single-leg option: checkBoxOptionMin is cleared. A ps of "B" runs
                        // fsButton7_Click and "S" runs fsButton6_Click. A cp of "C" or "P" checks
                        // OptCall or OptPut, and any other cp leaves both as they were.
                        tabOrder.SelectedTab = tabPageTaiwanOption;
                        this.checkBoxOptionMin.Checked = false;
                        if (drs[0]["ps"].ToString() == "B")
                        {
                            this.fsButton7_Click(sender, null);
                        }
                        else if (drs[0]["ps"].ToString() == "S")
                        {
                            this.fsButton6_Click(sender, null);
                        }
                        this.textBoxOptionQuantity.Text = drs[0]["qty"].ToString();
                        this.comboBoxOptionName.Text = drs[0]["comno"].ToString();
                        this.comboBoxOptionName.Focus();
                        this.txtBoxOptionMonth1.Text = drs[0]["comym"].ToString();
                        this.txtBoxOptionMonth1.Focus();
                        this.comboBoxStrikePrice1.Text = drs[0]["stkprice"].ToString();
                        if (drs[0]["cp"].ToString() == "C")
                        {
                            this.OptCall.Checked = true;
                        }
                        else if (drs[0]["cp"].ToString() == "P")
                        {
                            this.OptPut.Checked = true;
                        }
                        this.textBoxOptionPrice.Text = "";
                        this.textBoxOptionPrice.Focus();
                        this.textBoxOptionPrice.Select();
                    }
                    else
                    {
                        // Two-leg option: checkBoxOptionMin is set and the spread type is set to
                        // the literal "未定義". Each leg's radio is set to the opposite of its ps:
                        // "B" checks the sell radio and "S" checks the buy radio. Month, strike
                        // and call/put come from drs for leg 1 and from drs2 for leg 2.
                        tabOrder.SelectedTab = tabPageTaiwanOption;
                        this.checkBoxOptionMin.Checked = true;
                        this.comboBoxSpreadType.Text = "未定義";
                        if (drs[0]["ps"].ToString() == "B")
                        {
                            this.radioButtonSellOpt.Checked = true;
                        }
                        else if (drs[0]["ps"].ToString() == "S")
                        {
                            this.radioButtonBuyOpt.Checked = true;
                        }
                        if (drs2[0]["ps"].ToString() == "B")
                        {
                            this.radioButtonSellOpt2.Checked = true;
                        }
                        else if (drs2[0]["ps"].ToString() == "S")
                        {
                            this.radioButtonBuyOpt2.Checked = true;
                        }
                        this.textBoxOptionQuantity.Text = drs[0]["qty"].ToString();
                        this.comboBoxOptionName.Text = drs[0]["comno"].ToString();
                        this.comboBoxOptionName.Focus();
                        this.txtBoxOptionMonth1.Text = drs[0]["comym"].ToString();
                        this.txtBoxOptionMonth2.Text = drs2[0]["comym"].ToString();
                        this.comboBoxStrikePrice1.Text = drs[0]["stkprice"].ToString();
                        this.comboBoxStrikePrice2.Text = drs2[0]["stkprice"].ToString();
                        if (drs[0]["cp"].ToString() == "C")
                        {
                            this.OptCall.Checked = true;
                        }
                        else if (drs[0]["cp"].ToString() == "P")
                        {
                            this.OptPut.Checked = true;
                        }
                        if (drs2[0]["cp"].ToString() == "C")
                        {
                            this.OptCall2.Checked = true;
                        }
                        else if (drs2[0]["cp"].ToString() == "P")
                        {
                            this.OptPut2.Checked = true;
                        }
                        this.textBoxOptionPrice.Text = "";
                        this.textBoxOptionPrice.Focus();
                        this.textBoxOptionPrice.Select();
                    }

                   
                }
            }
        }

        /// <summary>
        /// Reloads grid1 from whichever feed the checked radio button selects.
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
        /// CheckedChanged fires both when the button is checked and when it is cleared. The guard
        /// fetches only on the checked change, so clearing the button causes no reload.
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
        /// The key message first goes to base.ProcessKeyEventArgs; if that reports it handled, true
        /// is returned and the message is treated as processed. While ProcessKeyEventArgsTemp is
        /// true, every other key message is also reported as processed, so the base preview never
        /// sees it. Otherwise, the default preview handling runs.
        /// </summary>
        protected override bool ProcessKeyPreview(ref System.Windows.Forms.Message m)
        {
            if (base.ProcessKeyEventArgs(ref m))
                return true;

            if (ProcessKeyEventArgsTemp == true)
            {
                return true;
            }
            
            return base.ProcessKeyPreview(ref m);
        }
    }
}
