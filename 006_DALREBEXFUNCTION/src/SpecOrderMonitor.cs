/*
 * Shows a special-order table in a list and keeps it in step with it. The constructor fills the
 * list once; after that, change notifications go through SpecOrderEvent and the 重新整理 button
 * rebuilds the whole list. Each line's Name is its table key, and SpecOrderEvent uses that key to
 * find, replace or drop the line; 刪除 passes the same key back to the process. The status label is
 * refreshed after every change, so its count always matches the list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DALREBEX.GALDELOR.GlobalVInfo;

namespace DALREBEX.FUNCTION
{
    /// <summary>
    /// 特殊單監控: lists the special orders held by a SpecOrderProcess (reverse orders, stop-limit
    /// orders ...), one line per key, kept up to date through SpecOrderEvent (Robot forwards the
    /// process's OrderListChangedEvent to it). 刪除 removes the selected orders from the process;
    /// 全停 raises StopProgEvent so the owner stops the process.
    /// </summary>
    public class SpecOrderMonitor : System.Windows.Forms.UserControl
    {
        public delegate bool StopProgHandler();
        public event StopProgHandler StopProgEvent;

        /// <summary>
        /// May be null; ReloadList, ShowState and button2_Click each check it and then act as if
        /// the table were empty and stopped.
        /// </summary>
        private SpecOrderProcess process;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// InitializeComponent must run before ReloadList, which fills listView1 and label1.
        /// </summary>
        public SpecOrderMonitor(SpecOrderProcess specOrderProcess)
        {
            process = specOrderProcess;
            InitializeComponent();
            ReloadList();
        }

        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Name = "listView1";
            this.listView1.View = System.Windows.Forms.View.Details;
            string[] heads = { "序號", "類型", "商品", "委託書號", "買賣", "口數", "條件", "狀態", "建立時間" };
            int[] widths = { 40, 100, 100, 70, 40, 40, 140, 60, 70 };
            for (int i = 0; i < heads.Length; i++)
                this.listView1.Columns.Add(heads[i], widths[i]);
            this.button1.Location = new System.Drawing.Point(4, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 25);
            this.button1.Text = "重新整理";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.Location = new System.Drawing.Point(84, 4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 25);
            this.button2.Text = "刪除";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button3.Location = new System.Drawing.Point(164, 4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 25);
            this.button3.Text = "全停";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.label1.Location = new System.Drawing.Point(248, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 20);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Height = 34;
            this.panel1.Name = "panel1";
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panel1);
            this.Name = "SpecOrderMonitor";
            this.Size = new System.Drawing.Size(680, 300);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Tries the reverse condition first, then the stop-limit one, and otherwise falls back to
        /// ToString or "". Example: a reverse order with conditionPrice 30, execute_totalQty 1 and
        /// originalQty 3 shows "反向 點數 30 已成交 1/3".
        /// </summary>
        private static string ConditionText(SpecOrderInfo info)
        {
            SpecOrderInfo.Condition_Spec001_Reverse rev = info.specOrderCondition as SpecOrderInfo.Condition_Spec001_Reverse;
            if (rev != null)
                return "反向 點數 " + rev.conditionPrice + " 已成交 " + rev.execute_totalQty + "/" + rev.originalQty;
            SpecOrderInfo.Condition_Spec002_StopLimit stop = info.specOrderCondition as SpecOrderInfo.Condition_Spec002_StopLimit;
            if (stop != null)
                return "觸價 " + stop.triggerPrice + " 委託價 " + stop.orderPrice;
            return info.specOrderCondition == null ? "" : info.specOrderCondition.ToString();
        }

        private static ListViewItem NewItem(string key, SpecOrderInfo info)
        {
            // The visible text is the rank, and Name holds the table key used by ContainsKey,
            // RemoveByKey and the delete button.
            ListViewItem item = new ListViewItem(info.rank.ToString());
            item.Name = key;
            // the kinds have several enum names each (SPREAD, Triggered ...): the line names the kind
            item.SubItems.Add(info.specOrderType == SpecOrderInfo.SpecOrderTypeEnum.Spec001_Reverse ? "反向單"
                : info.specOrderType == SpecOrderInfo.SpecOrderTypeEnum.Spec002_StopLimit ? "停損單" : info.specOrderType.ToString());
            item.SubItems.Add(info.qb == null ? "" : info.qb.Name);
            // An order with no original order leaves the order number, side and quantity cells
            // blank.
            item.SubItems.Add(info.originalOrder == null ? "" : info.originalOrder.ordno);
            item.SubItems.Add(info.originalOrder == null ? "" : info.originalOrder.ps);
            item.SubItems.Add(info.originalOrder == null ? "" : info.originalOrder.qty);
            item.SubItems.Add(ConditionText(info));
            item.SubItems.Add(info.closed.ToString());
            item.SubItems.Add(info.createTime.ToString("HH:mm:ss"));
            item.Tag = info;
            return item;
        }

        /// <summary>Rebuilds the list from the process's table.</summary>
        public void ReloadList()
        {
            // BeginUpdate and EndUpdate stop the list from redrawing once per added line during a
            // rebuild.
            listView1.BeginUpdate();
            listView1.Items.Clear();
            if (process != null && process.SpecOrderHashList != null)
            {
                // Enumerating the table while another thread changes it would fail. The lock on
                // SyncRoot only prevents that if writers lock the same object.
                lock (process.SpecOrderHashList.SyncRoot)
                {
                    foreach (DictionaryEntry de in process.SpecOrderHashList)
                        listView1.Items.Add(NewItem((string)de.Key, (SpecOrderInfo)de.Value));
                }
            }
            listView1.EndUpdate();
            ShowState();
        }

        private void ShowState()
        {
            // Example: a running process with three lines shows "執行中  共 3 筆".
            label1.Text = (process != null && process.running ? "執行中" : "已停止") + "  共 " + listView1.Items.Count + " 筆";
        }

        /// <summary>
        /// One change of the process's list: New adds the line, Update replaces the line of oldKey
        /// (its key may change to newKey), Delete removes it. Safe from any thread: changes from other
        /// threads are queued, so an Update that comes in after its order was deleted (closed) adds no line.
        /// </summary>
        public void SpecOrderEvent(SpecOrderDB.OrderListChangeActionEnum action, string oldKey, string newKey, SpecOrderInfo specOrderinfo)
        {
            // Calls from other threads post themselves to the UI thread. Before the control has a
            // handle, a change is dropped, and only a reload shows it.
            if (this.InvokeRequired)
            {
                if (this.IsHandleCreated)
                    this.BeginInvoke(new MethodInvoker(delegate { SpecOrderEvent(action, oldKey, newKey, specOrderinfo); }));
                return;
            }
            // Both keys are removed first. An Update that renames oldKey to newKey then leaves a
            // single line, and a repeated New for a key already listed does not add a duplicate.
            if (oldKey != null && listView1.Items.ContainsKey(oldKey))
                listView1.Items.RemoveByKey(oldKey);
            if (newKey != null && newKey != oldKey && listView1.Items.ContainsKey(newKey))
                listView1.Items.RemoveByKey(newKey);
            // A Delete, a null info or a Closed status adds nothing back, so the line simply
            // disappears.
            if (action != SpecOrderDB.OrderListChangeActionEnum.Delete && specOrderinfo != null && specOrderinfo.closed != SpecOrderInfo.SpecStatusEnum.Closed)
            {
                // Uses newKey unless it is null or empty, then oldKey, then the order's own key.
                // Example: an Update with oldKey "A" and newKey "" keeps "A".
                string key = newKey != null && newKey != "" ? newKey : (oldKey != null ? oldKey : specOrderinfo.key);
                listView1.Items.Add(NewItem(key, specOrderinfo));
            }
            ShowState();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ReloadList();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (process == null || listView1.SelectedItems.Count == 0)
                return;
            if (MessageBox.Show("確定刪除選取的特殊單?", "特殊單監控", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // The keys are copied before any delete, so a change event arriving on this thread
            // cannot alter SelectedItems while it is being walked.
            ArrayList keys = new ArrayList();
            foreach (ListViewItem item in listView1.SelectedItems)
                keys.Add(item.Name);
            foreach (string key in keys)
                process.delete(key);
            ReloadList();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("確定停止所有特殊單?", "特殊單監控", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            // ShowState then reads process.running as the handler left it.
            if (StopProgEvent != null)
                StopProgEvent();
            ShowState();
        }
    }
}
