/*
 * Tells whether line A crosses line B between two points, and in which direction, by comparing
 * only their Y values at each end.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Forms;
using Jalnotec.Client;
using Jalnotec.Stocks;

namespace TechLine
{
	public partial class MainWindow
	{
		private MainWindow.CrossDirect isCross(Point Ap1, Point Ap2, Point Bp1, Point Bp2)
		{
			if (Ap1.Y > Bp1.Y)
			{
				if (Ap2.Y > Bp2.Y)
				{
					return MainWindow.CrossDirect.NoCross;
				}
				// A's Y no longer exceeds B's at the second points; a tie there also counts as a
				// crossing.
				return MainWindow.CrossDirect.Down;
			}
			// Reached when A's Y was at most B's at the first points, ties included.
			if (Bp2.Y > Ap2.Y)
			{
				return MainWindow.CrossDirect.NoCross;
			}
			return MainWindow.CrossDirect.Up;
		}
	}
}
