/*
 * Drives the option order-entry controls: choosing a contract name, month and strike price
 * cascades through the combo boxes. Selecting a name looks it up through OptcomymChk, fills
 * label24 and rebuilds the month list. Selecting a month rebuilds the strike list. Both lookups
 * are filtered by whichever of OptCall or OptPut is checked. Enter in the name box runs both
 * lookups in that order. The TextChanged handlers copy the current name and month into DComno and
 * DComym.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Microsoft.VisualBasic;
using DALREBEX.GALDELOR;
using DALREBEX.GALDELOR.GlobalVInfo;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.Order;
using Jalnotec.Stocks;
using Jalnotec.UI;
namespace Jalnotec.Order
{
	public partial class UCMandateRensaren_Small : UserControl
	{
		public delegate void ClickChangeHandler(string TabKey);
		public delegate void ClickChangeHandler2();
		public delegate void ProcessOrder_CA_Check();
		public delegate void ProcessOrder_Del_Order();
		public delegate void SendOrder_API(string Orderinfo);
		public delegate void SendCancelOrderALL_API();
		public delegate void SpecOrderEventHandler(Object qb, string Name,   string Qty, string Opens, string NewOrder, string dayTrade, string account, string company, SpecOrderInfo.SpecOrderTypeEnum specType, Object condition);

		private void radioButton1_CheckedChanged(object sender, EventArgs e)
		{
			// Checking this clears market-price mode, shows the stop-price input and disables
			// fsButton5.
			if (radioButton1.Checked)
			{
				checkBoxTaiwanFutureMarketPrice.Checked=false;
				label22.Visible = true;
				FutureStopPrice.Visible = true;
				fsButton5.Enabled = false;
				FutureStopPrice.Focus();
			}
			else
			{
				// On uncheck, fsButton5 is re-enabled only when checkBox2 is not checked.
				if (!checkBox2.Checked)
				{
					fsButton5.Enabled = true;
				}
				else
				{
					fsButton5.Enabled = false;
				}
				
			}
		}

		private void comboBoxOptionName_SelectedValueChanged(object sender, EventArgs e)
		{
			string ss = "";
			ss = OptcomymChk.ComNameString(comboBoxOptionName.Text);
			if (ss != "")
			{
				
				// The lookup result is comma-separated: the first part replaces the typed name and
				// the second part is shown in label24.
				string[] sa = ss.Split(',');
				comboBoxOptionName.Text = sa[0];
				label24.Text = sa[1];

				comboBoxOptionMonth1.Focus();
				comboBoxOptionMonth1.Select();
			}
			else
			{
				// An empty lookup result clears the name and label24, and the month refresh below
				// is then skipped.
				comboBoxOptionName.Focus();
				comboBoxOptionName.Text = "";
				label24.Text = "";
			}
			
			if (ss != "")
			{
				string sm = "";
				// sm stays empty when neither Call nor Put is checked.
				if (OptCall.Checked)
				{
					sm = "C";
				}
				else if (OptPut.Checked)
				{
					sm = "P";
				}
				string sss = OptcomymChk.ComYMXmlString(comboBoxOptionName.Text, sm);
				string[] s = sss.Split(',');
				comboBoxOptionMonth1.Items.Clear(); // 因為選契約會將商品月份同時改變
				for (int i = 0 ; i < s.Length ; i++)
				{
					comboBoxOptionMonth1.Items.Add(s[i].ToString());
				}

				if (s.Length > 0)
				{
					// The Tag is unboxed as an int, so it must hold one. The first month is
					// auto-selected only when the Tag is 0.
					if (((int)comboBoxStrikePrice1.Tag == 0))
					{
						comboBoxOptionMonth1.SelectedIndex = 0;
					}
					int i = (int)comboBoxStrikePrice2.Tag;
				}
			}
		}

		private void comboBoxOptionName_TextChanged(object sender, EventArgs e)
		{
			DComno = comboBoxOptionName.Text;
		}

		private void comboBoxOptionMonth1_SelectedValueChanged(object sender, EventArgs e)
		{
			string ss = "";
			if (OptCall.Checked)
			{
				ss = "C";
			}
			else if (OptPut.Checked)
			{
				ss = "P";
			}
			// The contract name is uppercased before the strike prices for this month and side are
			// requested.
			string sss = 	OptcomymChk.ComboXmlString(comboBoxOptionMonth1.Text, ss.Trim(), comboBoxOptionName.Text.ToUpper());
			string[] s = sss.Split(',');
			comboBoxStrikePrice1.Items.Clear();
			for (int i = 0 ; i < s.Length ; i++)
			{
				comboBoxStrikePrice1.Items.Add(s[i].ToString());
			}
			if (s.Length > 0)
			{
				// The same Tag check decides whether the first strike is auto-selected.
				if (((int)comboBoxStrikePrice1.Tag == 0))
				{
					comboBoxStrikePrice1.SelectedIndex = 0;
				}
			}
		}

		private void comboBoxOptionMonth1_TextChanged(object sender, EventArgs e)
		{
			DComym = comboBoxOptionMonth1.Text;
		}

		private void comboBoxOptionName_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only Enter, character 13, is handled.
			if(e.KeyChar != 13 ) return;
			
			if(comboBoxOptionName.Text != "")
			{
				comboBoxOptionName.Text = comboBoxOptionName.Text.ToUpper(); 
				// The handlers are called directly with null arguments. If the name lookup cleared
				// the text, no month lookup is made.
				comboBoxOptionName_SelectedValueChanged(null, null);
				if (comboBoxOptionName.Text == "") return;
				comboBoxOptionMonth1_SelectedValueChanged(null, null);
				comboBoxOptionMonth1.Focus();
				comboBoxOptionMonth1.Select();
			}
		}

		private void comboBoxOptionMonth1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar != 13) return;

			if ( comboBoxOptionMonth1.Text !="" )
			{
				comboBoxStrikePrice1.Focus();
				comboBoxStrikePrice1.Select();
			}
		}

		private void comboNewOrder_DropDown(object sender, EventArgs e)
		{
			if( ClientLogin.CurrentClientLogin.xmlCOMPANY == "F021009" || 
			   MainApplication.TaiFexOrderChannel == MainApplication.enumTaiFexOrderChannel.All )
			{   
				// The count checks mean that repeated drop-downs add or remove the third item only
				// once.
				if ( comboNewOrder.Items.Count == 3 )
				{
					comboNewOrder.Items.RemoveAt(2);
				}
			}
			else
			{
				if ( comboNewOrder.Items.Count == 2 )
				{
					comboNewOrder.Items.Add("自動");
				}
			}
		}
	}
}
