/*
 * A user control that keeps a font and a brush, settable through HintFont and HintBrush. ShowHint
 * draws text with them onto the surface of a form passed in, not onto the control itself.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalnotec.UI
{
	/// <summary> 
	/// HintMessageBox 的摘要描述。
	/// </summary>
	public class HintMessageBox : System.Windows.Forms.UserControl
	{
		private Panel panelMessage;
		/// <summary> 
		/// 設計工具所需的變數。
		/// </summary>
		private System.Drawing.Graphics hintmessagegraph;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// ShowHint uses these defaults until a caller replaces them through HintFont or HintBrush.
		/// </summary>
		private Font font = new Font("Arial", 16);
		private Brush brush = new SolidBrush(Color.Black);
		public Font HintFont
		{ 
			get{return font;}
			set{font =value;} 		
		}
		public Brush HintBrush
		{
			get{return brush;}
			set{brush = value;}		
		}

		public HintMessageBox()
		{
			// 此為 Windows.Forms Form 設計工具支援所必須的呼叫。
			InitializeComponent();
			hintmessagegraph = this.CreateGraphics();
		}


		public void ShowHint(string hintmessage, Form f)
		{
			// The Graphics comes from the passed form, so the text lands on that form and is not
			// redrawn when the form next repaints.
			Graphics g =f.CreateGraphics();
			g.DrawString("Test",font,brush,new RectangleF(80,80,100,50));
		}
		
		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region 元件設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// HintMessageBox
			// 
			this.Name = "HintMessageBox";
			this.Size = new System.Drawing.Size(232, 192);

		}
		#endregion
	}
}
