using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ws = Jalnotec;

namespace DALREBEX.FUNCTION
{
	public partial class Flash5 : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Builds the layout and wires handlers; timers marshal Elapsed onto the UI thread.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Flash5));
            toolTip1 = new ToolTip(this.components);
            panel9 = new Panel();
            panel7 = new Panel();
            splitter2 = new Splitter();
            panel4 = new Panel();
            panel15 = new Panel();
            _flex = new C1.Win.C1FlexGrid.C1FlexGrid();
            splitter4 = new Splitter();
            panel3 = new Panel();
            button10 = new Button();
            button7 = new Button();
            button19 = new Button();
            button15 = new Button();
            button16 = new Button();
            button17 = new Button();
            button5 = new Button();
            button6 = new Button();
            button8 = new Button();
            button9 = new Button();
            button13 = new Button();
            button12 = new Button();
            button3 = new Button();
            button2 = new Button();
            button1 = new Button();
            splitter8 = new Splitter();
            panel14 = new Panel();
            button32 = new Button();
            button27 = new Button();
            button26 = new Button();
            button28 = new Button();
            button30 = new Button();
            button29 = new Button();
            textBox2 = new TextBox();
            splitter3 = new Splitter();
            panel6 = new Panel();
            panel2 = new Panel();
            panel5 = new Panel();
            panel_Smart = new Panel();
            checkBox_UseOCO = new CheckBox();
            checkBox_UseMIT = new CheckBox();
            panel17 = new Panel();
            label1 = new Label();
            label3 = new Label();
            panel18 = new Panel();
            textBox3 = new TextBox();
            button31 = new Button();
            button33 = new Button();
            panel16 = new Panel();
            panel13 = new Panel();
            numericUpDown1 = new NumericUpDown();
            textBox1 = new TextBox();
            button35 = new Button();
            button34 = new Button();
            label6 = new Label();
            button20 = new Button();
            button24 = new Button();
            button25 = new Button();
            panel12 = new Panel();
            button23 = new Button();
            panel11 = new Panel();
            button22 = new Button();
            panel19 = new Panel();
            label17 = new Label();
            label39 = new Label();
            comboBox7 = new ComboBox();
            comboBox1 = new ComboBox();
            panel8 = new Panel();
            lab_TimePrice = new Label();
            button37 = new Button();
            button36 = new Button();
            comboBox9 = new ComboBox();
            button11 = new Button();
            checkBox4 = new CheckBox();
            checkBox2 = new CheckBox();
            textBox4 = new TextBox();
            label4 = new Label();
            button4 = new Button();
            comboBox3 = new ComboBox();
            button14 = new Button();
            button21 = new Button();
            splitter7 = new Splitter();
            splitter6 = new Splitter();
            panel1 = new Panel();
            label2 = new Label();
            comboBox5 = new ComboBox();
            comboBox6 = new ComboBox();
            comboBox4 = new ComboBox();
            comboBox2 = new ComboBox();
            checkBox1 = new CheckBox();
            splitter1 = new Splitter();
            panel10 = new Panel();
            button18 = new Button();
            label5 = new Label();
            imageList1 = new System.Windows.Forms.ImageList(this.components);
            fontDialog = new System.Windows.Forms.FontDialog();
            bgwWorker = new System.ComponentModel.BackgroundWorker();
            ClickQueWorker1 = new System.ComponentModel.BackgroundWorker();
            Pricingtimer = new System.Timers.Timer();
            DownCunt = new System.Timers.Timer();
            panel20 = new Panel();
            panel21 = new Panel();
            panel22 = new Panel();
            panel23 = new Panel();
            Report_Retry = new System.Timers.Timer();
            CenterSetTimer = new System.Timers.Timer();
            timer1 = new System.Timers.Timer();
            bgwWorker_Smart = new System.ComponentModel.BackgroundWorker();
            panel9.SuspendLayout();
            panel7.SuspendLayout();
            panel4.SuspendLayout();
            panel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._flex)).BeginInit();
            panel3.SuspendLayout();
            panel14.SuspendLayout();
            panel6.SuspendLayout();
            panel2.SuspendLayout();
            panel5.SuspendLayout();
            panel_Smart.SuspendLayout();
            panel17.SuspendLayout();
            panel18.SuspendLayout();
            panel16.SuspendLayout();
            panel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            panel12.SuspendLayout();
            panel11.SuspendLayout();
            panel19.SuspendLayout();
            panel8.SuspendLayout();
            panel1.SuspendLayout();
            panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Pricingtimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DownCunt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Report_Retry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CenterSetTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel9
            // 
            panel9.BackColor = SystemColors.Control;
            panel9.Controls.Add(this.panel7);
            panel9.Controls.Add(this.splitter1);
            panel9.Controls.Add(this.panel10);
            panel9.Dock = DockStyle.Fill;
            panel9.Location = new System.Drawing.Point(0, 0);
            panel9.Name = "panel9";
            panel9.Size = new System.Drawing.Size(340, 810);
            panel9.TabIndex = 84;
            // 
            // panel7
            // 
            panel7.BackColor = SystemColors.Control;
            panel7.Controls.Add(this.splitter2);
            panel7.Controls.Add(this.panel4);
            panel7.Controls.Add(this.panel6);
            panel7.Controls.Add(this.panel1);
            panel7.Dock = DockStyle.Fill;
            panel7.Location = new System.Drawing.Point(0, 32);
            panel7.Name = "panel7";
            panel7.Size = new System.Drawing.Size(340, 778);
            panel7.TabIndex = 96;
            // 
            // splitter2
            // 
            splitter2.BackColor = SystemColors.Control;
            splitter2.Dock = DockStyle.Top;
            splitter2.Location = new System.Drawing.Point(0, 235);
            splitter2.Name = "splitter2";
            splitter2.Size = new System.Drawing.Size(340, 3);
            splitter2.TabIndex = 90;
            splitter2.TabStop = false;
            // 
            // panel4
            // 
            panel4.BackColor = SystemColors.Control;
            panel4.Controls.Add(this.panel15);
            panel4.Controls.Add(this.splitter4);
            panel4.Controls.Add(this.panel3);
            panel4.Controls.Add(this.splitter8);
            panel4.Controls.Add(this.panel14);
            panel4.Controls.Add(this.splitter3);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new System.Drawing.Point(0, 235);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(340, 543);
            panel4.TabIndex = 88;
            // 
            // panel15
            // 
            panel15.Controls.Add(this._flex);
            panel15.Dock = DockStyle.Fill;
            panel15.Location = new System.Drawing.Point(0, 62);
            panel15.Name = "panel15";
            panel15.Size = new System.Drawing.Size(340, 437);
            panel15.TabIndex = 425;
            // 
            // _flex
            // 
            this._flex.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this._flex.AllowEditing = false;
            this._flex.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this._flex.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this._flex.BackColor = Color.White;
            this._flex.ColumnInfo = "0,0,0,0,0,100,Columns:";
            this._flex.Dock = DockStyle.Fill;
            this._flex.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this._flex.Font = new Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._flex.ForeColor = Color.Black;
            this._flex.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this._flex.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
            this._flex.Location = new System.Drawing.Point(0, 0);
            this._flex.Name = "_flex";
            this._flex.Rows.Count = 2;
            this._flex.Rows.DefaultSize = 20;
            this._flex.Rows.Fixed = 2;
            this._flex.ScrollBars = ScrollBars.Vertical;
            this._flex.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this._flex.ShowCursor = true;
            this._flex.Size = new System.Drawing.Size(340, 437);
            this._flex.StyleInfo = ((string)(resources.GetObject("_flex.StyleInfo")));
            this._flex.TabIndex = 98;
            this._flex.AfterResizeRow += new C1.Win.C1FlexGrid.RowColEventHandler(this._flex_AfterResizeRow);
            this._flex.MouseEnterCell += new C1.Win.C1FlexGrid.RowColEventHandler(this._flex_MouseEnterCell);
            this._flex.SelChange += new EventHandler(this._flex_SelChange);
            this._flex.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this._flex_OwnerDrawCell);
            this._flex.KeyDown += new KeyEventHandler(this._flex_KeyDown);
            this._flex.MouseDown += new MouseEventHandler(this._flex_MouseDown);
            this._flex.MouseEnter += new EventHandler(this._flex_MouseEnter);
            this._flex.MouseLeave += new EventHandler(this._flex_MouseLeave);
            this._flex.MouseMove += new MouseEventHandler(this._flex_MouseMove);
            this._flex.MouseWheel += new MouseEventHandler(this._flex_MouseWheel);
            this._flex.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            this._flex.Resize += new EventHandler(this._flex_Resize);
            // 
            // splitter4
            // 
            splitter4.BackColor = SystemColors.Control;
            splitter4.Dock = DockStyle.Top;
            splitter4.Location = new System.Drawing.Point(0, 59);
            splitter4.Name = "splitter4";
            splitter4.Size = new System.Drawing.Size(340, 3);
            splitter4.TabIndex = 426;
            splitter4.TabStop = false;
            splitter4.Visible = false;
            // 
            // panel3
            // 
            panel3.BackColor = SystemColors.Control;
            panel3.Controls.Add(this.button10);
            panel3.Controls.Add(this.button7);
            panel3.Controls.Add(this.button19);
            panel3.Controls.Add(this.button15);
            panel3.Controls.Add(this.button16);
            panel3.Controls.Add(this.button17);
            panel3.Controls.Add(this.button5);
            panel3.Controls.Add(this.button6);
            panel3.Controls.Add(this.button8);
            panel3.Controls.Add(this.button9);
            panel3.Controls.Add(this.button13);
            panel3.Controls.Add(this.button12);
            panel3.Controls.Add(this.button3);
            panel3.Controls.Add(this.button2);
            panel3.Controls.Add(this.button1);
            panel3.Dock = DockStyle.Top;
            panel3.Location = new System.Drawing.Point(0, 3);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(340, 56);
            panel3.TabIndex = 415;
            panel3.Visible = false;
            panel3.MouseDown += new MouseEventHandler(this.panel3_MouseDown);
            panel3.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button10
            // 
            this.button10.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button10.Location = new System.Drawing.Point(200, 26);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(34, 25);
            this.button10.TabIndex = 37;
            this.button10.Text = "200";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new EventHandler(this.button10_Click_1);
            // 
            // button7
            // 
            this.button7.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button7.Location = new System.Drawing.Point(165, 26);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(34, 25);
            this.button7.TabIndex = 36;
            this.button7.Text = "150";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new EventHandler(this.button7_Click_1);
            // 
            // button19
            // 
            this.button19.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button19.Location = new System.Drawing.Point(3, 26);
            this.button19.Name = "button19";
            this.button19.Size = new System.Drawing.Size(34, 25);
            this.button19.TabIndex = 35;
            this.button19.Text = "60";
            this.button19.UseVisualStyleBackColor = true;
            this.button19.Click += new EventHandler(this.button19_Click);
            // 
            // button15
            // 
            this.button15.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button15.Location = new System.Drawing.Point(222, 1);
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size(34, 25);
            this.button15.TabIndex = 31;
            this.button15.Text = "50";
            this.button15.UseVisualStyleBackColor = true;
            this.button15.Click += new EventHandler(this.button15_Click);
            // 
            // button16
            // 
            this.button16.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button16.Location = new System.Drawing.Point(161, 1);
            this.button16.Name = "button16";
            this.button16.Size = new System.Drawing.Size(28, 25);
            this.button16.TabIndex = 29;
            this.button16.Text = "30";
            this.button16.UseVisualStyleBackColor = true;
            this.button16.Click += new EventHandler(this.button16_Click);
            // 
            // button17
            // 
            this.button17.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button17.Location = new System.Drawing.Point(191, 1);
            this.button17.Name = "button17";
            this.button17.Size = new System.Drawing.Size(30, 25);
            this.button17.TabIndex = 30;
            this.button17.Text = "40";
            this.button17.UseVisualStyleBackColor = true;
            this.button17.Click += new EventHandler(this.button17_Click);
            // 
            // button5
            // 
            this.button5.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button5.Location = new System.Drawing.Point(130, 26);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(34, 25);
            this.button5.TabIndex = 28;
            this.button5.Text = "100";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button6.Location = new System.Drawing.Point(101, 26);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(28, 25);
            this.button6.TabIndex = 26;
            this.button6.Text = "90";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new EventHandler(this.button6_Click);
            // 
            // button8
            // 
            this.button8.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button8.Location = new System.Drawing.Point(70, 26);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(30, 25);
            this.button8.TabIndex = 25;
            this.button8.Text = "80";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new EventHandler(this.button8_Click);
            // 
            // button9
            // 
            this.button9.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button9.Location = new System.Drawing.Point(39, 26);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(30, 25);
            this.button9.TabIndex = 24;
            this.button9.Text = "70";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new EventHandler(this.button9_Click);
            // 
            // button13
            // 
            this.button13.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button13.Location = new System.Drawing.Point(126, 1);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(34, 25);
            this.button13.TabIndex = 23;
            this.button13.Text = "20";
            this.button13.UseVisualStyleBackColor = true;
            this.button13.Click += new EventHandler(this.button13_Click);
            // 
            // button12
            // 
            this.button12.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button12.Location = new System.Drawing.Point(65, 1);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(28, 25);
            this.button12.TabIndex = 21;
            this.button12.Text = "5";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new EventHandler(this.button12_Click);
            // 
            // button3
            // 
            this.button3.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button3.Location = new System.Drawing.Point(95, 1);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(30, 25);
            this.button3.TabIndex = 22;
            this.button3.Text = "10";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button2.Location = new System.Drawing.Point(34, 1);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(30, 25);
            this.button2.TabIndex = 20;
            this.button2.Text = "2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(3, 1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(30, 25);
            this.button1.TabIndex = 19;
            this.button1.Text = "1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // splitter8
            // 
            splitter8.BackColor = SystemColors.Control;
            splitter8.Dock = DockStyle.Bottom;
            splitter8.Location = new System.Drawing.Point(0, 499);
            splitter8.Name = "splitter8";
            splitter8.Size = new System.Drawing.Size(340, 3);
            splitter8.TabIndex = 424;
            splitter8.TabStop = false;
            // 
            // panel14
            // 
            panel14.BorderStyle = BorderStyle.FixedSingle;
            panel14.Controls.Add(this.button32);
            panel14.Controls.Add(this.button27);
            panel14.Controls.Add(this.button26);
            panel14.Controls.Add(this.button28);
            panel14.Controls.Add(this.button30);
            panel14.Controls.Add(this.button29);
            panel14.Controls.Add(this.textBox2);
            panel14.Dock = DockStyle.Bottom;
            panel14.Font = new Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            panel14.Location = new System.Drawing.Point(0, 502);
            panel14.Name = "panel14";
            panel14.Size = new System.Drawing.Size(340, 41);
            panel14.TabIndex = 99;
            panel14.Visible = false;
            panel14.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button32
            // 
            this.button32.BackColor = SystemColors.ControlLight;
            this.button32.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.button32.Image = DALREBEX.FUNCTION.Properties.Resources.reload1;
            this.button32.Location = new System.Drawing.Point(180, 0);
            this.button32.Name = "button32";
            this.button32.RightToLeft = RightToLeft.Yes;
            this.button32.Size = new System.Drawing.Size(35, 37);
            this.button32.TabIndex = 101;
            this.button32.UseVisualStyleBackColor = false;
            this.button32.Click += new EventHandler(this.button32_Click);
            // 
            // button27
            // 
            this.button27.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.button27.BackColor = SystemColors.ControlLight;
            this.button27.Font = new Font("MingLiU", 12F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.button27.ForeColor = Color.Green;
            this.button27.Location = new System.Drawing.Point(300, 0);
            this.button27.Name = "button27";
            this.button27.Size = new System.Drawing.Size(35, 37);
            this.button27.TabIndex = 96;
            this.button27.Text = "刪";
            this.button27.UseVisualStyleBackColor = false;
            this.button27.Click += new EventHandler(this.button27_Click);
            this.button27.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button26
            // 
            this.button26.Font = new Font("MingLiU", 12F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.button26.ForeColor = Color.Blue;
            this.button26.Location = new System.Drawing.Point(144, 0);
            this.button26.Name = "button26";
            this.button26.Size = new System.Drawing.Size(35, 37);
            this.button26.TabIndex = 94;
            this.button26.Text = "移";
            this.button26.UseVisualStyleBackColor = true;
            this.button26.Click += new EventHandler(this.button26_Click);
            this.button26.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button28
            // 
            this.button28.BackColor = SystemColors.ControlLight;
            this.button28.Font = new Font("MingLiU", 12F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.button28.ForeColor = Color.Red;
            this.button28.Location = new System.Drawing.Point(2, 0);
            this.button28.Name = "button28";
            this.button28.Size = new System.Drawing.Size(35, 37);
            this.button28.TabIndex = 97;
            this.button28.Text = "刪";
            this.button28.UseVisualStyleBackColor = false;
            this.button28.Click += new EventHandler(this.button28_Click);
            this.button28.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button30
            // 
            this.button30.BackColor = SystemColors.ControlLight;
            this.button30.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.button30.Image = DALREBEX.FUNCTION.Properties.Resources.move_task_up;
            this.button30.Location = new System.Drawing.Point(39, 0);
            this.button30.Name = "button30";
            this.button30.Size = new System.Drawing.Size(27, 37);
            this.button30.TabIndex = 99;
            this.button30.UseVisualStyleBackColor = false;
            this.button30.Click += new EventHandler(this.button30_Click);
            this.button30.MouseDown += new MouseEventHandler(this.button30_MouseDown);
            this.button30.MouseUp += new MouseEventHandler(this.button30_MouseUp);
            this.button30.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button29
            // 
            this.button29.BackColor = SystemColors.ControlLight;
            this.button29.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.button29.Image = DALREBEX.FUNCTION.Properties.Resources.move_task_down;
            this.button29.Location = new System.Drawing.Point(67, 0);
            this.button29.Name = "button29";
            this.button29.Size = new System.Drawing.Size(27, 37);
            this.button29.TabIndex = 98;
            this.button29.UseVisualStyleBackColor = false;
            this.button29.Click += new EventHandler(this.button29_Click);
            this.button29.MouseDown += new MouseEventHandler(this.button29_MouseDown);
            this.button29.MouseUp += new MouseEventHandler(this.button29_MouseUp);
            this.button29.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // textBox2
            // 
            this.textBox2.BorderStyle = BorderStyle.FixedSingle;
            this.textBox2.Font = new Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox2.Location = new System.Drawing.Point(96, 8);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(46, 22);
            this.textBox2.TabIndex = 95;
            this.textBox2.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox2_PreviewKeyDown);
            // 
            // splitter3
            // 
            splitter3.BackColor = SystemColors.Control;
            splitter3.Dock = DockStyle.Top;
            splitter3.Location = new System.Drawing.Point(0, 0);
            splitter3.Name = "splitter3";
            splitter3.Size = new System.Drawing.Size(340, 3);
            splitter3.TabIndex = 97;
            splitter3.TabStop = false;
            // 
            // panel6
            // 
            panel6.BorderStyle = BorderStyle.FixedSingle;
            panel6.Controls.Add(this.panel2);
            panel6.Dock = DockStyle.Top;
            panel6.Location = new System.Drawing.Point(0, 24);
            panel6.Name = "panel6";
            panel6.Size = new System.Drawing.Size(340, 211);
            panel6.TabIndex = 87;
            panel6.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // panel2
            // 
            panel2.Controls.Add(this.panel5);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(338, 209);
            panel2.TabIndex = 413;
            panel2.MouseDown += new MouseEventHandler(this.panel2_MouseDown);
            panel2.MouseWheel += new MouseEventHandler(this._flex_MouseWheel);
            panel2.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // panel5
            // 
            panel5.Controls.Add(this.panel_Smart);
            panel5.Controls.Add(this.panel17);
            panel5.Controls.Add(this.panel18);
            panel5.Controls.Add(this.panel16);
            panel5.Controls.Add(this.panel19);
            panel5.Controls.Add(this.panel8);
            panel5.Controls.Add(this.splitter7);
            panel5.Controls.Add(this.splitter6);
            panel5.Dock = DockStyle.Fill;
            panel5.Location = new System.Drawing.Point(0, 0);
            panel5.Name = "panel5";
            panel5.Size = new System.Drawing.Size(338, 209);
            panel5.TabIndex = 421;
            // 
            // panel_Smart
            // 
            panel_Smart.Controls.Add(this.checkBox_UseOCO);
            panel_Smart.Controls.Add(this.checkBox_UseMIT);
            panel_Smart.Dock = DockStyle.Top;
            panel_Smart.Location = new System.Drawing.Point(3, 171);
            panel_Smart.Name = "panel_Smart";
            panel_Smart.Size = new System.Drawing.Size(332, 29);
            panel_Smart.TabIndex = 442;
            panel_Smart.Tag = "";
            // 
            // checkBox_UseOCO
            // 
            checkBox_UseOCO.AutoSize = true;
            checkBox_UseOCO.BackColor = SystemColors.Control;
            checkBox_UseOCO.Font = new Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            checkBox_UseOCO.Location = new System.Drawing.Point(7, 6);
            checkBox_UseOCO.Name = "checkBox_UseOCO";
            checkBox_UseOCO.Size = new System.Drawing.Size(65, 17);
            checkBox_UseOCO.TabIndex = 440;
            checkBox_UseOCO.Text = "ＯＣＯ";
            checkBox_UseOCO.UseVisualStyleBackColor = false;
            checkBox_UseOCO.CheckedChanged += new EventHandler(this.checkBox_UseOCO_CheckedChanged);
            checkBox_UseOCO.MouseDown += new MouseEventHandler(this.checkBox_UseOCO_MouseDown);
            // 
            // checkBox_UseMIT
            // 
            checkBox_UseMIT.AutoSize = true;
            checkBox_UseMIT.BackColor = SystemColors.Control;
            checkBox_UseMIT.Font = new Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            checkBox_UseMIT.Location = new System.Drawing.Point(78, 6);
            checkBox_UseMIT.Name = "checkBox_UseMIT";
            checkBox_UseMIT.Size = new System.Drawing.Size(65, 17);
            checkBox_UseMIT.TabIndex = 439;
            checkBox_UseMIT.Text = "觸價單";
            checkBox_UseMIT.UseVisualStyleBackColor = false;
            checkBox_UseMIT.CheckedChanged += new EventHandler(this.checkBox_UseMIT_CheckedChanged);
            checkBox_UseMIT.MouseDown += new MouseEventHandler(this.checkBox_UseMIT_MouseDown);
            // 
            // panel17
            // 
            panel17.Controls.Add(this.label1);
            panel17.Controls.Add(this.label3);
            panel17.Dock = DockStyle.Top;
            panel17.Location = new System.Drawing.Point(3, 142);
            panel17.Name = "panel17";
            panel17.Size = new System.Drawing.Size(332, 29);
            panel17.TabIndex = 437;
            panel17.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label1.ForeColor = Color.Blue;
            label1.Location = new System.Drawing.Point(3, 3);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(23, 19);
            label1.TabIndex = 419;
            label1.Text = "--";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label1.MouseEnter += new EventHandler(this.label1_MouseEnter);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label3.ForeColor = Color.Blue;
            label3.Location = new System.Drawing.Point(102, 3);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(23, 19);
            label3.TabIndex = 418;
            label3.Text = "--";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label3.MouseEnter += new EventHandler(this.label3_MouseEnter);
            label3.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // panel18
            // 
            panel18.Controls.Add(this.textBox3);
            panel18.Controls.Add(this.button31);
            panel18.Controls.Add(this.button33);
            panel18.Dock = DockStyle.Top;
            panel18.Location = new System.Drawing.Point(3, 109);
            panel18.Name = "panel18";
            panel18.Size = new System.Drawing.Size(332, 33);
            panel18.TabIndex = 436;
            panel18.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // textBox3
            // 
            this.textBox3.Font = new Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox3.Location = new System.Drawing.Point(35, 3);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(78, 22);
            this.textBox3.TabIndex = 423;
            // 
            // button31
            // 
            this.button31.Font = new Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.button31.ForeColor = Color.Red;
            this.button31.Location = new System.Drawing.Point(1, 3);
            this.button31.Name = "button31";
            this.button31.Size = new System.Drawing.Size(33, 24);
            this.button31.TabIndex = 422;
            this.button31.Text = "買";
            this.button31.UseVisualStyleBackColor = true;
            this.button31.Click += new EventHandler(this.button31_Click_1);
            this.button31.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button33
            // 
            this.button33.Font = new Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.button33.ForeColor = Color.Green;
            this.button33.Location = new System.Drawing.Point(114, 3);
            this.button33.Name = "button33";
            this.button33.Size = new System.Drawing.Size(28, 24);
            this.button33.TabIndex = 424;
            this.button33.Text = "賣";
            this.button33.UseVisualStyleBackColor = true;
            this.button33.Click += new EventHandler(this.button33_Click);
            this.button33.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // panel16
            // 
            panel16.Controls.Add(this.panel13);
            panel16.Controls.Add(this.panel12);
            panel16.Controls.Add(this.panel11);
            panel16.Dock = DockStyle.Top;
            panel16.Location = new System.Drawing.Point(3, 80);
            panel16.Name = "panel16";
            panel16.Size = new System.Drawing.Size(332, 29);
            panel16.TabIndex = 435;
            // 
            // panel13
            // 
            panel13.Controls.Add(this.numericUpDown1);
            panel13.Controls.Add(this.textBox1);
            panel13.Controls.Add(this.button35);
            panel13.Controls.Add(this.button34);
            panel13.Controls.Add(this.label6);
            panel13.Controls.Add(this.button20);
            panel13.Controls.Add(this.button24);
            panel13.Controls.Add(this.button25);
            panel13.Dock = DockStyle.Fill;
            panel13.Location = new System.Drawing.Point(43, 0);
            panel13.Name = "panel13";
            panel13.Size = new System.Drawing.Size(243, 29);
            panel13.TabIndex = 428;
            panel13.MouseEnter += new EventHandler(this.panel13_MouseEnter);
            panel13.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Font = new Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.numericUpDown1.ForeColor = Color.Blue;
            this.numericUpDown1.Location = new System.Drawing.Point(56, 4);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(44, 23);
            this.numericUpDown1.TabIndex = 425;
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new EventHandler(this.numericUpDown1_ValueChanged);
            this.numericUpDown1.Click += new EventHandler(this.numericUpDown1_Click_1);
            this.numericUpDown1.KeyDown += new KeyEventHandler(this.numericUpDown1_KeyDown);
            this.numericUpDown1.KeyUp += new KeyEventHandler(this.numericUpDown1_KeyUp);
            this.numericUpDown1.MouseWheel += new MouseEventHandler(this.numericUpDown1_MouseWheel);
            // 
            // textBox1
            // 
            this.textBox1.Font = new Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.textBox1.ForeColor = Color.Blue;
            this.textBox1.Location = new System.Drawing.Point(63, 3);
            this.textBox1.MaxLength = 3;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(37, 27);
            this.textBox1.TabIndex = 421;
            this.textBox1.Text = "1";
            this.textBox1.Click += new EventHandler(this.textBox1_Click);
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.textBox1.DoubleClick += new EventHandler(this.textBox1_DoubleClick);
            this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button35
            // 
            this.button35.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button35.Location = new System.Drawing.Point(213, 4);
            this.button35.Name = "button35";
            this.button35.Size = new System.Drawing.Size(29, 25);
            this.button35.TabIndex = 423;
            this.button35.Text = "20";
            this.button35.UseVisualStyleBackColor = true;
            this.button35.Visible = false;
            this.button35.Click += new EventHandler(this.button35_Click_1);
            this.button35.MouseDown += new MouseEventHandler(this.button35_MouseDown);
            this.button35.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button34
            // 
            this.button34.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button34.Location = new System.Drawing.Point(184, 4);
            this.button34.Name = "button34";
            this.button34.Size = new System.Drawing.Size(29, 25);
            this.button34.TabIndex = 422;
            this.button34.Text = "10";
            this.button34.UseVisualStyleBackColor = true;
            this.button34.Visible = false;
            this.button34.Click += new EventHandler(this.button34_Click);
            this.button34.MouseDown += new MouseEventHandler(this.button34_MouseDown);
            this.button34.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label6.Location = new System.Drawing.Point(-4, 1);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(26, 23);
            label6.TabIndex = 99;
            label6.Text = "--";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label6.MouseDown += new MouseEventHandler(this.label6_MouseDown);
            label6.MouseEnter += new EventHandler(this.label6_MouseEnter);
            label6.MouseWheel += new MouseEventHandler(this._flex_MouseWheel);
            label6.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button20
            // 
            this.button20.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button20.Location = new System.Drawing.Point(155, 4);
            this.button20.Name = "button20";
            this.button20.Size = new System.Drawing.Size(29, 25);
            this.button20.TabIndex = 420;
            this.button20.Text = "5";
            this.button20.UseVisualStyleBackColor = true;
            this.button20.Visible = false;
            this.button20.Click += new EventHandler(this.button20_Click_1);
            this.button20.MouseDown += new MouseEventHandler(this.button20_MouseDown);
            this.button20.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button24
            // 
            this.button24.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button24.Location = new System.Drawing.Point(125, 4);
            this.button24.Name = "button24";
            this.button24.Size = new System.Drawing.Size(30, 25);
            this.button24.TabIndex = 419;
            this.button24.Text = "2";
            this.button24.UseVisualStyleBackColor = true;
            this.button24.Visible = false;
            this.button24.Click += new EventHandler(this.button24_Click_1);
            this.button24.MouseDown += new MouseEventHandler(this.button24_MouseDown);
            this.button24.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button25
            // 
            this.button25.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button25.Location = new System.Drawing.Point(98, 4);
            this.button25.Name = "button25";
            this.button25.Size = new System.Drawing.Size(27, 25);
            this.button25.TabIndex = 418;
            this.button25.Text = "1";
            this.button25.UseVisualStyleBackColor = true;
            this.button25.Visible = false;
            this.button25.Click += new EventHandler(this.button25_Click);
            this.button25.MouseDown += new MouseEventHandler(this.button25_MouseDown);
            this.button25.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // panel12
            // 
            panel12.Controls.Add(this.button23);
            panel12.Dock = DockStyle.Right;
            panel12.Location = new System.Drawing.Point(286, 0);
            panel12.Name = "panel12";
            panel12.Size = new System.Drawing.Size(46, 29);
            panel12.TabIndex = 427;
            // 
            // button23
            // 
            this.button23.Dock = DockStyle.Fill;
            this.button23.Font = new Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.button23.ForeColor = Color.Green;
            this.button23.Location = new System.Drawing.Point(0, 0);
            this.button23.Name = "button23";
            this.button23.Size = new System.Drawing.Size(46, 29);
            this.button23.TabIndex = 415;
            this.button23.Text = "市賣";
            this.button23.UseVisualStyleBackColor = true;
            this.button23.Click += new EventHandler(this.button23_Click);
            this.button23.MouseDown += new MouseEventHandler(this.button23_MouseDown);
            this.button23.MouseEnter += new EventHandler(this.button23_MouseEnter);
            this.button23.MouseWheel += new MouseEventHandler(this._flex_MouseWheel);
            this.button23.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // panel11
            // 
            panel11.Controls.Add(this.button22);
            panel11.Dock = DockStyle.Left;
            panel11.Location = new System.Drawing.Point(0, 0);
            panel11.Name = "panel11";
            panel11.Size = new System.Drawing.Size(43, 29);
            panel11.TabIndex = 425;
            // 
            // button22
            // 
            this.button22.Dock = DockStyle.Fill;
            this.button22.Font = new Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.button22.ForeColor = Color.Red;
            this.button22.Location = new System.Drawing.Point(0, 0);
            this.button22.Name = "button22";
            this.button22.Size = new System.Drawing.Size(43, 29);
            this.button22.TabIndex = 414;
            this.button22.Text = "市買";
            this.button22.UseVisualStyleBackColor = true;
            this.button22.Click += new EventHandler(this.button22_Click);
            this.button22.MouseDown += new MouseEventHandler(this.button22_MouseDown);
            this.button22.MouseWheel += new MouseEventHandler(this._flex_MouseWheel);
            this.button22.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // panel19
            // 
            panel19.Controls.Add(this.label17);
            panel19.Controls.Add(this.label39);
            panel19.Controls.Add(this.comboBox7);
            panel19.Controls.Add(this.comboBox1);
            panel19.Dock = DockStyle.Top;
            panel19.Location = new System.Drawing.Point(3, 60);
            panel19.Name = "panel19";
            panel19.Size = new System.Drawing.Size(332, 20);
            panel19.TabIndex = 434;
            panel19.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            label17.Location = new System.Drawing.Point(96, 4);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(27, 11);
            label17.TabIndex = 58;
            label17.Text = "商品";
            label17.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            label39.Location = new System.Drawing.Point(1, 3);
            label39.Name = "label39";
            label39.Size = new System.Drawing.Size(27, 11);
            label39.TabIndex = 60;
            label39.Text = "群組";
            label39.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // comboBox7
            // 
            this.comboBox7.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox7.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.comboBox7.FormattingEnabled = true;
            this.comboBox7.Location = new System.Drawing.Point(124, -1);
            this.comboBox7.MaxDropDownItems = 30;
            this.comboBox7.Name = "comboBox7";
            this.comboBox7.Size = new System.Drawing.Size(104, 19);
            this.comboBox7.TabIndex = 57;
            this.comboBox7.DropDown += new EventHandler(this.comboBox7_DropDown);
            this.comboBox7.DropDownClosed += new EventHandler(this.comboBox7_DropDownClosed);
            this.comboBox7.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.ItemHeight = 11;
            this.comboBox1.Location = new System.Drawing.Point(27, 0);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(64, 19);
            this.comboBox1.TabIndex = 59;
            this.comboBox1.SelectionChangeCommitted += new EventHandler(this.comboBox1_SelectionChangeCommitted);
            this.comboBox1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // panel8
            // 
            panel8.Controls.Add(this.lab_TimePrice);
            panel8.Controls.Add(this.button37);
            panel8.Controls.Add(this.button36);
            panel8.Controls.Add(this.comboBox9);
            panel8.Controls.Add(this.button11);
            panel8.Controls.Add(this.checkBox4);
            panel8.Controls.Add(this.checkBox2);
            panel8.Controls.Add(this.textBox4);
            panel8.Controls.Add(this.label4);
            panel8.Controls.Add(this.button4);
            panel8.Controls.Add(this.comboBox3);
            panel8.Controls.Add(this.button14);
            panel8.Controls.Add(this.button21);
            panel8.Dock = DockStyle.Top;
            panel8.Location = new System.Drawing.Point(3, 0);
            panel8.Name = "panel8";
            panel8.Size = new System.Drawing.Size(332, 60);
            panel8.TabIndex = 433;
            panel8.MouseEnter += new EventHandler(this.panel8_MouseEnter);
            panel8.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // lab_TimePrice
            // 
            this.lab_TimePrice.BackColor = SystemColors.Control;
            this.lab_TimePrice.Dock = DockStyle.Right;
            this.lab_TimePrice.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lab_TimePrice.ForeColor = Color.Fuchsia;
            this.lab_TimePrice.Location = new System.Drawing.Point(317, 0);
            this.lab_TimePrice.Name = "lab_TimePrice";
            this.lab_TimePrice.Size = new System.Drawing.Size(15, 60);
            this.lab_TimePrice.TabIndex = 448;
            this.lab_TimePrice.Text = "hh:mm:ss.00";
            this.lab_TimePrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // button37
            // 
            this.button37.BackColor = Color.CornflowerBlue;
            this.button37.Font = new Font("Arial", 9F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button37.ForeColor = Color.White;
            this.button37.Location = new System.Drawing.Point(243, 2);
            this.button37.Name = "button37";
            this.button37.Size = new System.Drawing.Size(42, 27);
            this.button37.TabIndex = 443;
            this.button37.Text = "套數";
            this.button37.UseVisualStyleBackColor = false;
            this.button37.Visible = false;
            this.button37.Click += new EventHandler(this.button37_Click);
            // 
            // button36
            // 
            this.button36.BackColor = Color.Red;
            this.button36.Font = new Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button36.ForeColor = Color.Yellow;
            this.button36.Location = new System.Drawing.Point(218, 2);
            this.button36.Name = "button36";
            this.button36.Size = new System.Drawing.Size(25, 27);
            this.button36.TabIndex = 442;
            this.button36.Text = "鍵";
            this.button36.UseVisualStyleBackColor = false;
            this.button36.MouseClick += new MouseEventHandler(this.button36_Click_1);
            this.button36.MouseEnter += new EventHandler(this.button36_MouseEnter);
            this.button36.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // comboBox9
            // 
            this.comboBox9.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox9.Font = new Font("Arial", 9F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboBox9.FormattingEnabled = true;
            this.comboBox9.Location = new System.Drawing.Point(1, 33);
            this.comboBox9.Name = "comboBox9";
            this.comboBox9.Size = new System.Drawing.Size(88, 23);
            this.comboBox9.TabIndex = 440;
            this.comboBox9.SelectedIndexChanged += new EventHandler(this.comboBox9_SelectedIndexChanged);
            this.comboBox9.DropDownClosed += new EventHandler(this.comboBox9_DropDownClosed);
            this.comboBox9.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button11
            // 
            this.button11.BackColor = Color.Red;
            this.button11.ForeColor = Color.Yellow;
            this.button11.Location = new System.Drawing.Point(91, 30);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(40, 27);
            this.button11.TabIndex = 439;
            this.button11.Text = "全停";
            this.button11.UseVisualStyleBackColor = false;
            this.button11.Click += new EventHandler(this.button11_Click_1);
            this.button11.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Enabled = false;
            this.checkBox4.Location = new System.Drawing.Point(287, 9);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(84, 16);
            this.checkBox4.TabIndex = 424;
            this.checkBox4.Text = "成交價鎖定";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.MouseEnter += new EventHandler(this.checkBox4_MouseEnter);
            this.checkBox4.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Font = new Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.checkBox2.Location = new System.Drawing.Point(211, 35);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(52, 17);
            this.checkBox2.TabIndex = 438;
            this.checkBox2.Text = "啟動";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged_1);
            this.checkBox2.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // textBox4
            // 
            this.textBox4.Font = new Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox4.Location = new System.Drawing.Point(162, 31);
            this.textBox4.MaxLength = 5;
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(47, 22);
            this.textBox4.TabIndex = 437;
            this.textBox4.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            label4.Location = new System.Drawing.Point(130, 37);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(33, 13);
            label4.TabIndex = 436;
            label4.Text = "點數";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            label4.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button4
            // 
            this.button4.Font = new Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button4.Location = new System.Drawing.Point(143, 2);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(24, 27);
            this.button4.TabIndex = 411;
            this.button4.Text = "商";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.MouseClick += new MouseEventHandler(this.button4_Click_1);
            this.button4.MouseDown += new MouseEventHandler(this.button4_MouseDown);
            this.button4.MouseWheel += new MouseEventHandler(this._flex_MouseWheel);
            this.button4.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // comboBox3
            // 
            this.comboBox3.BackColor = Color.Silver;
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3.Font = new Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.comboBox3.ForeColor = Color.Blue;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new System.Drawing.Point(0, 2);
            this.comboBox3.MaxDropDownItems = 20;
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(143, 24);
            this.comboBox3.TabIndex = 16;
            this.comboBox3.DropDownClosed += new EventHandler(this.comboBox3_DropDownClosed);
            this.comboBox3.MouseDown += new MouseEventHandler(this.comboBox3_MouseDown);
            this.comboBox3.MouseWheel += new MouseEventHandler(this._flex_MouseWheel);
            this.comboBox3.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button14
            // 
            this.button14.Font = new Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button14.Location = new System.Drawing.Point(193, 2);
            this.button14.Name = "button14";
            this.button14.Size = new System.Drawing.Size(25, 27);
            this.button14.TabIndex = 417;
            this.button14.Text = "設";
            this.button14.UseVisualStyleBackColor = true;
            this.button14.MouseClick += new MouseEventHandler(this.button14_Click);
            this.button14.MouseDown += new MouseEventHandler(this.button14_MouseDown);
            this.button14.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button21
            // 
            this.button21.Font = new Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button21.Location = new System.Drawing.Point(168, 2);
            this.button21.Name = "button21";
            this.button21.Size = new System.Drawing.Size(24, 27);
            this.button21.TabIndex = 413;
            this.button21.Text = "參";
            this.button21.UseVisualStyleBackColor = true;
            this.button21.MouseClick += new MouseEventHandler(this.button21_Click_1);
            this.button21.MouseDown += new MouseEventHandler(this.button21_MouseDown);
            this.button21.MouseWheel += new MouseEventHandler(this._flex_MouseWheel);
            this.button21.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // splitter7
            // 
            splitter7.BackColor = SystemColors.Control;
            splitter7.Dock = DockStyle.Right;
            splitter7.Location = new System.Drawing.Point(335, 0);
            splitter7.Name = "splitter7";
            splitter7.Size = new System.Drawing.Size(3, 209);
            splitter7.TabIndex = 427;
            splitter7.TabStop = false;
            // 
            // splitter6
            // 
            splitter6.BackColor = SystemColors.Control;
            splitter6.Location = new System.Drawing.Point(0, 0);
            splitter6.Name = "splitter6";
            splitter6.Size = new System.Drawing.Size(3, 209);
            splitter6.TabIndex = 425;
            splitter6.TabStop = false;
            // 
            // panel1
            // 
            panel1.BackColor = SystemColors.Control;
            panel1.Controls.Add(this.label2);
            panel1.Controls.Add(this.comboBox5);
            panel1.Controls.Add(this.comboBox6);
            panel1.Controls.Add(this.comboBox4);
            panel1.Controls.Add(this.comboBox2);
            panel1.Controls.Add(this.checkBox1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(340, 24);
            panel1.TabIndex = 1;
            panel1.Visible = false;
            panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            panel1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = SystemColors.Control;
            label2.Font = new Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label2.ForeColor = Color.Red;
            label2.Location = new System.Drawing.Point(261, 27);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(38, 16);
            label2.TabIndex = 92;
            label2.Text = "------";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label2.Visible = false;
            label2.MouseWheel += new MouseEventHandler(this._flex_MouseWheel);
            label2.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // comboBox5
            // 
            this.comboBox5.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox5.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.comboBox5.ForeColor = Color.Green;
            this.comboBox5.FormattingEnabled = true;
            this.comboBox5.Location = new System.Drawing.Point(161, 5);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(52, 19);
            this.comboBox5.TabIndex = 94;
            this.comboBox5.DropDown += new EventHandler(this.comboBox5_DropDown);
            this.comboBox5.SelectedIndexChanged += new EventHandler(this.comboBox5_SelectedIndexChanged);
            // 
            // comboBox6
            // 
            this.comboBox6.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox6.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.comboBox6.ForeColor = Color.Green;
            this.comboBox6.FormattingEnabled = true;
            this.comboBox6.Location = new System.Drawing.Point(215, 5);
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new System.Drawing.Size(52, 19);
            this.comboBox6.TabIndex = 93;
            this.comboBox6.SelectedIndexChanged += new EventHandler(this.comboBox6_SelectedIndexChanged);
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox4.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.comboBox4.ForeColor = Color.Red;
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Location = new System.Drawing.Point(56, 4);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(55, 19);
            this.comboBox4.TabIndex = 90;
            this.comboBox4.DropDown += new EventHandler(this.comboBox4_DropDown);
            this.comboBox4.SelectedIndexChanged += new EventHandler(this.comboBox4_SelectedIndexChanged);
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.comboBox2.ForeColor = Color.Red;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.ItemHeight = 11;
            this.comboBox2.Location = new System.Drawing.Point(4, 3);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(50, 19);
            this.comboBox2.TabIndex = 89;
            this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.checkBox1.Location = new System.Drawing.Point(114, 7);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(46, 15);
            this.checkBox1.TabIndex = 88;
            this.checkBox1.Text = "當沖";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // splitter1
            // 
            splitter1.BackColor = SystemColors.Control;
            splitter1.Dock = DockStyle.Top;
            splitter1.Location = new System.Drawing.Point(0, 29);
            splitter1.Name = "splitter1";
            splitter1.Size = new System.Drawing.Size(340, 3);
            splitter1.TabIndex = 89;
            splitter1.TabStop = false;
            // 
            // panel10
            // 
            panel10.BackColor = SystemColors.Control;
            panel10.Controls.Add(this.button18);
            panel10.Controls.Add(this.label5);
            panel10.Dock = DockStyle.Top;
            panel10.Location = new System.Drawing.Point(0, 0);
            panel10.Name = "panel10";
            panel10.Size = new System.Drawing.Size(340, 29);
            panel10.TabIndex = 88;
            panel10.Visible = false;
            panel10.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // button18
            // 
            this.button18.Font = new Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.button18.Location = new System.Drawing.Point(181, 6);
            this.button18.Name = "button18";
            this.button18.Size = new System.Drawing.Size(49, 20);
            this.button18.TabIndex = 9;
            this.button18.Text = "縮小";
            this.button18.UseVisualStyleBackColor = true;
            this.button18.Click += new EventHandler(this.button18_Click);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("PMingLiU", 14.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            label5.Location = new System.Drawing.Point(245, 7);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(19, 19);
            label5.TabIndex = 441;
            label5.Text = "0";
            label5.Visible = false;
            label5.MouseEnter += new EventHandler(this.label5_MouseEnter);
            label5.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Teal;
            this.imageList1.Images.SetKeyName(0, "TRADECONNECT.png");
            this.imageList1.Images.SetKeyName(1, "TRADE.png");
            this.imageList1.Images.SetKeyName(2, "STOPTRADE.png");
            this.imageList1.Images.SetKeyName(3, "50.png");
            this.imageList1.Images.SetKeyName(4, "51.png");
            this.imageList1.Images.SetKeyName(5, "104.png");
            this.imageList1.Images.SetKeyName(6, "MonitorOK.png");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "minitor2.GIF");
            this.imageList1.Images.SetKeyName(9, "minitor1.GIF");
            this.imageList1.Images.SetKeyName(10, "11943CL02201X105.png");
            this.imageList1.Images.SetKeyName(11, "");
            this.imageList1.Images.SetKeyName(12, "");
            this.imageList1.Images.SetKeyName(13, "");
            this.imageList1.Images.SetKeyName(14, "");
            this.imageList1.Images.SetKeyName(15, "");
            this.imageList1.Images.SetKeyName(16, "");
            this.imageList1.Images.SetKeyName(17, "");
            this.imageList1.Images.SetKeyName(18, "");
            this.imageList1.Images.SetKeyName(19, "");
            this.imageList1.Images.SetKeyName(20, "");
            this.imageList1.Images.SetKeyName(21, "");
            // 
            // fontDialog
            // 
            this.fontDialog.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.fontDialog.ShowColor = true;
            this.fontDialog.ShowEffects = false;
            // 
            // bgwWorker
            // 
            this.bgwWorker.WorkerReportsProgress = true;
            this.bgwWorker.WorkerSupportsCancellation = true;
            this.bgwWorker.DoWork += new DoWorkEventHandler(this.bgwWorker_DoWork);
            this.bgwWorker.ProgressChanged += new ProgressChangedEventHandler(this.bgwWorker_ProgressChanged);
            // 
            // ClickQueWorker1
            // 
            this.ClickQueWorker1.WorkerReportsProgress = true;
            this.ClickQueWorker1.WorkerSupportsCancellation = true;
            this.ClickQueWorker1.DoWork += new DoWorkEventHandler(this.ClickQueWorker1_DoWork);
            this.ClickQueWorker1.ProgressChanged += new ProgressChangedEventHandler(this.ClickQueWorker1_ProgressChanged);
            // 
            // Pricingtimer
            // 
            this.Pricingtimer.Enabled = true;
            this.Pricingtimer.SynchronizingObject = this;
            this.Pricingtimer.Elapsed += new System.Timers.ElapsedEventHandler(this.Pricingtimer_Elapsed);
            // 
            // DownCunt
            // 
            this.DownCunt.Interval = 1500;
            this.DownCunt.SynchronizingObject = this;
            this.DownCunt.Elapsed += new System.Timers.ElapsedEventHandler(this.DownCunt_Elapsed);
            // 
            // panel20
            // 
            panel20.Dock = DockStyle.Top;
            panel20.Location = new System.Drawing.Point(0, 0);
            panel20.Name = "panel20";
            panel20.Size = new System.Drawing.Size(340, 3);
            panel20.TabIndex = 85;
            // 
            // panel21
            // 
            panel21.Dock = DockStyle.Right;
            panel21.Location = new System.Drawing.Point(337, 3);
            panel21.Name = "panel21";
            panel21.Size = new System.Drawing.Size(3, 807);
            panel21.TabIndex = 86;
            // 
            // panel22
            // 
            panel22.Dock = DockStyle.Left;
            panel22.Location = new System.Drawing.Point(0, 3);
            panel22.Name = "panel22";
            panel22.Size = new System.Drawing.Size(3, 807);
            panel22.TabIndex = 87;
            // 
            // panel23
            // 
            panel23.Dock = DockStyle.Bottom;
            panel23.Location = new System.Drawing.Point(3, 807);
            panel23.Name = "panel23";
            panel23.Size = new System.Drawing.Size(334, 3);
            panel23.TabIndex = 88;
            // 
            // Report_Retry
            // 
            this.Report_Retry.Interval = 1000;
            this.Report_Retry.SynchronizingObject = this;
            this.Report_Retry.Elapsed += new System.Timers.ElapsedEventHandler(this.Report_Retry_Elapsed);
            // 
            // CenterSetTimer
            // 
            this.CenterSetTimer.Interval = 1500;
            this.CenterSetTimer.SynchronizingObject = this;
            this.CenterSetTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.CenterSetTimer_Elapsed);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 200;
            this.timer1.SynchronizingObject = this;
            this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed_1);
            // 
            // bgwWorker_Smart
            // 
            this.bgwWorker_Smart.WorkerReportsProgress = true;
            this.bgwWorker_Smart.WorkerSupportsCancellation = true;
            this.bgwWorker_Smart.DoWork += new DoWorkEventHandler(this.bgwWorker_Smart_DoWork);
            this.bgwWorker_Smart.ProgressChanged += new ProgressChangedEventHandler(this.bgwWorker_Smart_ProgressChanged);
            this.bgwWorker_Smart.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwWorker_Smart_RunWorkerCompleted);
            // 
            // Flash5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panel23);
            this.Controls.Add(this.panel22);
            this.Controls.Add(this.panel21);
            this.Controls.Add(this.panel20);
            this.Controls.Add(this.panel9);
            this.Name = "Flash5";
            this.Size = new System.Drawing.Size(340, 810);
            this.Load += new EventHandler(this.Flash_Load);
            panel9.ResumeLayout(false);
            panel7.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel15.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._flex)).EndInit();
            panel3.ResumeLayout(false);
            panel14.ResumeLayout(false);
            panel14.PerformLayout();
            panel6.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel_Smart.ResumeLayout(false);
            panel_Smart.PerformLayout();
            panel17.ResumeLayout(false);
            panel17.PerformLayout();
            panel18.ResumeLayout(false);
            panel18.PerformLayout();
            panel16.ResumeLayout(false);
            panel13.ResumeLayout(false);
            panel13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            panel12.ResumeLayout(false);
            panel11.ResumeLayout(false);
            panel19.ResumeLayout(false);
            panel19.PerformLayout();
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel10.ResumeLayout(false);
            panel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Pricingtimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DownCunt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Report_Retry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CenterSetTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
            this.ResumeLayout(false);

        }
	}
}
