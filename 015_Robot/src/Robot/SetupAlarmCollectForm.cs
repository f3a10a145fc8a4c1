/*
 * Lets a user browse or search tradable contracts, attach price or single-volume alarm rules to
 * them, and save those rules. On load it fills the market combo, reads the rule table and the
 * watch list from XML files, and takes each enabled contract list from a local XML cache or, when
 * the cache file is absent, from the StockList web service, writing the result back as the cache.
 * Choosing a market, then a group, or running a search refills dtTempChoose, which backs the code
 * list; picking a code and pressing the add button appends a row to dtRules, which the grid shows.
 * On OK the rules are written out and folded into one alarm row per contract in the watch list's
 * AlarmRules table, and the watch list is saved; IsReflash then tells the caller whether OK was
 * used.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Configuration;
using Robot.TradeList;
using Jalnotec.Common;
using Jalnotec.Stocks;
using DALREBEX.GALDELOR;
using GlobalVInfo = DALREBEX.GALDELOR.GlobalVInfo;
using DALREBEX.GALDELOR.GlobalVInfo;
namespace Robot
{
	public class SetupAlarmCollectForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stock list: Tables[0] holds stocks with GroupSortName and GroupName, and Tables[1] holds
		/// each market's groups, with the group name in the fourth column. It stays null when the
		/// Taiwan stock market is disabled or loading throws.
		/// </summary>
		private System.Data.DataSet dsStock;
		private System.Data.DataSet dsTaiwanFuture;
		/// <summary>
		/// World futures list, filtered by ExchangeID for each foreign exchange in the market
		/// combo; stays null when that market is disabled or loading throws.
		/// </summary>
		private System.Data.DataSet dsWorldFuture;
		/// <summary>
		/// Watch list saved to UserChooseList.xml. When it is created here, it holds the "自選" table
		/// and an "AlarmRules" table with the AddColumns layout, which SetupAlarm rebuilds.
		/// </summary>
		private System.Data.DataSet dsChooseList;
		private System.Data.DataSet dsStockIndex;
		private System.Data.DataSet dsRules;
		private System.Data.DataTable dtChooseList;	
		/// <summary>
		/// Candidates shown in listBoxCode. Row order must match the list order, because AddNewRule
		/// reads the selected contract's keys by listBoxCode.SelectedIndex.
		/// </summary>
		private System.Data.DataTable dtTempChoose;
		/// <summary>
		/// Rule table bound to the grid. OP, Condition1, Number and Condition2 come first and the
		/// AddColumns layout follows, so every AddColumns field sits four columns later; SetupAlarm
		/// depends on that offset.
		/// </summary>
		private System.Data.DataTable dtRules;
		/// <summary>
		/// Set to true by OK and to false by Cancel; read by the caller through IsReflash after the
		/// dialog closes.
		/// </summary>
		private bool mReflash;
		private UserInformation mUserInfo;
		private System.Windows.Forms.GroupBox groupBoxKind;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.TextBox txtSearch;
		private System.Windows.Forms.Label labSearch;
		private System.Windows.Forms.ListBox listBoxCode;
		private System.Windows.Forms.ListBox listBoxGroup;
		private System.Windows.Forms.ComboBox comboBoxSortMarket;
		private System.Windows.Forms.GroupBox groupBoxSetup;
		private System.Windows.Forms.Button btnDelSelect;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnCanel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label labelTradeName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBoxOP;
		private System.Windows.Forms.ComboBox comboBoxCondition1;
		private System.Windows.Forms.NumericUpDown numericUpDownNum;
		private System.Windows.Forms.ComboBox comboBoxCondition2;
		private System.Windows.Forms.Button buttonAddNewCondition;
		private System.Windows.Forms.DataGrid dataGridCondition;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
		private System.Windows.Forms.MainMenu mainMenu;
		private IconMenuItem menuItemSetup;
		private System.Windows.Forms.MenuItem menuItemTopFrom;
		private System.Windows.Forms.MenuItem menuItemSmallIcon;
		private System.Windows.Forms.MenuItem menuItemMessageBox;
		private System.Windows.Forms.MenuItem menuItemMultiOrderBar;
		private System.Windows.Forms.MenuItem menuItem1;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Copies four alarm flags from the user settings into the check marks of the items under
		/// menuItemSetup; menuItem_Click then flips only those check marks.
		/// </summary>
		public SetupAlarmCollectForm(UserInformation userInfo)
		{
			InitializeComponent();
			mUserInfo =  userInfo;
			menuItemSmallIcon.Checked = mUserInfo.EnableSmallIcon;
			menuItemTopFrom.Checked = mUserInfo.EnableAlarmTopForm;
			menuItemMessageBox.Checked = mUserInfo.EnableAlarmMessageBox;
			menuItemMultiOrderBar.Checked = mUserInfo.EnableAlarmMultiOrderBar;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// numericUpDownNum keeps the control's default minimum of zero and no decimal places, so a
		/// rule's Number is a non-negative whole value.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBoxKind = new System.Windows.Forms.GroupBox();
			this.btnSearch = new System.Windows.Forms.Button();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.labSearch = new System.Windows.Forms.Label();
			this.listBoxCode = new System.Windows.Forms.ListBox();
			this.listBoxGroup = new System.Windows.Forms.ListBox();
			this.comboBoxSortMarket = new System.Windows.Forms.ComboBox();
			this.groupBoxSetup = new System.Windows.Forms.GroupBox();
			this.buttonAddNewCondition = new System.Windows.Forms.Button();
			this.comboBoxCondition2 = new System.Windows.Forms.ComboBox();
			this.numericUpDownNum = new System.Windows.Forms.NumericUpDown();
			this.comboBoxCondition1 = new System.Windows.Forms.ComboBox();
			this.comboBoxOP = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.labelTradeName = new System.Windows.Forms.Label();
			this.dataGridCondition = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.btnDelSelect = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnCanel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.menuItemSetup = new Robot.SetupAlarmCollectForm.IconMenuItem();
			this.menuItemSmallIcon = new System.Windows.Forms.MenuItem();
			this.menuItemTopFrom = new System.Windows.Forms.MenuItem();
			this.menuItemMessageBox = new System.Windows.Forms.MenuItem();
			this.menuItemMultiOrderBar = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.groupBoxKind.SuspendLayout();
			this.groupBoxSetup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridCondition)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxKind
			// 
			this.groupBoxKind.Controls.Add(this.btnSearch);
			this.groupBoxKind.Controls.Add(this.txtSearch);
			this.groupBoxKind.Controls.Add(this.labSearch);
			this.groupBoxKind.Controls.Add(this.listBoxCode);
			this.groupBoxKind.Controls.Add(this.listBoxGroup);
			this.groupBoxKind.Controls.Add(this.comboBoxSortMarket);
			this.groupBoxKind.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.groupBoxKind.Location = new System.Drawing.Point(16, 8);
			this.groupBoxKind.Name = "groupBoxKind";
			this.groupBoxKind.Size = new System.Drawing.Size(250, 550);
			this.groupBoxKind.TabIndex = 1;
			this.groupBoxKind.TabStop = false;
			this.groupBoxKind.Text = "商品總覽";
			// 
			// btnSearch
			// 
			this.btnSearch.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnSearch.Location = new System.Drawing.Point(192, 32);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(40, 24);
			this.btnSearch.TabIndex = 5;
			this.btnSearch.Text = "搜尋";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// txtSearch
			// 
			this.txtSearch.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.txtSearch.Location = new System.Drawing.Point(64, 29);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(112, 23);
			this.txtSearch.TabIndex = 4;
			// 
			// labSearch
			// 
			this.labSearch.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labSearch.Location = new System.Drawing.Point(16, 32);
			this.labSearch.Name = "labSearch";
			this.labSearch.Size = new System.Drawing.Size(48, 16);
			this.labSearch.TabIndex = 3;
			this.labSearch.Text = "搜尋：";
			// 
			// listBoxCode
			// 
			this.listBoxCode.ItemHeight = 16;
			this.listBoxCode.Location = new System.Drawing.Point(16, 280);
			this.listBoxCode.Name = "listBoxCode";
			this.listBoxCode.Size = new System.Drawing.Size(216, 260);
			this.listBoxCode.TabIndex = 2;
			this.listBoxCode.SelectedIndexChanged += new System.EventHandler(this.listBoxCode_SelectedIndexChanged);
			// 
			// listBoxGroup
			// 
			this.listBoxGroup.ItemHeight = 16;
			this.listBoxGroup.Location = new System.Drawing.Point(16, 96);
			this.listBoxGroup.Name = "listBoxGroup";
			this.listBoxGroup.Size = new System.Drawing.Size(216, 180);
			this.listBoxGroup.TabIndex = 1;
			this.listBoxGroup.SelectedIndexChanged += new System.EventHandler(this.listBoxGroup_SelectedIndexChanged);
			// 
			// comboBoxSortMarket
			// 
			this.comboBoxSortMarket.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.comboBoxSortMarket.Location = new System.Drawing.Point(16, 64);
			this.comboBoxSortMarket.Name = "comboBoxSortMarket";
			this.comboBoxSortMarket.Size = new System.Drawing.Size(200, 24);
			this.comboBoxSortMarket.TabIndex = 0;
			this.comboBoxSortMarket.SelectedIndexChanged += new System.EventHandler(this.comboBoxSortMarket_SelectedIndexChanged);
			// 
			// groupBoxSetup
			// 
			this.groupBoxSetup.Controls.Add(this.buttonAddNewCondition);
			this.groupBoxSetup.Controls.Add(this.comboBoxCondition2);
			this.groupBoxSetup.Controls.Add(this.numericUpDownNum);
			this.groupBoxSetup.Controls.Add(this.comboBoxCondition1);
			this.groupBoxSetup.Controls.Add(this.comboBoxOP);
			this.groupBoxSetup.Controls.Add(this.label5);
			this.groupBoxSetup.Controls.Add(this.label4);
			this.groupBoxSetup.Controls.Add(this.label3);
			this.groupBoxSetup.Controls.Add(this.label2);
			this.groupBoxSetup.Controls.Add(this.label1);
			this.groupBoxSetup.Controls.Add(this.labelTradeName);
			this.groupBoxSetup.Controls.Add(this.dataGridCondition);
			this.groupBoxSetup.Controls.Add(this.btnDelSelect);
			this.groupBoxSetup.Controls.Add(this.btnClear);
			this.groupBoxSetup.Controls.Add(this.btnCanel);
			this.groupBoxSetup.Controls.Add(this.btnOK);
			this.groupBoxSetup.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.groupBoxSetup.Location = new System.Drawing.Point(280, 8);
			this.groupBoxSetup.Name = "groupBoxSetup";
			this.groupBoxSetup.Size = new System.Drawing.Size(536, 550);
			this.groupBoxSetup.TabIndex = 2;
			this.groupBoxSetup.TabStop = false;
			this.groupBoxSetup.Text = "警示規則設定";
			// 
			// buttonAddNewCondition
			// 
			this.buttonAddNewCondition.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.buttonAddNewCondition.Location = new System.Drawing.Point(472, 40);
			this.buttonAddNewCondition.Name = "buttonAddNewCondition";
			this.buttonAddNewCondition.Size = new System.Drawing.Size(48, 32);
			this.buttonAddNewCondition.TabIndex = 23;
			this.buttonAddNewCondition.Text = "加入";
			this.buttonAddNewCondition.Click += new System.EventHandler(this.buttonAddNewCondition_Click);
			// 
			// comboBoxCondition2
			// 
			this.comboBoxCondition2.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.comboBoxCondition2.Items.AddRange(new object[] {
																	"買進",
																	"賣出"});
			this.comboBoxCondition2.Location = new System.Drawing.Point(360, 48);
			this.comboBoxCondition2.Name = "comboBoxCondition2";
			this.comboBoxCondition2.Size = new System.Drawing.Size(96, 21);
			this.comboBoxCondition2.TabIndex = 22;
			this.comboBoxCondition2.Text = "買進";
			// 
			// numericUpDownNum
			// 
			this.numericUpDownNum.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericUpDownNum.Location = new System.Drawing.Point(272, 48);
			this.numericUpDownNum.Maximum = new System.Decimal(new int[] {
																			 -1,
																			 -1,
																			 -1,
																			 0});
			this.numericUpDownNum.Name = "numericUpDownNum";
			this.numericUpDownNum.Size = new System.Drawing.Size(80, 22);
			this.numericUpDownNum.TabIndex = 21;
			this.numericUpDownNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// comboBoxCondition1
			// 
			this.comboBoxCondition1.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.comboBoxCondition1.Items.AddRange(new object[] {
																	">=",
																	"<="});
			this.comboBoxCondition1.Location = new System.Drawing.Point(200, 48);
			this.comboBoxCondition1.Name = "comboBoxCondition1";
			this.comboBoxCondition1.Size = new System.Drawing.Size(64, 21);
			this.comboBoxCondition1.TabIndex = 20;
			this.comboBoxCondition1.Text = ">=";
			// 
			// comboBoxOP
			// 
			this.comboBoxOP.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.comboBoxOP.ForeColor = System.Drawing.SystemColors.WindowText;
			this.comboBoxOP.Items.AddRange(new object[] {
															"成交價",
															"單量"});
			this.comboBoxOP.Location = new System.Drawing.Point(128, 48);
			this.comboBoxOP.Name = "comboBoxOP";
			this.comboBoxOP.Size = new System.Drawing.Size(64, 21);
			this.comboBoxOP.TabIndex = 19;
			this.comboBoxOP.Text = "成交價";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.label5.Location = new System.Drawing.Point(360, 32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 16);
			this.label5.TabIndex = 18;
			this.label5.Text = "買賣別";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.label4.Location = new System.Drawing.Point(280, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 16);
			this.label4.TabIndex = 17;
			this.label4.Text = "數目";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.label3.Location = new System.Drawing.Point(200, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 16);
			this.label3.TabIndex = 16;
			this.label3.Text = "條件一";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.label2.Location = new System.Drawing.Point(128, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 15;
			this.label2.Text = "量價";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.label1.Location = new System.Drawing.Point(24, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 14;
			this.label1.Text = "商品";
			// 
			// labelTradeName
			// 
			this.labelTradeName.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labelTradeName.ForeColor = System.Drawing.Color.Blue;
			this.labelTradeName.Location = new System.Drawing.Point(24, 54);
			this.labelTradeName.Name = "labelTradeName";
			this.labelTradeName.Size = new System.Drawing.Size(96, 30);
			this.labelTradeName.TabIndex = 13;
			// 
			// dataGridCondition
			// 
			this.dataGridCondition.AllowSorting = false;
			this.dataGridCondition.AlternatingBackColor = System.Drawing.Color.Lavender;
			this.dataGridCondition.BackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridCondition.BackgroundColor = System.Drawing.Color.LightGray;
			this.dataGridCondition.CaptionBackColor = System.Drawing.Color.LightSteelBlue;
			this.dataGridCondition.CaptionFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dataGridCondition.CaptionForeColor = System.Drawing.Color.MidnightBlue;
			this.dataGridCondition.CaptionVisible = false;
			this.dataGridCondition.DataMember = "";
			this.dataGridCondition.FlatMode = true;
			this.dataGridCondition.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dataGridCondition.ForeColor = System.Drawing.Color.MidnightBlue;
			this.dataGridCondition.GridLineColor = System.Drawing.Color.Gainsboro;
			this.dataGridCondition.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dataGridCondition.HeaderBackColor = System.Drawing.Color.MidnightBlue;
			this.dataGridCondition.HeaderFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dataGridCondition.HeaderForeColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridCondition.LinkColor = System.Drawing.Color.Teal;
			this.dataGridCondition.Location = new System.Drawing.Point(16, 88);
			this.dataGridCondition.Name = "dataGridCondition";
			this.dataGridCondition.ParentRowsBackColor = System.Drawing.Color.Gainsboro;
			this.dataGridCondition.ParentRowsForeColor = System.Drawing.Color.MidnightBlue;
			this.dataGridCondition.ParentRowsVisible = false;
			this.dataGridCondition.ReadOnly = true;
			this.dataGridCondition.RowHeadersVisible = false;
			this.dataGridCondition.SelectionBackColor = System.Drawing.Color.CadetBlue;
			this.dataGridCondition.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridCondition.Size = new System.Drawing.Size(504, 408);
			this.dataGridCondition.TabIndex = 12;
			this.dataGridCondition.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																										  this.dataGridTableStyle1});
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.AllowSorting = false;
			this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.Lavender;
			this.dataGridTableStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle1.DataGrid = this.dataGridCondition;
			this.dataGridTableStyle1.ForeColor = System.Drawing.Color.MidnightBlue;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dataGridTextBoxColumn1,
																												  this.dataGridTextBoxColumn2,
																												  this.dataGridTextBoxColumn3,
																												  this.dataGridTextBoxColumn4,
																												  this.dataGridTextBoxColumn5});
			this.dataGridTableStyle1.GridLineColor = System.Drawing.Color.Gainsboro;
			this.dataGridTableStyle1.HeaderBackColor = System.Drawing.Color.MidnightBlue;
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle1.LinkColor = System.Drawing.Color.Teal;
			this.dataGridTableStyle1.MappingName = "AlarmRules";
			this.dataGridTableStyle1.RowHeadersVisible = false;
			this.dataGridTableStyle1.SelectionBackColor = System.Drawing.Color.CadetBlue;
			this.dataGridTableStyle1.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Format = "";
			this.dataGridTextBoxColumn1.FormatInfo = null;
			this.dataGridTextBoxColumn1.HeaderText = "商品";
			this.dataGridTextBoxColumn1.MappingName = "DisplayName";
			this.dataGridTextBoxColumn1.NullText = "";
			this.dataGridTextBoxColumn1.Width = 140;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.Format = "";
			this.dataGridTextBoxColumn2.FormatInfo = null;
			this.dataGridTextBoxColumn2.HeaderText = "價量";
			this.dataGridTextBoxColumn2.MappingName = "OP";
			this.dataGridTextBoxColumn2.NullText = "";
			this.dataGridTextBoxColumn2.Width = 80;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.Format = "";
			this.dataGridTextBoxColumn3.FormatInfo = null;
			this.dataGridTextBoxColumn3.HeaderText = "條件一";
			this.dataGridTextBoxColumn3.MappingName = "Condition1";
			this.dataGridTextBoxColumn3.NullText = "";
			this.dataGridTextBoxColumn3.Width = 80;
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.Format = "";
			this.dataGridTextBoxColumn4.FormatInfo = null;
			this.dataGridTextBoxColumn4.HeaderText = "數目";
			this.dataGridTextBoxColumn4.MappingName = "Number";
			this.dataGridTextBoxColumn4.NullText = "";
			this.dataGridTextBoxColumn4.Width = 80;
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.Format = "";
			this.dataGridTextBoxColumn5.FormatInfo = null;
			this.dataGridTextBoxColumn5.HeaderText = "條件二";
			this.dataGridTextBoxColumn5.MappingName = "Condition2";
			this.dataGridTextBoxColumn5.NullText = "";
			this.dataGridTextBoxColumn5.Width = 80;
			// 
			// btnDelSelect
			// 
			this.btnDelSelect.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnDelSelect.Location = new System.Drawing.Point(112, 512);
			this.btnDelSelect.Name = "btnDelSelect";
			this.btnDelSelect.Size = new System.Drawing.Size(75, 24);
			this.btnDelSelect.TabIndex = 10;
			this.btnDelSelect.Text = "刪除選擇";
			this.btnDelSelect.Click += new System.EventHandler(this.btnDelSelect_Click);
			// 
			// btnClear
			// 
			this.btnClear.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnClear.Location = new System.Drawing.Point(200, 512);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(75, 24);
			this.btnClear.TabIndex = 5;
			this.btnClear.Text = "清除全部";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnCanel
			// 
			this.btnCanel.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnCanel.Location = new System.Drawing.Point(376, 512);
			this.btnCanel.Name = "btnCanel";
			this.btnCanel.Size = new System.Drawing.Size(72, 23);
			this.btnCanel.TabIndex = 2;
			this.btnCanel.Text = "取消";
			this.btnCanel.Click += new System.EventHandler(this.btnCanel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnOK.Location = new System.Drawing.Point(288, 512);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "確定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItemSetup,
																					 this.menuItem1});
			// 
			// menuItemSetup
			// 
			this.menuItemSetup.Index = 0;
			this.menuItemSetup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItemSmallIcon,
																						  this.menuItemTopFrom,
																						  this.menuItemMessageBox,
																						  this.menuItemMultiOrderBar});
			this.menuItemSetup.OwnerDraw = true;
			this.menuItemSetup.Text = "訊息設定";
			this.menuItemSetup.Visible = false;
			// 
			// menuItemSmallIcon
			// 
			this.menuItemSmallIcon.Index = 0;
			this.menuItemSmallIcon.Text = "小圖示警示";
			this.menuItemSmallIcon.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItemTopFrom
			// 
			this.menuItemTopFrom.Index = 1;
			this.menuItemTopFrom.Text = "警示視窗最上層";
			this.menuItemTopFrom.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItemMessageBox
			// 
			this.menuItemMessageBox.Index = 2;
			this.menuItemMessageBox.Text = "視窗警示";
			this.menuItemMessageBox.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItemMultiOrderBar
			// 
			this.menuItemMultiOrderBar.Index = 3;
			this.menuItemMultiOrderBar.Text = "填入多筆下單匣";
			this.menuItemMultiOrderBar.Click += new System.EventHandler(this.menuItem_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "警示參數設定";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// SetupAlarmCollectForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(856, 593);
			this.Controls.Add(this.groupBoxSetup);
			this.Controls.Add(this.groupBoxKind);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "SetupAlarmCollectForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "設定警示";
			this.Load += new System.EventHandler(this.SetupAlarmCollectForm_Load);
			this.groupBoxKind.ResumeLayout(false);
			this.groupBoxKind.PerformLayout();
			this.groupBoxSetup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridCondition)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The order of steps matters: the tables have to exist before the last block binds them
		/// and selects the first market, because that selection immediately runs
		/// comboBoxSortMarket_SelectedIndexChanged.
		/// </summary>
		private void SetupAlarmCollectForm_Load(object sender, System.EventArgs e)
		{
			// Markets marked Hot are left out of the combo; the text of each item is what both
			// selection handlers switch on.
			for (int i = 0; i < FutureMarkets.Items.Count; i++)
			{
				MarketItem item = (MarketItem)FutureMarkets.Items[i];
				if (!item.Hot)
					comboBoxSortMarket.Items.Add(item);
			}

			//load user Rule Collect
			dsRules = new DataSet("dsRules");
			// A rules file written by SaveAlarmTable is read back with its schema, so the column
			// order SetupAlarm relies on is kept.
			if (File.Exists(@"Data\AlarmRules.xml"))
			{
				dsRules.ReadXml(@"Data\AlarmRules.xml");
				dtRules = dsRules.Tables[0];
			}
			else
			{
				// First run: the four rule columns are added before AddColumns, which fixes the
				// four-column offset used by SetupAlarm.
				dtRules = new DataTable("AlarmRules");
				dtRules.Columns.Add("OP", Type.GetType("System.String"));
				dtRules.Columns.Add("Condition1", Type.GetType("System.String"));
				dtRules.Columns.Add("Number", Type.GetType("System.Decimal"));
				dtRules.Columns.Add("Condition2", Type.GetType("System.String"));
				AddColumns(dtRules);
				dsRules.Tables.Add(dtRules);
			}

			// The service path is appended to the configured base address before the empty check.
			string strStockListUrl = System.Configuration.ConfigurationSettings.AppSettings["Robot.TradeList"];
			strStockListUrl += "\\StockList.asmx";
			try
			{
				Robot.TradeList.StockList stockListWebService = new Robot.TradeList.StockList();
				// 60000 ms times 3 gives a three-minute timeout for each list download.
				stockListWebService.Timeout = 60000 * 3;
				if (strStockListUrl != null && strStockListUrl != "")
					stockListWebService.Url = strStockListUrl;

				if (GlobalVInfo.Network.proxy != null)
					stockListWebService.Proxy = GlobalVInfo.Network.proxy;

				// Each list is downloaded only when its cache file is missing; the written copy
				// then satisfies File.Exists on later loads, so deleting the file forces a fresh
				// download.
				if (AppSets.EnabledTaiwanStockMarket)
				{
					if(File.Exists("StockList.xml" ))
					{
						dsStock = new DataSet();
						dsStock.ReadXml("StockList.xml", XmlReadMode.Auto);
					}
					else
					{
						dsStock = stockListWebService.getStockList();
						dsStock.WriteXml("StockList.xml", XmlWriteMode.WriteSchema);
					}
				}

				// The Taiwan futures market brings two lists: the futures list and the stock index
				// list used by the "加權指數" entry.
				if (AppSets.EnabledTaiwanFutureMarket)
				{
					if(File.Exists("TaiwanFutureList.xml" ))
					{
						dsTaiwanFuture = new DataSet();
						dsTaiwanFuture.ReadXml("TaiwanFutureList.xml", XmlReadMode.Auto);
					}
					else
					{
						dsTaiwanFuture = stockListWebService.getTaiwanFutureList();
						dsTaiwanFuture.WriteXml("TaiwanFutureList.xml", XmlWriteMode.WriteSchema);
					}
					if(File.Exists("StockIndexList.xml" ))
					{
						dsStockIndex = new DataSet();
						dsStockIndex.ReadXml("StockIndexList.xml", XmlReadMode.Auto);
					}
					else
					{
						dsStockIndex = stockListWebService.getStockIndexList();
						dsStockIndex.WriteXml("StockIndexList.xml", XmlWriteMode.WriteSchema);
					}
				}
				if (AppSets.EnabledWorldFutureMarket)
				{
					if(File.Exists("WorldFutureList.xml" ))
					{
						dsWorldFuture = new DataSet();
						dsWorldFuture.ReadXml("WorldFutureList.xml", XmlReadMode.Auto);
					}
					else
					{
						dsWorldFuture = stockListWebService.getWorldFutureList();
						dsWorldFuture.WriteXml("WorldFutureList.xml", XmlWriteMode.WriteSchema);
					}
				}
			}
			catch (Exception)
			{
			}
			// dtTempChoose gets the full AddColumns layout, so its column count serves as the
			// reference in the upgrade check below.
			dsChooseList = new DataSet("dsChooseList");
			dtTempChoose = new DataTable("TempChoose");
			AddColumns(dtTempChoose);

			//load user Trades Collect
			if (!File.Exists(@"UserChooseList.xml"))
			{
				// A new watch list is keyed on its first seven columns, StockCode through
				// StrikePrice, so the same contract cannot appear twice.
				dtChooseList = new DataTable("自選");
				AddColumns(dtChooseList);
				DataColumn[] keyColumn = new DataColumn[7]{ dtChooseList.Columns[0],dtChooseList.Columns[1],dtChooseList.Columns[2],dtChooseList.Columns[3],dtChooseList.Columns[4],dtChooseList.Columns[5],dtChooseList.Columns[6]};
				UniqueConstraint uc =	new UniqueConstraint(keyColumn);
				dtChooseList.Constraints.Add(uc);
				dsChooseList.Tables.Add(dtChooseList);
				// This AlarmRules table starts with no constraint and gets the same seven-column
				// key in the loop below.
				AddColumns(dsChooseList.Tables.Add("AlarmRules"));

			}
			else
			{
				dsChooseList.BeginInit();
				dsChooseList.ReadXml("UserChooseList.xml", XmlReadMode.ReadSchema);
				dsChooseList.EndInit();
			}

			// Upgrades a watch list saved with fewer columns. Only Tables[0]'s column count
			// triggers it, but every table is then checked name by name. Missing Int32 columns are
			// filled with 0 and string columns with "". Bool and float columns stay DBNull.
			if (dsChooseList != null && dsChooseList.Tables.Count > 0 && dsChooseList.Tables[0].Columns.Count != dtTempChoose.Columns.Count)
			{
				for(int i = 0; i < dsChooseList.Tables.Count; i++)
				{
					for(int j = 0; j < dtTempChoose.Columns.Count; j++)
					{
						if(!dsChooseList.Tables[i].Columns.Contains(dtTempChoose.Columns[j].ColumnName))
						{
							dsChooseList.Tables[i].Columns.Add(dtTempChoose.Columns[j].ColumnName, dtTempChoose.Columns[j].DataType);
							foreach(DataRow dr in dsChooseList.Tables[i].Rows)
							{
								if (dtTempChoose.Columns[j].DataType == typeof(System.Int32))
									dr[dtTempChoose.Columns[j].ColumnName] = 0;
								else if (dtTempChoose.Columns[j].DataType == typeof(System.String))
									dr[dtTempChoose.Columns[j].ColumnName] = "";
							}
						}
					}
				}
			}
			{
				{
					// Any table without constraints, including AlarmRules, gets the seven-column
					// unique key. This is why SetupAlarm merges several rules for one contract
					// into a single row instead of adding duplicates.
					for(int i = 0; i < dsChooseList.Tables.Count; i++)
					{
						if (dsChooseList.Tables[i].Constraints.Count <=0)
						{
							DataColumn[] keyColumn = new DataColumn[7]{ dsChooseList.Tables[i].Columns[0],dsChooseList.Tables[i].Columns[1],dsChooseList.Tables[i].Columns[2],dsChooseList.Tables[i].Columns[3],
																		  dsChooseList.Tables[i].Columns[4],dsChooseList.Tables[i].Columns[5],dsChooseList.Tables[i].Columns[6]};
							UniqueConstraint uc =	new UniqueConstraint(keyColumn);
							dsChooseList.Tables[i].Constraints.Add(uc);
						}
					}
					listBoxCode.DataSource = dtTempChoose;
					listBoxCode.DisplayMember = "DisplayName";
					// Setting SelectedIndex runs the market handler, which fills the group list or
					// the code list for the first market.
					if (comboBoxSortMarket.Items.Count > 0)
					{
						comboBoxSortMarket.Text = comboBoxSortMarket.Items[0].ToString();
						comboBoxSortMarket.SelectedIndex = 0;
					}

					// The grid's table style maps to the name "AlarmRules", which is the name
					// dtRules gets when it is created here.
					dataGridCondition.DataSource = dtRules;
				}
			}
		}

		/// <summary>
		/// Defines the shared 22-column layout. Columns 0 to 6 form the contract key, 7 is cName, 9
		/// is DisplayName, and the last twelve are the under-price, over-price and big-amount alarm
		/// groups, each with Enable, value, OrderKind and Lot.
		/// </summary>
		private void AddColumns(DataTable dt)
		{
			dt.Columns.Add("StockCode", typeof(string));
			dt.Columns.Add("ExchangeID", typeof(string));
			dt.Columns.Add("CommodityID", typeof(string));
			dt.Columns.Add("Options", typeof(string));
			dt.Columns.Add("SettlementY", typeof(string));
			dt.Columns.Add("SettlementM", typeof(string));
			dt.Columns.Add("StrikePrice", typeof(string));
			dt.Columns.Add("cName", typeof(string));
			dt.Columns.Add("CID", typeof(Int32));
			dt.Columns.Add("DisplayName", typeof(string));
			dt.Columns.Add("UnderPriceEnable", typeof(bool));
			dt.Columns.Add("UnderPrice", typeof(float));
			dt.Columns.Add("UnderPriceOrderKind", typeof(string));
			dt.Columns.Add("UnderPriceLot", typeof(int));
			dt.Columns.Add("OverPriceEnable", typeof(bool));
			dt.Columns.Add("OverPrice", typeof(float));
			dt.Columns.Add("OverPriceOrderKind", typeof(string));
			dt.Columns.Add("OverPriceLot", typeof(int));
			dt.Columns.Add("BigAmountEnable", typeof(bool));
			dt.Columns.Add("BigAmount", typeof(float));
			dt.Columns.Add("BigAmountOrderKind", typeof(string));
			dt.Columns.Add("BigAmountLot", typeof(int));
		}

		/// <summary>
		/// Resets both lists. Then the combo text decides the content: the Taiwan futures exchange
		/// gets fixed group names, each foreign exchange and the index entry fill the code list
		/// directly, and any other text is treated as a stock market whose groups come from
		/// dsStock.Tables[1].
		/// </summary>
		private void comboBoxSortMarket_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cb = (ComboBox)sender;
			listBoxGroup.Items.Clear();
			try
			{
				// Clearing can throw during the first selection, before everything is set up; the
				// failure is ignored so the lists are still filled.
				dtTempChoose.Rows.Clear();
			}
			catch
			{}


			DataRow[] drs;

			// The labels are compared with the combo item's text character for character, so the
			// padding spaces inside them must match the MarketItem text.
			switch (cb.Text) 
			{
				case "TIM  台灣期交所":
				{
					listBoxGroup.Items.Add(LocalString.GetString("台指"));
					listBoxGroup.Items.Add(LocalString.GetString("小指"));
					listBoxGroup.Items.Add(LocalString.GetString("電子"));
					listBoxGroup.Items.Add(LocalString.GetString("金融"));
					listBoxGroup.Items.Add(LocalString.GetString("櫃買"));
					listBoxGroup.Items.Add(LocalString.GetString("非金電"));
					listBoxGroup.Items.Add(LocalString.GetString("台指權"));
					listBoxGroup.Items.Add(LocalString.GetString("電子權"));
					listBoxGroup.Items.Add(LocalString.GetString("金融權"));
					listBoxGroup.Items.Add(LocalString.GetString("櫃買權"));
					listBoxGroup.Items.Add(LocalString.GetString("非金電權"));
					listBoxGroup.Items.Add(LocalString.GetString("台摩台"));
					listBoxGroup.Items.Add(LocalString.GetString("台幣金"));
					listBoxGroup.Items.Add(LocalString.GetString("台黃金"));
					listBoxGroup.Items.Add(LocalString.GetString("黃金"));
					listBoxGroup.Items.Add(LocalString.GetString("台五十"));
					listBoxGroup.Items.Add(LocalString.GetString("30天利率"));
					listBoxGroup.Items.Add(LocalString.GetString("十年債"));
					listBoxGroup.Items.Add(LocalString.GetString("個股選擇權"));
					return;
				}
				// Each foreign exchange is one or more ExchangeID values ORed together, and the
				// results are sorted by FutureName; no group list is shown for these markets.
				case "CBOT 芝加哥期貨交易所":
				{
					drs = dsWorldFuture.Tables[0].Select("ExchangeID ='13' OR ExchangeID ='15b' OR ExchangeID ='17e' OR ExchangeID ='0Aw'", "FutureName");
					foreach (DataRow dr in drs)
						AddNewFutureRow(dr);
					return;
				}
					
				case "CME  芝加哥商業交易所":
				{
					drs = dsWorldFuture.Tables[0].Select("ExchangeID ='10' OR ExchangeID ='0Bl' OR ExchangeID ='0Bf' OR ExchangeID ='0Av' OR ExchangeID ='0Az'", "FutureName");
					foreach (DataRow dr in drs)
						AddNewFutureRow(dr);
					return;
				}
					
				case "SGX  新加坡交易所":
				{
					drs = dsWorldFuture.Tables[0].Select("ExchangeID ='16s' OR ExchangeID = '16z'", "FutureName");
					foreach (DataRow dr in drs)
						AddNewFutureRow(dr);
					return;
				}
					
				case "TOCOM東工交易所":
				{
					drs = dsWorldFuture.Tables[0].Select("ExchangeID ='FFz'", "FutureName");
					foreach (DataRow dr in drs)
						AddNewFutureRow(dr);
					return;
				}

				case "HKFE 香港交易所":
				{
					drs = dsWorldFuture.Tables[0].Select("ExchangeID ='FFu' OR ExchangeID = 'FFt' OR ExchangeID = 'FFv'", "FutureName");
					foreach (DataRow dr in drs)
						AddNewFutureRow(dr);
					return;
				}

				case "OSE  大阪交易所":
				{
					drs = dsWorldFuture.Tables[0].Select("ExchangeID ='FFr' OR ExchangeID ='FFs'", "FutureName");
					foreach (DataRow dr in drs)
						AddNewFutureRow(dr);
					return;
				}

				case "NYMEX紐約商業交易所":
				{
					drs = dsWorldFuture.Tables[0].Select("ExchangeID ='FFa'", "FutureName");
					foreach (DataRow dr in drs)
						AddNewFutureRow(dr);
					return;
				}

				case "NYBOT紐約期貨交易所":
				{
					drs = dsWorldFuture.Tables[0].Select("ExchangeID ='FFy'", "FutureName");
					foreach (DataRow dr in drs)
						AddNewFutureRow(dr);
					return;
				}

				case "LIFFE倫敦金融交易所":
				{
					drs = dsWorldFuture.Tables[0].Select("ExchangeID ='FFb'", "FutureName");
					foreach (DataRow dr in drs)
						AddNewFutureRow(dr);
					return;
				}

				case "Eurex歐洲期貨交易所":
				{
					drs = dsWorldFuture.Tables[0].Select("ExchangeID ='FFc'", "FutureName");
					foreach (DataRow dr in drs)
						AddNewFutureRow(dr);
					return;
				}
				case "LME  倫敦金屬期貨":
				{
					drs = dsWorldFuture.Tables[0].Select("ExchangeID ='1Db'", "FutureName");
					foreach (DataRow dr in drs)
						this.AddNewFutureRow(dr);
					return;
				}
				// Every stock index row is listed, without grouping or sorting.
				case "加權指數":
				{
					foreach (DataRow dr in dsStockIndex.Tables[0].Rows)
						AddNewStockRow(dr);
					return;	
				}
				default:
				{
					// Stock markets show groups first; the codes appear only once a group is
					// picked in listBoxGroup_SelectedIndexChanged. Quotes are doubled so the
					// filter string stays well formed.
					if (dsStock == null) return;
					DataRow[] dsGs = dsStock.Tables[1].Select("GroupSortName='" + cb.Text.Replace("'", "''") +"'");
					for (int i = 0; i < dsGs.Length; i++)
					{
						listBoxGroup.Items.Add(dsGs[i][3].ToString());
					}	
					break;
				}				
			}
		}

		/// <summary>
		/// Stock and index rows have only a code and a name. The key columns other than StockCode
		/// stay null, which SetupAlarm's ISNULL match treats as empty.
		/// </summary>
		private void AddNewStockRow(DataRow row)
		{
			DataRow dataRow = dtTempChoose.NewRow();
			dataRow[0] = row[0]; // Code
			dataRow[7] = row[1]; // Name
			// The display name is the code followed by the name with no separator, for example
			// "1234" and "ABC" give "1234ABC".
			dataRow[9] = row[0].ToString() + row[1].ToString();
			dtTempChoose.Rows.Add(dataRow);
		}
		/// <summary>
		/// Copies source columns 0 to 6 into key columns 1 to 6 and cName, and reuses the name as
		/// DisplayName; StockCode stays null. The source list must keep this column order.
		/// </summary>
		private void AddNewFutureRow(DataRow row)
		{
			DataRow dataRow = dtTempChoose.NewRow();
			dataRow[1] = row[0]; // ExchangeID
			dataRow[2] = row[1]; // CommodityID					
			dataRow[3] = row[2]; // Options
			dataRow[4] = row[3]; // SettlementY
			dataRow[5] = row[4]; // SettlementM
			dataRow[6] = row[5]; // StrikePrice					
			dataRow[7] = row[6]; // Name
			dataRow[9] = row[6]; // Name
			dtTempChoose.Rows.Add(dataRow);
		}

		/// <summary>
		/// The label doubles as the selection state: AddNewRule refuses to add a rule while it is
		/// empty.
		/// </summary>
		private void listBoxCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			labelTradeName.Text = listBoxCode.Text;
		}

		private void buttonAddNewCondition_Click(object sender, System.EventArgs e)
		{
			AddNewRule();
		}

		/// <summary>
		/// Leaves the files untouched; edits to dtRules made in this session are dropped along with
		/// the form.
		/// </summary>
		private void btnCanel_Click(object sender, System.EventArgs e)
		{
			mReflash = false;
			Close();
			return;
		}

		/// <summary>
		/// The steps run in order: write the rules file, rebuild the watch list's alarm rows from
		/// dtRules, then save the watch list. mReflash is set first, so IsReflash is true even if a
		/// later step throws.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				mReflash = true;
				SaveAlarmTable();
				SetupAlarm();
				try
				{
					// The attributes are compared for exact equality, so only a file that is
					// read-only alone or read-only plus archive is reset to normal before it is
					// overwritten.
					if( File.Exists(@"UserChooseList.xml") && (File.GetAttributes(@"UserChooseList.xml") == (FileAttributes.ReadOnly | FileAttributes.Archive)
						|| File.GetAttributes(@"UserChooseList.xml") == FileAttributes.ReadOnly) )
						File.SetAttributes(@"UserChooseList.xml", FileAttributes.Normal);
					dsChooseList.WriteXml(@"UserChooseList.xml", XmlWriteMode.WriteSchema);
				}
				catch(Exception ex)
				{
					// A failed watch-list write is logged here, and SetupAlarmSettings still runs.
					EventLogs.WriteErrorLog("SetupOptional OK_Click" + ex.Message);
				}
				SetupAlarmSettings();
			}
			catch (Exception ex)
			{
				EventLogs.WriteErrorLog("警示設定存檔" + ex.Message);
			}
			// Reached both after success and after a logged failure, so OK always closes the form.
			Close();
		}

		private void btnDelSelect_Click(object sender, System.EventArgs e)
		{
			// Sorting is turned off in the grid, so CurrentRowIndex equals the row's index in
			// dtRules; the range check covers an empty grid.
			if (dataGridCondition.CurrentRowIndex < 0 || dataGridCondition.CurrentRowIndex >= dtRules.Rows.Count)
				return;
			dtRules.Rows.RemoveAt(dataGridCondition.CurrentRowIndex);
			// Accepting at once keeps the row from lingering as Deleted, so later index-based
			// removals still line up with the grid.
			dtRules.AcceptChanges();
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(LocalString.GetString("確定清除全部規則"), "確認", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				dtRules.Clear();
				dtRules.AcceptChanges();
			}			
		}

		/// <summary>
		/// Checks that a product is picked and that each combo's text is one of its own items,
		/// since the combos also accept typed text. It then copies the chosen contract's seven key
		/// fields from dtTempChoose; the alarm columns stay null until SetupAlarm fills them.
		/// </summary>
		private void AddNewRule()
		{
			//Check
			if (labelTradeName.Text =="")
			{
				MessageBox.Show(LocalString.GetString("請選擇商品"));
				return;
			}
			if (!comboBoxOP.Items.Contains(comboBoxOP.Text))
			{
				MessageBox.Show(LocalString.GetString("請選擇量價"));
				return;
			}
			if (!comboBoxCondition1.Items.Contains(comboBoxCondition1.Text))
			{
				MessageBox.Show(LocalString.GetString("請選擇條件一"));
				return;
			}
			if (!comboBoxCondition2.Items.Contains(comboBoxCondition2.Text))
			{
				MessageBox.Show(LocalString.GetString("請選擇買賣別"));
				return;
			}
			DataRow dr = dtRules.NewRow();
			dr["DisplayName"] =  labelTradeName.Text;
			dr["OP"] =  comboBoxOP.Text;
			dr["Condition1"] =  comboBoxCondition1.Text;
			dr["Number"] =  numericUpDownNum.Value;
			dr["Condition2"] =  comboBoxCondition2.Text;
			// The list box is bound to dtTempChoose, so SelectedIndex picks the same contract
			// whose text is shown in labelTradeName.
			dr["StockCode"] =  dtTempChoose.Rows[listBoxCode.SelectedIndex]["StockCode"];
			dr["ExchangeID"] =  dtTempChoose.Rows[listBoxCode.SelectedIndex]["ExchangeID"];
			dr["CommodityID"] =  dtTempChoose.Rows[listBoxCode.SelectedIndex]["CommodityID"];
			dr["Options"] =  dtTempChoose.Rows[listBoxCode.SelectedIndex]["Options"];
			dr["SettlementY"] =  dtTempChoose.Rows[listBoxCode.SelectedIndex]["SettlementY"];
			dr["SettlementM"] =  dtTempChoose.Rows[listBoxCode.SelectedIndex]["SettlementM"];
			dr["StrikePrice"] =  dtTempChoose.Rows[listBoxCode.SelectedIndex]["StrikePrice"];
			dtRules.Rows.Add(dr);
		}

		/// <summary>
		/// Written with its schema, so the next load keeps the column types and order.
		/// </summary>
		private void SaveAlarmTable()
		{
			dsRules.WriteXml(@"Data\AlarmRules.xml", XmlWriteMode.WriteSchema);
		}
		/// <summary>
		/// Clearing first makes the AlarmRules table reflect only the current dtRules. Each kept
		/// rule either creates a row or updates the row already made for its contract.
		/// </summary>
		private void SetupAlarm()
		{
			dsChooseList.Tables["AlarmRules"].Clear();

			foreach (DataRow rule in dtRules.Rows)
			{
				// "單量" with "<=" is no alarm kind: it gives the watch list no row, whose empty
				// alarm fields would stop RobotForm reading the rows after it.
				if (rule["OP"].ToString() == "單量" && rule["Condition1"].ToString() != ">=")
					continue;
				// Rules are matched to watch-list rows on the seven key fields, an empty field
				// matching a missing one (a stock or index has only its StockCode). Several rules
				// for one contract therefore merge into a single row. For example, a "<=" 100 buy
				// rule and a ">=" 120 sell rule end up as one row with both UnderPrice and
				// OverPrice enabled. A later rule of the same kind overwrites an earlier one.
				DataRow[] drExistInChooseList = dsChooseList.Tables["AlarmRules"].Select("ISNULL(StockCode,'') = '" + rule["StockCode"].ToString().Replace("'", "''") + "' And ISNULL(ExchangeID,'') = '" + rule["ExchangeID"].ToString().Replace("'", "''") + "' And ISNULL(CommodityID,'') = '" + rule["CommodityID"].ToString().Replace("'", "''") +
					"' And ISNULL(Options,'') = '" + rule["Options"].ToString().Replace("'", "''") + "' And ISNULL(SettlementY,'') = '" + rule["SettlementY"].ToString().Replace("'", "''") + "' And ISNULL(SettlementM,'') = '" + rule["SettlementM"].ToString().Replace("'", "''") + "' And ISNULL(StrikePrice,'') = '" + rule["StrikePrice"].ToString().Replace("'", "''") + "'");
				if (drExistInChooseList.Length <=0)
				{
					DataRow drNew = dsChooseList.Tables["AlarmRules"].NewRow();
					// Copies the shared layout across with the four-column offset: drNew[0]
					// StockCode takes rule[4] and drNew[9] DisplayName takes rule[13]. The alarm
					// columns copied this way are null and are overwritten by the switch below.
					for(int i = 0; i < drNew.ItemArray.Length; i++)
						drNew[i] = rule[i + 4];
					switch (rule["OP"].ToString())
					{
						case "成交價":
							if (rule["Condition1"].ToString() == "<=")
							{
								drNew["UnderPriceEnable"] = true;
								drNew["UnderPrice"] = rule["Number"];
								// Buy becomes order kind 1 and sell becomes 2. The OrderKind
								// columns are strings, so the value is stored as "1" or "2".
								if (rule["Condition2"].ToString() == "買進")
									drNew["UnderPriceOrderKind"] = 1;
								else if (rule["Condition2"].ToString() == "賣出")
									drNew["UnderPriceOrderKind"] = 2;
								// A new row fills every alarm group: the chosen one is enabled and
								// the other two are disabled with value 0, kind 1 and lot 0, so no
								// alarm field is left null.
								drNew["UnderPriceLot"] = 0;
								drNew["OverPriceEnable"] = false;
								drNew["OverPrice"] = 0;
								drNew["OverPriceOrderKind"] = 1;
								drNew["OverPriceLot"] = 0;
								drNew["BigAmountEnable"] = false;
								drNew["BigAmount"] = 0;
								drNew["BigAmountOrderKind"] = 1;
								drNew["BigAmountLot"] = 0;
							}
							else if (rule["Condition1"].ToString() == ">=")
							{
								drNew["OverPriceEnable"] = true;
								drNew["OverPrice"] = rule["Number"];
								if (rule["Condition2"].ToString() == "買進")
									drNew["OverPriceOrderKind"] = 1;
								else if (rule["Condition2"].ToString() == "賣出")
									drNew["OverPriceOrderKind"] = 2;
								drNew["OverPriceLot"] = 0;
								drNew["UnderPriceEnable"] = false;
								drNew["UnderPrice"] = 0;
								drNew["UnderPriceOrderKind"] = 1;
								drNew["UnderPriceLot"] = 0;
								drNew["BigAmountEnable"] = false;
								drNew["BigAmount"] = 0;
								drNew["BigAmountOrderKind"] = 1;
								drNew["BigAmountLot"] = 0;							
							}
							break;
						case "單量":
							if (rule["Condition1"].ToString() == ">=")
							{
								drNew["BigAmountEnable"] = true;
								drNew["BigAmount"] = rule["Number"];
								if (rule["Condition2"].ToString() == "買進")
									drNew["BigAmountOrderKind"] = 1;
								else if (rule["Condition2"].ToString() == "賣出")
									drNew["BigAmountOrderKind"] = 2;
								drNew["BigAmountLot"] = 0;
								drNew["UnderPriceEnable"] = false;
								drNew["UnderPrice"] = 0;
								drNew["UnderPriceOrderKind"] = 1;
								drNew["UnderPriceLot"] = 0;
								drNew["OverPriceEnable"] = false;
								drNew["OverPrice"] = 0;
								drNew["OverPriceOrderKind"] = 1;
								drNew["OverPriceLot"] = 0;
							}
							break;
					}
					dsChooseList.Tables["AlarmRules"].Rows.Add(drNew);
				}
				else
				{

            		// An existing row changes only the group this rule addresses, so the groups
            		// set by earlier rules for the same contract stay in place.
            		switch (rule["OP"].ToString()) 
					{
						case "成交價":
							if (rule["Condition1"].ToString() == "<=")
							{
								drExistInChooseList[0]["UnderPriceEnable"] = true;
								drExistInChooseList[0]["UnderPrice"] = rule["Number"];
								if (rule["Condition2"].ToString() == "買進")
									drExistInChooseList[0]["UnderPriceOrderKind"] = 1;
								else if (rule["Condition2"].ToString() == "賣出")
									drExistInChooseList[0]["UnderPriceOrderKind"] = 2;
								drExistInChooseList[0]["UnderPriceLot"] = 0;
							}
							else if (rule["Condition1"].ToString() == ">=")
							{
								drExistInChooseList[0]["OverPriceEnable"] = true;
								drExistInChooseList[0]["OverPrice"] = rule["Number"];
								if (rule["Condition2"].ToString() == "買進")
									drExistInChooseList[0]["OverPriceOrderKind"] = 1;
								else if (rule["Condition2"].ToString() == "賣出")
									drExistInChooseList[0]["OverPriceOrderKind"] = 2;
								drExistInChooseList[0]["OverPriceLot"] = 0;
							}
							break;
						case "單量":
							if (rule["Condition1"].ToString() == ">=")
							{
								drExistInChooseList[0]["BigAmountEnable"] = true;
								drExistInChooseList[0]["BigAmount"] = rule["Number"];
								if (rule["Condition2"].ToString() == "買進")
									drExistInChooseList[0]["BigAmountOrderKind"] = 1;
								else if (rule["Condition2"].ToString() == "賣出")
									drExistInChooseList[0]["BigAmountOrderKind"] = 2;
								drExistInChooseList[0]["BigAmountLot"] = 0;
							}
							break;
					}
				}
			}
		}

		private void SetupAlarmSettings()
		{
		}

		/// <summary>
		/// Shared by all four settings items; it flips only the check mark of the item that was
		/// clicked.
		/// </summary>
		private void menuItem_Click(object sender, System.EventArgs e)
		{
			MenuItem mi = (MenuItem) sender;
			mi.Checked = !mi.Checked;
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			SearchTrades();
		}

		/// <summary>
		/// Escapes text for a LIKE pattern in a DataTable filter: brackets, asterisks and percent
		/// signs are wrapped in brackets, and single quotes are doubled. For example, "5%'A"
		/// becomes "5[%]''A".
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char ch in value)
			{
				if (ch == '[' || ch == ']' || ch == '*' || ch == '%')
					sb.Append('[').Append(ch).Append(']');
				else if (ch == '\'')
					sb.Append("''");
				else
					sb.Append(ch);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Searches for the escaped text as a substring across every contract list that was loaded,
		/// adding stocks first, then Taiwan futures, then world futures to dtTempChoose.
		/// </summary>
		private void SearchTrades()
		{
			if (txtSearch.Text == "")
			{
				MessageBox.Show(LocalString.GetString("請輸入字串"));
				return;
			}
			// Selecting the search-results entry runs the market handler, which clears the group
			// list. If no item matches, FindString returns -1 and the selection is cleared
			// instead.
			comboBoxSortMarket.SelectedIndex = comboBoxSortMarket.FindString(LocalString.GetString("搜尋結果"));
			dtTempChoose.Clear();
			
			DataRow[] drs;
			int SearchCount = 0;
			string searchText = EscapeLikeValue(txtSearch.Text);

			if (dsStock != null)
			{
				drs = dsStock.Tables[0].Select("stockcode like '%" + searchText + "%' OR stockname like '%" + searchText + "%'");
				SearchCount = SearchCount + drs.Length;
				for(int i = 0; i < drs.Length; i++)
					AddNewStockRow(drs[i]);
			}

			if (dsTaiwanFuture != null)
			{
				drs = dsTaiwanFuture.Tables[0].Select("eng_FutureName like '%" + searchText + "%' OR FutureName like '%" + searchText + "%'");
				SearchCount = SearchCount + drs.Length;
				for(int i = 0; i < drs.Length; i++)
					AddNewFutureRow(drs[i]);
			}

			if (dsWorldFuture != null)
			{
				drs = dsWorldFuture.Tables[0].Select("Org_FutureName like '%" + searchText + "%' OR FutureFullName like '%" + searchText + "%' OR fenreno_code like '%" + searchText + "%'");
				SearchCount = SearchCount + drs.Length;
				for(int i = 0; i < drs.Length; i++)
					AddNewFutureRow(drs[i]);
			}
			
			// The total counts the matches from all three lists, so the message appears only when
			// none of them matched.
			if (SearchCount <=0 )
			{
				MessageBox.Show(LocalString.GetString("無符合條件商品"));
			}
		}

		/// <summary>
		/// Refills the code list for the chosen group. Taiwan futures groups each have their own
		/// filter on dsTaiwanFuture, and every other market is treated as a stock market and
		/// filtered by market and group names. Errors are logged and leave the list empty.
		/// </summary>
		private void listBoxGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				ListBox lb = (ListBox)sender;
				dtTempChoose.Rows.Clear();
				DataRow[] drs;
				string strSelected = this.comboBoxSortMarket.Text;
				switch (strSelected) 
				{
				case "TIM  台灣期交所":
				{
					switch (lb.Text)
					{
						// Some groups use fixed CommodityID or attribute filters, and a few of
						// them are sorted by settlement year and month.
						case "個股選擇權":
							drs = dsTaiwanFuture.Tables[0].Select("attribe = '8'");
							break;
						case "台指":
							drs = dsTaiwanFuture.Tables[0].Select("CommodityID = 'FITX'");
							break;
						case "小指":
							drs = dsTaiwanFuture.Tables[0].Select("CommodityID = 'FIMTX'");
							break;
						case "櫃買":
							drs = dsTaiwanFuture.Tables[0].Select("CommodityID = 'GTF'", "SettlementY,SettlementM");
							break;
						case "非金電":
							drs = dsTaiwanFuture.Tables[0].Select("CommodityID = 'XIF'", "SettlementY,SettlementM");
							break;
						case "台幣金":
							drs = dsTaiwanFuture.Tables[0].Select("CommodityID = 'FITG'", "SettlementY,SettlementM");
							break;
						default:
							// Any other Taiwan group matches the futures name itself or the name
							// followed by "現貨".
							drs = dsTaiwanFuture.Tables[0].Select("Org_FutureName = '" + lb.Text.Replace("'", "''") + "' OR Org_FutureName = '" + lb.Text.Replace("'", "''") + "現貨'");
							break;
					}
					// Holding updates keeps the bound list box from repainting for each added row.
					listBoxCode.BeginUpdate();
					foreach (DataRow dr in drs)
						this.AddNewFutureRow(dr);
					listBoxCode.EndUpdate();
					break;
				}
				default:
				{
					// The market name comes from the combo and the group name from the list; both
					// have their quotes doubled, and the rows are sorted by stock code.
					drs = dsStock.Tables[0].Select("GroupSortName='" + this.comboBoxSortMarket.Text.Replace("'", "''") + "' AND GroupName='" + lb.Text.Replace("'", "''") +"'", "stockcode");
					for(int i = 0; i < drs.Length; i++)
						AddNewStockRow(drs[i]);	
					break;
				}
			}
			this.Cursor = Cursors.Default;
			}
			catch (Exception exc)
			{
				EventLogs.WriteErrorLog(exc.Message.ToString());
			}			
		}
		/// <summary>
		/// Lets the caller decide, after the dialog closes, whether to reload alarms; it is true
		/// only after OK.
		/// </summary>
		public bool IsReflash
		{
			get{return mReflash;}
		}

		/// <summary>
		/// Opens the alarm parameter dialog modally, owned by this form, using its icon and placed
		/// at the top-left corner of the screen.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			SetupAlarmInformationForm SetupAlarmInformation;
			SetupAlarmInformation = new SetupAlarmInformationForm(mUserInfo); 
			SetupAlarmInformation.Owner = this;
			SetupAlarmInformation.Icon = Icon;
			SetupAlarmInformation.Left = 0;
			SetupAlarmInformation.Top = 0;
			SetupAlarmInformation.ShowDialog();		
		}

		/// <summary>
		/// Owner-drawn menu item that draws its caption in blue and sizes itself from the caption's
		/// measured width.
		/// </summary>
		private class IconMenuItem:MenuItem
		{
			System.Drawing.Font fnt = new Font("新細明體",12);
			protected override void OnDrawItem(DrawItemEventArgs e)
			{				
				// The caption is drawn two pixels in from the item's bounds.
				e.Graphics.DrawString(this.Text, fnt, new System.Drawing.SolidBrush(System.Drawing.Color.Blue), e.Bounds.X + 2, e.Bounds.Y + 2);
			}
			
			protected override void OnMeasureItem(MeasureItemEventArgs e)
			{
				e.ItemHeight = 20;
				// The width is the measured text width plus 10, rounded to an integer: a caption
				// measuring 60.4 pixels gives 70. The height is fixed at 20.
				e.ItemWidth = Convert.ToInt32(e.Graphics.MeasureString(Text, fnt).Width + 10);
			}
		}
	}
}
