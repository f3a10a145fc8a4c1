/*
 * A small tool window that keeps a list of open child forms and switches to one when it is
 * clicked. The items list and the ListBox entries are kept in step by index: Add appends to both,
 * and Remote removes the same index from both. A click restores the form if it is minimized and
 * activates it.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Robot
{
    /// <summary>
    /// 視窗管理介面：列出已開啟的子視窗，點選即切換到該視窗
    /// </summary>
    public class ManageForms : Form
    {
        private ListBox listForms = new ListBox();
        /// <summary>
        /// The form at each index belongs to the ListBox entry at that same index. Any change must
        /// touch both lists.
        /// </summary>
        private ArrayList items = new ArrayList();

        public ManageForms()
        {
            this.Text = "視窗管理";
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.Size = new System.Drawing.Size(200, 300);
            this.listForms.Dock = DockStyle.Fill;
            this.listForms.Click += new EventHandler(listForms_Click);
            this.Controls.Add(this.listForms);
        }

        /// <summary>已登記的子視窗</summary>
        public ArrayList Items
        {
            get { return this.items; }
        }

        public void Add(Form form, string text)
        {
            this.items.Add(form);
            this.listForms.Items.Add(text);
        }

        public void Remote(Form form)
        {
            // A form that was never added returns -1 and leaves both lists unchanged.
            int index = this.items.IndexOf(form);
            if (index < 0)
                return;
            this.items.RemoveAt(index);
            this.listForms.Items.RemoveAt(index);
        }

        public void CloseAllForm()
        {
            // The loop runs over a copy, so it still works if closing a form removes that form
            // from items.
            foreach (Form form in (ArrayList)this.items.Clone())
                form.Close();
        }

        private void listForms_Click(object sender, EventArgs e)
        {
            int index = this.listForms.SelectedIndex;
            if (index < 0)
                return;
            Form form = (Form)this.items[index];
            // The window is restored first, because Activate on a minimized form leaves it
            // minimized.
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
            form.Activate();
        }
    }
}
