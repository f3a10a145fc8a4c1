/*
 * Finds or creates the drawn-line list for the current commodity and removes lines from it,
 * resetting the drawing mode once the list is empty.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

#region  namespace TAKING_CARE_OF
namespace TechLine
{
	/// <summary>
	/// Summary description for MainWindow.
	/// </summary>
	public partial class MainWindow
	{
		// 最小區域
		internal static int minHeight = 100;
		internal static int minWidth = 100;

		private ArrayList GetTechList()
		{
			// Without a current commodity, an empty list is returned that is not stored, so
			// changes to it are lost.
			if (PowPoint==null)
			{
				return new ArrayList();
			}

			UserLines userLines = null;
			for (int i = 0; i < TechListManager.Count; i++)
			{
				if (((UserLines)TechListManager[i]).Equal(PowPoint.Key))
				{
					userLines = (UserLines)TechListManager[i];
					break;
				}
			}
			// The first use of a key registers a new UserLines, so later calls return the same
			// live list.
			if (userLines == null)
			{
				userLines = new UserLines(PowPoint.Key); 
				TechListManager.Add(userLines);
			}
			return userLines.TechList;
		}
		private enum CrossDirect
		{
			Up = 1,
			Down = 2,
			NoCross = 3
		}

		private void ClearSelectedLine()
		{
			// 無選取 Clear掉所有線
			bool noSel = false;
			System.Collections.ArrayList TechList = GetTechList();
			int i = 0;
			for (i = ((System.Collections.ArrayList)TechList).Count - 1; i >= 0; i--)
			{
				LPoint Point = (LPoint)TechList[i];
				if (Point.Selected == true)
				{
					noSel = true;
					break;
				}
			}
			// Removes only the selected line nearest the end of the list; with no selection, every
			// line is cleared.
			if (noSel == true && i >= 0 && i < ((System.Collections.ArrayList)TechList).Count)
			{
				TechList.RemoveAt(i);
			}
			else
			{
				TechList.Clear();
			}

			if (((System.Collections.ArrayList)TechList).Count <= 0)
			{
				m_TechMode = LPoint.LineTypes.None;
			}
		}

		#region Event LogoClick


		#endregion Event LogoClick

	}
}
#endregion
