/*
 * Rebuilds the option board's layout from the check marks on contextMenuOptionPanel.
 * InitializeControl first detaches all 21 column panels, the header row and the caption strip. It
 * then creates new panels for checked columns at one shared width, collapses unchecked ones to
 * width 0, and packs them left to right with a running offset. Header labels are built in a new
 * panelTitle with the same widths and offsets, and the call, strike and put captions are sized
 * from sums of those widths. The existing per-row label arrays move into the new panels,
 * SetupColors recolours the new controls, and everything is reattached with panelGoods last.
 * m_Click resizes the same panels and headers by menu position, so both rely on the order call
 * 0–9, strike 10, put 11–20.
 */
#region 引用空間


using System;
using Jalnotec.Common;
using System.Windows.Forms;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.UI;
using System.Drawing;

#endregion

namespace Jalnotec.UI
{
    public partial class OptionPriceBoard : System.Windows.Forms.UserControl, IGrid
    {
                /// <summary>
                /// Rebuilds the whole board from the checked state of contextMenuOptionPanel. Every
                /// column gets changeWidth pixels, and the columns are packed left to right with no
                /// gaps. Menu items 0–9 are the call (buy) columns, 10 is the strike column, and
                /// 11–20 are the put (sell) columns. The items must stay in this order, because
                /// every section below looks them up by fixed index.
                /// </summary>
                private void InitializeControl(int changeWidth)
                {
                        // Positions below are set in client coordinates, which shift with the
                        // scroll offset, so the scroll position is pinned first so that the
                        // computed Tops and Lefts line up with panelGoods.
                        AutoScrollPosition = panelGoods.Location;
                        // Everything is detached from the control before rebuilding. The closing
                        // block re-adds it all in one fixed order, so nothing is attached twice.
                        Controls.Remove(panelSellHighPrice);
                        Controls.Remove(panelSellLowPrice);
                        Controls.Remove(panelSellFillAllAmount);
                        Controls.Remove(panelSellFillAmount);
                        Controls.Remove(panelSellUpDownPrice);
                        Controls.Remove(panelSellFillPrice);
                        Controls.Remove(panelSellBailSalePrice);
                        Controls.Remove(panelSellBailBuyPrice);
                        Controls.Remove(panelSellProfitLossPoint);
                        // panelName is the strike column between the call and put sides. Like
                        // every other column panel it is detached here and reattached near the
                        // end, even when its menu item is unchecked.
                        Controls.Remove(panelName);
                        Controls.Remove(panelBuyFillAllAmount);
                        Controls.Remove(panelBuyFillAmount);
                        Controls.Remove(panelBuyUpDownPrice);
                        Controls.Remove(panelBuyFillPrice);
                        Controls.Remove(panelBuyBailSalePrice);
                        Controls.Remove(panelBuyBailBuyPrice);
                        Controls.Remove(panelBuyHighPrice);
                        Controls.Remove(panelBuyLowPrice);
                        Controls.Remove(panelBuyProfitLossPoint);
                        // The old panelTitle is detached here, and the field receives a new Panel
                        // further down. This old object is therefore not reattached, and its
                        // header labels are cleared by the loop after the caption block.
                        Controls.Remove(panelTitle);
                        // The two picture columns come off after the header row, but the re-add
                        // block near the end puts them among the other column panels. Removal
                        // order does not affect where anything ends up, because every panel gets
                        // an explicit Left and Top.
                        Controls.Remove(this.panelBuyChangeStock);
                        // Once this removal is done, no column panel is a child of the control
                        // while the new ones are built below.
                        Controls.Remove(panelSellChangeStock);
                        // The three caption labels come off the old describe panel before the
                        // panel is replaced, and they are re-added to the new one at the end.
                        panelTitleDescribe.Controls.Remove(this.titleSell);
                        panelTitleDescribe.Controls.Remove(this.titleDescribe);
                        panelTitleDescribe.Controls.Remove(this.titleBuy);
                        // With the captions taken off it, the old caption strip is detached. The
                        // field then receives a new Panel, so this object is not reattached.
                        Controls.Remove(this.panelTitleDescribe);

                        // The foreach casts each child of panelTitle to Label. The header panel
                        // must therefore hold only labels, or the cast throws
                        // InvalidCastException, which this method does not catch.
                        foreach (Label label in this.panelTitle.Controls)
                        {
                                this.panelTitle.Controls.Remove(label);
                        }

                        // Width is the same for every visible column. Example: with changeWidth =
                        // 60 and 5 call, 1 strike and 5 put columns checked, the rows span 11 × 60
                        // = 660 pixels.
                        int tempWidth = changeWidth;

                        // Display style is reset and colours are reapplied before any new panel or
                        // label exists. SetupColors runs again at the end, once the new controls
                        // are in place.
                        mDisplayStyle = DisplayStyles.Default;
                        // mDisplayStyle is reset before ChangeColor runs, so ChangeColor runs with
                        // the default style already in place. SetupColors applies the colour
                        // fields ChangeColor leaves to the new controls at the end, the same
                        // ChangeColor-then-SetupColors order ChangeDisplayColors uses.
                        ChangeColor();
                        //最上方顯示title
                        panelTitleDescribe = new System.Windows.Forms.Panel();
                        panelTitleDescribe.Name = "panelTitleDescribe";
                        // Docking to the top means the layout engine, not the Top and Left set
                        // below, decides where this strip finally sits. Those two values still
                        // feed panelTitle.Top, which is computed before the strip has a parent.
                        panelTitleDescribe.Dock = System.Windows.Forms.DockStyle.Top;
                        // The caption strip and the header row both take mTitleHeight, so the two
                        // bands above the data columns are the same height.
                        panelTitleDescribe.Height = mTitleHeight;
                        // Example: with panelGoods at Top 0 and Height 29 and BorderWidth 1, this
                        // gives 30, the value panelTitle.Top is computed from.
                        panelTitleDescribe.Top = this.panelGoods.Top + this.panelGoods.Height + BorderWidth;
                        panelTitleDescribe.Left = BorderWidth;

                        // A new header panel replaces the field. It has no Dock, so its place is
                        // fixed by the Top and Left below, and every header label built further
                        // down goes into this new object.
                        panelTitle = new System.Windows.Forms.Panel();
                        panelTitle.Name = "panelTitle";
                        // The header row is mTitleHeight tall, the same height each header label
                        // below receives, so a label fills its row exactly.
                        panelTitle.Height = mTitleHeight;
                        // The header row sits one border below the caption strip, and the data
                        // columns sit one border below the header row.
                        panelTitle.Top = panelTitleDescribe.Top + panelTitleDescribe.Height + BorderWidth;
                        // panelTitle starts at the same x as the first data column, so a header at
                        // x inside it lines up with a column at x + BorderWidth. With BorderWidth
                        // 1 and width 60, header k at 60k sits over column k at 1 + 60k.
                        panelTitle.Left = BorderWidth;

                        // Example: with the caption strip at Top 30 and height 20, BorderWidth 1
                        // and mTitleHeight 20, panelTitle.Top = 51 and mColumnTop = 51 + 20 + 1 =
                        // 72.
                        this.mColumnTop = panelTitle.Height + panelTitle.Top + this.BorderWidth;

                        // tempLeft is a running x offset. Each column adds its own width, and an
                        // unchecked column has width 0, so the next checked column moves left into
                        // its place.
                        int tempLeft = 0;
                        #region 買方欄
                        // A checked column gets a fresh panel. An unchecked one keeps its old
                        // panel object with Width 0, so the width sums and the Controls.Add calls
                        // further down still have a non-null panel to work with.
                        if (this.contextMenuOptionPanel.MenuItems[0].Checked)
                        {
                                // A checked column gets a new Panel, and the old panel object for
                                // this column is dropped. The row labels it held move into the new
                                // panel in the row loop, because adding a control to another
                                // parent takes it off its old one.
                                this.panelBuyBailBuyPrice = new System.Windows.Forms.Panel();
                                this.panelBuyBailBuyPrice.Name = "panelBuyBailBuyPrice";
                                // tempWidth is changeWidth, so every checked column is the same
                                // width. A caller passing 0 gets a board whose visible columns are
                                // all zero wide.
                                this.panelBuyBailBuyPrice.Width = tempWidth;
                                // All columns share mColumnHeight and mColumnTop, so they line up
                                // as one table. A row label placed below mColumnHeight inside the
                                // panel is clipped by it.
                                this.panelBuyBailBuyPrice.Height = mColumnHeight;
                                // mColumnTop was computed just above from panelTitle, so every
                                // column starts one border below the header row.
                                this.panelBuyBailBuyPrice.Top = mColumnTop;
                                // With BorderWidth 1 the first call column starts at x = 1. That 1
                                // is carried into tempLeft, so every later column is offset by it
                                // too.
                                this.panelBuyBailBuyPrice.Left = BorderWidth;
                                // panel_Resize is attached only to panels created here. A hidden
                                // column keeps the handlers from earlier builds.
                                this.panelBuyBailBuyPrice.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                // The hidden branch reads the existing field, so each column panel
                                // field must already hold an object before the first call, or this
                                // line throws NullReferenceException. The panel also keeps its old
                                // Left and Top.
                                this.panelBuyBailBuyPrice.Width = 0;
                                Controls.Remove(this.panelBuyBailBuyPrice);
                        }
                        // The first column starts at BorderWidth, which is why this offset, unlike
                        // the ones after it, includes the border.
                        tempLeft = BorderWidth + panelBuyBailBuyPrice.Width;
                        // Every later column tests the next menu index the same way. With
                        // BorderWidth 1 and width 60, tempLeft is 61 here, or 1 if the first
                        // column is hidden.
                        if (this.contextMenuOptionPanel.MenuItems[1].Checked)
                        {
                                this.panelBuyBailSalePrice = new System.Windows.Forms.Panel();
                                this.panelBuyBailSalePrice.Name = "panelBuyBailSalePrice";
                                this.panelBuyBailSalePrice.Width = tempWidth;
                                this.panelBuyBailSalePrice.Height = mColumnHeight;
                                this.panelBuyBailSalePrice.Top = mColumnTop;
                                // Left takes the running offset: 61 when the first column is
                                // visible at width 60, so this panel sits against it with no gap.
                                this.panelBuyBailSalePrice.Left = tempLeft;
                                this.panelBuyBailSalePrice.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                // The column keeps its place in the sequence with Width 0, so the
                                // column after it starts where this one would have started.
                                this.panelBuyBailSalePrice.Width = 0;
                                Controls.Remove(this.panelBuyBailSalePrice);
                        }
                        // Example: with this column hidden, the addition is 0 and tempLeft stays
                        // 61, so the fill-price column below takes x = 61 instead of 121.
                        tempLeft = tempLeft + panelBuyBailSalePrice.Width;
                        if (this.contextMenuOptionPanel.MenuItems[2].Checked)
                        {
                                this.panelBuyFillPrice = new System.Windows.Forms.Panel();
                                this.panelBuyFillPrice.Name = "panelBuyFillPrice";
                                this.panelBuyFillPrice.Width = tempWidth;
                                this.panelBuyFillPrice.Height = mColumnHeight;
                                this.panelBuyFillPrice.Top = mColumnTop;
                                // With every earlier column visible at 60 and BorderWidth 1, this
                                // Left is 121. Each hidden earlier column moves it 60 to the left.
                                this.panelBuyFillPrice.Left = tempLeft;
                                this.panelBuyFillPrice.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelBuyFillPrice.Width = 0;
                                Controls.Remove(this.panelBuyFillPrice);
                        }
                        // This brings tempLeft to 181, the right edge of the third call column
                        // when the first three are all visible at 60.
                        tempLeft = tempLeft + panelBuyFillPrice.Width;
                        if (this.contextMenuOptionPanel.MenuItems[3].Checked)
                        {
                                this.panelBuyUpDownPrice = new System.Windows.Forms.Panel();
                                this.panelBuyUpDownPrice.Name = "panelBuyUpDownPrice";
                                this.panelBuyUpDownPrice.Width = tempWidth;
                                this.panelBuyUpDownPrice.Height = mColumnHeight;
                                this.panelBuyUpDownPrice.Top = mColumnTop;
                                // Left is 181 with the first three columns visible. Because of the
                                // running sum, the Lefts are only correct if these blocks run in
                                // menu order.
                                this.panelBuyUpDownPrice.Left = tempLeft;
                                this.panelBuyUpDownPrice.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelBuyUpDownPrice.Width = 0;
                                Controls.Remove(this.panelBuyUpDownPrice);
                        }
                        // This brings tempLeft to 241 with all four call columns so far visible,
                        // or to 181 if exactly one of them is hidden.
                        tempLeft = tempLeft + panelBuyUpDownPrice.Width;
                        if (this.contextMenuOptionPanel.MenuItems[4].Checked)
                        {
                                this.panelBuyFillAmount = new System.Windows.Forms.Panel();
                                this.panelBuyFillAmount.Name = "panelBuyFillAmount";
                                this.panelBuyFillAmount.Width = tempWidth;
                                this.panelBuyFillAmount.Height = mColumnHeight;
                                this.panelBuyFillAmount.Top = mColumnTop;
                                // For the fifth call column, Left is 1 + 4 × 60 = 241 when the
                                // four before it are visible.
                                this.panelBuyFillAmount.Left = tempLeft;
                                this.panelBuyFillAmount.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelBuyFillAmount.Width = 0;
                                Controls.Remove(this.panelBuyFillAmount);
                        }
                        // tempLeft advances to 301 with five visible columns. A hidden one
                        // contributes nothing, because its width was set to 0 above.
                        tempLeft = tempLeft + panelBuyFillAmount.Width;
                        if (this.contextMenuOptionPanel.MenuItems[5].Checked)
                        {
                                this.panelBuyFillAllAmount = new System.Windows.Forms.Panel();
                                this.panelBuyFillAllAmount.Name = "panelBuyFillAllAmount";
                                this.panelBuyFillAllAmount.Width = tempWidth;
                                this.panelBuyFillAllAmount.Height = mColumnHeight;
                                this.panelBuyFillAllAmount.Top = mColumnTop;
                                // Left for the sixth call column is 301 when all earlier columns
                                // are visible, following the 1 + k × 60 pattern for menu index k.
                                this.panelBuyFillAllAmount.Left = tempLeft;
                                this.panelBuyFillAllAmount.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelBuyFillAllAmount.Width = 0;
                                Controls.Remove(this.panelBuyFillAllAmount);
                        }
                        // This brings tempLeft to 361, the right edge of the sixth call column in
                        // the all-visible case.
                        tempLeft = tempLeft + panelBuyFillAllAmount.Width;
                        if (this.contextMenuOptionPanel.MenuItems[6].Checked)
                        {
                                this.panelBuyHighPrice = new System.Windows.Forms.Panel();
                                this.panelBuyHighPrice.Name = "panelBuyHighPrice";
                                this.panelBuyHighPrice.Width = tempWidth;
                                this.panelBuyHighPrice.Height = mColumnHeight;
                                this.panelBuyHighPrice.Top = mColumnTop;
                                // Left for the seventh call column is 361 when everything before
                                // it is visible. Each addition reads the width just set, so a
                                // column given 0 by its else branch adds nothing.
                                this.panelBuyHighPrice.Left = tempLeft;
                                this.panelBuyHighPrice.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelBuyHighPrice.Width = 0;
                                Controls.Remove(this.panelBuyHighPrice);
                        }
                        // This brings tempLeft to 421 after the seventh call column, with every
                        // column visible at 60.
                        tempLeft = tempLeft + panelBuyHighPrice.Width;
                        if (this.contextMenuOptionPanel.MenuItems[7].Checked)
                        {
                                this.panelBuyLowPrice = new System.Windows.Forms.Panel();
                                this.panelBuyLowPrice.Name = "panelBuyLowPrice";
                                this.panelBuyLowPrice.Width = tempWidth;
                                this.panelBuyLowPrice.Height = mColumnHeight;
                                this.panelBuyLowPrice.Top = mColumnTop;
                                // The eighth call column starts at 421 in the all-visible case.
                                this.panelBuyLowPrice.Left = tempLeft;
                                this.panelBuyLowPrice.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelBuyLowPrice.Width = 0;
                                Controls.Remove(this.panelBuyLowPrice);
                        }
                        // This brings tempLeft to 481 after the eighth call column, or 60 less for
                        // each hidden column before it.
                        tempLeft = tempLeft + panelBuyLowPrice.Width;
                        if (this.contextMenuOptionPanel.MenuItems[8].Checked)
                        {
                                this.panelBuyProfitLossPoint = new System.Windows.Forms.Panel();
                                this.panelBuyProfitLossPoint.Name = "panelBuyProfitLossPoint";
                                this.panelBuyProfitLossPoint.Width = tempWidth;
                                this.panelBuyProfitLossPoint.Height = mColumnHeight;
                                this.panelBuyProfitLossPoint.Top = mColumnTop;
                                // The ninth call column starts at 481 when all earlier columns are
                                // at 60.
                                this.panelBuyProfitLossPoint.Left = tempLeft;
                                this.panelBuyProfitLossPoint.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelBuyProfitLossPoint.Width = 0;
                                Controls.Remove(this.panelBuyProfitLossPoint);
                        }
                        // This brings tempLeft to 541 after the ninth call column in the
                        // all-visible case.
                        tempLeft = tempLeft + panelBuyProfitLossPoint.Width;
                        // Menu index 9 is the call picture column, the last call column and the
                        // one next to the strike. Its row labels are the labelCall array.
                        if (this.contextMenuOptionPanel.MenuItems[9].Checked)
                        {
                                this.panelBuyChangeStock = new System.Windows.Forms.Panel();
                                this.panelBuyChangeStock.Name = "panelBuyChangeStock";
                                this.panelBuyChangeStock.Width = tempWidth;
                                this.panelBuyChangeStock.Height = mColumnHeight;
                                this.panelBuyChangeStock.Top = mColumnTop;
                                // The call picture column starts at 541 when all call columns are
                                // visible at 60.
                                this.panelBuyChangeStock.Left = tempLeft;
                                this.panelBuyChangeStock.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelBuyChangeStock.Width = 0;
                                Controls.Remove(this.panelBuyChangeStock);
                        }
                        // This brings tempLeft to 601 with all ten call columns visible, ten
                        // columns of 60 from x = 1, and the strike column starts there.
                        tempLeft = tempLeft + panelBuyChangeStock.Width;
                        #endregion
                        #region 描述欄位
                        // The strike column sits between the last call column and the first put
                        // column. That is the middle of the board.
                        if (this.contextMenuOptionPanel.MenuItems[10].Checked)
                        {
                                // The strike column is built like the data columns, from menu
                                // index 10, with the same width as every other visible column.
                                this.panelName = new System.Windows.Forms.Panel();
                                this.panelName.Name = "panelName";
                                this.panelName.Width = tempWidth;
                                this.panelName.Height = mColumnHeight;
                                this.panelName.Top = mColumnTop;
                                // Left is 601 when all ten call columns are visible. Hiding call
                                // columns pulls the strike column left, so its x depends on how
                                // many call columns show.
                                this.panelName.Left = tempLeft;
                                this.panelName.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelName.Width = 0;
                                Controls.Remove(this.panelName);
                        }
                        // This brings tempLeft to 661 after the strike column in the all-visible
                        // case, which is where the put side begins.
                        tempLeft = tempLeft + panelName.Width;
                        #endregion
                        #region 賣方欄
                        // The put side mirrors the call side. Its picture column comes first, next
                        // to the strike, while on the call side it comes last.
                        if (this.contextMenuOptionPanel.MenuItems[11].Checked)
                        {
                                this.panelSellChangeStock = new System.Windows.Forms.Panel();
                                this.panelSellChangeStock.Name = "panelSellChangeStock";
                                this.panelSellChangeStock.Width = tempWidth;
                                this.panelSellChangeStock.Height = mColumnHeight;
                                this.panelSellChangeStock.Top = mColumnTop;
                                // The put picture column starts at 661 when everything before it
                                // is visible, directly after the strike.
                                this.panelSellChangeStock.Left = tempLeft;
                                this.panelSellChangeStock.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelSellChangeStock.Width = 0;
                                Controls.Remove(this.panelSellChangeStock);
                        }
                        // This brings tempLeft to 721 after the put picture column, with all
                        // columns visible at 60.
                        tempLeft = tempLeft + panelSellChangeStock.Width;
                        if (this.contextMenuOptionPanel.MenuItems[12].Checked)
                        {
                                this.panelSellBailBuyPrice = new System.Windows.Forms.Panel();
                                this.panelSellBailBuyPrice.Name = "panelSellBailBuyPrice";
                                this.panelSellBailBuyPrice.Width = tempWidth;
                                this.panelSellBailBuyPrice.Height = mColumnHeight;
                                this.panelSellBailBuyPrice.Top = mColumnTop;
                                // The column for menu index 12 starts at 721 in the all-visible
                                // case.
                                this.panelSellBailBuyPrice.Left = tempLeft;
                                this.panelSellBailBuyPrice.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelSellBailBuyPrice.Width = 0;
                                Controls.Remove(this.panelSellBailBuyPrice);
                        }
                        // This brings tempLeft to 781 after menu index 12 in the all-visible case.
                        tempLeft = tempLeft + panelSellBailBuyPrice.Width;
                        if (this.contextMenuOptionPanel.MenuItems[13].Checked)
                        {
                                this.panelSellBailSalePrice = new System.Windows.Forms.Panel();
                                this.panelSellBailSalePrice.Name = "panelSellBailSalePrice";
                                this.panelSellBailSalePrice.Width = tempWidth;
                                this.panelSellBailSalePrice.Height = mColumnHeight;
                                this.panelSellBailSalePrice.Top = mColumnTop;
                                // Menu index 13 starts at 781 when every earlier column is at 60.
                                this.panelSellBailSalePrice.Left = tempLeft;
                                this.panelSellBailSalePrice.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelSellBailSalePrice.Width = 0;
                                Controls.Remove(this.panelSellBailSalePrice);
                        }
                        // This brings tempLeft to 841 after menu index 13, with nothing hidden.
                        tempLeft = tempLeft + panelSellBailSalePrice.Width;
                        if (this.contextMenuOptionPanel.MenuItems[14].Checked)
                        {
                                this.panelSellFillPrice = new System.Windows.Forms.Panel();
                                this.panelSellFillPrice.Name = "panelSellFillPrice";
                                this.panelSellFillPrice.Width = tempWidth;
                                this.panelSellFillPrice.Height = mColumnHeight;
                                this.panelSellFillPrice.Top = mColumnTop;
                                // Menu index 14 starts at 841, which is 1 + 14 × 60, when nothing
                                // before it is hidden.
                                this.panelSellFillPrice.Left = tempLeft;
                                this.panelSellFillPrice.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelSellFillPrice.Width = 0;
                                Controls.Remove(this.panelSellFillPrice);
                        }
                        // This brings tempLeft to 901 after menu index 14 in the all-visible case.
                        tempLeft = tempLeft + panelSellFillPrice.Width;
                        if (this.contextMenuOptionPanel.MenuItems[15].Checked)
                        {
                                this.panelSellUpDownPrice = new System.Windows.Forms.Panel();
                                this.panelSellUpDownPrice.Name = "panelSellUpDownPrice";
                                this.panelSellUpDownPrice.Width = tempWidth;
                                this.panelSellUpDownPrice.Height = mColumnHeight;
                                this.panelSellUpDownPrice.Top = mColumnTop;
                                // Menu index 15 starts at 901 in the all-visible case.
                                this.panelSellUpDownPrice.Left = tempLeft;
                                this.panelSellUpDownPrice.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelSellUpDownPrice.Width = 0;
                                Controls.Remove(this.panelSellUpDownPrice);
                        }
                        // This brings tempLeft to 961 after menu index 15, or 60 less for each
                        // hidden column before it.
                        tempLeft = tempLeft + panelSellUpDownPrice.Width;
                        if (this.contextMenuOptionPanel.MenuItems[16].Checked)
                        {
                                this.panelSellFillAmount = new System.Windows.Forms.Panel();
                                this.panelSellFillAmount.Name = "panelSellFillAmount";
                                this.panelSellFillAmount.Width = tempWidth;
                                this.panelSellFillAmount.Height = mColumnHeight;
                                this.panelSellFillAmount.Top = mColumnTop;
                                // Menu index 16 starts at 961 when all earlier columns are
                                // visible.
                                this.panelSellFillAmount.Left = tempLeft;
                                this.panelSellFillAmount.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelSellFillAmount.Width = 0;
                                Controls.Remove(this.panelSellFillAmount);
                        }
                        // This brings tempLeft to 1021 after menu index 16 in the all-visible
                        // case.
                        tempLeft = tempLeft + panelSellFillAmount.Width;
                        if (this.contextMenuOptionPanel.MenuItems[17].Checked)
                        {
                                this.panelSellFillAllAmount = new System.Windows.Forms.Panel();
                                this.panelSellFillAllAmount.Name = "panelSellFillAllAmount";
                                this.panelSellFillAllAmount.Width = tempWidth;
                                this.panelSellFillAllAmount.Height = mColumnHeight;
                                this.panelSellFillAllAmount.Top = mColumnTop;
                                // Menu index 17 starts at 1021 in the all-visible case.
                                this.panelSellFillAllAmount.Left = tempLeft;
                                this.panelSellFillAllAmount.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelSellFillAllAmount.Width = 0;
                                Controls.Remove(this.panelSellFillAllAmount);
                        }
                        // This brings tempLeft to 1081 after menu index 17, with nothing hidden.
                        tempLeft = tempLeft + panelSellFillAllAmount.Width;
                        if (this.contextMenuOptionPanel.MenuItems[18].Checked)
                        {
                                this.panelSellHighPrice = new System.Windows.Forms.Panel();
                                this.panelSellHighPrice.Name = "panelSellHighPrice";
                                this.panelSellHighPrice.Width = tempWidth;
                                this.panelSellHighPrice.Height = mColumnHeight;
                                this.panelSellHighPrice.Top = mColumnTop;
                                // Menu index 18 starts at 1081, which is 1 + 18 × 60, when all
                                // earlier columns are visible.
                                this.panelSellHighPrice.Left = tempLeft;
                                this.panelSellHighPrice.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelSellHighPrice.Width = 0;
                                Controls.Remove(this.panelSellHighPrice);
                        }
                        // This brings tempLeft to 1141 after menu index 18 in the all-visible
                        // case.
                        tempLeft = tempLeft + panelSellHighPrice.Width;
                        if (this.contextMenuOptionPanel.MenuItems[19].Checked)
                        {
                                this.panelSellLowPrice = new System.Windows.Forms.Panel();
                                this.panelSellLowPrice.Name = "panelSellLowPrice";
                                this.panelSellLowPrice.Width = tempWidth;
                                this.panelSellLowPrice.Height = mColumnHeight;
                                this.panelSellLowPrice.Top = mColumnTop;
                                // Menu index 19 starts at 1141 in the all-visible case.
                                this.panelSellLowPrice.Left = tempLeft;
                                this.panelSellLowPrice.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelSellLowPrice.Width = 0;
                                Controls.Remove(this.panelSellLowPrice);
                        }
                        // This brings tempLeft to 1201 after menu index 19, the start of the last
                        // put column.
                        tempLeft = tempLeft + panelSellLowPrice.Width;
                        // Index 20 is the highest menu index read, so contextMenuOptionPanel needs
                        // at least 21 items. With fewer, MenuItems[20] throws
                        // ArgumentOutOfRangeException.
                        if (this.contextMenuOptionPanel.MenuItems[20].Checked)
                        {
                                this.panelSellProfitLossPoint = new System.Windows.Forms.Panel();
                                this.panelSellProfitLossPoint.Name = "panelSellProfitLossPoint";
                                this.panelSellProfitLossPoint.Width = tempWidth;
                                this.panelSellProfitLossPoint.Height = mColumnHeight;
                                this.panelSellProfitLossPoint.Top = mColumnTop;
                                // The last column starts at 1201, so with all 21 columns visible
                                // at 60 the data area runs from x = 1 to x = 1261.
                                this.panelSellProfitLossPoint.Left = tempLeft;
                                this.panelSellProfitLossPoint.Resize += new EventHandler(panel_Resize);
                        }
                        else
                        {
                                this.panelSellProfitLossPoint.Width = 0;
                                // No offset is advanced after the last put column because nothing
                                // is placed to its right.
                                Controls.Remove(this.panelSellProfitLossPoint);
                        }
                        #endregion
                        // Header labels are placed inside panelTitle, so they start at x = 0, not
                        // at BorderWidth as the data panels do.
                        int title_Left = 0;
                        // The header row takes the full board width from totalWidth. The widths
                        // here are not summed up.
                        panelTitle.Width = totalWidth;
                        #region 買方title
                        // Headers are built after the data panels because each header copies its
                        // panel's width. A hidden column gives a zero-width header that adds
                        // nothing to title_Left.
                        if (this.contextMenuOptionPanel.MenuItems[0].Checked)
                        {
                                // A checked header gets a new Label. The previous label stays
                                // behind with the old panelTitle, which was detached at the top
                                // and is not reattached.
                                this.titleBuyBailBuyPrice = new System.Windows.Forms.Label();
                                this.titleBuyBailBuyPrice.Name = "titleBuyBailBuyPrice";
                                // The header copies the width just given to its column panel, 60
                                // in the running example, so header and column stay the same
                                // width.
                                this.titleBuyBailBuyPrice.Width = panelBuyBailBuyPrice.Width;
                                this.titleBuyBailBuyPrice.Height = mTitleHeight;
                                // Top is 0 because the label's coordinates are inside panelTitle,
                                // whose own Top places the whole header row.
                                this.titleBuyBailBuyPrice.Top = 0;
                                // The first header starts at 0. Each later header takes the
                                // running title_Left, the same running-sum pattern used for the
                                // panels.
                                this.titleBuyBailBuyPrice.Left = title_Left;
                                // Header text goes through LocalString, so these keys must match
                                // the entries in the localisation table.
                                this.titleBuyBailBuyPrice.Text = LocalString.GetString("委買價");
                                // titleFont is shared by every header and caption label built
                                // here, while the row labels use contentFont.
                                this.titleBuyBailBuyPrice.Font = titleFont;
                                // Price and quantity headers are right-aligned, matching the
                                // right-aligned row labels set in the row loop.
                                this.titleBuyBailBuyPrice.TextAlign = ContentAlignment.MiddleRight;
                                // The header goes into the new panelTitle, which is attached to
                                // the control only near the end of the method.
                                this.panelTitle.Controls.Add(titleBuyBailBuyPrice);
                        }
                        else
                        {
                                // The hidden branch reads the existing title field, so each header
                                // field must already hold a label before the first call. Setting
                                // its Width to 0 is what keeps title_Left from moving.
                                this.titleBuyBailBuyPrice.Width = 0;
                                this.panelTitle.Controls.Remove(titleBuyBailBuyPrice);
                        }
                        // This brings title_Left to 60 after the first header in the running
                        // example, or leaves it at 0 if that header is hidden.
                        title_Left = title_Left + titleBuyBailBuyPrice.Width;

                        if (this.contextMenuOptionPanel.MenuItems[1].Checked)
                        {
                                this.titleBuyBailSalePrice = new System.Windows.Forms.Label();
                                this.titleBuyBailSalePrice.Name = "titleBuyBailSalePrice";
                                this.titleBuyBailSalePrice.Width = panelBuyBailSalePrice.Width;
                                this.titleBuyBailSalePrice.Height = mTitleHeight;
                                this.titleBuyBailSalePrice.Top = 0;
                                // The second header's x is 60 when the first is visible. That
                                // matches the second panel at 61 once panelTitle's Left of 1 is
                                // added.
                                this.titleBuyBailSalePrice.Left = title_Left;
                                this.titleBuyBailSalePrice.Text = LocalString.GetString("委賣價");
                                this.titleBuyBailSalePrice.Font = titleFont;
                                this.titleBuyBailSalePrice.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleBuyBailSalePrice);
                        }
                        else
                        {
                                this.titleBuyBailSalePrice.Width = 0;
                                this.panelTitle.Controls.Remove(titleBuyBailSalePrice);
                        }
                        // This brings title_Left to 120 after two visible headers.
                        title_Left = title_Left + titleBuyBailSalePrice.Width;

                        if (this.contextMenuOptionPanel.MenuItems[2].Checked)
                        {
                                this.titleBuyFillPrice = new System.Windows.Forms.Label();
                                this.titleBuyFillPrice.Name = "titleBuyFillPrice";
                                this.titleBuyFillPrice.Width = panelBuyFillPrice.Width;
                                this.titleBuyFillPrice.Height = mTitleHeight;
                                this.titleBuyFillPrice.Top = 0;
                                // The third header sits at 120, over the panel at 121.
                                this.titleBuyFillPrice.Left = title_Left;
                                this.titleBuyFillPrice.Text = LocalString.GetString("成交價");
                                this.titleBuyFillPrice.Font = titleFont;
                                this.titleBuyFillPrice.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleBuyFillPrice);
                        }
                        else
                        {
                                this.titleBuyFillPrice.Width = 0;
                                this.panelTitle.Controls.Remove(titleBuyFillPrice);
                        }
                        // This brings title_Left to 180 with the first three headers visible.
                        title_Left = title_Left + titleBuyFillPrice.Width;

                        if (this.contextMenuOptionPanel.MenuItems[3].Checked)
                        {
                                this.titleBuyUpDownPrice = new System.Windows.Forms.Label();
                                this.titleBuyUpDownPrice.Name = "titleBuyUpDownPrice";
                                this.titleBuyUpDownPrice.Width = panelBuyUpDownPrice.Width;
                                this.titleBuyUpDownPrice.Height = mTitleHeight;
                                this.titleBuyUpDownPrice.Top = 0;
                                // The fourth header sits at 180 when the first three are visible.
                                this.titleBuyUpDownPrice.Left = title_Left;
                                this.titleBuyUpDownPrice.Text = LocalString.GetString("漲跌價");
                                this.titleBuyUpDownPrice.Font = titleFont;
                                this.titleBuyUpDownPrice.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleBuyUpDownPrice);
                        }
                        else
                        {
                                this.titleBuyUpDownPrice.Width = 0;
                                this.panelTitle.Controls.Remove(titleBuyUpDownPrice);
                        }
                        title_Left = title_Left + titleBuyUpDownPrice.Width;

                        if (this.contextMenuOptionPanel.MenuItems[4].Checked)
                        {
                                this.titleBuyFillAmount = new System.Windows.Forms.Label();
                                this.titleBuyFillAmount.Name = "titleBuyFillAmount";
                                this.titleBuyFillAmount.Width = panelBuyFillAmount.Width;
                                this.titleBuyFillAmount.Height = mTitleHeight;
                                this.titleBuyFillAmount.Top = 0;
                                this.titleBuyFillAmount.Left = title_Left;
                                this.titleBuyFillAmount.Text = LocalString.GetString("單量");
                                this.titleBuyFillAmount.Font = titleFont;
                                this.titleBuyFillAmount.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleBuyFillAmount);
                        }
                        else
                        {
                                this.titleBuyFillAmount.Width = 0;
                                this.panelTitle.Controls.Remove(titleBuyFillAmount);
                        }
                        title_Left = title_Left + titleBuyFillAmount.Width;

                        if (this.contextMenuOptionPanel.MenuItems[5].Checked)
                        {
                                this.titleBuyFillAllAmount = new System.Windows.Forms.Label();
                                this.titleBuyFillAllAmount.Name = "titleBuyFillAllAmount";
                                this.titleBuyFillAllAmount.Width = panelBuyFillAllAmount.Width;
                                this.titleBuyFillAllAmount.Height = mTitleHeight;
                                this.titleBuyFillAllAmount.Top = 0;
                                this.titleBuyFillAllAmount.Left = title_Left;
                                this.titleBuyFillAllAmount.Text = LocalString.GetString("總量");
                                this.titleBuyFillAllAmount.Font = titleFont;
                                this.titleBuyFillAllAmount.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleBuyFillAllAmount);
                        }
                        else
                        {
                                this.titleBuyFillAllAmount.Width = 0;
                                this.panelTitle.Controls.Remove(titleBuyFillAllAmount);
                        }
                        title_Left = title_Left + titleBuyFillAllAmount.Width;
                        // Menu index 6 drives both the panel and this header, so the two cannot
                        // disagree about whether the column shows.
                        if (this.contextMenuOptionPanel.MenuItems[6].Checked)
                        {
                                this.titleBuyHighPrice = new System.Windows.Forms.Label();
                                this.titleBuyHighPrice.Name = "titleBuyHighPrice";
                                this.titleBuyHighPrice.Width = panelBuyHighPrice.Width;
                                this.titleBuyHighPrice.Height = mTitleHeight;
                                this.titleBuyHighPrice.Top = 0;
                                this.titleBuyHighPrice.Left = title_Left;
                                this.titleBuyHighPrice.Text = LocalString.GetString("最高");
                                this.titleBuyHighPrice.Font = titleFont;
                                this.titleBuyHighPrice.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleBuyHighPrice);
                        }
                        else
                        {
                                this.titleBuyHighPrice.Width = 0;
                                this.panelTitle.Controls.Remove(titleBuyHighPrice);
                        }
                        // This brings title_Left to 420 after the seventh header with every header
                        // visible, that is 7 × 60.
                        title_Left = title_Left + titleBuyHighPrice.Width;

                        if (this.contextMenuOptionPanel.MenuItems[7].Checked)
                        {
                                this.titleBuyLowPrice = new System.Windows.Forms.Label();
                                this.titleBuyLowPrice.Name = "titleBuyLowPrice";
                                this.titleBuyLowPrice.Width = panelBuyLowPrice.Width;
                                this.titleBuyLowPrice.Height = mTitleHeight;
                                this.titleBuyLowPrice.Top = 0;
                                this.titleBuyLowPrice.Left = title_Left;
                                this.titleBuyLowPrice.Text = LocalString.GetString("最低");
                                this.titleBuyLowPrice.Font = titleFont;
                                this.titleBuyLowPrice.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleBuyLowPrice);
                        }
                        else
                        {
                                this.titleBuyLowPrice.Width = 0;
                                this.panelTitle.Controls.Remove(titleBuyLowPrice);
                        }
                        // This brings title_Left to 480 after the eighth header in the all-visible
                        // case.
                        title_Left = title_Left + titleBuyLowPrice.Width;

                        if (this.contextMenuOptionPanel.MenuItems[8].Checked)
                        {
                                this.titleBuyProfitLossPoint = new System.Windows.Forms.Label();
                                this.titleBuyProfitLossPoint.Name = "titleBuyProfitLossPoint";
                                this.titleBuyProfitLossPoint.Width = panelBuyProfitLossPoint.Width;
                                this.titleBuyProfitLossPoint.Height = mTitleHeight;
                                this.titleBuyProfitLossPoint.Top = 0;
                                this.titleBuyProfitLossPoint.Left = title_Left;
                                this.titleBuyProfitLossPoint.Text = LocalString.GetString("損益點");
                                this.titleBuyProfitLossPoint.Font = titleFont;
                                this.titleBuyProfitLossPoint.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleBuyProfitLossPoint);
                        }
                        else
                        {
                                this.titleBuyProfitLossPoint.Width = 0;
                                this.panelTitle.Controls.Remove(titleBuyProfitLossPoint);
                        }
                        // This brings title_Left to 540 after the ninth header in the all-visible
                        // case.
                        title_Left = title_Left + titleBuyProfitLossPoint.Width;
                        if (this.contextMenuOptionPanel.MenuItems[9].Checked)
                        {
                                this.titleBuyChangeStock = new System.Windows.Forms.Label();
                                this.titleBuyChangeStock.Name = "titleBuyChangeStock";
                                this.titleBuyChangeStock.Width = panelBuyChangeStock.Width;
                                this.titleBuyChangeStock.Height = mTitleHeight;
                                this.titleBuyChangeStock.Top = 0;
                                this.titleBuyChangeStock.Left = title_Left;
                                // m_Click returns without toggling when the clicked item's Text is
                                // exactly 換圖 or 履約價. Those are the same strings used here as
                                // LocalString keys for the picture and strike headers.
                                this.titleBuyChangeStock.Text = LocalString.GetString("換圖");
                                this.titleBuyChangeStock.Font = titleFont;
                                this.titleBuyChangeStock.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleBuyChangeStock);
                        }
                        else
                        {
                                this.titleBuyChangeStock.Width = 0;
                                this.panelTitle.Controls.Remove(titleBuyChangeStock);
                        }
                        // This brings title_Left to 600 after the call side, the combined width of
                        // ten visible call headers.
                        title_Left = title_Left + titleBuyChangeStock.Width;
                        #endregion
                        #region 描述欄位
                        if (this.contextMenuOptionPanel.MenuItems[10].Checked)
                        {
                                this.titleName = new System.Windows.Forms.Label();
                                this.titleName.Name = "titleName";
                                // The strike header copies panelName's width, 60 in the example,
                                // while the strike caption above it is made 30 wider.
                                this.titleName.Width = panelName.Width;
                                this.titleName.Height = mTitleHeight;
                                this.titleName.Top = 0;
                                this.titleName.Left = title_Left;
                                this.titleName.Text = LocalString.GetString("履約價");
                                this.titleName.Font = titleFont;
                                // The strike header is centred, call headers are right-aligned and
                                // put headers after the picture column are right-aligned too. Only
                                // the put picture column is left-aligned, so both picture columns
                                // sit against the strike.
                                this.titleName.TextAlign = ContentAlignment.MiddleCenter;
                                // The strike header is added at x = 600 in the all-visible case,
                                // over panelName at 601.
                                this.panelTitle.Controls.Add(titleName);
                        }
                        else
                        {
                                this.titleName.Width = 0;
                                this.panelTitle.Controls.Remove(titleName);
                        }
                        // This brings title_Left to 660 after the strike header, where the put
                        // headers begin.
                        title_Left = title_Left + titleName.Width;
                        #endregion
                        #region 賣方title
                        if (this.contextMenuOptionPanel.MenuItems[11].Checked)
                        {
                                this.titleSellChangeStock = new System.Windows.Forms.Label();
                                this.titleSellChangeStock.Name = "titleSellChangeStock";
                                // The put picture header copies panelSellChangeStock's width, so
                                // when that column is hidden the header collapses with it.
                                this.titleSellChangeStock.Width = panelSellChangeStock.Width;
                                this.titleSellChangeStock.Height = mTitleHeight;
                                this.titleSellChangeStock.Top = 0;
                                // The put picture header starts at 660 in the all-visible case,
                                // directly after the strike header.
                                this.titleSellChangeStock.Left = title_Left;
                                this.titleSellChangeStock.Text = LocalString.GetString("換圖");
                                this.titleSellChangeStock.Font = titleFont;
                                this.titleSellChangeStock.TextAlign = ContentAlignment.MiddleLeft;
                                this.panelTitle.Controls.Add(titleSellChangeStock);
                        }
                        else
                        {
                                this.titleSellChangeStock.Width = 0;
                                this.panelTitle.Controls.Remove(titleSellChangeStock);
                        }
                        // This brings title_Left to 720 after the put picture header, with all
                        // headers visible.
                        title_Left = title_Left + titleSellChangeStock.Width;
                        if (this.contextMenuOptionPanel.MenuItems[12].Checked)
                        {
                                this.titleSellBailBuyPrice = new System.Windows.Forms.Label();
                                this.titleSellBailBuyPrice.Name = "titleSellBailBuyPrice";
                                this.titleSellBailBuyPrice.Width = panelSellBailBuyPrice.Width;
                                this.titleSellBailBuyPrice.Height = mTitleHeight;
                                this.titleSellBailBuyPrice.Top = 0;
                                // The header for menu index 12 sits at 720, over its panel at 721.
                                this.titleSellBailBuyPrice.Left = title_Left;
                                this.titleSellBailBuyPrice.Text = LocalString.GetString("委買價");
                                this.titleSellBailBuyPrice.Font = titleFont;
                                this.titleSellBailBuyPrice.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleSellBailBuyPrice);
                        }
                        else
                        {
                                this.titleSellBailBuyPrice.Width = 0;
                                this.panelTitle.Controls.Remove(titleSellBailBuyPrice);
                        }
                        // This brings title_Left to 780 after menu index 12 in the all-visible
                        // case.
                        title_Left = title_Left + titleSellBailBuyPrice.Width;

                        if (this.contextMenuOptionPanel.MenuItems[13].Checked)
                        {
                                this.titleSellBailSalePrice = new System.Windows.Forms.Label();
                                this.titleSellBailSalePrice.Name = "titleSellBailSalePrice";
                                this.titleSellBailSalePrice.Width = panelSellBailSalePrice.Width;
                                this.titleSellBailSalePrice.Height = mTitleHeight;
                                this.titleSellBailSalePrice.Top = 0;
                                this.titleSellBailSalePrice.Left = title_Left;
                                this.titleSellBailSalePrice.Text = LocalString.GetString("委賣價");
                                this.titleSellBailSalePrice.Font = titleFont;
                                this.titleSellBailSalePrice.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleSellBailSalePrice);
                        }
                        else
                        {
                                this.titleSellBailSalePrice.Width = 0;
                                this.panelTitle.Controls.Remove(titleSellBailSalePrice);
                        }
                        // This brings title_Left to 840 after menu index 13, with nothing hidden.
                        title_Left = title_Left + titleSellBailSalePrice.Width;

                        if (this.contextMenuOptionPanel.MenuItems[14].Checked)
                        {
                                this.titleSellFillPrice = new System.Windows.Forms.Label();
                                this.titleSellFillPrice.Name = "titleSellFillPrice";
                                this.titleSellFillPrice.Width = panelSellFillPrice.Width;
                                this.titleSellFillPrice.Height = mTitleHeight;
                                this.titleSellFillPrice.Top = 0;
                                this.titleSellFillPrice.Left = title_Left;
                                this.titleSellFillPrice.Text = LocalString.GetString("成交價");
                                this.titleSellFillPrice.Font = titleFont;
                                this.titleSellFillPrice.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleSellFillPrice);
                        }
                        else
                        {
                                this.titleSellFillPrice.Width = 0;
                                this.panelTitle.Controls.Remove(titleSellFillPrice);
                        }
                        // This brings title_Left to 900 after menu index 14 in the all-visible
                        // case.
                        title_Left = title_Left + titleSellFillPrice.Width;

                        if (this.contextMenuOptionPanel.MenuItems[15].Checked)
                        {
                                this.titleSellUpDownPrice = new System.Windows.Forms.Label();
                                this.titleSellUpDownPrice.Name = "titleSellUpDownPrice";
                                this.titleSellUpDownPrice.Width = panelSellUpDownPrice.Width;
                                this.titleSellUpDownPrice.Height = mTitleHeight;
                                this.titleSellUpDownPrice.Top = 0;
                                this.titleSellUpDownPrice.Left = title_Left;
                                this.titleSellUpDownPrice.Text = LocalString.GetString("漲跌價");
                                this.titleSellUpDownPrice.Font = titleFont;
                                this.titleSellUpDownPrice.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleSellUpDownPrice);
                        }
                        else
                        {
                                this.titleSellUpDownPrice.Width = 0;
                                this.panelTitle.Controls.Remove(titleSellUpDownPrice);
                        }
                        title_Left = title_Left + titleSellUpDownPrice.Width;

                        if (this.contextMenuOptionPanel.MenuItems[16].Checked)
                        {
                                this.titleSellFillAmount = new System.Windows.Forms.Label();
                                this.titleSellFillAmount.Name = "titleSellFillAmount";
                                this.titleSellFillAmount.Width = panelSellFillAmount.Width;
                                this.titleSellFillAmount.Height = mTitleHeight;
                                this.titleSellFillAmount.Top = 0;
                                this.titleSellFillAmount.Left = title_Left;
                                this.titleSellFillAmount.Text = LocalString.GetString("單量");
                                this.titleSellFillAmount.Font = titleFont;
                                this.titleSellFillAmount.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleSellFillAmount);
                        }
                        else
                        {
                                this.titleSellFillAmount.Width = 0;
                                this.panelTitle.Controls.Remove(titleSellFillAmount);
                        }
                        // This brings title_Left to 1020 after menu index 16, with nothing hidden.
                        title_Left = title_Left + titleSellFillAmount.Width;

                        if (this.contextMenuOptionPanel.MenuItems[17].Checked)
                        {
                                this.titleSellFillAllAmount = new System.Windows.Forms.Label();
                                this.titleSellFillAllAmount.Name = "titleSellFillAllAmount";
                                this.titleSellFillAllAmount.Width = panelSellFillAllAmount.Width;
                                this.titleSellFillAllAmount.Height = mTitleHeight;
                                this.titleSellFillAllAmount.Top = 0;
                                this.titleSellFillAllAmount.Left = title_Left;
                                this.titleSellFillAllAmount.Text = LocalString.GetString("總量");
                                this.titleSellFillAllAmount.Font = titleFont;
                                this.titleSellFillAllAmount.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleSellFillAllAmount);
                        }
                        else
                        {
                                this.titleSellFillAllAmount.Width = 0;
                                this.panelTitle.Controls.Remove(titleSellFillAllAmount);
                        }
                        title_Left = title_Left + titleSellFillAllAmount.Width;

                        if (this.contextMenuOptionPanel.MenuItems[18].Checked)
                        {
                                this.titleSellHighPrice = new System.Windows.Forms.Label();
                                this.titleSellHighPrice.Name = "titleSellHighPrice";
                                this.titleSellHighPrice.Width = panelSellHighPrice.Width;
                                this.titleSellHighPrice.Height = mTitleHeight;
                                this.titleSellHighPrice.Top = 0;
                                this.titleSellHighPrice.Left = title_Left;
                                this.titleSellHighPrice.Text = LocalString.GetString("最高");
                                this.titleSellHighPrice.Font = titleFont;
                                this.titleSellHighPrice.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleSellHighPrice);
                        }
                        else
                        {
                                this.titleSellHighPrice.Width = 0;
                                this.panelTitle.Controls.Remove(titleSellHighPrice);
                        }
                        title_Left = title_Left + titleSellHighPrice.Width;

                        if (this.contextMenuOptionPanel.MenuItems[19].Checked)
                        {
                                this.titleSellLowPrice = new System.Windows.Forms.Label();
                                this.titleSellLowPrice.Name = "titleSellLowPrice";
                                this.titleSellLowPrice.Width = panelSellLowPrice.Width;
                                this.titleSellLowPrice.Height = mTitleHeight;
                                this.titleSellLowPrice.Top = 0;
                                this.titleSellLowPrice.Left = title_Left;
                                this.titleSellLowPrice.Text = LocalString.GetString("最低");
                                this.titleSellLowPrice.Font = titleFont;
                                this.titleSellLowPrice.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleSellLowPrice);
                        }
                        else
                        {
                                this.titleSellLowPrice.Width = 0;
                                this.panelTitle.Controls.Remove(titleSellLowPrice);
                        }
                        title_Left = title_Left + titleSellLowPrice.Width;

                        // Menu index 20 drives the last header, which sits at 1200 when all
                        // columns before it show.
                        if (this.contextMenuOptionPanel.MenuItems[20].Checked)
                        {
                                this.titleSellProfitLossPoint = new System.Windows.Forms.Label();
                                this.titleSellProfitLossPoint.Name = "titleSellProfitLossPoint";
                                this.titleSellProfitLossPoint.Width = panelSellProfitLossPoint.Width;
                                this.titleSellProfitLossPoint.Height = mTitleHeight;
                                this.titleSellProfitLossPoint.Top = 0;
                                this.titleSellProfitLossPoint.Left = title_Left;
                                this.titleSellProfitLossPoint.Text = LocalString.GetString("損益點");
                                this.titleSellProfitLossPoint.Font = titleFont;
                                this.titleSellProfitLossPoint.TextAlign = ContentAlignment.MiddleRight;
                                this.panelTitle.Controls.Add(titleSellProfitLossPoint);
                        }
                        else
                        {
                                this.titleSellProfitLossPoint.Width = 0;
                                this.panelTitle.Controls.Remove(titleSellProfitLossPoint);
                        }
                        // With all 21 headers at 60, title_Left ends at 1260. panelTitle.Width
                        // comes from totalWidth instead, so headers lying past totalWidth are
                        // clipped by the panel.
                        title_Left = title_Left + titleSellProfitLossPoint.Width;
                        #endregion

                        // The caption labels are recreated on every build because the old ones
                        // went with the old describe panel.
                        titleBuy = new Label();
                        // titleBuy, titleDescribe and titleSell must exist before SetupColors runs
                        // at the end, because SetupColors sets their colours. That is why titleBuy
                        // and titleSell are created here, before the row loop.
                        titleBuy.Height = mTitleHeight;
                        // "Call" spans the sum of all call column widths less 15. Hidden columns
                        // add 0. Example: 5 visible call columns at 60 give 300 − 15 = 285.
                        titleBuy.Width = panelBuyBailBuyPrice.Width + panelBuyBailSalePrice.Width + panelBuyFillAllAmount.Width +
                            panelBuyFillAmount.Width + panelBuyFillPrice.Width + panelBuyUpDownPrice.Width +
                             panelBuyProfitLossPoint.Width + panelBuyHighPrice.Width + panelBuyLowPrice.Width + panelBuyChangeStock.Width-15;
                        // The captions use titleFont, like the header row beneath them.
                        titleBuy.Font = titleFont;
                        // The call caption's text is centred over the span of the call columns
                        // below it.
                        titleBuy.TextAlign = ContentAlignment.MiddleCenter;
                        titleBuy.Text = LocalString.GetString("買權");
                        titleBuy.Top = 0;
                        // Left is 0 inside panelTitleDescribe, so the call caption starts at the
                        // strip's own left edge.
                        titleBuy.Left = 0;

                        // The strike caption is 30 wider than the strike column. This takes up the
                        // 15 trimmed from each side caption, so the three captions together still
                        // cover the columns. Example: 285 + 90 + 285 = 660 = 5×60 + 60 + 5×60,
                        // plus two borders.
                        titleDescribe.Width = panelName.Width + 30;
                        // titleDescribe is not replaced with a new Label: the existing object is
                        // reused and its Text is not set here. It therefore keeps whatever text it
                        // already had, and the field must not be null.
                        titleDescribe.Height = mTitleHeight;
                        titleDescribe.Top = 0;
                        // Example: five call columns at 60 give titleBuy a width of 285, so the
                        // strike caption starts at 285 + 1 = 286.
                        titleDescribe.Left = titleBuy.Left + titleBuy.Width + BorderWidth;
                        titleDescribe.Font = titleFont;
                        titleDescribe.TextAlign = ContentAlignment.MiddleCenter;

                        // A new put caption replaces the old one, which was taken off the old
                        // caption strip at the top of the method.
                        titleSell = new Label();
                        titleSell.Font = titleFont;
                        titleSell.TextAlign = ContentAlignment.MiddleCenter;
                        titleSell.Text = LocalString.GetString("賣權");
                        titleSell.Top = 0;
                        // Each caption is placed after the one to its left plus one border,
                        // matching the gap between panels.
                        titleSell.Left = titleDescribe.Left + titleDescribe.Width + BorderWidth;
                        // Example: with titleDescribe at 286 and width 90, titleSell starts at 286
                        // + 90 + 1 = 377.
                        titleSell.Height = mTitleHeight;
                        // The same sum as the call caption, taken over the ten put columns.
                        titleSell.Width = panelSellBailBuyPrice.Width + panelSellChangeStock.Width + panelSellBailSalePrice.Width + panelSellFillAllAmount.Width + 
                            panelSellFillAmount.Width + panelSellFillPrice.Width + 
                            panelSellUpDownPrice.Width + panelSellHighPrice.Width + panelSellLowPrice.Width + panelSellProfitLossPoint.Width - 15;

                        // Row labels are not created here. They come from existing arrays that are
                        // indexed up to mUserDefineCount − 1, so each array must hold at least
                        // that many entries.
                        for (int i = 0; i < mUserDefineCount; i++)
                        {
                                #region 買方各個項目內容
                                // With mUserDefineCount at 0 the loop does not run and the new
                                // panels stay empty. Otherwise row i of every column is handled in
                                // one pass: call side, then strike, then put side.
                                if (this.contextMenuOptionPanel.MenuItems[0].Checked)
                                {
                                        // Every row label in this column gets the same Name, so
                                        // the Name alone does not tell rows apart; the array index
                                        // is what identifies a row.
                                        this.labBuyBailBuyPrice[i].Name = "labBailBuyPrice";
                                        this.labBuyBailBuyPrice[i].TextAlign = ContentAlignment.MiddleRight;
                                        // The label takes its panel's width, 60 in the example, so
                                        // each row fills its column from edge to edge.
                                        this.labBuyBailBuyPrice[i].Width = panelBuyBailBuyPrice.Width;
                                        // All rows use mRowHeight, and the gap between rows comes
                                        // only from the BorderWidth term in the y position.
                                        this.labBuyBailBuyPrice[i].Height = mRowHeight;
                                        // contentFont is the row font, kept separate from
                                        // titleFont, which is used for headers.
                                        this.labBuyBailBuyPrice[i].Font = contentFont;
                                        // Rows stack top down with one border between them.
                                        // Example: with mRowHeight 20 and BorderWidth 1, row 3
                                        // starts at y = 3×20 + 3×1 = 63.
                                        this.labBuyBailBuyPrice[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        // Adding the label to the new panel also takes it off any
                                        // previous panel it sat in. That is what carries rows over
                                        // from the last build.
                                        this.panelBuyBailBuyPrice.Controls.Add(this.labBuyBailBuyPrice[i]);
                                }
                                else
                                {
                                        // In a hidden column each row label is taken off its panel
                                        // but kept in its array, so the label can be re-added when
                                        // the column is checked again.
                                        this.panelBuyBailBuyPrice.Controls.Remove(this.labBuyBailBuyPrice[i]);
                                }
                                // Each following column repeats the same per-row steps against its
                                // own label array and menu index.
                                if (this.contextMenuOptionPanel.MenuItems[1].Checked)
                                {
                                        this.labBuyBailSalePrice[i].Name = "labBailSalePrice";
                                        this.labBuyBailSalePrice[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labBuyBailSalePrice[i].Width = panelBuyBailSalePrice.Width;
                                        this.labBuyBailSalePrice[i].Height = mRowHeight;
                                        this.labBuyBailSalePrice[i].Font = contentFont;
                                        this.labBuyBailSalePrice[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelBuyBailSalePrice.Controls.Add(this.labBuyBailSalePrice[i]);
                                }
                                else
                                {
                                        // If the column was visible in the previous build, the
                                        // field still points at that build's panel, which holds
                                        // this label. This Remove is what takes it off.
                                        this.panelBuyBailSalePrice.Controls.Remove(this.labBuyBailSalePrice[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[2].Checked)
                                {
                                        this.labBuyFillPrice[i].Name = "labBuyFillPrice";
                                        this.labBuyFillPrice[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labBuyFillPrice[i].Width = panelBuyFillPrice.Width;
                                        this.labBuyFillPrice[i].Height = mRowHeight;
                                        this.labBuyFillPrice[i].Font = contentFont;
                                        this.labBuyFillPrice[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        // Row 0 lands at y = 0 and row 1 at y = mRowHeight +
                                        // BorderWidth, which is 21 with a height of 20 and a
                                        // border of 1.
                                        this.panelBuyFillPrice.Controls.Add(this.labBuyFillPrice[i]);
                                }
                                else
                                {
                                        this.panelBuyFillPrice.Controls.Remove(this.labBuyFillPrice[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[3].Checked)
                                {
                                        this.labBuyUpDownPrice[i].Name = "labBuyUpDownPrice";
                                        this.labBuyUpDownPrice[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labBuyUpDownPrice[i].Width = panelBuyUpDownPrice.Width;
                                        this.labBuyUpDownPrice[i].Height = mRowHeight;
                                        this.labBuyUpDownPrice[i].Font = contentFont;
                                        this.labBuyUpDownPrice[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelBuyUpDownPrice.Controls.Add(this.labBuyUpDownPrice[i]);
                                }
                                else
                                {
                                        this.panelBuyUpDownPrice.Controls.Remove(this.labBuyUpDownPrice[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[4].Checked)
                                {
                                        this.labBuyFillAmount[i].Name = "labBuyFillAmount";
                                        this.labBuyFillAmount[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labBuyFillAmount[i].Width = panelBuyFillAmount.Width;
                                        this.labBuyFillAmount[i].Height = mRowHeight;
                                        this.labBuyFillAmount[i].Font = contentFont;
                                        this.labBuyFillAmount[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        // Row 10 of this column lands at y = 10 × 20 + 10 × 1 =
                                        // 210 with a row height of 20 and a border of 1.
                                        this.panelBuyFillAmount.Controls.Add(this.labBuyFillAmount[i]);
                                }
                                else
                                {
                                        this.panelBuyFillAmount.Controls.Remove(this.labBuyFillAmount[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[5].Checked)
                                {
                                        this.labBuyFillAllAmount[i].Name = "labBuyFillAllAmount";
                                        this.labBuyFillAllAmount[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labBuyFillAllAmount[i].Width = panelBuyFillAllAmount.Width;
                                        this.labBuyFillAllAmount[i].Height = mRowHeight;
                                        this.labBuyFillAllAmount[i].Font = contentFont;
                                        this.labBuyFillAllAmount[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelBuyFillAllAmount.Controls.Add(this.labBuyFillAllAmount[i]);
                                }
                                else
                                {
                                        this.panelBuyFillAllAmount.Controls.Remove(this.labBuyFillAllAmount[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[6].Checked)
                                {
                                        this.labBuyHighPrice[i].Name = "labBuyHighPrice";
                                        this.labBuyHighPrice[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labBuyHighPrice[i].Width = panelBuyHighPrice.Width;
                                        this.labBuyHighPrice[i].Height = mRowHeight;
                                        this.labBuyHighPrice[i].Font = contentFont;
                                        this.labBuyHighPrice[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelBuyHighPrice.Controls.Add(this.labBuyHighPrice[i]);
                                }
                                else
                                {
                                        this.panelBuyHighPrice.Controls.Remove(this.labBuyHighPrice[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[7].Checked)
                                {
                                        this.labBuyLowPrice[i].Name = "labBuyLowPrice";
                                        this.labBuyLowPrice[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labBuyLowPrice[i].Width = panelBuyLowPrice.Width;
                                        this.labBuyLowPrice[i].Height = mRowHeight;
                                        this.labBuyLowPrice[i].Font = contentFont;
                                        this.labBuyLowPrice[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        // The y offset grows by mRowHeight + BorderWidth per row.
                                        // All mUserDefineCount rows show only if mColumnHeight
                                        // covers about mUserDefineCount × (mRowHeight +
                                        // BorderWidth) pixels.
                                        this.panelBuyLowPrice.Controls.Add(this.labBuyLowPrice[i]);
                                }
                                else
                                {
                                        this.panelBuyLowPrice.Controls.Remove(this.labBuyLowPrice[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[8].Checked)
                                {
                                        this.labBuyProfitLossPoint[i].Name = "labBuyProfitLossPoint";
                                        this.labBuyProfitLossPoint[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labBuyProfitLossPoint[i].Width = panelBuyProfitLossPoint.Width;
                                        this.labBuyProfitLossPoint[i].Height = mRowHeight;
                                        this.labBuyProfitLossPoint[i].Font = contentFont;
                                        this.labBuyProfitLossPoint[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelBuyProfitLossPoint.Controls.Add(this.labBuyProfitLossPoint[i]);
                                }
                                else
                                {
                                        this.panelBuyProfitLossPoint.Controls.Remove(this.labBuyProfitLossPoint[i]);
                                }
                                // Menu index 9 uses labelCall, the call picture labels, whose
                                // images are placed by ImageAlign as well as their text by
                                // TextAlign.
                                if (this.contextMenuOptionPanel.MenuItems[9].Checked)
                                {
                                        this.labelCall[i].Name = "labelCall";
                                        this.labelCall[i].TextAlign = ContentAlignment.MiddleRight;
                                        // The picture label is sized from panelBuyChangeStock, the
                                        // panel built for menu index 9.
                                        this.labelCall[i].Width = panelBuyChangeStock.Width;
                                        this.labelCall[i].Height = mRowHeight;
                                        this.labelCall[i].Font = contentFont;
                                        this.labelCall[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        // The picture in the call picture column is aligned toward
                                        // the strike (right), and the put side mirrors it with
                                        // MiddleLeft.
                                        this.labelCall[i].ImageAlign = ContentAlignment.MiddleRight;
                                        this.panelBuyChangeStock.Controls.Add(this.labelCall[i]);
                                }
                                else
                                {
                                        // A hidden picture column drops its labelCall entries from
                                        // the panel but keeps them in the array for the next
                                        // build.
                                        this.panelBuyChangeStock.Controls.Remove(this.labelCall[i]);
                                }
                                #endregion
                                #region 描述欄位內容
                                // The strike column is filled from labName, centred to match its
                                // centred header.
                                if (this.contextMenuOptionPanel.MenuItems[10].Checked)
                                {
                                        this.labName[i].Name = "labName";
                                        this.labName[i].TextAlign = ContentAlignment.MiddleCenter;
                                        this.labName[i].Width = panelName.Width;
                                        this.labName[i].Height = mRowHeight;
                                        this.labName[i].Font = contentFont;
                                        this.labName[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        // labName rows join panelName at the same y positions as
                                        // every other column, so each strike row lines up with its
                                        // call and put rows.
                                        this.panelName.Controls.Add(this.labName[i]);
                                }
                                else
                                {
                                        this.panelName.Controls.Remove(this.labName[i]);
                                }
                                #endregion
                                #region 賣方各個項目內容
                                // Menu index 11 uses labelPut, the put picture labels, which
                                // mirror labelCall with left alignment.
                                if (this.contextMenuOptionPanel.MenuItems[11].Checked)
                                {
                                        this.labelPut[i].Name = "labelPut";
                                        this.labelPut[i].TextAlign = ContentAlignment.MiddleLeft;
                                        // labelPut is sized from panelSellChangeStock, the panel
                                        // built for menu index 11.
                                        this.labelPut[i].Width = panelSellChangeStock.Width;
                                        this.labelPut[i].Height = mRowHeight;
                                        this.labelPut[i].Font = contentFont;
                                        this.labelPut[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.labelPut[i].ImageAlign = ContentAlignment.MiddleLeft;
                                        // The put picture labels join panelSellChangeStock, which
                                        // sits right after the strike column.
                                        this.panelSellChangeStock.Controls.Add(this.labelPut[i]);
                                }
                                else
                                {
                                        this.panelSellChangeStock.Controls.Remove(this.labelPut[i]);
                                }
                                // From menu index 12 onward, the put columns follow the same
                                // pattern as the call columns, each with its own label array.
                                if (this.contextMenuOptionPanel.MenuItems[12].Checked)
                                {
                                        this.labSellBailBuyPrice[i].Name = "labSellBailBuyPrice";
                                        this.labSellBailBuyPrice[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labSellBailBuyPrice[i].Width = panelSellBailBuyPrice.Width;
                                        this.labSellBailBuyPrice[i].Height = mRowHeight;
                                        this.labSellBailBuyPrice[i].Font = contentFont;
                                        this.labSellBailBuyPrice[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelSellBailBuyPrice.Controls.Add(this.labSellBailBuyPrice[i]);
                                }
                                else
                                {
                                        this.panelSellBailBuyPrice.Controls.Remove(this.labSellBailBuyPrice[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[13].Checked)
                                {
                                        this.labSellBailSalePrice[i].Name = "labBailSalePrice";
                                        this.labSellBailSalePrice[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labSellBailSalePrice[i].Width = panelSellBailSalePrice.Width;
                                        this.labSellBailSalePrice[i].Height = mRowHeight;
                                        this.labSellBailSalePrice[i].Font = contentFont;
                                        this.labSellBailSalePrice[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelSellBailSalePrice.Controls.Add(this.labSellBailSalePrice[i]);
                                }
                                else
                                {
                                        // The Remove calls for hidden put columns work as on the
                                        // call side: they detach labels only from a panel that
                                        // still holds them.
                                        this.panelSellBailSalePrice.Controls.Remove(this.labSellBailSalePrice[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[14].Checked)
                                {
                                        this.labSellFillPrice[i].Name = "labSellFillPrice";
                                        this.labSellFillPrice[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labSellFillPrice[i].Width = panelSellFillPrice.Width;
                                        this.labSellFillPrice[i].Height = mRowHeight;
                                        this.labSellFillPrice[i].Font = contentFont;
                                        this.labSellFillPrice[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelSellFillPrice.Controls.Add(this.labSellFillPrice[i]);
                                }
                                else
                                {
                                        this.panelSellFillPrice.Controls.Remove(this.labSellFillPrice[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[15].Checked)
                                {
                                        this.labSellUpDownPrice[i].Name = "labSellUpDownPrice";
                                        this.labSellUpDownPrice[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labSellUpDownPrice[i].Width = panelSellUpDownPrice.Width;
                                        this.labSellUpDownPrice[i].Height = mRowHeight;
                                        this.labSellUpDownPrice[i].Font = contentFont;
                                        this.labSellUpDownPrice[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelSellUpDownPrice.Controls.Add(this.labSellUpDownPrice[i]);
                                }
                                else
                                {
                                        this.panelSellUpDownPrice.Controls.Remove(this.labSellUpDownPrice[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[16].Checked)
                                {
                                        this.labSellFillAmount[i].Name = "labSellFillAmount";
                                        this.labSellFillAmount[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labSellFillAmount[i].Width = panelSellFillAmount.Width;
                                        this.labSellFillAmount[i].Height = mRowHeight;
                                        this.labSellFillAmount[i].Font = contentFont;
                                        this.labSellFillAmount[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelSellFillAmount.Controls.Add(this.labSellFillAmount[i]);
                                }
                                else
                                {
                                        this.panelSellFillAmount.Controls.Remove(this.labSellFillAmount[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[17].Checked)
                                {
                                        this.labSellFillAllAmount[i].Name = "labSellFillAllAmount";
                                        this.labSellFillAllAmount[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labSellFillAllAmount[i].Width = panelSellFillAllAmount.Width;
                                        this.labSellFillAllAmount[i].Height = mRowHeight;
                                        this.labSellFillAllAmount[i].Font = contentFont;
                                        this.labSellFillAllAmount[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelSellFillAllAmount.Controls.Add(this.labSellFillAllAmount[i]);
                                }
                                else
                                {
                                        this.panelSellFillAllAmount.Controls.Remove(this.labSellFillAllAmount[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[18].Checked)
                                {
                                        this.labSellHighPrice[i].Name = "labSellHighPrice";
                                        this.labSellHighPrice[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labSellHighPrice[i].Width = panelSellHighPrice.Width;
                                        this.labSellHighPrice[i].Height = mRowHeight;
                                        this.labSellHighPrice[i].Font = contentFont;
                                        this.labSellHighPrice[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelSellHighPrice.Controls.Add(this.labSellHighPrice[i]);
                                }
                                else
                                {
                                        this.panelSellHighPrice.Controls.Remove(this.labSellHighPrice[i]);
                                }
                                if (this.contextMenuOptionPanel.MenuItems[19].Checked)
                                {
                                        this.labSellLowPrice[i].Name = "labSellLowPrice";
                                        this.labSellLowPrice[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labSellLowPrice[i].Width = panelSellLowPrice.Width;
                                        this.labSellLowPrice[i].Height = mRowHeight;
                                        this.labSellLowPrice[i].Font = contentFont;
                                        this.labSellLowPrice[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelSellLowPrice.Controls.Add(this.labSellLowPrice[i]);
                                }
                                else
                                {
                                        this.panelSellLowPrice.Controls.Remove(this.labSellLowPrice[i]);
                                }
                                // Menu index 20 is the last column handled for each row. After the
                                // loop, every visible column holds mUserDefineCount labels.
                                if (this.contextMenuOptionPanel.MenuItems[20].Checked)
                                {
                                        this.labSellProfitLossPoint[i].Name = "labSellProfitLossPoint";
                                        this.labSellProfitLossPoint[i].TextAlign = ContentAlignment.MiddleRight;
                                        this.labSellProfitLossPoint[i].Width = panelSellProfitLossPoint.Width;
                                        this.labSellProfitLossPoint[i].Height = mRowHeight;
                                        this.labSellProfitLossPoint[i].Font = contentFont;
                                        this.labSellProfitLossPoint[i].Location =
                                                new System.Drawing.Point(0, (i * mRowHeight + (i) * BorderWidth));
                                        this.panelSellProfitLossPoint.Controls.Add(this.labSellProfitLossPoint[i]);
                                }
                                else
                                {
                                        this.panelSellProfitLossPoint.Controls.Remove(this.labSellProfitLossPoint[i]);
                                }
                                #endregion
                        }
                        // Colours are applied after every label has its parent and font, so that
                        // the newly created controls are coloured too.
                        SetupColors();
                        // panelGoods is removed and added again last. In Windows Forms the control
                        // added last is docked first, so panelGoods takes the very top and the
                        // Dock Top caption strip sits directly beneath it.
                        Controls.Remove(this.panelGoods);
                        // Hidden columns are added as well. They have width 0, so they take no
                        // space. Keeping them attached leaves every panel field with a parent.
                        Controls.Add(this.panelSellHighPrice);
                        Controls.Add(this.panelSellLowPrice);
                        Controls.Add(this.panelSellFillAllAmount);
                        Controls.Add(this.panelSellFillAmount);
                        Controls.Add(this.panelSellUpDownPrice);
                        Controls.Add(this.panelSellFillPrice);
                        Controls.Add(this.panelSellBailSalePrice);
                        Controls.Add(this.panelSellBailBuyPrice);
                        Controls.Add(this.panelSellProfitLossPoint);
                        // panelSellChangeStock is added after panelSellProfitLossPoint here, not
                        // in menu order. Add order only affects stacking order, since each panel's
                        // place comes from its Left and Top.
                        Controls.Add(this.panelSellChangeStock);
                        // The strike panel is attached between the put panels and the call panels
                        // in this list.
                        Controls.Add(this.panelName);
                        Controls.Add(this.panelBuyChangeStock);
                        Controls.Add(this.panelBuyFillAllAmount);
                        Controls.Add(this.panelBuyFillAmount);
                        Controls.Add(this.panelBuyUpDownPrice);
                        Controls.Add(this.panelBuyFillPrice);
                        Controls.Add(this.panelBuyBailSalePrice);
                        Controls.Add(this.panelBuyBailBuyPrice);
                        Controls.Add(this.panelBuyProfitLossPoint);
                        Controls.Add(this.panelBuyHighPrice);
                        // By this point all 21 column panels are attached, hidden ones at width 0,
                        // before any header or caption.
                        Controls.Add(this.panelBuyLowPrice);
                        // The header row and the caption strip are added after the columns so that
                        // they come later in the collection than the data panels.
                        Controls.Add(panelTitle);
                        // The put caption goes into the new strip first, then the strike caption,
                        // then the call caption. The order of these adds only sets their stacking
                        // order within the strip.
                        panelTitleDescribe.Controls.Add(titleSell);
                        panelTitleDescribe.Controls.Add(titleDescribe);
                        panelTitleDescribe.Controls.Add(titleBuy);
                        // Attaching the strip here gives it a parent for the first time, so its
                        // docked position replaces the Top and Left computed at the start.
                        Controls.Add(panelTitleDescribe);
                        // panelGoods goes back in last, after being removed just before the adds.
                        // Its Location was used at the start to set AutoScrollPosition.
                        Controls.Add(panelGoods);
                        // Layout runs once here, after all the adds, instead of after each one.
                        ResumeLayout();
                }
        }
}
