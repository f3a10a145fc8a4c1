/*
 * Lets the user build up to ten named watch lists of stocks and futures and saves them to
 * UserChooseList.xml. On load, the market combo is filled, the lists are read from the XML file
 * (or created empty), and each list is bound to a tab. Choosing a market, and then a group within
 * it, fills the candidate table dtTempChoose shown in listBoxCode. The add button, double-click
 * and drag-drop copy the selected candidates into the table of the current tab, where rows can be
 * moved, removed or cleared. OK writes every list back to the file and sets IsReflash. Tab index N
 * always refers to dsChooseList.Tables[N].
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Jalnotec.Stocks;
using Jalnotec.Common;
using Jalnotec.UI;
using Jalnotec.Messages;
using DALREBEX.GALDELOR;
using GlobalVInfo = DALREBEX.GALDELOR.GlobalVInfo;

namespace Robot
{
	/// <summary>
	/// SetupOptionalForm 的摘要描述。
	/// </summary>
	public class SetupOptionalForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Reference DataSets taken from GlobalVInfo.ReferenceData by initialGoodsDataSet. The
		/// stock ones are null when the Taiwan stock market is disabled, and every query below
		/// reads Tables[0] of each set.
		/// </summary>
		private System.Data.DataSet dsStock;
		private System.Data.DataSet dsTaiwanFuture;
		private System.Data.DataSet dsWorldFuture;
		/// <summary>
		/// Holds one table per tab, read from and written to UserChooseList.xml; table names double
		/// as tab captions.
		/// </summary>
		private System.Data.DataSet dsChooseList;
		private System.Data.DataSet dsStockIndex;
		/// <summary>
		/// Filled only when Load creates fresh tables because no XML file exists; otherwise its
		/// slots stay null.
		/// </summary>
		private System.Data.DataTable[] dtChooseList = new DataTable[10];
		/// <summary>
		/// Candidate rows bound to listBoxCode, with the same columns as the list tables but no
		/// unique constraint, so AddSelectGoods can copy them column by column.
		/// </summary>
		private System.Data.DataTable dtTempChoose;

		/// <summary>
		/// Serialized keep lists built by SortGoods and exposed by the properties at the end of the
		/// class; null until SortGoods has run.
		/// </summary>
		private byte[] mKeepListTaiwanStock;
		private byte[] mKeepListTaiwanFuture;
		private byte[] mKeepListWorldFuture;
		/// <summary>
		/// Set true by OK and false by Cancel; callers read it through IsReflash.
		/// </summary>
		private bool mReflash = false;

		private System.Windows.Forms.GroupBox groupBoxKind;
		private System.Windows.Forms.GroupBox groupBoxSetup;
		private System.Windows.Forms.ComboBox comboBoxSortMarket;
		private System.Windows.Forms.ListBox listBoxGroup;
		private System.Windows.Forms.ListBox listBoxCode;
		private System.Windows.Forms.Label labSearch;
		private System.Windows.Forms.TextBox txtSearch;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCanel;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDel;
		private System.Windows.Forms.StatusBar sBar;
		private System.Windows.Forms.Button btnRenew;
		private System.Windows.Forms.TabControl tabChoose;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.Button btnMoveDown;
		private System.Windows.Forms.Button btnMoveUp;
		private System.Windows.Forms.TabPage tabPage6;
		private System.Windows.Forms.TabPage tabPage7;
		private System.Windows.Forms.TabPage tabPage8;
		private System.Windows.Forms.TabPage tabPage9;
		private System.Windows.Forms.TabPage tabPage10;
		private System.Windows.Forms.ListBox listBoxChoose;
		private System.Windows.Forms.TextBox textBoxBigAmountOrderKind;
		private System.Windows.Forms.Button btnDelSelect;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Button btnChangeName;
		private System.ComponentModel.IContainer components;

		public SetupOptionalForm()
		{
			InitializeComponent();			

			// Replaces the tooltip text set in InitializeComponent with a localized string.
			toolTip.SetToolTip(tabChoose, LocalString.GetString("按兩下可以修改自選股名稱"));
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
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

		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupOptionalForm));
			this.groupBoxKind = new System.Windows.Forms.GroupBox();
			this.btnRenew = new System.Windows.Forms.Button();
			this.btnSearch = new System.Windows.Forms.Button();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.labSearch = new System.Windows.Forms.Label();
			this.listBoxCode = new System.Windows.Forms.ListBox();
			this.listBoxGroup = new System.Windows.Forms.ListBox();
			this.comboBoxSortMarket = new System.Windows.Forms.ComboBox();
			this.groupBoxSetup = new System.Windows.Forms.GroupBox();
			this.btnChangeName = new System.Windows.Forms.Button();
			this.btnMoveDown = new System.Windows.Forms.Button();
			this.btnDelSelect = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnMoveUp = new System.Windows.Forms.Button();
			this.tabChoose = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.tabPage6 = new System.Windows.Forms.TabPage();
			this.tabPage7 = new System.Windows.Forms.TabPage();
			this.tabPage8 = new System.Windows.Forms.TabPage();
			this.tabPage9 = new System.Windows.Forms.TabPage();
			this.tabPage10 = new System.Windows.Forms.TabPage();
			this.btnCanel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.listBoxChoose = new System.Windows.Forms.ListBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDel = new System.Windows.Forms.Button();
			this.sBar = new System.Windows.Forms.StatusBar();
			this.textBoxBigAmountOrderKind = new System.Windows.Forms.TextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.groupBoxKind.SuspendLayout();
			this.groupBoxSetup.SuspendLayout();
			this.tabChoose.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxKind
			// 
			this.groupBoxKind.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.groupBoxKind.Controls.Add(this.btnRenew);
			this.groupBoxKind.Controls.Add(this.btnSearch);
			this.groupBoxKind.Controls.Add(this.txtSearch);
			this.groupBoxKind.Controls.Add(this.labSearch);
			this.groupBoxKind.Controls.Add(this.listBoxCode);
			this.groupBoxKind.Controls.Add(this.listBoxGroup);
			this.groupBoxKind.Controls.Add(this.comboBoxSortMarket);
			this.groupBoxKind.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxKind.Location = new System.Drawing.Point(5, 8);
			this.groupBoxKind.Name = "groupBoxKind";
			this.groupBoxKind.Size = new System.Drawing.Size(257, 557);
			this.groupBoxKind.TabIndex = 0;
			this.groupBoxKind.TabStop = false;
			this.groupBoxKind.Text = "商品總覽";
			// 
			// btnRenew
			// 
			this.btnRenew.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnRenew.Location = new System.Drawing.Point(194, 28);
			this.btnRenew.Name = "btnRenew";
			this.btnRenew.Size = new System.Drawing.Size(48, 24);
			this.btnRenew.TabIndex = 6;
			this.btnRenew.Text = "更新";
			this.btnRenew.Click += new System.EventHandler(this.btnRenew_Click);
			// 
			// btnSearch
			// 
			this.btnSearch.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnSearch.Location = new System.Drawing.Point(143, 28);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(44, 24);
			this.btnSearch.TabIndex = 5;
			this.btnSearch.Text = "搜尋";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// txtSearch
			// 
			this.txtSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSearch.Location = new System.Drawing.Point(57, 29);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(80, 22);
			this.txtSearch.TabIndex = 4;
			this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
			// 
			// labSearch
			// 
			this.labSearch.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labSearch.Location = new System.Drawing.Point(8, 32);
			this.labSearch.Name = "labSearch";
			this.labSearch.Size = new System.Drawing.Size(48, 16);
			this.labSearch.TabIndex = 3;
			this.labSearch.Text = "搜尋：";
			// 
			// listBoxCode
			// 
			this.listBoxCode.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.listBoxCode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listBoxCode.ItemHeight = 16;
			this.listBoxCode.Location = new System.Drawing.Point(9, 284);
			this.listBoxCode.Name = "listBoxCode";
			this.listBoxCode.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxCode.Size = new System.Drawing.Size(242, 260);
			this.listBoxCode.TabIndex = 2;
			this.listBoxCode.SelectedIndexChanged += new System.EventHandler(this.listBoxCode_SelectedIndexChanged);
			this.listBoxCode.DoubleClick += new System.EventHandler(this.listBoxCode_DoubleClick);
			this.listBoxCode.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxCode_MouseDown);
			// 
			// listBoxGroup
			// 
			this.listBoxGroup.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listBoxGroup.ItemHeight = 16;
			this.listBoxGroup.Location = new System.Drawing.Point(9, 96);
			this.listBoxGroup.Name = "listBoxGroup";
			this.listBoxGroup.Size = new System.Drawing.Size(242, 180);
			this.listBoxGroup.TabIndex = 1;
			this.listBoxGroup.SelectedIndexChanged += new System.EventHandler(this.listBoxGroup_SelectedIndexChanged);
			// 
			// comboBoxSortMarket
			// 
			this.comboBoxSortMarket.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboBoxSortMarket.Location = new System.Drawing.Point(9, 64);
			this.comboBoxSortMarket.MaxDropDownItems = 20;
			this.comboBoxSortMarket.Name = "comboBoxSortMarket";
			this.comboBoxSortMarket.Size = new System.Drawing.Size(233, 24);
			this.comboBoxSortMarket.TabIndex = 0;
			this.comboBoxSortMarket.SelectedIndexChanged += new System.EventHandler(this.comboBoxSortMarket_SelectedIndexChanged);
			// 
			// groupBoxSetup
			// 
			this.groupBoxSetup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.groupBoxSetup.Controls.Add(this.btnChangeName);
			this.groupBoxSetup.Controls.Add(this.btnMoveDown);
			this.groupBoxSetup.Controls.Add(this.btnDelSelect);
			this.groupBoxSetup.Controls.Add(this.btnClear);
			this.groupBoxSetup.Controls.Add(this.btnMoveUp);
			this.groupBoxSetup.Controls.Add(this.tabChoose);
			this.groupBoxSetup.Controls.Add(this.btnCanel);
			this.groupBoxSetup.Controls.Add(this.btnOK);
			this.groupBoxSetup.Controls.Add(this.listBoxChoose);
			this.groupBoxSetup.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxSetup.Location = new System.Drawing.Point(305, 8);
			this.groupBoxSetup.Name = "groupBoxSetup";
			this.groupBoxSetup.Size = new System.Drawing.Size(368, 557);
			this.groupBoxSetup.TabIndex = 1;
			this.groupBoxSetup.TabStop = false;
			this.groupBoxSetup.Text = "自選商品設定";
			// 
			// btnChangeName
			// 
			this.btnChangeName.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnChangeName.Location = new System.Drawing.Point(254, 304);
			this.btnChangeName.Name = "btnChangeName";
			this.btnChangeName.Size = new System.Drawing.Size(107, 24);
			this.btnChangeName.TabIndex = 11;
			this.btnChangeName.Text = "修改自選名稱";
			this.btnChangeName.Click += new System.EventHandler(this.btnChangeName_Click);
			// 
			// btnMoveDown
			// 
			this.btnMoveDown.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnMoveDown.Location = new System.Drawing.Point(268, 173);
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.Size = new System.Drawing.Size(75, 23);
			this.btnMoveDown.TabIndex = 8;
			this.btnMoveDown.Text = "下移一筆";
			this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
			// 
			// btnDelSelect
			// 
			this.btnDelSelect.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnDelSelect.Location = new System.Drawing.Point(268, 206);
			this.btnDelSelect.Name = "btnDelSelect";
			this.btnDelSelect.Size = new System.Drawing.Size(75, 24);
			this.btnDelSelect.TabIndex = 10;
			this.btnDelSelect.Text = "刪除選擇";
			this.btnDelSelect.Click += new System.EventHandler(this.btnDelSelect_Click);
			// 
			// btnClear
			// 
			this.btnClear.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnClear.Location = new System.Drawing.Point(268, 237);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(75, 24);
			this.btnClear.TabIndex = 5;
			this.btnClear.Text = "清除全部";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnMoveUp
			// 
			this.btnMoveUp.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnMoveUp.Location = new System.Drawing.Point(268, 143);
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.Size = new System.Drawing.Size(75, 24);
			this.btnMoveUp.TabIndex = 7;
			this.btnMoveUp.Text = "上移一筆";
			this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
			// 
			// tabChoose
			// 
			this.tabChoose.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabChoose.Controls.Add(this.tabPage1);
			this.tabChoose.Controls.Add(this.tabPage2);
			this.tabChoose.Controls.Add(this.tabPage3);
			this.tabChoose.Controls.Add(this.tabPage4);
			this.tabChoose.Controls.Add(this.tabPage5);
			this.tabChoose.Controls.Add(this.tabPage6);
			this.tabChoose.Controls.Add(this.tabPage7);
			this.tabChoose.Controls.Add(this.tabPage8);
			this.tabChoose.Controls.Add(this.tabPage9);
			this.tabChoose.Controls.Add(this.tabPage10);
			this.tabChoose.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tabChoose.Location = new System.Drawing.Point(16, 24);
			this.tabChoose.Name = "tabChoose";
			this.tabChoose.SelectedIndex = 0;
			this.tabChoose.Size = new System.Drawing.Size(342, 28);
			this.tabChoose.TabIndex = 6;
			this.toolTip.SetToolTip(this.tabChoose, "按滑鼠左鍵兩下修改自選股名稱");
			this.tabChoose.DoubleClick += new System.EventHandler(this.tabChoose_DoubleClick);
			this.tabChoose.SelectedIndexChanged += new System.EventHandler(this.tabChoose_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.tabPage1.Location = new System.Drawing.Point(4, 28);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(334, 0);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "自選1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.tabPage2.Location = new System.Drawing.Point(4, 28);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(334, 0);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "自選2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// tabPage3
			// 
			this.tabPage3.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.tabPage3.Location = new System.Drawing.Point(4, 28);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(334, 0);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "自選3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// tabPage4
			// 
			this.tabPage4.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.tabPage4.Location = new System.Drawing.Point(4, 28);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(334, 0);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "自選4";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// tabPage5
			// 
			this.tabPage5.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.tabPage5.Location = new System.Drawing.Point(4, 28);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(334, 0);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.Text = "自選5";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// tabPage6
			// 
			this.tabPage6.Location = new System.Drawing.Point(4, 28);
			this.tabPage6.Name = "tabPage6";
			this.tabPage6.Size = new System.Drawing.Size(334, 0);
			this.tabPage6.TabIndex = 5;
			this.tabPage6.Text = "自選6";
			this.tabPage6.UseVisualStyleBackColor = true;
			// 
			// tabPage7
			// 
			this.tabPage7.Location = new System.Drawing.Point(4, 28);
			this.tabPage7.Name = "tabPage7";
			this.tabPage7.Size = new System.Drawing.Size(334, 0);
			this.tabPage7.TabIndex = 6;
			this.tabPage7.Text = "自選7";
			this.tabPage7.UseVisualStyleBackColor = true;
			// 
			// tabPage8
			// 
			this.tabPage8.Location = new System.Drawing.Point(4, 28);
			this.tabPage8.Name = "tabPage8";
			this.tabPage8.Size = new System.Drawing.Size(334, 0);
			this.tabPage8.TabIndex = 7;
			this.tabPage8.Text = "自選8";
			this.tabPage8.UseVisualStyleBackColor = true;
			// 
			// tabPage9
			// 
			this.tabPage9.Location = new System.Drawing.Point(4, 28);
			this.tabPage9.Name = "tabPage9";
			this.tabPage9.Size = new System.Drawing.Size(334, 0);
			this.tabPage9.TabIndex = 8;
			this.tabPage9.Text = "自選9";
			this.tabPage9.UseVisualStyleBackColor = true;
			// 
			// tabPage10
			// 
			this.tabPage10.Location = new System.Drawing.Point(4, 28);
			this.tabPage10.Name = "tabPage10";
			this.tabPage10.Size = new System.Drawing.Size(334, 0);
			this.tabPage10.TabIndex = 9;
			this.tabPage10.Text = "自選10";
			this.tabPage10.UseVisualStyleBackColor = true;
			// 
			// btnCanel
			// 
			this.btnCanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.btnCanel.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnCanel.Location = new System.Drawing.Point(94, 529);
			this.btnCanel.Name = "btnCanel";
			this.btnCanel.Size = new System.Drawing.Size(63, 23);
			this.btnCanel.TabIndex = 2;
			this.btnCanel.Text = "取消";
			this.btnCanel.Click += new System.EventHandler(this.btnCanel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.btnOK.Location = new System.Drawing.Point(12, 528);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(63, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "確定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// listBoxChoose
			// 
			this.listBoxChoose.AllowDrop = true;
			this.listBoxChoose.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.listBoxChoose.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listBoxChoose.ItemHeight = 16;
			this.listBoxChoose.Location = new System.Drawing.Point(7, 54);
			this.listBoxChoose.Name = "listBoxChoose";
			this.listBoxChoose.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxChoose.Size = new System.Drawing.Size(239, 468);
			this.listBoxChoose.TabIndex = 9;
			this.listBoxChoose.SelectedIndexChanged += new System.EventHandler(this.listBoxChoose_SelectedIndexChanged);
			this.listBoxChoose.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgChoose_DragDrop);
			this.listBoxChoose.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgChoose_DragEnter);
			this.listBoxChoose.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgChoose_KeyDown);
			// 
			// btnAdd
			// 
			this.btnAdd.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAdd.Location = new System.Drawing.Point(268, 248);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(35, 26);
			this.btnAdd.TabIndex = 4;
			this.btnAdd.Text = ">>";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDel
			// 
			this.btnDel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDel.Location = new System.Drawing.Point(268, 289);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new System.Drawing.Size(35, 26);
			this.btnDel.TabIndex = 5;
			this.btnDel.Text = "<<";
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			// 
			// sBar
			// 
			this.sBar.Location = new System.Drawing.Point(0, 575);
			this.sBar.Name = "sBar";
			this.sBar.Size = new System.Drawing.Size(678, 22);
			this.sBar.TabIndex = 6;
			// 
			// textBoxBigAmountOrderKind
			// 
			this.textBoxBigAmountOrderKind.Location = new System.Drawing.Point(0, 0);
			this.textBoxBigAmountOrderKind.Name = "textBoxBigAmountOrderKind";
			this.textBoxBigAmountOrderKind.Size = new System.Drawing.Size(100, 22);
			this.textBoxBigAmountOrderKind.TabIndex = 0;
			// 
			// SetupOptionalForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(678, 597);
			this.Controls.Add(this.sBar);
			this.Controls.Add(this.btnDel);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.groupBoxSetup);
			this.Controls.Add(this.groupBoxKind);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SetupOptionalForm";
			this.ShowInTaskbar = false;
			this.Text = "自選商品設定";
			this.Load += new System.EventHandler(this.SetupOptionalForm_Load);
			this.groupBoxKind.ResumeLayout(false);
			this.groupBoxKind.PerformLayout();
			this.groupBoxSetup.ResumeLayout(false);
			this.tabChoose.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region 程式進入點及事件
		/// <summary>
		/// Order matters here: the reference sets must be loaded and dtTempChoose created before
		/// SelectedIndex is set at the end, because that fires
		/// comboBoxSortMarket_SelectedIndexChanged, which reads them.
		/// </summary>
		private void SetupOptionalForm_Load(object sender, System.EventArgs e)
		{
			for(int i=0;i<FutureMarkets.Items.Count;i++)
			{
				MarketItem marItem=(MarketItem)FutureMarkets.Items[i];

				// With the Taiwan stock market disabled, the three stock-related markets are left
				// out of the combo; markets flagged Hot are never listed.
				if(!Jalnotec.Common.AppSets.EnabledTaiwanStockMarket && (marItem.Name.Contains("上市分類") || marItem.Name.Contains("上櫃分類") || marItem.Name.Contains("加權指數")))
					continue;

				if(!marItem.Hot)
				{
					comboBoxSortMarket.Items.Add(marItem);
				}
			}
			try
			{
				initialGoodsDataSet();
				dsChooseList = new DataSet("dsChooseList");
				// First run: builds ten empty tables named "自選0" to "自選9".
				if(!System.IO.File.Exists("UserChooseList.xml"))
				{
					for (int i=0;i<10;++i)
					{
						dtChooseList[i] = new DataTable("自選"+i.ToString());
						AddColumns(dtChooseList[i]);
						// The first seven columns (StockCode through StrikePrice) form a unique
						// key, so the same commodity cannot appear twice in one list;
						// AddSelectGoods reports the resulting ConstraintException.
						DataColumn [] pk= new DataColumn[7];
						pk[0] = dtChooseList[i].Columns[0];
						pk[1] = dtChooseList[i].Columns[1];
						pk[2] = dtChooseList[i].Columns[2];
						pk[3] = dtChooseList[i].Columns[3];
						pk[4] = dtChooseList[i].Columns[4];
						pk[5] = dtChooseList[i].Columns[5];
						pk[6] = dtChooseList[i].Columns[6];
						UniqueConstraint constraint = new UniqueConstraint(pk);
						dtChooseList[i].Constraints.Add(constraint);
						dsChooseList.Tables.Add(dtChooseList[i]);
					}
				}
				// Besides feeding listBoxCode, this table's column set is the reference schema for
				// the upgrade check below.
				dtTempChoose = new DataTable("TempChoose");
				AddColumns(dtTempChoose);
				dsChooseList.BeginInit();
				// ReadSchema restores the saved table names and column types, so renamed lists
				// keep their names.
				if(System.IO.File.Exists("UserChooseList.xml"))
					dsChooseList.ReadXml(@"UserChooseList.xml", XmlReadMode.ReadSchema);
				dsChooseList.EndInit();

				/* 由於發行初期的xml table欄位不齊全，造成後來升級存取不到新的欄位，所以加以檢查 */
				if(dsChooseList!=null && dsChooseList.Tables.Count>0 && dsChooseList.Tables[0].Columns.Count!=dtTempChoose.Columns.Count)
				{
					// Each missing column is added to every table. Existing rows get 0 for Int32
					// columns and "" for String columns, while Boolean and Single columns stay
					// DBNull. The check only compares the first table's column count.
					for(int t=0;t<dsChooseList.Tables.Count;t++)
					{
						for(int c=0;c<dtTempChoose.Columns.Count;c++)
						{
							if(!dsChooseList.Tables[t].Columns.Contains(dtTempChoose.Columns[c].ColumnName))
							{
								dsChooseList.Tables[t].Columns.Add(dtTempChoose.Columns[c].ColumnName,dtTempChoose.Columns[c].DataType);
								foreach(DataRow row in dsChooseList.Tables[t].Rows)
								{
									if(dtTempChoose.Columns[c].DataType==typeof(System.Int32))
									{
										row[dtTempChoose.Columns[c].ColumnName] = 0;
									}
									else if(dtTempChoose.Columns[c].DataType==typeof(System.String))
									{
										row[dtTempChoose.Columns[c].ColumnName] = "";
									};
								}
							}
						}
					}
				}
				
				if(dsChooseList !=null)
				{
					for(int tableIndex=0;tableIndex<dsChooseList.Tables.Count;tableIndex++)
					{
						// Any table left without a constraint after loading gets the same
						// seven-column key used for fresh tables.
						if(dsChooseList.Tables[tableIndex].Constraints.Count<=0)
						{
							DataColumn [] pkNew= new DataColumn[7];
							pkNew[0] = dsChooseList.Tables[tableIndex].Columns[0];
							pkNew[1] = dsChooseList.Tables[tableIndex].Columns[1];
							pkNew[2] = dsChooseList.Tables[tableIndex].Columns[2];
							pkNew[3] = dsChooseList.Tables[tableIndex].Columns[3];
							pkNew[4] = dsChooseList.Tables[tableIndex].Columns[4];
							pkNew[5] = dsChooseList.Tables[tableIndex].Columns[5];
							pkNew[6] = dsChooseList.Tables[tableIndex].Columns[6];
							UniqueConstraint constraintNew = new UniqueConstraint(pkNew);
							dsChooseList.Tables[tableIndex].Constraints.Add(constraintNew);
						}					
					}


					// Tabs with no matching table get a localized "自選股" caption plus the index.
					// For example, a file with 8 tables leaves tabs 8 and 9 as "自選股8" and "自選股9",
					// and tabChoose_SelectedIndexChanged unbinds the list for them.
					for(int tabIndex=0;tabIndex<tabChoose.TabPages.Count;tabIndex++)
					{
						if(tabIndex>=dsChooseList.Tables.Count)
						{
							tabChoose.TabPages[tabIndex].Text = LocalString.GetString("自選股") + tabIndex.ToString();	
						}
						else
						{
							tabChoose.TabPages[tabIndex].Text = dsChooseList.Tables[tabIndex].TableName;
						}
					}
					// The list box always starts on table 0, matching tabChoose.SelectedIndex = 0.
					// With no tables this throws, and the catch below logs it.
					listBoxChoose.DataSource = dsChooseList.Tables[0];
					listBoxChoose.DisplayMember = "DisplayName";

					listBoxCode.DataSource = dtTempChoose;
					listBoxCode.DisplayMember = "DisplayName";
					if(comboBoxSortMarket.Items.Count>0)
					{
						comboBoxSortMarket.Text = comboBoxSortMarket.Items[0].ToString();
						// Setting the index fires the combo handler, which fills the group or
						// candidate list for the first market.
						comboBoxSortMarket.SelectedIndex = 0;
					}
				
				}
			}
			catch (System.Exception exc)	// handle all exceptions in event handler
			{
				// Any failure during load is only logged; the form stays open in whatever state it
				// reached.
				EventLogs.WriteErrorLog(exc.Message.ToString());	// log exception message
			}
		}
		#endregion 程式進入點

		#region Method
		/// <summary>
		/// Columns are also read and written by position elsewhere: 0 StockCode, 1 ExchangeID
		/// through 6 StrikePrice, 7 cName, 9 DisplayName. New columns must therefore be appended,
		/// not inserted, and the first seven form the unique key.
		/// </summary>
		private void AddColumns(DataTable dt)
		{
			dt.Columns.Add("StockCode",typeof(System.String));
			dt.Columns.Add("ExchangeID",typeof(System.String));
			dt.Columns.Add("CommodityID",typeof(System.String));
			dt.Columns.Add("Options",typeof(System.String));
			dt.Columns.Add("SettlementY",typeof(System.String));
			dt.Columns.Add("SettlementM",typeof(System.String));	
			dt.Columns.Add("StrikePrice",typeof(System.String));
			dt.Columns.Add("cName",typeof(System.String));
			dt.Columns.Add("CID",typeof(System.Int32));
			dt.Columns.Add("DisplayName",typeof(System.String));
			dt.Columns.Add("UnderPriceEnable",typeof(System.Boolean));
			dt.Columns.Add("UnderPrice",typeof(System.Single));
			dt.Columns.Add("UnderPriceOrderKind",typeof(System.String));
			dt.Columns.Add("UnderPriceLot",typeof(System.Int32));
			dt.Columns.Add("OverPriceEnable",typeof(System.Boolean));
			dt.Columns.Add("OverPrice",typeof(System.Single));
			dt.Columns.Add("OverPriceOrderKind",typeof(System.String));
			dt.Columns.Add("OverPriceLot",typeof(System.Int32));
			dt.Columns.Add("BigAmountEnable",typeof(System.Boolean));
			dt.Columns.Add("BigAmount",typeof(System.Single));
			dt.Columns.Add("BigAmountOrderKind",typeof(System.String));
			dt.Columns.Add("BigAmountLot",typeof(System.Int32));
		}

		private void initialGoodsDataSet()
		{
			// The stock and index sets stay null unless the Taiwan stock market is enabled, which
			// also gates the stock branches of the handlers below.
			if (GlobalVInfo.ReferenceData.dtStockIndex != null && Jalnotec.Common.AppSets.EnabledTaiwanStockMarket)
				this.dsStockIndex = GlobalVInfo.ReferenceData.dtStockIndex.DataSet;
			else
				this.dsStockIndex = null;
			if (GlobalVInfo.ReferenceData.dtStock != null && Jalnotec.Common.AppSets.EnabledTaiwanStockMarket)
				this.dsStock = GlobalVInfo.ReferenceData.dtStock.DataSet;
			else
				this.dsStock = null;
			if (GlobalVInfo.ReferenceData.dtTaiwanFuture != null)
				this.dsTaiwanFuture = GlobalVInfo.ReferenceData.dtTaiwanFuture.DataSet;
			else
				this.dsTaiwanFuture = null;
			if (GlobalVInfo.ReferenceData.dtWorldFuture != null)
				this.dsWorldFuture = GlobalVInfo.ReferenceData.dtWorldFuture.DataSet;
			else
				this.dsWorldFuture = null;
		}

		/// <summary>
		/// Dispatches on the combo's display text, so each case must match the MarketItem text
		/// exactly. Some cases fill the candidate list directly; others only fill listBoxGroup and
		/// leave the candidates to listBoxGroup_SelectedIndexChanged.
		/// </summary>
		private void comboBoxSortMarket_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cb = (ComboBox)sender;
			listBoxGroup.Items.Clear();
			try
			{
				// Errors while clearing the candidate rows are ignored so the handler always goes
				// on to refill.
				dtTempChoose.Rows.Clear();
			}
			catch(Exception)	{}
			DataRow[] rows;
			switch(cb.Text)
			{
				case "TIM  股票期":
					if (dsTaiwanFuture == null) break;
					rows = dsTaiwanFuture.Tables[0].Select("CommType = 1", "rank");
					// BeginUpdate/EndUpdate suppress repainting while rows are added one by one.
					listBoxCode.BeginUpdate();
					for(int i=0;i<rows.Length;i++)
					{
						AddNewFutureRow(rows[i]);
					}
					listBoxCode.EndUpdate();
					break;

				case "CBOT 芝加哥期貨交易所":
					if (dsWorldFuture == null) break;
					// The concatenation yields a filter of five ExchangeID equality tests joined
					// by OR, sorted by the listed columns.
					rows = dsWorldFuture.Tables[0].Select("ExchangeID ='" +"12f' OR ExchangeID ='13' OR ExchangeID ='15b' OR ExchangeID ='17e' OR ExchangeID ='0Aw'","Spot_exh, Spot_code,ExchangeID,CommodityID,SettlementY,SettlementM,Options");
					for(int i=0;i<rows.Length;i++)
					{
						AddNewFutureRow(rows[i]);
					}
					break;
   
				case "CME  芝加哥商業交易所":
					if (dsWorldFuture == null) break;
					rows = dsWorldFuture.Tables[0].Select("ExchangeID ='" +"10' OR ExchangeID ='0Bl' OR ExchangeID ='0Bf' OR ExchangeID ='0Av' OR ExchangeID ='0Az'","FutureName");

					for(int i=0;i<rows.Length;i++)
					{
						AddNewFutureRow(rows[i]);
					}
					break;
				case "SGX  新加坡交易所":
					if (dsWorldFuture == null) break;
					rows = dsWorldFuture.Tables[0].Select("ExchangeID ='16s' OR ExchangeID = '16z'","FutureName");
					for(int i=0;i<rows.Length;i++)
					{
						AddNewFutureRow(rows[i]);
					}
					break;
				case "TOCOM東工交易所":
					if (dsWorldFuture == null) break;
					rows = dsWorldFuture.Tables[0].Select("ExchangeID ='FFz'","FutureName");
					for(int i=0;i<rows.Length;i++)
					{
						AddNewFutureRow(rows[i]);
					}
					break;
				case "HKFE 香港交易所":
					if (dsWorldFuture == null) break;
					rows = dsWorldFuture.Tables[0].Select("ExchangeID ='FFu' OR ExchangeID = 'FFt' OR ExchangeID = 'FFv'","FutureName");
					for(int i=0;i<rows.Length;i++)
					{
						AddNewFutureRow(rows[i]);
					}
					break;
				case "OSE  大阪交易所":
					if (dsWorldFuture == null) break;
					rows = dsWorldFuture.Tables[0].Select("ExchangeID ='FFr' OR ExchangeID ='FFs'","FutureName");
					for(int i=0;i<rows.Length;i++)
					{
						AddNewFutureRow(rows[i]);
					}
					break;
				case "NYMEX紐約商業交易所":
					if (dsWorldFuture == null) break;
					rows = dsWorldFuture.Tables[0].Select("ExchangeID ='FFa'","FutureName");
					for(int i=0;i<rows.Length;i++)
					{
						AddNewFutureRow(rows[i]);
					}
					break;
				case "NYBOT紐約期貨交易所":
					if (dsWorldFuture == null) break;
					rows = dsWorldFuture.Tables[0].Select("ExchangeID ='FFy'","FutureName");
					for(int i=0;i<rows.Length;i++)
					{
						AddNewFutureRow(rows[i]);
					}
					break;
				case "LIFFE倫敦金融交易所":
					if (dsWorldFuture == null) break;
					rows = dsWorldFuture.Tables[0].Select("ExchangeID ='FFb' OR ExchangeID ='FFd'","FutureName");
					for(int i=0;i<rows.Length;i++)
					{
						AddNewFutureRow(rows[i]);
					}
					break;
				case "Eurex歐洲期貨交易所":
					if (dsWorldFuture == null) break;
					rows = dsWorldFuture.Tables[0].Select("ExchangeID ='FFc'","FutureName");
					for(int i=0;i<rows.Length;i++)
					{
						AddNewFutureRow(rows[i]);
					}
					break;
				case "LME  倫敦金屬期貨交易所":
					if (dsWorldFuture == null) break;
					rows = dsWorldFuture.Tables[0].Select("ExchangeID ='1Db'","FutureName");
					for(int i=0;i<rows.Length;i++)
					{
						AddNewFutureRow(rows[i]);
					}
					break;

				// Only group names are listed here. The matching rows are chosen in
				// listBoxGroup_SelectedIndexChanged, whose inner switch compares against these
				// untranslated literals, so a group matches its case only when GetString returns
				// the name unchanged.
				case "TIM  台灣期交所":
					listBoxGroup.Items.Add(LocalString.GetString("台指"));
					listBoxGroup.Items.Add(LocalString.GetString("小指"));
					listBoxGroup.Items.Add(LocalString.GetString("電子")); 
					listBoxGroup.Items.Add(LocalString.GetString("金融")); 
					listBoxGroup.Items.Add(LocalString.GetString("櫃買")); 
					listBoxGroup.Items.Add(LocalString.GetString("股票期"));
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
					listBoxGroup.Items.Add(LocalString.GetString("黃金權"));
					listBoxGroup.Items.Add(LocalString.GetString("個股選擇權"));
					break;
   
				// Every row of the index table becomes a stock candidate, in table order.
				case "加權指數":
					if (!Jalnotec.Common.AppSets.EnabledTaiwanStockMarket) break;
					if (dsStockIndex == null) break;
					for(int i=0;i<dsStockIndex.Tables[0].Rows.Count;++i)
					{
						AddNewStockRow(dsStockIndex.Tables[0].Rows[i]);
					}
					break;
				case "上市分類":
				case "上櫃分類":
					// These branches return rather than break, leaving both lists cleared.
					if(!Jalnotec.Common.AppSets.EnabledTaiwanStockMarket) return;
					if (dsStock == null) return;
					// Rows are sorted by MasterGroupCode so AddNewStockGroupToGroupList can
					// collapse consecutive rows of the same group.
					rows = dsStock.Tables[0].Select("GroupSortName='"+cb.Text+"'","MasterGroupCode");
					AddNewStockGroupToGroupList(rows,cb.Text);
					break;
				// Any other text, including the "搜尋結果" entry selected by SearchTrades, lists
				// column 3 of every stock row with a matching GroupSortName, one entry per row.
				default:
					if(!Jalnotec.Common.AppSets.EnabledTaiwanStockMarket) return;
					if (dsStock == null) return;
					rows = dsStock.Tables[0].Select("GroupSortName='"+cb.Text+"'");
					for(int i=0;i<rows.Length;i++)
					{
						listBoxGroup.Items.Add(rows[i][3].ToString());
					}
					break;
			}
		}

		/// <summary>
		/// Rebuilds the candidates for the chosen group, using the market text as well as the group
		/// text. With a null reference set, the resulting exception is caught and logged.
		/// </summary>
		private void listBoxGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				ListBox lb = (ListBox)sender;
				dtTempChoose.Rows.Clear();
				DataRow[] rows;
				switch(comboBoxSortMarket.Text)
				{
					case "TIM  台灣期交所":
						switch (lb.Text)
						{
							case "個股選擇權":
								// Rows with both settlement fields 0 are excluded.
								rows = dsTaiwanFuture.Tables[0].Select("attribe = '8' and not (SettlementY=0 and SettlementM=0) ","rank");
								break;
							case "台指":
								rows = dsTaiwanFuture.Tables[0].Select("CommodityID = 'FITX'","rank");
								break;
							case "小指":
								rows = dsTaiwanFuture.Tables[0].Select("CommodityID = 'FIMTX'","rank");
								break;
							case "櫃買":
								rows = dsTaiwanFuture.Tables[0].Select("CommodityID = 'GTF'","rank");
								break;
							case "非金電":
								rows = dsTaiwanFuture.Tables[0].Select("CommodityID = 'XIF'","rank");
								break;
							case "台幣金":
								rows = dsTaiwanFuture.Tables[0].Select("CommodityID = 'FITG'","rank");
								break;
							case "股票期":
								rows = dsTaiwanFuture.Tables[0].Select("CommType = 1","rank");
								break;
							case "台指權":
								// A prefix match, so every Org_FutureName starting with the group
								// text is included, as well as the exact "現貨" variant.
								rows = dsTaiwanFuture.Tables[0].Select("Org_FutureName like '"+lb.Text+"%' OR Org_FutureName = '"+lb.Text+"現貨'","rank");
								break;
							default:
								// For example, group "電子" matches Org_FutureName "電子" or "電子現貨".
								rows = dsTaiwanFuture.Tables[0].Select("Org_FutureName = '"+lb.Text+"' OR Org_FutureName = '"+lb.Text+"現貨'","rank");
								break;
						}
						listBoxCode.BeginUpdate();
						for(int i=0;i<rows.Length;i++)
						{
							AddNewFutureRow(rows[i]);
						}
						listBoxCode.EndUpdate();
						break;

					case "上市分類":
					case "上櫃分類":

						if(!Jalnotec.Common.AppSets.EnabledTaiwanStockMarket) return;
						if (dsStock == null) return;
						rows = dsStock.Tables[0].Select("GroupName='"+lb.Text+"'","stockcode");
			 
						for (int i=0;i<rows.Length;i++)
						{
							this.AddNewStockRow(rows[i]);
						}
						break;
					default:
						if (dsStock != null)
						{
							string columnname="rank";
							// Columns[name] returns null for a missing column, so the rank sort is
							// used only when the stock table has that column.
							if((dsStock.Tables[0].Columns[columnname]==null))
							{
								rows = dsStock.Tables[0].Select("GroupSortName='"+comboBoxSortMarket.Text+"' AND GroupName='"+lb.Text+"'");
							}
							else
							{
								rows = dsStock.Tables[0].Select("GroupSortName='"+comboBoxSortMarket.Text+"' AND GroupName='"+lb.Text+"'","rank");
							}
			 
							for (int i=0;i<rows.Length;i++)
							{
								this.AddNewStockRow(rows[i]);
							}
						}
						break;
				}
				this.Cursor = Cursors.Default;
			}
			catch(System.Exception exc)	// handle all exceptions in event handler
			{
				EventLogs.WriteErrorLog(exc.Message.ToString());	// log exception message
			}
		}

		private void listBoxCode_DoubleClick(object sender, System.EventArgs e)
		{
			AddSelectGoods();
		}

		/// <summary>
		/// mReflash is set before saving, so IsReflash is true even when the write fails; the form
		/// closes either way.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			mReflash = true;
			try
			{
				// The read-only attribute is cleared only when the attributes are exactly ReadOnly
				// or ReadOnly|Archive; other combinations are left unchanged.
				if(File.Exists(@"UserChooseList.xml") && (File.GetAttributes(@"UserChooseList.xml")==(FileAttributes.ReadOnly|FileAttributes.Archive) || File.GetAttributes(@"UserChooseList.xml")== FileAttributes.ReadOnly))
				{
					File.SetAttributes(@"UserChooseList.xml",FileAttributes.Normal);
				} 
				// WriteSchema pairs with ReadSchema in Load so table names, types and added
				// columns survive the round trip.
				dsChooseList.WriteXml(@"UserChooseList.xml",XmlWriteMode.WriteSchema);

			}
			catch (System.Exception exc)	// handle all exceptions in event handler
			{
				EventLogs.WriteErrorLog("SetupOptional OK_Click"+exc.Message);	// log exception message
			}
			this.Close();
		}
		#endregion

		#region 拖拽操作

		private void listBoxCode_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// Right-button drag only. The dragged payload is never read, because the drop
				// handler re-reads listBoxCode's selection.
				this.listBoxCode.DoDragDrop(this.listBoxCode.SelectedItems, System.Windows.Forms.DragDropEffects.Copy);
			}
		}

		private void dgChoose_DragEnter(object sender, DragEventArgs e)
		{
			// Every drag entering the chosen list is accepted as a copy.
			e.Effect = DragDropEffects.Copy;
		}

		private void dgChoose_DragDrop(object sender, DragEventArgs e)
		{
			// Adds whatever is currently selected in listBoxCode at the current insertion point.
			AddSelectGoods();
		}


		#endregion

		#region Other Event
		private void btnCanel_Click(object sender, System.EventArgs e)
		{
			// Nothing is written, so edits made in this session are not saved to the file.
			mReflash = false;
			this.Close();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			AddSelectGoods();
		}

		private void btnDel_Click(object sender, System.EventArgs e)
		{
			RemoteRows();
		}

		private void dgChoose_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// 46 is the Delete key.
			if(e.KeyValue==46)
				RemoteRows();
		}
		/// <summary>
		/// Removes the rows selected in listBoxChoose from the current tab's table, relying on list
		/// positions matching row positions.
		/// </summary>
		private void RemoteRows()
		{
			if (tabChoose.SelectedIndex< 0) return;
			try
			{
				int[] selectedRecord = new int[listBoxChoose.SelectedIndices.Count];
				listBoxChoose.SelectedIndices.CopyTo(selectedRecord,0);
				// The indices arrive in ascending order, and each removal shifts later rows up by
				// one, so i is subtracted. For selected {2,5,6}: remove 2, then 5-1=4, then 6-2=4.
				for(int i=0;i<selectedRecord.Length;i++)
				{
					if(i==0)
					{
						dsChooseList.Tables[tabChoose.SelectedIndex].Rows.RemoveAt(selectedRecord[i]);
					}
					else
					{
						dsChooseList.Tables[tabChoose.SelectedIndex].Rows.RemoveAt(selectedRecord[i]-i);
					}
				}
				dsChooseList.Tables[tabChoose.SelectedIndex].AcceptChanges();
			}
			catch(Exception e)
			{
				EventLogs.WriteErrorLog("自選股刪除的錯誤，"+e.Message);
			}
		}
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			if (dsChooseList == null) return;
			// Only the current tab's table is cleared, after OK on the confirmation box.
			if(MessageBox.Show(LocalString.GetString("此動作會清除所有的自選商品資料!"),LocalString.GetString("確認清除"),MessageBoxButtons.OKCancel)==DialogResult.OK)
				dsChooseList.Tables[tabChoose.SelectedIndex].Clear();
		}

		/// <summary>
		/// Disables the form's top-level controls while the owning RobotForm downloads the
		/// reference data, then reloads the reference sets. The finally block re-enables the
		/// controls on success or failure. The visible lists refresh only when a market or group is
		/// chosen again.
		/// </summary>
		private void btnRenew_Click(object sender, System.EventArgs e)
		{
			sBar.Text= LocalString.GetString("資料下載中請稍候");
			try
			{
				for(int j=0;j<this.Controls.Count;j++)
				{
					this.Controls[j].Enabled = false;
				}
				// The form must have been shown with a RobotForm owner; any other owner throws and
				// is logged.
				RobotForm pForm = (RobotForm)this.Owner;
				pForm.DownloadDataSet(false);
				initialGoodsDataSet();
				sBar.Text= LocalString.GetString("資料下載完畢!!");
			}
			catch(System.Exception exc)	// handle all exceptions in event handler
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("更新商品清單"+exc.Message);	// log exception message
				sBar.Text = "資料下載失敗!!";
			}
			finally{
				for(int j=0;j<this.Controls.Count;j++)
				{
					this.Controls[j].Enabled = true;
				}
			}
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.SearchTrades();
		}

		private void txtSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// 13 is the Enter key.
			if(e.KeyValue==13)
				this.SearchTrades();
		}
		private void tabChoose_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TabControl ctrl = (TabControl)sender;
			// Tabs beyond the loaded table count have no table, so the list is unbound.
			if (ctrl.SelectedIndex >= dsChooseList.Tables.Count)
			{
				listBoxChoose.DataSource = null;
				return;
			}
		
			listBoxChoose.DataSource = dsChooseList.Tables[ctrl.SelectedIndex];
		}
		#endregion

		#region 其它方法及函式
		/// <summary>
		/// Moves every selected row up one place. The move is refused when the first selected row
		/// is already at the top.
		/// </summary>
		private void btnMoveUp_Click(object sender, System.EventArgs e)
		{
			int currentTableIndex = tabChoose.SelectedIndex;
			int currentUserChooseItemIndex;
			currentUserChooseItemIndex = listBoxChoose.SelectedIndex;
			if (currentUserChooseItemIndex<=0)
				return;
			if (listBoxChoose.Items.Count<=0 || dsChooseList.Tables[currentTableIndex].Rows.Count<=0)
				return;


			int[] selecteds = new int[listBoxChoose.SelectedIndices.Count];
			listBoxChoose.SelectedIndices.CopyTo(selecteds,0);

			this.listBoxChoose.BeginUpdate();
			this.dsChooseList.BeginInit();
			// Ascending order lets each row jump over its upper neighbor without disturbing rows
			// already moved. For {2,3}: 2 goes to 1, then 3 goes to 2.
			for(int i=0;i<selecteds.Length;i++)
			{
				SwapChooseList(selecteds[i],selecteds[i]-1,currentTableIndex);
			}
			this.dsChooseList.AcceptChanges();
			dsChooseList.EndInit();
			this.listBoxChoose.ClearSelected();

			/* 避免更動名稱後又回復舊名，所以強制重整 */
			this.listBoxChoose.SetSelected(0,false);
			// Reselects the same rows at their new positions, each one lower in index.
			for(int i=0;i<selecteds.Length;i++)
			{
				this.listBoxChoose.SetSelected(selecteds[i]-1,true);
			}

			this.listBoxChoose.EndUpdate();
		}


		/// <summary>
		/// The mirror of move-up. It is refused when the last selected row is already the final
		/// row.
		/// </summary>
		private void btnMoveDown_Click(object sender, System.EventArgs e)
		{
			int currentTableIndex = tabChoose.SelectedIndex;
			int currentUserChooseItemIndex;
			currentUserChooseItemIndex = listBoxChoose.SelectedIndex;
			if (currentUserChooseItemIndex<0)
				return;

			if (listBoxChoose.Items.Count<=0 || dsChooseList.Tables[currentTableIndex].Rows.Count<=0)
				return;

			int[] selecteds = new int[listBoxChoose.SelectedIndices.Count];
			listBoxChoose.SelectedIndices.CopyTo(selecteds,0);
			if(selecteds[selecteds.Length-1]>=dsChooseList.Tables[currentTableIndex].Rows.Count-1)
				return;
			this.listBoxChoose.BeginUpdate();
			this.dsChooseList.BeginInit();
			// Descending order keeps a moved row from being moved again. For {3,4} in six rows: 4
			// goes to 5, then 3 goes to 4.
			for(int i=(selecteds.Length-1);i>=0;--i)
			{
				SwapChooseList(selecteds[i],selecteds[i]+1,currentTableIndex);
			}
			this.dsChooseList.AcceptChanges();
			dsChooseList.EndInit();
			this.listBoxChoose.ClearSelected();
			this.listBoxChoose.SetSelected(0,false);
			for(int i=0;i<selecteds.Length;i++)
			{
				this.listBoxChoose.SetSelected(selecteds[i]+1,true);
			}

			this.listBoxChoose.EndUpdate();
		}

		/// <summary>
		/// Swaps adjacent rows by removing the row and reinserting a copy. The copy is built as a
		/// detached row, so it never meets the unique key while the original exists. For location 2
		/// and swap 3: removing row 2 pulls row 3 up to 2, and the copy is inserted at 3, after it.
		/// </summary>
		private void SwapChooseList(int location,int swap,int tableIndex)
		{
			DataRow targetRow=dsChooseList.Tables[tableIndex].NewRow();
			targetRow.ItemArray = dsChooseList.Tables[tableIndex].Rows[location].ItemArray;
			dsChooseList.Tables[tableIndex].BeginInit();
			dsChooseList.Tables[tableIndex].Rows.RemoveAt(location);
			dsChooseList.Tables[tableIndex].Rows.InsertAt(targetRow,swap);
			dsChooseList.Tables[tableIndex].EndInit();
		}

		private void listBoxChoose_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(listBoxChoose.SelectedIndex < 0) return;
			DataTable dt = dsChooseList.Tables[tabChoose.SelectedIndex];
			DataRowCollection drc = dt.Rows;
			DataRow row = null;
			if (listBoxChoose.SelectedIndex >= drc.Count) return;
			try
			{
				row = drc[listBoxChoose.SelectedIndex];
				if (row == null) return;
				if (row.RowState == DataRowState.Detached || row.RowState == DataRowState.Deleted) return;
			}
			catch(System.Exception){}
		}
		/// <summary>
		/// Searches all loaded reference sets and shows the combined matches as candidates.
		/// </summary>
		private void SearchTrades()
		{
			if(txtSearch.Text == "")
			{
				MessageBox.Show(LocalString.GetString("請輸入字串"));
				return;
			}
			// Selecting the "搜尋結果" entry fires the combo handler, which clears the candidates; the
			// explicit Clear below covers the case where no such entry exists.
			comboBoxSortMarket.SelectedIndex = comboBoxSortMarket.FindString("搜尋結果");
			dtTempChoose.Clear();
			DataRow[] rows;
			int amount = 0;
			// The input is escaped before it is placed inside the LIKE patterns below.
			string searchText = EscapeLikeValue(txtSearch.Text);
			if (dsStock != null)
			{
				rows = dsStock.Tables[0].Select("stockcode like '%"+searchText+"%' OR stockname like '%"+searchText+"%'");
				amount += rows.Length;
				for (int i=0;i<rows.Length;i++)
				{
					this.AddNewStockRow(rows[i]);
				}
			}

			if (dsTaiwanFuture != null)
			{
				rows = dsTaiwanFuture.Tables[0].Select("eng_FutureName like '%"+searchText+"%' OR FutureName like '%"+searchText+"%'");
				amount+= rows.Length;
				for (int i=0;i<rows.Length;i++)
				{
					this.AddNewFutureRow(rows[i]);
				}
			}
			if (dsWorldFuture != null)
			{
				rows = dsWorldFuture.Tables[0].Select("Org_FutureName like '%"+searchText+"%' OR FutureFullName like '%"+searchText+"%' OR fenreno_code like '%"+searchText+"%'");
				amount+= rows.Length;
				for (int i=0;i<rows.Length;i++)
				{
					this.AddNewFutureRow(rows[i]);
				}
			}
			// amount is the total of all three searches; the message appears only when none found
			// anything.
			if (amount <=0)
				MessageBox.Show(LocalString.GetString("無符合條件商品"));
		}

		/// <summary>
		/// Makes user text literal inside a DataTable LIKE filter: wildcard and bracket characters
		/// are wrapped in brackets, and quotes are doubled. For example, a*b'c becomes a[*]b''c.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			StringBuilder sb = new StringBuilder(value.Length);
			foreach(char ch in value)
			{
				if(ch=='*' || ch=='%' || ch=='[' || ch==']')
					sb.Append('[').Append(ch).Append(']');
				else if(ch=='\'')
					sb.Append("''");
				else
					sb.Append(ch);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Reference columns 0 to 6 shift into list columns 1 to 7 (ExchangeID through cName), and
		/// column 6 is also shown as DisplayName. StockCode stays null and ExchangeID is set, which
		/// is how SortGoods tells futures from stocks.
		/// </summary>
		private void AddNewFutureRow(DataRow row)
		{
			DataRow newRow = dtTempChoose.NewRow();
			newRow[1] = row[0];
			newRow[2] = row[1];
			newRow[3] = row[2];
			newRow[4] = row[3];		
			newRow[5] = row[4];		
			newRow[6] = row[5];			
			newRow[7] = row[6];
			newRow[9] = row[6];
			dtTempChoose.Rows.Add(newRow);					
		}

		/// <summary>
		/// Only the code, name and display text are set. DisplayName joins code and name without a
		/// separator, for example code "1101" and name "Abc" give "1101Abc". ExchangeID stays null.
		/// </summary>
		private void AddNewStockRow(DataRow row)
		{
			DataRow newRow = dtTempChoose.NewRow();
			newRow[0] = row[0];
			newRow[7] = row[1];
			newRow[9] = row[0].ToString()+row[1].ToString();
			dtTempChoose.Rows.Add(newRow);
		}


		/// <summary>
		/// Adds an entry each time column 3 changes from the previous row, showing column 6
		/// localized. Only consecutive repeats collapse: column-3 values A, A, B, A give three
		/// entries.
		/// </summary>
		private void AddNewStockGroupToGroupList(DataRow [] row,string GroupName)
		{
			string group = "";
			string lastGroup = "";
			for(int i=0;i<row.Length;++i)
			{
				group = row[i][3].ToString();
				if(lastGroup!=group)
				{
					lastGroup=group;
					this.listBoxGroup.Items.Add(LocalString.GetString( row[i][6].ToString()));
				}
			}
		}


		#endregion

		/// <summary>
		/// Splits the rows of dtChooseList[0] into three keep lists: rows with a null ExchangeID
		/// are stocks keyed by code, "TIM" rows are Taiwan futures, and all others are world
		/// futures. Each list is then serialized to bytes. dtChooseList[0] is only assigned when
		/// Load found no XML file.
		/// </summary>
		private void SortGoods()
		{
			UsrKeepList TaiwanStockKeepList = new UsrKeepList();
			UsrKeepList TaiwanFutureKeepList = new UsrKeepList(1);
			UsrKeepList WorldFutureKeepList = new UsrKeepList(1);
			for(int i=0;i<dtChooseList[0].Rows.Count;i++)
			{
				if(dtChooseList[0].Rows[i][1]==System.DBNull.Value)
				{
					TaiwanStockKeepList.Add(dtChooseList[0].Rows[i][0].ToString());
				}
				else if(dtChooseList[0].Rows[i][1].ToString()=="TIM")
				{
					TaiwanFutureKeepList.Add(dtChooseList[0].Rows[i][1].ToString(),dtChooseList[0].Rows[i][2].ToString(),dtChooseList[0].Rows[i][3].ToString(),dtChooseList[0].Rows[i][4].ToString(),dtChooseList[0].Rows[i][5].ToString(),dtChooseList[0].Rows[i][6].ToString());
				}
				else
				{
					WorldFutureKeepList.Add(dtChooseList[0].Rows[i][1].ToString(),dtChooseList[0].Rows[i][2].ToString(),dtChooseList[0].Rows[i][3].ToString(),dtChooseList[0].Rows[i][4].ToString(),dtChooseList[0].Rows[i][5].ToString(),dtChooseList[0].Rows[i][6].ToString());
				}
			}

			mKeepListTaiwanStock = TaiwanStockKeepList.getMessageBytes();
			mKeepListTaiwanFuture = TaiwanFutureKeepList.getMessageBytes();
			mKeepListWorldFuture = WorldFutureKeepList.getMessageBytes();
		}
		/// <summary>
		/// Copies each candidate selected in listBoxCode into the current tab's table, by position
		/// since the schemas match, and resets every alert setting to disabled, zero and a market
		/// order. The order kinds are stored as the enum's number in string columns.
		/// </summary>
		private void AddSelectGoods()
		{
			try
			{
				for(int i=0; i<this.listBoxCode.SelectedIndices.Count;++i)
				{
					DataRow nowRow = this.dsChooseList.Tables[tabChoose.SelectedIndex].NewRow();
					for(int ci=0;ci<nowRow.ItemArray.Length;++ci)
					{
						nowRow[ci] = dtTempChoose.Rows[listBoxCode.SelectedIndices[i]][ci];
					}
					nowRow["UnderPriceEnable"]=false;
					nowRow["UnderPrice"]=0;
					nowRow["UnderPriceOrderKind"]=(int)(OrderKind.Market);
					nowRow["UnderPriceLot"]=0;
					nowRow["OverPriceEnable"]=false;
					nowRow["OverPrice"]=0;
					nowRow["OverPriceOrderKind"]=(int)(OrderKind.Market);
					nowRow["OverPriceLot"]=0;
					nowRow["BigAmountEnable"]=false;
					nowRow["BigAmount"]=0;
					nowRow["BigAmountOrderKind"]=(int)(OrderKind.Market);
					nowRow["BigAmountLot"]=0;
							
					// With a row selected in the chosen list, the new rows go right after it in
					// their selected order. For an anchor at 3 and three items, they land at 4, 5
					// and 6. Otherwise they are appended.
					if((listBoxChoose.SelectedIndex >= 0) && (listBoxChoose.SelectedIndex < listBoxChoose.Items.Count))
					{
						dsChooseList.Tables[tabChoose.SelectedIndex].Rows.InsertAt(nowRow,listBoxChoose.SelectedIndex+i+1);
					}
					else
					{
						dsChooseList.Tables[tabChoose.SelectedIndex].Rows.Add(nowRow);
					}
				}
				this.dsChooseList.Tables[tabChoose.SelectedIndex].AcceptChanges();
			}
			catch(System.Data.ConstraintException )
			{
				// A duplicate key stops the loop at that item; rows added before it stay in the
				// table.
				System.Windows.Forms.MessageBox.Show(Jalnotec.Common.LocalString.GetString("此商品已經選取了"));
			}
			catch(System.Exception )
			{
			}
		}

		private void tabChoose_DoubleClick(object sender, System.EventArgs e)
		{
			ChangeTagName();
		}

		private void btnChangeName_Click(object sender, System.EventArgs e)
		{
			ChangeTagName();
		}

		/// <summary>
		/// Renames the current list, prefilled with its table name. Empty or cancelled input
		/// changes nothing, and a name rejected by the DataSet, such as a duplicate, shows a
		/// message.
		/// </summary>
		private void ChangeTagName()
		{
			InputMessageBox InputBox = new InputMessageBox();
			string newName = InputBox.Show(LocalString.GetString("請輸入新的自選商品名稱"),dsChooseList.Tables[tabChoose.SelectedIndex].TableName);
			try
			{
				if(newName!=null && newName!="")
				{
					tabChoose.SelectedTab.Text = newName;
					dsChooseList.Tables[tabChoose.SelectedIndex].TableName = newName;
				}
			}
			catch(Exception)
			{
				MessageBox.Show(LocalString.GetString("請檢查是否名稱重複輸入"));
			}
		}

		private void btnDelSelect_Click(object sender, System.EventArgs e)
		{
			RemoteRows();
		}

		private void listBoxCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
	
		}
		/// <summary>
		/// 自選股於台股之商品代碼
		/// </summary>
		public byte[] TaiwanStockKeepList
		{get{return mKeepListTaiwanStock;}}

		/// <summary>
		/// 自選股於台股期貨之商品代碼
		/// </summary>
		public byte[] TaiwanFutureKeepList
		{get{return mKeepListTaiwanFuture;}}

		/// <summary>
		/// 自選股於世界股期貨之商品代碼
		/// </summary>
		public byte[] WorldFutureKeepList
		{get{return mKeepListWorldFuture;}}

		/// <summary>
		/// 有無重更新自選股
		/// </summary>
		public bool IsReflash
		{get{return mReflash;}}
	}
}
