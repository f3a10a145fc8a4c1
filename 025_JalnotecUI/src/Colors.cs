/*
 * Loads a colour theme from an XML file into a large set of public static Color fields that the
 * rest of the UI reads directly. ReadInformations first sets style from an exact match on the path
 * string. It then reads the file into a DataSet, keeps that DataSet's XML text for XmlString, and
 * hands each row of every table to InputColor. InputColor turns the row's name and four integers
 * into one Color and stores it in the field of that name. Rows are applied in table and row order,
 * so a later row with the same name wins, and fields the file does not name keep whatever value
 * they already held. Any exception while reading or applying is swallowed, which can leave the
 * fields partly updated.
 */
using System;
using System.Data;
using System.Drawing;
namespace Jalnotec.UI
{
	/// <summary>
	/// Holds only static fields and static methods, so one theme is shared by the whole process.
	/// Loading another file changes the colours that every caller reads from then on.
	/// </summary>
	public class Colors
	{
		
		/// <summary>
		/// Set by ReadInformations from the path string alone, before the file is opened. It
		/// therefore changes even when the read then fails, and it never depends on the colours the
		/// file contains.
		/// </summary>
		public static ColorStyle style;
		/// <summary>
		/// Stays null until a ReadXml call succeeds. A later load that fails inside ReadXml leaves
		/// the text from the last successful load in place.
		/// </summary>
		private static string mXmlString=null;

        /// <summary>
        /// XML字符串
        /// </summary>
        public static string XmlString
        {
            get
            {
                // Returns the text produced by DataSet.GetXml for the latest successful read,
                // which is the DataSet's data without its schema rather than the file's raw
                // content.
                return mXmlString;
            }
        }
		
		/// <summary>
		/// The file is opened from whatever path is given; a relative path resolves against the
		/// process's current directory. Only the exact path forms in the cases below set a matching
		/// style. Every colour field reads as default(Color) until this has run at least once.
		/// </summary>
		public static void ReadInformations(string FileLocation)
		{
			string strLine = FileLocation;
			switch (strLine)
			{
				case "Data\\ColorsYung.xml":
					style = ColorStyle.ColorsYung;
					break;
				case "Data\\ColorsBlackWhite.xml":
					style = ColorStyle.ColorsBlackWhite;
					break;
				case "Data\\ColorsRed.xml":
					style = ColorStyle.ColorsRed;
					break;
				case "Data\\ColorsPurple.xml":
					style = ColorStyle.ColorsPurple;
					break;
				case "Data\\ColorsGreen.xml":
					style = ColorStyle.ColorsGreen;
					break;
				case "Data\\ColorsBlack.xml":
					style = ColorStyle.ColorsBlack;
					break;
				case "Data\\ColorsPink.xml":
					style = ColorStyle.ColorsPink;
					break;
				// Any unrecognised path, null included, lands here. For example, a call with
				// Data/ColorsRed.xml sets style to ColorsBlack yet still loads the red file's
				// colours below, so style and the loaded colours can disagree.
				default:
					style = ColorStyle.ColorsBlack;
					break;
			}
			// A new DataSet is built on each call, so tables from an earlier load never mix into
			// this one; only the static Color fields carry over between loads.
			DataSet dataSet = new DataSet();
            try
            {
                // With XmlReadMode.Auto, ReadXml uses an inline schema or a DiffGram when the file
                // has one and otherwise infers a schema, typing every inferred column as string. A
                // missing file, malformed XML or any later error jumps to the empty catch, so the
                // caller is never told that loading failed.
                dataSet.ReadXml(FileLocation, XmlReadMode.Auto);

				// Captured before any row is applied, so XmlString reflects the file even when
				// applying its rows stops part way.
				mXmlString = dataSet.GetXml();

				// A file that yields no tables leaves every colour field unchanged; only style and
				// XmlString are updated.
				if (dataSet.Tables.Count > 0)
				{
					///---------------- 基本色调
					for (int i = 0; i < dataSet.Tables.Count; i++)
					{
						// Tables are visited in index order and rows in their stored order.
						// InputColor simply overwrites, so when two rows share a name, in the same
						// table or in different ones, the last one read decides the colour.
						foreach (DataRow drRow in dataSet.Tables[i].Rows)
						{
							// Columns are taken by position: 0 is the name, and 1 to 4 are alpha,
							// red, green and blue. The (int) casts unbox, so they succeed only
							// when those columns hold Int32 values, which requires a schema that
							// types them as integers. A string, a DBNull or a long throws
							// InvalidCastException; the catch then ends the loop, and the rows
							// already applied stay in effect.
							InputColor(drRow[0].ToString(), (int)drRow[1], (int)drRow[2], (int)drRow[3], (int)drRow[4]);
						}
					}
				}
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// The name must match a case label exactly, including letter case; a name with no label is
		/// ignored without error. Each component must lie between 0 and 255, otherwise
		/// Color.FromArgb throws ArgumentException and the catch in ReadInformations skips all
		/// remaining rows. For a row UpText, 255, 255, 0, 0 the result is an opaque pure red stored
		/// in UpText.
		/// </summary>
		private static void InputColor(string name, int alpha, int red, int green, int blue)
		{
			// There is no default branch. A colour needs both a case here and a field declaration
			// below; a declared field without a case is never filled from the file.
			switch (name)
			{
					///---------------- 基本色调
				case "ControlBack":
					// Alpha is the first argument. A row ControlBack, 0, 255, 255, 255 therefore
					// yields a fully transparent colour even though its RGB values are white.
					ControlBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "UpText":
					UpText = Color.FromArgb(alpha, red, green, blue);
					break;
				case "DownText":
					DownText = Color.FromArgb(alpha, red, green, blue);
					break;
				case "EqualText":
					EqualText = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ContentText":
					ContentText = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OverTextBack":
					OverTextBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "TitleFore":
					TitleFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "TitleBack":
					TitleBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "RowOddFore":
					RowOddFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "RowOddBack":
					RowOddBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "RowEvenFore":
					RowEvenFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "RowEvenBack":
					RowEvenBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "RowDescriptionFore":
					RowDescriptionFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "RowDescriptionBack":
					RowDescriptionBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ToolBarFore":
					ToolBarFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ToolBarBack":
					ToolBarBack = Color.FromArgb(alpha, red, green, blue);
					break;

					///---------------- 报价子页面
				case "OptionText":
					// The labels are distinct, so their order in this switch has no effect on
					// which field a row fills.
					OptionText = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionTitleBuyFore":
					OptionTitleBuyFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionTitleBuyBack":
					OptionTitleBuyBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionTitleSellFore":
					OptionTitleSellFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionTitleSellBack":
					OptionTitleSellBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionTitleDescriptionFore":
					OptionTitleDescriptionFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionTitleDescriptionBack":
					OptionTitleDescriptionBack = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OptionHeadBuyFore":
					OptionHeadBuyFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionHeadBuyBack":
					OptionHeadBuyBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionHeadSellFore":
					OptionHeadSellFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionHeadSellBack":
					OptionHeadSellBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionHeadDescriptionFore":
					OptionHeadDescriptionFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionHeadDescriptionBack":
					OptionHeadDescriptionBack = Color.FromArgb(alpha, red, green, blue);
					break;

				// Each of these four is filled on its own; nothing pairs a text colour with its
				// back colour. A file that names only MaxUpLimitText leaves MaxUpLimitBack at its
				// previous value.
				case "MaxUpLimitText":
					MaxUpLimitText = Color.FromArgb(alpha, red, green, blue);
					break;
				case "MaxUpLimitBack":
					MaxUpLimitBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "MaxDownLimitText":
					MaxDownLimitText = Color.FromArgb(alpha, red, green, blue);
					break;
				case "MaxDownLimitBack":
					MaxDownLimitBack = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OptionBorder":
					OptionBorder = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionCenterEvenDescribeBack":
					OptionCenterEvenDescribeBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionCenterEvenDescribeFore":
					OptionCenterEvenDescribeFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionCenterOddDescribeBack":
					OptionCenterOddDescribeBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionCenterOddDescribeFore":
					OptionCenterOddDescribeFore = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OptionRowEvenBuyBack":
					OptionRowEvenBuyBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionRowEvenBuyFore":
					OptionRowEvenBuyFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionRowOddBuyBack":
					OptionRowOddBuyBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionRowOddBuyFore":
					OptionRowOddBuyFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionRowEvenSellBack":
					OptionRowEvenSellBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionRowEvenSellFore":
					OptionRowEvenSellFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionRowOddSellBack":
					OptionRowOddSellBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionRowOddSellFore":
					OptionRowOddSellFore = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OptionPutCallTitleFore":
					OptionPutCallTitleFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionPutCallTitleBack":
					OptionPutCallTitleBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionPutCallFore":
					OptionPutCallFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionPutCallBack":
					OptionPutCallBack = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OptionBack":
					OptionBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionOverBack":
					OptionOverBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionOverText":
					OptionOverText = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionSplitter":
					OptionSplitter = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OptionControlTitleFore":
					OptionControlTitleFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionControlTitleBack":
					OptionControlTitleBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionControlTitleComboBoxBack":
					OptionControlTitleComboBoxBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OptionControlTitleComboBoxFore":
					OptionControlTitleComboBoxFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "EffectText1":
					EffectText1 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "EffectBack1":
					EffectBack1 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "EffectText2":
					EffectText2 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "EffectBack2":
					EffectBack2 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ControlTitleFore":
					ControlTitleFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ControlTitleBack":
					ControlTitleBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ControlTitleLabelFore":
					ControlTitleLabelFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ControlTitleLabelBack":
					ControlTitleLabelBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ControlTitleComboBoxFore":
					ControlTitleComboBoxFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ControlTitleComboBoxBack":
					ControlTitleComboBoxBack = Color.FromArgb(alpha, red, green, blue);
					break;

				// The Order, OrderOP and OrderGL groups use parallel names that differ only in
				// prefix. A row for OrderQtyTextBackColor does not affect OrderOPQtyTextBackColor
				// or OrderGLQtyTextBackColor; each must appear in the file under its own name.
				case "OrderTabBackColor1":
					OrderTabBackColor1 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderTabBackColor2":
					OrderTabBackColor2 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderTabBackColor3":
					OrderTabBackColor3 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderActnoLabelBackColor":
					OrderActnoLabelBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderCompanyLabelBackColor":
					OrderCompanyLabelBackColor = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OrderActnoTextBackColor":
					OrderActnoTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderActnoTextForeColor":
					OrderActnoTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderCompanyTextBackColor":
					OrderCompanyTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderCompanyTextForeColor":
					OrderCompanyTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OrderBuyClickForeColor":
					OrderBuyClickForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderSellClickForeColor":
                    OrderSellClickForeColor = Color.FromArgb(alpha, red, green, blue);
                    break;

                // The numeric suffix is part of the key: OrderButtonSendBackColor1, 2 and 3 are
                // three separate rows filling three separate fields.
                case "OrderButtonSendBackColor1":
                    OrderButtonSendBackColor1 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderButtonSendForeColor1":
					OrderButtonSendForeColor1 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderButtonResetBackColor1":
					OrderButtonResetBackColor1 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderButtonResetForeColor1":
					OrderButtonResetForeColor1 = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OrderQtyTextBackColor":
					OrderQtyTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderQtyTextForeColor":
					OrderQtyTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderComnoTextBackColor":
					OrderComnoTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderComnoTextForeColor":
					OrderComnoTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderComymTextBackColor":
					OrderComymTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderComymTextForeColor":
					OrderComymTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderPriceTextBackColor":
					OrderPriceTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderPriceTextForeColor":
					OrderPriceTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderTypeCheckBoxBackColor":
					OrderTypeCheckBoxBackColor = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OrderButtonSendBackColor2":
					OrderButtonSendBackColor2 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderButtonSendForeColor2":
					OrderButtonSendForeColor2 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderButtonResetBackColor2":
					OrderButtonResetBackColor2 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderButtonResetForeColor2":
					OrderButtonResetForeColor2 = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OrderOPQtyTextBackColor":
					OrderOPQtyTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPQtyTextForeColor":
					OrderOPQtyTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPComnoTextBackColor":
					OrderOPComnoTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPComnoTextForeColor":
					OrderOPComnoTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPComymTextBackColor":
					OrderOPComymTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPComymTextForeColor":
					OrderOPComymTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPSTKTextBackColor":
					OrderOPSTKTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPSTKTextForeColor":
					OrderOPSTKTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPPriceTextBackColor":
					OrderOPPriceTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPPriceTextForeColor":
					OrderOPPriceTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPTypeCheckBoxBackColor":
					OrderOPTypeCheckBoxBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPRuleTextBackColor":
					OrderOPRuleTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPRuleTextForeColor":
					OrderOPRuleTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPMutiTextForeColor":
					OrderOPMutiTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPMutiTextBackColor":
					OrderOPMutiTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPSTypeTextBackColor":
					OrderOPSTypeTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderOPSTypeTextForeColor":
					OrderOPSTypeTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderButtonSendBackColor3":
					OrderButtonSendBackColor3 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderButtonSendForeColor3":
					OrderButtonSendForeColor3 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderButtonResetBackColor3":
					OrderButtonResetBackColor3 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderButtonResetForeColor3":
					OrderButtonResetForeColor3 = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OrderGLComnameLabelBackColor":
					OrderGLComnameLabelBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderGLComnameLabelForeColor":
					OrderGLComnameLabelForeColor = Color.FromArgb(alpha, red, green, blue);
					break;

				case "OrderGLQtyTextBackColor":
					OrderGLQtyTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderGLQtyTextForeColor":
					OrderGLQtyTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderGLComnoTextBackColor":
					OrderGLComnoTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderGLComnoTextForeColor":
					OrderGLComnoTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderGLComymTextBackColor":
					OrderGLComymTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderGLComymTextForeColor":
					OrderGLComymTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderGLPriceTextBackColor":
					OrderGLPriceTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderGLPriceTextForeColor":
					OrderGLPriceTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderGLTPriceTextBackColor":
					OrderGLTPriceTextBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "OrderGLTPriceTextForeColor":
					OrderGLTPriceTextForeColor = Color.FromArgb(alpha, red, green, blue);
					break;

				// New and Old reply colours are kept apart the same way, and each needs its own
				// row. The two alternating fore colours are handled further down, one row per
				// field like the rest.
				case "ReplyNewBackgroundColor":
					ReplyNewBackgroundColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyNewCaptionBackColor":
					ReplyNewCaptionBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyNewCaptionForeColor":
					ReplyNewCaptionForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyNewGridLineColor":
					ReplyNewGridLineColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyNewHeaderBackColor":
					ReplyNewHeaderBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyNewHeaderForeColor":
					ReplyNewHeaderForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyNewAlternatingBackColor":
					ReplyNewAlternatingBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyNewBackColor":
					ReplyNewBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyNewForeColor":
					ReplyNewForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyNewDELForeColor":
					ReplyNewDELForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyNewButtonBackColor":
					ReplyNewButtonBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyNewButtonForeColor":
					ReplyNewButtonForeColor = Color.FromArgb(alpha, red, green, blue);
					break;

				case "ReplyOldButtonBackColor":
					ReplyOldButtonBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyOldButtonForeColor":
					ReplyOldButtonForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyOldBackgroundColor":
					ReplyOldBackgroundColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyOldCaptionBackColor":
					ReplyOldCaptionBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyOldCaptionForeColor":
					ReplyOldCaptionForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyOldGridLineColor":
					ReplyOldGridLineColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyOldHeaderBackColor":
					ReplyOldHeaderBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyOldHeaderForeColor":
					ReplyOldHeaderForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyOldAlternatingBackColor":
					ReplyOldAlternatingBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyOldBackColor":
					ReplyOldBackColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyOldForeColor":
					ReplyOldForeColor = Color.FromArgb(alpha, red, green, blue);
					break;

				case "ReplyNewAlternatingForeColor":
					ReplyNewAlternatingForeColor = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ReplyOldAlternatingForeColor":
					ReplyOldAlternatingForeColor = Color.FromArgb(alpha, red, green, blue);
					break;

					///---------------- K线图
				case "AppletBack":
					//背景
					wave_colorBackground = Color.FromArgb(alpha, red, green, blue);
					// The AppletBack row fills both wave_colorBackground and kline_AppletBack with
					// the same value, so one entry in the file themes both. They differ only if
					// one of them is assigned directly afterwards.
					kline_AppletBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "AppletFore":
					//前景
					wave_colorForeground = Color.FromArgb(alpha, red, green, blue);
					break;
				// A row named Gradient writes wave_colorGradient; the static field that is also
				// named Gradient is not touched by this case.
				case "Gradient":
					//阴影
					wave_colorGradient = Color.FromArgb(alpha, red, green, blue);
					break;
				case "Label":
					//标签
					wave_colorLabel = Color.FromArgb(alpha, red, green, blue);
					break;
				case "Label2":
					//脚标
					wave_colorLabel2 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "Frame":
					//框架
					wave_colorFrame = Color.FromArgb(alpha, red, green, blue);
					break;
				case "Frame2":
					//边框
					wave_colorFrame2 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "Frame3":
					//边框-文字
					wave_colorFrame3 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "ParLine":
					//虚线
					wave_colorParLine = Color.FromArgb(alpha, red, green, blue);
					break;
				case "RiseCurve":
					//升曲线
					wave_colorRiseCurve = Color.FromArgb(alpha, red, green, blue);
					break;
				case "FallCurve":
					//跌曲线
					wave_colorFallCurve = Color.FromArgb(alpha, red, green, blue);
					break;
				case "Volume":
					//textbox阴影
					wave_colorVolume = Color.FromArgb(alpha, red, green, blue);
					break;
				// Rows named RowBackground, CurveBoxBackground and VolBarBoxBackground write the
				// wave_color fields, leaving the unprefixed fields of the same names as they were.
				case "RowBackground":
					//行情背景
					wave_colorRowBackground = Color.FromArgb(alpha, red, green, blue);
					break;
				case "CurveBoxBackground":
					//分时图背景
					wave_colorCurveBoxBackground = Color.FromArgb(alpha, red, green, blue);
					break;
				case "VolBarBoxBackground":
					//柱图背景
					wave_colorVolBarBoxBackground = Color.FromArgb(alpha, red, green, blue);
					break;
				// The key is the lower-case string company; because matching is case-sensitive, a
				// row named Company would be ignored.
				case "company":
					//公司名称
					wave_colorcompany = Color.FromArgb(alpha, red, green, blue);
					break;
				case "Cross":
					//十字线
					kline_Cross = Color.FromArgb(alpha, red, green, blue);
					break;
				case "DateLine":
					//日线
					kline_DateLine = Color.FromArgb(alpha, red, green, blue);
					break;
				case "DateFont":
					//日线刻度
					kline_DateFont = Color.FromArgb(alpha, red, green, blue);
					break;
				case "DateFontEx":
					//日线刻度轴
					kline_DateFontEx = Color.FromArgb(alpha, red, green, blue);
					break;
				case "DateFontEx2":
					//副图刻度
					kline_DateFontEx2 = Color.FromArgb(alpha, red, green, blue);
					break;
				case "TrueLine":
					//实线
					kline_TrueLine = Color.FromArgb(alpha, red, green, blue);
					break;
				case "MarkFont":
					//标记文字
					kline_MarkFont = Color.FromArgb(alpha, red, green, blue);
					break;
				// Also lower case, unlike the neighbouring keys; a row spelled Sine would not
				// reach kline_sine.
				case "sine":
					//缠论
					kline_sine = Color.FromArgb(alpha, red, green, blue);
					break;
				case "BtTechFore":
					//半透明
					kline_BtTechFore = Color.FromArgb(alpha, red, green, blue);
					break;
				case "LogoBackRT":
					//标签背景
					kline_LogoBackRT = Color.FromArgb(alpha, red, green, blue);
					break;
				case "LogoBack":
					//导航背景
					kline_LogoBack = Color.FromArgb(alpha, red, green, blue);
					break;
				case "SonWindowLogo":
					//子窗口导航按钮色
					kline_SonWindowLogo = Color.FromArgb(alpha, red, green, blue);
					break;
			}
		}


		///---------------- 基本色调
		public static Color ControlBack, UpText, DownText, EqualText, ContentText, OverTextBack;
		/// <summary>
		/// Every colour field is a mutable public static that starts as default(Color), which is
		/// Color.Empty with all components zero. Within this class, only InputColor writes them.
		/// </summary>
		public static Color TitleFore, TitleBack;
		public static Color RowOddFore, RowOddBack, RowEvenFore, RowEvenBack;
		public static Color RowDescriptionFore, RowDescriptionBack;

		///---------------- 报价子页面
		public static Color OptionText;
		public static Color OptionTitleBuyFore, OptionTitleBuyBack;
		public static Color OptionTitleSellFore, OptionTitleSellBack;
		public static Color OptionTitleDescriptionFore, OptionTitleDescriptionBack;

		public static Color OptionHeadBuyFore, OptionHeadBuyBack;
		public static Color OptionHeadSellFore, OptionHeadSellBack;
		public static Color OptionHeadDescriptionFore, OptionHeadDescriptionBack;

		public static Color MaxUpLimitText, MaxUpLimitBack, MaxDownLimitText, MaxDownLimitBack;

		public static Color OptionBorder;
		public static Color OptionCenterEvenDescribeBack, OptionCenterEvenDescribeFore;
		public static Color OptionCenterOddDescribeBack, OptionCenterOddDescribeFore;

		/// <summary>
		/// The declaration order here differs from the case order in InputColor; only the name in
		/// the file decides which field a row fills.
		/// </summary>
		public static Color OptionRowEvenBuyFore, OptionRowEvenBuyBack, OptionRowOddBuyFore, OptionRowOddBuyBack;
		public static Color OptionRowEvenSellFore, OptionRowEvenSellBack, OptionRowOddSellFore, OptionRowOddSellBack;
		public static Color OptionPutCallTitleFore, OptionPutCallTitleBack;
		public static Color OptionPutCallFore, OptionPutCallBack;

		/// <summary>
		/// ToolBarFore and ToolBarBack are declared among the option colours but are loaded from
		/// the rows of the same names in the basic group of InputColor.
		/// </summary>
		public static Color OptionBack, ToolBarFore, ToolBarBack, OptionOverText, OptionOverBack;
		public static Color OptionSplitter, OptionControlTitleFore, OptionControlTitleBack;
		public static Color OptionControlTitleComboBoxBack, OptionControlTitleComboBoxFore;

		public static Color EffectText1, EffectBack1, EffectText2, EffectBack2;
		public static Color ControlTitleFore, ControlTitleBack;
		public static Color ControlTitleLabelFore, ControlTitleLabelBack;
		public static Color ControlTitleComboBoxFore, ControlTitleComboBoxBack;

		///---------------- 交易页面
		public static Color OrderTabBackColor1, OrderTabBackColor2, OrderTabBackColor3;
		public static Color OrderActnoLabelBackColor, OrderCompanyLabelBackColor;
		public static Color OrderActnoTextBackColor, OrderActnoTextForeColor;
		public static Color OrderCompanyTextBackColor, OrderCompanyTextForeColor;
		public static Color OrderBuyClickForeColor, OrderSellClickForeColor;
		public static Color OrderButtonSendBackColor1, OrderButtonSendForeColor1;
		public static Color OrderButtonResetBackColor1, OrderButtonResetForeColor1;

		public static Color OrderQtyTextBackColor, OrderQtyTextForeColor;
		public static Color OrderComnoTextBackColor, OrderComnoTextForeColor;
		public static Color OrderComymTextBackColor, OrderComymTextForeColor;
		public static Color OrderPriceTextBackColor, OrderPriceTextForeColor;
		public static Color OrderTypeCheckBoxBackColor;
		public static Color OrderButtonSendBackColor2, OrderButtonSendForeColor2;
		public static Color OrderButtonResetBackColor2, OrderButtonResetForeColor2;

		public static Color OrderOPQtyTextBackColor, OrderOPQtyTextForeColor;
		public static Color OrderOPComnoTextBackColor, OrderOPComnoTextForeColor;
		public static Color OrderOPComymTextBackColor, OrderOPComymTextForeColor;
		public static Color OrderOPSTKTextBackColor, OrderOPSTKTextForeColor;
		public static Color OrderOPPriceTextBackColor, OrderOPPriceTextForeColor;
		public static Color OrderOPTypeCheckBoxBackColor;
		public static Color OrderOPRuleTextBackColor, OrderOPRuleTextForeColor;
		public static Color OrderOPMutiTextForeColor, OrderOPMutiTextBackColor;
		public static Color OrderOPSTypeTextBackColor, OrderOPSTypeTextForeColor;
		public static Color OrderButtonSendBackColor3, OrderButtonSendForeColor3;
		public static Color OrderButtonResetBackColor3, OrderButtonResetForeColor3;

		public static Color OrderGLComnameLabelBackColor, OrderGLComnameLabelForeColor;
		public static Color OrderGLQtyTextBackColor, OrderGLQtyTextForeColor;
		public static Color OrderGLComnoTextBackColor, OrderGLComnoTextForeColor;
		public static Color OrderGLComymTextBackColor, OrderGLComymTextForeColor;
		public static Color OrderGLPriceTextBackColor, OrderGLPriceTextForeColor;
		public static Color OrderGLTPriceTextBackColor, OrderGLTPriceTextForeColor;

		///---------------- 回报
		public static Color ReplyNewBackgroundColor, ReplyNewCaptionBackColor;
		public static Color ReplyNewCaptionForeColor, ReplyNewGridLineColor;
		public static Color ReplyNewHeaderBackColor, ReplyNewHeaderForeColor;
		public static Color ReplyNewAlternatingBackColor, ReplyNewBackColor, ReplyNewForeColor;
		public static Color ReplyNewDELForeColor, ReplyNewButtonBackColor, ReplyNewButtonForeColor;

		public static Color ReplyOldButtonBackColor, ReplyOldButtonForeColor;
		public static Color ReplyOldBackgroundColor, ReplyOldCaptionBackColor;
		public static Color ReplyOldCaptionForeColor, ReplyOldGridLineColor;
		public static Color ReplyOldHeaderBackColor, ReplyOldHeaderForeColor;
		public static Color ReplyOldAlternatingBackColor, ReplyOldBackColor, ReplyOldForeColor;

		public static Color ReplyNewAlternatingForeColor;

		public static Color ReplyOldAlternatingForeColor;


		///---------------- K线图
		public static Color CurveBoxBackground;
		/// <summary>
		/// InputColor writes no value here; the VolBarBoxBackground row goes to
		/// wave_colorVolBarBoxBackground instead.
		/// </summary>
		public static Color VolBarBoxBackground;
		/// <summary>
		/// InputColor writes no value to this field; the Gradient case fills wave_colorGradient
		/// instead.
		/// </summary>
		public static Color Gradient;				//MenuButton
		public static Color wave_colorForeground;	//AppletFore
		public static Color wave_colorBackground;	//AppletBack
		public static Color wave_colorGradient;
		public static Color wave_colorLabel;
		public static Color wave_colorLabel2;
		public static Color wave_colorFrame;
		public static Color wave_colorFrame2;
		public static Color wave_colorFrame3;
		public static Color wave_colorParLine;
		public static Color wave_colorRiseCurve;
		public static Color wave_colorFallCurve;
		/// <summary>
		/// wave_colorRise, wave_colorFall and wave_colorPar have no case in InputColor, so loading
		/// a theme does not change them.
		/// </summary>
		public static Color wave_colorRise;
		public static Color wave_colorFall;
		public static Color wave_colorPar;
		public static Color wave_colorVolume;	//Volume
		public static Color wave_colorRowBackground;
		public static Color wave_colorCurveBoxBackground;
		public static Color wave_colorVolBarBoxBackground;
		/// <summary>
		/// These two have no case in InputColor either; the rows UpText and DownText fill the
		/// unprefixed UpText and DownText fields.
		/// </summary>
		public static Color wave_colorUpText;
		public static Color wave_colorDownText;
		public static Color wave_colorcompany;
		/// <summary>
		/// kline_ColorInfoText and kline_PictureFrame have no case in InputColor, so a theme file
		/// cannot set them. The other kline_ fields come from rows named without the prefix, such
		/// as Cross and DateLine, and kline_AppletBack from AppletBack.
		/// </summary>
		public static Color kline_AppletBack, kline_Cross, kline_DateLine, kline_DateFont, kline_ColorInfoText, kline_PictureFrame;
		public static Color kline_DateFontEx, kline_DateFontEx2, kline_TrueLine, kline_MarkFont, kline_sine;
		public static Color kline_BtTechFore, kline_LogoBackRT, kline_LogoBack, kline_SonWindowLogo;

		/// <summary>
		/// Not written by InputColor; the RowBackground row fills wave_colorRowBackground.
		/// </summary>
		public static Color RowBackground;

		/// <summary>
		/// The values are fixed explicitly from 0 to 6, and each one matches one of the file names
		/// checked in ReadInformations.
		/// </summary>
		public enum ColorStyle
		{
			ColorsYung = 0,
			ColorsBlackWhite = 1,
			ColorsRed = 2,
			ColorsPurple = 3,
			ColorsGreen = 4,
			/// <summary>
			/// This is also the value ReadInformations falls back to for any path it does not
			/// recognise. A style of ColorsBlack alone therefore cannot tell an unrecognised path
			/// from the black theme's file.
			/// </summary>
			ColorsBlack = 5,
			ColorsPink = 6,
		}
	}
}
