using System;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using System.Threading;
using System.Resources;
using System.ComponentModel;
#region User NameSpace
using Jalnotec.Client;
using Jalnotec.Messages;
using fsButton;
using Jalnotec.Stocks;
#endregion
namespace Jalnotec.Order{
    public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl{
      
	/// <summary>
	/// Designer-built layout; both System.Timers timers use this control as SynchronizingObject, so
	/// their Elapsed handlers run on the UI thread.
	/// </summary>
	private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCMandateRensaren_Small));
            this.tabOrder = new System.Windows.Forms.TabControl();
            this.tabPageTaiwanFuture = new System.Windows.Forms.TabPage();
            this.comboBoxTaiwanFutureMonth = new System.Windows.Forms.ComboBox();
            this.textBoxTaiwanFutureQuantity = new System.Windows.Forms.TextBox();
            this.labelQuantity = new System.Windows.Forms.Label();
            this.labelTaiwanFutureMonth = new System.Windows.Forms.Label();
            this.comboBoxTaiwanFutureName = new System.Windows.Forms.ComboBox();
            this.comboBoxTaiwanFutureMonth2 = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.panel10 = new System.Windows.Forms.Panel();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.FutureStopPrice = new System.Windows.Forms.TextBox();
            this.fsButton5 = new fsButton.fsButton();
            this.FCHK = new System.Windows.Forms.CheckBox();
            this.FCHK_Enter = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.panel9 = new System.Windows.Forms.Panel();
            this.TIMDtY = new System.Windows.Forms.RadioButton();
            this.TIMDtN = new System.Windows.Forms.RadioButton();
            this.btnOrder = new System.Windows.Forms.Button();
            this.TIMOrderMode = new System.Windows.Forms.ComboBox();
            this.textBoxTaiwanFuturePrice = new System.Windows.Forms.TextBox();
            this.fsButton2 = new fsButton.fsButton();
            this.fsButton1 = new fsButton.fsButton();
            this.label40 = new System.Windows.Forms.Label();
            this.fsButton3 = new fsButton.fsButton();
            this.fsButton4 = new fsButton.fsButton();
            this.label41 = new System.Windows.Forms.Label();
            this.labelPrice = new System.Windows.Forms.Label();
            this.labTaiwanFutureName = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.labComShow = new System.Windows.Forms.Label();
            this.checkBoxTaiwanFutureMarketPrice = new System.Windows.Forms.CheckBox();
            this.TIMBack = new System.Windows.Forms.Label();
            this.radioButtonSell = new System.Windows.Forms.RadioButton();
            this.label45 = new System.Windows.Forms.Label();
            this.radioButtonBuy = new System.Windows.Forms.RadioButton();
            this.label18 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label19 = new System.Windows.Forms.Label();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.tabPageTaiwanOption = new System.Windows.Forms.TabPage();
            this.comboBoxOptionName = new System.Windows.Forms.ComboBox();
            this.comboBoxOptionMonth1 = new System.Windows.Forms.ComboBox();
            this.fsButton9 = new fsButton.fsButton();
            this.OCHK = new System.Windows.Forms.CheckBox();
            this.OCHK_Enter = new System.Windows.Forms.CheckBox();
            this.comboBoxStrikePrice1 = new System.Windows.Forms.ComboBox();
            this.textBoxOptionQuantity = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.OptCall = new System.Windows.Forms.RadioButton();
            this.OptPut = new System.Windows.Forms.RadioButton();
            this.comboNewOrder = new System.Windows.Forms.ComboBox();
            this.fsButton8 = new fsButton.fsButton();
            this.fsButton10 = new fsButton.fsButton();
            this.fsButton7 = new fsButton.fsButton();
            this.fsButton6 = new fsButton.fsButton();
            this.button5 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxOrderMode = new System.Windows.Forms.ComboBox();
            this.checkBoxOptionMarketPrice = new System.Windows.Forms.CheckBox();
            this.textBoxOptionPrice = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonOptionOrder = new System.Windows.Forms.Button();
            this.OPTBack = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.radioButtonBuyOpt = new System.Windows.Forms.RadioButton();
            this.radioButtonSellOpt = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.radioButtonBuyOpt2 = new System.Windows.Forms.RadioButton();
            this.radioButtonSellOpt2 = new System.Windows.Forms.RadioButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.OptCall2 = new System.Windows.Forms.RadioButton();
            this.OptPut2 = new System.Windows.Forms.RadioButton();
            this.comboBoxSpreadType = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.checkBoxOptionMin = new System.Windows.Forms.CheckBox();
            this.comboBoxStrikePrice2 = new System.Windows.Forms.ComboBox();
            this.txtBoxOptionMonth2 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.tabPageWorldFuture = new System.Windows.Forms.TabPage();
            this.comboBoxWorldFutureMonth = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.radioDayTradeN = new System.Windows.Forms.RadioButton();
            this.fsButton14 = new fsButton.fsButton();
            this.radioDayTradeY = new System.Windows.Forms.RadioButton();
            this.textTriggerPrice = new System.Windows.Forms.TextBox();
            this.textTriggerPrice2 = new System.Windows.Forms.TextBox();
            this.comboBoxWorldFutureName = new System.Windows.Forms.ComboBox();
            this.GLCHK = new System.Windows.Forms.CheckBox();
            this.GLCHK_Enter = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.fsButton15 = new fsButton.fsButton();
            this.fsButton13 = new fsButton.fsButton();
            this.fsButton12 = new fsButton.fsButton();
            this.fsButton11 = new fsButton.fsButton();
            this.textBoxWorldFutureQuantity = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxWorldFuturePrice2 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxWorldFuturePrice = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioPriceSWL = new System.Windows.Forms.RadioButton();
            this.radioPriceMKT = new System.Windows.Forms.RadioButton();
            this.radioPriceLMT = new System.Windows.Forms.RadioButton();
            this.radioPriceSTP = new System.Windows.Forms.RadioButton();
            this.GLBack = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonSellWorld = new System.Windows.Forms.RadioButton();
            this.radioButtonBuyWorld = new System.Windows.Forms.RadioButton();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.buttonWorldFutureOrder = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label39 = new System.Windows.Forms.Label();
            this.lblBoxWorldExh = new System.Windows.Forms.Label();
            this.lblBoxWorldFutureName = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPageGLOpt = new System.Windows.Forms.TabPage();
            this.GLOptButton2 = new fsButton.fsButton();
            this.GLOptSendChk = new System.Windows.Forms.CheckBox();
            this.GLOptButton3 = new fsButton.fsButton();
            this.GLOptButton1 = new fsButton.fsButton();
            this.GLOptNearMonth = new System.Windows.Forms.CheckBox();
            this.GLOptName1 = new System.Windows.Forms.Label();
            this.GLOptName2 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.GLOptDTY = new System.Windows.Forms.RadioButton();
            this.GLOptDTN = new System.Windows.Forms.RadioButton();
            this.panel7 = new System.Windows.Forms.Panel();
            this.GLOptMkt = new System.Windows.Forms.RadioButton();
            this.GLOptSwl = new System.Windows.Forms.RadioButton();
            this.GLOptStp = new System.Windows.Forms.RadioButton();
            this.GLOptLmt = new System.Windows.Forms.RadioButton();
            this.GLOptUtprice = new System.Windows.Forms.TextBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.GLOptCall = new System.Windows.Forms.RadioButton();
            this.GLOptPut = new System.Windows.Forms.RadioButton();
            this.GLOptStkprice = new System.Windows.Forms.ComboBox();
            this.GLOptComym = new System.Windows.Forms.ComboBox();
            this.GLOptComno = new System.Windows.Forms.ComboBox();
            this.GLOptQty = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.GLOptSell = new fsButton.fsButton();
            this.GLOptBuy = new fsButton.fsButton();
            this.GLOptBack = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.labelUserName = new System.Windows.Forms.Label();
            this.labelUserT = new System.Windows.Forms.Label();
            this.labelAccount = new System.Windows.Forms.Label();
            this.comboBoxAccount = new System.Windows.Forms.ComboBox();
            this.CertMsg = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.CXLOrder = new System.Windows.Forms.Timer(this.components);
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.imageList4 = new System.Windows.Forms.ImageList(this.components);
            this.ShowOrder = new System.Windows.Forms.Label();
            this.NoLink = new System.Windows.Forms.CheckBox();
            this.timer2 = new System.Timers.Timer();
            this.OrderTimer = new System.Timers.Timer();
            this.tabOrder.SuspendLayout();
            this.tabPageTaiwanFuture.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel9.SuspendLayout();
            this.tabPageTaiwanOption.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tabPageWorldFuture.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageGLOpt.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timer2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OrderTimer)).BeginInit();
            this.SuspendLayout();
            // 
            // tabOrder
            // 
            this.tabOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            |    System.Windows.Forms.AnchorStyles.Left) 
            |    System.Windows.Forms.AnchorStyles.Right)));
            this.tabOrder.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabOrder.Controls.Add(this.tabPageTaiwanFuture);
            this.tabOrder.Controls.Add(this.tabPageTaiwanOption);
            this.tabOrder.Controls.Add(this.tabPageWorldFuture);
            this.tabOrder.Controls.Add(this.tabPageGLOpt);
            this.tabOrder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tabOrder.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tabOrder.Location = new System.Drawing.Point(0, 0);
            this.tabOrder.Multiline = true;
            this.tabOrder.Name = "tabOrder";
            this.tabOrder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabOrder.SelectedIndex = 0;
            this.tabOrder.ShowToolTips = true;
            this.tabOrder.Size = new System.Drawing.Size(326, 181);
            this.tabOrder.TabIndex = 20;
            this.tabOrder.SelectedIndexChanged += new System.EventHandler(this.tabOrder_SelectedIndexChanged);
            // 
            // tabPageTaiwanFuture
            // 
            this.tabPageTaiwanFuture.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageTaiwanFuture.Controls.Add(this.comboBoxTaiwanFutureMonth);
            this.tabPageTaiwanFuture.Controls.Add(this.textBoxTaiwanFutureQuantity);
            this.tabPageTaiwanFuture.Controls.Add(this.labelQuantity);
            this.tabPageTaiwanFuture.Controls.Add(this.labelTaiwanFutureMonth);
            this.tabPageTaiwanFuture.Controls.Add(this.comboBoxTaiwanFutureName);
            this.tabPageTaiwanFuture.Controls.Add(this.comboBoxTaiwanFutureMonth2);
            this.tabPageTaiwanFuture.Controls.Add(this.label22);
            this.tabPageTaiwanFuture.Controls.Add(this.panel10);
            this.tabPageTaiwanFuture.Controls.Add(this.FutureStopPrice);
            this.tabPageTaiwanFuture.Controls.Add(this.fsButton5);
            this.tabPageTaiwanFuture.Controls.Add(this.FCHK);
            this.tabPageTaiwanFuture.Controls.Add(this.FCHK_Enter);
            this.tabPageTaiwanFuture.Controls.Add(this.checkBox4);
            this.tabPageTaiwanFuture.Controls.Add(this.panel9);
            this.tabPageTaiwanFuture.Controls.Add(this.TIMOrderMode);
            this.tabPageTaiwanFuture.Controls.Add(this.textBoxTaiwanFuturePrice);
            this.tabPageTaiwanFuture.Controls.Add(this.fsButton2);
            this.tabPageTaiwanFuture.Controls.Add(this.fsButton1);
            this.tabPageTaiwanFuture.Controls.Add(this.label40);
            this.tabPageTaiwanFuture.Controls.Add(this.fsButton3);
            this.tabPageTaiwanFuture.Controls.Add(this.fsButton4);
            this.tabPageTaiwanFuture.Controls.Add(this.label41);
            this.tabPageTaiwanFuture.Controls.Add(this.labelPrice);
            this.tabPageTaiwanFuture.Controls.Add(this.labTaiwanFutureName);
            this.tabPageTaiwanFuture.Controls.Add(this.label44);
            this.tabPageTaiwanFuture.Controls.Add(this.label43);
            this.tabPageTaiwanFuture.Controls.Add(this.checkBox2);
            this.tabPageTaiwanFuture.Controls.Add(this.labComShow);
            this.tabPageTaiwanFuture.Controls.Add(this.checkBoxTaiwanFutureMarketPrice);
            this.tabPageTaiwanFuture.Controls.Add(this.TIMBack);
            this.tabPageTaiwanFuture.Controls.Add(this.radioButtonSell);
            this.tabPageTaiwanFuture.Controls.Add(this.label45);
            this.tabPageTaiwanFuture.Controls.Add(this.radioButtonBuy);
            this.tabPageTaiwanFuture.Controls.Add(this.label18);
            this.tabPageTaiwanFuture.Controls.Add(this.label19);
            this.tabPageTaiwanFuture.Cursor = System.Windows.Forms.Cursors.Default;
            this.tabPageTaiwanFuture.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageTaiwanFuture.ForeColor = System.Drawing.Color.White;
            this.tabPageTaiwanFuture.Location = new System.Drawing.Point(4, 24);
            this.tabPageTaiwanFuture.Name = "tabPageTaiwanFuture";
            this.tabPageTaiwanFuture.Size = new System.Drawing.Size(318, 153);
            this.tabPageTaiwanFuture.TabIndex = 0;
            this.tabPageTaiwanFuture.Text = "期貨";
            this.tabPageTaiwanFuture.UseVisualStyleBackColor = true;
            // 
            // comboBoxTaiwanFutureMonth
            // 
            this.comboBoxTaiwanFutureMonth.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comboBoxTaiwanFutureMonth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxTaiwanFutureMonth.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxTaiwanFutureMonth.Location = new System.Drawing.Point(172, 29);
            this.comboBoxTaiwanFutureMonth.Name = "comboBoxTaiwanFutureMonth";
            this.comboBoxTaiwanFutureMonth.Size = new System.Drawing.Size(64, 23);
            this.comboBoxTaiwanFutureMonth.TabIndex = 1;
            this.comboBoxTaiwanFutureMonth.SelectedValueChanged += new System.EventHandler(this.comboBoxTaiwanFutureMonth_SelectedValueChanged);
            this.comboBoxTaiwanFutureMonth.TextChanged += new System.EventHandler(this.comboBoxTaiwanFutureMonth_TextChanged);
            this.comboBoxTaiwanFutureMonth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxTaiwanFutureMonth_KeyPress);
            this.comboBoxTaiwanFutureMonth.Leave += new System.EventHandler(this.comboBoxTaiwanFutureMonth_Leave);
            // 
            // textBoxTaiwanFutureQuantity
            // 
            this.textBoxTaiwanFutureQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxTaiwanFutureQuantity.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxTaiwanFutureQuantity.Location = new System.Drawing.Point(133, 87);
            this.textBoxTaiwanFutureQuantity.Name = "textBoxTaiwanFutureQuantity";
            this.textBoxTaiwanFutureQuantity.Size = new System.Drawing.Size(45, 21);
            this.textBoxTaiwanFutureQuantity.TabIndex = 7;
            this.textBoxTaiwanFutureQuantity.TextChanged += new System.EventHandler(this.textBoxTaiwanFutureQuantity_TextChanged);
            this.textBoxTaiwanFutureQuantity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTaiwanFutureQuantity_KeyPress);
            this.textBoxTaiwanFutureQuantity.Leave += new System.EventHandler(this.textBoxTaiwanFutureQuantity_Leave);
            // 
            // labelQuantity
            // 
            this.labelQuantity.BackColor = System.Drawing.Color.LightCoral;
            this.labelQuantity.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelQuantity.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelQuantity.ForeColor = System.Drawing.Color.DarkRed;
            this.labelQuantity.Location = new System.Drawing.Point(98, 86);
            this.labelQuantity.Name = "labelQuantity";
            this.labelQuantity.Size = new System.Drawing.Size(37, 20);
            this.labelQuantity.TabIndex = 29;
            this.labelQuantity.Text = "口數";
            this.labelQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelTaiwanFutureMonth
            // 
            this.labelTaiwanFutureMonth.BackColor = System.Drawing.Color.LightCoral;
            this.labelTaiwanFutureMonth.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelTaiwanFutureMonth.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTaiwanFutureMonth.ForeColor = System.Drawing.Color.DarkRed;
            this.labelTaiwanFutureMonth.Location = new System.Drawing.Point(141, 29);
            this.labelTaiwanFutureMonth.Name = "labelTaiwanFutureMonth";
            this.labelTaiwanFutureMonth.Size = new System.Drawing.Size(37, 20);
            this.labelTaiwanFutureMonth.TabIndex = 28;
            this.labelTaiwanFutureMonth.Text = "月份";
            this.labelTaiwanFutureMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxTaiwanFutureName
            // 
            this.comboBoxTaiwanFutureName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comboBoxTaiwanFutureName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxTaiwanFutureName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxTaiwanFutureName.Location = new System.Drawing.Point(36, 28);
            this.comboBoxTaiwanFutureName.MaxDropDownItems = 25;
            this.comboBoxTaiwanFutureName.Name = "comboBoxTaiwanFutureName";
            this.comboBoxTaiwanFutureName.Size = new System.Drawing.Size(104, 23);
            this.comboBoxTaiwanFutureName.TabIndex = 0;
            this.comboBoxTaiwanFutureName.SelectedValueChanged += new System.EventHandler(this.comboBoxTaiwanFutureName_SelectedValueChanged);
            this.comboBoxTaiwanFutureName.TextChanged += new System.EventHandler(this.comboBoxTaiwanFutureName_TextChanged);
            this.comboBoxTaiwanFutureName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxTaiwanFutureName_KeyPress);
            this.comboBoxTaiwanFutureName.Leave += new System.EventHandler(this.comboBoxTaiwanFutureName_Leave);
            // 
            // comboBoxTaiwanFutureMonth2
            // 
            this.comboBoxTaiwanFutureMonth2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comboBoxTaiwanFutureMonth2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxTaiwanFutureMonth2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxTaiwanFutureMonth2.Location = new System.Drawing.Point(172, 56);
            this.comboBoxTaiwanFutureMonth2.Name = "comboBoxTaiwanFutureMonth2";
            this.comboBoxTaiwanFutureMonth2.Size = new System.Drawing.Size(64, 23);
            this.comboBoxTaiwanFutureMonth2.TabIndex = 2;
            this.comboBoxTaiwanFutureMonth2.Visible = false;
            this.comboBoxTaiwanFutureMonth2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxTaiwanFutureMonth2_KeyPress);
            this.comboBoxTaiwanFutureMonth2.Leave += new System.EventHandler(this.comboBoxTaiwanFutureMonth2_Leave);
            // 
            // label22
            // 
            this.label22.BackColor = System.Drawing.Color.LightCoral;
            this.label22.Cursor = System.Windows.Forms.Cursors.Default;
            this.label22.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = System.Drawing.Color.DarkRed;
            this.label22.Location = new System.Drawing.Point(168, 56);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(33, 20);
            this.label22.TabIndex = 131;
            this.label22.Text = "觸價";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label22.Visible = false;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.LightCoral;
            this.panel10.Controls.Add(this.radioButton4);
            this.panel10.Controls.Add(this.radioButton2);
            this.panel10.Controls.Add(this.radioButton1);
            this.panel10.Location = new System.Drawing.Point(102, 46);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(74, 44);
            this.panel10.TabIndex = 132;
            // 
            // radioButton4
            // 
            this.radioButton4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButton4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton4.ForeColor = System.Drawing.Color.DarkRed;
            this.radioButton4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton4.Location = new System.Drawing.Point(1, 5);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(30, 20);
            this.radioButton4.TabIndex = 45;
            this.radioButton4.Text = "限";
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButton2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton2.ForeColor = System.Drawing.Color.DarkRed;
            this.radioButton2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton2.Location = new System.Drawing.Point(34, 5);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(37, 20);
            this.radioButton2.TabIndex = 46;
            this.radioButton2.Text = "市";
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButton1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton1.ForeColor = System.Drawing.Color.DarkRed;
            this.radioButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButton1.Location = new System.Drawing.Point(1, 21);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(59, 20);
            this.radioButton1.TabIndex = 48;
            this.radioButton1.Text = "PSWL";
            this.radioButton1.Visible = false;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // FutureStopPrice
            // 
            this.FutureStopPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FutureStopPrice.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FutureStopPrice.Location = new System.Drawing.Point(205, 56);
            this.FutureStopPrice.Name = "FutureStopPrice";
            this.FutureStopPrice.Size = new System.Drawing.Size(55, 21);
            this.FutureStopPrice.TabIndex = 5;
            this.FutureStopPrice.Visible = false;
            // 
            // fsButton5
            // 
            this.fsButton5.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton5.ButtonTheme = fsButton.fsButton.Themes.Web;
            this.fsButton5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fsButton5.ForeColor = System.Drawing.Color.Black;
            this.fsButton5.Location = new System.Drawing.Point(238, 125);
            this.fsButton5.Name = "fsButton5";
            this.fsButton5.Size = new System.Drawing.Size(68, 24);
            this.fsButton5.TabIndex = 9;
            this.fsButton5.Text = "送至下單匣";
            this.fsButton5.ThemeColor = System.Drawing.SystemColors.Control;
            this.fsButton5.Click += new System.EventHandler(this.fsButton5_Click);
            // 
            // FCHK
            // 
            this.FCHK.BackColor = System.Drawing.Color.LightCoral;
            this.FCHK.Checked = true;
            this.FCHK.CheckState = System.Windows.Forms.CheckState.Checked;
            this.FCHK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FCHK.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FCHK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FCHK.Location = new System.Drawing.Point(162, 129);
            this.FCHK.Name = "FCHK";
            this.FCHK.Size = new System.Drawing.Size(109, 20);
            this.FCHK.TabIndex = 11;
            this.FCHK.Text = "確認視窗";
            this.FCHK.UseVisualStyleBackColor = false;
            this.FCHK.CheckedChanged += new System.EventHandler(this.FCHK_CheckedChanged);
            // 
            // FCHK_Enter
            // 
            this.FCHK_Enter.BackColor = System.Drawing.Color.LightCoral;
            this.FCHK_Enter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FCHK_Enter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FCHK_Enter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FCHK_Enter.Location = new System.Drawing.Point(76, 129);
            this.FCHK_Enter.Name = "FCHK_Enter";
            this.FCHK_Enter.Size = new System.Drawing.Size(100, 20);
            this.FCHK_Enter.TabIndex = 123;
            this.FCHK_Enter.Text = "Enter鍵送單";
            this.FCHK_Enter.UseVisualStyleBackColor = false;
            // 
            // checkBox4
            // 
            this.checkBox4.BackColor = System.Drawing.Color.LightCoral;
            this.checkBox4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBox4.Location = new System.Drawing.Point(6, 129);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(76, 20);
            this.checkBox4.TabIndex = 126;
            this.checkBox4.Text = "預設當沖";
            this.checkBox4.UseVisualStyleBackColor = false;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.LightCoral;
            this.panel9.Controls.Add(this.TIMDtY);
            this.panel9.Controls.Add(this.TIMDtN);
            this.panel9.Controls.Add(this.btnOrder);
            this.panel9.Location = new System.Drawing.Point(36, 108);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(83, 34);
            this.panel9.TabIndex = 115;
            // 
            // TIMDtY
            // 
            this.TIMDtY.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TIMDtY.ForeColor = System.Drawing.Color.DarkRed;
            this.TIMDtY.Location = new System.Drawing.Point(3, 1);
            this.TIMDtY.Name = "TIMDtY";
            this.TIMDtY.Size = new System.Drawing.Size(37, 20);
            this.TIMDtY.TabIndex = 14;
            this.TIMDtY.Text = "是";
            // 
            // TIMDtN
            // 
            this.TIMDtN.Checked = true;
            this.TIMDtN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TIMDtN.ForeColor = System.Drawing.Color.DarkRed;
            this.TIMDtN.Location = new System.Drawing.Point(40, -1);
            this.TIMDtN.Name = "TIMDtN";
            this.TIMDtN.Size = new System.Drawing.Size(42, 24);
            this.TIMDtN.TabIndex = 15;
            this.TIMDtN.TabStop = true;
            this.TIMDtN.Text = "否";
            // 
            // btnOrder
            // 
            this.btnOrder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOrder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOrder.Location = new System.Drawing.Point(-32, 40);
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnOrder.Size = new System.Drawing.Size(88, 24);
            this.btnOrder.TabIndex = 8;
            this.btnOrder.Text = "直接送出";
            this.btnOrder.Visible = false;
            this.btnOrder.Click += new System.EventHandler(this.btnOrder_Click);
            // 
            // TIMOrderMode
            // 
            this.TIMOrderMode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TIMOrderMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TIMOrderMode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TIMOrderMode.Items.AddRange(new object[] {
            "DAY",
            "IOC",
            "FOK"});
            this.TIMOrderMode.Location = new System.Drawing.Point(36, 83);
            this.TIMOrderMode.Name = "TIMOrderMode";
            this.TIMOrderMode.Size = new System.Drawing.Size(56, 23);
            this.TIMOrderMode.TabIndex = 6;
            this.TIMOrderMode.Text = "DAY";
            // 
            // textBoxTaiwanFuturePrice
            // 
            this.textBoxTaiwanFuturePrice.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxTaiwanFuturePrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxTaiwanFuturePrice.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxTaiwanFuturePrice.Location = new System.Drawing.Point(36, 56);
            this.textBoxTaiwanFuturePrice.Name = "textBoxTaiwanFuturePrice";
            this.textBoxTaiwanFuturePrice.Size = new System.Drawing.Size(64, 21);
            this.textBoxTaiwanFuturePrice.TabIndex = 3;
            this.textBoxTaiwanFuturePrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTaiwanFuturePrice_KeyPress);
            this.textBoxTaiwanFuturePrice.Leave += new System.EventHandler(this.textBoxTaiwanFuturePrice_Leave);
            this.textBoxTaiwanFuturePrice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxTaiwanFuturePrice_MouseDown);
            // 
            // fsButton2
            // 
            this.fsButton2.AllowDrop = true;
            this.fsButton2.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton2.ButtonTheme = fsButton.fsButton.Themes.Fashion;
            this.fsButton2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fsButton2.ForeColor = System.Drawing.Color.Black;
            this.fsButton2.Location = new System.Drawing.Point(266, 54);
            this.fsButton2.Name = "fsButton2";
            this.fsButton2.Size = new System.Drawing.Size(44, 22);
            this.fsButton2.TabIndex = 128;
            this.fsButton2.Text = "賣(S)";
            this.fsButton2.ThemeColor = System.Drawing.Color.GreenYellow;
            this.fsButton2.Click += new System.EventHandler(this.fsButton2_Click);
            // 
            // fsButton1
            // 
            this.fsButton1.AllowDrop = true;
            this.fsButton1.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton1.ButtonTheme = fsButton.fsButton.Themes.Fashion;
            this.fsButton1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fsButton1.ForeColor = System.Drawing.Color.Black;
            this.fsButton1.Location = new System.Drawing.Point(266, 29);
            this.fsButton1.Name = "fsButton1";
            this.fsButton1.Size = new System.Drawing.Size(44, 22);
            this.fsButton1.TabIndex = 127;
            this.fsButton1.Text = "買(B)";
            this.fsButton1.ThemeColor = System.Drawing.Color.IndianRed;
            this.fsButton1.Click += new System.EventHandler(this.fsButton1_Click);
            // 
            // label40
            // 
            this.label40.BackColor = System.Drawing.Color.LightCoral;
            this.label40.Cursor = System.Windows.Forms.Cursors.Default;
            this.label40.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label40.ForeColor = System.Drawing.Color.DarkRed;
            this.label40.Location = new System.Drawing.Point(1, 83);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(37, 20);
            this.label40.TabIndex = 100;
            this.label40.Text = "條件";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // fsButton3
            // 
            this.fsButton3.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton3.ButtonTheme = fsButton.fsButton.Themes.Web;
            this.fsButton3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fsButton3.ForeColor = System.Drawing.Color.Black;
            this.fsButton3.Location = new System.Drawing.Point(194, 87);
            this.fsButton3.Name = "fsButton3";
            this.fsButton3.Size = new System.Drawing.Size(44, 22);
            this.fsButton3.TabIndex = 8;
            this.fsButton3.Text = "下單";
            this.fsButton3.ThemeColor = System.Drawing.SystemColors.Control;
            this.fsButton3.Click += new System.EventHandler(this.fsButton3_Click);
            // 
            // fsButton4
            // 
            this.fsButton4.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton4.ButtonTheme = fsButton.fsButton.Themes.Web;
            this.fsButton4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fsButton4.ForeColor = System.Drawing.Color.Black;
            this.fsButton4.Location = new System.Drawing.Point(241, 87);
            this.fsButton4.Name = "fsButton4";
            this.fsButton4.Size = new System.Drawing.Size(44, 22);
            this.fsButton4.TabIndex = 8;
            this.fsButton4.Text = "清除";
            this.fsButton4.ThemeColor = System.Drawing.SystemColors.Control;
            this.fsButton4.Click += new System.EventHandler(this.fsButton4_Click);
            // 
            // label41
            // 
            this.label41.BackColor = System.Drawing.Color.LightCoral;
            this.label41.Cursor = System.Windows.Forms.Cursors.Default;
            this.label41.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label41.ForeColor = System.Drawing.Color.DarkRed;
            this.label41.Location = new System.Drawing.Point(1, 108);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(37, 20);
            this.label41.TabIndex = 101;
            this.label41.Text = "當沖";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelPrice
            // 
            this.labelPrice.BackColor = System.Drawing.Color.LightCoral;
            this.labelPrice.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelPrice.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPrice.ForeColor = System.Drawing.Color.DarkRed;
            this.labelPrice.Location = new System.Drawing.Point(1, 56);
            this.labelPrice.Name = "labelPrice";
            this.labelPrice.Size = new System.Drawing.Size(37, 20);
            this.labelPrice.TabIndex = 30;
            this.labelPrice.Text = "價格";
            this.labelPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labTaiwanFutureName
            // 
            this.labTaiwanFutureName.BackColor = System.Drawing.Color.LightCoral;
            this.labTaiwanFutureName.Cursor = System.Windows.Forms.Cursors.Default;
            this.labTaiwanFutureName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTaiwanFutureName.ForeColor = System.Drawing.Color.DarkRed;
            this.labTaiwanFutureName.Location = new System.Drawing.Point(1, 29);
            this.labTaiwanFutureName.Name = "labTaiwanFutureName";
            this.labTaiwanFutureName.Size = new System.Drawing.Size(37, 20);
            this.labTaiwanFutureName.TabIndex = 27;
            this.labTaiwanFutureName.Text = "商品";
            this.labTaiwanFutureName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label44
            // 
            this.label44.BackColor = System.Drawing.Color.LightCoral;
            this.label44.Cursor = System.Windows.Forms.Cursors.Default;
            this.label44.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label44.ForeColor = System.Drawing.Color.DarkRed;
            this.label44.Location = new System.Drawing.Point(237, 61);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(31, 16);
            this.label44.TabIndex = 121;
            this.label44.Text = "買遠";
            this.label44.Visible = false;
            // 
            // label43
            // 
            this.label43.BackColor = System.Drawing.Color.LightCoral;
            this.label43.Cursor = System.Windows.Forms.Cursors.Default;
            this.label43.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label43.ForeColor = System.Drawing.Color.DarkGreen;
            this.label43.Location = new System.Drawing.Point(237, 33);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(31, 16);
            this.label43.TabIndex = 120;
            this.label43.Text = "賣近";
            this.label43.Visible = false;
            // 
            // checkBox2
            // 
            this.checkBox2.BackColor = System.Drawing.Color.LightCoral;
            this.checkBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox2.ForeColor = System.Drawing.Color.MidnightBlue;
            this.checkBox2.Location = new System.Drawing.Point(137, 109);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(62, 20);
            this.checkBox2.TabIndex = 116;
            this.checkBox2.Text = "價差單";
            this.checkBox2.UseVisualStyleBackColor = false;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // labComShow
            // 
            this.labComShow.BackColor = System.Drawing.Color.LightCoral;
            this.labComShow.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labComShow.ForeColor = System.Drawing.Color.DarkRed;
            this.labComShow.Location = new System.Drawing.Point(43, 125);
            this.labComShow.Name = "labComShow";
            this.labComShow.Size = new System.Drawing.Size(256, 16);
            this.labComShow.TabIndex = 35;
            this.labComShow.Visible = false;
            // 
            // checkBoxTaiwanFutureMarketPrice
            // 
            this.checkBoxTaiwanFutureMarketPrice.BackColor = System.Drawing.Color.LightCoral;
            this.checkBoxTaiwanFutureMarketPrice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxTaiwanFutureMarketPrice.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.checkBoxTaiwanFutureMarketPrice.ForeColor = System.Drawing.Color.DarkRed;
            this.checkBoxTaiwanFutureMarketPrice.Location = new System.Drawing.Point(82, 46);
            this.checkBoxTaiwanFutureMarketPrice.Name = "checkBoxTaiwanFutureMarketPrice";
            this.checkBoxTaiwanFutureMarketPrice.Size = new System.Drawing.Size(48, 22);
            this.checkBoxTaiwanFutureMarketPrice.TabIndex = 4;
            this.checkBoxTaiwanFutureMarketPrice.Text = "市價";
            this.checkBoxTaiwanFutureMarketPrice.UseVisualStyleBackColor = false;
            this.checkBoxTaiwanFutureMarketPrice.Visible = false;
            this.checkBoxTaiwanFutureMarketPrice.CheckedChanged += new System.EventHandler(this.checkBoxTaiwanFutureMarketPrice_CheckedChanged_1);
            // 
            // TIMBack
            // 
            this.TIMBack.BackColor = System.Drawing.Color.LightCoral;
            this.TIMBack.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TIMBack.Font = new System.Drawing.Font("MingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.TIMBack.Location = new System.Drawing.Point(0, 23);
            this.TIMBack.Name = "TIMBack";
            this.TIMBack.Size = new System.Drawing.Size(319, 131);
            this.TIMBack.TabIndex = 99;
            // 
            // radioButtonSell
            // 
            this.radioButtonSell.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radioButtonSell.ForeColor = System.Drawing.Color.DarkRed;
            this.radioButtonSell.Location = new System.Drawing.Point(8, 89);
            this.radioButtonSell.Name = "radioButtonSell";
            this.radioButtonSell.Size = new System.Drawing.Size(32, 24);
            this.radioButtonSell.TabIndex = 2;
            this.radioButtonSell.Text = "賣";
            this.radioButtonSell.Visible = false;
            this.radioButtonSell.CheckedChanged += new System.EventHandler(this.radioButtonSell_CheckedChanged);
            this.radioButtonSell.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.radioButtonSell_KeyPress);
            // 
            // label45
            // 
            this.label45.Cursor = System.Windows.Forms.Cursors.Default;
            this.label45.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label45.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label45.Location = new System.Drawing.Point(344, -8);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(160, 17);
            this.label45.TabIndex = 122;
            this.label45.Text = "系統時間:";
            this.label45.Visible = false;
            // 
            // radioButtonBuy
            // 
            this.radioButtonBuy.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radioButtonBuy.ForeColor = System.Drawing.Color.DarkRed;
            this.radioButtonBuy.Location = new System.Drawing.Point(8, 123);
            this.radioButtonBuy.Name = "radioButtonBuy";
            this.radioButtonBuy.Size = new System.Drawing.Size(32, 24);
            this.radioButtonBuy.TabIndex = 1;
            this.radioButtonBuy.Text = "買";
            this.radioButtonBuy.Visible = false;
            this.radioButtonBuy.CheckedChanged += new System.EventHandler(this.radioButtonBuy_CheckedChanged);
            this.radioButtonBuy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.radioButtonBuy_KeyPress);
            // 
            // label18
            // 
            this.label18.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label18.ImageIndex = 1;
            this.label18.ImageList = this.imageList1;
            this.label18.Location = new System.Drawing.Point(6, 48);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(19, 17);
            this.label18.TabIndex = 90;
            this.label18.Visible = false;
            this.label18.Click += new System.EventHandler(this.label18_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // label19
            // 
            this.label19.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label19.ImageIndex = 2;
            this.label19.ImageList = this.imageList2;
            this.label19.Location = new System.Drawing.Point(12, 110);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(24, 10);
            this.label19.TabIndex = 91;
            this.label19.Visible = false;
            this.label19.Click += new System.EventHandler(this.label19_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            this.imageList2.Images.SetKeyName(2, "");
            this.imageList2.Images.SetKeyName(3, "");
            // 
            // tabPageTaiwanOption
            // 
            this.tabPageTaiwanOption.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageTaiwanOption.Controls.Add(this.comboBoxOptionName);
            this.tabPageTaiwanOption.Controls.Add(this.comboBoxOptionMonth1);
            this.tabPageTaiwanOption.Controls.Add(this.fsButton9);
            this.tabPageTaiwanOption.Controls.Add(this.OCHK);
            this.tabPageTaiwanOption.Controls.Add(this.OCHK_Enter);
            this.tabPageTaiwanOption.Controls.Add(this.comboBoxStrikePrice1);
            this.tabPageTaiwanOption.Controls.Add(this.textBoxOptionQuantity);
            this.tabPageTaiwanOption.Controls.Add(this.label2);
            this.tabPageTaiwanOption.Controls.Add(this.panel3);
            this.tabPageTaiwanOption.Controls.Add(this.comboNewOrder);
            this.tabPageTaiwanOption.Controls.Add(this.fsButton8);
            this.tabPageTaiwanOption.Controls.Add(this.fsButton10);
            this.tabPageTaiwanOption.Controls.Add(this.fsButton7);
            this.tabPageTaiwanOption.Controls.Add(this.fsButton6);
            this.tabPageTaiwanOption.Controls.Add(this.button5);
            this.tabPageTaiwanOption.Controls.Add(this.button2);
            this.tabPageTaiwanOption.Controls.Add(this.label5);
            this.tabPageTaiwanOption.Controls.Add(this.label21);
            this.tabPageTaiwanOption.Controls.Add(this.label6);
            this.tabPageTaiwanOption.Controls.Add(this.comboBoxOrderMode);
            this.tabPageTaiwanOption.Controls.Add(this.checkBoxOptionMarketPrice);
            this.tabPageTaiwanOption.Controls.Add(this.textBoxOptionPrice);
            this.tabPageTaiwanOption.Controls.Add(this.label1);
            this.tabPageTaiwanOption.Controls.Add(this.label3);
            this.tabPageTaiwanOption.Controls.Add(this.buttonOptionOrder);
            this.tabPageTaiwanOption.Controls.Add(this.OPTBack);
            this.tabPageTaiwanOption.Controls.Add(this.label20);
            this.tabPageTaiwanOption.Controls.Add(this.radioButtonBuyOpt);
            this.tabPageTaiwanOption.Controls.Add(this.radioButtonSellOpt);
            this.tabPageTaiwanOption.Controls.Add(this.panel4);
            this.tabPageTaiwanOption.Controls.Add(this.panel5);
            this.tabPageTaiwanOption.Controls.Add(this.comboBoxSpreadType);
            this.tabPageTaiwanOption.Controls.Add(this.label25);
            this.tabPageTaiwanOption.Controls.Add(this.checkBoxOptionMin);
            this.tabPageTaiwanOption.Controls.Add(this.comboBoxStrikePrice2);
            this.tabPageTaiwanOption.Controls.Add(this.txtBoxOptionMonth2);
            this.tabPageTaiwanOption.Controls.Add(this.label4);
            this.tabPageTaiwanOption.Controls.Add(this.label23);
            this.tabPageTaiwanOption.Controls.Add(this.label29);
            this.tabPageTaiwanOption.Controls.Add(this.label28);
            this.tabPageTaiwanOption.Controls.Add(this.label24);
            this.tabPageTaiwanOption.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageTaiwanOption.ForeColor = System.Drawing.Color.Blue;
            this.tabPageTaiwanOption.Location = new System.Drawing.Point(4, 24);
            this.tabPageTaiwanOption.Name = "tabPageTaiwanOption";
            this.tabPageTaiwanOption.Size = new System.Drawing.Size(318, 153);
            this.tabPageTaiwanOption.TabIndex = 1;
            this.tabPageTaiwanOption.Text = "選擇權";
            this.tabPageTaiwanOption.UseVisualStyleBackColor = true;
            this.tabPageTaiwanOption.Visible = false;
            // 
            // comboBoxOptionName
            // 
            this.comboBoxOptionName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comboBoxOptionName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxOptionName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxOptionName.Location = new System.Drawing.Point(40, 28);
            this.comboBoxOptionName.MaxDropDownItems = 30;
            this.comboBoxOptionName.Name = "comboBoxOptionName";
            this.comboBoxOptionName.Size = new System.Drawing.Size(57, 23);
            this.comboBoxOptionName.TabIndex = 128;
            this.comboBoxOptionName.SelectedValueChanged += new System.EventHandler(this.comboBoxOptionName_SelectedValueChanged);
            this.comboBoxOptionName.TextChanged += new System.EventHandler(this.comboBoxOptionName_TextChanged);
            this.comboBoxOptionName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxOptionName_KeyPress);
            // 
            // comboBoxOptionMonth1
            // 
            this.comboBoxOptionMonth1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comboBoxOptionMonth1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxOptionMonth1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxOptionMonth1.Location = new System.Drawing.Point(40, 54);
            this.comboBoxOptionMonth1.Name = "comboBoxOptionMonth1";
            this.comboBoxOptionMonth1.Size = new System.Drawing.Size(71, 23);
            this.comboBoxOptionMonth1.TabIndex = 127;
            this.comboBoxOptionMonth1.SelectedValueChanged += new System.EventHandler(this.comboBoxOptionMonth1_SelectedValueChanged);
            this.comboBoxOptionMonth1.TextChanged += new System.EventHandler(this.comboBoxOptionMonth1_TextChanged);
            this.comboBoxOptionMonth1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxOptionMonth1_KeyPress);
            // 
            // fsButton9
            // 
            this.fsButton9.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton9.ButtonTheme = fsButton.fsButton.Themes.Web;
            this.fsButton9.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fsButton9.ForeColor = System.Drawing.Color.Black;
            this.fsButton9.Location = new System.Drawing.Point(176, 126);
            this.fsButton9.Name = "fsButton9";
            this.fsButton9.Size = new System.Drawing.Size(68, 24);
            this.fsButton9.TabIndex = 25;
            this.fsButton9.Text = "送至下單匣";
            this.fsButton9.ThemeColor = System.Drawing.SystemColors.Control;
            this.fsButton9.Click += new System.EventHandler(this.fsButton9_Click);
            // 
            // OCHK
            // 
            this.OCHK.BackColor = System.Drawing.Color.LightCoral;
            this.OCHK.Checked = true;
            this.OCHK.CheckState = System.Windows.Forms.CheckState.Checked;
            this.OCHK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OCHK.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OCHK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.OCHK.Location = new System.Drawing.Point(101, 131);
            this.OCHK.Name = "OCHK";
            this.OCHK.Size = new System.Drawing.Size(83, 20);
            this.OCHK.TabIndex = 26;
            this.OCHK.Text = "確認視窗";
            this.OCHK.UseVisualStyleBackColor = false;
            this.OCHK.CheckedChanged += new System.EventHandler(this.OCHK_CheckedChanged);
            // 
            // OCHK_Enter
            // 
            this.OCHK_Enter.BackColor = System.Drawing.Color.LightCoral;
            this.OCHK_Enter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OCHK_Enter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OCHK_Enter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.OCHK_Enter.Location = new System.Drawing.Point(11, 131);
            this.OCHK_Enter.Name = "OCHK_Enter";
            this.OCHK_Enter.Size = new System.Drawing.Size(93, 20);
            this.OCHK_Enter.TabIndex = 124;
            this.OCHK_Enter.Text = "Enter鍵送單";
            this.OCHK_Enter.UseVisualStyleBackColor = false;
            // 
            // comboBoxStrikePrice1
            // 
            this.comboBoxStrikePrice1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxStrikePrice1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxStrikePrice1.ItemHeight = 15;
            this.comboBoxStrikePrice1.Location = new System.Drawing.Point(163, 51);
            this.comboBoxStrikePrice1.Name = "comboBoxStrikePrice1";
            this.comboBoxStrikePrice1.Size = new System.Drawing.Size(64, 23);
            this.comboBoxStrikePrice1.TabIndex = 2;
            this.comboBoxStrikePrice1.SelectedValueChanged += new System.EventHandler(this.comboBoxStrikePrice1_SelectedValueChanged);
            this.comboBoxStrikePrice1.TextChanged += new System.EventHandler(this.comboBoxStrikePrice1_TextChanged);
            this.comboBoxStrikePrice1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxStrikePrice1_KeyPress);
            // 
            // textBoxOptionQuantity
            // 
            this.textBoxOptionQuantity.AcceptsReturn = true;
            this.textBoxOptionQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxOptionQuantity.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOptionQuantity.Location = new System.Drawing.Point(183, 80);
            this.textBoxOptionQuantity.Name = "textBoxOptionQuantity";
            this.textBoxOptionQuantity.Size = new System.Drawing.Size(32, 21);
            this.textBoxOptionQuantity.TabIndex = 4;
            this.textBoxOptionQuantity.TextChanged += new System.EventHandler(this.textBoxOptionQuantity_TextChanged);
            this.textBoxOptionQuantity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxOptionQuantity_KeyPress);
            this.textBoxOptionQuantity.Leave += new System.EventHandler(this.textBoxOptionQuantity_Leave);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.LightCoral;
            this.label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.DarkRed;
            this.label2.Location = new System.Drawing.Point(149, 79);
            this.label2.Name = "label2";
            this.label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label2.Size = new System.Drawing.Size(37, 20);
            this.label2.TabIndex = 44;
            this.label2.Text = "口數";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.LightCoral;
            this.panel3.Controls.Add(this.OptCall);
            this.panel3.Controls.Add(this.OptPut);
            this.panel3.Location = new System.Drawing.Point(117, 25);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(92, 23);
            this.panel3.TabIndex = 75;
            // 
            // OptCall
            // 
            this.OptCall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OptCall.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OptCall.ForeColor = System.Drawing.Color.DarkRed;
            this.OptCall.Location = new System.Drawing.Point(0, 1);
            this.OptCall.Name = "OptCall";
            this.OptCall.Size = new System.Drawing.Size(45, 24);
            this.OptCall.TabIndex = 17;
            this.OptCall.Text = "Call";
            // 
            // OptPut
            // 
            this.OptPut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OptPut.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OptPut.ForeColor = System.Drawing.Color.DarkRed;
            this.OptPut.Location = new System.Drawing.Point(46, 1);
            this.OptPut.Name = "OptPut";
            this.OptPut.Size = new System.Drawing.Size(42, 24);
            this.OptPut.TabIndex = 15;
            this.OptPut.Text = "Put";
            this.OptPut.CheckedChanged += new System.EventHandler(this.OptPut_CheckedChanged);
            this.OptPut.Click += new System.EventHandler(this.OptPut_Click);
            this.OptPut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OptPut_KeyPress);
            this.OptPut.Leave += new System.EventHandler(this.OptPut_Leave);
            // 
            // comboNewOrder
            // 
            this.comboNewOrder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboNewOrder.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboNewOrder.ItemHeight = 15;
            this.comboNewOrder.Items.AddRange(new object[] {
            "新倉",
            "平倉",
            "自動"});
            this.comboNewOrder.Location = new System.Drawing.Point(102, 106);
            this.comboNewOrder.Name = "comboNewOrder";
            this.comboNewOrder.Size = new System.Drawing.Size(58, 23);
            this.comboNewOrder.TabIndex = 101;
            this.comboNewOrder.Text = "新倉";
            this.comboNewOrder.DropDown += new System.EventHandler(this.comboNewOrder_DropDown);
            // 
            // fsButton8
            // 
            this.fsButton8.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton8.ButtonTheme = fsButton.fsButton.Themes.Web;
            this.fsButton8.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fsButton8.ForeColor = System.Drawing.Color.Black;
            this.fsButton8.Location = new System.Drawing.Point(221, 80);
            this.fsButton8.Name = "fsButton8";
            this.fsButton8.Size = new System.Drawing.Size(44, 22);
            this.fsButton8.TabIndex = 5;
            this.fsButton8.Text = "下單";
            this.fsButton8.ThemeColor = System.Drawing.SystemColors.Control;
            this.fsButton8.Click += new System.EventHandler(this.fsButton8_Click);
            // 
            // fsButton10
            // 
            this.fsButton10.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton10.ButtonTheme = fsButton.fsButton.Themes.Web;
            this.fsButton10.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fsButton10.ForeColor = System.Drawing.Color.Black;
            this.fsButton10.Location = new System.Drawing.Point(267, 81);
            this.fsButton10.Name = "fsButton10";
            this.fsButton10.Size = new System.Drawing.Size(44, 22);
            this.fsButton10.TabIndex = 24;
            this.fsButton10.Text = "清除";
            this.fsButton10.ThemeColor = System.Drawing.SystemColors.Control;
            this.fsButton10.Click += new System.EventHandler(this.fsButton10_Click);
            // 
            // fsButton7
            // 
            this.fsButton7.AllowDrop = true;
            this.fsButton7.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton7.ButtonTheme = fsButton.fsButton.Themes.Fashion;
            this.fsButton7.Font = new System.Drawing.Font("Arial", 9F);
            this.fsButton7.ForeColor = System.Drawing.Color.Black;
            this.fsButton7.Location = new System.Drawing.Point(266, 54);
            this.fsButton7.Name = "fsButton7";
            this.fsButton7.Size = new System.Drawing.Size(44, 22);
            this.fsButton7.TabIndex = 13;
            this.fsButton7.Text = "賣(S)";
            this.fsButton7.ThemeColor = System.Drawing.Color.GreenYellow;
            this.fsButton7.Click += new System.EventHandler(this.fsButton7_Click);
            this.fsButton7.DragDrop += new System.Windows.Forms.DragEventHandler(this.fsButton7_DragDrop);
            this.fsButton7.DragEnter += new System.Windows.Forms.DragEventHandler(this.fsButton7_DragEnter);
            // 
            // fsButton6
            // 
            this.fsButton6.AllowDrop = true;
            this.fsButton6.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton6.ButtonTheme = fsButton.fsButton.Themes.Fashion;
            this.fsButton6.Font = new System.Drawing.Font("Arial", 9F);
            this.fsButton6.ForeColor = System.Drawing.Color.Black;
            this.fsButton6.Location = new System.Drawing.Point(266, 29);
            this.fsButton6.Name = "fsButton6";
            this.fsButton6.Size = new System.Drawing.Size(44, 22);
            this.fsButton6.TabIndex = 12;
            this.fsButton6.Text = "買(B)";
            this.fsButton6.ThemeColor = System.Drawing.Color.IndianRed;
            this.fsButton6.Click += new System.EventHandler(this.fsButton6_Click);
            this.fsButton6.DragDrop += new System.Windows.Forms.DragEventHandler(this.fsButton6_DragDrop);
            this.fsButton6.DragEnter += new System.Windows.Forms.DragEventHandler(this.fsButton6_DragEnter);
            // 
            // button5
            // 
            this.button5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button5.Location = new System.Drawing.Point(425, 176);
            this.button5.Name = "button5";
            this.button5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.button5.Size = new System.Drawing.Size(79, 24);
            this.button5.TabIndex = 83;
            this.button5.Text = "送至下單匣";
            this.button5.Visible = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(448, 176);
            this.button2.Name = "button2";
            this.button2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.button2.Size = new System.Drawing.Size(56, 24);
            this.button2.TabIndex = 82;
            this.button2.Text = "清除";
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.LightCoral;
            this.label5.Cursor = System.Windows.Forms.Cursors.Default;
            this.label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.DarkRed;
            this.label5.Location = new System.Drawing.Point(1, 107);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 20);
            this.label5.TabIndex = 73;
            this.label5.Text = "條件";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label21
            // 
            this.label21.BackColor = System.Drawing.Color.LightCoral;
            this.label21.Cursor = System.Windows.Forms.Cursors.Default;
            this.label21.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = System.Drawing.Color.DarkRed;
            this.label21.Location = new System.Drawing.Point(1, 29);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(37, 20);
            this.label21.TabIndex = 70;
            this.label21.Text = "商品";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.LightCoral;
            this.label6.Cursor = System.Windows.Forms.Cursors.Default;
            this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.DarkRed;
            this.label6.Location = new System.Drawing.Point(114, 51);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(50, 20);
            this.label6.TabIndex = 54;
            this.label6.Text = "履約價";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxOrderMode
            // 
            this.comboBoxOrderMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxOrderMode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxOrderMode.ItemHeight = 15;
            this.comboBoxOrderMode.Items.AddRange(new object[] {
            "DAY",
            "IOC",
            "FOK"});
            this.comboBoxOrderMode.Location = new System.Drawing.Point(40, 106);
            this.comboBoxOrderMode.Name = "comboBoxOrderMode";
            this.comboBoxOrderMode.Size = new System.Drawing.Size(58, 23);
            this.comboBoxOrderMode.TabIndex = 22;
            this.comboBoxOrderMode.Text = "DAY";
            // 
            // checkBoxOptionMarketPrice
            // 
            this.checkBoxOptionMarketPrice.BackColor = System.Drawing.Color.LightCoral;
            this.checkBoxOptionMarketPrice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxOptionMarketPrice.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxOptionMarketPrice.ForeColor = System.Drawing.Color.DarkRed;
            this.checkBoxOptionMarketPrice.Location = new System.Drawing.Point(104, 79);
            this.checkBoxOptionMarketPrice.Name = "checkBoxOptionMarketPrice";
            this.checkBoxOptionMarketPrice.Size = new System.Drawing.Size(53, 22);
            this.checkBoxOptionMarketPrice.TabIndex = 21;
            this.checkBoxOptionMarketPrice.Text = "市價";
            this.checkBoxOptionMarketPrice.UseVisualStyleBackColor = false;
            this.checkBoxOptionMarketPrice.CheckedChanged += new System.EventHandler(this.checkBoxOptionMarketPrice_CheckedChanged_1);
            this.checkBoxOptionMarketPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.checkBoxOptionMarketPrice_KeyPress);
            // 
            // textBoxOptionPrice
            // 
            this.textBoxOptionPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxOptionPrice.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOptionPrice.Location = new System.Drawing.Point(40, 80);
            this.textBoxOptionPrice.Name = "textBoxOptionPrice";
            this.textBoxOptionPrice.Size = new System.Drawing.Size(61, 21);
            this.textBoxOptionPrice.TabIndex = 3;
            this.textBoxOptionPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxOptionPrice_KeyPress);
            this.textBoxOptionPrice.Leave += new System.EventHandler(this.textBoxOptionPrice_Leave);
            this.textBoxOptionPrice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxOptionPrice_MouseDown);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.LightCoral;
            this.label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.DarkRed;
            this.label1.Location = new System.Drawing.Point(1, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 20);
            this.label1.TabIndex = 45;
            this.label1.Text = "價格";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.LightCoral;
            this.label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.DarkRed;
            this.label3.Location = new System.Drawing.Point(1, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 20);
            this.label3.TabIndex = 43;
            this.label3.Text = "月份";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonOptionOrder
            // 
            this.buttonOptionOrder.Location = new System.Drawing.Point(408, 176);
            this.buttonOptionOrder.Name = "buttonOptionOrder";
            this.buttonOptionOrder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonOptionOrder.Size = new System.Drawing.Size(88, 24);
            this.buttonOptionOrder.TabIndex = 72;
            this.buttonOptionOrder.Text = "直接送出";
            this.buttonOptionOrder.Visible = false;
            this.buttonOptionOrder.Click += new System.EventHandler(this.buttonOptionOrder_Click);
            // 
            // OPTBack
            // 
            this.OPTBack.BackColor = System.Drawing.Color.LightCoral;
            this.OPTBack.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.OPTBack.Location = new System.Drawing.Point(0, 23);
            this.OPTBack.Name = "OPTBack";
            this.OPTBack.Size = new System.Drawing.Size(319, 131);
            this.OPTBack.TabIndex = 100;
            // 
            // label20
            // 
            this.label20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label20.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Location = new System.Drawing.Point(7, 68);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(48, 20);
            this.label20.TabIndex = 66;
            this.label20.Text = "買賣別";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label20.Visible = false;
            // 
            // radioButtonBuyOpt
            // 
            this.radioButtonBuyOpt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonBuyOpt.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonBuyOpt.ForeColor = System.Drawing.Color.DarkRed;
            this.radioButtonBuyOpt.Location = new System.Drawing.Point(6, 85);
            this.radioButtonBuyOpt.Name = "radioButtonBuyOpt";
            this.radioButtonBuyOpt.Size = new System.Drawing.Size(56, 24);
            this.radioButtonBuyOpt.TabIndex = 61;
            this.radioButtonBuyOpt.Text = "買進";
            this.radioButtonBuyOpt.Visible = false;
            this.radioButtonBuyOpt.CheckedChanged += new System.EventHandler(this.radioButtonBuyOpt_CheckedChanged);
            this.radioButtonBuyOpt.Click += new System.EventHandler(this.radioButtonBuyOpt_Click);
            this.radioButtonBuyOpt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.radioButtonBuyOpt_KeyPress);
            this.radioButtonBuyOpt.Leave += new System.EventHandler(this.radioButtonBuyOpt_Leave);
            // 
            // radioButtonSellOpt
            // 
            this.radioButtonSellOpt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonSellOpt.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonSellOpt.ForeColor = System.Drawing.Color.DarkRed;
            this.radioButtonSellOpt.Location = new System.Drawing.Point(6, 109);
            this.radioButtonSellOpt.Name = "radioButtonSellOpt";
            this.radioButtonSellOpt.Size = new System.Drawing.Size(56, 24);
            this.radioButtonSellOpt.TabIndex = 62;
            this.radioButtonSellOpt.Text = "賣出";
            this.radioButtonSellOpt.Visible = false;
            this.radioButtonSellOpt.CheckedChanged += new System.EventHandler(this.radioButtonSellOpt_CheckedChanged);
            this.radioButtonSellOpt.Click += new System.EventHandler(this.radioButtonSellOpt_Click);
            this.radioButtonSellOpt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.radioButtonSellOpt_KeyPress);
            this.radioButtonSellOpt.Leave += new System.EventHandler(this.radioButtonSellOpt_Leave);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.radioButtonBuyOpt2);
            this.panel4.Controls.Add(this.radioButtonSellOpt2);
            this.panel4.Location = new System.Drawing.Point(0, 129);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(55, 56);
            this.panel4.TabIndex = 79;
            this.panel4.Visible = false;
            // 
            // radioButtonBuyOpt2
            // 
            this.radioButtonBuyOpt2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonBuyOpt2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonBuyOpt2.ForeColor = System.Drawing.Color.DarkRed;
            this.radioButtonBuyOpt2.Location = new System.Drawing.Point(6, 5);
            this.radioButtonBuyOpt2.Name = "radioButtonBuyOpt2";
            this.radioButtonBuyOpt2.Size = new System.Drawing.Size(56, 24);
            this.radioButtonBuyOpt2.TabIndex = 63;
            this.radioButtonBuyOpt2.Text = "買進";
            this.radioButtonBuyOpt2.CheckedChanged += new System.EventHandler(this.radioButtonBuyOpt2_CheckedChanged);
            this.radioButtonBuyOpt2.Click += new System.EventHandler(this.radioButtonBuyOpt2_Click);
            this.radioButtonBuyOpt2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.radioButtonBuyOpt2_KeyPress);
            this.radioButtonBuyOpt2.Leave += new System.EventHandler(this.radioButtonBuyOpt2_Leave);
            // 
            // radioButtonSellOpt2
            // 
            this.radioButtonSellOpt2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonSellOpt2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonSellOpt2.ForeColor = System.Drawing.Color.DarkRed;
            this.radioButtonSellOpt2.Location = new System.Drawing.Point(6, 29);
            this.radioButtonSellOpt2.Name = "radioButtonSellOpt2";
            this.radioButtonSellOpt2.Size = new System.Drawing.Size(56, 24);
            this.radioButtonSellOpt2.TabIndex = 64;
            this.radioButtonSellOpt2.Text = "賣出";
            this.radioButtonSellOpt2.CheckedChanged += new System.EventHandler(this.radioButtonSellOpt2_CheckedChanged);
            this.radioButtonSellOpt2.Click += new System.EventHandler(this.radioButtonSellOpt2_Click);
            this.radioButtonSellOpt2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.radioButtonSellOpt2_KeyPress);
            this.radioButtonSellOpt2.Leave += new System.EventHandler(this.radioButtonSellOpt2_Leave);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.OptCall2);
            this.panel5.Controls.Add(this.OptPut2);
            this.panel5.Location = new System.Drawing.Point(49, 130);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(45, 56);
            this.panel5.TabIndex = 76;
            this.panel5.Visible = false;
            // 
            // OptCall2
            // 
            this.OptCall2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OptCall2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OptCall2.ForeColor = System.Drawing.Color.DarkRed;
            this.OptCall2.Location = new System.Drawing.Point(1, 3);
            this.OptCall2.Name = "OptCall2";
            this.OptCall2.Size = new System.Drawing.Size(44, 24);
            this.OptCall2.TabIndex = 63;
            this.OptCall2.Text = "Call";
            this.OptCall2.CheckedChanged += new System.EventHandler(this.OptCall2_CheckedChanged);
            this.OptCall2.Click += new System.EventHandler(this.OptCall2_Click);
            this.OptCall2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OptCall2_KeyPress);
            this.OptCall2.Leave += new System.EventHandler(this.OptCall2_Leave);
            // 
            // OptPut2
            // 
            this.OptPut2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OptPut2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OptPut2.ForeColor = System.Drawing.Color.DarkRed;
            this.OptPut2.Location = new System.Drawing.Point(1, 27);
            this.OptPut2.Name = "OptPut2";
            this.OptPut2.Size = new System.Drawing.Size(44, 24);
            this.OptPut2.TabIndex = 64;
            this.OptPut2.Text = "Put";
            this.OptPut2.CheckedChanged += new System.EventHandler(this.OptPut2_CheckedChanged);
            this.OptPut2.Click += new System.EventHandler(this.OptPut2_Click);
            this.OptPut2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OptPut2_KeyPress);
            this.OptPut2.Leave += new System.EventHandler(this.OptPut2_Leave);
            // 
            // comboBoxSpreadType
            // 
            this.comboBoxSpreadType.Items.AddRange(new object[] {
            "價格",
            "跨月",
            "跨式",
            "勒式",
            "轉換/逆轉",
            "未定義"});
            this.comboBoxSpreadType.Location = new System.Drawing.Point(210, 156);
            this.comboBoxSpreadType.Name = "comboBoxSpreadType";
            this.comboBoxSpreadType.Size = new System.Drawing.Size(101, 23);
            this.comboBoxSpreadType.TabIndex = 28;
            this.comboBoxSpreadType.Visible = false;
            this.comboBoxSpreadType.SelectedValueChanged += new System.EventHandler(this.comboBoxSpreadType_SelectedValueChanged);
            // 
            // label25
            // 
            this.label25.BackColor = System.Drawing.Color.Transparent;
            this.label25.Cursor = System.Windows.Forms.Cursors.Default;
            this.label25.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label25.ForeColor = System.Drawing.Color.Black;
            this.label25.Location = new System.Drawing.Point(84, 165);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(57, 16);
            this.label25.TabIndex = 78;
            this.label25.Text = "組合期權";
            this.label25.Visible = false;
            // 
            // checkBoxOptionMin
            // 
            this.checkBoxOptionMin.BackColor = System.Drawing.Color.LightCoral;
            this.checkBoxOptionMin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxOptionMin.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.checkBoxOptionMin.ForeColor = System.Drawing.Color.MidnightBlue;
            this.checkBoxOptionMin.Location = new System.Drawing.Point(141, 125);
            this.checkBoxOptionMin.Name = "checkBoxOptionMin";
            this.checkBoxOptionMin.Size = new System.Drawing.Size(77, 24);
            this.checkBoxOptionMin.TabIndex = 27;
            this.checkBoxOptionMin.Text = "複式單";
            this.checkBoxOptionMin.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.checkBoxOptionMin.UseVisualStyleBackColor = false;
            this.checkBoxOptionMin.CheckedChanged += new System.EventHandler(this.checkBoxOptionMin_CheckedChanged);
            // 
            // comboBoxStrikePrice2
            // 
            this.comboBoxStrikePrice2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxStrikePrice2.Location = new System.Drawing.Point(253, 112);
            this.comboBoxStrikePrice2.Name = "comboBoxStrikePrice2";
            this.comboBoxStrikePrice2.Size = new System.Drawing.Size(64, 23);
            this.comboBoxStrikePrice2.TabIndex = 30;
            this.comboBoxStrikePrice2.Visible = false;
            // 
            // txtBoxOptionMonth2
            // 
            this.txtBoxOptionMonth2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxOptionMonth2.Location = new System.Drawing.Point(180, 112);
            this.txtBoxOptionMonth2.Name = "txtBoxOptionMonth2";
            this.txtBoxOptionMonth2.Size = new System.Drawing.Size(72, 21);
            this.txtBoxOptionMonth2.TabIndex = 29;
            this.txtBoxOptionMonth2.Visible = false;
            this.txtBoxOptionMonth2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBoxOptionMonth2_KeyPress);
            this.txtBoxOptionMonth2.Leave += new System.EventHandler(this.txtBoxOptionMonth2_Leave);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.LightCoral;
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label4.Cursor = System.Windows.Forms.Cursors.Default;
            this.label4.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label4.ForeColor = System.Drawing.Color.DarkRed;
            this.label4.Location = new System.Drawing.Point(55, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 20);
            this.label4.TabIndex = 42;
            this.label4.Text = "C/P";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.LightCoral;
            this.label23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label23.Cursor = System.Windows.Forms.Cursors.Default;
            this.label23.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label23.ForeColor = System.Drawing.Color.DarkRed;
            this.label23.Location = new System.Drawing.Point(180, 126);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(45, 20);
            this.label23.TabIndex = 72;
            this.label23.Text = "類別";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label29
            // 
            this.label29.ImageIndex = 2;
            this.label29.ImageList = this.imageList2;
            this.label29.Location = new System.Drawing.Point(240, 168);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(48, 48);
            this.label29.TabIndex = 95;
            this.label29.Visible = false;
            this.label29.Click += new System.EventHandler(this.label29_Click);
            // 
            // label28
            // 
            this.label28.ImageIndex = 1;
            this.label28.ImageList = this.imageList1;
            this.label28.Location = new System.Drawing.Point(312, 168);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(58, 58);
            this.label28.TabIndex = 94;
            this.label28.Visible = false;
            this.label28.Click += new System.EventHandler(this.label28_Click);
            // 
            // label24
            // 
            this.label24.BackColor = System.Drawing.Color.LightCoral;
            this.label24.Cursor = System.Windows.Forms.Cursors.Default;
            this.label24.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.ForeColor = System.Drawing.Color.DarkRed;
            this.label24.Location = new System.Drawing.Point(93, 137);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(168, 16);
            this.label24.TabIndex = 76;
            // 
            // tabPageWorldFuture
            // 
            this.tabPageWorldFuture.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageWorldFuture.Controls.Add(this.comboBoxWorldFutureMonth);
            this.tabPageWorldFuture.Controls.Add(this.label13);
            this.tabPageWorldFuture.Controls.Add(this.radioDayTradeN);
            this.tabPageWorldFuture.Controls.Add(this.fsButton14);
            this.tabPageWorldFuture.Controls.Add(this.radioDayTradeY);
            this.tabPageWorldFuture.Controls.Add(this.textTriggerPrice);
            this.tabPageWorldFuture.Controls.Add(this.textTriggerPrice2);
            this.tabPageWorldFuture.Controls.Add(this.comboBoxWorldFutureName);
            this.tabPageWorldFuture.Controls.Add(this.GLCHK);
            this.tabPageWorldFuture.Controls.Add(this.GLCHK_Enter);
            this.tabPageWorldFuture.Controls.Add(this.checkBox3);
            this.tabPageWorldFuture.Controls.Add(this.fsButton15);
            this.tabPageWorldFuture.Controls.Add(this.fsButton13);
            this.tabPageWorldFuture.Controls.Add(this.fsButton12);
            this.tabPageWorldFuture.Controls.Add(this.fsButton11);
            this.tabPageWorldFuture.Controls.Add(this.textBoxWorldFutureQuantity);
            this.tabPageWorldFuture.Controls.Add(this.label14);
            this.tabPageWorldFuture.Controls.Add(this.textBoxWorldFuturePrice2);
            this.tabPageWorldFuture.Controls.Add(this.label12);
            this.tabPageWorldFuture.Controls.Add(this.button4);
            this.tabPageWorldFuture.Controls.Add(this.label15);
            this.tabPageWorldFuture.Controls.Add(this.label16);
            this.tabPageWorldFuture.Controls.Add(this.label17);
            this.tabPageWorldFuture.Controls.Add(this.label8);
            this.tabPageWorldFuture.Controls.Add(this.textBoxWorldFuturePrice);
            this.tabPageWorldFuture.Controls.Add(this.label7);
            this.tabPageWorldFuture.Controls.Add(this.label9);
            this.tabPageWorldFuture.Controls.Add(this.label10);
            this.tabPageWorldFuture.Controls.Add(this.panel2);
            this.tabPageWorldFuture.Controls.Add(this.GLBack);
            this.tabPageWorldFuture.Controls.Add(this.panel1);
            this.tabPageWorldFuture.Controls.Add(this.label26);
            this.tabPageWorldFuture.Controls.Add(this.label27);
            this.tabPageWorldFuture.Controls.Add(this.buttonWorldFutureOrder);
            this.tabPageWorldFuture.Controls.Add(this.button1);
            this.tabPageWorldFuture.Controls.Add(this.checkBox1);
            this.tabPageWorldFuture.Controls.Add(this.label39);
            this.tabPageWorldFuture.Controls.Add(this.lblBoxWorldExh);
            this.tabPageWorldFuture.Controls.Add(this.lblBoxWorldFutureName);
            this.tabPageWorldFuture.Controls.Add(this.label11);
            this.tabPageWorldFuture.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageWorldFuture.ForeColor = System.Drawing.Color.Blue;
            this.tabPageWorldFuture.Location = new System.Drawing.Point(4, 24);
            this.tabPageWorldFuture.Name = "tabPageWorldFuture";
            this.tabPageWorldFuture.Size = new System.Drawing.Size(318, 153);
            this.tabPageWorldFuture.TabIndex = 3;
            this.tabPageWorldFuture.Text = "國際期貨";
            this.tabPageWorldFuture.UseVisualStyleBackColor = true;
            this.tabPageWorldFuture.Visible = false;
            // 
            // comboBoxWorldFutureMonth
            // 
            this.comboBoxWorldFutureMonth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxWorldFutureMonth.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxWorldFutureMonth.Location = new System.Drawing.Point(156, 28);
            this.comboBoxWorldFutureMonth.Name = "comboBoxWorldFutureMonth";
            this.comboBoxWorldFutureMonth.Size = new System.Drawing.Size(64, 23);
            this.comboBoxWorldFutureMonth.TabIndex = 1;
            this.comboBoxWorldFutureMonth.SelectedValueChanged += new System.EventHandler(this.comboBoxWorldFutureMonth_SelectedValueChanged);
            this.comboBoxWorldFutureMonth.TextChanged += new System.EventHandler(this.comboBoxWorldFutureMonth_TextChanged);
            this.comboBoxWorldFutureMonth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxWorldFutureMonth_KeyPress);
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.LightCoral;
            this.label13.Cursor = System.Windows.Forms.Cursors.Default;
            this.label13.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.DarkRed;
            this.label13.Location = new System.Drawing.Point(145, 56);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(37, 20);
            this.label13.TabIndex = 53;
            this.label13.Text = "觸價";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // radioDayTradeN
            // 
            this.radioDayTradeN.BackColor = System.Drawing.Color.LightCoral;
            this.radioDayTradeN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioDayTradeN.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radioDayTradeN.ForeColor = System.Drawing.Color.DarkRed;
            this.radioDayTradeN.Location = new System.Drawing.Point(262, 82);
            this.radioDayTradeN.Name = "radioDayTradeN";
            this.radioDayTradeN.Size = new System.Drawing.Size(32, 20);
            this.radioDayTradeN.TabIndex = 50;
            this.radioDayTradeN.Text = "否";
            this.radioDayTradeN.UseVisualStyleBackColor = false;
            // 
            // fsButton14
            // 
            this.fsButton14.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton14.ButtonTheme = fsButton.fsButton.Themes.Web;
            this.fsButton14.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fsButton14.ForeColor = System.Drawing.Color.Black;
            this.fsButton14.Location = new System.Drawing.Point(230, 126);
            this.fsButton14.Name = "fsButton14";
            this.fsButton14.Size = new System.Drawing.Size(68, 24);
            this.fsButton14.TabIndex = 99;
            this.fsButton14.Text = "送至下單匣";
            this.fsButton14.ThemeColor = System.Drawing.SystemColors.Control;
            this.fsButton14.Visible = false;
            this.fsButton14.Click += new System.EventHandler(this.fsButton14_Click);
            // 
            // radioDayTradeY
            // 
            this.radioDayTradeY.BackColor = System.Drawing.Color.LightCoral;
            this.radioDayTradeY.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioDayTradeY.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radioDayTradeY.ForeColor = System.Drawing.Color.DarkRed;
            this.radioDayTradeY.Location = new System.Drawing.Point(230, 82);
            this.radioDayTradeY.Name = "radioDayTradeY";
            this.radioDayTradeY.Size = new System.Drawing.Size(32, 20);
            this.radioDayTradeY.TabIndex = 49;
            this.radioDayTradeY.Text = "是";
            this.radioDayTradeY.UseVisualStyleBackColor = false;
            // 
            // textTriggerPrice
            // 
            this.textTriggerPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textTriggerPrice.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textTriggerPrice.Location = new System.Drawing.Point(183, 57);
            this.textTriggerPrice.Name = "textTriggerPrice";
            this.textTriggerPrice.Size = new System.Drawing.Size(55, 21);
            this.textTriggerPrice.TabIndex = 51;
            this.textTriggerPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textTriggerPrice_KeyPress);
            this.textTriggerPrice.Leave += new System.EventHandler(this.textTriggerPrice_Leave);
            // 
            // textTriggerPrice2
            // 
            this.textTriggerPrice2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textTriggerPrice2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textTriggerPrice2.Location = new System.Drawing.Point(240, 57);
            this.textTriggerPrice2.Name = "textTriggerPrice2";
            this.textTriggerPrice2.Size = new System.Drawing.Size(32, 21);
            this.textTriggerPrice2.TabIndex = 63;
            this.textTriggerPrice2.Leave += new System.EventHandler(this.textTriggerPrice2_Leave);
            // 
            // comboBoxWorldFutureName
            // 
            this.comboBoxWorldFutureName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxWorldFutureName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxWorldFutureName.Location = new System.Drawing.Point(34, 29);
            this.comboBoxWorldFutureName.Name = "comboBoxWorldFutureName";
            this.comboBoxWorldFutureName.Size = new System.Drawing.Size(92, 23);
            this.comboBoxWorldFutureName.TabIndex = 0;
            this.comboBoxWorldFutureName.SelectedValueChanged += new System.EventHandler(this.comboBoxWorldFutureName_SelectedValueChanged);
            this.comboBoxWorldFutureName.TextChanged += new System.EventHandler(this.comboBoxWorldFutureName_TextChanged);
            this.comboBoxWorldFutureName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxWorldFutureName_KeyPress);
            // 
            // GLCHK
            // 
            this.GLCHK.BackColor = System.Drawing.Color.LightCoral;
            this.GLCHK.Checked = true;
            this.GLCHK.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GLCHK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GLCHK.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GLCHK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GLCHK.Location = new System.Drawing.Point(157, 131);
            this.GLCHK.Name = "GLCHK";
            this.GLCHK.Size = new System.Drawing.Size(80, 20);
            this.GLCHK.TabIndex = 85;
            this.GLCHK.Text = "確認視窗";
            this.GLCHK.UseVisualStyleBackColor = false;
            this.GLCHK.CheckedChanged += new System.EventHandler(this.GLCHK_CheckedChanged);
            // 
            // GLCHK_Enter
            // 
            this.GLCHK_Enter.BackColor = System.Drawing.Color.LightCoral;
            this.GLCHK_Enter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GLCHK_Enter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GLCHK_Enter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GLCHK_Enter.Location = new System.Drawing.Point(74, 131);
            this.GLCHK_Enter.Name = "GLCHK_Enter";
            this.GLCHK_Enter.Size = new System.Drawing.Size(85, 20);
            this.GLCHK_Enter.TabIndex = 124;
            this.GLCHK_Enter.Text = "Enter鍵送單";
            this.GLCHK_Enter.UseVisualStyleBackColor = false;
            // 
            // checkBox3
            // 
            this.checkBox3.BackColor = System.Drawing.Color.LightCoral;
            this.checkBox3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBox3.Location = new System.Drawing.Point(5, 131);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(95, 20);
            this.checkBox3.TabIndex = 125;
            this.checkBox3.Text = "預設當沖";
            this.checkBox3.UseVisualStyleBackColor = false;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // fsButton15
            // 
            this.fsButton15.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton15.ButtonTheme = fsButton.fsButton.Themes.Web;
            this.fsButton15.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fsButton15.ForeColor = System.Drawing.Color.Black;
            this.fsButton15.Location = new System.Drawing.Point(149, 106);
            this.fsButton15.Name = "fsButton15";
            this.fsButton15.Size = new System.Drawing.Size(44, 22);
            this.fsButton15.TabIndex = 98;
            this.fsButton15.Text = "清除";
            this.fsButton15.ThemeColor = System.Drawing.SystemColors.Control;
            this.fsButton15.Click += new System.EventHandler(this.fsButton15_Click);
            // 
            // fsButton13
            // 
            this.fsButton13.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton13.ButtonTheme = fsButton.fsButton.Themes.Web;
            this.fsButton13.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fsButton13.ForeColor = System.Drawing.Color.Black;
            this.fsButton13.Location = new System.Drawing.Point(99, 105);
            this.fsButton13.Name = "fsButton13";
            this.fsButton13.Size = new System.Drawing.Size(44, 22);
            this.fsButton13.TabIndex = 4;
            this.fsButton13.Text = "下單";
            this.fsButton13.ThemeColor = System.Drawing.SystemColors.Control;
            this.fsButton13.Click += new System.EventHandler(this.fsButton13_Click);
            // 
            // fsButton12
            // 
            this.fsButton12.AllowDrop = true;
            this.fsButton12.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton12.ButtonTheme = fsButton.fsButton.Themes.Fashion;
            this.fsButton12.Font = new System.Drawing.Font("Arial", 9F);
            this.fsButton12.ForeColor = System.Drawing.Color.Black;
            this.fsButton12.Location = new System.Drawing.Point(270, 28);
            this.fsButton12.Name = "fsButton12";
            this.fsButton12.Size = new System.Drawing.Size(44, 22);
            this.fsButton12.TabIndex = 96;
            this.fsButton12.Text = "賣(S)";
            this.fsButton12.ThemeColor = System.Drawing.Color.GreenYellow;
            this.fsButton12.Click += new System.EventHandler(this.fsButton12_Click);
            this.fsButton12.DragDrop += new System.Windows.Forms.DragEventHandler(this.fsButton12_DragDrop);
            this.fsButton12.DragEnter += new System.Windows.Forms.DragEventHandler(this.fsButton12_DragEnter);
            // 
            // fsButton11
            // 
            this.fsButton11.AllowDrop = true;
            this.fsButton11.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton11.ButtonTheme = fsButton.fsButton.Themes.Fashion;
            this.fsButton11.Font = new System.Drawing.Font("Arial", 9F);
            this.fsButton11.ForeColor = System.Drawing.Color.Black;
            this.fsButton11.Location = new System.Drawing.Point(225, 28);
            this.fsButton11.Name = "fsButton11";
            this.fsButton11.Size = new System.Drawing.Size(44, 22);
            this.fsButton11.TabIndex = 95;
            this.fsButton11.Text = "買(B)";
            this.fsButton11.ThemeColor = System.Drawing.Color.IndianRed;
            this.fsButton11.Click += new System.EventHandler(this.fsButton11_Click);
            this.fsButton11.DragDrop += new System.Windows.Forms.DragEventHandler(this.fsButton11_DragDrop);
            this.fsButton11.DragEnter += new System.Windows.Forms.DragEventHandler(this.fsButton11_DragEnter);
            // 
            // textBoxWorldFutureQuantity
            // 
            this.textBoxWorldFutureQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxWorldFutureQuantity.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxWorldFutureQuantity.Location = new System.Drawing.Point(33, 106);
            this.textBoxWorldFutureQuantity.Name = "textBoxWorldFutureQuantity";
            this.textBoxWorldFutureQuantity.Size = new System.Drawing.Size(60, 21);
            this.textBoxWorldFutureQuantity.TabIndex = 3;
            this.textBoxWorldFutureQuantity.TextChanged += new System.EventHandler(this.textBoxWorldFutureQuantity_TextChanged);
            this.textBoxWorldFutureQuantity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxWorldFutureQuantity_KeyPress);
            this.textBoxWorldFutureQuantity.Leave += new System.EventHandler(this.textBoxWorldFutureQuantity_Leave);
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.LightCoral;
            this.label14.Cursor = System.Windows.Forms.Cursors.Default;
            this.label14.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.DarkRed;
            this.label14.Location = new System.Drawing.Point(133, 61);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(29, 14);
            this.label14.TabIndex = 60;
            this.label14.Text = "/ 32";
            // 
            // textBoxWorldFuturePrice2
            // 
            this.textBoxWorldFuturePrice2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxWorldFuturePrice2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxWorldFuturePrice2.Location = new System.Drawing.Point(89, 57);
            this.textBoxWorldFuturePrice2.Name = "textBoxWorldFuturePrice2";
            this.textBoxWorldFuturePrice2.Size = new System.Drawing.Size(42, 21);
            this.textBoxWorldFuturePrice2.TabIndex = 44;
            this.textBoxWorldFuturePrice2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxWorldFuturePrice2_KeyPress);
            this.textBoxWorldFuturePrice2.Leave += new System.EventHandler(this.textBoxWorldFuturePrice2_Leave);
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.LightCoral;
            this.label12.Cursor = System.Windows.Forms.Cursors.Default;
            this.label12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label12.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.DarkRed;
            this.label12.Location = new System.Drawing.Point(195, 80);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(37, 20);
            this.label12.TabIndex = 50;
            this.label12.Text = "當沖";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button4
            // 
            this.button4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button4.Location = new System.Drawing.Point(375, 172);
            this.button4.Name = "button4";
            this.button4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.button4.Size = new System.Drawing.Size(88, 24);
            this.button4.TabIndex = 67;
            this.button4.Text = "送至下單匣";
            this.button4.Visible = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // label15
            // 
            this.label15.BackColor = System.Drawing.Color.LightCoral;
            this.label15.Cursor = System.Windows.Forms.Cursors.Default;
            this.label15.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.DarkRed;
            this.label15.Location = new System.Drawing.Point(247, 145);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 20);
            this.label15.TabIndex = 61;
            this.label15.Text = "停損(限)";
            this.label15.Visible = false;
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.LightCoral;
            this.label16.Cursor = System.Windows.Forms.Cursors.Default;
            this.label16.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.DarkRed;
            this.label16.Location = new System.Drawing.Point(46, 56);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(56, 20);
            this.label16.TabIndex = 62;
            this.label16.Text = "停損(市)";
            this.label16.Visible = false;
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.LightCoral;
            this.label17.Cursor = System.Windows.Forms.Cursors.Default;
            this.label17.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = System.Drawing.Color.DarkRed;
            this.label17.Location = new System.Drawing.Point(272, 61);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(32, 16);
            this.label17.TabIndex = 64;
            this.label17.Text = "/ 32";
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.LightCoral;
            this.label8.Cursor = System.Windows.Forms.Cursors.Default;
            this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.DarkRed;
            this.label8.Location = new System.Drawing.Point(1, 106);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 20);
            this.label8.TabIndex = 41;
            this.label8.Text = "口數";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxWorldFuturePrice
            // 
            this.textBoxWorldFuturePrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxWorldFuturePrice.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxWorldFuturePrice.Location = new System.Drawing.Point(33, 57);
            this.textBoxWorldFuturePrice.Name = "textBoxWorldFuturePrice";
            this.textBoxWorldFuturePrice.Size = new System.Drawing.Size(55, 21);
            this.textBoxWorldFuturePrice.TabIndex = 2;
            this.textBoxWorldFuturePrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxWorldFuturePrice_KeyPress);
            this.textBoxWorldFuturePrice.Leave += new System.EventHandler(this.textBoxWorldFuturePrice_Leave);
            this.textBoxWorldFuturePrice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxWorldFuturePrice_MouseDown);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.LightCoral;
            this.label7.Cursor = System.Windows.Forms.Cursors.Default;
            this.label7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.DarkRed;
            this.label7.Location = new System.Drawing.Point(1, 56);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 20);
            this.label7.TabIndex = 42;
            this.label7.Text = "價格";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.LightCoral;
            this.label9.Cursor = System.Windows.Forms.Cursors.Default;
            this.label9.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.DarkRed;
            this.label9.Location = new System.Drawing.Point(124, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(37, 20);
            this.label9.TabIndex = 40;
            this.label9.Text = "月份";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.LightCoral;
            this.label10.Cursor = System.Windows.Forms.Cursors.Default;
            this.label10.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.DarkRed;
            this.label10.Location = new System.Drawing.Point(1, 29);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(37, 20);
            this.label10.TabIndex = 39;
            this.label10.Text = "商品";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightCoral;
            this.panel2.Controls.Add(this.radioPriceSWL);
            this.panel2.Controls.Add(this.radioPriceMKT);
            this.panel2.Controls.Add(this.radioPriceLMT);
            this.panel2.Controls.Add(this.radioPriceSTP);
            this.panel2.Location = new System.Drawing.Point(5, 78);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(231, 34);
            this.panel2.TabIndex = 45;
            // 
            // radioPriceSWL
            // 
            this.radioPriceSWL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioPriceSWL.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioPriceSWL.ForeColor = System.Drawing.Color.DarkRed;
            this.radioPriceSWL.Location = new System.Drawing.Point(126, 3);
            this.radioPriceSWL.Name = "radioPriceSWL";
            this.radioPriceSWL.Size = new System.Drawing.Size(53, 18);
            this.radioPriceSWL.TabIndex = 48;
            this.radioPriceSWL.Text = "SWL";
            this.radioPriceSWL.Visible = false;
            this.radioPriceSWL.CheckedChanged += new System.EventHandler(this.radioPriceSWL_CheckedChanged);
            // 
            // radioPriceMKT
            // 
            this.radioPriceMKT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioPriceMKT.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radioPriceMKT.ForeColor = System.Drawing.Color.DarkRed;
            this.radioPriceMKT.Location = new System.Drawing.Point(42, 3);
            this.radioPriceMKT.Name = "radioPriceMKT";
            this.radioPriceMKT.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radioPriceMKT.Size = new System.Drawing.Size(39, 20);
            this.radioPriceMKT.TabIndex = 46;
            this.radioPriceMKT.Text = "市";
            this.radioPriceMKT.CheckedChanged += new System.EventHandler(this.radioPriceMKT_CheckedChanged);
            this.radioPriceMKT.Click += new System.EventHandler(this.radioPriceMKT_Click);
            // 
            // radioPriceLMT
            // 
            this.radioPriceLMT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioPriceLMT.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radioPriceLMT.ForeColor = System.Drawing.Color.DarkRed;
            this.radioPriceLMT.Location = new System.Drawing.Point(8, 3);
            this.radioPriceLMT.Name = "radioPriceLMT";
            this.radioPriceLMT.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radioPriceLMT.Size = new System.Drawing.Size(39, 20);
            this.radioPriceLMT.TabIndex = 45;
            this.radioPriceLMT.Text = "限";
            this.radioPriceLMT.CheckedChanged += new System.EventHandler(this.radioPriceLMT_CheckedChanged);
            // 
            // radioPriceSTP
            // 
            this.radioPriceSTP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioPriceSTP.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioPriceSTP.ForeColor = System.Drawing.Color.DarkRed;
            this.radioPriceSTP.Location = new System.Drawing.Point(81, 3);
            this.radioPriceSTP.Name = "radioPriceSTP";
            this.radioPriceSTP.Size = new System.Drawing.Size(51, 18);
            this.radioPriceSTP.TabIndex = 47;
            this.radioPriceSTP.Text = "STP";
            this.radioPriceSTP.Visible = false;
            this.radioPriceSTP.CheckedChanged += new System.EventHandler(this.radioPriceSTP_CheckedChanged);
            // 
            // GLBack
            // 
            this.GLBack.BackColor = System.Drawing.Color.LightCoral;
            this.GLBack.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.GLBack.Location = new System.Drawing.Point(0, 23);
            this.GLBack.Name = "GLBack";
            this.GLBack.Size = new System.Drawing.Size(319, 131);
            this.GLBack.TabIndex = 94;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonSellWorld);
            this.panel1.Controls.Add(this.radioButtonBuyWorld);
            this.panel1.Location = new System.Drawing.Point(-12, 69);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(52, 60);
            this.panel1.TabIndex = 39;
            // 
            // radioButtonSellWorld
            // 
            this.radioButtonSellWorld.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radioButtonSellWorld.ForeColor = System.Drawing.Color.DarkRed;
            this.radioButtonSellWorld.Location = new System.Drawing.Point(20, 20);
            this.radioButtonSellWorld.Name = "radioButtonSellWorld";
            this.radioButtonSellWorld.Size = new System.Drawing.Size(32, 24);
            this.radioButtonSellWorld.TabIndex = 39;
            this.radioButtonSellWorld.Text = "賣";
            this.radioButtonSellWorld.Visible = false;
            this.radioButtonSellWorld.CheckedChanged += new System.EventHandler(this.radioButtonSellWorld_CheckedChanged);
            this.radioButtonSellWorld.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.radioButtonSellWorld_KeyPress);
            // 
            // radioButtonBuyWorld
            // 
            this.radioButtonBuyWorld.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.radioButtonBuyWorld.ForeColor = System.Drawing.Color.DarkRed;
            this.radioButtonBuyWorld.Location = new System.Drawing.Point(20, -4);
            this.radioButtonBuyWorld.Name = "radioButtonBuyWorld";
            this.radioButtonBuyWorld.Size = new System.Drawing.Size(32, 24);
            this.radioButtonBuyWorld.TabIndex = 38;
            this.radioButtonBuyWorld.Text = "買";
            this.radioButtonBuyWorld.Visible = false;
            this.radioButtonBuyWorld.CheckedChanged += new System.EventHandler(this.radioButtonBuyWorld_CheckedChanged);
            this.radioButtonBuyWorld.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.radioButtonBuyWorld_KeyPress);
            // 
            // label26
            // 
            this.label26.ImageIndex = 2;
            this.label26.ImageList = this.imageList2;
            this.label26.Location = new System.Drawing.Point(24, 168);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(45, 45);
            this.label26.TabIndex = 93;
            this.label26.Visible = false;
            this.label26.Click += new System.EventHandler(this.label26_Click);
            // 
            // label27
            // 
            this.label27.ImageIndex = 1;
            this.label27.ImageList = this.imageList1;
            this.label27.Location = new System.Drawing.Point(64, 168);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(58, 58);
            this.label27.TabIndex = 92;
            this.label27.Visible = false;
            this.label27.Click += new System.EventHandler(this.label27_Click);
            // 
            // buttonWorldFutureOrder
            // 
            this.buttonWorldFutureOrder.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.buttonWorldFutureOrder.Location = new System.Drawing.Point(231, 172);
            this.buttonWorldFutureOrder.Name = "buttonWorldFutureOrder";
            this.buttonWorldFutureOrder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonWorldFutureOrder.Size = new System.Drawing.Size(88, 24);
            this.buttonWorldFutureOrder.TabIndex = 52;
            this.buttonWorldFutureOrder.Text = "直接送出";
            this.buttonWorldFutureOrder.Visible = false;
            this.buttonWorldFutureOrder.Click += new System.EventHandler(this.buttonWorldFutureOrder_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(319, 172);
            this.button1.Name = "button1";
            this.button1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.button1.Size = new System.Drawing.Size(56, 24);
            this.button1.TabIndex = 66;
            this.button1.Text = "清除";
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.BackColor = System.Drawing.Color.LightCoral;
            this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox1.Location = new System.Drawing.Point(16, 124);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(129, 24);
            this.checkBox1.TabIndex = 53;
            this.checkBox1.Text = "只顯示近月資料";
            this.checkBox1.UseVisualStyleBackColor = false;
            this.checkBox1.Visible = false;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label39
            // 
            this.label39.BackColor = System.Drawing.Color.LightCoral;
            this.label39.Cursor = System.Windows.Forms.Cursors.Default;
            this.label39.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.ForeColor = System.Drawing.Color.Black;
            this.label39.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.label39.Location = new System.Drawing.Point(135, 122);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(144, 20);
            this.label39.TabIndex = 100;
            this.label39.Text = "警示到期日";
            this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label39.Visible = false;
            // 
            // lblBoxWorldExh
            // 
            this.lblBoxWorldExh.BackColor = System.Drawing.Color.LightCoral;
            this.lblBoxWorldExh.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblBoxWorldExh.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBoxWorldExh.ForeColor = System.Drawing.Color.DarkRed;
            this.lblBoxWorldExh.Location = new System.Drawing.Point(48, 115);
            this.lblBoxWorldExh.Name = "lblBoxWorldExh";
            this.lblBoxWorldExh.Size = new System.Drawing.Size(233, 16);
            this.lblBoxWorldExh.TabIndex = 58;
            // 
            // lblBoxWorldFutureName
            // 
            this.lblBoxWorldFutureName.BackColor = System.Drawing.Color.LightCoral;
            this.lblBoxWorldFutureName.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblBoxWorldFutureName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBoxWorldFutureName.ForeColor = System.Drawing.Color.Blue;
            this.lblBoxWorldFutureName.Location = new System.Drawing.Point(48, 131);
            this.lblBoxWorldFutureName.Name = "lblBoxWorldFutureName";
            this.lblBoxWorldFutureName.Size = new System.Drawing.Size(201, 16);
            this.lblBoxWorldFutureName.TabIndex = 57;
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.LightCoral;
            this.label11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label11.Cursor = System.Windows.Forms.Cursors.Default;
            this.label11.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.DarkRed;
            this.label11.Location = new System.Drawing.Point(278, 68);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(37, 20);
            this.label11.TabIndex = 45;
            this.label11.Text = "類別";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabPageGLOpt
            // 
            this.tabPageGLOpt.Controls.Add(this.GLOptButton2);
            this.tabPageGLOpt.Controls.Add(this.GLOptSendChk);
            this.tabPageGLOpt.Controls.Add(this.GLOptButton3);
            this.tabPageGLOpt.Controls.Add(this.GLOptButton1);
            this.tabPageGLOpt.Controls.Add(this.GLOptNearMonth);
            this.tabPageGLOpt.Controls.Add(this.GLOptName1);
            this.tabPageGLOpt.Controls.Add(this.GLOptName2);
            this.tabPageGLOpt.Controls.Add(this.label35);
            this.tabPageGLOpt.Controls.Add(this.label36);
            this.tabPageGLOpt.Controls.Add(this.label38);
            this.tabPageGLOpt.Controls.Add(this.panel8);
            this.tabPageGLOpt.Controls.Add(this.panel7);
            this.tabPageGLOpt.Controls.Add(this.GLOptUtprice);
            this.tabPageGLOpt.Controls.Add(this.panel6);
            this.tabPageGLOpt.Controls.Add(this.GLOptStkprice);
            this.tabPageGLOpt.Controls.Add(this.GLOptComym);
            this.tabPageGLOpt.Controls.Add(this.GLOptComno);
            this.tabPageGLOpt.Controls.Add(this.GLOptQty);
            this.tabPageGLOpt.Controls.Add(this.label34);
            this.tabPageGLOpt.Controls.Add(this.label33);
            this.tabPageGLOpt.Controls.Add(this.label30);
            this.tabPageGLOpt.Controls.Add(this.label31);
            this.tabPageGLOpt.Controls.Add(this.label32);
            this.tabPageGLOpt.Controls.Add(this.GLOptSell);
            this.tabPageGLOpt.Controls.Add(this.GLOptBuy);
            this.tabPageGLOpt.Controls.Add(this.GLOptBack);
            this.tabPageGLOpt.Controls.Add(this.label37);
            this.tabPageGLOpt.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageGLOpt.ForeColor = System.Drawing.Color.Blue;
            this.tabPageGLOpt.Location = new System.Drawing.Point(4, 24);
            this.tabPageGLOpt.Name = "tabPageGLOpt";
            this.tabPageGLOpt.Size = new System.Drawing.Size(318, 153);
            this.tabPageGLOpt.TabIndex = 4;
            this.tabPageGLOpt.Text = "國際選擇權";
            this.tabPageGLOpt.UseVisualStyleBackColor = true;
            // 
            // GLOptButton2
            // 
            this.GLOptButton2.BackColor = System.Drawing.Color.LightCoral;
            this.GLOptButton2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.GLOptButton2.ForeColor = System.Drawing.Color.Black;
            this.GLOptButton2.Location = new System.Drawing.Point(147, 184);
            this.GLOptButton2.Name = "GLOptButton2";
            this.GLOptButton2.Size = new System.Drawing.Size(104, 24);
            this.GLOptButton2.TabIndex = 119;
            this.GLOptButton2.Text = "清除";
            this.GLOptButton2.ThemeColor = System.Drawing.SystemColors.Control;
            this.GLOptButton2.Click += new System.EventHandler(this.GLOptButton2_Click);
            // 
            // GLOptSendChk
            // 
            this.GLOptSendChk.BackColor = System.Drawing.Color.LightCoral;
            this.GLOptSendChk.Checked = true;
            this.GLOptSendChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GLOptSendChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GLOptSendChk.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.GLOptSendChk.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GLOptSendChk.Location = new System.Drawing.Point(160, 160);
            this.GLOptSendChk.Name = "GLOptSendChk";
            this.GLOptSendChk.Size = new System.Drawing.Size(95, 20);
            this.GLOptSendChk.TabIndex = 121;
            this.GLOptSendChk.Text = "下單確認視窗";
            this.GLOptSendChk.UseVisualStyleBackColor = false;
            // 
            // GLOptButton3
            // 
            this.GLOptButton3.BackColor = System.Drawing.Color.LightCoral;
            this.GLOptButton3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.GLOptButton3.ForeColor = System.Drawing.Color.Black;
            this.GLOptButton3.Location = new System.Drawing.Point(253, 184);
            this.GLOptButton3.Name = "GLOptButton3";
            this.GLOptButton3.Size = new System.Drawing.Size(104, 24);
            this.GLOptButton3.TabIndex = 120;
            this.GLOptButton3.Text = "送至下單匣";
            this.GLOptButton3.ThemeColor = System.Drawing.SystemColors.Control;
            this.GLOptButton3.Visible = false;
            // 
            // GLOptButton1
            // 
            this.GLOptButton1.BackColor = System.Drawing.Color.LightCoral;
            this.GLOptButton1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.GLOptButton1.ForeColor = System.Drawing.Color.Black;
            this.GLOptButton1.Location = new System.Drawing.Point(41, 184);
            this.GLOptButton1.Name = "GLOptButton1";
            this.GLOptButton1.Size = new System.Drawing.Size(104, 24);
            this.GLOptButton1.TabIndex = 118;
            this.GLOptButton1.Text = "直接送出";
            this.GLOptButton1.ThemeColor = System.Drawing.SystemColors.Control;
            this.GLOptButton1.Click += new System.EventHandler(this.GLOptButton1_Click);
            // 
            // GLOptNearMonth
            // 
            this.GLOptNearMonth.BackColor = System.Drawing.Color.LightCoral;
            this.GLOptNearMonth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GLOptNearMonth.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.GLOptNearMonth.ForeColor = System.Drawing.Color.DarkRed;
            this.GLOptNearMonth.Location = new System.Drawing.Point(36, 145);
            this.GLOptNearMonth.Name = "GLOptNearMonth";
            this.GLOptNearMonth.Size = new System.Drawing.Size(112, 24);
            this.GLOptNearMonth.TabIndex = 115;
            this.GLOptNearMonth.Text = "只顯示近月資料";
            this.GLOptNearMonth.UseVisualStyleBackColor = false;
            this.GLOptNearMonth.CheckedChanged += new System.EventHandler(this.GLOptNearMonth_CheckedChanged);
            // 
            // GLOptName1
            // 
            this.GLOptName1.BackColor = System.Drawing.Color.LightCoral;
            this.GLOptName1.Cursor = System.Windows.Forms.Cursors.Default;
            this.GLOptName1.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.GLOptName1.ForeColor = System.Drawing.Color.DarkRed;
            this.GLOptName1.Location = new System.Drawing.Point(36, 113);
            this.GLOptName1.Name = "GLOptName1";
            this.GLOptName1.Size = new System.Drawing.Size(233, 16);
            this.GLOptName1.TabIndex = 117;
            // 
            // GLOptName2
            // 
            this.GLOptName2.BackColor = System.Drawing.Color.LightCoral;
            this.GLOptName2.Cursor = System.Windows.Forms.Cursors.Default;
            this.GLOptName2.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.GLOptName2.ForeColor = System.Drawing.Color.DarkBlue;
            this.GLOptName2.Location = new System.Drawing.Point(36, 129);
            this.GLOptName2.Name = "GLOptName2";
            this.GLOptName2.Size = new System.Drawing.Size(201, 16);
            this.GLOptName2.TabIndex = 116;
            // 
            // label35
            // 
            this.label35.BackColor = System.Drawing.Color.LightCoral;
            this.label35.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label35.Cursor = System.Windows.Forms.Cursors.Default;
            this.label35.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label35.ForeColor = System.Drawing.Color.DarkRed;
            this.label35.Location = new System.Drawing.Point(314, 68);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(68, 20);
            this.label35.TabIndex = 104;
            this.label35.Text = "委託價";
            this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label36
            // 
            this.label36.BackColor = System.Drawing.Color.LightCoral;
            this.label36.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label36.Cursor = System.Windows.Forms.Cursors.Default;
            this.label36.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label36.ForeColor = System.Drawing.Color.DarkRed;
            this.label36.Location = new System.Drawing.Point(382, 68);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(40, 20);
            this.label36.TabIndex = 105;
            this.label36.Text = "類別";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label38
            // 
            this.label38.BackColor = System.Drawing.Color.LightCoral;
            this.label38.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label38.Cursor = System.Windows.Forms.Cursors.Default;
            this.label38.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label38.ForeColor = System.Drawing.Color.DarkRed;
            this.label38.Location = new System.Drawing.Point(422, 68);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(67, 20);
            this.label38.TabIndex = 106;
            this.label38.Text = "當沖";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.LightCoral;
            this.panel8.Controls.Add(this.GLOptDTY);
            this.panel8.Controls.Add(this.GLOptDTN);
            this.panel8.Location = new System.Drawing.Point(434, 89);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(45, 41);
            this.panel8.TabIndex = 114;
            // 
            // GLOptDTY
            // 
            this.GLOptDTY.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GLOptDTY.ForeColor = System.Drawing.Color.DarkRed;
            this.GLOptDTY.Location = new System.Drawing.Point(4, -1);
            this.GLOptDTY.Name = "GLOptDTY";
            this.GLOptDTY.Size = new System.Drawing.Size(42, 20);
            this.GLOptDTY.TabIndex = 14;
            this.GLOptDTY.Text = "是";
            // 
            // GLOptDTN
            // 
            this.GLOptDTN.Checked = true;
            this.GLOptDTN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GLOptDTN.ForeColor = System.Drawing.Color.DarkRed;
            this.GLOptDTN.Location = new System.Drawing.Point(4, 18);
            this.GLOptDTN.Name = "GLOptDTN";
            this.GLOptDTN.Size = new System.Drawing.Size(42, 24);
            this.GLOptDTN.TabIndex = 15;
            this.GLOptDTN.TabStop = true;
            this.GLOptDTN.Text = "否";
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.LightCoral;
            this.panel7.Controls.Add(this.GLOptMkt);
            this.panel7.Controls.Add(this.GLOptSwl);
            this.panel7.Controls.Add(this.GLOptStp);
            this.panel7.Controls.Add(this.GLOptLmt);
            this.panel7.Location = new System.Drawing.Point(375, 80);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(79, 99);
            this.panel7.TabIndex = 112;
            // 
            // GLOptMkt
            // 
            this.GLOptMkt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GLOptMkt.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.GLOptMkt.ForeColor = System.Drawing.Color.DarkRed;
            this.GLOptMkt.Location = new System.Drawing.Point(8, 28);
            this.GLOptMkt.Name = "GLOptMkt";
            this.GLOptMkt.Size = new System.Drawing.Size(52, 20);
            this.GLOptMkt.TabIndex = 46;
            this.GLOptMkt.Text = "市";
            this.GLOptMkt.Click += new System.EventHandler(this.GLOptMkt_Click);
            // 
            // GLOptSwl
            // 
            this.GLOptSwl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GLOptSwl.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.GLOptSwl.ForeColor = System.Drawing.Color.DarkRed;
            this.GLOptSwl.Location = new System.Drawing.Point(8, 67);
            this.GLOptSwl.Name = "GLOptSwl";
            this.GLOptSwl.Size = new System.Drawing.Size(72, 20);
            this.GLOptSwl.TabIndex = 48;
            this.GLOptSwl.Text = "停損(限)";
            this.GLOptSwl.Visible = false;
            this.GLOptSwl.Click += new System.EventHandler(this.GLOptSwl_Click);
            // 
            // GLOptStp
            // 
            this.GLOptStp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GLOptStp.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.GLOptStp.ForeColor = System.Drawing.Color.DarkRed;
            this.GLOptStp.Location = new System.Drawing.Point(8, 48);
            this.GLOptStp.Name = "GLOptStp";
            this.GLOptStp.Size = new System.Drawing.Size(72, 20);
            this.GLOptStp.TabIndex = 47;
            this.GLOptStp.Text = "停損(市)";
            this.GLOptStp.Visible = false;
            this.GLOptStp.Click += new System.EventHandler(this.GLOptStp_Click);
            // 
            // GLOptLmt
            // 
            this.GLOptLmt.Checked = true;
            this.GLOptLmt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GLOptLmt.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.GLOptLmt.ForeColor = System.Drawing.Color.DarkRed;
            this.GLOptLmt.Location = new System.Drawing.Point(8, 8);
            this.GLOptLmt.Name = "GLOptLmt";
            this.GLOptLmt.Size = new System.Drawing.Size(52, 20);
            this.GLOptLmt.TabIndex = 45;
            this.GLOptLmt.TabStop = true;
            this.GLOptLmt.Text = "限";
            this.GLOptLmt.Click += new System.EventHandler(this.GLOptLmt_Click);
            // 
            // GLOptUtprice
            // 
            this.GLOptUtprice.Location = new System.Drawing.Point(320, 88);
            this.GLOptUtprice.Name = "GLOptUtprice";
            this.GLOptUtprice.Size = new System.Drawing.Size(55, 21);
            this.GLOptUtprice.TabIndex = 113;
            this.GLOptUtprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GLOptUtprice_KeyPress);
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.LightCoral;
            this.panel6.Controls.Add(this.GLOptCall);
            this.panel6.Controls.Add(this.GLOptPut);
            this.panel6.Location = new System.Drawing.Point(277, 88);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(45, 48);
            this.panel6.TabIndex = 111;
            // 
            // GLOptCall
            // 
            this.GLOptCall.Checked = true;
            this.GLOptCall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GLOptCall.ForeColor = System.Drawing.Color.DarkRed;
            this.GLOptCall.Location = new System.Drawing.Point(3, 2);
            this.GLOptCall.Name = "GLOptCall";
            this.GLOptCall.Size = new System.Drawing.Size(42, 16);
            this.GLOptCall.TabIndex = 14;
            this.GLOptCall.TabStop = true;
            this.GLOptCall.Text = "Call";
            // 
            // GLOptPut
            // 
            this.GLOptPut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.GLOptPut.ForeColor = System.Drawing.Color.DarkRed;
            this.GLOptPut.Location = new System.Drawing.Point(3, 18);
            this.GLOptPut.Name = "GLOptPut";
            this.GLOptPut.Size = new System.Drawing.Size(42, 24);
            this.GLOptPut.TabIndex = 15;
            this.GLOptPut.Text = "Put";
            // 
            // GLOptStkprice
            // 
            this.GLOptStkprice.Location = new System.Drawing.Point(212, 88);
            this.GLOptStkprice.Name = "GLOptStkprice";
            this.GLOptStkprice.Size = new System.Drawing.Size(64, 23);
            this.GLOptStkprice.TabIndex = 110;
            this.GLOptStkprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GLOptStkprice_KeyPress);
            // 
            // GLOptComym
            // 
            this.GLOptComym.Location = new System.Drawing.Point(147, 88);
            this.GLOptComym.Name = "GLOptComym";
            this.GLOptComym.Size = new System.Drawing.Size(64, 23);
            this.GLOptComym.TabIndex = 109;
            this.GLOptComym.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GLOptComym_KeyPress);
            // 
            // GLOptComno
            // 
            this.GLOptComno.Location = new System.Drawing.Point(54, 88);
            this.GLOptComno.Name = "GLOptComno";
            this.GLOptComno.Size = new System.Drawing.Size(92, 23);
            this.GLOptComno.TabIndex = 108;
            this.GLOptComno.SelectedValueChanged += new System.EventHandler(this.GLOptComno_SelectedValueChanged);
            this.GLOptComno.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GLOptComno_KeyPress);
            // 
            // GLOptQty
            // 
            this.GLOptQty.Location = new System.Drawing.Point(21, 88);
            this.GLOptQty.Name = "GLOptQty";
            this.GLOptQty.Size = new System.Drawing.Size(32, 21);
            this.GLOptQty.TabIndex = 107;
            this.GLOptQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GLOptQty_KeyPress);
            this.GLOptQty.Leave += new System.EventHandler(this.GLOptQty_Leave);
            // 
            // label34
            // 
            this.label34.BackColor = System.Drawing.Color.LightCoral;
            this.label34.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label34.Cursor = System.Windows.Forms.Cursors.Default;
            this.label34.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label34.ForeColor = System.Drawing.Color.DarkRed;
            this.label34.Location = new System.Drawing.Point(280, 68);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(34, 20);
            this.label34.TabIndex = 103;
            this.label34.Text = "C/P";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label33
            // 
            this.label33.BackColor = System.Drawing.Color.LightCoral;
            this.label33.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label33.Cursor = System.Windows.Forms.Cursors.Default;
            this.label33.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label33.ForeColor = System.Drawing.Color.DarkRed;
            this.label33.Location = new System.Drawing.Point(211, 68);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(69, 20);
            this.label33.TabIndex = 102;
            this.label33.Text = "履約價";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label30
            // 
            this.label30.BackColor = System.Drawing.Color.LightCoral;
            this.label30.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label30.Cursor = System.Windows.Forms.Cursors.Default;
            this.label30.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label30.ForeColor = System.Drawing.Color.DarkRed;
            this.label30.Location = new System.Drawing.Point(23, 68);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(33, 20);
            this.label30.TabIndex = 101;
            this.label30.Text = "口數";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label31
            // 
            this.label31.BackColor = System.Drawing.Color.LightCoral;
            this.label31.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label31.Cursor = System.Windows.Forms.Cursors.Default;
            this.label31.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label31.ForeColor = System.Drawing.Color.DarkRed;
            this.label31.Location = new System.Drawing.Point(147, 68);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(64, 20);
            this.label31.TabIndex = 100;
            this.label31.Text = "年月";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label32
            // 
            this.label32.BackColor = System.Drawing.Color.LightCoral;
            this.label32.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label32.Cursor = System.Windows.Forms.Cursors.Default;
            this.label32.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label32.ForeColor = System.Drawing.Color.DarkRed;
            this.label32.Location = new System.Drawing.Point(56, 68);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(91, 20);
            this.label32.TabIndex = 99;
            this.label32.Text = "商品代碼";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GLOptSell
            // 
            this.GLOptSell.AllowDrop = true;
            this.GLOptSell.BackColor = System.Drawing.Color.LightCoral;
            this.GLOptSell.Font = new System.Drawing.Font("MingLiU", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.GLOptSell.ForeColor = System.Drawing.Color.Black;
            this.GLOptSell.Location = new System.Drawing.Point(241, 37);
            this.GLOptSell.Name = "GLOptSell";
            this.GLOptSell.Size = new System.Drawing.Size(212, 29);
            this.GLOptSell.TabIndex = 98;
            this.GLOptSell.Text = "賣   出";
            this.GLOptSell.ThemeColor = System.Drawing.Color.DarkGray;
            this.GLOptSell.Click += new System.EventHandler(this.GLOptSell_Click);
            this.GLOptSell.DragDrop += new System.Windows.Forms.DragEventHandler(this.GLOptSell_DragDrop);
            this.GLOptSell.DragEnter += new System.Windows.Forms.DragEventHandler(this.GLOptSell_DragEnter);
            // 
            // GLOptBuy
            // 
            this.GLOptBuy.AllowDrop = true;
            this.GLOptBuy.BackColor = System.Drawing.Color.LightCoral;
            this.GLOptBuy.Font = new System.Drawing.Font("PMingLiU", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.GLOptBuy.ForeColor = System.Drawing.Color.Black;
            this.GLOptBuy.Location = new System.Drawing.Point(22, 37);
            this.GLOptBuy.Name = "GLOptBuy";
            this.GLOptBuy.Size = new System.Drawing.Size(212, 29);
            this.GLOptBuy.TabIndex = 97;
            this.GLOptBuy.Text = "買      進";
            this.GLOptBuy.ThemeColor = System.Drawing.Color.IndianRed;
            this.GLOptBuy.Click += new System.EventHandler(this.GLOptBuy_Click);
            this.GLOptBuy.DragDrop += new System.Windows.Forms.DragEventHandler(this.GLOptBuy_DragDrop);
            this.GLOptBuy.DragEnter += new System.Windows.Forms.DragEventHandler(this.GLOptBuy_DragEnter);
            // 
            // GLOptBack
            // 
            this.GLOptBack.BackColor = System.Drawing.Color.LightCoral;
            this.GLOptBack.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.GLOptBack.Location = new System.Drawing.Point(4, 36);
            this.GLOptBack.Name = "GLOptBack";
            this.GLOptBack.Size = new System.Drawing.Size(504, 204);
            this.GLOptBack.TabIndex = 95;
            // 
            // label37
            // 
            this.label37.BackColor = System.Drawing.Color.LightCoral;
            this.label37.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label37.Cursor = System.Windows.Forms.Cursors.Default;
            this.label37.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label37.ForeColor = System.Drawing.Color.DarkRed;
            this.label37.Location = new System.Drawing.Point(384, 72);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(40, 20);
            this.label37.TabIndex = 105;
            this.label37.Text = "類別";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelUserName
            // 
            this.labelUserName.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelUserName.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelUserName.Location = new System.Drawing.Point(232, 30);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(85, 18);
            this.labelUserName.TabIndex = 22;
            this.labelUserName.Visible = false;
            // 
            // labelUserT
            // 
            this.labelUserT.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelUserT.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labelUserT.Location = new System.Drawing.Point(168, 30);
            this.labelUserT.Name = "labelUserT";
            this.labelUserT.Size = new System.Drawing.Size(33, 16);
            this.labelUserT.TabIndex = 33;
            this.labelUserT.Text = "戶名：";
            this.labelUserT.Visible = false;
            // 
            // labelAccount
            // 
            this.labelAccount.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelAccount.Font = new System.Drawing.Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labelAccount.Location = new System.Drawing.Point(5, 31);
            this.labelAccount.Name = "labelAccount";
            this.labelAccount.Size = new System.Drawing.Size(77, 15);
            this.labelAccount.TabIndex = 21;
            this.labelAccount.Text = "期貨帳號：";
            // 
            // comboBoxAccount
            // 
            this.comboBoxAccount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxAccount.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxAccount.Location = new System.Drawing.Point(61, 25);
            this.comboBoxAccount.Name = "comboBoxAccount";
            this.comboBoxAccount.Size = new System.Drawing.Size(95, 22);
            this.comboBoxAccount.TabIndex = 0;
            this.comboBoxAccount.SelectedIndexChanged += new System.EventHandler(this.comboBoxAccount_SelectedIndexChanged);
            // 
            // CertMsg
            // 
            this.CertMsg.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CertMsg.ForeColor = System.Drawing.Color.MidnightBlue;
            this.CertMsg.Location = new System.Drawing.Point(236, 28);
            this.CertMsg.Name = "CertMsg";
            this.CertMsg.Size = new System.Drawing.Size(88, 18);
            this.CertMsg.TabIndex = 34;
            this.CertMsg.Tag = "1";
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            // 
            // CXLOrder
            // 
            this.CXLOrder.Interval = 500;
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "");
            this.imageList3.Images.SetKeyName(1, "");
            this.imageList3.Images.SetKeyName(2, "");
            this.imageList3.Images.SetKeyName(3, "");
            // 
            // imageList4
            // 
            this.imageList4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4.ImageStream")));
            this.imageList4.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList4.Images.SetKeyName(0, "");
            this.imageList4.Images.SetKeyName(1, "");
            this.imageList4.Images.SetKeyName(2, "");
            this.imageList4.Images.SetKeyName(3, "");
            // 
            // ShowOrder
            // 
            this.ShowOrder.Font = new System.Drawing.Font("PMingLiU", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.ShowOrder.ForeColor = System.Drawing.SystemColors.Desktop;
            this.ShowOrder.Location = new System.Drawing.Point(141, 125);
            this.ShowOrder.Name = "ShowOrder";
            this.ShowOrder.Size = new System.Drawing.Size(154, 25);
            this.ShowOrder.TabIndex = 35;
            this.ShowOrder.Tag = "fdsfsddf";
            this.ShowOrder.Text = "非台期+國際期貨帳戶";
            this.ShowOrder.Visible = false;
            // 
            // NoLink
            // 
            this.NoLink.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.NoLink.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoLink.ForeColor = System.Drawing.Color.MidnightBlue;
            this.NoLink.Location = new System.Drawing.Point(192, 0);
            this.NoLink.Name = "NoLink";
            this.NoLink.Size = new System.Drawing.Size(88, 19);
            this.NoLink.TabIndex = 36;
            this.NoLink.Text = "不連動";
            // 
            // timer2
            // 
            this.timer2.Enabled = true;
            this.timer2.Interval = 1000D;
            this.timer2.SynchronizingObject = this;
            this.timer2.Elapsed += new System.Timers.ElapsedEventHandler(this.timer2_Elapsed);
            // 
            // OrderTimer
            // 
            this.OrderTimer.Enabled = true;
            this.OrderTimer.Interval = 10000D;
            this.OrderTimer.SynchronizingObject = this;
            this.OrderTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer3_Elapsed);
            // 
            // UCMandateRensaren_Small
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.NoLink);
            this.Controls.Add(this.CertMsg);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.labelUserT);
            this.Controls.Add(this.comboBoxAccount);
            this.Controls.Add(this.labelAccount);
            this.Controls.Add(this.tabOrder);
            this.Controls.Add(this.ShowOrder);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Name = "UCMandateRensaren_Small";
            this.Size = new System.Drawing.Size(326, 181);
            this.Load += new System.EventHandler(this.UCMandateRensaren_Load);
            this.tabOrder.ResumeLayout(false);
            this.tabPageTaiwanFuture.ResumeLayout(false);
            this.tabPageTaiwanFuture.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.tabPageTaiwanOption.ResumeLayout(false);
            this.tabPageTaiwanOption.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.tabPageWorldFuture.ResumeLayout(false);
            this.tabPageWorldFuture.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPageGLOpt.ResumeLayout(false);
            this.tabPageGLOpt.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timer2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OrderTimer)).EndInit();
            this.ResumeLayout(false);
        }

      }
    }
