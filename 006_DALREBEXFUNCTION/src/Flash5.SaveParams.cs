/*
 * Captures the current user settings of the Flash5 control and of its setup form sfrmSetup as
 * key/value rows in the shared sUserParamDT table, and returns that table. Values come from
 * Flash5's own controls, from checkboxes, the flex1 hotkey grid, the fd1 font dialog and the color
 * pickers on sfrmSetup, and from the item IDs of comboBox3. Almost every value is stored as text:
 * booleans as "True"/"False", combo selections as integer indexes, and colors as "A,R,G,B". The
 * one exception is the Font row, which stores the fd1 object itself. Each call clears and refills
 * the same table, and the method returns null when comboBox3 has no selection or when any step
 * throws.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;



using Jalnotec.Messages;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.UI;
using PacketFormat;
namespace DALREBEX.FUNCTION
{
	public partial class Flash5 : System.Windows.Forms.UserControl
	{		

        /// <summary>
        ///     用戶設定表 2010/1/7
        /// </summary>
        /// <returns></returns>
        public DataTable UserParamDT_Save()
        {
            // Scratch value shared by every hotkey *_Enable row below. Each block sets it to
            // "True" or "False" before adding its row, so this starting value is never written to
            // the table.
            string s_PositionChgAlert = "False";

            // Every step runs inside this try. Any exception, for example from a null control or
            // grid cell, is logged and makes the whole result null instead of reaching the caller.
            try
            {
                // Entry and exit are both logged. A missing Leave line in the event log therefore
                // marks a save that returned early or failed.
                Jalnotec.Common.EventLogs.WriteLine("[Flash5] UserParamDT_Save Enter.");

                // With no selection in comboBox3, the method returns null before the table is
                // cleared, so the previous snapshot in sUserParamDT stays intact. A non-negative
                // index also proves comboBox3 holds at least one item, which the
                // trailing-separator trim at the end depends on.
                if (comboBox3.SelectedIndex < 0) return null;

                // DataTable.Clear removes the rows but keeps the columns. Every row added below
                // supplies exactly two values: the key first, then the value.
                sUserParamDT.Clear();

                #region 儲存使用者設定的Grid的值

                // Each key is the control's own name. A string[] is accepted by Rows.Add(params
                // object[]) through array covariance, so its two elements fill the two columns.
                sUserParamDT.Rows.Add(new string[2] { "textBox1", textBox1.Text.ToString() });
                // Value is a decimal, so the text follows the current culture's number format. For
                // example, 2.5 is written as "2.5" or "2,5" depending on the decimal separator.
                sUserParamDT.Rows.Add(new string[2] { "numericUpDown1", numericUpDown1.Value.ToString() });
                // Checked.ToString() yields "True" or "False", the same spelling used later for
                // the hotkey *_Enable rows.
                sUserParamDT.Rows.Add(new string[2] { "checkBox1", checkBox1.Checked.ToString() });
                

                // From here on most values are read through sfrmSetup, so that form must already
                // exist. If it is null, the access throws and the method returns null.
                sUserParamDT.Rows.Add(new string[2] { "checkBox2", sfrmSetup.checkBox2.Checked.ToString() });

                //重要公告
                sUserParamDT.Rows.Add(new string[2] { "checkBox5", sfrmSetup.checkBox5.Checked.ToString() });
                //生效時間
                sUserParamDT.Rows.Add(new string[2] { "checkBox6", sfrmSetup.checkBox6.Checked.ToString() });
                //即將終止時間
                sUserParamDT.Rows.Add(new string[2] { "checkBox7", sfrmSetup.checkBox7.Checked.ToString() });
                //终止時間
                sUserParamDT.Rows.Add(new string[2] { "checkBox8", sfrmSetup.checkBox8.Checked.ToString() });
                //註銷時間
                sUserParamDT.Rows.Add(new string[2] { "checkBox9", sfrmSetup.checkBox9.Checked.ToString() });
                //資金不足權限
                sUserParamDT.Rows.Add(new string[2] { "checkBox10", sfrmSetup.checkBox10.Checked.ToString() });

                // checkBox10 is the only setting echoed to the event log, alongside the entry and
                // exit messages.
                Jalnotec.Common.EventLogs.WriteLine("[Flash5] sfrmSetup.checkBox10.Checked:" + sfrmSetup.checkBox10.Checked.ToString());

                //權限變更
                sUserParamDT.Rows.Add(new string[2] { "checkBox11", sfrmSetup.checkBox11.Checked.ToString() });
                //子帳號資訊
                sUserParamDT.Rows.Add(new string[2] { "checkBox12", sfrmSetup.checkBox12.Checked.ToString() });

                ////部位顯示方式
                sUserParamDT.Rows.Add(new string[2] { "comboBox2", comboBox2.SelectedIndex.ToString() });
                ////報價分割
                sUserParamDT.Rows.Add(new string[2] { "comboBox4", comboBox4.SelectedIndex.ToString() });
                ////報價排列
                sUserParamDT.Rows.Add(new string[2] { "comboBox5", comboBox5.SelectedIndex.ToString() });
                ////國際報價排列
                sUserParamDT.Rows.Add(new string[2] { "comboBox6", comboBox6.SelectedIndex.ToString() });
                ////成交視窗
                sUserParamDT.Rows.Add(new string[2] { "checkBox13", sfrmSetup.checkBox13.Checked.ToString() });
                //委託單修改視窗
                sUserParamDT.Rows.Add(new string[2] { "checkBox14", sfrmSetup.checkBox14.Checked.ToString() });

                //整批成交視窗
                sUserParamDT.Rows.Add(new string[2] { "checkBox17", sfrmSetup.checkBox17.Checked.ToString() });
                //答錯密碼不登出
                sUserParamDT.Rows.Add(new string[2] { "checkBox20", sfrmSetup.checkBox20.Checked.ToString() });
                //BON客戶在線通知
                sUserParamDT.Rows.Add(new string[2] { "checkBox21", sfrmSetup.checkBox21.Checked.ToString() });
                //催繳通知
                sUserParamDT.Rows.Add(new string[2] { "checkBox22", sfrmSetup.checkBox22.Checked.ToString() });
                //風控訊息
                sUserParamDT.Rows.Add(new string[2] { "checkBox23", sfrmSetup.checkBox23.Checked.ToString() });
                //贈金促銷
                sUserParamDT.Rows.Add(new string[2] { "checkBox24", sfrmSetup.checkBox24.Checked.ToString() });
                //資金異動
                sUserParamDT.Rows.Add(new string[2] { "checkBox25", sfrmSetup.checkBox25.Checked.ToString() });
                //預備單
                sUserParamDT.Rows.Add(new string[2] { "checkBox26", sfrmSetup.checkBox26.Checked.ToString() });
                //資訊公告
                sUserParamDT.Rows.Add(new string[2] { "checkBox28", sfrmSetup.checkBox28.Checked.ToString() });

                //2016/9/19
                sUserParamDT.Rows.Add(new string[2] { "checkBox_Smart", sfrmSetup.checkBox_Smart.Checked.ToString() });

                //2016/3/23
                sUserParamDT.Rows.Add(new string[2] { "checkBox_UseMIT", checkBox_UseMIT.Checked.ToString() });
                // Like checkBox_UseMIT just above, this checkbox belongs to Flash5 itself rather
                // than to sfrmSetup, so it is read from this control.
                sUserParamDT.Rows.Add(new string[2] { "checkBox_UseOCO", checkBox_UseOCO.Checked.ToString() });

                //HotKey改寫
                sUserParamDT.Rows.Add(new string[2] { "k_ordbuy", sfrmSetup.flex1[1, 1].ToString() });
                // Hotkey text is read from column 1 of flex1, rows 1 to 14, one key name per grid
                // row in fixed order. flex1 cells can be null, as the checks below show, and
                // calling ToString on a null cell throws, which ends the save with null.
                sUserParamDT.Rows.Add(new string[2] { "k_ordsell", sfrmSetup.flex1[2, 1].ToString() });
                sUserParamDT.Rows.Add(new string[2] { "k_betterAdd", sfrmSetup.flex1[3, 1].ToString() });
                sUserParamDT.Rows.Add(new string[2] { "k_betterSubtract", sfrmSetup.flex1[4, 1].ToString() });
                sUserParamDT.Rows.Add(new string[2] { "k_alldel", sfrmSetup.flex1[5, 1].ToString() });
                sUserParamDT.Rows.Add(new string[2] { "k_buydel", sfrmSetup.flex1[6, 1].ToString() });
                sUserParamDT.Rows.Add(new string[2] { "k_selldel", sfrmSetup.flex1[7, 1].ToString() });
                sUserParamDT.Rows.Add(new string[2] { "k_marketbuy", sfrmSetup.flex1[8, 1].ToString() });
                sUserParamDT.Rows.Add(new string[2] { "k_marketsell", sfrmSetup.flex1[9, 1].ToString() });
                sUserParamDT.Rows.Add(new string[2] { "k_center", sfrmSetup.flex1[10, 1].ToString() });
                sUserParamDT.Rows.Add(new string[2] { "k_center_inputSet", sfrmSetup.flex1[11, 1].ToString() });
                sUserParamDT.Rows.Add(new string[2] { "k_DownCount", sfrmSetup.flex1[12, 1].ToString() });
                sUserParamDT.Rows.Add(new string[2] { "k_FITX_FIMTX", sfrmSetup.flex1[13, 1].ToString() });
                // Row 14 is the last hotkey row. The *_Enable rows below test the same row numbers
                // in column 2, so row r's key text and its enable flag stay paired.
                sUserParamDT.Rows.Add(new string[2] { "k_MKT_OI", sfrmSetup.flex1[14, 1].ToString() });

                // The enable flag for grid row 1 comes from column 2 of flex1. Any non-null cell,
                // whatever it holds, gives "True"; only a null cell gives "False".
                s_PositionChgAlert = "False";
                if (sfrmSetup.flex1[1, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                // Pairs with k_ordbuy above. Each following block repeats the same null test for
                // the next grid row, up to row 14.
                sUserParamDT.Rows.Add(new string[2] { "k_ordbuy_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[2, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                // Row 2 of column 2, paired with k_ordsell. The scratch variable is overwritten in
                // both branches, so the previous row's result never carries over.
                sUserParamDT.Rows.Add(new string[2] { "k_ordsell_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[3, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                sUserParamDT.Rows.Add(new string[2] { "k_betterAdd_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[4, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                sUserParamDT.Rows.Add(new string[2] { "k_betterSubtract_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[5, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                // Row 5 of column 2, paired with the k_alldel hotkey saved earlier from row 5,
                // column 1.
                sUserParamDT.Rows.Add(new string[2] { "k_alldel_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[6, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                sUserParamDT.Rows.Add(new string[2] { "k_buydel_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[7, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                sUserParamDT.Rows.Add(new string[2] { "k_selldel_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[8, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                sUserParamDT.Rows.Add(new string[2] { "k_marketbuy_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[9, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                sUserParamDT.Rows.Add(new string[2] { "k_marketsell_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[10, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                // Row 10 of column 2, paired with k_center. The next row, k_center_inputSet, is a
                // separate hotkey with its own flag.
                sUserParamDT.Rows.Add(new string[2] { "k_center_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[11, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                sUserParamDT.Rows.Add(new string[2] { "k_center_inputSet_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[12, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                sUserParamDT.Rows.Add(new string[2] { "k_DownCount_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[13, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                sUserParamDT.Rows.Add(new string[2] { "k_FITX_FIMTX_Enable", s_PositionChgAlert });

                if (sfrmSetup.flex1[14, 2] != null)
                {
                    s_PositionChgAlert = "True";
                }
                else
                {
                    s_PositionChgAlert = "False";
                }

                // Last enable flag, for grid row 14, matching the final hotkey row k_MKT_OI.
                sUserParamDT.Rows.Add(new string[2] { "k_MKT_OI_Enable", s_PositionChgAlert });

                //2016/9/23
                sUserParamDT.Rows.Add(new string[2] { "checkBox18", sfrmSetup.checkBox18.Checked.ToString() });

                //字體

                sUserParamDT.Rows.Add(new string[2] { "FName", sfrmSetup.fd1.Font.Name.ToString() });
                // Font.Size is a float in the font's own unit and is formatted with the current
                // culture. For example, 9.75 may appear as "9,75" under a comma-decimal culture.
                sUserParamDT.Rows.Add(new string[2] { "FSize", sfrmSetup.fd1.Font.Size.ToString() });
                // FontStyle is a flags enum, so the combined style is stored as an integer.
                // Regular is 0, Bold 1, Italic 2, Underline 4 and Strikeout 8; for example, Bold
                // plus Italic gives 1 | 2 = 3.
                sUserParamDT.Rows.Add(new string[2] { "FStyle", Convert.ToString((int)sfrmSetup.fd1.Font.Style) });
                ////Font
                sUserParamDT.Rows.Add(new object[2] { "Font", sfrmSetup.fd1 });
                //下單顏色
                sUserParamDT.Rows.Add(new string[2] { "BOColorBack", sfrmSetup.colorPickerCombo1.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo1.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo1.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo1.SelectedColor.B.ToString()});
                // Like BOColorBack above, each color row joins the picker's SelectedColor channels
                // in A,R,G,B order with commas. For example, opaque red gives "255,255,0,0" and
                // fully transparent black gives "0,0,0,0".
                sUserParamDT.Rows.Add(new string[2]
              { "BOColorFore", sfrmSetup.colorPickerCombo2.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo2.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo2.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo2.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "OBColorBack", sfrmSetup.colorPickerCombo3.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo3.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo3.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo3.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "OBColorFore", sfrmSetup.colorPickerCombo4.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo4.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo4.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo4.SelectedColor.B.ToString()});
                // The OS colors read pickers 7 and 8, while pickers 5 and 6 feed the DEAL rows
                // further down. Picker numbers do not follow key order, so each key must stay
                // bound to the picker named in its row.
                sUserParamDT.Rows.Add(new string[2]
              { "OSColorBack", sfrmSetup.colorPickerCombo7.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo7.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo7.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo7.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "OSColorFore", sfrmSetup.colorPickerCombo8.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo8.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo8.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo8.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "SOColorBack", sfrmSetup.colorPickerCombo9.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo9.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo9.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo9.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "SOColorFore", sfrmSetup.colorPickerCombo10.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo10.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo10.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo10.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "DEALColorBack", sfrmSetup.colorPickerCombo5.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo5.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo5.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo5.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "DEALColorFore", sfrmSetup.colorPickerCombo6.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo6.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo6.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo6.SelectedColor.B.ToString()});
                // BuyBetter reads picker 21 for the background and picker 19 for the foreground,
                // another pairing that is out of numeric sequence.
                sUserParamDT.Rows.Add(new string[2]
              { "BuyBetterColorBack", sfrmSetup.colorPickerCombo21.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo21.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo21.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo21.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "BuyBetterColorFore", sfrmSetup.colorPickerCombo19.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo19.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo19.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo19.SelectedColor.B.ToString()});

                // SellBetter reads pickers 22 and 23; picker 20 is used by the FlashPick row
                // rather than here.
                sUserParamDT.Rows.Add(new string[2]
              { "SellBetterColorBack", sfrmSetup.colorPickerCombo22.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo22.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo22.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo22.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "SellBetterColorFore", sfrmSetup.colorPickerCombo23.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo23.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo23.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo23.SelectedColor.B.ToString()});
                // Ctrl9 takes its background from picker 18 and its foreground from picker 17, the
                // reverse of numeric order.
                sUserParamDT.Rows.Add(new string[2]
              { "Ctrl9ColorBack", sfrmSetup.colorPickerCombo18.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo18.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo18.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo18.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "Ctrl9ColorFore", sfrmSetup.colorPickerCombo17.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo17.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo17.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo17.SelectedColor.B.ToString()});
                // FlashPickColorBack has no Fore counterpart. It is the only color in this block
                // stored without a background/foreground pair.
                sUserParamDT.Rows.Add(new string[2]
              { "FlashPickColorBack", sfrmSetup.colorPickerCombo20.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo20.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo20.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo20.SelectedColor.B.ToString()});
                //------股票
                sUserParamDT.Rows.Add(new string[2]
              { "TITLEColorBack", sfrmSetup.colorPickerCombo11.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo11.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo11.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo11.SelectedColor.B.ToString()});
                // The stock-section colors use pickers 11 through 16 in key order: TITLE 11 and
                // 12, TOTAL 13 and 14, DOPRICE 15 and 16.
                sUserParamDT.Rows.Add(new string[2]
              { "TITLEColorFore", sfrmSetup.colorPickerCombo12.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo12.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo12.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo12.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "TOTALColorBack", sfrmSetup.colorPickerCombo13.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo13.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo13.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo13.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "TOTALColorFore", sfrmSetup.colorPickerCombo14.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo14.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo14.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo14.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "DOPRICEColorBack", sfrmSetup.colorPickerCombo15.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo15.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo15.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo15.SelectedColor.B.ToString()});
                sUserParamDT.Rows.Add(new string[2]
              { "DOPRICEColorFore", sfrmSetup.colorPickerCombo16.SelectedColor.A.ToString()
                + "," + sfrmSetup.colorPickerCombo16.SelectedColor.R.ToString()
                + "," + sfrmSetup.colorPickerCombo16.SelectedColor.G.ToString()
                + "," + sfrmSetup.colorPickerCombo16.SelectedColor.B.ToString()});

                //5.0終止上班的訊息為button20,登出時為button24,關閉時為button25,重啟時為button34,Resume時為button35
                sUserParamDT.Rows.Add(new string[2] { "button20", button20.Text.ToString() });
                // Button texts are stored exactly as shown in each button's Text property. The
                // whole string is the value, so it can contain any characters, including commas or
                // "|".
                sUserParamDT.Rows.Add(new string[2] { "button24", button24.Text.ToString() }); 
                sUserParamDT.Rows.Add(new string[2] { "button25", button25.Text.ToString() }); 
                sUserParamDT.Rows.Add(new string[2] { "button34", button34.Text.ToString() }); 
                sUserParamDT.Rows.Add(new string[2] { "button35", button35.Text.ToString() });

                #endregion 儲存使用者設定的Grid的值

                ////comboBox3（看清單視窗）
                string s_Prods = "";
                // Walks every comboBox3 item in display order and appends its ID followed by "|".
                // For example, items with IDs A and B build "A|B|".
                for (int i = 0; i < comboBox3.Items.Count; i++)
                {
                    // Each item is cast to ListItem. An item of another type, or a null ID, throws
                    // here and the save returns null. Each concatenation builds a new string.
                    s_Prods = s_Prods + ((ListItem)comboBox3.Items[i]).ID.ToString() + "|";
                }


                // Drops the final "|", so "A|B|" becomes "A|B". Because the early guard ensures at
                // least one item, the string is at least one character long and the length passed
                // to Substring is never negative.
                sUserParamDT.Rows.Add(new string[2] { "comboBox3_Prods", s_Prods.ToString().Substring(0, s_Prods.Length - 1) });
                // The selected index is saved after the product list and is a position within it.
                // For example, index 1 with "A|B" refers to B.
                sUserParamDT.Rows.Add(new string[2] { "comboBox3", comboBox3.SelectedIndex.ToString() });

                // Reached only when every row was added. Early returns and exceptions skip this
                // Leave message.
                Jalnotec.Common.EventLogs.WriteLine("[Flash5] UserParamDT_Save  Leave.");

                // Returns the field itself, not a copy. The next call clears and refills the same
                // table that this caller received.
                return sUserParamDT;
            }
            catch (Exception e)
            {
                // Only the message is logged, without the stack trace. Rows added before the
                // failure remain in sUserParamDT even though the caller gets null.
                Jalnotec.Common.EventLogs.WriteLine("[Flash5]UserParamDT_Save Exception : " + e.Message);
                return null;
            }


        }

	}

}
