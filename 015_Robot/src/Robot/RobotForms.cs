/*
 * Rebuilds the form's central area from a template Panel. Each template panel, down to four levels
 * of nesting, is copied as a new Panel whose size and position are scaled from the template's area
 * to panelCenter's current area, and whose Dock style is kept. Where a template level holds a
 * non-Panel control, the Name of a first child picks which view is created and placed in the copy,
 * such as a quotation board, K-line chart, order entry or news. Copies docked to an edge get a
 * Splitter so they can be resized. When a quotation board form closes, its board control is moved
 * back into panelCenter.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Jalnotec.UI;
using Rensaren.Browser;

namespace Robot
{
    public partial class RobotForm : Form
    {
        /// <summary>
        /// Only reads the template and builds a new tree inside panelCenter. A template with zero
        /// Width or Height and at least one child throws DivideByZeroException at the integer size
        /// step. Each template Panel visited as a container must hold at least one child, because
        /// the content choice always reads Controls[0]. An empty template adds nothing, and
        /// panelCenter only gets what ClearFrames leaves.
        /// </summary>
        public void SetupLayout(Panel panel)
        {
            // i and j are declared outside the loops because i is read again after the inner j
            // loop, when this level's splitter and panel are added.
            int i = 0, j = 0;
            // The form and panelCenter stay suspended until the end. The docking of the many
            // controls added below is then laid out once, when the two ResumeLayout calls run.
            SuspendLayout();
            panelCenter.SuspendLayout();
            ClearFrames();
            // Forces a full blocking collection of all generations as soon as ClearFrames returns
            // and before any new control is made.
            GC.Collect();
            // For a top-level form, Location is in screen coordinates, so this moves the form's
            // top-left corner to the screen's top-left.
            Location = new Point(0, 0);
            // One copy is made for each top-level template child of any type, so pl[i] is a Panel
            // even when the template child is some other control.
            int count = panel.Controls.Count;
            Panel[] pl = new Panel[count];
            Panel[] pl2;
            Panel[] pl3;
            Panel[] pl4;
            // Scale factors from the template to the target, used only for Left and Top. Sizes use
            // the integer formula below instead. For example, a template 600 wide and a
            // panelCenter 1200 wide give flotX = 2.0, so a child at Left 150 lands at 300. With a
            // zero template size, float division gives Infinity or NaN here instead of throwing.
            float flotX = (float)panelCenter.Width / (float)panel.Width;
            float flotY = (float)panelCenter.Height / (float)panel.Height;
            for (i = 0; i < panel.Controls.Count; i++)
            {
                pl[i] = new Panel();
                // Width and height multiply before dividing, in integer math, so the result
                // truncates toward zero. For example, panelCenter 1000 wide, template 300 wide and
                // child 100 wide give 1000 * 100 / 300 = 333. The same formula is repeated for
                // every copy at every level below.
                pl[i].Width = panelCenter.Width * panel.Controls[i].Width / panel.Width;
                pl[i].Height = panelCenter.Height * panel.Controls[i].Height / panel.Height;
                // Position is the float factor times the template offset, cast to int, which also
                // truncates. With flotX = 1000 / 300 ≈ 3.33 and Left 50, the product ≈ 166.67
                // becomes 166. The rounding for size and position is worked out separately, so
                // neighbouring copies can be a pixel apart or overlap.
                pl[i].Left = (int)(flotX * panel.Controls[i].Left);
                pl[i].Top = (int)(flotY * panel.Controls[i].Top);
                // Because Dock is copied, the scaled bounds only partly apply once the panel has a
                // parent. Top and Bottom keep only Height, Left and Right keep only Width, Fill
                // ignores all four, and only DockStyle.None uses the scaled position and size in
                // full.
                pl[i].Dock = panel.Controls[i].Dock;
                // This default name uses the template index. A matching content case below renames
                // the panel, so several panels can end up with the same name, such as
                // panelQuotation.
                pl[i].Name = "panel" + i.ToString();
                // AutoScroll lets content larger than its scaled panel be scrolled rather than cut
                // off.
                pl[i].AutoScroll = true;
                // pl2 has one slot for each child of template i, but only slots whose child is a
                // Panel are filled. The others stay null and are never read.
                int count2 = panel.Controls[i].Controls.Count;
                pl2 = new Panel[count2];
                // a, pn and techline are reused at every level, only to hold the control just
                // created until it is added.
                QuotationBoardlist a;

                Rensaren.News.RensarenNews pn;
                TechlineControl techline;

                // A non-Panel child at any level marks that level as a leaf. The top-level content
                // switch runs once for each non-Panel child it meets.
                for (j = 0; j < panel.Controls[i].Controls.Count; j++)
                {
                    // The is test also treats subclasses of Panel as nested layout panels, unlike
                    // the exact type test in FindQbc.
                    if (panel.Controls[i].Controls[j] is Panel)
                    {
                        pl2[j] = new Panel();
                        pl2[j].Width = panelCenter.Width * panel.Controls[i].Controls[j].Width / panel.Width;
                        pl2[j].Height = panelCenter.Height * panel.Controls[i].Controls[j].Height / panel.Height;
                        pl2[j].Left = (int)(flotX * panel.Controls[i].Controls[j].Left);
                        pl2[j].Top = (int)(flotY * panel.Controls[i].Controls[j].Top);
                        pl2[j].Dock = panel.Controls[i].Controls[j].Dock;
                        pl2[j].Name = "panel2" + j.ToString();
                        pl2[j].AutoScroll = true;


                        // p2 copies the geometry of the same template child as pl2[j] but is
                        // filled from that child's first control. pl2[j] ends up in pl[i] when
                        // that first control is a Panel, and p2 when it is not.
                        Panel p2 = new Panel();
                        p2.Width = panelCenter.Width * panel.Controls[i].Controls[j].Width / panel.Width;
                        p2.Height = panelCenter.Height * panel.Controls[i].Controls[j].Height / panel.Height;
                        p2.Left = (int)(flotX * panel.Controls[i].Controls[j].Left);
                        p2.Top = (int)(flotY * panel.Controls[i].Controls[j].Top);
                        p2.Dock = panel.Controls[i].Controls[j].Dock;
                        p2.AutoScroll = true;
                        p2.Name = "panelj" + j.ToString();

                        // The same pattern one level down. pl3[k] copies a Panel grandchild, and
                        // ap3 copies it again as the holder for content chosen after the l loop.
                        // pl3 slots for non-Panel grandchildren stay null.
                        int count3 = panel.Controls[i].Controls[j].Controls.Count;
                        pl3 = new Panel[count3];
                        for (int k = 0; k < panel.Controls[i].Controls[j].Controls.Count; k++)
                        {
                            if (panel.Controls[i].Controls[j].Controls[k] is Panel)
                            {
                                pl3[k] = new Panel();
                                pl3[k].Width = panelCenter.Width * panel.Controls[i].Controls[j].Controls[k].Width / panel.Width;
                                pl3[k].Height = panelCenter.Height * panel.Controls[i].Controls[j].Controls[k].Height / panel.Height;
                                pl3[k].Left = (int)(flotX * panel.Controls[i].Controls[j].Controls[k].Left);
                                pl3[k].Top = (int)(flotY * panel.Controls[i].Controls[j].Controls[k].Top);
                                pl3[k].Dock = panel.Controls[i].Controls[j].Controls[k].Dock;
                                pl3[k].Name = "panel3" + k.ToString();
                                pl3[k].AutoScroll = true;

                                Panel ap3 = new Panel();
                                ap3.Width = panelCenter.Width * panel.Controls[i].Controls[j].Controls[k].Width / panel.Width;
                                ap3.Height = panelCenter.Height * panel.Controls[i].Controls[j].Controls[k].Height / panel.Height;
                                ap3.Left = (int)(flotX * panel.Controls[i].Controls[j].Controls[k].Left);
                                ap3.Top = (int)(flotY * panel.Controls[i].Controls[j].Controls[k].Top);
                                ap3.Dock = panel.Controls[i].Controls[j].Controls[k].Dock;
                                ap3.AutoScroll = true;
                                // ap3 and ap4 get index-based names, which a matching content case
                                // replaces.
                                ap3.Name = "panelk" + k.ToString();

                                int count4 = panel.Controls[i].Controls[j].Controls[k].Controls.Count;
                                pl4 = new Panel[count4];
                                // This is the deepest level. Panels found here are not searched
                                // further, so each Panel great-grandchild is treated as a leaf
                                // holding one view.
                                for (int l = 0; l < panel.Controls[i].Controls[j].Controls[k].Controls.Count; l++)
                                {
                                    if (panel.Controls[i].Controls[j].Controls[k].Controls[l] is Panel)
                                    {
                                        pl4[l] = new Panel();
                                        pl4[l].Width = panelCenter.Width * panel.Controls[i].Controls[j].Controls[k].Controls[l].Width / panel.Width;
                                        pl4[l].Height = panelCenter.Height * panel.Controls[i].Controls[j].Controls[k].Controls[l].Height / panel.Height;
                                        pl4[l].Left = (int)(flotX * panel.Controls[i].Controls[j].Controls[k].Controls[l].Left);
                                        pl4[l].Top = (int)(flotY * panel.Controls[i].Controls[j].Controls[k].Controls[l].Top);
                                        pl4[l].Dock = panel.Controls[i].Controls[j].Controls[k].Controls[l].Dock;
                                        pl4[l].Name = "panel4" + l.ToString();
                                        pl4[l].AutoScroll = true;

                                        // ap4 is the holder that is actually attached at this
                                        // depth. It copies the same template geometry as pl4[l].
                                        Panel ap4 = new Panel();
                                        ap4.Width = panelCenter.Width * panel.Controls[i].Controls[j].Controls[k].Controls[l].Width / panel.Width;
                                        ap4.Height = panelCenter.Height * panel.Controls[i].Controls[j].Controls[k].Controls[l].Height / panel.Height;
                                        ap4.Left = (int)(flotX * panel.Controls[i].Controls[j].Controls[k].Controls[l].Left);
                                        ap4.Top = (int)(flotY * panel.Controls[i].Controls[j].Controls[k].Controls[l].Top);
                                        ap4.Dock = panel.Controls[i].Controls[j].Controls[k].Controls[l].Dock;
                                        ap4.AutoScroll = true;
                                        ap4.Name = "panell" + l.ToString();
                                        // The key is the Name of the first child of
                                        // great-grandchild l, which must exist or the read throws.
                                        // A name outside the listed cases leaves ap4 empty, still
                                        // named panell plus the index.
                                        string aaa = panel.Controls[i].Controls[j].Controls[k].Controls[l].Controls[0].Name;
                                        switch (aaa)
                                        {
                                            case "labelQuotationBoard":
                                                // ap4 has no parent yet, so its Size is still the
                                                // scaled width and height. The board is sized to the
                                                // space it will occupy.
                                                a = SetupQuotationBoardList(ap4.Size, 0, null);
                                                ap4.Controls.Add(a);
                                                ap4.Name = "panelQuotation";
                                                break;
                                            case "labelKline":
                                                techline = SetupTechline();
                                                ap4.Controls.Add(techline);
                                                ap4.Name = "panelKline";
                                                break;
                                            case "labelWave":
                                                ap4.Controls.Add(SetupWAVEControl());
                                                ap4.Name = "panelWave";
                                                break;
                                            case "labelOrder":
                                                // SetupOrder's result is cast to Control, so a
                                                // returned object that is not a Control throws
                                                // InvalidCastException here.
                                                ap4.Controls.Add((Control)SetupOrder(ap4.Size));
                                                ap4.Name = "panelOrder";
                                                break;
                                            case "labelMultiOrderGrid":
                                                ap4.Controls.Add((Control)SetupMultiOrder());
                                                ap4.Name = "panelMultiOrderGrid";
                                                break;
                                            case "labelReport":
                                                ap4.Controls.Add(SetupReportWindow());
                                                ap4.Name = "panelReport";
                                                break;
                                            case "labelNews":
                                                pn = SetupPanelNews();
                                                ap4.Controls.Add(pn);
                                                ap4.Name = "panelNews";
                                                break;
                                            case "labelOptionQuotation":
                                                ap4.Controls.Add(SetupOptionPriceBoard());
                                                ap4.Name = "panelOptionQuotation";
                                                break;
                                            case "labelOptionQuotationByPrice":
                                                ap4.Controls.Add(CreateOptionQuotationByPrice());
                                                ap4.Name = "panelOptionQuotationByPrice";
                                                break;
                                            case "labelOptionOpens":
                                                ap4.Controls.Add(CreateOptionOpens());
                                                ap4.Name = "panelOptionOpens";
                                                break;
                                            case "labelOptionAnalyze":
                                                ap4.Controls.Add(CreateOptionAnalyze());
                                                ap4.Name = "panelOptionAnalyze";
                                                break;
                                            case "labelQueryTrade":
                                                ap4.Controls.Add(CreateQueryTrade());
                                                ap4.Name = "panelQueryTrade";
                                                break;
                                            // labelGroupOrderBox builds the same order control as
                                            // labelOrder. Only the panel name differs.
                                            case "labelGroupOrderBox":
                                                ap4.Controls.Add((Control)SetupOrder(ap4.Size));
                                                ap4.Name = "panelGroupOrderBox";
                                                break;
                                        }
                                        // A Splitter is created on every pass but only used for
                                        // Top, Bottom, Left or Right docking, since a Fill or None
                                        // panel has no edge to drag.
                                        Splitter sp4 = new Splitter();
                                        if (ap4.Dock != DockStyle.Fill && ap4.Dock != DockStyle.None)
                                        {
                                            // ap4 and pl4[l] copied the same template Dock, so
                                            // testing one and copying the other give the same
                                            // value.
                                            sp4.Dock = pl4[l].Dock;
                                            pl4[l].Controls.Add(sp4);
                                        }
                                        // The attachment chain is ap4 into pl3[k], pl3[k] into
                                        // pl2[j], and pl2[j] into pl[i].
                                        pl3[k].Controls.Add(ap4);
                                        pl2[j].Controls.Add(pl3[k]);
                                        // These Adds repeat for every Panel great-grandchild and
                                        // again after the l loop. A control has a single parent,
                                        // so repeating the Adds creates no duplicates.
                                        pl[i].Controls.Add(pl2[j]);
                                    }
                                    else if (panel.Controls[i].Controls[j].Controls[k].Controls[0] is Panel)
                                    {
                                        // Reached when great-grandchild l is not a Panel but the
                                        // first one is. That first Panel's Name is the key, and
                                        // pl3[k] itself receives the content instead of a separate
                                        // holder.
                                        string h = panel.Controls[i].Controls[j].Controls[k].Controls[0].Name;
                                        switch (h)
                                        {
                                            case "labelQuotationBoard":
                                                // In this fallback and the matching ones at higher
                                                // levels, the quotation board is sized from the
                                                // whole template's Size, not from the scaled panel
                                                // it is placed in.
                                                a = SetupQuotationBoardList(panel.Size, 0, null);
                                                pl3[k].Controls.Add(a);
                                                pl3[k].Name = "panelQuotation";
                                                break;
                                            case "labelKline":
                                                techline = SetupTechline();
                                                pl3[k].Controls.Add(techline);
                                                pl3[k].Name = "panelKline";
                                                break;
                                            case "labelWave":
                                                pl3[k].Controls.Add(SetupWAVEControl());
                                                pl3[k].Name = "panelWave";
                                                break;
                                            case "labelOrder":
                                                // Unlike the quotation board just above, the order
                                                // control gets pl3[k]'s scaled size.
                                                pl3[k].Controls.Add((Control)SetupOrder(pl3[k].Size));
                                                pl3[k].Name = "panelOrder";
                                                break;
                                            case "labelMultiOrderGrid":
                                                pl3[k].Controls.Add((Control)SetupMultiOrder());
                                                pl3[k].Name = "panelMultiOrderGrid";
                                                break;
                                            case "labelReport":
                                                pl3[k].Controls.Add(SetupReportWindow());
                                                pl3[k].Name = "panelReport";
                                                break;
                                            case "labelNews":
                                                pn = SetupPanelNews();
                                                pl3[k].Controls.Add(pn);
                                                pl3[k].Name = "panelNews";
                                                break;
                                            case "labelOptionQuotation":
                                                pl3[k].Controls.Add(SetupOptionPriceBoard());
                                                pl3[k].Name = "panelOptionQuotation";
                                                break;
                                            case "labelOptionQuotationByPrice":
                                                pl3[k].Controls.Add(CreateOptionQuotationByPrice());
                                                pl3[k].Name = "panelOptionQuotationByPrice";
                                                break;
                                            case "labelOptionOpens":
                                                pl3[k].Controls.Add(CreateOptionOpens());
                                                pl3[k].Name = "panelOptionOpens";
                                                break;
                                            case "labelOptionAnalyze":
                                                pl3[k].Controls.Add(CreateOptionAnalyze());
                                                pl3[k].Name = "panelOptionAnalyze";
                                                break;
                                            case "labelQueryTrade":
                                                pl3[k].Controls.Add(CreateQueryTrade());
                                                pl3[k].Name = "panelQueryTrade";
                                                break;
                                            case "labelGroupOrderBox":
                                                pl3[k].Controls.Add((Control)SetupOrder(pl3[k].Size));
                                                pl3[k].Name = "panelGroupOrderBox";
                                                break;

                                        }
                                    }
                                }

                                // After the l loop, the first child of grandchild k picks ap3's
                                // content from the same name list. Template k must have at least
                                // one child, or this read throws.
                                string g = panel.Controls[i].Controls[j].Controls[k].Controls[0].Name;
                                switch (g)
                                {
                                    case "labelQuotationBoard":
                                        // ap3 also has no parent yet, so its Size is the scaled
                                        // template size.
                                        a = SetupQuotationBoardList(ap3.Size, 0, null);
                                        ap3.Controls.Add(a);
                                        ap3.Name = "panelQuotation";
                                        break;
                                    case "labelKline":
                                        techline = SetupTechline();
                                        ap3.Controls.Add(techline);
                                        ap3.Name = "panelKline";
                                        break;
                                    case "labelWave":
                                        ap3.Controls.Add(SetupWAVEControl());
                                        ap3.Name = "panelWave";
                                        break;
                                    case "labelOrder":
                                        ap3.Controls.Add((Control)SetupOrder(ap3.Size));
                                        ap3.Name = "panelOrder";
                                        break;
                                    case "labelMultiOrderGrid":
                                        ap3.Controls.Add((Control)SetupMultiOrder());
                                        ap3.Name = "panelMultiOrderGrid";
                                        break;
                                    case "labelReport":
                                        ap3.Controls.Add(SetupReportWindow());
                                        ap3.Name = "panelReport";
                                        break;
                                    case "labelNews":
                                        pn = SetupPanelNews();
                                        ap3.Controls.Add(pn);
                                        ap3.Name = "panelNews";
                                        break;
                                    case "labelOptionQuotation":
                                        ap3.Controls.Add(SetupOptionPriceBoard());
                                        ap3.Name = "panelOptionQuotation";
                                        break;
                                    case "labelOptionQuotationByPrice":
                                        ap3.Controls.Add(CreateOptionQuotationByPrice());
                                        ap3.Name = "panelOptionQuotationByPrice";
                                        break;
                                    case "labelOptionOpens":
                                        ap3.Controls.Add(CreateOptionOpens());
                                        ap3.Name = "panelOptionOpens";
                                        break;
                                    case "labelOptionAnalyze":
                                        ap3.Controls.Add(CreateOptionAnalyze());
                                        ap3.Name = "panelOptionAnalyze";
                                        break;
                                    case "labelQueryTrade":
                                        ap3.Controls.Add(CreateQueryTrade());
                                        ap3.Name = "panelQueryTrade";
                                        break;
                                    case "labelGroupOrderBox":
                                        ap3.Controls.Add((Control)SetupOrder(ap3.Size));
                                        ap3.Name = "panelGroupOrderBox";
                                        break;
                                }
                                // The splitter for ap3 follows the same Dock rule as the other
                                // levels.
                                Splitter ap3s = new Splitter();
                                // ap3 is attached only when that first child is not a Panel. In
                                // that case it sits beside pl3[k]'s siblings inside pl2[j].
                                // Otherwise ap3 is dropped, and pl3[k], already filled in the l
                                // loop, carries the layout.
                                bool ap3Used = !(panel.Controls[i].Controls[j].Controls[k].Controls[0] is Panel);
                                if (ap3Used && ap3.Dock != DockStyle.Fill && ap3.Dock != DockStyle.None)
                                {
                                    // The splitter is added to pl2[j] before ap3, the same order
                                    // used at the top level.
                                    ap3s.Dock = ap3.Dock;
                                    pl2[j].Controls.Add(ap3s);
                                }
                                if (ap3Used)
                                    pl2[j].Controls.Add(ap3);
                                // pl2[j] joins pl[i] once for each Panel grandchild, whatever that
                                // grandchild's first child is.
                                pl[i].Controls.Add(pl2[j]);
                            }
                            else if (panel.Controls[i].Controls[j].Controls[0] is Panel)
                            {
                                // Reached when grandchild k is not a Panel but the first
                                // grandchild is. That first Panel's Name becomes the key, and
                                // pl2[j] receives the content directly.
                                string h = panel.Controls[i].Controls[j].Controls[0].Name;
                                switch (h)
                                {
                                    case "labelQuotationBoard":
                                        a = SetupQuotationBoardList(panel.Size, 0, null);
                                        pl2[j].Controls.Add(a);
                                        pl2[j].Name = "panelQuotation";
                                        break;
                                    case "labelKline":
                                        techline = SetupTechline();
                                        pl2[j].Controls.Add(techline);
                                        pl2[j].Name = "panelKline";
                                        break;
                                    case "labelWave":
                                        pl2[j].Controls.Add(SetupWAVEControl());
                                        pl2[j].Name = "panelWave";
                                        break;
                                    case "labelOrder":
                                        // The order control gets pl2[j]'s scaled size. The
                                        // quotation board in this fallback uses the template size.
                                        pl2[j].Controls.Add((Control)SetupOrder(pl2[j].Size));
                                        pl2[j].Name = "panelOrder";
                                        break;
                                    case "labelMultiOrderGrid":
                                        pl2[j].Controls.Add((Control)SetupMultiOrder());
                                        pl2[j].Name = "panelMultiOrderGrid";
                                        break;
                                    case "labelReport":
                                        pl2[j].Controls.Add(SetupReportWindow());
                                        pl2[j].Name = "panelReport";
                                        break;
                                    case "labelNews":
                                        pn = SetupPanelNews();
                                        pl2[j].Controls.Add(pn);
                                        pl2[j].Name = "panelNews";
                                        break;
                                    case "labelOptionQuotation":
                                        pl2[j].Controls.Add(SetupOptionPriceBoard());
                                        pl2[j].Name = "panelOptionQuotation";
                                        break;
                                    case "labelOptionQuotationByPrice":
                                        pl2[j].Controls.Add(CreateOptionQuotationByPrice());
                                        pl2[j].Name = "panelOptionQuotationByPrice";
                                        break;
                                    case "labelOptionOpens":
                                        pl2[j].Controls.Add(CreateOptionOpens());
                                        pl2[j].Name = "panelOptionOpens";
                                        break;
                                    case "labelOptionAnalyze":
                                        pl2[j].Controls.Add(CreateOptionAnalyze());
                                        pl2[j].Name = "panelOptionAnalyze";
                                        break;
                                    case "labelQueryTrade":
                                        pl2[j].Controls.Add(CreateQueryTrade());
                                        pl2[j].Name = "panelQueryTrade";
                                        break;
                                    case "labelGroupOrderBox":
                                        pl2[j].Controls.Add((Control)SetupOrder(pl2[j].Size));
                                        pl2[j].Name = "panelGroupOrderBox";
                                        break;
                                }
                            }
                        }
                        // The first child of template j picks p2's content. This switch runs even
                        // when that child is a Panel, and p2 is then not attached.
                        string f = panel.Controls[i].Controls[j].Controls[0].Name;
                        switch (f)
                        {
                            case "labelQuotationBoard":
                                // p2 has no parent yet, so its Size is the scaled size of template
                                // j.
                                a = SetupQuotationBoardList(p2.Size, 0, null);
                                p2.Controls.Add(a);
                                p2.Name = "panelQuotation";
                                break;
                            case "labelKline":
                                techline = SetupTechline();
                                p2.Controls.Add(techline);
                                p2.Name = "panelKline";
                                break;
                            case "labelWave":
                                p2.Controls.Add(SetupWAVEControl());
                                p2.Name = "panelWave";
                                break;
                            case "labelOrder":
                                p2.Controls.Add((Control)SetupOrder(p2.Size));
                                p2.Name = "panelOrder";
                                break;
                            case "labelMultiOrderGrid":
                                p2.Controls.Add((Control)SetupMultiOrder());
                                p2.Name = "panelMultiOrderGrid";
                                break;
                            case "labelReport":
                                p2.Controls.Add(SetupReportWindow());
                                p2.Name = "panelReport";
                                break;
                            case "labelNews":
                                pn = SetupPanelNews();
                                p2.Controls.Add(pn);
                                p2.Name = "panelNews";
                                break;
                            case "labelOptionQuotation":
                                p2.Controls.Add(SetupOptionPriceBoard());
                                p2.Name = "panelOptionQuotation";
                                break;
                            case "labelOptionQuotationByPrice":
                                p2.Controls.Add(CreateOptionQuotationByPrice());
                                p2.Name = "panelOptionQuotationByPrice";
                                break;
                            case "labelOptionOpens":
                                p2.Controls.Add(CreateOptionOpens());
                                p2.Name = "panelOptionOpens";
                                break;
                            case "labelOptionAnalyze":
                                p2.Controls.Add(CreateOptionAnalyze());
                                p2.Name = "panelOptionAnalyze";
                                break;
                            case "labelQueryTrade":
                                p2.Controls.Add(CreateQueryTrade());
                                p2.Name = "panelQueryTrade";
                                break;
                            case "labelGroupOrderBox":
                                p2.Controls.Add((Control)SetupOrder(p2.Size));
                                p2.Name = "panelGroupOrderBox";
                                break;
                        }
                        // A splitter for p2 goes into pl[i], beside p2.
                        Splitter sp2 = new Splitter();
                        // The same rule as at the other levels: p2 stands in for template j only
                        // when j's first child is a leaf control.
                        bool p2Used = !(panel.Controls[i].Controls[j].Controls[0] is Panel);
                        // The test reads pl2[j].Dock, and the splitter copies p2.Dock. Both came
                        // from template j, so they match.
                        if (p2Used && pl2[j].Dock != DockStyle.Fill && pl2[j].Dock != DockStyle.None)
                        {
                            sp2.Dock = p2.Dock;
                            pl[i].Controls.Add(sp2);
                        }
                        if (p2Used)
                            pl[i].Controls.Add(p2);

                    }
                    else
                    {
                        // Reached for each non-Panel child j. The first child of template i, which
                        // can be a different control from child j, decides pl[i]'s content.
                        string h = panel.Controls[i].Controls[0].Name;
                        switch (h)
                        {
                            case "labelQuotationBoard":
                                // As in the other fallbacks, the board is sized from the whole
                                // template, panel.Size, rather than from pl[i].
                                a = SetupQuotationBoardList(panel.Size, 0, null);
                                pl[i].Controls.Add(a);
                                pl[i].Name = "panelQuotation";
                                break;
                            case "labelKline":
                                techline = SetupTechline();
                                pl[i].Controls.Add(techline);
                                pl[i].Name = "panelKline";
                                break;
                            case "labelWave":
                                pl[i].Controls.Add(SetupWAVEControl());
                                pl[i].Name = "panelWave";
                                break;
                            case "labelOrder":
                                // The order control here gets pl[i].Size. pl[i] has no parent yet,
                                // so this is the scaled size.
                                pl[i].Controls.Add((Control)SetupOrder(pl[i].Size));
                                pl[i].Name = "panelOrder";
                                break;
                            case "labelMultiOrderGrid":
                                pl[i].Controls.Add((Control)SetupMultiOrder());
                                pl[i].Name = "panelMultiOrderGrid";
                                break;
                            case "labelReport":
                                pl[i].Controls.Add(SetupReportWindow());
                                pl[i].Name = "panelReport";
                                break;
                            case "labelNews":
                                pn = SetupPanelNews();
                                pl[i].Controls.Add(pn);
                                pl[i].Name = "panelNews";
                                break;
                            case "labelOptionQuotation":
                                pl[i].Controls.Add(SetupOptionPriceBoard());
                                pl[i].Name = "panelOptionQuotation";
                                break;
                            case "labelOptionQuotationByPrice":
                                pl[i].Controls.Add(CreateOptionQuotationByPrice());
                                pl[i].Name = "panelOptionQuotationByPrice";
                                break;
                            case "labelOptionOpens":
                                pl[i].Controls.Add(CreateOptionOpens());
                                pl[i].Name = "panelOptionOpens";
                                break;
                            case "labelOptionAnalyze":
                                pl[i].Controls.Add(CreateOptionAnalyze());
                                pl[i].Name = "panelOptionAnalyze";
                                break;
                            case "labelQueryTrade":
                                pl[i].Controls.Add(CreateQueryTrade());
                                pl[i].Name = "panelQueryTrade";
                                break;
                            case "labelGroupOrderBox":
                                pl[i].Controls.Add((Control)SetupOrder(pl[i].Size));
                                pl[i].Name = "panelGroupOrderBox";
                                break;
                        }
                    }

                }
                // Top-level splitters go straight into panelCenter, next to their panel.
                Splitter s2 = new Splitter();
                // Fill and None copies get no splitter. For example, one Left-docked copy and one
                // Fill copy give one splitter, between them.
                if (pl[i].Dock != DockStyle.Fill && pl[i].Dock != DockStyle.None)
                {
                    s2.Dock = pl[i].Dock;
                    // The splitter is added before its panel. WinForms docks controls in reverse
                    // z-order, so the panel added after it takes the outer edge and the splitter
                    // docks just inside it.
                    panelCenter.Controls.Add(s2);
                }
                // Every top-level copy is added, whatever content it got. An unmatched name leaves
                // an empty scrollable panel in the layout.
                panelCenter.Controls.Add(pl[i]);
            }
            // panelCenter is resumed before the form, so the form's layout pass sees the finished
            // docking of panelCenter's children.
            panelCenter.ResumeLayout();
            ResumeLayout();

        }
        /// <summary>
        /// Closed handler for a form whose first control is a QuotationBoardControl. The cast
        /// throws InvalidCastException if Controls[0] has another type, and the indexer throws if
        /// the form has no controls. The board is taken out of the closing form and put back into
        /// panelCenter.
        /// </summary>
        private void frm_Closed(object sender, EventArgs e)
        {
            Form f = (Form)sender;
            QuotationBoardControl qbc = (QuotationBoardControl)f.Controls[0];
            for (int i = 0; i < panelCenter.Controls.Count; i++)
            {
                // Only Panel children of panelCenter are walked. The debug output names the type of
                // any other child, such as a Splitter.
                if (panelCenter.Controls[i] is Panel)
                {
                    // FindQbc only walks and writes debug lines, so panelCenter's children are the
                    // same after this loop as before it.
                    FindQbc(panelCenter.Controls[i], qbc);
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine(panelCenter.Controls[i].GetType().ToString());
                }
            }
            qbc.Dock = DockStyle.Fill;//qbc添加到pCenter后默认是none
            // A control has only one parent, so this Add also removes qbc from the closing form's
            // Controls. It is added after every panel and splitter already in panelCenter.
            panelCenter.Controls.Add(qbc);

        }
        //添加递归
        private void FindQbc(Control c, QuotationBoardControl qbc)
        {
            // The walk recurses through nested panels and writes to the debug output the type of
            // each non-Panel control it finds. It does not change the tree, and the qbc argument
            // is only passed down.
            for (int i = 0; i < c.Controls.Count; i++)
            {
                // An exact type test: a subclass of Panel is logged here, not descended into,
                // unlike the is test used in frm_Closed and SetupLayout.
                if (c.Controls[i].GetType() == typeof(Panel))
                {
                    // Recursion depth follows the nesting of the panels. For SetupLayout's output
                    // that is at most four Panel levels below panelCenter.
                    FindQbc(c.Controls[i], qbc);
                }
                else
                {
                    // Splitters and content controls both reach this line. Only their type name is
                    // written, and they are left in place.
                    System.Diagnostics.Debug.WriteLine(c.Controls[i].GetType().ToString());
                }
            }
        }
    }
}
