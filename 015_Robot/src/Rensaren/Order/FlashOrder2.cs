/*
 * Wraps the base five-level quick-order control, adding a top tool panel with a checkbox that
 * decides whether the control follows commodity changes pushed through ExchangeCommodity. Its
 * handlers receive the base control's order, quick-order and close-all events and re-raise them
 * through its own events, adding the current login's account (and company for quick orders).
 * Initialisation registers the instance in RobotForm.ArrayList_Common, and Close removes it from
 * that list before disposing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DALREBEX.GALDELOR;
using Jalnotec.Stocks ;
using Rensaren.Common;
using DALREBEX.GALDELOR.GlobalVInfo;
using Jalnotec.Client;
using Robot;

namespace Rensaren.Order
{
	/// <summary>
	/// 平倉下單處理(NET)
	/// </summary>
    public class FlashOrder2 : BestFive.FlashOrderUI2, CommonRule, FlashOrderRule, CancelAllOrderRule, Rensaren.Common.CommonUIRule, Rensaren.Browser.CommonRule
    {
        /// <summary>
        /// Exposes the checkbox whose Checked state decides whether ExchangeCommodity switches the
        /// commodity.
        /// </summary>
        public CheckBox CheckBox_Link
        {
            get { return checkbox_link; }
            set { checkbox_link = value; }
        }

        #region constructor
        #region FlashOrder2
        /// <summary>
        /// FlashOrder 的建構函式(專用於平倉單，下單方式分為5檔與倒數4檔)
        /// </summary>
        public FlashOrder2()
        {

        }
        #endregion

        #region FlashOrder2
        /// <summary>
        /// FlashOrder的建構函式
        /// </summary>
        /// <param name="qb">行情模型</param>
        public FlashOrder2(QuotationBoard qb)
            : base(5, qb)
        {
            // Only the two QuotationBoard constructors call InitialControl; an instance built with
            // the parameterless one gets no tool panel, no event forwarding and no registration.
            InitialControl(qb);
        }
        #endregion

        #region FlashOrder2
        /// <summary>
        /// FlashOrder的建構函式，指定下單方式
        /// </summary>
        /// <param name="qb">行情模型</param>
        /// <param name="type">下單方式</param>
        public FlashOrder2(QuotationBoard qb, FlashOrderType type)
            : base(5, qb, type)
        {
            InitialControl(qb);
        }
        #endregion
        #endregion
        #region user components
        private Panel panel_tool = new Panel();
        private CheckBox checkbox_link = new CheckBox();
        #endregion

        #region methods

        #region InitialControl
        private void InitialControl(QuotationBoard qb)
        {
            this.AutoScroll = true;
            //----------------------------------------------
            //初始化NET複選框
            checkbox_link.Text = "不連動";
            checkbox_link.Location = new Point(0, 0);
            checkbox_link.Checked = false;
            //初始化工具列
            panel_tool.Size = new Size(200, 20);
            

            // Docking to the top keeps the checkbox strip above the base control's content, which
            // this control fills via DockStyle.Fill.
            panel_tool.Dock = DockStyle.Top;

            panel_tool.Controls.Add(checkbox_link   );            
            this.Controls.Add(panel_tool);
            //-----------------------------------------------
            base.FlashOrderEvent += new BestFive.FlashOrderUI2.FlashOrderHandler(FlashOrder2_FlashOrderEvent);
            // Each base event is routed to a private handler that re-raises it on this class's
            // like-named event.
            base.OrderEvent += new BestFive.FlashOrderUI2.FlashNormalOrderHandler(FlashOrder2_OrderEvent);
            base.CancelAllOrderEvent += new BestFive.FlashOrderUI2.CancelAllOrderHandler(FlashOrder2_CancelAllOrderEvent);
            this.Dock = DockStyle.Fill;

            // Registration puts this control in the shared list, and Close removes it from there.
            Regedit(RobotForm.ArrayList_Common);            
        }
        #endregion

        #region SetupColor
        public void SetupColor()
        {
        }
        #endregion
        #endregion

        #region Event 
        /// <summary>
        /// 委託處理的事件
        /// </summary>
        public event OrderEventHandler  OrderEvent;
        public event FlashOrderEventHandler  FlashOrderEvent;
        public event CancelAllOrderEventHandler CancelAllOrderEvent;
        #endregion

        #region Implement RensarenApplication.Common.CommonUIRule

        public void Regedit(ArrayList list)
        {
            // The membership check keeps the list from holding the same control twice when Regedit
            // is called again.
            if ((!list.Contains(this)))
            {
                list.Add(this);
            }
        }
        public void UnRegedit(ArrayList list)
        {
            if ((list.Contains(this)))
            {
                list.Remove(this );
            }
        }

        #endregion

        #region Implement RensarenApplication.Browser.CommonRule
        public void Close ()
        {
            // Unregistering before Dispose leaves the shared list without a disposed control.
            this.UnRegedit(RobotForm.ArrayList_Common);
            Dispose(true);
            return;
        }
        #endregion        

        #region Implement Rensaren.Order.CommonRule
        /// <summary>
        /// 實作Order.CommonRule.ExchangeCommodity
        /// 功能：當沒有勾選link的時候，才會自動切換商品
        /// </summary>
        /// <param name="obj">物件(型別要為QuotationBoard)</param>
        /// <returns>當成功的時候回傳true，失敗的時候回傳false</returns>
        public bool ExchangeCommodity(object obj)
        {
            //當型別不是QuotationBoard的時候，丟出例外
            if (obj.GetType() != typeof(QuotationBoard))
            {
                // The check compares exact types, so a subclass of QuotationBoard is rejected too,
                // and this exception is thrown before the try block and reaches the caller.
                throw new Exception("型別不是QuotationBoard");
            }

            try{
                if (!this.checkbox_link.Checked)
                {
                    QuotationBoard objQ = (QuotationBoard)obj;
                    // A board with StringOption "N" and both settlement year and month at zero is
                    // refused with false and the current commodity is kept.
                    if (objQ.fKey.StringOption == "N" && objQ.fKey.bSettlementYear == 0 && objQ.fKey.bSettlementMonth == 0)
                    {
                        return false;
                    }
                    //如果未被勾選，則下單切換商品
                    this.ChangeCommodity((QuotationBoard)obj);
                    
                    return true;
                }
                
                else
                {
                    return false;
                }              
            }
            catch (NullReferenceException)
            {

                // Any failure while switching, null or otherwise, is reported as false instead of
                // being thrown.
                return false;
            }
            catch (Exception)
            {
                return false;             
            }
        }
        #endregion

        #region Implement BestFive.FlashBestFiveOrderUI2
        /// <summary>
        /// 快速委託
        /// </summary>
        private void FlashOrder2_FlashOrderEvent(object qb, string Name, string Qty, string Opens, string NewOrder, string DayTrade)
        {
            // The event is raised only when a listener exists; otherwise the quick order is
            // dropped silently.
            if (FlashOrderEvent != null)
            {
                // Adds the current login's account and company, the Normal spec type and a null
                // final argument; the cast throws if qb is not a QuotationBoard.
                this.FlashOrderEvent((QuotationBoard)qb, Name, Qty, Opens, NewOrder, DayTrade, ClientLogin.CurrentClientLogin.Actno, ClientLogin.CurrentClientLogin.xmlCOMPANY,SpecOrderInfo.SpecOrderTypeEnum.Normal,null);
            }
        }
		/// <summary>
		/// 一般委託
		/// </summary>
		private void FlashOrder2_OrderEvent(object obj,string Name,int index,int qty)
		{
			if(OrderEvent != null)
			{                
                // Forwards the base arguments unchanged and appends the current login's account
                // number.
                this.OrderEvent(obj ,Name, index, qty,ClientLogin.CurrentClientLogin.Actno);
			}
		}
        /// <summary>
        /// 全平委託
        /// </summary>
        private bool FlashOrder2_CancelAllOrderEvent()
        {
            // With no subscriber the close-all request reports false; otherwise the subscriber's
            // result is returned.
            bool ok = false;
            if (this.CancelAllOrderEvent != null)
            {
                ok = this.CancelAllOrderEvent();
            }
            return ok;
        }
        #endregion

    }

}
