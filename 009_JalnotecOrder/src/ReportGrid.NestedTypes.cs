/*
 * Colours a grid text column cell by cell: cells whose value is null or DBNull are painted white
 * on black, and other rows alternate between the even and odd brush pairs set through the
 * properties. The brushes the grid passes to Paint are replaced before the base class draws the
 * cell.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Jalnotec.Client;

namespace Jalnotec.Order
{
	public partial class ReportGrid: System.Windows.Forms.UserControl
	{
		#region 顯示顏色欄位
		public partial class DataGridColorColumn : System.Windows.Forms.DataGridTextBoxColumn
		{


			/// <summary>
			/// Reads and sets the colour of the hosted edit TextBox, so it affects text being
			/// edited, not painted cells.
			/// </summary>
			public System.Drawing.Color ForColor
			{
				get
				{
					return TextBox.ForeColor;
				}
				set
				{
					TextBox.ForeColor = value;
				}
			}

			public System.Drawing.Brush BrushOddRowFore
			{
				get
				{
					return mBrushOddRowFore;
				}
				set
				{
					mBrushOddRowFore = value;
				}
			}

			public System.Drawing.Brush BrushOddRowBack
			{
				get
				{
					return mBrushOddRowBack;
				}
				set
				{
					mBrushOddRowBack = value;
				}
			}

			public System.Drawing.Brush BrushEvenRowFore
			{
				get
				{
					return mBrushEvenRowFore;
				}
				set
				{
					mBrushEvenRowFore = value;
				}
			}

			public System.Drawing.Brush BrushEvenRowBack
			{
				get
				{
					return mBrushEvenRowBack;
				}
				set
				{
					mBrushEvenRowBack = value;
				}
			}

			protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, 
				Brush backBrush, Brush foreBrush, bool alignToRight)
			{
				Object o = GetColumnValueAtRow(source,rowNum);
						
				// The empty check comes first, so empty cells stay black whatever the row parity.
				if( o == null || Convert.IsDBNull( o ) ) 
				{
					backBrush = Brushes.Black; 
					foreBrush = Brushes.White; 
				}
				else
				{
					// Row 0 counts as even, so the first row uses the even brushes and row 1 the
					// odd ones.
					if (rowNum % 2 == 0)
					{
						backBrush = mBrushEvenRowBack; 
						foreBrush = mBrushEvenRowFore;
					}
					else
					{
						backBrush = mBrushOddRowBack; 
						foreBrush = mBrushOddRowFore; 
					}
				}
				base.Paint (g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
			}

		}
		#endregion
		
		/// <summary>
		/// Delegate types without parameters fit any void method that takes no arguments.
		/// </summary>
		delegate void SetDataToGridDelegate();
		public delegate void FormOnloadHandler();
		public delegate void ClickChangeHandler(int Key, String ordno);
		public delegate void ClickChangeHandler2();
		public delegate void SendCancelOrderALL_API();
		public delegate void SendCancelOrderSingle_API(string KEY,string ORDNO,string QTY);
		public delegate void ProcessSOrder_QTY_Fill(string Qty);
		delegate void MyInvoke();
		delegate void MyInvoke2();
	}
}
