/*
 * Handles keyboard and selection events for an order-entry control that covers Taiwan futures,
 * options and world futures. F5–F12 put a preset amount into all three quantity boxes for users
 * with read-write rights on the TEST function. The option controls cascade: a known name refills
 * both month lists from OptcomymChk, and each month refills its strike list. A list's first entry
 * is auto-selected only while the matching strike combo's Tag is 0. TextChanged handlers copy the
 * latest quantity, name, month and strike into the shared DQTY, DComno, DComym and DStkprice
 * fields, so the box edited last wins.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using Jalnotec.UI;
using Jalnotec.Messages;
using DALREBEX.GALDELOR.GlobalVInfo;
using C1.Win.C1FlexGrid;
using Jalnotec.Client;

namespace Jalnotec.Order
{
  /// <summary>
  /// Summary description for Mandate.
  /// </summary>
  public partial class UCMandateRensaren : System.Windows.Forms.UserControl
  {
    



    /// <summary>
    /// Static, so every instance of the control shares this one flag.
    /// </summary>
    public  static bool IsAsia = false;//20150610更改登入區分亞洲端或外部大陸


    public delegate void ClickChangeHandler(string TabKey);
    public delegate void ClickChangeHandler2();
    public delegate void ProcessOrder_CA_Check();
    public delegate void ProcessOrder_Del_Order();
    public delegate void SendCancelOrderALL_API();
    public delegate void SendOrder_API(string Orderinfo);


    #region For Multi-Thread UpdateHKProduct
    private delegate void UpdateControlCallback(Control c, XmlNodeList str, string F_or_G);
    private delegate void UpdateControlCallback2(Control c, XmlDocument str, string F_or_G);
    private delegate void UpdateControlCallback3(Control c, XmlNodeList str, string F_or_G);
    #endregion

    /// <summary>
    /// The key is matched by its enum name, so Keys.F12 gives "F12" and loads 5. Any exception is
    /// swallowed, which leaves the quantity boxes and the flag as they were.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      try
      {
        switch (e.KeyCode.ToString())
        {
          case "F5":
            // Each preset case needs READ_WRITE on the TEST function. With lesser rights the case
            // does nothing, and ProcessKeyEventArgsTemp keeps its old value rather than becoming
            // false.
            if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TEST) == ClientLogin.SpecFuncRightLevel.READ_WRITE)
            {
              textBoxTaiwanFutureQuantity.Text = "6";
              textBoxOptionQuantity.Text = "6";
              textBoxWorldFutureQuantity.Text = "6";
              ProcessKeyEventArgsTemp = true;
            }
            break;
          case "F6":
            if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TEST) == ClientLogin.SpecFuncRightLevel.READ_WRITE)
            {
              textBoxTaiwanFutureQuantity.Text = "7";
              textBoxOptionQuantity.Text = "7";
              textBoxWorldFutureQuantity.Text = "7";
              ProcessKeyEventArgsTemp = true;
            }
            break;
          case "F7":
            if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TEST) == ClientLogin.SpecFuncRightLevel.READ_WRITE)
            {
              textBoxTaiwanFutureQuantity.Text = "8";
              textBoxOptionQuantity.Text = "8";
              textBoxWorldFutureQuantity.Text = "8";
              ProcessKeyEventArgsTemp = true;
            }
            break;
          case "F8":
            if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TEST) == ClientLogin.SpecFuncRightLevel.READ_WRITE)
            {
              textBoxTaiwanFutureQuantity.Text = "9";
              textBoxOptionQuantity.Text = "9";
              textBoxWorldFutureQuantity.Text = "9";
              ProcessKeyEventArgsTemp = true;
            }
            break;
          case "F9":
            if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TEST) == ClientLogin.SpecFuncRightLevel.READ_WRITE)
            {
              // F9–F11 give 1–3, F12 gives 5 and F5–F8 give 6–9, so no key presets 4.
              textBoxTaiwanFutureQuantity.Text = "1";
              textBoxOptionQuantity.Text = "1";
              textBoxWorldFutureQuantity.Text = "1";
              ProcessKeyEventArgsTemp = true;
            }
            break;
          case "F10":
            if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TEST) == ClientLogin.SpecFuncRightLevel.READ_WRITE)
            {
              textBoxTaiwanFutureQuantity.Text = "2";
              textBoxOptionQuantity.Text = "2";
              textBoxWorldFutureQuantity.Text = "2";
              ProcessKeyEventArgsTemp = true;
            }
            break;
          case "F11":
            if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TEST) == ClientLogin.SpecFuncRightLevel.READ_WRITE)
            {
              textBoxTaiwanFutureQuantity.Text = "3";
              textBoxOptionQuantity.Text = "3";
              textBoxWorldFutureQuantity.Text = "3";
              ProcessKeyEventArgsTemp = true;
            }
            break;
          case "F12":
            if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TEST) == ClientLogin.SpecFuncRightLevel.READ_WRITE)
            {
              textBoxTaiwanFutureQuantity.Text = "5";
              textBoxOptionQuantity.Text = "5";
              textBoxWorldFutureQuantity.Text = "5";
              ProcessKeyEventArgsTemp = true;
            }
            break;
          default:
            // Only keys outside F5–F12 clear the flag.
            ProcessKeyEventArgsTemp = false;
            break;
        }
      }
      catch (Exception)
      {
      }
    }


    // 當日有效

    private void checkBox4_CheckedChanged(object sender, System.EventArgs e)
    {
      // checkBox4 drives the radio pair only while both radios are enabled. When a contract has
      // disabled them, TIMDtN stays checked whatever the box shows.
      if (TIMDtY.Enabled == true && TIMDtN.Enabled == true)
      {
        if (checkBox4.Checked == true)
        {
          TIMDtY.Checked = true;
        }
        else
        {
          TIMDtN.Checked = true;
        }
      }
    }
    private void comboBoxTaiwanFutureMonth_SelectedValueChanged(object sender, System.EventArgs e)
    {
      // The name combo may show a code followed by a description, so only the text before the
      // first space is kept; for example, "ABC desc" gives "ABC".
      string comno = comboBoxTaiwanFutureName.Text;
      if (comboBoxTaiwanFutureName.Text.IndexOf(" ") != -1)
      {
        comno = comboBoxTaiwanFutureName.Text.Substring(0, comboBoxTaiwanFutureName.Text.IndexOf(" "));
      }

      // The XPath is built from the combo texts and matches fbmcom nodes whose comno and comym
      // both equal them.
      XmlNodeList xmlNodeFBMCOM =
        this.XmlFbmcob.DocumentElement.SelectNodes("//fbmcom[comno='" + comno + "' and comym='" + comboBoxTaiwanFutureMonth.Text + "']");
      string monthsn;
      // With no matching contract, both radios keep their current enabled and checked state.
      if (xmlNodeFBMCOM.Count > 0)
      {
        monthsn = xmlNodeFBMCOM.Item(0).SelectSingleNode("monthsn").InnerText;
        // A monthsn of 0 or 1 lets the user choose, following checkBox4. Any other value disables
        // both radios and forces TIMDtN.
        if (monthsn == "0" || monthsn == "1")
        {
          TIMDtY.Enabled = true;
          TIMDtN.Enabled = true;
          if (checkBox4.Checked == true)
          {
            TIMDtY.Checked = true;
          }
          else
          {
            TIMDtN.Checked = true;
          }
        }
        else
        {
          TIMDtY.Enabled = false;
          TIMDtN.Enabled = false;
          TIMDtN.Checked = true;
        }
      }
    }
    /// <summary>
    /// Returns the UTF-8 byte count rather than the character count; for example, "AB" gives 2,
    /// while one CJK character counts as 3.
    /// </summary>
    public int GetStartStringByByte(string txt)
    {
      System.Text.Encoding encoding = System.Text.Encoding.UTF8;
      //取得字符串在指定编码下的字节数   
      int ret = encoding.GetByteCount(txt);
      return ret;
    }

    private void radioButton6_CheckedChanged(object sender, EventArgs e)
    {
      // CheckedChanged also fires when the button loses its check, so the guard makes a switch
      // between the two buttons rebuild grid 2 only once.
      if (radioButton6.Checked)
      {
        SetDataToGrid2();
      }
    }

    private void radioButton7_CheckedChanged(object sender, EventArgs e)
    {
      if (radioButton7.Checked)
      {
        SetDataToGrid2();
      }
    }

    private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      ShowMargin();
    }

    /// <summary>
    /// The Taiwan future, option and world future quantity boxes all write DQTY, so it holds
    /// whichever of them changed last.
    /// </summary>
    private void textBoxTaiwanFutureQuantity_TextChanged(object sender, EventArgs e)
    {
      DQTY = textBoxTaiwanFutureQuantity.Text;
    }

    private void comboBoxTaiwanFutureMonth_TextChanged(object sender, EventArgs e)
    {
      // DComym is shared by the Taiwan future month, world future month and option month 1; option
      // month 2 does not update it.
      DComym = comboBoxTaiwanFutureMonth.Text;
    }

    private void textBoxOptionQuantity_TextChanged(object sender, EventArgs e)
    {
      DQTY = textBoxOptionQuantity.Text;
    }

    private void comboBoxStrikePrice1_TextChanged(object sender, EventArgs e)
    {
      // DStkprice follows strike list 1 only.
      DStkprice = comboBoxStrikePrice1.Text;
    }

    private void textBoxWorldFutureQuantity_TextChanged(object sender, EventArgs e)
    {
      DQTY = textBoxWorldFutureQuantity.Text;
    }

    private void comboBoxWorldFutureName_TextChanged(object sender, EventArgs e)
    {
      // DComno is written by both the world future name and the option name.
      DComno = comboBoxWorldFutureName.Text;
    }

    private void comboBoxWorldFutureMonth_TextChanged(object sender, EventArgs e)
    {
      DComym = comboBoxWorldFutureMonth.Text;
    }

    private void comboBoxOptionName_SelectedValueChanged(object sender, System.EventArgs e)
    {
      string comnoString = "";
      // An empty result marks the name as unknown. Otherwise the result is comma-separated, code
      // first and description second: "X,desc" sets the combo to "X" and label24 to "desc".
      comnoString = OptcomymChk.ComNameString(comboBoxOptionName.Text);
      if (comnoString != "")
      {
        string[] comnoStrs = comnoString.Split(Convert.ToChar(","));
        comboBoxOptionName.Text = comnoStrs[0];
        label24.Text = comnoStrs[1];
        comboBoxOptionMonth1.Focus();
        comboBoxOptionMonth1.Select();
      }
      else
      {
        // An unknown name is cleared along with its label, and focus stays on the name box for a
        // new entry.
        comboBoxOptionName.Focus();
        comboBoxOptionName.Text = "";
        label24.Text = "";
      }

      if (comnoString != "")
      {
        // With neither Call nor Put checked, the type passed stays empty.
        string strComstyp = "";
        if (OptCall.Checked)
        {
          strComstyp = "C";
        }
        else if (OptPut.Checked)
        {
          strComstyp = "P";
        }
        string ComYMStr = OptcomymChk.ComYMXmlString(comboBoxOptionName.Text, strComstyp);
        // String.Split always returns at least one element, so an empty month string still adds
        // one blank entry to each month list.
        string[] ComYMStrs = ComYMStr.Split(Convert.ToChar(","));
        comboBoxOptionMonth1.Items.Clear();
        comboBoxOptionMonth2.Items.Clear();
        for (int i = 0; i < ComYMStrs.Length; i++)
        {
          comboBoxOptionMonth1.Items.Add(ComYMStrs[i].ToString());
          comboBoxOptionMonth2.Items.Add(ComYMStrs[i].ToString());
        }

        if (ComYMStrs.Length > 0)
        {
          // Tag is unboxed as int. A value of 0 lets the control pick the first month itself; any
          // other value leaves the month unselected.
          if ((int)comboBoxStrikePrice1.Tag == 0)
          {
            comboBoxOptionMonth1.SelectedIndex = 0;
          }
          if ((int)comboBoxStrikePrice2.Tag == 0)
          {
            comboBoxOptionMonth2.SelectedIndex = 0;
          }
        }
      }
    }

    private void comboBoxOptionName_TextChanged(object sender, System.EventArgs e)
    {
      DComno = comboBoxOptionName.Text;
    }

    /// <summary>
    /// Strike list 1 is rebuilt from the month, the call/put flag and the upper-cased option name,
    /// replacing all previous entries.
    /// </summary>
    private void comboBoxOptionMonth1_SelectedValueChanged(object sender, System.EventArgs e)
    {
      string flag = "";
      if (OptCall.Checked)
      {
        flag = "C";
      }
      else if (OptPut.Checked)
      {
        flag = "P";
      }
      string Comstrs1 = "";
      Comstrs1 = OptcomymChk.ComboXmlString(comboBoxOptionMonth1.Text, flag.Trim(), this.comboBoxOptionName.Text.ToUpper());
      string[] Comstr1 = Comstrs1.Split(Convert.ToChar(","));

      comboBoxStrikePrice1.Items.Clear();
      for (int i = 0; i < Comstr1.Length; i++)
      {
        comboBoxStrikePrice1.Items.Add(Comstr1[i].ToString());
      }

      if (Comstr1.Length > 0)
      {
        // Setting SelectedIndex raises the strike combo's TextChanged, which updates DStkprice.
        if ((int)comboBoxStrikePrice1.Tag == 0)
        {
          comboBoxStrikePrice1.SelectedIndex = 0;
        }
      }
    }

    private void comboBoxOptionMonth1_TextChanged(object sender, System.EventArgs e)
    {
      DComym = comboBoxOptionMonth1.Text;
    }

    /// <summary>
    /// Mirrors the month 1 handler for strike list 2, gated by strike combo 2's own Tag.
    /// </summary>
    private void comboBoxOptionMonth2_SelectedValueChanged(object sender, System.EventArgs e)
    {
      string flag = "";
      if (OptCall.Checked)
      {
        flag = "C";
      }
      else if (OptPut.Checked)
      {
        flag = "P";
      }
      string Comstrs = "";
      Comstrs = OptcomymChk.ComboXmlString(comboBoxOptionMonth2.Text, flag.Trim(), this.comboBoxOptionName.Text.ToUpper());
      string[] Comstr = Comstrs.Split(Convert.ToChar(","));

      comboBoxStrikePrice2.Items.Clear();
      for (int i = 0; i < Comstr.Length; i++)
      {
        comboBoxStrikePrice2.Items.Add(Comstr[i].ToString());
      }

      if (Comstr.Length > 0)
      {
        if ((int)comboBoxStrikePrice2.Tag == 0)
        {
          comboBoxStrikePrice2.SelectedIndex = 0;
        }
      }
    }

    /// <summary>
    /// Enter upper-cases the option name, checks it and refills its months, then refreshes strike
    /// list 1 directly. The handlers ignore their arguments, so passing null for both is safe.
    /// Focus then moves on to the month combo.
    /// </summary>
    private void comboBoxOptionName_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)13)
      {
        if (comboBoxOptionName.Text != "")
        {
          this.comboBoxOptionName.Text = this.comboBoxOptionName.Text.ToUpper();
          comboBoxOptionName_SelectedValueChanged(null, null);
          // The call above clears an unknown name, so this stops before any strike lookup.
          if (comboBoxOptionName.Text == "") return;
          // Calling this directly refreshes the strikes even when month index 0 was already
          // selected, because reassigning the same index raises no event.
          comboBoxOptionMonth1_SelectedValueChanged(null, null);
          comboBoxOptionMonth1.Focus();
          comboBoxOptionMonth1.Select();
        }
      }
    }

    private void comboBoxOptionMonth1_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)13)
      {
        // Enter moves on to the strike combo only once a month is present; an empty month keeps
        // focus here.
        if (comboBoxOptionMonth1.Text != "")
        {
          comboBoxStrikePrice1.Focus();
          comboBoxStrikePrice1.Select();
        }
      }
    }

    private void comboBoxOptionMonth2_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)13)
      {
        if (comboBoxOptionMonth2.Text != "")
        {
          comboBoxStrikePrice2.Focus();
          comboBoxStrikePrice2.Select();
        }
      }
    }
    private void comboNewOrder_DropDown(object sender, System.EventArgs e)
    {
      // The list is adjusted just before it opens. A matching company code or the E300 channel
      // trims a three-item list to two.
      if (ClientLogin.CurrentClientLogin.xmlCOMPANY == "F021009" || MainApplication.TaiFexOrderChannel ==
        MainApplication.enumTaiFexOrderChannel.E300)
      {
        if (comboNewOrder.Items.Count == 3)
        {
          comboNewOrder.Items.RemoveAt(2);
        }
      }
      else if (comboNewOrder.Items.Count == 2)
      {
        comboNewOrder.Items.Add("自動");
      }
    }
  }
}
