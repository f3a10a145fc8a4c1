/*
 * Edits a grid text column through a drop-down list: when a cell enters edit mode, a combo box is
 * laid over it, and when the combo box loses focus its text is written back to the row and the
 * combo box is hidden. Edit records the currency manager and row that the Leave handler later
 * writes to. It also subscribes to grid scrolling so a scroll hides the overlay, and the Leave
 * handler removes that subscription.
 */
using System.Windows.Forms;
using System.Drawing;

using Jalnotec.Common;
namespace Jalnotec.UI{

	public class DataGridComboBox: DataGridTextBoxColumn
	{
	
		private System.Windows.Forms.ComboBox comboBox;
		private CurrencyManager cmanager;
		private int CurrentRow;

		public DataGridComboBox()
		{
			cmanager = null;
			comboBox = new System.Windows.Forms.ComboBox();
			// DropDownList limits the text to items in the list, so only listed values can be
			// written back.
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;          

			comboBox.Leave += new System.EventHandler(comboBox_Leave);
		
		}

		protected override void Edit(System.Windows.Forms.CurrencyManager source, int rowNum, 
			System.Drawing.Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);

			if(!readOnly) 
			{
				if(cellIsVisible) 
				{
					cmanager = source;
					CurrentRow = rowNum;

					this.DataGridTableStyle.DataGrid.Scroll += new System.EventHandler(DataGrid_Scroll);

					comboBox.Parent = base.TextBox.Parent;
					Rectangle rect = this.DataGridTableStyle.DataGrid.GetCurrentCellBounds();
					comboBox.Location = rect.Location;

					comboBox.Size = new Size(base.TextBox.Size.Width,comboBox.Size.Height);
					// FindStringExact yields -1 when the cell text matches no item, which leaves
					// nothing selected.
					comboBox.SelectedIndex = comboBox.FindStringExact(base.TextBox.Text);

					comboBox.Show();
					comboBox.BringToFront();
					comboBox.Focus();
				}
			}
		}

		protected override object GetColumnValueAtRow(System.Windows.Forms.CurrencyManager source, int rowNum)
		{
			object ob = base.GetColumnValueAtRow(source,rowNum);

			try {
				// The overlay's text is synced with the cell only while it is hidden, so an edit
				// in progress is not overwritten; a null cell value throws here and is logged
				// instead.
				if(!comboBox.Visible)
				{
					comboBox.Text = ob.ToString();
				}
			}
			catch(System.Exception se)
			{
				EventLogs.WriteErrorLog("DataGridComboBox取得此欄的值:"+se.Message);		
			}

			return ob;
		}

		protected override void SetColumnValueAtRow(System.Windows.Forms.CurrencyManager source, 
			int rowNum, object value)
		{
			object newValue = value;
			if(newValue == null) 
			{
				newValue = System.DBNull.Value;
			}

			// Writes go to the currency manager's current row, whatever row number was passed in.
			if(source.Position != rowNum) {
				rowNum = source.Position;
			}

			base.SetColumnValueAtRow(source, rowNum, newValue);

		}

		private void comboBox_Leave(object sender, System.EventArgs e)
		{
			this.SetColumnValueAtRow(cmanager,CurrentRow,comboBox.Text);
			this.Invalidate();
			comboBox.Hide();

			this.DataGridTableStyle.DataGrid.Scroll -= new System.EventHandler(DataGrid_Scroll);

		}

		private void DataGrid_Scroll(object sender, System.EventArgs e)
		{
			comboBox.Hide();
		}
		public System.Windows.Forms.ComboBox  ComboBox
		{
			get { return comboBox;}
			set { comboBox = value; }
		}

	}
}
