using System;
using System.Windows.Forms;

namespace DALREBEX.FUNCTION
{
    /// <summary>
    /// 資訊面板: a window holding the SourceGrid dataGrid2 that Flash fills with the orders and
    /// fills at one price. Closing only hides it, so Flash can show it again.
    /// </summary>
    public class infoFrm : System.Windows.Forms.Form
    {
        public SourceGrid.DataGrid dataGrid2;

        public infoFrm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.dataGrid2 = new SourceGrid.DataGrid();
            this.SuspendLayout();
            this.dataGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid2.Name = "dataGrid2";
            this.ClientSize = new System.Drawing.Size(360, 240);
            this.Controls.Add(this.dataGrid2);
            this.Name = "infoFrm";
            this.ShowInTaskbar = false;
            this.Text = "資訊";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.infoFrm_FormClosing);
            this.ResumeLayout(false);
        }

        private void infoFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
