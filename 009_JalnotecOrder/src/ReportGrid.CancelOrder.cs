/*
 * Handles cancel and modify requests for orders listed in the mDtReports table behind the report
 * grid. dataGridMouseUp is the entry point. For OMS rows on the API order channel it raises
 * SendCancelOrderSingle_API_Event without waiting. For every other row it stores the key and order
 * number in CXLKey and CXLOrdno and starts a high-priority thread that runs CancelOrder.
 * CancelOrder finds the newest row for that order, picks a request type from the row's cp and exh
 * columns, fills it from the row, the current login and the dialog reply, and calls SendMessage on
 * it. ChangeLanguage reloads localized strings and redraws the grid.
 */
using System;
using System.Data;
using System.Timers;
using System.Threading;
using System.Windows.Forms;

using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.Order;

using C1.Win.C1FlexGrid;
using DALREBEX.GALDELOR;

namespace Jalnotec.Order
{
	public partial class ReportGrid : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Key 0 cancels and Key 1 modifies. The ordno must match the table's ordno column exactly,
		/// and note only matters when the API channel is active. Other key values send nothing on
		/// the API path, and CancelOrder ignores them as well.
		/// </summary>
		public void dataGridMouseUp(int Key, string ordno, string note) 
		{
            // Only rows tagged OMS on the API channel take this path, and it ends in a return, so
            // none of the thread-based sending below runs for them.
            if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.API && note == "OMS")
            {
                if (Key == 0)
                {
                    DataRow[] rows;
                    // The lookup only checks that the order is still in the table; the event
                    // receives the order number, not the row.
                    rows = mDtReports.Select("ordno = '" + ordno.ToString() + "'", "ordtime desc,ordno desc");
                    if (rows.Length > 0)
                    {
                        // BeginInvoke runs the handler on a thread-pool thread, and this method
                        // does not wait for it. A cancel passes the key as text and a fixed
                        // payload of "0".
                        if (SendCancelOrderSingle_API_Event != null) SendCancelOrderSingle_API_Event.BeginInvoke(Key.ToString(), ordno, "0", null, null);
                    }
                }
                else if (Key == 1)
                {
                    DataRow[] rows;
                    rows = mDtReports.Select("ordno = '" + ordno.ToString() + "'", "ordtime desc,ordno desc");
                    if (rows.Length > 0)
                    {
                        // The dialog returns a pipe-separated string. An empty reply, or a first
                        // field other than 0 or 1, returns without raising the event.
                        string DelorMdy = ShowDelChgMsgForm(rows);
                        string[] sDelorMdy = DelorMdy.Split('|');

                        if (DelorMdy == "" || (sDelorMdy[0] != "0" && sDelorMdy[0] != "1")) return;

                        if (sDelorMdy[0] == "0")
                        {
                            // Quantity change: a reply of "0|5" becomes the payload "5|||", which
                            // is the new quantity followed by three empty fields.
                            if (SendCancelOrderSingle_API_Event != null) SendCancelOrderSingle_API_Event.BeginInvoke(Key.ToString(), ordno, sDelorMdy[1] + "|||", null, null);
                            return;
                        }
                        else if (sDelorMdy[0] == "1")
                        {
                            // Price change reorders the reply fields. A reply "1|A|B|C" becomes
                            // "0|C|B|A", so the handler receives a zero quantity, then reply
                            // fields 3, 2 and 1.
                            string PriceChg = "0|" + sDelorMdy[3] + "|" + sDelorMdy[2] + "|" + sDelorMdy[1];
                            if (SendCancelOrderSingle_API_Event != null) SendCancelOrderSingle_API_Event.BeginInvoke(Key.ToString(), ordno, PriceChg, null, null);
                        }
                    }
                }
                return;
            }

			// CancelOrder takes no parameters, so the request is handed over through these fields,
			// which the new thread reads when it starts.
			CXLKey= Key;
			CXLOrdno = ordno;

			// The work runs off the calling thread at Highest priority, and this method goes on as
			// soon as the thread has started.
			thdTemp = new Thread(new ThreadStart(CancelOrder));
			thdTemp.Priority = ThreadPriority.Highest; 
			thdTemp.Start();

			// OrderTimer is started right after the thread is launched, without waiting for
			// CancelOrder to finish.
			OrderTimer.Start();
		}
        /// <summary>
        /// Runs on the thread started by dataGridMouseUp. For Key 0 it can show a confirmation box
        /// and then builds one of three cancel requests. For Key 1 it asks ShowDelChgMsgForm for
        /// the change and builds one of two modify requests. Each request is filled field by field
        /// from rows[0] and sent with SendMessage. Only rtn is read back afterwards.
        /// </summary>
        public void CancelOrder()
        {
            // Copies the handed-over fields into locals at entry, so the rest of the method works
            // with one key and one order number.
            int Key = CXLKey;
            string ordno = CXLOrdno;

            if (Key == 0)
            {
                DataRow[] rows;
                // Sorting by ordtime and then ordno, both descending, puts the newest matching row
                // first, and every field below is taken from rows[0].
                rows = mDtReports.Select("ordno = '" + ordno.ToString() + "'", "ordtime desc,ordno desc");

                if (rows.Length > 0)
                {
                    // Branch order matters. A row with cp N on exchange TIM is sent as a TIM
                    // future cancel. A row with cp N, C or P on any other exchange goes to the GL
                    // request below. A C or P row on TIM fails that inner exchange test without
                    // returning, so it reaches the option cancel further down.
                    if (rows[0]["cp"].ToString() == "N" && (rows[0]["exh"].ToString() == "TIM"))
                    {
                        // With DelCHK checked the user can refuse the cancel, and pressing Cancel
                        // returns before any request is built. Each cancel branch repeats this
                        // check.
                        if (DelCHK.Checked && MessageBox.Show("確定要刪除此委託單{" + ordno + "}", "確認訊息視窗", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                        {
                            return;
                        }
                        TaiwanFutureCancelOrder Fcxl = new TaiwanFutureCancelOrder();
                        // For users whose type is not G, CA_Check_Even2t runs for the row's
                        // account before PRF_CA_CN and PRF_CA_SUBJECT are copied. The request
                        // therefore carries whatever those fields hold after that call.
                        if (ClientLogin.CurrentClientLogin.UserType != "G")
                        {
                            CA_Check_Even2t(rows[0]["actno"].ToString());
                        }
                        Fcxl.PRF_CA_CN = PRF_CA_CN;
                        Fcxl.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                        // This request uses only the first five characters of the order number,
                        // and the combined-order lookup below builds the second leg's number from
                        // the same five characters.
                        Fcxl.ordno = rows[0]["ordno"].ToString().Substring(0, 5);
                        if (ClientLogin.CurrentClientLogin.UserType != "G")
                        {
                            // Users who are not of type G send with the xmlUK of the login
                            // registered for the row's account, while G users keep the current
                            // mUK. The choice is written to mUK before it goes into the URL query.
                            ClientLogin actLogin = (ClientLogin)ClientLogin.ClientLoginList[rows[0]["actno"].ToString()];
                            mUK = actLogin.xmlUK;
                        }
                        Fcxl.sendURL = msendURL + "/GLProject/processTIMOrderAll.aspx?UK=" + mUK + "&ap=N&app=MyOption";
                        Fcxl.actno = rows[0]["actno"].ToString();
                        // Command "1" is sent for every cancel request here, and the modify
                        // branches below send "2".
                        Fcxl.command = "1";
                        Fcxl.actname = mUserName;
                        Fcxl.ordtype = rows[0]["ordtype"].ToString();
                        Fcxl.utprice = rows[0]["ordprice"].ToString();
                        Fcxl.comno = rows[0]["symbol"].ToString();
                        Fcxl.comym = rows[0]["comym"].ToString();
                        Fcxl.qty = rows[0]["ordqty"].ToString();
                        Fcxl.ps = rows[0]["ps"].ToString();
                        Fcxl.orddt = System.DateTime.Now.ToString("yyyy/MM/dd");
                        Fcxl.company = rows[0]["company"].ToString();
                        Fcxl.actip = "0";
                        Fcxl.login = "bos";
                        Fcxl.Operator = "bos";
                        Fcxl.batchno = "";
                        Fcxl.dtover = "N";
                        Fcxl.opens = "0";
                        // G users are sent as mLoginName with batch "1". All other users go out as
                        // "bos" with an empty batch.
                        if (ClientLogin.CurrentClientLogin.UserType == "G")
                        {
                            Fcxl.login = mLoginName;
                            Fcxl.Operator = mLoginName;
                            Fcxl.batchno = "1";
                        }

                        // An order number containing 組 makes this a spread "6" request. The second
                        // leg's symbol, month and side come from the newest row whose ordno is the
                        // first five characters followed by " 2組".
                        if (ordno.IndexOf("組") == -1)
                        {
                            Fcxl.spread = "N";
                        }
                        else
                        {
                            rows = mDtReports.Select("ordno = '" + ordno.ToString().Substring(0, 5) + " 2組'", "ordtime desc,ordno desc");
                            Fcxl.spread = "6";
                            Fcxl.comno2 = rows[0]["symbol"].ToString();
                            Fcxl.comym2 = rows[0]["comym"].ToString();
                            Fcxl.ps2 = rows[0]["ps"].ToString();
                            Fcxl.stkprice2 = "";
                            Fcxl.cp2 = "";
                        }

                        // T1 stamps the local time just before the request is sent.
                        Fcxl.T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                        Fcxl.SendMessage();
                        // Returns when rtn is "1". Either way, nothing else in the Key 0 branch
                        // runs for a cp N row.
                        if (Fcxl.rtn == "1")
                        {
                            return;
                        }
                    }
                    else if (rows[0]["cp"].ToString() == "N" || rows[0]["cp"].ToString() == "C" || rows[0]["cp"].ToString() == "P")
                    {
                        if (rows[0]["exh"].ToString() != "TIM")
                        {
                            if (DelCHK.Checked && MessageBox.Show("確定要刪除此委託單{" + ordno + "}", "確認訊息視窗", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                            {
                                return;
                            }

                            // The GL request is built only when AppSets.Company is Head. For any
                            // other company the confirmation can still appear but nothing is sent,
                            // and the branch returns in both cases.
                            if (AppSets.Company == AppSets.Companys.Head)
                            {
                                GLFutureCancelOrder Fcxl = new GLFutureCancelOrder();

                                string minprc2 = "";
                                // minprc2 for the symbol decides how the stored price text is
                                // split into a first and a second price part below.
                                minprc2 = FuturecomymChk.Getminprc2(rows[0]["symbol"].ToString());

                                if (ClientLogin.CurrentClientLogin.UserType != "G")
                                {
                                    CA_Check_Even2t(rows[0]["actno"].ToString());
                                }
                                Fcxl.PRF_CA_CN = PRF_CA_CN;
                                Fcxl.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                                Fcxl.ordno = rows[0]["ordno"].ToString();
                                if (ClientLogin.CurrentClientLogin.UserType != "G")
                                {
                                    ClientLogin actLogin = (ClientLogin)ClientLogin.ClientLoginList[rows[0]["actno"].ToString()];
                                    mUK = actLogin.xmlUK;
                                }
                                // Unlike the other endpoints, this URL also carries the current
                                // user's IP in the vip parameter.
                                Fcxl.sendURL = msendURL + "/GLProject/processGLOrderAll.aspx?UK=" + mUK + "&ap=N&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&app=MyOption";
                                Fcxl.command = "1";
                                Fcxl.actno = rows[0]["actno"].ToString();
                                Fcxl.actname = mUserName;
                                Fcxl.ordtype = rows[0]["ordtype"].ToString();
                                Fcxl.comno = rows[0]["symbol"].ToString();
                                Fcxl.comym = rows[0]["comym"].ToString();
                                Fcxl.qty = rows[0]["ordqty"].ToString();
                                Fcxl.ps = rows[0]["ps"].ToString();
                                Fcxl.company = rows[0]["company"].ToString();
                                if (ClientLogin.CurrentClientLogin.UserType == "G")
                                {
                                    Fcxl.Operator = mLoginName;
                                    Fcxl.login = mLoginName;
                                }
                                else
                                {
                                    Fcxl.Operator = "bos";
                                    Fcxl.login = "bos";
                                }
                                Fcxl.T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

                                // Prices may be stored with an apostrophe separator. Swapping it
                                // for $ lets one Split handle them, so "100'16" becomes
                                // ["100","16"].
                                string prc = rows[0]["ordprice"].ToString().Replace("'", "$");
                                string[] prcs = prc.Split('$');

                                // MKT and STP orders send zero for both limit price parts.
                                if (Fcxl.ordtype == "MKT" || Fcxl.ordtype == "STP")
                                {
                                    Fcxl.utprice = "0";
                                    Fcxl.utprice2 = "0";
                                }
                                else
                                {
                                    // For a minprc2 other than "32", "4" or "8", the whole price
                                    // text goes into utprice and utprice2 stays "0".
                                    Fcxl.utprice = prcs[0];
                                    Fcxl.utprice2 = "0";
                                    // With minprc2 "32", the part after the apostrophe is sent as
                                    // utprice2: "100'16" gives utprice "100" and utprice2 "16".
                                    // Without an apostrophe, utprice2 stays "0".
                                    if (minprc2 == "32")
                                    {
                                        if (prcs.Length == 2)
                                        {
                                            Fcxl.utprice2 = Convert.ToString(Convert.ToDouble(prcs[1]) * 1);
                                        }
                                    }
                                    else if (minprc2 == "4" || minprc2 == "8")
                                    {
                                        // For "4" or "8", a decimal price is split into its
                                        // integer part and the fraction times minprc2. With "4",
                                        // "100.75" gives (100.75 - 100) * 4 = 3, so utprice is
                                        // "100" and utprice2 is "3".
                                        if (prc.IndexOf('.') != -1)
                                        {
                                            string[] dot;
                                            dot = prc.Split('.');
                                            Fcxl.utprice = dot[0];
                                            string s = Convert.ToString((Convert.ToDouble(prc) - Convert.ToInt32(dot[0])) * Convert.ToInt32(minprc2));
                                            Fcxl.utprice2 = s;
                                        }
                                        else
                                        {
                                            // A price with no decimal point is sent whole, with a
                                            // zero second part.
                                            Fcxl.utprice = prc;
                                            Fcxl.utprice2 = "0";
                                        }
                                    }
                                }


                                // The trigger price in tprice is parsed the same way into utprice4
                                // and utprice5, but only for STP and SWL orders. For all other
                                // types both stay "0".
                                string tprc = rows[0]["tprice"].ToString().Replace("'", "$");
                                string[] tprcs = tprc.Split('$');

                                Fcxl.utprice4 = "0";
                                Fcxl.utprice5 = "0";
                                if (Fcxl.ordtype == "STP" || Fcxl.ordtype == "SWL")
                                {
                                    Fcxl.utprice4 = tprcs[0];
                                    if (minprc2 == "32")
                                    {
                                        if (tprcs.Length == 2)
                                        {
                                            Fcxl.utprice5 = Convert.ToString(Convert.ToDouble(tprcs[1]) * 1);
                                        }
                                    }
                                    else if (minprc2 == "4" || minprc2 == "8")
                                    {
                                        if (tprc.IndexOf('.') != -1)
                                        {
                                            string[] dot;
                                            dot = tprc.Split('.');
                                            Fcxl.utprice4 = dot[0];
                                            string s = Convert.ToString((Convert.ToDouble(tprc) - Convert.ToInt32(dot[0])) * Convert.ToInt32(minprc2));
                                            Fcxl.utprice5 = s;
                                        }
                                        else
                                        {
                                            Fcxl.utprice4 = tprc;
                                            Fcxl.utprice5 = "0";
                                        }
                                    }
                                }

                                // The symbol's minprc2 is sent twice, as minprc2 and as utprice6.
                                Fcxl.minprc2 = minprc2;
                                Fcxl.utprice6 = minprc2;
                                if (minprc2 == "32")
                                {
                                    Fcxl.minprc2 = "32";
                                    Fcxl.utprice6 = "32";
                                }

                                // A blank cp is sent as N with strike "0". Otherwise the row's cp
                                // and stkprice are passed through.
                                if (rows[0]["cp"].ToString() != "")
                                {
                                    Fcxl.cp = rows[0]["cp"].ToString();
                                    Fcxl.stkprice = rows[0]["stkprice"].ToString();
                                }
                                else
                                {
                                    Fcxl.cp = "N";
                                    Fcxl.stkprice = "0";
                                }

                                Fcxl.SendMessage();
                            }
                            // Every non-TIM row with cp N, C or P returns here. The option cancel
                            // below therefore handles only C or P rows on TIM and rows whose cp is
                            // none of N, C and P.
                            return;
                        }
                    }

                    // A cp N row on TIM also reaches this test, fails it, and ends without a
                    // second request.
                    if (rows[0]["cp"].ToString() != "N")
                    {
                        if (DelCHK.Checked && MessageBox.Show("確定要刪除此委託單{" + ordno + "}", "確認訊息視窗", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                        {
                            return;
                        }
                        TaiwanOptionCancelOrder Fcxl = new TaiwanOptionCancelOrder();
                        Fcxl.ordno = rows[0]["ordno"].ToString();
                        if (ClientLogin.CurrentClientLogin.UserType != "G")
                        {
                            CA_Check_Even2t(rows[0]["actno"].ToString());
                        }
                        Fcxl.PRF_CA_CN = PRF_CA_CN;
                        Fcxl.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                        if (ClientLogin.CurrentClientLogin.UserType != "G")
                        {
                            ClientLogin actLogin = (ClientLogin)ClientLogin.ClientLoginList[rows[0]["actno"].ToString()];
                            mUK = actLogin.xmlUK;
                        }
                        // Option cancels use the full order number and the options endpoint, and
                        // carry the row's stkprice and cp.
                        Fcxl.sendURL = msendURL + "/GLProject/processOptOrderAll.aspx?UK=" + mUK + "&ap=N&app=MyOption";
                        Fcxl.command = "1";
                        Fcxl.actno = rows[0]["actno"].ToString();
                        Fcxl.actname = mUserName;
                        Fcxl.ordtype = rows[0]["ordtype"].ToString();
                        Fcxl.utprice = rows[0]["ordprice"].ToString();
                        Fcxl.comno = rows[0]["symbol"].ToString();
                        Fcxl.comym = rows[0]["comym"].ToString();
                        Fcxl.stkprice = rows[0]["stkprice"].ToString();
                        Fcxl.cp = rows[0]["cp"].ToString();
                        Fcxl.qty = rows[0]["ordqty"].ToString();
                        Fcxl.ps = rows[0]["ps"].ToString();
                        Fcxl.orddt = System.DateTime.Now.ToString("yyyy/MM/dd");
                        Fcxl.company = rows[0]["company"].ToString();

                        Fcxl.Operator = "bos";
                        Fcxl.batchno = "";
                        // Only Operator and batchno depend on the user type in this request.
                        if (ClientLogin.CurrentClientLogin.UserType == "G")
                        {
                            Fcxl.Operator = mLoginName;
                            Fcxl.batchno = "1";
                        }
                        Fcxl.T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                        Fcxl.SendMessage();

                        if (Fcxl.rtn == "1")
                        {
                            return;
                        }
                    }
                }
            }
            else if (Key == 1)
            {
                DataRow[] rows;
                // Modify shows no DelCHK confirmation; the change dialog's reply alone decides
                // whether anything is sent.
                rows = mDtReports.Select("ordno = '" + ordno.ToString() + "'", "ordtime desc,ordno desc");
                if (rows.Length > 0)
                {
                    string DelorMdy = ShowDelChgMsgForm(rows);
                    string[] sDelorMdy = DelorMdy.Split('|');

                    if (DelorMdy == "" || (sDelorMdy[0] != "0" && sDelorMdy[0] != "1"))
                    {
                        return;
                    }

                    // Modify has two targets. A cp N row on TIM goes to the TIM future modify, and
                    // any row whose cp is not N goes to the option modify. A cp N row on another
                    // exchange sends nothing.
                    if (rows[0]["cp"].ToString() == "N" && (rows[0]["exh"].ToString() == "TIM"))
                    {
                        TaiwanFutureModifyOrder Fmdy = new TaiwanFutureModifyOrder();
                        Fmdy.ordno = rows[0]["ordno"].ToString().Substring(0, 5);
                        if (ClientLogin.CurrentClientLogin.UserType != "G")
                        {
                            CA_Check_Even2t(rows[0]["actno"].ToString());
                        }
                        Fmdy.PRF_CA_CN = PRF_CA_CN;
                        Fmdy.PRF_CA_SUBJECT = PRF_CA_SUBJECT;

                        if (ClientLogin.CurrentClientLogin.UserType != "G")
                        {
                            ClientLogin actLogin = (ClientLogin)ClientLogin.ClientLoginList[rows[0]["actno"].ToString()];
                            mUK = actLogin.xmlUK;
                        }
                        Fmdy.sendURL = msendURL + "/GLProject/processTIMOrderAll.aspx?UK=" + mUK + "&ap=N&app=MyOption";
                        Fmdy.command = "2";
                        Fmdy.actno = rows[0]["actno"].ToString();
                        Fmdy.actname = mUserName;
                        Fmdy.comno = rows[0]["symbol"].ToString();
                        Fmdy.comym = rows[0]["comym"].ToString();
                        Fmdy.qty = rows[0]["ordqty"].ToString();
                        Fmdy.ps = rows[0]["ps"].ToString();

                        Fmdy.orddt = System.DateTime.Now.ToString("yyyy/MM/dd");
                        // A reply "0|q" changes only the quantity: the row's type and price are
                        // kept, opens is "0" and newqty is q. A reply "1|t|o|p" sets ordtype to t,
                        // opens to o and utprice to p, with newqty "0".
                        if (sDelorMdy[0] == "0")
                        {
                            Fmdy.ordtype = rows[0]["ordtype"].ToString();
                            Fmdy.utprice = rows[0]["ordprice"].ToString();
                            Fmdy.opens = "0";
                            Fmdy.newqty = sDelorMdy[1];
                        }
                        else if (sDelorMdy[0] == "1")
                        {
                            Fmdy.ordtype = sDelorMdy[1];
                            Fmdy.utprice = sDelorMdy[3];
                            Fmdy.opens = sDelorMdy[2];
                            Fmdy.newqty = "0";
                        }

                        Fmdy.company = rows[0]["company"].ToString();
                        Fmdy.actip = "0";
                        Fmdy.login = "bos";
                        Fmdy.Operator = "bos";
                        Fmdy.batchno = "";
                        if (ClientLogin.CurrentClientLogin.UserType == "G")
                        {
                            Fmdy.login = mLoginName;
                            Fmdy.Operator = mLoginName;
                            Fmdy.batchno = "1";
                        }
                        Fmdy.dtover = "N";

                        // The combined-order lookup is the same as in the cancel branch and sets
                        // the same spread fields.
                        if (ordno.IndexOf("組") == -1)
                        {
                            Fmdy.spread = "N";
                        }
                        else
                        {
                            rows = mDtReports.Select("ordno = '" + ordno.Substring(0, 5) + " 2組'", "ordtime desc,ordno desc");
                            Fmdy.spread = "6";
                            Fmdy.comno2 = rows[0]["symbol"].ToString();
                            Fmdy.comym2 = rows[0]["comym"].ToString();
                            Fmdy.ps2 = rows[0]["ps"].ToString();
                            Fmdy.stkprice2 = "";
                            Fmdy.cp2 = "";
                        }

                        Fmdy.T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                        Fmdy.SendMessage();
                        if (Fmdy.rtn == "1")
                        {
                            return;
                        }
                    }
                    else if (rows[0]["cp"].ToString() != "N")
                    {
                        TaiwanOptionModifyOrder Fmdy = new TaiwanOptionModifyOrder();
                        if (ClientLogin.CurrentClientLogin.UserType != "G")
                        {
                            CA_Check_Even2t(rows[0]["actno"].ToString());
                        }
                        Fmdy.PRF_CA_CN = PRF_CA_CN;
                        Fmdy.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                        Fmdy.ordno = rows[0]["ordno"].ToString();
                        if (ClientLogin.CurrentClientLogin.UserType != "G")
                        {
                            ClientLogin actLogin = (ClientLogin)ClientLogin.ClientLoginList[rows[0]["actno"].ToString()];
                            mUK = actLogin.xmlUK;
                        }
                        Fmdy.sendURL = msendURL + "/GLProject/processOptOrderAll.aspx?UK=" + mUK + "&ap=N&app=MyOption";
                        Fmdy.command = "2";
                        Fmdy.actno = rows[0]["actno"].ToString();
                        Fmdy.actname = mUserName;
                        Fmdy.comno = rows[0]["symbol"].ToString();
                        Fmdy.comym = rows[0]["comym"].ToString();
                        Fmdy.stkprice = rows[0]["stkprice"].ToString();
                        Fmdy.cp = rows[0]["cp"].ToString();
                        Fmdy.qty = rows[0]["ordqty"].ToString();
                        Fmdy.ps = rows[0]["ps"].ToString();

                        Fmdy.orddt = System.DateTime.Now.ToString("yyyy/MM/dd");
                        // Same reply mapping as the TIM future modify: field 0 chooses between a
                        // quantity change and a price change.
                        if (sDelorMdy[0] == "0")
                        {
                            Fmdy.ordtype = rows[0]["ordtype"].ToString();
                            Fmdy.utprice = rows[0]["ordprice"].ToString();
                            Fmdy.opens = "0";
                            Fmdy.newqty = sDelorMdy[1];
                        }
                        else if (sDelorMdy[0] == "1")
                        {
                            Fmdy.ordtype = sDelorMdy[1];
                            Fmdy.utprice = sDelorMdy[3];
                            Fmdy.opens = sDelorMdy[2];
                            Fmdy.newqty = "0";
                        }

                        Fmdy.company = rows[0]["company"].ToString();
                        Fmdy.actip = "0";
                        Fmdy.login = "bos";
                        Fmdy.Operator = "bos";
                        Fmdy.batchno = "";
                        if (ClientLogin.CurrentClientLogin.UserType == "G")
                        {
                            Fmdy.login = mLoginName;
                            Fmdy.Operator = mLoginName;
                            Fmdy.batchno = "1";
                        }

                        Fmdy.T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                        Fmdy.SendMessage();
                        if (Fmdy.rtn == "1")
                        {
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the change dialog prefilled from the newest matching row and returns its reply
        /// string unchanged. XmlFbmcob and XmlFbmrfo are passed to the form as they are.
        /// </summary>
        private string ShowDelChgMsgForm(DataRow[] rows)
        {
            DelChgMsgForm form = new DelChgMsgForm(XmlFbmcob, XmlFbmrfo);
            return form.FormShow(rows[0]["ordno"].ToString(), rows[0]["symbol"].ToString(), rows[0]["comym"].ToString(), rows[0]["ordtype"].ToString()
                , rows[0]["ordprice"].ToString(), rows[0]["ordqty"].ToString(), rows[0]["cp"].ToString(), rows[0]["stkprice"].ToString());
        }
        /// <summary>
        /// Only redraws the grid through SetDataToGrid.
        /// </summary>
        public void sendOrderGL_Click() 
        {
            SetDataToGrid();
        }

        /// <summary>
        /// Keeps the text between the first "(" and the final character. For "English(zh-TW)" the
        /// start index is 8 and the length is 14 - 8 - 1 = 5, giving "zh-TW".
        /// </summary>
        public void ChangeLanguage(string location)
        {
            int idx;
            idx = location.IndexOf("(") + 1;
            location = location.Substring(idx, location.Length - idx - 1);
            
            // In that example the strings are loaded from Language\zh-TW.resources. The culture is
            // then stored in lower case and the controls are rebuilt before the button captions
            // and the grid are refreshed.
            LocalString.ReadRobotString("Language\\" + location + ".resources");

            AppSets.LanguageCulture = location.ToLower();
            InitializeControl();

            button1.Text = LocalString.GetString("LATEST");
            button2.Text = LocalString.GetString("HISTORY");
            SetDataToGrid();
        }

        private void button7_Click(object sender, System.EventArgs e)
        {
            // Only the text in parentheses counts, so this button loads zh-TW.
            ChangeLanguage("English(zh-TW)");
        }

        private void button6_Click(object sender, System.EventArgs e)
        {
            // Loads en-US the same way.
            ChangeLanguage("English(en-US)");
        }
    }
}
