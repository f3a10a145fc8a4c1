/*
 * Feeds quote records into the rows of a scrolling quote grid and formats and colours each cell.
 * Each update maps a serial number through aContrastList to a storage slot in mQuotationList and
 * stores the record with a timestamp. Unless paused, it also pushes the record to a label row when
 * the slot lies inside the mDisplayStart..mDisplayEnd window. Cell helpers compare prices with the
 * reference and limit prices, pick a colour and save it in the label's LabelColorQuotation tag.
 * CheckLabelChange writes text on the UI thread and queues labels for a border or bold highlight
 * that a timer later undoes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.UI;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using Jalnotec.Client;
using Jalnotec.Common;

namespace Jalnotec.UI
{
    /// <summary>
    /// Summary description for QuotationBoard.
    /// </summary>
    public partial class QuotationBoardControl : UserControl, IGrid
    {
        /// <summary>
        /// Per-slot record of the grid. info is the latest quote, dataTime is when it arrived, and
        /// displayTime is when it was last pushed to the labels; the add methods set displayTime to
        /// DateTime.MinValue until the first display.
        /// </summary>
        struct struct_QuotationBoard
        {
            public QuotationBoard info;
            public DateTime dataTime;
            public DateTime displayTime;
        }

        /// <summary>
        /// 設置國際期貨的DATA
        /// </summary>
        /// <param name="info">代號報價盤物件</param>
        public void SetQuotationBoardByWorldFutureData(QuotationBoard info, int SerialNo)
        {
            // A null record is ignored before any state changes, so neither the stored data nor
            // the timestamps move.
            if (info == null)
            {
                return;
            }
            try
            {
                // flagStop drops the update entirely, while PauseFlag further down still keeps the
                // data and skips only the display.
                if (flagStop)
                {
                    return;
                }
                // The incoming number is remapped to the storage slot, so the row the caller knows
                // and the slot in mQuotationList may differ; the add methods set the map to
                // identity.
                SerialNo = aContrastList[SerialNo];
                mQuotationList[SerialNo].info = info; mQuotationList[SerialNo].dataTime = DateTime.Now;
                // When paused, the slot already holds the newest quote, so the row shows current
                // data once display resumes.
                if (PauseFlag)
                {
                    return;
                }
                // Only slots inside the visible window touch the labels. Label rows are offset by
                // one: with mDisplayStart 10, slot 12 writes to label index 3.
                if (SerialNo >= this.mDisplayStart && SerialNo <= this.mDisplayEnd)
                {
                    int index = SerialNo - this.mDisplayStart + 1;

                    // Guards the label arrays when the window is larger than the number of label
                    // rows built.
                    if (index >= this.labName.Length)
                    {
                        return;
                    }

                    ((LabelColorQuotation)labName[index].Tag).qb = info;
                    ((LabelColorQuotation)labFillPrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labUpDownPrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labUpDownRange[index].Tag).qb = info;
                    ((LabelColorQuotation)labOpeningPrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labMaxPrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labMinPrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labFillAmount[index].Tag).qb = info;
                    ((LabelColorQuotation)labFillAllAmount[index].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuyPrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labBailSalePrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuySheet[index].Tag).qb = info;
                    ((LabelColorQuotation)labBailSaleSheet[index].Tag).qb = info;
                    ((LabelColorQuotation)labTime[index].Tag).qb = info;

                    // Tags get the new record before any formatting, because CompareReferPrice and
                    // the Format helpers read lqb.qb.CommodityNullValue from the tag. Each price
                    // is coloured first and its text then written, with isEffect false, so the
                    // highlight is queued only when more than 20 labels are already waiting.
                    this.CompareReferPrice(labBailBuyPrice[index], info.BailBuyPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    CheckLabelChange(labBailBuyPrice[index], this.displayValue(info, info.BailBuyPrice), false);

                    this.CompareReferPrice(labBailSalePrice[index], info.BailSellPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    CheckLabelChange(labBailSalePrice[index], displayValue(info, info.BailSellPrice), false);

                    this.CompareReferPrice(labFillPrice[index], info.FillPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    CheckLabelChange(labFillPrice[index], displayValue(info, info.FillPrice), false);

                    CompareAmount(labFillAmount[index], info);
                    CheckLabelChange(labFillAmount[index], info.UnitQuantity, false);

                    // FormatUpDownPrice sets the label colour itself and returns the arrow text
                    // that CheckLabelChange then writes.
                    CheckLabelChange(labUpDownPrice[index], FormatUpDownPrice(labUpDownPrice[index], info.UpDownPrice, info.FixPoint, info.Denominator), false);
                    CheckLabelChange(labUpDownRange[index], FormatUpDownRange(labUpDownRange[index], info.UpDownRange), false);
                    CheckLabelChange(labBailBuySheet[index], info.BailBuyQuantity.ToString(), false);
                    CheckLabelChange(labBailSaleSheet[index], info.BailSellQuantity.ToString(), false);
                    CheckLabelChange(labFillAllAmount[index], info.TotalQuantity, false);
                    // The time cell is assigned directly, without the change check, the UI-thread
                    // marshalling or the highlight.
                    labTime[index].Text = info.ProcessTime;

                    // Marks when this slot was last shown, which differs from dataTime whenever
                    // the update skipped the display.
                    mQuotationList[SerialNo].displayTime = DateTime.Now;
                }
            }
            catch (System.OverflowException ex)
            {
                // Each exception type is logged with the record's key ID and bid price so the
                // failing quote can be found; only the general case goes to the error log.
                EventLogs.WriteLine("設定國際期貨的DATA 2 overflowex : " + ex.ToString() + "\t" + info.fKey.GetID() + "\t" + info.BailBuyPrice);
            }
            catch (NullReferenceException ex)
            {
                EventLogs.WriteLine("設定國際期貨的DATA 2 nullex : " + ex.ToString() + "\t" + info.fKey.GetID() + "\t" + info.BailBuyPrice);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("設定國際期貨的Data 2: " + ex.ToString() + "\t" + info.fKey.GetID() + "\t" + info.BailBuyPrice);
            }
        }

        /// <summary>
        /// 設置國際選擇權的DATA
        /// </summary>
        /// <param name="info">代號報價盤物件</param>
        public void _SetQuotationBoardByWorldOptionData(QuotationBoard info)
        {
            // changeflag collects whether any cell text changed, and index stays -1 until a
            // matching key is found.
            bool changeflag = false; int index = -1;
            if (info == null)
            {
                return;
            }
            try
            {
                if (flagStop)
                {
                    return;
                }
                try
                {
                    index = -1;
                    // Finds the record's position by a linear search of oldList on the future key,
                    // skipping entries whose key is null; the first match wins.
                    for (int counter = 0; counter < this.oldList.Count; counter++)
                    {
                        QuotationBoard b = (QuotationBoard)this.oldList[counter];
                        if (b.fKey == null)
                            continue;
                        if (info.CompareFutureKey(b.fKey))
                        {
                            index = counter;
                            break;
                        }
                    }
                    // A record whose key is not in oldList is dropped without being stored.
                    if (index == -1)
                    {
                        return;
                    }
                    // The oldList position is remapped through aContrastList to the storage slot
                    // before the record is stored.
                    index = aContrastList[index];
                    this.mQuotationList[index].info = info;
                    this.mQuotationList[index].dataTime = DateTime.Now;
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("SetQuotationBoardByWorldOptionData() Step1 : " + ex.Message);
                }

                if (PauseFlag)
                {
                    return;
                }
               
                // Here index is the storage slot and SerialNo is the label row, the reverse of the
                // naming in the other two update methods.
                if (index >= this.mDisplayStart && index <= this.mDisplayEnd)
                {
                    int SerialNo = index - mDisplayStart + 1;

                    if (SerialNo >= this.labName.Length)
                    {
                        return;
                    }

                    ((LabelColorQuotation)labName[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labFillPrice[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labUpDownPrice[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labUpDownRange[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labOpeningPrice[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labMaxPrice[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labMinPrice[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labFillAmount[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labFillAllAmount[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuyPrice[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labBailSalePrice[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuySheet[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labBailSaleSheet[SerialNo].Tag).qb = info;
                    ((LabelColorQuotation)labTime[SerialNo].Tag).qb = info;

                    // Unlike the serial-number overloads, every cell is written with isEffect true
                    // and its change result is ORed into changeflag.
                    CompareReferPrice(labBailBuyPrice[SerialNo], info.BailBuyPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice); changeflag |= this.CheckLabelChange(labBailBuyPrice[SerialNo], displayValue(info, info.BailBuyPrice), true);
                    CompareReferPrice(labBailSalePrice[SerialNo], info.BailSellPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice); changeflag |= this.CheckLabelChange(labBailSalePrice[SerialNo], displayValue(info, info.BailSellPrice), true);
                    CompareReferPrice(labFillPrice[SerialNo], info.FillPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice); changeflag |= this.CheckLabelChange(labFillPrice[SerialNo], displayValue(info, info.FillPrice), true);
                    this.CompareAmount(labFillAmount[SerialNo], info); changeflag |= this.CheckLabelChange(labFillAmount[SerialNo], info.UnitQuantity, true);
                    changeflag |= this.CheckLabelChange(labUpDownPrice[SerialNo], FormatUpDownPrice(labUpDownPrice[SerialNo], info.UpDownPrice, info.FixPoint, info.Denominator), true);
                    changeflag |= this.CheckLabelChange(labUpDownRange[SerialNo], FormatUpDownRange(labUpDownRange[SerialNo], info.UpDownRange), true);
                    changeflag |= this.CheckLabelChange(labBailBuySheet[SerialNo], info.BailBuyQuantity.ToString(), true);
                    changeflag |= this.CheckLabelChange(labBailSaleSheet[SerialNo], info.BailSellQuantity.ToString(), true);
                    changeflag |= this.CheckLabelChange(labFillAllAmount[SerialNo], info.TotalQuantity, true);
                    labTime[SerialNo].Text = info.ProcessTime;

                    mQuotationList[index].displayTime = DateTime.Now;
                    // When any cell changed, the event line is moved just under the row's name
                    // label, 4 pixels in from its left edge; SetPicEventLineLocation ignores this
                    // unless the line effect is selected.
                    if (changeflag)
                        SetPicEventLineLocation(new Point(labName[SerialNo].Left + 4, labName[SerialNo].Bottom));
                }
            }
            catch (System.OverflowException ex)
            {
                // Overflow and null-reference errors are logged with only the message, and other
                // exceptions with the full trace.
                EventLogs.WriteLine("設定國際期貨的DATA : " + ex.Message);
            }
            catch (NullReferenceException ex)
            {
                EventLogs.WriteLine("設定國際期貨的DATA : " + ex.Message);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("設定國際期貨的Data : " + ex.ToString());
            }
        }

        /// <summary>
        /// 設置國際選擇權的DATA
        /// </summary>
        /// <param name="info">代號報價盤物件</param>
        public void _SetQuotationBoardByWorldOptionData(QuotationBoard info, int SerialNo)
        {
            if (info == null)
            {
                return;
            }
            try
            {
                if (flagStop)
                {
                    return;
                }
                // Same flow as SetQuotationBoardByWorldFutureData: remap the serial number, store
                // the record with its time, then refresh the visible row without queuing the
                // highlight below the 20-label threshold.
                SerialNo = aContrastList[SerialNo];
                mQuotationList[SerialNo].info = info;
                mQuotationList[SerialNo].dataTime = DateTime.Now;

                if (PauseFlag)
                {
                    return;
                }
                

                if (SerialNo >= this.mDisplayStart && SerialNo <= this.mDisplayEnd)
                {
                    int index = SerialNo - mDisplayStart + 1;

                    if (index >= this.labName.Length)
                    {
                        return;
                    }

                    ((LabelColorQuotation)labName[index].Tag).qb = info;
                    ((LabelColorQuotation)labFillPrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labUpDownPrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labUpDownRange[index].Tag).qb = info;
                    ((LabelColorQuotation)labOpeningPrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labMaxPrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labMinPrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labFillAmount[index].Tag).qb = info;
                    ((LabelColorQuotation)labFillAllAmount[index].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuyPrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labBailSalePrice[index].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuySheet[index].Tag).qb = info;
                    ((LabelColorQuotation)labBailSaleSheet[index].Tag).qb = info;
                    ((LabelColorQuotation)labTime[index].Tag).qb = info;

                    CompareReferPrice(labBailBuyPrice[index], info.BailBuyPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    CheckLabelChange(labBailBuyPrice[index], this.displayValue(info, info.BailBuyPrice), false);

                    CompareReferPrice(labBailSalePrice[index], info.BailSellPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    CheckLabelChange(labBailSalePrice[index], this.displayValue(info, info.BailSellPrice), false);

                    CompareReferPrice(labFillPrice[index], info.FillPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    CheckLabelChange(labFillPrice[index], this.displayValue(info, info.FillPrice), false);

                    CompareAmount(labFillAmount[index], info);
                    CheckLabelChange(labFillAmount[index], info.UnitQuantity, false);

                    CheckLabelChange(labUpDownPrice[index], FormatUpDownPrice(labUpDownPrice[index], info.UpDownPrice, info.FixPoint, info.Denominator), false);
                    CheckLabelChange(labUpDownRange[index], FormatUpDownRange(labUpDownRange[index], info.UpDownRange), false);
                    CheckLabelChange(labBailBuySheet[index], info.BailBuyQuantity.ToString(), false);
                    CheckLabelChange(labBailSaleSheet[index], info.BailSellQuantity.ToString(), false);
                    CheckLabelChange(labFillAllAmount[index], info.TotalQuantity, false);
                    labTime[index].Text = info.ProcessTime;
                    mQuotationList[SerialNo].displayTime = DateTime.Now;
                }
            }
            catch (System.OverflowException)
            {
                //Do nothing
            }
            catch (NullReferenceException)
            {
                //Do nothing
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("設定國際期貨的Data : " + ex.ToString());
            }
        }

        /// <summary>
        /// 新增一筆國際期貨的報價
        /// </summary>
        /// <param name="info">代號報價盤物件</param>
        public void AddNewQuotationBoard(QuotationBoard info)
        {
            // newDataTime records when the last add happened, whether or not a free slot is found.
            this.newDataTime = DateTime.Now;
            // Takes the first slot whose info is null; when every slot is filled the loop ends and
            // the record is not stored anywhere.
            for (int index = 0; index < mQuotationList.Length; index++)
            {
                if (mQuotationList[index].info == null)
                {
                    // The new slot maps to itself, and oldList gets the record at the same time,
                    // which the key-search update relies on to find its position.
                    aContrastList[index] = index;

                    // mNowDataCount holds the index of the slot just filled, not a count: after
                    // the first add it is 0.
                    mNowDataCount = index;
                    this.oldList.Add(info);

                    mQuotationList[index].info = info;
                    mQuotationList[index].dataTime = DateTime.Now;
                    mQuotationList[index].displayTime = DateTime.MinValue;

                    // Fills the row through SetQuotationBoard, while the three AddNew variants
                    // below use SetQuotationBoardByWorldFutureHead.
                    SetQuotationBoard(info, index);

                    // Both branches break, so each call fills exactly one slot. Past the visible
                    // rows the scroll bar grows: with mDisplayCount 20, the 21st record lands in
                    // slot 20 and sets vsBar.Maximum to 20.
                    if (index < mDisplayCount)
                    {
                        break;
                    }
                    else
                    {
                        vsBar.Maximum = index;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 新增一筆新的台期的報價
        /// </summary>
        /// <param name="info">代號報價盤物件</param>
        public void AddNewTaiwanFuture(QuotationBoard info)
        {
            // Same slot search and bookkeeping as AddNewQuotationBoard, but the row is filled by
            // SetQuotationBoardByWorldFutureHead.
            this.newDataTime = DateTime.Now;
            for (int index = 0; index < mQuotationList.Length; index++)
            {
                if (mQuotationList[index].info == null)
                {
                    aContrastList[index] = index;

                    mNowDataCount = index;
                    this.oldList.Add(info);

                    mQuotationList[index].info = info;
                    mQuotationList[index].dataTime = DateTime.Now;
                    mQuotationList[index].displayTime = DateTime.MinValue;

                    SetQuotationBoardByWorldFutureHead(info, index);

                    if (index < mDisplayCount)
                    {
                        break;
                    }
                    else
                    {
                        vsBar.Maximum = index;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 新增一筆國際期貨的報價
        /// </summary>
        /// <param name="info">代號報價盤物件</param>
        public void AddNewWorldFuture(QuotationBoard info)
        {
            // Same as AddNewTaiwanFuture: the first free slot gets an identity mapping, the record
            // goes into oldList and the slot, and the scroll bar grows past the visible rows.
            this.newDataTime = DateTime.Now;
            for (int index = 0; index < mQuotationList.Length; index++)
            {
                if (mQuotationList[index].info == null)
                {
                    aContrastList[index] = index;

                    mNowDataCount = index;
                    this.oldList.Add(info);

                    mQuotationList[index].info = info;
                    mQuotationList[index].dataTime = DateTime.Now;
                    mQuotationList[index].displayTime = DateTime.MinValue;

                    SetQuotationBoardByWorldFutureHead(info, index);

                    if (index < mDisplayCount)
                    {
                        break;
                    }
                    else
                    {
                        vsBar.Maximum = index;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 新增一筆國際選擇權的報價
        /// </summary>
        /// <param name="info">代號報價盤物件</param>
        public void AddNewWorldOption(QuotationBoard info)
        {
            // Same as AddNewWorldFuture; options share the head-row setup and differ only later,
            // when GetName adds the kind and strike to the name.
            this.newDataTime = DateTime.Now;
            for (int index = 0; index < mQuotationList.Length; index++)
            {
                if (mQuotationList[index].info == null)
                {
                    aContrastList[index] = index;

                    mNowDataCount = index;
                    this.oldList.Add(info);

                    mQuotationList[index].info = info;
                    mQuotationList[index].dataTime = DateTime.Now;
                    mQuotationList[index].displayTime = DateTime.MinValue;

                    SetQuotationBoardByWorldFutureHead(info, index);

                    if (index < mDisplayCount)
                    {
                        break;
                    }
                    else
                    {
                        vsBar.Maximum = index;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the event-line picture only when the line effect is selected, going through the
        /// UI-thread helper.
        /// </summary>
        private void SetPicEventLineLocation(Point P)
        {
            if (showEffect != EffectStyle.Line)
                return;
            changePictureBoxValueInvoke(picEventLine, P);
        }

        /// <summary>
        /// Builds the display name. For en-us it is commodity ID, settlement year and two-digit
        /// month; settlement month 3 becomes "03". Option keys also get StringOption added, and
        /// that name is stored in info.Name.
        /// </summary>
        private string GetName(QuotationBoard info)
        {
            if (AppSets.LanguageCulture == "en-us")
            {
                if (info.fKey.bOption == (byte)'N')
                {
                    return info.fKey.StringCommodityID + info.fKey.bSettlementYear.ToString() + info.fKey.bSettlementMonth.ToString().PadLeft(2, '0');
                }
                else
                {
                    info.Name = info.fKey.StringCommodityID + info.fKey.bSettlementYear.ToString() + info.fKey.bSettlementMonth.ToString().PadLeft(2, '0') + info.fKey.StringOption;
                    return info.Name;
                }
            }
            // Outside en-us, non-option records keep mName as given.
            if (info.fKey.bOption == (byte)'N')
            {
                return info.mName;
            }

            // IndexOf returns 0 for a marker at the first position, and the > 0 tests treat that
            // the same as not found.
            int tmpindex = info.mName.IndexOf("買");
            int tmpindex2 = info.mName.IndexOf("賣");

            if (tmpindex > 0 || tmpindex2 > 0)
            {
                return info.mName;
            }
            else
            {
                // Appends the mandate kind and the strike divided by 10000 and stores the result
                // back into mName; a StrikePrice of 185000 appends "18.5".
                info.mName = info.mName + info.MandateKind + Convert.ToString(info.fKey.StrikePrice / 10000f);
                return info.mName;
            }
        }

        /// <summary>
        /// Colours the traded-volume cell by RecallBuy: 1 gives colorDown, 2 gives colorUp, and any
        /// other value colorEqual. This mapping is the reverse of SetUpOrDown.
        /// </summary>
        private void CompareAmount(Label lab, QuotationBoard info)
        {
            if (info.RecallBuy == 1)
            {
                lab.ForeColor = colorDown;
            }
            else if (info.RecallBuy == 2)
            {
                lab.ForeColor = colorUp;
            }
            else
            {
                lab.ForeColor = colorEqual;
            }
        }

        /// <summary>
        /// Returns the change text and sets the label colour together: the CommodityNullValue
        /// sentinel and zero give "--" in colorEqual. Other values give the absolute value from
        /// Display.FixPointToString, left-padded to 7 characters, followed by ▲ when up or ▼ when
        /// down.
        /// </summary>
        private string FormatUpDownPrice(Label sourceLabel, float num, int fix, int deno)
        {
            string findFormat = "";
            try
            {
                LabelColorQuotation lqb = (LabelColorQuotation)sourceLabel.Tag;
                if (num == lqb.qb.CommodityNullValue)
                {
                    sourceLabel.ForeColor = colorEqual;
                    findFormat = "--";
                }
                else
                {
                    float absnum = Math.Abs(num);
                    if (num > 0)
                    {
                        sourceLabel.ForeColor = colorUp;
                        findFormat = Display.FixPointToString(absnum, fix, deno).PadLeft(7, ' ') + "▲";
                    }
                    else if (num < 0)
                    {
                        sourceLabel.ForeColor = colorDown;
                        findFormat = Display.FixPointToString(absnum, fix, deno).PadLeft(7, ' ') + "▼";
                    }
                    else
                    {
                        sourceLabel.ForeColor = colorEqual;
                        findFormat = "--";
                    }
                }
                // The chosen colour is saved into the tag so GoBackLabelEffect can restore it
                // after a highlight.
                lqb.ForeColor = sourceLabel.ForeColor;
                sourceLabel.Tag = lqb;
            }
            catch (Exception ex)
            {
                // On failure the empty string is returned and the label's text is then replaced
                // with it by CheckLabelChange.
                EventLogs.WriteLine("FormatUpDownPrice(" + sourceLabel.Name + "," + num + "," + fix + "," + deno + ") : " + ex.Message);
            }
            return findFormat;
        }

        /// <summary>
        /// Stock version without fix-point conversion and without a try block. It formats num
        /// itself with N2, so a fall keeps its minus sign: -1.5 gives "  -1.50▼".
        /// </summary>
        private string FormatStockUpDownPrice(Label sourceLabel, float num)
        {
            LabelColorQuotation lqb = (LabelColorQuotation)sourceLabel.Tag;
            string findFormat;
            if (num == lqb.qb.CommodityNullValue)
            {
                sourceLabel.ForeColor = colorEqual;
                findFormat = "--";
            }
            else
            {
                float absnum = Math.Abs(num);

                if (num > 0)
                {
                    sourceLabel.ForeColor = colorUp;
                    findFormat = num.ToString("N2").PadLeft(7, ' ') + "▲";
                }
                else if (num < 0)
                {
                    sourceLabel.ForeColor = colorDown;
                    findFormat = num.ToString("N2").PadLeft(7, ' ') + "▼";
                }
                else
                {
                    sourceLabel.ForeColor = colorEqual;
                    findFormat = "--";
                }
            }
            lqb.ForeColor = sourceLabel.ForeColor;
            sourceLabel.Tag = lqb;
            return findFormat;
        }

        /// <summary>
        /// Percentage-change text. The sentinel and zero give "--"; otherwise the rounded magnitude
        /// is padded to 7 characters after a sign: -1.234 gives "-   1.23", and 0.001 gives "+
        /// 0.00" in colorUp, since the sign test uses the unrounded num.
        /// </summary>
        private string FormatUpDownRange(Label sourceLabel, float num)
        {
            string findFormat = "";
            try
            {
                LabelColorQuotation lqb = (LabelColorQuotation)sourceLabel.Tag;
                if (num == lqb.qb.CommodityNullValue)
                {
                    sourceLabel.ForeColor = colorEqual;
                    findFormat = "--";
                }
                else
                {
                    double absnum = Math.Abs(num);

                    absnum = Math.Round(absnum, 2);

                    if (num > 0)
                    {
                        sourceLabel.ForeColor = colorUp;
                        findFormat = "+" + absnum.ToString("N2").PadLeft(7, ' ');
                    }
                    else if (num < 0)
                    {
                        sourceLabel.ForeColor = colorDown;
                        findFormat = "-" + absnum.ToString("N2").PadLeft(7, ' ');
                    }
                    else
                    {
                        sourceLabel.ForeColor = colorEqual;
                        findFormat = "--";
                    }
                }
                lqb.ForeColor = sourceLabel.ForeColor;
                sourceLabel.Tag = lqb;
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("FormatUpDownRange(" + sourceLabel.Name + "," + num + ") : " + ex.Message);
            }
            return findFormat;
        }

        /// <summary>
        /// Only exact zero becomes "--"; other values, including the commodity null sentinel, are
        /// formatted with N2.
        /// </summary>
        private string FormatStockZeroNumber(float num)
        {
            if (num == 0)
            {
                return "--";
            }
            return num.ToString("N2");
        }

        /// <summary>
        /// Colours a price cell against the reference price. Above the reference, an exact match
        /// with limitUp uses the limit-up font and background; below it, limitDown works the same
        /// way. Otherwise the label gets the up or down colour on its initial background.
        /// </summary>
        private void CompareReferPrice(Label sourceLabel, float source, float refer, float limitUp, float limitDown)
        {
            try
            {
                LabelColorQuotation lqb = (LabelColorQuotation)sourceLabel.Tag;
                if (source > refer)
                {
                    if (source == limitUp)
                    {
                        sourceLabel.ForeColor = this.colorLimitUpFont;
                        sourceLabel.BackColor = this.colorLimitUpBackGround;
                    }
                    else
                    {
                        sourceLabel.ForeColor = colorUp;
                        sourceLabel.BackColor = lqb.InitBackColor;
                    }
                }
                else if (source == refer || source == lqb.qb.CommodityNullValue || refer == 0f)
                {
                    sourceLabel.ForeColor = colorEqual;
                    sourceLabel.BackColor = lqb.InitBackColor;
                }
                else if (source < refer)
                {
                    if (source == limitDown)
                    {
                        sourceLabel.ForeColor = this.colorLimitDownFont;
                        sourceLabel.BackColor = this.colorLimitDownBackGround;
                    }
                    else
                    {
                        sourceLabel.ForeColor = colorDown;
                        sourceLabel.BackColor = lqb.InitBackColor;
                    }
                }
                // Both colours are stored in the tag even when no branch matched, and those stored
                // colours are what GoBackLabelEffect restores.
                lqb.ForeColor = sourceLabel.ForeColor;
                lqb.BackColor = sourceLabel.BackColor;
                sourceLabel.Tag = lqb;
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("CompareReferPrice() " + ex.Message + "\n" + source + "\t" + refer + "\t" + limitUp + "\t" + limitDown);
            }

        }

        /// <summary>
        /// Target of the label-update delegate; it sets the text on whatever thread runs it.
        /// </summary>
        private static void changeLableValue(Label source, string labelValue)
        {
            source.Text = labelValue;
        }

        /// <summary>
        /// 改變label的值
        /// </summary>
        private void changeLableValueInvoke(Label source, string labelValue)
        {
            // Control.Invoke runs the update on the label's UI thread and blocks until it
            // finishes, so feed threads can call this directly.
            if (source.InvokeRequired)
            {
                source.Invoke(updateLableValue, new object[] { source, labelValue });
            }
            else
            {
                updateLableValue(source, labelValue);
            }
        }

        private static void changePictureBoxValue(PictureBox source, Point Value)
        {
            source.Location = Value;
        }
        /// <summary>
        /// Same marshalling pattern as changeLableValueInvoke, applied to the picture box's
        /// location.
        /// </summary>
        private void changePictureBoxValueInvoke(PictureBox source, Point Value)
        {
            if (source.InvokeRequired)
            {
                source.Invoke(updatePictureBoxValue, new object[] { source, Value });
            }
            else
            {
                updatePictureBoxValue(source, Value);
            }
        }

        /// <summary>
        /// Returns true only when the text differed and the write went through. With
        /// EffectStyle.Boder, changed labels are queued in labelEffectList2; an isEffect of false
        /// queues only when more than 20 labels are already waiting.
        /// </summary>
        private bool CheckLabelChange(Label source, string dest, bool isEffect)
        {
            bool findSucess = false;
            try
            {
                findSucess = false;

                // Identical text returns false with no write and no highlight; this is what keeps
                // changeflag false for unchanged cells.
                if (source.Text == dest)
                {
                    return findSucess;
                }
                try
                {
                    changeLableValueInvoke(source, dest);
                    findSucess = true;

                    if (this.showEffect != EffectStyle.Boder)
                    {
                        return findSucess;
                    }
                    if (isEffect == false)
                    {
                        if (labelEffectList2.Count <= 20)
                        {
                            return findSucess;
                        }
                    }

                    changestyle ChangeBorderStyle;

                    // The delegate wraps ChangeBorderStyleFixedSingle, so a call through Invoke
                    // sets the border on the UI thread.
                    ChangeBorderStyle = ChangeBorderStyleFixedSingle;
                    // Highlights are skipped while scrolling and for empty or "--" text.
                    if (this.stateScroll == false)
                    {
                        if (source.Text != "" && source.Text != "--")
                        {
                            // Only the two quote prices and the fill price get visible emphasis:
                            // bold in the black colour style, otherwise a single border. Any other
                            // label is still queued, so its saved colours are reapplied later.
                            if (source.Name == "labBailBuyPrice" || source.Name == "labBailSalePrice" || source.Name == "labFillPrice")
                            {
                                if (Colors.style == Colors.ColorStyle.ColorsBlack)
                                {
                                    source.Font = new Font(source.Font, FontStyle.Bold);
                                }
                                else
                                {
                                    if (source.InvokeRequired)
                                    {
                                        source.Invoke(ChangeBorderStyle, new object[] { source });
                                    }
                                    else
                                    {
                                        ChangeBorderStyle(source);
                                    }
                                }
                            }
                            this.labelEffectList2.Add(source);
                        }
                    }
                }
                catch (Exception)
                {
                    return findSucess;
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("CheckLabelChange() : " + ex.Message);
            }
            return findSucess;

        }

        /// <summary>
        /// Timer callback; restoring happens only while the border effect is selected, so queued
        /// labels wait when another style is active.
        /// </summary>
        private void timerLabelEffect_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.showEffect != EffectStyle.Boder)
                return;
            GoBackLabelEffect();
        }

        /// <summary>
        /// Undoes queued highlights from the front of labelEffectList2. Each label gets back the
        /// colours saved in its tag and loses its bold font or border. Only labelEffectList2 is
        /// processed, though both lists are checked and cleared.
        /// </summary>
        private void GoBackLabelEffect()
        {
            if (labelEffectList.Count <= 0 && labelEffectList2.Count <= 0)
            {
                return;
            }

            changestyle ChangeBorderStyleFixedSingle;
            changestyle ChangeBorderStyleNone;

            ChangeBorderStyleFixedSingle = this.ChangeBorderStyleFixedSingle;
            ChangeBorderStyleNone = this.ChangeBorderStyleNone;

            try
            {
                int count = labelEffectList2.Count;
                Label lab = null;
                LabelColorQuotation lqb = null;
                // effectLoop rises while the list shrinks from the front, so one pass handles
                // about half the queue: with 4 queued, two are restored and two wait for the next
                // tick.
                for (int effectLoop = 0; effectLoop < count && labelEffectList2.Count > 0 && effectLoop < labelEffectList2.Count; effectLoop++)
                {
                    try
                    {
                        // Restoring, removing and unstyling each have their own try block, so a
                        // failure in one still lets the entry be dequeued.
                        try
                        {
                            lab = (Label)labelEffectList2[0];
                            lqb = (LabelColorQuotation)lab.Tag;
                            lab.ForeColor = lqb.ForeColor;
                            lab.BackColor = lqb.BackColor;
                        }
                        catch (Exception ex)
                        {
                            // The shared error counter stops logging after 99 failures, while
                            // processing continues.
                            this.GoBackLabelEffect_error_counter++;

                            if (GoBackLabelEffect_error_counter < 100)
                                EventLogs.WriteLine("GoBackLabelEffect() process labelEffectList2 get label: " + ex.Message);
                        }

                        try
                        {
                            labelEffectList2.RemoveAt(0);
                        }
                        catch (Exception ex)
                        {
                            this.GoBackLabelEffect_error_counter++;

                            if (GoBackLabelEffect_error_counter < 100)
                                EventLogs.WriteLine("GoBackLabelEffect() process labelEffectList2 remove label: " + ex.Message);
                        }

                        try
                        {
                            // Mirrors the emphasis that CheckLabelChange applied, matching on the
                            // same three label names and the same colour-style test.
                            if (lab.Name == "labBailBuyPrice" || lab.Name == "labBailSalePrice" || lab.Name == "labFillPrice")
                            {
                                if (Colors.style == Colors.ColorStyle.ColorsBlack)
                                {
                                    lab.Font = new Font(lab.Font, FontStyle.Regular);
                                }
                                else
                                {
                                    // The border is reset on the UI thread when the timer thread
                                    // is not the label's owner; the font change is assigned
                                    // directly.
                                    if (lab.InvokeRequired)
                                    {
                                        lab.Invoke(ChangeBorderStyleNone, new object[] { lab });
                                    }
                                    else
                                    {
                                        ChangeBorderStyleNone(lab);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            this.GoBackLabelEffect_error_counter++;

                            if (GoBackLabelEffect_error_counter < 100)
                                EventLogs.WriteLine("GoBackLabelEffect() process labelEffectList2 set label: " + ex.Message);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.GoBackLabelEffect_error_counter++;

                        if (GoBackLabelEffect_error_counter < 100)
                            EventLogs.WriteLine("GoBackLabelEffect() process labelEffectList2 : " + ex.Message + "\t" + effectLoop + "\t" + count + "\t" + labelEffectList2.Count);
                    }
                }
            }
            catch (Exception ex)
            {
                this.GoBackLabelEffect_error_counter++;

                if (GoBackLabelEffect_error_counter < 100)
                    EventLogs.WriteLine("GoBackLabelEffect() :" + ex.Message);

                // Any failure outside the per-item blocks empties both queues, so those labels
                // keep whatever colours and styles they had.
                labelEffectList2.Clear();
                labelEffectList.Clear();
            }
        }

        /// <summary>
        /// Border setters used as changestyle delegate targets so they can be run through
        /// Control.Invoke.
        /// </summary>
        private void ChangeBorderStyleFixedSingle(Label lab)
        {
            lab.BorderStyle = BorderStyle.FixedSingle;
        }

        private void ChangeBorderStyleNone(Label lab)
        {
            lab.BorderStyle = BorderStyle.None;
        }


        /// <summary>
        /// Colours a whole row by direction code: 0 gives colorEqual, 1 gives colorUp and 2 gives
        /// colorDown; any other code leaves the colours unchanged.
        /// </summary>
        private void SetUpOrDown(int up, int count)
        {
            switch (up)
            {
                case 0:
                    SetForeColor(colorEqual, count);
                    break;
                case 1:
                    SetForeColor(colorUp, count);
                    break;
                case 2:
                    SetForeColor(colorDown, count);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets one foreground colour on ten price cells of row count; the name, time, volume and
        /// quantity cells are left alone, and the tags are not updated.
        /// </summary>
        private void SetForeColor(Color fcolor, int count)
        {
            labBailBuyPrice[count].ForeColor = fcolor;
            labBailSalePrice[count].ForeColor = fcolor;
            labFillPrice[count].ForeColor = fcolor;
            labUpDownPrice[count].ForeColor = fcolor;
            labUpDownRange[count].ForeColor = fcolor;
            labOpeningPrice[count].ForeColor = fcolor;
            labMaxPrice[count].ForeColor = fcolor;
            labMinPrice[count].ForeColor = fcolor;
            labStrikePrice[count].ForeColor = fcolor;
            labSettlementPrice[count].ForeColor = fcolor;
        }

    }
}
