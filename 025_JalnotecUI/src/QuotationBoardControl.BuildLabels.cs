/*
 * Builds the quote board's label grid: one header row plus mDisplayCount data rows across a fixed
 * set of columns. Each column is a class-member array of Label indexed by row and hosted in its
 * own panel. Row 0 becomes a localized header wired to the Title_* handlers and TitleSort_Click.
 * Rows 1 and up get alternating odd and even colors and, for most columns, the control's row mouse
 * and drag handlers. Sizes come from each panel's width and mRowHeight at call time, so panels,
 * fonts, colors and row height must be set before InitialLabels runs. Every label's Tag records
 * the colors it was given here.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.Common;
using Jalnotec.Client;
using Jalnotec.UI;
using Jalnotec.Stocks;

namespace Jalnotec.UI
{
    public partial class QuotationBoardControl : System.Windows.Forms.UserControl, IGrid
    {
        /// <summary>
        /// Creates, sizes, colors, wires and parents every label, one row index per loop pass. Each
        /// call allocates fresh arrays and new Label objects. Nothing here removes children already
        /// in the panels, so a second call adds a new set beside the first, and the arrays then
        /// point only at the new set.
        /// </summary>
        private void InitialLabels()
        {
            #region Dynamic initial  label
            // Slot 0 of every array is the column header and slots 1 through mDisplayCount are
            // data rows; for example, mDisplayCount 20 gives 21 labels per column. With
            // mDisplayCount 0 only headers are built. At -1 the arrays are empty and the loop does
            // nothing. Below -1 the array creation throws OverflowException because the length is
            // negative.
            int iLabelCount = mDisplayCount + 1;

            // All column arrays get the same length, so an index i names one screen row across
            // every column. Code that finds a row in one array can reach the same row's cell in
            // any other array with the same i.
            labName = new Label[iLabelCount];
            labBailBuyPrice = new Label[iLabelCount];
            labBailSalePrice = new Label[iLabelCount];
            labFillPrice = new Label[iLabelCount];
            labFillAmount = new Label[iLabelCount];
            labUpDownPrice = new Label[iLabelCount];
            labUpDownRange = new Label[iLabelCount];
            labBailBuySheet = new Label[iLabelCount];
            labBailSaleSheet = new Label[iLabelCount];
            labFillAllAmount = new Label[iLabelCount];
            labOpeningPrice = new Label[iLabelCount];
            labMaxPrice = new Label[iLabelCount];
            labMinPrice = new Label[iLabelCount];
            // labStrikePrice is allocated here but its labels are created later in the loop, after
            // labTime. Each slot is still filled before it is read in the same pass, so allocation
            // order and creation order need not match.
            labStrikePrice = new Label[iLabelCount];
            labTime = new Label[iLabelCount];
            labSettlementPrice = new Label[iLabelCount];
            labMandateKind = new Label[iLabelCount]; //委托类型
            labSettingDate = new Label[iLabelCount];
            labSettlementPrice = new Label[iLabelCount];
            labOpenInterest = new Label[iLabelCount];
            labDiffTime = new Label[iLabelCount];
            // Until the loop below fills them, every slot in these new arrays is null. Anything
            // that reads the arrays before InitialLabels returns would see null entries for rows
            // not yet built.
            labAfterQuantity = new Label[iLabelCount];

            // Each pass builds one screen row across all columns in a fixed order: create the
            // labels, set size and alignment, apply header or data-row styling, record colors in
            // Tag, then parent. Tag must come after the styling because it reads back ForeColor
            // and BackColor.
            for (int i = 0; i < iLabelCount; i++)
            {
                // The name column gets no Paint handler. Only the thirteen columns from
                // labBailBuyPrice through labTime are wired to QuotationBoardControl_Paint.
                labName[i] = new Label();
                labBailBuyPrice[i] = new Label();
                // Every Paint subscription points at the one shared QuotationBoardControl_Paint,
                // including on the header label at i 0. The handler receives the label as sender
                // and a Graphics for that label's own surface, so its drawing coordinates are
                // relative to the label, not to the board.
                labBailBuyPrice[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                labBailSalePrice[i] = new Label();
                labBailSalePrice[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                labFillPrice[i] = new Label();
                labFillPrice[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                labFillAmount[i] = new Label();
                labFillAmount[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                labUpDownPrice[i] = new Label();
                labUpDownPrice[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                labUpDownRange[i] = new Label();
                labUpDownRange[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                labBailBuySheet[i] = new Label();
                labBailBuySheet[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                labBailSaleSheet[i] = new Label();
                labBailSaleSheet[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                labFillAllAmount[i] = new Label();
                labFillAllAmount[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                labOpeningPrice[i] = new Label();
                labOpeningPrice[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                labMaxPrice[i] = new Label();
                labMaxPrice[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                labMinPrice[i] = new Label();
                labMinPrice[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                labTime[i] = new Label();
                labTime[i].Paint += new PaintEventHandler(QuotationBoardControl_Paint);

                // labStrikePrice and the six columns created after it get no Paint handler. They
                // show only what Label itself draws from Text, colors and alignment.
                labStrikePrice[i] = new Label();

                labMandateKind[i] = new Label();

                labSettingDate[i] = new Label();

                labSettlementPrice[i] = new Label();

                labOpenInterest[i] = new Label();

                labDiffTime[i] = new Label();

                labAfterQuantity[i] = new Label();

                // Set common properties
                labName[i].TextAlign = ContentAlignment.TopLeft;
                // Width is copied from the column panel once, at this moment. This code sets no
                // Anchor or Dock, so if the panel is resized later the label keeps this width
                // unless something else updates it. Name text sits top-left, unlike the other
                // columns.
                labName[i].Width = panelName.Width;
                // Every label is exactly mRowHeight tall, matching the i * mRowHeight step used
                // for Location below, so rows tile without gaps or overlap. For example,
                // mRowHeight 18 puts row 2 at y 36 with its bottom edge at 53.
                labName[i].Height = mRowHeight;

                // Right alignment keeps the digits of different lengths lined up at the right edge
                // down a column. Alignment is set before the header/row split, so header captions
                // share it.
                labBailBuyPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labBailBuyPrice[i].Width = panelBailBuyPrice.Width;
                labBailBuyPrice[i].Height = mRowHeight;

                labBailSalePrice[i].TextAlign = ContentAlignment.MiddleRight;
                labBailSalePrice[i].Width = panelBailSalePrice.Width;
                labBailSalePrice[i].Height = mRowHeight;

                labFillPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labFillPrice[i].Width = panelFillPrice.Width;
                labFillPrice[i].Height = mRowHeight;

                labFillAmount[i].TextAlign = ContentAlignment.MiddleRight;
                labFillAmount[i].Width = panelFillAmount.Width;
                labFillAmount[i].Height = mRowHeight;

                labUpDownPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labUpDownPrice[i].Width = panelUpDownPrice.Width;
                labUpDownPrice[i].Height = mRowHeight;

                labUpDownRange[i].TextAlign = ContentAlignment.MiddleRight;
                labUpDownRange[i].Width = panelUpDownRange.Width;
                labUpDownRange[i].Height = mRowHeight;

                labBailBuySheet[i].TextAlign = ContentAlignment.MiddleRight;
                labBailBuySheet[i].Width = panelBailBuySheet.Width;
                labBailBuySheet[i].Height = mRowHeight;

                labBailSaleSheet[i].TextAlign = ContentAlignment.MiddleRight;
                labBailSaleSheet[i].Width = panelBailSaleSheet.Width;
                labBailSaleSheet[i].Height = mRowHeight;

                labFillAllAmount[i].TextAlign = ContentAlignment.MiddleRight;
                labFillAllAmount[i].Width = panelFillAllAmount.Width;
                labFillAllAmount[i].Height = mRowHeight;

                labOpeningPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labOpeningPrice[i].Width = panelOpeningPrice.Width;
                labOpeningPrice[i].Height = mRowHeight;

                labMaxPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labMaxPrice[i].Width = panelMaxPrice.Width;
                labMaxPrice[i].Height = mRowHeight;

                labMinPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labMinPrice[i].Width = panelMinPrice.Width;
                labMinPrice[i].Height = mRowHeight;

                // Only labTime, labMandateKind, labSettingDate and labDiffTime are centred; every
                // other column except labName is right-aligned. Because this applies to row 0 too,
                // each caption is aligned the same way as the values beneath it.
                labTime[i].TextAlign = ContentAlignment.MiddleCenter;
                labTime[i].Width = panelTime.Width;
                labTime[i].Height = mRowHeight;

                labStrikePrice[i].TextAlign = ContentAlignment.MiddleRight;
                labStrikePrice[i].Width = panelStrikePrice.Width;
                labStrikePrice[i].Height = mRowHeight;

                labMandateKind[i].TextAlign = ContentAlignment.MiddleCenter;
                labMandateKind[i].Width = panelMandateKind.Width;
                labMandateKind[i].Height = mRowHeight;

                labSettingDate[i].TextAlign = ContentAlignment.MiddleCenter;
                labSettingDate[i].Width = panelSettingDate.Width;
                labSettingDate[i].Height = mRowHeight;

                labSettlementPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labSettlementPrice[i].Width = panelSettlementPrice.Width;
                labSettlementPrice[i].Height = mRowHeight;

                labOpenInterest[i].TextAlign = ContentAlignment.MiddleRight;
                labOpenInterest[i].Width = panelOpenInterest.Width;
                labOpenInterest[i].Height = mRowHeight;

                labDiffTime[i].TextAlign = ContentAlignment.MiddleCenter;
                labDiffTime[i].Width = panelDiffTime.Width;
                labDiffTime[i].Height = mRowHeight;

                labAfterQuantity[i].TextAlign = ContentAlignment.MiddleRight;
                labAfterQuantity[i].Width = panelAfterQuantity.Width;
                labAfterQuantity[i].Height = mRowHeight;

                // Row 0 is the header: each column gets a localized caption, the title colors and
                // font, position (0,0) in its panel, the Title_* mouse handlers and
                // TitleSort_Click. Every other index takes the else branch.
                if (i == 0)
                {
                    // Each caption is the ▼ glyph followed by the string LocalString.GetString
                    // returns for a resource key. The keys do not match the field names: labName
                    // uses GridName, labBailBuyPrice uses BidPrice, labFillPrice uses MatchPrice
                    // and labBailBuySheet uses BidVolume. To change a caption, search by the key,
                    // not by the field.
                    labName[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("GridName");
                    // A header and the data labels in its column share the same Name string. A
                    // shared handler can tell which column a sender belongs to from Name, but not
                    // which row.
                    labName[i].Name = "labName";
                    labName[i].BackColor = titleBackColor;
                    labName[i].ForeColor = titleForeColor;
                    labName[i].Font = titleFont;
                    // Location is measured from the panel's top-left once the label is added at
                    // the end of the pass. (0,0) equals 0 * mRowHeight, the same formula data rows
                    // use, so the header is simply row 0 of the stack.
                    labName[i].Location = new Point(0, 0);
                    // Click on every header goes to TitleSort_Click. A click anywhere on a caption
                    // reaches that one handler with the clicked label as sender.
                    labName[i].Click += new EventHandler(TitleSort_Click);
                    labName[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labName[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labName[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labName[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labName[i].MouseEnter += new EventHandler(Title_MouseEnter);
                    // The labName, labBailBuyPrice and labBailSalePrice headers also get
                    // QuotationBoardControl_MouseUp, the handler data rows use. Delegates run in
                    // subscription order, so on these three Title_MouseUp runs first and
                    // QuotationBoardControl_MouseUp after it. The other headers get Title_MouseUp
                    // alone.
                    labName[i].MouseUp += new MouseEventHandler(QuotationBoardControl_MouseUp);

                    labBailBuyPrice[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("BidPrice");
                    labBailBuyPrice[i].Name = "labBailBuyPrice";
                    labBailBuyPrice[i].BackColor = titleBackColor;
                    labBailBuyPrice[i].ForeColor = titleForeColor;
                    labBailBuyPrice[i].Font = titleFont;
                    labBailBuyPrice[i].Location = new Point(0, 0);
                    // The Title_* down, move, leave, up and enter handlers are the same methods on
                    // every header. They can tell headers apart only through the sender, for
                    // instance by its Name.
                    labBailBuyPrice[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labBailBuyPrice[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labBailBuyPrice[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labBailBuyPrice[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labBailBuyPrice[i].Click += new EventHandler(TitleSort_Click);
                    labBailBuyPrice[i].MouseEnter += new EventHandler(Title_MouseEnter);
                    labBailBuyPrice[i].MouseUp += new MouseEventHandler(QuotationBoardControl_MouseUp);


                    labBailSalePrice[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("AskPrice");
                    labBailSalePrice[i].Name = "labBailSalePrice";
                    labBailSalePrice[i].BackColor = titleBackColor;
                    labBailSalePrice[i].ForeColor = titleForeColor;
                    labBailSalePrice[i].Font = titleFont;
                    labBailSalePrice[i].Location = new Point(0, 0);
                    labBailSalePrice[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labBailSalePrice[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labBailSalePrice[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labBailSalePrice[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labBailSalePrice[i].Click += new EventHandler(TitleSort_Click);
                    labBailSalePrice[i].MouseEnter += new EventHandler(Title_MouseEnter);
                    labBailSalePrice[i].MouseUp += new MouseEventHandler(QuotationBoardControl_MouseUp);


                    // From labFillPrice onward each header's MouseUp goes only to Title_MouseUp. A
                    // change that relies on the board's own MouseUp logic after a header release
                    // therefore covers just the first three columns.
                    labFillPrice[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("MatchPrice");
                    labFillPrice[i].Name = "labFillPrice";
                    labFillPrice[i].BackColor = titleBackColor;
                    labFillPrice[i].ForeColor = titleForeColor;
                    labFillPrice[i].Font = titleFont;
                    labFillPrice[i].Location = new Point(0, 0);
                    labFillPrice[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labFillPrice[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labFillPrice[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labFillPrice[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labFillPrice[i].Click += new EventHandler(TitleSort_Click);
                    labFillPrice[i].MouseEnter += new EventHandler(Title_MouseEnter);


                    labFillAmount[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("MatchCount");
                    labFillAmount[i].Name = "labFillAmount";
                    labFillAmount[i].BackColor = titleBackColor;
                    labFillAmount[i].ForeColor = titleForeColor;
                    labFillAmount[i].Font = titleFont;
                    labFillAmount[i].Location = new Point(0, 0);
                    labFillAmount[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labFillAmount[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labFillAmount[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labFillAmount[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labFillAmount[i].Click += new EventHandler(TitleSort_Click);
                    labFillAmount[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    // labUpDownPrice and labUpDownRange read their captions from keys ChangePrice
                    // and ChangePercent. They get the same six header subscriptions as the columns
                    // around them.
                    labUpDownPrice[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("ChangePrice");
                    labUpDownPrice[i].Name = "labUpDownPrice";
                    labUpDownPrice[i].BackColor = titleBackColor;
                    labUpDownPrice[i].ForeColor = titleForeColor;
                    labUpDownPrice[i].Font = titleFont;
                    labUpDownPrice[i].Location = new Point(0, 0);
                    labUpDownPrice[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labUpDownPrice[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labUpDownPrice[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labUpDownPrice[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labUpDownPrice[i].Click += new EventHandler(TitleSort_Click);
                    labUpDownPrice[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    labUpDownRange[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("ChangePercent");
                    labUpDownRange[i].Name = "labUpDownRange";
                    labUpDownRange[i].BackColor = titleBackColor;
                    labUpDownRange[i].ForeColor = titleForeColor;
                    labUpDownRange[i].Font = titleFont;
                    labUpDownRange[i].Location = new Point(0, 0);
                    labUpDownRange[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labUpDownRange[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labUpDownRange[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labUpDownRange[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labUpDownRange[i].Click += new EventHandler(TitleSort_Click);
                    labUpDownRange[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    labBailBuySheet[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("BidVolume");
                    labBailBuySheet[i].Name = "labBailBuySheet";
                    labBailBuySheet[i].BackColor = titleBackColor;
                    labBailBuySheet[i].ForeColor = titleForeColor;
                    labBailBuySheet[i].Font = titleFont;
                    labBailBuySheet[i].Location = new Point(0, 0);
                    labBailBuySheet[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labBailBuySheet[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labBailBuySheet[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labBailBuySheet[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labBailBuySheet[i].Click += new EventHandler(TitleSort_Click);
                    labBailBuySheet[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    labBailSaleSheet[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("AskVolume");
                    labBailSaleSheet[i].Name = "labBailSaleSheet";
                    labBailSaleSheet[i].BackColor = titleBackColor;
                    labBailSaleSheet[i].ForeColor = titleForeColor;
                    labBailSaleSheet[i].Font = titleFont;
                    labBailSaleSheet[i].Location = new Point(0, 0);
                    labBailSaleSheet[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labBailSaleSheet[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labBailSaleSheet[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labBailSaleSheet[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labBailSaleSheet[i].Click += new EventHandler(TitleSort_Click);
                    labBailSaleSheet[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    // labFillAllAmount's caption key is TotalVolume. Like every header from
                    // labFillPrice on, it is wired to TitleSort_Click and the five Title_* mouse
                    // handlers only.
                    labFillAllAmount[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("TotalVolume");
                    labFillAllAmount[i].Name = "labFillAllAmount";
                    labFillAllAmount[i].BackColor = titleBackColor;
                    labFillAllAmount[i].ForeColor = titleForeColor;
                    labFillAllAmount[i].Font = titleFont;
                    labFillAllAmount[i].Location = new Point(0, 0);
                    labFillAllAmount[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labFillAllAmount[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labFillAllAmount[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labFillAllAmount[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labFillAllAmount[i].Click += new EventHandler(TitleSort_Click);
                    labFillAllAmount[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    labOpeningPrice[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("OpenPrice");
                    labOpeningPrice[i].Name = "labOpeningPrice";
                    labOpeningPrice[i].BackColor = titleBackColor;
                    labOpeningPrice[i].ForeColor = titleForeColor;
                    labOpeningPrice[i].Font = titleFont;
                    labOpeningPrice[i].Location = new Point(0, 0);
                    labOpeningPrice[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labOpeningPrice[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labOpeningPrice[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labOpeningPrice[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labOpeningPrice[i].Click += new EventHandler(TitleSort_Click);
                    labOpeningPrice[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    labMaxPrice[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("HighPrice");
                    labMaxPrice[i].Name = "labMaxPrice";
                    labMaxPrice[i].BackColor = titleBackColor;
                    labMaxPrice[i].ForeColor = titleForeColor;
                    labMaxPrice[i].Font = titleFont;
                    labMaxPrice[i].Location = new Point(0, 0);
                    labMaxPrice[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labMaxPrice[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labMaxPrice[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labMaxPrice[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labMaxPrice[i].Click += new EventHandler(TitleSort_Click);
                    labMaxPrice[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    labMinPrice[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("LowPrice");
                    labMinPrice[i].Name = "labMinPrice";
                    labMinPrice[i].BackColor = titleBackColor;
                    labMinPrice[i].ForeColor = titleForeColor;
                    labMinPrice[i].Font = titleFont;
                    labMinPrice[i].Location = new Point(0, 0);
                    labMinPrice[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labMinPrice[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labMinPrice[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labMinPrice[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labMinPrice[i].Click += new EventHandler(TitleSort_Click);
                    labMinPrice[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    labTime[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("Time");
                    labTime[i].Name = "labTime";
                    labTime[i].BackColor = titleBackColor;
                    labTime[i].ForeColor = titleForeColor;
                    labTime[i].Font = titleFont;
                    labTime[i].Location = new Point(0, 0);
                    labTime[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labTime[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labTime[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labTime[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labTime[i].Click += new EventHandler(TitleSort_Click);
                    labTime[i].MouseEnter += new EventHandler(Title_MouseEnter);


                    // labStrikePrice and the later columns get full header wiring, TitleSort_Click
                    // included, even though their data labels below get no mouse handlers. Clicks
                    // reach the board's logic only through the header in these columns.
                    labStrikePrice[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("StrikePrice");
                    labStrikePrice[i].Name = "labStrikePrice";
                    labStrikePrice[i].BackColor = titleBackColor;
                    labStrikePrice[i].ForeColor = titleForeColor;
                    labStrikePrice[i].Font = titleFont;
                    labStrikePrice[i].Location = new Point(0, 0);
                    labStrikePrice[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labStrikePrice[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labStrikePrice[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labStrikePrice[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labStrikePrice[i].Click += new EventHandler(TitleSort_Click);
                    labStrikePrice[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    // labMandateKind's caption comes from key MandateKind; its header otherwise
                    // matches the rest. Its data cells, set below, differ in font from the other
                    // late columns.
                    labMandateKind[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("MandateKind");
                    labMandateKind[i].Name = "labMandateKind";
                    labMandateKind[i].BackColor = titleBackColor;
                    labMandateKind[i].ForeColor = titleForeColor;
                    labMandateKind[i].Font = titleFont;
                    labMandateKind[i].Location = new Point(0, 0);
                    labMandateKind[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labMandateKind[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labMandateKind[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labMandateKind[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labMandateKind[i].Click += new EventHandler(TitleSort_Click);
                    labMandateKind[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    labSettingDate[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("SettingDate");
                    labSettingDate[i].Name = "labSettingDate";
                    labSettingDate[i].BackColor = titleBackColor;
                    labSettingDate[i].ForeColor = titleForeColor;
                    labSettingDate[i].Font = titleFont;
                    labSettingDate[i].Location = new Point(0, 0);
                    labSettingDate[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labSettingDate[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labSettingDate[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labSettingDate[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labSettingDate[i].Click += new EventHandler(TitleSort_Click);
                    labSettingDate[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    labSettlementPrice[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("SettlementPrice");
                    labSettlementPrice[i].Name = "labSettlementPrice";
                    labSettlementPrice[i].BackColor = titleBackColor;
                    labSettlementPrice[i].ForeColor = titleForeColor;
                    labSettlementPrice[i].Font = titleFont;
                    labSettlementPrice[i].Location = new Point(0, 0);
                    labSettlementPrice[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labSettlementPrice[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labSettlementPrice[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labSettlementPrice[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labSettlementPrice[i].Click += new EventHandler(TitleSort_Click);
                    labSettlementPrice[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    labOpenInterest[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("OpenInterest");
                    labOpenInterest[i].Name = "labOpenInterest";
                    labOpenInterest[i].BackColor = titleBackColor;
                    labOpenInterest[i].ForeColor = titleForeColor;
                    labOpenInterest[i].Font = titleFont;
                    labOpenInterest[i].Location = new Point(0, 0);
                    labOpenInterest[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labOpenInterest[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labOpenInterest[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labOpenInterest[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labOpenInterest[i].Click += new EventHandler(TitleSort_Click);
                    labOpenInterest[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    labDiffTime[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("DiffTime");
                    labDiffTime[i].Name = "labDiffTime";
                    labDiffTime[i].BackColor = titleBackColor;
                    labDiffTime[i].ForeColor = titleForeColor;
                    labDiffTime[i].Font = titleFont;
                    labDiffTime[i].Location = new Point(0, 0);
                    labDiffTime[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labDiffTime[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labDiffTime[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labDiffTime[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labDiffTime[i].Click += new EventHandler(TitleSort_Click);
                    labDiffTime[i].MouseEnter += new EventHandler(Title_MouseEnter);

                    // labAfterQuantity is the last header. After this block, row 0 holds a caption
                    // with title styling in every column array.
                    labAfterQuantity[i].Text = "▼" + Jalnotec.Common.LocalString.GetString("AfterQuantity");
                    labAfterQuantity[i].Name = "labAfterQuantity";
                    labAfterQuantity[i].BackColor = titleBackColor;
                    labAfterQuantity[i].ForeColor = titleForeColor;
                    labAfterQuantity[i].Font = titleFont;
                    labAfterQuantity[i].Location = new Point(0, 0);
                    labAfterQuantity[i].MouseDown += new MouseEventHandler(Title_MouseDown);
                    labAfterQuantity[i].MouseMove += new MouseEventHandler(Title_MouseMove);
                    labAfterQuantity[i].MouseLeave += new EventHandler(Title_MouseLeave);
                    labAfterQuantity[i].MouseUp += new MouseEventHandler(Title_MouseUp);
                    labAfterQuantity[i].Click += new EventHandler(TitleSort_Click);
                    labAfterQuantity[i].MouseEnter += new EventHandler(Title_MouseEnter);
                }
                else
                {
                    // These locals shadow the fields of the same name, which is why the even
                    // branch reads this.evenBackColor. Despite their names they hold whichever
                    // color pair the row gets, odd or even.
                    Color evenBackColor;
                    Color evenForeColor;
                    // 每行交替显示色彩
                    if (i % 2 == 1)
                    {
                        // Odd i takes the odd pair and even i the field even pair: rows 1, 3 and 5
                        // use oddBackColor, rows 2, 4 and 6 use this.evenBackColor. Index 0 never
                        // reaches here, so the first data row is always odd-colored.
                        evenBackColor = oddBackColor;
                        evenForeColor = oddForeColor;
                    }
                    else
                    {
                        // The this. prefix is required. Without it, the line would read the
                        // unassigned local into itself, which C# rejects as use of an unassigned
                        // variable.
                        evenBackColor = this.evenBackColor;
                        evenForeColor = this.evenForeColor;
                    }

                    // The name cell ignores the alternating pair and uses descriptionBackColor,
                    // descriptionForeColor and contentFont. The name column stays one color in
                    // every row while the value columns stripe.
                    labName[i].BackColor = descriptionBackColor;
                    labName[i].ForeColor = descriptionForeColor;
                    labName[i].Font = contentFont;
                    // y = i * mRowHeight places row i directly under row i - 1 inside the panel;
                    // for example, mRowHeight 22 and i 4 give y 88. Every column uses the same
                    // formula, so cells of one row line up across panels that share a top edge.
                    labName[i].Location = new Point(0, i * mRowHeight);
                    labName[i].Name = "labName";
                    // labName, labBailBuyPrice and labBailSalePrice cells get the full set of row
                    // handlers: enter, leave, click, down, move, up and GiveFeedback. GiveFeedback
                    // is raised on the drag source, so it fires only while a drag-and-drop
                    // operation started from that label is under way.
                    labName[i].MouseEnter += new EventHandler(QuotationBoardControl_MouseEnter);
                    labName[i].MouseLeave += new EventHandler(QuotationBoardControl_MouseLeave);
                    labName[i].Click += new EventHandler(QuotationBoardControl_Click);
                    labName[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labName[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labName[i].MouseUp += new MouseEventHandler(QuotationBoardControl_MouseUp);
                    labName[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);

                    labBailBuyPrice[i].BackColor = evenBackColor;
                    labBailBuyPrice[i].ForeColor = evenForeColor;
                    labBailBuyPrice[i].Font = numberFont;
                    labBailBuyPrice[i].Location = new Point(0, i * mRowHeight);
                    labBailBuyPrice[i].Name = "labBailBuyPrice";
                    labBailBuyPrice[i].MouseEnter += new EventHandler(QuotationBoardControl_MouseEnter);
                    labBailBuyPrice[i].MouseLeave += new EventHandler(QuotationBoardControl_MouseLeave);
                    labBailBuyPrice[i].Click += new EventHandler(QuotationBoardControl_Click);
                    labBailBuyPrice[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labBailBuyPrice[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labBailBuyPrice[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);
                    labBailBuyPrice[i].MouseUp += new MouseEventHandler(QuotationBoardControl_MouseUp);

                    labBailSalePrice[i].BackColor = evenBackColor;
                    labBailSalePrice[i].ForeColor = evenForeColor;
                    labBailSalePrice[i].Font = numberFont;
                    labBailSalePrice[i].Location = new Point(0, i * mRowHeight);
                    labBailSalePrice[i].Name = "labBailSalePrice";
                    labBailSalePrice[i].MouseEnter += new EventHandler(QuotationBoardControl_MouseEnter);
                    labBailSalePrice[i].MouseLeave += new EventHandler(QuotationBoardControl_MouseLeave);
                    labBailSalePrice[i].Click += new EventHandler(QuotationBoardControl_Click);
                    labBailSalePrice[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labBailSalePrice[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labBailSalePrice[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);
                    labBailSalePrice[i].MouseUp += new MouseEventHandler(QuotationBoardControl_MouseUp);

                    // labFillPrice cells get enter, leave, down, move and GiveFeedback, but no
                    // Click and no MouseUp handler. A click or release there does not reach
                    // QuotationBoardControl_Click or QuotationBoardControl_MouseUp.
                    labFillPrice[i].Name = "labFillPrice";
                    labFillPrice[i].BackColor = evenBackColor;
                    labFillPrice[i].ForeColor = evenForeColor;
                    labFillPrice[i].Font = numberFont;
                    labFillPrice[i].Location = new Point(0, i * mRowHeight);
                    labFillPrice[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labFillPrice[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labFillPrice[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);
                    labFillPrice[i].MouseEnter += new EventHandler(QuotationBoardControl_MouseEnter);
                    labFillPrice[i].MouseLeave += new EventHandler(QuotationBoardControl_MouseLeave);


                    // From labFillAmount through labTime, data cells get only MouseDown, MouseMove
                    // and GiveFeedback. Hovering over them raises no
                    // QuotationBoardControl_MouseEnter or MouseLeave, and a click there reaches no
                    // Click or MouseUp handler.
                    labFillAmount[i].BackColor = evenBackColor;
                    labFillAmount[i].ForeColor = evenForeColor;
                    labFillAmount[i].Name = "labFillAmount";
                    labFillAmount[i].Font = numberFont;
                    labFillAmount[i].Location = new Point(0, i * mRowHeight);
                    labFillAmount[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labFillAmount[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labFillAmount[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);

                    labUpDownPrice[i].Name = "labUpDownPrice";
                    labUpDownPrice[i].BackColor = evenBackColor;
                    labUpDownPrice[i].ForeColor = evenForeColor;
                    labUpDownPrice[i].Font = numberFont;
                    labUpDownPrice[i].Location = new Point(0, i * mRowHeight);
                    labUpDownPrice[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labUpDownPrice[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labUpDownPrice[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);

                    labUpDownRange[i].BackColor = evenBackColor;
                    labUpDownRange[i].ForeColor = evenForeColor;
                    labUpDownRange[i].Name = "labUpDownRange";
                    labUpDownRange[i].Font = numberFont;
                    labUpDownRange[i].Location = new Point(0, i * mRowHeight);
                    labUpDownRange[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labUpDownRange[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labUpDownRange[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);

                    // labBailBuySheet and labBailSaleSheet cells follow the same three-handler
                    // pattern, with the row's alternating colors and numberFont. Their header
                    // captions come from keys BidVolume and AskVolume.
                    labBailBuySheet[i].BackColor = evenBackColor;
                    labBailBuySheet[i].ForeColor = evenForeColor;
                    labBailBuySheet[i].Name = "labBailBuySheet";
                    labBailBuySheet[i].Font = numberFont;
                    labBailBuySheet[i].Location = new Point(0, i * mRowHeight);
                    labBailBuySheet[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labBailBuySheet[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labBailBuySheet[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);

                    labBailSaleSheet[i].BackColor = evenBackColor;
                    labBailSaleSheet[i].ForeColor = evenForeColor;
                    labBailSaleSheet[i].Name = "labBailSaleSheet";
                    labBailSaleSheet[i].Font = numberFont;
                    labBailSaleSheet[i].Location = new Point(0, i * mRowHeight);
                    labBailSaleSheet[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labBailSaleSheet[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labBailSaleSheet[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);

                    labFillAllAmount[i].BackColor = evenBackColor;
                    labFillAllAmount[i].ForeColor = evenForeColor;
                    labFillAllAmount[i].Name = "labFillAllAmount";
                    labFillAllAmount[i].Font = numberFont;
                    labFillAllAmount[i].Location = new Point(0, i * mRowHeight);
                    labFillAllAmount[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labFillAllAmount[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labFillAllAmount[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);

                    labOpeningPrice[i].BackColor = evenBackColor;
                    labOpeningPrice[i].ForeColor = evenForeColor;
                    labOpeningPrice[i].Name = "labOpeningPrice";
                    labOpeningPrice[i].Font = numberFont;
                    labOpeningPrice[i].Location = new Point(0, i * mRowHeight);
                    labOpeningPrice[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labOpeningPrice[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labOpeningPrice[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);

                    labMaxPrice[i].BackColor = evenBackColor;
                    labMaxPrice[i].ForeColor = evenForeColor;
                    labMaxPrice[i].Name = "labMaxPrice";
                    labMaxPrice[i].Font = numberFont;
                    labMaxPrice[i].Location = new Point(0, i * mRowHeight);
                    labMaxPrice[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labMaxPrice[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labMaxPrice[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);

                    labMinPrice[i].BackColor = evenBackColor;
                    labMinPrice[i].ForeColor = evenForeColor;
                    labMinPrice[i].Name = "labMinPrice";
                    labMinPrice[i].Font = numberFont;
                    labMinPrice[i].Location = new Point(0, i * mRowHeight);
                    labMinPrice[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labMinPrice[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labMinPrice[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);

                    // labTime is the last column whose data cells get a Name and mouse wiring. The
                    // columns after it get only colors, font and position.
                    labTime[i].BackColor = evenBackColor;
                    labTime[i].ForeColor = evenForeColor;
                    labTime[i].Name = "labTime";
                    labTime[i].Font = numberFont;
                    labTime[i].Location = new Point(0, i * mRowHeight);
                    labTime[i].MouseDown += new MouseEventHandler(QuotationBoardControl_MouseDown);
                    labTime[i].MouseMove += new MouseEventHandler(QuotationBoardControl_MouseMove);
                    labTime[i].GiveFeedback += new GiveFeedbackEventHandler(QuotationBoardControl_GiveFeedback);

                    // From labStrikePrice to labAfterQuantity, data cells get no Name and no event
                    // handlers at all. Mouse input over them goes to the label and never reaches
                    // the QuotationBoardControl_* handlers.
                    labStrikePrice[i].BackColor = evenBackColor;
                    labStrikePrice[i].ForeColor = evenForeColor;
                    labStrikePrice[i].Font = numberFont;
                    labStrikePrice[i].Location = new Point(0, i * mRowHeight);

                    labMandateKind[i].BackColor = evenBackColor;
                    labMandateKind[i].ForeColor = evenForeColor;
                    // labMandateKind cells use contentFont, as labName does, rather than
                    // numberFont. A change to numberFont therefore affects every data cell except
                    // those in labName and labMandateKind.
                    labMandateKind[i].Font = contentFont;
                    labMandateKind[i].Location = new Point(0, i * mRowHeight);

                    labSettingDate[i].BackColor = evenBackColor;
                    labSettingDate[i].ForeColor = evenForeColor;
                    labSettingDate[i].Font = numberFont;
                    labSettingDate[i].Location = new Point(0, i * mRowHeight);

                    labSettlementPrice[i].BackColor = evenBackColor;
                    labSettlementPrice[i].ForeColor = evenForeColor;
                    labSettlementPrice[i].Font = numberFont;
                    labSettlementPrice[i].Location = new Point(0, i * mRowHeight);

                    labOpenInterest[i].BackColor = evenBackColor;
                    labOpenInterest[i].ForeColor = evenForeColor;
                    labOpenInterest[i].Font = numberFont;
                    labOpenInterest[i].Location = new Point(0, i * mRowHeight);

                    labDiffTime[i].BackColor = evenBackColor;
                    labDiffTime[i].ForeColor = evenForeColor;
                    labDiffTime[i].Font = numberFont;
                    labDiffTime[i].Location = new Point(0, i * mRowHeight);

                    // labAfterQuantity is the last cell of the row. Like the six columns before
                    // it, it keeps the alternating colors and numberFont but has no Name or
                    // handler.
                    labAfterQuantity[i].BackColor = evenBackColor;
                    labAfterQuantity[i].ForeColor = evenForeColor;
                    labAfterQuantity[i].Font = numberFont;
                    labAfterQuantity[i].Location = new Point(0, i * mRowHeight);

                }

                // Tag stores a LabelColorQuotation built from the label's current colors, with
                // null as the third argument. It runs after both branches, so it captures the
                // title colors for row 0, the description colors for name cells and the
                // alternating pair for other data cells. Moved above the styling, it would capture
                // the colors a new Label has by default.
                labName[i].Tag = new LabelColorQuotation(labName[i].ForeColor, labName[i].BackColor, null);
                labBailBuyPrice[i].Tag = new LabelColorQuotation(labBailBuyPrice[i].ForeColor, labBailBuyPrice[i].BackColor, null);
                labBailSalePrice[i].Tag = new LabelColorQuotation(labBailSalePrice[i].ForeColor, labBailSalePrice[i].BackColor, null);
                labFillPrice[i].Tag = new LabelColorQuotation(labFillPrice[i].ForeColor, labFillPrice[i].BackColor, null);
                labFillAmount[i].Tag = new LabelColorQuotation(labFillAmount[i].ForeColor, labFillAmount[i].BackColor, null);
                labUpDownPrice[i].Tag = new LabelColorQuotation(labUpDownPrice[i].ForeColor, labUpDownPrice[i].BackColor, null);
                labUpDownRange[i].Tag = new LabelColorQuotation(labUpDownRange[i].ForeColor, labUpDownRange[i].BackColor, null);
                labBailBuySheet[i].Tag = new LabelColorQuotation(labBailBuySheet[i].ForeColor, labBailBuySheet[i].BackColor, null);
                labBailSaleSheet[i].Tag = new LabelColorQuotation(labBailSaleSheet[i].ForeColor, labBailSaleSheet[i].BackColor, null);
                labFillAllAmount[i].Tag = new LabelColorQuotation(labFillAllAmount[i].ForeColor, labFillAllAmount[i].BackColor, null);
                labOpeningPrice[i].Tag = new LabelColorQuotation(labOpeningPrice[i].ForeColor, labOpeningPrice[i].BackColor, null);
                labMaxPrice[i].Tag = new LabelColorQuotation(labMaxPrice[i].ForeColor, labMaxPrice[i].BackColor, null);
                labMinPrice[i].Tag = new LabelColorQuotation(labMinPrice[i].ForeColor, labMinPrice[i].BackColor, null);
                labTime[i].Tag = new LabelColorQuotation(labTime[i].ForeColor, labTime[i].BackColor, null);
                // The same snapshot is taken for the seven columns whose data cells have no
                // handlers. Every slot of every column array therefore ends up with a
                // LabelColorQuotation in Tag.
                labStrikePrice[i].Tag = new LabelColorQuotation(labStrikePrice[i].ForeColor, labStrikePrice[i].BackColor, null);
                labMandateKind[i].Tag = new LabelColorQuotation(labMandateKind[i].ForeColor, labMandateKind[i].BackColor, null);
                labSettingDate[i].Tag = new LabelColorQuotation(labSettingDate[i].ForeColor, labSettingDate[i].BackColor, null);
                labSettlementPrice[i].Tag = new LabelColorQuotation(labSettlementPrice[i].ForeColor, labSettlementPrice[i].BackColor, null);
                labOpenInterest[i].Tag = new LabelColorQuotation(labOpenInterest[i].ForeColor, labOpenInterest[i].BackColor, null);
                labDiffTime[i].Tag = new LabelColorQuotation(labDiffTime[i].ForeColor, labDiffTime[i].BackColor, null);
                labAfterQuantity[i].Tag = new LabelColorQuotation(labAfterQuantity[i].ForeColor, labAfterQuantity[i].BackColor, null);

                // 只添加显示了的控件
                if (i <= mDisplayCount)
                {
                    // Since i stays below mDisplayCount + 1 in this loop, the test above holds on
                    // every pass, and each label created is parented here. Controls.Add makes
                    // Location relative to the panel's top-left and clips the label to the panel,
                    // so rows beyond the panel's current height exist but are not visible within
                    // it.
                    panelName.Controls.Add(labName[i]);
                    panelBailBuyPrice.Controls.Add(labBailBuyPrice[i]);
                    panelBailSalePrice.Controls.Add(labBailSalePrice[i]);
                    panelFillPrice.Controls.Add(labFillPrice[i]);
                    panelFillAmount.Controls.Add(labFillAmount[i]);
                    panelUpDownPrice.Controls.Add(labUpDownPrice[i]);
                    panelUpDownRange.Controls.Add(labUpDownRange[i]);
                    panelBailBuySheet.Controls.Add(labBailBuySheet[i]);
                    panelBailSaleSheet.Controls.Add(labBailSaleSheet[i]);
                    panelFillAllAmount.Controls.Add(labFillAllAmount[i]);
                    panelOpeningPrice.Controls.Add(labOpeningPrice[i]);
                    panelMaxPrice.Controls.Add(labMaxPrice[i]);
                    panelMinPrice.Controls.Add(labMinPrice[i]);
                    panelTime.Controls.Add(labTime[i]);

                    // The last seven columns are parented the same way, so their labels appear in
                    // their panels even though their data cells handle no mouse events here.
                    panelStrikePrice.Controls.Add(labStrikePrice[i]);
                    panelMandateKind.Controls.Add(labMandateKind[i]);
                    panelSettingDate.Controls.Add(labSettingDate[i]);
                    panelSettlementPrice.Controls.Add(labSettlementPrice[i]);
                    panelOpenInterest.Controls.Add(labOpenInterest[i]);
                    panelDiffTime.Controls.Add(labDiffTime[i]);
                    panelAfterQuantity.Controls.Add(labAfterQuantity[i]);
                }
            }
            #endregion
        }
    }
}
