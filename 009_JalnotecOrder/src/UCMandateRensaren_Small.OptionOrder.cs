/*
 * Sends option orders built from this control's form inputs. The click handler disables both order
 * buttons, shows the busy caption and starts a thread whose first act is to Invoke sendOrderOPT
 * back onto the UI thread. sendOrderOPT checks the user level and the form, may ask for
 * confirmation, then fills either a two-leg TaiwanOptionSpreadOrder or a single TaiwanOptionOrder.
 * It runs the optional RMCheck filter and sends the order through SendMessage. Single-contract
 * orders can instead go out as a pipe-delimited string through SendOrder_API_Event when the BOS
 * order channel is selected. Each exit path sets both buttons back to the "下單" caption and enables
 * them.
 */
using System;
using System.Windows.Forms;
using Jalnotec.UI;
using C1.Win.C1FlexGrid;
using Jalnotec.Client;
using System.Drawing.Drawing2D;
using System.Threading;
using DALREBEX.GALDELOR;
using Jalnotec.Messages;
using DALREBEX.GALDELOR.RM;
using Microsoft.VisualBasic;
using System.Net.NetworkInformation;
using fsButton;
using System.Security.Cryptography.X509Certificates;
namespace Jalnotec.Order
{
    public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Runs the whole order flow: validation, confirmation, building the request, risk check,
        /// then sending. Every early return restores buttonOptionOrder and fsButton8 itself,
        /// because the click handler left them disabled.
        /// </summary>
        private void sendOrderOPT()
        {
            // Started on a worker thread; controls and dialogs belong to the UI thread.
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the worker thread only waits while the body runs on
                // the UI thread. The return stops the body from running a second time on the
                // worker.
                this.Invoke(new MethodInvoker(sendOrderOPT));
                return;
            }
            //送出之前檢查帳號等級是否為1B，如為1B則此帳號禁止使用下單功能
            bool bUserLvlCheck = UserLvlCheck();
            if (bUserLvlCheck == false)
            {
                this.buttonOptionOrder.Text = "下單";
                this.buttonOptionOrder.Enabled = true;
                this.fsButton8.Text = "下單";
                this.fsButton8.Enabled = true;
                return;
            }
            // checkBoxOptionMin selects spread mode. A single contract needs quantity, name, month
            // and strike. A spread also needs the second month and second strike.
            if (checkBoxOptionMin.Checked == false)
            {
                if( textBoxOptionQuantity.Text == "" ||
                    comboBoxOptionName.Text == "" ||
                    comboBoxOptionMonth1.Text == "" ||
                    comboBoxStrikePrice1.Text == "" 
                    )
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    textBoxTaiwanFutureQuantity.Focus();
                    this.buttonOptionOrder.Text = "下單";
                    this.buttonOptionOrder.Enabled = true;
                    this.fsButton8.Text = "下單";
                    this.fsButton8.Enabled = true;
                    return;
                }
            }
            else
            {
                // Only empty text is rejected. Non-empty values, numeric or not, are passed on to
                // the order objects as typed.
                if( textBoxOptionQuantity.Text == "" ||
                    comboBoxOptionName.Text == "" ||
                    comboBoxOptionMonth1.Text == "" ||
                    comboBoxStrikePrice1.Text == "" ||
                    txtBoxOptionMonth2.Text == "" ||
                    comboBoxStrikePrice2.Text == ""
                    )
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    textBoxTaiwanFutureQuantity.Focus();
                    this.buttonOptionOrder.Text = "下單";
                    this.buttonOptionOrder.Enabled = true;
                    this.fsButton8.Text = "下單";
                    this.fsButton8.Enabled = true;
                    return;
                }
            }
            // A price is required only for limit orders. For market orders the price box is
            // disabled and a price of "0" is sent later.
            if (!checkBoxOptionMarketPrice.Checked)
            {
                if (textBoxOptionPrice.Text == "")
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    textBoxOptionPrice.Focus();
                    this.buttonOptionOrder.Text = "下單";
                    this.buttonOptionOrder.Enabled = true;
                    this.fsButton8.Text = "下單";
                    this.fsButton8.Enabled = true;
                    return;
                }
            }

            string temp = "";
            // The confirmation dialog appears only when OCHK is checked. Otherwise the order goes
            // straight on to the build step.
            if (OCHK.Checked)
            {
                if( radioButtonBuyOpt.Checked)
                {
                    temp = " (買Buy) ";
                }
                else
                {
                    temp = " (賣Sell) "; 
                }

                if (checkBoxOptionMarketPrice.Checked)
                {
                    temp = "是否送出委託單" + temp + "？\n" + "請注意！此筆為市價單！";
                }
                else
                {
                    temp = "是否送出委託單" + temp + "？";
                }
                // The text is built in order: the prompt with the side (plus a market warning),
                // the label24 caption with name and month, the strike with CALL or PUT, then
                // quantity and comboNewOrder. It ends with the order type and, for limit orders,
                // the price.
                temp = temp + "\n\n" + ((Label)label24).Text + comboBoxOptionName.Text + " " +
                                     comboBoxOptionMonth1.Text;
                // If neither OptCall nor OptPut is checked, no strike line is added. For spreads,
                // only the first leg is described.
                if(OptCall.Checked)
                {
                    temp = temp + "\n\n" + comboBoxStrikePrice1.Text + " CALL" ; 
                }
                if(OptPut.Checked)
                {
                    temp = temp + "\n\n" + comboBoxStrikePrice1.Text + " PUT";
                }
                temp = temp + "  " + textBoxOptionQuantity.Text + " 口 " + comboNewOrder.Text; 
                if (!checkBoxOptionMarketPrice.Checked)
                {
                    temp = temp + "\n\n委託別:限價單LMT"; 
                    temp = temp + "\n\n委託價:" + textBoxOptionPrice.Text;
                }
                else if (checkBoxOptionMarketPrice.Checked)
                {
                    temp = temp + "\n\n委託別:市價單MKT"; 
                }
                MsgForm msgform = new MsgForm(temp);

                string Mode;
                if (this.radioButtonBuyOpt.Checked)
                {
                    Mode = "B";
                }
                else
                {
                    Mode = "S";
                }
                // FormShow receives "B" or "S" from the buy radio button. A false result means the
                // user declined, so the order is dropped.
                bool FormShowRS = msgform.FormShow(Mode);

                if( FormShowRS == false )
                {
                    this.buttonOptionOrder.Text = "下單";
                    this.buttonOptionOrder.Enabled = true;
                    this.fsButton8.Text = "下單";
                    this.fsButton8.Enabled = true;
                    return;
                }
            }
            // The spread branch sends one TaiwanOptionSpreadOrder that carries two legs. Fields
            // ending in 1 are taken from the first-leg controls and fields ending in 2 from the
            // second-leg controls.
            if (checkBoxOptionMin.Checked)
            {
                TaiwanOptionSpreadOrder TOSO = new TaiwanOptionSpreadOrder();
                TOSO.PRF_CA_CN = PRF_CA_CN;
                TOSO.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                //下單時間增加毫秒部分
                string ms = "";
                ms = System.DateTime.Now.Millisecond.ToString();
                // PadLeft keeps the milliseconds three digits wide: a Millisecond of 7 becomes
                // "007", so the stamp ends ".007" rather than ".7".
                ms = ms.PadLeft(3, '0');

				string month1 = "";
                // T01, T02 and T03 each take a fresh DateTime.Now reading formatted to seconds.
                // Each is given the same millisecond suffix captured above.
                month1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;

                string month2 = "";
                month2 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;

                string month3 = "";
                month3 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;

                // The query string carries the user IP, mUK and the three timestamps. Values are
                // concatenated without URL encoding.
                TOSO.sendURL = msendURL + "/GLProject/processOptOrderAll.aspx?&vip=" +
                    ClientLogin.CurrentClientLogin.UserIP + "&UK=" + mUK + "&ap=N&app=MyOption&T01=" + month1 + "&T02=" + month2 + "&T03=" + month3;

                TOSO.company = this.mCompany;
                TOSO.actno = this.mACTNO;
                TOSO.actname = this.mUserName;
                // The spread type is the combo index plus one. SelectedIndex 0 gives "1", and with
                // nothing selected, -1 gives "0".
                TOSO.spread = (this.comboBoxSpreadType.SelectedIndex + 1).ToString();
                // DAY maps to "0", IOC to "2" and FOK to "1". Any other text leaves opens
                // unassigned on this object.
                switch (comboBoxOrderMode.Text)
                {
                    case "DAY":
                        TOSO.opens = "0";//0：ROD,1：FOK,2：FAK
                        break;
                    case "IOC":
                        TOSO.opens = "2";//0：ROD,1：FOK,2：FAK
                        break;
                    case "FOK":
                        TOSO.opens = "1";
                        break;
                }
                //下單增加是否新倉
                switch (comboNewOrder.Text)
                {
                    case "新倉":
                        TOSO.neworder = "Y";
                        break;
                    case "平倉":
                        TOSO.neworder = "N"; 
                        break;
                    case "自動":
                        TOSO.neworder = "A";
                        break;
                }
                // Command "0" places a new order, matching the single-contract branch's note where
                // "1" would change the price.
                TOSO.command = "0";
                TOSO.comno1 = this.comboBoxOptionName.Text.Trim();
                TOSO.comym1 = this.comboBoxOptionMonth1.Text;
                TOSO.stkprice1 = this.comboBoxStrikePrice1.Text;
                // The cp and ps fields stay unassigned if neither radio button of the pair is
                // checked.
                if(OptCall.Checked)
                {
                    TOSO.cp1 = "C";
                }
                else if(OptPut.Checked)
                {
                    TOSO.cp1 = "P";
                }
                if(this.radioButtonBuyOpt.Checked)
                {
                    TOSO.ps1 = "B";
                }
                else if(this.radioButtonSellOpt.Checked)
                {
                    TOSO.ps1 = "S";
                }
                TOSO.qty1 = this.textBoxOptionQuantity.Text;
                if (this.checkBoxOptionMarketPrice.Checked)
                {
                    // Order type "1" is market with price "0", and "2" is limit with the typed
                    // price.
                    TOSO.ordtype1 = "1";
                    TOSO.utprice1 = "0";
                }
                else
                {
                    TOSO.ordtype1 = "2";
                    TOSO.utprice1 = this.textBoxOptionPrice.Text;
                }

                // The second leg reuses the first leg's product name. Only its month, strike,
                // call/put and side come from separate controls.
                TOSO.comno2 = this.comboBoxOptionName.Text.Trim();
                TOSO.comym2 = this.txtBoxOptionMonth2.Text;
                TOSO.stkprice2 = this.comboBoxStrikePrice2.Text;
                if(OptCall2.Checked)
                {
                    TOSO.cp2 = "C";
                }
                else if(OptPut2.Checked)
                {
                    TOSO.cp2 = "P";
                }
                if(this.radioButtonBuyOpt2.Checked)
                {
                    TOSO.ps2 = "B";
                }
                else if(this.radioButtonSellOpt2.Checked)
                {
                    TOSO.ps2 = "S";
                }
                // Both legs share one quantity box and one price box, so the two legs always carry
                // equal quantity and the same price setting.
                TOSO.qty2 = this.textBoxOptionQuantity.Text;
                if (this.checkBoxOptionMarketPrice.Checked)
                {
                    TOSO.ordtype2 = "1";
                    TOSO.utprice2 = "0";
                }
                else
                {
                    TOSO.ordtype2 = "2";
                    TOSO.utprice2 = this.textBoxOptionPrice.Text;
                }

                // The order date comes from gDT, not from DateTime.Now.
                TOSO.orddt = gDT.ToString("yyyy/MM/dd");
                TOSO.offset = "";
                TOSO.login = "bos";
                TOSO.Operator = "bos";

                // Exceptions from the risk check, Substring or SendMessage all land in the catch
                // below. The catch logs, shows the message and resets the buttons.
                try
                {
                    //當使用RM時需作RM風控過濾
                    if (DALREBEX.GALDELOR.RM.RMCheck.needRMCheck == true)
                    {
                        // The first seven characters of mACTNO form the account and the next three
                        // form the sub-account. An mACTNO shorter than seven characters, or of
                        // eight or nine, throws here and ends in the catch.
                        string strCutActno = this.mACTNO.Substring(0, 7);//帳號
                        string strSubacno = "";//次帳號
                        if (this.mACTNO.Length > 7)
                            strSubacno = this.mACTNO.Substring(7, 3);
                        string strCombNo = TOSO.comno1;//商品代碼
                        string strComYM = TOSO.comym1;//到期月份
                        string strQty = TOSO.qty1;//送單數量
                        string strPrice = TOSO.utprice1;//單子價格
                        string strBSType = TOSO.ps1;//買賣方向
                        string strStkPrice = TOSO.stkprice1;//執行價格
                        string strCPType = TOSO.cp1; //CALL或PUT
                        string strResult = "";

                        // For spreads, only the first leg's fields are passed to the risk check.
                        // strResult receives the reason text when the check fails.
                        bool bRetRMCheck = DALREBEX.GALDELOR.RM.RMCheck.CheckOrderRight_TISC001(strCutActno, strSubacno, strCombNo, strComYM, strQty, strPrice,
                            strBSType, strStkPrice, strCPType, ref strResult);
                        // A rejected check is shown and logged, and the order is not sent.
                        if (bRetRMCheck == false)
                        {
                            MessageBox.Show("送單風控 : 失敗 " + strResult);
                            WriteLogFile("送單風控 : 失敗 " + strResult);
                            this.buttonOptionOrder.Text = "下單";
                            this.buttonOptionOrder.Enabled = true;
                            this.fsButton8.Text = "下單";
                            this.fsButton8.Enabled = true;
                            return;
                        }
                    }

                    // SendMessage is called only after the optional risk check passes.
                    TOSO.SendMessage();
                }
                catch (System.Exception ex)
                {
                    // After the catch, execution continues to the final reset at the end of the
                    // method, so the buttons are set twice on this path.
                    WriteLogFile("送單失敗 : " + ex.Message);
                    MessageBox.Show("送單失敗 : " + ex.Message);
                    this.buttonOptionOrder.Text = "下單";
                    this.buttonOptionOrder.Enabled = true;
                    this.fsButton8.Text = "下單";
                    this.fsButton8.Enabled = true;
                }
            }
            else//single contract
            {
                // The single-contract branch fills one TaiwanOptionOrder. It uses the same
                // timestamp, order-mode and new/close mappings as the spread branch.
                TaiwanOptionOrder TO = new TaiwanOptionOrder();
                TO.PRF_CA_CN = PRF_CA_CN;
                TO.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                //下單時間增加毫秒部分
                string ms = "";
                ms = System.DateTime.Now.Millisecond.ToString();
                ms = ms.PadLeft(3, '0');
                
                string month1 = "";
                month1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;

                string month2 = "";
                month2 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;

                string month3 = "";
                month3 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;

                // This URL is the same as the spread branch's, with "N" spliced in as a separate
                // literal.
                TO.sendURL = this.msendURL + "/GLProject/processOptOrderAll.aspx?&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&UK=" + mUK + "&ap=" + "N" + "&app=MyOption&T01=" + month1 + "&T02=" + month2 + "&T03=" + month3;

                //Command：1改價 0下單
                TO.command = "0";
                TO.actno = this.mACTNO;
                TO.actname = this.mUserName;
                if (this.checkBoxOptionMarketPrice.Checked)
                {
                    // ordtype drives the later BOS message: "1" writes MKT|0| and anything else
                    // writes LMT with the price.
                    TO.ordtype = "1";//1：市價 2：限價
                    TO.utprice = "0";
                }
                else
                {
                    TO.ordtype = "2";
                    TO.utprice = this.textBoxOptionPrice.Text;
                }
                TO.comno = this.comboBoxOptionName.Text.Trim();
                TO.comym = this.comboBoxOptionMonth1.Text;
                TO.stkprice = comboBoxStrikePrice1.Text;
                //0:ROD 1:FOK 2:FAK
                switch (comboBoxOrderMode.Text)
                {
                    case "DAY":
                        TO.opens = "0";
                        break;
                    case "IOC":
                        TO.opens = "2";
                        break;
                    case "FOK":
                        TO.opens = "1";
                        break;
                }
                //下單增加是否新倉
                switch (comboNewOrder.Text)
                {
                    case "新倉":
                        TO.neworder = "Y";
                        break;
                    case "平倉":
                        TO.neworder = "N";
                        break;
                    case "自動":
                        TO.neworder = "A";
                        break;
                }
                // cp is left unassigned when neither OptCall nor OptPut is checked. That would
                // also leave the product field of the BOS message without its call/put letter.
                if (OptCall.Checked)
                {
                    TO.cp = "C";
                }
                else if (OptPut.Checked)
                {
                    TO.cp = "P";
                }
                TO.qty = this.textBoxOptionQuantity.Text;
                //' ps										買賣指標 ;
                //' ps = B 買進
                //' ps = S 賣出
                if (this.radioButtonBuyOpt.Checked)
                {
                    TO.ps = "B";
                }
                else if (this.radioButtonSellOpt.Checked)
                {
                    TO.ps = "S";
                }
                // actip is fixed at "0", and login and Operator at "bos", in this branch as in the
                // spread branch.
                TO.orddt = gDT.ToString("yyyy/MM/dd");
                TO.company = this.mCompany;
                TO.actip = "0";
                TO.login = "bos";
                TO.Operator = "bos";
                try
                {

                    //當使用RM時需作RM風控過濾
                    if (DALREBEX.GALDELOR.RM.RMCheck.needRMCheck == true)
                    {
                        // This is the same account split as in the spread branch, with the same
                        // exception behavior for short account numbers.
                        string strCutActno = this.mACTNO.Substring(0, 7);//帳號
                        string strSubacno = "";//次帳號
                        if (this.mACTNO.Length > 7)
                            strSubacno = this.mACTNO.Substring(7, 3);
                        string strCombNo = TO.comno;//商品代碼
                        string strComYM = TO.comym;//到期月份
                        string strQty = TO.qty;//送單數量
                        string strPrice = TO.utprice;//單子價格
                        string strBSType = TO.ps;//買賣方向
                        string strStkPrice = TO.stkprice;//執行價格
                        string strCPType = TO.cp; //CALL或PUT
                        string strResult = "";

                        // The single contract's own fields feed the risk check, which must pass
                        // before either sending route is tried.
                        bool bRetRMCheck = DALREBEX.GALDELOR.RM.RMCheck.CheckOrderRight_TISC001(strCutActno, strSubacno, strCombNo, strComYM, strQty, strPrice,
                            strBSType, strStkPrice, strCPType, ref strResult);
                        if (bRetRMCheck == false)
                        {
                            MessageBox.Show("送單風控 : 失敗 " + strResult);
                            WriteLogFile("送單風控 : 失敗 " + strResult);
                            this.buttonOptionOrder.Text = "下單";
                            this.buttonOptionOrder.Enabled = true;
                            this.fsButton8.Text = "下單";
                            this.fsButton8.Enabled = true;
                            return;
                        }
                    }

                    //判斷是否經由另一下單通道送出
                    if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.BOS)
                    {
                        // The BOS route builds one pipe-delimited line in a fixed field order, and
                        // the receiver reads fields by position. The order is: "2", OMS login,
                        // account, company, product, month, type, price, quantity, side,
                        // "mOptions", TIF, open/close, then a closing "   N|$".
                        string P07_message = "";
                        //取業務員代號、帳號、公司代號資訊
                        string strOMSUId = ClientLogin.CurrentClientLogin.OMS_Login;
                        // The leading "2|" is the first field. It is followed by the OMS login
                        // from the current ClientLogin.
                        P07_message = P07_message + "2|" + strOMSUId + "|";
                        P07_message = P07_message + mACTNO + "|";
                        P07_message = P07_message + this.mCompany + "|";
                        // Product, call/put and strike are joined into one field. For example,
                        // comno "ABC", cp "C" and strike "100" give "ABCC100|".
                        P07_message = P07_message + TO.comno + TO.cp + TO.stkprice + "|";
                        P07_message = P07_message + TO.comym + "|";
                        //下單類別(市價單=MKT、限價單類：LMT)
                        if (TO.ordtype == "1")
                        {
                            // For market orders the price field is "0". For limit orders it is the
                            // typed price, which is not checked for being numeric.
                            P07_message = P07_message + "MKT|" ;
                            P07_message = P07_message + "0|" ; //市價單時傳0
                        }
                        else
                        {
                            P07_message = P07_message + "LMT|";
                            P07_message = P07_message + TO.utprice + "|" ; //下單價格
                        }
                        //商品口數
                        P07_message = P07_message + TO.qty + "|";
                        //B/S
                        if (TO.ps == "B")
                        {
                            // If ps is neither "B" nor "S", no side field is written, and every
                            // later field moves one position earlier.
                            P07_message = P07_message + "B|";
                        }
                        else if (TO.ps == "S")
                        {
                            P07_message = P07_message + "S|";
                        }
                        P07_message = P07_message + "mOptions|"; //下檔商品

                        //TIF
                        switch (comboBoxOrderMode.Text)
                        {
                            // The TIF labels here (tifROD, tifIOC, tifFOK) differ from the numeric
                            // opens codes set on the order object. Any other order-mode text
                            // writes no field.
                            case "DAY":
                                P07_message = P07_message + "tifROD|"; //ROD
                                break;
                            case "IOC":
                                P07_message = P07_message + "tifIOC|"; //IOC
                                break;
                            case "FOK":
                                P07_message = P07_message + "tifFOK|"; //FOK
                                break;
                        }

                        //開平倉
                        switch (comboNewOrder.Text)
                        {
                            // Only 新倉 and 平倉 write a field. 自動, which sets neworder "A" on the
                            // object, adds nothing to this message.
                            case "新倉":
                                P07_message = P07_message + "peOpen|";
                                break;
                            case "平倉":
                                P07_message = P07_message + "peClose|";
                                break;
                        }

                        // The trailing "   N|$" ends the message, and "$" is its final character.
                        P07_message = P07_message + "   N|$";

                        // When SendOrder_API_Event is null, nothing goes out on this channel, yet the method still
                        // returns here, so TO.SendMessage is never reached either.
                        if (SendOrder_API_Event != null)
                            SendOrder_API_Event.BeginInvoke(P07_message, null, null);
                        // The BeginInvoke call queues delivery and does not wait for it. The
                        // buttons are therefore reset right away, before the message is delivered.
                        this.buttonOptionOrder.Text = "下單";
                        this.buttonOptionOrder.Enabled = true;
                        this.fsButton8.Text = "下單";
                        this.fsButton8.Enabled = true;
                        return; //若為AP下單則離開此SUB不再進行原本IQ的動作
                    }
                    
                    // This route is reached only when the order channel is not BOS.
                    TO.SendMessage();
                }
                catch (System.Exception ex)
                {
                    // This catch mirrors the spread branch: log first, then show the message. The
                    // method then falls through to the final reset.
                    WriteLogFile("送單失敗 : " + ex.Message);
                    MessageBox.Show("送單失敗 : " + ex.Message);
                    this.buttonOptionOrder.Text = "下單";
                    this.buttonOptionOrder.Enabled = true;
                    this.fsButton8.Text = "下單";
                    this.fsButton8.Enabled = true;
                }

            }
            // This is the normal end of both branches. It also runs after either catch block, and
            // it re-enables the buttons that the click handler disabled.
            this.buttonOptionOrder.Text = "下單";
            this.buttonOptionOrder.Enabled = true;
            this.fsButton8.Text = "下單";
            this.fsButton8.Enabled = true;
        }

        /// <summary>
        /// Disables both order buttons and gives them the busy caption before starting the thread.
        /// A repeated click cannot start a second send until sendOrderOPT re-enables them.
        /// </summary>
        private void buttonOptionOrder_Click(object sender, System.EventArgs e)
        {
            this.buttonOptionOrder.Text = "傳送";
            this.buttonOptionOrder.Enabled = false;
            this.fsButton8.Text = "傳送";
            this.fsButton8.Enabled = false;

            // Each click replaces thdTemp with a new thread. Because sendOrderOPT immediately
            // Invokes onto the UI thread, this thread mainly waits for that call to finish.
            thdTemp = new System.Threading.Thread(new ThreadStart(sendOrderOPT));
            thdTemp.Start();
            // OrderTimer is started right after the thread starts, without waiting for the order
            // to finish.
            OrderTimer.Start();
        }
        /// <summary>
        /// Disabling the price box for market orders matches the validation above. There the price
        /// is required only when the market checkbox is cleared.
        /// </summary>
        private void checkBoxOptionMarketPrice_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBoxOptionMarketPrice.Checked)
            {
                textBoxOptionPrice.Enabled = false;
            }
            else
            {
                textBoxOptionPrice.Enabled = true;
            }
        }
	}
}
