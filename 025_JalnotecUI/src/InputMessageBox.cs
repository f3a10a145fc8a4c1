/*
 * Shows a fixed-size modal dialog with a prompt label, a text box prefilled with given text, and
 * two buttons, then returns what the user entered. Show builds a new form on each call, clears
 * InputString, blocks in ShowDialog, and returns whatever the button handlers left in InputString.
 * The first button, or Enter in the text box, stores the text; the second button, or closing the
 * window, leaves null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Jalnotec.UI
{
	public class InputMessageBox : System.ComponentModel.Component
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Result slot shared by Show and the click handlers; it holds the outcome of the most
		/// recent Show call.
		/// </summary>
		public string InputString;
		private System.Windows.Forms.Form frm;
		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.TextBox textBoxInput;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="container"></param>
		public InputMessageBox(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

        /// <summary>
        /// Unlike the other constructor, this one does not add the instance to any container.
        /// </summary>
        public InputMessageBox()
        {
            InitializeComponent();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		
		/// <summary>
		/// Ignite the InputMessageBox
		/// </summary>
		public string Show(string strTitle, string content)
		{
			frm = new System.Windows.Forms.Form();
			frm.Width = 300;
			frm.Height = 150;
			// Making the minimum and maximum sizes equal to the 300 by 150 size keeps the user
			// from resizing the dialog.
			frm.MinimumSize = frm.Size;
			frm.MaximumSize = frm.Size;
			frm.MinimizeBox = false;
			frm.MaximizeBox = false;
			frm.Text = "請輸入文字";
			frm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

			labTitle = new System.Windows.Forms.Label();
			labTitle.Left = 8;
            labTitle.Top = 8;
			labTitle.Width = 280;
			labTitle.Height = 40;
			labTitle.Text = strTitle;

			textBoxInput = new TextBox();
			textBoxInput.Left = 8;
			textBoxInput.Top = 64;
			textBoxInput.Width = 280;
			textBoxInput.Height = 22;
			textBoxInput.Text = content;
			textBoxInput.SelectAll();
			textBoxInput.TextAlign = HorizontalAlignment.Right;
            textBoxInput.KeyPress += new KeyPressEventHandler(textBoxInput_KeyPress);

			buttonOk = new Button();
			buttonOk.Left = 184;
			buttonOk.Top = 96;
			buttonOk.Width = 48;
			buttonOk.Height = 24;
			buttonOk.Text = "確定";

			buttonCancel = new Button();
			buttonCancel.Left = 240;
			buttonCancel.Top = 96;
			buttonCancel.Width = 48;
			buttonCancel.Height = 24;
			buttonCancel.Text = "取消";

			frm.Controls.Add(labTitle);
			frm.Controls.Add(textBoxInput);
			frm.Controls.Add(buttonOk);
			frm.Controls.Add(buttonCancel);

			buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// Reset here so that a dialog closed without the first button returns null rather than
			// an earlier result.
			InputString = null;
			// This call blocks until frm closes, and the click handlers run while it waits.
			frm.ShowDialog();
			return InputString;
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			InputString = textBoxInput.Text;
			frm.Close();
			base.Dispose();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			InputString = null;
			frm.Close();
			base.Dispose();
		}

		private void textBoxInput_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter arrives as a carriage return and is handled like the first button; the handler
			// ignores its null arguments.
			if (e.KeyChar == '\r')
			{
				buttonOk_Click(null, null);
			}
		}
	}
}
