/*
 * Provides a Windows Forms panel that sends one order to every checked account of a saved group in
 * a single request. Group definitions are read from the order server as XML into initxmldoc on
 * load or refresh. Choosing a group fills the account grid and sets the current product, price and
 * multiplier; a product can also be dropped onto the buy/sell controls or passed in through
 * SetInformation. A buy or sell action recolours the panel, records the direction in which label
 * holds imageList1, starts a thread that marshals sendOrder onto the UI thread, and starts
 * OrderTimer. sendOrder builds, signs and posts one XML batch from the checked rows and inserts
 * one row per returned order at the top of the shared ReplyDataTable; failure text left in
 * OrderStatus is later shown by the timer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Xml;
using System.IO;
using System.Net;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Stocks;
using FSCAPIATLLib;
using Jalnotec.UI;
using SourceGrid2;
namespace Jalnotec.Order
{
	/// <summary>
	/// GroupOrder 的摘要描述。
	/// </summary>
	public class GroupOrder : System.Windows.Forms.UserControl
	{
		#region
		/// <summary>
		/// Raised at the end of the grouped-send path in sendOrder after its batches are posted,
		/// unless that path returned early on a logged-out session.
		/// </summary>
		public event ClickChangeHandler3 groupSendOrderEvent;
		private ImageList	imageList2;
		private ImageList	imageList1;
		private Label		labelSell;
		private Label		labelBuy;
		private GroupBox	groupBox1;
		private Label		labelComno;
		private Label		labelComnoX;
		private Label		labelComName;
		private TextBox		textBoxPrice;
		private Label		labelGN;
		private ComboBox	comboBox1;
		private Grid		grid1;
		private System.ComponentModel.IContainer components;
		public SourceGrid2.VisualModels.Header	modelColHeader;
		public SourceGrid2.VisualModels.Header	Header;
		public SourceGrid2.VisualModels.Common	l_TitleModel;
		private System.Windows.Forms.CheckBox	OrderCHK;
		private System.Threading.Thread thdTemp;
		private System.Threading.Thread ReplyTemp;
		/// <summary>
		/// Signing component: the constructor sets its code page, GroupOrder_Load probes
		/// certificates with it, and sendOrder signs each batch with it before posting.
		/// </summary>
		public KENCAPIClass Psc;
		public int  CAErrorCode;
		/// <summary>
		/// Group definitions from the server: groupinfo elements give each group's product, month,
		/// strike, call/put, price and per-product multipliers, and ac elements give each group's
		/// account rows.
		/// </summary>
		public XmlDocument initxmldoc = new XmlDocument();
		/// <summary>
		/// Product code, delivery month and strike of the current product; written by group
		/// selection, drops and SetInformation, and read when sendOrder builds order XML.
		/// </summary>
		public string comno="";
		public string comym="";
		public string Stkprice = "";
		Timer OrderTimer;
		Label labelPrice;
		TextBox textBoxComnoX;
		Label GroupNamelab;
		private fsButton.fsButton fsButton3;
		private fsButton.fsButton fsButton2;
		private Label opens;
		private ComboBox comboBoxOrderMode;
		private fsButton.fsButton fsButton4;
		/// <summary>
		/// Flag constants combined with bitwise OR in the FSCAPISign calls; only
		/// FS_FLAG_CERT_ATTACHALL, FSCAPI_FLAG_SELCERT_CHECKVALID and FSCAPI_FLAG_SELCERT_AUTO are
		/// combined in this class.
		/// </summary>
		public int FS_FLAG_DETACHMSG = 0x00004000;
		public int FSCAPI_FLAG_SELCERT_AUTO = 0x0002;
		public int FSCAPI_FLAG_SELCERT_AFTER = 0x0004;
		public int FSCAPI_FLAG_SELCERT_CHECKVALID = 0x0010;
		public int FSCAPI_FLAG_SELCERT_MANUAL = 0x0001;
		public int FS_FLAG_CERT_ATTACHALL = 0x0200;
		/// <summary>
		/// Certificate subject and CN chosen by the probing in GroupOrder_Load; sendOrder joins
		/// them as CA_CN for signing, so signing depends on Load having run first.
		/// </summary>
		public string PRF_CA_SUBJECT="";
		public string PRF_CA_CN="";
		public string PRF_CA_FLAG="";
		public string PRF_USER_CA_FLAG="";
		/// <summary>
		/// Last failure status from a reply; written by sendOrder, then polled, shown and cleared
		/// by OrderTimer_Tick.
		/// </summary>
		string OrderStatus="";
		/// <summary>
		/// exhID and CP choose which of the three order formats sendOrder builds: an exhID other
		/// than "TIM" uses the fractional-price format, "TIM" with CP "N" the plain format, and
		/// "TIM" with any other CP the option format.
		/// </summary>
		public String exhID="";
		public String CP="";
		/// <summary>
		/// When non-empty, the next drop on the buy or sell button takes its product fields from
		/// this comma list instead of the dragged text, then clears it so it applies to one drop
		/// only.
		/// </summary>
		public String isCanDragDrop="";
		/// <summary>
		/// Replaced by a new instance for each row in the colour loops, so rows do not share one
		/// model.
		/// </summary>
		SourceGrid2.VisualModels.Common modelNormal = new SourceGrid2.VisualModels.Common();
		private fsButton.fsButton fsButton1;
		private ComboBox comboBox2;
		/// <summary>
		/// Same table object the caller passed in; each reply row is inserted at index 0, so the
		/// newest rows come first.
		/// </summary>
		private DataTable ReplyDataTable;
		public static ClientLogin CurrentClientLogin;
		/// <summary>
		/// Maps a QuotationBoard to the product code used in orders, built from the named list
		/// file.
		/// </summary>
		FenrenoSwitch fenrenoSwitch = new FenrenoSwitch("WorldFutureList.xml");
		#endregion
		/// <summary>
		/// ClientLogin.CurrentClientLogin must already be set, since its login name is read here
		/// and its session key is used when the control loads.
		/// </summary>
		public GroupOrder(ref DataTable UReplyDataTable)
		{
			// Keeps the caller's table reference, so rows added later by sendOrder appear in the
			// caller's table.
			ReplyDataTable=UReplyDataTable;
			InitializeComponent();
			Psc = new KENCAPIClass();
			// The code page is set right after creation, before any signing call.
			Psc.SetCodePage(950);
			initxmldoc.XmlResolver = null;
			GroupNamelab.Text = ("[" + ClientLogin.CurrentClientLogin.LoginName + "]");
		}

		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; it owns the two image lists and
			// OrderTimer, which were created with it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 元件設計工具產生的程式碼
		/// <summary> 
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GroupOrder));
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.labelSell = new System.Windows.Forms.Label();
			this.labelBuy = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.fsButton1 = new fsButton.fsButton();
			this.comboBoxOrderMode = new System.Windows.Forms.ComboBox();
			this.opens = new System.Windows.Forms.Label();
			this.fsButton3 = new fsButton.fsButton();
			this.labelPrice = new System.Windows.Forms.Label();
			this.textBoxComnoX = new System.Windows.Forms.TextBox();
			this.labelComnoX = new System.Windows.Forms.Label();
			this.labelComno = new System.Windows.Forms.Label();
			this.labelComName = new System.Windows.Forms.Label();
			this.textBoxPrice = new System.Windows.Forms.TextBox();
			this.labelGN = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.grid1 = new SourceGrid2.Grid();
			this.OrderCHK = new System.Windows.Forms.CheckBox();
			this.OrderTimer = new System.Windows.Forms.Timer(this.components);
			this.GroupNamelab = new System.Windows.Forms.Label();
			this.fsButton2 = new fsButton.fsButton();
			this.fsButton4 = new fsButton.fsButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList2
			// 
			this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList2.ImageSize = new System.Drawing.Size(80, 48);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(96, 65);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// labelSell
			// 
			this.labelSell.AllowDrop = true;
			this.labelSell.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelSell.ImageIndex = 2;
			this.labelSell.ImageList = this.imageList2;
			this.labelSell.Location = new System.Drawing.Point(307, 40);
			this.labelSell.Name = "labelSell";
			this.labelSell.Size = new System.Drawing.Size(24, 8);
			this.labelSell.TabIndex = 93;
			this.labelSell.Visible = false;
			this.labelSell.Click += new System.EventHandler(this.labelSell_Click);
			this.labelSell.DragEnter += new System.Windows.Forms.DragEventHandler(this.labelSell_DragEnter);
			this.labelSell.DragDrop += new System.Windows.Forms.DragEventHandler(this.labelSell_DragDrop);
			// 
			// labelBuy
			// 
			this.labelBuy.AllowDrop = true;
			this.labelBuy.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelBuy.ImageIndex = 1;
			this.labelBuy.ImageList = this.imageList1;
			this.labelBuy.Location = new System.Drawing.Point(311, 56);
			this.labelBuy.Name = "labelBuy";
			this.labelBuy.Size = new System.Drawing.Size(16, 16);
			this.labelBuy.TabIndex = 92;
			this.labelBuy.Visible = false;
			this.labelBuy.Click += new System.EventHandler(this.labelBuy_Click);
			this.labelBuy.DragEnter += new System.Windows.Forms.DragEventHandler(this.labelBuy_DragEnter);
			this.labelBuy.DragDrop += new System.Windows.Forms.DragEventHandler(this.labelBuy_DragDrop);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboBox2);
			this.groupBox1.Controls.Add(this.fsButton1);
			this.groupBox1.Controls.Add(this.comboBoxOrderMode);
			this.groupBox1.Controls.Add(this.opens);
			this.groupBox1.Controls.Add(this.fsButton3);
			this.groupBox1.Controls.Add(this.labelPrice);
			this.groupBox1.Controls.Add(this.textBoxComnoX);
			this.groupBox1.Controls.Add(this.labelComnoX);
			this.groupBox1.Controls.Add(this.labelSell);
			this.groupBox1.Controls.Add(this.labelBuy);
			this.groupBox1.Controls.Add(this.labelComno);
			this.groupBox1.Controls.Add(this.labelComName);
			this.groupBox1.Controls.Add(this.textBoxPrice);
			this.groupBox1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.groupBox1.ForeColor = System.Drawing.SystemColors.Desktop;
			this.groupBox1.Location = new System.Drawing.Point(5, 169);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(344, 136);
			this.groupBox1.TabIndex = 94;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Buy / Sell ";
			// 
			// comboBox2
			// 
			this.comboBox2.Items.AddRange(new object[] {
            "新倉",
            "平倉"});
			this.comboBox2.Location = new System.Drawing.Point(259, 40);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(58, 20);
			this.comboBox2.TabIndex = 106;
			this.comboBox2.Text = "新倉";
			// 
			// fsButton1
			// 
			this.fsButton1.AllowDrop = true;
			this.fsButton1.BackColor = System.Drawing.SystemColors.Control;
			this.fsButton1.ButtonTheme = fsButton.fsButton.Themes.Lightness;
			this.fsButton1.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fsButton1.ForeColor = System.Drawing.Color.Black;
			this.fsButton1.Location = new System.Drawing.Point(176, 64);
			this.fsButton1.Name = "fsButton1";
			this.fsButton1.Size = new System.Drawing.Size(161, 64);
			this.fsButton1.TabIndex = 103;
			this.fsButton1.Text = "賣出";
			this.fsButton1.ThemeColor = System.Drawing.Color.YellowGreen;
			this.fsButton1.Click += new System.EventHandler(this.fsButton1_Click);
			this.fsButton1.DragEnter += new System.Windows.Forms.DragEventHandler(this.fsButton1_DragEnter);
			this.fsButton1.DragDrop += new System.Windows.Forms.DragEventHandler(this.fsButton1_DragDrop);
			// 
			// comboBoxOrderMode
			// 
			this.comboBoxOrderMode.Items.AddRange(new object[] {
            "DAY",
            "IOC",
            "FOK"});
			this.comboBoxOrderMode.Location = new System.Drawing.Point(195, 40);
			this.comboBoxOrderMode.Name = "comboBoxOrderMode";
			this.comboBoxOrderMode.Size = new System.Drawing.Size(58, 20);
			this.comboBoxOrderMode.TabIndex = 105;
			this.comboBoxOrderMode.Text = "DAY";
			// 
			// opens
			// 
			this.opens.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.opens.ForeColor = System.Drawing.SystemColors.ControlText;
			this.opens.Location = new System.Drawing.Point(165, 42);
			this.opens.Name = "opens";
			this.opens.Size = new System.Drawing.Size(29, 16);
			this.opens.TabIndex = 104;
			this.opens.Text = "條件";
			// 
			// fsButton3
			// 
			this.fsButton3.AllowDrop = true;
			this.fsButton3.BackColor = System.Drawing.SystemColors.Control;
			this.fsButton3.ButtonTheme = fsButton.fsButton.Themes.Lightness;
			this.fsButton3.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fsButton3.ForeColor = System.Drawing.Color.Black;
			this.fsButton3.Location = new System.Drawing.Point(7, 64);
			this.fsButton3.Name = "fsButton3";
			this.fsButton3.Size = new System.Drawing.Size(161, 64);
			this.fsButton3.TabIndex = 102;
			this.fsButton3.Text = "買進";
			this.fsButton3.ThemeColor = System.Drawing.Color.IndianRed;
			this.fsButton3.Click += new System.EventHandler(this.fsButton3_Click);
			this.fsButton3.DragEnter += new System.Windows.Forms.DragEventHandler(this.fsButton3_DragEnter);
			this.fsButton3.DragDrop += new System.Windows.Forms.DragEventHandler(this.fsButton3_DragDrop);
			// 
			// labelPrice
			// 
			this.labelPrice.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labelPrice.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelPrice.Location = new System.Drawing.Point(165, 19);
			this.labelPrice.Name = "labelPrice";
			this.labelPrice.Size = new System.Drawing.Size(29, 16);
			this.labelPrice.TabIndex = 101;
			this.labelPrice.Text = "價位";
			// 
			// textBoxComnoX
			// 
			this.textBoxComnoX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxComnoX.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.textBoxComnoX.Location = new System.Drawing.Point(94, 38);
			this.textBoxComnoX.MaxLength = 3;
			this.textBoxComnoX.Name = "textBoxComnoX";
			this.textBoxComnoX.Size = new System.Drawing.Size(42, 22);
			this.textBoxComnoX.TabIndex = 100;
			this.textBoxComnoX.Text = "1";
			// 
			// labelComnoX
			// 
			this.labelComnoX.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labelComnoX.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelComnoX.Location = new System.Drawing.Point(8, 42);
			this.labelComnoX.Name = "labelComnoX";
			this.labelComnoX.Size = new System.Drawing.Size(80, 16);
			this.labelComnoX.TabIndex = 96;
			this.labelComnoX.Text = "商品預設倍率";
			// 
			// labelComno
			// 
			this.labelComno.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labelComno.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelComno.Location = new System.Drawing.Point(8, 19);
			this.labelComno.Name = "labelComno";
			this.labelComno.Size = new System.Drawing.Size(56, 16);
			this.labelComno.TabIndex = 95;
			this.labelComno.Text = "商品名稱";
			// 
			// labelComName
			// 
			this.labelComName.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labelComName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelComName.Location = new System.Drawing.Point(62, 19);
			this.labelComName.Name = "labelComName";
			this.labelComName.Size = new System.Drawing.Size(106, 16);
			this.labelComName.TabIndex = 98;
			// 
			// textBoxPrice
			// 
			this.textBoxPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxPrice.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.textBoxPrice.Location = new System.Drawing.Point(195, 16);
			this.textBoxPrice.MaxLength = 10;
			this.textBoxPrice.Name = "textBoxPrice";
			this.textBoxPrice.Size = new System.Drawing.Size(65, 22);
			this.textBoxPrice.TabIndex = 100;
			this.textBoxPrice.Text = "0";
			// 
			// labelGN
			// 
			this.labelGN.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labelGN.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelGN.Location = new System.Drawing.Point(58, 7);
			this.labelGN.Name = "labelGN";
			this.labelGN.Size = new System.Drawing.Size(56, 16);
			this.labelGN.TabIndex = 101;
			this.labelGN.Text = "群組名稱";
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(120, 4);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(114, 20);
			this.comboBox1.TabIndex = 102;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// grid1
			// 
			this.grid1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.grid1.AutoSizeMinHeight = 10;
			this.grid1.AutoSizeMinWidth = 10;
			this.grid1.AutoStretchColumnsToFitWidth = false;
			this.grid1.AutoStretchRowsToFitHeight = false;
			this.grid1.BackColor = System.Drawing.SystemColors.Control;
			this.grid1.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grid1.CustomSort = false;
			this.grid1.GridToolTipActive = true;
			this.grid1.Location = new System.Drawing.Point(5, 29);
			this.grid1.Name = "grid1";
			this.grid1.Size = new System.Drawing.Size(347, 137);
			this.grid1.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.grid1.TabIndex = 103;
			// 
			// OrderCHK
			// 
			this.OrderCHK.BackColor = System.Drawing.SystemColors.Control;
			this.OrderCHK.Checked = true;
			this.OrderCHK.CheckState = System.Windows.Forms.CheckState.Checked;
			this.OrderCHK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OrderCHK.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.OrderCHK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.OrderCHK.Location = new System.Drawing.Point(240, 2);
			this.OrderCHK.Name = "OrderCHK";
			this.OrderCHK.Size = new System.Drawing.Size(96, 24);
			this.OrderCHK.TabIndex = 104;
			this.OrderCHK.Text = "下單確認視窗";
			// 
			// OrderTimer
			// 
			this.OrderTimer.Interval = 500;
			this.OrderTimer.Tick += new System.EventHandler(this.OrderTimer_Tick);
			// 
			// GroupNamelab
			// 
			this.GroupNamelab.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.GroupNamelab.ForeColor = System.Drawing.SystemColors.ControlText;
			this.GroupNamelab.Location = new System.Drawing.Point(8, 8);
			this.GroupNamelab.Name = "GroupNamelab";
			this.GroupNamelab.Size = new System.Drawing.Size(62, 16);
			this.GroupNamelab.TabIndex = 105;
			// 
			// fsButton2
			// 
			this.fsButton2.AllowDrop = true;
			this.fsButton2.BackColor = System.Drawing.SystemColors.Control;
			this.fsButton2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fsButton2.ForeColor = System.Drawing.Color.Black;
			this.fsButton2.Location = new System.Drawing.Point(352, 32);
			this.fsButton2.Name = "fsButton2";
			this.fsButton2.Size = new System.Drawing.Size(16, 16);
			this.fsButton2.TabIndex = 104;
			this.fsButton2.Text = "▲";
			this.fsButton2.ThemeColor = System.Drawing.Color.LightGray;
			this.fsButton2.Click += new System.EventHandler(this.fsButton2_Click);
			// 
			// fsButton4
			// 
			this.fsButton4.AllowDrop = true;
			this.fsButton4.BackColor = System.Drawing.SystemColors.Control;
			this.fsButton4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fsButton4.BackgroundImage")));
			this.fsButton4.ButtonTheme = fsButton.fsButton.Themes.Flaty;
			this.fsButton4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fsButton4.ForeColor = System.Drawing.Color.Black;
			this.fsButton4.Location = new System.Drawing.Point(336, 4);
			this.fsButton4.Name = "fsButton4";
			this.fsButton4.Size = new System.Drawing.Size(32, 16);
			this.fsButton4.TabIndex = 106;
			this.fsButton4.Text = "重整";
			this.fsButton4.ThemeColor = System.Drawing.Color.LightGray;
			this.fsButton4.Click += new System.EventHandler(this.fsButton4_Click);
			// 
			// GroupOrder
			// 
			this.Controls.Add(this.fsButton4);
			this.Controls.Add(this.fsButton2);
			this.Controls.Add(this.labelGN);
			this.Controls.Add(this.GroupNamelab);
			this.Controls.Add(this.OrderCHK);
			this.Controls.Add(this.grid1);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.Name = "GroupOrder";
			this.Size = new System.Drawing.Size(368, 312);
			this.Load += new System.EventHandler(this.GroupOrder_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		// 買家模式
		private void labelBuy_Click(object sender, System.EventArgs e)
		{
			// 換成買進的圖案
			labelBuy.ImageList = imageList1;
			// Buy mode: labelBuy holding imageList1 is what sendOrder reads as the buy direction,
			// so these assignments must finish before the send thread starts.
			labelBuy.ImageIndex=1;
			labelBuy.Size=new Size(65,65);
			labelBuy.Location=new Point(16,19);
			
			// labelSell moves to imageList2 so that only one label holds imageList1 when sendOrder
			// checks the direction.
			labelSell.ImageList=imageList2;
			labelSell.ImageIndex=2;
			labelSell.Size=new Size(48,48);
			labelSell.Location=new Point(88,27);

			// 買時使用 字型的顏色與群組買家的顏色
			labelComName.ForeColor = Colors.OrderBuyClickForeColor;
			textBoxPrice.ForeColor = Colors.OrderBuyClickForeColor;
			textBoxComnoX.ForeColor = Colors.OrderBuyClickForeColor;
			groupBox1.ForeColor = Colors.OrderBuyClickForeColor;
			// 設定表格在買家模式下的背景與前景色
			for (int i = 1; i < grid1.RowsCount; i++) 
			{		
				// Rows start at 1 because row 0 is the header; even rows get the alternating
				// colour here, and only columns 1 to 4 are recoloured, leaving the checkbox column
				// unchanged.
				modelNormal = new SourceGrid2.VisualModels.Common(false);
				modelNormal.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
				if (i % 2 == 0)
					modelNormal.BackColor = Colors.ReplyNewAlternatingBackColor;
				else
					modelNormal.BackColor = Colors.ReplyNewBackColor;

				modelNormal.ForeColor = Colors.OrderBuyClickForeColor;

				this.grid1[i,1].VisualModel = modelNormal;
				this.grid1[i,2].VisualModel = modelNormal;
				this.grid1[i,3].VisualModel = modelNormal;
				this.grid1[i,4].VisualModel = modelNormal;
			}
			groupBox1.BackColor=Color.RosyBrown;
			labelComno.BackColor=Color.RosyBrown;
			labelComName.BackColor=Color.RosyBrown;
			labelPrice.BackColor=Color.RosyBrown;
			labelComnoX.BackColor=Color.RosyBrown;
			comboBox1.ForeColor = Colors.OrderBuyClickForeColor;
			
			// The thread only calls sendOrder, which immediately re-enters itself through Invoke,
			// so the checks, dialogs and web requests run on the UI thread while this thread
			// waits. OrderTimer starts polling OrderStatus every 500 ms at the same time.
			thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(sendOrder));
			thdTemp.Start();
			OrderTimer.Start();
		}
		// 將勾選帳號的委託組成 xml 字串、經憑證簽章後送出，並將回報寫入回報表
		private void sendOrder()
		{
			// From the worker thread this re-enters through Invoke and returns, so the body below
			// always runs on the UI thread where the controls can be read.
			if(this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(sendOrder));
				return;
			}
			// Checks run in order: product, price, then at least one account row; each failure
			// shows an error and nothing is sent.
			if(labelComName.Text =="")
			{
				MessageBox.Show("尚未選擇商品，請確認！","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			if(textBoxPrice.Text =="")
			{
				MessageBox.Show("沒有價位可供下單，請確認！","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			
			// RowsCount includes the header row, so a count of 1 means the group has no accounts.
			if (grid1.RowsCount <= 1) 
			{
				MessageBox.Show("沒有帳號可供下單，請確認！","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// With the confirmation box checked, the dialog names the direction by whichever label
			// holds imageList1; Cancel stops before anything is built.
			if(OrderCHK.Checked)
			{
				String Ordername="";
				if(labelBuy.ImageList ==imageList1)
					Ordername ="買進";
				else if(labelSell.ImageList == imageList1)
					Ordername="賣出";
				if (  MessageBox.Show("是否送出委託單 [" + Ordername + "] ？","確認訊息視窗", MessageBoxButtons.OKCancel , MessageBoxIcon.Question) == DialogResult.Cancel )							
					return;
			}
			String CA_CN="";
			String OrderXmlStr="";
			String OrderXmlStrTIM="";
			String OrderXmlStrForOther="";
			// Each batch numbers its orders in sn starting at 1 with its own counter.
			int ordercounter=1;
			int ordercounterTIM=1;
			int ordercounterOthers = 1;

			#region 群組下單
			// Everything below, including the completion event, runs only when AppSets.Company is
			// WG; for any other company the method ends after the confirmation without sending.
			if(AppSets.Company==AppSets.Companys.WG)  
			{
				// 將訂單內的公司型號、帳戶編號、帳戶名稱、數量 填滿
				for (int i = 1; i < grid1.RowsCount; i++) 
				{
					// Only rows whose checkbox value prints as "True" are included. exhID and CP
					// are single fields, so within one call every checked row lands in the same
					// one of the three strings.
					if(grid1[i,0].Value.ToString() =="True")
					{
						if(exhID !="TIM")
						{
							OrderXmlStr += "<fotord>" ; 
							OrderXmlStr += "<ordno></ordno>" ; 
							OrderXmlStr += "<command>0</command>" ; 
							OrderXmlStr += "<actno>" + grid1[i,1].Value.ToString() + "</actno>";
							OrderXmlStr += "<actname>" + grid1[i,2].Value.ToString() + "</actname>"; 
							string prc1="",prc2="",prc3="",prc4="",prc5="",prc6="",tmp7="";
							string[] prc1split;
							// Apostrophe-separated prices are split into whole and fractional
							// parts: replacing ' with $ and splitting on $ turns "125'20.0" into
							// "125" and "20.0".
							tmp7=textBoxPrice.Text.Replace("'","$");
							prc1split = tmp7.Split('$');
							// utprice4 and utprice5 are sent as 0 for every product in this
							// format.
							prc4="0";
							prc5="0";
							// For US and TY the fraction is doubled and sent over 64: "125'20.0"
							// gives utprice 125, utprice2 40.0 and minprc2 64; without an
							// apostrophe utprice2 is 0.
							if(comno.ToString() =="US" || comno.ToString() =="TY")
							{
								//125'20.0
								prc1 = prc1split[0];
								prc2 = prc1split.Length > 1 ? Convert.ToString(Convert.ToDecimal(prc1split[1]) * 2) : "0";
								prc3 = "64";
								prc6 = "64";
							}
							else if(comno.ToString() =="FV" || comno.ToString() =="TU")
							{
								//109'140.0
								prc1 = prc1split[0];
								// For FV and TU the fraction is multiplied by 4 over 128:
								// "109'14.5" gives utprice 109, utprice2 58.0 and minprc2 128.
								prc2 = prc1split.Length > 1 ? Convert.ToString(Convert.ToDecimal(prc1split[1]) * 4) : "0";
								prc3 = "128";
								prc6 = "128";
							}
							else if(comno.ToString() =="S" || comno.ToString() =="W" || comno.ToString() =="C" || comno.ToString() =="O")
							{
								//5.5
								string[] prc1split2;
								// For S, W, C and O the decimal part becomes quarters over 4:
								// "5.25" gives 5 and 1, "5.5" or "5.50" gives 2, "5.75" gives 3,
								// and "5" (no dot, padded with "0") or any other fraction gives 0.
								prc1split2=tmp7.IndexOf('.') < 0 ? new string[] { tmp7, "0" } : tmp7.Split('.');
								prc1 = prc1split2[0];
								if(prc1split2[1] =="25")
									prc2="1";
								else if(prc1split2[1] =="5" || prc1split2[1] =="50")
									prc2="2";
								else if(prc1split2[1] =="75")
									prc2="3";
								else
									prc2="0";
								prc3 = "4";
								prc6 = "4";
							}
							else
							{
								// Other products send the text before any apostrophe as the price,
								// with fraction 0 over 1.
								prc1 = prc1split[0];
								prc2 = "0";
								prc3 = "1";
								prc6 = "1";
							}
							OrderXmlStr += "<ordtype>LMT</ordtype>"; 							
							OrderXmlStr += "<comno>" + comno + "</comno>"; 
							OrderXmlStr += "<comym>" + comym + "</comym>"; 
							// Quantity is the account's default lots times the multiplier box: 2
							// lots with multiplier 3 sends 6. Int16.Parse throws on non-numeric
							// text or values outside the Int16 range; the product itself is
							// computed as int.
							OrderXmlStr += "<qty>" + Convert.ToString(Int16.Parse((grid1[i,4].Value.ToString())) * Int16.Parse(textBoxComnoX.Text)) + "</qty>"; 
							OrderXmlStr += "<utprice>" + prc1 + "</utprice>"; 
							OrderXmlStr += "<utprice2>" + prc2 + "</utprice2>";
							OrderXmlStr += "<minprc2>" + prc3 + "</minprc2>";
							OrderXmlStr += "<utprice4>" + prc4 + "</utprice4>";
							OrderXmlStr += "<utprice5>" + prc5 + "</utprice5>";
							OrderXmlStr += "<utprice6>" + prc6 + "</utprice6>";
							// Direction comes from which label holds imageList1, set by the
							// handler that started this send.
							if(labelBuy.ImageList ==imageList1)
								OrderXmlStr +="<ps>B</ps>";
							else
								OrderXmlStr +="<ps>S</ps>";

							OrderXmlStr += "<dtover>N</dtover>"; 
							OrderXmlStr += "<company>" + grid1[i,3].Value.ToString() + "</company>";
							OrderXmlStr += "<login>" + ClientLogin.CurrentClientLogin.LoginName + "</login>";
							OrderXmlStr += "<operator>" + ClientLogin.CurrentClientLogin.LoginName + "</operator>"; 
							OrderXmlStr += "<batch></batch>"; 
							OrderXmlStr += "<sn>" + ordercounter.ToString() + "</sn>"; 
							OrderXmlStr += "</fotord>"; 
							ordercounter ++;
						}
						else if(exhID =="TIM"  && CP =="N")  // 當CP =="N" 時代表未商價
						{
							//台指
							OrderXmlStrTIM += "<fotord>" ; 
							// Plain-format orders send the price text unchanged with ordtype 2,
							// empty strike and call/put, and neworder Y.
							OrderXmlStrTIM += "<ordno></ordno>" ; 
							OrderXmlStrTIM += "<actno>" + grid1[i,1].Value.ToString() + "</actno>";
							OrderXmlStrTIM += "<actname>" + grid1[i,2].Value.ToString() + "</actname>"; 
							OrderXmlStrTIM += "<ordtype>2</ordtype>" ; 
							OrderXmlStrTIM += "<utprice>" + textBoxPrice.Text + "</utprice>";
							OrderXmlStrTIM += "<comno>" + comno + "</comno>";
							OrderXmlStrTIM += "<comym>" + comym + "</comym>"; 
							OrderXmlStrTIM += "<stkprice></stkprice>"; 
							OrderXmlStrTIM += "<cp></cp>"; 
							OrderXmlStrTIM += "<qty>" + Convert.ToString(Int16.Parse((grid1[i,4].Value.ToString())) * Int16.Parse(textBoxComnoX.Text)) + "</qty>"; 
							if(labelBuy.ImageList ==imageList1)
								OrderXmlStrTIM +="<ps>B</ps>";
							else
								OrderXmlStrTIM +="<ps>S</ps>";
							OrderXmlStrTIM +="<neworder>Y</neworder>";
							OrderXmlStrTIM +="<offset></offset>";
							// The order date and the T1 timestamp come from the local clock while
							// the batch is built.
							OrderXmlStrTIM +="<orddt>"+DateTime.Now.ToString("yyyy/MM/dd")+"</orddt>" ;
							OrderXmlStrTIM += "<company>" + grid1[i,3].Value.ToString() + "</company>";
							OrderXmlStrTIM += "<login>" + ClientLogin.CurrentClientLogin.LoginName + "</login>";
							OrderXmlStrTIM +="<sn>"+ordercounterTIM.ToString()+"</sn>"; 
							OrderXmlStrTIM +="<batch></batch>"; 
							OrderXmlStrTIM +="<command>0</command>"; 
							OrderXmlStrTIM +="<actip>0</actip>"; 
							OrderXmlStrTIM += "<operator>" + ClientLogin.CurrentClientLogin.LoginName + "</operator>"; 
							OrderXmlStrTIM +="<T1>"+DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"</T1>"; 
							OrderXmlStrTIM +="</fotord>" ; 
							ordercounterTIM ++;
						}
						else   // 商價
						{
							// Option-format orders also carry strike, call/put, time-in-force and
							// the open/close flag.
							OrderXmlStrForOther += "<fotord>" ; 
							OrderXmlStrForOther += "<ordno></ordno>" ; 
							OrderXmlStrForOther += "<command>0</command>" ; 
							OrderXmlStrForOther += "<actno>" + grid1[i,1].Value.ToString() + "</actno>";
							OrderXmlStrForOther += "<actname>" + grid1[i,2].Value.ToString() + "</actname>"; 
							OrderXmlStrForOther += "<ordtype>2</ordtype>" ; 
							OrderXmlStrForOther += "<utprice>" + textBoxPrice.Text + "</utprice>";
							OrderXmlStrForOther += "<comno>" + comno + "</comno>";
							OrderXmlStrForOther += "<comym>" + comym + "</comym>"; 
							string sprice=""; 
							// The strike is the label text after the first 賣 or 買 when either
							// appears; otherwise Stkprice, set by group selection, is used.
							if (labelComName.Text.IndexOf("賣") != -1) { 
								sprice = labelComName.Text.Substring(labelComName.Text.IndexOf("賣") + 1); 
							} 
							else if (labelComName.Text.IndexOf("買") != -1) { 
								sprice = labelComName.Text.Substring(labelComName.Text.IndexOf("買") + 1); 
							} 
							else {
								sprice=Stkprice;
							}
							OrderXmlStrForOther += "<stkprice>" + sprice + "</stkprice>"; 
							OrderXmlStrForOther += "<cp>" + CP + "</cp>"; 
							string OrderMode="";
							// DAY maps to 0, IOC to 2 and FOK to 1; any other typed text leaves
							// opens empty.
							switch(comboBoxOrderMode.Text)
							{
								case "DAY":
									OrderMode="0";
									break;
								case "IOC":
									OrderMode="2";
									break;
								case "FOK":
									OrderMode="1";
									break;
							}
							OrderXmlStrForOther += "<opens>" + OrderMode + "</opens>"; 
							OrderXmlStrForOther += "<qty>" + Convert.ToString(Int16.Parse((grid1[i,4].Value.ToString())) * Int16.Parse(textBoxComnoX.Text)) + "</qty>"; 
							if(labelBuy.ImageList ==imageList1)
								OrderXmlStrForOther +="<ps>B</ps>";
							else
								OrderXmlStrForOther +="<ps>S</ps>";
							
							// 新倉 sends neworder Y and 平倉 sends N; any other text in comboBox2
							// leaves the element out.
							if(comboBox2.Text =="新倉")
							{
								OrderXmlStrForOther +="<neworder>Y</neworder>";
							}
							else
							{
								if(comboBox2.Text =="平倉")
								{
									OrderXmlStrForOther +="<neworder>N</neworder>";
								}
							}
							OrderXmlStrForOther +="<offset></offset>";
							OrderXmlStrForOther +="<orddt>"+DateTime.Now.ToString("yyyy/MM/dd")+"</orddt>" ;
							OrderXmlStrForOther += "<company>" + grid1[i,3].Value.ToString() + "</company>";
							OrderXmlStrForOther += "<login>" + ClientLogin.CurrentClientLogin.LoginName + "</login>";
							OrderXmlStrForOther += "<operator>" + ClientLogin.CurrentClientLogin.LoginName + "</operator>"; 
							OrderXmlStrForOther +="<actip>0</actip>"; 
							OrderXmlStrForOther +="<sn>"+ordercounterOthers.ToString()+"</sn>"; 
							OrderXmlStrForOther +="<batch></batch>" ; 
							OrderXmlStrForOther +="</fotord>" ; 
							ordercounterOthers ++;
						}
					}
				}
				// Batches are posted in this order: option, plain, then fractional-price, each
				// only if its string is non-empty.
				if(OrderXmlStrForOther!="")
				{
					// Wraps the orders with the selected group name and batch number 1 before
					// signing.
					OrderXmlStrForOther = "<content><groupname>" + comboBox1.Text + "</groupname><batchno>1</batchno>" + OrderXmlStrForOther + "</content>";
					// 下單前必須要先經過憑證確認，回傳 一段字串 => ReturnString
					CA_CN=PRF_CA_SUBJECT+PRF_CA_CN;
					String ReturnString="";
					try {
						ReturnString = Psc.FSCAPISign(PRF_CA_CN, CA_CN, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
					}
					catch(Exception)
					{
						MessageBox.Show("憑證讀取失敗，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					try
					{
					// The signature, a fixed CAErrorCode of 0 and empty CA fields follow the
					// content element inside root.
					OrderXmlStrForOther+="<sign>"+ReturnString.ToString()+"</sign>";
					OrderXmlStrForOther+="<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>"; 
					OrderXmlStrForOther ="<?xml version='1.0' encoding='big5'?><root>" + OrderXmlStrForOther + "</root>"; 

					String urlPath=System.Configuration.ConfigurationSettings.AppSettings["OrderSendURL"];
					// Option batches go to the OrderSendURL setting plus processOPTOrderAll,
					// carrying the trimmed session key as UK.
					String uri = urlPath + "/GLProject/processOPTOrderAll.aspx?UK=" + ClientLogin.CurrentClientLogin.xmlUK.Trim()+"&ap=N&app=MyOption";

					HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
					request.Method = "POST";  
					// ContentLength is the UTF-8 byte count of the body, which matches what a
					// StreamWriter writes by default; the request stream throws if the bytes
					// written differ from it.
					request.ContentLength = GetStartStringByByte(OrderXmlStrForOther);
					StreamWriter	swapi = new StreamWriter(request.GetRequestStream());
					swapi.Write(OrderXmlStrForOther.ToString());
					swapi.Close();
						WebResponse response = request.GetResponse();
						Stream stream = response.GetResponseStream();
						Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
						StreamReader streamReader = new StreamReader(stream, encode);
						Char[] read = new Char[256];
						// Reads the reply 256 characters at a time until Read returns 0, decoding
						// it as UTF-8.
						int count = streamReader.Read( read, 0, 256 );
						String str =null;
						String CallBackXmlfotord="";
						while (count > 0) 
						{
							str = new String(read, 0, count);
							CallBackXmlfotord +=str;
							count = streamReader.Read(read, 0, 256);
						}
						streamReader.Close();
						XmlDataDocument  xmlDocfotord = new XmlDataDocument();
						xmlDocfotord.XmlResolver = null;
						xmlDocfotord.LoadXml(CallBackXmlfotord);
						// A UK of "0" is treated as a logged-out session: the method returns here,
						// skipping later batches and groupSendOrderEvent. A reply without a UK
						// node throws into the catch below.
						String sUK = xmlDocfotord.SelectSingleNode("//UK").InnerText;
						if (sUK == "0") 
						{
							MessageBox.Show("多筆下單失敗-您已經被別台電腦登出，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							return;
						}
						try
						{
							String theRtn =  xmlDocfotord.SelectSingleNode("//rtn").InnerText;
							try
							{
								String Msg =  xmlDocfotord.SelectSingleNode("//CAError").InnerText;
								MessageBox.Show(Msg + "，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
							catch(Exception)
							{
								MessageBox.Show("下單失敗 " + CallBackXmlfotord.ToString() ,"系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
						}
						catch(Exception)
						{
							try
							{
								String Msg =  xmlDocfotord.SelectSingleNode("//CAError").InnerText;
								MessageBox.Show(Msg + "，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
							catch(Exception)
							{
								MessageBox.Show("下單失敗 " + CallBackXmlfotord.ToString() ,"系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
						}
						// Every fotord in the reply becomes one reply row; a missing child node
						// throws into the catch below, and rows already inserted stay in the
						// table.
						XmlNode  xmlDocNode = xmlDocfotord.DocumentElement;
						XmlNodeList orderList = xmlDocNode.SelectNodes("//fotord");
						if(orderList.Count >0)
						{   
							
							for(int j=0;j< orderList.Count;j++)
							{
								DataRow dtr = ReplyDataTable.NewRow();
								// An empty rectime falls back to the local time of day.
								dtr["ReportTime"] = orderList.Item((j)).SelectSingleNode("rectime").InnerText;
								if(dtr["ReportTime"].ToString()=="")
									dtr["ReportTime"] = DateTime.Now.ToString("HH:mm:ss");
								dtr["ordno"] = orderList.Item((j)).SelectSingleNode("ordno").InnerText;
								dtr["comno"] = orderList.Item((j)).SelectSingleNode("comno").InnerText;
								// comym drops its first two characters, so a six-digit year-month
								// keeps its last four digits.
								dtr["comym"] = orderList.Item((j)).SelectSingleNode("comym").InnerText.Substring(2);
								string OrdTRnameBS="";
								string OrdTRname="";
								// The label is 買 or 賣 from ps, prefixed by ordtype: 1 gives 市, 2
								// 限, 3 STP, 4 SWL; ordtype 2 with ps B gives 限買, and an unlisted
								// ordtype leaves the label empty.
								if (orderList.Item((j)).SelectSingleNode("ps").InnerText =="B") {
									OrdTRnameBS="買";
								}
								if (orderList.Item((j)).SelectSingleNode("ps").InnerText =="S") {
									OrdTRnameBS="賣";
								}
								if(orderList.Item((j)).SelectSingleNode("ordtype").InnerText =="1")
								{
									OrdTRname ="市"+OrdTRnameBS;
								}
								else if(orderList.Item((j)).SelectSingleNode("ordtype").InnerText =="2")
								{
									OrdTRname ="限"+OrdTRnameBS;
								}
								else if(orderList.Item((j)).SelectSingleNode("ordtype").InnerText =="3")
								{
									OrdTRname ="STP"+OrdTRnameBS;
								}
								else if(orderList.Item((j)).SelectSingleNode("ordtype").InnerText =="4")
								{
									OrdTRname ="SWL"+OrdTRnameBS;
								}
								dtr["ordtype"] = OrdTRname;
								// Rordtype keeps the raw code, which getRtnMessage uses to choose
								// its prefix.
								dtr["Rordtype"] = orderList.Item((j)).SelectSingleNode("ordtype").InnerText;
								dtr["utprice"] =  orderList.Item((j)).SelectSingleNode("utprice").InnerText;
								dtr["qty"] = orderList.Item((j)).SelectSingleNode("qty").InnerText;
								// rtn "1" marks the order as still in process (command 0, closeTRD
								// N); any other rtn is translated by getRtnMessage, marked command
								// 5 and closeTRD Y, and copied to OrderStatus for OrderTimer_Tick
								// to report.
								if(orderList.Item((j)).SelectSingleNode("rtn").InnerText =="1")
								{
									dtr["status"] = "委託處理中...";
									dtr["command"] = "0";
									dtr["closeTRD"] = "N";
								}
								else
								{
									dtr["status"] = getRtnMessage(dtr["Rordtype"].ToString(),orderList.Item((j)).SelectSingleNode("rtn").InnerText);
									dtr["command"] = "5";
									dtr["closeTRD"] = "Y";
									OrderStatus = dtr["status"].ToString();
								}
								dtr["ps"] = orderList.Item((j)).SelectSingleNode("ps").InnerText;
								dtr["Del"] = "";
								dtr["Sub"] = "";
								dtr["stkprice"] = orderList.Item((j)).SelectSingleNode("stkprice").InnerText;
								dtr["cp"] = orderList.Item((j)).SelectSingleNode("cp").InnerText;
								dtr["opens"] = orderList.Item((j)).SelectSingleNode("opens").InnerText;
								// orderTime is the local date as yyyyMMdd followed directly by
								// HH:mm:ss with no separator.
								dtr["cnt"] = "1";
								dtr["orderTime"] = DateTime.Now.ToString("yyyyMMdd")+DateTime.Now.ToString("HH:mm:ss");
								dtr["spreadtype"] = "N";
								dtr["actno"] = orderList.Item((j)).SelectSingleNode("actno").InnerText;
								dtr["company"] = orderList.Item((j)).SelectSingleNode("company").InnerText;
								// Inserting at index 0 puts the newest reply at the top of the
								// table.
								ReplyDataTable.Rows.InsertAt(dtr,0);
							}
						}
					}
					catch(Exception exp)
					{
						// Any exception from posting, parsing or row filling is shown in full and
						// ends only this batch; later batches in the method still run.
						MessageBox.Show(exp.ToString());
					}
				}
				// Here signing sits inside the try, so a signing exception goes to the catch below
				// and this batch is not posted.
				if(OrderXmlStrTIM!="")
				{
					OrderXmlStrTIM = "<content><groupname>" + comboBox1.Text + "</groupname><batchno>1</batchno>" + OrderXmlStrTIM + "</content>";
					// 下單前必須要先經過憑證確認，回傳 一段字串 => ReturnString
					CA_CN=PRF_CA_SUBJECT+PRF_CA_CN;
					try
					{
					String ReturnString = Psc.FSCAPISign(PRF_CA_CN, CA_CN, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
					OrderXmlStrTIM+="<sign>"+ReturnString.ToString()+"</sign>";
					OrderXmlStrTIM+="<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>"; 
					OrderXmlStrTIM ="<?xml version='1.0' encoding='big5'?><root>" + OrderXmlStrTIM + "</root>"; 

					String urlPath=System.Configuration.ConfigurationSettings.AppSettings["OrderSendURL"];
					// Plain-format batches go to ProcessTIMOrderAll with the session key, the
					// client IP and three local timestamps T01 to T03 taken at the same moment.
					String uri = urlPath + "/GLProject/ProcessTIMOrderAll.aspx?ap=N&UK=" + ClientLogin.CurrentClientLogin.xmlUK.Trim()+"&vip="+ClientLogin.CurrentClientLogin.UserIP+"&T01="+DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"&T02="+DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"&T03="+DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"&app=MyOptionGroup";
				
					HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
					request.Method = "POST";  
					request.ContentLength = GetStartStringByByte(OrderXmlStrTIM);
					StreamWriter	swapi = new StreamWriter(request.GetRequestStream());
					swapi.Write(OrderXmlStrTIM.ToString());
					swapi.Close();
						WebResponse response = request.GetResponse();
						Stream stream = response.GetResponseStream();
						Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
						StreamReader streamReader = new StreamReader(stream, encode);
						Char[] read = new Char[256];
						int count = streamReader.Read( read, 0, 256 );
						String str =null;
						String CallBackXmlfotord="";
						while (count > 0) 
						{
							str = new String(read, 0, count);
							CallBackXmlfotord +=str;
							count = streamReader.Read(read, 0, 256);
						}
						streamReader.Close();
						XmlDataDocument  xmlDocfotord = new XmlDataDocument();
						xmlDocfotord.XmlResolver = null;
						xmlDocfotord.LoadXml(CallBackXmlfotord);
						String sUK = xmlDocfotord.SelectSingleNode("//UK").InnerText;
						if (sUK == "0") 
						{
							MessageBox.Show("多筆下單失敗-您已經被別台電腦登出，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							return;
						}
						try
						{
							String theRtn =  xmlDocfotord.SelectSingleNode("//rtn").InnerText;
							try
							{
								
								String Msg =  xmlDocfotord.SelectSingleNode("//CAError").InnerText;
								MessageBox.Show(Msg + "，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
							catch(Exception)
							{
								MessageBox.Show("下單失敗 " + CallBackXmlfotord.ToString() ,"系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
						}
						catch(Exception)
						{
							try
							{
								
								String Msg =  xmlDocfotord.SelectSingleNode("//CAError").InnerText;
								MessageBox.Show(Msg + "，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
							catch(Exception)
							{
								MessageBox.Show("下單失敗 " + CallBackXmlfotord.ToString() ,"系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
						}
						XmlNode  xmlDocNode = xmlDocfotord.DocumentElement;
						XmlNodeList orderList = xmlDocNode.SelectNodes("//fotord");
						if(orderList.Count >0)
						{   
							
							for(int j=0;j< orderList.Count;j++)
							{
								DataRow dtr = ReplyDataTable.NewRow();
								dtr["ReportTime"] = orderList.Item((j)).SelectSingleNode("rectime").InnerText;
								if(dtr["ReportTime"].ToString()=="")
									dtr["ReportTime"] = DateTime.Now.ToString("HH:mm:ss");
								dtr["ordno"] = orderList.Item((j)).SelectSingleNode("ordno").InnerText;
								dtr["comno"] = orderList.Item((j)).SelectSingleNode("comno").InnerText;
								dtr["comym"] = orderList.Item((j)).SelectSingleNode("comym").InnerText.Substring(2);
								string OrdTRnameBS="";
								string OrdTRname="";
								if (orderList.Item((j)).SelectSingleNode("ps").InnerText =="B") {
									OrdTRnameBS="買";
								}
								if (orderList.Item((j)).SelectSingleNode("ps").InnerText =="S") {
									OrdTRnameBS="賣";
								}
								if(orderList.Item((j)).SelectSingleNode("ordtype").InnerText =="1")
								{
									OrdTRname ="市"+OrdTRnameBS;
								}
								else if(orderList.Item((j)).SelectSingleNode("ordtype").InnerText =="2")
								{
									OrdTRname ="限"+OrdTRnameBS;
								}
								else if(orderList.Item((j)).SelectSingleNode("ordtype").InnerText =="3")
								{
									OrdTRname ="STP"+OrdTRnameBS;
								}
								else if(orderList.Item((j)).SelectSingleNode("ordtype").InnerText =="4")
								{
									OrdTRname ="SWL"+OrdTRnameBS;
								}
								dtr["ordtype"] = OrdTRname;
								dtr["Rordtype"] = orderList.Item((j)).SelectSingleNode("ordtype").InnerText;
								dtr["utprice"] =  orderList.Item((j)).SelectSingleNode("utprice").InnerText;
								dtr["qty"] = orderList.Item((j)).SelectSingleNode("qty").InnerText;
								if(orderList.Item((j)).SelectSingleNode("rtn").InnerText =="1")
								{
									dtr["status"] = "委託處理中...";
									dtr["command"] = "0";
									dtr["closeTRD"] = "N";
								}
								else
								{
									dtr["status"] = getRtnMessage(dtr["Rordtype"].ToString(),orderList.Item((j)).SelectSingleNode("rtn").InnerText);
									dtr["command"] = "5";
									dtr["closeTRD"] = "Y";
									OrderStatus = dtr["status"].ToString();
								}
								dtr["ps"] = orderList.Item((j)).SelectSingleNode("ps").InnerText;
								dtr["Del"] = "";
								dtr["Sub"] = "";
								// Plain-format replies leave the strike, call/put and
								// time-in-force columns empty.
								dtr["stkprice"] = "";
								dtr["cp"] = "";
								dtr["opens"] = "";
								dtr["cnt"] = "1";
								dtr["orderTime"] = DateTime.Now.ToString("yyyyMMdd")+DateTime.Now.ToString("HH:mm:ss");
								dtr["spreadtype"] = "N";
								dtr["actno"] = orderList.Item((j)).SelectSingleNode("actno").InnerText;
								dtr["company"] = orderList.Item((j)).SelectSingleNode("company").InnerText;
								ReplyDataTable.Rows.InsertAt(dtr,0);
							}
						}
					}
					catch(Exception exp)
					{
						MessageBox.Show(exp.ToString());
					}
				}
				if(OrderXmlStr!="")
				{
					OrderXmlStr = "<content><groupname>" + comboBox1.Text + "</groupname><batchno>1</batchno>" + OrderXmlStr + "</content>";
					// 下單前必須要先經過憑證確認，回傳 一段字串 => ReturnString
					CA_CN=PRF_CA_SUBJECT+PRF_CA_CN;
					try
					{
					String ReturnString = Psc.FSCAPISign(PRF_CA_CN, CA_CN, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
					OrderXmlStr+="<sign>"+ReturnString.ToString()+"</sign>";
					OrderXmlStr+="<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>"; 
					OrderXmlStr ="<?xml version='1.0' encoding='big5'?><root>" + OrderXmlStr + "</root>"; 

					String urlPath="http://"+System.Configuration.ConfigurationSettings.AppSettings["GroupOrderServer"];
					String uri = urlPath + "/GroupOrder/GLGrpOrder_MQ2.aspx?ap=N&UK=" + ClientLogin.CurrentClientLogin.xmlUK.Trim()+"&vip="+ClientLogin.CurrentClientLogin.UserIP+"&T01="+DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"&T02="+DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"&T03="+DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"&app=MyOptionGroup";

					HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
					request.Method = "POST";  
					request.ContentLength = GetStartStringByByte(OrderXmlStr);
					StreamWriter	swapi = new StreamWriter(request.GetRequestStream());
					swapi.Write(OrderXmlStr.ToString());
					swapi.Close();
						WebResponse response = request.GetResponse();
						Stream stream = response.GetResponseStream();
						// This reply is decoded as big5, unlike the UTF-8 decoding of the other
						// two formats.
						Encoding encode = System.Text.Encoding.GetEncoding("big5");
						StreamReader streamReader = new StreamReader(stream, encode);
						Char[] read = new Char[256];
						int count = streamReader.Read( read, 0, 256 );
						String str =null;
						String CallBackXmlfotord="";
						while (count > 0) 
						{
							str = new String(read, 0, count);
							CallBackXmlfotord +=str;
							count = streamReader.Read(read, 0, 256);
						}
						streamReader.Close();
						XmlDataDocument  xmlDocfotord = new XmlDataDocument();
						xmlDocfotord.XmlResolver = null;
						xmlDocfotord.LoadXml(CallBackXmlfotord);
						String sUK = xmlDocfotord.SelectSingleNode("//UK").InnerText;
						if (sUK == "0") 
						{
							MessageBox.Show("多筆下單失敗-您已經被別台電腦登出，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							return;
						}
						try
						{
							// In this format only a reply with no rtn node shows an error, the
							// CAError text if present or else the raw reply; fotord rows are
							// processed either way.
							String theRtn =  xmlDocfotord.SelectSingleNode("//rtn").InnerText;
						}
						catch(Exception)
						{
							try
							{
								String Msg =  xmlDocfotord.SelectSingleNode("//CAError").InnerText;
								MessageBox.Show(Msg + "，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
							catch(Exception)
							{
								MessageBox.Show("下單失敗 " + CallBackXmlfotord.ToString() ,"系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
						}
						XmlNode  xmlDocNode = xmlDocfotord.DocumentElement;
						XmlNodeList orderList = xmlDocNode.SelectNodes("//fotord");
						if(orderList.Count >0)
						{   
							for(int j=0;j< orderList.Count;j++)
							{
								DataRow dtr = ReplyDataTable.NewRow();
								dtr["ReportTime"] = orderList.Item((j)).SelectSingleNode("rectime").InnerText;
								if(dtr["ReportTime"].ToString()=="")
									dtr["ReportTime"] = DateTime.Now.ToString("HH:mm:ss");
								dtr["ordno"] = orderList.Item((j)).SelectSingleNode("ordno").InnerText;
								dtr["comno"] = orderList.Item((j)).SelectSingleNode("comno").InnerText;
								dtr["comym"] = orderList.Item((j)).SelectSingleNode("comym").InnerText.Substring(2);
								string OrdTRnameBS="";
								string OrdTRname="";
								if (orderList.Item((j)).SelectSingleNode("ps").InnerText =="B") {
									OrdTRnameBS="買";
								}
								if (orderList.Item((j)).SelectSingleNode("ps").InnerText =="S") {
									OrdTRnameBS="賣";
								}
								// This format uses MKT for 市 and LMT for 限; any other ordtype is
								// shown as its code followed by 買 or 賣, so STP with ps S gives
								// STP賣.
								if(orderList.Item((j)).SelectSingleNode("ordtype").InnerText =="MKT")
								{
									OrdTRname ="市"+OrdTRnameBS;
								}
								else if(orderList.Item((j)).SelectSingleNode("ordtype").InnerText =="LMT")
								{
									OrdTRname ="限"+OrdTRnameBS;
								}
								else
								{
									OrdTRname =orderList.Item((j)).SelectSingleNode("ordtype").InnerText + OrdTRnameBS;
								}
								dtr["ordtype"] = OrdTRname;
								dtr["Rordtype"] = orderList.Item((j)).SelectSingleNode("ordtype").InnerText;
								dtr["utprice"] =  orderList.Item((j)).SelectSingleNode("utprice").InnerText;
								dtr["qty"] = orderList.Item((j)).SelectSingleNode("qty").InnerText;
								// An order counts as in process only with code S001 and rtn 1; the
								// single & evaluates both sides, so a missing code or rtn node
								// throws even when the other test is false.
								if(orderList.Item((j)).SelectSingleNode("code").InnerText =="S001" & orderList.Item((j)).SelectSingleNode("rtn").InnerText =="1")
								{
									dtr["status"] = "委託處理中...";
									dtr["command"] = "0";
									dtr["closeTRD"] = "N";
								}
								else
								{
									dtr["status"] = getRtnMessage(dtr["Rordtype"].ToString(),orderList.Item((j)).SelectSingleNode("rtn").InnerText);
									// For rtn 0 the server's own status text replaces the
									// translated message.
									if (orderList.Item((j)).SelectSingleNode("rtn").InnerText =="0") {
										dtr["status"] = orderList.Item((j)).SelectSingleNode("status").InnerText;
									}
									dtr["command"] = "5";
									dtr["closeTRD"] = "Y";
									OrderStatus = dtr["status"].ToString();
								}
								dtr["ps"] = orderList.Item((j)).SelectSingleNode("ps").InnerText;
								dtr["Del"] = "";
								dtr["Sub"] = "";
								dtr["stkprice"] = "";
								dtr["cp"] = "";
								dtr["opens"] = "";
								dtr["cnt"] = "1";
								// triggerprice is read only in this format, so every fotord here
								// must carry it.
								dtr["TPrice"] = orderList.Item((j)).SelectSingleNode("triggerprice").InnerText;
								dtr["orderTime"] = DateTime.Now.ToString("yyyyMMdd")+DateTime.Now.ToString("HH:mm:ss");
								dtr["spreadtype"] = "N";
								dtr["actno"] = orderList.Item((j)).SelectSingleNode("actno").InnerText;
								dtr["company"] = orderList.Item((j)).SelectSingleNode("company").InnerText;
								ReplyDataTable.Rows.InsertAt(dtr,0);
							}
						}
					}
					catch(Exception exp)
					{
						MessageBox.Show(exp.ToString());
					}
				}
				// Raised once per send after all batches, as long as none of them returned on a
				// logged-out session.
				if(groupSendOrderEvent!=null)
					groupSendOrderEvent();
			}
			#endregion
		}

		/// <summary>
		/// Sell mode, mirroring labelBuy_Click: labelSell takes imageList1 so sendOrder sends ps S,
		/// the panel turns green, and the send thread and timer start.
		/// </summary>
		private void labelSell_Click(object sender, System.EventArgs e)
		{
			// 換成賣出的圖案
			labelSell.ImageList = imageList1;
			labelSell.ImageIndex=4;
			labelSell.Size=new Size(65,65);
			labelSell.Location=new Point(81,19);
			labelBuy.ImageList = imageList2;
			labelBuy.ImageIndex=0;
			labelBuy.Size=new Size(48,48);
			labelBuy.Location=new Point(22,27);
			//賣的時候用的字型與圖片顏色
			labelComName.ForeColor = Colors.OrderSellClickForeColor;
			textBoxPrice.ForeColor = Colors.OrderSellClickForeColor;
			textBoxComnoX.ForeColor = Colors.OrderSellClickForeColor;
			groupBox1.ForeColor = Colors.OrderSellClickForeColor;

			// Same row recolouring as the buy path, with the sell foreground colour.
			for (int i = 1; i < grid1.RowsCount; i++) 
			{		
				modelNormal = new SourceGrid2.VisualModels.Common(false);
				modelNormal.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
				if (i % 2 == 0)
					modelNormal.BackColor = Colors.ReplyNewAlternatingBackColor;
				else
					modelNormal.BackColor = Colors.ReplyNewBackColor;				
				modelNormal.ForeColor =  Colors.OrderSellClickForeColor;

				this.grid1[i,1].VisualModel = modelNormal;
				this.grid1[i,2].VisualModel = modelNormal;
				this.grid1[i,3].VisualModel = modelNormal;
				this.grid1[i,4].VisualModel = modelNormal;
			}
			//groupbox 的顏色
			groupBox1.BackColor=Color.LightGreen;
			labelComno.BackColor=Color.LightGreen;
			labelComName.BackColor=Color.LightGreen;
			labelPrice.BackColor=Color.LightGreen;
			labelComnoX.BackColor=Color.LightGreen;
			comboBox1.ForeColor = Colors.OrderSellClickForeColor;

			thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(sendOrder));
			thdTemp.Start();
			OrderTimer.Start();
		}
		
		/// <summary>
		/// Accepts any string drag as a copy; other data leaves the effect at none, so the drop
		/// handler is not reached.
		/// </summary>
		private void labelBuy_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(string))) {
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void labelSell_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(string))) {
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Expects comma-separated text: price, display name, product code, year digit, month,
		/// exchange id and call/put; fewer than seven fields throws IndexOutOfRangeException.
		/// </summary>
		private void labelBuy_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			String transSTR;
			transSTR = e.Data.GetData(typeof(string)).ToString();
			String[] kllk;
			kllk = transSTR.Split(',');
			// label 顯示 最後商品名稱
			labelComName.Text = kllk[1];
			// 價位 得到這個加入分組的地方的價格
			textBoxPrice.Text = kllk[0];
			// 商品
			comno =kllk[2].Trim();
			exhID=kllk[5].Trim();
			CP = kllk[6].Trim();
			// comym is the first three digits of the current year, then kllk[3], then a two-digit
			// month; a one-character month such as "3" is padded to "03".
			if(kllk[4].Length ==2)
				comym = System.DateTime.Now.Year.ToString().Substring(0,3) + kllk[3] + kllk[4];
			else
				comym = System.DateTime.Now.Year.ToString().Substring(0,3) + kllk[3] + "0" + kllk[4];
			// The multiplier is refreshed for the dropped product in the current group before the
			// send starts.
			CheckPriceX(comboBox1.Text ,comno);
			labelBuy_Click(sender,EventArgs.Empty);

		}
		// 群組檢視
		private void CheckPriceX(string gn,string comnoTemp)
		{
			// Sets the multiplier box from the first groupinfo whose groupname equals gn, reading
			// the child element named by the product code; when the group or element is missing,
			// or the code is not a valid element name, the box falls back to "1".
			XmlNode  rootNode = initxmldoc.DocumentElement;
			XmlNodeList orderList = rootNode.SelectNodes("//groupinfo[groupname='"+gn+"']");
			try
			{
				textBoxComnoX.Text = orderList.Item(0).SelectSingleNode(comnoTemp).InnerText;
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				textBoxComnoX.Text ="1";
			}
		}
		/// <summary>
		/// Same field parsing as labelBuy_DragDrop, ending with the sell path instead of the buy
		/// path.
		/// </summary>
		private void labelSell_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			String transSTR;
			transSTR = e.Data.GetData(typeof(string)).ToString();
			String[] kllk;
			kllk = transSTR.Split(',');
			
			labelComName.Text = kllk[1];
			textBoxPrice.Text = kllk[0];
			comno =kllk[2].Trim();
			exhID=kllk[5].Trim();
			CP = kllk[6].Trim();
			if(kllk[4].Length ==2)
				comym = System.DateTime.Now.Year.ToString().Substring(0,3) + kllk[3] + kllk[4];
			else
				comym = System.DateTime.Now.Year.ToString().Substring(0,3) + kllk[3] + "0" + kllk[4];
			CheckPriceX(comboBox1.Text ,comno);
			labelSell_Click(sender,EventArgs.Empty);
		}

		/// <summary>
		/// Loads the chosen group's product settings from the first matching groupinfo; a missing
		/// group or child node throws NullReferenceException.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			XmlNode  rootNode = initxmldoc.DocumentElement;
			XmlNodeList orderList = rootNode.SelectNodes("//groupinfo[groupname='"+comboBox1.Text+"']");
			comno = orderList.Item(0).SelectSingleNode("comno").InnerText;
			comym = orderList.Item(0).SelectSingleNode("comym").InnerText;
			CP = orderList.Item(0).SelectSingleNode("cp").InnerText;
			Stkprice = orderList.Item(0).SelectSingleNode("stkprice").InnerText;
			// A strike of "0" marks a non-option: CP becomes "N" and the label shows code plus
			// month; otherwise strike and call/put are appended to the label.
			if(Stkprice=="0") 
			{
				CP="N";
				labelComName.Text = comno + comym;
			}
			else 
			{
				labelComName.Text = comno + comym + Stkprice + CP;
			}
			textBoxPrice.Text = orderList.Item(0).SelectSingleNode("utprice").InnerText;
			// exhID is cleared and then set to "TIM" for the listed product codes or for any
			// option, which routes sendOrder to the plain or option format.
			exhID="";
			if(comno=="FITX" || comno=="FITE" || comno=="FIMTM" || comno=="FIT5" || comno=="FIGB" || comno=="FICP" || comno=="FIMS" || comno=="FIXI" || comno=="FIGT" || comno=="FITG")
			{
				exhID="TIM";
			}
			if(CP!="N")
			{
				exhID="TIM";
			}
			// A multiplier is looked up only when the group has a product code.
			if(comno!="")
				CheckPriceX(comboBox1.Text ,comno);
			ShowData(comboBox1.Text);
		}

		private void ShowData(string gn)
		{
			
			// Rebuilds the data rows from ac elements with this groupname, each holding a checked
			// box, account, name, company and default lots; row 0 keeps the header from
			// GroupOrder_Load, and the grid is resized only when at least one account matches.
			XmlNode  rootNode = initxmldoc.DocumentElement;
			XmlNodeList orderList = rootNode.SelectNodes("//ac[groupname='"+gn+"']");
			if(orderList.Count >0)
			{   
				// One extra row is kept for the header: 3 accounts give 4 rows of 5 columns.
				grid1.Redim(orderList.Count + 1,5);
				for(int i=1;i< orderList.Count + 1;i++)
				{
					l_TitleModel = new SourceGrid2.VisualModels.Common(false);
					l_TitleModel.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
					if (i % 2 == 0)
						l_TitleModel.BackColor = Colors.ReplyNewBackColor;
					else
						l_TitleModel.BackColor = Colors.ReplyNewAlternatingBackColor;

					SourceGrid2.BehaviorModels.CheckBox cbbm  = new SourceGrid2.BehaviorModels.CheckBox(true) ;
					// Row i reads element i-1 because data rows start at 1.
					grid1[i,1] = new SourceGrid2.Cells.Real.ColumnHeader(orderList.Item((i)- 1).SelectSingleNode("actno").InnerText,l_TitleModel,null);
					// Every account starts checked; sendOrder reads this cell's value as "True".
					grid1[i,0] = new SourceGrid2.Cells.Real.CheckBox("" ,true ,cbbm );
					grid1[i,2] = new SourceGrid2.Cells.Real.ColumnHeader(orderList.Item((i)- 1).SelectSingleNode("actname").InnerText,l_TitleModel,null);
					grid1[i,3] = new SourceGrid2.Cells.Real.ColumnHeader(orderList.Item((i)- 1).SelectSingleNode("company").InnerText,l_TitleModel,null);
					grid1[i,4] = new SourceGrid2.Cells.Real.ColumnHeader(orderList.Item((i)- 1).SelectSingleNode("qty").InnerText,l_TitleModel,null);
					grid1.Rows[i].Height = 25;
				}
			}
		}
		// 群組下單の初始化
		private void GroupOrder_Load(object sender, System.EventArgs e)
		{
			// Fetches group info from the OrderSendURL setting with the session key; a logged-out
			// session ("0") only shows a message and loading continues.
			initxmldoc.Load(System.Configuration.ConfigurationSettings.AppSettings["OrderSendURL"]+"/GroupInfo/groupInfo.aspx?UK=" + ClientLogin.CurrentClientLogin.xmlUK.Trim());
			String sUK = initxmldoc.SelectSingleNode("//UK").InnerText;
			if (sUK == "0")
			{
				MessageBox.Show("您已經被別台電腦登出，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			XmlNode  rootNode = initxmldoc.DocumentElement;
			XmlNodeList orderList = rootNode.SelectNodes("//groupinfo");

			#region 設定 群組表格 顏色
			//設定 群組表格 顏色
			Header = new SourceGrid2.VisualModels.Header(false);
			Header.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleCenter;
			Header.Border = SourceGrid2.RectangleBorder.NoBorder;
			Header.BackColor = Colors.ReplyNewCaptionBackColor;
			Header.ForeColor = Colors.ReplyNewCaptionForeColor;

			//修改了 Column Width，設定以符合會員端視窗大小為主
			modelColHeader = new SourceGrid2.VisualModels.Header(false);
			modelColHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
			modelColHeader.BackColor = Colors.ReplyNewCaptionBackColor;
			modelColHeader.ForeColor = Colors.ReplyNewCaptionForeColor;
			
			l_TitleModel = new SourceGrid2.VisualModels.Common(false);
			l_TitleModel.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleCenter;
			modelColHeader.HeaderLightColor = Color.White;
			modelColHeader.HeaderShadowColor = Colors.ReplyNewCaptionBackColor;
			SourceGrid2.BehaviorModels.ColumnHeader ch = new SourceGrid2.BehaviorModels.ColumnHeader(true,null,null,SourceGrid2.BehaviorModels.Resize.ResizeWidth,SourceGrid2.BehaviorModels.Button.Default);

			grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			// Resets the grid to the header row alone before any group is shown.
			grid1.Redim(1,5);
			grid1[0,0] = new SourceGrid2.Cells.Real.ColumnHeader("勾選",modelColHeader,ch);
			grid1[0,1] = new SourceGrid2.Cells.Real.ColumnHeader("帳號",modelColHeader,ch);
			grid1[0,2] = new SourceGrid2.Cells.Real.ColumnHeader("名稱",modelColHeader,ch);
			grid1[0,3] = new SourceGrid2.Cells.Real.ColumnHeader("公司碼",modelColHeader,ch);
			grid1[0,4] = new SourceGrid2.Cells.Real.ColumnHeader("預設口數",modelColHeader,ch);
			grid1.Columns[1].Width = 50;
			grid1.Columns[2].Width = 90;
			grid1.Columns[3].Width = 50;
			grid1.Columns[4].Width = 65;
			#endregion 設定 群組表格 顏色

			comboBox1.Items.Clear();
			
			if(orderList.Count >0)
			{
				for(int j=0;j< orderList.Count ;j++)
				{
					comboBox1.Items.Add(orderList.Item(j).SelectSingleNode("groupname").InnerText);
				}
				// Setting SelectedIndex raises comboBox1_SelectedIndexChanged, which loads the
				// product and calls ShowData; the next line runs ShowData again for the same
				// group.
				comboBox1.SelectedIndex = 0;
				ShowData(comboBox1.Text);
			}

			// Probes up to three certificate subject/CN pairs with a "CHECK" signing and keeps the
			// first one for which GetErrorCode returns 0; if every probe fails, the third pair
			// stays set. sendOrder later signs with the kept pair.
			PRF_CA_SUBJECT="C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=OBBERA-CA\nOU=OBBERA\n";
			PRF_CA_CN="CN = TW" + ClientLogin.CurrentClientLogin.IDNO + " Obbera";
			String CA_CN=PRF_CA_SUBJECT+PRF_CA_CN;
			Psc.FSCAPISign("CHECK", CA_CN, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
			if(Psc.GetErrorCode()!=0)
			{
				PRF_CA_SUBJECT="C=TW\nO=TaiOne International Ltd.\nOU=eLeader Global Class3 CA\nOU=OBBERA\n";
				PRF_CA_CN="CN = TW" + ClientLogin.CurrentClientLogin.IDNO + " Obbera";
				CA_CN=PRF_CA_SUBJECT+PRF_CA_CN;
				Psc.FSCAPISign("CHECK", CA_CN, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
			}
			if(Psc.GetErrorCode()!=0)
			{
				PRF_CA_SUBJECT="C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n";
				PRF_CA_CN="CN = " + ClientLogin.CurrentClientLogin.IDNO;
				CA_CN=PRF_CA_SUBJECT+PRF_CA_CN;
				Psc.FSCAPISign("CHECK", CA_CN, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
			
			}
		}

		private string getRtnMessage(string orderName,string errCode)
		{
			// Builds status text from a prefix picked by order type (委託 for codes 1 to 4, LMT,
			// MKT, STP, SWL and STL; 刪單 for CXL; 改量 for UPD; empty otherwise) plus a message
			// picked by code; ordtype 2 with 9921 gives 委託失敗,價位錯誤, and an unlisted code E999 gives
			// 委託失敗E999.
			string r = "";
			if (orderName == "1" || orderName == "2" || orderName == "3" || orderName == "4" || orderName == "LMT" || orderName == "MKT" || orderName == "STP" || orderName == "SWL" || orderName == "STL")
				r = "委託";
			else
				if (orderName == "CXL")
					r = "刪單";
				else
					if (orderName == "UPD")
						r = "改量";
			string s = errCode;
			// Codes match case-sensitively; only lowercase s001 is listed, while 99XX and 99xx
			// share one message.
			switch (s) 
			{
				case "0000": 
					r = r + "委託成功";
					break;
				case "s001": 
					r = r + "處理中";
					break;
				case "9999": 
					r = r + "處理中";
					break;
				case "9901": 
					r = r + "失敗,(交易時間已結束)";
					break;
				case "9902": 
					r = r + "失敗,(尚未開始接受委託)";
					break;
				case "9903":
					r = r + "撮合中, 稍待再查詢";
					break;
				case "9904":
					r = r + "處理中,請稍後再委託";
					break;
				case "9905":
					r = r + "失敗,無此委託書編號";
					break;
				case "9906":
					r = r + "失敗,委託已完全成交";
					break;
				case "9907":
					r = r + "失敗,原委託已取消";
					break;
				case "9911":
					r = r + "失敗,FUNCTION-CODE錯誤";
					break;
				case "9912":
					r = r + "失敗,期貨商代號錯誤";
					break;
				case "9913":
					r = r + "失敗,分公司代號錯誤";
					break;
				case "9914":
					r = r + "失敗,投資人帳號錯誤";
					break;
				case "9915":
					r = r + "失敗,投資人身分碼錯誤";
					break;
				case "9917":
					r = r + "失敗,委託書編號重覆";
					break;
				case "9918":
					r = r + "失敗,委託書編號錯誤";
					break;
				case "9920":
					r = r + "失敗,商品代號錯誤";
					break;
				case "9921":
					r = r + "失敗,價位錯誤";
					break;
				case "9922":
					r = r + "失敗,委託數量錯誤";
					break;
				case "9924":
					r = r + "失敗,買賣錯誤";
					break;
				case "9925":
					r = r + "失敗,委託種類錯誤";
					break;
				case "9926":
					r = r + "失敗,委託種類與價位不符";
					break;
				case "9930":
					r = r + "失敗,商品已過期";
					break;
				case "9941":
					r = r + "失敗,交割年月錯誤";
					break;
				case "9942":
					r = r + "失敗,履約價格錯誤";
					break;
				case "9943":
					r = r + "失敗,結算會員代號錯誤";
					break;
				case "9960":
					r = r + "失敗,保證金不足";
					break;
				case "E260":
					r = r + "失敗,保證金不足";
					break;
				case "E163":
					r = r + "失敗,交易時間已結束";
					break;       
				case "9961":
					r = r + "失敗,部位超過上限";
					break;
				case "9962":
					r = r + "失敗,無此客戶";
					break;
				case "9963":
					r = r + "失敗,暫停交易";
					break;
				case "9964":
					r = r + "失敗,減量口數大於未成交口數";
					break;
				case "9965":
					r = r + "失敗,交易日期錯誤";
					break;
				case "9967":
					r = r + "失敗,平倉口數錯誤";
					break;
				case "9970":
					r = r + "失敗,MiddleWare未連線9970";
					break;
				case "9971":
					r = r + "失敗,委託逾時!";
					break;
				case "9972":
					r = r + "失敗,MiddleWare未連線9972";
					break;
				case "9973":
					r = r + "失敗,無此商品合約";
					break;
				case "9974":
					r = r + "失敗,上游交易所連線中斷";
					break;
				case "9975":
					r = r + "委託失效,強制撤單";
	    			break;
				case "9978":
					r = r + "失敗,組合類型錯誤";
	    			break;
				case "99XX":
					r = r + "失敗,MidGateway PVC斷線";
					break;
				case "99xx":
					r = r + "失敗,MidGateway PVC斷線";
					break;
				case "9989":
					r = r + "失敗,錯誤超過次數";
					break;
				case "W080":
					r = r + "失敗,PVC斷線";
					break;
				default:
					r = r + "失敗" + errCode;
					break;
	    	}
			return r;
		}

		/// <summary>
		/// Returns the UTF-8 byte length rather than the character count: "&lt;a&gt;買&lt;/a&gt;" is
		/// 7 ASCII bytes plus 3 for 買, giving 10.
		/// </summary>
		public int GetStartStringByByte(string txt) 
		{
			return System.Text.Encoding.UTF8.GetByteCount(txt);
		}

		/// <summary>
		/// Shows the first non-empty failure written by sendOrder through EventMessageBox, clears
		/// it and stops the timer; while OrderStatus stays empty the timer keeps ticking.
		/// </summary>
		private void OrderTimer_Tick(object sender, System.EventArgs e)
		{
			if(OrderStatus!="")
			{
				EventMessageBox emb = new EventMessageBox();
				emb.Notify("群組下單失敗",OrderStatus.ToString(),0);
				OrderStatus="";
				OrderTimer.Stop();
			}
		}

		/// <summary>
		/// Buy button: unlike labelBuy_Click it leaves label sizes and image indexes alone and only
		/// swaps the image lists, which is all sendOrder reads for direction; it also tints both
		/// order buttons and the two combo boxes.
		/// </summary>
		private void fsButton3_Click(object sender, System.EventArgs e)
		{
			// 買家
			// 換成買進的圖案
			labelBuy.ImageList = imageList1;
			
			labelSell.ImageList=imageList2;

			// 買時使用 字型的顏色與群組買家的顏色
			labelComName.ForeColor = Colors.OrderBuyClickForeColor;
			textBoxPrice.ForeColor = Colors.OrderBuyClickForeColor;
			textBoxComnoX.ForeColor = Colors.OrderBuyClickForeColor;
			groupBox1.ForeColor = Colors.OrderBuyClickForeColor;
			comboBoxOrderMode.ForeColor = Colors.OrderBuyClickForeColor;
			comboBox2.ForeColor = Colors.OrderBuyClickForeColor;
			// 設定表格在買家模式下的背景與前景色
			
			for (int i = 1; i < grid1.RowsCount; i++) 
			{		
				modelNormal = new SourceGrid2.VisualModels.Common(false);
				modelNormal.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
				// Even rows take ReplyNewBackColor here, matching the alternation ShowData uses.
				if (i % 2 == 0)
					modelNormal.BackColor = Colors.ReplyNewBackColor;
				else
					modelNormal.BackColor = Colors.ReplyNewAlternatingBackColor;

				modelNormal.ForeColor = Colors.OrderBuyClickForeColor;

				this.grid1[i,1].VisualModel = modelNormal;
				this.grid1[i,2].VisualModel = modelNormal;
				this.grid1[i,3].VisualModel = modelNormal;
				this.grid1[i,4].VisualModel = modelNormal;
			}
			groupBox1.BackColor=Color.RosyBrown;
			labelComno.BackColor=Color.RosyBrown;
			labelComName.BackColor=Color.RosyBrown;
			labelPrice.BackColor=Color.RosyBrown;
			labelComnoX.BackColor=Color.RosyBrown;
			comboBox1.ForeColor = Colors.OrderBuyClickForeColor;

			// Both order buttons take the buy colour before the send starts.
			fsButton3.BackColor=Color.RosyBrown;
			fsButton1.BackColor=Color.RosyBrown;
			thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(sendOrder));
			thdTemp.Start();
			OrderTimer.Start();
		}

		/// <summary>
		/// Sell button, mirroring fsButton3_Click: labelSell takes imageList1 so sendOrder sends ps
		/// S, and the panel and both buttons turn green before the send thread and timer start.
		/// </summary>
		private void fsButton1_Click(object sender, System.EventArgs e)
		{
			// 換成賣出的圖案
			labelSell.ImageList = imageList1;
			labelBuy.ImageList = imageList2;
			//賣的時候用的字型與圖片顏色
			labelComName.ForeColor = Colors.OrderSellClickForeColor;
			textBoxPrice.ForeColor = Colors.OrderSellClickForeColor;
			textBoxComnoX.ForeColor = Colors.OrderSellClickForeColor;
			groupBox1.ForeColor = Colors.OrderSellClickForeColor;
			comboBoxOrderMode.ForeColor = Colors.OrderSellClickForeColor;
			comboBox2.ForeColor = Colors.OrderSellClickForeColor;


			for (int i = 1; i < grid1.RowsCount; i++) 
			{		
				modelNormal = new SourceGrid2.VisualModels.Common(false);
				modelNormal.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
				if (i % 2 == 0)
					modelNormal.BackColor = Colors.ReplyNewBackColor;
				else
					modelNormal.BackColor = Colors.ReplyNewAlternatingBackColor;				
				modelNormal.ForeColor =  Colors.OrderSellClickForeColor;

				this.grid1[i,1].VisualModel = modelNormal;
				this.grid1[i,2].VisualModel = modelNormal;
				this.grid1[i,3].VisualModel = modelNormal;
				this.grid1[i,4].VisualModel = modelNormal;
			}
			//groupbox 的顏色
			groupBox1.BackColor=Color.LightGreen;
			labelComno.BackColor=Color.LightGreen;
			labelComName.BackColor=Color.LightGreen;
			labelPrice.BackColor=Color.LightGreen;
			labelComnoX.BackColor=Color.LightGreen;
			comboBox1.ForeColor = Colors.OrderSellClickForeColor;
			fsButton3.BackColor=Color.LightGreen;
			fsButton1.BackColor=Color.LightGreen;
			thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(sendOrder));
			thdTemp.Start();
			OrderTimer.Start();
		}

		/// <summary>
		/// Product fields come from isCanDragDrop when set, otherwise from the dragged text split
		/// on commas: [0] holds the exchange id after '!', [1] the plain-format product code, [2]
		/// the year digit, [3] the month, [4] call/put, [6] the display name before '@', and [7]
		/// the price.
		/// </summary>
		private void fsButton3_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			String[] kllk;
			if (isCanDragDrop !="")
			{
				string[]  srDrap1 = isCanDragDrop.Split(',');
				isCanDragDrop="";
				kllk=srDrap1;
			}
			else
			{
				String transSTR;
				transSTR = e.Data.GetData(typeof(string)).ToString();
				kllk = transSTR.Split(',');
			}
			// The quote key is always parsed from the dragged text, even when isCanDragDrop
			// supplied the fields: the part after the first apostrophe is split on commas into six
			// values for AddFutureKey, the sixth converted through decimal to float.
			String temps = e.Data.GetData(typeof(string)).ToString();
			String[] Tid;
			Tid = temps.Split('\'');
			String kTid = Tid[1];
			String[] LIST;
			LIST = kTid.Split((','));
			QuotationBoard qb;
			qb=new QuotationBoard("","");
			qb.AddFutureKey(LIST[0],LIST[1],LIST[4],LIST[2],LIST[3],((float)Convert.ToDecimal(LIST[5])).ToString());
			String[] OrderPanel;
			// The display name is the text before '@'; the price below drops single quotes and
			// turns double quotes into apostrophes, giving the 125'20 form that sendOrder splits
			// on the apostrophe.
			OrderPanel=kllk[6].Split('@');
			// label 顯示 最後商品名稱
			labelComName.Text = OrderPanel[0];
			// 價位 得到這個加入分組的地方的價格
			textBoxPrice.Text = kllk[7].Replace("'","").Replace("\"","'");
			// 商品
			comno = fenrenoSwitch.getCommodityID(qb); // 英接代碼
			String[] kflag;
			String kllk0=kllk[0];
			kflag = kllk0.Split('!');
			exhID=kflag[1].Replace("'","");
			// For TIM products the code from kllk[1] replaces the one mapped by fenrenoSwitch.
			if(exhID=="TIM")
			{
				comno=kllk[1].Trim();
			}
			PriceSwitch(comno);
			CP = kllk[4].Trim();
			if(kllk[3].Length ==2)
				comym = System.DateTime.Now.Year.ToString().Substring(0,3) + kllk[2] + kllk[3];
			else
				comym = System.DateTime.Now.Year.ToString().Substring(0,3) + kllk[2] + "0" + kllk[3];
			CheckPriceX(comboBox1.Text ,comno);
			// Runs the buy button path, which recolours the panel and starts the send.
			fsButton3_Click(sender,EventArgs.Empty);
		}

		private void fsButton3_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(string))) {
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Fills the order fields from a quote board; Name "B" or "S" in any case then starts a buy
		/// or sell send, and any other name only fills the fields.
		/// </summary>
		public void SetInformation(QuotationBoard qb,string Name,int Qty)			{
			//商品名稱
			QuotationBoard qbTeim=qb;
			labelComName.Text = qb.Name;
			textBoxPrice.Text=qb.OrderPrice.ToString();
			comno=fenrenoSwitch.getCommodityID(qbTeim);
			PriceSwitch(comno);
			// exhID is the ASCII text of the key's exchange bytes, trimmed; CP is the option flag
			// byte taken as a character, and comym comes straight from SettingDate.
			exhID = System.Text.Encoding.ASCII.GetString(qb.fKey.ExchangeID).Trim();
			CP = Convert.ToString(Convert.ToChar(qb.fKey.bOption));
			comym=qb.SettingDate;
			CheckPriceX(comboBox1.Text ,comno);
			switch(Name.ToUpper())
			{
				case "B":
					fsButton3_Click(null,EventArgs.Empty);
					break;
				case "S":
					fsButton1_Click(null,EventArgs.Empty);
					break;
				default: break;
			}
		}

		/// <summary>
		/// Same parsing as fsButton3_DragDrop, ending with the sell button path.
		/// </summary>
		private void fsButton1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			String[] kllk;
			if (isCanDragDrop !="")
			{
				string[]  srDrap1 = isCanDragDrop.Split(',');
				isCanDragDrop="";
				kllk=srDrap1;
			}
			else
			{
				String transSTR;
				transSTR = e.Data.GetData(typeof(string)).ToString();
				kllk = transSTR.Split(',');
			}
			String temps = e.Data.GetData(typeof(string)).ToString();
			String[] Tid;
			Tid = temps.Split('\'');
			String kTid = Tid[1];
			String[] LIST;
			LIST = kTid.Split((','));
			QuotationBoard qb;
			qb=new QuotationBoard("","");
			qb.AddFutureKey(LIST[0],LIST[1],LIST[4],LIST[2],LIST[3],((float)Convert.ToDecimal(LIST[5])).ToString());
			String[] OrderPanel;
			OrderPanel=kllk[6].Split('@');
			// label 顯示 最後商品名稱
			labelComName.Text = OrderPanel[0];
			// 價位 得到這個加入分組的地方的價格
			textBoxPrice.Text = kllk[7].Replace("'","").Replace("\"","'");
			// 商品
			comno = fenrenoSwitch.getCommodityID(qb); // 英接代碼
			String[] kflag;
			String kllk0=kllk[0];
			kflag = kllk0.Split('!');
			exhID=kflag[1].Replace("'","");
			
			if(exhID=="TIM")
			{
				comno=kllk[1].Trim();
			}
			PriceSwitch(comno);
			CP = kllk[4].Trim();
			if(kllk[3].Length ==2)
				comym = System.DateTime.Now.Year.ToString().Substring(0,3) + kllk[2] + kllk[3];
			else
				comym = System.DateTime.Now.Year.ToString().Substring(0,3) + kllk[2] + "0" + kllk[3];
			CheckPriceX(comboBox1.Text ,comno);
			fsButton1_Click(sender,EventArgs.Empty);
		}

		private void PriceSwitch(string GLFutureName)
		{
		}
		private void fsButton1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(string))) {
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Toggles the account grid: ▲ hides it and moves the order box up to y 31; any other text
		/// shows it again and returns the box to y 169, its designer position.
		/// </summary>
		private void fsButton2_Click(object sender, System.EventArgs e)
		{
			switch(fsButton2.Text)
			{
				case "▲":
					fsButton2.Text="▼";
					grid1.Visible=false;
					groupBox1.Location=new Point(5,31);
					break;
				default:
					fsButton2.Text="▲";
					grid1.Visible=true;
                    groupBox1.Location = new Point(5, 169);
					break;
			}

		}

		/// <summary>
		/// Reloads group info and the group list as GroupOrder_Load does, keeping the existing
		/// header row and certificate choice.
		/// </summary>
		private void fsButton4_Click(object sender, System.EventArgs e)
		{
			initxmldoc.Load(System.Configuration.ConfigurationSettings.AppSettings["OrderSendURL"]+"/GroupInfo/groupInfo.aspx?UK=" + ClientLogin.CurrentClientLogin.xmlUK.Trim());
			String sUK = initxmldoc.SelectSingleNode("//UK").InnerText;
			if (sUK == "0") 
			{
				MessageBox.Show("您已經被別台電腦登出，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			
			XmlNode  rootNode = initxmldoc.DocumentElement;
			XmlNodeList orderList = rootNode.SelectNodes("//groupinfo");

			comboBox1.Items.Clear();
			if(orderList.Count >0)
			{
				for(int j=0;j< orderList.Count ;j++)
				{
					comboBox1.Items.Add(orderList.Item(j).SelectSingleNode("groupname").InnerText);
				}
				// As in GroupOrder_Load, this raises the selection handler, which already calls
				// ShowData before the explicit call.
				comboBox1.SelectedIndex = 0;
				ShowData(comboBox1.Text);
			}
		}
		#region 一些事件
		/// <summary>
		/// Parameterless delegate type used by groupSendOrderEvent.
		/// </summary>
		public delegate void ClickChangeHandler3();
		#endregion
	}
}
