/*
 * Shows three numeric boxes holding quantity presets and hands the edited values back to the
 * caller. The constructor parses the three strings, clamps them to 1..200 and loads them into the
 * boxes. OK copies the box values into the public fields Inc1..Inc3, then raises OKClickedEvent,
 * then closes with DialogResult.OK. Cancel leaves the fields at their constructor values.
 */
using System;
using System.Windows.Forms;

namespace BestFive
{
    /// <summary>
    /// 編輯口數遞增: edits the three quantity presets of the order panel. OK keeps the values in
    /// Inc1..Inc3, raises OKClickedEvent and closes.
    /// </summary>
    public class AdjustQuantity : System.Windows.Forms.Form
    {
        public delegate void OKClicked();
        public event OKClicked OKClickedEvent;

        public int Inc1;
        public int Inc2;
        public int Inc3;

        private System.Windows.Forms.NumericUpDown numInc1;
        private System.Windows.Forms.NumericUpDown numInc2;
        private System.Windows.Forms.NumericUpDown numInc3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public AdjustQuantity(string inc1, string inc2, string inc3)
        {
            InitializeComponent();
            Inc1 = ToInt(inc1);
            Inc2 = ToInt(inc2);
            Inc3 = ToInt(inc3);
            numInc1.Value = Inc1;
            numInc2.Value = Inc2;
            numInc3.Value = Inc3;
        }

        /// <summary>
        /// Clamps to the boxes' range, because setting NumericUpDown.Value outside Minimum..Maximum
        /// throws. For example, "abc" or "0" gives 1, "250" gives 200 and "5" stays 5.
        /// </summary>
        private static int ToInt(string s)
        {
            int v;
            if (!int.TryParse(s, out v) || v < 1)
                v = 1;
            if (v > 200)
                v = 200;
            return v;
        }

        private void InitializeComponent()
        {
            this.numInc1 = new System.Windows.Forms.NumericUpDown();
            this.numInc2 = new System.Windows.Forms.NumericUpDown();
            this.numInc3 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numInc1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInc2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInc3)).BeginInit();
            this.SuspendLayout();
            System.Windows.Forms.Label[] labels = { label1, label2, label3 };
            System.Windows.Forms.NumericUpDown[] nums = { numInc1, numInc2, numInc3 };
            for (int i = 0; i < 3; i++)
            {
                labels[i].Location = new System.Drawing.Point(12, 14 + i * 28);
                labels[i].Size = new System.Drawing.Size(60, 20);
                labels[i].Name = "label" + (i + 1);
                labels[i].Text = "口數" + (i + 1) + "：";
                nums[i].Location = new System.Drawing.Point(78, 12 + i * 28);
                nums[i].Size = new System.Drawing.Size(80, 22);
                nums[i].Minimum = 1;
                nums[i].Maximum = 200;
                nums[i].Name = "numInc" + (i + 1);
                this.Controls.Add(labels[i]);
                this.Controls.Add(nums[i]);
            }
            this.btnOK.Location = new System.Drawing.Point(12, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 25);
            this.btnOK.Text = "確定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(90, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 25);
            this.btnCancel.Text = "取消";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(176, 138);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdjustQuantity";
            this.ShowInTaskbar = false;
            this.Text = "編輯口數";
            ((System.ComponentModel.ISupportInitialize)(this.numInc1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInc2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInc3)).EndInit();
            this.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The fields are filled before the event fires, so a handler reading Inc1..Inc3
            // already sees the new values.
            Inc1 = (int)numInc1.Value;
            Inc2 = (int)numInc2.Value;
            Inc3 = (int)numInc3.Value;
            if (OKClickedEvent != null)
                OKClickedEvent();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
