/*
 * Translates fixed interface labels, whose keys are written in Chinese, through a static table
 * that is built for the selected language. Setting Type rebuilds the table. Translate builds it on
 * its first call and then returns the mapped text, or returns the input unchanged when there is no
 * entry. The English table gives English words and symbols, and a few keys become empty strings.
 * Any other language type gets a table in which most keys map to themselves.
 */
using System;
using System.Collections;

namespace TechLine
{
	internal class Language
	{
		/// <summary>
		/// Shared by every caller; its contents always reflect the last InitLanguage call.
		/// </summary>
		private static Hashtable ht = new Hashtable();

		/// <summary>
		/// Chinese is the default, so the first Translate call builds the Chinese table.
		/// </summary>
		private static LanguageTypes m_Type = LanguageTypes.Chinese;
		public static LanguageTypes Type
		{
			get{return m_Type;}
			// Rebuilds right away. Inited is not set, so the first Translate call rebuilds once
			// more from the same m_Type, with the same result.
			set{m_Type = value; InitLanguage();}
		}

		/// <summary>
		/// Clears before filling because Hashtable.Add throws on a duplicate key, so each key may
		/// appear only once in each branch.
		/// </summary>
		private static void InitLanguage()
		{
			ht.Clear();

			// Only English gets its own table, and every other LanguageTypes value falls through
			// to the identity table below.
			if( m_Type == LanguageTypes.English )
			{
				ht.Add( "對數" , "Log" );
				ht.Add( "▼" , "▼" );
				ht.Add( "▲" , "▲" );
				ht.Add( "定點切線" , "PricedLine" );
				ht.Add( "座標切線" , "FreeLine" );
				ht.Add( "清除切線" , "ClearLine" );
				ht.Add( "還原權值圖" , "RestoreRightsOffering" );
				ht.Add( "恢復權值圖" , "ReturnRightsOffering" );
				ht.Add( "新聞" , "News" );
				ht.Add( "求助" , "Help" );
				ht.Add( "未定義" , "Undefined" );
				ht.Add( "K線圖" , "K Chart" );
				ht.Add( "歷史資料載入中....." , "Loading History Data ..." );
				ht.Add( "載入個股中....." , "Loading Data ..." );
				ht.Add( "檔案已載入。" , "Data Loaded." );
				ht.Add( "無此個股" , "No Data" );
				ht.Add( "資料接收中…" , "Receiving…" );
				ht.Add( "按[ESC]取消" , "Press [ESC] to cancel" );
				ht.Add( "元大寶來期貨 http://www.yuantafutures.com.tw/" , "Obbera Securities Group http://www.yuantafutures.com.tw/" );
				ht.Add( "時距不明" , "Unknow" );
				// The leading space keeps the word apart when it is appended to a minute count.
				ht.Add( "分鐘圖" , " min" );
				ht.Add( "日線圖" , "Day" );
				ht.Add( "週線圖" , "Week" );
				ht.Add( "月線圖" , "Month" );
				ht.Add( "Logo" , "Obbera" );
				// Hollow triangles become filled ones in English, while the Chinese table keeps
				// them hollow.
				ht.Add( "▽" , "▼" );
				ht.Add( "元" , "$" );
				ht.Add( "△" , "▲" );
				ht.Add( "↓" , "↓" );
				ht.Add( "↑" , "↑" );
				ht.Add( "＋" , "+" );
				ht.Add( "％" , "%" );
				ht.Add( "【均價】" , "[AvgPrice]" );
				ht.Add( "－" , "-" );
				ht.Add( "日" , "Day" );
				ht.Add( "週" , "Week" );
				ht.Add( "月" , "Month" );
				ht.Add( "分時" , "Time" );
				ht.Add( "賣權" , "Put " );
				ht.Add( "買權" , "Call " );
				ht.Add( "【還原權值圖】" , "[RightsOffering]" );
				ht.Add( "收盤:" , "PClose:" );
				ht.Add( "市價:" , "Index:" );
				ht.Add( "指數:" , "Index:" );
				ht.Add( "漲跌:" , "Change:" );
				ht.Add( "成交:" , "Volume:" );
				// Large-number units become abbreviations, and the sheet and contract counters
				// below become empty strings, so English output shows the bare number.
				ht.Add( "億" , "H.M." );
				ht.Add( "張" , "" );
				ht.Add( "仟口" , "(1/Thou.)" );
				ht.Add( "口" , "" );
				ht.Add( "開盤:" , "Open:" );
				ht.Add( "最高:" , "High:" );
				ht.Add( "最低:" , "Low :" );
				ht.Add( "時間:" , "Time:" );
				ht.Add( "【ＲＳＩ】" , "[RSI]" );
				ht.Add( "【ＲＳＩ平滑】" , "[RSI2]" );
				ht.Add( "【ＲＳＶ】" , "[RSV]" );
				ht.Add( "【ＫＤ線】" , "[KD]" );
				ht.Add( "【威廉指標】" , "[WILLIAMS]" );
				ht.Add( "【心理線】" , "[PSY]" );
				ht.Add( "【動量指標】" , "[MTM]" );
				ht.Add( "【ＯＢＶ】" , "[0BV]" );
				ht.Add( "【ＡＲ指標】" , "[AR]" );
				ht.Add( "【ＢＲ指標】" , "[BR]" );
				ht.Add( "【ＶＲ指標】" , "[VR]" );
				ht.Add( "【乖離率】" , "[BIAS]" );
				ht.Add( "【3-6乖離率】" , "[3-6 BIAS]" );
				ht.Add( "【趨向指標】" , "[DMI]" );
				ht.Add( "【融資】" , "[MarginPurchase]" );
				ht.Add( "【融券】" , "[ShortSale]" );
				ht.Add( "【外資】" , "[ForeignCapital]" );
				ht.Add( "【未平倉】" , "[OpenInterest]" );
				ht.Add( "【均量】" , "[AvgVolume]" );
				ht.Add( "仟" , "Thou." );
				ht.Add( "【ＭＡＣＤ】" , "[MACD]" );
				// The trailing space here and the leading space on the next entry let the two
				// pieces join around an inserted word.
				ht.Add( "無" , "Has no " );
				ht.Add( "資料" , " Data." );
				ht.Add( "交易所不提供" , "House Not Supply." );
				ht.Add( "萬" , "10thou." );
				ht.Add( "仟萬" , "thou.thou." );
				ht.Add( "仟張" , "(1/thou.)" );
				ht.Add( "口數:" , "Vol:" );
				ht.Add( "增減:" , "Change:" );
				ht.Add( "餘額:" , "Remnant:" );
				ht.Add( "使用率:" , "Used:" );
				ht.Add( "當沖數:" , "DayTrade:" );
				ht.Add( "數值溢位" , "Value Overflow" );
				ht.Add( "水平線" , "Horizontal" );
				ht.Add( "軌道線" , "Rail" );
				ht.Add( "黃金分割" , "Golden Section" );
				ht.Add( "黃金波段" , "Golden Wave" );
				ht.Add( "黃金分割弧" , "Golden Arc" );
				ht.Add( "(開)" , "(Op)" );
				ht.Add( "(高)" , "(Hi)" );
				ht.Add( "(低)" , "(Lo)" );
				ht.Add( "(收)" , "(Cl)" );

				return;
			}

			// Most entries map to themselves, which keeps lookups uniform; the two line-tool keys
			// and the Logo key map to different text.
			ht.Add( "對數" , "對數" );
			ht.Add( "▼" , "▼" );
			ht.Add( "▲" , "▲" );
			ht.Add( "定點切線" , "價位切線" );
			ht.Add( "座標切線" , "隨意切線" );
			ht.Add( "清除切線" , "清除切線" );
			ht.Add( "還原權值圖" , "還原權值圖" );
			ht.Add( "恢復權值圖" , "恢復權值圖" );
			ht.Add( "新聞" , "新聞" );
			ht.Add( "求助" , "求助" );
			ht.Add( "未定義" , "未定義" );
			ht.Add( "K線圖" , "K線圖" );
			ht.Add( "歷史資料載入中....." , "歷史資料載入中....." );
			ht.Add( "載入個股中....." , "載入個股中....." );
			ht.Add( "檔案已載入。" , "檔案已載入。" );
			ht.Add( "無此個股" , "無此個股" );
			ht.Add( "資料接收中…" , "資料接收中…" );
			ht.Add( "按[ESC]取消" , "按[ESC]取消" );	
			ht.Add( "元大寶來期貨 http://www.yuantafutures.com.tw/" , "元大寶來期貨 http://www.yuantafutures.com.tw/" );
			ht.Add( "時距不明" ,  "時距不明" );
			ht.Add( "分鐘圖" ,  "分鐘圖" );
			ht.Add( "日線圖" ,  "日線圖" );
			ht.Add( "週線圖" ,  "週線圖" );
			ht.Add( "月線圖" ,  "月線圖" );
			ht.Add( "Logo" ,  "evderel" );
			ht.Add( "▽" ,  "▽" );
			ht.Add( "元" ,  "元" );
			ht.Add( "△" ,  "△" );
			ht.Add( "↓" ,  "↓" );
			ht.Add( "↑" ,  "↑" );
			ht.Add( "＋" ,  "＋" );
			ht.Add( "％" ,  "％" );
			ht.Add( "【均價】" ,  "【均價】" );
			ht.Add( "－" ,  "－" );
			ht.Add( "日" ,  "日" );
			ht.Add( "週" ,  "週" );
			ht.Add( "月" ,  "月" );
			ht.Add( "分時" ,  "分時" );
			ht.Add( "賣權" ,  "賣權" );
			ht.Add( "買權" ,  "買權" );
			ht.Add( "【還原權值圖】" ,  "【還原權值圖】" );
			ht.Add( "收盤:" ,  "收盤:" );
			ht.Add( "市價:" ,  "市價:" );
			ht.Add( "指數:" ,  "指數:" );
			ht.Add( "漲跌:" ,  "漲跌:" );
			ht.Add( "成交:" ,  "成交:" );
			ht.Add( "億" ,  "億" );
			ht.Add( "張" ,  "張" );
			ht.Add( "仟口" ,  "仟口" );
			ht.Add( "口" ,  "口" );
			ht.Add( "開盤:" ,  "開盤:" );
			ht.Add( "最高:" ,  "最高:" );
			ht.Add( "最低:" ,  "最低:" );
			ht.Add( "時間:" ,  "時間:" );
			ht.Add( "【ＲＳＩ】" ,  "【ＲＳＩ】" );
			ht.Add( "【ＲＳＩ平滑】" ,  "【ＲＳＩ平滑】" );
			ht.Add( "【ＲＳＶ】" ,  "【ＲＳＶ】" );
			ht.Add( "【ＫＤ線】" ,  "【ＫＤ線】" );
			ht.Add( "【威廉指標】" ,  "【威廉指標】" );
			ht.Add( "【心理線】" ,  "【心理線】" );
			ht.Add( "【動量指標】" ,  "【動量指標】" );
			ht.Add( "【ＯＢＶ】" ,  "【ＯＢＶ】" );
			ht.Add( "【ＡＲ指標】" ,  "【ＡＲ指標】" );
			ht.Add( "【ＢＲ指標】" ,  "【ＢＲ指標】" );
			ht.Add( "【ＶＲ指標】" ,  "【ＶＲ指標】" );
			ht.Add( "【乖離率】" ,  "【乖離率】" );
			ht.Add( "【3-6乖離率】" ,  "【3-6乖離率】" );
			ht.Add( "【趨向指標】" ,  "【趨向指標】" );
			ht.Add( "【融資】" ,  "【融資】" );
			ht.Add( "【融券】" ,  "【融券】" );
			ht.Add( "【外資】" ,  "【外資】" );
			ht.Add( "【未平倉】" ,  "【未平倉】" );
			ht.Add( "【均量】" ,  "【均量】" );
			ht.Add( "仟" ,  "仟" );
			ht.Add( "【ＭＡＣＤ】" ,  "【ＭＡＣＤ】" );
			ht.Add( "無" ,  "無" );
			ht.Add( "資料" ,  "資料" );
			ht.Add( "交易所不提供" ,  "交易所不提供" );
			ht.Add( "萬" ,  "萬" );
			ht.Add( "仟萬" ,  "仟萬" );
			ht.Add( "仟張" ,  "仟張" );
			ht.Add( "口數:" ,  "口數:" );
			ht.Add( "增減:" ,  "增減:" );
			ht.Add( "餘額:" ,  "餘額:" );
			ht.Add( "使用率:" ,  "使用率:" );
			ht.Add( "當沖數:" ,  "當沖數:" );
			ht.Add( "數值溢位" ,  "數值溢位" );
			ht.Add( "水平線" ,  "水平線" );
			ht.Add( "軌道線" ,  "軌道線" );
			ht.Add( "黃金分割" ,  "黃金分割" );
			ht.Add( "黃金波段" ,  "黃金波段" );
			ht.Add( "黃金分割弧" ,  "黃金分割弧" );
			ht.Add( "(開)" ,  "(開)" );
			ht.Add( "(高)" ,  "(高)" );
			ht.Add( "(低)" ,  "(低)" );
			ht.Add( "(收)" ,  "(收)" );
		}

        /// <summary>
        /// Set after the first lazy build, so later calls reuse the table.
        /// </summary>
        private static bool Inited = false;
		/// <summary>
		/// A null input returns null. An unknown key returns the input unchanged, so untranslated
		/// text still shows.
		/// </summary>
		public static string Translate( string s )
		{
			if( !Inited )
			{
				InitLanguage();
				Inited = true;
			}
		
			if( s == null ) return null;

			if( ht.ContainsKey( s ) )
				return (string)ht[s];
			else
				return s;
		}
		

	}
}
