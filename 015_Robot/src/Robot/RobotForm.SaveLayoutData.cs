/*
 * Captures the current window arrangement of RobotForm in a Robot.LayoutState and writes it to
 * disk with BinaryFormatter, then writes a companion XML file through
 * SaveQuotationBoardControlLayout. It walks panelCenter first. Each Panel up to three levels deep
 * becomes a FrameLayout holding its bounds, docking, the name of its parent frame and the settings
 * of the content control inside it. It then walks every form in manageForms and turns each one
 * into a FormLayout. Frames and forms go into one LayoutState in visiting order, so a parent frame
 * always comes before its children. Exceptions are caught at several levels and logged to
 * EventLogs instead of reaching the caller.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Rensaren.Browser;
using Rensaren.Order;
using Rensaren.Query;
using Jalnotec.UI;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Rensaren.News;
using UserDefine;

namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Saves the layout to filename and the quotation-board layout to filename + ".xml".
        /// Nothing is written at all, not even the managed forms, when panelCenter has no controls.
        /// </summary>
        public void SaveLayoutData(string filename)
        {
            // Any exception from the two walks that no inner handler catches lands in the outer
            // catch. That skips serialization, so no file is written and only the message is
            // logged.
            try
            {
                // An empty center panel leaves any previously saved files untouched.
                if (this.panelCenter.Controls.Count == 0)
                    return;

                // The stored height adds the caption height to the form's height. For example, a
                // form 700 high with a 23-pixel caption is saved as 723.
                Robot.LayoutState ls = new Robot.LayoutState(this.Width, this.Height + SystemInformation.CaptionHeight, this.Left, this.Top);
                // Only direct Panel children of panelCenter become top-level frames; other control
                // types at this level are ignored. Panels named "QuotationTitle" are not frames;
                // their combo box selection is read into the frame that contains them instead.
                for (int i = 0; i < this.panelCenter.Controls.Count; i++)
                {
                    if (this.panelCenter.Controls[i] is Panel &&
                        this.panelCenter.Controls[i].Name != "QuotationTitle") //以下相對承接本身的大小
                    {
                        // The empty parent name marks this frame as top-level. Nested frames below
                        // carry their parent's Name instead, which is how the hierarchy is kept in
                        // a flat list.
                        Robot.FrameLayout fl = new Robot.FrameLayout(this.panelCenter.Controls[i].Name, this.panelCenter.Controls[i].Width, this.panelCenter.Controls[i].Height, this.panelCenter.Controls[i].Left, this.panelCenter.Controls[i].Top, "");
                        fl.dock = this.panelCenter.Controls[i].Dock;
                        // Each recognised child writes its settings into fl. If a panel holds more
                        // than one recognised control, later ones overwrite fields set by earlier
                        // ones, for example a CheckBox's RenewButton replaced by a chart's link
                        // state.
                        for (int j = 0; j < this.panelCenter.Controls[i].Controls.Count; j++)
                        {
                            // A plain CheckBox inside a frame is recorded as the frame's renew
                            // button, along with its checked state.
                            if (this.panelCenter.Controls[i].Controls[j] is CheckBox)
                            {
                                fl.HasRenewButton = true;
                                fl.RenewButton = ((CheckBox)this.panelCenter.Controls[i].Controls[j]).Checked;
                            }
                            else if (this.panelCenter.Controls[i].Controls[j] is Panel)
                            {
                                Panel p = (Panel)this.panelCenter.Controls[i].Controls[j];
                                // The title strip's second child is cast to ComboBox and its
                                // SelectedIndex is stored. That value is -1 when nothing is
                                // selected.
                                if (p.Name == "QuotationTitle")
                                    if (p.Controls[1] != null)
                                        fl.UserChooseList = ((ComboBox)p.Controls[1]).SelectedIndex;
                            }
                            else if (this.panelCenter.Controls[i].Controls[j] is wWebBrowser)
                            {
                                // For a browser frame, only the trade it currently shows is kept
                                // as the key.
                                wWebBrowser sb = (wWebBrowser)this.panelCenter.Controls[i].Controls[j];
                                fl.key = sb.CurrentTrade;
                            }
                            else if (this.panelCenter.Controls[i].Controls[j] is WaveControl.WaveControl)//波浪圖
                            {
                                // Wave chart: its main quotation board becomes the key, and the
                                // link checkbox becomes the renew-button state.
                                WAVEControl wc = (WAVEControl)this.panelCenter.Controls[i].Controls[j];
                                fl.key = wc.qbMain;
                                fl.HasRenewButton = true;
                                fl.RenewButton = wc.CheckBox_Link.Checked;
                            }
                            else if (this.panelCenter.Controls[i].Controls[j] is TechlineControl)//技術線圖
                            {
                                // Technical chart: records the trade, the unlink flag as
                                // RenewButton, the indicator parameters, the sub-window types and
                                // count, the time type, the interval, the bar width and the main
                                // window's tech-line list. Together these are everything read from
                                // the chart here.
                                TechlineControl tl = (TechlineControl)this.panelCenter.Controls[i].Controls[j];
                                fl.key = tl.CurrentTrade;
                                fl.HasRenewButton = true;
                                fl.RenewButton = tl.flagUnContact;
                                fl.techpara = tl.GetTechLineParameter;
                                fl.techtype = tl.SonWindows;
                                fl.SonWindowsCount = tl.SonWindowsCount;
                                fl.TimeType = tl.TimeType;
                                fl.Interval = tl.Interval;
                                fl.TechWidth = tl.mTechBarWidth;
                                fl.techLineList = tl.MainWin.TechListManager;
                            }
                            else if (this.panelCenter.Controls[i].Controls[j] is QuotationBoardList)
                            {
                                // Which combo box supplies UserChooseList depends on the board
                                // type: the market combo for Bystock and the choice combo for
                                // UserDefine. For any other type, both UserChooseList and
                                // quotationlisttype keep whatever value they had, while GuidKey is
                                // recorded in every case.
                                QuotationBoardlist c = (QuotationBoardlist)this.panelCenter.Controls[i].Controls[j];
                                if (c.qbc.type == QuotationBoardControl_memory.IndexbyType.Bystock)
                                {
                                    fl.UserChooseList = c.cbQBCMarket.SelectedIndex;
                                    fl.quotationlisttype = c.qbc.type;
                                }
                                else if (c.qbc.type == QuotationBoardControl_memory.IndexbyType.UserDefine)
                                {
                                    fl.UserChooseList = c.cbQuotationChoose.SelectedIndex;
                                    fl.quotationlisttype = c.qbc.type;
                                }
                                fl.QoutationBoardKey = c.qbc.GuidKey;
                            }
                            else if (this.panelCenter.Controls[i].Controls[j] is FlashOrder2_Form)//閃電下單10檔
                            {
                                // Ten-level flash order panel: its quotation board becomes the key
                                // and its link checkbox becomes the renew state.
                                FlashOrder2_Form c = (FlashOrder2_Form)(this.panelCenter.Controls[i].Controls[j]);
                                fl.key = c.QbFlashOrder;
                                fl.HasRenewButton = true;
                                fl.RenewButton = c.CheckBox_Link.Checked;
                            }
                            else if (this.panelCenter.Controls[i].Controls[j] is FlashOrder3_Form)//閃電下單5檔
                            {
                                // Five-level flash order panel: at frame level, only the presence
                                // of a renew button is marked; no other setting is read from it.
                                FlashOrder3_Form c = (FlashOrder3_Form)(this.panelCenter.Controls[i].Controls[j]);
                                fl.HasRenewButton = true;
                            }
                        }
                        // The frame is added before its nested frames are visited, which keeps the
                        // list in parent-first order.
                        ls.AddFrame(fl);
                        // A second pass over the same children picks out nested Panels. Each one
                        // becomes its own FrameLayout whose parent is fl.
                        for (int j = 0; j < this.panelCenter.Controls[i].Controls.Count; j++)
                        {
                            if (this.panelCenter.Controls[i].Controls[j] is Panel &&
                                this.panelCenter.Controls[i].Controls[j].Name != "QuotationTitle") //以下相對承接本身的大小
                            {
                                // The parent name is fl.Name, linking this second-level frame to
                                // the top-level frame that contains it.
                                Robot.FrameLayout fl1 = new Robot.FrameLayout(this.panelCenter.Controls[i].Controls[j].Name, this.panelCenter.Controls[i].Controls[j].Width, this.panelCenter.Controls[i].Controls[j].Height, this.panelCenter.Controls[i].Controls[j].Left, this.panelCenter.Controls[i].Controls[j].Top, fl.Name);
                                fl1.dock = this.panelCenter.Controls[i].Controls[j].Dock;
                                // Content detection here repeats the first level's rules, applied
                                // to the nested panel's own children.
                                for (int k = 0; k < this.panelCenter.Controls[i].Controls[j].Controls.Count; k++)
                                {
                                    if (this.panelCenter.Controls[i].Controls[j].Controls[k] is CheckBox)
                                    {
                                        fl1.HasRenewButton = true;
                                        fl1.RenewButton = ((CheckBox)this.panelCenter.Controls[i].Controls[j].Controls[k]).Checked;
                                    }
                                    else if (this.panelCenter.Controls[i].Controls[j].Controls[k] is Panel)
                                    {
                                        Panel p = (Panel)this.panelCenter.Controls[i].Controls[j].Controls[k];
                                        if (p.Name == "QuotationTitle")
                                            if (p.Controls[1] != null)
                                                fl1.UserChooseList = ((ComboBox)p.Controls[1]).SelectedIndex;
                                    }
                                    else if (this.panelCenter.Controls[i].Controls[j].Controls[k] is wWebBrowser)
                                    {
                                        wWebBrowser sb = (wWebBrowser)this.panelCenter.Controls[i].Controls[j].Controls[k];
                                        fl1.key = sb.CurrentTrade;
                                    }
                                    else if (this.panelCenter.Controls[i].Controls[j].Controls[k] is WaveControl.WaveControl)//波浪圖
                                    {
                                        WAVEControl wc = (WAVEControl)this.panelCenter.Controls[i].Controls[j].Controls[k];
                                        fl1.key = wc.qbMain;
                                        fl1.HasRenewButton = true;
                                        fl1.RenewButton = wc.CheckBox_Link.Checked;
                                    }
                                    else if (this.panelCenter.Controls[i].Controls[j].Controls[k] is TechlineControl)//技術線圖
                                    {
                                        TechlineControl tl = (TechlineControl)this.panelCenter.Controls[i].Controls[j].Controls[k];
                                        fl1.key = tl.CurrentTrade;
                                        fl1.HasRenewButton = true;
                                        fl1.RenewButton = tl.flagUnContact;
                                        fl1.techpara = tl.GetTechLineParameter;
                                        fl1.techtype = tl.SonWindows;
                                        fl1.SonWindowsCount = tl.SonWindowsCount;
                                        fl1.TimeType = tl.TimeType;
                                        fl1.Interval = tl.Interval;
                                        fl1.TechWidth = tl.mTechBarWidth;
                                        fl1.techLineList = tl.MainWin.TechListManager;
                                    }
                                    else if (this.panelCenter.Controls[i].Controls[j].Controls[k] is QuotationBoardList)
                                    {
                                        QuotationBoardlist c = (QuotationBoardlist)this.panelCenter.Controls[i].Controls[j].Controls[k];
                                        if (c.qbc.type == QuotationBoardControl_memory.IndexbyType.Bystock)
                                        {
                                            fl1.UserChooseList = c.cbQBCMarket.SelectedIndex;
                                            fl1.quotationlisttype = c.qbc.type;
                                        }
                                        else if (c.qbc.type == QuotationBoardControl_memory.IndexbyType.UserDefine)
                                        {
                                            fl1.UserChooseList = c.cbQuotationChoose.SelectedIndex;
                                            fl1.quotationlisttype = c.qbc.type;
                                        }
                                        fl1.QoutationBoardKey = c.qbc.GuidKey;
                                    }
                                    else if (this.panelCenter.Controls[i].Controls[j].Controls[k] is FlashOrder2_Form) //閃電下單10檔
                                    {
                                        FlashOrder2_Form c = (FlashOrder2_Form)(this.panelCenter.Controls[i].Controls[j].Controls[k]);
                                        fl1.key = c.QbFlashOrder;
                                        fl1.HasRenewButton = true;
                                        fl1.RenewButton = c.CheckBox_Link.Checked;
                                    }
                                    else if (this.panelCenter.Controls[i].Controls[j].Controls[k] is FlashOrder3_Form) //閃電下單5檔
                                    {
                                        FlashOrder3_Form c = (FlashOrder3_Form)(this.panelCenter.Controls[i].Controls[j].Controls[k]);
                                        fl1.HasRenewButton = true;
                                    }
                                }
                                // The second-level frame is added before its own children,
                                // preserving the parent-first order.
                                ls.AddFrame(fl1);
                                // This is the third and deepest level that is walked. Panels
                                // nested below a third-level frame are not recorded.
                                for (int k = 0; k < this.panelCenter.Controls[i].Controls[j].Controls.Count; k++)
                                {
                                    if (this.panelCenter.Controls[i].Controls[j].Controls[k] is Panel &&
                                        this.panelCenter.Controls[i].Controls[j].Controls[k].Name != "QuotationTitle") //以下相對承接本身的大小
                                    {
                                        // The parent name is fl1.Name, so third-level frames point
                                        // at their second-level container.
                                        Robot.FrameLayout fl2 = new Robot.FrameLayout(this.panelCenter.Controls[i].Controls[j].Controls[k].Name, this.panelCenter.Controls[i].Controls[j].Controls[k].Width, this.panelCenter.Controls[i].Controls[j].Controls[k].Height, this.panelCenter.Controls[i].Controls[j].Controls[k].Left, this.panelCenter.Controls[i].Controls[j].Controls[k].Top, fl1.Name);
                                        fl2.dock = this.panelCenter.Controls[i].Controls[j].Controls[k].Dock;
                                        // The same content rules apply once more, now to the
                                        // third-level panel's children.
                                        for (int l = 0; l < this.panelCenter.Controls[i].Controls[j].Controls[k].Controls.Count; l++)
                                        {
                                            if (this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l] is CheckBox)
                                            {
                                                fl2.HasRenewButton = true;
                                                fl2.RenewButton = ((CheckBox)this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l]).Checked;
                                            }
                                            else if (this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l] is Panel)
                                            {
                                                Panel p = (Panel)this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l];
                                                if (p.Name == "QuotationTitle")
                                                    if (p.Controls[1] != null)
                                                        fl2.UserChooseList = ((ComboBox)p.Controls[1]).SelectedIndex;
                                            }
                                            else if (this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l] is wWebBrowser)
                                            {
                                                wWebBrowser sb = (wWebBrowser)this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l];
                                                fl2.key = sb.CurrentTrade;
                                            }
                                            else if (this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l] is WaveControl.WaveControl)//波浪圖
                                            {
                                                WAVEControl wc = (WAVEControl)this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l];
                                                fl2.key = wc.qbMain;
                                                fl2.HasRenewButton = true;
                                                fl2.RenewButton = wc.CheckBox_Link.Checked;
                                            }
                                            else if (this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l] is TechlineControl)//技術線圖
                                            {
                                                TechlineControl tl = (TechlineControl)this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l];
                                                fl2.key = tl.CurrentTrade;
                                                fl2.HasRenewButton = true;
                                                fl2.RenewButton = tl.flagUnContact;
                                                fl2.techpara = tl.GetTechLineParameter;
                                                fl2.techtype = tl.SonWindows;
                                                fl2.SonWindowsCount = tl.SonWindowsCount;
                                                fl2.TimeType = tl.TimeType;
                                                fl2.Interval = tl.Interval;
                                                fl2.TechWidth = tl.mTechBarWidth;
                                                fl2.techLineList = tl.MainWin.TechListManager;
                                            }
                                            else if (this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l] is QuotationBoardList)
                                            {
                                                QuotationBoardlist c = (QuotationBoardlist)this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l];
                                                if (c.qbc.type == QuotationBoardControl_memory.IndexbyType.Bystock)
                                                {
                                                    fl2.UserChooseList = c.cbQBCMarket.SelectedIndex;
                                                    fl2.quotationlisttype = c.qbc.type;
                                                }
                                                else if (c.qbc.type == QuotationBoardControl_memory.IndexbyType.UserDefine)
                                                {
                                                    fl2.UserChooseList = c.cbQuotationChoose.SelectedIndex;
                                                    fl2.quotationlisttype = c.qbc.type;
                                                }
                                                fl2.QoutationBoardKey = c.qbc.GuidKey;
                                            }
                                            else if (this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l] is FlashOrder2_Form) //閃電下單10檔
                                            {
                                                FlashOrder2_Form c = (FlashOrder2_Form)(this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l]);
                                                fl2.key = c.QbFlashOrder;
                                                fl2.HasRenewButton = true;
                                                fl2.RenewButton = c.CheckBox_Link.Checked;
                                            }
                                            else if (this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l] is FlashOrder3_Form) //閃電下單5檔
                                            {
                                                FlashOrder3_Form c = (FlashOrder3_Form)(this.panelCenter.Controls[i].Controls[j].Controls[k].Controls[l]);
                                                fl2.HasRenewButton = true;
                                            }
                                        }
                                        // Third-level frames are added without any further descent
                                        // into their child panels.
                                        ls.AddFrame(fl2);
                                    }
                                }
                            }
                        }
                    }
                }
                // With no managed-forms list, only the frames are saved and the method goes
                // straight on to serialization.
                if (this.manageForms != null)
                {
                    // Each managed form becomes one FormLayout. The surrounding try limits a
                    // failure to that form, which is then logged and left out, while the loop
                    // continues with the next one.
                    foreach (Form childform in this.manageForms.Items)
                    {
                        try
                        {
                            // A minimized form is restored to Normal first, so the bounds read
                            // below are those of the normal window. The restore is visible on
                            // screen.
                            if (childform.WindowState == FormWindowState.Minimized)
                            {
                                childform.WindowState = FormWindowState.Normal;
                            }
                            Robot.FormLayout fl = null;
                            try
                            {
                                // Bounds are clamped only when there are one or two screens. With
                                // three or more screens, far negative positions pass through
                                // unchanged.
                                if (Screen.AllScreens.Length <= 2)//代表主控台在兩個螢幕內顯示
                                {
                                    string vd = "";
                                    // The bounds are snapshotted before clamping, so any
                                    // adjustment can be detected and logged.
                                    int lastValidTop = childform.Top
                                        , lastValidLeft = childform.Left
                                        , lastValidWidth = childform.Width
                                        , lastValidHeight = childform.Height;

                                    // These adjustments change the live form as well as the saved
                                    // record. A Left of -150 becomes 0, while -80 is kept; a Width
                                    // of 60 or less becomes 300, so 61 is kept; a Height of 40
                                    // becomes 600.
                                    if (childform.Left < -100)
                                        childform.Left = 0;
                                    if (childform.Top < -100)
                                        childform.Top = 0;

                                    if (childform.Width <= 60)
                                        childform.Width = 300;

                                    if (childform.Height <= 60)
                                        childform.Height = 600;

                                    // A log line is written only when clamping changed something.
                                    // It gives the title, then the old top, left, width and
                                    // height, then the new ones, separated by tabs.
                                    if (lastValidTop != childform.Top ||
                                        lastValidLeft != childform.Left ||
                                        lastValidWidth != childform.Width ||
                                        lastValidHeight != childform.Height)
                                    {
                                        vd = "SaveLayoutData() : " + childform.Text + "\t\t" + lastValidTop + "\t," + lastValidLeft + "\t," +
                                            lastValidWidth + "\t," + lastValidHeight;
                                        vd += "\t\t" + childform.Top + "\t," + childform.Left + "\t," + childform.Width + "\t," + childform.Height;
                                        EventLogs.WriteLine(vd);
                                    }
                                }
                            }
                            catch (Exception xx)
                            {
                                // A failure while clamping is logged, and the layout is still
                                // built from whatever bounds the form has now.
                                EventLogs.WriteLine(" SaveLayoutData() Exception : " + xx.ToString());
                            }

                            // The starting bounds come from the form itself, with the caption
                            // height added as for the main form. Recognised content controls below
                            // may replace them.
                            fl = new Robot.FormLayout(childform.Name, childform.Width, childform.Height + SystemInformation.CaptionHeight
                                          , childform.Left, childform.Top);
                            // Each direct control of the form is examined inside its own try. A
                            // failing control logs its index i and the loop moves on, so the
                            // remaining controls still contribute.
                            for (int i = 0; i < childform.Controls.Count; i++)
                            {
                                try
                                {
                                    // A top-level CheckBox marks the form as having a renew button
                                    // and records its checked state.
                                    if (childform.Controls[i] is CheckBox)
                                    {
                                        fl.HasRenewButton = true;
                                        fl.RenewButton = ((CheckBox)childform.Controls[i]).Checked;
                                    }
                                    else if (childform.Controls[i] is Panel)
                                    {
                                        Panel p = (Panel)childform.Controls[i];
                                        if (p.Name == "QuotationTitle")
                                        {
                                            // Unlike the frame walk, this does not compare the
                                            // second child with null first. Any exception raised
                                            // here is handled by the per-control catch.
                                            fl.UserChooseList = ((ComboBox)p.Controls[1]).SelectedIndex;
                                        }
                                    }
                                    else if (childform.Controls[i] is wWebBrowser)
                                    {
                                        wWebBrowser sb = (wWebBrowser)childform.Controls[i];
                                    }
                                    else if (childform.Controls[i] is WAVEControl_Form)//波浪圖
                                    {
                                        // Wave chart window: the bounds are reset to the form's
                                        // own values, which drops the caption height added by the
                                        // constructor; a form 500 high is saved as 500 rather than
                                        // 523.
                                        WaveControl.WaveControl wc = (WaveControl.WaveControl)childform.Controls[i];

                                        fl.Left = childform.Left;
                                        fl.Top = childform.Top;
                                        fl.Width = childform.Width;
                                        fl.Height = childform.Height;
                                        fl.key = wc.qbMain;
                                        fl.HasRenewButton = true;
                                        fl.RenewButton = wc.CheckBox_Link.Checked;
                                    }
                                    else if (childform.Controls[i] is QuoteWave_Form)//技術線圖
                                    {
                                        // Quote-wave window: it stores its main quotation board
                                        // and link state, with the form's own bounds.
                                        QuoteWave.QuoteWave wc = (QuoteWave.QuoteWave)childform.Controls[i];

                                        fl.Left = childform.Left;
                                        fl.Top = childform.Top;
                                        fl.Width = childform.Width;
                                        fl.Height = childform.Height;
                                        fl.key = wc.qbMain;
                                        fl.HasRenewButton = true;
                                        fl.RenewButton = wc.CheckBox_Link.Checked;
                                    }
                                    else if (childform.Controls[i] is TechlineControl_Form)//技術線圖
                                    {
                                        TechlineControl_Form tl = (TechlineControl_Form)childform.Controls[i];

                                        // Technical chart window: the bounds come from the chart's
                                        // MainForm rather than the child form, and then the same
                                        // chart settings as in the frame walk are recorded.
                                        fl.Left = tl.MainForm.Left;
                                        fl.Top = tl.MainForm.Top;
                                        fl.Width = tl.MainForm.Width;
                                        fl.Height = tl.MainForm.Height;
                                        fl.key = tl.CurrentTrade;
                                        fl.HasRenewButton = true;
                                        fl.RenewButton = tl.flagUnContact;
                                        fl.techpara = tl.GetTechLineParameter;
                                        fl.techtype = tl.SonWindows;
                                        fl.SonWindowsCount = tl.SonWindowsCount;
                                        fl.TimeType = tl.TimeType;
                                        fl.Interval = tl.Interval;
                                        fl.TechWidth = tl.mTechBarWidth;
                                        fl.techLineList = tl.MainWin.TechListManager;
                                    }
                                    else if (childform.Controls[i] is QuotationBoardList)
                                    {
                                        // Quotation board window: combo selection and type are
                                        // chosen as in the frame walk. The bounds are the child
                                        // form's own, and GuidKey is always kept.
                                        QuotationBoardlist c = (QuotationBoardlist)childform.Controls[i];
                                        if (c.qbc.type == QuotationBoardControl_memory.IndexbyType.Bystock)
                                        {
                                            fl.UserChooseList = c.cbQBCMarket.SelectedIndex;
                                            fl.quotationlisttype = c.qbc.type;
                                        }
                                        else if (c.qbc.type == QuotationBoardControl_memory.IndexbyType.UserDefine)
                                        {
                                            fl.UserChooseList = c.cbQuotationChoose.SelectedIndex;
                                            fl.quotationlisttype = c.qbc.type;
                                        }
                                        fl.Left = childform.Left;
                                        fl.Top = childform.Top;
                                        fl.Width = childform.Width;
                                        fl.Height = childform.Height;
                                        fl.QoutationBoardKey = c.qbc.GuidKey;
                                    }
                                    else if (childform.Controls[i] is FlashOrder2_Form)//閃電下單10檔
                                    {
                                        // Ten-level flash order window: the bounds come from its
                                        // Mainform, and it stores its quotation board and link
                                        // state.
                                        FlashOrder2_Form c = (FlashOrder2_Form)(childform.Controls[i]);
                                        fl.key = c.QbFlashOrder;

                                        fl.Left = c.Mainform.Left;
                                        fl.Top = c.Mainform.Top;
                                        fl.Width = c.Mainform.Width;
                                        fl.Height = c.Mainform.Height;
                                        fl.HasRenewButton = true;
                                        fl.RenewButton = c.CheckBox_Link.Checked;
                                    }
                                    else if (childform.Controls[i] is FlashOrder3_Form)//閃電下單5檔
                                    {
                                        // Five-level flash order window: stores the bounds from
                                        // Mainform and the link state. Its user parameters are
                                        // saved under a separate try, so a failure there keeps the
                                        // bounds already set.
                                        FlashOrder3_Form c = (FlashOrder3_Form)(childform.Controls[i]);

                                        fl.Left = c.Mainform.Left;
                                        fl.Top = c.Mainform.Top;
                                        fl.Width = c.Mainform.Width;
                                        fl.Height = c.Mainform.Height;
                                        fl.RenewButton = c.CheckBox_Link.Checked;
                                        try
                                        {
                                            fl.Params = c.UserParamDT_Save();
                                        }
                                        catch (Exception ex)
                                        {
                                            EventLogs.WriteLine("SaveLayoutData(filename) 閃電下單10檔 Exception : " + ex.ToString());
                                        }
                                    }
                                    else if (childform.Controls[i] is FlashOrder5_Form)//閃電下單10檔-5
                                    {
                                        FlashOrder5_Form c = (FlashOrder5_Form)(childform.Controls[i]);
                                        fl.Left = c.Mainform.Left;
                                        fl.Top = c.Mainform.Top;
                                        fl.Width = c.Mainform.Width;
                                        fl.Height = c.Mainform.Height;
                                        try
                                        {
                                            // A new QuotationBoard holding only the window's
                                            // future key is stored as the key. The key is assigned
                                            // before Params is read, so a failure in
                                            // UserParamDT_Save still leaves the key saved.
                                            QuotationBoard qb = new QuotationBoard();
                                            qb.AddFutureKey(c.PublicFutureKey);
                                            fl.key = qb;

                                            fl.Params = c.UserParamDT_Save();
                                        }
                                        catch (Exception ex)
                                        {
                                            EventLogs.WriteLine("SaveLayoutData(filename) 閃電下單10檔-5 Exception : " + ex.ToString());
                                        }
                                    }
                                    else if (childform.Controls[i] is CNet_Form)
                                    {
                                        // This window has no inner try. If UserParamDT_Save
                                        // throws, the bounds set just before are kept and the
                                        // per-control catch logs the error.
                                        CNet_Form c = (CNet_Form)(childform.Controls[i]);
                                        fl.Left = c.Mainform.Left;
                                        fl.Top = c.Mainform.Top;
                                        fl.Width = c.Mainform.Width;
                                        fl.Height = c.Mainform.Height;
                                        fl.Params = c.UserParamDT_Save();
                                    }
                                    else if (childform.Controls[i] is ReportWindow_Form)
                                    {
                                        // Report window: only its Mainform bounds are recorded.
                                        ReportWindow_Form c = (ReportWindow_Form)(childform.Controls[i]);
                                        fl.Left = c.Mainform.Left;
                                        fl.Top = c.Mainform.Top;
                                        fl.Width = c.Mainform.Width;
                                        fl.Height = c.Mainform.Height;
                                    }
                                    else if (childform.Controls[i] is NormalOrder_Form)
                                    {
                                        try
                                        {
                                            // Normal order window: only its Mainform bounds are
                                            // recorded, with any failure logged under its own type
                                            // name.
                                            NormalOrder_Form c = (NormalOrder_Form)(childform.Controls[i]);
                                            fl.Left = c.Mainform.Left;
                                            fl.Top = c.Mainform.Top;
                                            fl.Width = c.Mainform.Width;
                                            fl.Height = c.Mainform.Height;
                                        }
                                        catch (Exception ex)
                                        {
                                            EventLogs.WriteLine("SaveLayoutData() NormalOrder_Form Exception : " + ex.ToString());
                                        }
                                    }
                                    else if (childform.Controls[i] is NormalOrder_Small_Form)
                                    {
                                        try
                                        {
                                            // Small normal order window: handled the same way,
                                            // recording only the Mainform bounds.
                                            NormalOrder_Small_Form c = (NormalOrder_Small_Form)(childform.Controls[i]);
                                            fl.Left = c.Mainform.Left;
                                            fl.Top = c.Mainform.Top;
                                            fl.Width = c.Mainform.Width;
                                            fl.Height = c.Mainform.Height;
                                        }
                                        catch (Exception ex)
                                        {
                                            EventLogs.WriteLine("SaveLayoutData() NormalOrder_Small_Form Exception : " + ex.ToString());
                                        }
                                    }
                                    else if (childform.Controls[i] is SimpleOrder_Form)
                                    {
                                        try
                                        {
                                            // Simple order window: handled the same way, recording
                                            // only the Mainform bounds.
                                            SimpleOrder_Form c = (SimpleOrder_Form)(childform.Controls[i]);
                                            fl.Left = c.Mainform.Left;
                                            fl.Top = c.Mainform.Top;
                                            fl.Width = c.Mainform.Width;
                                            fl.Height = c.Mainform.Height;
                                        }
                                        catch (Exception ex)
                                        {
                                            EventLogs.WriteLine("SaveLayoutData() SimpleOrder_Form Exception : " + ex.ToString());
                                        }
                                    }
                                    else if (childform.Controls[i] is Form)
                                    {
                                        try
                                        {
                                            // Any other Form hosted as a control supplies its own
                                            // bounds. For a non-top-level control, Left and Top
                                            // are relative to its container.
                                            Form frm1 = (Form)(childform.Controls[i]);
                                            fl.Left = frm1.Left;
                                            fl.Top = frm1.Top;
                                            fl.Width = frm1.Width;
                                            fl.Height = frm1.Height;
                                        }
                                        catch (Exception ex)
                                        {
                                            EventLogs.WriteLine("SaveLayoutData() Form Exception : " + ex.ToString());
                                        }
                                    }
                                    else
                                    {
                                        // This is the fallback for any other control, and it
                                        // resets the bounds to the child form's own values without
                                        // the caption height. Because it runs for every
                                        // unrecognised control, one visited after a recognised
                                        // control replaces the bounds that control set.
                                        if (childform != null)
                                        {
                                            try
                                            {
                                                Form frm1 = (Form)(childform);
                                                fl.Left = frm1.Left;
                                                fl.Top = frm1.Top;
                                                fl.Width = frm1.Width;
                                                fl.Height = frm1.Height;
                                            }
                                            catch (Exception ex)
                                            {
                                                EventLogs.WriteLine("SaveLayoutData() Form Exception : " + ex.ToString());
                                            }
                                        }
                                    }

                                    // If the form still reports Minimized, fixed bounds of 300 by
                                    // 400 at Left 20, Top 10 replace whatever was collected.
                                    if (childform.WindowState == FormWindowState.Minimized)
                                    {
                                        fl.Width = 300;
                                        fl.Height = 400;
                                        fl.Top = 10;
                                        fl.Left = 20;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    EventLogs.WriteLine("SaveLayoutData() for(int i=0;i<frm.Controls Exception i=" + i + " : " + ex.ToString());
                                }
                            }
                            // The form's layout is added even if some of its controls failed,
                            // keeping whatever values were set up to that point.
                            ls.AddForm(fl);
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("SaveLayoutData() foreach Form frm in this.manageForms.Items Exception : " + ex.ToString());
                        }
                    }
                }

                //序列化
                {
                    try
                    {
                        // The previous Data\MainLayout pair is copied into Backup only when both
                        // files exist, overwriting any earlier backup. The paths are fixed and
                        // resolve against the current directory, whatever filename is. If Backup
                        // does not exist, File.Copy throws and the whole save is skipped.
                        if (File.Exists("Data\\MainLayout.bin") && File.Exists("Data\\MainLayout.bin.xml"))
                        {
                            File.Copy("Data\\MainLayout.bin", "Backup\\MainLayout.bin", true);
                            File.Copy("Data\\MainLayout.bin.xml", "Backup\\MainLayout.bin.xml", true);
                        }

                        // FileMode.Create replaces an existing file's contents or creates a new
                        // file.
                        Stream stream = new FileStream(filename, FileMode.Create);
                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                        // Every object reachable from ls must be serializable, including keys,
                        // tech-line lists and Params, or BinaryFormatter throws and the error is
                        // logged below.
                        formatter.Serialize(stream, ls);
                        stream.Close();

                        // The XML companion is written only after the binary file succeeds. A
                        // failure in either one is reported under the same message.
                        SaveQuotationBoardControlLayout(filename + ".xml");
                    }
                    catch (Exception ex)
                    {
                        // Only the exception message is written, to the error log.
                        EventLogs.WriteErrorLog("儲存版面配置BIN檔案" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from either walk end here with only the message logged; nothing is
                // serialized.
                EventLogs.WriteLine("儲存版面配置" + ex.Message);
            }
        }
    }
}
