/*
 * Paints a DataGrid text column so each cell shows one asterisk per character of its value instead
 * of the text, with DBNull cells left blank. Optional background and foreground colours, set
 * through write-only properties, replace the grid's own brushes when painting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Robot
{
	/// <summary>
	/// 解決Data Grid intput 密碼
	/// </summary> 
	public class myDataGridTextBox : DataGridTextBoxColumn 
	{
		/// <summary>
		/// When null, Paint uses the brush the grid passes in; otherwise this one wins.
		/// </summary>
		Brush _backBrush;
		Brush _foreBrush; 

		public myDataGridTextBox()
		{
		}

		protected override void Paint(Graphics g,Rectangle bounds,CurrencyManager source,int rowNum,Brush backBrush,
			Brush foreBrush,bool alignToRight)
		{
			string PostName;
			object PostCode = this.GetColumnValueAtRow(source,rowNum);			 
			Type type1 = PostCode.GetType();
			// DBNull becomes an empty string; any other value is masked by the length of its
			// ToString text.
			if(type1 != typeof(System.DBNull))
				PostName = GetPassChar(PostCode.ToString(),"*");
			else
				PostName = "";
			string Str;
			if(PostName != null)
				Str = PostName;
			else
				Str = "";				 

			Rectangle r = bounds;
			if(_backBrush == null)
				g.FillRectangle(backBrush,r);
			else
				g.FillRectangle(_backBrush,r);

			// Draws the text two pixels below the top of the cell.
			r.Y +=2;
			if(_foreBrush == null)
				g.DrawString(Str,this.TextBox.Font,foreBrush,r);
			else
				g.DrawString(Str,this.TextBox.Font,_foreBrush,r);
		}
	
		/// <summary>
		/// 背景顏色
		/// </summary>
		public  Color backgroundColour
		{ 
			set 
			{
				// Transparent clears the override so Paint falls back to the grid's brush.
				if (value == Color.Transparent)
					_backBrush = null;
				else 
					_backBrush = new SolidBrush(value);
			}
		}
		
		/// <summary>
		/// 前景顏色
		/// </summary>
		public  Color foregroundColour
		{ 
			set 
			{   
				if (value == Color.Transparent)
					_foreBrush = null;
				else 
					_foreBrush = new SolidBrush(value);
			}
		} 

		private string GetPassChar(string sourceStr, string passChar) 
		{
			string password = "";
			// Builds the mask by appending, so "abc" with "*" gives "***".
			for(int i=0;i<sourceStr.Length;i++)
				password = password + passChar;
			return password;
		}

	}
}
