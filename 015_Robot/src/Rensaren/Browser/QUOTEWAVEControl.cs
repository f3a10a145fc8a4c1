/*
 * A quote-wave display control that fills its parent, joins a shared registry list when built and
 * leaves it on Close, and turns best-five price clicks into order events. Clicks named "B" or "S"
 * pass straight through. The two price labels map to a buy or sell side, and at index 0 the
 * board's bail prices are first moved to the opposite side. ExchangeCommodity switches the shown
 * board unless the link checkbox is checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using Rensaren.Common;
using Rensaren.Order;
using QuoteWave;
using Rensaren.Order;
using Jalnotec.Client;
using System.Drawing;
using Jalnotec.Stocks;
using Robot;

namespace Rensaren.Browser
{
    public class QUOTEWAVEControl : QuoteWave.QuoteWave, CommonUIRule, CommonRule, Order.CommonRule
    {
        public event Rensaren.Order.OrderEventHandler OrderEvent;

        public QUOTEWAVEControl() : base()
        {
            this.Dock = DockStyle.Fill;
            // Each constructor subscribes this handler, so best-five clicks in the base control
            // become OrderEvent calls.
            base.BestFiveOrderEvent += new QuoteWave.QuoteWave.BestFiveOrderHandler(WAVEControl_BestFiveOrderEvent);

            // Adds this control to RobotForm.ArrayList_Common; Close takes it out again.
            this.Regedit(RobotForm.ArrayList_Common);
        }

        public QUOTEWAVEControl(QuotationBoard qb) : base(qb)
        {
            this.Dock = DockStyle.Fill;
            base.BestFiveOrderEvent += new QuoteWave.QuoteWave.BestFiveOrderHandler(WAVEControl_BestFiveOrderEvent);

            this.Regedit(RobotForm.ArrayList_Common);
        }

        public QUOTEWAVEControl(QuotationBoard qb,Size size) : base(qb,size)
        {
            this.Dock = DockStyle.Fill;
            base.BestFiveOrderEvent += new QuoteWave.QuoteWave.BestFiveOrderHandler(WAVEControl_BestFiveOrderEvent);
            this.Regedit(RobotForm.ArrayList_Common);
        }

        public void Close()
        {
            // The control leaves the shared list before the base control is closed and disposed.
            this.UnRegedit(RobotForm.ArrayList_Common);
            
            base.Close();

            base.Dispose(true);
        }

        public void Regedit(ArrayList list)
        {
            // The Contains check keeps the list free of duplicates, so repeated calls add the
            // control only once.
            if (!list.Contains(this))
            {
                list.Add(this);
            }
        }

        public void SetupColor()
        {
            base.SetupColor();
        }
        
        public void UnRegedit(ArrayList list)
        {
            // Removing a control that is not in the list is a no-op.
            if (list.Contains(this))
            {
                list.Remove(this);
            }
        }
        
        /// <summary>
        /// 切换商品
        /// </summary>
        public bool ExchangeCommodity(object obj)
        {
            // While the link box is checked, the board is not changed and false is returned.
            if (base.CheckBox_Link.Checked)
            {
                return false;
            }

            // Any other input, null included, returns false.
            if (!(obj is QuotationBoard))
            {
                return false;
            }
            QuotationBoard qb = (QuotationBoard)obj;
            // Exceptions from ChangeFuture are reported as false instead of being thrown.
            try
            {
                base.ChangeFuture(qb);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void WAVEControl_BestFiveOrderEvent(object qb, string Name, int index)
        {
            // With no subscribers nothing happens, and the bail prices stay untouched.
            if (OrderEvent != null)
            {
                QuotationBoard curqb = (QuotationBoard)qb;
                string Type = null;

                if (Name == "B" || Name == "S")
                {
                    // The fifth argument is always 0, followed by the current login's account
                    // number.
                    OrderEvent(curqb, Name, index, 0, Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno);
                    return;
                }

                if (index == 0)
                {
                    // At index 0 with BailBuyPrice 100, BailSellPrice becomes 100, BailBuyPrice
                    // becomes 0, and type "S" is sent. The sale label does the reverse and sends
                    // "B".
                    if (Name == "labBailBuyPrice")
                    {
                        curqb.BailSellPrice = (float)curqb.BailBuyPrice;
                        curqb.BailBuyPrice = 0;

                        Type = "S";
                    }
                    else if (Name == "labBailSalePrice")
                    {
                        curqb.BailBuyPrice = (float)curqb.BailSellPrice;
                        curqb.BailSellPrice = 0;

                        Type = "B";
                    }
                }
                else
                {
                    // At other indexes, each label maps to its own side and the prices are left
                    // unchanged.
                    if (Name == "labBailBuyPrice")
                    {
                        Type = "B";
                    }
                    else if (Name == "labBailSalePrice")
                    {
                        Type = "S";
                    }
                }
                  
                // A name matching neither label leaves Type null, and the event is still raised.
                OrderEvent(curqb, Type, index, 0, Jalnotec.Client.ClientLogin.CurrentClientLogin.Actno);

                return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            this.Close();
            base.Dispose(disposing);
        }

        private void WAVEControl_KeyUp(object sender, KeyEventArgs e)
        {
        }

        public delegate void OrderEventHandler(object obj, string name, int index);
    }
}
