/*
 * Builds a three-tab modal settings dialog in code: colour pickers paired with read-only sample
 * boxes, grouped option checkboxes and tick inputs, and a grid that binds keys to ordering
 * functions. The helpers NewSample, NewPicker, NewCheck and NewGroup create and place controls,
 * and SetDefaults fills starting values once layout exists. Controls are public so the caller can
 * preload them and read them back after OK; 儲存 also returns OK but raises ParamSave_flag.
 * Unchecking 下單確認 while the form is shown asks for confirmation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALREBEX.FUNCTION
{
    /// <summary>
    /// 閃電下單2 設定: colours (colorPickerCombo1..23 with their sample boxes textBox1..14), the
    /// grid font (fd1), the display and order options (checkBox2..28, checkBox_Smart, Better ticks
    /// in textBox10, click-jump ticks in textBox12 / comboBox55) and the keyboard bindings in
    /// flex1 (rows 1..14: column 0 function, column 1 key name as hotket_chk reads it, column 2
    /// "True" when the key is on, null when off). Flash5 reads every control after OK;
    /// 儲存 also sets ParamSave_flag so Flash5 writes Flash.xml.
    /// </summary>
    public class frmSetup : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stays false unless 儲存 closes the dialog; 確定 returns the same OK result, so this flag is
        /// what tells the two apart.
        /// </summary>
        public bool ParamSave_flag = false;
        /// <summary>Set by code that ticks checkBox2 itself, so the change is not questioned.</summary>
        public bool checkBox2_flag_nochk = false;

        public System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        public System.Windows.Forms.FontDialog fd1;
        public C1.Win.C1FlexGrid.C1FlexGrid flex1;
        public System.Windows.Forms.GroupBox groupBox13;
        public System.Windows.Forms.GroupBox groupBox14;
        public System.Windows.Forms.GroupBox groupBox15;
        public System.Windows.Forms.GroupBox groupBox16;
        public System.Windows.Forms.GroupBox groupBox17;
        public System.Windows.Forms.GroupBox groupBox18;
        public System.Windows.Forms.CheckBox checkBox2, checkBox5, checkBox6, checkBox7, checkBox8, checkBox9, checkBox10;
        public System.Windows.Forms.CheckBox checkBox11, checkBox12, checkBox13, checkBox14, checkBox15, checkBox16, checkBox17;
        public System.Windows.Forms.CheckBox checkBox18, checkBox19, checkBox20, checkBox21, checkBox22, checkBox23, checkBox24;
        public System.Windows.Forms.CheckBox checkBox25, checkBox26, checkBox27, checkBox28, checkBox_Smart;
        public ColorPickerCombo colorPickerCombo1, colorPickerCombo2, colorPickerCombo3, colorPickerCombo4, colorPickerCombo5;
        public ColorPickerCombo colorPickerCombo6, colorPickerCombo7, colorPickerCombo8, colorPickerCombo9, colorPickerCombo10;
        public ColorPickerCombo colorPickerCombo11, colorPickerCombo12, colorPickerCombo13, colorPickerCombo14, colorPickerCombo15;
        public ColorPickerCombo colorPickerCombo16, colorPickerCombo17, colorPickerCombo18, colorPickerCombo19, colorPickerCombo20;
        public ColorPickerCombo colorPickerCombo21, colorPickerCombo22, colorPickerCombo23;
        /// <summary>
        /// textBox10 and textBox12 are editable tick inputs; every other text box is a read-only
        /// colour sample.
        /// </summary>
        public System.Windows.Forms.TextBox textBox1, textBox2, textBox3, textBox4, textBox5, textBox6, textBox7;
        public System.Windows.Forms.TextBox textBox8, textBox9, textBox10, textBox11, textBox12, textBox13, textBox14;
        public System.Windows.Forms.ComboBox comboBox55;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Panel panel1;

        /// <summary>The functions of flex1 rows 1..14, in the order Flash5 reads them (k_ordbuy ... k_MKT_OI).</summary>
        private static readonly string[] KeyFunctions = {
            "買進", "賣出", "Better加", "Better減", "全部刪單", "刪除買單", "刪除賣單",
            "市價買進", "市價賣出", "置中", "輸入價置中", "倒數", "大小台切換", "市價平倉" };

        /// <summary>
        /// SetDefaults needs the pickers, font dialog and text boxes that InitializeComponent
        /// creates; values a caller sets afterwards replace these defaults.
        /// </summary>
        public frmSetup()
        {
            InitializeComponent();
            SetDefaults();
        }

        private static System.Windows.Forms.CheckBox NewCheck(string name, string text, Control parent, int x, int y)
        {
            System.Windows.Forms.CheckBox c = new System.Windows.Forms.CheckBox();
            c.Name = name;
            c.Text = text;
            c.Location = new Point(x, y);
            c.Size = new Size(170, 20);
            parent.Controls.Add(c);
            return c;
        }

        private static System.Windows.Forms.GroupBox NewGroup(string name, string text, Control parent, int x, int y, int w, int h)
        {
            System.Windows.Forms.GroupBox g = new System.Windows.Forms.GroupBox();
            g.Name = name;
            g.Text = text;
            g.Location = new Point(x, y);
            g.Size = new Size(w, h);
            parent.Controls.Add(g);
            return g;
        }

        /// <summary>
        /// The handler captures sample and back, so a picker repaints only its own sample: the back
        /// colour when back is true, the text colour otherwise. The 點選 row has only a back picker,
        /// so its text colour stays as it is.
        /// </summary>
        private ColorPickerCombo NewPicker(string name, Control parent, int x, int y, TextBox sample, bool back)
        {
            ColorPickerCombo p = new ColorPickerCombo();
            p.Name = name;
            p.Location = new Point(x, y);
            p.Size = new Size(120, 21);
            parent.Controls.Add(p);
            p.SelectedIndexChanged += delegate(object sender, EventArgs e)
            {
                if (back)
                    sample.BackColor = p.SelectedColor;
                else
                    sample.ForeColor = p.SelectedColor;
            };
            return p;
        }

        private static System.Windows.Forms.TextBox NewSample(string name, string text, Control parent, int x, int y)
        {
            System.Windows.Forms.TextBox t = new System.Windows.Forms.TextBox();
            t.Name = name;
            t.Text = text;
            t.ReadOnly = true;
            t.Location = new Point(x, y);
            t.Size = new Size(100, 22);
            parent.Controls.Add(t);
            return t;
        }

        /// <summary>
        /// Colour rows step down 28 pixels each, with 32 before the font button. The key grid gets
        /// one fixed header row plus one row per KeyFunctions entry, 15 in all, and each key cell
        /// starts as "關閉", the text KeyName gives for Escape or Back.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.fd1 = new System.Windows.Forms.FontDialog();
            this.flex1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();

            // tabPage1: 顏色 / 字型. Each row: sample box, back colour picker, fore colour picker.
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "顏色字型";
            this.tabPage1.AutoScroll = true;
            int y = 8;
            this.textBox1 = NewSample("textBox1", "買進委託", tabPage1, 8, y);
            this.colorPickerCombo1 = NewPicker("colorPickerCombo1", tabPage1, 116, y, textBox1, true);
            this.colorPickerCombo2 = NewPicker("colorPickerCombo2", tabPage1, 244, y, textBox1, false);
            y += 28;
            this.textBox2 = NewSample("textBox2", "買進", tabPage1, 8, y);
            this.colorPickerCombo3 = NewPicker("colorPickerCombo3", tabPage1, 116, y, textBox2, true);
            this.colorPickerCombo4 = NewPicker("colorPickerCombo4", tabPage1, 244, y, textBox2, false);
            y += 28;
            this.textBox3 = NewSample("textBox3", "成交價", tabPage1, 8, y);
            this.colorPickerCombo5 = NewPicker("colorPickerCombo5", tabPage1, 116, y, textBox3, true);
            this.colorPickerCombo6 = NewPicker("colorPickerCombo6", tabPage1, 244, y, textBox3, false);
            y += 28;
            this.textBox4 = NewSample("textBox4", "賣出", tabPage1, 8, y);
            this.colorPickerCombo7 = NewPicker("colorPickerCombo7", tabPage1, 116, y, textBox4, true);
            this.colorPickerCombo8 = NewPicker("colorPickerCombo8", tabPage1, 244, y, textBox4, false);
            y += 28;
            this.textBox5 = NewSample("textBox5", "賣出委託", tabPage1, 8, y);
            this.colorPickerCombo9 = NewPicker("colorPickerCombo9", tabPage1, 116, y, textBox5, true);
            this.colorPickerCombo10 = NewPicker("colorPickerCombo10", tabPage1, 244, y, textBox5, false);
            y += 28;
            this.textBox6 = NewSample("textBox6", "標題", tabPage1, 8, y);
            this.colorPickerCombo11 = NewPicker("colorPickerCombo11", tabPage1, 116, y, textBox6, true);
            this.colorPickerCombo12 = NewPicker("colorPickerCombo12", tabPage1, 244, y, textBox6, false);
            y += 28;
            this.textBox7 = NewSample("textBox7", "合計", tabPage1, 8, y);
            this.colorPickerCombo13 = NewPicker("colorPickerCombo13", tabPage1, 116, y, textBox7, true);
            this.colorPickerCombo14 = NewPicker("colorPickerCombo14", tabPage1, 244, y, textBox7, false);
            y += 28;
            this.textBox8 = NewSample("textBox8", "價格", tabPage1, 8, y);
            this.colorPickerCombo15 = NewPicker("colorPickerCombo15", tabPage1, 116, y, textBox8, true);
            this.colorPickerCombo16 = NewPicker("colorPickerCombo16", tabPage1, 244, y, textBox8, false);
            y += 28;
            this.textBox9 = NewSample("textBox9", "商品選單", tabPage1, 8, y);
            this.colorPickerCombo18 = NewPicker("colorPickerCombo18", tabPage1, 116, y, textBox9, true);
            this.colorPickerCombo17 = NewPicker("colorPickerCombo17", tabPage1, 244, y, textBox9, false);
            y += 28;
            this.textBox11 = NewSample("textBox11", "點選", tabPage1, 8, y);
            this.colorPickerCombo20 = NewPicker("colorPickerCombo20", tabPage1, 116, y, textBox11, true);
            y += 28;
            this.textBox13 = NewSample("textBox13", "買Better", tabPage1, 8, y);
            this.colorPickerCombo21 = NewPicker("colorPickerCombo21", tabPage1, 116, y, textBox13, true);
            this.colorPickerCombo19 = NewPicker("colorPickerCombo19", tabPage1, 244, y, textBox13, false);
            y += 28;
            this.textBox14 = NewSample("textBox14", "賣Better", tabPage1, 8, y);
            this.colorPickerCombo22 = NewPicker("colorPickerCombo22", tabPage1, 116, y, textBox14, true);
            this.colorPickerCombo23 = NewPicker("colorPickerCombo23", tabPage1, 244, y, textBox14, false);
            y += 32;
            this.button4.Location = new Point(8, y);
            this.button4.Name = "button4";
            this.button4.Size = new Size(100, 25);
            this.button4.Text = "字型...";
            this.button4.Click += new EventHandler(this.button4_Click);
            this.tabPage1.Controls.Add(this.button4);

            // tabPage2: 功能.
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "功能設定";
            this.tabPage2.AutoScroll = true;
            this.groupBox15 = NewGroup("groupBox15", "畫面", tabPage2, 8, 4, 380, 150);
            this.checkBox5 = NewCheck("checkBox5", "隱藏通用委託欄", groupBox15, 8, 18);
            this.checkBox6 = NewCheck("checkBox6", "隱藏口數控制", groupBox15, 190, 18);
            this.checkBox7 = NewCheck("checkBox7", "隱藏功能按鍵", groupBox15, 8, 40);
            this.checkBox8 = NewCheck("checkBox8", "隱藏一位小數", groupBox15, 190, 40);
            this.checkBox9 = NewCheck("checkBox9", "隱藏淨部位與總委託口數", groupBox15, 8, 62);
            this.checkBox13 = NewCheck("checkBox13", "隱藏Better下單", groupBox15, 190, 62);
            this.checkBox14 = NewCheck("checkBox14", "隱藏下方面板", groupBox15, 8, 84);
            this.checkBox25 = NewCheck("checkBox25", "隱藏套數", groupBox15, 190, 84);
            this.checkBox_Smart = NewCheck("checkBox_Smart", "隱藏Smart面板", groupBox15, 8, 106);
            this.checkBox28 = NewCheck("checkBox28", "隱藏MIT/OCO", groupBox15, 190, 106);
            this.checkBox19 = NewCheck("checkBox19", "顯示時間", groupBox15, 8, 128);
            this.groupBox13 = NewGroup("groupBox13", "下單", tabPage2, 8, 158, 380, 106);
            this.checkBox2 = NewCheck("checkBox2", "下單確認", groupBox13, 8, 18);
            this.checkBox2.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
            this.checkBox10 = NewCheck("checkBox10", "顯示當沖選項", groupBox13, 190, 18);
            this.checkBox11 = NewCheck("checkBox11", "刪單不限商品", groupBox13, 8, 40);
            this.checkBox12 = NewCheck("checkBox12", "全刪不限商品", groupBox13, 190, 40);
            this.checkBox17 = NewCheck("checkBox17", "下單後重算口數", groupBox13, 8, 62);
            this.checkBox18 = NewCheck("checkBox18", "口數以文字輸入", groupBox13, 190, 62);
            this.checkBox16 = NewCheck("checkBox16", "無部位時停止自動單", groupBox13, 8, 84);
            this.groupBox14 = NewGroup("groupBox14", "介面", tabPage2, 8, 268, 380, 62);
            this.checkBox15 = NewCheck("checkBox15", "精簡介面", groupBox14, 8, 18);
            this.checkBox26 = NewCheck("checkBox26", "12專屬鍵", groupBox14, 190, 18);
            this.checkBox23 = NewCheck("checkBox23", "固定置中", groupBox14, 8, 40);
            this.checkBox24 = NewCheck("checkBox24", "小台不隨大台置中", groupBox14, 190, 40);
            this.groupBox16 = NewGroup("groupBox16", "熱鍵", tabPage2, 8, 334, 186, 84);
            this.checkBox20 = NewCheck("checkBox20", "停用熱鍵", groupBox16, 8, 18);
            this.checkBox21 = NewCheck("checkBox21", "不刪前委託", groupBox16, 8, 40);
            this.checkBox22 = NewCheck("checkBox22", "至下單匣", groupBox16, 8, 62);
            this.groupBox17 = NewGroup("groupBox17", "Better", tabPage2, 202, 334, 186, 50);
            Label lab10 = new Label();
            lab10.Text = "Better檔位";
            lab10.Location = new Point(8, 22);
            lab10.Size = new Size(70, 20);
            this.groupBox17.Controls.Add(lab10);
            this.textBox10 = new System.Windows.Forms.TextBox();
            this.textBox10.Name = "textBox10";
            this.textBox10.Location = new Point(84, 19);
            this.textBox10.Size = new Size(60, 22);
            this.groupBox17.Controls.Add(this.textBox10);
            this.groupBox18 = NewGroup("groupBox18", "點擊跳檔", tabPage2, 8, 422, 380, 50);
            this.checkBox27 = NewCheck("checkBox27", "啟動", groupBox18, 8, 20);
            this.checkBox27.Size = new Size(60, 20);
            Label lab12 = new Label();
            lab12.Text = "檔數";
            lab12.Location = new Point(76, 22);
            lab12.Size = new Size(40, 20);
            this.groupBox18.Controls.Add(lab12);
            this.textBox12 = new System.Windows.Forms.TextBox();
            this.textBox12.Name = "textBox12";
            this.textBox12.Location = new Point(118, 19);
            this.textBox12.Size = new Size(50, 22);
            this.groupBox18.Controls.Add(this.textBox12);
            Label lab55 = new Label();
            lab55.Text = "次數";
            lab55.Location = new Point(180, 22);
            lab55.Size = new Size(40, 20);
            this.groupBox18.Controls.Add(lab55);
            this.comboBox55 = new System.Windows.Forms.ComboBox();
            this.comboBox55.Name = "comboBox55";
            this.comboBox55.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox55.Items.AddRange(new object[] { "1", "2", "3", "4", "5" });
            this.comboBox55.Location = new Point(222, 19);
            this.comboBox55.Size = new Size(60, 22);
            this.groupBox18.Controls.Add(this.comboBox55);

            // tabPage3: 鍵盤下單設定 (flex1).
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "鍵盤下單設定";
            this.flex1.Name = "flex1";
            this.flex1.Dock = DockStyle.Fill;
            this.flex1.Rows.Count = KeyFunctions.Length + 1;
            this.flex1.Rows.Fixed = 1;
            this.flex1.Cols.Count = 3;
            this.flex1.Cols.Fixed = 0;
            this.flex1.Cols[0].Width = 120;
            this.flex1.Cols[1].Width = 120;
            this.flex1.Cols[2].Width = 60;
            this.flex1[0, 0] = "功能";
            this.flex1[0, 1] = "按鍵";
            this.flex1[0, 2] = "啟用";
            for (int i = 0; i < KeyFunctions.Length; i++)
            {
                this.flex1[i + 1, 0] = KeyFunctions[i];
                this.flex1[i + 1, 1] = "關閉";
            }
            this.flex1.KeyDown += new KeyEventHandler(this.flex1_KeyDown);
            this.flex1.Click += new EventHandler(this.flex1_Click);
            this.tabPage3.Controls.Add(this.flex1);

            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;

            // panel1: 確定 / 儲存 / 取消.
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Height = 38;
            this.panel1.Name = "panel1";
            this.button1.Location = new Point(60, 6);
            this.button1.Name = "button1";
            this.button1.Size = new Size(80, 26);
            this.button1.Text = "確定";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new Point(160, 6);
            this.button2.Name = "button2";
            this.button2.Size = new Size(80, 26);
            this.button2.Text = "儲存";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button3.DialogResult = DialogResult.Cancel;
            this.button3.Location = new Point(260, 6);
            this.button3.Name = "button3";
            this.button3.Size = new Size(80, 26);
            this.button3.Text = "取消";
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button3);

            this.CancelButton = this.button3;
            this.ClientSize = new Size(404, 540);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "閃電下單設定";
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Values used until Flash.xml is read: the colours of the ladder, font PMingLiU 9, Better 0 ticks.
        /// </summary>
        private void SetDefaults()
        {
            // Colours come in back/fore pairs matching the sample rows; on the 商品選單 row
            // colorPickerCombo18 is the back picker and 17 the fore one, so 18 gets White and 17
            // Black.
            Load(colorPickerCombo1, Color.MistyRose); Load(colorPickerCombo2, Color.Red);
            Load(colorPickerCombo3, Color.White); Load(colorPickerCombo4, Color.Red);
            Load(colorPickerCombo5, Color.LightYellow); Load(colorPickerCombo6, Color.Black);
            Load(colorPickerCombo7, Color.White); Load(colorPickerCombo8, Color.Green);
            Load(colorPickerCombo9, Color.Honeydew); Load(colorPickerCombo10, Color.Green);
            Load(colorPickerCombo11, Color.Navy); Load(colorPickerCombo12, Color.White);
            Load(colorPickerCombo13, Color.LightGray); Load(colorPickerCombo14, Color.Black);
            Load(colorPickerCombo15, Color.Yellow); Load(colorPickerCombo16, Color.Black);
            Load(colorPickerCombo17, Color.Black); Load(colorPickerCombo18, Color.White);
            Load(colorPickerCombo19, Color.White); Load(colorPickerCombo20, Color.Orange);
            Load(colorPickerCombo21, Color.Red); Load(colorPickerCombo22, Color.Green);
            Load(colorPickerCombo23, Color.White);
            fd1.Font = new Font("PMingLiU", 9F, FontStyle.Regular);
            textBox10.Text = "0";
            textBox12.Text = "1";
            // Index 0 selects "1" of the five choices "1" to "5".
            comboBox55.SelectedIndex = 0;
        }

        private static void Load(ColorPickerCombo p, Color c)
        {
            p.ColorOnload = c;
            p.LoadColors();
        }

        /// <summary>
        /// NamedKeys and KeyNames are parallel arrays read by the same index, so they must keep the
        /// same order and length; PageUp at index 8 gives "PageUp鍵".
        /// </summary>
        private static readonly Keys[] NamedKeys = {
            Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.Enter, Keys.Space, Keys.Home, Keys.End, Keys.PageUp, Keys.PageDown,
            Keys.Insert, Keys.Delete, Keys.Add, Keys.Subtract, Keys.Multiply, Keys.Divide };
        private static readonly string[] KeyNames = {
            "上鍵", "下鍵", "左鍵", "右鍵", "Enter鍵", "空白鍵", "Home鍵", "End鍵", "PageUp鍵", "PageDown鍵",
            "Insert鍵", "Delete鍵", "加鍵", "減鍵", "乘鍵", "除鍵" };

        /// <summary>
        /// The name of a key as Flash5's hotket_chk reads it; Escape and Back give "關閉"; others null.
        /// </summary>
        public static string KeyName(Keys key)
        {
            // A to Z and F1 to F12 are contiguous enum ranges, so range checks cover them: A gives
            // "A", F5 gives "F5鍵"; digits, lone modifiers and unlisted keys give null.
            if (key >= Keys.A && key <= Keys.Z)
                return key.ToString();
            if (key >= Keys.F1 && key <= Keys.F12)
                return key.ToString() + "鍵";
            if (key == Keys.Escape || key == Keys.Back)
                return "關閉";
            int i = Array.IndexOf(NamedKeys, key);
            return i >= 0 ? KeyNames[i] : null;
        }

        private void flex1_KeyDown(object sender, KeyEventArgs e)
        {
            // Only data rows in the key column accept a key; a key with no name leaves the cell
            // unchanged and is not marked handled.
            if (flex1.Row < 1 || flex1.Col != 1)
                return;
            string name = KeyName(e.KeyCode);
            if (name == null)
                return;
            flex1[flex1.Row, 1] = name;
            e.Handled = true;
        }

        private void flex1_Click(object sender, EventArgs e)
        {
            // Clicks toggle the 啟用 cell between "True" and null; any text containing "True" counts
            // as on, so the next click clears it.
            if (flex1.Row < 1 || flex1.Col != 2)
                return;
            if (flex1[flex1.Row, 2] != null && flex1[flex1.Row, 2].ToString().IndexOf("True") >= 0)
                flex1[flex1.Row, 2] = null;
            else
                flex1[flex1.Row, 2] = "True";
        }

        /// <summary>
        /// The flag is a one-shot skip: it makes the next change event return at once and clears
        /// itself. The prompt appears only while the form is visible, so values loaded before
        /// showing raise no question; answering No sets the flag and re-checks the box.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox2_flag_nochk)
            {
                checkBox2_flag_nochk = false;
                return;
            }
            if (!checkBox2.Checked && this.Visible)
            {
                if (MessageBox.Show("取消下單確認後，點選價位即直接送出委託，確定取消？", "下單確認",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    checkBox2_flag_nochk = true;
                    checkBox2.Checked = true;
                }
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // FontDialog changes fd1.Font only when the user confirms, so Cancel keeps the earlier
            // font for the caller to read.
            fd1.ShowDialog();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // 確定 closes with OK and leaves ParamSave_flag unchanged.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ParamSave_flag = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
