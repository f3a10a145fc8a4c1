using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalnotec.UI
{
	/// <summary>
	/// Summary description for PriceGrid.
	/// </summary>
	public class PriceGrid : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Stored only; nothing in this control reads it yet.
		/// </summary>
		DisplayStyles mDisplayStyle;
		
		
		public PriceGrid()
		{
			// This call is required by the Windows.Forms Designer.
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
			// 
			// PriceGrid
			// 
			this.Name = "PriceGrid";
			this.Size = new System.Drawing.Size(400, 300);
			this.Load += new System.EventHandler(this.PriceGrid_Load);

		}
		#endregion

		/// <summary>
		/// Attached in InitializeComponent; removing this method needs that line removed too.
		/// </summary>
		private void PriceGrid_Load(object sender, System.EventArgs e)
		{
		}




		#region Properties
		public DisplayStyles DisplayStyle
		{
			get{return(mDisplayStyle);}
			set{mDisplayStyle = value;}
		}



		#endregion
	}


}
