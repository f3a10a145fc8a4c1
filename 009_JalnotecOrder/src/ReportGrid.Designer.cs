using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalnotec.Order
{
    public partial class ReportGrid : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Layout of the live report window: a row of buttons and check boxes on top, the order
        /// grid (c1FlexGrid1) above the previous-day grid (c1FlexGrid2). grid1/grid2 are the older
        /// SourceGrid views that InitializeControl still sets up; they stay hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.DelCHK = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.fsButton4 = new fsButton.fsButton();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.CertMsg = new System.Windows.Forms.Label();
            this.MsgLabel = new System.Windows.Forms.Label();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1FlexGrid2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grid1 = new SourceGrid2.Grid();
            this.grid2 = new SourceGrid2.Grid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this._picBkg = new System.Windows.Forms.PictureBox();
            this._picBkg2 = new System.Windows.Forms.PictureBox();
            this.OrderTimer = new System.Windows.Forms.Timer(this.components);
            this.timer4 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Timers.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.timer2)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(2, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(48, 22);
            this.button1.TabIndex = 0;
            this.button1.Text = "最新";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(52, 2);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(48, 22);
            this.button2.TabIndex = 1;
            this.button2.Text = "歷史";
            // 
            // DelCHK
            // 
            this.DelCHK.Location = new System.Drawing.Point(106, 4);
            this.DelCHK.Name = "DelCHK";
            this.DelCHK.Size = new System.Drawing.Size(80, 18);
            this.DelCHK.TabIndex = 2;
            this.DelCHK.Text = "刪單確認";
            this.DelCHK.CheckedChanged += new System.EventHandler(this.DelCHK_CheckedChanged);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(188, 2);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(60, 22);
            this.button3.TabIndex = 3;
            this.button3.Text = "全部刪單";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // checkBox3
            // 
            this.checkBox3.Location = new System.Drawing.Point(252, 4);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(80, 18);
            this.checkBox3.TabIndex = 4;
            this.checkBox3.Text = "顯示成交";
            this.checkBox3.Checked = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(334, 4);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(80, 18);
            this.checkBox1.TabIndex = 5;
            this.checkBox1.Text = "顯示刪單";
            this.checkBox1.Checked = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(416, 2);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(56, 22);
            this.button4.TabIndex = 6;
            this.button4.Text = "大字型";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // fsButton4
            // 
            this.fsButton4.Location = new System.Drawing.Point(476, 2);
            this.fsButton4.Name = "fsButton4";
            this.fsButton4.Size = new System.Drawing.Size(48, 22);
            this.fsButton4.TabIndex = 7;
            this.fsButton4.Text = "追價";
            this.fsButton4.Click += new System.EventHandler(this.fsButton4_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(526, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(56, 20);
            this.textBox1.TabIndex = 8;
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Items.AddRange(new object[] { "新倉", "平倉" });
            this.comboBox2.Location = new System.Drawing.Point(584, 3);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(56, 20);
            this.comboBox2.TabIndex = 9;
            // 
            // CertMsg
            // 
            this.CertMsg.Location = new System.Drawing.Point(644, 6);
            this.CertMsg.Name = "CertMsg";
            this.CertMsg.Size = new System.Drawing.Size(120, 16);
            this.CertMsg.TabIndex = 10;
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(766, 2);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(24, 22);
            this.button6.TabIndex = 11;
            this.button6.Text = "E";
            this.button6.Visible = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(792, 2);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(24, 22);
            this.button7.TabIndex = 12;
            this.button7.Text = "中";
            this.button7.Visible = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 28);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Size = new System.Drawing.Size(820, 190);
            this.c1FlexGrid1.TabIndex = 13;
            this.c1FlexGrid1.Styles.Add("BuyStyle2");
            this.c1FlexGrid1.Styles.Add("SellStyle2");
            this.c1FlexGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid1_MouseDown);
            this.c1FlexGrid1.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.c1FlexGrid1_OwnerDrawCell_1);
            // 
            // c1FlexGrid2
            // 
            this.c1FlexGrid2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.c1FlexGrid2.Location = new System.Drawing.Point(0, 220);
            this.c1FlexGrid2.Name = "c1FlexGrid2";
            this.c1FlexGrid2.Size = new System.Drawing.Size(820, 110);
            this.c1FlexGrid2.TabIndex = 14;
            this.c1FlexGrid2.Styles.Add("BuyStyle2");
            this.c1FlexGrid2.Styles.Add("SellStyle2");
            this.c1FlexGrid2.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.c1FlexGrid2_OwnerDrawCell);
            // 
            // grid1
            // 
            this.grid1.ContextMenu = this.contextMenu1;
            this.grid1.Redim(1, 14);
            this.grid1.Location = new System.Drawing.Point(0, 28);
            this.grid1.Name = "grid1";
            this.grid1.Size = new System.Drawing.Size(820, 190);
            this.grid1.TabIndex = 15;
            this.grid1.Visible = false;
            // 
            // grid2
            // 
            this.grid2.Redim(1, 12);
            this.grid2.Location = new System.Drawing.Point(0, 220);
            this.grid2.Name = "grid2";
            this.grid2.Size = new System.Drawing.Size(820, 110);
            this.grid2.TabIndex = 16;
            this.grid2.Visible = false;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItem1, this.menuItem2 });
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "刪除選取委託";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "-";
            // 
            // MsgLabel
            // 
            this.MsgLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.MsgLabel.Location = new System.Drawing.Point(2, 332);
            this.MsgLabel.Name = "MsgLabel";
            this.MsgLabel.Size = new System.Drawing.Size(816, 16);
            this.MsgLabel.TabIndex = 17;
            // 
            // _picBkg
            // 
            this._picBkg.Image = new System.Drawing.Bitmap(16, 16);
            this._picBkg.Name = "_picBkg";
            this._picBkg.Visible = false;
            // 
            // _picBkg2
            // 
            this._picBkg2.Image = new System.Drawing.Bitmap(16, 16);
            this._picBkg2.Name = "_picBkg2";
            this._picBkg2.Visible = false;
            // 
            // OrderTimer
            // 
            this.OrderTimer.Interval = 1000;
            this.OrderTimer.Tick += new System.EventHandler(this.OrderTimer_Tick);
            // 
            // timer4
            // 
            this.timer4.Interval = 1000;
            this.timer4.Tick += new System.EventHandler(this.timer4_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000D;
            this.timer2.SynchronizingObject = this;
            this.timer2.Elapsed += new System.Timers.ElapsedEventHandler(this.timer2_Elapsed);
            // 
            // ReportGrid
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.DelCHK);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.fsButton4);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.CertMsg);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.c1FlexGrid1);
            this.Controls.Add(this.c1FlexGrid2);
            this.Controls.Add(this.grid1);
            this.Controls.Add(this.grid2);
            this.Controls.Add(this.MsgLabel);
            this.Controls.Add(this._picBkg);
            this.Controls.Add(this._picBkg2);
            this.Name = "ReportGrid";
            this.Size = new System.Drawing.Size(820, 350);
            this.Load += new System.EventHandler(this.ReportGrid_Load);
            ((System.ComponentModel.ISupportInitialize)(this.timer2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
