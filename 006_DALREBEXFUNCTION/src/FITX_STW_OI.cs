/*
 * Shows a per-price table of bought and sold lots for one product, optionally for one month, and
 * refreshes it once a second. The caller's report DataTable is held by reference and read under
 * its lock on each refresh. RefreshOI clears OIDT and rebuilds it, and the grid is bound to OIDT's
 * sorted view so it follows each rebuild. Closing stops the timer and clears Flash5's static
 * reference to this form.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace DALREBEX.FUNCTION
{
    /// <summary>
    /// 套數: open interest of one product (FITX or STW) for one settlement month, built from the
    /// fills in the report table: per fill price the bought and sold lots, with the totals and the
    /// net position at the bottom. The view is rebuilt every second while the window is open.
    /// The report columns are read as Flash5 reads them: ps (B/S), comno, comym, 8 = fill price,
    /// 14 = fill quantity.
    /// </summary>
    public class FITX_STW_OI : System.Windows.Forms.Form
    {
        private DataTable AllReport;
        private string prod;
        private string settingDate;
        private DataTable OIDT = new DataTable("OI");
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;

        public FITX_STW_OI(ref DataTable allReport, string ProductID, string SettingDate)
        {
            AllReport = allReport;
            prod = ProductID;
            settingDate = SettingDate == null ? "" : SettingDate.Trim();
            OIDT.Columns.Add("價格", typeof(double));
            OIDT.Columns.Add("買進口數", typeof(int));
            OIDT.Columns.Add("賣出口數", typeof(int));
            OIDT.Columns.Add("淨部位", typeof(int));
            // Price is the key so RefreshOI can use Rows.Find to get the line for a fill price;
            // the view sorts the highest price first.
            OIDT.PrimaryKey = new DataColumn[] { OIDT.Columns["價格"] };
            OIDT.DefaultView.Sort = "價格 desc";
            InitializeComponent();
            this.Text = prod + " 套數 " + settingDate;
            // Fills the view once, before the first timer tick a second later.
            RefreshOI();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.DataSource = OIDT.DefaultView;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(300, 22);
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.timer1.Enabled = true;
            this.ClientSize = new System.Drawing.Size(300, 320);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label1);
            this.Name = "FITX_STW_OI";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FITX_STW_OI_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            RefreshOI();
        }

        /// <summary>
        /// Rebuilds the per-price table from the fills of the product (and month, when one is given).
        /// </summary>
        public void RefreshOI()
        {
            try
            {
                int buy = 0, sell = 0;
                OIDT.BeginLoadData();
                OIDT.Clear();
                if (AllReport != null)
                {
                    // Reads under the table's own lock, so other code that locks the same table
                    // does not change it during the scan.
                    lock (AllReport)
                    {
                        // Single quotes are doubled as DataTable filter syntax requires, so a
                        // product code containing a quote still yields a valid expression.
                        string filter = "comno = '" + prod.Replace("'", "''") + "'";
                        if (settingDate != "" && AllReport.Columns.Contains("comym"))
                            filter += " AND comym = '" + settingDate.Replace("'", "''") + "'";
                        foreach (DataRow dr in AllReport.Select(filter))
                        {
                            double price;
                            int qty;
                            // Rows whose price or quantity does not parse, or whose quantity is
                            // zero, are left out of both the table and the totals.
                            if (!double.TryParse(dr[8].ToString().Trim(), out price))
                                continue;
                            if (!int.TryParse(dr[14].ToString().Trim(), out qty) || qty == 0)
                                continue;
                            string ps = dr["ps"].ToString().Trim();
                            DataRow row = OIDT.Rows.Find(price);
                            if (row == null)
                            {
                                row = OIDT.NewRow();
                                row[0] = price; row[1] = 0; row[2] = 0; row[3] = 0;
                                OIDT.Rows.Add(row);
                            }
                            // Only B and S are counted; any other side still leaves a price row of
                            // zeros.
                            if (ps == "B")
                            {
                                row[1] = (int)row[1] + qty;
                                buy += qty;
                            }
                            else if (ps == "S")
                            {
                                row[2] = (int)row[2] + qty;
                                sell += qty;
                            }
                            // Net is recomputed from the running columns; for example, buys of 3
                            // and sells of 1 at 100 give net 2.
                            row[3] = (int)row[1] - (int)row[2];
                        }
                    }
                }
                OIDT.EndLoadData();
                label1.Text = "買 " + buy + "  賣 " + sell + "  淨 " + (buy - sell);
            }
            catch (Exception err)
            {
                Jalnotec.Common.EventLogs.WriteLine("[FITX_STW_OI] RefreshOI Exception : " + err.Message);
            }
        }

        private void FITX_STW_OI_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer1.Enabled = false;
            // Cleared only when the static still points at this form, so a newer window is not
            // forgotten.
            if (Flash5.FITX_STW_OI_FORM == this)
                Flash5.FITX_STW_OI_FORM = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
