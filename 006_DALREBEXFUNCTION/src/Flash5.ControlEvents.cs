using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Jalnotec.Stocks;
using C1.Win.C1FlexGrid;
using Jalnotec.Messages;
using Jalnotec.Client;
using Jalnotec.UI;
using Jalnotec.Common;

#if ORDER
using Jalnotec.Order;
#endif           

namespace DALREBEX.FUNCTION
{
    public partial class Flash5 : System.Windows.Forms.UserControl
    {
        private void button29_Click(object sender, System.EventArgs e)
        {
            if (StopAllInput_flag) 
            { 
                return; 
            }

            if (_flex.Rows[_flex.BottomRow][10].ToString() == "")
            { 
                return; 
            }

            string fmt = "{0:0.".ToString().PadRight((int)sDeator + 5, '0') + "}";
            string tmpS = _flex.Rows[(_flex.BottomRow + _flex.TopRow + 3) / 2][10].ToString();

            double tmpD = 0;

            if (bGetBaseDenominator) 
            { 
                tmpD = Display.FixStringToFloat_Flash10(tmpS, (int)Board.Denominator); 
            }
            else 
            { 
                tmpD = Convert.ToDouble(tmpS); 
            }

            try
            {
                int ct = (Convert.ToInt16(htPrcing[string.Format(fmt, Convert.ToDouble(tmpD))]) + 2) * 2;
                if (ct < 0) { return; }
                int row = ct - ((_flex.Height - 4 * _flex.Rows.DefaultSize) / _flex.Rows.DefaultSize);
                if (row < 0) { return; }
                row = row / 2;
                int nFixed = _flex.Rows.Fixed + _flex.Rows.Frozen;
                int y = _flex.Rows[row].Top - _flex.Rows[nFixed].Top;

                _flex.ScrollPosition = new System.Drawing.Point(0, -(y));
                if (checkBox4.Checked == false)
                {
                    checkBox4.Checked = true;
                }
            }
            catch (Exception ex) 
            {
                EventLogs.WriteLine("[Flash5]button29_Click Exception : " + ex.Message);
            }
        }

        private void button29_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            btn29_flag = true;

            for (int i = 0; i < 100; i++)
            {
                if (btn29_flag == false) { break; }
                button29_Click(sender, e);
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        private void button29_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            btn29_flag = false;
        }

        private void button30_Click(object sender, System.EventArgs e)
        {
            if (StopAllInput_flag) { return; }

            if (_flex.Rows[_flex.BottomRow][10].ToString() == "") { return; }

            string fmt = "{0:0.".ToString().PadRight((int)sDeator + 5, '0') + "}";
            string tmpS = _flex.Rows[(_flex.BottomRow + _flex.TopRow - 3) / 2][10].ToString();
            double tmpD = 0;

            if (bGetBaseDenominator) 
            { 
                tmpD = Display.FixStringToFloat_Flash10(tmpS, (int)Board.Denominator); 
            }
            else 
            { 
                tmpD = Convert.ToDouble(tmpS); 
            }

            try
            {
                int ct = (Convert.ToInt16(htPrcing[string.Format(fmt, Convert.ToDouble(tmpD))]) + 2) * 2;
                if (ct < 0) { return; }
                int row = ct - ((_flex.Height - 4 * _flex.Rows.DefaultSize) / _flex.Rows.DefaultSize);
                if (row < 0) { return; }
                row = row / 2;

                int nFixed = _flex.Rows.Fixed + _flex.Rows.Frozen;
                int y = _flex.Rows[row].Top - _flex.Rows[nFixed].Top;

                _flex.ScrollPosition = new System.Drawing.Point(0, -(y));

                if (checkBox4.Checked == false)
                {
                    checkBox4.Checked = true;
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("[Flash5]button30_Click Exception : " + ex.Message);
            }
        }

        private void button30_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            btn30_flag = true;

            for (int i = 0; i < 100; i++)
            {
                if (btn30_flag == false) { break; }
                button30_Click(sender, e);
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        private void button30_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            btn30_flag = false;
        }

        private void textBox2_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == System.Windows.Forms.Keys.Enter)
            {
                button26_Click(sender, e);
            }
        }

        private void button23_MouseEnter(object sender, System.EventArgs e)
        {

        }

        private void checkBox7_CheckedChanged(object sender, System.EventArgs e)
        {
            if (sfrmSetup.checkBox7.Checked)
            {
                button20.Visible = false;
                button25.Visible = false;
                button24.Visible = false;
                button34.Visible = false;
                button35.Visible = false;
            }
            else
            {
                button20.Visible = true;
                button25.Visible = true;
                button24.Visible = true;
                button34.Visible = true;
                button35.Visible = true;
            }
        }

        private void _flex_Resize(object sender, System.EventArgs e)
        {
        }

        private void _flexSizeChk()
        {
            try
            {
                if (_flex.Rows == null)
                {
                    return;
                }

                object RowsCnt = _flex.Rows.Count;
                if (RowsCnt.ToString().IndexOf("例外") >= 0)
                {
                    return;
                }

                int t = 0, i = 0;
                for (i = 0; i < _flex.Cols.Count; i++)
                {
                    if (i > 20)
                    {
                        _flex.Cols[i].Width = 0;
                    }

                    if (_flex.Cols[i].Visible)
                    {
                        t = t + _flex.Cols[i].Width;
                    }
                }

                if (t + 10 > _flex.Width && _flex.Cols != null)
                {
                    if (Parent != null)
                    {
                        Parent.Width = t + _flex.Cols[9].Width + 5;
                    }
                }
            }
            catch (System.Exception ex)
            {
                EventLogs.WriteLine("[Flash5]_flexSizeChk Exception : " + ex.Message);
            }
        }

        private void GridMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (StopAllInput_flag == true)
            {
                MessageBox.Show(this, "鍵盤及滑鼠已鎖定", "警告");
                return;
            }

            if (k_center_inputSet > 0)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    if (InputFlag)
                    {
                        if (k_center_inputSet == 1)
                        {
                            textBox1.Select(0, textBox1.Text.Length);
                            textBox1.Focus();
                            textBox1.BackColor = Color.Red;
                            textBox1.ForeColor = Color.White;
                        }
                    }
                    else
                    {
                        if (k_center_inputSet == 1)
                        {
                            numericUpDown1.Select(0, numericUpDown1.Value.ToString().Length);
                            numericUpDown1.Focus();
                            numericUpDown1.BackColor = Color.Red;
                            numericUpDown1.ForeColor = Color.White;
                        }
                    }
                    string fmt = "{0:0.".ToString().PadRight((int)sDeator + 5, '0') + "}";
                    GridCenter(fmt);

                    if (CenterCallback != null)
                    {
                        CenterCallback();
                    }

                    panel3.Visible = false;
                    panel1.Visible = false;
                }
            }
        }

        private void numericUpDown1_Click(object sender, System.EventArgs e)
        {
        }

        private void button14_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                lab_TimePrice.Visible = !lab_TimePrice.Visible;
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                GridMouseDown(sender, e);
            }
        }

        private void panel8_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            GridMouseDown(sender, e);
        }

        private void panel3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            GridMouseDown(sender, e);
        }

        private void button20_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DialogResult dRtn = scntFrm.ShowDialog();
                if (dRtn == DialogResult.OK)
                {
                    if (InputFlag)
                    {
                        button20.Text = Convert.ToInt16(scntFrm.textBox1.Text).ToString();
                    }
                    else
                    {
                        button20.Text = Convert.ToInt16(numericUpDown1.Value.ToString()).ToString();
                    }
                    scntFrm.textBox1.Text = "0";
                }
            }
        }

        private void button24_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DialogResult dRtn = scntFrm.ShowDialog();
                if (dRtn == DialogResult.OK)
                {
                    if (InputFlag)
                    {
                        button24.Text = Convert.ToInt16(scntFrm.textBox1.Text).ToString();
                    }
                    else
                    {
                        button24.Text = Convert.ToInt16(numericUpDown1.Value.ToString()).ToString();
                    }
                    scntFrm.textBox1.Text = "0";
                }
            }
        }

        private void button25_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DialogResult dRtn = scntFrm.ShowDialog();
                if (dRtn == DialogResult.OK)
                {
                    if (InputFlag)
                    {
                        button25.Text = Convert.ToInt16(scntFrm.textBox1.Text).ToString();
                    }
                    else
                    {
                        button25.Text = Convert.ToInt16(numericUpDown1.Value.ToString()).ToString();
                    }
                    scntFrm.textBox1.Text = "0";
                }
            }
        }

        private void numericUpDown1_DoubleClick(object sender, System.EventArgs e)
        {
        }

        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        private void numericUpDown1_Scroll(object sender, ScrollEventArgs e)
        {
            _flex.Focus();
        }

        private void textBox1_DoubleClick(object sender, System.EventArgs e)
        {
            if (panel3.Visible)
            {
                panel3.Visible = false;
            }
            else
            {
                panel3.Visible = true;
            }
        }

        private void textBox1_Click(object sender, System.EventArgs e)
        {
            textBox1.Select(0, textBox1.Text.Length);
        }

        private void label7_MouseEnter(object sender, System.EventArgs e)
        {
            string fav = "0";
            string fas = "0";
            if (gYDayOIB > 0)
            {
                double fa = (gYDayOIBPrc / gYDayOIB);
                double tmpFa = Convert.ToDouble(fa);
                fav = tmpFa.ToString("#.##");
            }
            if (gYDayOIS > 0)
            {
                double fa = (gYDayOISPrc / gYDayOIS);
                double tmpFa = Convert.ToDouble(fa);
                fas = tmpFa.ToString("#.##");
            }
            ttTip.ToolTipTitle = "淨部位說明";
            ttTip.ForeColor = Color.Blue;
            ttTip.SetToolTip(label6, "昨日買成: " + gYDayOIB.ToString() + "(  " + fav.ToString() + "  )" + "  昨日賣成: " + gYDayOIS.ToString() + "( " + fas.ToString() + " )");
        }

        private void label3_MouseEnter(object sender, System.EventArgs e)
        {
            ttTip.ToolTipTitle = "淨部位損益";
            ttTip.ForeColor = Color.Blue;
            ttTip.SetToolTip(label3, "均價: " + dealavg.ToString("#.##") + "\n" + net_orders.ToString());
        }

        private void label1_MouseEnter(object sender, System.EventArgs e)
        {
            ttTip.ToolTipTitle = "淨部位均價";
            ttTip.ForeColor = Color.Blue;
            ttTip.SetToolTip(label1, "均價: " + dealavg.ToString("#.##") + "\n" + net_orders.ToString());
        }

        private void panel8_MouseEnter(object sender, System.EventArgs e)
        {
            SetForegroundWindow(((Form)this.Parent).Handle);
            ((Form)this.Parent).TopMost = true;
            textBox1.BackColor = Color.White;
            textBox1.ForeColor = Color.Blue;
            numericUpDown1.BackColor = Color.White;
            numericUpDown1.ForeColor = Color.Blue;
            if (textBox1.Focused == true)
            {
                _flex.Focus();
            }
        }

        private void panel13_MouseEnter(object sender, System.EventArgs e)
        {
            SetForegroundWindow(((Form)this.Parent).Handle);
            ((Form)this.Parent).TopMost = true;
            textBox1.BackColor = Color.White;
            textBox1.ForeColor = Color.Blue;
            numericUpDown1.BackColor = Color.White;
            numericUpDown1.ForeColor = Color.Blue;
            if (textBox1.Focused == true)
            {
                _flex.Focus();
            }
        }

        private void _flex_MouseEnter(object sender, System.EventArgs e)
        {
            SetForegroundWindow(((Form)this.Parent).Handle);
            ((Form)this.Parent).TopMost = true;
            if (textBox1.Focused == true)
            {
                _flex.Focus();
            }
            if (checkBox4.Checked == false)
            {
                checkBox4.Checked = true;
            }
            textBox1.BackColor = Color.White;
            textBox1.ForeColor = Color.Blue;
            numericUpDown1.BackColor = Color.White;
            numericUpDown1.ForeColor = Color.Blue;
        }

        private void _flex_MouseLeave(object sender, System.EventArgs e)
        {
            if (bMoveFocusRec)
            {
                iFocusRow = -1;
                iFocusCol = -1;
                _flex.Refresh();
            }

            ((Form)this.Parent).TopMost = false;

            if (sfrmSetup.checkBox10.Checked == true)
            {
                checkBox4.Checked = false;
                string fmt = "{0:0.".ToString().PadRight((int)sDeator + 5, '0') + "}";
                GridCenter(fmt);
            }
        }

        private void checkBox4_MouseEnter(object sender, System.EventArgs e)
        {

        }

        private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
        }

        private void button31_Click(object sender, System.EventArgs e)
        {
            Cal_Net();
        }

        private void button32_Click(object sender, System.EventArgs e)
        {
            if (StopAllInput_flag) { return; }
            Fill_All();
            Cal_Net();
            AutoSizeColumns(_flex);
            _flex.Focus();
        }

        private void bgwWorker_ProgressChanged(System.Object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            int i;
            int QueCnt = 0;
            lock (OrdQue.SyncRoot)
            {
                if (OrdQue.Count != 0)
                {
                    int iEnd = OrdQue.Count;
                    for (i = 0; i < iEnd; i++)
                    {
                        if (OrdQue.Count > 0)
                        {
                            try
                            {
                                Order();
                                QueCnt++;
                            }
                            catch (System.Exception ex)
                            {
                                sFunctions.WriteLogFile("[Flash5]bgwWorker_ProgressChanged err." + ex.ToString());
                            }
                            if (iQueCnt_LimitSet > 0 && QueCnt >= iQueCnt_LimitSet)
                            {
                                EventLogs.WriteLine("[Flash5]bgwWorker_ProgressChanged 'for' break :  quecnt=" + QueCnt.ToString() + " iQueCnt_LimitSet=" + iQueCnt_LimitSet.ToString());
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void bgwWorker_DoWork(System.Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker bkw = (BackgroundWorker)sender;
            while (!bkw.CancellationPending)
            {
                if (OrdQue.Count != 0)
                {
                    bkw.ReportProgress(0);
                }
                System.Threading.Thread.Sleep(1);
            }

            if (bkw.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        public void CalMon395cnt()
        {
            /* comboBox3--期貨商品明細 */
            string LoginID = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
            string[] LoginIDs = LoginID.Split(',');

            string szID = LoginIDs[1].ToString();
            string tmpyyyymm = "20" + LoginIDs[3].ToString();
            string szweek = LoginIDs[4].ToString();
            String tmpszweek = "";

            tmpszweek = szweek;
            mon395_cnt = 0;
            int longCnt = 0;
            int shortCnt = 0;

            if (szID == "FIMTX" && Jalnotec.Order.MsgProcess_All.FIMTXMON395[(szID + tmpyyyymm + tmpszweek)] != null)
            {
                string[] tmp = Jalnotec.Order.MsgProcess_All.FIMTXMON395[(szID + tmpyyyymm + tmpszweek)].ToString().Split('|');
                longCnt = Convert.ToInt16(tmp[1].ToString());
                shortCnt = Convert.ToInt16(tmp[2].ToString());
                mon395_cnt = (longCnt - 1 * shortCnt);
            }

            if (szID == "FITX" && Jalnotec.Order.MsgProcess_All.FITXMON395[(szID + tmpyyyymm + tmpszweek)] != null)
            {
                string[] tmp = Jalnotec.Order.MsgProcess_All.FITXMON395[(szID + tmpyyyymm + tmpszweek)].ToString().Split('|');
                longCnt = Convert.ToInt16(tmp[1].ToString());
                shortCnt = Convert.ToInt16(tmp[2].ToString());
                mon395_cnt = (longCnt - 1 * shortCnt);
            }
        }

        /// <summary>
        /// 由即時回報訊息執行相關動作
        /// </summary>
        /// <param name="Key">即時回報訊息</param>
        public void ReportEvent(string ACK, string Key)
        {
            Report_Retry.Enabled = false;

            string[] fd = Key.ToString().Split('|');
            if (ACK == "MON395")
            {
                string tmpID   = fd[0].ToString();
                if (tmpID == "")
                { 
                    return; 
                }
                string pkt = fd[1].ToString() + "|" + fd[2].ToString();

                if (htMon395[tmpID] == null)
                { 
                    htMon395.Add(tmpID, pkt); 
                }
                else 
                { 
                    htMon395[tmpID] = pkt; 
                }
                /* 計算成交部位 */
                Cal_DealCnt();
                Cal_Net();
            }
            else
            {
                if (Redraw_flag == false) { return; }

                string ComdityID = fd[6].ToString();
                if (comboBox9.Text != ComdityID.ToString()) { return; }

                lock (OrdQue.SyncRoot)
                {
                    OrdQue.Enqueue(ACK + "|" + Key);
                }
            }

            Report_Retry_flag = true;
            Report_Retry.Enabled = true;
        }

        //回報重新對清單
        public void C1_Redraw(bool Doit)
        {
            if (Doit)
            {
                Fill_All();
                Cal_Net();
                Redraw_flag = true;
                EventLogs.WriteLine("[Flash5]C1_Redraw Enter:" + Redraw_flag.ToString());
                return;
            }
            Redraw_flag = false;
            EventLogs.WriteLine("[Flash5]C1_Redraw Enter:" + Redraw_flag.ToString());

        }

        /// <summary>
        /// 賣價下單按鈕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button33_Click(object sender, System.EventArgs e)
        {
            if (StopAllInput_flag == true)
            {
                MessageBox.Show(this, "鍵盤及滑鼠已鎖定", "警告");
                return;
            }
            if (comboBox3.SelectedIndex < 0) { return; }
            if (textBox3.Text.ToString().Trim() == "")
            {
                MessageBox.Show(this, "請輸入下單價格!", "警告"); return;
            }

            if ((textBox3.Text.ToString().Trim() != "") && (!isNumeric(textBox3.Text.ToString())))
            {
                MessageBox.Show(this, textBox3.Text + "  非數字型態,請重新輸入!!!", "警告");
                textBox3.Text = "";
                return; 
            }

            sordFrm.label10.Text = "賣出";
            sordFrm.label10.ForeColor = Color.Green;
            sordFrm.label8.ForeColor = Color.Green;
            sordFrm.label1.ForeColor = Color.Green;
            string LoginID = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
            string[] LoginIDs = LoginID.Split(',');
            string szexchg = LoginIDs[0].ToString();
            string tmpszID = LoginIDs[1].ToString();
            string szbroker = LoginIDs[2].ToString();
            string szeverydayopen = LoginIDs[5].ToString();
            string szyear = LoginIDs[3].ToString();
            string szmon = LoginIDs[4].ToString();
            sFunctions.getCP(szyear);

            string szID = comboBox3.Text.ToString();

            sordFrm.label8.Text = szID;
            if (InputFlag)
            {
                sordFrm.label12.Text = textBox1.Text.ToString();
            }
            else
            {
                sordFrm.label12.Text = numericUpDown1.Value.ToString();
            }

            string szKindofPrice = "";

            sordFrm.label9.Text = "限價";
            szKindofPrice = textBox3.Text.ToString().Trim();

            string szAmount = "0";

            if (InputFlag)
            {
                szAmount = textBox1.Text.ToString();
            }
            else
            {
                szAmount = numericUpDown1.Value.ToString();
            }

            string strtype = ((ListItem)comboBox5.Items[comboBox5.SelectedIndex]).ID.ToString();
            string stropen = ((ListItem)comboBox6.Items[comboBox6.SelectedIndex]).ID.ToString();
            string stra = chk_dayover();

            if (sfrmSetup.checkBox2.Checked)
            {
                DialogResult dRtn = sordFrm.ShowDialog();

                if (dRtn == DialogResult.OK)
                {
                    if (flashOrderCallback != null)
                    {
                        Board.OrderPrice = szKindofPrice;


                        if (CanlBef_flag)
                        {
                            BuyCancel();
                            SellCancel();
                        }

                        string fma = ((ListItem)comboBox9.Items[comboBox9.SelectedIndex]).ID.ToString();

                        //20090909 為防止組合單未帶入組合單元代碼 [START]
                        string[] MarketType = fma.Split('|');
                        string strChannel = MarketType[0].ToString();
                        //20090909 為防止組合單未帶入組合單元代碼 [END]
                        
                        string szCommodityID = "";
                        szCommodityID = fenrenoSwitch.getCommodityID(Board).Trim();

                        condition.conditionPrice = 0;
                        if (checkBox2.Checked)
                        {
                            condition.conditionPrice = Convert.ToDouble(sFunctions.Price2Rep(szCommodityID, textBox4.Text.ToString()));
                            if (OrderHold_flag)
                            {
                                OrderSend(Board, "S", szAmount, stropen, strtype, stra, comboBox9.Text, strChannel, szKindofPrice, condition.conditionPrice, true, true);
                                EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + szAmount + "," + stropen + "," + strtype + "," + stra + "," + szKindofPrice);
                            }
                            else
                            {
                                OrderSend(Board, "S", szAmount, stropen, strtype, stra, comboBox9.Text, strChannel, szKindofPrice, condition.conditionPrice, true, false);
                                EventLogs.WriteLine("[Flash5]Spec001_Reverse Sell:S," + szAmount + "," + stropen + "," + strtype + "," + stra + "," + szKindofPrice);
                            }
                        }
                        else
                        {
                            if (OrderHold_flag)
                            {
                                OrderSend(Board, "S", szAmount, stropen, strtype, stra, comboBox9.Text, strChannel, szKindofPrice, condition.conditionPrice, false, true);
                                EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + szAmount + "," + stropen + "," + strtype + "," + stra + "," + szKindofPrice);
                            }
                            else
                            {
                                OrderSend(Board, "S", szAmount, stropen, strtype, stra, comboBox9.Text, strChannel, szKindofPrice, condition.conditionPrice, false, false);
                                EventLogs.WriteLine("[Flash5]Sell:S," + szAmount + "," + stropen + "," + strtype + "," + stra + "," + szKindofPrice);
                            }
                        }

                    }
                }
            }
            else
            {
                if (flashOrderCallback != null)
                {
                    Board.OrderPrice = szKindofPrice;

                    if (CanlBef_flag)
                    {
                        BuyCancel();
                        SellCancel();
                    }
                    string fma = ((ListItem)comboBox9.Items[comboBox9.SelectedIndex]).ID.ToString();

                    //20090909 為防止組合單未帶入組合單元代碼 [START]
                    string[] MarketType = fma.Split('|');
                    string strChannel = MarketType[0].ToString();
                    //20090909 為防止組合單未帶入組合單元代碼 [END]


                    string szCommodityID = "";
                    szCommodityID = fenrenoSwitch.getCommodityID(Board).Trim();

                    condition.conditionPrice = 0;
                    if (checkBox2.Checked)
                    {
                        condition.conditionPrice = Convert.ToDouble(sFunctions.Price2Rep(szCommodityID, textBox4.Text.ToString()));
                        if (OrderHold_flag)
                        {
                            OrderSend(Board, "S", szAmount, stropen, strtype, stra, comboBox9.Text, strChannel, szKindofPrice, condition.conditionPrice, true, true);
                            EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + szAmount + "," + stropen + "," + strtype + "," + stra + "," + szKindofPrice);
                        }
                        else
                        {
                            OrderSend(Board, "S", szAmount, stropen, strtype, stra, comboBox9.Text, strChannel, szKindofPrice, condition.conditionPrice, true, false);
                            EventLogs.WriteLine("[Flash5]Spec001_Reverse Sell:S," + szAmount + "," + stropen + "," + strtype + "," + stra + "," + szKindofPrice);
                        }
                    }
                    else
                    {
                        if (OrderHold_flag)
                        {
                            OrderSend(Board, "S", szAmount, stropen, strtype, stra, comboBox9.Text, strChannel, szKindofPrice, condition.conditionPrice, false, true);
                            EventLogs.WriteLine("[Flash5]Spec003_ToUCMandate Sell:S," + szAmount + "," + stropen + "," + strtype + "," + stra + "," + szKindofPrice);
                        }
                        else
                        {
                            OrderSend(Board, "S", szAmount, stropen, strtype, stra, comboBox9.Text, strChannel, szKindofPrice, condition.conditionPrice, false, false);
                            EventLogs.WriteLine("[Flash5]Sell:S," + szAmount + "," + stropen + "," + strtype + "," + stra + "," + szKindofPrice);
                        }
                    }
                }
            }
        }
    }
}
