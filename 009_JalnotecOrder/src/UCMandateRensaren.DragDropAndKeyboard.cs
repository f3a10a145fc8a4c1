/*
 * Handles drag-and-drop, keyboard shortcuts and small layout toggles for the order entry control.
 * A dropped string is parsed by DragDropToDo into a QuotationBoard and passed to SetInformation
 * with side "B" or "S", depending on which button received the drop. In the three price boxes,
 * some keys trigger buy, sell or cancel-all. Enter either validates the price and moves focus, or,
 * when that box's Enter checkbox is ticked, starts a send routine on a new thread and starts
 * OrderTimer. Choosing an account copies the login's fields into the m-fields before CheckCA runs,
 * because CheckCA builds the certificate name from mIDNO. CancelAll either raises an API event or
 * collects deletable order numbers into fields that TraceOrder2 reads on its own thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Threading;
using Jalnotec.Stocks;
using Jalnotec.UI;
using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.Client;
using DALREBEX.GALDELOR.GlobalVInfo;


namespace Jalnotec.Order
{
	public partial class UCMandateRensaren : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Shows the warning date for the selected overseas future and month in label39. With no
        /// future name selected, it returns before touching the label, so the label keeps its
        /// previous visibility and text.
        /// </summary>
        private void comboBoxWorldFutureMonth_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxWorldFutureName.Text == "") return;

            label39.Visible = true;
            string warn = "";
            // An empty result from Getwarndt means no date was found, and execution falls through
            // to the no-data text below.
            warn = FuturecomymChk.Getwarndt(this.comboBoxWorldFutureName.Text, this.comboBoxWorldFutureMonth.Text);

            if (warn != "")
            {
                label39.Text = "警示日期 " + warn;
                return;
            }
            label39.Text = "警示日期 XML沒有資料";
        }

        #region FutureMark
        /// <summary>
        /// Accepts only string payloads. For any other data, Effect keeps its default, so the drop
        /// is refused and the matching DragDrop handler never runs. The same pattern repeats for
        /// every drop target below.
        /// </summary>
        private void fsButton1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(Type.GetType("System.String")))
                e.Effect = DragDropEffects.Copy;
        }

        private void fsButton1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // fsButton1, fsButton6, fsButton11 and GLOptBuy pass "B"; fsButton2, fsButton7,
            // fsButton12 and GLOptSell pass "S". The side code is the only thing that differs
            // between these handlers.
            DragDropToDo(e.Data.GetData(Type.GetType("System.String")).ToString(), "B");
        }

        private void fsButton2_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(Type.GetType("System.String")))
                e.Effect = DragDropEffects.Copy;
        }

        private void fsButton2_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(Type.GetType("System.String")).ToString(), "S");
        }

        private void fsButton6_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(Type.GetType("System.String")))
                e.Effect = DragDropEffects.Copy;
        }

        private void fsButton6_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(Type.GetType("System.String")).ToString(), "B");
        }

        private void fsButton7_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(Type.GetType("System.String")))
                e.Effect = DragDropEffects.Copy;
        }

        private void fsButton7_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(Type.GetType("System.String")).ToString(), "S");
        }

        private void fsButton11_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(Type.GetType("System.String")))
                e.Effect = DragDropEffects.Copy;
        }

        private void fsButton11_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(Type.GetType("System.String")).ToString(), "B");
        }

        private void fsButton12_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(Type.GetType("System.String")))
                e.Effect = DragDropEffects.Copy;
        }

        private void fsButton12_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(Type.GetType("System.String")).ToString(), "S");
        }
        #endregion

        #region WorldFuture

        private void GLOptBuy_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(Type.GetType("System.String")))
                e.Effect = DragDropEffects.Copy;
        }

        private void GLOptBuy_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(Type.GetType("System.String")).ToString(), "B");
        }

        private void GLOptSell_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(Type.GetType("System.String")))
                e.Effect = DragDropEffects.Copy;
        }

        private void GLOptSell_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(Type.GetType("System.String")).ToString(), "S");
        }
        #endregion

        /// <summary>
        /// The payload must contain a single quote followed by at least eight comma-separated
        /// fields. Text before the first quote is ignored, and text after a second quote is
        /// dropped. A payload with no quote or too few fields throws IndexOutOfRangeException here,
        /// and nothing in these handlers catches it.
        /// </summary>
        private void DragDropToDo(string DragDropStr, string ps)
        {
            string[] DragDropStr1 = DragDropStr.Split('\'');
            string[] DragDropDetail = DragDropStr1[1].Split(',');
            // Only the part of field 6 before the first '@' is used, for example "ABC@1" gives
            // "ABC". It is passed to the QuotationBoard constructor.
            string[] tempcb = DragDropDetail[6].Split('@');

            QuotationBoard qObj = new QuotationBoard(null, tempcb[0]);
            // Field 5 is converted to decimal and then to float before formatting, so its text is
            // normalised, for example "12.50" becomes "12.5". Non-numeric text makes
            // Convert.ToDecimal throw.
            qObj.AddFutureKey(DragDropDetail[0], DragDropDetail[1], DragDropDetail[4], DragDropDetail[2].ToString(), DragDropDetail[3].ToString(), ((float)(System.Convert.ToDecimal(DragDropDetail[5]))).ToString());
            // Double quotes in field 7 are replaced by single quotes before the text becomes
            // OrderPrice.
            qObj.OrderPrice = DragDropDetail[7].Replace("\"", "'");
            String settingdate;

            // Builds settingdate from the first three digits of the current year, then field 2,
            // then field 3 padded to two characters. In 2024, with fields "5" and "3", this gives
            // "202" + "5" + "03" = "202503". The padding only checks for a length of exactly 2, so
            // a three-character field 3 would also get a leading zero.
            if (DragDropDetail[3].Length == 2)
            {
                settingdate = System.DateTime.Now.Year.ToString().Substring(0, 3) + DragDropDetail[2].ToString() + DragDropDetail[3];
            }
            else
            {
                settingdate = System.DateTime.Now.Year.ToString().Substring(0, 3) + DragDropDetail[2].ToString() + "0" + DragDropDetail[3];
            }

            qObj.SettingDate = settingdate;

            // SetInformation receives the filled QuotationBoard, the side code from the drop
            // target and the fixed value 1.
            SetInformation(qObj, ps, 1);
        }



        #region 期選

        /// <summary>
        /// Limit, stop and the fourth order type keep the price box usable. Only the market handler
        /// disables the box.
        /// </summary>
        private void GLOptLmt_Click(object sender, System.EventArgs e)
        {


            GLOptUtprice.Enabled = true;
        }

        private void GLOptMkt_Click(object sender, System.EventArgs e)
        {


            GLOptUtprice.Enabled = false;
            // Clearing the box as well as disabling it means no typed price remains visible while
            // market is chosen.
            GLOptUtprice.Text = "";
        }

        private void GLOptStp_Click(object sender, System.EventArgs e)
        {


            GLOptUtprice.Enabled = true;
        }

        private void GLOptSwl_Click(object sender, System.EventArgs e)
        {


            GLOptUtprice.Enabled = true;
        }
        #endregion

        /// <summary>
        /// Toggles the Taiwan futures panel between spread mode and normal mode. Checking it
        /// relabels the price, shows the second month combo and labels 42 to 44, disables the TIMDt
        /// radios and fsButton5, forces TIMDtN, and moves five controls 31 pixels left. Unchecking
        /// reverses each step.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBox2.Checked == true)
            {
                this.labelPrice.Text = "價差";
                this.comboBoxTaiwanFutureMonth2.Visible = true;

                TIMDtY.Enabled = false;
                TIMDtN.Enabled = false;

                // The moves are relative to the current positions, so the layout only returns to
                // its start when checked and unchecked states alternate, which a CheckedChanged
                // handler normally ensures.
                System.Drawing.Point p1 = new System.Drawing.Point(labTaiwanFutureName.Location.X - 31, labTaiwanFutureName.Location.Y);
                this.labTaiwanFutureName.Location = p1;

                System.Drawing.Point p2 = new System.Drawing.Point(labelQuantity.Location.X - 31, labelQuantity.Location.Y);
                this.labelQuantity.Location = p2;

                System.Drawing.Point p3 = new System.Drawing.Point(textBoxTaiwanFutureQuantity.Location.X - 31, textBoxTaiwanFutureQuantity.Location.Y);
                this.textBoxTaiwanFutureQuantity.Location = p3;

                System.Drawing.Point p4 = new System.Drawing.Point(comboBoxTaiwanFutureName.Location.X - 31, comboBoxTaiwanFutureName.Location.Y);
                this.comboBoxTaiwanFutureName.Location = p4;

                label42.Visible = true;
                label43.Visible = true;
                label44.Visible = true;


                System.Drawing.Point p5 = new System.Drawing.Point(labComShow.Location.X - 31, labComShow.Location.Y);
                this.labComShow.Location = p5;

                this.fsButton5.Enabled = false;

                // TIMDtN is set after the radios are disabled, so spread mode always leaves the N
                // choice selected even though the user cannot change it.
                TIMDtN.Checked = true;
            }
            else
            {
                this.labelPrice.Text = "委託價";
                this.comboBoxTaiwanFutureMonth2.Visible = false;

                TIMDtY.Enabled = true;
                TIMDtN.Enabled = true;
                System.Drawing.Point p1 = new System.Drawing.Point(labTaiwanFutureName.Location.X + 31, labTaiwanFutureName.Location.Y);
                this.labTaiwanFutureName.Location = p1;

                System.Drawing.Point p2 = new System.Drawing.Point(labelQuantity.Location.X + 31, labelQuantity.Location.Y);
                this.labelQuantity.Location = p2;

                System.Drawing.Point p3 = new System.Drawing.Point(textBoxTaiwanFutureQuantity.Location.X + 31, textBoxTaiwanFutureQuantity.Location.Y);
                this.textBoxTaiwanFutureQuantity.Location = p3;

                System.Drawing.Point p4 = new System.Drawing.Point(comboBoxTaiwanFutureName.Location.X + 31, comboBoxTaiwanFutureName.Location.Y);
                this.comboBoxTaiwanFutureName.Location = p4;

                label42.Visible = false;
                label43.Visible = false;
                label44.Visible = false;

                System.Drawing.Point p5 = new System.Drawing.Point(labComShow.Location.X + 31, labComShow.Location.Y);
                this.labComShow.Location = p5;
                this.fsButton5.Enabled = true;

                // TIMDtY and TIMDtN were enabled just above, so this test holds here. The restored
                // radio choice then follows checkBox4: checked selects TIMDtY, unchecked selects
                // TIMDtN.
                if (TIMDtY.Enabled == true && TIMDtN.Enabled == true)
                {
                    if (this.checkBox4.Checked == true)
                    {
                        TIMDtY.Checked = true;
                    }
                    else
                    {
                        TIMDtN.Checked = true;
                    }
                }
            }

            // Keeps only the text before the first space in the future name, for example "ABC DEF"
            // becomes "ABC". Text without a space is assigned back unchanged. Focus then returns
            // to that combo in both modes.
            if (comboBoxTaiwanFutureName.Text.IndexOf(" ") != -1)
                this.comboBoxTaiwanFutureName.Text = comboBoxTaiwanFutureName.Text.Substring(0, comboBoxTaiwanFutureName.Text.IndexOf(" "));
            else
                this.comboBoxTaiwanFutureName.Text = comboBoxTaiwanFutureName.Text;

            this.comboBoxTaiwanFutureName.Focus();
        }

        /// <summary>
        /// Both Enter in the second month box and leaving that box run the same routine, so the
        /// value is processed whichever way the user moves on.
        /// </summary>
        private void comboBoxTaiwanFutureMonth2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                comboBoxTaiwanFutureMonthEnter2();
        }

        private void comboBoxTaiwanFutureMonth2_Leave(object sender, System.EventArgs e)
        {
            comboBoxTaiwanFutureMonthEnter2();
        }

        /// <summary>
        /// Each tick adds one second to gDT instead of reading the system clock. The displayed time
        /// is therefore gDT's starting value plus the count of ticks.
        /// </summary>
        private void timer2_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            gDT = gDT.AddSeconds(1);
            this.label45.Text = gDT.ToString("yyyy/MM/dd HH:mm:ss");
        }



        #region CA
        private void comboBoxAccount_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The account is looked up by the combo's text in ClientLoginList and becomes the
            // current login. The login fields are copied to the m-fields before CheckCA runs,
            // because CheckCA reads mIDNO.
            ClientLogin.CurrentClientLogin = (ClientLogin)ClientLogin.ClientLoginList[comboBoxAccount.Text];
            mUK = ClientLogin.CurrentClientLogin.xmlUK;
            mLoginName = ClientLogin.CurrentClientLogin.LoginName;
            mUserName = ClientLogin.CurrentClientLogin.xmlUserName;
            mCompany = ClientLogin.CurrentClientLogin.xmlCOMPANY;
            mActRight = ClientLogin.CurrentClientLogin.ActRight;
            mActClass = ClientLogin.CurrentClientLogin.ActClass;
            mIDNO = ClientLogin.CurrentClientLogin.IDNO;
            mACTNO = ClientLogin.CurrentClientLogin.Actno;
            this.labelUserName.Text = mUserName;
            CheckCA();
        }

        /// <summary>
        /// Runs only for the Rensaren company. For any other company the order buttons keep
        /// whatever state they had.
        /// </summary>
        private void CheckCA()
        {
            // Tries up to three certificate subjects in a fixed order. Each is a block of issuer
            // lines joined to a CN line built from mIDNO. Each later attempt runs only if the
            // previous one left a non-zero error code, so the first subject that passes the
            // "CHECK" call stops the search.
            if (AppSets.Company == AppSets.Companys.Rensaren)
            {
                try
                {
                    PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=OBBERA-CA\nOU=OBBERA\n";
                    PRF_CA_CN = "CN = TW" + mIDNO + " Obbera";
                    string subject = PRF_CA_SUBJECT + PRF_CA_CN;
                    Psc.FSCAPISign
                        ("CHECK",
                        subject,
                        FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO,
                        0);

                    if (Psc.GetErrorCode() != 0)
                    {
                        PRF_CA_SUBJECT = "C=TW\nO=TaiOne International Ltd.\nOU=eLeader Global Class3 CA\nOU=OBBERA\n";
                        PRF_CA_CN = "CN = TW" + mIDNO + " Obbera";
                        subject = PRF_CA_SUBJECT + PRF_CA_CN;
                        Psc.FSCAPISign
                            ("CHECK",
                            subject,
                            FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO,
                            0);
                    }
                    if (Psc.GetErrorCode() != 0)
                    {
                        PRF_CA_SUBJECT = "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n";
                        PRF_CA_CN = "CN = " + mIDNO;
                        subject = PRF_CA_SUBJECT + PRF_CA_CN;
                        Psc.FSCAPISign
                            ("CHECK",
                            subject,
                            FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO,
                            0);
                    }
                    
                    // Only the error code from the last attempt made decides the result. Failure
                    // disables fsButton3, 5, 8, 9, 13 and 14; success enables the same six
                    // buttons.
                    if (Psc.GetErrorCode() != 0)
                    {
                        // The literal text is overwritten at once by the localized string, so only
                        // the LocalString value is ever displayed.
                        this.CertMsg.Text = "[*CA讀取失敗]";
                        this.CertMsg.Text = LocalString.GetString("CAFail");
                        this.CertMsg.ForeColor = System.Drawing.Color.Red;
                        this.fsButton13.Enabled = false;
                        this.fsButton14.Enabled = false;
                        this.fsButton8.Enabled = false;
                        this.fsButton9.Enabled = false;
                        this.fsButton3.Enabled = false;
                        this.fsButton5.Enabled = false;
                    }
                    else
                    {
                        this.CertMsg.Text = "[*CA讀取成功]";
                        this.CertMsg.Text = LocalString.GetString("CASuccess");
                        this.CertMsg.ForeColor = System.Drawing.Color.MidnightBlue;
                        this.fsButton13.Enabled = true;
                        this.fsButton14.Enabled = true;
                        this.fsButton8.Enabled = true;
                        this.fsButton9.Enabled = true;
                        this.fsButton3.Enabled = true;
                        this.fsButton5.Enabled = true;

                    }

                    // The ProcessOrder_CA_Check_Event callback runs after both success and failure, and it runs after the
                    // buttons are updated.
                    if (ProcessOrder_CA_Check_Event != null)
                        ProcessOrder_CA_Check_Event();
                }
                catch (Exception ex)
                {
                    // Any exception in the checks shows its full text in a message box. In that
                    // case the buttons and ProcessOrder_CA_Check_Event are left as they were.
                    MessageBox.Show(ex.ToString());
                }
            }        
        }
        #endregion


        #region 期貨EnterKey

        /// <summary>
        /// With Enter-to-send mode on, clicking a price of at least two characters moves the caret
        /// to the end with nothing selected. A one-character price keeps the click's own caret
        /// placement. The option box uses one character as its threshold.
        /// </summary>
        private void textBoxTaiwanFuturePrice_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (textBoxTaiwanFuturePrice.Text != "" & this.FCHK_Enter.Checked == true)
            {
                if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                    textBoxTaiwanFuturePrice.Select(textBoxTaiwanFuturePrice.Text.Length, 0);
            }
        }

        /// <summary>
        /// Keys 97 to 122 are a to z and 65 to 91 are A to Z plus '['. b, B, z, Z or '/' run the
        /// buy click. s, S, x, X or '*' run the sell click. d or D cancels all orders with trace
        /// flag "0". Every key in this set is swallowed, so letters never reach the price text, and
        /// unmapped letters do nothing.
        /// </summary>
        private void textBoxTaiwanFuturePrice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar >= 97 && e.KeyChar <= 122 || e.KeyChar >= 65 && e.KeyChar <= 91 || e.KeyChar.ToString() == "/" || e.KeyChar.ToString() == "*")
            {
                if (e.KeyChar == 'b' || e.KeyChar == 'B' || e.KeyChar == 'z' || e.KeyChar == 'Z' || e.KeyChar.ToString()[0] == 47/*'/'*/)
                {
                    fsButton1_Click(sender, e);
                    textBoxTaiwanFuturePrice.Focus();
                    if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                        textBoxTaiwanFuturePrice.Select(textBoxTaiwanFuturePrice.Text.Length, 0);
                }
                else if (e.KeyChar == 's' || e.KeyChar == 'S' || e.KeyChar == 'x' || e.KeyChar == 'X' || e.KeyChar.ToString() == "*")
                {
                    fsButton2_Click(sender, e);
                    textBoxTaiwanFuturePrice.Focus();
                    if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                        textBoxTaiwanFuturePrice.Select(textBoxTaiwanFuturePrice.Text.Length, 0);
                }
                else if (e.KeyChar == 'd' || e.KeyChar == 'D')
                {
                    this.CancelAll("0");
                    textBoxTaiwanFuturePrice.Focus();
                    if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                        textBoxTaiwanFuturePrice.Select(textBoxTaiwanFuturePrice.Text.Length, 0);
                }
                else if (e.KeyChar.ToString() == "-" && Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.Order_SpecRight) == ClientLogin.SpecFuncRightLevel.x)
                {
                    this.CancelAll("0");
                    textBoxTaiwanFuturePrice.Focus();
                    if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                        textBoxTaiwanFuturePrice.Select(textBoxTaiwanFuturePrice.Text.Length, 0);
                }
                e.Handled = true;
            }
            else if (e.KeyChar.ToString() == "-")
            {
                if (Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.Order_SpecRight) == ClientLogin.SpecFuncRightLevel.x)
                {
                    this.CancelAll("0");
                    textBoxTaiwanFuturePrice.Focus();
                    if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                        textBoxTaiwanFuturePrice.Select(textBoxTaiwanFuturePrice.Text.Length, 0);
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            else
            {
                e.Handled = false;
            }

            // This check runs after the key mapping above, whatever branch was taken. With
            // FCHK_Enter off, Enter runs textBoxTaiwanFuturePriceEnter on the UI thread. With it
            // on, sendOrderTIM runs on a new thread stored in thdTemp, replacing any earlier
            // reference, and OrderTimer starts.
            if (e.KeyChar == '\r')
            {
                if (this.FCHK_Enter.Checked == false)
                {
                    textBoxTaiwanFuturePriceEnter();
                }
                else
                {
                    if (textBoxTaiwanFuturePrice.Text.Length >= 2)
                        textBoxTaiwanFuturePrice.Select(textBoxTaiwanFuturePrice.Text.Length, 0);

                    thdTemp = new Thread(new ThreadStart(sendOrderTIM));
                    thdTemp.Start();
                    OrderTimer.Start();
                }
            }
        }
        #endregion

        #region 選擇權EnterKey

        /// <summary>
        /// Maps keys the same way as the Taiwan futures price box, but buys through fsButton6 and
        /// sells through fsButton7. It moves the caret to the end once the text has one or more
        /// characters.
        /// </summary>
        private void textBoxOptionPrice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar >= 97 && e.KeyChar <= 122 || e.KeyChar >= 65 && e.KeyChar <= 91 || e.KeyChar.ToString() == "/" || e.KeyChar.ToString() == "*")
            {
                if (e.KeyChar == 'b' || e.KeyChar == 'B' || e.KeyChar == 'z' || e.KeyChar == 'Z' || e.KeyChar.ToString()[0] == 47/*'/'*/)
                {
                    fsButton6_Click(sender, e);
                    textBoxOptionPrice.Focus();
                    if (textBoxOptionPrice.Text.Length >= 1)
                        textBoxOptionPrice.Select(textBoxOptionPrice.Text.Length, 0);
                }
                else if (e.KeyChar == 's' || e.KeyChar == 'S' || e.KeyChar == 'x' || e.KeyChar == 'X' || e.KeyChar.ToString() == "*")
                {
                    fsButton7_Click(sender, e);
                    textBoxOptionPrice.Focus();
                    if (textBoxOptionPrice.Text.Length >= 1)
                        textBoxOptionPrice.Select(textBoxOptionPrice.Text.Length, 0);
                }
                else if (e.KeyChar == 'd' || e.KeyChar == 'D')
                {
                    this.CancelAll("0");
                    textBoxOptionPrice.Focus();
                    if (textBoxOptionPrice.Text.Length >= 1)
                        textBoxOptionPrice.Select(textBoxOptionPrice.Text.Length, 0);
                }
                else if (e.KeyChar.ToString() == "-" && Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.Order_SpecRight) == ClientLogin.SpecFuncRightLevel.x)
                {
                    this.CancelAll("0");
                    textBoxOptionPrice.Focus();
                    if (textBoxOptionPrice.Text.Length >= 1)
                        textBoxOptionPrice.Select(textBoxOptionPrice.Text.Length, 0);

                }
                e.Handled = true;
            }
            else if (e.KeyChar.ToString() == "-")
            {
                if (Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.Order_SpecRight) == ClientLogin.SpecFuncRightLevel.x)
                {
                    this.CancelAll("0");
                    textBoxOptionPrice.Focus();
                    if (textBoxOptionPrice.Text.Length >= 1)
                        textBoxOptionPrice.Select(textBoxOptionPrice.Text.Length, 0);
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            else
            {
                e.Handled = false;
            }

            // With OCHK_Enter off, Enter with an empty box does nothing. A price that float.Parse
            // accepts, such as "12.5", moves focus to the market-price checkbox. Text it rejects,
            // such as pasted "12a", shows the parse message, clears the box and keeps focus there.
            // With OCHK_Enter on, sendOrderOPT runs on a new thread.
            if (e.KeyChar == '\r')
            {
                if (this.OCHK_Enter.Checked == false)
                {
                    if (textBoxOptionPrice.Text != "")
                    {
                        try
                        {
                            float.Parse(textBoxOptionPrice.Text);
                            checkBoxOptionMarketPrice.Focus();
                        }
                        catch (Exception ey)
                        {
                            MessageBox.Show(ey.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            textBoxOptionPrice.Text = "";
                            textBoxOptionPrice.Focus();
                        }
                    }
                }
                else
                {
                    if (textBoxOptionPrice.Text.Length >= 1)
                        textBoxOptionPrice.Select(textBoxOptionPrice.Text.Length, 0);

                    thdTemp = new Thread(new ThreadStart(sendOrderOPT));
                    thdTemp.Start();
                    OrderTimer.Start();
                }
            }
        }


        private void textBoxOptionPrice_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (textBoxOptionPrice.Text != "" & this.OCHK_Enter.Checked == true)
            {
                if (textBoxOptionPrice.Text.Length >= 1)
                    textBoxOptionPrice.Select(textBoxOptionPrice.Text.Length, 0);
            }
        }

        #endregion

        #region 境外期貨EnterKey

        private void textBoxWorldFuturePrice_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (textBoxWorldFuturePrice.Text != "" & this.GLCHK_Enter.Checked == true)
            {
                if (textBoxWorldFuturePrice.Text.Length >= 2)
                    textBoxWorldFuturePrice.Select(textBoxWorldFuturePrice.Text.Length, 0);
            }
        }

        /// <summary>
        /// Uses the same key map as the other price boxes, with fsButton11 and fsButton12. Here the
        /// refocus and caret move run once after the whole mapped set, so unmapped letters also
        /// move the caret to the end. The '-' cancel in the else branch below does not refocus.
        /// </summary>
        private void textBoxWorldFuturePrice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar >= 97 && e.KeyChar <= 122 || e.KeyChar >= 65 && e.KeyChar <= 91 || e.KeyChar.ToString() == "/" || e.KeyChar.ToString() == "*")
            {
                if (e.KeyChar == 'b' || e.KeyChar == 'B' || e.KeyChar == 'z' || e.KeyChar == 'Z' || e.KeyChar.ToString()[0] == 47/*'/'*/)
                {
                    fsButton11_Click(sender, e);
                }
                else if (e.KeyChar == 's' || e.KeyChar == 'S' || e.KeyChar == 'x' || e.KeyChar == 'X' || e.KeyChar.ToString() == "*")
                {
                    fsButton12_Click(sender, e);
                }
                else if (e.KeyChar == 'd' || e.KeyChar == 'D')
                {
                    this.CancelAll("0");
                }
                else if (e.KeyChar.ToString() == "-" && Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.Order_SpecRight) == ClientLogin.SpecFuncRightLevel.x)
                {
                    this.CancelAll("0");
                }
                textBoxWorldFuturePrice.Focus();
                if (textBoxWorldFuturePrice.Text.Length >= 2)
                    textBoxWorldFuturePrice.Select(textBoxWorldFuturePrice.Text.Length, 0);
                e.Handled = true;
            }
            else if (e.KeyChar.ToString() == "-")
            {
                if (Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.Order_SpecRight) == ClientLogin.SpecFuncRightLevel.x)
                {
                    this.CancelAll("0");
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            else
            {
                e.Handled = false;
            }

            if (e.KeyChar == '\r')
            {
                if (this.GLCHK_Enter.Checked == false)
                {
                    if (textBoxWorldFuturePrice.Text != "")
                    {
                        try
                        {
                            float.Parse(textBoxWorldFuturePrice.Text);
                            // After a valid price, focus goes to the second price box when it is
                            // visible, and otherwise to the limit radio button.
                            if (textBoxWorldFuturePrice2.Visible == false)
                            {
                                this.radioPriceLMT.Focus();
                                radioPriceLMT.Select();
                            }
                            else
                            {
                                textBoxWorldFuturePrice2.Focus();
                                textBoxWorldFuturePrice2.Select();
                            }
                        }
                        catch (Exception ey)
                        {
                            MessageBox.Show(ey.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            textBoxWorldFuturePrice.Text = "";
                            textBoxWorldFuturePrice.Focus();
                        }
                    }
                }
                else
                {
                    if (textBoxWorldFuturePrice.Text.Length >= 2)
                        textBoxWorldFuturePrice.Select(textBoxWorldFuturePrice.Text.Length, 0);

                    // In Enter-to-send mode, sendOrder runs on a new thread stored in thdTemp, as
                    // the other two boxes do with their own send routines.
                    thdTemp = new Thread(new ThreadStart(sendOrder));
                    thdTemp.Start();
                    OrderTimer.Start();
                }
            }
        }
        #endregion

        /// <summary>
        /// Cancels every deletable order. When ReportGrid.DelCHKValue is "1" the user must confirm
        /// first, and Cancel stops before any work is done. CanTraceFlag is stored in CanTrace for
        /// TraceOrder2, and the key handlers in this file always pass "0".
        /// </summary>
        public void CancelAll(string CanTraceFlag)
        {
            if (ReportGrid.DelCHKValue == "1")
            {
                if (MessageBox.Show("確定要執行全部委託單刪除！", "確認訊息視窗", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    return;
            }

            // On the API channel, cancelling is handed to SendCancelOrderALL_API_Event and runs asynchronously, then the
            // method returns. No local order list is built, and nothing happens if SendCancelOrderALL_API_Event is null.
            if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.API)
            {
                if (SendCancelOrderALL_API_Event != null)
                    SendCancelOrderALL_API_Event.BeginInvoke(null, null);

                return;
            }

            // Rows whose del column holds the delete marker are the only orders sent for
            // cancelling.
            DataRow[] result = dtReports.Select("del = '刪'");

            string ordnoList = "";
            foreach (DataRow row in result)
            {
                // Every number gets a leading comma, which the Substring below removes. For
                // example, rows A1 and B2 give ",A1,B2" and then "A1,B2".
                ordnoList = ordnoList + "," + row["ordno"];
            }

            if (ordnoList != "")
            {
                ordnoList = ordnoList.Substring(1);
                // POrdnoList and CanTrace are fields that TraceOrder2 reads on its own thread, so
                // they must be set before the thread starts. The thread runs at Highest priority
                // and OrderTimer starts alongside it.
                POrdnoList = ordnoList;
                CanTrace = CanTraceFlag;
                thdTemp = new Thread(new ThreadStart(TraceOrder2));
                thdTemp.Priority = ThreadPriority.Highest;
                thdTemp.Start();
                OrderTimer.Start();
            }
            else
            {
                // With no deletable rows, the user is told instead, and no thread or timer is
                // started.
                MessageBox.Show("沒有可供刪除的委託單，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }
        }
    }
}
