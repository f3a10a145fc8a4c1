/*
 * Hosts a Flash5 trading control in its own top-level window and re-raises the control's order,
 * cancel-all and cancel-list events through the interface events declared here. The constructor
 * hooks the base events, builds the hosting form and registers this instance in the shared
 * RobotForm.ArrayList_Common list. Closing the window removes it from that list again. Each relay
 * checks for subscribers first; the cancel relays return false when none are attached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Data;
using System.Collections;


using DALREBEX.GALDELOR.GlobalVInfo;
using Jalnotec.Stocks;
using Rensaren.Common;
using Jalnotec.Client;
using Robot;

namespace Rensaren.Order
{
    public class FlashOrder5_Form :DALREBEX.FUNCTION.Flash5, CommonRule, FlashOrderRule, CancelAllOrderRule, CancelListOrderRule, IFlashReport, Rensaren.Common.CommonUIRule, Rensaren.Browser.CommonRule
    {
        #region CommonRule 成員
        public CheckBox CheckBox_Link
        {
            get
            {
                return checkbox_link;
            }
            set
            {
               checkbox_link=value;
            }
        }
        public Form Mainform
        {
            get
            {
                return form;
            }
            set
            {
                form = value;
            }
        }
        /// <summary>
        /// Created with the instance so that InitialControl, run from the constructor, can wire the
        /// window's events and place this control inside it.
        /// </summary>
        CheckBox checkbox_link = new CheckBox();
        Form form = new Form();
        #endregion

        public FlashOrder5_Form(int userChooseIndex, DataSet UseChoose, DataTable dtReport, Hashtable htReport)
            : base(userChooseIndex,UseChoose, dtReport, htReport)
        {
            InitialControl();
        }

        public void InitialControl()
        {
            // The base control raises these three events; the handlers below pass them on to
            // whoever subscribes to this class's own events.
            base.FlashOrderEvent+=new DALREBEX.FUNCTION.Flash5.FlashOrderHandler(FlashOrder5_FlashOrderEvent);
            base.CancelAllOrderEvent+=new DALREBEX.FUNCTION.Flash5.CancelAllOrderHandler(FlashOrder5_Form_CancelAllOrderEvent);
            base.CancelListOrderEvent+=new DALREBEX.FUNCTION.Flash5.CancelListHandler(FlashOrder5_Form_CancelListOrderEvent);
            this.Dock = DockStyle.Fill;
            // Registration happens during construction, so every instance is in the shared list
            // before its window is shown.
            Regedit(RobotForm.ArrayList_Common);
            form.Load += new EventHandler(form_Load);
            form.FormClosing += new FormClosingEventHandler(form_FormClosing);
            form.MouseClick += new MouseEventHandler(form_MouseClick);

            form.TopLevel = true;
            form.Name = "FlashOrderForm5";
            form.Text = "閃電下單2";
            
            // With Dock set to Fill above, the control fills the whole client area of the hosting
            // window.
            form.Controls.Add(this);
            form.ShowIcon = true;
            form.ShowInTaskbar = true;
        }
        private void form_MouseClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Shows the hosting window, which carries this control, rather than only the control
        /// itself.
        /// </summary>
        public void Show()
        {
            form.Show();
        }
        void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs the class's own Close, which only unregisters from the shared list and does not
            // cancel the window closing.
            this.Close();
        }

        #region 交易介面 委託 Override and create evnet

        private void FlashOrder5_FlashOrderEvent(object qb, string Name, string Qty, string Opens, string NewOrder, string dayTrade, string account,string company, DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum specType, object condition)
        {
            if (FlashOrderEvent != null)
            {
                // The quote board arrives as object and is cast to QuotationBoard, so any other
                // sender type throws InvalidCastException here.
                FlashOrderEvent((QuotationBoard)qb, Name, Qty, Opens, NewOrder, dayTrade, account,company, specType,condition);
            }
        }

        private bool FlashOrder5_Form_CancelAllOrderEvent()
        {
            // Stays false when no subscriber is attached, so callers read "no handler" the same as
            // a failed cancel.
            bool result = false;
            if (CancelAllOrderEvent != null)
            {
                result=CancelAllOrderEvent();
            }
            return result;
        }

        private bool FlashOrder5_Form_CancelListOrderEvent(string OrderNoList, string actno)
        {
            bool result = false;
            if (CancelListOrderEvent != null)
            {
                // The base event supplies only the order list and account; the company is added
                // from the current client login before forwarding.
                result = CancelListOrderEvent(OrderNoList, actno, ClientLogin.CurrentClientLogin.xmlCOMPANY);
            }
            return result;
        }
        #endregion
        #region 交易介面 假單 Override and create evnet

        private void FlashOrder5_Form_OrderEvent(object obj, string Name, int index, int qty,string account)
        {
            if (OrderEvent != null)
            {
                // Forwards the order details unchanged when a subscriber is attached.
                OrderEvent(obj, Name,index,qty,account);
            }
        }
        #endregion

        private void form_Load(object sender, EventArgs e)
        {
            form.Icon = RobotForm.ZenrilinIcon;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region CommonRule 事件 成員

        public event OrderEventHandler OrderEvent;

        #endregion
        /// <summary>
        /// Accepts every commodity: the argument is ignored and the result is always true.
        /// </summary>
        public bool ExchangeCommodity(object obj)
        {
            return true;
        }

        #region FlashOrderRule 成員

        public event FlashOrderEventHandler FlashOrderEvent;

        #endregion

        #region CancelAllOrderRule 成員

        public event CancelAllOrderEventHandler CancelAllOrderEvent;

        #endregion

        #region CancelListOrderRule 成員

        public event Rensaren.Order.CancelListHandler CancelListOrderEvent;

        #endregion


        #region CommonRule 成員

        public void SetupColor()
        {
           
        }

        #endregion

        #region CommonUIRule 成員

        public void Regedit(System.Collections.ArrayList list)
        {
            // The Contains check keeps at most one entry per instance, even if Regedit is called
            // again.
            if (!list.Contains(this))
            {
                list.Add(this);
            }
        }

        public void UnRegedit(System.Collections.ArrayList list)
        {
            // Removing only when present makes repeated unregistering harmless.
            if (list.Contains(this))
            {
                list.Remove(this);
            }
        }

        /// <summary>
        /// Only leaves the shared list; the window itself is closed by its own closing sequence,
        /// which calls this method.
        /// </summary>
        public void Close()
        {
            UnRegedit(RobotForm.ArrayList_Common);
        }

        #endregion

        #region IFlashReport 成員

        public void ReportEvent(string ACK, string Key)
        {
            // Hands the acknowledgement and key to the Flash5 base so it can update its own report
            // display.
            base.ReportEvent(ACK, Key);
        }

        public void ReportEvent()
        {
            
        }

        #endregion

        private void InitializeComponent()
        {
            // 
            // FlashOrder5_Form
            // 
            this.Name = "FlashOrder5_Form";
        }
  }
}
