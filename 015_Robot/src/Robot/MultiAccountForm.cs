/*
 * Edits the extra accounts that log in beside the main one. It works on a copy of the caller's
 * table, so cancelling leaves the original untouched. The grid is read-only and only fills the
 * edit boxes from the selected row. Save adds a row or updates the row with the same UserID,
 * delete removes the row matching the typed ID, and OK accepts the changes so the caller can read
 * dMultiAccount.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Client;

namespace Robot
{
	/// <summary>
	/// 帳號資訊維護作業: the extra accounts (UserID, Password, Rank) that log in beside the main
	/// account. It edits a copy of the table; on OK the copy is in dMultiAccount, which RobotForm
	/// saves encrypted to Data\MultiAccount.bin before the restart.
	/// </summary>
	public class MultiAccountForm : System.Windows.Forms.Form
	{
		/// <summary>編輯後的帳號表 (欄位 UserID, Password, Rank; 表名為主帳號)</summary>
		public DataTable dMultiAccount;

		private ClientLogin mClientLogin;

		private System.Windows.Forms.Label labelMain;
		private System.Windows.Forms.DataGridView dataGridViewAccount;
		private System.Windows.Forms.Label labelUserID;
		private System.Windows.Forms.TextBox textBoxUserID;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label labelRank;
		private System.Windows.Forms.NumericUpDown numericUpDownRank;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		public MultiAccountForm(ClientLogin clientLogin, DataTable multiAccount)
		{
			InitializeComponent();
			mClientLogin = clientLogin;
			// Copy brings schema, primary key and rows, so Rows.Find below works only if the
			// caller's table has a primary key, presumably on UserID.
			dMultiAccount = multiAccount.Copy();
			labelMain.Text = "主帳號 : " + (clientLogin == null ? "" : clientLogin.LoginName);
			dataGridViewAccount.DataSource = dMultiAccount;
			// Each column is checked before use, because the grid builds its columns from whatever
			// the table holds.
			if (dataGridViewAccount.Columns.Contains("Password"))
				dataGridViewAccount.Columns["Password"].Visible = false;
			if (dataGridViewAccount.Columns.Contains("UserID"))
				dataGridViewAccount.Columns["UserID"].HeaderText = "帳號";
			if (dataGridViewAccount.Columns.Contains("Rank"))
				dataGridViewAccount.Columns["Rank"].HeaderText = "順序";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelMain = new System.Windows.Forms.Label();
			this.dataGridViewAccount = new System.Windows.Forms.DataGridView();
			this.labelUserID = new System.Windows.Forms.Label();
			this.textBoxUserID = new System.Windows.Forms.TextBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.labelRank = new System.Windows.Forms.Label();
			this.numericUpDownRank = new System.Windows.Forms.NumericUpDown();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewAccount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRank)).BeginInit();
			this.SuspendLayout();
			// 
			// labelMain
			// 
			this.labelMain.Location = new System.Drawing.Point(12, 8);
			this.labelMain.Name = "labelMain";
			this.labelMain.Size = new System.Drawing.Size(360, 20);
			// 
			// dataGridViewAccount
			// 
			this.dataGridViewAccount.AllowUserToAddRows = false;
			this.dataGridViewAccount.AllowUserToDeleteRows = false;
			this.dataGridViewAccount.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridViewAccount.Location = new System.Drawing.Point(12, 32);
			this.dataGridViewAccount.MultiSelect = false;
			this.dataGridViewAccount.Name = "dataGridViewAccount";
			this.dataGridViewAccount.ReadOnly = true;
			this.dataGridViewAccount.RowHeadersVisible = false;
			this.dataGridViewAccount.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewAccount.Size = new System.Drawing.Size(360, 160);
			this.dataGridViewAccount.TabIndex = 0;
			this.dataGridViewAccount.SelectionChanged += new System.EventHandler(this.dataGridViewAccount_SelectionChanged);
			// 
			// labelUserID
			// 
			this.labelUserID.Location = new System.Drawing.Point(12, 204);
			this.labelUserID.Name = "labelUserID";
			this.labelUserID.Size = new System.Drawing.Size(50, 20);
			this.labelUserID.Text = "帳號";
			// 
			// textBoxUserID
			// 
			this.textBoxUserID.Location = new System.Drawing.Point(64, 202);
			this.textBoxUserID.Name = "textBoxUserID";
			this.textBoxUserID.Size = new System.Drawing.Size(120, 22);
			this.textBoxUserID.TabIndex = 1;
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(192, 204);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(50, 20);
			this.labelPassword.Text = "密碼";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(244, 202);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(128, 22);
			this.textBoxPassword.TabIndex = 2;
			// 
			// labelRank
			// 
			this.labelRank.Location = new System.Drawing.Point(12, 234);
			this.labelRank.Name = "labelRank";
			this.labelRank.Size = new System.Drawing.Size(50, 20);
			this.labelRank.Text = "順序";
			// 
			// numericUpDownRank
			// 
			this.numericUpDownRank.Location = new System.Drawing.Point(64, 232);
			this.numericUpDownRank.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
			this.numericUpDownRank.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownRank.Name = "numericUpDownRank";
			this.numericUpDownRank.Size = new System.Drawing.Size(60, 22);
			this.numericUpDownRank.TabIndex = 3;
			this.numericUpDownRank.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(212, 231);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(75, 25);
			this.buttonSave.TabIndex = 4;
			this.buttonSave.Text = "新增/修改";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Location = new System.Drawing.Point(297, 231);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(75, 25);
			this.buttonDelete.TabIndex = 5;
			this.buttonDelete.Text = "刪除";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(212, 270);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 25);
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "確定";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(297, 270);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 25);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "取消";
			// 
			// MultiAccountForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 306);
			this.Controls.Add(this.labelMain);
			this.Controls.Add(this.dataGridViewAccount);
			this.Controls.Add(this.labelUserID);
			this.Controls.Add(this.textBoxUserID);
			this.Controls.Add(this.labelPassword);
			this.Controls.Add(this.textBoxPassword);
			this.Controls.Add(this.labelRank);
			this.Controls.Add(this.numericUpDownRank);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MultiAccountForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "帳號資訊維護作業";
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewAccount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRank)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void dataGridViewAccount_SelectionChanged(object sender, System.EventArgs e)
		{
			// CurrentRow is null when the grid is empty or has no selection.
			if (dataGridViewAccount.CurrentRow == null)
				return;
			DataRowView rv = dataGridViewAccount.CurrentRow.DataBoundItem as DataRowView;
			if (rv == null)
				return;
			textBoxUserID.Text = rv["UserID"].ToString();
			textBoxPassword.Text = rv["Password"].ToString();
			int rank;
			// Ranks outside 1..99 are skipped, because assigning them to the NumericUpDown would
			// throw. The control then keeps its previous value.
			if (int.TryParse(rv["Rank"].ToString(), out rank) && rank >= 1 && rank <= 99)
				numericUpDownRank.Value = rank;
		}

		/// <summary>
		/// 新增帳號, 或修改同帳號的密碼與順序
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			string id = textBoxUserID.Text.Trim();
			if (id == "" || textBoxPassword.Text == "")
			{
				MessageBox.Show(this, "請輸入帳號與密碼", this.Text);
				return;
			}
			// The main account is matched without regard to case, so "ABC" and "abc" are both
			// refused.
			if (mClientLogin != null && string.Equals(id, mClientLogin.LoginName, StringComparison.OrdinalIgnoreCase))
			{
				MessageBox.Show(this, "主帳號不需加入", this.Text);
				return;
			}
			// The lookup goes through the table's primary key. A match updates the existing row,
			// so the same ID never gets a second row.
			DataRow row = dMultiAccount.Rows.Find(id);
			if (row == null)
			{
				row = dMultiAccount.NewRow();
				row["UserID"] = id;
				row["Password"] = textBoxPassword.Text;
				// The control holds a decimal, which is converted to an int for the Rank column.
				row["Rank"] = Convert.ToInt32(numericUpDownRank.Value);
				dMultiAccount.Rows.Add(row);
			}
			else
			{
				row["Password"] = textBoxPassword.Text;
				row["Rank"] = Convert.ToInt32(numericUpDownRank.Value);
			}
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			// The typed ID is used, not the grid selection, so whatever ID is in the box is the
			// one deleted.
			DataRow row = dMultiAccount.Rows.Find(textBoxUserID.Text.Trim());
			if (row == null)
				return;
			if (MessageBox.Show(this, "確定刪除帳號 " + row["UserID"] + " ?", this.Text, MessageBoxButtons.OKCancel) != DialogResult.OK)
				return;
			dMultiAccount.Rows.Remove(row);
			textBoxUserID.Text = "";
			textBoxPassword.Text = "";
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// AcceptChanges marks every row as unchanged before the caller takes the table.
			dMultiAccount.AcceptChanges();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
