/*
 * A WinForms user control that puts a best-five bid/ask ladder (BidAskUI, docked in panel1) next
 * to a side panel of order settings and buy, sell, market and cancel-all buttons. Clicks on the
 * ladder reach FlashOrderUI2_OrderEvent, and the side buttons and shortcut keys reach their own
 * handlers. Each of these reads the current settings through GetOrderParameter and then raises
 * FlashOrderEvent when the 直接送出 box is checked, or OrderEvent when it is not. A constructor that
 * takes a QuotationBoard must run before Load, because Load and most handlers use the BidAskUI
 * that InitialEnvironment creates. ChangeCommodity switches the ladder, the label, the price step
 * and the button states to another QuotationBoard.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;

using Jalnotec.Stocks;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.UI;

namespace BestFive
{
	/// <summary>
	/// Summary description for FlashOrderUI.
	/// </summary>
	public class FlashOrderUI2 : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Child ladder control built in InitialEnvironment; it is null until a constructor that
		/// takes a QuotationBoard has run.
		/// </summary>
		private BidAskUI BidAskUI;

		/// <summary>
		/// Exposes the board that every order handler prices from; setting it here does not refresh
		/// the ladder or the label, which ChangeCommodity does.
		/// </summary>
		public Jalnotec.Stocks.QuotationBoard QbFlashOrder
		{
			set { Qb_FlashOrder = value; }
			get { return Qb_FlashOrder;}
		}
		/// <summary>
		/// Gates the buy-add and sell-subtract price boxes; they are shown only for VIP panels and
		/// only while this stays true.
		/// </summary>
		private bool SpecFunctionOpen = true;
		/// <summary>
		/// Tick-size helper, created on first use in changePriceIncValue and reused after that.
		/// </summary>
		private DALREBEX.FUNCTION.clsFunctions_BestFive cldFunc;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.CheckBox checkFlashOrder;
		private System.Windows.Forms.GroupBox groupOpens;
		private System.Windows.Forms.GroupBox groupNewOrder;
		private System.Windows.Forms.RadioButton radioOpensFOK;
		private System.Windows.Forms.RadioButton radioOpensIOC;
		private System.Windows.Forms.RadioButton radioOpensDAY;
		private System.Windows.Forms.RadioButton radioNewOrderOffSet;
		private System.Windows.Forms.RadioButton radioNewOrderNew;
	
		private System.ComponentModel.IContainer components;
		private AdjustQuantity formAdjust;
		//setting parameters for VIP friends.
		public enum FlashOrderType
		{
			NORMAL = 0,
			VIP = 1,
			// The kinds Robot opens the panel as (docked panel, 閃電下單5檔 window, layout restore);
			// each is the full order panel of VIP (Robot sends its FlashOrderEvent and CancelAllOrderEvent).
			EachTime = VIP,
			Order_Flash2 = VIP,
			Flash = VIP,
		}
		
		/// <summary>
		/// Panel kind passed to the three-argument constructor; the two-argument constructor leaves
		/// it at NORMAL.
		/// </summary>
		private FlashOrderType Type;
		/// <summary>
		/// Mirrors checkFlashOrder.Checked and selects FlashOrderEvent (true) or OrderEvent (false)
		/// for every order path.
		/// </summary>
		private bool bFlashOrder;
		private Jalnotec.Stocks.QuotationBoard Qb_FlashOrder;
		/// <summary>
		/// Side code "B" or "S" last resolved by FlashOrderUI2_OrderEvent; it is a field, so it
		/// keeps the previous value between calls.
		/// </summary>
		private string strName;
		/// <summary>
		/// Order settings as strings, refreshed by GetOrderParameter just before each order is
		/// raised.
		/// </summary>
		private string strQty;
		private string strOpens;
		private string strNewOrder;
		private string strDayTrade;
		/// <summary>
		/// Price offsets parsed from the two text boxes; buy_add_price is added to a buy price and
		/// the absolute value of sell_dec_price is subtracted from a sell price.
		/// </summary>
		private float buy_add_price = 0;
		private float sell_dec_price = 0;
		private System.Windows.Forms.Button btnEditQty;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbInc1;
		private System.Windows.Forms.RadioButton rbInc2;
		private System.Windows.Forms.NumericUpDown numericUpDown_Qty;
		private System.Windows.Forms.Label labelCommodity;
		private System.Windows.Forms.Button btn_CloseRightPanel;
		private System.Windows.Forms.Button btn_OpenRightPanel;
		private System.Windows.Forms.Button button_buy_market;
		private System.Windows.Forms.Button button_sell_market;
		private System.Windows.Forms.CheckBox cb_isDayTrade;
		private System.Windows.Forms.RadioButton rbInc3;
		private System.Windows.Forms.TextBox tb_buy_add_price;
		private System.Windows.Forms.TextBox tb_sell_dec_price;
		private System.Windows.Forms.Label label_buy_add_price;
		private System.Windows.Forms.Label label_sell_dec_price;
		private System.Windows.Forms.Button button_cancelAll;
		private System.Windows.Forms.NumericUpDown numericUpDown_price;
		private System.Windows.Forms.Button button_sell;
		private System.Windows.Forms.Button button_buy;
		/// <summary>
		/// Width of the side panel captured in Load, so the &lt;&lt; button can restore it after
		/// &gt;&gt; collapsed the panel to zero.
		/// </summary>
		private int panel2_width;
		/// <summary>
		/// Board clone, operation name and row index of the last ladder request that passed the
		/// name filter; -1 means none has arrived yet.
		/// </summary>
		private Jalnotec.Stocks.QuotationBoard pre_qb;
		private string pre_opName;
		private int pre_index = -1;

		/// <summary>
		/// Flash Order event
		/// </summary>
		public delegate void FlashOrderHandler(object qb,string Name,string Qty,string Opens,string NewOrder, string DayTrade);
		/// <summary>
		/// Raised in flash mode with every setting as a string: quantity text, condition code "0",
		/// "1" or "2", "Y"/"N" for new position and "Y"/"N" for day trade.
		/// </summary>
		public event FlashOrderHandler FlashOrderEvent;

		/// <summary>
		/// 委託單
		/// </summary>
		public delegate bool CancelAllOrderHandler();
		/// <summary>
		/// Handler returns true on success; button_cancelAll_Click shows the result on the status
		/// bar.
		/// </summary>
		public event CancelAllOrderHandler CancelAllOrderEvent;

		/// <summary>
		/// 委託單
		/// </summary>
		public delegate void FlashNormalOrderHandler(Object obj,string Name,int index,int qty);
		/// <summary>
		/// Raised when flash mode is off; the quantity is converted to Int16, and index is the
		/// ladder row, or 0 for the side buttons.
		/// </summary>
		public event FlashNormalOrderHandler OrderEvent;	
	
		public FlashOrderUI2()
		{
		}
		/// <summary>
		/// qb must be non-null: InitialEnvironment stores it and the exchange check below reads
		/// qb.fKey. This constructor leaves all VIP-only controls at their designer state (hidden)
		/// and only sets the market buttons.
		/// </summary>
		public FlashOrderUI2(int LabelCount, Jalnotec.Stocks.QuotationBoard qb)
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
			InitialEnvironment(qb);
			// Market buy and sell are hidden for the "16s" exchange ID and shown for any other
			// value; ChangeCommodity repeats the same test.
			if( qb.fKey.StringExchangeID == "16s")
			{
				this.button_buy_market.Visible = false;
				this.button_sell_market.Visible = false;
			}
			else
			{
				this.button_buy_market.Visible = true;
				this.button_sell_market.Visible = true;
			}
		}
		
		public FlashOrderUI2(int LabelCount, Jalnotec.Stocks.QuotationBoard qb, FlashOrderType type)
		{
			// This call is required by the Windows.Forms Form Designer.

			InitializeComponent();
			// Visibility is set before InitialEnvironment, so the VIP controls are in place before
			// the ladder is added to panel1.
			Type = type;
			if( type == FlashOrderType.VIP)
			{
				this.checkFlashOrder.Visible			= true;
				if (this.SpecFunctionOpen)
				{
					this.tb_buy_add_price.Visible			= true;
					this.tb_sell_dec_price.Visible			= true;
					this.label_buy_add_price.Visible		= true;
					this.label_sell_dec_price.Visible		= true;
				}
				this.button_cancelAll.Visible			= true;
				this.button_buy_market.Visible			= true;
				this.button_sell_market.Visible			= true;
				if( qb.fKey.StringExchangeID == "16s")
				{
					this.button_buy_market.Visible = false;
					this.button_sell_market.Visible = false;
				}
				else
				{
					this.button_buy_market.Visible = true;
					this.button_sell_market.Visible = true;
				}
				// This test reads the raw ExchangeID bytes as trimmed ASCII, which is a different
				// field from StringExchangeID above; limit buy and sell stay enabled only when the
				// result is "TIM".
				string sEID = System.Text.Encoding.ASCII.GetString(qb.fKey.ExchangeID).Trim();

				//Deactivate Buy buttons on foreign futures products

				if(sEID != "TIM") 
				{
					this.button_buy.Enabled = false;
					this.button_sell.Enabled = false;
				}
				else
				{
					this.button_buy.Enabled = true;
					this.button_sell.Enabled = true;
				}
			}
			InitialEnvironment(qb);
		}
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
            this.panel2 = new System.Windows.Forms.Panel();
            this.button_sell = new System.Windows.Forms.Button();
            this.button_buy = new System.Windows.Forms.Button();
            this.button_cancelAll = new System.Windows.Forms.Button();
            this.numericUpDown_price = new System.Windows.Forms.NumericUpDown();
            this.tb_sell_dec_price = new System.Windows.Forms.TextBox();
            this.checkFlashOrder = new System.Windows.Forms.CheckBox();
            this.tb_buy_add_price = new System.Windows.Forms.TextBox();
            this.button_sell_market = new System.Windows.Forms.Button();
            this.button_buy_market = new System.Windows.Forms.Button();
            this.label_buy_add_price = new System.Windows.Forms.Label();
            this.label_sell_dec_price = new System.Windows.Forms.Label();
            this.cb_isDayTrade = new System.Windows.Forms.CheckBox();
            this.btn_CloseRightPanel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbInc3 = new System.Windows.Forms.RadioButton();
            this.rbInc2 = new System.Windows.Forms.RadioButton();
            this.rbInc1 = new System.Windows.Forms.RadioButton();
            this.btnEditQty = new System.Windows.Forms.Button();
            this.numericUpDown_Qty = new System.Windows.Forms.NumericUpDown();
            this.groupOpens = new System.Windows.Forms.GroupBox();
            this.radioOpensFOK = new System.Windows.Forms.RadioButton();
            this.radioOpensIOC = new System.Windows.Forms.RadioButton();
            this.radioOpensDAY = new System.Windows.Forms.RadioButton();
            this.groupNewOrder = new System.Windows.Forms.GroupBox();
            this.radioNewOrderOffSet = new System.Windows.Forms.RadioButton();
            this.radioNewOrderNew = new System.Windows.Forms.RadioButton();
            this.labelCommodity = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_OpenRightPanel = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_price)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Qty)).BeginInit();
            this.groupOpens.SuspendLayout();
            this.groupNewOrder.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.button_sell);
            this.panel2.Controls.Add(this.button_buy);
            this.panel2.Controls.Add(this.button_cancelAll);
            this.panel2.Controls.Add(this.numericUpDown_price);
            this.panel2.Controls.Add(this.tb_sell_dec_price);
            this.panel2.Controls.Add(this.checkFlashOrder);
            this.panel2.Controls.Add(this.tb_buy_add_price);
            this.panel2.Controls.Add(this.button_sell_market);
            this.panel2.Controls.Add(this.button_buy_market);
            this.panel2.Controls.Add(this.label_buy_add_price);
            this.panel2.Controls.Add(this.label_sell_dec_price);
            this.panel2.Controls.Add(this.cb_isDayTrade);
            this.panel2.Controls.Add(this.btn_CloseRightPanel);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.groupOpens);
            this.panel2.Controls.Add(this.groupNewOrder);
            this.panel2.Controls.Add(this.labelCommodity);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(264, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(190, 400);
            this.panel2.TabIndex = 1;
            // 
            // button_sell
            // 
            this.button_sell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.button_sell.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_sell.Location = new System.Drawing.Point(105, 183);
            this.button_sell.Name = "button_sell";
            this.button_sell.Size = new System.Drawing.Size(70, 66);
            this.button_sell.TabIndex = 27;
            this.button_sell.Text = "賣";
            this.button_sell.UseVisualStyleBackColor = false;
            this.button_sell.Click += new System.EventHandler(this.button_sell_Click);
            // 
            // button_buy
            // 
            this.button_buy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.button_buy.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_buy.Location = new System.Drawing.Point(2, 181);
            this.button_buy.Name = "button_buy";
            this.button_buy.Size = new System.Drawing.Size(70, 67);
            this.button_buy.TabIndex = 26;
            this.button_buy.Text = "買";
            this.button_buy.UseVisualStyleBackColor = false;
            this.button_buy.Click += new System.EventHandler(this.button_buy_Click);
            // 
            // button_cancelAll
            // 
            this.button_cancelAll.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_cancelAll.Location = new System.Drawing.Point(47, 303);
            this.button_cancelAll.Name = "button_cancelAll";
            this.button_cancelAll.Size = new System.Drawing.Size(81, 40);
            this.button_cancelAll.TabIndex = 24;
            this.button_cancelAll.Text = "全部刪單Ctrl+D";
            this.button_cancelAll.Visible = false;
            this.button_cancelAll.Click += new System.EventHandler(this.button_cancelAll_Click);
            // 
            // numericUpDown_price
            // 
            this.numericUpDown_price.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDown_price.Location = new System.Drawing.Point(41, 259);
            this.numericUpDown_price.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numericUpDown_price.Name = "numericUpDown_price";
            this.numericUpDown_price.Size = new System.Drawing.Size(92, 29);
            this.numericUpDown_price.TabIndex = 25;
            this.numericUpDown_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown_price.Value = new decimal(new int[] {
            1234,
            0,
            0,
            196608});
            // 
            // tb_sell_dec_price
            // 
            this.tb_sell_dec_price.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_sell_dec_price.ForeColor = System.Drawing.Color.DarkGreen;
            this.tb_sell_dec_price.Location = new System.Drawing.Point(141, 261);
            this.tb_sell_dec_price.Name = "tb_sell_dec_price";
            this.tb_sell_dec_price.Size = new System.Drawing.Size(35, 25);
            this.tb_sell_dec_price.TabIndex = 23;
            this.tb_sell_dec_price.Text = "0";
            this.tb_sell_dec_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_sell_dec_price.Visible = false;
            this.tb_sell_dec_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_sell_dec_price_KeyPress);
            // 
            // checkFlashOrder
            // 
            this.checkFlashOrder.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.checkFlashOrder.ForeColor = System.Drawing.Color.Red;
            this.checkFlashOrder.Location = new System.Drawing.Point(25, 154);
            this.checkFlashOrder.Name = "checkFlashOrder";
            this.checkFlashOrder.Size = new System.Drawing.Size(78, 24);
            this.checkFlashOrder.TabIndex = 10;
            this.checkFlashOrder.Text = "直接送出";
            this.checkFlashOrder.Visible = false;
            this.checkFlashOrder.CheckedChanged += new System.EventHandler(this.checkFlashOrder_CheckedChanged);
            // 
            // tb_buy_add_price
            // 
            this.tb_buy_add_price.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_buy_add_price.ForeColor = System.Drawing.Color.Red;
            this.tb_buy_add_price.Location = new System.Drawing.Point(2, 261);
            this.tb_buy_add_price.Name = "tb_buy_add_price";
            this.tb_buy_add_price.Size = new System.Drawing.Size(34, 25);
            this.tb_buy_add_price.TabIndex = 22;
            this.tb_buy_add_price.Text = "0";
            this.tb_buy_add_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_buy_add_price.Visible = false;
            this.tb_buy_add_price.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_buy_add_price_KeyPress);
            // 
            // button_sell_market
            // 
            this.button_sell_market.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.button_sell_market.Cursor = System.Windows.Forms.Cursors.PanSouth;
            this.button_sell_market.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_sell_market.Location = new System.Drawing.Point(102, 346);
            this.button_sell_market.Name = "button_sell_market";
            this.button_sell_market.Size = new System.Drawing.Size(72, 44);
            this.button_sell_market.TabIndex = 16;
            this.button_sell_market.Text = "市價賣Ctrl+S";
            this.button_sell_market.UseVisualStyleBackColor = false;
            this.button_sell_market.Visible = false;
            this.button_sell_market.Click += new System.EventHandler(this.button_sell_market_Click);
            // 
            // button_buy_market
            // 
            this.button_buy_market.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.button_buy_market.Cursor = System.Windows.Forms.Cursors.PanNorth;
            this.button_buy_market.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_buy_market.Location = new System.Drawing.Point(8, 346);
            this.button_buy_market.Name = "button_buy_market";
            this.button_buy_market.Size = new System.Drawing.Size(72, 44);
            this.button_buy_market.TabIndex = 15;
            this.button_buy_market.Text = "市價買Ctrl+B";
            this.button_buy_market.UseVisualStyleBackColor = false;
            this.button_buy_market.Visible = false;
            this.button_buy_market.Click += new System.EventHandler(this.button_buy_market_Click);
            // 
            // label_buy_add_price
            // 
            this.label_buy_add_price.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label_buy_add_price.Location = new System.Drawing.Point(1, 304);
            this.label_buy_add_price.Name = "label_buy_add_price";
            this.label_buy_add_price.Size = new System.Drawing.Size(66, 24);
            this.label_buy_add_price.TabIndex = 20;
            this.label_buy_add_price.Text = "買加價";
            this.label_buy_add_price.Visible = false;
            // 
            // label_sell_dec_price
            // 
            this.label_sell_dec_price.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label_sell_dec_price.Location = new System.Drawing.Point(133, 306);
            this.label_sell_dec_price.Name = "label_sell_dec_price";
            this.label_sell_dec_price.Size = new System.Drawing.Size(49, 24);
            this.label_sell_dec_price.TabIndex = 21;
            this.label_sell_dec_price.Text = "賣減價";
            this.label_sell_dec_price.Visible = false;
            // 
            // cb_isDayTrade
            // 
            this.cb_isDayTrade.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cb_isDayTrade.Location = new System.Drawing.Point(128, 152);
            this.cb_isDayTrade.Name = "cb_isDayTrade";
            this.cb_isDayTrade.Size = new System.Drawing.Size(56, 24);
            this.cb_isDayTrade.TabIndex = 18;
            this.cb_isDayTrade.Text = "當沖";
            this.cb_isDayTrade.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // btn_CloseRightPanel
            // 
            this.btn_CloseRightPanel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_CloseRightPanel.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_CloseRightPanel.Location = new System.Drawing.Point(0, 0);
            this.btn_CloseRightPanel.Name = "btn_CloseRightPanel";
            this.btn_CloseRightPanel.Size = new System.Drawing.Size(24, 16);
            this.btn_CloseRightPanel.TabIndex = 14;
            this.btn_CloseRightPanel.Text = ">>";
            this.btn_CloseRightPanel.Click += new System.EventHandler(this.btn_CloseRightPanel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbInc3);
            this.groupBox1.Controls.Add(this.rbInc2);
            this.groupBox1.Controls.Add(this.rbInc1);
            this.groupBox1.Controls.Add(this.btnEditQty);
            this.groupBox1.Controls.Add(this.numericUpDown_Qty);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Location = new System.Drawing.Point(8, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(112, 125);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "委託口數";
            // 
            // rbInc3
            // 
            this.rbInc3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbInc3.Location = new System.Drawing.Point(16, 102);
            this.rbInc3.Name = "rbInc3";
            this.rbInc3.Size = new System.Drawing.Size(40, 21);
            this.rbInc3.TabIndex = 2;
            this.rbInc3.Text = "3";
            this.rbInc3.CheckedChanged += new System.EventHandler(this.rbInc3_CheckedChanged);
            // 
            // rbInc2
            // 
            this.rbInc2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbInc2.Location = new System.Drawing.Point(16, 76);
            this.rbInc2.Name = "rbInc2";
            this.rbInc2.Size = new System.Drawing.Size(32, 20);
            this.rbInc2.TabIndex = 1;
            this.rbInc2.Text = "2";
            this.rbInc2.CheckedChanged += new System.EventHandler(this.rbInc2_CheckedChanged);
            // 
            // rbInc1
            // 
            this.rbInc1.Checked = true;
            this.rbInc1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbInc1.Location = new System.Drawing.Point(16, 47);
            this.rbInc1.Name = "rbInc1";
            this.rbInc1.Size = new System.Drawing.Size(40, 25);
            this.rbInc1.TabIndex = 0;
            this.rbInc1.TabStop = true;
            this.rbInc1.Text = "1";
            this.rbInc1.CheckedChanged += new System.EventHandler(this.rbInc1_CheckedChanged);
            // 
            // btnEditQty
            // 
            this.btnEditQty.BackColor = System.Drawing.SystemColors.Control;
            this.btnEditQty.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnEditQty.Location = new System.Drawing.Point(64, 64);
            this.btnEditQty.Name = "btnEditQty";
            this.btnEditQty.Size = new System.Drawing.Size(35, 52);
            this.btnEditQty.TabIndex = 9;
            this.btnEditQty.Text = "編輯";
            this.btnEditQty.UseVisualStyleBackColor = false;
            this.btnEditQty.Click += new System.EventHandler(this.btnEditQty_Click);
            // 
            // numericUpDown_Qty
            // 
            this.numericUpDown_Qty.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDown_Qty.Location = new System.Drawing.Point(8, 16);
            this.numericUpDown_Qty.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numericUpDown_Qty.Name = "numericUpDown_Qty";
            this.numericUpDown_Qty.Size = new System.Drawing.Size(56, 25);
            this.numericUpDown_Qty.TabIndex = 11;
            this.numericUpDown_Qty.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDown_Qty.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.numericUpDown_Qty.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupOpens
            // 
            this.groupOpens.Controls.Add(this.radioOpensFOK);
            this.groupOpens.Controls.Add(this.radioOpensIOC);
            this.groupOpens.Controls.Add(this.radioOpensDAY);
            this.groupOpens.Location = new System.Drawing.Point(120, 4);
            this.groupOpens.Name = "groupOpens";
            this.groupOpens.Size = new System.Drawing.Size(64, 76);
            this.groupOpens.TabIndex = 6;
            this.groupOpens.TabStop = false;
            this.groupOpens.Text = "條件";
            // 
            // radioOpensFOK
            // 
            this.radioOpensFOK.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioOpensFOK.Location = new System.Drawing.Point(8, 53);
            this.radioOpensFOK.Name = "radioOpensFOK";
            this.radioOpensFOK.Size = new System.Drawing.Size(50, 22);
            this.radioOpensFOK.TabIndex = 2;
            this.radioOpensFOK.Text = "FOK";
            // 
            // radioOpensIOC
            // 
            this.radioOpensIOC.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioOpensIOC.Location = new System.Drawing.Point(8, 32);
            this.radioOpensIOC.Name = "radioOpensIOC";
            this.radioOpensIOC.Size = new System.Drawing.Size(48, 22);
            this.radioOpensIOC.TabIndex = 1;
            this.radioOpensIOC.Text = "IOC";
            // 
            // radioOpensDAY
            // 
            this.radioOpensDAY.Checked = true;
            this.radioOpensDAY.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioOpensDAY.Location = new System.Drawing.Point(8, 12);
            this.radioOpensDAY.Name = "radioOpensDAY";
            this.radioOpensDAY.Size = new System.Drawing.Size(50, 22);
            this.radioOpensDAY.TabIndex = 0;
            this.radioOpensDAY.TabStop = true;
            this.radioOpensDAY.Text = "DAY";
            // 
            // groupNewOrder
            // 
            this.groupNewOrder.Controls.Add(this.radioNewOrderOffSet);
            this.groupNewOrder.Controls.Add(this.radioNewOrderNew);
            this.groupNewOrder.Location = new System.Drawing.Point(120, 87);
            this.groupNewOrder.Name = "groupNewOrder";
            this.groupNewOrder.Size = new System.Drawing.Size(64, 57);
            this.groupNewOrder.TabIndex = 5;
            this.groupNewOrder.TabStop = false;
            this.groupNewOrder.Text = "新平倉";
            // 
            // radioNewOrderOffSet
            // 
            this.radioNewOrderOffSet.Location = new System.Drawing.Point(8, 36);
            this.radioNewOrderOffSet.Name = "radioNewOrderOffSet";
            this.radioNewOrderOffSet.Size = new System.Drawing.Size(48, 20);
            this.radioNewOrderOffSet.TabIndex = 1;
            this.radioNewOrderOffSet.Text = "平倉";
            // 
            // radioNewOrderNew
            // 
            this.radioNewOrderNew.Checked = true;
            this.radioNewOrderNew.Location = new System.Drawing.Point(8, 13);
            this.radioNewOrderNew.Name = "radioNewOrderNew";
            this.radioNewOrderNew.Size = new System.Drawing.Size(48, 24);
            this.radioNewOrderNew.TabIndex = 0;
            this.radioNewOrderNew.TabStop = true;
            this.radioNewOrderNew.Text = "新倉";
            // 
            // labelCommodity
            // 
            this.labelCommodity.AllowDrop = true;
            this.labelCommodity.AutoSize = true;
            this.labelCommodity.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCommodity.Location = new System.Drawing.Point(32, 0);
            this.labelCommodity.Name = "labelCommodity";
            this.labelCommodity.Size = new System.Drawing.Size(35, 16);
            this.labelCommodity.TabIndex = 13;
            this.labelCommodity.Text = "label";
            this.labelCommodity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_OpenRightPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(264, 400);
            this.panel1.TabIndex = 0;
            // 
            // btn_OpenRightPanel
            // 
            this.btn_OpenRightPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OpenRightPanel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_OpenRightPanel.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_OpenRightPanel.Location = new System.Drawing.Point(240, 1);
            this.btn_OpenRightPanel.Name = "btn_OpenRightPanel";
            this.btn_OpenRightPanel.Size = new System.Drawing.Size(24, 16);
            this.btn_OpenRightPanel.TabIndex = 15;
            this.btn_OpenRightPanel.Text = "<<";
            this.btn_OpenRightPanel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_OpenRightPanel.Visible = false;
            this.btn_OpenRightPanel.Click += new System.EventHandler(this.btn_OpenRightPanel_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.splitter1);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(454, 400);
            this.panel3.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(261, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 400);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // FlashOrderUI2
            // 
            this.Controls.Add(this.panel3);
            this.Name = "FlashOrderUI2";
            this.Size = new System.Drawing.Size(454, 400);
            this.Load += new System.EventHandler(this.FlashOrderUI2_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_price)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Qty)).EndInit();
            this.groupOpens.ResumeLayout(false);
            this.groupNewOrder.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs after a constructor has created BidAskUI: it syncs flash mode into the ladder, caps
		/// the quantity preset, sets the commodity name and colours, records the side panel width,
		/// and resets the price box with a step for price 0.
		/// </summary>
		private void FlashOrderUI2_Load(object sender, System.EventArgs e)
		{
			bFlashOrder = this.checkFlashOrder.Checked;
			this.BidAskUI.FlagFlashOrder = bFlashOrder;
			GetIncrementValue();
			if(Qb_FlashOrder!=null)
			{
				labelCommodity.Text = Qb_FlashOrder.Name;
			}
			SetupColor();
			panel2_width = this.panel2.Width;
			// The increment is set before Value is cleared to 0, so the price box starts with the
			// tick size and decimal places of the current commodity.
			this.changePriceIncValue( 0 );
			this.numericUpDown_price.Value = 0;
			this.Focus();
		}
		/// <summary>
		/// Sets the price box step and decimal places from the tick size that FITtick returns for
		/// the commodity at the given price. The decimal count is the number of characters after
		/// '.' in the tick's string form. For example, a tick of 0.05 gives "0.05", so the '.' is
		/// at index 1 of 4 characters and DecimalPlaces is 4-1-1=2. A tick of 0 or less becomes 1.
		/// Any exception sets the step to 1 and logs it.
		/// </summary>
		private void changePriceIncValue( double price )
		{
			try
			{
				if( cldFunc == null)
				{
					cldFunc = new DALREBEX.FUNCTION.clsFunctions_BestFive();
				}
				if( Qb_FlashOrder != null)
				{
					double s = cldFunc.FITtick(Qb_FlashOrder.fKey.StringCommodityID,"1",price);
					if( s <= 0)
					{
						s = 1;
					}
					string ss = System.Convert.ToString(s);
					int decimals;
					int Index2 = ss.IndexOf('.');
					int xlen = ss.Length;
					decimals = 0;
			
					if(Index2 >=0)
					{
						decimals = xlen - Index2 - 1;
					}
					if( decimals < 0)
					{
						decimals = 0;
					}
					this.numericUpDown_price.Increment = System.Convert.ToDecimal(s);
					this.numericUpDown_price.DecimalPlaces = decimals;
				}
			}
			catch( Exception e)
			{
				this.numericUpDown_price.Increment = 1;
				EventLogs.WriteLine("BestFive::changePriceIncValue() Exception :" + e.ToString());
			}
		}
		private void InitialEnvironment(Jalnotec.Stocks.QuotationBoard qb)
		{
			Qb_FlashOrder = qb;
			BidAskUI = new BidAskUI(qb, BestFive.BidAskUI.ConnectType.Auto);

			this.BidAskUI.OrderEvent +=new BestFive.BidAskUI.OrderHandler(FlashOrderUI2_OrderEvent);

			this.BidAskUI.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.BidAskUI.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Controls.Add(this.BidAskUI);

			GetOrderParameter();
			if( ClientLogin.CurrentClientLogin.xmlUserName!=null)
			{
				string loginName = ClientLogin.CurrentClientLogin.LoginName;
			}
		}

		private void FlashOrderUI2_OrderEvent(Jalnotec.Stocks.QuotationBoard qb, string Name,int index)
		{
			string caption = "";
			float oldPrice=0,newPrice=0;
			float tempPrice = 0;
			string ss = "";
			Jalnotec.Stocks.QuotationBoard Pqb;
			// Any ladder operation other than these five names is ignored, including before the
			// clone and the pre_* bookkeeping.
			if( Name != "D" && Name != "B" && Name != "S" && Name != "labBailBuyPrice" && Name != "labBailSalePrice")
			{
				return;
			}
			// Offsets and price rewrites below go to this clone, which is also what gets raised to
			// listeners.
			Pqb = qb.Clone();
			try
			{				
				pre_qb = Pqb;	//record possible opened Control
				pre_opName = Name;
				pre_index = index;
				// Settings are re-read on every click, so changes to quantity, condition or
				// offsets take effect without any confirm step.
				GetOrderParameter();
				// "D" does not place an order. It copies the clicked price into the price box and
				// retunes the step for that price. The tick step is used by the price box's up and
				// down arrows. The copy is refused for exchanges other than "TIM", and it is
				// skipped silently when the price text contains an apostrophe.
				if( Name == "D")
				{
					string exchangeID = Encoding.ASCII.GetString(Pqb.fKey.ExchangeID).Trim();

					//Deactivate Buy buttons on foreign futures products

					if(exchangeID != "TIM") 
					{
						MessageBox.Show(
							"請注意,國外商品不支援滑鼠滾輪價位切換下單功能！",
							"系統警告",
							MessageBoxButtons.OK,
							MessageBoxIcon.Hand
							);
						return;

					}
					if( Pqb.OrderPrice.IndexOf('\'') >= 0)
					{
						return;
					}
					numericUpDown_price.Value = System.Convert.ToDecimal(Pqb.dOrderPrice);
					numericUpDown_price.Select(0,numericUpDown_price.Text.Length);
					numericUpDown_price.Focus();
					this.changePriceIncValue( Pqb.dOrderPrice );
					return;
				}
				// For the two price labels, row index 0 takes the opposite side from the other
				// rows. For example, labBailBuyPrice at index 0 gives "S", while at index 3 it
				// gives "B". labBailSalePrice works the other way round.
				if( Name=="B" || Name == "S")
				{
					strName = Name;
				}
				else if( index==0)
				{
					if( Name == "labBailBuyPrice")
					{
						strName = "S";
					}
					else if( Name == "labBailSalePrice")
					{
						strName = "B";
					}
				}
				else
				{
					if( Name == "labBailBuyPrice")
					{
						strName = "B";
					}
					else if( Name == "labBailSalePrice")
					{
						strName = "S";
					}
				}
				// Guards against strName still holding a value other than B or S; the request is
				// reported on the status bar and dropped.
				if( strName != "B" && strName != "S")
				{
					this.BidAskUI.processStatusBar = "錯誤,買賣指令錯誤, "+Name+","+strName;
					EventLogs.WriteErrorLog("FlashOrderUI2_OrderEvent() OP Name !B && !S =>Name="+Name+"\tstrName="+strName);
					return;
				}

				if( strName == "B")
				{
					caption = "買";
				}
				else
				{
					caption = "賣";
				}
			
				if( strName == "B")
				{
					tempPrice = buy_add_price;
				}
				else
				{
					// The sell offset is always made negative with Abs, so typing 0.5 or entering
					// a negative value both lower a sell price.
					tempPrice = -(System.Math.Abs(sell_dec_price));
				}
				// Example: a buy at 100.5 with buy_add_price 1 becomes 101.5. OrderPrice is then
				// rebuilt from that number with the board's FixPoint and Denominator, so the text
				// and the number agree.
				if( tempPrice != 0)
				{
					newPrice =0;
					oldPrice = Pqb.dOrderPrice;
					ss = Pqb.OrderPrice;
					try
					{
						newPrice = oldPrice + tempPrice;
						Pqb.dOrderPrice = newPrice;
						Pqb.OrderPrice = Jalnotec.Messages.Display.FixPointToStringPrice(Pqb.dOrderPrice,(int)Pqb.FixPoint,(int)Pqb.Denominator);
					}
					catch( Exception e)
					{
						BidAskUI.processStatusBar =	
							"錯誤,閃:"+caption+","+
							this.strQty+"口,"
							+Pqb.OrderPrice+
							"("+ss+","+tempPrice+")價["+Pqb.Name+","+Pqb.fKey.GetID()+"]";
						EventLogs.WriteErrorLog("FlashOrderUI2_OrderEvent()\toldPrice="+oldPrice+
							"\tnewPrice="+newPrice+
							"\tPqb.dOrderPrice="+Pqb.dOrderPrice+
							"\tPqb.OrderPrice="+Pqb.OrderPrice+
							"\tsecond_price="+tempPrice+
							"\t"+e.Message);
						return;
					}
				}
				
				// Flash mode raises FlashOrderEvent with all settings; otherwise OrderEvent gets
				// the ladder index and the quantity as Int16. Either way the status bar and the
				// log record the caption, quantity and price.
				if( bFlashOrder)
				{
					if( FlashOrderEvent != null)
					{
						FlashOrderEvent(Pqb,strName,strQty ,strOpens,strNewOrder,strDayTrade);
						// When an offset was applied, the status text also shows the original
						// price text and the offset in brackets.
						if( tempPrice != 0)
						{
							BidAskUI.processStatusBar =	
								"閃:"+caption+","+
								this.strQty+"口,"
								+Pqb.OrderPrice+
								"("+ss+","+tempPrice+")價["+Pqb.Name+","+Pqb.fKey.GetID()+"]";
						}
						else
						{
							BidAskUI.processStatusBar =	
								"閃:"+caption+","+
								this.strQty+"口,"
								+Pqb.OrderPrice+
								"價["+Pqb.Name+","+Pqb.fKey.GetID()+"]";
						}
						EventLogs.WriteLine(BidAskUI.processStatusBar);
					}

				}
				else
				{
					if( OrderEvent != null)
					{
						OrderEvent(Pqb,strName,index,System.Convert.ToInt16(this.strQty));
						BidAskUI.processStatusBar =	
							"傳:"+caption+","+
							this.strQty+"口,"
							+Pqb.OrderPrice+
							"價["+Pqb.Name+","+Pqb.fKey.GetID()+"]";
						EventLogs.WriteLine(BidAskUI.processStatusBar);
					}
				}
			}
			catch( Exception ex)
			{
				// Any failure after the clone is logged with the price values reached so far and
				// shown on the status bar; no event is raised after the point of failure.
				EventLogs.WriteErrorLog("FlashOrderUI2_OrderEvent() Exception : \toldPrice="+oldPrice+
					"\tnewPrice="+newPrice+
					"\tPqb.dOrderPrice="+Pqb.dOrderPrice+
					"\tPqb.OrderPrice="+Pqb.OrderPrice+
					"\tsecond_price="+tempPrice+
					"\t"+ex.Message);
				this.BidAskUI.processStatusBar = "錯誤:Exception : "+ex.Message;
			}
		}
		/// <summary>
		/// Converts the side panel controls into the string fields the order events carry.
		/// Condition codes: DAY gives "0", IOC gives "2", FOK gives "1", and "2" if none is
		/// checked. New-position and day-trade flags become "Y" or "N".
		/// </summary>
		private void GetOrderParameter()
		{
			try
			{
				this.strQty = numericUpDown_Qty.Value.ToString();
				if( this.radioNewOrderNew.Checked)
				{
					this.strNewOrder = "Y";
				}
				else
				{
					this.strNewOrder = "N";
				}
				if( this.radioOpensDAY.Checked)
				{
					this.strOpens = "0";
				}
				else if(this.radioOpensIOC.Checked)
				{
					this.strOpens = "2";
				}
				else if(this.radioOpensFOK.Checked)
				{
					this.strOpens = "1";
				}
				else
				{
					this.strOpens = "2";
				}

				if( this.cb_isDayTrade.Checked)
					this.strDayTrade = "Y";
				else
					this.strDayTrade = "N";


				//for add qty up and down mode.
				try
				{
					// Prefixing "0" makes an empty box parse as 0 and ".5" parse as 0.5, and it
					// does not change "12" (read as 012). Text that still fails, such as "1.2.3",
					// resets the offset to 0 and is logged.
					this.buy_add_price = (float)System.Convert.ToDouble("0"+this.tb_buy_add_price.Text);
				}
				catch(Exception e)
				{
					EventLogs.WriteErrorLog("GetOrderParameter() tb_buy_add_price.Text="+this.tb_buy_add_price.Text+"\t"+e.Message);
					this.buy_add_price = 0;
				}
				
				try
				{
					this.sell_dec_price = (float)System.Convert.ToDouble("0"+this.tb_sell_dec_price.Text);
				}
				catch(Exception e)
				{
					EventLogs.WriteErrorLog("GetOrderParameter() tb_sell_add_qty.Text="+this.tb_sell_dec_price.Text+"\t"+e.Message);
					this.sell_dec_price = 0;
				}
			
			}
			catch(Exception e)
			{
				EventLogs.WriteErrorLog("取得快速下單所需要的參數錯誤 : "+e.ToString());
			}
		}


		private void checkFlashOrder_CheckedChanged(object sender, System.EventArgs e)
		{
			// Keeps the ladder's own flag in step with this control, so both sides agree on
			// whether clicks are sent directly.
			bFlashOrder = this.checkFlashOrder.Checked;
			this.BidAskUI.FlagFlashOrder = bFlashOrder;
		}
		//增減口數的功能
		private void GetIncrementValue()
		{
			try
			{
				if(this.rbInc1.Checked)
				{
					if(System.Convert.ToDecimal(this.rbInc1.Text)>this.numericUpDown_Qty.Maximum)
					{
						this.rbInc1.Text = this.numericUpDown_Qty.Maximum.ToString();
					}
				}
				else if(this.rbInc2.Checked)
				{
					if(System.Convert.ToDecimal(this.rbInc2.Text)>this.numericUpDown_Qty.Maximum)
					{
						this.rbInc2.Text = this.numericUpDown_Qty.Maximum.ToString();
					}
				}
				else
				{
					if(System.Convert.ToDecimal(this.rbInc3.Text)>this.numericUpDown_Qty.Maximum)
					{
						this.rbInc3.Text = this.numericUpDown_Qty.Maximum.ToString();
					}
				}
			}
			catch(Exception e)
			{
				EventLogs.WriteErrorLog("快速下單-取得口數遞增值錯誤 : "+e.ToString());
			}
		}
		/// <summary>
		/// Writes the preset into the quantity box, clamped to Maximum. For example, text "300"
		/// gives 200. It does not test Checked, so it also runs when this button is being
		/// unchecked.
		/// </summary>
		private void rbInc1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(System.Convert.ToDecimal(rbInc1.Text)>this.numericUpDown_Qty.Maximum)
			{
				this.numericUpDown_Qty.Value = this.numericUpDown_Qty.Maximum;
			}
			else
			{
				this.numericUpDown_Qty.Value = System.Convert.ToDecimal(rbInc1.Text);
			}
		}

		private void rbInc2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(System.Convert.ToDecimal(rbInc2.Text)>this.numericUpDown_Qty.Maximum)
			{
				this.numericUpDown_Qty.Value = this.numericUpDown_Qty.Maximum;
			}
			else
			{
				this.numericUpDown_Qty.Value = System.Convert.ToDecimal(rbInc2.Text);
			}
		}

		private void rbInc3_CheckedChanged(object sender, System.EventArgs e)
		{
			if(System.Convert.ToDecimal(rbInc3.Text)>this.numericUpDown_Qty.Maximum)
			{
				this.numericUpDown_Qty.Value = this.numericUpDown_Qty.Maximum;
			}
			else
			{
				this.numericUpDown_Qty.Value = System.Convert.ToDecimal(rbInc3.Text);
			}
		}

		/// <summary>
		/// Opens the preset editor modally with the three current preset texts; its OK event copies
		/// the new values back.
		/// </summary>
		private void btnEditQty_Click(object sender, System.EventArgs e)
		{
			try
			{
				formAdjust = new AdjustQuantity(this.rbInc1.Text,this.rbInc2.Text,this.rbInc3.Text);
				formAdjust.OKClickedEvent +=new AdjustQuantity.OKClicked(formAdjust_OKClickedEvent);
				formAdjust.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				formAdjust.ShowDialog();
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("快速下單-編輯口數遞增參數錯誤 : "+ ex.ToString());
			}
		}
		/// <summary>
		/// Copies the three edited presets into the radio texts, then caps the checked one. The
		/// quantity box itself is not updated here.
		/// </summary>
		private void formAdjust_OKClickedEvent()
		{
			this.rbInc1.Text = formAdjust.Inc1.ToString();
			this.rbInc2.Text = formAdjust.Inc2.ToString();
			this.rbInc3.Text = formAdjust.Inc3.ToString();
			GetIncrementValue();
		}
		/// <summary>
		/// Switches the ladder and this panel to another board. A board whose StringOption is "N"
		/// with settlement year and month both 0 is ignored and leaves everything unchanged. Button
		/// visibility and enablement follow the same exchange tests as the VIP constructor.
		/// </summary>
		public void ChangeCommodity(Jalnotec.Stocks.QuotationBoard qb)
		{
			try{
				if(qb.fKey.StringOption == "N" && qb.fKey.bSettlementYear==0 && qb.fKey.bSettlementMonth==0)
				{
					// 放棄
					return;
				}
				// The ladder changes first; if it throws a NullReferenceException, the rest is
				// skipped and the old board stays in Qb_FlashOrder.
				this.BidAskUI.ChangeCommodity(qb);
				Qb_FlashOrder = qb;
				this.labelCommodity.Text = Qb_FlashOrder.Name;
				this.changePriceIncValue( 0 );
				this.numericUpDown_price.Value = 0;
				if( Qb_FlashOrder.fKey.StringExchangeID == "16s")
				{
					this.button_buy_market.Visible = false;
					this.button_sell_market.Visible = false;
				}
				else
				{
					this.button_buy_market.Visible = true;
					this.button_sell_market.Visible = true;
				}
				string sEID = System.Text.Encoding.ASCII.GetString(qb.fKey.ExchangeID).Trim();

				//Deactivate Buy buttons on foreign futures products

				if(sEID != "TIM") 
				{
					this.button_buy.Enabled = false;
					this.button_sell.Enabled = false;
				}
				else
				{
					this.button_buy.Enabled = true;
					this.button_sell.Enabled = true;
				}
			}
			catch(NullReferenceException ex)
			{
				EventLogs.WriteErrorLog("快速下單-更換商品失敗 : "+ ex.ToString());
			}
		}
		private void FlashOrderUI2_SetupColorEvent()
		{
			SetupColor();
		}
		/// <summary>
		/// Applies the shared colour scheme to the ladder and to the side panel. The quantity box
		/// uses the title colours reversed (fore as back and back as fore). Only
		/// NullReferenceException is caught and logged.
		/// </summary>
		public  void SetupColor()
		{
			try
			{
				this.BidAskUI.SetupColor();
				this.panel2.BackColor				= Jalnotec.UI.Colors.ControlTitleLabelBack;
				this.labelCommodity.ForeColor		= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.groupBox1.ForeColor			= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.groupNewOrder.ForeColor		= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.groupOpens.ForeColor			= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.rbInc1.ForeColor				= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.rbInc2.ForeColor				= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.rbInc3.ForeColor				= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.radioNewOrderNew.ForeColor		= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.radioNewOrderOffSet.ForeColor	= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.radioOpensDAY.ForeColor		= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.radioOpensFOK.ForeColor		= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.radioOpensIOC.ForeColor		= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.btnEditQty.BackColor			= Color.Silver;
				this.btnEditQty.ForeColor			= Color.Black;
				this.cb_isDayTrade.ForeColor		= Jalnotec.UI.Colors.ControlTitleLabelFore;
				this.numericUpDown_Qty.ForeColor	= Jalnotec.UI.Colors.ControlTitleLabelBack;
				this.numericUpDown_Qty.BackColor	= Jalnotec.UI.Colors.ControlTitleLabelFore;

				this.tb_buy_add_price.BackColor		= Jalnotec.UI.Colors.UpText;
				this.tb_sell_dec_price.BackColor	= Jalnotec.UI.Colors.DownText;
				this.tb_buy_add_price.ForeColor		= Color.White;
				this.tb_sell_dec_price.ForeColor	= Color.White;
				this.label_buy_add_price.ForeColor	= Colors.ControlTitleLabelFore;
				this.label_sell_dec_price.ForeColor	= Colors.ControlTitleLabelFore;

				this.button_cancelAll.ForeColor		= Color.Black;
				this.button_cancelAll.BackColor		= Color.Silver;
			}
			catch(NullReferenceException ex)
			{
				EventLogs.WriteErrorLog("快速下單-更換色系 : "+ ex.ToString());
			}
		}
		/// <summary>
		/// Collapses the side panel to zero width instead of hiding it, and shows the &lt;&lt;
		/// button in panel1 to bring it back.
		/// </summary>
		private void btn_CloseRightPanel_Click(object sender, System.EventArgs e)
		{
			panel2.Width			= 0;
			this.btn_OpenRightPanel.Visible	= true;
			this.splitter1.Visible = false;
		}

		private void btn_OpenRightPanel_Click(object sender, System.EventArgs e)
		{
			// Restores the width recorded in Load; before Load has run, this value is still 0.
			panel2.Width			= panel2_width;
			btn_OpenRightPanel.Visible	= false;
			this.splitter1.Visible = true;
		}

		/// <summary>
		/// Market buy: it returns at once when there is no board, and sends price "0" with a zeroed
		/// bail buy price. Condition DAY ("0") is replaced with IOC code "2"; FOK and IOC pass
		/// through unchanged.
		/// </summary>
		private void button_buy_market_Click(object sender, System.EventArgs e)
		{
			Jalnotec.Stocks.QuotationBoard Pqb = Qb_FlashOrder;
			string caption = "市買";
			string strName = "B";
			if(Qb_FlashOrder==null ) return;
			GetOrderParameter();
			if( strOpens == "0")
			{
				//DAY 不符合 IOC
				strOpens = "2";
			}
			Pqb.BailBuyPrice = 0;
			Pqb.OrderPrice = "0";
			if( bFlashOrder)
			{
				if( FlashOrderEvent != null)
				{
					FlashOrderEvent(Pqb,strName,strQty ,strOpens,strNewOrder,strDayTrade);
					BidAskUI.processStatusBar =	
						"閃:"+caption+","+
						this.strQty+"口,"
						+Pqb.OrderPrice+
						"價["+Pqb.Name+","+Pqb.fKey.bSettlementYear.ToString()+","+Pqb.fKey.bSettlementMonth.ToString()+","+Convert.ToString((char)Pqb.fKey.bOption) +"]";
					EventLogs.WriteLine(BidAskUI.processStatusBar);
				}

			}
			else
			{
				if( OrderEvent != null)
				{
					// The side buttons have no ladder row, so OrderEvent always gets index 0 from
					// them.
					OrderEvent(Pqb,strName,0,System.Convert.ToInt16(this.strQty));
					BidAskUI.processStatusBar =	
						"傳:"+caption+","+
						this.strQty+"口,"
						+Pqb.OrderPrice+
						"價["+Pqb.Name+","+Pqb.fKey.bSettlementYear.ToString()+","+Pqb.fKey.bSettlementMonth.ToString()+","+Convert.ToString((char)Pqb.fKey.bOption)+ "]";
					EventLogs.WriteLine(BidAskUI.processStatusBar);
				}
			}
		
		}

		/// <summary>
		/// Market sell, the mirror of market buy: it zeroes BailSellPrice, sends price "0" and
		/// turns DAY into IOC code "2".
		/// </summary>
		private void button_sell_market_Click(object sender, System.EventArgs e)
		{
			Jalnotec.Stocks.QuotationBoard Pqb = Qb_FlashOrder;
			string caption = "市賣";
			string strName = "S";
			if(Qb_FlashOrder==null ) return;
			GetOrderParameter();
			if( strOpens == "0")
			{
				//DAY 不符合 IOC
				strOpens = "2";
			}
			Pqb.BailSellPrice = 0;
			Pqb.OrderPrice = "0";
			if( bFlashOrder)
			{
				if( FlashOrderEvent != null)
				{
					FlashOrderEvent(Pqb,strName,strQty ,strOpens,strNewOrder,strDayTrade);
					BidAskUI.processStatusBar =	
						"閃:"+caption+","+
						this.strQty+"口,"
						+Pqb.OrderPrice+
						"價["+Pqb.Name+","+Pqb.fKey.bSettlementYear.ToString()+","+Pqb.fKey.bSettlementMonth.ToString()+"," + Convert.ToString((char)Pqb.fKey.bOption)+ "]";
					EventLogs.WriteLine(BidAskUI.processStatusBar);
				}

			}
			else
			{
				if( OrderEvent != null)
				{
					OrderEvent(Pqb,strName,0,System.Convert.ToInt16(this.strQty));
					BidAskUI.processStatusBar =	
						"傳:"+caption+","+
						this.strQty+"口,"
						+Pqb.OrderPrice+
						"價["+Pqb.Name+","+Pqb.fKey.bSettlementYear.ToString()+","+Pqb.fKey.bSettlementMonth.ToString()+"," + Convert.ToString((char)Pqb.fKey.bOption)+ "]";
					EventLogs.WriteLine(BidAskUI.processStatusBar);
				}
			}
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Lets only digits, '.', backspace (0x08) and Enter (0x0d) reach the text box. Any other
		/// key is marked handled and dropped. A second '.' is still allowed, which
		/// GetOrderParameter's parse fallback turns into 0.
		/// </summary>
		private void tb_buy_add_price_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			System.Windows.Forms.TextBox tb = (System.Windows.Forms.TextBox)sender;
			//need decimal separator.
			if( e.KeyChar == '.' || ( e.KeyChar >= '0' && e.KeyChar <='9' || e.KeyChar == 0x08
				|| e.KeyChar == Convert.ToChar(0x0d)
				))
			{
				e.Handled = false;
				return;
			}
			else
			{
				e.Handled = true;
				return;
			}
		}

		/// <summary>
		/// Same key filter as the buy offset box.
		/// </summary>
		private void tb_sell_dec_price_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			System.Windows.Forms.TextBox tb = (System.Windows.Forms.TextBox)sender;
			//need decimal separator.
			if( e.KeyChar == '.' || ( e.KeyChar >= '0' && e.KeyChar <='9' || e.KeyChar == 0x08
				|| e.KeyChar == Convert.ToChar(0x0d))
				)
			{
				e.Handled = false;
				return;
			}
			else
			{
				e.Handled = true;
				return;
			}
		}

		/// <summary>
		/// Asks the handler to cancel all orders and shows the outcome on the status bar. An
		/// exception or a false return both show as failed. Nothing happens when no handler is
		/// attached.
		/// </summary>
		private void button_cancelAll_Click(object sender, System.EventArgs e)
		{
			bool result = false;
			string resultMsg = "";
			if( CancelAllOrderEvent != null)
			{
				this.BidAskUI.processStatusBar = "送出全刪指令";
				try
				{
					result = CancelAllOrderEvent();
				}
				catch(Exception)
				{
					EventLogs.WriteLine("button_cancelAll_Click() Exception : "+resultMsg);
				}
				this.BidAskUI.processStatusBar = "送出全刪指令:"+((result==true)?"":"失敗"+resultMsg);
				EventLogs.WriteLine(BidAskUI.processStatusBar);
			}
		}

		/// <summary>
		/// Sends key messages meant for child controls through this control's own key handling
		/// first, so OnKeyDown sees the shortcuts even while the ladder or a text box has focus. A
		/// message handled there is not passed on.
		/// </summary>
		protected override bool ProcessKeyPreview(ref Message m)
		{
			if(this.ProcessKeyEventArgs(ref m))
			{
				return true;
			}
			return base.ProcessKeyPreview (ref m);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			try
			{
				switch(e.KeyCode)
				{
					// F1 and F12 send market orders only in flash mode and only while the matching
					// button is visible. Ctrl+B and Ctrl+S need only the visible button. Ctrl+D
					// cancels all orders whether or not its button is shown.
					case Keys.F1:
						if( bFlashOrder == true && button_buy_market.Visible == true)
						{
							button_buy_market_Click(null,null);
							EventLogs.WriteLine(Convert.ToString(e.KeyCode)+" have triggered button_buy_market_Click(...)");
						}
						break;
					case Keys.F12:
						if( bFlashOrder == true && button_sell_market.Visible == true)
						{
							button_sell_market_Click(null,null);
							EventLogs.WriteLine(Convert.ToString(e.KeyCode)+" have triggered button_sell_market_Click(...)");
						}
						break;
					case Keys.B:
						if( button_buy_market.Visible == true && e.Control == true)
						{
							button_buy_market_Click(null,null);
							EventLogs.WriteLine("Control + "+Convert.ToString(e.KeyCode)+" have triggered button_buy_market_Click(...)");
						}
						break;
					case Keys.S:
						if( button_sell_market.Visible == true && e.Control == true)
						{
							button_sell_market_Click(null,null);
							EventLogs.WriteLine("Control + "+Convert.ToString(e.KeyCode)+" have triggered button_sell_market_Click(...)");
						}
						break;
					case Keys.D:
						if( e.Control == true)
						{
							this.button_cancelAll_Click(null,null);
							EventLogs.WriteLine("Control + "+Convert.ToString(e.KeyCode)+" have triggered button_cancelAll_Click(...)");
						}
						break;
				}
			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("FlashOrderUI2_OnKeyDown() Exception :\tControl="+e.Control+"\tkey="+Convert.ToString(e.KeyCode)+"\n"+ex.ToString());
			}
		}

		/// <summary>
		/// Limit buy at the price box value. Both bail prices are zeroed and the decimal price is
		/// stored as float, with its text in OrderPrice. The condition stays as selected, unlike
		/// the market buttons.
		/// </summary>
		private void button_buy_Click(object sender, System.EventArgs e)
		{
			Jalnotec.Stocks.QuotationBoard Pqb = Qb_FlashOrder;
			string caption = "限買";
			string strName = "B";
			if(Qb_FlashOrder==null ) return;

			GetOrderParameter();

			Pqb.BailBuyPrice = 0;
			Pqb.BailSellPrice = 0;
			Pqb.dOrderPrice = (float)this.numericUpDown_price.Value;
			Pqb.OrderPrice = this.numericUpDown_price.Value.ToString();
			if( bFlashOrder)
			{
				if( FlashOrderEvent != null)
				{
					FlashOrderEvent(Pqb,strName,strQty ,strOpens,strNewOrder,strDayTrade);
					BidAskUI.processStatusBar =	
						"閃:"+caption+","+
						this.strQty+"口,"
						+Pqb.OrderPrice+
						"價["+Pqb.Name+","+Pqb.fKey.bSettlementYear.ToString()+","+Pqb.fKey.bSettlementMonth.ToString()+","+Convert.ToString((char)Pqb.fKey.bOption) +"]";
					EventLogs.WriteLine(BidAskUI.processStatusBar);
				}

			}
			else
			{
				if( OrderEvent != null)
				{
					OrderEvent(Pqb,strName,0,System.Convert.ToInt16(this.strQty));
					BidAskUI.processStatusBar =	
						"傳:"+caption+","+
						this.strQty+"口,"
						+Pqb.OrderPrice+
						"價["+Pqb.Name+","+Pqb.fKey.bSettlementYear.ToString()+","+Pqb.fKey.bSettlementMonth.ToString()+","+Convert.ToString((char)Pqb.fKey.bOption)+ "]";
					EventLogs.WriteLine(BidAskUI.processStatusBar);
				}
			}
		}

		/// <summary>
		/// Limit sell, built the same way as limit buy from the price box value, with side "S".
		/// </summary>
		private void button_sell_Click(object sender, System.EventArgs e)
		{
			Jalnotec.Stocks.QuotationBoard Pqb = Qb_FlashOrder;
			string caption = "限賣";
			string strName = "S";
			if(Qb_FlashOrder==null ) return;
			GetOrderParameter();
			Pqb.BailBuyPrice = 0;
			Pqb.BailSellPrice = 0;
			Pqb.dOrderPrice = (float)this.numericUpDown_price.Value;
			Pqb.OrderPrice = this.numericUpDown_price.Value.ToString();

			if( bFlashOrder)
			{
				if( FlashOrderEvent != null)
				{
					FlashOrderEvent(Pqb,strName,strQty ,strOpens,strNewOrder,strDayTrade);
					BidAskUI.processStatusBar =	
						"閃:"+caption+","+
						this.strQty+"口,"
						+Pqb.OrderPrice+
						"價["+Pqb.Name+","+Pqb.fKey.bSettlementYear.ToString()+","+Pqb.fKey.bSettlementMonth.ToString()+"," + Convert.ToString((char)Pqb.fKey.bOption)+ "]";
					EventLogs.WriteLine(BidAskUI.processStatusBar);

				}

			}
			else
			{
				if( OrderEvent != null)
				{
					OrderEvent(Pqb,strName,0,System.Convert.ToInt16(this.strQty));
					BidAskUI.processStatusBar =	
						"傳:"+caption+","+
						this.strQty+"口,"
						+Pqb.OrderPrice+
						"價["+Pqb.Name+","+Pqb.fKey.bSettlementYear.ToString()+","+Pqb.fKey.bSettlementMonth.ToString()+"," + Convert.ToString((char)Pqb.fKey.bOption)+ "]";
					EventLogs.WriteLine(BidAskUI.processStatusBar);
				}
			}
		}

	}
}
