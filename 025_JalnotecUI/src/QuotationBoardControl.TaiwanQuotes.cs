/*
 * Shows QuotationBoard quotes for stock and futures rows on a scrolling board built from parallel
 * label arrays, with one array per column. Public entries first store the quote in mQuotationList.
 * The slot is either the one aContrastList maps the incoming serial number to or, without a serial
 * number, the slot found by matching the quote's future key in oldList. A set flagStop drops the
 * quote before it is stored, and a set PauseFlag stores it but skips drawing. Rows are drawn only
 * for slots from mDisplayStart to mDisplayEnd, at label row slot minus mDisplayStart plus one, and
 * each drawn label's LabelColorQuotation tag receives the quote.
 */
namespace Jalnotec.UI
{
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Jalnotec.Client;
    using Jalnotec.Common;
    using Jalnotec.Messages;
    using Jalnotec.Stocks;

    public partial class QuotationBoardControl : UserControl, IGrid
    {
        /// <summary>
        /// Redraws one visible stock row from a quote without storing it. Unlike the public
        /// methods, it ignores flagStop, never touches mQuotationList and uses SerialNo as the slot
        /// as given, with no mapping through aContrastList.
        /// </summary>
        private void displaySetQuotationBoard(QuotationBoard info, int SerialNo)
        {
            // Records whether any CheckLabelChange call below returned true; only then is the
            // event line moved at the end.
            bool isChanged = false;
            try
            {
                // This method stores nothing, so a call made while paused has no effect at all.
                if (this.PauseFlag)
                {
                    return;
                }
                // Slots outside the visible window are not drawn; both mDisplayStart and
                // mDisplayEnd themselves count as inside.
                if ((SerialNo < this.mDisplayStart) || (SerialNo > this.mDisplayEnd))
                {
                    return;
                }
                // Row 0 of the label arrays is never written in this file, because the first
                // visible slot lands on row 1. Example: mDisplayStart 10 and SerialNo 12 give row
                // 3.
                int index = (SerialNo - this.mDisplayStart) + 1;
                // Only labName's length is checked. Every other column array indexed with the same
                // row needs at least as many entries, otherwise the index throws and the general
                // catch below logs it.
                if (index >= this.labName.Length)
                {
                    return;
                }
                // Stock rows show the ID and name joined by a space. The tag assignments that
                // follow give the same quote object to each label's LabelColorQuotation. A label
                // whose Tag is null makes the qb assignment throw a NullReferenceException.
                this.changeLableValueInvoke(this.labName[index], info.ID + " " + info.Name);
                ((LabelColorQuotation) this.labName[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labUpDownPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labUpDownRange[index].Tag).qb = info;
                ((LabelColorQuotation) this.labOpeningPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labMaxPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labMinPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillAmount[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillAllAmount[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailBuyPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailSalePrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailBuySheet[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailSaleSheet[index].Tag).qb = info;
                ((LabelColorQuotation) this.labTime[index].Tag).qb = info;
                // Each price column follows the same two steps in the same order. First
                // CompareReferPrice receives the label, the price, and the reference, limit-high
                // and limit-low prices. Then CheckLabelChange receives the text produced by
                // FormatStockZeroNumber.
                this.CompareReferPrice(this.labBailBuyPrice[index], info.BailBuyPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                // The |= operator on bool evaluates both sides, so every CheckLabelChange call
                // runs even after an earlier one returned true; isChanged ends true if any of them
                // did. Every call in this method passes true as the third argument, whereas
                // SetQuotationBoard passes false.
                isChanged |= this.CheckLabelChange(this.labBailBuyPrice[index], this.FormatStockZeroNumber(info.BailBuyPrice), true);
                this.CompareReferPrice(this.labBailSalePrice[index], info.BailSellPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                isChanged |= this.CheckLabelChange(this.labBailSalePrice[index], this.FormatStockZeroNumber(info.BailSellPrice), true);
                this.CompareReferPrice(this.labFillPrice[index], info.FillPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                isChanged |= this.CheckLabelChange(this.labFillPrice[index], this.FormatStockZeroNumber(info.FillPrice), true);
                // CompareAmount receives the whole quote rather than one price. The fill quantity
                // text then goes to CheckLabelChange as the unformatted UnitQuantity string.
                this.CompareAmount(this.labFillAmount[index], info);
                isChanged |= this.CheckLabelChange(this.labFillAmount[index], info.UnitQuantity, true);
                // The up/down price and range formatters receive the target label as well as the
                // value.
                isChanged |= this.CheckLabelChange(this.labUpDownPrice[index], this.FormatStockUpDownPrice(this.labUpDownPrice[index], info.UpDownPrice), true);
                isChanged |= this.CheckLabelChange(this.labUpDownRange[index], this.FormatUpDownRange(this.labUpDownRange[index], info.UpDownRange), true);
                isChanged |= this.CheckLabelChange(this.labBailBuySheet[index], info.BailBuyQuantity.ToString(), true);
                isChanged |= this.CheckLabelChange(this.labBailSaleSheet[index], info.BailSellQuantity.ToString(), true);
                isChanged |= this.CheckLabelChange(this.labFillAllAmount[index], info.TotalQuantity, true);
                this.CompareReferPrice(this.labOpeningPrice[index], info.OpeningPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                isChanged |= this.CheckLabelChange(this.labOpeningPrice[index], this.FormatStockZeroNumber(info.OpeningPrice), true);
                this.CompareReferPrice(this.labMaxPrice[index], info.TodayMaxPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                isChanged |= this.CheckLabelChange(this.labMaxPrice[index], this.FormatStockZeroNumber(info.TodayMaxPrice), true);
                this.CompareReferPrice(this.labMinPrice[index], info.TodayMinPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                isChanged |= this.CheckLabelChange(this.labMinPrice[index], this.FormatStockZeroNumber(info.TodayMinPrice), true);
                // The remaining columns are written through changeLableValueInvoke and are outside
                // the change check, so a change in them alone never moves the event line.
                this.changeLableValueInvoke(this.labAfterQuantity[index], info.AfterQuantity);
                this.changeLableValueInvoke(this.labTime[index], info.ProcessTime);
                // Stock rows carry no strike or settlement price, so both columns are set to an
                // empty string, clearing whatever a futures quote left in that row.
                this.changeLableValueInvoke(this.labStrikePrice[index], "");
                this.changeLableValueInvoke(this.labSettingDate[index], info.SettingDate);
                this.changeLableValueInvoke(this.labMandateKind[index], info.MandateKind);
                this.changeLableValueInvoke(this.labSettlementPrice[index], "");
                this.changeLableValueInvoke(this.labOpenInterest[index], info.OpenInterest);
                this.changeLableValueInvoke(this.labDiffTime[index], info.DiffTime);
                // Example: if even one of the change checks above returned true, the line is
                // placed 4 pixels right of the name label's left edge, level with its bottom.
                if (isChanged)
                {
                    this.SetPicEventLineLocation(new Point(this.labName[index].Left + 4, this.labName[index].Bottom));
                }
            }
            catch (NullReferenceException nullException)
            {
                // A NullReferenceException, such as one from a label with no Tag, is logged with
                // its message only through WriteLine. Any other exception is logged in full
                // through WriteErrorLog.
                EventLogs.WriteLine("傳入一個SetQuotationBoard的Message以及要設定的欄位編號，去設定某一個欄位的行情報價(股票) : " + nullException.Message);
            }
            catch (Exception exception)
            {
                EventLogs.WriteErrorLog("傳入一個SetQuotationBoard的Message以及要設定的欄位編號，去設定某一個欄位的行情報價(股票) : " + exception.ToString(), this.assemblyname);
            }
        }

        /// <summary>
        /// Stores a stock quote in its mapped slot and, unless paused or scrolled out of view,
        /// redraws that row. A null quote is ignored before anything else is checked.
        /// </summary>
        public void SetQuotationBoard(QuotationBoard info, int SerialNo)
        {
            if (info == null)
            {
                return;
            }
            try
            {
                // flagStop is checked before storing, so a stopped board keeps its old data in
                // mQuotationList.
                if (this.flagStop)
                {
                    return;
                }
                // SerialNo is reassigned to the mapped slot, so every later use refers to the
                // slot, not the caller's number. This includes the display range check and the
                // displayTime stamp. An out-of-range SerialNo throws here and is logged by the
                // general catch.
                SerialNo = this.aContrastList[SerialNo];
                // The entry's info and dataTime are refreshed on every accepted quote, even when
                // the row is not drawn afterwards.
                this.mQuotationList[SerialNo].info = info;
                this.mQuotationList[SerialNo].dataTime = DateTime.Now;
                // The quote has already been stored when a pause stops drawing, so mQuotationList
                // still holds the latest data for each slot.
                if (this.PauseFlag)
                {
                    return;
                }
                if ((SerialNo < this.mDisplayStart) || (SerialNo > this.mDisplayEnd))
                {
                    return;
                }
                // Same row arithmetic as displaySetQuotationBoard: slot 12 with mDisplayStart 10
                // maps to label row 3.
                int index = (SerialNo - this.mDisplayStart) + 1;
                if (index >= this.labName.Length)
                {
                    return;
                }
                // The drawing below mirrors displaySetQuotationBoard column by column. The
                // difference is that CheckLabelChange is called with false and its results are
                // discarded, so this method never moves the event line.
                this.changeLableValueInvoke(this.labName[index], info.ID + " " + info.Name);
                ((LabelColorQuotation) this.labName[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labUpDownPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labUpDownRange[index].Tag).qb = info;
                ((LabelColorQuotation) this.labOpeningPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labMaxPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labMinPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillAmount[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillAllAmount[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailBuyPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailSalePrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailBuySheet[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailSaleSheet[index].Tag).qb = info;
                ((LabelColorQuotation) this.labTime[index].Tag).qb = info;
                this.CompareReferPrice(this.labBailBuyPrice[index], info.BailBuyPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labBailBuyPrice[index], this.FormatStockZeroNumber(info.BailBuyPrice), false);
                this.CompareReferPrice(this.labBailSalePrice[index], info.BailSellPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labBailSalePrice[index], this.FormatStockZeroNumber(info.BailSellPrice), false);
                this.CompareReferPrice(this.labFillPrice[index], info.FillPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labFillPrice[index], this.FormatStockZeroNumber(info.FillPrice), false);
                this.CompareAmount(this.labFillAmount[index], info);
                this.CheckLabelChange(this.labFillAmount[index], info.UnitQuantity, false);
                this.CheckLabelChange(this.labUpDownPrice[index], this.FormatStockUpDownPrice(this.labUpDownPrice[index], info.UpDownPrice), false);
                this.CheckLabelChange(this.labUpDownRange[index], this.FormatUpDownRange(this.labUpDownRange[index], info.UpDownRange), false);
                this.CheckLabelChange(this.labBailBuySheet[index], info.BailBuyQuantity.ToString(), false);
                this.CheckLabelChange(this.labBailSaleSheet[index], info.BailSellQuantity.ToString(), false);
                this.CheckLabelChange(this.labFillAllAmount[index], info.TotalQuantity, false);
                this.CompareReferPrice(this.labOpeningPrice[index], info.OpeningPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labOpeningPrice[index], this.FormatStockZeroNumber(info.OpeningPrice), false);
                this.CompareReferPrice(this.labMaxPrice[index], info.TodayMaxPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labMaxPrice[index], this.FormatStockZeroNumber(info.TodayMaxPrice), false);
                this.CompareReferPrice(this.labMinPrice[index], info.TodayMinPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labMinPrice[index], this.FormatStockZeroNumber(info.TodayMinPrice), false);
                this.changeLableValueInvoke(this.labAfterQuantity[index], info.AfterQuantity);
                this.changeLableValueInvoke(this.labTime[index], info.ProcessTime);
                this.changeLableValueInvoke(this.labStrikePrice[index], "");
                this.changeLableValueInvoke(this.labSettingDate[index], info.SettingDate);
                this.changeLableValueInvoke(this.labMandateKind[index], info.MandateKind);
                this.changeLableValueInvoke(this.labSettlementPrice[index], "");
                this.changeLableValueInvoke(this.labOpenInterest[index], info.OpenInterest);
                this.changeLableValueInvoke(this.labDiffTime[index], info.DiffTime);
                // displayTime is written only after the whole row was drawn. A quote stopped by
                // the pause or range checks, or by an exception, leaves the previous displayTime
                // even though dataTime has advanced.
                this.mQuotationList[SerialNo].displayTime = DateTime.Now;
            }
            catch (NullReferenceException)
            {
            }
            catch (Exception exception)
            {
                // Null references are swallowed here without any log entry, unlike in
                // displaySetQuotationBoard; every other exception is logged in full.
                EventLogs.WriteErrorLog("傳入一個SetQuotationBoard的Message以及要設定的欄位編號，去設定某一個欄位的行情報價(股票) : " + exception.ToString(), this.assemblyname);
            }
        }

        /// <summary>
        /// Finds the slot for a Taiwan futures head quote by its future key instead of a serial
        /// number. It then replaces the matching oldList entry with the new quote, stores it and
        /// redraws the full row, including the contract columns.
        /// </summary>
        public void _SetQuotationBoardByTaiwanFutureHead(QuotationBoard info)
        {
            if (info == null)
            {
                return;
            }
            try
            {
                if (this.flagStop)
                {
                    return;
                }
                int index = -1;
                // A linear search of oldList in order. The first entry whose fKey is non-null and
                // matches wins, so with duplicate keys the later entries are never updated.
                // Entries with a null fKey are skipped.
                for (int i = 0; i < this.oldList.Count; i++)
                {
                    QuotationBoard board = (QuotationBoard) this.oldList[i];
                    if ((board.fKey != null) && info.CompareFutureKey(board.fKey))
                    {
                        index = i;
                        // Replacing the matched entry means later lookups compare against this
                        // quote's fKey. The key-based Data overload leaves the entry as it was.
                        this.oldList[i] = info;
                        break;
                    }
                }
                // A quote whose key matches no entry is dropped without being stored or logged.
                if (index == -1)
                {
                    return;
                }
                // The oldList position is treated like a serial number and mapped through
                // aContrastList to the storage slot.
                index = this.aContrastList[index];
                this.mQuotationList[index].info = info;
                this.mQuotationList[index].dataTime = DateTime.Now;
                // As in the other overloads, a pause comes after storing, so the stored quote
                // stays current while nothing is drawn.
                if (this.PauseFlag)
                {
                    return;
                }
                // This inner try swallows any exception raised while drawing, without logging it.
                // A failure leaves the row partly updated and skips the displayTime stamp. The
                // return statements inside it still leave the method directly.
                try
                {
                    if ((index < this.mDisplayStart) || (index > this.mDisplayEnd))
                    {
                        return;
                    }
                    // Example: slot 5 with mDisplayStart 0 gives label row 6.
                    int row = (index - this.mDisplayStart) + 1;
                    if (row >= this.labName.Length)
                    {
                        return;
                    }
                    // Futures rows show only the name, without the ID prefix used for stock rows.
                    this.changeLableValueInvoke(this.labName[row], info.Name);
                    ((LabelColorQuotation) this.labName[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labFillPrice[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labUpDownPrice[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labUpDownRange[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labOpeningPrice[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labMaxPrice[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labMinPrice[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labFillAmount[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labFillAllAmount[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labBailBuyPrice[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labBailSalePrice[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labBailBuySheet[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labBailSaleSheet[row].Tag).qb = info;
                    ((LabelColorQuotation) this.labTime[row].Tag).qb = info;
                    this.CompareReferPrice(this.labBailBuyPrice[row], info.BailBuyPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    // The BailBuyPrice and BailSellPrice texts are assigned straight to Text from
                    // displayValue, which receives the whole quote with the price. They skip
                    // CheckLabelChange; only the fill, opening, max and min prices go through it.
                    this.labBailBuyPrice[row].Text = this.displayValue(info, info.BailBuyPrice);
                    this.CompareReferPrice(this.labBailSalePrice[row], info.BailSellPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    this.labBailSalePrice[row].Text = this.displayValue(info, info.BailSellPrice);
                    this.CompareReferPrice(this.labFillPrice[row], info.FillPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    this.CheckLabelChange(this.labFillPrice[row], this.displayValue(info, info.FillPrice), false);
                    // This overload writes UnitQuantity directly and never calls CompareAmount,
                    // unlike the overload that takes SerialNo.
                    this.labFillAmount[row].Text = info.UnitQuantity;
                    // Futures use FormatUpDownPrice with the quote's FixPoint and Denominator,
                    // whereas stock rows use FormatStockUpDownPrice with the value alone.
                    this.CheckLabelChange(this.labUpDownPrice[row], this.FormatUpDownPrice(this.labUpDownPrice[row], info.UpDownPrice, info.FixPoint, info.Denominator), false);
                    this.CheckLabelChange(this.labUpDownRange[row], this.FormatUpDownRange(this.labUpDownRange[row], info.UpDownRange), false);
                    this.labBailBuySheet[row].Text = info.BailBuyQuantity.ToString();
                    this.labBailSaleSheet[row].Text = info.BailSellQuantity.ToString();
                    this.labFillAllAmount[row].Text = info.TotalQuantity;
                    this.CompareReferPrice(this.labOpeningPrice[row], info.OpeningPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    this.CheckLabelChange(this.labOpeningPrice[row], this.displayValue(info, info.OpeningPrice), false);
                    this.CompareReferPrice(this.labMaxPrice[row], info.TodayMaxPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    this.CheckLabelChange(this.labMaxPrice[row], this.displayValue(info, info.TodayMaxPrice), false);
                    this.CompareReferPrice(this.labMinPrice[row], info.TodayMinPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    this.CheckLabelChange(this.labMinPrice[row], this.displayValue(info, info.TodayMinPrice), false);
                    // StrikePrice and SettlementPrice go through the three-argument displayValue
                    // with 0 as the extra argument; the stock methods blank these two columns
                    // instead.
                    this.labStrikePrice[row].Text = this.displayValue(info, info.StrikePrice, 0);
                    this.labSettingDate[row].Text = info.SettingDate;
                    this.labMandateKind[row].Text = info.MandateKind;
                    this.labSettlementPrice[row].Text = this.displayValue(info, info.SettlementPrice, 0);
                    this.labOpenInterest[row].Text = info.OpenInterest;
                    this.labDiffTime[row].Text = info.DiffTime;
                    this.labTime[row].Text = info.ProcessTime;
                    // Reached only when the whole row was drawn without an exception.
                    this.mQuotationList[index].displayTime = DateTime.Now;
                }
                catch (Exception)
                {
                }
            }
            catch (OverflowException)
            {
            }
            catch (NullReferenceException)
            {
            }
            catch (Exception exception)
            {
                // In the outer block, overflow and null-reference exceptions are swallowed
                // silently and anything else is logged in full.
                EventLogs.WriteErrorLog("設定台灣期貨的HEAD : " + exception.ToString(), this.assemblyname);
            }
        }

        /// <summary>
        /// Works like the key-based head overload, with three differences. The slot comes from
        /// mapping SerialNo through aContrastList, oldList is neither searched nor changed, and
        /// CompareAmount is called for the fill quantity.
        /// </summary>
        public void _SetQuotationBoardByTaiwanFutureHead(QuotationBoard info, int SerialNo)
        {
            if (info == null)
            {
                return;
            }
            try
            {
                if (this.flagStop)
                {
                    return;
                }
                // An out-of-range SerialNo throws here; the last catch logs it, since it is
                // neither an overflow nor a null reference.
                SerialNo = this.aContrastList[SerialNo];
                this.mQuotationList[SerialNo].info = info;
                this.mQuotationList[SerialNo].dataTime = DateTime.Now;
                if (this.PauseFlag)
                {
                    return;
                }
                if ((SerialNo < this.mDisplayStart) || (SerialNo > this.mDisplayEnd))
                {
                    return;
                }
                int index = (SerialNo - this.mDisplayStart) + 1;
                if (index >= this.labName.Length)
                {
                    return;
                }
                // There is no inner try in this overload. A drawing failure therefore reaches the
                // outer catches, and any exception other than overflow or null reference is
                // logged.
                this.labName[index].Text = info.Name;
                ((LabelColorQuotation) this.labName[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labUpDownPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labUpDownRange[index].Tag).qb = info;
                ((LabelColorQuotation) this.labOpeningPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labMaxPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labMinPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillAmount[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillAllAmount[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailBuyPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailSalePrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailBuySheet[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailSaleSheet[index].Tag).qb = info;
                ((LabelColorQuotation) this.labTime[index].Tag).qb = info;
                this.CompareReferPrice(this.labBailBuyPrice[index], info.BailBuyPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.labBailBuyPrice[index].Text = this.displayValue(info, info.BailBuyPrice);
                this.CompareReferPrice(this.labBailSalePrice[index], info.BailSellPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.labBailSalePrice[index].Text = this.displayValue(info, info.BailSellPrice);
                this.CompareReferPrice(this.labFillPrice[index], info.FillPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labFillPrice[index], this.displayValue(info, info.FillPrice), false);
                this.CompareAmount(this.labFillAmount[index], info);
                this.labFillAmount[index].Text = info.UnitQuantity;
                this.CheckLabelChange(this.labUpDownPrice[index], this.FormatUpDownPrice(this.labUpDownPrice[index], info.UpDownPrice, info.FixPoint, info.Denominator), false);
                this.CheckLabelChange(this.labUpDownRange[index], this.FormatUpDownRange(this.labUpDownRange[index], info.UpDownRange), false);
                this.labBailBuySheet[index].Text = info.BailBuyQuantity.ToString();
                this.labBailSaleSheet[index].Text = info.BailSellQuantity.ToString();
                this.labFillAllAmount[index].Text = info.TotalQuantity;
                this.CompareReferPrice(this.labOpeningPrice[index], info.OpeningPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labOpeningPrice[index], this.displayValue(info, info.OpeningPrice), false);
                this.CompareReferPrice(this.labMaxPrice[index], info.TodayMaxPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labMaxPrice[index], this.displayValue(info, info.TodayMaxPrice), false);
                this.CompareReferPrice(this.labMinPrice[index], info.TodayMinPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labMinPrice[index], this.displayValue(info, info.TodayMinPrice), false);
                this.labStrikePrice[index].Text = this.displayValue(info, info.StrikePrice, 0);
                this.labSettingDate[index].Text = info.SettingDate;
                this.labMandateKind[index].Text = info.MandateKind;
                this.labSettlementPrice[index].Text = this.displayValue(info, info.SettlementPrice, 0);
                this.labOpenInterest[index].Text = info.OpenInterest;
                this.labDiffTime[index].Text = info.DiffTime;
                this.labTime[index].Text = info.ProcessTime;
                // The displayTime stamp goes to the mapped slot, the same one whose info and
                // dataTime were refreshed above.
                this.mQuotationList[SerialNo].displayTime = DateTime.Now;
            }
            catch (OverflowException)
            {
            }
            catch (NullReferenceException)
            {
            }
            catch (Exception exception)
            {
                EventLogs.WriteErrorLog("設定台灣期貨的HEAD : " + exception.ToString(), this.assemblyname);
            }
        }

        /// <summary>
        /// Handles a Taiwan futures data quote found by future key. Only the trading columns are
        /// redrawn: the bail prices and quantities, fill price and amount, up/down values, total
        /// amount and time. Name, opening, max, min and the contract columns keep their text,
        /// although their tags still receive the new quote.
        /// </summary>
        public void SetQuotationBoardByTaiwanFutureData(QuotationBoard info)
        {
            // Collects the CheckLabelChange results, all called with true as in
            // displaySetQuotationBoard, to decide whether the event line moves.
            bool isChanged = false;
            int serialNo = -1;
            if (info == null)
            {
                return;
            }
            try
            {
                if (this.flagStop)
                {
                    return;
                }
                // The lookup and storing run in their own try. A failure is logged by message, and
                // execution continues to the pause and range checks with whatever serialNo holds
                // at that point.
                try
                {
                    // The lookup matches on fKey like the head overload but leaves the oldList
                    // entry in place, so oldList keeps whatever quote was stored there before.
                    serialNo = -1;
                    for (int i = 0; i < this.oldList.Count; i++)
                    {
                        QuotationBoard board = (QuotationBoard) this.oldList[i];
                        if ((board.fKey != null) && info.CompareFutureKey(board.fKey))
                        {
                            serialNo = i;
                            break;
                        }
                    }
                    // With no match, nothing is stored, drawn or logged, because this return
                    // leaves the whole method.
                    if (serialNo == -1)
                    {
                        return;
                    }
                    serialNo = this.aContrastList[serialNo];
                    this.mQuotationList[serialNo].info = info;
                    this.mQuotationList[serialNo].dataTime = DateTime.Now;
                }
                catch (Exception exception)
                {
                    // After this log entry serialNo is still -1 if the failure came before a
                    // match. The range check below then returns for any mDisplayStart of zero or
                    // more.
                    EventLogs.WriteLine("SetQuotationBoardByTaiwanFutureData() step 1 : " + exception.Message);
                }
                // As in the other overloads, the stored quote survives a pause.
                if (this.PauseFlag)
                {
                    return;
                }
                if ((serialNo < this.mDisplayStart) || (serialNo > this.mDisplayEnd))
                {
                    return;
                }
                int index = (serialNo - this.mDisplayStart) + 1;
                if (index >= this.labName.Length)
                {
                    return;
                }
                ((LabelColorQuotation) this.labName[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labUpDownPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labUpDownRange[index].Tag).qb = info;
                ((LabelColorQuotation) this.labOpeningPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labMaxPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labMinPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillAmount[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillAllAmount[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailBuyPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailSalePrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailBuySheet[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailSaleSheet[index].Tag).qb = info;
                ((LabelColorQuotation) this.labTime[index].Tag).qb = info;
                // Bail prices here go through CheckLabelChange with displayValue text, whereas the
                // head overloads assign them directly without a change check.
                this.CompareReferPrice(this.labBailBuyPrice[index], info.BailBuyPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                isChanged |= this.CheckLabelChange(this.labBailBuyPrice[index], this.displayValue(info, info.BailBuyPrice), true);
                this.CompareReferPrice(this.labBailSalePrice[index], info.BailSellPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                isChanged |= this.CheckLabelChange(this.labBailSalePrice[index], this.displayValue(info, info.BailSellPrice), true);
                this.CompareReferPrice(this.labFillPrice[index], info.FillPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                isChanged |= this.CheckLabelChange(this.labFillPrice[index], this.displayValue(info, info.FillPrice), true);
                this.CompareAmount(this.labFillAmount[index], info);
                isChanged |= this.CheckLabelChange(this.labFillAmount[index], info.UnitQuantity, true);
                isChanged |= this.CheckLabelChange(this.labUpDownPrice[index], this.FormatUpDownPrice(this.labUpDownPrice[index], info.UpDownPrice, info.FixPoint, info.Denominator), true);
                isChanged |= this.CheckLabelChange(this.labUpDownRange[index], this.FormatUpDownRange(this.labUpDownRange[index], info.UpDownRange), true);
                isChanged |= this.CheckLabelChange(this.labBailBuySheet[index], info.BailBuyQuantity.ToString(), true);
                isChanged |= this.CheckLabelChange(this.labBailSaleSheet[index], info.BailSellQuantity.ToString(), true);
                isChanged |= this.CheckLabelChange(this.labFillAllAmount[index], info.TotalQuantity, true);
                // Time is assigned straight to Text and is outside the change check, so an update
                // that only changes the time never moves the event line.
                this.labTime[index].Text = info.ProcessTime;
                // displayTime is stamped before the event line is moved, so an exception from
                // SetPicEventLineLocation still leaves the slot marked as displayed.
                this.mQuotationList[serialNo].displayTime = DateTime.Now;
                // If any of the nine CheckLabelChange calls above returned true, the event line is
                // placed under the name label of this row, 4 pixels in from its left edge.
                if (isChanged)
                {
                    this.SetPicEventLineLocation(new Point(this.labName[index].Left + 4, this.labName[index].Bottom));
                }
            }
            catch (OverflowException)
            {
            }
            catch (NullReferenceException)
            {
            }
            catch (Exception exception)
            {
                EventLogs.WriteErrorLog("設定台灣期貨的Data : " + exception.ToString(), this.assemblyname);
            }
        }

        /// <summary>
        /// Serial-number version of the data update. It maps SerialNo through aContrastList, stores
        /// the quote and redraws the same trading columns. It passes false to CheckLabelChange,
        /// discards the results and never moves the event line.
        /// </summary>
        public void SetQuotationBoardByTaiwanFutureData(QuotationBoard info, int SerialNo)
        {
            if (info == null)
            {
                return;
            }
            try
            {
                if (this.flagStop)
                {
                    return;
                }
                // An out-of-range SerialNo throws here and is logged by the last catch.
                SerialNo = this.aContrastList[SerialNo];
                this.mQuotationList[SerialNo].info = info;
                this.mQuotationList[SerialNo].dataTime = DateTime.Now;
                if (this.PauseFlag)
                {
                    return;
                }
                if ((SerialNo < this.mDisplayStart) || (SerialNo > this.mDisplayEnd))
                {
                    return;
                }
                int index = (SerialNo - this.mDisplayStart) + 1;
                if (index >= this.labName.Length)
                {
                    return;
                }
                ((LabelColorQuotation) this.labName[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labUpDownPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labUpDownRange[index].Tag).qb = info;
                ((LabelColorQuotation) this.labOpeningPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labMaxPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labMinPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillAmount[index].Tag).qb = info;
                ((LabelColorQuotation) this.labFillAllAmount[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailBuyPrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailSalePrice[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailBuySheet[index].Tag).qb = info;
                ((LabelColorQuotation) this.labBailSaleSheet[index].Tag).qb = info;
                ((LabelColorQuotation) this.labTime[index].Tag).qb = info;
                // The same trading columns as the key-based data overload are updated, with
                // CompareReferPrice still run before each price text.
                this.CompareReferPrice(this.labBailBuyPrice[index], info.BailBuyPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labBailBuyPrice[index], this.displayValue(info, info.BailBuyPrice), false);
                this.CompareReferPrice(this.labBailSalePrice[index], info.BailSellPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labBailSalePrice[index], this.displayValue(info, info.BailSellPrice), false);
                this.CompareReferPrice(this.labFillPrice[index], info.FillPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                this.CheckLabelChange(this.labFillPrice[index], this.displayValue(info, info.FillPrice), false);
                this.CompareAmount(this.labFillAmount[index], info);
                this.CheckLabelChange(this.labFillAmount[index], info.UnitQuantity, false);
                this.CheckLabelChange(this.labUpDownPrice[index], this.FormatUpDownPrice(this.labUpDownPrice[index], info.UpDownPrice, info.FixPoint, info.Denominator), false);
                this.CheckLabelChange(this.labUpDownRange[index], this.FormatUpDownRange(this.labUpDownRange[index], info.UpDownRange), false);
                this.CheckLabelChange(this.labBailBuySheet[index], info.BailBuyQuantity.ToString(), false);
                this.CheckLabelChange(this.labBailSaleSheet[index], info.BailSellQuantity.ToString(), false);
                this.CheckLabelChange(this.labFillAllAmount[index], info.TotalQuantity, false);
                // Time bypasses CheckLabelChange, as in the key-based data overload.
                this.labTime[index].Text = info.ProcessTime;
                this.mQuotationList[SerialNo].displayTime = DateTime.Now;
            }
            catch (OverflowException)
            {
            }
            catch (NullReferenceException)
            {
            }
            catch (Exception exception)
            {
                EventLogs.WriteErrorLog("設定台灣期貨的Data : " + exception.ToString(), this.assemblyname);
            }
        }

        /// <summary>
        /// Stores a world futures head quote found by future key and replaces the matching oldList
        /// entry. It draws nothing itself and checks neither PauseFlag nor the display window.
        /// </summary>
        public void SetQuotationBoardByWorldFutureHead(QuotationBoard info)
        {
            // The initial 0 is overwritten with -1 before the search, so it is never used as a
            // slot.
            int index = 0;
            if (info == null)
            {
                return;
            }
            try
            {
                if (this.flagStop)
                {
                    return;
                }
                // Same first-match search over oldList as the Taiwan head overload; entries with a
                // null fKey are skipped.
                index = -1;
                for (int i = 0; i < this.oldList.Count; i++)
                {
                    QuotationBoard board = (QuotationBoard) this.oldList[i];
                    if ((board.fKey != null) && info.CompareFutureKey(board.fKey))
                    {
                        index = i;
                        this.oldList[i] = info;
                        break;
                    }
                }
                // With no match, the quote is dropped silently and oldList is left unchanged.
                if (index != -1)
                {
                    index = this.aContrastList[index];
                    this.mQuotationList[index].info = info;
                    this.mQuotationList[index].dataTime = DateTime.Now;
                }
            }
            catch (Exception exception)
            {
                // Every exception here, null references included, is logged by message only and
                // then swallowed.
                EventLogs.WriteLine("SetQuotationBoardByWorldFutureHead() : " + exception.Message);
            }
        }
    }
}
