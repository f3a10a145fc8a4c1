/*
 * Builds and opens the secondary windows owned by the main form: browser windows for single
 * stocks, bulletins and after-market analysis, trade-query and fund-transfer browser views, and
 * option quotation boards. Each stock, bulletin or after-market window is found by its form Name.
 * Opening one again re-navigates the existing window instead of creating a second one. Browser
 * windows use a fixed layout that handlers reach by index: form Controls[0] is the browser, and
 * Controls[1] is a header panel whose Controls[0] is the label and Controls[1] is the combo box.
 * New windows get SubForm_Closing and are registered in manageForms when it is set. Created
 * controls are kept in alistStock or alistOptions.
 */
using System;
using System.Data;
using System.Drawing;
using System.Configuration;
using System.Windows.Forms;
using System.Text;

using Jalnotec.Common;
using DALREBEX.Win32;
using Jalnotec.Stocks;

namespace Robot
{
    public partial class RobotForm : System.Windows.Forms.Form 
    {

        #region 個股


        /// <summary>
        /// Opens the single-stock window, or reuses it. A new window shows a fixed default stock in
        /// the header label, while `text` names the report kind in the combo. For an existing
        /// window, `text` is used as the report kind for the stock already shown in its label.
        /// </summary>
        private void OpenStockForm(string text)
        {
            // The lookup key "Stock" must match newForm.Name below, or every call would build
            // another window.
            System.Windows.Forms.Form f = this.FindFormName("Stock");
            if (f == null)
            {
                #region 個股新視窗
                Rensaren.News.wWebBrowser webStock = new Rensaren.News.wWebBrowser();
                webStock.Dock = System.Windows.Forms.DockStyle.Fill;
                webStock.Location = new System.Drawing.Point(0, 0);
                webStock.Width = SystemInformation.WorkingArea.Width;
                webStock.Height = 150;
                // Subscribed before the browser is parented. The handler reaches the label and
                // combo through webStock.Parent, so it depends on the add order used below.
                webStock.HandleCreated += new EventHandler(Stock_HandleCreated);
                // Kept in alistStock along with the bulletin and after-market browsers, so the
                // form holds a reference to every browser it creates here.
                this.alistStock.Add(webStock);

                Label label1 = new Label();
                label1.BackColor = Jalnotec.UI.Colors.ControlTitleBack;
                label1.Font = new Font("新細明體", 10, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(136)));
                label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                label1.ForeColor = Jalnotec.UI.Colors.ControlTitleFore;
                label1.Text = text;
                label1.Location = new System.Drawing.Point(0, 0);
                label1.Dock = System.Windows.Forms.DockStyle.Fill;


                ComboBox cbStockChoose = new ComboBox();
                cbStockChoose.Font = new Font("新細明體", 10, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(136)));
                cbStockChoose.BackColor = Jalnotec.UI.Colors.ControlTitleComboBoxBack;
                cbStockChoose.ForeColor = Jalnotec.UI.Colors.ControlTitleComboBoxFore;
                cbStockChoose.Text = text;
                cbStockChoose.Width = 200;
                cbStockChoose.Location = new System.Drawing.Point(80, 0);
                // The combo docks Right at 200 wide, and the label's Fill takes the remaining
                // width. The Location values are overridden once docking applies.
                cbStockChoose.Dock = System.Windows.Forms.DockStyle.Right;

                WebReport webStockChoose = new WebReport();


                // The combo items are the report kinds that WebReport lists in SupportStocks. The
                // selected text is later passed to FindURL.
                for (int cb = 0; cb < webStockChoose.SupportStocks.Length; cb++)
                {
                    cbStockChoose.Items.Add(webStockChoose.SupportStocks[cb]);
                }
                // Changing the selection re-navigates the browser for the stock currently named in
                // the header label.
                cbStockChoose.SelectedValueChanged += new EventHandler(cbStockChoose_SelectedValueChanged);
                Panel p = new Panel();
                p.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                p.Height = 22;
                p.Location = new System.Drawing.Point(0, 0);
                // A 22-pixel panel docked Top. The label is added first and the combo second, so
                // the combo is Controls[1] and gets its Right dock space before the label fills
                // the rest.
                p.Dock = System.Windows.Forms.DockStyle.Top;
                p.Controls.Add(label1);
                p.Controls.Add(cbStockChoose);


                Form newForm = new System.Windows.Forms.Form();
                // This Name is what FindFormName("Stock") matches on later calls.
                newForm.Name = "Stock";
                newForm.Owner = this;
                newForm.Icon = this.Icon;
                newForm.Text = LocalString.GetString("個股");  //個股
                newForm.ShowInTaskbar = false;
                newForm.StartPosition = FormStartPosition.Manual;
                newForm.Left = 100;
                newForm.Top = 50;
                // The window starts at (100, 50) and its size shrinks by the same amounts, so it
                // ends at the working area's right and bottom edges. For example, a 1920x1040
                // working area gives a 1820x990 window.
                newForm.Size = new System.Drawing.Size(SystemInformation.WorkingArea.Width - 100, SystemInformation.WorkingArea.Height - 50);
                newForm.MaximizeBox = false;
                // The browser is added before the panel, so it is Controls[0] and the panel is
                // Controls[1]. Docking then places the Top panel first and lets the browser fill
                // what remains. Every index lookup in this file depends on this order.
                newForm.Controls.Add(webStock);
                newForm.Controls.Add(p);
                newForm.Show();
                // Closing is hooked after Show. Any handling in SubForm_Closing applies only to
                // closes that happen after this line.
                newForm.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);

                // Resets the header label to the fixed default stock, in the "ID Name" form split
                // on a space. Later calls and the combo handler read it back in that form.
                webStock.Parent.Controls[1].Controls[0].Text = "2330 台積電";
                // Navigates using the combo text, which still equals `text`. It uses a WebReport
                // created without a stock, unlike the handle-created and combo paths, which build
                // one from the ID and name.
                webStock.Navigate(webStockChoose.FindURL(webStock.Parent.Controls[1].Controls[1].Text));
                // manageForms may be null. In that case the window is shown but not registered.
                if (this.manageForms != null)
                {
                    this.manageForms.Add(newForm, newForm.Text);
                }

                #endregion
            }
            else
            {
                // Brings the existing window forward and restores it from a minimized or maximized
                // state before re-navigating.
                f.Activate();
                f.WindowState = FormWindowState.Normal;

                try
                {
                    #region 變更個股
                    // Relies on the browser being Controls[0]. A different control there makes the
                    // cast throw, and the catch below logs it.
                    Rensaren.News.wWebBrowser webStock = (Rensaren.News.wWebBrowser)f.Controls[0];
                    // Splits the label text "ID Name" on spaces. A label with no space yields one
                    // element, so index [1] throws IndexOutOfRangeException, which is caught and
                    // logged. A name containing a further space keeps only its first word in [1].
                    string[] strStockID = webStock.Parent.Controls[1].Controls[0].Text.Split(" ".ToCharArray());

                    WebReport guru = new WebReport(strStockID[0], strStockID[1]);
                    // `text` becomes the report kind for the stock shown. The label and combo
                    // texts are left as they were.
                    webStock.Navigate(guru.FindURL(text));
                    #endregion
                }
                catch (Exception exp)
                {
                    EventLogs.WriteLine("瀏覽個股視窗" + exp.Message);
                }
            }
        }

        /// <summary>
        /// Runs when the stock browser's window handle is created. It writes the default stock into
        /// the header label and navigates to the report kind currently in the combo.
        /// </summary>
        private void Stock_HandleCreated(object sender, EventArgs e)
        {
            try
            {
                Rensaren.News.wWebBrowser webStock = (Rensaren.News.wWebBrowser)sender;
                // The browser's parent is the form, so Controls[1] is the header panel,
                // Controls[0] is the label and Controls[1] is the combo.
                webStock.Parent.Controls[1].Controls[0].Text = "2330 台積電";
                // The stock ID and name passed here match the label text written just above.
                WebReport guru = new WebReport("2330", "台積電");
                webStock.Navigate(guru.FindURL(webStock.Parent.Controls[1].Controls[1].Text));
            }
            catch (Exception exp)
            {
                EventLogs.WriteLine("個股瀏覽視窗打開，" + exp.Message);
            }
        }

        #endregion

        #region 公告
        /// <summary>
        /// Opens the bulletin window, or reuses it. Both the label and combo start as `text`, which
        /// is the bulletin category passed to FindURL.
        /// </summary>
        private void OpenBulletinForm(string text)
        {
            Form f = this.FindFormName("Bulletin");
            if (f == null)
            {
                #region 股市公告新視窗
                Rensaren.News.wWebBrowser webStock = new Rensaren.News.wWebBrowser();
                webStock.Dock = System.Windows.Forms.DockStyle.Fill;
                webStock.Location = new System.Drawing.Point(0, 0);
                webStock.Width = SystemInformation.WorkingArea.Width;
                webStock.Height = 150;
                // Bulletin browsers share the alistStock list with the stock and after-market
                // browsers.
                this.alistStock.Add(webStock);

                Label label1 = new Label();
                label1.BackColor = Jalnotec.UI.Colors.ControlTitleBack;
                label1.Font = new Font("新細明體", 10, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(136)));
                label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                label1.ForeColor = Jalnotec.UI.Colors.ControlTitleFore;
                label1.Text = text;
                label1.Location = new System.Drawing.Point(0, 0);
                label1.Dock = System.Windows.Forms.DockStyle.Fill;


                ComboBox cbStockChoose = new ComboBox();
                cbStockChoose.Font = new Font("新細明體", 10, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(136)));
                cbStockChoose.BackColor = Jalnotec.UI.Colors.ControlTitleComboBoxBack;
                cbStockChoose.ForeColor = Jalnotec.UI.Colors.ControlTitleComboBoxFore;
                cbStockChoose.Text = text;
                cbStockChoose.Width = 200;
                cbStockChoose.Location = new System.Drawing.Point(80, 0);

                cbStockChoose.Dock = System.Windows.Forms.DockStyle.Right;

                // The items come from SupportBulletins. No stock is passed to WebReport, so the
                // URL depends only on the category text.
                WebReport webBulletinChoose = new WebReport();
                for (int cb = 0; cb < webBulletinChoose.SupportBulletins.Length; cb++)
                {
                    cbStockChoose.Items.Add(webBulletinChoose.SupportBulletins[cb]);
                }
                // Selecting another category updates the header label and re-navigates the browser
                // in this window.
                cbStockChoose.SelectedValueChanged += new EventHandler(cbBulletinChoose_SelectedValueChanged);
                Panel p = new Panel();
                p.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                p.Height = 22;
                p.Location = new System.Drawing.Point(0, 0);
                p.Dock = System.Windows.Forms.DockStyle.Top;
                p.Controls.Add(label1);
                p.Controls.Add(cbStockChoose);


                Form newForm = new System.Windows.Forms.Form();
                newForm.Name = "Bulletin";
                newForm.Owner = this;
                newForm.Icon = this.Icon;
                newForm.Text = LocalString.GetString("公告");  //公告
                newForm.ShowInTaskbar = false;
                newForm.StartPosition = FormStartPosition.Manual;
                newForm.Left = 100;
                newForm.Top = 50;
                newForm.Size = new System.Drawing.Size(SystemInformation.WorkingArea.Width - 100, SystemInformation.WorkingArea.Height - 50);
                newForm.MaximizeBox = false;
                newForm.Controls.Add(webStock);
                newForm.Controls.Add(p);
                newForm.Show();
                newForm.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);

                // Uses combo.Text, which equals `text` at this point. The panel must already be
                // parented as Controls[1], so this follows the Controls.Add calls.
                webStock.Navigate(webBulletinChoose.FindURL(webStock.Parent.Controls[1].Controls[1].Text));//text = 公告類別
                if (this.manageForms != null)
                {
                    this.manageForms.Add(newForm, newForm.Text);
                }

                #endregion
            }
            else
            {
                f.Activate();
                f.WindowState = FormWindowState.Normal;

                try
                {
                    #region 變更股市公告
                    // Assumes the same layout as a new window: the browser at Controls[0] and the
                    // header panel at Controls[1].
                    Rensaren.News.wWebBrowser webStock = (Rensaren.News.wWebBrowser)f.Controls[0];
                    // Keeps the label and combo in step with the category being shown.
                    f.Controls[1].Controls[0].Text = text;
                    f.Controls[1].Controls[1].Text = text;
                    WebReport guru = new WebReport();
                    webStock.Navigate(guru.FindURL(text));
                    #endregion
                }
                catch (Exception exp)
                {
                    EventLogs.WriteLine("瀏覽公告視窗" + exp.Message);
                }
            }
        }
        /// <summary>
        /// Navigates a bulletin browser to the category in its header combo. It needs the browser
        /// to be parented in the standard layout first.
        /// </summary>
        private void Bulletin_HandleCreated(object sender, EventArgs e)
        {
            try
            {
                Rensaren.News.wWebBrowser webStock = (Rensaren.News.wWebBrowser)sender;
                WebReport guru = new WebReport();
                webStock.Navigate(guru.FindURL(webStock.Parent.Controls[1].Controls[1].Text));
            }
            catch (Exception exp)
            {
                EventLogs.WriteLine("個股瀏覽視窗打開，" + exp.Message);
            }
        }

        /// <summary>
        /// Handles a bulletin category change. The sender's top-level form supplies both the header
        /// label (Controls[1].Controls[0]) and the browser (Controls[0]).
        /// </summary>
        private void cbBulletinChoose_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.ComboBox c = (System.Windows.Forms.ComboBox)sender;

                // The label shows the chosen category text.
                c.TopLevelControl.Controls[1].Controls[0].Text = c.Text;

                WebReport guru = new WebReport();
                // TopLevelControl is the window form itself, so Controls[0] is its browser.
                Rensaren.News.wWebBrowser webbrowser = (Rensaren.News.wWebBrowser)c.TopLevelControl.Controls[0];
                webbrowser.Navigate(guru.FindURL(c.Text));

            }
            catch (Exception exp)
            {
                EventLogs.WriteLine("選擇別的個股控制項時，" + exp.Message);
            }
        }
        #endregion


        #region 交易查詢視窗
        /// <summary>
        /// Opens the trade-query window. Its URL is the QueryTradeServer setting plus a query
        /// string built from the current login. `text` is not used.
        /// </summary>
        private void OpenQueryTradeForm(string text)
        {
            try
            {
                string strUrl = "";
                int companyLen = 0;
                // Takes at most 7 characters of xmlCOMPANY. For example, a 10-character value
                // yields its first 7 characters, and a 3-character value is kept whole. If
                // xmlCOMPANY is null, the Length call throws before this point.
                companyLen = Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlCOMPANY.Length > 7 ? 7 : Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlCOMPANY.Length;
                // The query string has the form UK=<xmlUK>&MemberType=<UserType>&Company=<first up
                // to 7 company chars>. Values are concatenated as they are.
                string interfaceString = "UK="
                        + Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK
                        + "&MemberType="
                        + Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType
                        + "&Company="
                        + Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlCOMPANY.Substring(0, companyLen);
                // A missing QueryTradeServer key makes ToString throw NullReferenceException. The
                // catch below then ends the method with no window and no log entry.
                strUrl = ConfigurationSettings.AppSettings["QueryTradeServer"].ToString();
                strUrl = strUrl + "?" + interfaceString;
                // TradeQuery_Form exposes the actual window as Mainform, which receives the owner,
                // the closing handler and the manageForms registration.
                Rensaren.Query.TradeQuery_Form form = new Rensaren.Query.TradeQuery_Form(strUrl);
                form.Mainform.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);
                form.Mainform.Owner = this;
                if (this.manageForms != null)
                {
                    this.manageForms.Add(form.Mainform, form.Mainform.Text);
                }
                form.Show();
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Same as the overload above, but it places the window using a saved FormLayout. Any
        /// exception again ends the method silently.
        /// </summary>
        private void OpenQueryTradeForm(string text, Robot.FormLayout fl)
        {
            try
            {
                string strUrl = "";
                int companyLen = 0;
                companyLen = Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlCOMPANY.Length > 7 ? 7 : Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlCOMPANY.Length;
                string interfaceString = "UK="
                        + Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK
                        + "&MemberType="
                        + Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType
                        + "&Company="
                        + Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlCOMPANY.Substring(0, companyLen);
                strUrl = ConfigurationSettings.AppSettings["QueryTradeServer"].ToString();
                strUrl = strUrl + "?" + interfaceString;
                // The bounds are given to the constructor and assigned again after Show. The later
                // assignment is the one left in effect.
                Rensaren.Query.TradeQuery_Form form = new Rensaren.Query.TradeQuery_Form(strUrl, fl.Left, fl.Top, fl.Width, fl.Height);
                form.Mainform.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);
                form.Mainform.Owner = this;
                if (this.manageForms != null)
                {
                    this.manageForms.Add(form.Mainform, form.Mainform.Text);
                }
                form.Show();
                form.Left = fl.Left;
                form.Top = fl.Top;
                form.Width = fl.Width;
                form.Height = fl.Height;
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Builds a browser control for the trade query instead of a separate window. Its URL sends
        /// UK and MemberType but no Company parameter. A missing QueryTradeServer key throws to the
        /// caller, since nothing here catches it.
        /// </summary>
        private Rensaren.News.wWebBrowser CreateQueryTrade()
        {
            Rensaren.News.wWebBrowser webView;
            string interfaceString = ConfigurationSettings.AppSettings["QueryTradeServer"].ToString()
                    + "?UK="
                    + Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK
                    + "&MemberType="
                    + Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType;

            webView = new Rensaren.News.wWebBrowser(interfaceString);
            webView.Location = new System.Drawing.Point(0, 0);
            webView.Width = SystemInformation.WorkingArea.Width;
            webView.Height = 150;
            webView.Dock = System.Windows.Forms.DockStyle.Fill;
            return webView;
        }

        private void browser_HandleCreated(object sender, EventArgs e)
        {
        }
        #endregion

        #region 出入金網頁查詢

        /// <summary>
        /// Builds a browser for the fund-transfer query. The query kind is stored in Tag, and
        /// navigation waits until the handle is created. Expected kinds are "Intra" and "National".
        /// </summary>
        private Rensaren.News.wWebBrowser CreateInOutMoney(string QueryKind)
        {
            Rensaren.News.wWebBrowser webView;
            webView = new Rensaren.News.wWebBrowser();
            // Query_InOutMoney reads this Tag to choose the URL. Any other value leaves the
            // browser blank.
            webView.Tag = QueryKind;
            webView.Dock = System.Windows.Forms.DockStyle.Fill;
            webView.Location = new System.Drawing.Point(0, 0);
            webView.Width = SystemInformation.WorkingArea.Width;
            webView.Height = 150;
            // Navigation runs in Query_InOutMoney once the control gets a window handle.
            webView.HandleCreated += new EventHandler(Query_InOutMoney);
            return webView;
        }

        /// <summary>
        /// Chooses the URL from the browser's Tag. "Intra" gives
        /// &lt;QueryInOutMoney_In&gt;?UK=&lt;xmlUK&gt;, and "National" gives
        /// &lt;QueryTradeServer02&gt;/INTABF/wsIntabf.htm?UK=&lt;xmlUK&gt;.
        /// </summary>
        private void Query_InOutMoney(object sender, EventArgs e)
        {
            try
            {
                Rensaren.News.wWebBrowser wb = (Rensaren.News.wWebBrowser)sender;
                // A null Tag makes ToString throw, and the catch writes the error to the error
                // log.
                if (wb.Tag.ToString() == "Intra")
                {
                    StringBuilder urlbuilder = new StringBuilder();
                    urlbuilder.Append(ConfigurationSettings.AppSettings["QueryInOutMoney_In"] + "?UK=");
                    urlbuilder.Append(Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK);
                    wb.Navigate(urlbuilder.ToString());
                }
                else if (wb.Tag.ToString() == "National")
                {
                    // A missing QueryTradeServer02 setting appends nothing, so the URL starts
                    // directly with the path.
                    StringBuilder urlbuilder = new StringBuilder();
                    urlbuilder.Append(ConfigurationSettings.AppSettings["QueryTradeServer02"]);
                    urlbuilder.Append("/INTABF/wsIntabf.htm");
                    urlbuilder.Append("?UK=" + Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK);
                    wb.Navigate(urlbuilder.ToString());
                }
            }
            catch (Exception exce)
            {
                // Logs the full exception, including its stack trace, to the error log rather than
                // the plain event log used elsewhere in this file.
                EventLogs.WriteErrorLog("出入金網頁查詢:" + exce.ToString());
            }
        }

        #endregion

        #region 選擇權

        /// <summary>
        /// Opens the monthly option quotation window at its default size, 1025x445 at (100, 70).
        /// </summary>
        private void OpenOptionQuotation()
        {
            OpenOptionQuotation(1025, 445, 100, 70);
        }
        /// <summary>
        /// Hosts an OptionPriceBoard in a new owned window. The same size is given to the board and
        /// to the form.
        /// </summary>
        private void OpenOptionQuotation(int width, int height, int left, int top)
        {
            Jalnotec.UI.OptionPriceBoard _boardControl = SetupOptionPriceBoard(new Size(width, height));
            // The board does not scroll itself. The form's AutoScroll, set below, handles
            // scrolling when the board is larger than the window.
            _boardControl.AutoScroll = false;

            Form form = new System.Windows.Forms.Form();
            // Layout is suspended while properties and the board are set, then resumed once,
            // before the window is shown.
            form.SuspendLayout();

            form.Name = "OptionQuotation";
            form.Owner = this;
            form.Icon = this.Icon;
            form.Text = "選擇權月份報價";
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.Manual;
            form.Left = left;
            form.Top = top;
            form.Size = new Size(width, height);
            form.AutoScroll = true;
            form.MaximizeBox = true;
            form.WindowState = FormWindowState.Normal;
            form.Controls.Add(_boardControl);
            form.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);
            form.ResumeLayout();

            if (this.manageForms != null)
                this.manageForms.Add(form, form.Text);

            // Only Show is guarded. Failures while building the board or the form propagate to the
            // caller.
            try
            {
                form.Show();
            }
            catch (Exception e)
            {
                Jalnotec.Common.EventLogs.WriteLine("OpenOptionQuotation(...) Exception : " + e.ToString());
            }
        }

        /// <summary>
        /// Creates an OptionPriceBoard with the default constructor. The Taiwan and world futures
        /// tables are loaded only the first time they are null, then reused by every later board.
        /// </summary>
        private Jalnotec.UI.OptionPriceBoard SetupOptionPriceBoard()
        {
            if (this.dtTaiwanFuture == null)
            {
                ReadTaiwanFutureData();
            }

            if (this.dtWorldFuture == null)
            {
                ReadWorldFutureData();
            }

            // The board shares this form's netClient and futures tables. Its label-choose and
            // graph-change events are routed to CallOrderBox and ChangeOrderGraphic.
            Jalnotec.UI.OptionPriceBoard quotationControl = new Jalnotec.UI.OptionPriceBoard(this.netClient, this.dtTaiwanFuture, this.dtWorldFuture);
            quotationControl.LabelChooseEvent += new Jalnotec.UI.OptionPriceBoard.LabelChooseHandler(CallOrderBox);
            quotationControl.ChangeGraphEvent += new Jalnotec.UI.OptionPriceBoard.ChangeGraphHandler(ChangeOrderGraphic);
            quotationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            // This setup adds the board to alistOptions itself. Callers must not add it again.
            this.alistOptions.Add(quotationControl);
            return quotationControl;
        }

        /// <summary>
        /// Same as the parameterless version, but it passes a fixed panel size to the board
        /// constructor.
        /// </summary>
        private Jalnotec.UI.OptionPriceBoard SetupOptionPriceBoard(Size sSize)
        {
            if (this.dtTaiwanFuture == null)
            {
                ReadTaiwanFutureData();
            }

            if (this.dtWorldFuture == null)
            {
                ReadWorldFutureData();
            }

            Jalnotec.UI.OptionPriceBoard quotationControl = new Jalnotec.UI.OptionPriceBoard(this.netClient, this.dtTaiwanFuture, this.dtWorldFuture, sSize);
            quotationControl.LabelChooseEvent += new Jalnotec.UI.OptionPriceBoard.LabelChooseHandler(CallOrderBox);
            quotationControl.ChangeGraphEvent += new Jalnotec.UI.OptionPriceBoard.ChangeGraphHandler(ChangeOrderGraphic);
            quotationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alistOptions.Add(quotationControl);
            return quotationControl;
        }

        /// <summary>
        /// Same as the other setups, but it also passes an option name to the board constructor.
        /// </summary>
        private Jalnotec.UI.OptionPriceBoard SetupOptionPriceBoard(string OptionName, Size PanelSize)
        {
            if (this.dtTaiwanFuture == null)
            {
                ReadTaiwanFutureData();
            }

            if (this.dtWorldFuture == null)
            {
                ReadWorldFutureData();
            }

            Jalnotec.UI.OptionPriceBoard quotationControl = new Jalnotec.UI.OptionPriceBoard(this.netClient, this.dtTaiwanFuture, this.dtWorldFuture, OptionName, PanelSize);
            quotationControl.LabelChooseEvent += new Jalnotec.UI.OptionPriceBoard.LabelChooseHandler(CallOrderBox);
            quotationControl.ChangeGraphEvent += new Jalnotec.UI.OptionPriceBoard.ChangeGraphHandler(ChangeOrderGraphic);
            quotationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alistOptions.Add(quotationControl);
            return quotationControl;
        }

        /// <summary>
        /// Opens the option by-strike quotation window at its default size, 833x300 at (100, 70).
        /// </summary>
        private void OpenOptionQuotationByPrice()
        {
            OpenOptionQuotationByPrice(833, 300, 100, 70);

        }
        /// <summary>
        /// Hosts an OptionPriceBoardByPrice in an owned, non-maximizable window.
        /// </summary>
        private void OpenOptionQuotationByPrice(int width, int height, int left, int top)
        {
            // CreateOptionQuotationByPrice does not add to alistOptions, so the next line does it
            // here.
            Jalnotec.UI.OptionPriceBoardByPrice quotationControl = CreateOptionQuotationByPrice();
            this.alistOptions.Add(quotationControl);
            Form form = new System.Windows.Forms.Form();
            form.Name = "OptionPriceBoardByPrice";
            form.Owner = this;
            form.Icon = this.Icon;
            form.Text = LocalString.GetString("選擇權履約報價");
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.Manual;
            form.Left = left;
            form.Top = top;
            form.Size = new Size(width, height);
            form.MaximizeBox = false;
            form.WindowState = FormWindowState.Normal;
            form.Controls.Add(quotationControl);
            form.Show();
            form.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);
            if (this.manageForms != null)
            {
                this.manageForms.Add(form, form.Text);
            }
        }


        /// <summary>
        /// Builds the by-strike board. It loads only the Taiwan futures table when it is null,
        /// since this board is not given world data. Its label-choose event goes to CallOrderBox.
        /// </summary>
        private Jalnotec.UI.OptionPriceBoardByPrice CreateOptionQuotationByPrice()
        {
            if (this.dtTaiwanFuture == null)
            {
                ReadTaiwanFutureData();
            }

            Jalnotec.UI.OptionPriceBoardByPrice quotationControl = new Jalnotec.UI.OptionPriceBoardByPrice(this.netClient, this.dtTaiwanFuture);
            quotationControl.LabelChooseEvent += new Jalnotec.UI.OptionPriceBoardByPrice.LabelChooseHandler(CallOrderBox);
            quotationControl.Dock = System.Windows.Forms.DockStyle.Fill;


            return quotationControl;
        }


        /// <summary>
        /// Opens the option OI window at its default size, 1018x500 at (50, 70).
        /// </summary>
        private void OpenOptionOpens()
        {
            OpenOptionOpens(1018, 500, 50, 70);
        }

        /// <summary>
        /// Hosts the OptionOIBoard in an owned window and registers it the same way as the other
        /// option windows.
        /// </summary>
        private void OpenOptionOpens(int width, int height, int left, int top)
        {
            Jalnotec.UI.OptionOIBoard quotationControl = CreateOptionOpens();
            this.alistOptions.Add(quotationControl);
            Form form = new System.Windows.Forms.Form();
            form.Name = "OptionOI";
            form.Owner = this;
            form.Icon = this.Icon;
            form.Text = LocalString.GetString("選擇權量能分析");
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.Manual;
            form.Left = left;
            form.Top = top;
            form.Size = new Size(width, height);
            form.MaximizeBox = false;
            form.WindowState = FormWindowState.Normal;
            form.Controls.Add(quotationControl);
            form.Show();
            form.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);
            if (this.manageForms != null)
            {
                this.manageForms.Add(form, form.Text);
            }

        }
        /// <summary>
        /// Builds the OI board from netClient and the Taiwan futures table, loading that table when
        /// it is null.
        /// </summary>
        private Jalnotec.UI.OptionOIBoard CreateOptionOpens()
        {
            if (this.dtTaiwanFuture == null)
            {
                ReadTaiwanFutureData();
            }

            Jalnotec.UI.OptionOIBoard quotationControl = new Jalnotec.UI.OptionOIBoard(this.netClient, this.dtTaiwanFuture);
            // Unlike the price boards, this label choice is routed to
            // quotationBoardControl_LabelChooseEvent instead of CallOrderBox.
            quotationControl.LabelChooseEvent += new Jalnotec.UI.OptionOIBoard.LabelChooseHandler(quotationBoardControl_LabelChooseEvent);
            quotationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            return quotationControl;
        }

        /// <summary>
        /// The default width follows the main form. For example, a main form 1280 wide gives 1180,
        /// and the window is placed at (5, 90), 550 high.
        /// </summary>
        private void OpenOptionAnalyze()
        {
            OpenOptionAnalyze(this.Width - 100, 550, 5, 90);
        }

        /// <summary>
        /// Hosts the OptionAnalyzeGrid in an owned window. The grid is added to alistOptions here
        /// because CreateOptionAnalyze does not add it.
        /// </summary>
        private void OpenOptionAnalyze(int width, int height, int left, int top)
        {
            Jalnotec.UI.OptionAnalyzeGrid quotationControl = CreateOptionAnalyze();
            this.alistOptions.Add(quotationControl);

            Form form = new System.Windows.Forms.Form();
            form.Name = "OptionAnalyze";
            form.Owner = this;
            form.Icon = this.Icon;
            form.Text = LocalString.GetString("選擇權技術");
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.Manual;
            form.Left = left;
            form.Top = top;
            form.Size = new Size(width, height);
            form.MaximizeBox = false;
            form.WindowState = FormWindowState.Normal;
            form.Controls.Add(quotationControl);
            form.Show();
            form.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);
            if (this.manageForms != null)
            {
                this.manageForms.Add(form, form.Text);
            }
        }

        /// <summary>
        /// Builds the analysis grid from netClient and the Taiwan futures table, loading that table
        /// when it is null. Label choices go to quotationBoardControl_LabelChooseEvent.
        /// </summary>
        private Jalnotec.UI.OptionAnalyzeGrid CreateOptionAnalyze()
        {
            if (this.dtTaiwanFuture == null)
            {
                ReadTaiwanFutureData();
            }

            Jalnotec.UI.OptionAnalyzeGrid quotationControl = new Jalnotec.UI.OptionAnalyzeGrid(this.netClient, this.dtTaiwanFuture);
            quotationControl.LabelChooseEvent += new Jalnotec.UI.OptionAnalyzeGrid.LabelChooseHandler(quotationBoardControl_LabelChooseEvent);
            quotationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            return quotationControl;
        }

        #endregion

        #region 盤後分析

        /// <summary>
        /// Opens the after-market analysis window, or reuses it. `text` is the analysis category
        /// shown in both the label and the combo and passed to FindURL.
        /// </summary>
        private void OpenEndAnalyzeForm(string text)
        {
            // This uses the same single-window pattern, keyed by "EndAnalyze". The colours are
            // fixed here rather than taken from Jalnotec.UI.Colors.
            Form f = this.FindFormName("EndAnalyze");
            if (f == null)
            {
                #region 盤後分析新視窗
                Rensaren.News.wWebBrowser webStock = new Rensaren.News.wWebBrowser();
                webStock.Dock = System.Windows.Forms.DockStyle.Fill;
                webStock.Location = new System.Drawing.Point(0, 0);
                webStock.Width = SystemInformation.WorkingArea.Width;
                webStock.Height = 150;
                this.alistStock.Add(webStock);

                Label label1 = new Label();
                label1.BackColor = Color.FromArgb(255, 202, 0); ;
                label1.Font = new Font("新細明體", 10, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(136)));
                label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                label1.ForeColor = Color.FromArgb(0, 51, 153); ;
                label1.Text = text;
                label1.Location = new System.Drawing.Point(0, 0);
                label1.Dock = System.Windows.Forms.DockStyle.Fill;

                ComboBox cbStockChoose = new ComboBox();
                cbStockChoose.Font = new Font("新細明體", 10, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(136)));
                cbStockChoose.BackColor = Color.FromArgb(255, 202, 0);
                cbStockChoose.ForeColor = Color.FromArgb(0, 51, 153);
                cbStockChoose.Text = text;
                cbStockChoose.Width = 200;
                cbStockChoose.Location = new System.Drawing.Point(80, 0);
                cbStockChoose.Dock = System.Windows.Forms.DockStyle.Right;

                // The same WebReport fills the combo from SupportEndAnalyzes and builds the first
                // URL below.
                WebReport guru = new WebReport();
                for (int cb = 0; cb < guru.SupportEndAnalyzes.Length; cb++)
                {
                    cbStockChoose.Items.Add(guru.SupportEndAnalyzes[cb]);
                }
                // Selecting another analysis updates the header label and re-navigates this
                // window's browser.
                cbStockChoose.SelectedValueChanged += new EventHandler(cbEndAnalyzeChoose_SelectedValueChanged);
                Panel p = new Panel();
                p.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                p.Height = 22;
                p.Location = new System.Drawing.Point(0, 0);
                p.Dock = System.Windows.Forms.DockStyle.Top;
                p.Controls.Add(label1);
                p.Controls.Add(cbStockChoose);


                Form newForm = new System.Windows.Forms.Form();
                newForm.Name = "EndAnalyze";
                newForm.Owner = this;
                newForm.Icon = this.Icon;
                newForm.Text = LocalString.GetString("盤後分析");  //盤後分析
                newForm.ShowInTaskbar = false;
                newForm.StartPosition = FormStartPosition.Manual;
                newForm.Left = 100;
                newForm.Top = 50;
                newForm.Size = new System.Drawing.Size(SystemInformation.WorkingArea.Width - 100, SystemInformation.WorkingArea.Height - 50);
                newForm.MaximizeBox = false;
                newForm.Controls.Add(webStock);
                newForm.Controls.Add(p);
                newForm.Show();
                newForm.Closing += new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);

                // The combo text still equals `text` here. The lookup needs the panel parented as
                // the form's Controls[1].
                webStock.Navigate(guru.FindURL(webStock.Parent.Controls[1].Controls[1].Text));//text = 盤後分析類別
                if (this.manageForms != null)
                {
                    this.manageForms.Add(newForm, newForm.Text);
                }

                #endregion
            }
            else
            {
                f.Activate();
                f.WindowState = FormWindowState.Normal;

                try
                {
                    #region 變更盤後分析
                    // Assumes the existing window keeps the browser at Controls[0] and the header
                    // panel at Controls[1].
                    Rensaren.News.wWebBrowser webStock = (Rensaren.News.wWebBrowser)f.Controls[0];
                    // The label and combo are both set to the new category so the header matches
                    // the page being loaded.
                    f.Controls[1].Controls[0].Text = text;
                    f.Controls[1].Controls[1].Text = text;
                    WebReport guru = new WebReport();
                    webStock.Navigate(guru.FindURL(text));
                    #endregion
                }
                catch (Exception exp)
                {
                    EventLogs.WriteLine("開啟盤後分析，" + exp.Message);
                }
            }
        }
        /// <summary>
        /// Navigates an after-market browser to the category in its header combo. It needs the
        /// standard parented layout first.
        /// </summary>
        private void EndAnalyze_HandleCreated(object sender, EventArgs e)
        {
            try
            {
                Rensaren.News.wWebBrowser webStock = (Rensaren.News.wWebBrowser)sender;
                WebReport guru = new WebReport();
                webStock.Navigate(guru.FindURL(webStock.Parent.Controls[1].Controls[1].Text));
            }
            catch (Exception exp)
            {
                EventLogs.WriteLine("個股瀏覽視窗打開" + exp.Message);
            }
        }
        //盤後分析選單
        private void cbEndAnalyzeChoose_SelectedValueChanged(object sender, EventArgs e)
        {
            // The combo's top-level control is the window form. Its Controls[1].Controls[0] is the
            // header label, and its Controls[0] is the browser.
            try
            {
                System.Windows.Forms.ComboBox c = (System.Windows.Forms.ComboBox)sender;
                c.TopLevelControl.Controls[1].Controls[0].Text = c.Text;
                WebReport guru = new WebReport();
                Rensaren.News.wWebBrowser webbrowser = (Rensaren.News.wWebBrowser)c.TopLevelControl.Controls[0];
                webbrowser.Navigate(guru.FindURL(c.Text));
            }
            catch (Exception exp)
            {
                EventLogs.WriteLine("選擇別的個股控制項時" + exp.Message);
            }
        }

        //個股選單
        private void cbStockChoose_SelectedValueChanged(object sender, EventArgs e)
        {
            // Re-navigates the stock browser to the selected report kind. It keeps the stock
            // currently named in the header label.
            try
            {
                System.Windows.Forms.ComboBox c = (System.Windows.Forms.ComboBox)sender;
                // c.Parent is the header panel, so Controls[0] is the label holding "ID Name". A
                // label without a space throws on [1], and the catch logs it.
                string[] strStockID = c.Parent.Controls[0].Text.Split(" ".ToCharArray());
                WebReport guru = new WebReport(strStockID[0], strStockID[1]);
                // The browser is reached through the form, not the panel, because it sits beside
                // the panel at Controls[0].
                Rensaren.News.wWebBrowser webbrowser = (Rensaren.News.wWebBrowser)c.TopLevelControl.Controls[0];
                webbrowser.Navigate(guru.FindURL(c.Text));

            }
            catch (Exception exp)
            {
                EventLogs.WriteLine("選擇別的個股控制項時" + exp.Message);
            }
        }
        #endregion

        #region 報價

        /// <summary>
        /// Opens the quotation report window at its default size, 750x340 at (10, 400), through the
        /// four-argument overload.
        /// </summary>
        private void OpenReportForm()
        {
            OpenReportForm(750, 340, 10, 400);
        }

        #endregion

    }
}
