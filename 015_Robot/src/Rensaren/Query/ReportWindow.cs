/*
 * Hosts the ReportGrid of live orders and fills as a docked panel with no window of its own, so
 * its place on screen is set by whatever contains it. The constructor passes the current and old
 * report tables by ref, together with three product documents. It subscribes to the grid's
 * row-click event and to its cancel-all and cancel-one API events, and re-raises each unchanged
 * through the same-named events here. The panel joins RobotForm.ArrayList_Common when built and
 * leaves it on Close or Dispose.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Common;
using Robot;

namespace Rensaren.Query
{
	/// <summary>
	/// 即時回報 panel (layout panel "panelReport"): the live orders and fills grid ReportGrid
	/// (Report) over RobotForm's dtReports/dtReportsOld. A click on a row comes out as
	/// ClickChangeEvent (to the order box), the API cancels as SendCancelOrder*_API_Event.
	/// </summary>
	public class ReportWindow : System.Windows.Forms.UserControl, Rensaren.Common.CommonUIRule, IReportGrid
	{
		private Jalnotec.Order.ReportGrid report;

		public event ClickChangeHandler ClickChangeEvent;
		public event SendCancelOrderALL_API SendCancelOrderALL_API_Event;
		public event SendCancelOrderSingle_API SendCancelOrderSingle_API_Event;

		public Jalnotec.Order.ReportGrid Report
		{
			get { return report; }
			set { report = value; }
		}

		public ReportWindow(ref DataTable dtReports, ref DataTable dtReportsOld, string sendURL)
		{
			// The grid takes only the future, option and overseas-future documents, not GLOpt.
			// Each is looked up in OrderXmlFiles at this moment and falls back to a read of the
			// Data file when RobotForm has none loaded.
			report = new Jalnotec.Order.ReportGrid(ref dtReports, ref dtReportsOld, sendURL, Rensaren.Order.OrderXmlFiles.Future, Rensaren.Order.OrderXmlFiles.Option, Rensaren.Order.OrderXmlFiles.GL);
			report.Dock = DockStyle.Fill;
			report.ClickChangeEvent += new Jalnotec.Order.ReportGrid.ClickChangeHandler(report_ClickChangeEvent);
			report.SendCancelOrderALL_API_Event += new Jalnotec.Order.ReportGrid.SendCancelOrderALL_API(report_SendCancelOrderALL_API_Event);
			report.SendCancelOrderSingle_API_Event += new Jalnotec.Order.ReportGrid.SendCancelOrderSingle_API(report_SendCancelOrderSingle_API_Event);

			this.Dock = DockStyle.Fill;
			this.Name = "ReportWindow";
			this.Controls.Add(report);

			// Regedit checks Contains first, so a repeated registration still leaves one entry.
			Regedit(RobotForm.ArrayList_Common);
		}

		#region 回報匣事件
		private void report_ClickChangeEvent(int Key, string ordno)
		{
			// The row key and order number are forwarded exactly as the grid supplied them; with
			// no listener attached, nothing happens.
			if (ClickChangeEvent != null)
				ClickChangeEvent(Key, ordno);
		}

		private void report_SendCancelOrderALL_API_Event()
		{
			if (SendCancelOrderALL_API_Event != null)
				SendCancelOrderALL_API_Event();
		}

		/// <summary>
		/// For a single cancel, the key, order number and quantity all arrive as strings and are
		/// passed on without parsing.
		/// </summary>
		private void report_SendCancelOrderSingle_API_Event(string KEY, string ORDNO, string QTY)
		{
			if (SendCancelOrderSingle_API_Event != null)
				SendCancelOrderSingle_API_Event(KEY, ORDNO, QTY);
		}
		#endregion

		#region 實作 IReportGrid
		public void ChangeLanguage(string langusge)
		{
			report.ChangeLanguage(langusge);
		}

		/// <summary>
		/// Outside code reaches the grid's sendOrderGL_Click through the IReportGrid interface by
		/// this call.
		/// </summary>
		public void SendOrderGL_Click()
		{
			report.sendOrderGL_Click();
		}
		#endregion

		#region 實作 CommonUIRule 規則
		public void SetupColor()
		{
			try
			{
				// A colour failure is logged under this class's name and not rethrown.
				report.ChangeDisplayColors();
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("ReportWindow.SetupColor() : " + ex.Message);
			}
		}

		public void Regedit(ArrayList list)
		{
			if (!list.Contains(this))
				list.Add(this);
		}

		public void UnRegedit(ArrayList list)
		{
			if (list.Contains(this))
				list.Remove(this);
		}

		public void Close()
		{
			// After Close, the UnRegedit inside Dispose finds no entry and does nothing.
			UnRegedit(RobotForm.ArrayList_Common);
			this.Dispose();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			// This also runs when a containing control disposes its children, so the list entry
			// goes even without Close.
			UnRegedit(RobotForm.ArrayList_Common);
			base.Dispose(disposing);
		}
	}
}
