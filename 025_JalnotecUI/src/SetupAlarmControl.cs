/*
 * Shows and edits the alarm settings of one QuotationBoard: an under-price, an over-price and a
 * big-amount alarm, each with an enable box, a threshold box, a buy or sell choice and a lot
 * count. Setting QuotationData stores the board and fills the controls through DataBindingRow.
 * SaveAlarn copies the control values back onto the board it is given, then SaveArlarmXML rewrites
 * the matching row in UserChooseList.xml. Each step catches and logs its own exceptions, so
 * callers never see a failure.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Jalnotec.Common;
using System.Xml.Serialization;

namespace Jalnotec.UI
{
	/// <summary>
	/// SetupAlarmControl 的摘要描述。
	/// </summary>
	public class SetupAlarmControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Holds the board last assigned through QuotationData; SaveAlarn works on its argument,
		/// not on this field.
		/// </summary>
		private QuotationBoard mQb = null;
		private System.Windows.Forms.GroupBox groupBoxBigAmount;
		private System.Windows.Forms.NumericUpDown NUDBigAmountLot;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RadioButton radioButtonBigAmountSell;
		private System.Windows.Forms.RadioButton radioButtonBigAmountBuy;
		private System.Windows.Forms.TextBox textBoxAmount;
		private System.Windows.Forms.CheckBox cbAmount;
		private System.Windows.Forms.GroupBox groupBoxOverPrice;
		private System.Windows.Forms.NumericUpDown NUDOverPriceLot;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton radioButtonOverPriceSell;
		private System.Windows.Forms.RadioButton radioButtonOverPriceBuy;
		private System.Windows.Forms.TextBox textBoxOverPrice;
		private System.Windows.Forms.CheckBox cbOverPrice;
		private System.Windows.Forms.GroupBox groupBoxUnderPrice;
		private System.Windows.Forms.NumericUpDown NUDUnderPriceLot;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton radioButtonUnderPriceSell;
		private System.Windows.Forms.RadioButton radioButtonUnderPriceBuy;
		private System.Windows.Forms.TextBox textBoxUnderPrice;
		private System.Windows.Forms.CheckBox cbUnderPrice;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelAlarmName;

		/// <summary> 
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the child controls; they stay blank until QuotationData is set.
		/// </summary>
		public SetupAlarmControl()
		{
			// 此為 Windows.Forms Form 設計工具支援所必須的呼叫。
			InitializeComponent();
		}

		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form 設計工具產生的程式碼
		/// <summary> 
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxBigAmount = new System.Windows.Forms.GroupBox();
			this.NUDBigAmountLot = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.radioButtonBigAmountSell = new System.Windows.Forms.RadioButton();
			this.radioButtonBigAmountBuy = new System.Windows.Forms.RadioButton();
			this.textBoxAmount = new System.Windows.Forms.TextBox();
			this.cbAmount = new System.Windows.Forms.CheckBox();
			this.groupBoxOverPrice = new System.Windows.Forms.GroupBox();
			this.NUDOverPriceLot = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.radioButtonOverPriceSell = new System.Windows.Forms.RadioButton();
			this.radioButtonOverPriceBuy = new System.Windows.Forms.RadioButton();
			this.textBoxOverPrice = new System.Windows.Forms.TextBox();
			this.cbOverPrice = new System.Windows.Forms.CheckBox();
			this.groupBoxUnderPrice = new System.Windows.Forms.GroupBox();
			this.NUDUnderPriceLot = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.radioButtonUnderPriceSell = new System.Windows.Forms.RadioButton();
			this.radioButtonUnderPriceBuy = new System.Windows.Forms.RadioButton();
			this.textBoxUnderPrice = new System.Windows.Forms.TextBox();
			this.cbUnderPrice = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.labelAlarmName = new System.Windows.Forms.Label();
			this.groupBoxBigAmount.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NUDBigAmountLot)).BeginInit();
			this.groupBoxOverPrice.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NUDOverPriceLot)).BeginInit();
			this.groupBoxUnderPrice.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NUDUnderPriceLot)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxBigAmount
			// 
			this.groupBoxBigAmount.Controls.Add(this.NUDBigAmountLot);
			this.groupBoxBigAmount.Controls.Add(this.label4);
			this.groupBoxBigAmount.Controls.Add(this.radioButtonBigAmountSell);
			this.groupBoxBigAmount.Controls.Add(this.radioButtonBigAmountBuy);
			this.groupBoxBigAmount.Controls.Add(this.textBoxAmount);
			this.groupBoxBigAmount.Controls.Add(this.cbAmount);
			this.groupBoxBigAmount.Location = new System.Drawing.Point(8, 240);
			this.groupBoxBigAmount.Name = "groupBoxBigAmount";
			this.groupBoxBigAmount.Size = new System.Drawing.Size(184, 80);
			this.groupBoxBigAmount.TabIndex = 15;
			this.groupBoxBigAmount.TabStop = false;
			this.groupBoxBigAmount.Text = LocalString.GetString("成交鉅量");
			// 
			// NUDBigAmountLot
			// 
			this.NUDBigAmountLot.Location = new System.Drawing.Point(136, 50);
			this.NUDBigAmountLot.Name = "NUDBigAmountLot";
			this.NUDBigAmountLot.Size = new System.Drawing.Size(40, 22);
			this.NUDBigAmountLot.TabIndex = 21;
			this.NUDBigAmountLot.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(106, 52);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 16);
			this.label4.TabIndex = 22;
			this.label4.Text = LocalString.GetString("口數");
			// 
			// radioButtonBigAmountSell
			// 
			this.radioButtonBigAmountSell.Location = new System.Drawing.Point(56, 48);
			this.radioButtonBigAmountSell.Name = "radioButtonBigAmountSell";
			this.radioButtonBigAmountSell.Size = new System.Drawing.Size(48, 24);
			this.radioButtonBigAmountSell.TabIndex = 20;
			this.radioButtonBigAmountSell.Text = LocalString.GetString("賣出");
			// 
			// radioButtonBigAmountBuy
			// 
			this.radioButtonBigAmountBuy.Location = new System.Drawing.Point(8, 48);
			this.radioButtonBigAmountBuy.Name = "radioButtonBigAmountBuy";
			this.radioButtonBigAmountBuy.Size = new System.Drawing.Size(48, 24);
			this.radioButtonBigAmountBuy.TabIndex = 19;
			this.radioButtonBigAmountBuy.Text = LocalString.GetString("買進");
			// 
			// textBoxAmount
			// 
			this.textBoxAmount.Location = new System.Drawing.Point(128, 22);
			this.textBoxAmount.Name = "textBoxAmount";
			this.textBoxAmount.Size = new System.Drawing.Size(48, 22);
			this.textBoxAmount.TabIndex = 10;
			this.textBoxAmount.Text = "";
			this.textBoxAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// cbAmount
			// 
			this.cbAmount.Location = new System.Drawing.Point(8, 20);
			this.cbAmount.Name = "cbAmount";
			this.cbAmount.Size = new System.Drawing.Size(96, 24);
			this.cbAmount.TabIndex = 9;
			this.cbAmount.Text = LocalString.GetString("成交鉅量：");
			// 
			// groupBoxOverPrice
			// 
			this.groupBoxOverPrice.Controls.Add(this.NUDOverPriceLot);
			this.groupBoxOverPrice.Controls.Add(this.label3);
			this.groupBoxOverPrice.Controls.Add(this.radioButtonOverPriceSell);
			this.groupBoxOverPrice.Controls.Add(this.radioButtonOverPriceBuy);
			this.groupBoxOverPrice.Controls.Add(this.textBoxOverPrice);
			this.groupBoxOverPrice.Controls.Add(this.cbOverPrice);
			this.groupBoxOverPrice.Location = new System.Drawing.Point(8, 144);
			this.groupBoxOverPrice.Name = "groupBoxOverPrice";
			this.groupBoxOverPrice.Size = new System.Drawing.Size(184, 80);
			this.groupBoxOverPrice.TabIndex = 14;
			this.groupBoxOverPrice.TabStop = false;
			this.groupBoxOverPrice.Text = LocalString.GetString("大於目標價位");
			// 
			// NUDOverPriceLot
			// 
			this.NUDOverPriceLot.Location = new System.Drawing.Point(136, 50);
			this.NUDOverPriceLot.Name = "NUDOverPriceLot";
			this.NUDOverPriceLot.Size = new System.Drawing.Size(40, 22);
			this.NUDOverPriceLot.TabIndex = 19;
			this.NUDOverPriceLot.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(106, 52);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 16);
			this.label3.TabIndex = 20;
			this.label3.Text = LocalString.GetString("口數");
			// 
			// radioButtonOverPriceSell
			// 
			this.radioButtonOverPriceSell.Location = new System.Drawing.Point(56, 48);
			this.radioButtonOverPriceSell.Name = "radioButtonOverPriceSell";
			this.radioButtonOverPriceSell.Size = new System.Drawing.Size(48, 24);
			this.radioButtonOverPriceSell.TabIndex = 18;
			this.radioButtonOverPriceSell.Text = LocalString.GetString("賣出");
			// 
			// radioButtonOverPriceBuy
			// 
			this.radioButtonOverPriceBuy.Location = new System.Drawing.Point(8, 48);
			this.radioButtonOverPriceBuy.Name = "radioButtonOverPriceBuy";
			this.radioButtonOverPriceBuy.Size = new System.Drawing.Size(48, 24);
			this.radioButtonOverPriceBuy.TabIndex = 17;
			this.radioButtonOverPriceBuy.Text = LocalString.GetString("買進");
			// 
			// textBoxOverPrice
			// 
			this.textBoxOverPrice.Location = new System.Drawing.Point(128, 22);
			this.textBoxOverPrice.Name = "textBoxOverPrice";
			this.textBoxOverPrice.Size = new System.Drawing.Size(48, 22);
			this.textBoxOverPrice.TabIndex = 9;
			this.textBoxOverPrice.Text = "";
			this.textBoxOverPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// cbOverPrice
			// 
			this.cbOverPrice.Location = new System.Drawing.Point(8, 24);
			this.cbOverPrice.Name = "cbOverPrice";
			this.cbOverPrice.Size = new System.Drawing.Size(128, 24);
			this.cbOverPrice.TabIndex = 8;
			this.cbOverPrice.Text = LocalString.GetString("大於目標價警示：");
			// 
			// groupBoxUnderPrice
			// 
			this.groupBoxUnderPrice.Controls.Add(this.NUDUnderPriceLot);
			this.groupBoxUnderPrice.Controls.Add(this.label2);
			this.groupBoxUnderPrice.Controls.Add(this.radioButtonUnderPriceSell);
			this.groupBoxUnderPrice.Controls.Add(this.radioButtonUnderPriceBuy);
			this.groupBoxUnderPrice.Controls.Add(this.textBoxUnderPrice);
			this.groupBoxUnderPrice.Controls.Add(this.cbUnderPrice);
			this.groupBoxUnderPrice.Location = new System.Drawing.Point(8, 48);
			this.groupBoxUnderPrice.Name = "groupBoxUnderPrice";
			this.groupBoxUnderPrice.Size = new System.Drawing.Size(184, 80);
			this.groupBoxUnderPrice.TabIndex = 13;
			this.groupBoxUnderPrice.TabStop = false;
			this.groupBoxUnderPrice.Text = LocalString.GetString("小於目標價位");
			// 
			// NUDUnderPriceLot
			// 
			this.NUDUnderPriceLot.Location = new System.Drawing.Point(136, 50);
			this.NUDUnderPriceLot.Name = "NUDUnderPriceLot";
			this.NUDUnderPriceLot.Size = new System.Drawing.Size(40, 22);
			this.NUDUnderPriceLot.TabIndex = 17;
			this.NUDUnderPriceLot.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(106, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 16);
			this.label2.TabIndex = 18;
			this.label2.Text = LocalString.GetString("口數");
			// 
			// radioButtonUnderPriceSell
			// 
			this.radioButtonUnderPriceSell.Location = new System.Drawing.Point(56, 48);
			this.radioButtonUnderPriceSell.Name = "radioButtonUnderPriceSell";
			this.radioButtonUnderPriceSell.Size = new System.Drawing.Size(48, 24);
			this.radioButtonUnderPriceSell.TabIndex = 16;
			this.radioButtonUnderPriceSell.Text = LocalString.GetString("賣出");
			// 
			// radioButtonUnderPriceBuy
			// 
			this.radioButtonUnderPriceBuy.Location = new System.Drawing.Point(8, 48);
			this.radioButtonUnderPriceBuy.Name = "radioButtonUnderPriceBuy";
			this.radioButtonUnderPriceBuy.Size = new System.Drawing.Size(48, 24);
			this.radioButtonUnderPriceBuy.TabIndex = 15;
			this.radioButtonUnderPriceBuy.Text = LocalString.GetString("買進");
			// 
			// textBoxUnderPrice
			// 
			this.textBoxUnderPrice.Location = new System.Drawing.Point(128, 22);
			this.textBoxUnderPrice.Name = "textBoxUnderPrice";
			this.textBoxUnderPrice.Size = new System.Drawing.Size(48, 22);
			this.textBoxUnderPrice.TabIndex = 14;
			this.textBoxUnderPrice.Text = "";
			this.textBoxUnderPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// cbUnderPrice
			// 
			this.cbUnderPrice.Location = new System.Drawing.Point(8, 24);
			this.cbUnderPrice.Name = "cbUnderPrice";
			this.cbUnderPrice.Size = new System.Drawing.Size(128, 24);
			this.cbUnderPrice.TabIndex = 13;
			this.cbUnderPrice.Text = LocalString.GetString("小於目標價警示：");
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = LocalString.GetString("商品名稱：");
			// 
			// labelAlarmName
			// 
			this.labelAlarmName.Location = new System.Drawing.Point(80, 24);
			this.labelAlarmName.Name = "labelAlarmName";
			this.labelAlarmName.Size = new System.Drawing.Size(112, 16);
			this.labelAlarmName.TabIndex = 9;
			this.labelAlarmName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// SetupAlarmControl
			// 
			this.Controls.Add(this.groupBoxBigAmount);
			this.Controls.Add(this.groupBoxOverPrice);
			this.Controls.Add(this.groupBoxUnderPrice);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.labelAlarmName);
			this.Name = "SetupAlarmControl";
			this.Size = new System.Drawing.Size(200, 440);
			this.groupBoxBigAmount.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NUDBigAmountLot)).EndInit();
			this.groupBoxOverPrice.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NUDOverPriceLot)).EndInit();
			this.groupBoxUnderPrice.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NUDUnderPriceLot)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region  =====  自訂方法  ============================

		/// <summary>
		/// 將報價資料的警示設定顯示於控制項
		/// </summary>
		private void DataBindingRow(QuotationBoard qb)
		{
			try
			{
				cbUnderPrice.Checked = qb.UnderPriceEnable;
				textBoxUnderPrice.Text = qb.UnderPrice.ToString();
				cbOverPrice.Checked = qb.OverPriceEnable;
				textBoxOverPrice.Text = qb.OverPrice.ToString();
				cbAmount.Checked = qb.BigAmountEnable;
				textBoxAmount.Text = qb.BigAmount.ToString();
				labelAlarmName.Text = qb.Name;
				NUDBigAmountLot.Value = (int)qb.BigAmountLot;
				NUDOverPriceLot.Value = (int)qb.OverPriceLot;
				NUDUnderPriceLot.Value = (int)qb.UnderPriceLot;
				// Order kind 1 means buy, 2 means sell, and any other value clears both buttons.
				// Checking one radio button unchecks its partner in the same group box.
				if ( qb.UnderPriceOrderKind == 1 ) 
				{
					radioButtonUnderPriceBuy.Checked = true;
				}
				// 若是賣出則勾選賣出
				else if ( qb.UnderPriceOrderKind == 2 )
				{
					radioButtonUnderPriceSell.Checked = true;
				}
				// 若是都沒下單則兩個都不勾選
				else
				{
					// Both are cleared by hand because checking a radio button cannot leave a
					// group with none selected.
					radioButtonUnderPriceBuy.Checked = false;
					radioButtonUnderPriceSell.Checked = false;
				}
				
				if ( qb.OverPriceOrderKind == 1 )
				{
					radioButtonOverPriceBuy.Checked = true;
				}
				else if ( qb.OverPriceOrderKind == 2 )
				{
					radioButtonOverPriceSell.Checked = true;
				}
				else
				{
					radioButtonOverPriceBuy.Checked = false;
					radioButtonOverPriceSell.Checked = false;
				}

				if ( qb.BigAmountOrderKind == 1 )
				{
					radioButtonBigAmountBuy.Checked = true;
				}
				else if (qb.BigAmountOrderKind == 2 )
				{
					radioButtonBigAmountSell.Checked = true;
				}
				else
				{
					radioButtonBigAmountBuy.Checked = false;
					radioButtonBigAmountSell.Checked = false;
				}
			}
			catch (Exception ex)
			{
				EventLogs.WriteErrorLog( ex.Message );
			}
		}

		/// <summary>
		/// 儲存警訊設定
		/// </summary>
		public QuotationBoard SaveAlarn(QuotationBoard qb)
		{
			// Runs in the reverse direction of DataBindingRow, using the same 1/2/0 order kind
			// codes.
			try
			{
				qb.UnderPriceEnable = cbUnderPrice.Checked;
				// A box that is empty or holds no number (in the current culture) keeps the value
				// it had; the other fields and the XML save still go on.
				float price;
				if (float.TryParse(textBoxUnderPrice.Text, out price)) qb.UnderPrice = price;
				qb.OverPriceEnable = cbOverPrice.Checked;
				if (float.TryParse(textBoxOverPrice.Text, out price)) qb.OverPrice = price;
				qb.BigAmountEnable = cbAmount.Checked;
				if (float.TryParse(textBoxAmount.Text, out price)) qb.BigAmount = price;
				qb.Name = labelAlarmName.Text;
				// NumericUpDown.Value is a decimal, and the cast to int drops any fraction.
				qb.BigAmountLot =  (int)NUDBigAmountLot.Value;
				qb.OverPriceLot = (int)NUDOverPriceLot.Value;
				qb.UnderPriceLot = (int)NUDUnderPriceLot.Value;

				// If neither button is checked, for example after a board loaded with kind 0, the
				// kind is saved as 0.
				if ( radioButtonUnderPriceBuy.Checked )
				{
					qb.UnderPriceOrderKind = 1;
				}
				else if ( radioButtonUnderPriceSell.Checked )
				{
					qb.UnderPriceOrderKind = 2;
				}
				else
				{
					qb.UnderPriceOrderKind = 0;
				}
				if ( radioButtonOverPriceBuy.Checked )
				{
					qb.OverPriceOrderKind = 1;
				}
				else if ( radioButtonOverPriceSell.Checked )
				{
					qb.OverPriceOrderKind = 2;
				}
				else
				{
					qb.OverPriceOrderKind = 0;
				}
				if ( radioButtonBigAmountBuy.Checked )
				{
					qb.BigAmountOrderKind = 1;
				}
				else if ( radioButtonBigAmountSell.Checked )
				{
					qb.BigAmountOrderKind = 2;
				}
				else
				{
					qb.BigAmountOrderKind = 0;
				}
				// SaveAlarn returns the same qb instance it was given, changed in place.
				SaveArlarmXML(qb);
			}
			catch (Exception ex)
			{
				EventLogs.WriteErrorLog( ex.Message );
			}
			return qb;
		}

		/// <summary>
		/// 將警訊寫入USERChooseList.XML中
		/// </summary>
		private void SaveArlarmXML(QuotationBoard qb)
		{
			// Reads the whole file with its schema, updates rows in memory, and writes it all
			// back. The path is relative to the current working directory.
			DataSet ds = new DataSet();

			try
			{
				ds.ReadXml("UserChooseList.xml",XmlReadMode.ReadSchema);
				DataRow[] pfRow;
				// Every table is searched, but only the first matching row in each table is
				// updated.
				foreach(DataTable dt in ds.Tables)
				{
					//有使用者自訂商品代碼時以其搜尋，否則改用商品鍵值欄位搜尋
					if ( qb.ID != null ) 
					{
						// When qb.ID is set, rows are matched on StockCode alone; otherwise they
						// are matched on the six key columns below. Text values pass through
						// EscapeFilterValue, so a code such as A'B becomes A''B inside the filter.
						pfRow = dt.Select("StockCode = '" + EscapeFilterValue(qb.ID.ToString()) + "'");
					}
					else
					{
						pfRow = dt.Select("ExchangeID = '" + EscapeFilterValue(qb.fKey.StringExchangeID.Trim()) 
							+ "' And CommodityID = '" + EscapeFilterValue(qb.fKey.StringCommodityID.Trim())
							+ "' And Options = '" + EscapeFilterValue(qb.fKey.StringOption.Trim())
							+ "' And SettlementY = '" + qb.fKey.bSettlementYear.ToString()
							+ "' And SettlementM = '" + qb.fKey.bSettlementMonth.ToString()
							+ "' And StrikePrice = '" + qb.fKey.StrikePrice.ToString() + "'");
					}

					// Only the twelve alarm columns are written; Name and the key columns stay as
					// they were in the file.
					if ( pfRow.Length > 0) 
					{
						pfRow[0]["UnderPriceEnable"] = qb.UnderPriceEnable;
						pfRow[0]["UnderPrice"] = qb.UnderPrice;
						pfRow[0]["UnderPriceOrderKind"] = qb.UnderPriceOrderKind;
						pfRow[0]["UnderPriceLot"] = qb.UnderPriceLot;

						pfRow[0]["OverPriceEnable"] = qb.OverPriceEnable;
						pfRow[0]["OverPrice"] = qb.OverPrice;
						pfRow[0]["OverPriceOrderKind"] = qb.OverPriceOrderKind;
						pfRow[0]["OverPriceLot"] = qb.OverPriceLot;

						pfRow[0]["BigAmountEnable"] = qb.BigAmountEnable;
						pfRow[0]["BigAmount"] = qb.BigAmount;
						pfRow[0]["BigAmountOrderKind"] = qb.BigAmountOrderKind;
						pfRow[0]["BigAmountLot"] = qb.BigAmountLot;
					}
				}
				// Runs even when no row matched, which rewrites the file with the same data. If
				// ReadXml throws, this write is skipped and the file is left alone.
				ds.WriteXml("UserChooseList.xml",XmlWriteMode.WriteSchema);				
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("將警訊存入XML檔案中"+ex.Message);
			}

		}

		/// <summary>
		/// 將篩選條件中的單引號轉義
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			// A null value is returned as null, and string concatenation then turns it into an
			// empty filter value.
			return value == null ? value : value.Replace("'", "''");
		}
		
		#endregion
		#region  =====  自訂屬性  ===========
		
		/// <summary>
		/// 報價板報價清單中的資料類別
		/// </summary>
		public QuotationBoard QuotationData
		{
			set
			{
				// Stores the board first and then fills the controls. Assigning null stores null;
				// DataBindingRow then throws on its first line and only logs it.
				mQb = value;
				DataBindingRow(mQb);
			}
			get
			{
				return mQb;
			}
		}
		#endregion

	}
}
