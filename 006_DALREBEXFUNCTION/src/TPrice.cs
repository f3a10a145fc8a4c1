/*
 * Shows the rows of a futures DataTable in a list and returns the one the user picks as a
 * FutureKey. The constructor turns each row into an item whose key is six trimmed columns joined
 * by commas, then can preselect a caller's key through ChangKey. OK or a double-click splits the
 * selected key back into six parts to build fkey and closes with OK; Cancel closes with Cancel.
 * Callers read fkey and DiaResult after the dialog closes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Jalnotec.Stocks;

namespace TPriceReport
{
    /// <summary>
    /// 商品選擇: lists the Taiwan futures of the commodity table (ExchangeID, CommodityID, Options,
    /// SettlementY, SettlementM, StrikePrice, FutureName) and returns the picked one as fkey.
    /// DiaResult tells how the dialog closed; ChangKey preselects a key.
    /// </summary>
    public class TPrice : System.Windows.Forms.Form
    {
        private DataTable dtTaiwanFuture;
        public FutureKey fkey;
        /// <summary>
        /// Starts as Cancel, so any close other than a successful OK reports Cancel.
        /// </summary>
        public DialogResult DiaResult = DialogResult.Cancel;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// InitializeComponent must run first because it creates listBox1, and ChangKey must follow
        /// the loop because it searches the filled items; a null table leaves the list empty.
        /// </summary>
        public TPrice(DataTable dtTaiwanFuture, FutureKey key)
        {
            this.dtTaiwanFuture = dtTaiwanFuture;
            InitializeComponent();
            if (dtTaiwanFuture != null)
            {
                // Each item pairs the row's six-part key with FutureName for display, or with the
                // key itself when the table has no FutureName column.
                foreach (DataRow dr in dtTaiwanFuture.Rows)
                    listBox1.Items.Add(new DALREBEX.FUNCTION.ListItem(RowKey(dr), dr.Table.Columns.Contains("FutureName") ? dr["FutureName"].ToString() : RowKey(dr)));
            }
            if (key != null)
                ChangKey(key);
        }

        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.Name = "listBox1";
            this.listBox1.DoubleClick += new System.EventHandler(this.button1_Click);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Height = 36;
            this.panel1.Name = "panel1";
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button2);
            this.button1.Location = new System.Drawing.Point(40, 6);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 25);
            this.button1.Text = "確定";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.Location = new System.Drawing.Point(130, 6);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 25);
            this.button2.Text = "取消";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(250, 320);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TPrice";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "商品選擇";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A missing column gives an empty field instead of an exception, so with no Options column
        /// the values E, C, 1, 2, 0 become "E,C,,1,2,0".
        /// </summary>
        private static string Col(DataRow dr, string name)
        {
            return dr.Table.Columns.Contains(name) ? dr[name].ToString().Trim() : "";
        }

        private static string RowKey(DataRow dr)
        {
            return Col(dr, "ExchangeID") + "," + Col(dr, "CommodityID") + "," + Col(dr, "Options") + "," + Col(dr, "SettlementY") + "," + Col(dr, "SettlementM") + "," + Col(dr, "StrikePrice");
        }

        /// <summary>
        /// Makes key the current choice and selects its line when the table holds it.
        /// </summary>
        public void ChangKey(FutureKey key)
        {
            // fkey takes the key even when no line matches, and Cancel does not reset it.
            fkey = key;
            // The prefix leaves out the strike price, so the first row that agrees on exchange,
            // commodity, option, year and month is selected.
            string s = key.StringExchangeID.Trim() + "," + key.StringCommodityID.Trim() + "," + key.StringOption.Trim() + "," + key.bSettlementYear + "," + key.bSettlementMonth;
            for (int i = 0; i < listBox1.Items.Count; i++)
            {
                string id = ((DALREBEX.FUNCTION.ListItem)listBox1.Items[i]).ID;
                // The trailing comma keeps month 1 from matching an ID whose month is 12.
                if (id.StartsWith(s + ","))
                {
                    listBox1.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Which caller opened the dialog (QuoteWave passes "2"); shown in the title.
        /// </summary>
        public void SetID(string id)
        {
            this.Text = "商品選擇" + (string.IsNullOrEmpty(id) ? "" : " - " + id);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Without a selection the click is ignored and the dialog stays open.
            if (listBox1.SelectedIndex < 0)
                return;
            string[] k = ((DALREBEX.FUNCTION.ListItem)listBox1.SelectedItem).ID.Split(',');
            fkey = new FutureKey(k[0], k[1], k[2], k[3], k[4], k[5]);
            // Both results are set so callers can read either one after Close.
            DiaResult = DialogResult.OK;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            DiaResult = DialogResult.Cancel;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
