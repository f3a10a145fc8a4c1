/*
 * Runs the world-futures entry area of SimpleOrder: Enter-key focus moves, contract selection,
 * buy/sell colouring and stop-order fields. Picking a contract in comboBoxWorldFutureName drives
 * most of the state. It asks FuturecomymChk for the full name, exchange, month list, tick
 * denominator and allowed order types, then resets the price, trigger and order-type inputs. The
 * ChangeChk field is a one-shot flag that this handler reads and then clears. The buy and sell
 * handlers repaint the same set of controls in one of two colour schemes.
 * radioPriceSTP_CheckedChanged clears the prices, shows the trigger inputs and, for some
 * exchanges, hides the main price box.
 */
namespace Jalnotec.Order
{
    using fsButton;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Jalnotec.Common;
    using Jalnotec.UI;

    public partial class SimpleOrder : UserControl
    {
        /// <summary>
        /// Enter in the month box moves focus to the price box. This is the last step of the Enter
        /// chain quantity → name → month → price. Other keys are left to the combo box.
        /// </summary>
        private void comboBoxWorldFutureMonth_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress reports the Enter key as the carriage-return character.
            if (e.KeyChar == '\r')
            {
                this.textBoxWorldFuturePrice.Focus();
                this.textBoxWorldFuturePrice.Select();
            }
        }

        /// <summary>
        /// Enter in the contract box moves focus to the month box. The chain starts in
        /// textBoxWorldFutureQuantity_KeyPress.
        /// </summary>
        private void comboBoxWorldFutureName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.comboBoxWorldFutureMonth.Focus();
                this.comboBoxWorldFutureMonth.Select();
            }
        }

        /// <summary>
        /// Rebuilds every input that depends on the chosen contract. It runs in a fixed order:
        /// labels, then a reset to a plain limit order, then the price fraction, months and stop
        /// flags, and for one company value the allowed order types and day trading.
        /// </summary>
        private void comboBoxWorldFutureName_SelectedValueChanged(object sender, EventArgs e)
        {
            int num;
            // Blank text, for example while the list is being refilled, returns before any
            // FuturecomymChk lookup, so nothing below runs for an empty contract.
            if (this.comboBoxWorldFutureName.Text == "")
            {
                return;
            }
            this.lblBoxWorldFutureName.Text = this.FuturecomymChk.ComFullname(this.comboBoxWorldFutureName.Text);
            // The first space-separated token is the product code compared with the literals
            // below; "TY xxx" gives "TY".
            string[] strArray = this.comboBoxWorldFutureName.Text.Split(new char[] { ' ' });
            // Resets the order to limit, not day-trade, with the trigger inputs hidden and empty.
            this.label13.Visible = false;
            this.textTriggerPrice.Visible = false;
            this.radioPriceLMT.Checked = true;
            this.radioDayTradeN.Checked = true;
            this.label15.Visible = false;
            this.label16.Visible = false;
            this.textBoxWorldFuturePrice.Visible = true;
            this.textTriggerPrice2.Visible = false;
            this.label17.Visible = false;
            this.checkBox1.Checked = false;
            this.textTriggerPrice.Text = "";
            this.textTriggerPrice2.Text = "";
            // A ChangeChk of "1" keeps the typed price; any other value clears both price parts.
            if (this.ChangeChk != "1")
            {
                this.textBoxWorldFuturePrice.Text = "";
                this.textBoxWorldFuturePrice2.Text = "";
            }
            // Setting the flag back to "0" makes the keep apply to a single selection change. Code
            // that wants to keep the price must set "1" before it changes the contract text.
            this.ChangeChk = "0";
            // Decides whether the fraction box textBoxWorldFuturePrice2 and its denominator
            // label14 are shown.
            if (AppSets.Company == AppSets.Companys.GlobalView)
            {
                string str = "";
                str = this.FuturecomymChk.Getminprc2(this.comboBoxWorldFutureName.Text);
                // TY, US and FV always get a /32 fraction, whatever Getminprc2 returns.
                if ((strArray[0] == "TY") || (strArray[0] == "US") || (strArray[0] == "FV"))
                {
                    this.textBoxWorldFuturePrice2.Visible = true;
                    this.label14.Visible = true;
                    this.label14.Text = "/32";
                }
                else if (str != "1")
                {
                    // Any Getminprc2 result other than "1" becomes the denominator, so "4" shows
                    // "/4". A result of "1" falls through to the else branch and hides the
                    // fraction.
                    this.textBoxWorldFuturePrice2.Visible = true;
                    this.label14.Visible = true;
                    this.label14.Text = "/" + str;
                }
                else
                {
                    this.textBoxWorldFuturePrice2.Visible = false;
                    this.label14.Visible = false;
                    this.label14.Text = "/32";
                }
            }
            // ComExhname fills the exchange label; radioPriceSTP_CheckedChanged reads its second
            // space-separated token as the exchange code.
            this.lblBoxWorldExh.Text = this.FuturecomymChk.ComExhname(this.comboBoxWorldFutureName.Text);
            // ComYmList returns the contract months as one comma-separated string, one combo item
            // per field.
            string str2 = this.FuturecomymChk.ComYmList(this.comboBoxWorldFutureName.Text);
            string[] strArray2 = str2.Split(new char[] { ',' });
            // The list is cleared first so months of the previous contract do not stay behind.
            this.comboBoxWorldFutureMonth.Items.Clear();
            for (num = 0; num < strArray2.Length; num++)
            {
                this.comboBoxWorldFutureMonth.Items.Add(strArray2[num].ToString());
            }
            // Split always returns at least one element, so the list has at least one item and
            // index 0 is valid. An empty lookup result gives a single empty item.
            this.comboBoxWorldFutureMonth.SelectedIndex = 0;
            // ComstpflagtChk returns comma-separated fields, with field 0 tested for "TCE" and
            // "HKF". Fields 1 to 3 are read below, so the result needs at least four fields or an
            // IndexOutOfRangeException is thrown.
            str2 = this.FuturecomymChk.ComstpflagtChk(this.comboBoxWorldFutureName.Text);
            strArray2 = str2.Split(new char[] { ',' });
            // For "TCE" the last month in the list is preselected instead of the first; "a,b,c"
            // would select "c".
            if ((strArray2[0] == "TCE") && (this.comboBoxWorldFutureMonth.Items.Count > 0))
            {
                this.comboBoxWorldFutureMonth.SelectedIndex = this.comboBoxWorldFutureMonth.Items.Count - 1;
            }
            string str3 = strArray2[1];
            string str4 = strArray2[2];
            string str5 = strArray2[3];
            // "HKF" forces a limit order and disables market; other codes enable market again. In
            // the AppSets.Company branch below, market is disabled and then enabled only from the
            // flags, which overrides this.
            if (strArray2[0] == "HKF")
            {
                this.radioPriceLMT.Checked = true;
                this.radioPriceMKT.Enabled = false;
            }
            else
            {
                this.radioPriceMKT.Enabled = true;
            }
            // For this company value all six order-type and day-trade radios are shown and
            // disabled. Each one is then enabled only if its contract flag is "1".
            if (AppSets.Company == AppSets.Companys.GlobalView)
            {
                string s = this.FuturecomymChk.RefcoGLComnoOrdtyp(this.comboBoxWorldFutureName.Text).Trim();
                this.radioPriceLMT.Visible = true;
                this.radioPriceMKT.Visible = true;
                this.radioPriceSTP.Visible = true;
                this.radioPriceSWL.Visible = true;
                this.radioDayTradeY.Visible = true;
                this.radioDayTradeN.Visible = true;
                this.radioPriceLMT.Enabled = false;
                this.radioPriceMKT.Enabled = false;
                this.radioPriceSTP.Enabled = false;
                this.radioPriceSWL.Enabled = false;
                this.radioDayTradeY.Enabled = false;
                this.radioDayTradeN.Enabled = false;
                // RefcoGLComnoOrdtyp returns five comma-separated flags in the order limit,
                // market, SWL, stop, day trade. Fewer than five fields throws
                // IndexOutOfRangeException. "1,0,0,1,1" enables limit, stop and the day-trade
                // pair.
                string[] strArray4 = s.Split(new char[] { ',' });
                if (strArray4[0] == "1")
                {
                    this.radioPriceLMT.Enabled = true;
                }
                if (strArray4[1] == "1")
                {
                    this.radioPriceMKT.Enabled = true;
                }
                if (strArray4[2] == "1")
                {
                    this.radioPriceSWL.Enabled = true;
                }
                if (strArray4[3] == "1")
                {
                    this.radioPriceSTP.Enabled = true;
                }
                // Flag 4 enables the day-trade pair. In both branches No ends up checked.
                if (strArray4[4] == "1")
                {
                    this.radioDayTradeY.Enabled = true;
                    this.radioDayTradeN.Enabled = true;
                    this.radioDayTradeN.Checked = true;
                }
                else
                {
                    this.radioDayTradeY.Enabled = false;
                    this.radioDayTradeN.Enabled = false;
                    this.radioDayTradeN.Checked = true;
                }
                // GetComnoDTOver then sets the day-trade pair again, so its enabled state depends
                // only on whether this value is "1". The flag-4 result above is overwritten.
                string str6 = this.FuturecomymChk.GetComnoDTOver(this.comboBoxWorldFutureName.Text).Trim();
                if (str6 == "1")
                {
                    this.radioDayTradeY.Enabled = true;
                    this.radioDayTradeN.Enabled = true;
                    this.radioDayTradeN.Checked = true;
                }
                else
                {
                    this.radioDayTradeY.Enabled = false;
                    this.radioDayTradeN.Enabled = false;
                    this.radioDayTradeN.Checked = true;
                }
                // When day trading is allowed, checkBox3 picks the default: checked selects Yes,
                // unchecked selects No.
                if (this.radioDayTradeY.Enabled && this.radioDayTradeN.Enabled)
                {
                    if (this.checkBox3.Checked)
                    {
                        this.radioDayTradeY.Checked = true;
                    }
                    else
                    {
                        this.radioDayTradeN.Checked = true;
                    }
                }
                // The contract text is split again and its first token compared with a fixed list
                // of product codes.
                string buff = this.comboBoxWorldFutureName.Text;
                string[] strArray5 = buff.Split(new char[] { ' ' });

                // For these codes limit, market and SWL end up enabled and stop disabled, whatever
                // the flags say. For example "C xxx" with flags "0,0,0,1,1" ends with stop
                // disabled and the other three enabled.
                if (strArray5[0] == "C" || strArray5[0] == "S" || strArray5[0] == "BO" || strArray5[0] == "SM" || strArray5[0] == "W"
                || strArray5[0] == "O" || strArray5[0] == "YM"
                || strArray5[0] == "US" || strArray5[0] == "TY" || strArray5[0] == "TU" || strArray5[0] == "FV"
                || strArray5[0] == "DJ" || strArray5[0] == "YK" || strArray5[0] == "YC" || strArray5[0] == "RR")
                {
                    this.radioPriceLMT.Enabled = false;
                    this.radioPriceMKT.Enabled = false;
                    this.radioPriceSTP.Enabled = false;
                    this.radioPriceSWL.Enabled = false;
                    this.radioPriceLMT.Enabled = true;
                    this.radioPriceMKT.Enabled = true;
                    this.radioPriceSWL.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Repaints the order panel from radioButtonBuyWorld's state. Checked gives the buy fore
        /// colour with LightCoral backgrounds; unchecked gives the sell fore colour with
        /// LightGreen.
        /// </summary>
        private void radioButtonBuyWorld_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonBuyWorld.Checked)
            {
                // The same fore colour is applied to both side buttons and to every caption, so
                // the whole panel reads as one side.
                this.radioButtonBuyWorld.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioButtonSellWorld.ForeColor = Colors.OrderBuyClickForeColor;
                this.label8.ForeColor = Colors.OrderBuyClickForeColor;
                this.label10.ForeColor = Colors.OrderBuyClickForeColor;
                this.label9.ForeColor = Colors.OrderBuyClickForeColor;
                this.label7.ForeColor = Colors.OrderBuyClickForeColor;
                this.label11.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioPriceLMT.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioPriceMKT.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioPriceSTP.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioPriceSWL.ForeColor = Colors.OrderBuyClickForeColor;
                this.label12.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioDayTradeY.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioDayTradeN.ForeColor = Colors.OrderBuyClickForeColor;
                this.label13.ForeColor = Colors.OrderBuyClickForeColor;
                this.lblBoxWorldExh.ForeColor = Colors.OrderBuyClickForeColor;
                this.label14.ForeColor = Colors.OrderBuyClickForeColor;
                this.label15.ForeColor = Colors.OrderBuyClickForeColor;
                this.label16.ForeColor = Colors.OrderBuyClickForeColor;
                this.label17.ForeColor = Colors.OrderBuyClickForeColor;
                this.label55.ForeColor = Colors.OrderBuyClickForeColor;
                this.checkBox1.ForeColor = Colors.OrderBuyClickForeColor;
                // The image list is chosen by AppSets.LanguageCulture. Only "zh-tw" and "en-us"
                // are handled; any other culture keeps the current ImageList, but ImageIndex still
                // changes.
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    this.label27.ImageList = this.imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    this.label27.ImageList = this.imageList3;
                }
                // The active side's picture label becomes the larger 0x3a square and the other
                // becomes 0x2d. label27 and label26 swap size, position and image between the two
                // branches.
                this.label27.ImageIndex = 1;
                this.label27.Size = new Size(0x3a, 0x3a);
                this.label27.Location = new Point(6, 0x30);
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    this.label26.ImageList = this.imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    this.label26.ImageList = this.imageList4;
                }
                this.label26.ImageIndex = 2;
                this.label26.Size = new Size(0x2d, 0x2d);
                this.label26.Location = new Point(12, 110);
                // The LightCoral background covers the captions, GLBack, panel2, the check boxes,
                // the day-trade radios and fsButton11 to fsButton15.
                this.label8.BackColor = Color.LightCoral;
                this.label10.BackColor = Color.LightCoral;
                this.label9.BackColor = Color.LightCoral;
                this.label7.BackColor = Color.LightCoral;
                this.label11.BackColor = Color.LightCoral;
                this.label12.BackColor = Color.LightCoral;
                this.label13.BackColor = Color.LightCoral;
                this.label55.BackColor = Color.LightCoral;
                this.GLBack.BackColor = Color.LightCoral;
                this.lblBoxWorldFutureName.BackColor = Color.LightCoral;
                this.lblBoxWorldExh.BackColor = Color.LightCoral;
                this.label14.BackColor = Color.LightCoral;
                this.label17.BackColor = Color.LightCoral;
                this.panel2.BackColor = Color.LightCoral;
                this.label16.BackColor = Color.LightCoral;
                this.label15.BackColor = Color.LightCoral;
                this.checkBox1.BackColor = Color.LightCoral;
                this.GLCHK.BackColor = Color.LightCoral;
                this.GLCHK_Enter.BackColor = Color.LightCoral;
                this.checkBox3.BackColor = Color.LightCoral;
                this.radioDayTradeY.BackColor = Color.LightCoral;
                this.radioDayTradeN.BackColor = Color.LightCoral;
                this.fsButton11.BackColor = Color.LightCoral;
                this.fsButton12.BackColor = Color.LightCoral;
                this.fsButton13.BackColor = Color.LightCoral;
                this.fsButton14.BackColor = Color.LightCoral;
                this.fsButton15.BackColor = Color.LightCoral;
                // On the buy side fsButton11 is highlighted IndianRed and fsButton12 is grey; the
                // sell branch reverses this with YellowGreen.
                this.fsButton11.ThemeColor = Color.IndianRed;
                this.fsButton12.ThemeColor = Color.DarkGray;
                this.label39.BackColor = Color.LightCoral;
            }
            else
            {
                // An unchecked buy button is treated as the sell side and painted with the sell
                // fore colour.
                this.radioButtonBuyWorld.ForeColor = Colors.OrderSellClickForeColor;
                this.radioButtonSellWorld.ForeColor = Colors.OrderSellClickForeColor;
                this.label8.ForeColor = Colors.OrderSellClickForeColor;
                this.label10.ForeColor = Colors.OrderSellClickForeColor;
                this.label9.ForeColor = Colors.OrderSellClickForeColor;
                this.label7.ForeColor = Colors.OrderSellClickForeColor;
                this.label11.ForeColor = Colors.OrderSellClickForeColor;
                this.radioPriceLMT.ForeColor = Colors.OrderSellClickForeColor;
                this.radioPriceMKT.ForeColor = Colors.OrderSellClickForeColor;
                this.radioPriceSTP.ForeColor = Colors.OrderSellClickForeColor;
                this.radioPriceSWL.ForeColor = Colors.OrderSellClickForeColor;
                this.label12.ForeColor = Colors.OrderSellClickForeColor;
                this.radioDayTradeY.ForeColor = Colors.OrderSellClickForeColor;
                this.radioDayTradeN.ForeColor = Colors.OrderSellClickForeColor;
                this.label13.ForeColor = Colors.OrderSellClickForeColor;
                this.lblBoxWorldExh.ForeColor = Colors.OrderSellClickForeColor;
                this.label14.ForeColor = Colors.OrderSellClickForeColor;
                this.label15.ForeColor = Colors.OrderSellClickForeColor;
                this.label16.ForeColor = Colors.OrderSellClickForeColor;
                this.label16.ForeColor = Colors.OrderSellClickForeColor;
                this.label55.ForeColor = Colors.OrderSellClickForeColor;
                this.checkBox1.ForeColor = Colors.OrderSellClickForeColor;
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    this.label27.ImageList = this.imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    this.label27.ImageList = this.imageList4;
                }
                // On the sell side label27 shows image 0 at the smaller size and label26 shows
                // image 3 at the larger size, the reverse of the buy layout.
                this.label27.ImageIndex = 0;
                this.label27.Size = new Size(0x2d, 0x2d);
                this.label27.Location = new Point(12, 0x38);
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    this.label26.ImageList = this.imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    this.label26.ImageList = this.imageList3;
                }
                this.label26.ImageIndex = 3;
                this.label26.Size = new Size(0x3a, 0x3a);
                this.label26.Location = new Point(6, 0x6a);
                // LightGreen backgrounds mark the sell side on the same controls that the buy
                // branch colours LightCoral.
                this.label8.BackColor = Color.LightGreen;
                this.label10.BackColor = Color.LightGreen;
                this.label9.BackColor = Color.LightGreen;
                this.label7.BackColor = Color.LightGreen;
                this.label11.BackColor = Color.LightGreen;
                this.label12.BackColor = Color.LightGreen;
                this.label13.BackColor = Color.LightGreen;
                this.label55.BackColor = Color.LightGreen;
                this.GLBack.BackColor = Color.LightGreen;
                this.lblBoxWorldFutureName.BackColor = Color.LightGreen;
                this.lblBoxWorldExh.BackColor = Color.LightGreen;
                this.label14.BackColor = Color.LightGreen;
                this.label17.BackColor = Color.LightGreen;
                this.panel2.BackColor = Color.LightGreen;
                this.label16.BackColor = Color.LightGreen;
                this.label15.BackColor = Color.LightGreen;
                this.checkBox1.BackColor = Color.LightGreen;
                this.GLCHK.BackColor = Color.LightGreen;
                this.GLCHK_Enter.BackColor = Color.LightGreen;
                this.checkBox3.BackColor = Color.LightGreen;
                this.radioDayTradeY.BackColor = Color.LightGreen;
                this.radioDayTradeN.BackColor = Color.LightGreen;
                this.fsButton11.BackColor = Color.LightGreen;
                this.fsButton12.BackColor = Color.LightGreen;
                this.fsButton13.BackColor = Color.LightGreen;
                this.fsButton14.BackColor = Color.LightGreen;
                this.fsButton15.BackColor = Color.LightGreen;
                this.fsButton11.ThemeColor = Color.DarkGray;
                this.fsButton12.ThemeColor = Color.YellowGreen;
                this.label39.BackColor = Color.LightGreen;
            }
        }

        /// <summary>
        /// Mirrors radioButtonBuyWorld_CheckedChanged but is driven by radioButtonSellWorld.
        /// Checked paints the sell scheme and unchecked paints the buy scheme. When a control is
        /// added to one handler, add it to the other as well, so the result does not depend on
        /// which event runs last.
        /// </summary>
        private void radioButtonSellWorld_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonSellWorld.Checked)
            {
                this.radioButtonBuyWorld.ForeColor = Colors.OrderSellClickForeColor;
                this.radioButtonSellWorld.ForeColor = Colors.OrderSellClickForeColor;
                this.label8.ForeColor = Colors.OrderSellClickForeColor;
                this.label10.ForeColor = Colors.OrderSellClickForeColor;
                this.label9.ForeColor = Colors.OrderSellClickForeColor;
                this.label7.ForeColor = Colors.OrderSellClickForeColor;
                this.label11.ForeColor = Colors.OrderSellClickForeColor;
                this.radioPriceLMT.ForeColor = Colors.OrderSellClickForeColor;
                this.radioPriceMKT.ForeColor = Colors.OrderSellClickForeColor;
                this.radioPriceSTP.ForeColor = Colors.OrderSellClickForeColor;
                this.radioPriceSWL.ForeColor = Colors.OrderSellClickForeColor;
                this.label12.ForeColor = Colors.OrderSellClickForeColor;
                this.radioDayTradeY.ForeColor = Colors.OrderSellClickForeColor;
                this.radioDayTradeN.ForeColor = Colors.OrderSellClickForeColor;
                this.label13.ForeColor = Colors.OrderSellClickForeColor;
                this.lblBoxWorldExh.ForeColor = Colors.OrderSellClickForeColor;
                this.label14.ForeColor = Colors.OrderSellClickForeColor;
                this.label15.ForeColor = Colors.OrderSellClickForeColor;
                this.label16.ForeColor = Colors.OrderSellClickForeColor;
                this.label17.ForeColor = Colors.OrderSellClickForeColor;
                this.label55.ForeColor = Colors.OrderSellClickForeColor;
                this.checkBox1.ForeColor = Colors.OrderSellClickForeColor;
                // Same language choice of image lists as the buy handler: the sell side uses
                // imageList2/imageList4 for label27 and imageList1/imageList3 for label26.
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    this.label27.ImageList = this.imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    this.label27.ImageList = this.imageList4;
                }
                this.label27.ImageIndex = 0;
                this.label27.Size = new Size(0x2d, 0x2d);
                this.label27.Location = new Point(12, 0x38);
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    this.label26.ImageList = this.imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    this.label26.ImageList = this.imageList3;
                }
                this.label26.ImageIndex = 3;
                this.label26.Size = new Size(0x3a, 0x3a);
                this.label26.Location = new Point(6, 0x6a);
                this.label8.BackColor = Color.LightGreen;
                this.label10.BackColor = Color.LightGreen;
                this.label9.BackColor = Color.LightGreen;
                this.label7.BackColor = Color.LightGreen;
                this.label11.BackColor = Color.LightGreen;
                this.label12.BackColor = Color.LightGreen;
                this.label13.BackColor = Color.LightGreen;
                this.label55.BackColor = Color.LightGreen;
                this.GLBack.BackColor = Color.LightGreen;
                this.lblBoxWorldFutureName.BackColor = Color.LightGreen;
                this.lblBoxWorldExh.BackColor = Color.LightGreen;
                this.label14.BackColor = Color.LightGreen;
                this.label17.BackColor = Color.LightGreen;
                this.panel2.BackColor = Color.LightGreen;
                this.label16.BackColor = Color.LightGreen;
                this.label15.BackColor = Color.LightGreen;
                this.checkBox1.BackColor = Color.LightGreen;
                this.GLCHK.BackColor = Color.LightGreen;
                this.GLCHK_Enter.BackColor = Color.LightGreen;
                this.checkBox3.BackColor = Color.LightGreen;
                this.radioDayTradeY.BackColor = Color.LightGreen;
                this.radioDayTradeN.BackColor = Color.LightGreen;
                this.fsButton11.BackColor = Color.LightGreen;
                this.fsButton12.BackColor = Color.LightGreen;
                this.fsButton13.BackColor = Color.LightGreen;
                this.fsButton14.BackColor = Color.LightGreen;
                this.fsButton15.BackColor = Color.LightGreen;
                this.fsButton11.ThemeColor = Color.DarkGray;
                this.fsButton12.ThemeColor = Color.YellowGreen;
                this.label39.BackColor = Color.LightGreen;
            }
            else
            {
                // An unchecked sell button repaints the buy side in LightCoral with the buy fore
                // colour.
                this.radioButtonBuyWorld.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioButtonSellWorld.ForeColor = Colors.OrderBuyClickForeColor;
                this.label8.ForeColor = Colors.OrderBuyClickForeColor;
                this.label10.ForeColor = Colors.OrderBuyClickForeColor;
                this.label9.ForeColor = Colors.OrderBuyClickForeColor;
                this.label7.ForeColor = Colors.OrderBuyClickForeColor;
                this.label11.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioPriceLMT.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioPriceMKT.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioPriceSTP.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioPriceSWL.ForeColor = Colors.OrderBuyClickForeColor;
                this.label12.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioDayTradeY.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioDayTradeN.ForeColor = Colors.OrderBuyClickForeColor;
                this.label13.ForeColor = Colors.OrderBuyClickForeColor;
                this.lblBoxWorldExh.ForeColor = Colors.OrderBuyClickForeColor;
                this.label14.ForeColor = Colors.OrderBuyClickForeColor;
                this.label15.ForeColor = Colors.OrderBuyClickForeColor;
                this.label16.ForeColor = Colors.OrderBuyClickForeColor;
                this.label17.ForeColor = Colors.OrderBuyClickForeColor;
                this.label55.ForeColor = Colors.OrderBuyClickForeColor;
                this.checkBox1.ForeColor = Colors.OrderBuyClickForeColor;
                this.label27.ImageList = this.imageList1;
                this.label27.ImageIndex = 1;
                this.label27.Size = new Size(0x3a, 0x3a);
                this.label27.Location = new Point(6, 0x30);
                this.label26.ImageList = this.imageList2;
                this.label26.ImageIndex = 2;
                this.label26.Size = new Size(0x2d, 0x2d);
                this.label26.Location = new Point(12, 110);
                this.label8.BackColor = Color.LightCoral;
                this.label10.BackColor = Color.LightCoral;
                this.label9.BackColor = Color.LightCoral;
                this.label7.BackColor = Color.LightCoral;
                this.label11.BackColor = Color.LightCoral;
                this.label12.BackColor = Color.LightCoral;
                this.label13.BackColor = Color.LightCoral;
                this.label55.BackColor = Color.LightCoral;
                this.GLBack.BackColor = Color.LightCoral;
                this.lblBoxWorldFutureName.BackColor = Color.LightCoral;
                this.lblBoxWorldExh.BackColor = Color.LightCoral;
                this.label14.BackColor = Color.LightCoral;
                this.label17.BackColor = Color.LightCoral;
                this.panel2.BackColor = Color.LightCoral;
                this.label16.BackColor = Color.LightCoral;
                this.label15.BackColor = Color.LightCoral;
                this.checkBox1.BackColor = Color.LightCoral;
                this.GLCHK.BackColor = Color.LightCoral;
                this.GLCHK_Enter.BackColor = Color.LightCoral;
                this.checkBox3.BackColor = Color.LightGreen;
                this.radioDayTradeY.BackColor = Color.LightCoral;
                this.radioDayTradeN.BackColor = Color.LightCoral;
                this.fsButton11.BackColor = Color.LightCoral;
                this.fsButton12.BackColor = Color.LightCoral;
                this.fsButton13.BackColor = Color.LightCoral;
                this.fsButton14.BackColor = Color.LightCoral;
                this.fsButton15.BackColor = Color.LightCoral;
                this.fsButton11.ThemeColor = Color.IndianRed;
                this.fsButton12.ThemeColor = Color.DarkGray;
                this.label39.BackColor = Color.LightCoral;
            }
        }

        /// <summary>
        /// Runs on both check and uncheck of radioPriceSTP. Each time it clears the price and
        /// trigger text, so switching order type never carries a price over.
        /// </summary>
        private void radioPriceSTP_CheckedChanged(object sender, EventArgs e)
        {
            string buff = "";
            // ComExhname's output is split on spaces and token 1 is the exchange code tested at
            // the end. The output therefore needs at least two tokens, or an
            // IndexOutOfRangeException is thrown.
            buff = this.FuturecomymChk.ComExhname(this.comboBoxWorldFutureName.Text);
            string[] strArray = buff.Split(new char[] { ' ' });
            string[] strArray2 = this.comboBoxWorldFutureName.Text.Split(new char[] { ' ' });
            this.textBoxWorldFuturePrice.Text = "";
            this.textBoxWorldFuturePrice2.Text = "";
            this.textTriggerPrice.Text = "";
            this.textTriggerPrice2.Text = "";
            // A checked stop order keeps both price boxes enabled and shows the trigger caption
            // and textTriggerPrice.
            if (this.radioPriceSTP.Checked)
            {
                this.textBoxWorldFuturePrice.Enabled = true;
                this.textBoxWorldFuturePrice2.Enabled = true;
                this.label13.Visible = true;
                this.textTriggerPrice.Visible = true;
                if (AppSets.Company == AppSets.Companys.GlobalView)
                {
                    string buff2 = "";
                    buff2 = this.FuturecomymChk.Getminprc2(this.comboBoxWorldFutureName.Text);
                    // The trigger fraction follows the same denominator rule as the contract
                    // handler. TY and FV get /32, other values give "/" plus the value, for
                    // example "/8", and "1" hides the fraction box.
                    if (buff2 != "1")
                    {
                        this.textTriggerPrice2.Visible = true;
                        this.label17.Visible = true;
                        if ((strArray2[0] == "TY") || (strArray2[0] == "FV"))
                        {
                            this.label17.Text = "/32";
                        }
                        else
                        {
                            this.label17.Text = "/" + buff2;
                        }
                    }
                    else
                    {
                        this.textTriggerPrice2.Visible = false;
                        this.label17.Visible = false;
                        this.label17.Text = "/32";
                    }
                }
            }
            else
            {
                // Unchecking hides all trigger inputs and resets label17 to "/32", matching the
                // state the contract handler sets.
                this.label13.Visible = false;
                this.textTriggerPrice.Visible = false;
                this.label17.Visible = false;
                this.textTriggerPrice2.Visible = false;
                this.label17.Text = "/32";
            }
            // Runs whether stop is checked or not. For TCE, CBT, OSE and EUX the main price box
            // and fraction are hidden and label16 is shown at (0x148, 0x25). Any other exchange
            // shows the price box and hides label16.
            if (((strArray[1] == "TCE") || (strArray[1] == "CBT")) || ((strArray[1] == "OSE") || (strArray[1] == "EUX")))
            {
                this.label15.Visible = false;
                this.label16.Visible = true;
                this.textBoxWorldFuturePrice.Visible = false;
                this.textBoxWorldFuturePrice2.Visible = false;
                this.label14.Visible = false;
                this.label16.Location = new Point(0x148, 0x25);
            }
            else
            {
                this.label15.Visible = false;
                this.label16.Visible = false;
                this.textBoxWorldFuturePrice.Visible = true;
            }
        }

        /// <summary>
        /// Enter in the quantity box moves to the contract box only if the text parses as an int.
        /// Enter on an empty box does nothing.
        /// </summary>
        private void textBoxWorldFutureQuantity_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar == '\r') && (this.textBoxWorldFutureQuantity.Text != ""))
            {
                try
                {
                    // The parsed value is discarded; the call only checks the text. "abc" or an
                    // out-of-range value such as "3000000000" throws and lands in the catch, while
                    // "-5" passes.
                    int.Parse(this.textBoxWorldFutureQuantity.Text);
                    this.comboBoxWorldFutureName.Focus();
                    this.comboBoxWorldFutureName.Select();
                }
                catch (Exception exception)
                {
                    // Shows the exception message with a fixed caption, clears the box and returns
                    // focus to it so the quantity can be typed again.
                    MessageBox.Show(exception.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.textBoxWorldFutureQuantity.Text = "";
                    this.textBoxWorldFutureQuantity.Focus();
                }
            }
        }
    }
}
