using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.Analyze;

namespace Jalnotec.UI
{
	public partial class OptionPriceBoard : System.Windows.Forms.UserControl,IGrid
	{
        #region Function and Method

        /// <summary>
        /// 傳入商品名，日期，繪出表格
        /// </summary>
        /// <param name="sCommodityName"></param>
        /// <param name="sYear"></param>
        /// <param name="sMonth"></param>
        private void DrawQuotationTable(String sCommodityName, String sYear, String sMonth)
        {
            Stocks.QuotationBoard qb, rQb = new QuotationBoard();
            int iYear = 0, iMonth = 0;

            GoBackLabelEffect();
            this.ClearLabels();
            alistStrikePrice.Clear();
            list_qbcall.Clear();
            list_qbput.Clear();
            panel_dataArea.AutoScrollPosition = new Point(0, 0);

            sYear = sYear.Substring(2, 2);
            iYear = int.Parse("0" + sYear.Trim()) % 10;
            iMonth = int.Parse(sMonth);

            DataRow[] rows;
            if (sCommodityName == "大阪日經權" || sCommodityName == "恒指權" || sCommodityName == "星日經權")
            {
                rows = dtGlOptions.Select("Org_FutureName = '" + sCommodityName +
                    "' and SettlementY=" + iYear + " and SettlementM=" + sMonth, "rank,  StrikePrice");
            }
            else
            {
                rows = dtOptions.Select("Org_FutureName = '" + sCommodityName +
                    "' and SettlementY=" + iYear + " and SettlementM=" + sMonth, "rank,  StrikePrice");
            }

            if (rows.Length < 1) return;

            SetBaseStrikePrice_information(sCommodityName);

            String sBaseFutureType = "";
            String sBaseFutureCode = "";
            String sBaseFutureMonth = "";
            String sBaseFutureYear = "";
            int iBaseYear = iYear;
            int iBaseMonth = iMonth;

            //產生期貨連結
            sBaseFutureType = rows[0]["Spot_exh"].ToString();
            sBaseFutureCode = rows[0]["Spot_code"].ToString();
            if (sBaseFutureType == "FFt" && sBaseFutureCode == "HSI")
            {
                sBaseFutureType = "FFu";
                sBaseFutureCode = "HSI";
            }
            if (sBaseFutureType == "FFw" && sBaseFutureCode == "TWN")
            {
                sBaseFutureType = "16s";
                sBaseFutureCode = "TWN";
            }

            isDrawingBaseFuture = true;
            try
            {
                qb = new QuotationBoard();
                qb.AddFutureKey(sBaseFutureType, sBaseFutureCode, "N",
                    iYear.ToString(), iMonth.ToString(), "0");
                qb = AddNewFutureKey(qb);
                SetInformation_WorldFuture(qb);
            }
            catch (Exception ex) { }
            iBaseYear = iYear;
            iBaseMonth = iMonth;
            try
            {
                iBaseMonth = iMonth - 1;
                if (iBaseMonth <= 0)
                {
                    iBaseYear = (iYear + 9) % 10;
                    iBaseMonth += 12;
                }
                qb = new QuotationBoard();
                qb.AddFutureKey(sBaseFutureType, sBaseFutureCode, "N", iBaseYear.ToString(), iBaseMonth.ToString(), "0");
                qb = AddNewFutureKey(qb);
                SetInformation_WorldFuture(qb);
            }
            catch (Exception ex) { }
            try
            {
                iBaseYear = iYear;
                iBaseMonth = iMonth - 2;
                if (iBaseMonth <= 0)
                {
                    iBaseYear = (iYear + 9) % 10;
                    iBaseMonth += 12;
                }
                qb = new QuotationBoard();
                qb.AddFutureKey(sBaseFutureType, sBaseFutureCode, "N", iBaseYear.ToString(), iBaseMonth.ToString(), "0");
                qb = AddNewFutureKey(qb);
                SetInformation_WorldFuture(qb);
            }
            catch (Exception ex) { }
            try
            {
                iBaseYear = iYear;
                iBaseMonth = iMonth + 1;
                if (iBaseMonth > 12)
                {
                    iBaseYear = (iYear + 1) % 10;
                    iBaseMonth -= 12;
                }
                qb = new QuotationBoard();
                qb.AddFutureKey(sBaseFutureType, sBaseFutureCode, "N", iBaseYear.ToString(), iBaseMonth.ToString(), "0");
                qb = AddNewFutureKey(qb);
                SetInformation_WorldFuture(qb);
            }
            catch (Exception ex) { }
            try
            {
                iBaseYear = iYear;
                iBaseMonth = iMonth + 2;
                if (iBaseMonth > 12)
                {
                    iBaseYear = (iYear + 1) % 10;
                    iBaseMonth -= 12;
                }
                qb = new QuotationBoard();
                qb.AddFutureKey(sBaseFutureType, sBaseFutureCode, "N", iBaseYear.ToString(), iBaseMonth.ToString(), "0");
                qb = AddNewFutureKey(qb);
                SetInformation_WorldFuture(qb);
            }
            catch (Exception ex) { }
            isDrawingBaseFuture = false;
#if !TelURL
            switch (sCommodityName)
            {
                case "大阪日經權":
                case "恒指權":
                case "星日經權":
                    InfoClient.SendWorldKey();
                    break;
                default:
                    InfoClient.SendFutureKey();
                    break;
            }
#endif
            String sCompareString = iYear + sMonth;
            int iLeftIndex = -1;
            double dStrikePrice = 0;
            for (int i = 0; i < rows.Length; i++)
            {
                try
                {
                    String sTemp = rows[i]["SettlementY"].ToString() + rows[i]["SettlementM"].ToString().PadLeft(2, '0');
                    if (rows[i]["Org_FutureName"].ToString() != sCommodityName || sCompareString != sTemp)
                        continue;
                    if (rows[i]["StrikePrice"].ToString() == "0" || rows[i]["StrikePrice"].ToString() == "0.0")
                        continue;

                    dStrikePrice = Convert.ToDouble(rows[i]["StrikePrice"].ToString());
                    if ((dStrikePrice < baseLowStrikePrice) || (dStrikePrice > baseHighStrikePrice))
                        continue;

                    qb = new QuotationBoard();
                    qb.AddFutureKey(rows[i]["ExchangeID"].ToString(),
                        rows[i]["CommodityID"].ToString(),
                        rows[i]["Options"].ToString(),
                        rows[i]["SettlementY"].ToString(),
                        rows[i]["SettlementM"].ToString(),
                        rows[i]["StrikePrice"].ToString());

                    if (!alistStrikePrice.Contains(rows[i]["StrikePrice"].ToString()))
                    {
                        alistStrikePrice.Add(rows[i]["StrikePrice"].ToString());
                        iLeftIndex = alistStrikePrice.Count - 1;
                        if (iLeftIndex >= 0 && iLeftIndex < labName.Length)
                            this.labName[iLeftIndex].Text = Convert.ToDecimal(this.alistStrikePrice[iLeftIndex]).ToString("#0.####");
                    }

                    qb = AddNewFutureKey(qb);

                    if (rows[i]["Options"].ToString() == "C")
                    {
                        list_qbcall.Add(qb);
                    }
                    else if (rows[i]["Options"].ToString() == "P")
                    {
                        list_qbput.Add(qb);
                    }

                    SetInformation_WorldFuture(qb);
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("OptionPriceBoard, ChangeGoods()  建立基準點 : i=" + i + "\trows.length=" + rows.Length + "\t" + ex.Message);
                }
            }

            try
            {
                for (int i = 0; i < this.alistStrikePrice.Count; i++)
                {
                    try
                    {
                        this.labName[i].Text = Convert.ToDecimal(this.alistStrikePrice[i]).ToString("#0.####");
                        if (i % 2 == 0)
                        {
                            this.labName[i].BackColor = oddDescribeBackColor;
                        }
                        else
                        {
                            this.labName[i].BackColor = evenDescribeBackColor;
                        }

                        if (i < alistStrikePrice.Count)
                        {
                            this.labelCall[i].Image = optioncallimage;
                            this.labelCall[i].Tag = list_qbcall[i];
                            labelCall[i].Click -= new System.EventHandler(this.OptionPriceBoard_Click);
                            labelCall[i].Click += new System.EventHandler(this.OptionPriceBoard_Click);
                            this.labelPut[i].Image = optionputimage;
                            this.labelPut[i].Tag = list_qbput[i];
                            labelPut[i].Click -= new System.EventHandler(this.OptionPriceBoard_Click);
                            labelPut[i].Click += new System.EventHandler(this.OptionPriceBoard_Click);
                        }
                    }
                    catch (Exception ex) { EventLogs.WriteLine("OptionPriceBoard, ChangeGoods() 將此商品履約價顯示在表格中 : i=" + i + "\talistStrikePrice.length=" + this.alistStrikePrice.Count + "\tthis.labName.length=" + this.labName.Length + "\tlabelCall.length=" + this.labelCall.Length + "\tlabelPut.length=" + this.labelPut.Length + "\tlist_qbcall.length=" + this.list_qbcall.Count + "\tlist_qbput.length=" + this.list_qbput.Count + "\t" + ex.Message); }
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("OptionPriceBoard, ChangeGoodsByDate() : " + ex.Message);
            }

            titleDescribe.Text = rows[0]["Org_FutureName"].ToString();
            if (rows[0]["ExchangeID"].ToString() == "TIM")
            {
                GetOpenInterestArgs args = new GetOpenInterestArgs(rows[0]["CommodityID"].ToString(), rows[0]["SettlementY"].ToString(), rows[0]["SettlementM"].ToString());
                ThreadPool.QueueUserWorkItem(new WaitCallback(GetOpenInterest), args);
            }
#if !TelURL
            switch (sCommodityName)
            {
                case "大阪日經權":
                case "恒指權":
                case "星日經權":
                    InfoClient.SendWorldOptionKey();
                    break;
                default:
                    InfoClient.SendFutureKey();
                    break;
            }
#endif
            try
            {
                int iHeight = (alistStrikePrice.Count + 3) * (mRowHeight + BorderWidth);
                this.panelSellFillAllAmount.Height = iHeight;
                this.panelSellFillAmount.Height = iHeight;
                this.panelSellUpDownPrice.Height = iHeight;
                this.panelSellFillPrice.Height = iHeight;
                this.panelSellBailSalePrice.Height = iHeight;
                this.panelSellBailBuyPrice.Height = iHeight;
                this.panelSellProfitLossPoint.Height = iHeight;
                this.panelBuyChangeStock.Height = iHeight;
                this.panelName.Height = iHeight;
                this.panelSellChangeStock.Height = iHeight;
                this.panelBuyFillAllAmount.Height = iHeight;
                this.panelBuyFillAmount.Height = iHeight;
                this.panelBuyUpDownPrice.Height = iHeight;
                this.panelBuyFillPrice.Height = iHeight;
                this.panelBuyBailSalePrice.Height = iHeight;
                this.panelBuyBailBuyPrice.Height = iHeight;
                this.panelBuyHighPrice.Height = iHeight;
                this.panelBuyLowPrice.Height = iHeight;
                this.panelSellHighPrice.Height = iHeight;
                this.panelSellLowPrice.Height = iHeight;
                this.panelBuyProfitLossPoint.Height = iHeight;
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// 交易商務及委託資訊都透過這個函數
        /// </summary>
        /// <param name="qb"></param>
        /// <returns></returns>
        private QuotationBoard AddNewFutureKey(Stocks.QuotationBoard qb)
        {
            lock (oldList.SyncRoot)
            {
                if (oldList.ContainsKey(qb.fKey.GetID()))
                {
                    qb = (Stocks.QuotationBoard)oldList[qb.fKey.GetID()];
                }
                else
                {
                    oldList.Add(qb.fKey.GetID(), qb);
                }
            }

            QuotationBoard orderedQb;
            if (orderKeyEvent != null)
            {
                orderedQb = this.orderKeyEvent(qb);
            }
            else if (qb.ID != "" && qb.ID != null)
            {
                orderedQb = InfoClient.Order(qb.ID);
            }
            else if (qb.fKey.StringExchangeID == "TIM")
            {
                orderedQb = InfoClient.OrderFuture(qb.fKey);
            }
            else if (qb.fKey.StringOption == "N")
            {
                orderedQb = InfoClient.OrderWorld(qb.fKey);
            }
            else
            {
                orderedQb = InfoClient.OrderWorldOption(qb.fKey);
            }

            if (orderedQb != null)
            {
                qb = orderedQb;
                lock (oldList.SyncRoot)
                {
                    oldList[qb.fKey.GetID()] = qb;
                }
            }

            return qb;
        }

        /// <summary>
        /// 判斷畫面右側的成交價是否需要改變
        /// </summary>
        /// <param name="fFillPrice"></param>
        /// <returns></returns>
        private bool isNeedRrawStrikePriceList(float fFillPrice)
        {
            if (fFillPrice <= 0) return false;
            if (fFillPrice > 0 && baseStrikePrice <= 0) return true;
            switch (cbQuotationChoose.Text)
            {
                case "大阪日經權":
                    if (Math.Abs(fFillPrice - baseStrikePrice) >= 500) return true;
                    break;
                case "星日經權":
                    if (Math.Abs(fFillPrice - baseStrikePrice) >= 250) return true;
                    break;
                case "恒指權":
                    if (Math.Abs(fFillPrice - baseStrikePrice) >= 200) return true;
                    break;
                case "台指權":
                    if (Math.Abs(fFillPrice - baseStrikePrice) >= 100) return true;
                    break;
                case "電子權":
                    if (Math.Abs(fFillPrice - baseStrikePrice) >= 5) return true;
                    break;
                case "金融權":
                    if (Math.Abs(fFillPrice - baseStrikePrice) >= 20) return true;
                    break;
                case "台摩台權":
                    if (Math.Abs(fFillPrice - baseStrikePrice) >= 5) return true;
                    break;
                default:
                    if (Math.Abs(fFillPrice - baseStrikePrice) >= 2) return true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// 由商品名判斷該商品要以多低(baseLowStrikePrice)到多高(baseHighStrikePrice)為主optionStrikePrice_List
        /// </summary>
        /// <param name="sCommodityName"></param>
        private void SetBaseStrikePrice_information(String sCommodityName)
        {
            if (baseStrikePrice == 0)
            {
                baseLowStrikePrice = 0; baseHighStrikePrice = 9999999;
                return;
            }
            switch (sCommodityName)
            {
                case "大阪日經權":
                    baseLowStrikePrice = baseStrikePrice - (baseTickCount * 500);
                    baseHighStrikePrice = baseStrikePrice + (baseTickCount * 500);
                    break;
                case "星日經權":
                    baseLowStrikePrice = baseStrikePrice - (baseTickCount * 250);
                    baseHighStrikePrice = baseStrikePrice + (baseTickCount * 250);
                    break;
                case "恒指權":
                    baseLowStrikePrice = baseStrikePrice - (baseTickCount * 200);
                    baseHighStrikePrice = baseStrikePrice + (baseTickCount * 200);
                    break;
                case "台指權":
                    baseLowStrikePrice = baseStrikePrice - (baseTickCount * 100);
                    baseHighStrikePrice = baseStrikePrice + (baseTickCount * 100);
                    break;
                case "櫃買權":
                    baseLowStrikePrice = baseStrikePrice - (baseTickCount * 5);
                    baseHighStrikePrice = baseStrikePrice + (baseTickCount * 5);
                    break;
                case "非金電權":
                    baseLowStrikePrice = baseStrikePrice - (baseTickCount * 200);
                    baseHighStrikePrice = baseStrikePrice + (baseTickCount * 200);
                    break;
                case "電子權":
                    baseLowStrikePrice = baseStrikePrice - (baseTickCount * 5);
                    baseHighStrikePrice = baseStrikePrice + (baseTickCount * 5);
                    break;
                case "金融權":
                    baseLowStrikePrice = baseStrikePrice - (baseTickCount * 20);
                    baseHighStrikePrice = baseStrikePrice + (baseTickCount * 20);
                    break;
                case "台摩台權":
                    baseLowStrikePrice = baseStrikePrice - (baseTickCount * 5);
                    baseHighStrikePrice = baseStrikePrice + (baseTickCount * 5);
                    break;
                default:
                    baseLowStrikePrice = baseStrikePrice - (baseTickCount * 2);
                    baseHighStrikePrice = baseStrikePrice + (baseTickCount * 2);
                    break;
            }
            if (baseLowStrikePrice < 0) baseLowStrikePrice = 0;
            if (baseHighStrikePrice <= 0) baseHighStrikePrice = 9999999;
        }

        private void reload()
        {
            QuotationBoard[] boards;
            lock (oldList.SyncRoot)
            {
                boards = new QuotationBoard[oldList.Count];
                oldList.Values.CopyTo(boards, 0);
            }
            foreach (QuotationBoard qb in boards)
            {
                SetInformation_WorldFuture(qb);
            }
        }
        #endregion

        #region Event
        private void cbStrikeChoose_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (isEvent_cbStrikeChoose) return;
            ChangeGoodsByDate();
        }

        /// <summary>
        /// 選日期轉換時
        /// </summary>
        private void ChangeGoodsByDate()
        {
            QuotationBoard qb = new QuotationBoard();

            ClearLabels();
            alistStrikePrice.Clear();
            lock (oldList.SyncRoot)
            {
                oldList.Clear();
            }
            list_qbcall.Clear();
            list_qbput.Clear();
            UsrKeepList list = new UsrKeepList(1);

            if (cbStrikeChoose.Text.Length < 6)
            {
                System.Windows.Forms.MessageBox.Show(LocalString.GetString("日期字串錯誤"));
                return;
            }

            string year = cbStrikeChoose.Text.Substring(2, 2);
            string month = int.Parse(cbStrikeChoose.Text.Substring(4, 2)).ToString();

            baseStrikePrice = 0;
            this.DrawQuotationTable(cbQuotationChoose.Text, cbStrikeChoose.Text.Substring(0, 4), cbStrikeChoose.Text.Substring(4, 2));
        }

        private void GetOpenInterest(object args)
        {
            string commodityID = "";
            int year = 0;
            int month = 0;

            try
            {
                GetOpenInterestArgs myArgs = (GetOpenInterestArgs)args;
                commodityID = myArgs.CommodityID;
                year = myArgs.Year;
                month = myArgs.Month;

                Jalnotec.Analyze.OpenInterest objOpenInterest = new Jalnotec.Analyze.OpenInterest(commodityID, year, month);
                this.BeginInvoke((MethodInvoker)delegate
                {
                    this.labAmount[1, 4].Text = objOpenInterest.BuyTotalOI.ToString();
                    this.labAmount[1, 5].Text = objOpenInterest.SellTotalOI.ToString();
                    this.labAmount[1, 6].Text = objOpenInterest.PCRatro.ToString("F4");
                    this.labAmount[2, 4].Text = objOpenInterest.BuyAvgOI.ToString("F2");
                    this.labAmount[2, 5].Text = objOpenInterest.SellAvgOI.ToString("F2");
                });
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("OptionPriceBoard, GetOpenInterest() : " + ex.Message);
            }
        }
        #endregion


        #region 產生及初始委託的動作
        /// <summary>
        /// 清除labels資訊
        /// </summary>
        private void ClearLabels()
        {
            labQuotationTitle.Text = "";
            labTime.Text = "";
            labGoodsIndex.Text = "";
            labUpDownValue.Text = "";
            for (int i = 0; i < this.labName.Length; i++)
            {
                if (contextMenuOptionPanel.MenuItems[0].Checked)
                {
                    LabelColorQuotation lcq = (LabelColorQuotation)labBuyBailBuyPrice[i].Tag;
                    lcq.qb = null;
                    labBuyBailBuyPrice[i].Tag = lcq;
                }
                if (contextMenuOptionPanel.MenuItems[1].Checked)
                {
                    LabelColorQuotation lcq = (LabelColorQuotation)labBuyBailSalePrice[i].Tag;
                    lcq.qb = null;
                    labBuyBailSalePrice[i].Tag = lcq;
                }


                if (contextMenuOptionPanel.MenuItems[2].Checked)
                {
                    LabelColorQuotation lcq = (LabelColorQuotation)labSellBailBuyPrice[i].Tag;
                    lcq.qb = null;
                    labSellBailBuyPrice[i].Tag = lcq;
                }
                if (contextMenuOptionPanel.MenuItems[3].Checked)
                {
                    LabelColorQuotation lcq = (LabelColorQuotation)labSellBailSalePrice[i].Tag;
                    lcq.qb = null;
                    labSellBailSalePrice[i].Tag = lcq;
                }

                labBuyBailBuyPrice[i].Text = "";
                labBuyBailSalePrice[i].Text = "";
                labBuyFillAllAmount[i].Text = "";
                labBuyFillAmount[i].Text = "";
                labBuyUpDownPrice[i].Text = "";
                labBuyFillPrice[i].Text = "";
                labBuyHighPrice[i].Text = "";
                labBuyLowPrice[i].Text = "";
                labBuyProfitLossPoint[i].Text = "";

                labelCall[i].Image = null;
                labName[i].Text = "";
                labelPut[i].Image = null;

                labSellBailBuyPrice[i].Text = "";
                labSellBailSalePrice[i].Text = "";
                labSellFillAllAmount[i].Text = "";
                labSellFillAmount[i].Text = "";
                labSellFillPrice[i].Text = "";
                labSellUpDownPrice[i].Text = "";
                labSellHighPrice[i].Text = "";
                labSellLowPrice[i].Text = "";
                labSellProfitLossPoint[i].Text = "";

                labelCall[i].Text = "";
                labelPut[i].Text = "";
            }
            for (int iTemp = 1; iTemp < 3; iTemp++)
            {
                for (int jTemp = 1; jTemp < 7; jTemp++)
                {
                    labAmount[iTemp, jTemp].Text = "";
                }
            }

            SetupColors();
        }

        #region Label事件


        private void Grid_MouseEnter(object sender, System.EventArgs e)
        {
            Label l = (Label)sender;
            l.ForeColor = colorChoosedFont;
            l.BackColor = colorChoosed;

            this.Cursor = Cursors.Hand;
            switch (l.Name)
            {
                case "labName":
                    tTip.SetToolTip(l, LocalString.GetString("技術線圖"));
                    break;
                case "labBailBuyPrice":
                case "labBuyBailBuyPrice":
                case "labSellBailBuyPrice":
                    tTip.SetToolTip(l, LocalString.GetString("賣出"));
                    break;
                case "labBailSalePrice":
                case "labBuyBailSalePrice":
                case "labSellBailSalePrice":
                    tTip.SetToolTip(l, LocalString.GetString("買進"));
                    break;
                default:
                    break;
            }
        }

        private void Grid_MouseLeave(object sender, System.EventArgs e)
        {
            Label l = (Label)sender;
            LabelColorQuotation lcq = (LabelColorQuotation)l.Tag;
            l.ForeColor = lcq.ForeColor;
            l.BackColor = lcq.BackColor;

            this.Cursor = Cursors.Default;
        }

        private void Grid_Click(object sender, System.EventArgs e)
        {
            if (e.GetType() == typeof(MouseEventArgs))
            {
                MouseEventArgs me = (MouseEventArgs)e;
                if (me.Button != MouseButtons.Left)
                {
                    return;
                }
            }

            if (MouseDownButton != MouseButtons.Left)
            {
                return;
            }

            string sBS = null;
            Label l = (Label)sender;
            LabelColorQuotation lcq = (LabelColorQuotation)l.Tag;
            if (lcq.qb == null) return;
            QuotationBoard qb = lcq.qb.Clone();

            if (l.Name == "labBuyBailBuyPrice" || l.Name == "labSellBailBuyPrice")
            {
                sBS = "S";
                qb.dOrderPrice = qb.BailBuyPrice;
                qb.OrderPrice = qb.dOrderPrice.ToString();
            }
            else if (l.Name == "labBuyBailSalePrice" || l.Name == "labSellBailSalePrice")
            {
                sBS = "B";
                qb.dOrderPrice = qb.BailSellPrice;
                qb.OrderPrice = qb.dOrderPrice.ToString();
            }
            else
            {
                return;
            }

            if (sBS == "B" && lcq.qb.BailSellPrice == lcq.qb.CommodityNullValue) return;
            if (sBS == "S" && lcq.qb.BailBuyPrice == lcq.qb.CommodityNullValue) return;
            if (this.LabelChooseEvent != null)
                LabelChooseEvent(qb, sBS);

        }

        private void OptionPriceBoard_Click(object sender, EventArgs e)
        {
            try
            {
                Label l = (Label)sender;
                QuotationBoard qb = (QuotationBoard)l.Tag;

                QuotationBoard newQB = new QuotationBoard("", qb.Name);
                newQB.AddFutureKey(qb.fKey.StringExchangeID, qb.fKey.StringCommodityID, qb.fKey.StringOption,
                    qb.fKey.bSettlementYear.ToString(), qb.fKey.bSettlementMonth.ToString(), (qb.fKey.StrikePrice / 10000f).ToString());
                newQB.ID = qb.ID;
                newQB.SettingDate = qb.SettingDate;
                newQB.BailBuyPrice = qb.BailBuyPrice;
                newQB.BailSellPrice = qb.BailSellPrice;
                newQB.FillPrice = qb.FillPrice;
                newQB.FixPoint = qb.FixPoint;
                newQB.Denominator = qb.Denominator;
                qb = newQB;

                if (ChangeGraphEvent != null) ChangeGraphEvent(qb);
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("OptionPriceBoard_Click() :" + ex.Message);
            }
        }
        #endregion

        #endregion


        #region InfoClient Event
        /// <summary>
        /// 世界指數改變時 , 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="qb"></param>
		private void InfoClient_WorldOptionDataArrivalEvent(InformationTableClient.DataTypes type,Stocks.QuotationBoard qb){
			lock (oldList.SyncRoot)
			{
				if(this.oldList.ContainsKey(qb.fKey.GetID()))
				{
					this.oldList[qb.fKey.GetID()]= qb;

					SetInformation_WorldFuture(qb);
				}
			}
		}
        /// <summary>
        /// 與國際指數主機連結成功後 , 
        /// </summary>
		private void InfoClient_WorldOptionConnectSuccessEvent(){
			InfoClient.SendWorldOptionKey();
		}
        private void showQB(QuotationBoard qb)
        {
            MessageBox.Show("qb=" + qb.BailBuyPrice + "\t" + qb.BailBuyQuantity + "\t" + qb.BailSellPrice + "\t" +
                qb.BailSellQuantity + "\t" + qb.TotalQuantity + "\t" + qb.SettingDate);
        }

        /// <summary>
        /// 世界指數改變時 , 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="qb"></param>
		private void InfoClient_WorldDataArrivalEvent(InformationTableClient.DataTypes type,Stocks.QuotationBoard qb){
			lock (oldList.SyncRoot)
			{
				if(this.oldList.ContainsKey(qb.fKey.GetID()))
				{
					this.oldList[qb.fKey.GetID()]= qb;

					SetInformation_WorldFuture(qb);
				}
			}
		}
        /// <summary>
        /// 與國際指數主機連結成功後 , 
        /// </summary>
		private void InfoClient_WorldConnectSuccessEvent(){
			InfoClient.SendWorldKey();
		}
        //-----------------------
        /// <summary>
        /// 股票行情改變時 , 
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="qb"></param>

        private void InfoClient_StockDataArrivalEvent(string ID, Stocks.QuotationBoard qb)
		{
			lock (oldList.SyncRoot)
			{
				if(this.oldList.ContainsKey(qb.fKey.GetID()))
				{
					this.oldList[qb.fKey.GetID()]= qb;

					SetInformation_WorldFuture(qb);
				}
			}
		}

        /// <summary>
        /// 與股票主機連結成功後 , 
        /// </summary>
        private void InfoClient_StockConnectSuccessEvent(){
			InfoClient.SendStockKey();
		}
        #endregion


        #region IGrid 成員

		private void Grid_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
			MouseDownButton=e.Button;
			if(e.Button!=MouseButtons.Left){
				return;
			}
			Size dragSize = System.Windows.Forms.SystemInformation.DragSize;
			
			dragBoxFromMouseDown = new Rectangle
				(new Point(e.X - (dragSize.Width / 2),
				e.Y - (dragSize.Height / 2)),dragSize);
			isDragDroping=false;
			Label l = (Label) sender;
			LabelColorQuotation lcq = (LabelColorQuotation) l.Tag;
			QuotationBoard qb = lcq.qb;



		}


		private void Grid_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
			MouseDownButton=MouseButtons.None;
		}
		#endregion
	}
}
