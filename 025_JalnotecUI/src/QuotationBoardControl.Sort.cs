/*
 * Reorders the quotation board's rows in place by one chosen column, then rebuilds the display
 * from the new order. Sort picks a key from the column name and runs a nested exchange pass over
 * mQuotationList from index 0 through mNowDataCount. Whenever a pair is out of order for the
 * requested direction, it swaps the rows through SwapQuotation. After the pass, each entry of
 * oldList is matched to its row's new index, which is stored in aContrastList, and then
 * ReloadMessages is called with PauseFlag cleared. Any exception during the pass is swallowed, so
 * the remap and reload still run when sorting stopped partway.
 */
using System;
using System.Windows.Forms;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.Client;

namespace Jalnotec.UI
{
    public partial class QuotationBoardControl : System.Windows.Forms.UserControl, IGrid
    {
        
   

	 /// <summary>
	 /// ASC picks the comparison. When it is true, a pair is swapped if the earlier key is smaller,
	 /// so row 0 ends with the largest key. When it is false, a pair is swapped if the earlier key
	 /// is larger, so row 0 ends with the smallest. name must equal one of the case labels. Any
	 /// other value matches no case: the rows keep their order, but the remap and reload below
	 /// still run.
	 /// </summary>
	 public void Sort(bool ASC,string  name)
		{
		  	// i walks each slot from the top. j scans every later slot, so after the inner loop,
		  	// slot i holds the extreme key of all rows from i onward.
		  	int i,j;
			// str1 and str2 hold the text keys being compared. The quantity cases also reuse str1
			// for the numeric text cut before the apostrophe.
			string str1,str2;
			int count;
			// Index of the first apostrophe in a quantity string, or -1 when there is none.
			int iPosi;
			// Row1 and Row2 hold the int-cast bail quantities of slots i and j.
			int Row2;
			int Row1;
			
			// The empty catch below receives any exception thrown here, such as int.Parse on text
			// that is not a whole number, or CompareTo called on a null key. The pass then stops
			// where it was, so the rows can be left partly reordered before the remap and reload
			// run.
			try
			{
				// In this branch every comparison swaps when slot i is smaller than slot j, so the
				// finished list runs from largest to smallest key.
				if (ASC)
				{ 
				switch(name)
				{
					// Rows are keyed by text, with ID placed in front of Name when ID is present.
					case "labName":
					count=0;
					// The bound is inclusive: with mNowDataCount = 2, rows 0, 1 and 2 are sorted.
					// Trace with keys [3,7,5]: at i=0, 3<7 swaps to give [7,3,5], and 7<5 does
					// nothing. At i=1, 3<5 swaps to give [7,5,3].
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{
							// With a null ID only Name is used. Otherwise ID is prefixed, so ID
							// "A1" and Name "X" give the key "A1X", and the ID text leads the
							// comparison.
							if(mQuotationList [i].info.ID==null)
								str1=mQuotationList [i].info.Name;
							else
								str1=mQuotationList [i].info.ID+mQuotationList [i].info.Name;
							if(mQuotationList [j].info.ID==null)
								str2=mQuotationList [j].info.Name;
							else
								str2=mQuotationList [j].info.ID+mQuotationList [j].info.Name;
							// string.CompareTo compares culture-sensitively. If str1 is null,
							// because both ID and Name are null, the call throws and the catch
							// ends the pass. A null str2 compares as smaller than any string.
							if (str1.CompareTo(str2)<0)
							{
								// Both slots are passed by reference, so SwapQuotation exchanges
								// the two rows in place and slot i then holds the larger key.
								this.SwapQuotation(ref mQuotationList[i],ref  mQuotationList[j]);
							}
						}
					}
					break;

					// Numeric price fields are compared directly. The comparison is strict, so
					// equal keys are never swapped with each other.
					case "labBailBuyPrice":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{
						
							// Equal keys can still change relative order through a third row. For
							// example, [2a,2b,3] becomes [3,2b,2a] when the 3 is swapped into slot
							// 0.
							if (mQuotationList[i].info.BailBuyPrice<mQuotationList[j].info.BailBuyPrice)
							{
								this.SwapQuotation(ref mQuotationList[i],ref  mQuotationList[j]);
							}
						}
					}
					break;

					// Same exchange pass keyed on BailSellPrice.
					case "labBailSalePrice":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{				
							if (mQuotationList[i].info.BailSellPrice<mQuotationList[j].info.BailSellPrice)
							{
								this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}
						}
					}
					break;

					// Same exchange pass keyed on FillPrice.
					case "labFillPrice":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{
						
							if (mQuotationList[i].info.FillPrice<mQuotationList[j].info.FillPrice)
							{
								this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}
						}
					}
					break;

					// The fill amount is held as text in UnitQuantity and is converted to an int
					// before it is compared.
					case "labFillAmount":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{
							{
                                // Reset for every pair, so a value from the previous j never
                                // carries over.
                                int currUnitQuant = 0;
                                int nextUnitQuant = 0;
                                // A null quantity counts as int.MinValue, below any parsed number,
                                // so such rows end up last in this branch.
                                if (mQuotationList[i].info.UnitQuantity == null)
                                    currUnitQuant = int.MinValue;
                                else
                                {
                                    // Only the digits before the first apostrophe are used. For
                                    // example, "250'7" is cut to "250" and compares as 250, while
                                    // text without an apostrophe is parsed whole.
                                    iPosi = mQuotationList[i].info.UnitQuantity.IndexOf("'");
                                    if (iPosi >= 0)
                                        str1 = mQuotationList[i].info.UnitQuantity.Substring(0, iPosi);
                                    else
                                        str1 = mQuotationList[i].info.UnitQuantity;

                                    // int.Parse throws on empty text, non-digit text or a value
                                    // beyond the int range. That aborts the remaining pass through
                                    // the catch.
                                    currUnitQuant = int.Parse(str1);
                                }
                                // Slot j goes through the same null and apostrophe handling as
                                // slot i.
                                if (mQuotationList[j].info.UnitQuantity == null)
                                    nextUnitQuant = int.MinValue;
                                else
                                {
                                    iPosi = mQuotationList[j].info.UnitQuantity.IndexOf("'");
                                    if (iPosi >= 0)
                                        str1 = mQuotationList[j].info.UnitQuantity.Substring(0, iPosi);
                                    else
                                        str1 = mQuotationList[j].info.UnitQuantity;

                                    nextUnitQuant = int.Parse(str1);
                                }

                                // A strict comparison on the parsed values, with the larger value
                                // moved toward the top.
                                if (currUnitQuant < nextUnitQuant)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}		
						}
					}
					break;

					// Same exchange pass keyed on UpDownPrice.
					case "labUpDownPrice":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{						
							if (mQuotationList[i].info.UpDownPrice<mQuotationList[j].info.UpDownPrice)
							{
								this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}
						}
					}
					break;

					// Same exchange pass keyed on UpDownRange.
					case "labUpDownRange":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{
						
							if (mQuotationList[i].info.UpDownRange<mQuotationList[j].info.UpDownRange)
							{
								this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}
						}
					}
					break;

					// Bail buy quantity is cast to int before comparing, and the result is held in
					// Row1 and Row2.
					case "labBailBuySheet":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{
							// The cast is re-evaluated on every j pass, because slot i can change
							// after each swap.
							Row1  = (int)mQuotationList[i].info.BailBuyQuantity;
							Row2 = (int)mQuotationList[j].info.BailBuyQuantity;
							if (Row1 < Row2 )
							{
								this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}
						}
					}
					break;

					// Same as the buy column, but keyed on BailSellQuantity.
					case "labBailSaleSheet":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{
							Row1 = (int)mQuotationList[i].info.BailSellQuantity;
							Row2 = (int)mQuotationList[j].info.BailSellQuantity;
							if (Row1 < Row2 )
							{
								this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}
						}
					}
					break;

					// The total amount in TotalQuantity is parsed exactly as UnitQuantity is in
					// the fill-amount case.
					case "labFillAllAmount":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{
							{
                                int currTotalQuant = 0;
                                int nextTotalQuant = 0;
                                // A null total counts as int.MinValue and ends up last.
                                if (mQuotationList[i].info.TotalQuantity == null)
                                    currTotalQuant = int.MinValue;
                                else
                                {
                                    // For example, "1200'5" is cut to "1200" and compares as 1200.
                                    iPosi = mQuotationList[i].info.TotalQuantity.IndexOf("'");
                                    if (iPosi >= 0)
                                        str1 = mQuotationList[i].info.TotalQuantity.Substring(0, iPosi);
                                    else
                                        str1 = mQuotationList[i].info.TotalQuantity;

                                    currTotalQuant = int.Parse(str1);
                                }

                                if (mQuotationList[j].info.TotalQuantity == null)
                                    nextTotalQuant = int.MinValue;
                                else
                                {
                                    iPosi = mQuotationList[j].info.TotalQuantity.IndexOf("'");
                                    if (iPosi >= 0)
                                        str1 = mQuotationList[j].info.TotalQuantity.Substring(0, iPosi);
                                    else
                                        str1 = mQuotationList[j].info.TotalQuantity;

                                    nextTotalQuant = int.Parse(str1);
                                }

                                // The larger total is moved toward the top.
                                if (currTotalQuant < nextTotalQuant)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}								
							
						}
					}
					break;

					// Same exchange pass keyed on OpeningPrice.
					case "labOpeningPrice":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{						
							if (mQuotationList[i].info.OpeningPrice <mQuotationList[j].info.OpeningPrice)
							{
								this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}
						}
					}
					break;

					// Same exchange pass keyed on TodayMaxPrice.
					case "labMaxPrice":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{						
							if (mQuotationList[i].info.TodayMaxPrice <mQuotationList[j].info.TodayMaxPrice)
							{
								this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}
						}
					}
					break;

					// Same exchange pass keyed on TodayMinPrice.
					case "labMinPrice":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{					
							if (mQuotationList[i].info.TodayMinPrice <mQuotationList[j].info.TodayMinPrice)
							{
								this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}
						}
					}
					break;

					// ProcessTime is compared as text. Null values are replaced with an empty
					// string on the row itself, so the change persists after sorting.
					case "labTime":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						// Slot i is normalized once before its inner loop. Any row later swapped
						// into slot i comes from a j slot that was normalized just before the
						// swap, so CompareTo is never called on null.
						if (mQuotationList[i].info.ProcessTime  == null)
								mQuotationList[i].info.ProcessTime  = "";						
								
						for(j=i+1;j<=mNowDataCount;j++)
						{
							if (mQuotationList[j].info.ProcessTime == null)
								mQuotationList[j].info.ProcessTime = "";

							// An empty string compares below any non-empty text, so rows without a
							// time end up last here.
							if (mQuotationList[i].info.ProcessTime.CompareTo(mQuotationList[j].info.ProcessTime) <0)
							{this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}			
						
						}
					}
					break;

					// Same exchange pass keyed on StrikePrice.
					case "labStrikePrice":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{	
							if (mQuotationList[i].info.StrikePrice<mQuotationList[j].info.StrikePrice)
							{
								this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}
						}
					}
					break;

					// MandateKind follows the same null-to-empty rule as the time column and is
					// compared as text.
					case "labMandateKind":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{
						if (mQuotationList[i].info.MandateKind == null)
							mQuotationList[i].info.MandateKind = "";
						for(j=i+1;j<=mNowDataCount;j++)
						{

							if (mQuotationList[j].info.MandateKind == null)
								mQuotationList[j].info.MandateKind = "";

							// The smaller text moves toward the end, and empty kinds finish last.
							if (mQuotationList[i].info.MandateKind.CompareTo(mQuotationList[j].info.MandateKind)<0)
							{this.SwapQuotation(ref mQuotationList[i], ref mQuotationList[j]);
							}
						}
					}
					break;

					// SettingDate is also compared as text. The order follows character
					// comparison, not a parsed date, and nulls are stored back as empty strings.
					case "labSettingDate":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						if (mQuotationList[i].info.SettingDate ==null)						
								mQuotationList[i].info.SettingDate ="";						
						for(j=i+1;j<=mNowDataCount;j++)
						{
							if (mQuotationList[j].info.SettingDate  == null)
								mQuotationList[j].info.SettingDate  = "";
							// Text such as "20" compares above "100", because the comparison goes
							// character by character.
							if (mQuotationList[i].info.SettingDate.CompareTo(mQuotationList[j].info.SettingDate) <0)
							{this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}
						}
					}
					break;

					// Same exchange pass keyed on SettlementPrice.
					case "labSettlementPrice":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{
							if (mQuotationList[i].info.SettlementPrice <mQuotationList[j].info.SettlementPrice)
							{
								this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
							}
						}
					}
					break;

					// OpenInterest is parsed like the quantity columns, with the text before the
					// first apostrophe taken as an int.
					case "labOpenInterest":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{
							{
								int currOpenInterest = 0;
								int nextOpenInterest = 0;
								// A null open interest counts as int.MinValue.
								if (mQuotationList[i].info.OpenInterest == null)
									currOpenInterest = int.MinValue;
								else
								{						
									iPosi = mQuotationList[i].info.OpenInterest.IndexOf("'");
									if (iPosi >= 0)
										str1 = mQuotationList[i].info.OpenInterest.Substring(0, iPosi);
									else
										str1 = mQuotationList[i].info.OpenInterest;

									currOpenInterest = int.Parse(str1);
								}
								if (mQuotationList[j].info.OpenInterest == null)
									nextOpenInterest = int.MinValue;
								else
								{						
									iPosi = mQuotationList[j].info.OpenInterest.IndexOf("'");
									if (iPosi >= 0)
										str1 = mQuotationList[j].info.OpenInterest.Substring(0, iPosi);
									else
										str1 = mQuotationList[j].info.OpenInterest;

									nextOpenInterest = int.Parse(str1);
								}						

								// The larger open interest is moved toward the top.
								if (currOpenInterest < nextOpenInterest)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}									
							
						}
					}
					break;

					// DiffTime is turned into a number by removing its colons before it is
					// compared.
					case "labDiffTime":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{
                            // Pairs whose slot j is null are skipped, so a null in a later slot is
                            // never compared. A null in slot i counts as int.MinValue and is
                            // swapped for any non-null j.
                            if (mQuotationList[j].info.DiffTime != null)
                            {
                                int currDiffTime = 0;
                                int nextDiffTime = 0;
                                // For example, "09:30:15" becomes "093015", which parses to 93015,
                                // so times in the same layout order correctly. Any other non-digit
                                // character makes int.Parse throw.
                                if (mQuotationList[i].info.DiffTime == null)
                                    currDiffTime = int.MinValue;
                                else
                                    currDiffTime = int.Parse(mQuotationList[i].info.DiffTime.Replace(":", ""));

                                if (mQuotationList[j].info.DiffTime == null)
                                    nextDiffTime = int.MinValue;
                                else
                                    nextDiffTime = int.Parse(mQuotationList[j].info.DiffTime.Replace(":", ""));

                                // The later time is moved toward the top.
                                if (currDiffTime < nextDiffTime)
                                {
                                    this.SwapQuotation(ref mQuotationList[i], ref mQuotationList[j]);
                                }
                            }
						}
					}
					break;

					// AfterQuantity is parsed like the other apostrophe-delimited quantities.
					case "labAfterQuantity":
					count=0;
					for(i=count;i<=mNowDataCount;i++)
					{	
						for(j=i+1;j<=mNowDataCount;j++)
						{
							{
								int currAfterQuantity = 0;
								int nextAfterQuantity = 0;
								// A null after-quantity counts as int.MinValue and ends up last.
								if (mQuotationList[i].info.AfterQuantity == null)
									currAfterQuantity = int.MinValue;
								else
								{						
									iPosi = mQuotationList[i].info.AfterQuantity.IndexOf("'");
									if (iPosi >= 0)
										str1 = mQuotationList[i].info.AfterQuantity.Substring(0, iPosi);
									else
										str1 = mQuotationList[i].info.AfterQuantity;

									currAfterQuantity = int.Parse(str1);
								}
								if (mQuotationList[j].info.AfterQuantity == null)
									nextAfterQuantity = int.MinValue;
								else
								{						
									iPosi = mQuotationList[j].info.AfterQuantity.IndexOf("'");
									if (iPosi >= 0)
										str1 = mQuotationList[j].info.AfterQuantity.Substring(0, iPosi);
									else
										str1 = mQuotationList[j].info.AfterQuantity;

									nextAfterQuantity = int.Parse(str1);
								}						

								// The larger after-quantity is moved toward the top.
								if (currAfterQuantity < nextAfterQuantity)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}	
							
						}
					}
					break;
				}
				}
				else
				{
					// This branch mirrors the one above, with each comparison reversed to >, so
					// the list runs from smallest to largest. Keys mapped to int.MinValue or to an
					// empty string now end up first.
					switch(name)
					{
						// The same ID-plus-Name key as in the other branch, now placed smallest
						// first.
						case "labName":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{
								if(mQuotationList [i].info.ID==null)
									str1=mQuotationList [i].info.Name;
								else
									str1=mQuotationList [i].info.ID+mQuotationList [i].info.Name;
								
								if(mQuotationList [j].info.ID==null)
									str2=mQuotationList [j].info.Name;
								else
									str2=mQuotationList [j].info.ID+mQuotationList [j].info.Name;
							
								// A positive result means slot i sorts after slot j, so the two
								// are swapped.
								if (str1.CompareTo(str2)>0)
								{
									this.SwapQuotation(ref mQuotationList[i],ref  mQuotationList[j]);
								}
							}
						}
						break;

						case "labBailBuyPrice":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{
						
								// The smaller price is moved toward the top.
								if (mQuotationList[i].info.BailBuyPrice>mQuotationList[j].info.BailBuyPrice)
								{
									this.SwapQuotation(ref mQuotationList[i],ref  mQuotationList[j]);
								}
							}
						}
						break;

						case "labBailSalePrice":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{				
								if (mQuotationList[i].info.BailSellPrice>mQuotationList[j].info.BailSellPrice)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}
						}
						break;

						case "labFillPrice":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{
							
								if (mQuotationList[i].info.FillPrice>mQuotationList[j].info.FillPrice)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}
						}
						break;

						// The UnitQuantity parsing matches the other branch, and int.Parse
						// failures end the pass in the same way.
						case "labFillAmount":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{
								{
                                    int currUnitQuant = 0;
                                    int nextUnitQuant = 0;
                                    // A null quantity counts as int.MinValue, which now puts such
                                    // rows first.
                                    if (mQuotationList[i].info.UnitQuantity == null)
                                        currUnitQuant = int.MinValue;
                                    else
                                    {
                                        iPosi = mQuotationList[i].info.UnitQuantity.IndexOf("'");
                                        if (iPosi >= 0)
                                            str1 = mQuotationList[i].info.UnitQuantity.Substring(0, iPosi);
                                        else
                                            str1 = mQuotationList[i].info.UnitQuantity;

                                        currUnitQuant = int.Parse(str1);
                                    }
                                    if (mQuotationList[j].info.UnitQuantity == null)
                                        nextUnitQuant = int.MinValue;
                                    else
                                    {
                                        iPosi = mQuotationList[j].info.UnitQuantity.IndexOf("'");
                                        if (iPosi >= 0)
                                            str1 = mQuotationList[j].info.UnitQuantity.Substring(0, iPosi);
                                        else
                                            str1 = mQuotationList[j].info.UnitQuantity;

                                        nextUnitQuant = int.Parse(str1);
                                    }

                                    // The smaller parsed value is moved toward the top.
                                    if (currUnitQuant > nextUnitQuant)
									{
										this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
									}
								}		
							}
						}
						break;

						case "labUpDownPrice":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{						
								if (mQuotationList[i].info.UpDownPrice>mQuotationList[j].info.UpDownPrice)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}
						}
						break;

						case "labUpDownRange":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{
						
								if (mQuotationList[i].info.UpDownRange>mQuotationList[j].info.UpDownRange)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}
						}
						break;

						// Bail quantities are cast to int and placed smallest first.
						case "labBailBuySheet":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{
								Row1  = (int)mQuotationList[i].info.BailBuyQuantity;
								Row2 = (int)mQuotationList[j].info.BailBuyQuantity;
								if (Row1 > Row2 )
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}
						}
						break;

						case "labBailSaleSheet":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{
								Row1 = (int)mQuotationList[i].info.BailSellQuantity;
								Row2 = (int)mQuotationList[j].info.BailSellQuantity;
								if (Row1 > Row2 )
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}
						}
						break;

						// TotalQuantity parsing matches the other branch.
						case "labFillAllAmount":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{
								{
                                    int currTotalQuant = 0;
                                    int nextTotalQuant = 0;
                                    if (mQuotationList[i].info.TotalQuantity == null)
                                        currTotalQuant = int.MinValue;
                                    else
                                    {
                                        iPosi = mQuotationList[i].info.TotalQuantity.IndexOf("'");
                                        if (iPosi >= 0)
                                            str1 = mQuotationList[i].info.TotalQuantity.Substring(0, iPosi);
                                        else
                                            str1 = mQuotationList[i].info.TotalQuantity;

                                        currTotalQuant = int.Parse(str1);
                                    }

                                    if (mQuotationList[j].info.TotalQuantity == null)
                                        nextTotalQuant = int.MinValue;
                                    else
                                    {
                                        iPosi = mQuotationList[j].info.TotalQuantity.IndexOf("'");
                                        if (iPosi >= 0)
                                            str1 = mQuotationList[j].info.TotalQuantity.Substring(0, iPosi);
                                        else
                                            str1 = mQuotationList[j].info.TotalQuantity;

                                        nextTotalQuant = int.Parse(str1);
                                    }

                                    // The smaller total is moved toward the top.
                                    if (currTotalQuant > nextTotalQuant)
									{
										this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
									}
								}								
								
							}
						}
						break;

						case "labOpeningPrice":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{						
								if (mQuotationList[i].info.OpeningPrice >mQuotationList[j].info.OpeningPrice)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}
						}
						break;

						case "labMaxPrice":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{						
								if (mQuotationList[i].info.TodayMaxPrice >mQuotationList[j].info.TodayMaxPrice)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}
						}
						break;

						case "labMinPrice":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{					
								if (mQuotationList[i].info.TodayMinPrice >mQuotationList[j].info.TodayMinPrice)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}
						}
						break;

						// Nulls are again written back as empty strings, and with this ordering
						// those rows come first.
						case "labTime":
						for(i=0;i<=mNowDataCount;i++)
						{	
							if (mQuotationList[i].info.ProcessTime  == null)
									mQuotationList[i].info.ProcessTime  = "";						
									
							for(j=i+1;j<=mNowDataCount;j++)
							{
								if (mQuotationList[j].info.ProcessTime == null)
									mQuotationList[j].info.ProcessTime = "";

								// A positive CompareTo result means slot i's time sorts later, so
								// the rows are swapped.
								if (mQuotationList[i].info.ProcessTime.CompareTo(mQuotationList[j].info.ProcessTime) >0)
								{this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}			
						
							}
						}
						break;

						case "labStrikePrice":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{	
								if (mQuotationList[i].info.StrikePrice>mQuotationList[j].info.StrikePrice)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}
						}
						break;

						// Empty or null kinds end up first in this ordering.
						case "labMandateKind":
						for(i=0;i<=mNowDataCount;i++)
						{
							if (mQuotationList[i].info.MandateKind == null)
								mQuotationList[i].info.MandateKind = "";
							for(j=i+1;j<=mNowDataCount;j++)
							{

								if (mQuotationList[j].info.MandateKind == null)
									mQuotationList[j].info.MandateKind = "";

								if (mQuotationList[i].info.MandateKind.CompareTo(mQuotationList[j].info.MandateKind)>0)
								{this.SwapQuotation(ref mQuotationList[i], ref mQuotationList[j]);
								}
							}
						}
						break;

						// Setting dates are ordered as text, so the order is by characters rather
						// than calendar value.
						case "labSettingDate":
						for(i=0;i<=mNowDataCount;i++)
						{	
							if (mQuotationList[i].info.SettingDate ==null)						
									mQuotationList[i].info.SettingDate ="";						
							for(j=i+1;j<=mNowDataCount;j++)
							{
								if (mQuotationList[j].info.SettingDate  == null)
									mQuotationList[j].info.SettingDate  = "";
								if (mQuotationList[i].info.SettingDate.CompareTo(mQuotationList[j].info.SettingDate) >0)
								{this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}
						}
						break;

						case "labSettlementPrice":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{
								if (mQuotationList[i].info.SettlementPrice >mQuotationList[j].info.SettlementPrice)
								{
									this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
								}
							}
						}
						break;

						// OpenInterest is parsed as in the other branch, with null counted as
						// int.MinValue and placed first.
						case "labOpenInterest":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{
								{
									int currOpenInterest = 0;
									int nextOpenInterest = 0;
									if (mQuotationList[i].info.OpenInterest == null)
										currOpenInterest = int.MinValue;
									else
									{						
										iPosi = mQuotationList[i].info.OpenInterest.IndexOf("'");
										if (iPosi >= 0)
											str1 = mQuotationList[i].info.OpenInterest.Substring(0, iPosi);
										else
											str1 = mQuotationList[i].info.OpenInterest;

										currOpenInterest = int.Parse(str1);
									}
									if (mQuotationList[j].info.OpenInterest == null)
										nextOpenInterest = int.MinValue;
									else
									{						
										iPosi = mQuotationList[j].info.OpenInterest.IndexOf("'");
										if (iPosi >= 0)
											str1 = mQuotationList[j].info.OpenInterest.Substring(0, iPosi);
										else
											str1 = mQuotationList[j].info.OpenInterest;

										nextOpenInterest = int.Parse(str1);
									}						

									// The smaller open interest is moved toward the top.
									if (currOpenInterest > nextOpenInterest)
									{
										this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
									}
								}									
							
							}
						}
						break;
						// Pairs with a null DiffTime in slot j are still skipped. A null in slot i
						// counts as int.MinValue and, under >, stays in place.
						case "labDiffTime":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{
                                if (mQuotationList[j].info.DiffTime != null)
                                {
                                    int currDiffTime = 0;
                                    int nextDiffTime = 0;
                                    if (mQuotationList[i].info.DiffTime == null)
                                        currDiffTime = int.MinValue;
                                    else
                                        currDiffTime = int.Parse(mQuotationList[i].info.DiffTime.Replace(":", ""));

                                    if (mQuotationList[j].info.DiffTime == null)
                                        nextDiffTime = int.MinValue;
                                    else
                                        nextDiffTime = int.Parse(mQuotationList[j].info.DiffTime.Replace(":", ""));

                                    // The earlier time, as a colon-free number, is moved toward
                                    // the top.
                                    if (currDiffTime > nextDiffTime)
                                    {
                                        this.SwapQuotation(ref mQuotationList[i], ref mQuotationList[j]);
                                    }
                                }
                            }
						}
						break;
					// AfterQuantity is parsed as in the other branch and placed smallest first.
					case "labAfterQuantity":
						for(i=0;i<=mNowDataCount;i++)
						{	
							for(j=i+1;j<=mNowDataCount;j++)
							{
								{
									int currAfterQuantity = 0;
									int nextAfterQuantity = 0;
									if (mQuotationList[i].info.AfterQuantity == null)
										currAfterQuantity = int.MinValue;
									else
									{						
										iPosi = mQuotationList[i].info.AfterQuantity.IndexOf("'");
										if (iPosi >= 0)
											str1 = mQuotationList[i].info.AfterQuantity.Substring(0, iPosi);
										else
											str1 = mQuotationList[i].info.AfterQuantity;

										currAfterQuantity = int.Parse(str1);
									}
									if (mQuotationList[j].info.AfterQuantity == null)
										nextAfterQuantity = int.MinValue;
									else
									{						
										iPosi = mQuotationList[j].info.AfterQuantity.IndexOf("'");
										if (iPosi >= 0)
											str1 = mQuotationList[j].info.AfterQuantity.Substring(0, iPosi);
										else
											str1 = mQuotationList[j].info.AfterQuantity;

										nextAfterQuantity = int.Parse(str1);
									}						

									// The smaller after-quantity is moved toward the top.
									if (currAfterQuantity > nextAfterQuantity)
									{
										this.SwapQuotation(ref mQuotationList[i],ref mQuotationList[j]);
									}
								}	
							
							}
						}
						break;
					}
				}
			}
			catch(Exception)
			{
			}

			// Each entry of oldList is mapped to the index its row now occupies, so aContrastList
			// follows the reordering. This runs even if the sort aborted partway.
			for(i=0;i<oldList.Count;i++)
			{
				// The cast throws if an oldList entry is not a QuotationBoard. This loop sits
				// outside the try block, so that exception is not caught here.
				QuotationBoard quatationboard=null;
				quatationboard=(QuotationBoard)oldList[i];
				for(j=0;j<=mNowDataCount;j++)
				{	
					// Entries without an fKey are matched by ID alone.
					if (quatationboard.fKey == null)
					{
						// The first row with an equal ID wins. If IDs repeat, later duplicates are
						// never chosen.
						if (quatationboard.ID!=mQuotationList[j].info.ID) continue;
						else
						{
							// If no row matches, aContrastList[i] keeps whatever value it held
							// before.
							aContrastList[i]=j;
							break;
						}
					}
					else
					{
						// Entries with an fKey are matched through CompareFutureKey on each row's
						// info, again taking the first match.
						if (mQuotationList[j].info.CompareFutureKey(quatationboard.fKey)==true)
						{
							aContrastList[i]=j;
							break;
						}
					}
				}
			}

            // ReloadMessages runs with PauseFlag cleared.
            PauseFlag = false;
            ReloadMessages();
			// The flag is left true afterward, whatever its value was when Sort was entered.
			PauseFlag =true;
		}
	}
}
