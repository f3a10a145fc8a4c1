using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalnotec.UI
{
	/// <summary>
	/// Colors in datagrid.
	/// </summary>
	public class DataGridColorColumn : DataGridTextBoxColumn
	{
		private Brush mBrushOddRowFore;
		private Brush mBrushOddRowBack;
		private Brush mBrushEvenRowFore;
		private Brush mBrushEvenRowBack;

		public DataGridColorColumn()
		{
			// The editor starts white on black like the default brushes, so a cell does not change
			// colour when editing begins.
			TextBox.BackColor     = Color.Black;
			TextBox.ForeColor     = Color.White;
			// The defaults are the shared Brushes instances, so odd and even rows look alike until
			// a setter replaces them.
			mBrushEvenRowFore		= Brushes.White;
			mBrushEvenRowBack		= Brushes.Black;
			mBrushOddRowFore		= Brushes.White;
			mBrushOddRowBack		= Brushes.Black;
			NullText				= "";
		}

		/// <summary> back style editor </summary>
		public Color BackColor
		{
			// This property and ForColor act on the editor TextBox only; painted cells use the row
			// brushes.
			get { return TextBox.BackColor; } 
			set { TextBox.BackColor = value; }
		}

		/// <summary> fore style editor </summary>
		public Color ForColor
		{
			get { return TextBox.ForeColor; }
			set { TextBox.ForeColor = value; }
		}

		/// <summary>
		/// Brush for fore grid when row index is odd
		/// </summary>
		public Brush BrushOddRowFore
		{
			get { return mBrushOddRowFore; }
			set { mBrushOddRowFore = value; }
		}

		/// <summary>
		/// Brush for back grid when row index is odd
		/// </summary>
		public Brush BrushOddRowBack
		{
			get { return mBrushOddRowBack; }
			set { mBrushOddRowBack = value; }
		}

		/// <summary>
		/// Brush for fore grid when row index is even
		/// </summary>
		public Brush BrushEvenRowFore
		{
			get { return mBrushEvenRowFore; }
			set { mBrushEvenRowFore = value; }
		}

		/// <summary>
		/// Brush for back grid when row index is even
		/// </summary>
		public Brush BrushEvenRowBack
		{
			get { return mBrushEvenRowBack; }
			set { mBrushEvenRowBack = value; }
		}

		protected override void Paint(
			Graphics g,
			Rectangle bounds,
			CurrencyManager source,
			int rowNum,
			Brush backBrush,
			Brush foreBrush,
			bool alignToRight)
		{
			// The value read for this row decides between the empty-cell colours and the
			// alternating row brushes.
			object obj = GetColumnValueAtRow(source, rowNum);

			// Null and DBNull cells ignore the row brushes and are always painted white on black;
			// with NullText empty they show only the black background.
			if(obj == null ||
				Convert.IsDBNull(obj))
			{
				backBrush = Brushes.Black; 
				foreBrush = Brushes.White;
			}
			else 
			{
				if( rowNum%2 == 0)
				{
					backBrush = mBrushOddRowBack;
					foreBrush = mBrushOddRowFore;
				}
				else
				{
					backBrush = mBrushEvenRowBack;
					foreBrush = mBrushEvenRowFore;
				}
			}

			// Only the brushes are replaced; text layout and alignment stay with the base column.
			base.Paint(g , bounds , source , rowNum , backBrush , foreBrush, alignToRight);
		}

		public void ChangeDisplayColors()
		{
			// Only the editor background changes; the row brushes keep their values.
			BackColor = Colors.ControlBack;
		}
	}
}
