/*
 * Restores a saved set of user settings from a key/value DataTable onto this control and onto the
 * settings form held in sfrmSetup. UserParamDT_Set looks up each setting by key with Rows.Find and
 * reads its value from column 1 as a string; when the key is missing, the current UI state is left
 * as it is. Values go into the Checked, Visible, Text and colour properties of controls, into
 * fields of this class such as gl_comboBox2 or Hotkey_flag, and into cells of the sfrmSetup.flex1
 * grid. All steps run in a fixed order inside one try block, so the first conversion that throws
 * is logged and every later step is abandoned.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Jalnotec.Stocks;
using Jalnotec.Common;
using C1.Win.C1FlexGrid;

namespace DALREBEX.FUNCTION
{
    public partial class Flash5 : UserControl
    {
        /// <summary>
        /// Expects a table whose primary key is the setting name (a control name or a key such as
        /// "FName" or "k_ordbuy") and whose second column holds the value as text. Rows.Find with a
        /// single key needs a primary key on the table; without one the first Find throws, the
        /// catch logs it, and nothing is applied. A null table returns before any setting is
        /// touched, but only after the entry flag below has been raised.
        /// </summary>
        public void UserParamDT_Set(DataTable SetParamDT)
        {
            // Only the normal path writes the matching Leave line. A null table or an exception
            // ends the call without it, so the log shows whether a restore ran to the end.
            EventLogs.WriteLine("[Flash5] UserParamDT_Set Enter.");
            // Raised before any control is changed, so every event handler fired synchronously by
            // the Checked, Text or SelectedIndex assignments below already sees it as true.
            // Nothing in this method sets it back to false, on any exit path.
            UserParamDT_Set_Enter_flag = true;
            try
            {

                // Null is the only input rejected up front. An empty table makes every Find below
                // return null, so all controls and fields keep their current values and the method
                // still reaches FGColorSet only if the font step succeeds.
                if (SetParamDT == null)
                {
                    return;
                }// : if
                // 限價&市價
                PrcfoundRow = SetParamDT.Rows.Find("checkBox1");
                if (PrcfoundRow != null)
                {
                    // Boolean settings are stored as the text of a bool, so only the exact strings
                    // "True" and "False", as bool.ToString writes them, change anything. Any other
                    // value, including an empty one or "true" in lower case, leaves the box as it
                    // is. checkBox1 belongs to this control itself, not to sfrmSetup. The same
                    // two-branch pattern repeats for every checkbox below.
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        checkBox1.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        checkBox1.Checked = false;
                    }
                }// : if

                // 委託分類
                PrcfoundRow = SetParamDT.Rows.Find("comboBox2");
                if (PrcfoundRow != null)
                {
                    // The stored value is an index number kept only in the field gl_comboBox2; no
                    // combo box is changed here. Convert.ToInt16 accepts -32768 to 32767 and
                    // throws FormatException for text that is not an integer, including an empty
                    // string. So an empty or non-numeric comboBox2 value stops the whole restore
                    // at this point.
                    gl_comboBox2 = Convert.ToInt16(PrcfoundRow[1].ToString());
                }// : if

                // 當沖現股
                PrcfoundRow = SetParamDT.Rows.Find("comboBox4");
                if (PrcfoundRow != null)
                {
                    // Same conversion and the same failure modes as gl_comboBox2; a bad value here
                    // also skips every setting further down.
                    gl_comboBox4 = Convert.ToInt16(PrcfoundRow[1].ToString());
                }// : if

                // new 新倉/減倉/平倉
                PrcfoundRow = SetParamDT.Rows.Find("comboBox5");
                if (PrcfoundRow != null)
                {
                    // Stored only in gl_comboBox5; an empty value throws like the two above
                    // instead of being skipped.
                    gl_comboBox5 = Convert.ToInt16(PrcfoundRow[1].ToString());
                }// : if

                // new ROD/FOK/IOC
                PrcfoundRow = SetParamDT.Rows.Find("comboBox6");
                if (PrcfoundRow != null)
                {
                    // Stored only in gl_comboBox6. These four combo keys are the only early steps
                    // that can throw on a present-but-empty value.
                    gl_comboBox6 = Convert.ToInt16(PrcfoundRow[1].ToString());
                }// : if

                // 確認委託單
                PrcfoundRow = SetParamDT.Rows.Find("checkBox2");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        // chk2 is true only while this assignment runs, and checkBox2_flag_nochk
                        // is raised just before it. Any CheckedChanged handler that runs because
                        // of the change therefore sees both flags set. chk2 is lowered again right
                        // after, so code running later sees it false.
                        chk2 = true;
                        sfrmSetup.checkBox2_flag_nochk = true;
                        sfrmSetup.checkBox2.Checked = true;
                        chk2 = false;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        // Same bracketing as the True branch. Keep the order: raise both flags,
                        // assign, then lower chk2, so the flags are already up when the change is
                        // raised.
                        chk2 = true;
                        sfrmSetup.checkBox2_flag_nochk = true;
                        sfrmSetup.checkBox2.Checked = false;
                        chk2 = false;
                    }
                }// : if

                // 單邊出現委託索引
                PrcfoundRow = SetParamDT.Rows.Find("checkBox5");
                // For checkBox5 to checkBox8, and later for checkBox22 to checkBox28,
                // checkBox_Smart, checkBox26, checkBox11 and checkBox12, the value is only copied
                // onto the matching box of sfrmSetup. No field or control of this class changes
                // for these keys.
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox5.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox5.Checked = false;
                    }
                }// : if

                // 價格由遠至近
                PrcfoundRow = SetParamDT.Rows.Find("checkBox6");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox6.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox6.Checked = false;
                    }
                }// : if

                // 不自動跳悟
                PrcfoundRow = SetParamDT.Rows.Find("checkBox7");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox7.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox7.Checked = false;
                    }
                }// : if

                // 跳到最近行情
                PrcfoundRow = SetParamDT.Rows.Find("checkBox8");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox8.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox8.Checked = false;
                    }
                }// : if

                // 禁止新倉
                PrcfoundRow = SetParamDT.Rows.Find("checkBox13");
                if (PrcfoundRow != null)
                {
                    // When the value is True, button31, textBox3, button33 and panel18 are hidden
                    // together, and False shows all four again. The setup checkbox mirrors the
                    // value. A value other than "True" or "False" changes neither the visibility
                    // nor the box.
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        button31.Visible = false;
                        textBox3.Visible = false;
                        button33.Visible = false;
                        panel18.Visible = false;
                        sfrmSetup.checkBox13.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        button31.Visible = true;
                        textBox3.Visible = true;
                        button33.Visible = true;
                        panel18.Visible = true;
                        sfrmSetup.checkBox13.Checked = false;
                    }
                }// : if

                // 區域記憶
                PrcfoundRow = SetParamDT.Rows.Find("checkBox14");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        // panel19 visibility is the inverse of the stored value: True hides it and
                        // False shows it.
                        panel19.Visible = false;
                        sfrmSetup.checkBox14.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        panel19.Visible = true;
                        sfrmSetup.checkBox14.Checked = false;
                    }
                }// : if

                // 文字輸入
                PrcfoundRow = SetParamDT.Rows.Find("checkBox18");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        // Chooses one of two input controls. True sets InputFlag, shows textBox1
                        // and hides numericUpDown1; False does the reverse. In both branches
                        // checkBox18 and checkBox19 are set to opposite values, so exactly one of
                        // them ends up checked on the setup form.
                        InputFlag = true;
                        textBox1.Visible = true;
                        numericUpDown1.Visible = false;
                        sfrmSetup.checkBox18.Checked = true;
                        sfrmSetup.checkBox19.Checked = false;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        InputFlag = false;
                        textBox1.Visible = false;
                        numericUpDown1.Visible = true;
                        sfrmSetup.checkBox18.Checked = false;
                        sfrmSetup.checkBox19.Checked = true;
                    }
                }// : if

                // 變價刪單
                PrcfoundRow = SetParamDT.Rows.Find("checkBox17");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        // DiffPrive holds the inverse of the stored value: "True" sets it false
                        // and "False" sets it true. Code reading DiffPrive has to keep this
                        // inversion in mind.
                        DiffPrive = false;
                        sfrmSetup.checkBox17.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        DiffPrive = true;
                        sfrmSetup.checkBox17.Checked = false;
                    }
                }// : if

                // 點讀取委託管理
                PrcfoundRow = SetParamDT.Rows.Find("checkBox21");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        // CanlBef_flag is inverted the same way: a stored "True" leaves it false,
                        // and "False" makes it true.
                        CanlBef_flag = false;
                        sfrmSetup.checkBox21.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        CanlBef_flag = true;
                        sfrmSetup.checkBox21.Checked = false;
                    }
                }// : if

                // 開啟預設帳號同券商
                PrcfoundRow = SetParamDT.Rows.Find("checkBox22");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox22.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox22.Checked = false;
                    }
                }// : if

                // 開啟預設選取商品
                PrcfoundRow = SetParamDT.Rows.Find("checkBox23");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox23.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox23.Checked = false;
                    }
                }// : if

                // 開啟預設下單商品
                PrcfoundRow = SetParamDT.Rows.Find("checkBox24");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox24.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox24.Checked = false;
                    }
                }// : if

                // 期貨模式外盤在上
                PrcfoundRow = SetParamDT.Rows.Find("checkBox25");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox25.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox25.Checked = false;
                    }
                }// : if

                // 期權模組追蹤
                PrcfoundRow = SetParamDT.Rows.Find("checkBox28");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox28.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox28.Checked = false;
                    }
                }// : if

                // 智慧下單 (Enable)
                PrcfoundRow = SetParamDT.Rows.Find("checkBox_Smart");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox_Smart.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox_Smart.Checked = false;
                    }
                }// : if

                // 市價委託增加MIT
                PrcfoundRow = SetParamDT.Rows.Find("checkBox_UseMIT");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        // checkBox_UseMIT, and checkBox_UseOCO below, live on this control rather
                        // than on sfrmSetup, like checkBox1. Their own change handlers, if any,
                        // run during this restore.
                        checkBox_UseMIT.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        checkBox_UseMIT.Checked = false;
                    }
                }// : if

                // 啟用OCO功能
                PrcfoundRow = SetParamDT.Rows.Find("checkBox_UseOCO");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        checkBox_UseOCO.Checked = true;
                        
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        checkBox_UseOCO.Checked = false;

                    }
                }// : if

                // 啟動全部選單
                PrcfoundRow = SetParamDT.Rows.Find("checkBox26");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox26.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox26.Checked = false;
                    }
                }// : if

                // 啟動快速鍵功能
                PrcfoundRow = SetParamDT.Rows.Find("checkBox20");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        // Hotkey_flag is inverted relative to the setting: a stored "True" clears
                        // it and "False" raises it, while sfrmSetup.checkBox20 takes the stored
                        // value directly.
                        Hotkey_flag = false;
                        sfrmSetup.checkBox20.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        Hotkey_flag = true;
                        sfrmSetup.checkBox20.Checked = false;
                    }
                }// : if

                // 啟用新连动商品写法
                PrcfoundRow = SetParamDT.Rows.Find("checkBox9");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        // checkBox9 also drives label1 and label3 on this control; they are
                        // visible exactly when the stored value is "True".
                        sfrmSetup.checkBox9.Checked = true;
                        label3.Visible = true;
                        label1.Visible = true;

                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox9.Checked = false;
                        label3.Visible = false;
                        label1.Visible = false;
                    }
                }// : if

                // 啟動選擇權特化模式 [禁用快速鍵]
                PrcfoundRow = SetParamDT.Rows.Find("checkBox10");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        // checkBox4 on this control is shown only when the stored value is "True"
                        // and hidden on "False".
                        sfrmSetup.checkBox10.Checked = true;
                        checkBox4.Visible = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox10.Checked = false;
                        checkBox4.Visible = false;
                    }
                    // The log call sits inside the found-row branch. It is written whenever the
                    // key exists, even when the value was neither "True" nor "False" and the
                    // checkbox kept its old state.
                    EventLogs.WriteLine("[Flash5] UserParamDT_Set sfrmSetup.checkBox10.Checked:" + sfrmSetup.checkBox10.Checked);
                }// : if

                // 送單前先報價Enable
                PrcfoundRow = SetParamDT.Rows.Find("checkBox11");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox11.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox11.Checked = false;
                    }
                }// : if
                //標的合約改版
                PrcfoundRow = SetParamDT.Rows.Find("checkBox12");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.checkBox12.Checked = true;
                    }
                    else if (PrcfoundRow[1].ToString() == "False")
                    {
                        sfrmSetup.checkBox12.Checked = false;
                    }
                }// : if

                // 新倉會失效局號碼_文字欄 
                PrcfoundRow = SetParamDT.Rows.Find("textBox1");
                // Text values are applied only when non-empty, so an empty stored string keeps the
                // current text instead of blanking it. textBox1 is restored no matter which of
                // textBox1 and numericUpDown1 the checkBox18 step made visible.
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    textBox1.Text = PrcfoundRow[1].ToString();
                }// : if

                // 新倉會失效局號碼_增減鍵
                PrcfoundRow = SetParamDT.Rows.Find("numericUpDown1");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    // Convert.ToDecimal parses with the current culture, so "5" gives 5. Setting
                    // Value outside the control's Minimum to Maximum range throws
                    // ArgumentOutOfRangeException, which the catch logs, and everything after this
                    // step is skipped.
                    numericUpDown1.Value = Convert.ToDecimal(PrcfoundRow[1].ToString());
                }// : if

                // 減倉按鍵 startX
                PrcfoundRow = SetParamDT.Rows.Find("button20");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    // The five button captions are copied verbatim from the stored strings. There
                    // is no conversion, so none of these steps can throw.
                    button20.Text = PrcfoundRow[1].ToString();
                }// : if

                // 減倉按鍵 startY
                PrcfoundRow = SetParamDT.Rows.Find("button24");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    button24.Text = PrcfoundRow[1].ToString();
                }// : if

                // 減倉按鍵 endX
                PrcfoundRow = SetParamDT.Rows.Find("button25");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    button25.Text = PrcfoundRow[1].ToString();
                }// : if

                // 減倉按鍵 endY && 平倉減倉                
                PrcfoundRow = SetParamDT.Rows.Find("button34");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    button34.Text = PrcfoundRow[1].ToString();
                }// : if

                // 平倉減倉
                PrcfoundRow = SetParamDT.Rows.Find("button35");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    button35.Text = PrcfoundRow[1].ToString();
                }// : if

                // 字型Name
                string mFName, mFSize, mFStyle;
                // The three font parts start empty and are combined into a Font only near the end,
                // after the colour, product and grid settings. If FStyle or FSize is missing or
                // empty, the conversions there throw and FGColorSet is skipped.
                mFName = "";
                mFSize = "";
                mFStyle = "";

                PrcfoundRow = SetParamDT.Rows.Find("FName");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    // The family name is used as stored, with no check against the installed
                    // fonts.
                    mFName = PrcfoundRow[1].ToString();
                }// : if

                // 字型Size
                PrcfoundRow = SetParamDT.Rows.Find("FSize");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mFSize = PrcfoundRow[1].ToString();
                }// : if

                // 字型Style
                PrcfoundRow = SetParamDT.Rows.Find("FStyle");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mFStyle = PrcfoundRow[1].ToString();
                }// : if

                // 書籤Back
                string[] mColorBack;
                Color mBookAppColorBack;
                PrcfoundRow = SetParamDT.Rows.Find("BOColorBack");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    // Colours are stored as comma-separated integers in Color.FromArgb order:
                    // alpha, red, green, blue. For example, "255,200,0,0" splits into four parts
                    // and gives an opaque colour with red 200 and no green or blue. Fewer than
                    // four parts make the indexing throw IndexOutOfRangeException. A part outside
                    // 0 to 255 makes FromArgb throw ArgumentException. Parts beyond the fourth are
                    // ignored.
                    mColorBack = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mBookAppColorBack = Color.FromArgb(Convert.ToInt16(mColorBack[0].ToString()), Convert.ToInt16(mColorBack[1].ToString()), Convert.ToInt16(mColorBack[2].ToString()), Convert.ToInt16(mColorBack[3].ToString()));
                    // The picker's item list is replaced by this single colour and index 0 is
                    // selected. The preview text box then takes the picker's selected colour
                    // rather than the parsed value. Every colour pair below follows the same three
                    // steps.
                    sfrmSetup.colorPickerCombo1.Items.Clear();
                    sfrmSetup.colorPickerCombo1.Items.Add(mBookAppColorBack);
                    sfrmSetup.colorPickerCombo1.SelectedIndex = 0;
                    sfrmSetup.textBox1.BackColor = sfrmSetup.colorPickerCombo1.SelectedColor;
                }// : if

                // 書籤Fore
                string[] mColorFore;
                Color mBookAppColorFore;
                PrcfoundRow = SetParamDT.Rows.Find("BOColorFore");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mColorFore = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mBookAppColorFore = Color.FromArgb(Convert.ToInt16(mColorFore[0].ToString()), Convert.ToInt16(mColorFore[1].ToString()), Convert.ToInt16(mColorFore[2].ToString()), Convert.ToInt16(mColorFore[3].ToString()));
                    sfrmSetup.colorPickerCombo2.Items.Clear();
                    sfrmSetup.colorPickerCombo2.Items.Add(mBookAppColorFore);
                    sfrmSetup.colorPickerCombo2.SelectedIndex = 0;
                    // sfrmSetup.textBox1 carries both the back colour from BOColorBack and the
                    // fore colour from BOColorFore, so the two keys together form one preview.
                    sfrmSetup.textBox1.ForeColor = sfrmSetup.colorPickerCombo2.SelectedColor;
                }// : if

                // OrdB_定
                string[] mOBColorBack;
                Color mOrdBColorBack;
                PrcfoundRow = SetParamDT.Rows.Find("OBColorBack");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mOBColorBack = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    // The OB pair uses colorPickerCombo3 and colorPickerCombo4, with
                    // sfrmSetup.textBox2 as its preview.
                    mOrdBColorBack = Color.FromArgb(Convert.ToInt16(mOBColorBack[0].ToString()), Convert.ToInt16(mOBColorBack[1].ToString()), Convert.ToInt16(mOBColorBack[2].ToString()), Convert.ToInt16(mOBColorBack[3].ToString()));
                    sfrmSetup.colorPickerCombo3.Items.Clear();
                    sfrmSetup.colorPickerCombo3.Items.Add(mOrdBColorBack);
                    sfrmSetup.colorPickerCombo3.SelectedIndex = 0;
                    sfrmSetup.textBox2.BackColor = sfrmSetup.colorPickerCombo3.SelectedColor;
                }// : if

                // OrdB_字
                string[] mOBColorFore;
                Color mOrdBColorFore;
                PrcfoundRow = SetParamDT.Rows.Find("OBColorFore");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mOBColorFore = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mOrdBColorFore = Color.FromArgb(Convert.ToInt16(mOBColorFore[0].ToString()), Convert.ToInt16(mOBColorFore[1].ToString()), Convert.ToInt16(mOBColorFore[2].ToString()), Convert.ToInt16(mOBColorFore[3].ToString()));
                    sfrmSetup.colorPickerCombo4.Items.Clear();
                    sfrmSetup.colorPickerCombo4.Items.Add(mOrdBColorFore);
                    sfrmSetup.colorPickerCombo4.SelectedIndex = 0;
                    sfrmSetup.textBox2.ForeColor = sfrmSetup.colorPickerCombo4.SelectedColor;
                }// : if

                // OrdS_定
                string[] mOSColorBack;
                Color mOrdSColorBack;
                PrcfoundRow = SetParamDT.Rows.Find("OSColorBack");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mOSColorBack = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    // The OS pair uses pickers 7 and 8, not 5 and 6; those belong to the DEAL keys
                    // further down. Keep this key-to-picker mapping intact when adding colours.
                    mOrdSColorBack = Color.FromArgb(Convert.ToInt16(mOSColorBack[0].ToString()), Convert.ToInt16(mOSColorBack[1].ToString()), Convert.ToInt16(mOSColorBack[2].ToString()), Convert.ToInt16(mOSColorBack[3].ToString()));
                    sfrmSetup.colorPickerCombo7.Items.Clear();
                    sfrmSetup.colorPickerCombo7.Items.Add(mOrdSColorBack);
                    sfrmSetup.colorPickerCombo7.SelectedIndex = 0;
                    sfrmSetup.textBox4.BackColor = sfrmSetup.colorPickerCombo7.SelectedColor;
                }// : if

                // OrdS_字
                string[] mOSColorFore;
                Color mOrdSColorFore;
                PrcfoundRow = SetParamDT.Rows.Find("OSColorFore");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mOSColorFore = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mOrdSColorFore = Color.FromArgb(Convert.ToInt16(mOSColorFore[0].ToString()), Convert.ToInt16(mOSColorFore[1].ToString()), Convert.ToInt16(mOSColorFore[2].ToString()), Convert.ToInt16(mOSColorFore[3].ToString()));
                    sfrmSetup.colorPickerCombo8.Items.Clear();
                    sfrmSetup.colorPickerCombo8.Items.Add(mOrdSColorFore);
                    sfrmSetup.colorPickerCombo8.SelectedIndex = 0;
                    sfrmSetup.textBox4.ForeColor = sfrmSetup.colorPickerCombo8.SelectedColor;
                }// : if

                // SltB_定
                string[] mSBColorBack;
                Color mSltBColorBack;
                // The lookup key is "SOColorBack" although the local names say SltB. Matching is
                // by key string only, so the key must be exactly the one the settings were saved
                // under.
                PrcfoundRow = SetParamDT.Rows.Find("SOColorBack");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mSBColorBack = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mSltBColorBack = Color.FromArgb(Convert.ToInt16(mSBColorBack[0].ToString()), Convert.ToInt16(mSBColorBack[1].ToString()), Convert.ToInt16(mSBColorBack[2].ToString()), Convert.ToInt16(mSBColorBack[3].ToString()));
                    sfrmSetup.colorPickerCombo9.Items.Clear();
                    sfrmSetup.colorPickerCombo9.Items.Add(mSltBColorBack);
                    sfrmSetup.colorPickerCombo9.SelectedIndex = 0;
                    sfrmSetup.textBox5.BackColor = sfrmSetup.colorPickerCombo9.SelectedColor;
                }// : if

                // SltB_字
                string[] mSBColorFore;
                Color mSltBColorFore;
                PrcfoundRow = SetParamDT.Rows.Find("SOColorFore");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mSBColorFore = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mSltBColorFore = Color.FromArgb(Convert.ToInt16(mSBColorFore[0].ToString()), Convert.ToInt16(mSBColorFore[1].ToString()), Convert.ToInt16(mSBColorFore[2].ToString()), Convert.ToInt16(mSBColorFore[3].ToString()));
                    sfrmSetup.colorPickerCombo10.Items.Clear();
                    sfrmSetup.colorPickerCombo10.Items.Add(mSltBColorFore);
                    sfrmSetup.colorPickerCombo10.SelectedIndex = 0;
                    sfrmSetup.textBox5.ForeColor = sfrmSetup.colorPickerCombo10.SelectedColor;
                }// : if

                // 成交_定
                string[] mDEALColorBack;
                Color mDEALColorB;
                PrcfoundRow = SetParamDT.Rows.Find("DEALColorBack");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mDEALColorBack = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    // The DEAL pair uses pickers 5 and 6 and sfrmSetup.textBox3, which is a
                    // different control from this control's textBox3 hidden by checkBox13.
                    mDEALColorB = Color.FromArgb(Convert.ToInt16(mDEALColorBack[0].ToString()), Convert.ToInt16(mDEALColorBack[1].ToString()), Convert.ToInt16(mDEALColorBack[2].ToString()), Convert.ToInt16(mDEALColorBack[3].ToString()));
                    sfrmSetup.colorPickerCombo5.Items.Clear();
                    sfrmSetup.colorPickerCombo5.Items.Add(mDEALColorB);
                    sfrmSetup.colorPickerCombo5.SelectedIndex = 0;
                    sfrmSetup.textBox3.BackColor = sfrmSetup.colorPickerCombo5.SelectedColor;
                }// : if

                // 成交_字
                string[] mDEALColorFore;
                Color mDEALColorF;
                PrcfoundRow = SetParamDT.Rows.Find("DEALColorFore");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mDEALColorFore = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mDEALColorF = Color.FromArgb(Convert.ToInt16(mDEALColorFore[0].ToString()), Convert.ToInt16(mDEALColorFore[1].ToString()), Convert.ToInt16(mDEALColorFore[2].ToString()), Convert.ToInt16(mDEALColorFore[3].ToString()));
                    sfrmSetup.colorPickerCombo6.Items.Clear();
                    sfrmSetup.colorPickerCombo6.Items.Add(mDEALColorF);
                    sfrmSetup.colorPickerCombo6.SelectedIndex = 0;
                    sfrmSetup.textBox3.ForeColor = sfrmSetup.colorPickerCombo6.SelectedColor;
                }// : if

                // 前5大_定
                string[] mTITLEColorBack;
                Color mTITLEColorB;
                PrcfoundRow = SetParamDT.Rows.Find("TITLEColorBack");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mTITLEColorBack = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    // The TITLE pair uses pickers 11 and 12 with sfrmSetup.textBox6; the TOTAL
                    // pair after it uses 13 and 14 with textBox7.
                    mTITLEColorB = Color.FromArgb(Convert.ToInt16(mTITLEColorBack[0].ToString()), Convert.ToInt16(mTITLEColorBack[1].ToString()), Convert.ToInt16(mTITLEColorBack[2].ToString()), Convert.ToInt16(mTITLEColorBack[3].ToString()));
                    sfrmSetup.colorPickerCombo11.Items.Clear();
                    sfrmSetup.colorPickerCombo11.Items.Add(mTITLEColorB);
                    sfrmSetup.colorPickerCombo11.SelectedIndex = 0;
                    sfrmSetup.textBox6.BackColor = sfrmSetup.colorPickerCombo11.SelectedColor;
                }// : if

                // 前5大_字
                string[] mTITLEColorFore;
                Color mTITLEColorF;
                PrcfoundRow = SetParamDT.Rows.Find("TITLEColorFore");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mTITLEColorFore = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mTITLEColorF = Color.FromArgb(Convert.ToInt16(mTITLEColorFore[0].ToString()), Convert.ToInt16(mTITLEColorFore[1].ToString()), Convert.ToInt16(mTITLEColorFore[2].ToString()), Convert.ToInt16(mTITLEColorFore[3].ToString()));
                    sfrmSetup.colorPickerCombo12.Items.Clear();
                    sfrmSetup.colorPickerCombo12.Items.Add(mTITLEColorF);
                    sfrmSetup.colorPickerCombo12.SelectedIndex = 0;
                    sfrmSetup.textBox6.ForeColor = sfrmSetup.colorPickerCombo12.SelectedColor;
                }// : if

                // 委託總單數_定
                string[] mTOTALColorBack;
                Color mTOTALColorB;
                PrcfoundRow = SetParamDT.Rows.Find("TOTALColorBack");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mTOTALColorBack = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mTOTALColorB = Color.FromArgb(Convert.ToInt16(mTOTALColorBack[0].ToString()), Convert.ToInt16(mTOTALColorBack[1].ToString()), Convert.ToInt16(mTOTALColorBack[2].ToString()), Convert.ToInt16(mTOTALColorBack[3].ToString()));
                    sfrmSetup.colorPickerCombo13.Items.Clear();
                    sfrmSetup.colorPickerCombo13.Items.Add(mTOTALColorB);
                    sfrmSetup.colorPickerCombo13.SelectedIndex = 0;
                    sfrmSetup.textBox7.BackColor = sfrmSetup.colorPickerCombo13.SelectedColor;
                }// : if

                // 委託總單數_字
                string[] mTOTALColorFore;
                Color mTOTALColorF;
                PrcfoundRow = SetParamDT.Rows.Find("TOTALColorFore");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mTOTALColorFore = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mTOTALColorF = Color.FromArgb(Convert.ToInt16(mTOTALColorFore[0].ToString()), Convert.ToInt16(mTOTALColorFore[1].ToString()), Convert.ToInt16(mTOTALColorFore[2].ToString()), Convert.ToInt16(mTOTALColorFore[3].ToString()));
                    sfrmSetup.colorPickerCombo14.Items.Clear();
                    sfrmSetup.colorPickerCombo14.Items.Add(mTOTALColorF);
                    sfrmSetup.colorPickerCombo14.SelectedIndex = 0;
                    sfrmSetup.textBox7.ForeColor = sfrmSetup.colorPickerCombo14.SelectedColor;
                }// : if

                // ctrl+9_定
                string[] mCtrl9ColorBack;
                Color mCtrl9ColorB;
                PrcfoundRow = SetParamDT.Rows.Find("Ctrl9ColorBack");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mCtrl9ColorBack = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    // The back colour goes to picker 18 and the fore colour to picker 17, the
                    // reverse of the numbering used by the other pairs. comboBox9 on this control
                    // also receives the parsed colours directly, not through the picker.
                    mCtrl9ColorB = Color.FromArgb(Convert.ToInt16(mCtrl9ColorBack[0].ToString()), Convert.ToInt16(mCtrl9ColorBack[1].ToString()), Convert.ToInt16(mCtrl9ColorBack[2].ToString()), Convert.ToInt16(mCtrl9ColorBack[3].ToString()));
                    sfrmSetup.colorPickerCombo18.Items.Clear();
                    sfrmSetup.colorPickerCombo18.Items.Add(mCtrl9ColorB);
                    sfrmSetup.colorPickerCombo18.SelectedIndex = 0;
                    sfrmSetup.textBox9.BackColor = sfrmSetup.colorPickerCombo18.SelectedColor;
                    comboBox9.BackColor = mCtrl9ColorB;//ctrl+9 combox color changed
                }// : if

                // ctrl+9_字
                string[] mCtrl9ColorFore;
                Color mCtrl9ColorF;
                PrcfoundRow = SetParamDT.Rows.Find("Ctrl9ColorFore");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mCtrl9ColorFore = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mCtrl9ColorF = Color.FromArgb(Convert.ToInt16(mCtrl9ColorFore[0].ToString()), Convert.ToInt16(mCtrl9ColorFore[1].ToString()), Convert.ToInt16(mCtrl9ColorFore[2].ToString()), Convert.ToInt16(mCtrl9ColorFore[3].ToString()));
                    sfrmSetup.colorPickerCombo17.Items.Clear();
                    sfrmSetup.colorPickerCombo17.Items.Add(mCtrl9ColorF);
                    sfrmSetup.colorPickerCombo17.SelectedIndex = 0;
                    sfrmSetup.textBox9.ForeColor = sfrmSetup.colorPickerCombo17.SelectedColor;
                    comboBox9.ForeColor = mCtrl9ColorF;//ctrl+9 combox color changed
                }// : if

                // FlashPick_定
                string[] mFlashP_B;
                Color mFlashP_colorB;
                // FlashPick has only a back colour key. textBox11 is assigned twice, and the
                // second assignment leaves it with the parsed colour itself.
                PrcfoundRow = SetParamDT.Rows.Find("FlashPickColorBack");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mFlashP_B = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mFlashP_colorB = Color.FromArgb(Convert.ToInt16(mFlashP_B[0].ToString()), Convert.ToInt16(mFlashP_B[1].ToString()), Convert.ToInt16(mFlashP_B[2].ToString()), Convert.ToInt16(mFlashP_B[3].ToString()));
                    sfrmSetup.colorPickerCombo20.Items.Clear();
                    sfrmSetup.colorPickerCombo20.Items.Add(mFlashP_colorB);
                    sfrmSetup.colorPickerCombo20.SelectedIndex = 0;
                    sfrmSetup.textBox11.BackColor = sfrmSetup.colorPickerCombo20.SelectedColor;
                    sfrmSetup.textBox11.BackColor = mFlashP_colorB;//FlashPick Text color changed
                }// : if

                // 動態價格->成交_定
                string[] mDoPRICEColorBack;
                Color mDoPRICEColorB;
                // Only the back colour of the DOPRICE pair is applied here, through picker 15 and
                // textBox8. DOPRICEColorFore is read much later, after the product selection.
                PrcfoundRow = SetParamDT.Rows.Find("DOPRICEColorBack");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mDoPRICEColorBack = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mDoPRICEColorB = Color.FromArgb(Convert.ToInt16(mDoPRICEColorBack[0].ToString()), Convert.ToInt16(mDoPRICEColorBack[1].ToString()), Convert.ToInt16(mDoPRICEColorBack[2].ToString()), Convert.ToInt16(mDoPRICEColorBack[3].ToString()));
                    sfrmSetup.colorPickerCombo15.Items.Clear();
                    sfrmSetup.colorPickerCombo15.Items.Add(mDoPRICEColorB);
                    sfrmSetup.colorPickerCombo15.SelectedIndex = 0;
                    sfrmSetup.textBox8.BackColor = sfrmSetup.colorPickerCombo15.SelectedColor;
                }// : if

                // 適價進場_定
                string[] mBuyBetterColorBack;
                Color mBuyBetterColorB;
                PrcfoundRow = SetParamDT.Rows.Find("BuyBetterColorBack");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mBuyBetterColorBack = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    // The BuyBetter pair uses picker 21 for the back colour and picker 19 for the
                    // fore colour, both on textBox13. The SellBetter pair uses 22 and 23 on
                    // textBox14.
                    mBuyBetterColorB = Color.FromArgb(Convert.ToInt16(mBuyBetterColorBack[0].ToString()), Convert.ToInt16(mBuyBetterColorBack[1].ToString()), Convert.ToInt16(mBuyBetterColorBack[2].ToString()), Convert.ToInt16(mBuyBetterColorBack[3].ToString()));
                    sfrmSetup.colorPickerCombo21.Items.Clear();
                    sfrmSetup.colorPickerCombo21.Items.Add(mBuyBetterColorB);
                    sfrmSetup.colorPickerCombo21.SelectedIndex = 0;
                    sfrmSetup.textBox13.BackColor = sfrmSetup.colorPickerCombo21.SelectedColor;
                }// : if

                // 適價進場_字
                string[] mBuyBetterColorFore;
                Color mBuyBetterColorF;
                PrcfoundRow = SetParamDT.Rows.Find("BuyBetterColorFore");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mBuyBetterColorFore = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mBuyBetterColorF = Color.FromArgb(Convert.ToInt16(mBuyBetterColorFore[0].ToString()), Convert.ToInt16(mBuyBetterColorFore[1].ToString()), Convert.ToInt16(mBuyBetterColorFore[2].ToString()), Convert.ToInt16(mBuyBetterColorFore[3].ToString()));
                    sfrmSetup.colorPickerCombo19.Items.Clear();
                    sfrmSetup.colorPickerCombo19.Items.Add(mBuyBetterColorF);
                    sfrmSetup.colorPickerCombo19.SelectedIndex = 0;
                    sfrmSetup.textBox13.ForeColor = sfrmSetup.colorPickerCombo19.SelectedColor;
                }// : if

                // 適價出場_定
                string[] mSellBetterColorBack;
                Color mSellBetterColorB;
                PrcfoundRow = SetParamDT.Rows.Find("SellBetterColorBack");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mSellBetterColorBack = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mSellBetterColorB = Color.FromArgb(Convert.ToInt16(mSellBetterColorBack[0].ToString()), Convert.ToInt16(mSellBetterColorBack[1].ToString()), Convert.ToInt16(mSellBetterColorBack[2].ToString()), Convert.ToInt16(mSellBetterColorBack[3].ToString()));
                    sfrmSetup.colorPickerCombo22.Items.Clear();
                    sfrmSetup.colorPickerCombo22.Items.Add(mSellBetterColorB);
                    sfrmSetup.colorPickerCombo22.SelectedIndex = 0;
                    sfrmSetup.textBox14.BackColor = sfrmSetup.colorPickerCombo22.SelectedColor;
                }// : if

                // 適價出場_字
                string[] mSellBetterColorFore;
                Color mSellBetterColorF;
                PrcfoundRow = SetParamDT.Rows.Find("SellBetterColorFore");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    mSellBetterColorFore = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    mSellBetterColorF = Color.FromArgb(Convert.ToInt16(mSellBetterColorFore[0].ToString()), Convert.ToInt16(mSellBetterColorFore[1].ToString()), Convert.ToInt16(mSellBetterColorFore[2].ToString()), Convert.ToInt16(mSellBetterColorFore[3].ToString()));
                    sfrmSetup.colorPickerCombo23.Items.Clear();
                    sfrmSetup.colorPickerCombo23.Items.Add(mSellBetterColorF);
                    sfrmSetup.colorPickerCombo23.SelectedIndex = 0;
                    sfrmSetup.textBox14.ForeColor = sfrmSetup.colorPickerCombo23.SelectedColor;
                }// : if

                // : 連動商品 N+1筆
                if (Do_Flashxml_flag != true)
                {
                    // The product list is rebuilt only while Do_Flashxml_flag is not true. When it
                    // is true, both this list and the later stored selection index are skipped,
                    // and comboBox3 keeps its current items.
                    PrcfoundRow = SetParamDT.Rows.Find("comboBox3_Prods");
                    if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                    {
                        // The stored list is a series of entries separated by '|', each a
                        // comma-separated record. comboBox3 is cleared before the loop, so a value
                        // made only of empty entries leaves it empty.
                        string[] mcomboBox3_Prods = PrcfoundRow[1].ToString().ToString().Split(new Char[] { '|' });
                        comboBox3.Items.Clear();
                        for (int i = 0; i < mcomboBox3_Prods.Length; i++)
                        {
                            // Empty entries, such as the one after a trailing '|', are skipped.
                            // Each non-empty entry needs at least six comma-separated parts; fewer
                            // make the indexing throw, and the rest of the restore is abandoned.
                            if (mcomboBox3_Prods[i].ToString() != "") //: 有货
                            {
                                string[] mm3 = mcomboBox3_Prods[i].ToString().Split(new Char[] { ',' });
                                // Parts 0 to 5 map to the FutureKey constructor arguments in index
                                // order, even though the locals are read in a different order. For
                                // example, "X,Y,Z,12,W,V" gives exchange X, trade code Y,
                                // year-month Z, due month 12, settle month W and FvwCode V.
                                string exchange = mm3[0].ToString();
                                string TradeCode = mm3[1].ToString();
                                string DueMonth = mm3[3].ToString();
                                string SettleMonth = mm3[4].ToString();
                                string YearMonth = mm3[2].ToString();
                                string FvwCode = mm3[5].ToString();
                                if (DueMonth != "")
                                {
                                    // Only the last digit of a non-empty due month is kept: "12"
                                    // becomes 2, "7" stays 7 and "10" becomes 0. A non-numeric due
                                    // month throws FormatException. An empty one is passed through
                                    // unchanged.
                                    DueMonth = (Convert.ToInt16(DueMonth) % 10).ToString();
                                }// : if
                                FutureKey mfutkey = new FutureKey(exchange, TradeCode, YearMonth, DueMonth, SettleMonth, FvwCode);
                                // Each key is handed to combAdd in the order the entries were
                                // stored.
                                combAdd(mfutkey);
                            }// : if
                        }// : for i
                        // Selects the first item when the list is not empty. The stored index from
                        // the "comboBox3" key is applied further down and may replace this choice.
                        if (comboBox3.Items.Count > 0)
                        {
                            comboBox3.SelectedIndex = 0;
                        }// : if
                    }// : if
                }// : if

                // : Predefine price (格線色)
                PrcfoundRow = SetParamDT.Rows.Find("k_ordbuy");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    // Rows 1 to 14 of sfrmSetup.flex1 each hold one predefined setting, in the
                    // fixed order of the keys below, and column 1 receives the stored text as is.
                    // Changing the row a key writes to changes which setting the grid shows it
                    // under. Empty values leave the cell unchanged.
                    sfrmSetup.flex1[1, 1] = PrcfoundRow[1].ToString();
                }// : if
                // : Predefine price (格線色)
                PrcfoundRow = SetParamDT.Rows.Find("k_ordsell");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[2, 1] = PrcfoundRow[1].ToString();
                }// : if

                // : Predefine price (格線色)
                PrcfoundRow = SetParamDT.Rows.Find("k_betterAdd");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[3, 1] = PrcfoundRow[1].ToString();
                }// : if

                // : Predefine price (格線色)
                PrcfoundRow = SetParamDT.Rows.Find("k_betterSubtract");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[4, 1] = PrcfoundRow[1].ToString();
                }// : if

                // : Predefine price (格線色)
                PrcfoundRow = SetParamDT.Rows.Find("k_alldel");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[5, 1] = PrcfoundRow[1].ToString();
                }// : if

                // : Predefine price (格線色)
                PrcfoundRow = SetParamDT.Rows.Find("k_buydel");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[6, 1] = PrcfoundRow[1].ToString();
                }// : if

                // : Predefine price (格線色)
                PrcfoundRow = SetParamDT.Rows.Find("k_selldel");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[7, 1] = PrcfoundRow[1].ToString();
                }// : if

                // : Predefine price (格線色)
                PrcfoundRow = SetParamDT.Rows.Find("k_marketbuy");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[8, 1] = PrcfoundRow[1].ToString();
                }// : if

                // : Predefine price (格線色)
                PrcfoundRow = SetParamDT.Rows.Find("k_marketsell");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[9, 1] = PrcfoundRow[1].ToString();
                }// : if

                // : Predefine price (格線色)
                PrcfoundRow = SetParamDT.Rows.Find("k_center");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[10, 1] = PrcfoundRow[1].ToString();
                }// : if

                // Rows 11 to 14 follow the same scheme, with the inputSet, DownCount, FITX_FIMTX
                // and MKT_OI keys.
                PrcfoundRow = SetParamDT.Rows.Find("k_center_inputSet");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[11, 1] = PrcfoundRow[1].ToString();
                }// : if

                PrcfoundRow = SetParamDT.Rows.Find("k_DownCount");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[12, 1] = PrcfoundRow[1].ToString();
                }// : if

                PrcfoundRow = SetParamDT.Rows.Find("k_FITX_FIMTX");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[13, 1] = PrcfoundRow[1].ToString();
                }// : if

                PrcfoundRow = SetParamDT.Rows.Find("k_MKT_OI");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    sfrmSetup.flex1[14, 1] = PrcfoundRow[1].ToString();
                }// : if

                // : Predefine price
                PrcfoundRow = SetParamDT.Rows.Find("k_ordbuy_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    // Column 2 is an enable mark. "True" stores the boolean true, and any other
                    // non-empty text, not only "False", clears the cell to null. This differs from
                    // the checkboxes above, which ignore values other than "True" and "False".
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[1, 2] = true;
                    }
                    else
                    {
                        // The cell is cleared with null rather than set to false, so a disabled
                        // row holds no value at all in column 2.
                        sfrmSetup.flex1[1, 2] = null;
                    }
                }// : if

                // : Predefine price
                PrcfoundRow = SetParamDT.Rows.Find("k_ordsell_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[2, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[2, 2] = null;
                    }
                }// : if

                // : Predefine price
                PrcfoundRow = SetParamDT.Rows.Find("k_betterAdd_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[3, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[3, 2] = null;
                    }
                }// : if

                // : Predefine price
                PrcfoundRow = SetParamDT.Rows.Find("k_betterSubtract_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[4, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[4, 2] = null;
                    }
                }// : if

                // : Predefine price
                PrcfoundRow = SetParamDT.Rows.Find("k_alldel_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[5, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[5, 2] = null;
                    }
                }// : if

                // : Predefine price
                PrcfoundRow = SetParamDT.Rows.Find("k_buydel_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[6, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[6, 2] = null;
                    }
                }// : if

                // : Predefine price
                PrcfoundRow = SetParamDT.Rows.Find("k_selldel_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[7, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[7, 2] = null;
                    }
                }// : if

                // : Predefine price
                PrcfoundRow = SetParamDT.Rows.Find("k_marketbuy_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[8, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[8, 2] = null;
                    }
                }// : if

                // : Predefine price
                PrcfoundRow = SetParamDT.Rows.Find("k_marketsell_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[9, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[9, 2] = null;
                    }
                }// : if

                // : Predefine price
                PrcfoundRow = SetParamDT.Rows.Find("k_center_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[10, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[10, 2] = null;
                    }
                }// : if

                // The enable marks for rows 11 to 14 use the same true-or-null rule as rows 1 to
                // 10.
                PrcfoundRow = SetParamDT.Rows.Find("k_center_inputSet_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[11, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[11, 2] = null;
                    }
                }// : if

                PrcfoundRow = SetParamDT.Rows.Find("k_DownCount_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[12, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[12, 2] = null;
                    }
                }// : if

                PrcfoundRow = SetParamDT.Rows.Find("k_FITX_FIMTX_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[13, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[13, 2] = null;
                    }
                }// : if

                PrcfoundRow = SetParamDT.Rows.Find("k_MKT_OI_Enable");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    if (PrcfoundRow[1].ToString() == "True")
                    {
                        sfrmSetup.flex1[14, 2] = true;
                    }
                    else
                    {
                        sfrmSetup.flex1[14, 2] = null;
                    }
                }// : if

                // : 設定快速鍵 UI
                KeyChk();

                // : 選擇商品	
                if (Do_Flashxml_flag != true)
                {
                    // KeyChk has just run, after every checkbox and grid cell above was restored.
                    // The stored product index is applied only after it.
                    PrcfoundRow = SetParamDT.Rows.Find("comboBox3");
                    // The index is applied only when it is non-empty and below the item count,
                    // which keeps SelectedIndex inside the rebuilt list. For example, with 3
                    // items, "2" selects the third item, and "3" is ignored so the first item
                    // chosen during the rebuild stays selected. "-1" passes the check and clears
                    // the selection. Smaller negatives also pass, and SelectedIndex then throws
                    // ArgumentOutOfRangeException. Non-numeric text throws FormatException.
                    if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != "") && (Convert.ToInt16(PrcfoundRow[1].ToString()) < comboBox3.Items.Count)) //: 有货
                    {
                        comboBox3.SelectedIndex = Convert.ToInt16(PrcfoundRow[1].ToString());
                    }// : if
                }// : if

                // : 動態價格->成交                
                PrcfoundRow = SetParamDT.Rows.Find("DOPRICEColorFore");
                if ((PrcfoundRow != null) && (PrcfoundRow[1].ToString() != ""))
                {
                    // The DOPRICE fore colour uses picker 16 and the same textBox8 preview as its
                    // back colour. The parsing and failure rules are the same as for the other
                    // colour keys.
                    string[] mDoPRICEColorFore = PrcfoundRow[1].ToString().Split(new Char[] { ',' });
                    Color mDoPRICEColorF = Color.FromArgb(Convert.ToInt16(mDoPRICEColorFore[0].ToString()), Convert.ToInt16(mDoPRICEColorFore[1].ToString()), Convert.ToInt16(mDoPRICEColorFore[2].ToString()), Convert.ToInt16(mDoPRICEColorFore[3].ToString()));
                    sfrmSetup.colorPickerCombo16.Items.Clear();
                    sfrmSetup.colorPickerCombo16.Items.Add(mDoPRICEColorF);
                    sfrmSetup.colorPickerCombo16.SelectedIndex = 0;
                    sfrmSetup.textBox8.ForeColor = sfrmSetup.colorPickerCombo16.SelectedColor;
                }// : if

                // : 設定書籤字型
                FontStyle fs;
                // FontStyle is a flag set: Bold is 1, Italic 2, Underline 4 and Strikeout 8, so
                // "3" gives bold italic and "0" regular. When the FStyle key was missing or empty,
                // mFStyle is still "" and Convert.ToInt16 throws FormatException, so the font and
                // FGColorSet are both skipped.
                fs = (FontStyle)(Convert.ToInt16(mFStyle));
                // Convert.ToSingle parses FSize with the current culture, so "9" gives a 9-point
                // font. An empty size throws FormatException, and a size of zero or less makes the
                // Font constructor throw ArgumentException.
                Font mFont = new Font(mFName, Convert.ToSingle(mFSize), fs);
                // The font is set on sfrmSetup.fd1 only; the fonts of this control are not changed
                // here.
                sfrmSetup.fd1.Font = mFont;

                // : 設定格線色
                FGColorSet();

                // Reached only when every step above has completed without an exception.
                EventLogs.WriteLine("[Flash5] UserParamDT_Set Leave");
            } // : try
            catch (Exception de)
            {
                // The exception is logged and not rethrown, so the caller cannot tell a partial
                // restore from a complete one. Settings applied before the failure stay applied.
                EventLogs.WriteLine("[Flash5]UserParamDT_Set Exception : " + de.ToString());
            }// : catch
        }// : UserParamDT_Set
    }
}
