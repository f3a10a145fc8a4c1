using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALREBEX.FUNCTION
{
	public partial class Flash : System.Windows.Forms.UserControl
	{
		#region 元件設計工具產生的程式碼
		/// <summary>
		/// Creates the controls declared in Flash.cs and wires the handlers of the other parts.
		/// Layout: panel1 (product, account, quantity and order options) above the ladder
		/// (panel4 with dataGrid2); at the right panel10 with the quantity presets (panel11), the
		/// ladder moves (panel6), the cancel/size buttons (panel7) and the net position (groupBox2).
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel9 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel10 = new System.Windows.Forms.Panel();
			this.panel11 = new System.Windows.Forms.Panel();
			this.button5 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.button8 = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.panel7 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.button11 = new System.Windows.Forms.Button();
			this.button14 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBox9 = new System.Windows.Forms.ComboBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label39 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.button18 = new System.Windows.Forms.Button();
			this.button19 = new System.Windows.Forms.Button();
			this.comboBox4 = new System.Windows.Forms.ComboBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.button20 = new System.Windows.Forms.Button();
			this.comboBox5 = new System.Windows.Forms.ComboBox();
			this.comboBox6 = new System.Windows.Forms.ComboBox();
			this.button13 = new System.Windows.Forms.Button();
			this.button12 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.button15 = new System.Windows.Forms.Button();
			this.button9 = new System.Windows.Forms.Button();
			this.EventTimer = new System.Windows.Forms.Timer(this.components);
			this.dataGrid2 = new SourceGrid.DataGrid();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.comboBox7 = new System.Windows.Forms.ComboBox();
			this.comboBox8 = new System.Windows.Forms.ComboBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.button10 = new System.Windows.Forms.Button();
			this.Cal_AllTimer = new System.Windows.Forms.Timer(this.components);
			this.button16 = new System.Windows.Forms.Button();
			this.button17 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.panel9.SuspendLayout();
			this.panel10.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();

			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);

			// panel1: 群組 / 商品 / 帳號, quantity, order options, typed-price and market orders.
			this.label39.Location = new System.Drawing.Point(4, 6);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(36, 20);
			this.label39.Text = "群組";
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new System.Drawing.Point(42, 3);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(90, 20);
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			this.comboBox1.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);
			this.label17.Location = new System.Drawing.Point(138, 6);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(36, 20);
			this.label17.Text = "商品";
			this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox3.Location = new System.Drawing.Point(176, 3);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new System.Drawing.Size(150, 20);
			this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
			this.comboBox3.SelectedValueChanged += new System.EventHandler(this.comboBox3_SelectedValueChanged);
			this.comboBox3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.comboBox3_MouseClick);
			this.label4.Location = new System.Drawing.Point(4, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(36, 20);
			this.label4.Text = "帳號";
			this.comboBox9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox9.Location = new System.Drawing.Point(42, 29);
			this.comboBox9.Name = "comboBox9";
			this.comboBox9.Size = new System.Drawing.Size(90, 20);
			this.label1.Location = new System.Drawing.Point(138, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 20);
			this.label1.Text = "口數";
			this.numericUpDown1.Location = new System.Drawing.Point(176, 29);
			this.numericUpDown1.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
			this.numericUpDown1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(60, 22);
			this.numericUpDown1.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			this.checkBox1.Location = new System.Drawing.Point(242, 30);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(50, 20);
			this.checkBox1.Text = "當沖";
			this.checkBox2.Checked = true;
			this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox2.Location = new System.Drawing.Point(4, 56);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(80, 20);
			this.checkBox2.Text = "下單確認";
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			this.checkBox3.Location = new System.Drawing.Point(88, 56);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(80, 20);
			this.checkBox3.Text = "明細提示";
			this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
			this.checkBox4.Location = new System.Drawing.Point(172, 56);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new System.Drawing.Size(60, 20);
			this.checkBox4.Text = "固定";
			this.checkBox5.Location = new System.Drawing.Point(236, 56);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(60, 20);
			this.checkBox5.Text = "訊號";
			this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
			this.checkBox6.Location = new System.Drawing.Point(300, 56);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Size = new System.Drawing.Size(60, 20);
			this.checkBox6.Text = "自動";
			this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox6_CheckedChanged);
			// Buy side: 新倉/平倉, ROD/FOK/IOC, market condition.
			this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox4.Location = new System.Drawing.Point(4, 80);
			this.comboBox4.Name = "comboBox4";
			this.comboBox4.Size = new System.Drawing.Size(60, 20);
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.Location = new System.Drawing.Point(68, 80);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(60, 20);
			this.comboBox7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox7.Location = new System.Drawing.Point(132, 80);
			this.comboBox7.Name = "comboBox7";
			this.comboBox7.Size = new System.Drawing.Size(60, 20);
			this.button9.BackColor = System.Drawing.Color.MistyRose;
			this.button9.Location = new System.Drawing.Point(196, 79);
			this.button9.Name = "button9";
			this.button9.Size = new System.Drawing.Size(64, 23);
			this.button9.Text = "市價買";
			this.button9.UseVisualStyleBackColor = false;
			this.button9.Click += new System.EventHandler(this.button9_Click_2);
			// Sell side.
			this.comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox5.Location = new System.Drawing.Point(4, 106);
			this.comboBox5.Name = "comboBox5";
			this.comboBox5.Size = new System.Drawing.Size(60, 20);
			this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox6.Location = new System.Drawing.Point(68, 106);
			this.comboBox6.Name = "comboBox6";
			this.comboBox6.Size = new System.Drawing.Size(60, 20);
			this.comboBox8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox8.Location = new System.Drawing.Point(132, 106);
			this.comboBox8.Name = "comboBox8";
			this.comboBox8.Size = new System.Drawing.Size(60, 20);
			this.button15.BackColor = System.Drawing.Color.Honeydew;
			this.button15.Location = new System.Drawing.Point(196, 105);
			this.button15.Name = "button15";
			this.button15.Size = new System.Drawing.Size(64, 23);
			this.button15.Text = "市價賣";
			this.button15.UseVisualStyleBackColor = false;
			this.button15.Click += new System.EventHandler(this.button15_Click);
			// Typed price orders and typed-price centring.
			this.textBox2.Location = new System.Drawing.Point(4, 132);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(80, 22);
			this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
			this.button19.Location = new System.Drawing.Point(88, 131);
			this.button19.Name = "button19";
			this.button19.Size = new System.Drawing.Size(64, 23);
			this.button19.Text = "價格買";
			this.button19.Click += new System.EventHandler(this.button19_Click);
			this.button20.Location = new System.Drawing.Point(156, 131);
			this.button20.Name = "button20";
			this.button20.Size = new System.Drawing.Size(64, 23);
			this.button20.Text = "價格賣";
			this.button20.Click += new System.EventHandler(this.button20_Click);
			this.textBox1.Location = new System.Drawing.Point(226, 132);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(70, 22);
			this.textBox1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.textBox1_PreviewKeyDown);
			this.button14.Location = new System.Drawing.Point(300, 131);
			this.button14.Name = "button14";
			this.button14.Size = new System.Drawing.Size(50, 23);
			this.button14.Text = "置中";
			this.button14.Click += new System.EventHandler(this.button14_Click);
			this.label2.ForeColor = System.Drawing.Color.Red;
			this.label2.Location = new System.Drawing.Point(296, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 20);
			this.panel1.Controls.Add(this.label39);
			this.panel1.Controls.Add(this.comboBox1);
			this.panel1.Controls.Add(this.label17);
			this.panel1.Controls.Add(this.comboBox3);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.comboBox9);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.numericUpDown1);
			this.panel1.Controls.Add(this.checkBox1);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.checkBox2);
			this.panel1.Controls.Add(this.checkBox3);
			this.panel1.Controls.Add(this.checkBox4);
			this.panel1.Controls.Add(this.checkBox5);
			this.panel1.Controls.Add(this.checkBox6);
			this.panel1.Controls.Add(this.comboBox4);
			this.panel1.Controls.Add(this.comboBox2);
			this.panel1.Controls.Add(this.comboBox7);
			this.panel1.Controls.Add(this.button9);
			this.panel1.Controls.Add(this.comboBox5);
			this.panel1.Controls.Add(this.comboBox6);
			this.panel1.Controls.Add(this.comboBox8);
			this.panel1.Controls.Add(this.button15);
			this.panel1.Controls.Add(this.textBox2);
			this.panel1.Controls.Add(this.button19);
			this.panel1.Controls.Add(this.button20);
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Controls.Add(this.button14);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Height = 160;
			this.panel1.Name = "panel1";
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);

			// splitter2 between panel1 and the ladder.
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Height = 3;
			this.splitter2.Name = "splitter2";

			// panel4: the ladder.
			this.dataGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid2.Name = "dataGrid2";
			this.dataGrid2.SizeChanged += new System.EventHandler(this.dataGrid2_SizeChanged);
			this.dataGrid2.DoubleClick += new System.EventHandler(this.dataGrid2_DoubleClick);
			this.panel4.Controls.Add(this.dataGrid2);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Name = "panel4";
			this.panel4.SizeChanged += new System.EventHandler(this.panel4_SizeChanged);

			this.panel9.Controls.Add(this.panel4);
			this.panel9.Controls.Add(this.splitter2);
			this.panel9.Controls.Add(this.panel1);
			this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel9.Name = "panel9";

			// panel11: quantity presets (right click edits one), defaults and save.
			Button[] presets = { this.button1, this.button2, this.button12, this.button3, this.button13 };
			string[] presetText = { "55", "44", "33", "22", "11" };
			string[] presetName = { "button1", "button2", "button12", "button3", "button13" };
			for (int i = 0; i < presets.Length; i++)
			{
				presets[i].Location = new System.Drawing.Point(4, 4 + i * 26);
				presets[i].Name = presetName[i];
				presets[i].Size = new System.Drawing.Size(52, 23);
				presets[i].Text = presetText[i];
				this.panel11.Controls.Add(presets[i]);
			}
			this.button1.Click += new System.EventHandler(this.button1_Click_2);
			this.button2.Click += new System.EventHandler(this.button2_Click_1);
			this.button3.Click += new System.EventHandler(this.button3_Click_1);
			this.button12.Click += new System.EventHandler(this.button12_Click);
			this.button13.Click += new System.EventHandler(this.button13_Click);
			this.button1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button1_MouseDown);
			this.button2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button2_MouseDown);
			this.button3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button3_MouseDown);
			this.button12.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button12_MouseDown);
			this.button13.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button13_MouseDown);
			this.button16.Location = new System.Drawing.Point(60, 4);
			this.button16.Name = "button16";
			this.button16.Size = new System.Drawing.Size(52, 23);
			this.button16.Text = "預設";
			this.button16.Click += new System.EventHandler(this.button16_Click);
			this.button17.Location = new System.Drawing.Point(60, 30);
			this.button17.Name = "button17";
			this.button17.Size = new System.Drawing.Size(52, 23);
			this.button17.Text = "參數";
			this.button17.Click += new System.EventHandler(this.button17_Click_1);
			this.panel11.Controls.Add(this.button16);
			this.panel11.Controls.Add(this.button17);
			this.panel11.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel11.Height = 136;
			this.panel11.Name = "panel11";
			this.panel11.Paint += new System.Windows.Forms.PaintEventHandler(this.panel11_Paint);

			// panel6: move the ladder up / down (hold to repeat), re-centre.
			this.button6.Location = new System.Drawing.Point(4, 4);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(108, 23);
			this.button6.Text = "上移";
			this.button6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button6_MouseDown);
			this.button6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button6_MouseUp);
			this.button6.MouseEnter += new System.EventHandler(this.button6_MouseEnter_1);
			this.button7.Location = new System.Drawing.Point(4, 30);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(108, 23);
			this.button7.Text = "置中";
			this.button7.Click += new System.EventHandler(this.button7_Click_1);
			this.button7.MouseEnter += new System.EventHandler(this.button7_MouseEnter);
			this.button8.Location = new System.Drawing.Point(4, 56);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(108, 23);
			this.button8.Text = "下移";
			this.button8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button8_MouseDown);
			this.button8.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button8_MouseUp);
			this.button8.MouseEnter += new System.EventHandler(this.button8_MouseEnter);
			this.panel6.Controls.Add(this.button6);
			this.panel6.Controls.Add(this.button7);
			this.panel6.Controls.Add(this.button8);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel6.Height = 84;
			this.panel6.Name = "panel6";

			// groupBox2: net filled position (sign in label7, size in label6).
			this.label5.Location = new System.Drawing.Point(6, 18);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 20);
			this.label5.Text = "淨部位";
			this.label5.MouseEnter += new System.EventHandler(this.label5_MouseEnter);
			this.label7.Location = new System.Drawing.Point(50, 18);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(14, 20);
			this.label7.MouseEnter += new System.EventHandler(this.label7_MouseEnter);
			this.label6.Location = new System.Drawing.Point(66, 18);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(44, 20);
			this.label6.MouseEnter += new System.EventHandler(this.label6_MouseEnter);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Height = 44;
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Text = "部位";

			// panel7: cancel all buys / sells, enlarge or shrink, spare buttons.
			this.button4.Location = new System.Drawing.Point(4, 4);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(108, 23);
			this.button4.Text = "刪除所有買";
			this.button4.Click += new System.EventHandler(this.button4_Click_2);
			this.button4.MouseEnter += new System.EventHandler(this.button4_MouseEnter);
			this.button5.Location = new System.Drawing.Point(4, 30);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(108, 23);
			this.button5.Text = "刪除所有賣";
			this.button5.Click += new System.EventHandler(this.button5_Click_2);
			this.button5.MouseEnter += new System.EventHandler(this.button5_MouseEnter);
			this.button18.Location = new System.Drawing.Point(4, 56);
			this.button18.Name = "button18";
			this.button18.Size = new System.Drawing.Size(108, 23);
			this.button18.Text = "縮小";
			this.button18.Click += new System.EventHandler(this.button18_Click);
			this.button18.MouseEnter += new System.EventHandler(this.button18_MouseEnter);
			this.button11.Location = new System.Drawing.Point(4, 82);
			this.button11.Name = "button11";
			this.button11.Size = new System.Drawing.Size(52, 23);
			this.button11.Text = "";
			this.button11.Visible = false;
			this.button11.Click += new System.EventHandler(this.button11_Click);
			this.button10.Location = new System.Drawing.Point(60, 82);
			this.button10.Name = "button10";
			this.button10.Size = new System.Drawing.Size(52, 23);
			this.button10.Text = "";
			this.button10.Visible = false;
			this.button10.Click += new System.EventHandler(this.button10_Click);
			this.panel7.Controls.Add(this.button4);
			this.panel7.Controls.Add(this.button5);
			this.panel7.Controls.Add(this.button18);
			this.panel7.Controls.Add(this.button11);
			this.panel7.Controls.Add(this.button10);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel7.Name = "panel7";
			this.panel7.Paint += new System.Windows.Forms.PaintEventHandler(this.panel7_Paint);

			this.panel10.Controls.Add(this.panel7);
			this.panel10.Controls.Add(this.groupBox2);
			this.panel10.Controls.Add(this.panel6);
			this.panel10.Controls.Add(this.panel11);
			this.panel10.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel10.Name = "panel10";
			this.panel10.Width = 118;
			this.panel10.Paint += new System.Windows.Forms.PaintEventHandler(this.panel10_Paint);

			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Name = "splitter1";
			this.splitter1.Width = 3;

			// Timers: the ladder refresh and the batched Cal_All after order reports.
			this.EventTimer.Enabled = true;
			this.EventTimer.Interval = 300;
			this.EventTimer.Tick += new System.EventHandler(this.EventTimer_Tick);
			this.Cal_AllTimer.Enabled = true;
			this.Cal_AllTimer.Interval = 100;
			this.Cal_AllTimer.Tick += new System.EventHandler(this.Cal_AllTimer_Tick);

			this.Controls.Add(this.panel9);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel10);
			this.Name = "Flash";
			this.Size = new System.Drawing.Size(500, 700);
			this.Load += new System.EventHandler(this.Flash_Load);
			this.Leave += new System.EventHandler(this.Flash_Leave);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.panel9.ResumeLayout(false);
			this.panel10.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
