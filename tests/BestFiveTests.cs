using System;
using System.Reflection;
using System.Windows.Forms;
using BestFive;
using Jalnotec.Client;
using Jalnotec.Stocks;
using Xunit;

namespace Tests
{
    // 002 閃電下單5檔 (FlashOrderUI2 as FlashOrder2_Form hosts it): a click on a best-five price is
    // turned into an order on the other side of the book, moved by the panel's price offset.
    [Collection("Session")]
    public class BestFiveTests
    {
        private static void Click(Control c, MouseButtons button)
        {
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(button, 1, 5, 5, 0) });
        }

        [Fact]
        public void ClickOnTheBestAskBuysAtThatPricePlusTheOffset()
        {
            ClientLogin login = new ClientLogin(Broker.LoginServerURI, "demo", "demo1234", "F021000");
            Assert.True(login.Login());
            ClientLogin.CurrentClientLogin = login;
            QuotationBoard qb = new QuotationBoard();
            // a month the quote stand-in does not list, so that no live best five overwrites the test's
            qb.AddFutureKey("TIM", "FITX", "N", "2027", "09", "0");
            qb.Name = "臺股期貨";

            RobotUi.Run(delegate
            {
                FlashOrderUI2 ui = new FlashOrderUI2(10, qb, FlashOrderUI2.FlashOrderType.NORMAL);
                using (Form window = new Form())
                {
                    window.Controls.Add(ui);
                    window.Show();
                    QuotationBoard sent = null;
                    string side = null;
                    int qty = 0;
                    ui.OrderEvent += delegate(object o, string name, int index, int q) { sent = (QuotationBoard)o; side = name; qty = q; };

                    BidAskUI book = (BidAskUI)RobotUi.Field(ui, "BidAskUI");
                    book.SetBidAsk(0, 17519, 5, 17521, 7);
                    ((TextBox)RobotUi.Field(ui, "tb_buy_add_price")).Text = "2";

                    Click(((Label[])RobotUi.Field(book, "labBailSalePrice"))[0], MouseButtons.Left);
                    Assert.Equal("B", side);
                    Assert.Equal(17523f, sent.dOrderPrice);
                    Assert.Equal("17523", sent.OrderPrice);
                    Assert.True(qty > 0);

                    sent = null;
                    Click(((Label[])RobotUi.Field(book, "labBailBuyPrice"))[3], MouseButtons.Left);
                    Assert.Null(sent);   // an empty level sends nothing
                }
            });
        }
    }
}
