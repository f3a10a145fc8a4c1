/*
 * Creates or refreshes named C1FlexGrid cell styles on four grids (_flex, _flex1, _flex2, _flex3),
 * setting each style's colors, font and alignment from the control's color and size fields. It
 * also switches the grids that get position styles to owner draw. Three OwnerDrawCell handlers
 * then pick one of those styles by the cell's row and column each time a cell is painted. The
 * handlers find styles only by their exact string names, so FGColorSet has to run before any
 * painting happens. Calling it again reuses the existing styles and re-applies the current color
 * fields.
 */
using System.Drawing;
using System.Windows.Forms;


using C1.Win.C1FlexGrid;

using Jalnotec.Client;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using Jalnotec.UI;

namespace QuoteWave
{
	public partial class QuoteWave : WaveControl.WaveChartBase
	{
		/// <summary>
		/// Every block follows the same get-or-add steps: look up a style by name on one grid,
		/// create it if it is absent, then overwrite its properties. Because of this, repeated
		/// calls never add a duplicate style and always copy in the current values of
		/// colorBackground, colorRise, colorFall, colorPar, colorFrame3 and colorForeground. Blocks
		/// run in a fixed order: position styles for _flex, then _flex1, _flex3 and _flex2, then
		/// the Price_* family on all four grids.
		/// </summary>
		private void FGColorSet()
		{
			// One variable is reused as a cursor for every style. Each block must reassign it
			// before setting properties, or the previous style would be changed.
			CellStyle newStyle;
			/////////////////////////////////////////////
			newStyle = _flex.Styles["漲停價"];
			// The code relies on the Styles indexer returning null for an unknown name. Add
			// therefore runs only on the first call, and later calls restyle the style already
			// stored in the grid.
			if (newStyle == null)
				newStyle = _flex.Styles.Add("漲停價");
			// In this first group only 漲停價 takes colorRise and 跌停價 takes colorFall. 最高價 and 最低價
			// use colorPar, and all four sit on colorBackground at a fixed Tahoma 10.
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorRise;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			// OwnerDraw makes the grid raise OwnerDrawCell for its cells so the handlers below can
			// swap styles. Setting it again after each style has no extra effect; once per grid
			// would give the same result.
			_flex.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex.Styles["跌停價"];
			if (newStyle == null)
				newStyle = _flex.Styles.Add("跌停價");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorFall;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex.DrawMode = DrawModeEnum.OwnerDraw;
	
			newStyle = _flex.Styles["最高價"];
			if (newStyle == null)
				newStyle = _flex.Styles.Add("最高價");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex.Styles["最低價"];
			if (newStyle == null)
				newStyle = _flex.Styles.Add("最低價");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex.DrawMode = DrawModeEnum.OwnerDraw;

			/////////////////////////////////////////////
			newStyle = _flex.Styles["漲停價C"];
			// These C variants are what _flex_OwnerDrawCell assigns to row 0 and row 2. All of
			// them, including 漲停價C and 跌停價C, use colorPar rather than the rise or fall color.
			if (newStyle == null)
				newStyle = _flex.Styles.Add("漲停價C");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex.Styles["跌停價C"];
			if (newStyle == null)
				newStyle = _flex.Styles.Add("跌停價C");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex.DrawMode = DrawModeEnum.OwnerDraw;
	
			newStyle = _flex.Styles["最高價C"];
			if (newStyle == null)
				newStyle = _flex.Styles.Add("最高價C");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex.Styles["最低價C"];
			if (newStyle == null)
				newStyle = _flex.Styles.Add("最低價C");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex.Styles["一般C"];
			// 一般C is the style the handler gives to row 2, columns 0 to 3.
			if (newStyle == null)
				newStyle = _flex.Styles.Add("一般C");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex.Styles["一般"];
			if (newStyle == null)
				newStyle = _flex.Styles.Add("一般");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex.DrawMode = DrawModeEnum.OwnerDraw;


			/////////////////////////////////////////////
			newStyle = _flex1.Styles["量"];
			// The _flex1 group differs from _flex only in its background, which is colorFrame3
			// instead of colorBackground. Font and alignment are the same (Tahoma 10, centered).
			if (newStyle == null)
				newStyle = _flex1.Styles.Add("量");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex1.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex1.Styles["五檔買"];
			if (newStyle == null)
				newStyle = _flex1.Styles.Add("五檔買");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex1.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex1.Styles["五檔賣"];
			if (newStyle == null)
				newStyle = _flex1.Styles.Add("五檔賣");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex1.DrawMode = DrawModeEnum.OwnerDraw;

			/////////////////////////////////////////////
			newStyle = _flex1.Styles["量C"];
			// _flex1_OwnerDrawCell uses these three C variants for row 0. 量C covers two columns,
			// 五檔買C one and 五檔賣C one.
			if (newStyle == null)
				newStyle = _flex1.Styles.Add("量C");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex1.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex1.Styles["五檔買C"];
			if (newStyle == null)
				newStyle = _flex1.Styles.Add("五檔買C");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex1.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex1.Styles["五檔賣C"];
			if (newStyle == null)
				newStyle = _flex1.Styles.Add("五檔賣C");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 10, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex1.DrawMode = DrawModeEnum.OwnerDraw;

			/////////////////////////////////////////////
			newStyle = _flex3.Styles["買"];
			// The _flex3 styles use a 9-point font. The handler assigns them by column alone, so
			// they apply to every row of those columns.
			if (newStyle == null)
				newStyle = _flex3.Styles.Add("買");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 9, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex3.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex3.Styles["賣"];
			if (newStyle == null)
				newStyle = _flex3.Styles.Add("賣");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 9, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex3.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex3.Styles["未"];
			if (newStyle == null)
				newStyle = _flex3.Styles.Add("未");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 9, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex3.DrawMode = DrawModeEnum.OwnerDraw;

			/////////////////////////////////////////////
			newStyle = _flex2.Styles["時間"];
			// The _flex2 position styles share colorFrame3, colorPar and Tahoma 9, and all are
			// centered.
			if (newStyle == null)
				newStyle = _flex2.Styles.Add("時間");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 9, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex2.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex2.Styles["買"];
			if (newStyle == null)
				newStyle = _flex2.Styles.Add("買");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 9, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex2.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex2.Styles["賣"];
			if (newStyle == null)
				newStyle = _flex2.Styles.Add("賣");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 9, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex2.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex2.Styles["成交"];
			if (newStyle == null)
				newStyle = _flex2.Styles.Add("成交");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 9, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			_flex2.DrawMode = DrawModeEnum.OwnerDraw;

			newStyle = _flex2.Styles["量"];
			if (newStyle == null)
				newStyle = _flex2.Styles.Add("量");
			newStyle.BackColor = colorFrame3;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", 9, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;
			// This is the only style in the method that sets Display. The 量 cells on _flex2 render
			// as text only.
			newStyle.Display = DisplayEnum.TextOnly;
			_flex2.DrawMode = DrawModeEnum.OwnerDraw;

			// Each grid gets the same five Price_* styles: Par, Rise and Fall put colorPar,
			// colorRise or colorFall text on colorBackground. Their size comes from the nPlainSize
			// field instead of a fixed number. Unlike the position styles, these blocks leave
			// DrawMode alone.
			newStyle = _flex.Styles["Price_Par"];
			if (newStyle == null)
				newStyle = _flex.Styles.Add("Price_Par");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Bold);
			newStyle.TextAlign = TextAlignEnum.CenterTop;


			newStyle = _flex.Styles["Price_Rise"];
			if (newStyle == null)
				newStyle = _flex.Styles.Add("Price_Rise");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorRise;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Bold);
			newStyle.TextAlign = TextAlignEnum.CenterTop;

			newStyle = _flex.Styles["Price_Fall"];
			if (newStyle == null)
				newStyle = _flex.Styles.Add("Price_Fall");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorFall;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Bold);
			newStyle.TextAlign = TextAlignEnum.CenterTop;

			// The bound styles invert the scheme: the rise or fall color becomes the background
			// and colorForeground the text. For example, Price_UpBound fills the cell with
			// colorRise, while Price_Rise only tints the text.
			newStyle = _flex.Styles["Price_UpBound"];
			if (newStyle == null)
				newStyle = _flex.Styles.Add("Price_UpBound");
			newStyle.BackColor = colorRise;
			newStyle.ForeColor = colorForeground;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Bold);
			newStyle.TextAlign = TextAlignEnum.CenterTop;

			newStyle = _flex.Styles["Price_DownBound"];
			if (newStyle == null)
				newStyle = _flex.Styles.Add("Price_DownBound");
			newStyle.BackColor = colorFall;
			newStyle.ForeColor = colorForeground;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Bold);
			newStyle.TextAlign = TextAlignEnum.CenterTop;

			// On _flex1 the Price_* styles match those on _flex exactly: bold and aligned
			// center-top.
			newStyle = _flex1.Styles["Price_Par"];
			if (newStyle == null)
				newStyle = _flex1.Styles.Add("Price_Par");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Bold);
			newStyle.TextAlign = TextAlignEnum.CenterTop;


			newStyle = _flex1.Styles["Price_Rise"];
			if (newStyle == null)
				newStyle = _flex1.Styles.Add("Price_Rise");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorRise;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Bold);
			newStyle.TextAlign = TextAlignEnum.CenterTop;

			newStyle = _flex1.Styles["Price_Fall"];
			if (newStyle == null)
				newStyle = _flex1.Styles.Add("Price_Fall");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorFall;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Bold);
			newStyle.TextAlign = TextAlignEnum.CenterTop;

			newStyle = _flex1.Styles["Price_UpBound"];
			if (newStyle == null)
				newStyle = _flex1.Styles.Add("Price_UpBound");
			newStyle.BackColor = colorRise;
			newStyle.ForeColor = colorForeground;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Bold);
			newStyle.TextAlign = TextAlignEnum.CenterTop;

			newStyle = _flex1.Styles["Price_DownBound"];
			if (newStyle == null)
				newStyle = _flex1.Styles.Add("Price_DownBound");
			newStyle.BackColor = colorFall;
			newStyle.ForeColor = colorForeground;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Bold);
			newStyle.TextAlign = TextAlignEnum.CenterTop;


			// Time is the only style sized by nSmallSize. It sits on colorBackground, whereas the
			// _flex2 position styles use colorFrame3.
			newStyle = _flex2.Styles["Time"];
			if (newStyle == null)
				newStyle = _flex2.Styles.Add("Time");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", nSmallSize, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;


			// On _flex2 the Price_* colors match the other grids, but the font is regular rather
			// than bold. The text is centered vertically instead of top-aligned.
			newStyle = _flex2.Styles["Price_Par"];
			if (newStyle == null)
				newStyle = _flex2.Styles.Add("Price_Par");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;


			newStyle = _flex2.Styles["Price_Rise"];
			if (newStyle == null)
				newStyle = _flex2.Styles.Add("Price_Rise");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorRise;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;

			newStyle = _flex2.Styles["Price_Fall"];
			if (newStyle == null)
				newStyle = _flex2.Styles.Add("Price_Fall");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorFall;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;

			newStyle = _flex2.Styles["Price_UpBound"];
			if (newStyle == null)
				newStyle = _flex2.Styles.Add("Price_UpBound");
			newStyle.BackColor = colorRise;
			newStyle.ForeColor = colorForeground;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;

			newStyle = _flex2.Styles["Price_DownBound"];
			if (newStyle == null)
				newStyle = _flex2.Styles.Add("Price_DownBound");
			newStyle.BackColor = colorFall;
			newStyle.ForeColor = colorForeground;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;



			// The _flex3 Price_* set is the same as _flex2's: regular weight, centered, with the
			// same color pairs.
			newStyle = _flex3.Styles["Price_Par"];
			if (newStyle == null)
				newStyle = _flex3.Styles.Add("Price_Par");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorPar;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;

			newStyle = _flex3.Styles["Price_Rise"];
			if (newStyle == null)
				newStyle = _flex3.Styles.Add("Price_Rise");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorRise;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;

			newStyle = _flex3.Styles["Price_Fall"];
			if (newStyle == null)
				newStyle = _flex3.Styles.Add("Price_Fall");
			newStyle.BackColor = colorBackground;
			newStyle.ForeColor = colorFall;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;

			newStyle = _flex3.Styles["Price_UpBound"];
			if (newStyle == null)
				newStyle = _flex3.Styles.Add("Price_UpBound");
			newStyle.BackColor = colorRise;
			newStyle.ForeColor = colorForeground;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;

			newStyle = _flex3.Styles["Price_DownBound"];
			if (newStyle == null)
				newStyle = _flex3.Styles.Add("Price_DownBound");
			newStyle.BackColor = colorFall;
			newStyle.ForeColor = colorForeground;
			newStyle.Font = new Font("Tahoma", nPlainSize, FontStyle.Regular);
			newStyle.TextAlign = TextAlignEnum.CenterCenter;

		}

		/// <summary>
		/// Picks a style for each painted _flex cell by exact row and column pairs. No two
		/// conditions can match the same cell, so the order of the checks does not matter. Any cell
		/// that matches no pair is painted with the style it already has.
		/// </summary>
		private void _flex_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
		{
			// Rows 1 and 3 leave the handler at once, so their cells keep the grid's own style.
			// For example, a cell at row 3, column 2 returns here before any assignment.
			if( e.Row == 1 || e.Row == 3 )
				return;

			// Row 0, columns 0 to 3, each get their own C style. For example, row 0, column 2 gets
			// 最高價C and row 0, column 3 gets 最低價C.
			if( e.Row == 0 &&  e.Col == 0 )
				e.Style = _flex.Styles["漲停價C"];
			if( e.Row == 0 &&  e.Col == 1 )
				e.Style = _flex.Styles["跌停價C"];
			if( e.Row == 1 &&  e.Col == 0 )
				e.Style = _flex.Styles["漲停價"];
			if( e.Row == 1 &&  e.Col == 1 )
				e.Style = _flex.Styles["跌停價"];

			if( e.Row == 0 &&  e.Col == 2 )
				e.Style = _flex.Styles["最高價C"];
			if( e.Row == 0 &&  e.Col == 3 )
				e.Style = _flex.Styles["最低價C"];
			if( e.Row == 1 &&  e.Col == 2 )
				e.Style = _flex.Styles["最高價"];
			if( e.Row == 1 &&  e.Col == 3 )
				e.Style = _flex.Styles["最低價"];


			// Row 2 uses one shared style across columns 0 to 3. Row 2, column 4 or beyond matches
			// nothing and is left unchanged.
			if( e.Row == 2 && e.Col < 4 )
				e.Style = _flex.Styles["一般C"];
			if( e.Row == 3 && e.Col < 4 )
				e.Style = _flex.Styles["一般"];

		}

		/// <summary>
		/// Restyles only the first row of _flex1, choosing the style by column.
		/// </summary>
		private void _flex1_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
		{
			// Any row after the first is left with its stored style. Because of this early return,
			// the Row == 0 checks below always hold.
			if( e.Row > 0 )
				return;

			// Columns 0 and 3 share 量C, so the two outer columns of row 0 match. Columns 1 and 2
			// get the buy and sell variants, and column 4 or higher is untouched.
			if( e.Col == 0 || e.Col== 3 )
			{
				if( e.Row == 0 )
					e.Style = _flex1.Styles["量C"];
			}

			if( e.Col == 1 && e.Row == 0 )
				e.Style = _flex1.Styles["五檔買C"];

			if( e.Col == 2 && e.Row == 0 )
				e.Style = _flex1.Styles["五檔賣C"];

		}

		/// <summary>
		/// Assigns _flex3 styles by column in every row: column 0 gets 買, column 2 gets 賣 and
		/// column 4 gets 未. Columns 1, 3 and any beyond 4 keep the style they already have.
		/// </summary>
		private void _flex3_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
		{
			if( e.Col == 0 )
				e.Style = _flex3.Styles["買"];
			if( e.Col == 2 )
				e.Style = _flex3.Styles["賣"];
			if( e.Col == 4 )
				e.Style = _flex3.Styles["未"];
		}
	}
}
