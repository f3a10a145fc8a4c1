/*
 * Updates an option price board from incoming futures quotes. InfoClient_FutureDataArrivalEvent
 * acts only on keys already in oldList; it stores the new quote there and passes it to
 * SetInformation_WorldFuture. That method routes each quote by its option type and settlement
 * fields. Quotes of type "N" refresh the title, time, index and change labels and may move the
 * base strike price and redraw the table. Call and put quotes fill their row of labels and
 * recompute totals over oldList. Each price label's Tag holds a LabelColorQuotation with the
 * colors CompareReferPrice and FormatUpDownPrice set, which GoBackLabelEffect restores after
 * CheckLabelChange flashes a changed bid, ask or fill label.
 */
namespace Jalnotec.UI
{
	using System;
	using System.Windows.Forms;

	using Jalnotec.Stocks;
	using Jalnotec.Messages;
	using Jalnotec.Client;
	using Jalnotec.Common;

	#region class definition

	public partial class OptionPriceBoard : System.Windows.Forms.UserControl, IGrid
	{
		#region 事件處理
		
		#region 取得資訊
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="Info"></param>
		private void SetInformation_WorldFuture(QuotationBoard Info)
		{
			// Any exception from the whole update is logged at the outer catch and swallowed, so a
			// bad quote does not propagate to the event that delivered it.
			try
			{
				// First branch: option type "N" with settlement year and month both zero. It
				// updates the header labels and may choose a new base strike price.
				if (Info.fKey.StringOption == "N" &&
					Info.fKey.bSettlementYear == 0 && Info.fKey.bSettlementMonth == 0)
				{
					labQuotationTitle.Text = Info.Name;
					labTime.Text = Info.ProcessTime;
					// Coloring runs before CheckLabelChange, so the Tag already holds the up/down
					// colors that GoBackLabelEffect restores if the label is flashed.
					CompareReferPrice(labGoodsIndex, Info.FillPrice, Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
					CheckLabelChange(labGoodsIndex, Display.FixPointToString(Info.FillPrice, (int)Info.FixPoint, (int)Info.Denominator));
					// FormatUpDownPrice colors the label and returns the arrow text.
					// CheckLabelChange writes that text only if it differs from what is shown.
					CheckLabelChange(labUpDownValue, FormatUpDownPrice(labUpDownValue, Info.UpDownPrice, Info.FixPoint, Info.Denominator));

					// With all strike prices shown, the base strike price is reset to 0 before the
					// strike information is rebuilt.
					if (cxAllStrikePrice.Checked)
					{
						baseStrikePrice = 0;
						SetBaseStrikePrice_information(this.cbQuotationChoose.Text);						
					}
					else
					{
						// The base price is the first positive value among fill, BailBuy, BailSell
						// and reference. For example, fill 0 and BailBuy 17250 gives 17250. If all
						// four are zero it stays 0 and nothing is redrawn.
						float strikePrice = 0;
						if (Info.FillPrice > 0)
						{
							strikePrice = Info.FillPrice;
						}
						else if (Info.BailBuyPrice > 0)
						{
							strikePrice = Info.BailBuyPrice;
						}
						else if (Info.BailSellPrice > 0)
						{
							strikePrice = Info.BailSellPrice;
						}
						else if (Info.ReferPrice > 0)
						{
							strikePrice = Info.ReferPrice;
						}
						
						// The base is moved and the strike list rebuilt only when
						// isNeedRrawStrikePriceList accepts the new price.
						if (strikePrice > 0 && isNeedRrawStrikePriceList(strikePrice))
						{
							baseStrikePrice = strikePrice;
							SetBaseStrikePrice_information(this.cbQuotationChoose.Text);

							// The table is redrawn only when no base-future drawing is in progress
							// and the strike combo text has at least six characters. For example,
							// "123456" is passed as "1234" and "56".
							if (!isDrawingBaseFuture && cbStrikeChoose.Text != string.Empty && cbStrikeChoose.Text.Length >= 6)
							{
								this.DrawQuotationTable(cbQuotationChoose.Text, cbStrikeChoose.Text.Substring(0, 4), cbStrikeChoose.Text.Substring(4, 2));
							}
						}
					}
				}
				else if (Info.fKey.StringOption == "N" &&
					Info.fKey.bSettlementMonth != 0)
				{	////近月合約
					// Second branch: option type "N" with a nonzero settlement month. The quote
					// needs a positive reference price and at least one positive fill, BailBuy or
					// BailSell price, or it is ignored.
					if (Info.ReferPrice <= 0)
					{
						return;
					}
					if (Info.FillPrice <= 0 &&
						Info.BailBuyPrice <= 0 && Info.BailSellPrice <= 0)
					{
						return;
					}
					// The quote is ignored only when the selected strike text differs from its
					// SettingDate and the title already shows a different, non-empty name. An
					// empty title or a matching SettingDate lets it through.
					if (cbStrikeChoose.Text != Info.SettingDate &&
						labQuotationTitle.Text != Info.Name && labQuotationTitle.Text != "")
					{
						return;
					}

					labQuotationTitle.Text = Info.Name;
					labTime.Text = Info.ProcessTime;
					CompareReferPrice(labGoodsIndex, Info.FillPrice, Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
					
					CheckLabelChange(labGoodsIndex, Display.FixPointToString(Info.FillPrice, (int)Info.FixPoint, (int)Info.Denominator));
					CheckLabelChange(labUpDownValue, FormatUpDownPrice(labUpDownValue, Info.UpDownPrice, Info.FixPoint, Info.Denominator));

					if (cxAllStrikePrice.Checked)
					{
						baseStrikePrice = 0;
						SetBaseStrikePrice_information(this.cbQuotationChoose.Text);
					}
					else
					{
						float strikePrice = 0;
						if (Info.FillPrice > 0)
						{
							strikePrice = Info.FillPrice;
						}
						else if (Info.BailBuyPrice > 0)
						{
							strikePrice = Info.BailBuyPrice;
						}
						else if (Info.BailSellPrice > 0)
						{
							strikePrice = Info.BailSellPrice;
						}
						else if (Info.ReferPrice > 0)
						{
							strikePrice = Info.ReferPrice;
						}
					
						// Unlike the first branch, a zero base price leaves the method early.
						if (strikePrice <= 0)
						{
							return;
						}

						if (isNeedRrawStrikePriceList(strikePrice))
						{
							baseStrikePrice = strikePrice;
							SetBaseStrikePrice_information(this.cbQuotationChoose.Text);

							if (!isDrawingBaseFuture && cbStrikeChoose.Text != string.Empty && cbStrikeChoose.Text.Length >= 6)
							{
								this.DrawQuotationTable(cbQuotationChoose.Text, cbStrikeChoose.Text.Substring(0, 4), cbStrikeChoose.Text.Substring(4, 2));
							}
						}
					}
				}
				else
				{
					// Option quote. The key's strike price is divided by 10000 to compare with the
					// row name text; for example, 172500000 becomes 17250.0.
					double d = (double)Info.fKey.StrikePrice / 10000d;

					// Rows are scanned for the first name label whose text converts to exactly d.
					// Empty names are skipped, and unconvertible ones are logged and skipped. If
					// no row matches, nothing is updated.
					for (int i = 0; i < labName.Length; i++)
					{
						try
						{
							if (labName[i].Text == string.Empty)
							{
								continue;
							}

							if (labName[i].Text != "")
							{
								try
								{
									if (System.Convert.ToDouble(labName[i].Text) != d)
										continue;
								}
								catch(Exception ce)
								{
									EventLogs.WriteLine("OptionPriceBoard, SetInformation_WorldFuture() labName[" +i + "].Text=" + labName[i].Text + "\tdStrikePrice=" + d + "\tException : " + ce.Message);
									continue;
								}
							}
							
							#region Option Call

							// A call quote fills the Buy-side labels of matched row i.
							if (Info.fKey.StringOption == "C")
							{
								#region Set Label Information

								// Each Buy label's LabelColorQuotation is pointed at the new
								// quote. If a Tag is missing or of another type, the error is
								// logged and the remaining Tags in this block are skipped, but the
								// label updates below still run.
								try
								{
									LabelColorQuotation lcq = null;
									lcq = (LabelColorQuotation)(this.labBuyBailBuyPrice[i].Tag);
									lcq.qb = Info;
									labBuyBailBuyPrice[i].Tag = lcq;
								
									lcq = (LabelColorQuotation)(this.labBuyBailSalePrice[i].Tag);
									lcq.qb = Info;
									labBuyBailSalePrice[i].Tag = lcq;
								
									lcq = (LabelColorQuotation)(this.labBuyFillPrice[i].Tag);
									lcq.qb = Info;
									labBuyFillPrice[i].Tag = lcq;
								
									lcq = (LabelColorQuotation)(this.labBuyUpDownPrice[i].Tag);
									lcq.qb = Info;
									labBuyUpDownPrice[i].Tag = lcq;
								
									lcq = (LabelColorQuotation)(this.labBuyFillAmount[i].Tag);
									lcq.qb = Info;
									labBuyFillAmount[i].Tag = lcq;
								
									lcq = (LabelColorQuotation)(this.labBuyFillAllAmount[i].Tag);
									lcq.qb = Info;
									labBuyFillAllAmount[i].Tag = lcq;
								
									lcq = (LabelColorQuotation)(this.labBuyProfitLossPoint[i].Tag);
									lcq.qb = Info;
									labBuyProfitLossPoint[i].Tag = lcq;
								
									lcq = (LabelColorQuotation)(this.labBuyHighPrice[i].Tag);
									lcq.qb = Info;
									labBuyHighPrice[i].Tag = lcq;
								
									lcq = (LabelColorQuotation)(this.labBuyLowPrice[i].Tag);
									lcq.qb = Info;
									labBuyLowPrice[i].Tag = lcq;
								}
								catch (System.Exception ec)
								{
									EventLogs.WriteLine("OptionPriceBoard, SetInformation_WorldFuture() Call : set LabelColorQuotation : " + ec.Message);
								}
							
								#endregion

								// For each price, CompareReferPrice colors the label against the
								// reference and limit prices first. The text is then formatted
								// with the quote's FixPoint and Denominator.
								CompareReferPrice(labBuyBailBuyPrice[i], Info.BailBuyPrice, Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labBuyBailBuyPrice[i], Display.FixPointToString(Info.BailBuyPrice, (int)Info.FixPoint, (int)Info.Denominator));
								CompareReferPrice(labBuyBailSalePrice[i], Info.BailSellPrice, Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labBuyBailSalePrice[i], Display.FixPointToString(Info.BailSellPrice, (int)Info.FixPoint, (int)Info.Denominator));
								CompareReferPrice(labBuyFillPrice[i], Info.FillPrice, Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labBuyFillPrice[i], Display.FixPointToString(Info.FillPrice, (int)Info.FixPoint, (int)Info.Denominator));
								CheckLabelChange(labBuyUpDownPrice[i], FormatUpDownPrice(labBuyUpDownPrice[i], Info.UpDownPrice, Info.FixPoint, Info.Denominator));
								// CompareAmount colors the unit quantity from RecallBuy. The two
								// quantity texts are assigned directly, so they never flash.
								CompareAmount(labBuyFillAmount[i], Info);
								labBuyFillAmount[i].Text = Info.UnitQuantity;
								labBuyFillAllAmount[i].Text = Info.TotalQuantity;

								//最高價
								CompareReferPrice(labBuyHighPrice[i], Info.TodayMaxPrice, Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labBuyHighPrice[i], Display.FixPointToString(Info.TodayMaxPrice, (int)Info.FixPoint, (int)Info.Denominator));
								//最低價
								CompareReferPrice(labBuyLowPrice[i], Info.TodayMinPrice, Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labBuyLowPrice[i], Display.FixPointToString(Info.TodayMinPrice, (int)Info.FixPoint, (int)Info.Denominator));

								// The call's ProfitLossPoint is a price plus the strike price,
								// using fill, else settlement, else reference. For example, fill
								// 0, settlement 0, reference 120 and strike 17200 give 17320.
								if (Info.FillPrice <= 0)
								{
									if (Info.SettlementPrice <= 0)
									{
										Info.ProfitLossPoint = (float)(Info.ReferPrice + Info.StrikePrice);
									}
									else
									{
										Info.ProfitLossPoint = (float)(Info.SettlementPrice + Info.StrikePrice);
									}
								}
								else
								{
									Info.ProfitLossPoint = (float)(Info.FillPrice + Info.StrikePrice);	//買權		最佳成交價 + 履約價
								}
								labBuyProfitLossPoint[i].Text = Display.FixPointToString(Info.ProfitLossPoint, (int)Info.FixPoint, (int)Info.Denominator);

								// Call quantities in oldList are summed, and each ProfitLossPoint
								// is weighted by its quantity. For example, 10 at 17300 and 30 at
								// 17400 give a total of 40 and an average of 695000/40 = 17375.00.
								// Null quantities are skipped; non-numeric text throws into the
								// row catch, which logs it and stops.
								float TotalAmount = 0;
								decimal TotalPrice = 0;
								foreach (QuotationBoard qb in oldList.Values)
								{
									if (qb.fKey.StringOption == "C")
									{
										if (qb.TotalQuantity != null)
										{
											TotalAmount += float.Parse(qb.TotalQuantity);
											TotalPrice += (decimal)(qb.ProfitLossPoint * (float.Parse(qb.TotalQuantity)));
										}
									}
								}
								// Cell [1,1] holds the call total and [2,1] the weighted average
								// to two decimals. The average is left as it was when the total is
								// zero.
								labAmount[1, 1].Text = TotalAmount.ToString();
								if (TotalAmount != 0)
								{
									labAmount[2, 1].Text = (TotalPrice / (decimal)TotalAmount).ToString("F2");
								}

								// Cell [1,3] is the put total divided by the call total, to four
								// decimals; for example, 600 / 400 gives 1.5000. It is computed
								// only when both texts are non-empty and the call total is
								// nonzero.
								if (labAmount[1, 2].Text != "" && labAmount[1, 1].Text != "" &&
									float.Parse(labAmount[1, 1].Text) != 0)
								{
									labAmount[1, 3].Text = ((float)(float.Parse(labAmount[1, 2].Text) / float.Parse(labAmount[1, 1].Text))).ToString("F4");
								}

								// The quote is also stored on the row's call label Tag and in
								// list_qbcall at the same index. The bounds checks skip rows
								// beyond either collection.
								if (i >= 0 && i < labelCall.Length && labelCall.Length > 0)
									labelCall[i].Tag = Info;
								if (i >= 0 && i < list_qbcall.Count && list_qbcall.Count > 0)
									list_qbcall[i] = Info;
							}
							#endregion

							#region Option Put
							else if (Info.fKey.StringOption == "P")
							{
								#region Set Label Information

								// A put quote mirrors the call path, writing to the Sell-side
								// labels of row i.
								try
								{
									LabelColorQuotation lcq = null;
									lcq = (LabelColorQuotation)(this.labSellBailBuyPrice[i].Tag);
									lcq.qb = Info;
									labSellBailBuyPrice[i].Tag = lcq;
								
									lcq = (LabelColorQuotation)(this.labSellBailSalePrice[i].Tag);
									lcq.qb = Info;
									labSellBailSalePrice[i].Tag = lcq;

									lcq = (LabelColorQuotation)(this.labSellFillPrice[i].Tag);
									lcq.qb = Info;
									labSellFillPrice[i].Tag = lcq;

									lcq = (LabelColorQuotation)(this.labSellUpDownPrice[i].Tag);
									lcq.qb = Info;
									labSellUpDownPrice[i].Tag = lcq;

									lcq = (LabelColorQuotation)(this.labSellFillAmount[i].Tag);
									lcq.qb = Info;
									labSellFillAmount[i].Tag = lcq;
									
									lcq = (LabelColorQuotation)(this.labSellFillAllAmount[i].Tag);
									lcq.qb = Info;
									labSellFillAllAmount[i].Tag = lcq;
									
									lcq = (LabelColorQuotation)(this.labSellProfitLossPoint[i].Tag);
									lcq.qb = Info;
									labSellProfitLossPoint[i].Tag = lcq;

									lcq = (LabelColorQuotation)(this.labSellHighPrice[i].Tag);
									lcq.qb = Info;
									labSellHighPrice[i].Tag = lcq;
								
									lcq = (LabelColorQuotation)(this.labSellLowPrice[i].Tag);
									lcq.qb = Info;
									labSellLowPrice[i].Tag = lcq;
								}
								catch (System.Exception ec)
								{
									EventLogs.WriteLine("OptionPriceBoard, SetInformation_WorldFuture() Put : set LabelColorQuotation : " + ec.Message);
								}
							
								#endregion

								CompareReferPrice(labSellBailBuyPrice[i], Info.BailBuyPrice, Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labSellBailBuyPrice[i], Display.FixPointToString(Info.BailBuyPrice, (int)Info.FixPoint, (int)Info.Denominator));
								CompareReferPrice(labSellBailSalePrice[i], Info.BailSellPrice, Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labSellBailSalePrice[i], Display.FixPointToString(Info.BailSellPrice, (int)Info.FixPoint, (int)Info.Denominator));
								CompareReferPrice(labSellFillPrice[i], Info.FillPrice, Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labSellFillPrice[i], Display.FixPointToString(Info.FillPrice, (int)Info.FixPoint, (int)Info.Denominator));
								CheckLabelChange(labSellUpDownPrice[i], FormatUpDownPrice(labSellUpDownPrice[i], Info.UpDownPrice, Info.FixPoint, Info.Denominator));
								CompareAmount(labSellFillAmount[i], Info);
								labSellFillAmount[i].Text = Info.UnitQuantity;
								labSellFillAllAmount[i].Text = Info.TotalQuantity;
								
								//最高價
								CompareReferPrice(labSellHighPrice[i], Info.TodayMaxPrice, Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labSellHighPrice[i], Display.FixPointToString(Info.TodayMaxPrice, (int)Info.FixPoint, (int)Info.Denominator));
								//最低價
								CompareReferPrice(labSellLowPrice[i], Info.TodayMinPrice, Info.ReferPrice, Info.LimitHighPrice, Info.LimitLowPrice);
								CheckLabelChange(labSellLowPrice[i], Display.FixPointToString(Info.TodayMinPrice, (int)Info.FixPoint, (int)Info.Denominator));

								// The put's ProfitLossPoint is the strike price minus a price,
								// with the same fallback order. For example, strike 17200 and fill
								// 150 give 17050.
								if (Info.FillPrice <= 0)
								{
									if (Info.SettlementPrice <= 0)
									{
										Info.ProfitLossPoint = (float)(Info.StrikePrice - Info.ReferPrice);
									}
									else
									{
										Info.ProfitLossPoint = (float)(Info.StrikePrice - Info.SettlementPrice);
									}
								}
								else
								{
									Info.ProfitLossPoint = (float)(Info.StrikePrice - Info.FillPrice);	//賣權		履約價 - 最佳成交價
								}
								labSellProfitLossPoint[i].Text = Display.FixPointToString(Info.ProfitLossPoint, (int)Info.FixPoint, (int)Info.Denominator);

								// Put totals go to cells [1,2] and [2,2]. The ratio in [1,3] is
								// then recomputed with the fresh put total.
								float TotalAmount = 0;
								decimal TotalPrice = 0;
								foreach (QuotationBoard qb in oldList.Values)
								{
									if (qb.fKey.StringOption == "P")
									{
										if (qb.TotalQuantity != null)
										{
											TotalAmount += float.Parse(qb.TotalQuantity);
											TotalPrice += (decimal)(qb.ProfitLossPoint * (float.Parse(qb.TotalQuantity)));
										}
									}
								}
								labAmount[1, 2].Text = TotalAmount.ToString();
								if (TotalAmount != 0)
								{
									labAmount[2, 2].Text = (TotalPrice / (decimal)TotalAmount).ToString("F2");
								}

								if (labAmount[1, 2].Text != "" && labAmount[1, 1].Text != "" &&
									float.Parse(labAmount[1, 1].Text) != 0)
								{
									labAmount[1, 3].Text = ((float)(float.Parse(labAmount[1, 2].Text) / float.Parse(labAmount[1, 1].Text))).ToString("F4");
								}

								// The quote is stored on the row's put label Tag and in
								// list_qbput, with the same bounds checks as the call side.
								if (i >= 0 && i < labelPut.Length && labelPut.Length > 0)
									labelPut[i].Tag = Info;
								if (i >= 0 && i < list_qbput.Count && list_qbput.Count > 0)
									list_qbput[i] = Info;
							}
							#endregion

							// Each quote updates only the first matching row.
							break;
						}
						catch (System.Exception exc)
						{
							// An error while handling a row is logged and ends the scan.
							EventLogs.WriteLine("SetInformation_WorldFuture() Exception for loop : " + exc.ToString());
							break;
						}
					}
				}
			}
			catch (System.Exception exc)
			{
				EventLogs.WriteLine("SetInformation_WorldFuture() Exception : " + exc.ToString());
			}
		}


		/// <summary>
		/// 收到台指報價Event
		/// </summary>
		/// <param name="type"></param>
		/// <param name="qb"></param>
		private void InfoClient_FutureDataArrivalEvent(InformationTableClient.DataTypes type, QuotationBoard qb)
		{
			// Quotes whose key is not in oldList are dropped. A known key is replaced first, so
			// the totals loop reads this quote's entry.
			if(oldList.ContainsKey(qb.fKey.GetID()))
			{
				oldList[qb.fKey.GetID()] = qb;
				SetInformation_WorldFuture(qb);
			}
		}


		/// <summary>
		/// 台指連線成功Event
		/// </summary>
		private void InfoClient_FutureConnectSuccessEvent()
		{
			// Once connected, SendFutureKey is called on the client.
			InfoClient.SendFutureKey();
		}
		
		#endregion
		

		#region 外觀呈現


		/// <summary>
		/// 比較量字體顏色
		/// </summary>
		/// <param name="lab"></param>
		/// <param name="info"></param>
		private void CompareAmount(Label lab, QuotationBoard info)
		{
			// RecallBuy 1 selects the down color, 2 selects the up color, and any other value
			// selects the equal color.
			if (info.RecallBuy == 1)
			{
				//買價從高槓桿的走低
				lab.ForeColor = this.colorDown;
			}
			else if (info.RecallBuy == 2)
			{
				//買價從高槓桿的走高
				lab.ForeColor = this.colorUp;
			}
			else
			{
				lab.ForeColor = this.colorEqual;
			}
		}
		
		
		/// <summary>
		/// 比較參考價格
		/// </summary>
		/// <param name="sourceLabel"></param>
		/// <param name="source"></param>
		/// <param name="refer"></param>
		private void CompareReferPrice(Label sourceLabel, float source, float refer, float limitUp, float limitDown)
		{
			// The Tag must hold a LabelColorQuotation, otherwise the cast or member access throws.
			// Non-limit cases restore its InitBackColor.
			LabelColorQuotation lcq = (LabelColorQuotation)sourceLabel.Tag;
			// 比較參考價格，顯示為顏色
			if (source > refer)
			{
				// Above reference, only an exact match with limitUp uses the limit colors. For
				// example, with reference 100 and limitUp 110, 110 shows limit-up colors while 105
				// shows the up color.
				if (source == limitUp)
				{
					sourceLabel.ForeColor = this.colorLimitUpFont;
					sourceLabel.BackColor = this.colorLimitUpBackGround;
				}
				else
				{
					sourceLabel.ForeColor = this.colorUp;
					sourceLabel.BackColor = lcq.InitBackColor;
				}
			}
			else if (source == refer || source == 0)
			{
				sourceLabel.ForeColor = this.colorEqual;
				sourceLabel.BackColor = lcq.InitBackColor;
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
					sourceLabel.ForeColor = this.colorDown;
					sourceLabel.BackColor = lcq.InitBackColor;
				}
			}

			// The final colors are saved into the Tag; GoBackLabelEffect restores these after a
			// flash.
			lcq.ForeColor = sourceLabel.ForeColor;
			lcq.BackColor = sourceLabel.BackColor;
			sourceLabel.Tag = lcq;
		}

		
		/// <summary>
		/// 變更Label文字，若不同則閃爍
		/// </summary>
		/// <param name="source">agr1=Label</param>
		/// <param name="dest">agr2=string</param>
		private void CheckLabelChange(Label source,string dest)
		{
			// Unchanged text leaves the label and its colors alone.
			if (source.Text != dest)
			{
				source.Text = dest;
				
				// Placeholder values are written but never flashed.
				if (dest == "" || dest == "--" || dest == "0" || dest == "0.0")
				{
					return;
				}

				// Once more than 10 labels wait for restoring, further changes are written without
				// a flash, so at most 11 flash at once.
				if (labelEffectList2.Count > 10)
				{
					return;
				}

				// Names are compared exactly; labels with any other Name get their new text
				// without a flash.
				if (source.Name == "labBuyBailBuyPrice" ||
					source.Name == "labBuyBailSalePrice" ||
					source.Name == "labBuyFillPrice" ||

					source.Name == "labSellBailBuyPrice" ||
					source.Name == "labSellBailSalePrice" ||
					source.Name == "labSellFillPrice")
				{
					// The flash colors replace those just set on the label; the Tag still keeps
					// the saved colors for GoBackLabelEffect.
					source.ForeColor = this.colorEffectText1;
					source.BackColor = this.colorEffectBack1;
					labelEffectList2.Add(source);
				}
			}
		}


		/// <summary>
		/// 標籤回復原本顏色
		/// </summary>
		private void timerLabelEffect_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Each timer tick restores flashed labels.
			GoBackLabelEffect();
		}


		/// <summary>
		/// 處理背景顏色標籤
		/// </summary>
		private void GoBackLabelEffect()
		{
			// Only labelEffectList2 is drained below; labelEffectList is cleared only in the error
			// path.
			if (labelEffectList.Count <= 0 &&
				labelEffectList2.Count <= 0)
			{
				return;
			}

			try
			{
				// The count is captured at the start, and index 0 is always handled then removed.
				// Labels added during this pass wait for the next tick. The loop also stops if the
				// list empties.
				for(int i = labelEffectList2.Count, j = 0; j < i && labelEffectList2.Count > 0 && j < labelEffectList2.Count; j ++)
				{
					try
					{
						System.Windows.Forms.Label lab1 = (System.Windows.Forms.Label)labelEffectList2[0];
						LabelColorQuotation lcq1 = (LabelColorQuotation)lab1.Tag;
						lab1.ForeColor = lcq1.ForeColor;
						lab1.BackColor = lcq1.BackColor;
					}
					catch(Exception ec)
					{
						// GoBackLabelEffect_error_counter keeps counting, but logging happens only
						// while it is below 100.
						GoBackLabelEffect_error_counter ++;
						if (GoBackLabelEffect_error_counter < 100)
						{
							EventLogs.WriteLine("OptionPriceBoard GoBackLabelEffect() set label " + ec.Message);
						}
					}

					try
					{
						// Removal has its own try, so a label whose restore failed is still
						// dropped and cannot block the queue.
						labelEffectList2.RemoveAt(0);
					}
					catch(Exception ec)
					{
						GoBackLabelEffect_error_counter ++;
						if (GoBackLabelEffect_error_counter < 100)
						{
							EventLogs.WriteLine("OptionPriceBoard GoBackLabelEffect() remove labelEffectList2 " + ec.Message);
						}
					}
				}
			}
			catch(Exception ec)
			{
				GoBackLabelEffect_error_counter ++;
				if (GoBackLabelEffect_error_counter < 100)
				{
					EventLogs.WriteLine("GoBackLabelEffect() :" + ec.Message);
				}
				// After an unexpected failure, both lists are emptied and pending labels are not
				// restored here.
				labelEffectList2.Clear();
				labelEffectList.Clear();
			}
		}

		/// <summary>
		/// 現價前面顯示箭頭、後面跟數字
		/// </summary>
		/// <param name="sourceLabel"></param>
		/// <param name="num"></param>
		/// <param name="fix"></param>
		/// <param name="deno"></param>
		/// <returns></returns>
		private string FormatUpDownPrice(Label sourceLabel ,float num, int fix, int deno)
		{
			// The Tag must hold a LabelColorQuotation. Only its ForeColor is saved; the back color
			// is untouched.
			LabelColorQuotation lcq = (LabelColorQuotation)sourceLabel.Tag;

			string retString;
			// The magnitude is formatted with an arrow after it; for example, -1.5 gives the
			// formatted 1.5 followed by ▼. Zero gives "--", which CheckLabelChange never flashes.
			float tempNum = (float)System.Math.Abs(num);
			
			if (num > 0)
			{
				sourceLabel.ForeColor = this.colorUp;
				retString = Display.FixPointToString(tempNum, fix, deno) + "▲";
			}
			else if (num < 0)
			{
				sourceLabel.ForeColor = this.colorDown;
				retString = Display.FixPointToString(tempNum, fix, deno) + "▼";
			}
			else
			{
				sourceLabel.ForeColor = this.colorEqual;
				retString = "--";
			}

			lcq.ForeColor = sourceLabel.ForeColor;
			sourceLabel.Tag = lcq;
			return retString;
		}

		#endregion
		

		#region 連動與改變

		/// <summary>
		/// 顯示型態
		/// </summary>
		public DisplayStyles DisplayStyle
		{
			get{return mDisplayStyle;}
			// Setting the style reloads the palette fields through ChangeColor.
			set{mDisplayStyle = value; this.ChangeColor();}
		}


		/// <summary>
		/// Copies the current Colors palette into the color fields. Both head buy and head sell
		/// take TitleFore and TitleBack. Only fields are assigned; label colors are not touched
		/// here.
		/// </summary>
		public void ChangeColor()
		{
			colorDown = Colors.DownText;
			colorUp = Colors.UpText;
			colorEqual = Colors.EqualText;
			colorContent = Colors.OptionText;
			colorLimitUpFont = Colors.MaxUpLimitText;
			colorLimitDownFont = Colors.MaxDownLimitText;
			colorLimitUpBackGround = Colors.MaxUpLimitBack;
			colorLimitDownBackGround = Colors.MaxDownLimitBack;

			titleBuyForeColor	= Colors.OptionTitleBuyFore;
			titleBuyBackColor	= Colors.OptionTitleBuyBack;
			titleSellForeColor	= Colors.OptionTitleSellFore;
			titleSellBackColor	= Colors.OptionTitleSellBack;
			titleDescribeForeColor	= Colors.OptionTitleDescriptionFore;
			titleDescribeBackColor	= Colors.OptionTitleDescriptionBack;
			headBuyForeColor	= Colors.TitleFore;
			headBuyBackColor	= Colors.TitleBack;
			headSellForeColor	= Colors.TitleFore;
			headSellBackColor	= Colors.TitleBack;
			headDescribeForeColor	= Colors.OptionHeadDescriptionFore;
			headDescribeBackColor	= Colors.OptionHeadDescriptionBack;
			borderColor			= Colors.OptionBorder;
			evenDescribeBackColor	= Colors.OptionCenterEvenDescribeBack;
			evenDescribeForeColor	= Colors.OptionCenterEvenDescribeFore;
			oddDescribeBackColor	= Colors.OptionCenterOddDescribeBack;
			oddDescribeForeColor	= Colors.OptionCenterOddDescribeFore;
			oddBuyForeColor		= Colors.OptionRowOddBuyFore;
			oddBuyBackColor		= Colors.OptionRowOddBuyBack;
			evenBuyForeColor	= Colors.OptionRowEvenBuyFore;
			evenBuyBackColor	= Colors.OptionRowEvenBuyBack;
			oddSellForeColor	= Colors.OptionRowOddSellFore;
			oddSellBackColor	= Colors.OptionRowOddSellBack;
			evenSellForeColor	= Colors.OptionRowEvenSellFore;
			evenSellBackColor	= Colors.OptionRowEvenSellBack;
			putcallTitleBackColor = Colors.OptionPutCallTitleBack;
			putcallTitleForeColor = Colors.OptionPutCallTitleFore;
			putcallBackColor	= Colors.OptionPutCallBack;
			putcallForeColor	= Colors.OptionPutCallFore;
			mBackColor = Colors.OptionBack;

			colorChoosed = Colors.OptionOverBack;						
			colorChoosedFont = Colors.OptionOverText;

			colorSplitter = Colors.OptionSplitter;
			colorEffectText1 = Colors.EffectText1;
			colorEffectBack1 = Colors.EffectBack1;
			colorEffectText2 = Colors.EffectText2;
			colorEffectBack2 = Colors.EffectBack2;

			ControlTitleFore	= Colors.ControlTitleFore;
			ControlTitleBack	= Colors.ControlTitleBack;
			ControlTitleLabelFore	= Colors.OptionControlTitleFore;
			ControlTitleLabelBack	= Colors.OptionControlTitleBack;
			ControlTitleComboBoxFore = Colors.OptionControlTitleComboBoxFore;
			ControlTitleComboBoxBack = Colors.OptionControlTitleComboBoxBack;
		}
		
		#endregion


		#endregion
	}

	#endregion
}
