/*
 * Implements the market-order and layout side of the Flash5 control. It sizes grid columns to
 * their text and forwards mouse-downs from many child controls to GridMouseDown. It also turns
 * hotkey names into Keys values and builds market buy and sell orders. MktBuy and MktSell read the
 * selected commodity and quantity, check the trading window with checkTime, and may show the
 * sordFrm confirmation and cancel existing orders. They then pass the order to OrderSend, which
 * picks a special-order type and calls flashOrderCallback. The order paths share state in Board,
 * condition, order_hold, OrderHold_flag and CanlBef_flag.
 */
namespace DALREBEX.FUNCTION
{
    using C1.Win.C1FlexGrid;
    using DALREBEX.GALDELOR;
    using GlobalVInfo = DALREBEX.GALDELOR.GlobalVInfo;
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Jalnotec.Common;
    using Jalnotec.Order;
    using Jalnotec.Stocks;

    public partial class Flash5 : UserControl
    {
        /// <summary>
        /// Sets each column of sheet to the width of its widest cell text, measured with the setup
        /// dialog's fd1 font. Row heights are set on _flex rather than on sheet, and _flexSizeChk
        /// runs once every column is done. Any exception is logged and ends the pass, so columns
        /// already sized keep their new widths.
        /// </summary>
        private void AutoSizeColumns(C1.Win.C1FlexGrid.C1FlexGrid sheet)
        {
            try
            {
                // With no row collection there is nothing to measure, so the grid is left
                // untouched.
                if (sheet.Rows == null)
                {
                    return;
                }
                if (sheet.Rows.Count.ToString().IndexOf("例外") >= 0)
                {
                    return;
                }
                // A Graphics for the screen (window handle zero) is used only for MeasureString,
                // and the using block disposes it once every column has been measured.
                using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    Size sZ;
                    for (int i = 0; i < sheet.Cols.Count; i++)
                    {
                        // Both start at -1 as "nothing measured yet" markers, and they reset for
                        // each column. A column whose cells are all null keeps its current width,
                        // because the checks after the row loop require a value of 0 or more.
                        int num2 = -1;
                        int height = -1;
                        for (int j = 0; j < sheet.Rows.Count; j++)
                        {
                            if (sheet[j, i] != null)
                            {
                                // The cell is already known to be non-null, so its string form
                                // becomes the text to measure.
                                object obj2 = sheet[j, i].ToString();
                                if (obj2 != null)
                                {
                                    string str = obj2.ToString();
                                    // Appending "x" widens each measurement by one character of
                                    // the current font, which leaves a small margin so text does
                                    // not touch the cell border.
                                    sZ = Size.Ceiling(graphics.MeasureString(str + "x", sfrmSetup.fd1.Font));
                                    if (sZ.Width > num2)
                                    {
                                        // Each of the three branches stores the new maximum width.
                                        // Columns 6, 7, 8, 12, 13 and 14 pass through
                                        // Convert.ToInt16, which throws above 32767. The outer
                                        // catch then logs the error and skips the rest of the
                                        // columns.
                                        if ((i == 7) || (i == 8) || (i == 12) || (i == 13))
                                        {
                                            num2 = Convert.ToInt16(sZ.Width);
                                        }
                                        else if ((i == 6) || (i == 14))
                                        {
                                            num2 = Convert.ToInt16(sZ.Width);
                                        }
                                        else
                                        {
                                            num2 = sZ.Width;
                                        }
                                    }
                                    // Example: if a column's cells measure 18, 18 and 22 pixels
                                    // high, height ends at 22, and row 1 of _flex was last set to
                                    // 44 (twice the tallest text).
                                    if (sZ.Height > height)
                                    {
                                        height = sZ.Height;
                                        // Row 1 of _flex is set to double the tallest text seen so
                                        // far, so it can show two lines of text. This raises _flex
                                        // even when sheet is a different grid.
                                        _flex.Rows[1].Height = sZ.Height * 2;
                                    }
                                }
                            }
                        }
                        if (num2 >= 0)
                        {
                            sheet.Cols[i].Width = num2;
                        }
                        if (height >= 0)
                        {
                            // This runs once per column, so the default row size of _flex ends as
                            // the tallest text height of the last column that had any text.
                            _flex.Rows.DefaultSize = height;
                        }
                    }
                }
                // Called only after every column width has been set, so the size check sees the
                // final layout.
                _flexSizeChk();
            }
            catch (Exception exception)
            {
                EventLogs.WriteLine("[Flash5]AutoSizeColumns Exception : " + exception.Message.ToString());
            }
        }

        /// <summary>
        /// On a wheel event the grid takes focus, and the quantity controls textBox1 and
        /// numericUpDown1 are set back to white background and blue text.
        /// </summary>
        private void _flex_MouseWheel(object sender, MouseEventArgs e)
        {
            _flex.Focus();
            this.textBox1.BackColor = Color.White;
            this.textBox1.ForeColor = Color.Blue;
            this.numericUpDown1.BackColor = Color.White;
            this.numericUpDown1.ForeColor = Color.Blue;
        }

        /// <summary>
        /// Only moves focus to the grid; it leaves the input colours alone.
        /// </summary>
        private void _flex_OnMouseWheel(object sender, MouseEventArgs e)
        {
            this._flex.Focus();
        }

        /// <summary>
        /// Blanks grid cells in rows FixedRows through Rows, with Rows taken as an inclusive last
        /// index. When FixedCols equals Cols, only that one column is cleared. Otherwise exactly
        /// two columns are cleared, FixedCols and Cols, and not the columns between them. Example:
        /// (2, 3, 10, 5) clears columns 3 and 5 in rows 2 to 10.
        /// </summary>
        private void GridColClear(int FixedRows, int FixedCols, int Rows, int Cols)
        {
            if (FixedCols == Cols)
            {
                for (int i = FixedRows; i <= Rows; i++)
                {
                    this._flex[i, Cols] = "";
                }
            }
            else
            {
                for (int j = FixedRows; j <= Rows; j++)
                {
                    this._flex[j, FixedCols] = "";
                    this._flex[j, Cols] = "";
                }
            }
        }

        /// <summary>
        /// After the font dialog closes, colours are set again and columns resized, so the grid
        /// reflects whatever font is now in use.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            this.fontDialog.ShowDialog(this);
            this.FGColorSet();
            this.AutoSizeColumns(this._flex);
            // Builds a format with sDeator decimal places. For sDeator = 2, "{0:0." (5 chars) is
            // padded to 7 with zeros, giving "{0:0.00", then "}" makes "{0:0.00}". For sDeator = 0
            // the result is "{0:0.}".
            string fmt = "{0:0.".PadRight(((int)this.sDeator) + 5, '0') + "}";
            this.GridCenter(fmt);
        }

        private void button21_Click_1(object sender, EventArgs e)
        {
            // The panel is toggled only when e is a subtype of EventArgs whose ToString differs
            // from the base name, such as MouseEventArgs. A call that passes a plain EventArgs
            // does nothing.
            if (e.ToString() != "System.EventArgs")
            {
                if (!this.panel1.Visible)
                {
                    this.panel1.Visible = true;
                }
                else
                {
                    this.panel1.Visible = false;
                }
                // Focus goes back to the grid after either toggle, so grid key handling keeps
                // working.
                this._flex.Focus();
            }
        }

        private void button22_Click(object sender, EventArgs e)
        {
            // While StopAllInput_flag is set, the buy button only shows the input-locked warning
            // and sends nothing.
            if (this.StopAllInput_flag)
            {
                MessageBox.Show(this, "鍵盤及滑鼠已鎖定", "警告");
            }
            else
            {
                this.MktBuy();
            }
        }

        private void button23_Click(object sender, EventArgs e)
        {
            // Same lock check as the buy button, guarding MktSell.
            if (this.StopAllInput_flag)
            {
                MessageBox.Show(this, "鍵盤及滑鼠已鎖定", "警告");
            }
            else
            {
                this.MktSell();
            }
        }

        /// <summary>
        /// Returns whether the current local time falls inside the trading window for the trimmed
        /// code Comno. "TWN" allows 08:45:00 to 13:50:59 and "NKN" allows 07:45:00 to 14:30:59. Any
        /// other code returns true without checking the time. Example: for "TWN", 13:50:30 passes
        /// and 13:51:00 fails.
        /// </summary>
        private bool checkTime(string Comno)
        {
            string s = "08:45";
            string str2 = "13:50";
            if (Comno.Trim() == "TWN")
            {
                s = "08:45";
                str2 = "13:50";
            }
            else if (Comno.Trim() == "NKN")
            {
                s = "07:45";
                str2 = "14:30";
            }
            else
            {
                return true;
            }
            // Hours and minutes are cut from fixed "HH:mm" positions, 0-1 and 3-4, so the window
            // strings must keep that exact shape.
            DateTime time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(s.Substring(0, 2)), Convert.ToInt16(s.Substring(3, 2)), 0);
            // The end time uses second 59 (0x3b), so the whole closing minute is still inside the
            // window.
            DateTime time2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(str2.Substring(0, 2)), Convert.ToInt16(str2.Substring(3, 2)), 0x3b);
            return ((DateTime.Now.CompareTo(time) >= 0) && (DateTime.Now.CompareTo(time2) <= 0));
        }

        private void comboBox3_MouseDown(object sender, MouseEventArgs e)
        {
            // This and the other *_MouseDown handlers below forward to GridMouseDown, so a press
            // on any of these controls is handled the same way as a press on the grid.
            this.GridMouseDown(sender, e);
        }

        private void comboBox9_MouseDown(object sender, MouseEventArgs e)
        {
            this.GridMouseDown(sender, e);
        }

        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            this.GridMouseDown(sender, e);
        }

        private void label4_MouseDown(object sender, MouseEventArgs e)
        {
            this.GridMouseDown(sender, e);
        }

        private void label6_MouseDown(object sender, MouseEventArgs e)
        {
            this.GridMouseDown(sender, e);
        }

        private void label7_MouseDown(object sender, MouseEventArgs e)
        {
            this.GridMouseDown(sender, e);
        }

        /// <summary>
        /// Chooses the special-order type and its companion object, then calls flashOrderCallback
        /// once. OrderHold_flag takes priority and gives Stop with order_hold. Otherwise ProgType
        /// gives Triggered with condition, and neither flag gives Regular with null. The account
        /// argument passed on is comboBox9.Text.
        /// </summary>
        public void OrderSend(QuotationBoard qb, string bs, string qty, string opens, string neworder, string dayover, string actno, string company, string utprice, double conditionPrice, bool ProgType, bool OrderHold_flag)
        {
            if (ProgType)
            {
                // The condition price is stored only when ProgType is set, before the callback, so
                // the Triggered or Stop call reads the current value from condition.
                this.condition.conditionPrice = Convert.ToDouble(conditionPrice);
                if (OrderHold_flag)
                {
                    this.flashOrderCallback(qb, bs, qty, opens, neworder, dayover, this.comboBox9.Text, company, GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum.Stop, this.order_hold);
                }
                else
                {
                    this.flashOrderCallback(qb, bs, qty, opens, neworder, dayover, this.comboBox9.Text, company, GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum.Triggered, this.condition);
                }
            }
            else if (OrderHold_flag)
            {
                this.flashOrderCallback(qb, bs, qty, opens, neworder, dayover, this.comboBox9.Text, company, GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum.Stop, this.order_hold);
            }
            else
            {
                this.flashOrderCallback(qb, bs, qty, opens, neworder, dayover, this.comboBox9.Text, company, GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum.Regular, null);
            }
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            this.GridMouseDown(sender, e);
        }

        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            this.GridMouseDown(sender, e);
        }

        private void checkBox4_MouseDown(object sender, MouseEventArgs e)
        {
            this.GridMouseDown(sender, e);
        }

        private void button4_MouseDown(object sender, MouseEventArgs e)
        {
            this.GridMouseDown(sender, e);
        }

        private void button21_MouseDown(object sender, MouseEventArgs e)
        {
            this.GridMouseDown(sender, e);
        }

        private void button22_MouseDown(object sender, MouseEventArgs e)
        {
            this.GridMouseDown(sender, e);
        }

        private void button23_MouseDown(object sender, MouseEventArgs e)
        {
            this.GridMouseDown(sender, e);
        }

        private System.Windows.Forms.Keys hotket_chk(string keys)
        {
            // Keys.Snapshot is the result for null or any name not listed.
            Keys snapshot = Keys.Snapshot;
            string str = keys;
            if (str != null)
            {
                // Matching is exact and case-sensitive on the whole string: "A" gives Keys.A, but
                // "a" or " A" falls through to Keys.Snapshot. Names other than single letters
                // carry the 鍵 suffix, as in "F5鍵".
                if (!(str == "A"))
                {
                    if (str == "B")
                    {
                        return Keys.B;
                    }
                    if (str == "C")
                    {
                        return Keys.C;
                    }
                    if (str == "D")
                    {
                        return Keys.D;
                    }
                    if (str == "E")
                    {
                        return Keys.E;
                    }
                    if (str == "F")
                    {
                        return Keys.F;
                    }
                    if (str == "G")
                    {
                        return Keys.G;
                    }
                    if (str == "H")
                    {
                        return Keys.H;
                    }
                    if (str == "I")
                    {
                        return Keys.I;
                    }
                    if (str == "J")
                    {
                        return Keys.J;
                    }
                    if (str == "K")
                    {
                        return Keys.K;
                    }
                    if (str == "L")
                    {
                        return Keys.L;
                    }
                    if (str == "M")
                    {
                        return Keys.M;
                    }
                    if (str == "N")
                    {
                        return Keys.N;
                    }
                    if (str == "O")
                    {
                        return Keys.O;
                    }
                    if (str == "P")
                    {
                        return Keys.P;
                    }
                    if (str == "Q")
                    {
                        return Keys.Q;
                    }
                    if (str == "R")
                    {
                        return Keys.R;
                    }
                    if (str == "S")
                    {
                        return Keys.S;
                    }
                    if (str == "T")
                    {
                        return Keys.T;
                    }
                    if (str == "U")
                    {
                        return Keys.U;
                    }
                    if (str == "V")
                    {
                        return Keys.V;
                    }
                    if (str == "W")
                    {
                        return Keys.W;
                    }
                    if (str == "X")
                    {
                        return Keys.X;
                    }
                    if (str == "Y")
                    {
                        return Keys.Y;
                    }
                    if (str == "Z")
                    {
                        return Keys.Z;
                    }
                    if (str == "上鍵")
                    {
                        return Keys.Up;
                    }
                    if (str == "下鍵")
                    {
                        return Keys.Down;
                    }
                    if (str == "左鍵")
                    {
                        return Keys.Left;
                    }
                    if (str == "右鍵")
                    {
                        return Keys.Right;
                    }
                    if (str == "Enter鍵")
                    {
                        return Keys.Enter;
                    }
                    if (str == "空白鍵")
                    {
                        return Keys.Space;
                    }
                    if (str == "Home鍵")
                    {
                        return Keys.Home;
                    }
                    if (str == "End鍵")
                    {
                        return Keys.End;
                    }
                    if (str == "PageUp鍵")
                    {
                        return Keys.PageUp;
                    }
                    if (str == "PageDown鍵")
                    {
                        return Keys.PageDown;
                    }
                    if (str == "Insert鍵")
                    {
                        return Keys.Insert;
                    }
                    if (str == "Delete鍵")
                    {
                        return Keys.Delete;
                    }
                    if (str == "F1鍵")
                    {
                        return Keys.F1;
                    }
                    if (str == "F2鍵")
                    {
                        return Keys.F2;
                    }
                    if (str == "F3鍵")
                    {
                        return Keys.F3;
                    }
                    if (str == "F4鍵")
                    {
                        return Keys.F4;
                    }
                    if (str == "F5鍵")
                    {
                        return Keys.F5;
                    }
                    if (str == "F6鍵")
                    {
                        return Keys.F6;
                    }
                    if (str == "F7鍵")
                    {
                        return Keys.F7;
                    }
                    if (str == "F8鍵")
                    {
                        return Keys.F8;
                    }
                    if (str == "F9鍵")
                    {
                        return Keys.F9;
                    }
                    if (str == "F10鍵")
                    {
                        return Keys.F10;
                    }
                    if (str == "F11鍵")
                    {
                        return Keys.F11;
                    }
                    if (str == "F12鍵")
                    {
                        return Keys.F12;
                    }
                    if (str == "加鍵")
                    {
                        return Keys.Add;
                    }
                    if (str == "減鍵")
                    {
                        return Keys.Subtract;
                    }
                    if (str == "乘鍵")
                    {
                        return Keys.Multiply;
                    }
                    if (str == "除鍵")
                    {
                        return Keys.Divide;
                    }
                }
                else
                {
                    return Keys.A;
                }
            }
            return snapshot;
        }

        /// <summary>
        /// Places a market buy for the commodity selected in comboBox3. It fills in the buy labels
        /// of the confirmation form, checks the trading window and the quantity, and may wait for
        /// the sordFrm dialog. Then it may cancel existing buy and sell orders and sends the order
        /// through OrderSend with a price of "0". Nothing happens when no commodity is selected.
        /// </summary>
        private void MktBuy()
        {
            if (this.comboBox3.SelectedIndex >= 0)
            {
                // Fills the sordFrm confirmation form with buy wording and red colouring before it
                // may be shown below.
                this.sordFrm.label10.Text = "買進";
                this.sordFrm.label10.ForeColor = Color.Red;
                this.sordFrm.label8.ForeColor = Color.Red;
                this.sordFrm.label1.ForeColor = Color.Red;
                // The selected item's ID is a comma-separated record with at least six fields.
                // Field 1 is the exchange code given to checkTime, and field 3 is the commodity ID
                // given to getCP. An ID with fewer than six fields throws here.
                string strText = (this.comboBox3.Items[this.comboBox3.SelectedIndex] as ListItem).ID.ToString();
                char[] separator = new char[] { ',' };
                string[] strArray = strText.Split(separator);
                string s = strArray[0].ToString();
                string strA = strArray[1].ToString();
                string str3 = strArray[2].ToString();
                string str4 = strArray[5].ToString();
                string strComID = strArray[3].ToString();
                string str6 = strArray[4].ToString();
                this.sFunctions.getCP(strComID);
                string str7 = this.comboBox3.Text.ToString();
                this.sordFrm.label8.Text = str7;
                this.sordFrm.label12.Text = this.textBox1.Text.ToString();
                this.sordFrm.label9.Text = "市價";
                // Outside the window for this code, only a warning box is shown and no order is
                // built.
                if (!this.checkTime(strA))
                {
                    MessageBox.Show("此商品上午盤交易時間已過！", "系統警告", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    string str9 = "";
                    // Market orders carry a price of "0". This value is written into
                    // Board.OrderPrice and passed to OrderSend.
                    str9 = "0";
                    string str10 = this.textBox1.Text.ToString();
                    short qty;
                    // The quantity must parse as a positive Int16. "5" passes, while "0", "-3",
                    // "abc" or "40000" show the input-error box and stop the order.
                    if ((str10 == "0") || !short.TryParse(str10, out qty) || (qty <= 0))
                    {
                        MessageBox.Show("下單口數不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        string str11 = "1";
                        // The ID of the item selected in comboBox4 becomes the neworder argument,
                        // and chk_dayover supplies the dayover argument.
                        string str12 = (this.comboBox4.Items[this.comboBox4.SelectedIndex] as ListItem).ID.ToString();
                        string str13 = this.chk_dayover();
                        // With the setup option checked, the order goes ahead only if sordFrm
                        // returns OK. Any other result drops it silently.
                        if (this.sfrmSetup.checkBox2.Checked)
                        {
                            if (this.sordFrm.ShowDialog() == DialogResult.OK)
                            {
                                // With no callback attached there is nowhere to send the order, so
                                // the method returns after the dialog.
                                if (this.flashOrderCallback == null)
                                {
                                    return;
                                }
                                this.Board.OrderPrice = str9;
                                // When CanlBef_flag is set, both buy and sell orders are cancelled
                                // before the new order is sent.
                                if (this.CanlBef_flag)
                                {
                                    this.BuyCancel();
                                    this.SellCancel();
                                }
                                string strText2 = (this.comboBox9.Items[this.comboBox9.SelectedIndex] as ListItem).ID.ToString();
                                // comboBox9's item ID is split on '|'. Its first field is the
                                // company number passed to OrderSend.
                                strArray = strText2.Split(new char[] { '|' });
                                string strCompayno = strArray[0].ToString();
                                string strStockID = this.fenrenoSwitch.getCommodityID(this.Board).Trim();
                                // The condition price is reset to 0 on every send, so a value left
                                // from an earlier conditional order cannot carry into a plain one.
                                this.condition.conditionPrice = 0.0;
                                // With checkBox2 checked, the textBox4 price is converted by
                                // Price2Rep for the current commodity and the order goes out with
                                // ProgType true. OrderHold_flag then picks between the two log
                                // prefixes.
                                if (this.checkBox2.Checked)
                                {
                                    this.condition.conditionPrice = Convert.ToDouble(this.sFunctions.Price2Rep(strStockID, this.textBox4.Text.ToString()));
                                    if (this.OrderHold_flag)
                                    {
                                        this.OrderSend(this.Board, "B", str10, str11, str12, str13, this.comboBox9.Text, strCompayno, str9, this.condition.conditionPrice, true, true);
                                        // Both values are read again only for the log line that
                                        // follows. They equal what was just sent.
                                        str9 = "0";
                                        str10 = this.textBox1.Text.ToString();
                                        EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Buy:B," + str10 + "," + str11 + "," + str12 + "," + str13 + "," + str9);
                                    }
                                    else
                                    {
                                        this.OrderSend(this.Board, "B", str10, str11, str12, str13, this.comboBox9.Text, strCompayno, str9, this.condition.conditionPrice, true, false);
                                        str9 = "0";
                                        str10 = this.textBox1.Text.ToString();
                                        EventLogs.WriteLine("[Flash5]Spec001_Reverse Buy:B," + str10 + "," + str11 + "," + str12 + "," + str13 + "," + str9);
                                    }
                                }
                                else if (this.OrderHold_flag)
                                {
                                    this.OrderSend(this.Board, "B", str10, str11, str12, str13, this.comboBox9.Text, strCompayno, str9, 0.0, false, true);
                                    str9 = "0";
                                    str10 = this.textBox1.Text.ToString();
                                    EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Buy:B," + str10 + "," + str11 + "," + str12 + "," + str13 + "," + str9);
                                }
                                else
                                {
                                    this.OrderSend(this.Board, "B", str10, str11, str12, str13, this.comboBox9.Text, strCompayno, str9, 0.0, false, false);
                                    str9 = "0";
                                    str10 = this.textBox1.Text.ToString();
                                    EventLogs.WriteLine("[Flash5]Buy:B," + str10 + "," + str11 + "," + str12 + "," + str13 + "," + str9);
                                }
                            }
                        }
                        else if (this.flashOrderCallback != null)
                        {
                            this.Board.OrderPrice = str9;
                            if (this.CanlBef_flag)
                            {
                                this.BuyCancel();
                                this.SellCancel();
                            }
                            string str16 = (this.comboBox9.Items[this.comboBox9.SelectedIndex] as ListItem).ID.ToString();
                            strArray = str16.Split(new char[] { '|' });
                            string str17 = strArray[0].ToString();
                            string str18 = "";
                            str18 = this.fenrenoSwitch.getCommodityID(this.Board).Trim();
                            this.condition.conditionPrice = 0.0;
                            if (this.checkBox2.Checked)
                            {
                                this.condition.conditionPrice = Convert.ToDouble(this.sFunctions.Price2Rep(str18, this.textBox4.Text.ToString()));
                                if (this.OrderHold_flag)
                                {
                                    this.OrderSend(this.Board, "B", str10, str11, str12, str13, this.comboBox9.Text, str17, str9, this.condition.conditionPrice, true, true);
                                    str9 = "0";
                                    str10 = this.textBox1.Text.ToString();
                                    EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Buy:B," + str10 + "," + str11 + "," + str12 + "," + str13 + "," + str9);
                                }
                                else
                                {
                                    this.OrderSend(this.Board, "B", str10, str11, str12, str13, this.comboBox9.Text, str17, str9, this.condition.conditionPrice, true, false);
                                    str9 = "0";
                                    str10 = this.textBox1.Text.ToString();
                                    EventLogs.WriteLine("[Flash5]Spec001_Reverse Buy:B," + str10 + "," + str11 + "," + str12 + "," + str13 + "," + str9);
                                }
                            }
                            else if (this.OrderHold_flag)
                            {
                                this.OrderSend(this.Board, "B", str10, str11, str12, str13, this.comboBox9.Text, str17, str9, 0.0, false, true);
                                str9 = "0";
                                str10 = this.textBox1.Text.ToString();
                                EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Buy:B," + str10 + "," + str11 + "," + str12 + "," + str13 + "," + str9);
                            }
                            else
                            {
                                this.OrderSend(this.Board, "B", str10, str11, str12, str13, this.comboBox9.Text, str17, str9, 0.0, false, false);
                                str9 = "0";
                                str10 = this.textBox1.Text.ToString();
                                EventLogs.WriteLine("[Flash5]Buy:B," + str10 + "," + str11 + "," + str12 + "," + str13 + "," + str9);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of MktBuy for a market sell. The differences are green colouring, side "S", and
        /// the neworder value taken from comboBox5 instead of comboBox4. Like the buy, it checks
        /// the window and quantity, may confirm through sordFrm, may cancel existing orders, and
        /// sends with price "0".
        /// </summary>
        private void MktSell()
        {
            if (this.comboBox3.SelectedIndex >= 0)
            {
                this.sordFrm.label10.Text = "賣出";
                this.sordFrm.label10.ForeColor = Color.Green;
                this.sordFrm.label8.ForeColor = Color.Green;
                this.sordFrm.label1.ForeColor = Color.Green;
                string strText = (this.comboBox3.Items[this.comboBox3.SelectedIndex] as ListItem).ID.ToString();
                char[] separator = new char[] { ',' };
                string[] strArray = strText.Split(separator);
                string s = strArray[0].ToString();
                string strA = strArray[1].ToString();
                string str3 = strArray[2].ToString();
                string str4 = strArray[5].ToString();
                string strComID = strArray[3].ToString();
                string str6 = strArray[4].ToString();
                this.sFunctions.getCP(strComID);
                string str7 = this.comboBox3.Text.ToString();
                this.sordFrm.label8.Text = str7;
                this.sordFrm.label12.Text = this.textBox1.Text.ToString();
                this.sordFrm.label9.Text = "市價";
                string str8 = "";
                // Price "0" marks the order as a market order and is copied into Board.OrderPrice
                // before sending.
                str8 = "0";
                if (!this.checkTime(strA))
                {
                    MessageBox.Show("此商品上午盤交易時間已過！", "系統警告", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    string str9 = this.textBox1.Text;
                    short qty;
                    // Same positive Int16 quantity rule as the buy side.
                    if ((str9 == "0") || !short.TryParse(str9, out qty) || (qty <= 0))
                    {
                        MessageBox.Show("下單口數不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        string str10 = "1";
                        string str11 = (this.comboBox5.Items[this.comboBox5.SelectedIndex] as ListItem).ID.ToString();
                        string str12 = this.chk_dayover();
                        // The confirmation form is shown only when the setup option is checked,
                        // and a result other than OK sends nothing.
                        if (this.sfrmSetup.checkBox2.Checked)
                        {
                            if (this.sordFrm.ShowDialog() == DialogResult.OK)
                            {
                                if (this.flashOrderCallback == null)
                                {
                                    return;
                                }
                                this.Board.OrderPrice = str8;
                                if (this.CanlBef_flag)
                                {
                                    this.BuyCancel();
                                    this.SellCancel();
                                }
                                string strText2 = (this.comboBox9.Items[this.comboBox9.SelectedIndex] as ListItem).ID.ToString();
                                strArray = strText2.Split(new char[] { '|' });
                                string strCompayno = strArray[0].ToString();
                                string strStockID = this.fenrenoSwitch.getCommodityID(this.Board).Trim();
                                this.condition.conditionPrice = 0.0;
                                // With checkBox2 checked this becomes a conditional sell: the
                                // textBox4 price goes through Price2Rep and OrderSend gets
                                // ProgType true.
                                if (this.checkBox2.Checked)
                                {
                                    this.condition.conditionPrice = Convert.ToDouble(this.sFunctions.Price2Rep(strStockID, this.textBox4.Text.ToString()));
                                    if (this.OrderHold_flag)
                                    {
                                        this.OrderSend(this.Board, "S", str9, str10, str11, str12, this.comboBox9.Text, strCompayno, str8, this.condition.conditionPrice, true, true);
                                        EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + str9 + "," + str10 + "," + str11 + "," + str12 + "," + str8);
                                    }
                                    else
                                    {
                                        this.OrderSend(this.Board, "S", str9, str10, str11, str12, this.comboBox9.Text, strCompayno, str8, this.condition.conditionPrice, true, false);
                                        EventLogs.WriteLine("[Flash5]Spec001_Reverse Sell:S," + str9 + "," + str10 + "," + str11 + "," + str12 + "," + str8);
                                    }
                                }
                                else if (this.OrderHold_flag)
                                {
                                    this.OrderSend(this.Board, "S", str9, str10, str11, str12, this.comboBox9.Text, strCompayno, str8, 0.0, false, true);
                                    EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + str9 + "," + str10 + "," + str11 + "," + str12 + "," + str8);
                                }
                                else
                                {
                                    this.OrderSend(this.Board, "S", str9, str10, str11, str12, this.comboBox9.Text, strCompayno, str8, 0.0, false, false);
                                    EventLogs.WriteLine("[Flash5]Sell:S," + str9 + "," + str10 + "," + str11 + "," + str12 + "," + str8);
                                }
                            }
                        }
                        else if (this.flashOrderCallback != null)
                        {
                            this.Board.OrderPrice = str8;
                            if (this.CanlBef_flag)
                            {
                                this.BuyCancel();
                                this.SellCancel();
                            }
                            string str15 = (this.comboBox9.Items[this.comboBox9.SelectedIndex] as ListItem).ID.ToString();
                            strArray = str15.Split(new char[] { '|' });
                            string str16 = strArray[0].ToString();
                            string str17 = "";
                            str17 = this.fenrenoSwitch.getCommodityID(this.Board).Trim();
                            this.condition.conditionPrice = 0.0;
                            if (this.checkBox2.Checked)
                            {
                                this.condition.conditionPrice = Convert.ToDouble(this.sFunctions.Price2Rep(str17, this.textBox4.Text.ToString()));
                                if (this.OrderHold_flag)
                                {
                                    this.OrderSend(this.Board, "S", str9, str10, str11, str12, this.comboBox9.Text, str16, str8, this.condition.conditionPrice, true, true);
                                    EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + str9 + "," + str10 + "," + str11 + "," + str12 + "," + str8);
                                }
                                else
                                {
                                    this.OrderSend(this.Board, "S", str9, str10, str11, str12, this.comboBox9.Text, str16, str8, this.condition.conditionPrice, true, false);
                                    EventLogs.WriteLine("[Flash5]Spec001_Reverse Sell:S," + str9 + "," + str10 + "," + str11 + "," + str12 + "," + str8);
                                }
                            }
                            else if (this.OrderHold_flag)
                            {
                                this.OrderSend(this.Board, "S", str9, str10, str11, str12, this.comboBox9.Text, str16, str8, 0.0, false, true);
                                EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + str9 + "," + str10 + "," + str11 + "," + str12 + "," + str8);
                            }
                            else
                            {
                                this.OrderSend(this.Board, "S", str9, str10, str11, str12, this.comboBox9.Text, str16, str8, 0.0, false, false);
                                EventLogs.WriteLine("[Flash5]Sell:S," + str9 + "," + str10 + "," + str11 + "," + str12 + "," + str8);
                            }
                        }
                    }
                }
            }
        }

        private void textBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // A press on the quantity box is handled by GridMouseDown, the same as the other
            // controls above.
            this.GridMouseDown(sender, e);
        }
    }
}
