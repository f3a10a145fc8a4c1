/*
 * Applies the settings chosen in the sfrmSetup dialog to this order control and handles several
 * small toolbar actions. button14_Click shows the dialog and, on OK, reapplies colours, grid
 * formatting, the visibility flags (FlagChk), the hotkeys (KeyChk) and the better prices
 * (BetterPricCal), then can write the parameters to Flash.xml. FlagChk adds up the height of
 * panel6 from the panels it shows and then calls SGridWidth, which sizes the parent to the visible
 * grid columns. The remaining handlers fill the quantity from preset buttons, scroll the grid to a
 * typed price, and run buy or sell cancels unless StopAllInput_flag blocks input.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalnotec.Common;
using Jalnotec.Order;
using Jalnotec.UI;
using Jalnotec.Client;
using Jalnotec.Messages;



namespace DALREBEX.FUNCTION
{
    public partial class Flash5 : UserControl
    {
        #region Hotkey
        /// <summary>
        /// Rebuilds every hotkey field from rows 1 to 14 of sfrmSetup.flex1, where column 2 holds
        /// the enable flag and column 1 holds the key text passed to hotket_chk. Row 11 sets
        /// k_center_inputSet by text match instead of a key, and row 12 only sets k_DownCount.
        /// </summary>
        private void KeyChk()
        {
            try
            {
                // All fields are cleared first, so a row that is disabled or null leaves no key
                // from an earlier call.
                k_ordbuy = System.Windows.Forms.Keys.None;
                k_ordsell = System.Windows.Forms.Keys.None;
                k_betterAdd = System.Windows.Forms.Keys.None;
                k_betterSubtract = System.Windows.Forms.Keys.None;
                k_alldel = System.Windows.Forms.Keys.None;
                k_buydel = System.Windows.Forms.Keys.None;
                k_selldel = System.Windows.Forms.Keys.None;
                k_marketbuy = System.Windows.Forms.Keys.None;
                k_marketsell = System.Windows.Forms.Keys.None;
                k_center = System.Windows.Forms.Keys.None;
                k_center_inputSet = 0;
                k_DownCount = false;
                k_FITX_FIMTX = System.Windows.Forms.Keys.None;
                MarketOiKey = System.Windows.Forms.Keys.None;

                // A row is enabled when its flag cell is non-null and its text contains "True"
                // anywhere, so the check is a substring match rather than a bool compare.
                if (sfrmSetup.flex1[1, 2] != null && sfrmSetup.flex1[1, 2].ToString().IndexOf("True") >= 0)
                {
                    k_ordbuy = hotket_chk(sfrmSetup.flex1[1, 1].ToString());
                }
                if (sfrmSetup.flex1[2, 2] != null && sfrmSetup.flex1[2, 2].ToString().IndexOf("True") >= 0)
                {
                    k_ordsell = hotket_chk(sfrmSetup.flex1[2, 1].ToString());
                }
                if (sfrmSetup.flex1[3, 2] != null && sfrmSetup.flex1[3, 2].ToString().IndexOf("True") >= 0)
                {
                    k_betterAdd = hotket_chk(sfrmSetup.flex1[3, 1].ToString());
                }
                if (sfrmSetup.flex1[4, 2] != null && sfrmSetup.flex1[4, 2].ToString().IndexOf("True") >= 0)
                {
                    k_betterSubtract = hotket_chk(sfrmSetup.flex1[4, 1].ToString());
                }
                if (sfrmSetup.flex1[5, 2] != null && sfrmSetup.flex1[5, 2].ToString().IndexOf("True") >= 0)
                {
                    k_alldel = hotket_chk(sfrmSetup.flex1[5, 1].ToString());
                }
                if (sfrmSetup.flex1[6, 2] != null && sfrmSetup.flex1[6, 2].ToString().IndexOf("True") >= 0)
                {
                    k_buydel = hotket_chk(sfrmSetup.flex1[6, 1].ToString());
                }
                if (sfrmSetup.flex1[7, 2] != null && sfrmSetup.flex1[7, 2].ToString().IndexOf("True") >= 0)
                {
                    k_selldel = hotket_chk(sfrmSetup.flex1[7, 1].ToString());
                }
                if (sfrmSetup.flex1[8, 2] != null && sfrmSetup.flex1[8, 2].ToString().IndexOf("True") >= 0)
                {
                    k_marketbuy = hotket_chk(sfrmSetup.flex1[8, 1].ToString());
                }
                if (sfrmSetup.flex1[9, 2] != null && sfrmSetup.flex1[9, 2].ToString().IndexOf("True") >= 0)
                {
                    k_marketsell = hotket_chk(sfrmSetup.flex1[9, 1].ToString());
                }
                if (sfrmSetup.flex1[10, 2] != null && sfrmSetup.flex1[10, 2].ToString().IndexOf("True") >= 0)
                {
                    k_center = hotket_chk(sfrmSetup.flex1[10, 1].ToString());
                }
                if (sfrmSetup.flex1[11, 2] != null && sfrmSetup.flex1[11, 2].ToString().IndexOf("True") >= 0)
                {
                    // The trimmed text must equal one of the two options exactly; any other text
                    // leaves k_center_inputSet at 0.
                    if (sfrmSetup.flex1[11, 1].ToString().Trim() == "滑鼠右鍵並切換到口數位置")
                    {
                        k_center_inputSet = 1;
                    }
                    else if (sfrmSetup.flex1[11, 1].ToString().Trim() == "滑鼠右鍵不切換到口數位置")
                    {
                        k_center_inputSet = 2;
                    }
                }
                if (sfrmSetup.flex1[12, 2] != null && sfrmSetup.flex1[12, 2].ToString().IndexOf("True") >= 0)
                {
                    k_DownCount = true;
                }
                //FITX_FIMTX
                if (sfrmSetup.flex1[13, 2] != null && sfrmSetup.flex1[13, 2].ToString().IndexOf("True") >= 0)
                {
                    k_FITX_FIMTX = hotket_chk(sfrmSetup.flex1[13, 1].ToString());
                }
                if (sfrmSetup.flex1[14, 2] != null && sfrmSetup.flex1[14, 2].ToString().IndexOf("True") >= 0)
                {
                    MarketOiKey = hotket_chk(sfrmSetup.flex1[14, 1].ToString());
                }

                // Logs each key beside its raw enable cell; rows 11, 12 and 14 are not part of
                // this line.
                EventLogs.WriteLine("[Flash5]KeyChk : " + k_ordbuy.ToString() + "-" + sfrmSetup.flex1[1, 2] +
                    "," + k_ordsell.ToString() + "-" + sfrmSetup.flex1[2, 2] +
                    "," + k_betterAdd.ToString() + "-" + sfrmSetup.flex1[3, 2] +
                    "," + k_betterSubtract.ToString() + "-" + sfrmSetup.flex1[4, 2] +
                    "," + k_alldel.ToString() + "-" + sfrmSetup.flex1[5, 2] +
                    "," + k_buydel.ToString() + "-" + sfrmSetup.flex1[6, 2] +
                    "," + k_selldel.ToString() + "-" + sfrmSetup.flex1[7, 2] +
                    "," + k_marketbuy.ToString() + "-" + sfrmSetup.flex1[8, 2] +
                    "," + k_marketsell.ToString() + "-" + sfrmSetup.flex1[9, 2] +
                    "," + k_center.ToString() + "-" + sfrmSetup.flex1[10, 2] +
                    "," + k_FITX_FIMTX.ToString() + "-" + sfrmSetup.flex1[13, 2]
                    );
            }
            catch (Exception ex)
            {
                // Because every field was reset before the reads, after a failure the keys
                // assigned before it keep their values and the rest stay None; this log shows that
                // mixed state.
                EventLogs.WriteLine("[Flash5]KeyChk Exception : " + ex.Message);
                EventLogs.WriteLine("[Flash5]KeyChk : " + k_ordbuy.ToString() + "-" + sfrmSetup.flex1[1, 2] +
                    "," + k_ordsell.ToString() + "-" + sfrmSetup.flex1[2, 2] +
                    "," + k_betterAdd.ToString() + "-" + sfrmSetup.flex1[3, 2] +
                    "," + k_betterSubtract.ToString() + "-" + sfrmSetup.flex1[4, 2] +
                    "," + k_alldel.ToString() + "-" + sfrmSetup.flex1[5, 2] +
                    "," + k_buydel.ToString() + "-" + sfrmSetup.flex1[6, 2] +
                    "," + k_selldel.ToString() + "-" + sfrmSetup.flex1[7, 2] +
                    "," + k_marketbuy.ToString() + "-" + sfrmSetup.flex1[8, 2] +
                    "," + k_marketsell.ToString() + "-" + sfrmSetup.flex1[9, 2] +
                    "," + k_center.ToString() + "-" + sfrmSetup.flex1[10, 2] +
                    "," + k_FITX_FIMTX.ToString() + "-" + sfrmSetup.flex1[13, 2]
                    );
            }
        }
        #endregion

        #region 快速設定檔區
        /// <summary>
        /// Opens the setup dialog modally and, on OK, pushes its settings into this control.
        /// </summary>
        private void button14_Click(object sender, EventArgs e)
        {
            // EventArgs.ToString returns the type name, so a call with plain EventArgs returns
            // here and only derived argument types reach the dialog.
            if (e.ToString() == "System.EventArgs")
            {
                return;
            }

            cdialogResult = sfrmSetup.ShowDialog();
            if (cdialogResult == DialogResult.OK)
            {
                #region 參數設定
                // FlagChk runs before KeyChk and BetterPricCal, and all of them read the values
                // the dialog holds after it closes.
                FGColorSet();
                // "{0:0." is five characters, so padding to sDeator + 5 adds sDeator zeros; with
                // sDeator 2 the pattern is "{0:0.00}" and 1234.5 formats as "1234.50".
                string code_format = "{0:0.".PadRight((int)sDeator + 5, '0') + "}";
                GridCenter(code_format);
                FlagChk();
                KeyChk();
                this.BetterPricCal();
                this.comboBox9.BackColor = sfrmSetup.colorPickerCombo18.SelectedColor;
                this.comboBox9.ForeColor = sfrmSetup.colorPickerCombo17.SelectedColor;

                // ParamSave_flag is cleared after saving, so the next OK writes the file again
                // only if the flag is set again.
                if (sfrmSetup.ParamSave_flag == true)
                {
                    SaveParam();
                    sfrmSetup.ParamSave_flag = false;
                }
                #endregion
                AutoSizeColumns(_flex);
            }
            // Focus goes back to the grid whether the dialog was accepted or cancelled.
            _flex.Focus();
        }
        /// <summary>
        /// Writes the parameter table from UserParamDT_Save to Flash.xml in the application base
        /// directory, replacing any earlier file.
        /// </summary>
        private void SaveParam()
        {
            DataSet dataSet_Temp = new DataSet();
            DataTable dataTable = new DataTable();
            dataTable = UserParamDT_Save();

            // A copy is added because a DataTable that already belongs to a DataSet cannot be
            // added to another one.
            dataSet_Temp.Tables.Add(dataTable.Copy());

            string filePath = AppDomain.CurrentDomain.BaseDirectory + "Flash.xml";
            // WriteSchema puts the column schema in the file together with the rows, so the types
            // can be rebuilt when the file is read.
            dataSet_Temp.WriteXml(filePath, XmlWriteMode.WriteSchema);
        }
        /// <summary>
        /// Sets BBeter and SBeter, the prices BeterTick ticks below and above dealprice, and marks
        /// them in grid column 10. htPrcing maps a formatted price to an index and htPrcing_better
        /// maps an index string back to a price. With dealprice 100.0 at index 50 and BeterTick 3,
        /// the keys are "47" and "53"; a key missing from htPrcing_better falls back to "50", the
        /// deal price itself.
        /// </summary>
        private void BetterPricCal()
        {
            try
            {
                string code_format = "{0:0.".PadRight((int)sDeator + 5, '0') + "}";

                if (!sfrmSetup.checkBox20.Checked)
                {
                    // The tick count from textBox10 is used only when it is non-blank and numeric;
                    // otherwise BeterTick keeps its previous value.
                    if (sfrmSetup.textBox10.Text.ToString().Trim() != "" && isNumeric(sfrmSetup.textBox10.Text.ToString()) == true)
                    {
                        this.BeterTick = Convert.ToInt16(sfrmSetup.textBox10.Text.ToString().Trim());
                    }
                    else
                    {
                        this.BeterTick = this.BeterTick;
                    }
                    // dealprice is formatted with the same pattern as the htPrcing keys so that
                    // the lookup can match.
                    string temp = string.Format(code_format, Convert.ToDouble(dealprice));

                    int count = Convert.ToInt16(this.htPrcing[temp.ToString()]);
                    string sBBeter = Convert.ToString(count - this.BeterTick);
                    string sSBeter = Convert.ToString(count + this.BeterTick);
                    if (this.htPrcing_better[sBBeter] == null)
                    {
                        sBBeter = count.ToString();
                    }
                    if (this.htPrcing_better[sSBeter] == null)
                    {
                        sSBeter = count.ToString();
                    }
                    if (this.htPrcing_better[sBBeter] != null)
                    {
                        this.BBeter = this.htPrcing_better[sBBeter].ToString();
                    }
                    if (this.htPrcing_better[sSBeter] != null)
                    {
                        this.SBeter = this.htPrcing_better[sSBeter].ToString();
                    }
                    // label5 shows the raw text of textBox10, not the parsed BeterTick.
                    this.label5.Text = sfrmSetup.textBox10.Text;
                    EventLogs.WriteLine("[Flash5] BetterPricCal :" + label5.Text.ToString());
                    //-----------------------------刷新至表格中-----------------------------------------------
                    int iBBeter = Convert.ToInt16(this.htPrcing[this.BBeter]) + 2;
                    if (iBBeter >= 2)
                    {
                        // With bGetBaseDenominator the price is shown in fractional form through
                        // Display.FixPointToString, using Board.FixPoint and Board.Denominator;
                        // otherwise the plain price string is used.
                        if (bGetBaseDenominator)
                        {
                            _flex[iBBeter, 10] = Display.FixPointToString((float)Convert.ToDouble(BBeter), (int)Board.FixPoint, (int)Board.Denominator);
                        }
                        else
                        {
                            _flex[iBBeter, 10] = BBeter.ToString().Trim();
                        }

                    }
                    // Row numbers add 2 to the price index, and the >= 2 check skips any negative
                    // index; the same steps then place SBeter.
                    iBBeter = Convert.ToInt16(this.htPrcing[this.SBeter]) + 2;
                    if (iBBeter >= 2)
                    {
                        if (bGetBaseDenominator)
                        {
                            _flex[iBBeter, 10] = Display.FixPointToString((float)Convert.ToDouble(SBeter), (int)Board.FixPoint, (int)Board.Denominator);
                        }
                        else
                        {
                            _flex[iBBeter, 10] = SBeter.ToString().Trim();
                        }
                    }
                    _flex.Refresh();
                }
                else
                {
                    // When checkBox20 is checked, both prices are just the formatted deal price
                    // and the grid is not changed.
                    string temp = string.Format(code_format, Convert.ToDouble(dealprice));
                    this.BBeter = temp.ToString();
                    this.SBeter = temp.ToString();
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("[Flash5]BetterPricCal Exception : " + ex.Message);
            }
        }
        /// <summary>
        /// Maps the dialog checkboxes to control visibility, flags and caption prefixes, and adds
        /// up the height of panel6 in grid_num. For example, checkBox15 and checkBox26 checked
        /// start the height at 65, checkBox13 unchecked makes it 98, checkBox9 unchecked makes it
        /// 128, and checkBox_Smart unchecked then adds panel_Smart.Height.
        /// </summary>
        private void FlagChk()
        {
            try
            {
                int grid_num = 95;
                if (sfrmSetup.checkBox15.Checked)
                {
                    grid_num = 65;
                    this.panel8.Height = 30;
                    textBox4.Text = "";
                    this.checkBox2.Checked = false;

                    this.textBox4.Visible = false;
                    this.checkBox2.Visible = false;
                    this.button11.Visible = false;
                    this.label4.Visible = false;
                }
                else
                {
                    grid_num = 95;
                    this.panel8.Height = 60;
                    this.textBox4.Visible = true;
                    this.checkBox2.Visible = true;
                    this.button11.Visible = true;
                    this.label4.Visible = true;
                }
                // Unless checkBox26 is checked, the base goes back to 95 and the panel to 60 even
                // when checkBox15 shrank them above; the controls hidden above stay hidden.
                if (sfrmSetup.checkBox26.Checked)//12專屬鍵
                {
                    if (sfrmSetup.checkBox15.Checked)//大介面24高
                    {
                        grid_num = 65;
                        this.panel8.Height = 30;
                    }
                }
                else
                {
                    grid_num = 95;
                    this.panel8.Height = 60;
                }

                if (sfrmSetup.checkBox13.Checked)
                {
                    this.button31.Visible = false;
                    this.textBox3.Visible = false;
                    this.button33.Visible = false;
                    this.panel18.Visible = false;
                }
                else
                {
                    this.button31.Visible = true;
                    this.textBox3.Visible = true;
                    this.button33.Visible = true;
                    this.panel18.Visible = true;
                    grid_num = grid_num + 33;
                }
                if (sfrmSetup.checkBox14.Checked)
                {
                    this.panel19.Visible = false;
                }
                else
                {
                    this.panel19.Visible = true;
                    grid_num = grid_num + 20;
                }

                if (sfrmSetup.checkBox18.Checked)
                {
                    this.InputFlag = true;
                    this.textBox1.Visible = true;
                    this.numericUpDown1.Visible = false;
                }
                else
                {
                    this.InputFlag = false;
                    this.textBox1.Visible = false;
                    this.numericUpDown1.Visible = true;
                }
                //下單後觸發重算口數
                if (sfrmSetup.checkBox17.Checked)
                {
                    DiffPrive = false;
                }
                else
                {
                    DiffPrive = true;
                }
                //刪前委託
                if (sfrmSetup.checkBox21.Checked)
                {
                    // Before the prefix is added, any copy of it is removed from the parent
                    // caption, so repeated calls do not stack it.
                    this.CanlBef_flag = false;
                    if (this.Parent != null)
                    {
                        this.Parent.Text = this.Parent.Text.Replace("刪前單-", "");
                    }
                }
                else
                {
                    this.CanlBef_flag = true;
                    if (this.Parent != null)
                    {
                        this.Parent.Text = this.Parent.Text.Replace("刪前單-", "");
                    }
                    this.CanlBefOrder_String = "刪前單-";
                    if (this.Parent != null)
                    {
                        this.Parent.Text = this.CanlBefOrder_String + this.Parent.Text;
                    }
                }
                //至下單匣
                if (sfrmSetup.checkBox22.Checked)
                {
                    // The same remove-then-prepend step keeps a single copy of this prefix in the
                    // caption.
                    this.OrderHold_flag = true;
                    this.Parent.Text = this.Parent.Text.Replace("至下單匣-", "");
                    this.CanlBefOrder_String = "至下單匣-";
                    this.Parent.Text = this.CanlBefOrder_String + this.Parent.Text;

                }
                else
                {
                    this.OrderHold_flag = false;
                    this.Parent.Text = this.Parent.Text.Replace("至下單匣-", "");
                }
                //hotket禁用
                if (sfrmSetup.checkBox20.Checked)
                {
                    Hotkey_flag = false;
                    if (this.Parent != null)
                    {
                        // Both branches strip every space from the parent caption and show
                        // button36 only when the login's Financial right is not NoAssign.
                        this.Parent.Text = this.Parent.Text.Replace(" ", "");
                    }
                    if (ClientLogin.CurrentClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.Financial) != ClientLogin.SpecFuncRightLevel.NoAssign)
                    {
                        this.button36.Visible = true;
                    }
                    else
                    {
                        this.button36.Visible = false;
                    }
                    // bPrdname keeps the caption as it stands after the prefix and space changes.
                    this.bPrdname = this.Parent.Text;
                    EventLogs.WriteLine("[Flash5]Hotket Disable.");
                }
                else
                {
                    Hotkey_flag = true;
                    if (this.Parent != null)
                    {
                        this.Parent.Text = this.Parent.Text.Replace(" ", "");
                    }
                    Hotkey_String = "";
                    if (ClientLogin.CurrentClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.Financial) != ClientLogin.SpecFuncRightLevel.NoAssign)
                    {
                        this.button36.Visible = true;
                    }
                    else
                    {
                        this.button36.Visible = false;
                    }

                    if (this.Parent != null)
                    {
                        this.Parent.Text = Hotkey_String + this.Parent.Text;
                    }
                    this.bPrdname = this.Parent.Text;
                    EventLogs.WriteLine("[Flash5]Hotket Enable.");
                }

                //功能按鍵
                if (sfrmSetup.checkBox7.Checked)
                {
                    this.button20.Visible = false;
                    this.button25.Visible = false;
                    this.button24.Visible = false;

                    this.button34.Visible = false;
                    this.button35.Visible = false;
                }
                else
                {
                    this.button20.Visible = true;
                    this.button25.Visible = true;
                    this.button24.Visible = true;
                    this.button34.Visible = true;
                    this.button35.Visible = true;
                }
                //口數控制
                if (sfrmSetup.checkBox6.Checked)
                {
                    this.panel11.Visible = false;
                    this.panel12.Visible = false;
                }
                else
                {
                    this.panel11.Visible = true;
                    this.panel12.Visible = true;
                }
                //通用委託
                if (!sfrmSetup.checkBox5.Checked)
                {
                    // The Cols.Count guard skips this step while the grid has no columns yet.
                    if (this._flex.Cols.Count > 0)
                    {
                        this._flex.Cols[6].Visible = true;
                        this._flex.Cols[14].Visible = true;
                    }

                }
                else
                {
                    if (this._flex.Cols.Count > 0)
                    {
                        this._flex.Cols[6].Visible = false;
                        this._flex.Cols[14].Visible = false;
                    }
                }
                //一位小數
                if (!sfrmSetup.checkBox8.Checked)
                {
                    this.panel14.Visible = true;
                }
                else
                {
                    this.panel14.Visible = false;
                }
                // checkBox4 is either shown and unchecked, or hidden and forced checked.
                if (sfrmSetup.checkBox10.Checked)
                {
                    this.checkBox4.Visible = true;
                    this.checkBox4.Checked = false;
                }
                else
                {
                    this.checkBox4.Visible = false;
                    this.checkBox4.Checked = true;
                }
                if (!sfrmSetup.checkBox11.Checked)
                {

                    this.delTOTProd = true;
                }
                else
                {

                    this.delTOTProd = false;
                }

                if (!sfrmSetup.checkBox12.Checked)
                {
                    this.delTOTProd = false;
                }
                else
                {
                    this.delTOTProd = true;
                }

                if (!sfrmSetup.checkBox25.Checked)
                {
                    this.button37.Visible = true;
                }
                else
                {
                    this.button37.Visible = false;
                }
                //淨部位&總委託口數
                if (!sfrmSetup.checkBox9.Checked)
                {
                    this.panel17.Visible = true;
                    this.label3.Visible = true;
                    this.label1.Visible = true;
                    // The ID of the selected comboBox3 item is a comma-separated string; fewer
                    // than six fields throws here, and the catch below then skips every later
                    // step, including the height.
                    string s = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();
                    string[] qs = s.Split(',');
                    string cm = qs[0].ToString();//CM
                    string mkt = qs[1].ToString();//MKT
                    string cp = qs[2].ToString();//cp
                    string qry_prcode = qs[3].ToString();//prcode
                    string qry_cc = qs[4].ToString();//cc
                    string qry_kind = qs[5].ToString();//7場內  9場外
                    string i = sFunctions.getCP(cp);
                    string cmName = this.comboBox3.Text.ToString();
                    string ExchangeID = System.Text.Encoding.ASCII.GetString(Board.fKey.ExchangeID).Trim();
                    string CommodityID = fenrenoSwitch.getCommodityID(Board).Trim();
                    Cal_Net();
                    grid_num = grid_num + 30;
                }
                else
                {
                    this.panel17.Visible = false;
                    this.label3.Visible = false;
                    this.label1.Visible = false;
                }
                // bMoveFocusRec is the inverse of checkBox28.
                if (!sfrmSetup.checkBox28.Checked)
                {
                    bMoveFocusRec = true;
                }
                else
                {
                    bMoveFocusRec = false;
                }

                //smart控制
                if (!sfrmSetup.checkBox_Smart.Checked)
                {
                    panel_Smart.Visible = true;
                    // The panel's current height is added, so the total follows the designer size
                    // of panel_Smart.
                    grid_num += panel_Smart.Height;
                    if (this._flex.Cols.Count > 0)
                    {
                        // Grid columns 4, 5, 15 and 16 are shown or hidden together with the smart
                        // panel.
                        this._flex.Cols[5].Visible = true;
                        this._flex.Cols[15].Visible = true;
                        this._flex.Cols[4].Visible = true;
                        this._flex.Cols[16].Visible = true;
                    }
                }
                else
                {
                    panel_Smart.Visible = false;
                    if (this._flex.Cols.Count > 0)
                    {
                        this._flex.Cols[5].Visible = false;
                        this._flex.Cols[15].Visible = false;
                        this._flex.Cols[4].Visible = false;
                        this._flex.Cols[16].Visible = false;
                    }
                }

                //-------------高度-------------
                this.panel6.Height = grid_num;
                // After panel6 takes the total height, the parent width is recalculated from the
                // columns left visible above.
                SGridWidth();
            }
            catch (Exception ex)
            {
                // An exception ends the method, so the changes made before it stay in effect.
                EventLogs.WriteLine("[Flash5]FlagChk Exception : " + ex.Message);
            }
        }
        /// <summary>
        /// Sets the parent width to the sum of the visible column widths. Columns past index 20 are
        /// first set to width 0, so they add nothing even when visible; 21 visible columns of width
        /// 40 give a width of 840.
        /// </summary>
        private void SGridWidth()
        {
            if (this._flex.Cols.Count > 0)
            {
                int j = 0;
                for (int c = 0; c < this._flex.Cols.Count; c++)
                {
                    if (c > 20)
                    {
                        this._flex.Cols[c].Width = 0;
                    }
                    if (this._flex.Cols[c].Visible)
                    {
                        j = j + this._flex.Cols[c].Width;
                    }
                }
                //----------寬度
                if (this.Parent != null)
                {
                    this.Parent.Width = j;
                }
            }
        }
        #endregion

        #region 功能表

        /// <summary>
        /// The preset quantity buttons copy their own caption into the active quantity input:
        /// textBox1 when InputFlag is set, otherwise numericUpDown1. They then hide panel3 and
        /// return focus to the grid. Convert.ToDecimal throws on non-numeric text, and
        /// NumericUpDown throws when the value lies outside its Minimum and Maximum.
        /// </summary>
        private void button25_Click(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                this.textBox1.Text = this.button25.Text;
            }
            else
            {
                this.numericUpDown1.Value = Convert.ToDecimal(this.button25.Text);
            }
            this.panel3.Visible = false;
            this._flex.Focus();
        }

        /// <summary>
        /// Works like button25_Click, but takes its quantity from the caption of button24.
        /// </summary>
        private void button24_Click_1(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                this.textBox1.Text = this.button24.Text;
            }
            else
            {
                this.numericUpDown1.Value = Convert.ToDecimal(this.button24.Text);
            }
            this.panel3.Visible = false;
            this._flex.Focus();
        }

        /// <summary>
        /// Works like button25_Click, but takes its quantity from the caption of button20.
        /// </summary>
        private void button20_Click_1(object sender, EventArgs e)
        {
            if (InputFlag == true)
            {
                this.textBox1.Text = this.button20.Text;
            }
            else
            {
                this.numericUpDown1.Value = Convert.ToDecimal(this.button20.Text);
            }
            this.panel3.Visible = false;
            this._flex.Focus();
        }


        #endregion

        #region 口數控制

        /// <summary>
        /// Reads sfrmSetup.checkBox6 rather than the sender and applies the same panel11 and
        /// panel12 visibility as FlagChk.
        /// </summary>
        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
            if (sfrmSetup.checkBox6.Checked)
            {
                this.panel11.Visible = false;
                this.panel12.Visible = false;
            }
            else
            {
                this.panel11.Visible = true;
                this.panel12.Visible = true;
            }
        }
        #endregion

        #region 1下單常用
        /// <summary>
        /// 查找button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button26_Click(object sender, EventArgs e)
        {
            // When StopAllInput_flag is set, the search is ignored.
            if (StopAllInput_flag) return;
            string code_format = "{0:0.".PadRight((int)sDeator + 5, '0') + "}";
            // Non-numeric input is rejected and cleared before any conversion.
            if (!this.isNumeric(this.textBox2.Text.ToString()))
            {
                MessageBox.Show(this, this.textBox2.Text + "  非數字型態,請重新輸入!!!", "警告");
                this.textBox2.Text = "";
                return;
            }
            double temp = Convert.ToDouble(this.textBox2.Text.ToString());
            try
            {
                // FindRow searches column 10 from the first non-fixed row and returns -1 when no
                // row matches, so the doubled value is negative and the not-found message appears.
                // Doubling here and halving below puts page at the found row minus half the number
                // of visible rows.
                int aa = _flex.FindRow(string.Format(code_format, Convert.ToDouble(temp)), _flex.Rows.Fixed, 10, false, false, false) * 2;
                if (aa < 0)
                {
                    MessageBox.Show(this, " 無找到此價位 " + this.textBox2.Text, "警告");
                    return;
                }
                // The visible row count is the grid height less four rows, divided by the row
                // size; a height of 500 and a row size of 20 give 21. A match on row 60 then gives
                // 120 - 21 = 99, and 99 / 2 = 49.
                int page = aa - (_flex.Height - 4 * _flex.Rows.DefaultSize) / _flex.Rows.DefaultSize;
                // A price close to the top gives a negative page, and the grid is left where it
                // is.
                if (page < 0)
                {
                    return;
                }
                page = page / 2;
                int topRow = _flex.Rows.Fixed + _flex.Rows.Frozen;
                // The offset from the first scrollable row to row 49 is set as a negative scroll
                // position, which puts row 49 at the top and the found row about half a screen
                // lower.
                int temp2 = _flex.Rows[page].Top - _flex.Rows[topRow].Top;
                _flex.ScrollPosition = new Point(0, -temp2);
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("[Flash5]button26_Click Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Runs SellCancel unless StopAllInput_flag blocks input.
        /// </summary>
        private void button27_Click(object sender, EventArgs e)
        {
            if (StopAllInput_flag) return;
            SellCancel();
        }

        /// <summary>
        /// Runs BuyCancel unless StopAllInput_flag blocks input.
        /// </summary>
        private void button28_Click(object sender, EventArgs e)
        {
            if (StopAllInput_flag) return;
            BuyCancel();
        }
        #endregion

    }
}
