/*
 * Gives the number of days left until the last trading day of a Taiwan futures or options contract
 * month. It either looks the date up in an XML table or computes the month's third Wednesday. Both
 * paths normalize the year through FutureKey.SettlementADYear, measure from DateTime.Now, and
 * count a partial day as a whole one.
 */
using System;
using System.Data;
using Jalnotec.Stocks;
using Jalnotec.Common;

namespace Jalnotec.Analyze
{
	/// <summary>
	/// 計算台灣證券交易所的特定商品月份的最後交易日剩餘天數.
	/// </summary>
	public class LastTradeDate
	{
		/// <summary>
		/// Xml files.
		/// </summary>
		private string xmlFileLocation = @"Data\LastTradeDate.xml";
		/// <summary>
		/// xsd files.
		/// </summary>
		private string xsdFileLocation = @"Data\LastTradeDate.xsd";

		/// <summary>
		/// 台灣證券交易所的特定商品月份的最後交易日剩餘天數.
		/// </summary>
		public LastTradeDate()
		{
		}

		#region 取得特定年月份剩餘天數(台灣證交所)
		/// <summary>
		/// 取得特定年的剩餘天數...在有Xml不正確時會造成誤會(台灣證交所)(由Xml讀取)
		/// <param name = "year">帶入交割年, 可以為民國年或西元年</param>
		/// <param name = "month">帶入交割月</param>
		/// </summary>
		/// <returns></returns>
		public float GetTaiwanFutureSpareDays(int year , int month)
		{
			year = FutureKey.SettlementADYear(year);
			try
			{
				DataSet ds = new DataSet();
				ds.BeginInit();
				ds.ReadXmlSchema(xsdFileLocation);
				ds.ReadXml(xmlFileLocation);
				ds.EndInit();
				// Rows are matched in the DataSet's second table. A missing year and month gives
				// 0, and so does any exception, which is logged first.
				DataRow []rows = ds.Tables[1].Select( "SettlementY = " + year + " And SettlementM = " + month );
				if(rows.Length <= 0)
					return 0;
				DateTime date = Convert.ToDateTime(rows[0]["LastDate"]);
				TimeSpan ts = date - DateTime.Now;
				//小於1都算成1
				if(ts.Days <=0)
					return 1;
				// TimeSpan.Days truncates, so a last date 3.5 days ahead yields 3 + 1 = 4, while
				// today or a past date returns 1.
				return ts.Days + 1;
			}
			catch (Exception ex)
			{
				EventLogs.WriteErrorLog("取得台灣期貨選擇權的剩餘天數" + ex.Message );
			}
			return 0;
		}

		/// <summary>
		/// 取得特定年的剩餘天數(台灣證交所)(算出)
		/// </summary>
		public float GetTaiwanFutureSpareDays_calculate(int year , int month)
		{
			int year2= FutureKey.SettlementADYear(year);
			int month2= month;
			int dayofweek;
			DateTime tmp = new DateTime(year2 , month2 , 1);
			dayofweek = (int)tmp.DayOfWeek;
			// Example: a month starting on a Friday (5) moves -(5 - 3) + 7 = 5 days to the 6th, so
			// the third Wednesday is the 20th.
			DateTime firstWednesday = (int)tmp.DayOfWeek <= (int)DayOfWeek.Wednesday 
				? tmp.AddDays(((int)DayOfWeek.Wednesday - dayofweek)) 
				: tmp.AddDays((-(dayofweek - (int)DayOfWeek.Wednesday) + 7));

			// Adding 14 days to the first Wednesday gives the third Wednesday.
			DateTime thirdWednesday = firstWednesday.AddDays(14);
			TimeSpan ts = thirdWednesday - DateTime.Now;
			if(ts.Days <= 0)
				return 1;
			return ts.Days + 1;
		}
		#endregion
	}
}
