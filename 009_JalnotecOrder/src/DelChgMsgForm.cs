/*
 * Shows a modal dialog for either reducing the quantity of an existing order or changing its
 * price, and returns the user's choice as a pipe-separated string. A caller runs FormShow, which
 * builds a second instance of this form, fills its controls with the order details, shows it with
 * ShowDialog, and then reads back the string that btn_Send_Click built. Two radio buttons sit in a
 * panel laid over the tab headers and choose the page. The order-type buttons decide which time
 * conditions are offered and whether the price box is enabled. The result is empty when the dialog
 * is closed through Cancel or the close box.
 */
namespace Jalnotec.Order
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;

    public class DelChgMsgForm : Form
    {
        private Button btn_Cancel;
        private Button btn_Send;
        private IContainer components;
        private Form frm;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private GroupBox groupBox6;
        /// <summary>
        /// Holds tab pages taken out by deletePages, keyed by page name, so that addPages can put
        /// them back.
        /// </summary>
        private Hashtable HtPages = new Hashtable();
        private Label label1;
        private Label lab_Ordno;
        private Label lab_Price;
        private Label lab_Qty;
        private Panel panel1;
        private Panel panel2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton_Opens1;
        private RadioButton radioButton_Opens2;
        private RadioButton radioButton_Opens3;
        private RadioButton radioButton_Ordtype1;
        private RadioButton radioButton_Ordtype2;
        /// <summary>
        /// Result string, built up in btn_Send_Click and read by FormShow after the dialog closes.
        /// FormShow sets it to empty before showing, so cancelling leaves it empty.
        /// </summary>
        private string sDelChgMsgForm_Out;
        private string sComym;
        /// <summary>
        /// "N" makes FormShow leave the call/put part out of the order label. "C" and "P" are shown
        /// as Call and Put, and any other value is shown as it is.
        /// </summary>
        private string sCP;
        private string sOrdno;
        private string sStkprice;
        private string sSymbol;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TextBox textBox_newPrice;
        private TextBox textBox_newQty;
        private XmlDocument XmlFbmcob = new XmlDocument();
        private XmlDocument XmlFbmrfo = new XmlDocument();

        public DelChgMsgForm(XmlDocument FutureXML, XmlDocument OptXML)
        {
            this.InitializeComponent();
            // The tags are the tab page indexes that radioButton1_CheckedChanged passes to
            // switchPages: 0 for reduce, 1 for change price.
            this.radioButton1.Tag = 0;
            this.radioButton2.Tag = 1;
            // Both start unchecked, so the Checked = true set in DelChgMsgForm_Load is a real
            // change and raises CheckedChanged.
            this.radioButton1.Checked = false;
            this.radioButton2.Checked = false;
            this.panel2.Left = 0;
            this.panel2.Top = 0;
            // Places panel2 over the tab header strip, from the control's top edge down to just
            // above the page area. Its radio buttons then stand in for the tab headers.
            this.panel2.Width = this.tabControl1.Width + 1;
            this.panel2.Height = (this.tabControl1.Height - this.tabPage1.Height) - 3;
            // These documents are handed on to clsFunction for the price check and to the instance
            // that FormShow creates.
            this.XmlFbmcob = FutureXML;
            this.XmlFbmrfo = OptXML;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btn_Send_Click(object sender, EventArgs e)
        {
            string price;
            // Reduce mode. On success this appends "0|" and the reduction, so entering 2 against
            // an order of 5 gives "0|2|".
            if (this.radioButton1.Checked)
            {
                string text1 = this.textBox_newQty.Text;
                if (text1 == "")
                {
                    MessageBox.Show("請輸入有效數字", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.textBox_newQty.Focus();
                    return;
                }
                try
                {
                    int.Parse(text1);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.textBox_newQty.Focus();
                    return;
                }
                if (this.lab_Qty.Text == "")
                {
                    MessageBox.Show("下單量 為空值", "資料錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // The reduction must be smaller than the original quantity held in lab_Qty. With 5
                // ordered, 5 is rejected and 4 is accepted. Each failed check returns without
                // closing, so the user can correct the input.
                if (Convert.ToInt16(text1) >= Convert.ToInt16(this.lab_Qty.Text))
                {
                    MessageBox.Show("減量(" + text1 + ") 不能大於或等於 下單量(" + this.lab_Qty.Text + ")", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.textBox_newQty.Focus();
                    return;
                }
                this.sDelChgMsgForm_Out = this.sDelChgMsgForm_Out + "0|";
                this.sDelChgMsgForm_Out = this.sDelChgMsgForm_Out + this.textBox_newQty.Text + "|";
            }
            else if (this.radioButton2.Checked)
            {
                price = this.textBox_newPrice.Text;
                try
                {
                    double.Parse(price);
                }
                catch (Exception exception2)
                {
                    MessageBox.Show(exception2.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.textBox_newPrice.Focus();
                    return;
                }
                // The price box is enabled only for a limit order, so only limit prices go through
                // CheckTimHighLowPrice. When that check returns false, the dialog stays open.
                if (this.textBox_newPrice.Enabled)
                {
                    clsFunction function1 = new clsFunction(this.XmlFbmcob, this.XmlFbmrfo);
                    if (!function1.CheckTimHighLowPrice(this.sOrdno, this.sCP, this.sSymbol, this.sComym, price))
                    {
                        return;
                    }
                }
                // Change-price output is "1|", then LMT or MKT, then a condition code (DAY 0, IOC
                // 2, FOK 1), then the price. A market order always sends price 0, so MKT with IOC
                // gives "1|MKT|2|0|".
                this.sDelChgMsgForm_Out = this.sDelChgMsgForm_Out + "1|";
                if (this.radioButton_Ordtype1.Checked)
                {
                    this.sDelChgMsgForm_Out = this.sDelChgMsgForm_Out + "LMT|";
                }
                else if (this.radioButton_Ordtype2.Checked)
                {
                    this.sDelChgMsgForm_Out = this.sDelChgMsgForm_Out + "MKT|";
                    price = "0";
                }
                if (this.radioButton_Opens1.Checked)
                {
                    this.sDelChgMsgForm_Out = this.sDelChgMsgForm_Out + "0|";
                }
                else if (this.radioButton_Opens2.Checked)
                {
                    this.sDelChgMsgForm_Out = this.sDelChgMsgForm_Out + "2|";
                }
                else if (this.radioButton_Opens3.Checked)
                {
                    this.sDelChgMsgForm_Out = this.sDelChgMsgForm_Out + "1|";
                }
                this.sDelChgMsgForm_Out = this.sDelChgMsgForm_Out + price + "|";
            }
            // If neither mode button is checked, the dialog closes with nothing appended.
            base.Close();
        }

        /// <summary>
        /// Removes the named page from the tab control and keeps it in HtPages, unless a page is
        /// already stored under that name.
        /// </summary>
        public void deletePages(string sName)
        {
            foreach (TabPage page1 in this.tabControl1.TabPages)
            {
                if (page1.Name == sName)
                {
                    // Leaving the loop right after Remove is required, because changing TabPages
                    // during the foreach would make the enumerator fail on its next step.
                    this.tabControl1.TabPages.Remove(page1);
                    if (this.HtPages.ContainsKey(sName))
                    {
                        break;
                    }
                    this.HtPages.Add(sName, page1);
                    break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns "" on cancel, otherwise the send string without its final "|", such as "0|2" or
        /// "1|LMT|0|1234". The fields are set on the new form instance rather than on this one, and
        /// it runs modally, so the method returns only after the dialog closes.
        /// </summary>
        public string FormShow(string strOrdno, string strSymbol, string strComym, string strOrdtype, string strOrdprice, string strOrdqty, string strCP, string strStkprice)
        {
            this.frm = new DelChgMsgForm(this.XmlFbmcob, this.XmlFbmrfo);
            // Tag 0 makes DelChgMsgForm_Load open the dialog in reduce mode.
            this.frm.Tag = 0;
            ((DelChgMsgForm) this.frm).sDelChgMsgForm_Out = "";
            ((DelChgMsgForm) this.frm).sOrdno = strOrdno;
            ((DelChgMsgForm) this.frm).sSymbol = strSymbol;
            ((DelChgMsgForm) this.frm).sComym = strComym;
            ((DelChgMsgForm) this.frm).sCP = strCP;
            ((DelChgMsgForm) this.frm).sStkprice = strStkprice;
            // Example: with sCP "C" the label reads "ordno  symbol  comym  Call  stkprice". With
            // "N" it stops after comym.
            if (((DelChgMsgForm) this.frm).sCP != "N")
            {
                string str = ((DelChgMsgForm) this.frm).sCP;
                if (str == "C")
                {
                    str = "Call";
                }
                else if (str == "P")
                {
                    str = "Put";
                }
                ((DelChgMsgForm) this.frm).lab_Ordno.Text = ((DelChgMsgForm) this.frm).sOrdno + "  " + ((DelChgMsgForm) this.frm).sSymbol + "  " + ((DelChgMsgForm) this.frm).sComym + "  " + str + "  " + ((DelChgMsgForm) this.frm).sStkprice;
            }
            else
            {
                ((DelChgMsgForm) this.frm).lab_Ordno.Text = ((DelChgMsgForm) this.frm).sOrdno + "  " + ((DelChgMsgForm) this.frm).sSymbol + "  " + ((DelChgMsgForm) this.frm).sComym;
            }
            ((DelChgMsgForm) this.frm).textBox_newQty.Text = "1";
            // Setting Checked on the new form's unchecked buttons raises CheckedChanged, which
            // enables the matching condition and price controls before the form is shown. Any
            // order type other than MKT is treated as a limit order.
            if (strOrdtype == "MKT")
            {
                ((DelChgMsgForm) this.frm).radioButton_Ordtype2.Checked = true;
            }
            else if (strOrdtype == "LMT")
            {
                ((DelChgMsgForm) this.frm).radioButton_Ordtype1.Checked = true;
            }
            else
            {
                ((DelChgMsgForm) this.frm).radioButton_Ordtype1.Checked = true;
            }
            ((DelChgMsgForm) this.frm).lab_Price.Text = strOrdprice;
            ((DelChgMsgForm) this.frm).lab_Qty.Text = strOrdqty;
            ((DelChgMsgForm) this.frm).textBox_newPrice.Text = strOrdprice;
            ((DelChgMsgForm) this.frm).TopMost = true;
            this.frm.ShowDialog();
            // Removes the trailing separator that every branch of btn_Send_Click leaves, so "0|2|"
            // becomes "0|2".
            if (((DelChgMsgForm) this.frm).sDelChgMsgForm_Out.EndsWith("|"))
            {
                ((DelChgMsgForm) this.frm).sDelChgMsgForm_Out = ((DelChgMsgForm) this.frm).sDelChgMsgForm_Out.Substring(0, ((DelChgMsgForm) this.frm).sDelChgMsgForm_Out.Length - 1);
            }
            return ((DelChgMsgForm) this.frm).sDelChgMsgForm_Out;
        }

        /// <summary>
        /// Builds the layout. Both mode buttons share the radioButton1 handlers, and both
        /// order-type buttons share the radioButton_Ordtype1 handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(DelChgMsgForm));
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.groupBox1 = new GroupBox();
            this.lab_Ordno = new Label();
            this.radioButton2 = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.btn_Cancel = new Button();
            this.btn_Send = new Button();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.label1 = new Label();
            this.textBox_newQty = new TextBox();
            this.tabPage2 = new TabPage();
            this.groupBox6 = new GroupBox();
            this.textBox_newPrice = new TextBox();
            this.groupBox5 = new GroupBox();
            this.lab_Qty = new Label();
            this.groupBox4 = new GroupBox();
            this.lab_Price = new Label();
            this.groupBox3 = new GroupBox();
            this.radioButton_Opens3 = new RadioButton();
            this.radioButton_Opens2 = new RadioButton();
            this.radioButton_Opens1 = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.radioButton_Ordtype2 = new RadioButton();
            this.radioButton_Ordtype1 = new RadioButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            base.SuspendLayout();
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Controls.Add(this.btn_Send);
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.ForeColor = SystemColors.WindowText;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x1ea, 0x6d);
            this.panel1.TabIndex = 4;
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Location = new Point(90, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x18a, 0x17);
            this.panel2.TabIndex = 9;
            this.groupBox1.Controls.Add(this.lab_Ordno);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Font = new Font("Arial", 9f);
            this.groupBox1.ForeColor = Color.Blue;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Margin = new Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(3, 4, 3, 4);
            this.groupBox1.Size = new Size(0x18a, 0x17);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " 請選擇 ";
            this.lab_Ordno.AutoSize = true;
            this.lab_Ordno.Font = new Font("Arial", 9f, FontStyle.Bold);
            this.lab_Ordno.ForeColor = SystemColors.WindowText;
            this.lab_Ordno.Location = new Point(180, 2);
            this.lab_Ordno.Name = "lab_Ordno";
            this.lab_Ordno.Size = new Size(0x42, 15);
            this.lab_Ordno.TabIndex = 4;
            this.lab_Ordno.Text = "lab_Ordno";
            this.lab_Ordno.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = new Font("Arial", 9f);
            this.radioButton2.Location = new Point(0x74, 0);
            this.radioButton2.Margin = new Padding(3, 4, 3, 4);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(0x31, 0x13);
            this.radioButton2.TabIndex = 2;
            this.radioButton2.Text = "改價";
            this.radioButton2.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.Click += new EventHandler(this.radioButton1_Click);
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            this.radioButton1.AutoSize = true;
            this.radioButton1.Font = new Font("Arial", 9f);
            this.radioButton1.Location = new Point(0x3d, 0);
            this.radioButton1.Margin = new Padding(3, 4, 3, 4);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(0x31, 0x13);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.Text = "減量";
            this.radioButton1.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.Click += new EventHandler(this.radioButton1_Click);
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            this.btn_Cancel.ForeColor = Color.DarkRed;
            this.btn_Cancel.Location = new Point(0x195, 0x3e);
            this.btn_Cancel.Margin = new Padding(3, 4, 3, 4);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(0x49, 0x1c);
            this.btn_Cancel.TabIndex = 6;
            this.btn_Cancel.TabStop = false;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
            this.btn_Send.ForeColor = Color.Blue;
            this.btn_Send.Location = new Point(0x195, 0x1a);
            this.btn_Send.Margin = new Padding(3, 4, 3, 4);
            this.btn_Send.Name = "btn_Send";
            this.btn_Send.Size = new Size(0x49, 0x1c);
            this.btn_Send.TabIndex = 5;
            this.btn_Send.TabStop = false;
            this.btn_Send.Text = "確定送出";
            this.btn_Send.UseVisualStyleBackColor = true;
            this.btn_Send.Click += new EventHandler(this.btn_Send_Click);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Left;
            this.tabControl1.Font = new Font("Arial", 9f);
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Margin = new Padding(3, 4, 3, 4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(0x18a, 0x6d);
            this.tabControl1.TabIndex = 4;
            this.tabControl1.TabStop = false;
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.textBox_newQty);
            this.tabPage1.Font = new Font("Arial", 9f);
            this.tabPage1.ForeColor = SystemColors.WindowText;
            this.tabPage1.Location = new Point(4, 0x18);
            this.tabPage1.Margin = new Padding(3, 4, 3, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3, 4, 3, 4);
            this.tabPage1.Size = new Size(0x182, 0x51);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "減量";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Arial", 9f);
            this.label1.Location = new Point(0x56, 0x20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x5b, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "請輸入減量口數";
            this.textBox_newQty.Font = new Font("Arial", 9f);
            this.textBox_newQty.Location = new Point(0xc2, 0x1d);
            this.textBox_newQty.Margin = new Padding(3, 4, 3, 4);
            this.textBox_newQty.Name = "textBox_newQty";
            this.textBox_newQty.Size = new Size(0x48, 0x15);
            this.textBox_newQty.TabIndex = 0;
            this.textBox_newQty.TabStop = false;
            this.tabPage2.Controls.Add(this.groupBox6);
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Font = new Font("Arial", 9f);
            this.tabPage2.ForeColor = SystemColors.WindowText;
            this.tabPage2.Location = new Point(4, 0x18);
            this.tabPage2.Margin = new Padding(3, 4, 3, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3, 4, 3, 4);
            this.tabPage2.Size = new Size(0x182, 0x51);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "改價";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.groupBox6.Controls.Add(this.textBox_newPrice);
            this.groupBox6.Font = new Font("Arial", 9f);
            this.groupBox6.ForeColor = SystemColors.WindowText;
            this.groupBox6.Location = new Point(0x127, 4);
            this.groupBox6.Margin = new Padding(3, 4, 3, 4);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Padding = new Padding(3, 4, 3, 4);
            this.groupBox6.Size = new Size(0x54, 0x48);
            this.groupBox6.TabIndex = 4;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "新單價";
            this.textBox_newPrice.Font = new Font("Arial", 9f);
            this.textBox_newPrice.Location = new Point(6, 0x21);
            this.textBox_newPrice.Margin = new Padding(3, 4, 3, 4);
            this.textBox_newPrice.Name = "textBox_newPrice";
            this.textBox_newPrice.Size = new Size(0x48, 0x15);
            this.textBox_newPrice.TabIndex = 0;
            this.textBox_newPrice.TabStop = false;
            this.groupBox5.Controls.Add(this.lab_Qty);
            this.groupBox5.Font = new Font("Arial", 9f);
            this.groupBox5.ForeColor = SystemColors.WindowText;
            this.groupBox5.Location = new Point(0xdf, 4);
            this.groupBox5.Margin = new Padding(3, 4, 3, 4);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new Padding(3, 4, 3, 4);
            this.groupBox5.Size = new Size(0x42, 0x48);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "口數";
            this.lab_Qty.Dock = DockStyle.Fill;
            this.lab_Qty.Font = new Font("Arial", 9f);
            this.lab_Qty.Location = new Point(3, 0x12);
            this.lab_Qty.Name = "lab_Qty";
            this.lab_Qty.Size = new Size(60, 0x32);
            this.lab_Qty.TabIndex = 0;
            this.lab_Qty.Text = "lab_Qty";
            this.lab_Qty.TextAlign = ContentAlignment.MiddleCenter;
            this.groupBox4.Controls.Add(this.lab_Price);
            this.groupBox4.Font = new Font("Arial", 9f);
            this.groupBox4.ForeColor = SystemColors.WindowText;
            this.groupBox4.Location = new Point(0x97, 4);
            this.groupBox4.Margin = new Padding(3, 4, 3, 4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new Padding(3, 4, 3, 4);
            this.groupBox4.Size = new Size(0x42, 0x48);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "單價";
            this.lab_Price.Dock = DockStyle.Fill;
            this.lab_Price.Font = new Font("Arial", 9f);
            this.lab_Price.Location = new Point(3, 0x12);
            this.lab_Price.Name = "lab_Price";
            this.lab_Price.Size = new Size(60, 0x32);
            this.lab_Price.TabIndex = 0;
            this.lab_Price.Text = "lab_Price";
            this.lab_Price.TextAlign = ContentAlignment.MiddleCenter;
            this.groupBox3.Controls.Add(this.radioButton_Opens3);
            this.groupBox3.Controls.Add(this.radioButton_Opens2);
            this.groupBox3.Controls.Add(this.radioButton_Opens1);
            this.groupBox3.Font = new Font("Arial", 9f);
            this.groupBox3.ForeColor = SystemColors.WindowText;
            this.groupBox3.Location = new Point(0x4f, 4);
            this.groupBox3.Margin = new Padding(3, 4, 3, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new Padding(3, 4, 3, 4);
            this.groupBox3.Size = new Size(0x42, 0x48);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "條件";
            this.radioButton_Opens3.AutoSize = true;
            this.radioButton_Opens3.Font = new Font("Arial", 9f);
            this.radioButton_Opens3.Location = new Point(10, 0x33);
            this.radioButton_Opens3.Margin = new Padding(3, 4, 3, 4);
            this.radioButton_Opens3.Name = "radioButton_Opens3";
            this.radioButton_Opens3.Size = new Size(0x31, 0x13);
            this.radioButton_Opens3.TabIndex = 2;
            this.radioButton_Opens3.Text = "FOK";
            this.radioButton_Opens3.UseVisualStyleBackColor = true;
            this.radioButton_Opens2.AutoSize = true;
            this.radioButton_Opens2.Font = new Font("Arial", 9f);
            this.radioButton_Opens2.Location = new Point(10, 0x20);
            this.radioButton_Opens2.Margin = new Padding(3, 4, 3, 4);
            this.radioButton_Opens2.Name = "radioButton_Opens2";
            this.radioButton_Opens2.Size = new Size(0x2e, 0x13);
            this.radioButton_Opens2.TabIndex = 1;
            this.radioButton_Opens2.Text = "IOC";
            this.radioButton_Opens2.UseVisualStyleBackColor = true;
            this.radioButton_Opens1.AutoSize = true;
            this.radioButton_Opens1.Font = new Font("Arial", 9f);
            this.radioButton_Opens1.Location = new Point(10, 13);
            this.radioButton_Opens1.Margin = new Padding(3, 4, 3, 4);
            this.radioButton_Opens1.Name = "radioButton_Opens1";
            this.radioButton_Opens1.Size = new Size(0x30, 0x13);
            this.radioButton_Opens1.TabIndex = 0;
            this.radioButton_Opens1.Text = "DAY";
            this.radioButton_Opens1.UseVisualStyleBackColor = true;
            this.groupBox2.Controls.Add(this.radioButton_Ordtype2);
            this.groupBox2.Controls.Add(this.radioButton_Ordtype1);
            this.groupBox2.Font = new Font("Arial", 9f);
            this.groupBox2.ForeColor = SystemColors.WindowText;
            this.groupBox2.Location = new Point(7, 4);
            this.groupBox2.Margin = new Padding(3, 4, 3, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(3, 4, 3, 4);
            this.groupBox2.Size = new Size(0x42, 0x48);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "類別";
            this.radioButton_Ordtype2.AutoSize = true;
            this.radioButton_Ordtype2.Font = new Font("Arial", 9f);
            this.radioButton_Ordtype2.Location = new Point(7, 0x2b);
            this.radioButton_Ordtype2.Margin = new Padding(3, 4, 3, 4);
            this.radioButton_Ordtype2.Name = "radioButton_Ordtype2";
            this.radioButton_Ordtype2.Size = new Size(0x31, 0x13);
            this.radioButton_Ordtype2.TabIndex = 1;
            this.radioButton_Ordtype2.Text = "市價";
            this.radioButton_Ordtype2.UseVisualStyleBackColor = true;
            this.radioButton_Ordtype2.Click += new EventHandler(this.radioButton_Ordtype1_Click);
            this.radioButton_Ordtype2.CheckedChanged += new EventHandler(this.radioButton_Ordtype1_CheckedChanged);
            this.radioButton_Ordtype1.AutoSize = true;
            this.radioButton_Ordtype1.Font = new Font("Arial", 9f);
            this.radioButton_Ordtype1.Location = new Point(7, 20);
            this.radioButton_Ordtype1.Margin = new Padding(3, 4, 3, 4);
            this.radioButton_Ordtype1.Name = "radioButton_Ordtype1";
            this.radioButton_Ordtype1.Size = new Size(0x31, 0x13);
            this.radioButton_Ordtype1.TabIndex = 0;
            this.radioButton_Ordtype1.Text = "限價";
            this.radioButton_Ordtype1.UseVisualStyleBackColor = true;
            this.radioButton_Ordtype1.Click += new EventHandler(this.radioButton_Ordtype1_Click);
            this.radioButton_Ordtype1.CheckedChanged += new EventHandler(this.radioButton_Ordtype1_CheckedChanged);
            base.AutoScaleDimensions = new SizeF(7f, 15f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1ea, 0x6d);
            base.Controls.Add(this.panel1);
            base.Font = new Font("Arial", 9f);
            base.ForeColor = SystemColors.WindowText;
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Margin = new Padding(3, 4, 3, 4);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "DelChgMsgForm";
            base.ShowIcon = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "減量(改價) 確認";
            base.Load += new EventHandler(this.DelChgMsgForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Selects the page and sets the title for index 0 or 1. Any other index changes the
        /// selection but leaves the title as it is.
        /// </summary>
        public void switchPages(int iIdx)
        {
            this.tabControl1.SelectedIndex = iIdx;
            int num = iIdx;
            if (num != 0)
            {
                if (num != 1)
                {
                    return;
                }
            }
            else
            {
                this.Text = " 減量  確認";
                return;
            }
            this.Text = " 改價  確認";
        }

        /// <summary>
        /// Does nothing if no page is stored under sName. The entry stays in HtPages after the page
        /// is re-added.
        /// </summary>
        public void addPages(string sName)
        {
            TabPage page1 = (TabPage) this.HtPages[sName];
            if (page1 != null)
            {
                this.tabControl1.TabPages.Add(page1);
            }
        }

        /// <summary>
        /// Checking the button raises CheckedChanged, which already switches the page. The direct
        /// call below also applies Tag when it matches neither case.
        /// </summary>
        private void DelChgMsgForm_Load(object sender, EventArgs e)
        {
            switch (((int) this.Tag))
            {
                case 0:
                    this.radioButton1.Checked = true;
                    break;

                case 1:
                    this.radioButton2.Checked = true;
                    break;
            }
            this.switchPages((int) this.Tag);
        }

        /// <summary>
        /// Click is raised after the button is checked, so re-running the handler with the clicked
        /// button leaves its page selected. The unchecked sibling also raises CheckedChanged, which
        /// could otherwise leave its own page showing.
        /// </summary>
        private void radioButton1_Click(object sender, EventArgs e)
        {
            this.radioButton1_CheckedChanged(sender, e);
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            this.switchPages((int) ((RadioButton) sender).Tag);
        }

        private void radioButton_Ordtype1_Click(object sender, EventArgs e)
        {
            this.radioButton_Ordtype1_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Starts by disabling every condition and the price box, then enables only what the chosen
        /// type allows. Limit allows DAY only, with the price editable. Market allows IOC or FOK,
        /// with no price.
        /// </summary>
        private void radioButton_Ordtype1_CheckedChanged(object sender, EventArgs e)
        {
            this.radioButton_Opens1.Enabled = false;
            this.radioButton_Opens2.Enabled = false;
            this.radioButton_Opens3.Enabled = false;
            this.textBox_newPrice.Enabled = false;
            if (((RadioButton) sender).Name == "radioButton_Ordtype1")
            {
                this.radioButton_Opens1.Enabled = true;
                this.radioButton_Opens1.Checked = true;
                this.textBox_newPrice.Enabled = true;
            }
            else if (((RadioButton) sender).Name == "radioButton_Ordtype2")
            {
                this.radioButton_Opens2.Enabled = true;
                this.radioButton_Opens3.Enabled = true;
                // DAY shares the group with IOC and FOK, so checking IOC clears a DAY left over
                // from limit mode. A FOK choice that is already set is kept.
                if ((!this.radioButton_Opens2.Checked && !this.radioButton_Opens3.Checked) || this.radioButton_Opens1.Checked)
                {
                    this.radioButton_Opens2.Checked = true;
                }
            }
        }
    }
}
