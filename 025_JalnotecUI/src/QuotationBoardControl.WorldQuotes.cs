/*
 * Applies international futures and options quotes to a board of label rows. The set methods find
 * the row, either by matching the board's key against oldList or from an index the caller gives,
 * and map it through aContrastList to a position in mQuotationList. They store the board and its
 * arrival time there, then fill that row's labels when the board is not paused and the position is
 * on screen. The display methods take a position already in mQuotationList terms and only refresh
 * labels, returning whether the row was drawn. flagStop stops caching as well as display, while
 * PauseFlag stops only the label work.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.Common;
using Jalnotec.Analyze;
using Jalnotec.Messages;
using Jalnotec.Stocks;

namespace Jalnotec.UI
{
	public partial class QuotationBoardControl :System.Windows.Forms.UserControl , IGrid
	{
        #region 國際期貨
        #region 設定索引用的HEAD
        //設定國際選擇權的HEAD
        public void _SetQuotationBoardByWorldOptionHead(QuotationBoard info)
        {
            // A null board is ignored before any lookup, so neither oldList nor mQuotationList
            // changes.
            if (info == null)
                return;
            try
            {
                // flagStop is checked before the cache write, so a stopped board neither stores
                // nor shows the update; PauseFlag is checked only after the cache write further
                // down.
                if (flagStop) return;
                // -1 means no match; the linear scan compares each cached board's fKey with the
                // incoming board through CompareFutureKey, and the first hit ends the search.
                int SerialNo=-1;
                for(int i=0; i<oldList.Count; i++)
                {
                    QuotationBoard oldqb = (QuotationBoard)oldList[i];
                    // Entries whose fKey is null are skipped rather than compared; a failed cast
                    // here is not caught locally and ends in the general catch, which writes to
                    // the error log.
                    if (oldqb.fKey != null && info.CompareFutureKey(oldqb.fKey))
                    {
                        SerialNo = i;
                        // The incoming board replaces the old entry, so the next key search
                        // compares against this update.
                        oldList[i] = info;
                        break;
                    }
                }
                // An unknown key returns without touching the cache or the labels.
                if (SerialNo==-1)
                    return;
                // aContrastList maps the oldList index to the row position in mQuotationList; the
                // display range below is compared against this mapped value, not against the
                // oldList index.
                SerialNo=aContrastList[SerialNo];
                {
                    (mQuotationList[SerialNo]).info = info;
                    (mQuotationList[SerialNo]).dataTime = DateTime.Now;
                }

                // Returning after the cache write means a paused board still holds the latest data
                // in mQuotationList; only the labels keep their old text.
                if (this.PauseFlag == true) return;
                //如果在正顯示中的話,設定label的值也顯示出來
                if (SerialNo>=mDisplayStart && SerialNo<=mDisplayEnd)
                {
                    // Label rows are counted from 1: with mDisplayStart 10 and SerialNo 12, count
                    // is 3, and the first visible entry lands at index 1.
                    int  count = (SerialNo-mDisplayStart+1) ;
                    // Only labName's length is checked; every other label array is indexed with
                    // the same count, so they all need at least as many rows.
                    if (count>=labName.Length)
                        return;
                    // After the name, the Tag of each of fourteen columns in this row is cast to
                    // LabelColorQuotation and handed this board; a Tag of any other type throws
                    // and ends in the catch blocks below.
                    labName[count].Text = info.Name;
                    //用來改變顏色的時候用的
                    ((LabelColorQuotation)labName[count].Tag).qb = info;
                    ((LabelColorQuotation)labFillPrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labUpDownPrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labUpDownRange[count].Tag).qb = info;
                    ((LabelColorQuotation)labOpeningPrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labMaxPrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labMinPrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labFillAmount[count].Tag).qb = info;
                    ((LabelColorQuotation)labFillAllAmount[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuyPrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailSalePrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuySheet[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailSaleSheet[count].Tag).qb = info;
                    ((LabelColorQuotation)labTime[count].Tag).qb = info;

                    // For each price column, CompareReferPrice gets the label, the price, the
                    // reference price and both limit prices before the text is set, and this order
                    // is the same for every price.
                    CompareReferPrice(labBailBuyPrice[count], info.BailBuyPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
                    // Bid and ask prices are written straight to Text, while the fill, opening,
                    // high and low prices go through CheckLabelChange with false.
                    labBailBuyPrice[count].Text = displayValue(info, info.BailBuyPrice);

                    CompareReferPrice(labBailSalePrice[count], info.BailSellPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice);
                    labBailSalePrice[count].Text = displayValue(info, info.BailSellPrice);


                    CompareReferPrice(labFillPrice[count], info.FillPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
                    CheckLabelChange(labFillPrice[count], displayValue(info, info.FillPrice),false );


                    // CompareAmount receives the whole board before the unit quantity text is
                    // written.
                    CompareAmount(labFillAmount[count], info);
                    labFillAmount[count].Text = info.UnitQuantity ;


                    // FormatUpDownPrice takes the label as well as the change, FixPoint and
                    // Denominator, and its result goes through CheckLabelChange like the other
                    // compared fields.
                    CheckLabelChange(labUpDownPrice[count], FormatUpDownPrice(labUpDownPrice[count], info.UpDownPrice, info.FixPoint, info.Denominator),false);
                    CheckLabelChange(labUpDownRange[count], FormatUpDownRange(labUpDownRange[count],  info.UpDownRange),false);

                    // Bid and ask sizes are converted with ToString, while UnitQuantity and
                    // TotalQuantity are assigned as they are.
                    labBailBuySheet[count].Text = info.BailBuyQuantity.ToString() ;
                    labBailSaleSheet[count].Text = info.BailSellQuantity.ToString() ;

                    labFillAllAmount[count].Text = info.TotalQuantity ;

                    CompareReferPrice(this.labOpeningPrice[count], info.OpeningPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
                    CheckLabelChange(labOpeningPrice[count], displayValue(info , info.OpeningPrice),false );

                    CompareReferPrice(labMaxPrice[count], info.TodayMaxPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
                    CheckLabelChange(labMaxPrice[count], displayValue(info, info.TodayMaxPrice),false );

                    CompareReferPrice(labMinPrice[count], info.TodayMinPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
                    CheckLabelChange(labMinPrice[count], displayValue(info, info.TodayMinPrice),false );

                    // The strike price is formatted with an extra argument of 0; the remaining
                    // contract fields get text only, with no CompareReferPrice step.
                    labStrikePrice[count].Text = displayValue(info, info.StrikePrice,0);
                    labSettingDate[count].Text = info.SettingDate;
                    labMandateKind[count].Text = info.MandateKind;
                    labSettlementPrice[count].Text = displayValue(info, info.SettlementPrice);
                    labOpenInterest[count].Text = info.OpenInterest;
                    labDiffTime[count].Text = info.DiffTime;
                    labTime[count].Text = info.ProcessTime;


                    //加註dataTime 有什麼訊息進來時間
                    mQuotationList[SerialNo].displayTime = DateTime.Now;

                }
            }
            catch(System.OverflowException)
            {}
            catch(System.NullReferenceException)
            {}
            catch(System.Exception ex)
            {
                // Overflow and null-reference errors are dropped silently above; any other
                // exception goes to the error log with this label and the full exception text.
                Jalnotec.Common.EventLogs.WriteErrorLog("設定國際選擇權的HEAD : " + ex.ToString() );
            }
        }

        //設定國際期貨的HEAD
		public void SetQuotationBoardByWorldFutureHead(QuotationBoard info,int SerialNo)
		{
			// Here SerialNo is an index the caller supplies instead of the result of a key search,
			// so oldList is neither searched nor replaced.
			if (info == null) return;
			try
			{
                if (this.flagStop) return;
                // An index outside aContrastList or mQuotationList throws and lands in the general
                // catch, which writes to the error log.
                SerialNo=aContrastList[SerialNo];
                {
                    (mQuotationList[SerialNo]).info = info;
                    (mQuotationList[SerialNo]).dataTime = DateTime.Now;
                }

				// The cache write above runs even while paused, as in the key-based option method.
				if (this.PauseFlag == true) return;
				//如果在正顯示中的話,設定label的值也顯示出來
			    if (SerialNo>=mDisplayStart && SerialNo<=mDisplayEnd)
				{
					// Same row arithmetic as the other methods: position minus mDisplayStart plus
					// 1, with a bound check against labName only.
					int  count = (SerialNo-mDisplayStart+1) ;
                    if (count >= labName.Length )
                        return;
					// A null name is replaced by an empty string on the board itself, so any later
					// reader of info.Name also sees an empty string.
					if (info.Name==null)
						info.Name="";
					labName[count].Text = info.Name;
                    // The name column only ever widens: when the text needs more room than the
                    // label has, the label and panelName both take PreferredWidth, and shorter
                    // names leave the width alone.
                    if (labName[count].PreferredWidth > labName[count].Width)
                    {
                        labName[count].Width = labName[count].PreferredWidth;
                        panelName.Width = labName[count].Width;
                    }
					//用來改變顏色的時候用的
					((LabelColorQuotation)labName[count].Tag).qb = info;
					((LabelColorQuotation)labFillPrice[count].Tag).qb = info;
					((LabelColorQuotation)labUpDownPrice[count].Tag).qb = info;
					((LabelColorQuotation)labUpDownRange[count].Tag).qb = info;
					((LabelColorQuotation)labOpeningPrice[count].Tag).qb = info;
					((LabelColorQuotation)labMaxPrice[count].Tag).qb = info;
					((LabelColorQuotation)labMinPrice[count].Tag).qb = info;
					((LabelColorQuotation)labFillAmount[count].Tag).qb = info;
					((LabelColorQuotation)labFillAllAmount[count].Tag).qb = info;
					((LabelColorQuotation)labBailBuyPrice[count].Tag).qb = info;
					((LabelColorQuotation)labBailSalePrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuySheet[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailSaleSheet[count].Tag).qb = info;
					((LabelColorQuotation)labTime[count].Tag).qb = info;

					// The price and volume steps follow the option method in the same order:
					// CompareReferPrice or CompareAmount first, then the text.
					CompareReferPrice(labBailBuyPrice[count], info.BailBuyPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					labBailBuyPrice[count].Text = displayValue(info, info.BailBuyPrice);

					CompareReferPrice(labBailSalePrice[count], info.BailSellPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice);
					labBailSalePrice[count].Text = displayValue(info, info.BailSellPrice);
					

					CompareReferPrice(labFillPrice[count], info.FillPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					CheckLabelChange(labFillPrice[count], displayValue(info, info.FillPrice), false );


					CompareAmount(labFillAmount[count], info);
					labFillAmount[count].Text = info.UnitQuantity ;


					CheckLabelChange(labUpDownPrice[count], FormatUpDownPrice(labUpDownPrice[count], info.UpDownPrice, info.FixPoint, info.Denominator),false);
					CheckLabelChange(labUpDownRange[count], FormatUpDownRange(labUpDownRange[count], info.UpDownRange), false);

					labBailBuySheet[count].Text = info.BailBuyQuantity.ToString() ;
					labBailSaleSheet[count].Text = info.BailSellQuantity.ToString() ;

					labFillAllAmount[count].Text = info.TotalQuantity;

					CompareReferPrice(this.labOpeningPrice[count], info.OpeningPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					CheckLabelChange(labOpeningPrice[count], displayValue(info ,info.OpeningPrice),false );

					CompareReferPrice(labMaxPrice[count], info.TodayMaxPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					CheckLabelChange(labMaxPrice[count], displayValue(info, info.TodayMaxPrice),false );

					CompareReferPrice(labMinPrice[count], info.TodayMinPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					CheckLabelChange(labMinPrice[count], displayValue(info, info.TodayMinPrice),false );
					
					// Both strike and settlement are formatted with the extra 0 argument here,
					// while the SerialNo-based option method passes it for neither.
					labStrikePrice[count].Text = displayValue(info, info.StrikePrice,0);
                    labSettingDate[count].Text = info.SettingDate;
                    labMandateKind[count].Text = info.MandateKind;
                    labSettlementPrice[count].Text = displayValue(info, info.SettlementPrice,0);
                    labOpenInterest[count].Text = info.OpenInterest;
                    labDiffTime[count].Text = info.DiffTime;
					labTime[count].Text = info.ProcessTime;


                    //加註dataTime 有什麼訊息進來時間
                        mQuotationList[SerialNo].displayTime = DateTime.Now;

				}
            }
            catch (System.OverflowException ex)
            {
                // Overflow and null-reference errors are written to the log with WriteLine instead
                // of being dropped, and any other exception goes to WriteErrorLog.
                Jalnotec.Common.EventLogs.WriteLine("SetQuotationBoardByWorldFutureHead(qb, SerialsNo) overflowex : " + ex.ToString());
            }
            catch (System.NullReferenceException ex)
            {
                Jalnotec.Common.EventLogs.WriteLine("SetQuotationBoardByWorldFutureHead(qb, SerialsNo) nullex : " + ex.ToString());
            }
            catch (System.Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteErrorLog("SetQuotationBoardByWorldFutureHead(qb, SerialsNo) : " + ex.ToString());
            }
        }

        //設定國際選擇權的HEAD
        public void _SetQuotationBoardByWorldOptionHead(QuotationBoard info,int SerialNo)
		{
			// Same flow as SetQuotationBoardByWorldFutureHead with a caller-supplied index, but
			// without the empty-name replacement and the label widening.
			if (info == null) return;
			try
			{
                if (this.flagStop) return;
                // The index is mapped through aContrastList before it is used for the cache and
                // the display range.
                SerialNo=aContrastList[SerialNo];
                {
                    (mQuotationList[SerialNo]).info = info;
                    (mQuotationList[SerialNo]).dataTime = DateTime.Now;
                }

				if (this.PauseFlag == true) return;
				//如果在正顯示中的話,設定label的值也顯示出來
			    if (SerialNo>=mDisplayStart && SerialNo<=mDisplayEnd)
				{
					int  count = (SerialNo-mDisplayStart+1) ;
                    if (count >= labName.Length )
                        return ;
					
					labName[count].Text = info.Name;
					//用來改變顏色的時候用的
					((LabelColorQuotation)labName[count].Tag).qb = info;
					((LabelColorQuotation)labFillPrice[count].Tag).qb = info;
					((LabelColorQuotation)labUpDownPrice[count].Tag).qb = info;
					((LabelColorQuotation)labUpDownRange[count].Tag).qb = info;
					((LabelColorQuotation)labOpeningPrice[count].Tag).qb = info;
					((LabelColorQuotation)labMaxPrice[count].Tag).qb = info;
					((LabelColorQuotation)labMinPrice[count].Tag).qb = info;
					((LabelColorQuotation)labFillAmount[count].Tag).qb = info;
					((LabelColorQuotation)labFillAllAmount[count].Tag).qb = info;
					((LabelColorQuotation)labBailBuyPrice[count].Tag).qb = info;
					((LabelColorQuotation)labBailSalePrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuySheet[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailSaleSheet[count].Tag).qb = info;
					((LabelColorQuotation)labTime[count].Tag).qb = info;

					CompareReferPrice(labBailBuyPrice[count], info.BailBuyPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					labBailBuyPrice[count].Text = displayValue(info, info.BailBuyPrice);

					CompareReferPrice(labBailSalePrice[count], info.BailSellPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice);
					labBailSalePrice[count].Text = displayValue(info, info.BailSellPrice);
					

					CompareReferPrice(labFillPrice[count], info.FillPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					CheckLabelChange(labFillPrice[count], displayValue(info, info.FillPrice),false );


					CompareAmount(labFillAmount[count], info);
					labFillAmount[count].Text = info.UnitQuantity ;


					CheckLabelChange(labUpDownPrice[count], FormatUpDownPrice(labUpDownPrice[count], info.UpDownPrice, info.FixPoint, info.Denominator),false);
					CheckLabelChange(labUpDownRange[count], FormatUpDownRange(labUpDownRange[count], info.UpDownRange), false);

					labBailBuySheet[count].Text = info.BailBuyQuantity.ToString() ;
					labBailSaleSheet[count].Text = info.BailSellQuantity.ToString() ;

					labFillAllAmount[count].Text = info.TotalQuantity;

					CompareReferPrice(this.labOpeningPrice[count], info.OpeningPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					CheckLabelChange(labOpeningPrice[count], displayValue(info ,info.OpeningPrice),false );

					CompareReferPrice(labMaxPrice[count], info.TodayMaxPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					CheckLabelChange(labMaxPrice[count], displayValue(info, info.TodayMaxPrice),false );

					CompareReferPrice(labMinPrice[count], info.TodayMinPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					CheckLabelChange(labMinPrice[count], displayValue(info, info.TodayMinPrice),false );
					
					// Strike and settlement prices here use displayValue without the extra
					// argument.
					labStrikePrice[count].Text = displayValue(info, info.StrikePrice);
                    labSettingDate[count].Text = info.SettingDate;
                    labMandateKind[count].Text = info.MandateKind;
                    labSettlementPrice[count].Text = displayValue(info, info.SettlementPrice);
                    labOpenInterest[count].Text = info.OpenInterest;
                    labDiffTime[count].Text = info.DiffTime;
					labTime[count].Text = info.ProcessTime;


                    //加註dataTime 有什麼訊息進來時間
                        mQuotationList[SerialNo].displayTime = DateTime.Now;

				}
            }
            catch(System.OverflowException)
            {}
            catch(System.NullReferenceException)
            {}
            catch(System.Exception ex)
            {
                // Overflow and null-reference errors are dropped silently, and the log label is
                // the same text as in the key-based option method.
                Jalnotec.Common.EventLogs.WriteErrorLog("設定國際選擇權的HEAD : " + ex.ToString() );
            }
		}
		#endregion

        #region 設定資料和顯示
        //設定資料
        public void SetQuotationBoardByWorldFutureData(QuotationBoard info)
        {
            // Only caches the update: after finding the row by key it stores the board and the
            // time in mQuotationList and changes no label, so one of the display methods has to
            // run to show the data.
            int SerialNo = 0;
            if (info == null) return;
            try
            {
                if (this.flagStop) return;

                // The -1 marker is set inside the try, so a scan that finds no match returns
                // before aContrastList is read.
                SerialNo = -1;
                for (int i = 0; i < this.oldList.Count; i++)
                {
                    try
                    {
                        // Each step of the scan has its own try: if the cast fails, oldqb stays
                        // null, the key check then throws and is logged, and the loop goes on to
                        // the next entry instead of ending the search.
                        QuotationBoard oldqb = null;
                        try
                        {
                            oldqb = (QuotationBoard)oldList[i];
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("SetQuotationBoardByWorldFutureData() for get from oldList : " + ex.Message);
                        }

                        try
                        {
                            //兩種結構比較
                            if (oldqb.fKey != null && info.CompareFutureKey(oldqb.fKey))
                            {
                                // Unlike the key-based option lookup, the matched oldList entry is
                                // kept as it is; only its position is used.
                                SerialNo = i;
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("SetQuotationBoardByWorldFutureData() for if : " + ex.Message);
                        }
                    }
                    catch (Exception ex)
                    {
                        EventLogs.WriteLine("SetQuotationBoardByWorldFutureData() for : " + ex.Message);
                    }
                }
                if (SerialNo == -1)
                    return;
                // A failed mapping or cache index goes to the outer catch, which logs only
                // ex.Message through WriteLine.
                SerialNo = aContrastList[SerialNo];

                {
                    (mQuotationList[SerialNo]).info = info;
                    (mQuotationList[SerialNo]).dataTime = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                // Every error in this method is logged with WriteLine, and none reaches the error
                // log.
                EventLogs.WriteLine("SetQuotationBoardByWorldFutureData()" + ex.Message);
            }
        }


        /// <summary>
        /// 新的國際版修改
        /// 只傳回是否成功刷新，呼叫的人要決定是否要呼叫刷新treelib
        /// 增加未刷新的展現
        /// </summary>
        public bool displayQuotationBoardByWorldFutureData(QuotationBoard info, int SerialNo)
        {
            // count is declared outside the try so the catch blocks can log the row that was being
            // updated.
            int count = 0;                                           // 第幾個位置
            bool IsReDisplay = false;                                // 如果沒有資料不同的話,那就不需要重新畫圖
            bool IsDisplayOut = false;                               // 是否畫出來了
            // The pre_ values record the display range and the label count on entry; only the
            // general catch logs them next to the current values, so a range that changed during
            // the update shows up in the log.
            int pre_mDisplayStart = -1;
            int pre_mDisplayEnd = -1;
            int pre_mDisplayCount = -1;
            int pre_labName_Length = -1;
            String mInfoName;
            // A paused board returns false at once; flagStop is not checked by this method.
            if (this.PauseFlag == true) return IsDisplayOut;
            try
            {
                pre_mDisplayStart = mDisplayStart;
                pre_mDisplayEnd = mDisplayEnd;
                pre_mDisplayCount = mDisplayCount;
                pre_labName_Length = labName.Length;

                //如果在正顯示中的話,設定label的值也顯示出來
                if (SerialNo >= mDisplayStart && SerialNo <= mDisplayEnd)
                {
                    // SerialNo is compared with the display range as given, without aContrastList,
                    // so the caller passes a position already in mQuotationList terms; with
                    // mDisplayStart 0 and SerialNo 4, the row is 5.
                    count = (SerialNo - mDisplayStart + 1);
                    if (count >= labName.Length)
                        return IsDisplayOut;
                    // A null label in that row returns false instead of throwing.
                    if (labName[count] == null)
                        return IsDisplayOut;
                    //用來改變顏色的時候用的
                    if (info.CommodityType == QuotationBoard.enumCommodityType.國際期貨)
                        mInfoName = info.ID + info.Name;
                    else
                        mInfoName = info.Name;

                    // For the international futures commodity type the ID is put in front of the
                    // name, and any other type shows the name alone; the text goes through
                    // changeLableValueInvoke instead of a direct Text assignment.
                    changeLableValueInvoke(labName[count], mInfoName);
                    ((LabelColorQuotation)labName[count].Tag).qb = info;

                    ((LabelColorQuotation)labFillPrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labUpDownPrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labUpDownRange[count].Tag).qb = info;
                    ((LabelColorQuotation)labOpeningPrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labMaxPrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labMinPrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labFillAmount[count].Tag).qb = info;
                    ((LabelColorQuotation)labFillAllAmount[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuyPrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailSalePrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuySheet[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailSaleSheet[count].Tag).qb = info;
                    ((LabelColorQuotation)labTime[count].Tag).qb = info;

                    // Each CheckLabelChange here gets true, and its result is ORed into
                    // IsReDisplay, so one changed field is enough to mark the row; the opening,
                    // high and low prices and the contract fields are not refreshed by this
                    // method.
                    CompareReferPrice(labBailBuyPrice[count], info.BailBuyPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    IsReDisplay |= CheckLabelChange(labBailBuyPrice[count], displayValue(info, info.BailBuyPrice), true);

                    CompareReferPrice(labBailSalePrice[count], info.BailSellPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    IsReDisplay |= CheckLabelChange(labBailSalePrice[count], displayValue(info, info.BailSellPrice), true);

                    CompareReferPrice(labFillPrice[count], info.FillPrice, info.ReferPrice, info.LimitHighPrice, info.LimitLowPrice);
                    IsReDisplay |= CheckLabelChange(labFillPrice[count], displayValue(info, info.FillPrice), true);

                    CompareAmount(labFillAmount[count], info);
                    // The unit quantity also goes through CheckLabelChange, so a change in volume
                    // alone counts as a change too.
                    IsReDisplay |= CheckLabelChange(labFillAmount[count], info.UnitQuantity, true);

                    IsReDisplay |= CheckLabelChange(labUpDownPrice[count], FormatUpDownPrice(labUpDownPrice[count], info.UpDownPrice, info.FixPoint, info.Denominator), true);
                    IsReDisplay |= CheckLabelChange(labUpDownRange[count], FormatUpDownRange(labUpDownRange[count], info.UpDownRange), true);

                    IsReDisplay |= CheckLabelChange(labBailBuySheet[count], info.BailBuyQuantity.ToString(), true);
                    IsReDisplay |= CheckLabelChange(labBailSaleSheet[count], info.BailSellQuantity.ToString(), true);

                    IsReDisplay |= CheckLabelChange(labFillAllAmount[count], info.TotalQuantity, true);

                    // The process time is set without affecting the change flag.
                    changeLableValueInvoke(labTime[count], info.ProcessTime);


                    //加註dataTime 有什麼訊息進來時間
                        mQuotationList[SerialNo].displayTime = DateTime.Now;
                    // The event line moves only when some field changed, to 4 pixels right of the
                    // name label's left edge and level with its bottom; Left 20 and Bottom 60 give
                    // Point(24, 60).
                    if (IsReDisplay)
                    {
                        SetPicEventLineLocation(new Point(labName[count].Left+4, labName[count].Bottom));
                    }
                    // true is returned only when the row was on screen and every step above
                    // finished; an exception leaves it false.
                    IsDisplayOut = true;
                }
            }
            catch (System.OverflowException ex)
            {
                // Each catch logs count, SerialNo, the display range and the label count so an
                // index problem can be traced, and the letters a, b and c tell the three handlers
                // apart.
                EventLogs.WriteLine("displayQuotationBoardByWorldFutureData() a: " + ex.Message + "\tcount=" + count.ToString() + "\tSerialNo=" + SerialNo.ToString() + "\tmDisplayStart=" + mDisplayStart.ToString() + "\tmDisplayEnd=" + mDisplayEnd.ToString() + "\tLength=" + labName.Length.ToString());
            }
            catch (System.NullReferenceException ex)
            {
                EventLogs.WriteLine("displayQuotationBoardByWorldFutureData() b: " + ex.Message + "\tcount=" + count.ToString() + "\tSerialNo=" + SerialNo.ToString() + "\tmDisplayStart=" + mDisplayStart.ToString() + "\tmDisplayEnd=" + mDisplayEnd.ToString() + "\tLength=" + labName.Length.ToString());
            }
            catch (System.Exception ex)
            {
                EventLogs.WriteErrorLog("displayQuotationBoardByWorldFutureData() c: " + ex.ToString() + "\tcount=" + count.ToString() + "\tSerialNo=" + SerialNo.ToString() + "\tmDisplayStart=" + mDisplayStart.ToString() + "\tmDisplayEnd=" + mDisplayEnd.ToString() + "\tLength=" + labName.Length.ToString() + "\npre_mDisplayStart=" + pre_mDisplayStart.ToString() + "\t, pre_mDisplayEnd=" + pre_mDisplayEnd.ToString() + "\t, pre_mDisplayCount=" + pre_mDisplayCount.ToString() + "\t, pre_labName_Length=" + pre_labName_Length.ToString());
            }
            return IsDisplayOut;
        }

        //國際期貨型式的顯示
        //把單一筆報價資料丟進去,更新到報價圖上
        public bool displayQuotationBoardByWorldFutureHead(QuotationBoard info,int SerialNo)
		{
            // Fills the opening, high and low prices and the contract columns of a visible row; it
            // neither checks flagStop nor writes to mQuotationList, so the cached board comes only
            // from the set methods.
            int count = 0;										// 第幾個位置
            bool IsReDisplay = false;                                // 如果沒有資料不同的話,那就不需要重新畫圖
            bool IsDisplayOut = false;                               // 是否畫出來了
            // A paused board returns false before anything is touched.
            if (this.PauseFlag == true) return IsDisplayOut;
            try
			{                 
				//如果在正顯示中的話,設定label的值也顯示出來
			    if (SerialNo>=mDisplayStart && SerialNo<=mDisplayEnd)
				{
					// Same row arithmetic and guards as the data method: SerialNo is already an
					// mQuotationList position, and row 1 is the first visible entry.
					count = (SerialNo-mDisplayStart+1) ;
                    if (count >= labName.Length)
                        return IsDisplayOut;
                    // A null label returns false; after that, the name gets the ID prefix for
                    // international futures, as in the data method.
                    if (labName[count] == null)
                        return IsDisplayOut;
                    

					//用來改變顏色的時候用的
                    if (info.CommodityType == QuotationBoard.enumCommodityType.國際期貨)
                        changeLableValueInvoke(labName[count], info.ID + info.Name);
                    else
                        changeLableValueInvoke(labName[count], info.Name);

                    ((LabelColorQuotation)labName[count].Tag).qb = info;
					((LabelColorQuotation)labFillPrice[count].Tag).qb = info;
					((LabelColorQuotation)labUpDownPrice[count].Tag).qb = info;
					((LabelColorQuotation)labUpDownRange[count].Tag).qb = info;
					((LabelColorQuotation)labOpeningPrice[count].Tag).qb = info;
					((LabelColorQuotation)labMaxPrice[count].Tag).qb = info;
					((LabelColorQuotation)labMinPrice[count].Tag).qb = info;
					((LabelColorQuotation)labFillAmount[count].Tag).qb = info;
					((LabelColorQuotation)labFillAllAmount[count].Tag).qb = info;
					((LabelColorQuotation)labBailBuyPrice[count].Tag).qb = info;
					((LabelColorQuotation)labBailSalePrice[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailBuySheet[count].Tag).qb = info;
                    ((LabelColorQuotation)labBailSaleSheet[count].Tag).qb = info;
					((LabelColorQuotation)labTime[count].Tag).qb = info;

					// The opening, high and low prices each go through CompareReferPrice and then
					// CheckLabelChange with false; the bid, ask, fill and volume columns are left
					// to displayQuotationBoardByWorldFutureData.
					CompareReferPrice(this.labOpeningPrice[count], info.OpeningPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					IsReDisplay |= CheckLabelChange(labOpeningPrice[count], displayValue(info ,info.OpeningPrice),false );

					CompareReferPrice(labMaxPrice[count], info.TodayMaxPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					IsReDisplay |= CheckLabelChange(labMaxPrice[count], displayValue(info, info.TodayMaxPrice),false );

					CompareReferPrice(labMinPrice[count], info.TodayMinPrice, info.ReferPrice,info.LimitHighPrice,info.LimitLowPrice );
					IsReDisplay |= CheckLabelChange(labMinPrice[count], displayValue(info, info.TodayMinPrice),false );

                    // Strike and settlement use displayValue without the extra argument, and all
                    // seven contract fields are set through changeLableValueInvoke.
                    changeLableValueInvoke(labStrikePrice[count], displayValue(info, info.StrikePrice));
                    changeLableValueInvoke(labSettingDate[count], info.SettingDate);
                    changeLableValueInvoke(labMandateKind[count], info.MandateKind);
                    changeLableValueInvoke(labSettlementPrice[count], displayValue(info, info.SettlementPrice));
                    changeLableValueInvoke(labOpenInterest[count], info.OpenInterest);
                    changeLableValueInvoke(labDiffTime[count], info.DiffTime);
                    changeLableValueInvoke(labTime[count], info.ProcessTime);

                    // Reaching this line means the row was refreshed; this method does not update
                    // displayTime.
                    IsDisplayOut = true;
                }
            }
            catch (System.OverflowException ex)
			{
				// Overflow and null-reference errors are logged with the row position and the
				// display range ahead of the exception text.
				Jalnotec.Common.EventLogs.WriteLine( "displayQuotationBoardByWorldFutureHead() : \tcount=" + count.ToString() + "\tSerialNo=" + SerialNo.ToString() + "\tmDisplayStart=" + mDisplayStart.ToString() + "\tmDisplayEnd=" + mDisplayEnd.ToString() + "\tLength=" + labName.Length.ToString() + "\n" + ex.ToString() );
			}
			catch(System.NullReferenceException ex)
			{
				Jalnotec.Common.EventLogs.WriteLine( "displayQuotationBoardByWorldFutureHead() : \tcount=" + count.ToString() + "\tSerialNo=" + SerialNo.ToString() + "\tmDisplayStart=" + mDisplayStart.ToString() + "\tmDisplayEnd=" + mDisplayEnd.ToString() + "\tLength=" + labName.Length.ToString() + "\n" + ex.ToString() );
			}
			catch(Exception ex)
			{
                // Any other exception goes to the error log, prefixed with the current millisecond
                // and the pause flag.
                EventLogs.WriteErrorLog(DateTime.Now.Millisecond + "\tdisplayQuotationBoardByWorldFutureHead() : this.PauseFlag=" + PauseFlag + "\tcount=" + count.ToString() + "\tSerialNo=" + SerialNo.ToString() + "\tmDisplayStart=" + mDisplayStart.ToString() + "\tmDisplayEnd=" + mDisplayEnd.ToString() + "\tLength=" + labName.Length.ToString() + "\r\n" + ex.ToString() + "\r\n" + ex.Message);
			}
            return IsDisplayOut;
        }
        #endregion
        #endregion
    }
}
