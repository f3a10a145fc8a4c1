using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Jalnotec.UI
{
	/// <summary>
	/// Panel with a coloured title strip docked to its top edge.
	/// </summary>
	public class RobotPanel : Panel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Label labTitle;

		/// <summary>
		/// Constructor
		/// </summary>
		public RobotPanel()
		{
			InitializeComponent();
			labTitle = new Label();
			labTitle.SuspendLayout();
			labTitle.Width = Width;
			// Dock Top stretches only the width, so this 15-pixel height is kept.
			labTitle.Height = 15;
			labTitle.Location = new Point(0, 0);
			labTitle.TextAlign = ContentAlignment.MiddleCenter;
			labTitle.Dock = DockStyle.Top;
			labTitle.BackColor = Color.Violet;
			this.Controls.Add(labTitle);
			labTitle.ResumeLayout();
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

		public string TitleText
		{
			get
			{
				return labTitle.Text;
			}
			set
			{
				labTitle.Text = value;
			}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded (e);
			// The last child is docked first, so moving the title to the end keeps it on the top
			// edge above other docked children.
			this.Controls.SetChildIndex(labTitle, this.Controls.Count - 1);
		}
	}
}
