/*
 * Builds the option quote board's whole control tree in one pass: two header rows, a data area of
 * side-by-side column panels, and one label per row in each column, all sized from
 * mUserDefineCount, mRowHeight, mTitleHeight and BorderWidth. Call columns sit left of the
 * strike-price column and matching put columns sit right, each panel's Left chained from the
 * previous panel's Left plus Width, computed once during construction. Each column title also
 * appends a checkable item to contextMenuOptionPanel in the same left-to-right order, and every
 * menu item is then routed to m_Click. Layout stays suspended for the whole build, and the
 * finished panels are attached to panel_dataArea and to the control only at the end, after
 * SetupColors has run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using Jalnotec.Common;
using Jalnotec.Analyze;
using Jalnotec.Messages;


namespace Jalnotec.UI
{
    public partial class OptionPriceBoard : System.Windows.Forms.UserControl, IGrid
    {
        #region 初始化控件

        /// <summary>
        /// Reads mUserDefineCount, mRowHeight, mTitleHeight, the two fonts, alistStrikePrice, the
        /// two option images and contextMenuOptionPanel, so those must be ready before it is
        /// called. It always creates new panels and labels and always appends new menu items. A
        /// second call would therefore add a second set of items and subscribe m_Click again to
        /// every item already in the menu.
        /// </summary>
        private void InitializeControl()          // 初始化控件;
        {
            // Layout is suspended so the many size, position and Controls.Add changes below do not
            // each start a layout pass. The matching ResumeLayout at the end of the method applies
            // all pending layout at once.
            this.SuspendLayout();
            // Each column panel is tall enough for mUserDefineCount rows, each taking the row
            // height plus one border.
            mColumnHeight = mUserDefineCount * (mRowHeight + BorderWidth);

            // The label-effect timer starts disabled and its Interval is in milliseconds. Once
            // some code enables it, timerLabelEffect_Elapsed fires every 1.5 seconds, and keeps
            // firing because a System.Timers.Timer repeats by default, until it is disabled again.
            // Nothing in this method enables it.
            timerLabelEffect = new System.Timers.Timer();
            timerLabelEffect.Enabled = false;
            timerLabelEffect.Interval = 1500;
            // SynchronizingObject makes the timer marshal Elapsed onto the thread that owns this
            // control, so the handler can update labels directly. Without it, Elapsed would be
            // raised on a thread-pool thread.
            timerLabelEffect.SynchronizingObject = this;
            timerLabelEffect.Elapsed += new System.Timers.ElapsedEventHandler(timerLabelEffect_Elapsed);

            // The display style is set to its default before ChangeColor and SetupColors run, so
            // both see a defined style on the first build.
            mDisplayStyle = DisplayStyles.Default;

            // ChangeColor runs before any panel or label below is created. It therefore cannot
            // reach the controls this method builds, only state that they read later.
            ChangeColor();

            // 創建左邊區;
            panelGoods = CreateQuotationTitle();

            // 創建標題描述區;
            panelTitleDescribe = new Panel();
            // The upper header row holds the call, product-name and put captions. Near the end of
            // the method it is docked to the top of the data area, which replaces this Left and
            // stretches the row to the data area's width.
            panelTitleDescribe.Name = "panelTitleDescribe";
            panelTitleDescribe.Height = mTitleHeight;
            panelTitleDescribe.Top = 0;
            panelTitleDescribe.Left = BorderWidth;

            // 創建標題區;
            panelTitle = new Panel();
            panelTitle.Name = "panelTitle";
            panelTitle.Height = mTitleHeight;
            // The column-title row sits one border below the describe row, and the data columns
            // start one border below that. For example, with a title height of 20 and a border of
            // 1, this row starts at y = 21 and mColumnTop is 20 + 1 + 20 + 1 = 42.
            panelTitle.Top = panelTitleDescribe.Top + panelTitleDescribe.Height + BorderWidth;
            panelTitle.Left = BorderWidth;

            ////////////////////////計算每個列的頂部位置;
            mColumnTop = panelTitle.Top + panelTitle.Height + BorderWidth;

            // Call-side columns are laid out left to right, each Top set to mColumnTop and each
            // Left taken from the previous column's Left + Width. With these widths the call
            // columns start at BorderWidth plus 0, 56, 112, 168, 224, 270, 318, 374 and 430.
            panelBuyBailBuyPrice = new Panel();             // 創建委買價列的panel; // 左下
            panelBuyBailBuyPrice.Name = "panelBuyBailBuyPrice";
            // Data columns are 56 wide except the single-volume (46) and total-volume (48) columns
            // and the two change-stock columns (40); the strike column is 58. Code that positions
            // content by column must read each panel's Width rather than assume one width.
            panelBuyBailBuyPrice.Width = 56;
            panelBuyBailBuyPrice.Height = mColumnHeight;
            panelBuyBailBuyPrice.Top = mColumnTop;
            panelBuyBailBuyPrice.Left = BorderWidth;
            // Every column panel on both sides shares panel_Resize, which receives the resized
            // panel as sender.
            panelBuyBailBuyPrice.Resize += new EventHandler(panel_Resize);

            panelBuyBailSalePrice = new Panel();            // 創建委賣價列的panel;
            panelBuyBailSalePrice.Name = "panelBuyBailSalePrice";
            panelBuyBailSalePrice.Width = 56;
            panelBuyBailSalePrice.Height = mColumnHeight;
            panelBuyBailSalePrice.Top = mColumnTop;
            // The next column's Left is read from this panel after its Width is set, so changing a
            // Width here moves every column built after it. Widths changed later do not move the
            // others, because these Lefts are computed only once.
            panelBuyBailSalePrice.Left = panelBuyBailBuyPrice.Left + panelBuyBailBuyPrice.Width;
            panelBuyBailSalePrice.Resize += new EventHandler(panel_Resize);

            panelBuyFillPrice = new Panel();                // 創建成交價列的panel;
            panelBuyFillPrice.Name = "panelBuyFillPrice";
            panelBuyFillPrice.Width = 56;
            panelBuyFillPrice.Height = mColumnHeight;
            panelBuyFillPrice.Top = mColumnTop;
            panelBuyFillPrice.Left = panelBuyBailSalePrice.Left + panelBuyBailSalePrice.Width;
            panelBuyFillPrice.Resize += new EventHandler(panel_Resize);

            panelBuyUpDownPrice = new Panel();              // 創建漲跌價列的panel;
            panelBuyUpDownPrice.Name = "panelBuyUpDownPrice";
            panelBuyUpDownPrice.Width = 56;
            panelBuyUpDownPrice.Height = mColumnHeight;
            panelBuyUpDownPrice.Top = mColumnTop;
            panelBuyUpDownPrice.Left = panelBuyFillPrice.Left + panelBuyFillPrice.Width;
            panelBuyUpDownPrice.Resize += new EventHandler(panel_Resize);

            panelBuyFillAmount = new Panel();               // 創建成交量列的panel;
            panelBuyFillAmount.Name = "panelBuyFillAmount";
            panelBuyFillAmount.Width = 46;
            panelBuyFillAmount.Height = mColumnHeight;
            panelBuyFillAmount.Top = mColumnTop;
            panelBuyFillAmount.Left = panelBuyUpDownPrice.Left + panelBuyUpDownPrice.Width;
            panelBuyFillAmount.Resize += new EventHandler(panel_Resize);

            panelBuyFillAllAmount = new Panel();            // 創建總量列的panel;
            panelBuyFillAllAmount.Name = "panelBuyFillAllAmount";
            // Total volume is 48 wide, so the high-price column starts at BorderWidth + 270 + 48 =
            // BorderWidth + 318.
            panelBuyFillAllAmount.Width = 48;
            panelBuyFillAllAmount.Height = mColumnHeight;
            panelBuyFillAllAmount.Top = mColumnTop;
            panelBuyFillAllAmount.Left = panelBuyFillAmount.Left + panelBuyFillAmount.Width;
            panelBuyFillAllAmount.Resize += new EventHandler(panel_Resize);

            panelBuyHighPrice = new Panel();                // 創建最高列的panel;
            panelBuyHighPrice.Name = "panelBuyHighPrice";
            panelBuyHighPrice.Width = 56;
            panelBuyHighPrice.Height = mColumnHeight;
            panelBuyHighPrice.Top = mColumnTop;
            panelBuyHighPrice.Left = panelBuyFillAllAmount.Left + panelBuyFillAllAmount.Width;
            panelBuyHighPrice.Resize += new EventHandler(panel_Resize);

            panelBuyLowPrice = new Panel();                 // 創建最低列的panel;
            panelBuyLowPrice.Name = "panelBuyLowPrice";
            panelBuyLowPrice.Width = 56;
            panelBuyLowPrice.Height = mColumnHeight;
            panelBuyLowPrice.Top = mColumnTop;
            panelBuyLowPrice.Left = panelBuyHighPrice.Left + panelBuyHighPrice.Width;
            panelBuyLowPrice.Resize += new EventHandler(panel_Resize);

            panelBuyProfitLossPoint = new Panel();          // 創建損益點列的panel;
            panelBuyProfitLossPoint.Name = "panelBuyProfitLossPoint";
            panelBuyProfitLossPoint.Width = 56;
            panelBuyProfitLossPoint.Height = mColumnHeight;
            panelBuyProfitLossPoint.Top = mColumnTop;
            panelBuyProfitLossPoint.Left = panelBuyLowPrice.Left + panelBuyLowPrice.Width;
            panelBuyProfitLossPoint.Resize += new EventHandler(panel_Resize);
            // The profit-loss column is placed at width 56 and then collapsed to 0, so it takes no
            // space. panelBuyChangeStock reads this panel's Left + Width after the collapse, so
            // the change-stock column starts where the low-price column ends, at BorderWidth +
            // 430.
            panelBuyProfitLossPoint.Width = 0;

            panelBuyChangeStock = new Panel();               // 創建換圖列的panel;
            panelBuyChangeStock.Name = "panelBuyChangeStock";
            // The call change-stock column holds one icon label per row from labelCall. Its 40
            // pixels are the last call-side width before the strike column.
            panelBuyChangeStock.Width = 40;
            panelBuyChangeStock.Height = mColumnHeight;
            panelBuyChangeStock.Top = mColumnTop;
            panelBuyChangeStock.Left = panelBuyProfitLossPoint.Left + panelBuyProfitLossPoint.Width;
            panelBuyChangeStock.Resize += new EventHandler(panel_Resize);

            panelName = new Panel();                        // 創建履約價列的panel;   
            panelName.Name = "panelName";
            panelName.Width = 58;
            panelName.Height = mColumnHeight;
            panelName.Top = mColumnTop;
            // The strike column is the only one with an extra BorderWidth before it, which leaves
            // a divider after the call side. With these widths its Left is 2 × BorderWidth + 470.
            // The strike title repeats the same extra gap so the two stay aligned.
            panelName.Left = panelBuyChangeStock.Left + panelBuyChangeStock.Width + BorderWidth;
            panelName.Resize += new EventHandler(panel_Resize);

            panelSellChangeStock = new Panel();               // 創建換圖列的panel;
            panelSellChangeStock.Name = "panelSellChangeStock";
            panelSellChangeStock.Width = 40;
            panelSellChangeStock.Height = mColumnHeight;
            panelSellChangeStock.Top = mColumnTop;
            // The put side mirrors the call side around the strike column. Its change-stock column
            // comes first, at 2 × BorderWidth + 528, and is followed by the quote columns in the
            // same order as on the call side.
            panelSellChangeStock.Left = panelName.Left + panelName.Width;
            panelSellChangeStock.Resize += new EventHandler(panel_Resize);

            panelSellBailBuyPrice = new Panel();            // 創建委買價列的panel;
            panelSellBailBuyPrice.Name = "panelSellBailBuyPrice";
            panelSellBailBuyPrice.Width = 56;
            panelSellBailBuyPrice.Height = mColumnHeight;
            panelSellBailBuyPrice.Top = mColumnTop;
            // Put bid prices start at 2 × BorderWidth + 568, and each later put column adds the
            // previous width exactly as on the call side.
            panelSellBailBuyPrice.Left = panelSellChangeStock.Left + panelSellChangeStock.Width;
            panelSellBailBuyPrice.Resize += new EventHandler(panel_Resize);

            panelSellBailSalePrice = new Panel();           // 創建委賣價列的panel;
            panelSellBailSalePrice.Name = "panelSellBailSalePrice";
            panelSellBailSalePrice.Width = 56;
            panelSellBailSalePrice.Height = mColumnHeight;
            panelSellBailSalePrice.Top = mColumnTop;
            panelSellBailSalePrice.Left = panelSellBailBuyPrice.Left + panelSellBailBuyPrice.Width;
            panelSellBailSalePrice.Resize += new EventHandler(panel_Resize);

            panelSellFillPrice = new Panel();               // 創建成交價列的panel;
            panelSellFillPrice.Name = "panelSellFillPrice";
            panelSellFillPrice.Width = 56;
            panelSellFillPrice.Height = mColumnHeight;
            panelSellFillPrice.Top = mColumnTop;
            panelSellFillPrice.Left = panelSellBailSalePrice.Left + panelSellBailSalePrice.Width;
            panelSellFillPrice.Resize += new EventHandler(panel_Resize);

            panelSellUpDownPrice = new Panel();             // 創建漲跌價列的panel;
            panelSellUpDownPrice.Name = "panelSellUpDownPrice";
            panelSellUpDownPrice.Width = 56;
            panelSellUpDownPrice.Height = mColumnHeight;
            panelSellUpDownPrice.Top = mColumnTop;
            panelSellUpDownPrice.Left = panelSellFillPrice.Left + panelSellFillPrice.Width;
            panelSellUpDownPrice.Resize += new EventHandler(panel_Resize);

            panelSellFillAmount = new Panel();              // 創建成交量列的panel;
            panelSellFillAmount.Name = "panelSellFillAmount";
            panelSellFillAmount.Width = 46;
            panelSellFillAmount.Height = mColumnHeight;
            panelSellFillAmount.Top = mColumnTop;
            panelSellFillAmount.Left = panelSellUpDownPrice.Left + panelSellUpDownPrice.Width;
            panelSellFillAmount.Resize += new EventHandler(panel_Resize);

            panelSellFillAllAmount = new Panel();           // 創建總量列的panel;
            panelSellFillAllAmount.Name = "panelSellFillAllAmount";
            panelSellFillAllAmount.Width = 48;
            panelSellFillAllAmount.Height = mColumnHeight;
            panelSellFillAllAmount.Top = mColumnTop;
            panelSellFillAllAmount.Left = panelSellFillAmount.Left + panelSellFillAmount.Width;
            panelSellFillAllAmount.Resize += new EventHandler(panel_Resize);

            panelSellHighPrice = new Panel();               // 創建最高列的panel;
            panelSellHighPrice.Name = "panelSellHighPrice";
            panelSellHighPrice.Width = 56;
            panelSellHighPrice.Height = mColumnHeight;
            panelSellHighPrice.Top = mColumnTop;
            panelSellHighPrice.Left = panelSellFillAllAmount.Left + panelSellFillAllAmount.Width;
            panelSellHighPrice.Resize += new EventHandler(panel_Resize);

            panelSellLowPrice = new Panel();                // 創建最低列的panel;
            panelSellLowPrice.Name = "panelSellLowPrice";
            panelSellLowPrice.Width = 56;
            panelSellLowPrice.Height = mColumnHeight;
            panelSellLowPrice.Top = mColumnTop;
            panelSellLowPrice.Left = panelSellHighPrice.Left + panelSellHighPrice.Width;
            panelSellLowPrice.Resize += new EventHandler(panel_Resize);

            panelSellProfitLossPoint = new Panel();         // 創建損益點列的panel;
            panelSellProfitLossPoint.Name = "panelSellProfitLossPoint";
            panelSellProfitLossPoint.Width = 56;
            panelSellProfitLossPoint.Height = mColumnHeight;
            panelSellProfitLossPoint.Top = mColumnTop;
            panelSellProfitLossPoint.Left = panelSellLowPrice.Left + panelSellLowPrice.Width;
            panelSellProfitLossPoint.Resize += new EventHandler(panel_Resize);
            // As on the call side, the put profit-loss column is collapsed to zero width right
            // after it is placed. It is the last put column, so no other panel takes its position
            // from it.
            panelSellProfitLossPoint.Width = 0;

            // 創建狀態欄;
            var statePanel = CreateStatePanel();


            // There is one label array per column, each of length mUserDefineCount, so index i in
            // every array refers to the same row. A negative count makes these allocations throw
            // OverflowException, and zero leaves every column empty because the row loop below
            // does not run.
            labBuyBailBuyPrice = new Label[mUserDefineCount];
            labBuyBailSalePrice = new Label[mUserDefineCount];
            labBuyFillPrice = new Label[mUserDefineCount];
            labBuyUpDownPrice = new Label[mUserDefineCount];
            labBuyFillAmount = new Label[mUserDefineCount];
            labBuyFillAllAmount = new Label[mUserDefineCount];
            labBuyProfitLossPoint = new Label[mUserDefineCount];

            labBuyHighPrice = new Label[mUserDefineCount];
            labBuyLowPrice = new Label[mUserDefineCount];

            labName = new Label[mUserDefineCount];

            labSellBailBuyPrice = new Label[mUserDefineCount];
            labSellBailSalePrice = new Label[mUserDefineCount];
            labSellFillPrice = new Label[mUserDefineCount];
            labSellUpDownPrice = new Label[mUserDefineCount];
            labSellFillAmount = new Label[mUserDefineCount];
            labSellFillAllAmount = new Label[mUserDefineCount];
            labSellHighPrice = new Label[mUserDefineCount];
            labSellLowPrice = new Label[mUserDefineCount];

            labSellProfitLossPoint = new Label[mUserDefineCount];
            // labelCall and labelPut hold the per-row change-stock icon labels for the call and
            // put sides.
            labelCall = new Label[mUserDefineCount];
            labelPut = new Label[mUserDefineCount];

            // totalWidth adds every column width plus four borders. The profit-loss panels are
            // already 0 wide here, so with these widths it is 470 (calls including change-stock) +
            // 58 (strike) + 470 (puts) = 998, plus 4 × BorderWidth.
            totalWidth = (panelBuyBailBuyPrice.Width + panelBuyBailSalePrice.Width + panelBuyFillAmount.Width 
                + panelBuyFillPrice.Width + panelBuyUpDownPrice.Width
                + panelBuyFillAllAmount.Width + panelBuyHighPrice.Width + panelBuyLowPrice.Width + panelBuyProfitLossPoint.Width
                + panelBuyChangeStock.Width
                + panelName.Width 
                + panelSellChangeStock.Width
                + panelSellBailBuyPrice.Width + panelSellBailSalePrice.Width + panelSellFillPrice.Width 
                + panelSellUpDownPrice.Width + panelSellFillAmount.Width
                + panelSellFillAllAmount.Width + panelSellHighPrice.Width + panelSellLowPrice.Width + panelSellProfitLossPoint.Width) + BorderWidth * 4;
           
            // Only panelTitle takes totalWidth. The column panels keep their own widths, and
            // panel_dataArea scrolls when their combined width exceeds its client area.
            panelTitle.Width = totalWidth;

            // 創建數據區panel;
            panel_dataArea = new Panel();
            panel_dataArea.Name = "panelDataArea";
            // The data area starts one border below panelGoods, so CreateQuotationTitle must run
            // before this line. Width and Height come from this control's size at this moment, and
            // the anchors below keep the area tracking the control as it resizes.
            panel_dataArea.Top = panelGoods.Bottom + BorderWidth;
            panel_dataArea.Left = BorderWidth;
            panel_dataArea.Width = this.Width;
            // Height leaves one pixel under the data area. For example, a 400-high control whose
            // panelGoods ends at 30, with a border of 1, gives Top 31 and Height 400 − 31 − 1 =
            // 368.
            panel_dataArea.Height = this.Height - panel_dataArea.Top - 1;
            panel_dataArea.Resize += new EventHandler(panel_dataArea_Resize);
            // Anchoring to all four sides makes the data area grow and shrink with the control
            // while keeping its current distance from each edge.
            panel_dataArea.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right));
            // AutoScroll adds scroll bars when the columns (about 998 wide plus borders) or the
            // mUserDefineCount rows exceed the visible area.
            panel_dataArea.AutoScroll = true;

            // ////////////////////////////創建標題////////////////////////////
            // 創建標題_委買價;
            titleBuyBailBuyPrice = new Label();
            // Column titles are placed inside panelTitle, whose own Left is BorderWidth. A title
            // at x inside panelTitle therefore lines up with a column panel at BorderWidth + x in
            // the data area. Each title copies its column panel's width and chains its Left in the
            // same way.
            titleBuyBailBuyPrice.Name = "titleBuyBailBuyPrice";
            titleBuyBailBuyPrice.Width = panelBuyBailBuyPrice.Width;
            titleBuyBailBuyPrice.Height = mTitleHeight;
            titleBuyBailBuyPrice.Top = 0;
            titleBuyBailBuyPrice.Left = 0;
            // The caption shown is whatever LocalString.GetString returns for this key. The same
            // key is used again for the matching put-side title.
            titleBuyBailBuyPrice.Text = LocalString.GetString("委買價");
            titleBuyBailBuyPrice.Font = titleFont;
            titleBuyBailBuyPrice.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleBuyBailBuyPrice);

            // Each column title appends one matching menu item right after itself, so the menu's
            // item order follows the columns left to right. Checked mirrors the column's starting
            // width: it is checked here, while the profit-loss items, whose columns start at width
            // 0, are unchecked.
            contextMenuOptionPanel.MenuItems.Add("Call-委買價");
            // MenuItems.Count − 1 is the item just added, because Add appends at the end of the
            // collection.
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleBuyBailSalePrice = new Label();
            titleBuyBailSalePrice.Name = "titleBuyBailSalePrice";
            titleBuyBailSalePrice.Width = panelBuyBailSalePrice.Width;
            titleBuyBailSalePrice.Height = mTitleHeight;
            titleBuyBailSalePrice.Top = 0;
            // The call titles use the same offsets as the call columns, 0, 56, 112 and so on,
            // which the BorderWidth Left of panelTitle shifts into line with the panels.
            titleBuyBailSalePrice.Left = titleBuyBailBuyPrice.Left + titleBuyBailBuyPrice.Width;
            titleBuyBailSalePrice.Text = LocalString.GetString("委賣價");
            titleBuyBailSalePrice.Font = titleFont;
            titleBuyBailSalePrice.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleBuyBailSalePrice);

            contextMenuOptionPanel.MenuItems.Add("Call-委賣價");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleBuyFillPrice = new Label();
            titleBuyFillPrice.Name = "titleBuyFillPrice";
            titleBuyFillPrice.Width = panelBuyFillPrice.Width;
            titleBuyFillPrice.Height = mTitleHeight;
            titleBuyFillPrice.Top = 0;
            titleBuyFillPrice.Left = titleBuyBailSalePrice.Left + titleBuyBailSalePrice.Width;
            titleBuyFillPrice.Text = LocalString.GetString("成交價");
            titleBuyFillPrice.Font = titleFont;
            titleBuyFillPrice.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleBuyFillPrice);

            contextMenuOptionPanel.MenuItems.Add("Call-成交價");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleBuyUpDownPrice = new Label();
            titleBuyUpDownPrice.Name = "titleBuyUpDownPrice";
            titleBuyUpDownPrice.Width = panelBuyUpDownPrice.Width;
            titleBuyUpDownPrice.Height = mTitleHeight;
            titleBuyUpDownPrice.Top = 0;
            titleBuyUpDownPrice.Left = titleBuyFillPrice.Left + titleBuyFillPrice.Width;
            titleBuyUpDownPrice.Text = LocalString.GetString("漲跌價");
            titleBuyUpDownPrice.Font = titleFont;
            titleBuyUpDownPrice.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleBuyUpDownPrice);

            contextMenuOptionPanel.MenuItems.Add("Call-漲跌價");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleBuyFillAmount = new Label();
            titleBuyFillAmount.Name = "titleBuyFillAmount";
            titleBuyFillAmount.Width = panelBuyFillAmount.Width;
            titleBuyFillAmount.Height = mTitleHeight;
            titleBuyFillAmount.Top = 0;
            titleBuyFillAmount.Left = titleBuyUpDownPrice.Left + titleBuyUpDownPrice.Width;
            titleBuyFillAmount.Text = LocalString.GetString("單量");
            titleBuyFillAmount.Font = titleFont;
            titleBuyFillAmount.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleBuyFillAmount);

            contextMenuOptionPanel.MenuItems.Add("Call-單量");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleBuyFillAllAmount = new Label();
            titleBuyFillAllAmount.Name = "titleBuyFillAllAmount";
            titleBuyFillAllAmount.Width = panelBuyFillAllAmount.Width;
            titleBuyFillAllAmount.Height = mTitleHeight;
            titleBuyFillAllAmount.Top = 0;
            titleBuyFillAllAmount.Left = titleBuyFillAmount.Left + titleBuyFillAmount.Width;
            titleBuyFillAllAmount.Text = LocalString.GetString("總量");
            titleBuyFillAllAmount.Font = titleFont;
            titleBuyFillAllAmount.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleBuyFillAllAmount);

            contextMenuOptionPanel.MenuItems.Add("Call-總量");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleBuyHighPrice = new Label();
            titleBuyHighPrice.Name = "titleBuyHighPrice";
            titleBuyHighPrice.Width = panelBuyHighPrice.Width;
            titleBuyHighPrice.Height = mTitleHeight;
            titleBuyHighPrice.Top = 0;
            titleBuyHighPrice.Left = titleBuyFillAllAmount.Left + titleBuyFillAllAmount.Width;
            titleBuyHighPrice.Text = LocalString.GetString("最高");
            titleBuyHighPrice.Font = titleFont;
            titleBuyHighPrice.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleBuyHighPrice);

            contextMenuOptionPanel.MenuItems.Add("Call-最高");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleBuyLowPrice = new Label();
            titleBuyLowPrice.Name = "titleBuyLowPrice";
            titleBuyLowPrice.Width = panelBuyLowPrice.Width;
            titleBuyLowPrice.Height = mTitleHeight;
            titleBuyLowPrice.Top = 0;
            titleBuyLowPrice.Left = titleBuyHighPrice.Left + titleBuyHighPrice.Width;
            titleBuyLowPrice.Text = LocalString.GetString("最低");
            titleBuyLowPrice.Font = titleFont;
            titleBuyLowPrice.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleBuyLowPrice);

            contextMenuOptionPanel.MenuItems.Add("Call-最低");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleBuyProfitLossPoint = new Label();
            titleBuyProfitLossPoint.Name = "titleBuyProfitLossPoint";
            titleBuyProfitLossPoint.Width = panelBuyProfitLossPoint.Width;
            titleBuyProfitLossPoint.Height = mTitleHeight;
            titleBuyProfitLossPoint.Top = 0;
            titleBuyProfitLossPoint.Left = titleBuyLowPrice.Left + titleBuyLowPrice.Width;
            titleBuyProfitLossPoint.Text = LocalString.GetString("損益點");
            titleBuyProfitLossPoint.Font = titleFont;
            titleBuyProfitLossPoint.TextAlign = ContentAlignment.MiddleRight;
            // The profit-loss title was sized from a panel that is already 0 wide and is set to 0
            // again, so it takes no room. titleBuyChangeStock then starts exactly where
            // titleBuyLowPrice ends.
            titleBuyProfitLossPoint.Width = 0;
            panelTitle.Controls.Add(titleBuyProfitLossPoint);

            contextMenuOptionPanel.MenuItems.Add("Call-損益點");
            // Left unchecked to match the zero-width column it stands for.
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = false;

            // 創建標題_換圖;
            titleBuyChangeStock = new Label();
            titleBuyChangeStock.Name = "titleBuyChangeStock";
            titleBuyChangeStock.Width = panelBuyChangeStock.Width;
            titleBuyChangeStock.Height = mTitleHeight;
            titleBuyChangeStock.Top = 0;
            titleBuyChangeStock.Left = titleBuyProfitLossPoint.Left + titleBuyProfitLossPoint.Width;
            titleBuyChangeStock.Text = LocalString.GetString("換圖");
            titleBuyChangeStock.Font = titleFont;
            titleBuyChangeStock.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleBuyChangeStock);

            // Both change-stock columns add an item with this same text, so only their position in
            // the menu tells them apart. Inserting or removing an item earlier in this sequence
            // shifts that position.
            contextMenuOptionPanel.MenuItems.Add("換圖");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;
                
            titleName = new Label();
            titleName.Name = "titleName";
            titleName.Width = panelName.Width;
            titleName.Height = mTitleHeight;
            titleName.Top = 0;
            // The extra BorderWidth here repeats the gap before panelName, keeping the strike
            // title directly over the strike column.
            titleName.Left = titleBuyChangeStock.Left + titleBuyChangeStock.Width + BorderWidth;
            titleName.Text = LocalString.GetString("履約價");
            titleName.Font = titleFont;
            // Only the strike title is centred. Call titles are right-aligned, and the put
            // change-stock title is left-aligned like the put icons below it.
            titleName.TextAlign = ContentAlignment.MiddleCenter;

            panelTitle.Controls.Add(titleName);

            contextMenuOptionPanel.MenuItems.Add("履約價");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleSellChangeStock = new Label();
            titleSellChangeStock.Name = "titleSellChangeStock";
            titleSellChangeStock.Width = panelSellChangeStock.Width;
            titleSellChangeStock.Height = mTitleHeight;
            titleSellChangeStock.Top = 0;
            titleSellChangeStock.Left = titleName.Left + titleName.Width;
            titleSellChangeStock.Text = LocalString.GetString("換圖");
            titleSellChangeStock.Font = titleFont;
            // Left alignment puts this caption against the strike column, matching the MiddleLeft
            // alignment of the labelPut icons.
            titleSellChangeStock.TextAlign = ContentAlignment.MiddleLeft;

            panelTitle.Controls.Add(titleSellChangeStock);

            contextMenuOptionPanel.MenuItems.Add("換圖");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleSellBailBuyPrice = new Label();
            titleSellBailBuyPrice.Name = "titleSellBailBuyPrice";
            titleSellBailBuyPrice.Width = panelSellBailBuyPrice.Width;
            titleSellBailBuyPrice.Height = mTitleHeight;
            titleSellBailBuyPrice.Top = 0;
            titleSellBailBuyPrice.Left = titleSellChangeStock.Left + titleSellChangeStock.Width;
            titleSellBailBuyPrice.Text = LocalString.GetString("委買價");
            titleSellBailBuyPrice.Font = titleFont;
            titleSellBailBuyPrice.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleSellBailBuyPrice);

            // The put items come after the nine call items, the first change-stock item, the
            // strike item and the second change-stock item. If the menu was empty when this method
            // began, the put columns occupy zero-based menu positions 12 to 20.
            contextMenuOptionPanel.MenuItems.Add("Put-委買價");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleSellBailSalePrice = new Label();
            titleSellBailSalePrice.Name = "titleSellBailSalePrice";
            titleSellBailSalePrice.Width = panelSellBailSalePrice.Width;
            titleSellBailSalePrice.Height = mTitleHeight;
            titleSellBailSalePrice.Top = 0;
            titleSellBailSalePrice.Left = titleSellBailBuyPrice.Left + titleSellBailBuyPrice.Width;
            titleSellBailSalePrice.Text = LocalString.GetString("委賣價");
            titleSellBailSalePrice.Font = titleFont;
            titleSellBailSalePrice.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleSellBailSalePrice);

            contextMenuOptionPanel.MenuItems.Add("Put-委賣價");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleSellFillPrice = new Label();
            titleSellFillPrice.Name = "titleSellFillPrice";
            titleSellFillPrice.Width = panelSellFillPrice.Width;
            titleSellFillPrice.Height = mTitleHeight;
            titleSellFillPrice.Top = 0;
            titleSellFillPrice.Left = titleSellBailSalePrice.Left + titleSellBailSalePrice.Width;
            titleSellFillPrice.Text = LocalString.GetString("成交價");
            titleSellFillPrice.Font = titleFont;
            titleSellFillPrice.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleSellFillPrice);

            contextMenuOptionPanel.MenuItems.Add("Put-成交價");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleSellUpDownPrice = new Label();
            titleSellUpDownPrice.Name = "titleSellUpDownPrice";
            titleSellUpDownPrice.Width = panelSellUpDownPrice.Width;
            titleSellUpDownPrice.Height = mTitleHeight;
            titleSellUpDownPrice.Top = 0;
            titleSellUpDownPrice.Left = titleSellFillPrice.Left + titleSellFillPrice.Width;
            titleSellUpDownPrice.Text = LocalString.GetString("漲跌價");
            titleSellUpDownPrice.Font = titleFont;
            titleSellUpDownPrice.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleSellUpDownPrice);

            contextMenuOptionPanel.MenuItems.Add("Put-漲跌價");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleSellFillAmount = new Label();
            titleSellFillAmount.Name = "titleSellFillAmount";
            titleSellFillAmount.Width = panelSellFillAmount.Width;
            titleSellFillAmount.Height = mTitleHeight;
            titleSellFillAmount.Top = 0;
            titleSellFillAmount.Left = titleSellUpDownPrice.Left + titleSellUpDownPrice.Width;
            titleSellFillAmount.Text = LocalString.GetString("單量");
            titleSellFillAmount.Font = titleFont;
            titleSellFillAmount.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleSellFillAmount);

            contextMenuOptionPanel.MenuItems.Add("Put-單量");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleSellFillAllAmount = new Label();
            titleSellFillAllAmount.Name = "titleSellFillAllAmount";
            titleSellFillAllAmount.Width = panelSellFillAllAmount.Width;
            titleSellFillAllAmount.Height = mTitleHeight;
            titleSellFillAllAmount.Top = 0;
            titleSellFillAllAmount.Left = titleSellFillAmount.Left + titleSellFillAmount.Width;
            titleSellFillAllAmount.Text = LocalString.GetString("總量");
            titleSellFillAllAmount.Font = titleFont;
            titleSellFillAllAmount.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleSellFillAllAmount);

            contextMenuOptionPanel.MenuItems.Add("Put-總量");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleSellHighPrice = new Label();
            titleSellHighPrice.Name = "titleSellHighPrice";
            titleSellHighPrice.Width = panelSellHighPrice.Width;
            titleSellHighPrice.Height = mTitleHeight;
            titleSellHighPrice.Top = 0;
            titleSellHighPrice.Left = titleSellFillAllAmount.Left + titleSellFillAllAmount.Width;
            titleSellHighPrice.Text = LocalString.GetString("最高");
            titleSellHighPrice.Font = titleFont;
            titleSellHighPrice.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleSellHighPrice);

            contextMenuOptionPanel.MenuItems.Add("Put-最高");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleSellLowPrice = new Label();
            titleSellLowPrice.Name = "titleSellLowPrice";
            titleSellLowPrice.Width = panelSellLowPrice.Width;
            titleSellLowPrice.Height = mTitleHeight;
            titleSellLowPrice.Top = 0;
            titleSellLowPrice.Left = titleSellHighPrice.Left + titleSellHighPrice.Width;
            titleSellLowPrice.Text = LocalString.GetString("最低");
            titleSellLowPrice.Font = titleFont;
            titleSellLowPrice.TextAlign = ContentAlignment.MiddleRight;

            panelTitle.Controls.Add(titleSellLowPrice);

            contextMenuOptionPanel.MenuItems.Add("Put-最低");
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = true;

            titleSellProfitLossPoint = new Label();
            titleSellProfitLossPoint.Name = "titleSellProfitLossPoint";
            titleSellProfitLossPoint.Width = panelSellProfitLossPoint.Width;
            titleSellProfitLossPoint.Height = mTitleHeight;
            titleSellProfitLossPoint.Top = 0;
            titleSellProfitLossPoint.Left = titleSellLowPrice.Left + titleSellLowPrice.Width;
            titleSellProfitLossPoint.Text = LocalString.GetString("損益點");
            titleSellProfitLossPoint.Font = titleFont;
            titleSellProfitLossPoint.TextAlign = ContentAlignment.MiddleRight;
            titleSellProfitLossPoint.Width = 0;
            panelTitle.Controls.Add(titleSellProfitLossPoint);

            contextMenuOptionPanel.MenuItems.Add("Put-損益點");
            // Like its call-side counterpart, the put profit-loss item starts unchecked because
            // its column starts at width 0.
            contextMenuOptionPanel.MenuItems[contextMenuOptionPanel.MenuItems.Count - 1].Checked = false;


            // The call caption spans the call columns in the upper header row. With the widths
            // above, its Width is 470 − 15 = 455; the zero-width profit-loss panel adds nothing to
            // that sum.
            titleBuy = new System.Windows.Forms.Label();
            titleBuy.Height = mTitleHeight;
            titleBuy.Width = panelBuyBailBuyPrice.Width + panelBuyBailSalePrice.Width+panelBuyChangeStock.Width 
                +  panelBuyFillAllAmount.Width + panelBuyFillAmount.Width + panelBuyFillPrice.Width + panelBuyUpDownPrice.Width + panelBuyHighPrice.Width + panelBuyLowPrice.Width + panelBuyProfitLossPoint.Width
                - 15;

            titleBuy.Font = titleFont;
            titleBuy.TextAlign = ContentAlignment.MiddleCenter;
            titleBuy.Text = LocalString.GetString("買權");
            titleBuy.Top = 0;
            titleBuy.Left = 0;

            // The product-name caption is 30 wider than the strike column, 58 + 30 = 88, and
            // starts one border after titleBuy, at 455 + BorderWidth.
            titleDescribe = new Label();
            titleDescribe.Text = LocalString.GetString("商品名");
            titleDescribe.Name = "titleDescribe";
            titleDescribe.Width = panelName.Width + 30;
            titleDescribe.Height = mTitleHeight;
            titleDescribe.Top = 0;
            titleDescribe.Left = titleBuy.Left + titleBuy.Width + BorderWidth;
            titleDescribe.Font = titleFont;
            titleDescribe.TextAlign = ContentAlignment.MiddleCenter;

            titleSell = new System.Windows.Forms.Label();
            titleSell.Font = titleFont;
            titleSell.TextAlign = ContentAlignment.MiddleCenter;
            titleSell.Text = LocalString.GetString("賣權");
            titleSell.Top = 0;
            // titleSell starts one border after the product caption, at 455 + BorderWidth + 88 +
            // BorderWidth = 543 + 2 × BorderWidth. Its width is built the same way as titleBuy's,
            // so it is also 455.
            titleSell.Left = titleDescribe.Left + titleDescribe.Width + BorderWidth;
            titleSell.Height = mTitleHeight;
            titleSell.Width = panelSellBailBuyPrice.Width+panelSellChangeStock.Width + panelSellBailSalePrice.Width
                + panelSellFillAllAmount.Width +panelSellFillAmount.Width + panelSellFillPrice.Width + panelSellUpDownPrice.Width + panelSellHighPrice.Width + panelSellLowPrice.Width + panelSellProfitLossPoint.Width
                - 15;

            // 創建數據區各列;        
            for (int i = 0; i < mUserDefineCount; i++)
            {
                // 创建左列数据区的委买价列;
                labBuyBailBuyPrice[i] = new Label();
                // Every label in a column gets the same Name, so Name identifies the column, not
                // the row. The row is carried only by the label's index in its array and by its
                // Location.
                labBuyBailBuyPrice[i].Name = "labBuyBailBuyPrice";
                labBuyBailBuyPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyBailBuyPrice[i].Width = panelBuyBailBuyPrice.Width;
                labBuyBailBuyPrice[i].Height = mRowHeight;
                labBuyBailBuyPrice[i].Font = contentFont;
                // Rows are stacked at y = i × (mRowHeight + BorderWidth) inside each column panel,
                // matching mColumnHeight. For example, with a row height of 20 and a border of 1,
                // row 3 is at 63, and the last of 10 rows ends at 9 × 21 + 20 = 209, inside the
                // 210-high column.
                labBuyBailBuyPrice[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                // Bid and ask labels on both sides get MouseDown, MouseMove, GiveFeedback and
                // MouseUp, like the other data columns. They also get MouseEnter, MouseLeave and
                // Click, which the fill, change, volume, high, low and profit-loss labels do not
                // receive.
                labBuyBailBuyPrice[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labBuyBailBuyPrice[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                // GiveFeedback is raised on the source control while a drag it started is in
                // progress, so OptionPriceBoard_GiveFeedback takes part in any drag that begins
                // from this label.
                labBuyBailBuyPrice[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labBuyBailBuyPrice[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labBuyBailBuyPrice[i].MouseEnter += new EventHandler(Grid_MouseEnter);
                labBuyBailBuyPrice[i].MouseLeave += new EventHandler(Grid_MouseLeave);
                labBuyBailBuyPrice[i].Click += new EventHandler(Grid_Click);
                // AllowDrop false means the label does not accept drops, even though it can act as
                // a drag source.
                labBuyBailBuyPrice[i].AllowDrop = false;

                // Each label is a child of its own column panel, so its Location is relative to
                // that panel, not to the data area.
                panelBuyBailBuyPrice.Controls.Add(labBuyBailBuyPrice[i]);

                // 创建左列数据区的委卖价列;
                labBuyBailSalePrice[i] = new Label();
                labBuyBailSalePrice[i].Name = "labBuyBailSalePrice";
                labBuyBailSalePrice[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyBailSalePrice[i].Width = panelBuyBailSalePrice.Width;
                labBuyBailSalePrice[i].Height = mRowHeight;
                labBuyBailSalePrice[i].Font = contentFont;
                labBuyBailSalePrice[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labBuyBailSalePrice[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labBuyBailSalePrice[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labBuyBailSalePrice[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labBuyBailSalePrice[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labBuyBailSalePrice[i].MouseEnter += new EventHandler(Grid_MouseEnter);
                labBuyBailSalePrice[i].MouseLeave += new EventHandler(Grid_MouseLeave);
                labBuyBailSalePrice[i].Click += new EventHandler(Grid_Click);
                labBuyBailSalePrice[i].AllowDrop = false;

                panelBuyBailSalePrice.Controls.Add(labBuyBailSalePrice[i]);

                // 创建左列数据区的成交价列;
                labBuyFillPrice[i] = new Label();
                labBuyFillPrice[i].Name = "labBuyFillPrice";
                labBuyFillPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyFillPrice[i].Width = panelBuyFillPrice.Width;
                labBuyFillPrice[i].Height = mRowHeight;
                labBuyFillPrice[i].Font = contentFont;
                labBuyFillPrice[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labBuyFillPrice[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labBuyFillPrice[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labBuyFillPrice[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labBuyFillPrice[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                // Fill-price labels get no MouseEnter, MouseLeave or Click handlers, so hovering
                // over or clicking them never reaches Grid_MouseEnter, Grid_MouseLeave or
                // Grid_Click.
                labBuyFillPrice[i].AllowDrop = false;

                panelBuyFillPrice.Controls.Add(labBuyFillPrice[i]);

                // 创建左列数据区的涨跌价列;
                labBuyUpDownPrice[i] = new Label();
                labBuyUpDownPrice[i].Name = "labBuyUpDownPrice";
                labBuyUpDownPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyUpDownPrice[i].Width = panelBuyUpDownPrice.Width;
                labBuyUpDownPrice[i].Height = mRowHeight;
                labBuyUpDownPrice[i].Font = contentFont;
                labBuyUpDownPrice[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labBuyUpDownPrice[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labBuyUpDownPrice[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labBuyUpDownPrice[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labBuyUpDownPrice[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labBuyUpDownPrice[i].AllowDrop = false;

                panelBuyUpDownPrice.Controls.Add(labBuyUpDownPrice[i]);

                // 创建左列数据区的成交量列;
                labBuyFillAmount[i] = new Label();
                labBuyFillAmount[i].Name = "labBuyFillAmount";
                labBuyFillAmount[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyFillAmount[i].Width = panelBuyFillAmount.Width;
                labBuyFillAmount[i].Height = mRowHeight;
                labBuyFillAmount[i].Font = contentFont;
                labBuyFillAmount[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labBuyFillAmount[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labBuyFillAmount[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labBuyFillAmount[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labBuyFillAmount[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labBuyFillAmount[i].AllowDrop = false;

                panelBuyFillAmount.Controls.Add(labBuyFillAmount[i]);

                // 创建左列数据区的总量列;
                labBuyFillAllAmount[i] = new Label();
                labBuyFillAllAmount[i].Name = "labBuyFillAllAmount";
                labBuyFillAllAmount[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyFillAllAmount[i].Width = panelBuyFillAllAmount.Width;
                labBuyFillAllAmount[i].Height = mRowHeight;
                labBuyFillAllAmount[i].Font = contentFont;
                labBuyFillAllAmount[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labBuyFillAllAmount[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labBuyFillAllAmount[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labBuyFillAllAmount[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labBuyFillAllAmount[i].AllowDrop = false;
                labBuyFillAllAmount[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);


                // Total-volume labels get the same four mouse and drag handlers as the fill-price
                // labels; only the order of the subscriptions differs, which has no effect because
                // each subscription is to a different event.
                panelBuyFillAllAmount.Controls.Add(labBuyFillAllAmount[i]);

                // 最高;
                labBuyHighPrice[i] = new Label();
                labBuyHighPrice[i].Name = "labBuyHighPrice";
                labBuyHighPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyHighPrice[i].Width = panelBuyHighPrice.Width;
                labBuyHighPrice[i].Height = mRowHeight;
                labBuyHighPrice[i].Font = contentFont;
                labBuyHighPrice[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labBuyHighPrice[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labBuyHighPrice[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labBuyHighPrice[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labBuyHighPrice[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labBuyHighPrice[i].AllowDrop = false;

                panelBuyHighPrice.Controls.Add(labBuyHighPrice[i]);

                // 最低;
                labBuyLowPrice[i] = new Label();
                labBuyLowPrice[i].Name = "labBuyLowPrice";
                labBuyLowPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyLowPrice[i].Width = panelBuyLowPrice.Width;
                labBuyLowPrice[i].Height = mRowHeight;
                labBuyLowPrice[i].Font = contentFont;
                labBuyLowPrice[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labBuyLowPrice[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labBuyLowPrice[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labBuyLowPrice[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labBuyLowPrice[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labBuyLowPrice[i].AllowDrop = false;

                panelBuyLowPrice.Controls.Add(labBuyLowPrice[i]);

                // 損益點
                labBuyProfitLossPoint[i] = new Label();
                labBuyProfitLossPoint[i].Name = "labBuyProfitLossPoint";
                labBuyProfitLossPoint[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyProfitLossPoint[i].Width = panelBuyProfitLossPoint.Width;
                labBuyProfitLossPoint[i].Height = mRowHeight;
                labBuyProfitLossPoint[i].Font = contentFont;
                labBuyProfitLossPoint[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labBuyProfitLossPoint[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labBuyProfitLossPoint[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labBuyProfitLossPoint[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labBuyProfitLossPoint[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labBuyProfitLossPoint[i].AllowDrop = false;

                panelBuyProfitLossPoint.Controls.Add(labBuyProfitLossPoint[i]);
                // Resetting the width on every pass keeps the profit-loss column collapsed. Its
                // labels were already created at the panel's width, which is 0.
                panelBuyProfitLossPoint.Width = 0;
                // 创建买权换图列;
                labelCall[i] = new Label();
                labelCall[i].Name = "labelCall";
                labelCall[i].TextAlign = ContentAlignment.MiddleRight;
                labelCall[i].Width = panelBuyChangeStock.Width;
                labelCall[i].Height = mRowHeight;
                labelCall[i].Font = contentFont;
                
                // Tag holds the row index as a string and is the only per-row identifier this
                // label carries. No mouse or click handler is attached to the change-stock labels
                // here.
                labelCall[i].Tag = i.ToString();
                labelCall[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                // The call icon appears only on rows that have an entry in alistStrikePrice. For
                // example, with 8 strikes and 12 rows, rows 8 to 11 get no icon but keep their
                // empty label.
                if (i < alistStrikePrice.Count)
                {
                    labelCall[i].Image = optioncallimage;
                }
                labelCall[i].ImageAlign = ContentAlignment.MiddleRight;
                panelBuyChangeStock.Controls.Add(labelCall[i]);

                // 创建履约价列;
                labName[i] = new Label();
                labName[i].Name = "labName";
                // Strike labels are centred like their title and get no mouse handlers here.
                labName[i].TextAlign = ContentAlignment.MiddleCenter;
                labName[i].Width = panelName.Width;
                labName[i].Height = mRowHeight;
                labName[i].Font = contentFont;
                labName[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labName[i].AllowDrop = false;

                panelName.Controls.Add(labName[i]);

                // 創建賣權換圖列;
                labelPut[i] = new Label();
                labelPut[i].Name = "labelPut";
                labelPut[i].TextAlign = ContentAlignment.MiddleLeft;
                labelPut[i].Width = panelSellChangeStock.Width;
                labelPut[i].Height = mRowHeight;
                labelPut[i].Font = contentFont;
                labelPut[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                // As with labelCall, Tag is the row index as a string, so the call and put icon
                // labels in the same row carry the same Tag value.
                labelPut[i].Tag = i.ToString();
                // The put icon follows the same rule as the call icon, so each row that has a
                // strike shows both icons and each row without one shows neither.
                if (i < alistStrikePrice.Count)
                {
                    labelPut[i].Image = optionputimage;
                }
                labelPut[i].ImageAlign = ContentAlignment.MiddleLeft;
                labelPut[i].AllowDrop = false;

                panelSellChangeStock.Controls.Add(labelPut[i]);


                // 创建右列数据区的委买价列;
                labSellBailBuyPrice[i] = new Label();
                labSellBailBuyPrice[i].Name = "labSellBailBuyPrice";
                labSellBailBuyPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labSellBailBuyPrice[i].Width = panelSellBailBuyPrice.Width;
                labSellBailBuyPrice[i].Height = mRowHeight;
                labSellBailBuyPrice[i].Font = contentFont;
                labSellBailBuyPrice[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                // The put-side bid and ask labels use the same handlers as the call side. Those
                // handlers receive labels from both sides and have only the sender, such as its
                // Name or parent panel, to tell them apart.
                labSellBailBuyPrice[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labSellBailBuyPrice[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labSellBailBuyPrice[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labSellBailBuyPrice[i].MouseEnter += new EventHandler(Grid_MouseEnter);
                labSellBailBuyPrice[i].MouseLeave += new EventHandler(Grid_MouseLeave);
                labSellBailBuyPrice[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labSellBailBuyPrice[i].Click += new EventHandler(Grid_Click);
                labSellBailBuyPrice[i].AllowDrop = false;

                panelSellBailBuyPrice.Controls.Add(labSellBailBuyPrice[i]);

                // 创建右列数据区的委卖价列;
                labSellBailSalePrice[i] = new Label();
                labSellBailSalePrice[i].Name = "labSellBailSalePrice";
                labSellBailSalePrice[i].TextAlign = ContentAlignment.MiddleRight;
                labSellBailSalePrice[i].Width = panelSellBailSalePrice.Width;
                labSellBailSalePrice[i].Height = mRowHeight;
                labSellBailSalePrice[i].Font = contentFont;
                labSellBailSalePrice[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labSellBailSalePrice[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labSellBailSalePrice[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labSellBailSalePrice[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labSellBailSalePrice[i].MouseEnter += new EventHandler(Grid_MouseEnter);
                labSellBailSalePrice[i].MouseLeave += new EventHandler(Grid_MouseLeave);
                labSellBailSalePrice[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labSellBailSalePrice[i].Click += new EventHandler(Grid_Click);
                labSellBailSalePrice[i].AllowDrop = false;

                panelSellBailSalePrice.Controls.Add(labSellBailSalePrice[i]);

                // 创建右列数据区的成交价列;
                labSellFillPrice[i] = new Label();
                labSellFillPrice[i].Name = "labSellFillPrice";
                labSellFillPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labSellFillPrice[i].Width = panelSellFillPrice.Width;
                labSellFillPrice[i].Height = mRowHeight;
                labSellFillPrice[i].Font = contentFont;
                labSellFillPrice[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labSellFillPrice[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labSellFillPrice[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labSellFillPrice[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labSellFillPrice[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labSellFillPrice[i].AllowDrop = false;

                panelSellFillPrice.Controls.Add(labSellFillPrice[i]);

                // 创建右列数据区的涨跌价列;
                labSellUpDownPrice[i] = new Label();
                labSellUpDownPrice[i].Name = "labSellUpDownPrice";
                labSellUpDownPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labSellUpDownPrice[i].Width = panelSellUpDownPrice.Width;
                labSellUpDownPrice[i].Height = mRowHeight;
                labSellUpDownPrice[i].Font = contentFont;
                labSellUpDownPrice[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                // Here MouseMove is subscribed before MouseDown, unlike on the call side. Each
                // subscription is to a different event, so the order does not change which handler
                // runs for which event.
                labSellUpDownPrice[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labSellUpDownPrice[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labSellUpDownPrice[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labSellUpDownPrice[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labSellUpDownPrice[i].AllowDrop = false;

                panelSellUpDownPrice.Controls.Add(labSellUpDownPrice[i]);

                // 创建右列数据区的成交量列;
                labSellFillAmount[i] = new Label();
                labSellFillAmount[i].Name = "labSellFillAmount";
                labSellFillAmount[i].TextAlign = ContentAlignment.MiddleRight;
                labSellFillAmount[i].Width = panelSellFillAmount.Width;
                labSellFillAmount[i].Height = mRowHeight;
                labSellFillAmount[i].Font = contentFont;
                labSellFillAmount[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labSellFillAmount[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labSellFillAmount[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labSellFillAmount[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labSellFillAmount[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labSellFillAmount[i].AllowDrop = false;

                panelSellFillAmount.Controls.Add(labSellFillAmount[i]);

                // 创建右列数据区的总量列;
                labSellFillAllAmount[i] = new Label();
                labSellFillAllAmount[i].Name = "labSellFillAllAmount";
                labSellFillAllAmount[i].TextAlign = ContentAlignment.MiddleRight;
                labSellFillAllAmount[i].Width = panelSellFillAllAmount.Width;
                labSellFillAllAmount[i].Height = mRowHeight;
                labSellFillAllAmount[i].Font = contentFont;
                labSellFillAllAmount[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labSellFillAllAmount[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labSellFillAllAmount[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labSellFillAllAmount[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labSellFillAllAmount[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labSellFillAllAmount[i].AllowDrop = false;

                panelSellFillAllAmount.Controls.Add(labSellFillAllAmount[i]);

                // 最高;
                labSellHighPrice[i] = new Label();
                labSellHighPrice[i].Name = "labSellHighPrice";
                labSellHighPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labSellHighPrice[i].Width = panelSellHighPrice.Width;
                labSellHighPrice[i].Height = mRowHeight;
                labSellHighPrice[i].Font = contentFont;
                labSellHighPrice[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labSellHighPrice[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labSellHighPrice[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labSellHighPrice[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labSellHighPrice[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                labSellHighPrice[i].AllowDrop = false;

                panelSellHighPrice.Controls.Add(labSellHighPrice[i]);

                // 最低;
                labSellLowPrice[i] = new Label();
                labSellLowPrice[i].Name = "labSellLowPrice";
                labSellLowPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labSellLowPrice[i].Width = panelSellLowPrice.Width;
                labSellLowPrice[i].Height = mRowHeight;
                labSellLowPrice[i].Font = contentFont;
                labSellLowPrice[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labSellLowPrice[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labSellLowPrice[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labSellLowPrice[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labSellLowPrice[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                // Put low-price labels get the four shared mouse and drag handlers and no enter,
                // leave or click handlers.
                panelSellLowPrice.Controls.Add(labSellLowPrice[i]);

                // 損益點
                labSellProfitLossPoint[i] = new Label();
                labSellProfitLossPoint[i].Name = "labSellProfitLossPoint";
                labSellProfitLossPoint[i].TextAlign = ContentAlignment.MiddleRight;
                labSellProfitLossPoint[i].Width = panelSellProfitLossPoint.Width;
                labSellProfitLossPoint[i].Height = mRowHeight;
                labSellProfitLossPoint[i].Font = contentFont;
                labSellProfitLossPoint[i].Location = new Point(0, (i * mRowHeight) + (i * BorderWidth));
                labSellProfitLossPoint[i].MouseMove += new MouseEventHandler(Grid_MouseMove);
                labSellProfitLossPoint[i].MouseDown += new MouseEventHandler(Grid_MouseDown);
                labSellProfitLossPoint[i].GiveFeedback += new GiveFeedbackEventHandler(OptionPriceBoard_GiveFeedback);
                labSellProfitLossPoint[i].MouseUp += new MouseEventHandler(Grid_MouseUp);
                panelSellProfitLossPoint.Controls.Add(labSellProfitLossPoint[i]);
                // As on the call side, the put profit-loss panel is held at width 0 on every pass.
                panelSellProfitLossPoint.Width = 0;
            }

            // m_Click is attached only after all items exist, so it covers every item in
            // contextMenuOptionPanel: the 21 appended above and any that were already there.
            foreach (MenuItem item in contextMenuOptionPanel.MenuItems)
            {
                item.Click += new EventHandler(m_Click);
            }

            // SetupColors runs after every panel and label has been created but before any of them
            // is attached to panel_dataArea or to this control, so it sees the full set of
            // controls.
            SetupColors();

            // The three captions were positioned explicitly and do not overlap, so their add order
            // only sets z-order.
            panelTitleDescribe.Controls.Add(titleSell);
            panelTitleDescribe.Controls.Add(titleDescribe);
            panelTitleDescribe.Controls.Add(titleBuy);
            // Docking to the top makes this row span the data area's width and overrides its Left
            // of BorderWidth. panelTitle is not docked and keeps the Top computed from this row's
            // height.
            panelTitleDescribe.Dock = DockStyle.Top;

            // Both header rows and every column panel become children of panel_dataArea. The
            // column panels do not overlap horizontally, so their add order only affects z-order.
            panel_dataArea.Controls.Add(panelTitle);
            panel_dataArea.Controls.Add(panelTitleDescribe);
            panel_dataArea.Controls.Add(panelSellFillAllAmount);
            panel_dataArea.Controls.Add(panelSellFillAmount);
            panel_dataArea.Controls.Add(panelSellUpDownPrice);
            panel_dataArea.Controls.Add(panelSellFillPrice);
            panel_dataArea.Controls.Add(panelSellBailSalePrice);
            panel_dataArea.Controls.Add(panelSellBailBuyPrice);
            // The profit-loss panels are attached even at width 0, so they already have a parent
            // and keep their chained Left if their width is changed later.
            panel_dataArea.Controls.Add(panelSellProfitLossPoint);
            panel_dataArea.Controls.Add(panelBuyChangeStock);
            panel_dataArea.Controls.Add(panelName);
            panel_dataArea.Controls.Add(panelSellChangeStock);
            panel_dataArea.Controls.Add(panelBuyFillAllAmount);
            panel_dataArea.Controls.Add(panelBuyFillAmount);
            panel_dataArea.Controls.Add(panelBuyUpDownPrice);
            panel_dataArea.Controls.Add(panelBuyFillPrice);
            panel_dataArea.Controls.Add(panelBuyBailSalePrice);
            panel_dataArea.Controls.Add(panelBuyBailBuyPrice);
            panel_dataArea.Controls.Add(panelBuyHighPrice);
            panel_dataArea.Controls.Add(panelBuyLowPrice);
            panel_dataArea.Controls.Add(panelSellHighPrice);
            panel_dataArea.Controls.Add(panelSellLowPrice);
            // This is the last of the 21 column panels, so every column built above is now a child
            // of the data area.
            panel_dataArea.Controls.Add(panelBuyProfitLossPoint);

            // The data area, the goods panel from CreateQuotationTitle and the status panel from
            // CreateStatePanel become the control's direct children. panel_dataArea's Top was
            // fixed from panelGoods.Bottom, so it depends on panelGoods keeping the size it had
            // when that was computed.
            this.Controls.Add(panel_dataArea);
            this.Controls.Add(panelGoods);
            this.Controls.Add(statePanel);
            // AutoScroll on the control itself is separate from panel_dataArea's AutoScroll; both
            // are switched on.
            this.AutoScroll = true;
            // ResumeLayout() with no argument performs the layout deferred since SuspendLayout, so
            // the dock and anchor settings above take effect here in one pass.
            this.ResumeLayout();
        }


        #endregion
    }
}
