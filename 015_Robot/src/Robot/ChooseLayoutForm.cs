/*
 * Runs a modal dialog in which the user picks one of sixteen split patterns, drags component
 * labels from the right-hand palette into the resulting panes, and confirms. Load fills bitmap
 * arrays from a resource file, builds the pattern icons, and rebuilds the split last saved in
 * Data\LastChooseLayout.bin. Each SplitN method rebuilds panelCenter's nested panels and a
 * matching LayoutState whose frames are scaled to the main form's centre panel. Untagged labels
 * are moved between palette and panes, tagged ones copied. Enter writes the pattern name and
 * placed label names back to that file; Cancel, or closing before a successful Enter or Save,
 * leaves PanelLayout returning null.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Resources;

using Jalnotec.Common;
using Jalnotec.Client;

namespace Robot
{
    /// <summary>
    /// Robot must be assigned before the dialog is shown, because ChooseLayoutForm_Load and every
    /// SplitN read Robot.panelCenter to compute scales and Robot.Width and Robot.Height for the
    /// LayoutState. After the dialog closes, PanelLayout exposes the preview panel (null when
    /// cancelled) and currentLayoutState holds the frames of the last split built.
    /// </summary>
    public class ChooseLayoutForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Left-hand strip holding the three step labels and the clickable layout-image grid; its
        /// background bitmap is replaced from the resource file in LoadImages.
        /// </summary>
        private System.Windows.Forms.Panel panelStep;
        /// <summary>
        /// Top strip that InitializeLayoutIcons fills with sixteen 50x50 pattern pictures in two
        /// rows of eight; its 100-pixel height fits exactly those two rows.
        /// </summary>
        private System.Windows.Forms.Panel panelChooseLayoutKind;
        /// <summary>
        /// Preview area that the SplitN methods rebuild with nested panels; labels dropped into its
        /// leaf panels define the layout. Set to null on Cancel or on a close that CorrectClose
        /// does not cover, and PanelLayout then returns that null.
        /// </summary>
        private System.Windows.Forms.Panel panelCenter;
        /// <summary>
        /// Palette of draggable labels, docked right with AutoScroll. Untagged labels live here
        /// while unplaced and move out when dropped into a pane; tagged labels stay here and are
        /// copied instead.
        /// </summary>
        private System.Windows.Forms.Panel panelComponent;
        /// <summary>
        /// Each component label's Tag decides drag behaviour across all handlers: null means the
        /// label itself is moved into a pane and back, so it can appear in only one pane; a
        /// non-null Tag ("Multi" on several labels) means CopyLabel makes a fresh label for each
        /// pane it is dropped into.
        /// </summary>
        private System.Windows.Forms.Label labelQuotationBoard;
        /// <summary>
        /// Rectangle set on a left-button press over any palette or placed label and cleared to
        /// Rectangle.Empty on other buttons; MouseMove starts a drag only once the pointer leaves
        /// it. One field serves every label, so the latest press wins.
        /// </summary>
        private System.Drawing.Rectangle dragBoxFromMouseDown;
        private System.Windows.Forms.Label labelKline;
        private System.Windows.Forms.Label labelWave;
        private System.Windows.Forms.Label labelReport;
        private System.Windows.Forms.Label labelOrder;
        private System.Windows.Forms.Button buttonEnter;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Set by CheckSaveLayout after a passing check and by Cancel; when still false at closing
        /// time, the Closing handler nulls panelCenter so PanelLayout reports no layout. A
        /// successful Save sets it too, because Save goes through CheckSaveLayout.
        /// </summary>
        private bool CorrectClose;
        /// <summary>
        /// The step label shown in bold marks the current step: pic_Click bolds step 2, and
        /// panel_DragDrop bolds step 3 once DoCheck finds every pane filled.
        /// </summary>
        private System.Windows.Forms.Label labelStep1;
        private System.Windows.Forms.Label labelStep2;
        private System.Windows.Forms.Label labelStep3;
        private System.Windows.Forms.Label labelNews;
        private System.Windows.Forms.Label labelOptionAnalyze;
        private System.Windows.Forms.Label labelOptionQuotation;
        private System.Windows.Forms.Label labelOptionOpens;
        private System.Windows.Forms.Label labelOptionQuotationByPrice;
        private System.Windows.Forms.Label labelMultiOrderGrid;
        private System.Windows.Forms.Label labelQueryTrade;
        private System.Windows.Forms.Label labelBest5Price;
        private System.Windows.Forms.Label labelGroupOrderBox;
        private System.Windows.Forms.Label labelVipBest5Price;
        private System.Windows.Forms.Label labelVipTaiwanStockWave;
        /// <summary>
        /// Name of the last chosen pattern picture, "pic1" through "pic16", written as the first
        /// line of Data\LastChooseLayout.bin. Loaded from that file in ChooseLayoutForm_Load so
        /// that Enter without a new pick re-saves the same pattern.
        /// </summary>
        private string mLastPicName;
        /// <summary>
        /// Normal icons for the sixteen pattern pictures, index n-1 for key "LayoutIconn.bmp"; an
        /// entry stays null when its key is absent from the resource file.
        /// </summary>
        private System.Drawing.Bitmap[] LayoutItem;
        /// <summary>
        /// Highlighted icons paired with LayoutItem by index; each is stored in the matching
        /// picture's Tag and swapped in while the mouse is over it.
        /// </summary>
        private System.Drawing.Bitmap[] LayoutItemOn;
        /// <summary>
        /// Twelve images for picBoxLayoutButton, one per cell of its 4-by-3 grid, loaded from keys
        /// "Layout00" to "Layout11".
        /// </summary>
        private System.Drawing.Bitmap[] Layouts;
        /// <summary>
        /// Clickable image whose 20-pixel cells select LayoutCount; see
        /// picBoxLayoutButton_MouseDown for the mapping.
        /// </summary>
        private System.Windows.Forms.PictureBox picBoxLayoutButton;
        private System.Windows.Forms.Button buttonSave;
        /// <summary>
        /// Cell index 0..11 last clicked in picBoxLayoutButton, 0 until the first click.
        /// buttonSave_Click saves to the file numbered LayoutCount + 1.
        /// </summary>
        private int LayoutCount;

        /// <summary>
        /// Holds what is persisted in Data\LastChooseLayout.bin. Although marked Serializable, it
        /// is written and read as UTF-8 text lines by WriteSerializePanel and ReadSerializePanel,
        /// not by a formatter.
        /// </summary>
        [Serializable]
        private class SerializePanel
        {
            /// <summary>
            /// Label names in depth-first collection order of panelCenter's tree, as collected by
            /// AddLayoutPanelName; DeSerializePanels consumes them in the same order.
            /// </summary>
            public ArrayList PanelName;
            /// <summary>
            /// Pattern picture name such as "pic6"; null when no pattern was picked before saving.
            /// </summary>
            public string PicName;

            /// <summary>
            /// Creates the list up front so ReadSerializePanel and AddLayoutPanelName can call Add
            /// without a null check.
            /// </summary>
            public SerializePanel()
            {
                PanelName = new ArrayList();
            }
        }

        /// <summary>
        /// Main form this dialog configures; must be set before Load, since its panelCenter size
        /// drives the scales and SaveLayout calls its SetupLayout and SaveLayoutData.
        /// </summary>
        public RobotForm Robot;

        /// <summary>
        /// Ratio of the main form's centre panel width to this preview's width, computed in Load
        /// and again in each SplitN so frames are sized for the real window.
        /// </summary>
        private double WidthScale;
        /// <summary>
        /// Height counterpart of WidthScale; for example a 600-high main panel over a 300-high
        /// preview gives 2.0.
        /// </summary>
        private double HeightScale;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Frames of the split built most recently by one of Split1 to Split17; panel_DragDrop
        /// names frames through the panels' Tags and SaveLayout hands it to Robot. Null until a
        /// split with frames is built.
        /// </summary>
        public LayoutState currentLayoutState;

        /// <summary>
        /// Only builds the designer controls; images, pattern icons, scales and the saved pattern
        /// are set up later in ChooseLayoutForm_Load, once Robot is available.
        /// </summary>
        public ChooseLayoutForm()
        {
            //
            // Windows 窗體設計工具支援的必要項
            //
            InitializeComponent();
        }

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, so disposing it releases the tooltip; the child controls
            // are released by base.Dispose through the form's control tree.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗體設計工具產生的程式碼
        /// <summary>
        /// 此為 Windows 窗體設計工具所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChooseLayoutForm));
            this.components = new System.ComponentModel.Container();
            this.panelStep = new System.Windows.Forms.Panel();
            this.picBoxLayoutButton = new System.Windows.Forms.PictureBox();
            this.labelStep3 = new System.Windows.Forms.Label();
            this.labelStep2 = new System.Windows.Forms.Label();
            this.labelStep1 = new System.Windows.Forms.Label();
            this.panelChooseLayoutKind = new System.Windows.Forms.Panel();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.panelComponent = new System.Windows.Forms.Panel();
            this.labelQueryTrade = new System.Windows.Forms.Label();
            this.labelOptionAnalyze = new System.Windows.Forms.Label();
            this.labelOptionOpens = new System.Windows.Forms.Label();
            this.labelOptionQuotationByPrice = new System.Windows.Forms.Label();
            this.labelOptionQuotation = new System.Windows.Forms.Label();
            this.labelNews = new System.Windows.Forms.Label();
            this.labelMultiOrderGrid = new System.Windows.Forms.Label();
            this.labelOrder = new System.Windows.Forms.Label();
            this.labelReport = new System.Windows.Forms.Label();
            this.labelWave = new System.Windows.Forms.Label();
            this.labelKline = new System.Windows.Forms.Label();
            this.labelBest5Price = new System.Windows.Forms.Label();
            this.labelQuotationBoard = new System.Windows.Forms.Label();
            this.labelGroupOrderBox = new System.Windows.Forms.Label();
            this.labelVipBest5Price = new System.Windows.Forms.Label();
            this.labelVipTaiwanStockWave = new System.Windows.Forms.Label();
            this.buttonEnter = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
            this.panelStep.SuspendLayout();
            this.panelComponent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelStep
            // 
            this.panelStep.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "panelStep.BackgroundImage" ) ) );
            this.panelStep.Controls.Add( this.picBoxLayoutButton );
            this.panelStep.Controls.Add( this.labelStep3 );
            this.panelStep.Controls.Add( this.labelStep2 );
            this.panelStep.Controls.Add( this.labelStep1 );
            this.panelStep.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelStep.Location = new System.Drawing.Point( 0, 0 );
            this.panelStep.Name = "panelStep";
            this.panelStep.Size = new System.Drawing.Size( 104, 453 );
            this.panelStep.TabIndex = 0;
            // 
            // picBoxLayoutButton
            // 
            this.picBoxLayoutButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBoxLayoutButton.Location = new System.Drawing.Point( 8, 376 );
            this.picBoxLayoutButton.Name = "picBoxLayoutButton";
            this.picBoxLayoutButton.Size = new System.Drawing.Size( 77, 58 );
            this.picBoxLayoutButton.TabIndex = 3;
            this.picBoxLayoutButton.TabStop = false;
            this.picBoxLayoutButton.MouseDown += new System.Windows.Forms.MouseEventHandler( this.picBoxLayoutButton_MouseDown );
            // 
            // labelStep3
            // 
            this.labelStep3.BackColor = System.Drawing.Color.Transparent;
            this.labelStep3.Location = new System.Drawing.Point( 18, 246 );
            this.labelStep3.Name = "labelStep3";
            this.labelStep3.Size = new System.Drawing.Size( 80, 104 );
            this.labelStep3.TabIndex = 2;
			this.labelStep3.Text = "第三步驟：\n確定好位置配置之後請按下確定鈕，即可更改主畫面配置。";
            // 
            // labelStep2
            // 
            this.labelStep2.BackColor = System.Drawing.Color.Transparent;
            this.labelStep2.Location = new System.Drawing.Point( 18, 132 );
            this.labelStep2.Name = "labelStep2";
            this.labelStep2.Size = new System.Drawing.Size( 80, 104 );
            this.labelStep2.TabIndex = 1;
			this.labelStep2.Text = "第二步驟：\n分別由右邊的圖示用托拉的方法，放置於中央的分割視窗中。";
            // 
            // labelStep1
            // 
            this.labelStep1.BackColor = System.Drawing.Color.Transparent;
            this.labelStep1.Font = new System.Drawing.Font( "新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 136 ) ) );
            this.labelStep1.Location = new System.Drawing.Point( 18, 16 );
            this.labelStep1.Name = "labelStep1";
            this.labelStep1.Size = new System.Drawing.Size( 80, 104 );
            this.labelStep1.TabIndex = 0;
            this.labelStep1.Text = "第一步驟：\n首先選定自己的喜好配置，請由畫面上方圖示中挑選ㄧ種版面配置。";
            // 
            // panelChooseLayoutKind
            // 
            this.panelChooseLayoutKind.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelChooseLayoutKind.Location = new System.Drawing.Point( 104, 0 );
            this.panelChooseLayoutKind.Name = "panelChooseLayoutKind";
            this.panelChooseLayoutKind.Size = new System.Drawing.Size( 416, 100 );
            this.panelChooseLayoutKind.TabIndex = 1;
            // 
            // panelCenter
            // 
            this.panelCenter.AllowDrop = true;
            this.panelCenter.BackColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 255 ) ), ( (System.Byte)( 252 ) ), ( (System.Byte)( 213 ) ) );
            this.panelCenter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCenter.Location = new System.Drawing.Point( 120, 112 );
            this.panelCenter.Name = "panelCenter";
            this.panelCenter.Size = new System.Drawing.Size( 400, 300 );
            this.panelCenter.TabIndex = 2;
            // 
            // panelComponent
            // 
            this.panelComponent.AllowDrop = true;
            this.panelComponent.AutoScroll = true;
            this.panelComponent.Controls.Add( this.labelQueryTrade );
            this.panelComponent.Controls.Add( this.labelOptionAnalyze );
            this.panelComponent.Controls.Add( this.labelOptionOpens );
            this.panelComponent.Controls.Add( this.labelOptionQuotationByPrice );
            this.panelComponent.Controls.Add( this.labelOptionQuotation );
            this.panelComponent.Controls.Add( this.labelNews );
            this.panelComponent.Controls.Add( this.labelMultiOrderGrid );
            this.panelComponent.Controls.Add( this.labelOrder );
            this.panelComponent.Controls.Add( this.labelReport );
            this.panelComponent.Controls.Add( this.labelWave );
            this.panelComponent.Controls.Add( this.labelKline );
            this.panelComponent.Controls.Add( this.labelBest5Price );
            this.panelComponent.Controls.Add( this.labelQuotationBoard );
            this.panelComponent.Controls.Add( this.labelGroupOrderBox );
            this.panelComponent.Controls.Add( this.labelVipBest5Price );
            this.panelComponent.Controls.Add( this.labelVipTaiwanStockWave );
            this.panelComponent.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelComponent.Location = new System.Drawing.Point( 520, 0 );
            this.panelComponent.Name = "panelComponent";
            this.panelComponent.Size = new System.Drawing.Size( 144, 453 );
            this.panelComponent.TabIndex = 3;
            this.panelComponent.DragDrop += new System.Windows.Forms.DragEventHandler( this.panelComponent_DragDrop );
            this.panelComponent.DragOver += new System.Windows.Forms.DragEventHandler( this.panelComponent_DragOver );
            // 
            // labelQueryTrade
            // 
            this.labelQueryTrade.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelQueryTrade.Location = new System.Drawing.Point( 0, 720 );
            this.labelQueryTrade.Name = "labelQueryTrade";
            this.labelQueryTrade.Size = new System.Drawing.Size( 127, 48 );
            this.labelQueryTrade.TabIndex = 11;
            this.labelQueryTrade.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelQueryTrade.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelQueryTrade.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelOptionAnalyze
            // 
            this.labelOptionAnalyze.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelOptionAnalyze.Location = new System.Drawing.Point( 0, 672 );
            this.labelOptionAnalyze.Name = "labelOptionAnalyze";
            this.labelOptionAnalyze.Size = new System.Drawing.Size( 127, 48 );
            this.labelOptionAnalyze.TabIndex = 9;
            this.labelOptionAnalyze.Tag = "Multi";
            this.labelOptionAnalyze.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelOptionAnalyze.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelOptionAnalyze.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelOptionOpens
            // 
            this.labelOptionOpens.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelOptionOpens.Location = new System.Drawing.Point( 0, 624 );
            this.labelOptionOpens.Name = "labelOptionOpens";
            this.labelOptionOpens.Size = new System.Drawing.Size( 127, 48 );
            this.labelOptionOpens.TabIndex = 8;
            this.labelOptionOpens.Tag = "Multi";
            this.labelOptionOpens.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelOptionOpens.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelOptionOpens.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelOptionQuotationByPrice
            // 
            this.labelOptionQuotationByPrice.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelOptionQuotationByPrice.Location = new System.Drawing.Point( 0, 576 );
            this.labelOptionQuotationByPrice.Name = "labelOptionQuotationByPrice";
            this.labelOptionQuotationByPrice.Size = new System.Drawing.Size( 127, 48 );
            this.labelOptionQuotationByPrice.TabIndex = 7;
            this.labelOptionQuotationByPrice.Tag = "Multi";
            this.labelOptionQuotationByPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelOptionQuotationByPrice.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelOptionQuotationByPrice.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelOptionQuotation
            // 
            this.labelOptionQuotation.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelOptionQuotation.Location = new System.Drawing.Point( 0, 528 );
            this.labelOptionQuotation.Name = "labelOptionQuotation";
            this.labelOptionQuotation.Size = new System.Drawing.Size( 127, 48 );
            this.labelOptionQuotation.TabIndex = 6;
            this.labelOptionQuotation.Tag = "Multi";
            this.labelOptionQuotation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelOptionQuotation.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelOptionQuotation.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelNews
            // 
            this.labelNews.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNews.Location = new System.Drawing.Point( 0, 480 );
            this.labelNews.Name = "labelNews";
            this.labelNews.Size = new System.Drawing.Size( 127, 48 );
            this.labelNews.TabIndex = 5;
            this.labelNews.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelNews.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelNews.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelMultiOrderGrid
            // 
            this.labelMultiOrderGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelMultiOrderGrid.Location = new System.Drawing.Point( 0, 432 );
            this.labelMultiOrderGrid.Name = "labelMultiOrderGrid";
            this.labelMultiOrderGrid.Size = new System.Drawing.Size( 127, 48 );
            this.labelMultiOrderGrid.TabIndex = 10;
            this.labelMultiOrderGrid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelMultiOrderGrid.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelMultiOrderGrid.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelOrder
            // 
            this.labelOrder.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelOrder.Location = new System.Drawing.Point( 0, 384 );
            this.labelOrder.Name = "labelOrder";
            this.labelOrder.Size = new System.Drawing.Size( 127, 48 );
            this.labelOrder.TabIndex = 4;
            this.labelOrder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelOrder.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelOrder.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelReport
            // 
            this.labelReport.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelReport.Location = new System.Drawing.Point( 0, 336 );
            this.labelReport.Name = "labelReport";
            this.labelReport.Size = new System.Drawing.Size( 127, 48 );
            this.labelReport.TabIndex = 3;
            this.labelReport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelReport.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelReport.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelWave
            // 
            this.labelWave.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelWave.Location = new System.Drawing.Point( 0, 288 );
            this.labelWave.Name = "labelWave";
            this.labelWave.Size = new System.Drawing.Size( 127, 48 );
            this.labelWave.TabIndex = 2;
            this.labelWave.Tag = "Multi";
            this.labelWave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelWave.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelWave.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelKline
            // 
            this.labelKline.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelKline.Location = new System.Drawing.Point( 0, 240 );
            this.labelKline.Name = "labelKline";
            this.labelKline.Size = new System.Drawing.Size( 127, 48 );
            this.labelKline.TabIndex = 1;
            this.labelKline.Tag = "Multi";
            this.labelKline.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelKline.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelKline.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelBest5Price
            // 
            this.labelBest5Price.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelBest5Price.Location = new System.Drawing.Point( 0, 192 );
            this.labelBest5Price.Name = "labelBest5Price";
            this.labelBest5Price.Size = new System.Drawing.Size( 127, 48 );
            this.labelBest5Price.TabIndex = 12;
            this.labelBest5Price.Tag = "Multi";
            this.labelBest5Price.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelBest5Price.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelBest5Price.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelQuotationBoard
            // 
            this.labelQuotationBoard.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelQuotationBoard.Location = new System.Drawing.Point( 0, 144 );
            this.labelQuotationBoard.Name = "labelQuotationBoard";
            this.labelQuotationBoard.Size = new System.Drawing.Size( 127, 48 );
            this.labelQuotationBoard.TabIndex = 0;
            this.labelQuotationBoard.Tag = "Multi";
            this.labelQuotationBoard.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelQuotationBoard.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelQuotationBoard.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelGroupOrderBox
            // 
            this.labelGroupOrderBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelGroupOrderBox.Location = new System.Drawing.Point( 0, 96 );
            this.labelGroupOrderBox.Name = "labelGroupOrderBox";
            this.labelGroupOrderBox.Size = new System.Drawing.Size( 127, 48 );
            this.labelGroupOrderBox.TabIndex = 13;
            this.labelGroupOrderBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelGroupOrderBox.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelGroupOrderBox.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelVipBest5Price
            // 
            this.labelVipBest5Price.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelVipBest5Price.Location = new System.Drawing.Point( 0, 48 );
            this.labelVipBest5Price.Name = "labelVipBest5Price";
            this.labelVipBest5Price.Size = new System.Drawing.Size( 127, 48 );
            this.labelVipBest5Price.TabIndex = 14;
            this.labelVipBest5Price.Tag = "Multi";
            this.labelVipBest5Price.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelVipBest5Price.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelVipBest5Price.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // labelVipTaiwanStockWave
            // 
            this.labelVipTaiwanStockWave.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelVipTaiwanStockWave.Location = new System.Drawing.Point( 0, 0 );
            this.labelVipTaiwanStockWave.Name = "labelVipTaiwanStockWave";
            this.labelVipTaiwanStockWave.Size = new System.Drawing.Size( 127, 48 );
            this.labelVipTaiwanStockWave.TabIndex = 15;
            this.labelVipTaiwanStockWave.Tag = "Multi";
            this.labelVipTaiwanStockWave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelVipTaiwanStockWave.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            this.labelVipTaiwanStockWave.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );
            // 
            // buttonEnter
            // 
            this.buttonEnter.Location = new System.Drawing.Point( 360, 424 );
            this.buttonEnter.Name = "buttonEnter";
            this.buttonEnter.Size = new System.Drawing.Size( 64, 24 );
            this.buttonEnter.TabIndex = 4;
            this.buttonEnter.Text = "確定";
            this.buttonEnter.Click += new System.EventHandler( this.buttonEnter_Click );
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point( 440, 424 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size( 64, 24 );
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point( 280, 424 );
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size( 64, 24 );
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Text = "儲存";
            this.buttonSave.Click += new System.EventHandler( this.buttonSave_Click );
            // 
            // ChooseLayoutForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 15 );
            this.BackColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 255 ) ), ( (System.Byte)( 253 ) ), ( (System.Byte)( 232 ) ) );
            this.ClientSize = new System.Drawing.Size( 664, 453 );
            this.Controls.Add( this.buttonSave );
            this.Controls.Add( this.buttonCancel );
            this.Controls.Add( this.buttonEnter );
            this.Controls.Add( this.panelCenter );
            this.Controls.Add( this.panelChooseLayoutKind );
            this.Controls.Add( this.panelComponent );
            this.Controls.Add( this.panelStep );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseLayoutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "自訂版面配置";
            this.Closing += new System.ComponentModel.CancelEventHandler( this.ChooseLayoutForm_Closing );
            this.Load += new System.EventHandler( this.ChooseLayoutForm_Load );
            this.panelStep.ResumeLayout( false );
            this.panelComponent.ResumeLayout( false );
            this.ResumeLayout( false );

        }
        #endregion

        /// <summary>
        /// Runs when the dialog first loads. Order matters: LoadImages must fill the bitmap arrays
        /// before InitializeLayoutIcons reads them, and the scale lines need Robot set. Only the
        /// file-reading block is guarded, so an exception from LoadImages, InitializeLayoutIcons or
        /// ChangeCompany escapes the handler.
        /// </summary>
        private void ChooseLayoutForm_Load( object sender, System.EventArgs e )
        {
            LoadImages();
            InitializeLayoutIcons();

            // Example: an 800x600 main centre panel over this 400x300 preview gives WidthScale 2.0
            // and HeightScale 2.0. Each SplitN recomputes both, so these first values matter only
            // until a split is built.
            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            // Hides the palette labels the current user type may not place, before any saved
            // pattern is rebuilt.
            ChangeCompany();
            try
            {
                // Relative path, resolved against the process's current directory; CheckSaveLayout
                // writes the same path. A missing file leaves the preview empty without any
                // message.
                if ( File.Exists( @"Data\LastChooseLayout.bin" ) )
                {
                    // The stream is opened outside the inner try, so a failure to open it goes
                    // straight to the outer catch with nothing to close.
                    Stream stream = new FileStream( @"Data\LastChooseLayout.bin", FileMode.Open );

                    SerializePanel sp;
                    try
                    {
                        // The reader only borrows the stream; the finally block closes the stream
                        // even if reading throws, and the exception then reaches the outer catch.
                        sp = ReadSerializePanel( stream );
                    }
                    finally
                    {
                        stream.Close();
                    }

                    // Keeping the restored name means pressing Enter without clicking a pattern
                    // writes the same pattern back.
                    mLastPicName = sp.PicName;
                    // Rebuilds only the split shape; the label names read into sp.PanelName are
                    // not placed here, so the panes start empty. A null, empty or unknown name
                    // builds nothing.
                    SelectPictureName( sp.PicName );
                }
            }
            catch( Exception ex )
            {
                // Any failure opening, reading or rebuilding is logged by message text only, and
                // the dialog carries on with an empty preview.
                EventLogs.WriteErrorLog( ex.Message.ToString() );
            }
            finally
            {
                // Runs whether or not the restore succeeded, so the layout button gets its tooltip
                // and first image even after a logged failure.
                toolTip1.SetToolTip( this.picBoxLayoutButton, LocalString.GetString( "請選擇桌面" ) );
                // Layouts[0] matches LayoutCount's starting value of 0, so image and counter agree
                // until the first click.
                picBoxLayoutButton.Image = Layouts[ 0 ];
            }
        }

        /// <summary>
        /// Parses the text format WriteSerializePanel produces: the first line is the pattern name
        /// and each later line one label name. Example: lines "pic2", "labelNews", "labelKline"
        /// give PicName "pic2" and PanelName [labelNews, labelKline].
        /// </summary>
        private static SerializePanel ReadSerializePanel( Stream stream )
        {
            SerializePanel sp = new SerializePanel();
            // The reader wraps the caller's stream; the caller's finally block is what closes it.
            StreamReader reader = new StreamReader( stream, System.Text.Encoding.UTF8 );
            // ReadLine returns null on an empty file, leaving PicName null, and an empty string
            // for a blank first line; both restore no pattern.
            sp.PicName = reader.ReadLine();
            string line;
            // Reads to the end of the stream; blank lines are kept as empty names.
            while ( ( line = reader.ReadLine() ) != null )
            {
                sp.PanelName.Add( line );
            }
            return sp;
        }

        /// <summary>
        /// Writes the format ReadSerializePanel expects, one entry per line as UTF-8. Encoding.UTF8
        /// puts a byte-order mark at the start of the new file, which the UTF-8 StreamReader skips
        /// on reading.
        /// </summary>
        private static void WriteSerializePanel( Stream stream, SerializePanel sp )
        {
            StreamWriter writer = new StreamWriter( stream, System.Text.Encoding.UTF8 );
            // A null PicName writes an empty line, which reads back as an empty name and makes
            // SelectPictureName build nothing.
            writer.WriteLine( sp.PicName );
            foreach ( object name in sp.PanelName )
            {
                // Entries are written through their string form, so they read back as the same
                // strings.
                writer.WriteLine( name );
            }
            // The writer is not closed here, so Flush is what pushes its buffered text into the
            // stream before the caller closes that stream; without it the file could be left
            // empty.
            writer.Flush();
        }

        /// <summary>
        /// Hides palette labels by user type: "F" hides labelGroupOrderBox, labelBest5Price and
        /// labelVipBest5Price; "G" hides labelOrder and labelBest5Price; any other value leaves all
        /// labels visible. Hidden labels remain in the palette's control list, only not shown.
        /// </summary>
        private void ChangeCompany()
        {
            if ( ClientLogin.CurrentClientLogin.UserType == "F" )
            {
                this.labelGroupOrderBox.Visible = false;
                this.labelBest5Price.Visible = false;
                this.labelVipBest5Price.Visible = false;
            }
            else
            {
                // Reached for every type other than "F", so a "G" user keeps the group-order and
                // VIP best-five labels.
                if ( ClientLogin.CurrentClientLogin.UserType == "G" )
                {
                    this.labelOrder.Visible = false;
                    this.labelBest5Price.Visible = false;
                }
            }
        }

        /// <summary>
        /// Builds the sixteen pattern pictures in a two-row grid of 50-pixel cells: picN sits at x
        /// = 50 * ((N - 1) mod 8), with y = 0 for N 1..8 and y = 50 for 9..16. Each picture's Name
        /// is the key SelectPictureName switches on, its Image the normal icon and its Tag the
        /// highlighted one.
        /// </summary>
        private void InitializeLayoutIcons()
        {
            // Layout is suspended while the pictures are added so the panel lays out once at
            // ResumeLayout.
            panelChooseLayoutKind.SuspendLayout();

            System.Windows.Forms.PictureBox pic1 = new System.Windows.Forms.PictureBox();
            pic1.Name = "pic1";
            pic1.Size = new System.Drawing.Size( 50, 50 );
            pic1.Location = new System.Drawing.Point( 0, 0 );
            pic1.Image = LayoutItem[ 0 ];
            // Tag holds the hover icon; SwapPicture exchanges Image and Tag on each enter and
            // leave.
            pic1.Tag = LayoutItemOn[ 0 ];
            pic1.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic1.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic1.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic2 = new System.Windows.Forms.PictureBox();
            pic2.Name = "pic2";
            pic2.Size = new System.Drawing.Size( 50, 50 );
            pic2.Location = new System.Drawing.Point( 50, 0 );
            pic2.Image = LayoutItem[ 1 ];
            pic2.Tag = LayoutItemOn[ 1 ];
            pic2.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic2.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic2.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic3 = new System.Windows.Forms.PictureBox();
            pic3.Name = "pic3";
            pic3.Size = new System.Drawing.Size( 50, 50 );
            pic3.Location = new System.Drawing.Point( 100, 0 );
            pic3.Image = LayoutItem[ 2 ];
            pic3.Tag = LayoutItemOn[ 2 ];
            pic3.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic3.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic3.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic4 = new System.Windows.Forms.PictureBox();
            pic4.Name = "pic4";
            pic4.Size = new System.Drawing.Size( 50, 50 );
            pic4.Location = new System.Drawing.Point( 150, 0 );
            pic4.Image = LayoutItem[ 3 ];
            pic4.Tag = LayoutItemOn[ 3 ];
            pic4.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic4.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic4.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic5 = new System.Windows.Forms.PictureBox();
            pic5.Name = "pic5";
            pic5.Size = new System.Drawing.Size( 50, 50 );
            pic5.Location = new System.Drawing.Point( 200, 0 );
            pic5.Image = LayoutItem[ 4 ];
            pic5.Tag = LayoutItemOn[ 4 ];
            pic5.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic5.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic5.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic6 = new System.Windows.Forms.PictureBox();
            pic6.Name = "pic6";
            pic6.Size = new System.Drawing.Size( 50, 50 );
            pic6.Location = new System.Drawing.Point( 250, 0 );
            pic6.Image = LayoutItem[ 5 ];
            pic6.Tag = LayoutItemOn[ 5 ];
            pic6.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic6.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic6.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic7 = new System.Windows.Forms.PictureBox();
            pic7.Name = "pic7";
            pic7.Size = new System.Drawing.Size( 50, 50 );
            pic7.Location = new System.Drawing.Point( 300, 0 );
            pic7.Image = LayoutItem[ 6 ];
            pic7.Tag = LayoutItemOn[ 6 ];
            pic7.Tag = LayoutItemOn[ 6 ];
            pic7.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic7.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic7.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic8 = new System.Windows.Forms.PictureBox();
            pic8.Name = "pic8";
            pic8.Size = new System.Drawing.Size( 50, 50 );
            pic8.Location = new System.Drawing.Point( 350, 0 );
            pic8.Image = LayoutItem[ 7 ];
            pic8.Tag = LayoutItemOn[ 7 ];
            pic8.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic8.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic8.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic9 = new System.Windows.Forms.PictureBox();
            pic9.Name = "pic9";
            pic9.Size = new System.Drawing.Size( 50, 50 );
            // pic9 starts the second row: x resets to 0 and y becomes 50.
            pic9.Location = new System.Drawing.Point( 0, 50 );
            pic9.Image = LayoutItem[ 8 ];
            pic9.Tag = LayoutItemOn[ 8 ];
            pic9.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic9.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic9.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic10 = new System.Windows.Forms.PictureBox();
            pic10.Name = "pic10";
            pic10.Size = new System.Drawing.Size( 50, 50 );
            pic10.Location = new System.Drawing.Point( 50, 50 );
            pic10.Image = LayoutItem[ 9 ];
            pic10.Tag = LayoutItemOn[ 9 ];
            pic10.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic10.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic10.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic11 = new System.Windows.Forms.PictureBox();
            pic11.Name = "pic11";
            pic11.Size = new System.Drawing.Size( 50, 50 );
            pic11.Location = new System.Drawing.Point( 100, 50 );
            pic11.Image = LayoutItem[ 10 ];
            pic11.Tag = LayoutItemOn[ 10 ];
            pic11.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic11.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic11.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic12 = new System.Windows.Forms.PictureBox();
            pic12.Name = "pic12";
            pic12.Size = new System.Drawing.Size( 50, 50 );
            pic12.Location = new System.Drawing.Point( 150, 50 );
            pic12.Image = LayoutItem[ 11 ];
            pic12.Tag = LayoutItemOn[ 11 ];
            pic12.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic12.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic12.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic13 = new System.Windows.Forms.PictureBox();
            pic13.Name = "pic13";
            pic13.Size = new System.Drawing.Size( 50, 50 );
            pic13.Location = new System.Drawing.Point( 200, 50 );
            pic13.Image = LayoutItem[ 12 ];
            pic13.Tag = LayoutItemOn[ 12 ];
            pic13.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic13.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic13.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic14 = new System.Windows.Forms.PictureBox();
            pic14.Name = "pic14";
            pic14.Size = new System.Drawing.Size( 50, 50 );
            pic14.Location = new System.Drawing.Point( 250, 50 );
            pic14.Image = LayoutItem[ 13 ];
            pic14.Tag = LayoutItemOn[ 13 ];
            pic14.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic14.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic14.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic15 = new System.Windows.Forms.PictureBox();
            pic15.Name = "pic15";
            pic15.Size = new System.Drawing.Size( 50, 50 );
            pic15.Location = new System.Drawing.Point( 300, 50 );
            pic15.Image = LayoutItem[ 14 ];
            pic15.Tag = LayoutItemOn[ 14 ];
            pic15.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic15.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic15.Click += new System.EventHandler( this.pic_Click );

            System.Windows.Forms.PictureBox pic16 = new System.Windows.Forms.PictureBox();
            pic16.Name = "pic16";
            pic16.Size = new System.Drawing.Size( 50, 50 );
            pic16.Location = new System.Drawing.Point( 350, 50 );
            pic16.Image = LayoutItem[ 15 ];
            pic16.Tag = LayoutItemOn[ 15 ];
            pic16.MouseEnter += new System.EventHandler( this.pic_MouseEnter );
            pic16.MouseLeave += new System.EventHandler( this.pic_MouseLeave );
            pic16.Click += new System.EventHandler( this.pic_Click );

            // Added in numbering order; the pictures are not docked, so their Locations above fix
            // their places.
            panelChooseLayoutKind.Controls.Add( pic1 );
            panelChooseLayoutKind.Controls.Add( pic2 );
            panelChooseLayoutKind.Controls.Add( pic3 );
            panelChooseLayoutKind.Controls.Add( pic4 );
            panelChooseLayoutKind.Controls.Add( pic5 );
            panelChooseLayoutKind.Controls.Add( pic6 );
            panelChooseLayoutKind.Controls.Add( pic7 );
            panelChooseLayoutKind.Controls.Add( pic8 );
            panelChooseLayoutKind.Controls.Add( pic9 );
            panelChooseLayoutKind.Controls.Add( pic10 );
            panelChooseLayoutKind.Controls.Add( pic11 );
            panelChooseLayoutKind.Controls.Add( pic12 );
            panelChooseLayoutKind.Controls.Add( pic13 );
            panelChooseLayoutKind.Controls.Add( pic14 );
            panelChooseLayoutKind.Controls.Add( pic15 );
            panelChooseLayoutKind.Controls.Add( pic16 );

            panelChooseLayoutKind.ResumeLayout();
        }

        /// <summary>
        /// Enter and leave both call the same swap, so the pair restores the normal icon as long as
        /// they arrive alternately.
        /// </summary>
        private void pic_MouseEnter( object sender, System.EventArgs e )
        {
            System.Windows.Forms.PictureBox pic = ( System.Windows.Forms.PictureBox )sender;
            SwapPicture( pic );
        }
        private void pic_MouseLeave( object sender, System.EventArgs e )
        {
            System.Windows.Forms.PictureBox pic = ( System.Windows.Forms.PictureBox )sender;
            SwapPicture( pic );
        }
        /// <summary>
        /// Exchanges Image and Tag. Example: a picture holding Image = LayoutItem[k] and Tag =
        /// LayoutItemOn[k] shows the highlighted icon after one call and the normal one again after
        /// the next.
        /// </summary>
        private void SwapPicture( System.Windows.Forms.PictureBox pic )
        {
            System.Drawing.Bitmap img = ( System.Drawing.Bitmap )pic.Tag;
            pic.Tag = pic.Image;
            pic.Image = img;
        }

        /// <summary>
        /// Reads every entry of Image\ChooseLayout.resources (relative to the current directory)
        /// and routes it by key into the icon arrays, the step panel's background or a palette
        /// label's image. Keys not listed are ignored; a listed key missing from the file leaves
        /// its array slot null or its label without an image.
        /// </summary>
        private void LoadImages()
        {
            // Array sizes match the cases below: sixteen icon pairs and twelve layout-button
            // images; a higher-numbered key would need a larger array.
            LayoutItem = new System.Drawing.Bitmap[ 16 ];
            LayoutItemOn = new System.Drawing.Bitmap[ 16 ];
            Layouts = new System.Drawing.Bitmap[ 12 ];

            // A missing or unreadable resource file throws here, outside Load's try block.
            ResourceReader resource = new ResourceReader( @"Image\ChooseLayout.resources" );
            IDictionaryEnumerator resourceEnumerator = resource.GetEnumerator();
            while ( resourceEnumerator.MoveNext() )
            {
                // Keys are matched exactly, including case and file extension.
                switch ( resourceEnumerator.Key.ToString() )
                {
                    case "LayoutIcon1.bmp":
                        // Each value is cast to Bitmap; an entry under one of these keys holding
                        // anything else throws InvalidCastException and aborts Load.
                        LayoutItem[ 0 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon1_on.bmp":
                        LayoutItemOn[ 0 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon2.bmp":
                        LayoutItem[ 1 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon2_on.bmp":
                        LayoutItemOn[ 1 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon3.bmp":
                        LayoutItem[ 2 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon3_on.bmp":
                        LayoutItemOn[ 2 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon4.bmp":
                        LayoutItem[ 3 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon4_on.bmp":
                        LayoutItemOn[ 3 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon5.bmp":
                        LayoutItem[ 4 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon5_on.bmp":
                        LayoutItemOn[ 4 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon6.bmp":
                        LayoutItem[ 5 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon6_on.bmp":
                        LayoutItemOn[ 5 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon7.bmp":
                        LayoutItem[ 6 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon7_on.bmp":
                        LayoutItemOn[ 6 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon8.bmp":
                        LayoutItem[ 7 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon8_on.bmp":
                        LayoutItemOn[ 7 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon9.bmp":
                        LayoutItem[ 8 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon9_on.bmp":
                        LayoutItemOn[ 8 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon10.bmp":
                        LayoutItem[ 9 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon10_on.bmp":
                        LayoutItemOn[ 9 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon11.bmp":
                        LayoutItem[ 10 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon11_on.bmp":
                        LayoutItemOn[ 10 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon12.bmp":
                        LayoutItem[ 11 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon12_on.bmp":
                        LayoutItemOn[ 11 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon13.bmp":
                        LayoutItem[ 12 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon13_on.bmp":
                        LayoutItemOn[ 12 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon14.bmp":
                        LayoutItem[ 13 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon14_on.bmp":
                        LayoutItemOn[ 13 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon15.bmp":
                        LayoutItem[ 14 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon15_on.bmp":
                        LayoutItemOn[ 14 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon16.bmp":
                        LayoutItem[ 15 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "LayoutIcon16_on.bmp":
                        LayoutItemOn[ 15 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "FirstLayoutIcon_all.bmp":
                        // Replaces the background the designer loaded from the form's own
                        // resources.
                        panelStep.BackgroundImage = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "QuotationLayoutIcon.gif":
                        // Palette label images; CopyLabel passes a label's image on to each of its
                        // copies.
                        labelQuotationBoard.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "TechLineLayoutIcon.gif":
                        labelKline.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "WaveLayoutIcon.gif":
                        labelWave.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "ReportLayoutIcon.gif":
                        labelReport.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "OrderLayoutIcon.gif":
                        labelOrder.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "MultiOrderLayoutIcon.gif":
                        labelMultiOrderGrid.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "NewsLayoutIcon.gif":
                        labelNews.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "OptionMonthLayoutIcon.gif":
                        labelOptionQuotation.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "OptionPriceLayoutIcon.gif":
                        labelOptionQuotationByPrice.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "OptionAmourutLayoutIcon.gif":
                        labelOptionOpens.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "OptionAnalyzeLayoutIcon.gif":
                        labelOptionAnalyze.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "QueryTradeLayoutIcon.gif":
                        labelQueryTrade.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Best5Price.gif":
                        labelVipBest5Price.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "TaiwanStockWave":
                        labelVipTaiwanStockWave.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "GroupOrderBox.gif":
                        labelGroupOrderBox.Image = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Layout00":
                        // Layouts[n] is shown when cell n of picBoxLayoutButton is clicked.
                        Layouts[ 0 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Layout01":
                        Layouts[ 1 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Layout02":
                        Layouts[ 2 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Layout03":
                        Layouts[ 3 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Layout04":
                        Layouts[ 4 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Layout05":
                        Layouts[ 5 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Layout06":
                        Layouts[ 6 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Layout07":
                        Layouts[ 7 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Layout08":
                        Layouts[ 8 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Layout09":
                        Layouts[ 9 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Layout10":
                        Layouts[ 10 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                    case "Layout11":
                        Layouts[ 11 ] = ( Bitmap )resourceEnumerator.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Places saved labels back into the leaf panels of a rebuilt split. It walks control's
        /// children in collection order, recursing into panels that have children and giving each
        /// childless panel the next name from sp.PanelName; count is the shared cursor, passed by
        /// ref so the recursion advances it. The walk order matches AddLayoutPanelName, so names
        /// land in the panes they were saved from.
        /// </summary>
        private void DeSerializePanels( Control control, SerializePanel sp, ref int count )
        {
            foreach ( Control c in control.Controls )
            {
                // Types are compared exactly with Panel (panelCenter's type); labels and other
                // controls are skipped.
                if ( c.GetType() == panelCenter.GetType() && c.Controls.Count > 0 )
                {
                    DeSerializePanels( c, sp, ref count );
                }
                else if ( c.GetType() == panelCenter.GetType() )
                {
                    // Indexing past the end of PanelName throws ArgumentOutOfRangeException, so
                    // the list needs at least one name per empty pane. count advances only inside
                    // AddLastControl, so a name matching no case below stays current for the next
                    // pane.
                    switch ( sp.PanelName[ count ].ToString() )
                    {
                        case "labelKline":
                            AddLastControl( c, labelKline, ref count );
                            break;
                        case "labelNews":
                            AddLastControl( c, labelNews, ref count );
                            break;
                        case "labelQuotationBoard":
                            AddLastControl( c, labelQuotationBoard, ref count );
                            break;
                        case "labelOptionAnalyze":
                            AddLastControl( c, labelOptionAnalyze, ref count );
                            break;
                        case "labelOptionOpens":
                            AddLastControl( c, labelOptionOpens, ref count );
                            break;
                        case "labelOptionQuotation":
                            AddLastControl( c, labelOptionQuotation, ref count );
                            break;
                        case "labelOptionQuotationByPrice":
                            AddLastControl( c, labelOptionQuotationByPrice, ref count );
                            break;
                        case "labelOrder":
                            AddLastControl( c, labelOrder, ref count );
                            break;
                        case "labelMultiOrderGrid":
                            AddLastControl( c, labelMultiOrderGrid, ref count );
                            break;
                        case "labelReport":
                            AddLastControl( c, labelReport, ref count );
                            break;
                        case "labelWave":
                            AddLastControl( c, labelWave, ref count );
                            break;
                        case "labelQueryTrade":
                            AddLastControl( c, labelQueryTrade, ref count );
                            break;
                        case "labelBest5Price":
                            AddLastControl( c, labelBest5Price, ref count );
                            break;
                        case "labelGroupOrderBox":
                            AddLastControl( c, labelGroupOrderBox, ref count );
                            break;
                        case "labelVipBest5Price":
                            AddLastControl( c, labelVipBest5Price, ref count );
                            break;
                        case "labelVipTaiwanStockWave":
                            AddLastControl( c, labelVipTaiwanStockWave, ref count );
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Puts one label into a pane and advances the name cursor. An untagged label is the
        /// palette original: it is moved, since WinForms removes a control from its old parent on
        /// Add, and set to fill the pane. A tagged label is copied so the palette keeps it.
        /// </summary>
        private void AddLastControl( Control control, Label lab, ref int count )
        {
            if ( lab.Tag == null )
            {
                lab.Dock = DockStyle.Fill;
                control.Controls.Add( lab );
            }
            else
            {
                control.Controls.Add( CopyLabel( lab ) );
            }

            // Advanced on both branches so the next empty pane reads the next name.
            count++;
        }

        /// <summary>
        /// Clears a panel tree before a new split: untagged labels go back to the palette docked
        /// Top, copies are removed and disposed, child panels are handled recursively, and finally
        /// all remaining children are removed. Moving or removing a label drops it from p.Controls
        /// and shifts later indices, but each pane holds at most one label, so no sibling label is
        /// passed over.
        /// </summary>
        private void RemoveLabels( Panel p )
        {
            for ( int i = 0; i < p.Controls.Count; i++ )
            {
                if ( p.Controls[ i ] is Label )
                {
                    Label l = ( Label )p.Controls[ i ];

                    if ( l.Tag == null )
                    {
                        // Returned labels are appended to the palette; the last-added Top-docked
                        // control is docked first, so a returned label appears at the top of the
                        // palette, as the designer's order shows (last added sits at y = 0).
                        l.Dock = DockStyle.Top;
                        panelComponent.Controls.Add( l );
                    }
                    else
                    {
                        p.Controls.Remove( l );
                        // Copies are made per pane by CopyLabel, so disposing one leaves the
                        // palette original untouched.
                        l.Dispose();
                    }
                }
                else if ( p.Controls[ i ] is Panel )
                {
                    // Holder panels are processed recursively so labels nested two or three levels
                    // down are returned too.
                    RemoveLabels( ( Panel )p.Controls[ i ] );
                }
            }
            // Removes the remaining panels; for panelCenter this empties the preview for the next
            // SplitN. The panels are removed, not disposed.
            p.Controls.Clear();
        }

        /// <summary>
        /// Handles a click on a pattern picture: returns placed labels to the palette, remembers
        /// the pattern, builds its split and bolds step 2. RemoveLabels must run first, otherwise
        /// untagged labels would stay inside panels that are about to be discarded.
        /// </summary>
        private void pic_Click( object sender, System.EventArgs e )
        {
            {
                RemoveLabels( panelCenter );

                System.Windows.Forms.PictureBox pic = ( System.Windows.Forms.PictureBox )sender;

                // Picture names "pic1".."pic16" double as the saved pattern key.
                mLastPicName = pic.Name;
                SelectPictureName( pic.Name );
            }

            // New Font objects are assigned on every click; only the style differs between the
            // three step labels.
            labelStep1.Font = new System.Drawing.Font( "新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 136 ) ) );
            labelStep2.Font = new System.Drawing.Font( "新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 136 ) ) );
            labelStep3.Font = new System.Drawing.Font( "新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 136 ) ) );
        }

        /// <summary>
        /// Maps a picture name to its split builder; any other name, including null and empty,
        /// builds nothing and leaves currentLayoutState as it was. panelCenter must be emptied
        /// first, because each SplitN only adds panels.
        /// </summary>
        private void SelectPictureName( string name )
        {
            switch ( name )
            {
                case "pic1":
                    Split1();
                    break;
                case "pic2":
                    Split2();
                    break;
                case "pic3":
                    Split3();
                    break;
                case "pic4":
                    Split4();
                    break;
                case "pic5":
                    Split5();
                    break;
                case "pic6":
                    Split6();
                    break;
                case "pic7":
                    Split7();
                    break;
                case "pic8":
                    Split8();
                    break;
                case "pic9":
                    Split9();
                    break;
                case "pic10":
                    Split10();
                    break;
                case "pic11":
                    Split11();
                    break;
                case "pic12":
                    Split12();
                    break;
                case "pic13":
                    Split13();
                    break;
                case "pic14":
                    Split14();
                    break;
                case "pic15":
                    Split15();
                    break;
                case "pic16":
                    Split16();
                    break;
            }
        }

        /// <summary>
        /// Disposes the controls found under panelCenter's children down to two levels and then
        /// empties panelCenter. Unlike RemoveLabels it returns nothing to the palette: untagged
        /// labels found inside are disposed as well.
        /// </summary>
        private void RemoteLabels()
        {
            foreach ( Control c in panelCenter.Controls )
            {
                if ( c.Controls.Count > 0 )
                {
                    for ( int i = 0; i < c.Controls.Count; i++ )
                    {
                        if ( c.Controls[ i ] is Panel )
                        {
                            for ( int j = 0; j < c.Controls[ i ].Controls.Count; j++ )
                            {
                                c.Controls[ i ].Controls[ j ].Dispose();
                            }
                            c.Controls[ i ].Controls.Clear();
                        }
                        else
                        {
                            c.Controls[ i ].Dispose();
                        }
                    }
                }
            }
            panelCenter.Controls.Clear();
        }

        /// <summary>
        /// One pane filling the preview. Each SplitN follows the same pattern: build drop-enabled
        /// leaf panels (FixedSingle border, DragOver and DragDrop wired), nest them, add them to
        /// panelCenter, then build a LayoutState with one FrameLayout per panel, scaled to the main
        /// window and stored in the panel's Tag so panel_DragDrop can name it.
        /// </summary>
        private void Split1()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width;
            p1.Height = panelCenter.Height;
            p1.Location = new Point( 0, 0 );
            p1.BorderStyle = BorderStyle.FixedSingle;
            p1.AllowDrop = true;
            // Dock Fill makes the width and height set above irrelevant once the parent lays the
            // panel out.
            p1.Dock = DockStyle.Fill;
            p1.DragOver += new DragEventHandler( panel_DragOver );
            p1.DragDrop += new DragEventHandler( panel_DragDrop );
            panelCenter.Controls.Add( p1 );

            // A fresh state per call, so frames from an earlier split never mix in.
            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            // Recomputed here in case the main window has been resized since Load.
            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            // Arguments in order: a name (empty for a pane until a label is dropped), scaled
            // width, scaled height, scaled x, scaled y and a container name. Convert.ToInt32
            // rounds halves to even: 133 * 1.5 = 199.5 becomes 200, while 2.5 would become 2.
            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p1.Width * WidthScale ),
                                              Convert.ToInt32( p1.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * p1.Location.X ),
                                              Convert.ToInt32( HeightScale * p1.Location.Y ),
                                              "" );
            fl.dock = p1.Dock;
            // Tag links the preview panel to its frame; panel_DragDrop reads it to set the frame's
            // name.
            p1.Tag = fl;
            ls.AddFrame( fl );

            // Replaces any state from an earlier split; the panels' Tags are the only link back to
            // these frames.
            currentLayoutState = ls;
        }

        /// <summary>
        /// Top and bottom halves: with a 400x300 preview p1 is 400x150 docked Top and p2 fills the
        /// rest.
        /// </summary>
        private void Split2()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width;
            p1.Height = panelCenter.Height / 2;
            p1.Location = new Point( 0, 0 );
            p1.BorderStyle = BorderStyle.FixedSingle;
            p1.AllowDrop = true;
            p1.Dock = DockStyle.Top;
            p1.DragOver += new DragEventHandler( panel_DragOver );
            p1.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width;
            p2.Height = panelCenter.Height / 2;
            p2.Location = new Point( 0, p1.Height );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Fill;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            // Fill is added before the edge-docked panel: WinForms docks a container's children
            // starting from the last added, so p1 takes the top strip first and p2 fills what
            // remains. The later splits keep this order.
            panelCenter.Controls.Add( p2 );
            panelCenter.Controls.Add( p1 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            // Frames read each panel's size and location after it has been added. Example with
            // both scales 2.0: a panel reporting 400x150 at (0,150) yields a frame 800x300 at
            // (0,300).
            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p2.Width * WidthScale ),
                                              Convert.ToInt32( p2.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * p2.Location.X ),
                                              Convert.ToInt32( HeightScale * p2.Location.Y ),
                                              "" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );

            fl = new FrameLayout( "",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p1.Location.X ),
                                  Convert.ToInt32( HeightScale * p1.Location.Y ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Casts the menu's SourceControl to Panel; a source that is not a Panel throws
        /// InvalidCastException.
        /// </summary>
        private void cmenu_Popup( object sender, System.EventArgs e )
        {
            System.Windows.Forms.ContextMenu cmenu = ( System.Windows.Forms.ContextMenu )sender;
            Control panel = cmenu.SourceControl;
            System.Windows.Forms.Panel s = ( System.Windows.Forms.Panel )panel;
        }

        /// <summary>
        /// Left and right halves: p1 docked Left at Width / 2 (200 for a 400-wide preview) and p2
        /// filling the rest.
        /// </summary>
        private void Split3()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width / 2;
            p1.Height = panelCenter.Height;
            p1.Location = new Point( 0, 0 );
            p1.BorderStyle = BorderStyle.FixedSingle;
            p1.AllowDrop = true;
            p1.Dock = DockStyle.Left;
            p1.DragOver += new DragEventHandler( panel_DragOver );
            p1.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width / 2;
            p2.Height = panelCenter.Height;
            p2.Location = new Point( p1.Width, 0 );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Fill;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            panelCenter.Controls.Add( p2 );
            panelCenter.Controls.Add( p1 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p2.Width * WidthScale ),
                                              Convert.ToInt32( p2.Height * HeightScale ),
                                              Convert.ToInt32( p2.Location.X * WidthScale ),
                                              Convert.ToInt32( p2.Location.Y * HeightScale ),
                                              "" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );

            fl = new FrameLayout( "",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( p1.Location.X * WidthScale ),
                                  Convert.ToInt32( p1.Location.Y * HeightScale ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Left half at full height, right half split top and bottom. Docking runs p1 Left, then p2
        /// Top inside what remains, then p3 fills, which is why panelCenter receives p3, p2, p1 in
        /// that order.
        /// </summary>
        private void Split4()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width / 2;
            p1.Height = panelCenter.Height;
            p1.Location = new Point( 0, 0 );
            p1.BorderStyle = BorderStyle.FixedSingle;
            p1.AllowDrop = true;
            p1.Dock = DockStyle.Left;
            p1.DragOver += new DragEventHandler( panel_DragOver );
            p1.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width / 2;
            p2.Height = panelCenter.Height / 2;
            p2.Location = new Point( p1.Width, 0 );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Top;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p3 = new Panel();
            p3.Width = panelCenter.Width / 2;
            p3.Height = panelCenter.Height / 2;
            p3.Location = new Point( p1.Width, p2.Height );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Fill;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            panelCenter.Controls.Add( p3 );
            panelCenter.Controls.Add( p2 );
            panelCenter.Controls.Add( p1 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p3.Width * WidthScale ),
                                              Convert.ToInt32( p3.Height * HeightScale ),
                                              Convert.ToInt32( p3.Location.X * WidthScale ),
                                              Convert.ToInt32( p3.Location.Y * HeightScale ),
                                              "" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p2.Width * WidthScale ),
                                  Convert.ToInt32( p2.Height * HeightScale ),
                                  Convert.ToInt32( p2.Location.X * WidthScale ),
                                  Convert.ToInt32( p2.Location.Y * HeightScale ),
                                  "" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );

            fl = new FrameLayout( "",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( p1.Location.X * WidthScale ),
                                  Convert.ToInt32( p1.Location.Y * HeightScale ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Left column split in two, right half at full height. p3 is added last so its Right dock
        /// is applied first; p1 then takes the top of the remaining left strip and p2 fills below
        /// it.
        /// </summary>
        private void Split5()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width / 2;
            p1.Height = panelCenter.Height / 2;
            p1.Location = new Point( 0, 0 );
            p1.BorderStyle = BorderStyle.FixedSingle;
            p1.AllowDrop = true;
            p1.Dock = DockStyle.Top;
            p1.DragOver += new DragEventHandler( panel_DragOver );
            p1.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width / 2;
            p2.Height = panelCenter.Height / 2;
            p2.Location = new Point( 0, p1.Height );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Fill;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p3 = new Panel();
            p3.Width = panelCenter.Width / 2;
            p3.Height = panelCenter.Height;
            p3.Location = new Point( p1.Width, 0 );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Right;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            // The Fill pane p2 is added first so it receives whatever p3 and p1 leave.
            panelCenter.Controls.Add( p2 );
            panelCenter.Controls.Add( p1 );
            panelCenter.Controls.Add( p3 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p2.Width * WidthScale ),
                                              Convert.ToInt32( p2.Height * HeightScale ),
                                              Convert.ToInt32( p2.Location.X * WidthScale ),
                                              Convert.ToInt32( p2.Location.Y * HeightScale ),
                                              "" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( p1.Location.X * WidthScale ),
                                  Convert.ToInt32( p1.Location.Y * HeightScale ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );

            fl = new FrameLayout( "",
                                  Convert.ToInt32( p3.Width * WidthScale ),
                                  Convert.ToInt32( p3.Height * HeightScale ),
                                  Convert.ToInt32( p3.Location.X * WidthScale ),
                                  Convert.ToInt32( p3.Location.Y * HeightScale ),
                                  "" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Two-by-two grid built from two unbordered holder panels: p1 (Top, half height) holds p3
        /// Left and p4 Fill, and p2 (Fill) holds p5 Left and p6 Fill. The holders take no drops and
        /// get frames named "panelTop" and "panelButton", which the four pane frames give as their
        /// container.
        /// </summary>
        private void Split6()
        {
            // Holders get no border, AllowDrop or drag handlers; DoCheck treats them as branches
            // because each holds two panels.
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width;
            p1.Height = panelCenter.Height / 2;
            p1.Dock = DockStyle.Top;

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width;
            p2.Height = panelCenter.Height / 2;
            p2.Dock = DockStyle.Fill;

            Panel p3 = new Panel();
            p3.Width = panelCenter.Width / 2;
            p3.Height = panelCenter.Height / 2;
            p3.Location = new Point( 0, 0 );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Left;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p4 = new Panel();
            p4.Width = panelCenter.Width / 2;
            p4.Height = panelCenter.Height / 2;
            p4.Location = new Point( p3.Width, 0 );
            p4.BorderStyle = BorderStyle.FixedSingle;
            p4.AllowDrop = true;
            p4.Dock = DockStyle.Fill;
            p4.DragOver += new DragEventHandler( panel_DragOver );
            p4.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p5 = new Panel();
            p5.Width = panelCenter.Width / 2;
            p5.Height = panelCenter.Height / 2;
            p5.Location = new Point( 0, p3.Height );
            p5.BorderStyle = BorderStyle.FixedSingle;
            p5.AllowDrop = true;
            p5.Dock = System.Windows.Forms.DockStyle.Left;
            p5.DragOver += new DragEventHandler( panel_DragOver );
            p5.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p6 = new Panel();
            p6.Width = panelCenter.Width / 2;
            p6.Height = panelCenter.Height / 2;
            p6.Location = new Point( p3.Width, p3.Height );
            p6.BorderStyle = BorderStyle.FixedSingle;
            p6.AllowDrop = true;
            p6.Dock = System.Windows.Forms.DockStyle.Fill;
            p6.DragOver += new DragEventHandler( panel_DragOver );
            p6.DragDrop += new DragEventHandler( panel_DragDrop );

            // Inside each holder the Fill pane is added first, for the same docking reason as at
            // the top level.
            p2.Controls.Add( p6 );
            p2.Controls.Add( p5 );

            p1.Controls.Add( p4 );
            p1.Controls.Add( p3 );

            panelCenter.Controls.Add( p2 );
            panelCenter.Controls.Add( p1 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            // Holder frames pass their own name first and an empty container name; pane frames
            // below pass an empty name first and the holder's name last.
            FrameLayout fl = new FrameLayout( "panelButton",
                                              Convert.ToInt32( p2.Width * WidthScale ),
                                              Convert.ToInt32( p2.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * p2.Location.X ),
                                              Convert.ToInt32( HeightScale * p2.Location.Y ),
                                              "" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "panelTop",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p1.Location.X ),
                                  Convert.ToInt32( HeightScale * p1.Location.Y ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );

            // p6 and p5 give "panelButton", the holder containing them; p4 and p3 give "panelTop".
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p6.Width * WidthScale ),
                                  Convert.ToInt32( p6.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p6.Location.X ),
                                  Convert.ToInt32( HeightScale * p6.Location.Y ),
                                  "panelButton" );
            fl.dock = p6.Dock;
            p6.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p5.Width * WidthScale ),
                                  Convert.ToInt32( p5.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p5.Location.X ),
                                  Convert.ToInt32( HeightScale * p5.Location.Y ),
                                  "panelButton" );
            fl.dock = p5.Dock;
            p5.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p4.Width * WidthScale ),
                                  Convert.ToInt32( p4.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p4.Location.X ),
                                  Convert.ToInt32( HeightScale * p4.Location.Y ),
                                  "panelTop" );
            fl.dock = p4.Dock;
            p4.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p3.Width * WidthScale ),
                                  Convert.ToInt32( p3.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p3.Location.X ),
                                  Convert.ToInt32( HeightScale * p3.Location.Y ),
                                  "panelTop" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Top half split into two panes inside holder p1 ("panelTop"); bottom half is one
        /// full-width pane p4.
        /// </summary>
        private void Split7()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width;
            p1.Height = panelCenter.Height / 2;
            p1.Dock = DockStyle.Top;

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width / 2;
            p2.Height = panelCenter.Height / 2;
            p2.Location = new Point( 0, 0 );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Left;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p3 = new Panel();
            p3.Width = panelCenter.Width / 2;
            p3.Height = panelCenter.Height / 2;
            p3.Location = new Point( p2.Width, 0 );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Fill;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p4 = new Panel();
            p4.Width = panelCenter.Width / 2;
            p4.Height = panelCenter.Height / 2;
            p4.Location = new Point( 0, p2.Height );
            p4.BorderStyle = BorderStyle.FixedSingle;
            p4.AllowDrop = true;
            p4.Dock = DockStyle.Fill;
            p4.DragOver += new DragEventHandler( panel_DragOver );
            p4.DragDrop += new DragEventHandler( panel_DragDrop );

            p1.Controls.Add( p3 );
            p1.Controls.Add( p2 );

            panelCenter.Controls.Add( p4 );
            panelCenter.Controls.Add( p1 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p4.Width * WidthScale ),
                                              Convert.ToInt32( p4.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * p4.Location.X ),
                                              Convert.ToInt32( HeightScale * p4.Location.Y ),
                                              "" );
            fl.dock = p4.Dock;
            p4.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "panelTop",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p1.Location.X ),
                                  Convert.ToInt32( HeightScale * p1.Location.Y ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );

            fl = new FrameLayout( "",
                                  Convert.ToInt32( p3.Width * WidthScale ),
                                  Convert.ToInt32( p3.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p3.Location.X ),
                                  Convert.ToInt32( HeightScale * p3.Location.Y ),
                                  "panelTop" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p2.Width * WidthScale ),
                                  Convert.ToInt32( p2.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p2.Location.X ),
                                  Convert.ToInt32( HeightScale * p2.Location.Y ),
                                  "panelTop" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Full-width pane p2 on top; the bottom holder p1 ("panelButton", docked Fill) splits into
        /// p3 Left and p4 Fill.
        /// </summary>
        private void Split8()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width;
            p1.Height = panelCenter.Height / 2;
            p1.Dock = DockStyle.Fill;

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width;
            p2.Height = panelCenter.Height / 2;
            p2.Location = new Point( 0, 0 );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Top;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p3 = new Panel();
            p3.Width = panelCenter.Width / 2;
            p3.Height = panelCenter.Height / 2;
            p3.Location = new Point( 0, p2.Height );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Left;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p4 = new Panel();
            p4.Width = panelCenter.Width / 2;
            p4.Height = panelCenter.Height / 2;
            p4.Location = new Point( p3.Width, p2.Height );
            p4.BorderStyle = BorderStyle.FixedSingle;
            p4.AllowDrop = true;
            p4.Dock = DockStyle.Fill;
            p4.DragOver += new DragEventHandler( panel_DragOver );
            p4.DragDrop += new DragEventHandler( panel_DragDrop );

            // p1 is added before p2 so that p2's Top dock is applied first and the holder fills
            // below it.
            p1.Controls.Add( p4 );
            p1.Controls.Add( p3 );
            panelCenter.Controls.Add( p1 );
            panelCenter.Controls.Add( p2 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "panelButton",
                                              Convert.ToInt32( p1.Width * WidthScale ),
                                              Convert.ToInt32( p1.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * p1.Location.X ),
                                              Convert.ToInt32( HeightScale * p1.Location.Y ),
                                              "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p4.Width * WidthScale ),
                                  Convert.ToInt32( p4.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p4.Location.X ),
                                  Convert.ToInt32( HeightScale * p4.Location.Y ),
                                  "panelButton" );
            fl.dock = p4.Dock;
            p4.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p3.Width * WidthScale ),
                                  Convert.ToInt32( p3.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p3.Location.X ),
                                  Convert.ToInt32( HeightScale * p3.Location.Y ),
                                  "panelButton" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p2.Width * WidthScale ),
                                  Convert.ToInt32( p2.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p2.Location.X ),
                                  Convert.ToInt32( HeightScale * p2.Location.Y ),
                                  "" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Top holder ("panelTop") with two halves; bottom row of three panes placed directly in
        /// panelCenter.
        /// </summary>
        private void Split9()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width;
            p1.Height = panelCenter.Height / 2;
            p1.Dock = DockStyle.Top;

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width / 2;
            p2.Height = panelCenter.Height / 2;
            p2.Location = new Point( 0, 0 );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Left;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p3 = new Panel();
            p3.Width = panelCenter.Width / 2;
            p3.Height = panelCenter.Height / 2;
            p3.Location = new Point( p2.Width, 0 );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Fill;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p4 = new Panel();
            // Integer division: a 400-wide preview gives 400 / 3 = 133 for p4 and p5, and p6,
            // docked Fill, takes whatever width remains after those two.
            p4.Width = panelCenter.Width / 3;
            p4.Height = panelCenter.Height / 2;
            p4.Location = new Point( 0, p2.Height );
            p4.BorderStyle = BorderStyle.FixedSingle;
            p4.AllowDrop = true;
            p4.Dock = DockStyle.Left;
            p4.DragOver += new DragEventHandler( panel_DragOver );
            p4.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p5 = new Panel();
            p5.Width = panelCenter.Width / 3;
            p5.Height = panelCenter.Height / 2;
            p5.Location = new Point( p4.Width, p2.Height );
            p5.BorderStyle = BorderStyle.FixedSingle;
            p5.AllowDrop = true;
            p5.Dock = DockStyle.Left;
            p5.DragOver += new DragEventHandler( panel_DragOver );
            p5.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p6 = new Panel();
            p6.Width = panelCenter.Width / 3;
            p6.Height = panelCenter.Height / 2;
            p6.Location = new Point( p5.Width, p2.Height );
            p6.BorderStyle = BorderStyle.FixedSingle;
            p6.AllowDrop = true;
            p6.Dock = DockStyle.Fill;
            p6.DragOver += new DragEventHandler( panel_DragOver );
            p6.DragDrop += new DragEventHandler( panel_DragDrop );

            p1.Controls.Add( p3 );
            p1.Controls.Add( p2 );

            // After p1 docks Top, p4 and p5 dock Left in the lower area and p6 fills the rest.
            panelCenter.Controls.Add( p6 );
            panelCenter.Controls.Add( p5 );
            panelCenter.Controls.Add( p4 );
            panelCenter.Controls.Add( p1 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p6.Width * WidthScale ),
                                              Convert.ToInt32( p6.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * p6.Location.X ),
                                              Convert.ToInt32( HeightScale * p6.Location.Y ),
                                              "" );
            fl.dock = p6.Dock;
            p6.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p5.Width * WidthScale ),
                                  Convert.ToInt32( p5.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p5.Location.X ),
                                  Convert.ToInt32( HeightScale * p5.Location.Y ),
                                  "" );
            fl.dock = p5.Dock;
            p5.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p4.Width * WidthScale ),
                                  Convert.ToInt32( p4.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p4.Location.X ),
                                  Convert.ToInt32( HeightScale * p4.Location.Y ),
                                  "" );
            fl.dock = p4.Dock;
            p4.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "panelTop",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p1.Location.X ),
                                  Convert.ToInt32( HeightScale * p1.Location.Y ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p3.Width * WidthScale ),
                                  Convert.ToInt32( p3.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p3.Location.X ),
                                  Convert.ToInt32( HeightScale * p3.Location.Y ),
                                  "panelTop" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p2.Width * WidthScale ),
                                  Convert.ToInt32( p2.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p2.Location.X ),
                                  Convert.ToInt32( HeightScale * p2.Location.Y ),
                                  "panelTop" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Top holder ("panelTop") with three panes; bottom row of two halves placed directly in
        /// panelCenter.
        /// </summary>
        private void Split10()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width;
            p1.Height = panelCenter.Height / 2;
            p1.Dock = DockStyle.Top;

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width / 3;
            p2.Height = panelCenter.Height / 2;
            p2.Location = new Point( 0, 0 );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Left;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p3 = new Panel();
            p3.Width = panelCenter.Width / 3;
            p3.Height = panelCenter.Height / 2;
            p3.Location = new Point( p2.Width, 0 );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Left;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p4 = new Panel();
            p4.Width = panelCenter.Width / 3;
            p4.Height = panelCenter.Height / 2;
            p4.Location = new Point( p3.Width, 0 );
            p4.BorderStyle = BorderStyle.FixedSingle;
            p4.AllowDrop = true;
            p4.Dock = DockStyle.Fill;
            p4.DragOver += new DragEventHandler( panel_DragOver );
            p4.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p5 = new Panel();
            p5.Width = panelCenter.Width / 2;
            p5.Height = panelCenter.Height / 2;
            p5.Location = new Point( 0, p2.Height );
            p5.BorderStyle = BorderStyle.FixedSingle;
            p5.AllowDrop = true;
            p5.Dock = DockStyle.Left;
            p5.DragOver += new DragEventHandler( panel_DragOver );
            p5.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p6 = new Panel();
            p6.Width = panelCenter.Width / 2;
            p6.Height = panelCenter.Height / 2;
            p6.Location = new Point( p5.Width, p2.Height );
            p6.BorderStyle = BorderStyle.FixedSingle;
            p6.AllowDrop = true;
            p6.Dock = DockStyle.Fill;
            p6.DragOver += new DragEventHandler( panel_DragOver );
            p6.DragDrop += new DragEventHandler( panel_DragDrop );

            p1.Controls.Add( p4 );
            p1.Controls.Add( p3 );
            p1.Controls.Add( p2 );

            // p6 is added first so it fills after p1 takes the top and p5 the lower left.
            panelCenter.Controls.Add( p6 );
            panelCenter.Controls.Add( p5 );
            panelCenter.Controls.Add( p1 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p6.Width * WidthScale ),
                                              Convert.ToInt32( p6.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * p6.Location.X ),
                                              Convert.ToInt32( HeightScale * p6.Location.Y ),
                                              "" );
            fl.dock = p6.Dock;
            p6.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p5.Width * WidthScale ),
                                  Convert.ToInt32( p5.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p5.Location.X ),
                                  Convert.ToInt32( HeightScale * p5.Location.Y ),
                                  "" );
            fl.dock = p5.Dock;
            p5.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "panelTop",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p1.Location.X ),
                                  Convert.ToInt32( HeightScale * p1.Location.Y ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p4.Width * WidthScale ),
                                  Convert.ToInt32( p4.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p4.Location.X ),
                                  Convert.ToInt32( HeightScale * p4.Location.Y ),
                                  "panelTop" );
            fl.dock = p4.Dock;
            p4.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p3.Width * WidthScale ),
                                  Convert.ToInt32( p3.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p3.Location.X ),
                                  Convert.ToInt32( HeightScale * p3.Location.Y ),
                                  "panelTop" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p2.Width * WidthScale ),
                                  Convert.ToInt32( p2.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p2.Location.X ),
                                  Convert.ToInt32( HeightScale * p2.Location.Y ),
                                  "panelTop" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Left holder p1 ("panelLeft", half width) with three stacked panes; the right half is one
        /// pane p5.
        /// </summary>
        private void Split11()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width / 2;
            p1.Height = panelCenter.Height;
            p1.Dock = DockStyle.Left;

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width / 2;
            // Heights are Height / 3, 100 each for a 300-high preview, with p4 docked Fill taking
            // what p2 and p3 leave.
            p2.Height = panelCenter.Height / 3;
            p2.Location = new Point( 0, 0 );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Top;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p3 = new Panel();
            p3.Width = panelCenter.Width / 2;
            p3.Height = panelCenter.Height / 3;
            p3.Location = new Point( 0, p2.Height );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Top;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p4 = new Panel();
            p4.Width = panelCenter.Width / 2;
            p4.Height = panelCenter.Height / 3;
            p4.Location = new Point( 0, p3.Height );
            p4.BorderStyle = BorderStyle.FixedSingle;
            p4.AllowDrop = true;
            p4.Dock = DockStyle.Fill;
            p4.DragOver += new DragEventHandler( panel_DragOver );
            p4.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p5 = new Panel();
            p5.Width = panelCenter.Width / 2;
            p5.Height = panelCenter.Height;
            p5.Location = new Point( p2.Width, 0 );
            p5.BorderStyle = BorderStyle.FixedSingle;
            p5.AllowDrop = true;
            p5.Dock = DockStyle.Fill;
            p5.DragOver += new DragEventHandler( panel_DragOver );
            p5.DragDrop += new DragEventHandler( panel_DragDrop );

            p1.Controls.Add( p4 );
            p1.Controls.Add( p3 );
            p1.Controls.Add( p2 );

            // p5 is added first so it fills the right side once holder p1 has docked Left.
            panelCenter.Controls.Add( p5 );
            panelCenter.Controls.Add( p1 );
            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p5.Width * WidthScale ),
                                              Convert.ToInt32( p5.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * p5.Location.X ),
                                              Convert.ToInt32( HeightScale * p5.Location.Y ),
                                              "" );
            fl.dock = p5.Dock;
            p5.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "panelLeft",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p1.Location.X ),
                                  Convert.ToInt32( HeightScale * p1.Location.Y ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p4.Width * WidthScale ),
                                  Convert.ToInt32( p4.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p4.Location.X ),
                                  Convert.ToInt32( HeightScale * p4.Location.Y ),
                                  "panelLeft" );
            fl.dock = p4.Dock;
            p4.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p3.Width * WidthScale ),
                                  Convert.ToInt32( p3.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p3.Location.X ),
                                  Convert.ToInt32( HeightScale * p3.Location.Y ),
                                  "panelLeft" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p2.Width * WidthScale ),
                                  Convert.ToInt32( p2.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p2.Location.X ),
                                  Convert.ToInt32( HeightScale * p2.Location.Y ),
                                  "panelLeft" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Left pane at full height; right column of three panes stacked directly in panelCenter,
        /// with no holder frame.
        /// </summary>
        private void Split12()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width / 2;
            p1.Height = panelCenter.Height;
            p1.Location = new Point( 0, 0 );
            p1.BorderStyle = BorderStyle.FixedSingle;
            p1.AllowDrop = true;
            p1.Dock = DockStyle.Left;
            p1.DragOver += new DragEventHandler( panel_DragOver );
            p1.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width / 2;
            p2.Height = panelCenter.Height / 3;
            p2.Location = new Point( p1.Width, 0 );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Top;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p3 = new Panel();
            p3.Width = panelCenter.Width / 2;
            p3.Height = panelCenter.Height / 3;
            p3.Location = new Point( p1.Width, p2.Height );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Top;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p4 = new Panel();
            p4.Width = panelCenter.Width / 2;
            p4.Height = panelCenter.Height / 3;
            p4.Location = new Point( p1.Width, p3.Height );
            p4.BorderStyle = BorderStyle.FixedSingle;
            p4.AllowDrop = true;
            p4.Dock = DockStyle.Fill;
            p4.DragOver += new DragEventHandler( panel_DragOver );
            p4.DragDrop += new DragEventHandler( panel_DragDrop );

            // p1 is added last so its Left dock comes first and p2, p3 and p4 stack in the
            // remaining right half.
            panelCenter.Controls.Add( p4 );
            panelCenter.Controls.Add( p3 );
            panelCenter.Controls.Add( p2 );
            panelCenter.Controls.Add( p1 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p4.Width * WidthScale ),
                                              Convert.ToInt32( p4.Height * HeightScale ),
                                              Convert.ToInt32( p4.Location.X * WidthScale ),
                                              Convert.ToInt32( p4.Location.Y * HeightScale ),
                                              "" );
            fl.dock = p4.Dock;
            p4.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p3.Width * WidthScale ),
                                  Convert.ToInt32( p3.Height * HeightScale ),
                                  Convert.ToInt32( p3.Location.X * WidthScale ),
                                  Convert.ToInt32( p3.Location.Y * HeightScale ),
                                  "" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p2.Width * WidthScale ),
                                  Convert.ToInt32( p2.Height * HeightScale ),
                                  Convert.ToInt32( p2.Location.X * WidthScale ),
                                  Convert.ToInt32( p2.Location.Y * HeightScale ),
                                  "" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( p1.Location.X * WidthScale ),
                                  Convert.ToInt32( p1.Location.Y * HeightScale ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Left holder ("panelLeft") with three stacked panes; right column of two halves directly
        /// in panelCenter.
        /// </summary>
        private void Split13()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width / 2;
            p1.Height = panelCenter.Height;
            p1.Dock = DockStyle.Left;

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width / 2;
            p2.Height = panelCenter.Height / 3;
            p2.Location = new Point( 0, 0 );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Top;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p3 = new Panel();
            p3.Width = panelCenter.Width / 2;
            p3.Height = panelCenter.Height / 3;
            p3.Location = new Point( 0, p2.Height );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Top;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p4 = new Panel();
            p4.Width = panelCenter.Width / 2;
            p4.Height = panelCenter.Height / 3;
            p4.Location = new Point( 0, p3.Height );
            p4.BorderStyle = BorderStyle.FixedSingle;
            p4.AllowDrop = true;
            p4.Dock = DockStyle.Fill;
            p4.DragOver += new DragEventHandler( panel_DragOver );
            p4.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p5 = new Panel();
            p5.Width = panelCenter.Width / 2;
            p5.Height = panelCenter.Height / 2;
            p5.Location = new Point( p2.Width, 0 );
            p5.BorderStyle = BorderStyle.FixedSingle;
            p5.AllowDrop = true;
            p5.Dock = DockStyle.Top;
            p5.DragOver += new DragEventHandler( panel_DragOver );
            p5.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p6 = new Panel();
            p6.Width = panelCenter.Width / 2;
            p6.Height = panelCenter.Height / 2;
            p6.Location = new Point( p2.Width, p5.Height );
            p6.BorderStyle = BorderStyle.FixedSingle;
            p6.AllowDrop = true;
            p6.Dock = DockStyle.Fill;
            p6.DragOver += new DragEventHandler( panel_DragOver );
            p6.DragDrop += new DragEventHandler( panel_DragDrop );

            p1.Controls.Add( p4 );
            p1.Controls.Add( p3 );
            p1.Controls.Add( p2 );

            // Right-column panes are added before the holder so the holder docks Left first.
            panelCenter.Controls.Add( p6 );
            panelCenter.Controls.Add( p5 );
            panelCenter.Controls.Add( p1 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p6.Width * WidthScale ),
                                              Convert.ToInt32( p6.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * p6.Location.X ),
                                              Convert.ToInt32( HeightScale * p6.Location.Y ),
                                              "" );
            fl.dock = p6.Dock;
            p6.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p5.Width * WidthScale ),
                                  Convert.ToInt32( p5.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p5.Location.X ),
                                  Convert.ToInt32( HeightScale * p5.Location.Y ),
                                  "" );
            fl.dock = p5.Dock;
            p5.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "panelLeft",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p1.Location.X ),
                                  Convert.ToInt32( HeightScale * p1.Location.Y ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p4.Width * WidthScale ),
                                  Convert.ToInt32( p4.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p4.Location.X ),
                                  Convert.ToInt32( HeightScale * p4.Location.Y ),
                                  "panelLeft" );
            fl.dock = p4.Dock;
            p4.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p3.Width * WidthScale ),
                                  Convert.ToInt32( p3.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p3.Location.X ),
                                  Convert.ToInt32( HeightScale * p3.Location.Y ),
                                  "panelLeft" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p2.Width * WidthScale ),
                                  Convert.ToInt32( p2.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p2.Location.X ),
                                  Convert.ToInt32( HeightScale * p2.Location.Y ),
                                  "panelLeft" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Left holder ("panelLeft") split into two halves; right column of three thirds directly
        /// in panelCenter.
        /// </summary>
        private void Split14()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width / 2;
            p1.Height = panelCenter.Height;
            p1.Dock = DockStyle.Left;

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width / 2;
            p2.Height = panelCenter.Height / 2;
            p2.Location = new Point( 0, 0 );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Top;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p3 = new Panel();
            p3.Width = panelCenter.Width / 2;
            p3.Height = panelCenter.Height / 2;
            p3.Location = new Point( 0, 0 );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Fill;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p4 = new Panel();
            p4.Width = panelCenter.Width / 2;
            p4.Height = panelCenter.Height / 3;
            p4.Location = new Point( p2.Width, 0 );
            p4.BorderStyle = BorderStyle.FixedSingle;
            p4.AllowDrop = true;
            p4.Dock = DockStyle.Top;
            p4.DragOver += new DragEventHandler( panel_DragOver );
            p4.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p5 = new Panel();
            p5.Width = panelCenter.Width / 2;
            p5.Height = panelCenter.Height / 3;
            p5.Location = new Point( p2.Width, p4.Height );
            p5.BorderStyle = BorderStyle.FixedSingle;
            p5.AllowDrop = true;
            p5.Dock = DockStyle.Top;
            p5.DragOver += new DragEventHandler( panel_DragOver );
            p5.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p6 = new Panel();
            p6.Width = panelCenter.Width / 2;
            p6.Height = panelCenter.Height / 3;
            p6.Location = new Point( p2.Width, p5.Height );
            p6.BorderStyle = BorderStyle.FixedSingle;
            p6.AllowDrop = true;
            p6.Dock = DockStyle.Fill;
            p6.DragOver += new DragEventHandler( panel_DragOver );
            p6.DragDrop += new DragEventHandler( panel_DragDrop );

            p1.Controls.Add( p3 );
            p1.Controls.Add( p2 );

            // p6, p5, p4 then p1: the holder docks Left first, then p4 and p5 stack Top on the
            // right and p6 fills below.
            panelCenter.Controls.Add( p6 );
            panelCenter.Controls.Add( p5 );
            panelCenter.Controls.Add( p4 );
            panelCenter.Controls.Add( p1 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p6.Width * WidthScale ),
                                              Convert.ToInt32( p6.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * p6.Location.X ),
                                              Convert.ToInt32( HeightScale * p6.Location.Y ),
                                              "" );
            fl.dock = p6.Dock;
            p6.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p5.Width * WidthScale ),
                                  Convert.ToInt32( p5.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p5.Location.X ),
                                  Convert.ToInt32( HeightScale * p5.Location.Y ),
                                  "" );
            fl.dock = p5.Dock;
            p5.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p4.Width * WidthScale ),
                                  Convert.ToInt32( p4.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p4.Location.X ),
                                  Convert.ToInt32( HeightScale * p4.Location.Y ),
                                  "" );
            fl.dock = p4.Dock;
            p4.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "panelLeft",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p1.Location.X ),
                                  Convert.ToInt32( HeightScale * p1.Location.Y ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p3.Width * WidthScale ),
                                  Convert.ToInt32( p3.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p3.Location.X ),
                                  Convert.ToInt32( HeightScale * p3.Location.Y ),
                                  "panelLeft" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p2.Width * WidthScale ),
                                  Convert.ToInt32( p2.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p2.Location.X ),
                                  Convert.ToInt32( HeightScale * p2.Location.Y ),
                                  "panelLeft" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Three rows on each side: left panes inside holder p1 ("panelLeft"), right panes directly
        /// in panelCenter.
        /// </summary>
        private void Split15()
        {
            Panel p1 = new Panel();
            p1.Name = "panelLeft";
            p1.Width = panelCenter.Width / 2;
            p1.Height = panelCenter.Height;
            p1.Dock = DockStyle.Left;

            Panel p2 = new Panel();
            p2.Name = "p1";
            p2.Width = panelCenter.Width / 2;
            p2.Height = panelCenter.Height / 3;
            p2.Location = new Point( 0, 0 );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Top;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p3 = new Panel();
            p3.Name = "p2";
            p3.Width = panelCenter.Width / 2;
            p3.Height = panelCenter.Height / 3;
            p3.Location = new Point( 0, p2.Height );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Top;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p4 = new Panel();
            p4.Name = "p3";
            p4.Width = panelCenter.Width / 2;
            p4.Height = panelCenter.Height / 3;
            p4.Location = new Point( 0, p3.Height );
            p4.BorderStyle = BorderStyle.FixedSingle;
            p4.AllowDrop = true;
            p4.Dock = DockStyle.Fill;
            p4.DragOver += new DragEventHandler( panel_DragOver );
            p4.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p5 = new Panel();
            p5.Name = "p4";
            p5.Width = panelCenter.Width / 2;
            p5.Height = panelCenter.Height / 3;
            p5.Location = new Point( p2.Width, 0 );
            p5.BorderStyle = BorderStyle.FixedSingle;
            p5.AllowDrop = true;
            p5.Dock = DockStyle.Top;
            p5.DragOver += new DragEventHandler( panel_DragOver );
            p5.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p6 = new Panel();
            p6.Name = "p5";
            p6.Width = panelCenter.Width / 2;
            p6.Height = panelCenter.Height / 3;
            p6.Location = new Point( p2.Width, p5.Height );
            p6.BorderStyle = BorderStyle.FixedSingle;
            p6.AllowDrop = true;
            p6.Dock = DockStyle.Top;
            p6.DragOver += new DragEventHandler( panel_DragOver );
            p6.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p7 = new Panel();
            p7.Name = "p6";
            p7.Width = panelCenter.Width / 2;
            p7.Height = panelCenter.Height / 3;
            p7.Location = new Point( p2.Width, p6.Height );
            p7.BorderStyle = BorderStyle.FixedSingle;
            p7.AllowDrop = true;
            p7.Dock = DockStyle.Fill;
            p7.DragOver += new DragEventHandler( panel_DragOver );
            p7.DragDrop += new DragEventHandler( panel_DragDrop );


            // Right-column panes go in first, then the holder's contents, then the holder, so the
            // holder's Left dock is applied before the right column stacks.
            panelCenter.Controls.Add( p7 );
            panelCenter.Controls.Add( p6 );
            panelCenter.Controls.Add( p5 );

            p1.Controls.Add( p4 );
            p1.Controls.Add( p3 );
            p1.Controls.Add( p2 );

            panelCenter.Controls.Add( p1 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p7.Width * WidthScale ),
                                              Convert.ToInt32( p7.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * p7.Location.X ),
                                              Convert.ToInt32( HeightScale * p7.Location.Y ),
                                              "" );
            fl.dock = p7.Dock;
            p7.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p6.Width * WidthScale ),
                                  Convert.ToInt32( p6.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p6.Location.X ),
                                  Convert.ToInt32( HeightScale * p6.Location.Y ),
                                  "" );
            fl.dock = p6.Dock;
            p6.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p5.Width * WidthScale ),
                                  Convert.ToInt32( p5.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p5.Location.X ),
                                  Convert.ToInt32( HeightScale * p5.Location.Y ),
                                  "" );
            fl.dock = p5.Dock;
            p5.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "panelLeft",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p1.Location.X ),
                                  Convert.ToInt32( HeightScale * p1.Location.Y ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p4.Width * WidthScale ),
                                  Convert.ToInt32( p4.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p4.Location.X ),
                                  Convert.ToInt32( HeightScale * p4.Location.Y ),
                                  "panelLeft" );
            fl.dock = p4.Dock;
            p4.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p3.Width * WidthScale ),
                                  Convert.ToInt32( p3.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p3.Location.X ),
                                  Convert.ToInt32( HeightScale * p3.Location.Y ),
                                  "panelLeft" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p2.Width * WidthScale ),
                                  Convert.ToInt32( p2.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p2.Location.X ),
                                  Convert.ToInt32( HeightScale * p2.Location.Y ),
                                  "panelLeft" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Two rows of three: top panes inside holder p1 ("panelTop"), bottom panes directly in
        /// panelCenter.
        /// </summary>
        private void Split16()
        {
            Panel p1 = new Panel();
            p1.Width = panelCenter.Width;
            p1.Height = panelCenter.Height / 2;
            p1.Dock = DockStyle.Top;

            Panel p2 = new Panel();
            p2.Width = panelCenter.Width / 3;
            p2.Height = panelCenter.Height / 2;
            p2.Location = new Point( 0, 0 );
            p2.BorderStyle = BorderStyle.FixedSingle;
            p2.AllowDrop = true;
            p2.Dock = DockStyle.Left;
            p2.DragOver += new DragEventHandler( panel_DragOver );
            p2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p3 = new Panel();
            p3.Width = panelCenter.Width / 3;
            p3.Height = panelCenter.Height / 2;
            p3.Location = new Point( p2.Width, 0 );
            p3.BorderStyle = BorderStyle.FixedSingle;
            p3.AllowDrop = true;
            p3.Dock = DockStyle.Left;
            p3.DragOver += new DragEventHandler( panel_DragOver );
            p3.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p4 = new Panel();
            p4.Width = panelCenter.Width / 3;
            p4.Height = panelCenter.Height / 2;
            // Locations are chained from the neighbour's Left plus Width; the final positions
            // still come from docking once the panels are added.
            p4.Location = new Point( p3.Left + p3.Width, 0 );
            p4.BorderStyle = BorderStyle.FixedSingle;
            p4.AllowDrop = true;
            p4.Dock = DockStyle.Fill;
            p4.DragOver += new DragEventHandler( panel_DragOver );
            p4.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p5 = new Panel();
            p5.Width = panelCenter.Width / 3;
            p5.Height = panelCenter.Height / 2;
            p5.Location = new Point( 0, p2.Height );
            p5.BorderStyle = BorderStyle.FixedSingle;
            p5.AllowDrop = true;
            p5.Dock = DockStyle.Left;
            p5.DragOver += new DragEventHandler( panel_DragOver );
            p5.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p6 = new Panel();
            p6.Width = panelCenter.Width / 3;
            p6.Height = panelCenter.Height / 2;
            p6.Location = new Point( p5.Width + p5.Left, p5.Height );
            p6.BorderStyle = BorderStyle.FixedSingle;
            p6.AllowDrop = true;
            p6.Dock = DockStyle.Left;
            p6.DragOver += new DragEventHandler( panel_DragOver );
            p6.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel p7 = new Panel();
            p7.Width = panelCenter.Width / 3;
            p7.Height = panelCenter.Height / 2;
            p7.Location = new Point( p6.Left + p6.Width, p2.Height );
            p7.BorderStyle = BorderStyle.FixedSingle;
            p7.AllowDrop = true;
            p7.Dock = DockStyle.Fill;
            p7.DragOver += new DragEventHandler( panel_DragOver );
            p7.DragDrop += new DragEventHandler( panel_DragDrop );


            // Bottom panes are added before the holder so the holder's Top dock is applied first
            // and they share the lower half.
            panelCenter.Controls.Add( p7 );
            panelCenter.Controls.Add( p6 );
            panelCenter.Controls.Add( p5 );

            p1.Controls.Add( p4 );
            p1.Controls.Add( p3 );
            p1.Controls.Add( p2 );

            panelCenter.Controls.Add( p1 );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            FrameLayout fl = new FrameLayout( "",
                                              Convert.ToInt32( p7.Width * WidthScale ),
                                              Convert.ToInt32( p7.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * p7.Location.X ),
                                              Convert.ToInt32( HeightScale * p7.Location.Y ),
                                              "" );
            fl.dock = p7.Dock;
            p7.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p6.Width * WidthScale ),
                                  Convert.ToInt32( p6.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p6.Location.X ),
                                  Convert.ToInt32( HeightScale * p6.Location.Y ),
                                  "" );
            fl.dock = p6.Dock;
            p6.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p5.Width * WidthScale ),
                                  Convert.ToInt32( p5.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p5.Location.X ),
                                  Convert.ToInt32( HeightScale * p5.Location.Y ),
                                  "" );
            fl.dock = p5.Dock;
            p5.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "panelTop",
                                  Convert.ToInt32( p1.Width * WidthScale ),
                                  Convert.ToInt32( p1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p1.Location.X ),
                                  Convert.ToInt32( HeightScale * p1.Location.Y ),
                                  "" );
            fl.dock = p1.Dock;
            p1.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p4.Width * WidthScale ),
                                  Convert.ToInt32( p4.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p4.Location.X ),
                                  Convert.ToInt32( HeightScale * p4.Location.Y ),
                                  "panelTop" );
            fl.dock = p4.Dock;
            p4.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p3.Width * WidthScale ),
                                  Convert.ToInt32( p3.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p3.Location.X ),
                                  Convert.ToInt32( HeightScale * p3.Location.Y ),
                                  "panelTop" );
            fl.dock = p3.Dock;
            p3.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( p2.Width * WidthScale ),
                                  Convert.ToInt32( p2.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * p2.Location.X ),
                                  Convert.ToInt32( HeightScale * p2.Location.Y ),
                                  "panelTop" );
            fl.dock = p2.Dock;
            p2.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Left half (panelFirst, docked Left) holds a 4/10-high pane on top and, below it, two
        /// quarter-width columns of three 2/10-high panes each; the right half (panelFirstMiddle)
        /// stacks panes of 3/10, 3/10 and 4/10. Holder frames are named "panelright",
        /// "panelleft_buttom", "panelleft_buttom_1" and "panelleft_buttom_2", and child frames give
        /// those names as their container.
        /// </summary>
        private void Split17()
        {
            Panel panelFirst = new Panel();
            // Divides before multiplying: 400 / 4 * 2 = 200 and 300 / 10 * 6 = 180; a width of 398
            // would give 99 * 2 = 198 rather than 199.
            panelFirst.Width = panelCenter.Width / 4 * 2;
            panelFirst.Height = panelCenter.Height;
            panelFirst.Dock = DockStyle.Left;

            Panel panelRight = new Panel();
            panelRight.Width = panelCenter.Width / 4 * 2;
            panelRight.Height = panelCenter.Height / 10 * 6;
            panelRight.Dock = DockStyle.Fill;

            Panel panelLeftTotal = new Panel();
            panelLeftTotal.Width = panelCenter.Width / 4;
            panelLeftTotal.Height = panelCenter.Height / 2;
            panelLeftTotal.Dock = DockStyle.Left;

            Panel panelLeftMiddle = new Panel();
            panelLeftMiddle.Width = panelCenter.Width / 4;
            panelLeftMiddle.Height = panelCenter.Height / 2;
            panelLeftMiddle.Dock = DockStyle.Fill;

            Panel panelFirstMiddle = new Panel();
            panelFirstMiddle.Width = panelCenter.Width / 4 * 2;
            panelFirstMiddle.Height = panelCenter.Height;
            panelFirstMiddle.Dock = DockStyle.Fill;

            Panel panelFirstTop = new Panel();
            panelFirstTop.Width = panelCenter.Width / 4 * 2;
            panelFirstTop.Height = panelCenter.Height / 10 * 4;
            panelFirstTop.Location = new Point( 0, 0 );
            panelFirstTop.BorderStyle = BorderStyle.FixedSingle;
            panelFirstTop.AllowDrop = true;
            panelFirstTop.Dock = DockStyle.Top;
            panelFirstTop.DragOver += new DragEventHandler( panel_DragOver );
            panelFirstTop.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panelFirstBottom = new Panel();
            panelFirstBottom.Width = panelCenter.Width / 4;
            panelFirstBottom.Height = panelCenter.Height / 10 * 2;
            panelFirstBottom.Location = new Point( 0, panelFirstTop.Top + panelFirstTop.Height );
            panelFirstBottom.BorderStyle = BorderStyle.FixedSingle;
            panelFirstBottom.AllowDrop = true;
            panelFirstBottom.Dock = DockStyle.Top;
            panelFirstBottom.DragOver += new DragEventHandler( panel_DragOver );
            panelFirstBottom.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panelLeftBottom1 = new Panel();
            panelLeftBottom1.Width = panelCenter.Width / 4;
            panelLeftBottom1.Height = panelCenter.Height / 10 * 2;
            panelLeftBottom1.Location = new Point( 0, panelFirstBottom.Top + panelFirstBottom.Height );
            panelLeftBottom1.BorderStyle = BorderStyle.FixedSingle;
            panelLeftBottom1.AllowDrop = true;
            panelLeftBottom1.Dock = DockStyle.Top;
            panelLeftBottom1.DragOver += new DragEventHandler( panel_DragOver );
            panelLeftBottom1.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panelLeftBottom2 = new Panel();
            panelLeftBottom2.Width = panelCenter.Width / 4;
            panelLeftBottom2.Height = panelCenter.Height / 10 * 2;
            panelLeftBottom2.Location = new Point( 0, panelLeftBottom1.Top + panelLeftBottom1.Height );
            panelLeftBottom2.BorderStyle = BorderStyle.FixedSingle;
            panelLeftBottom2.AllowDrop = true;
            panelLeftBottom2.Dock = DockStyle.Fill;
            panelLeftBottom2.DragOver += new DragEventHandler( panel_DragOver );
            panelLeftBottom2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panelMiddle = new Panel();
            panelMiddle.Width = panelCenter.Width / 4;
            panelMiddle.Height = panelCenter.Height / 10 * 2;
            panelMiddle.Location = new Point( panelFirstBottom.Left + panelFirstBottom.Width, panelFirstTop.Top + panelFirstTop.Height );
            panelMiddle.BorderStyle = BorderStyle.FixedSingle;
            panelMiddle.AllowDrop = true;
            panelMiddle.Dock = DockStyle.Top;
            panelMiddle.DragOver += new DragEventHandler( panel_DragOver );
            panelMiddle.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panelMiddleBottom1 = new Panel();
            panelMiddleBottom1.Width = panelCenter.Width / 4;
            panelMiddleBottom1.Height = panelCenter.Height / 10 * 2;
            panelMiddleBottom1.Location = new Point( panelMiddle.Left, panelMiddle.Top + panelMiddle.Height );
            panelMiddleBottom1.BorderStyle = BorderStyle.FixedSingle;
            panelMiddleBottom1.AllowDrop = true;
            panelMiddleBottom1.Dock = DockStyle.Top;
            panelMiddleBottom1.DragOver += new DragEventHandler( panel_DragOver );
            panelMiddleBottom1.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panelMiddleBottom2 = new Panel();
            panelMiddleBottom2.Width = panelCenter.Width / 4;
            panelMiddleBottom2.Height = panelCenter.Height / 10 * 2;
            panelMiddleBottom2.Location = new Point( panelMiddleBottom1.Left, panelMiddleBottom1.Top + panelMiddleBottom1.Height );
            panelMiddleBottom2.BorderStyle = BorderStyle.FixedSingle;
            panelMiddleBottom2.AllowDrop = true;
            panelMiddleBottom2.Dock = DockStyle.Fill;
            panelMiddleBottom2.DragOver += new DragEventHandler( panel_DragOver );
            panelMiddleBottom2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panel1 = new Panel();
            panel1.Width = panelCenter.Width / 4 * 2;
            panel1.Height = panelCenter.Height / 10 * 3;
            panel1.Location = new Point( panelFirstTop.Left + panelFirstTop.Width, 0 );
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.AllowDrop = true;
            panel1.Dock = DockStyle.Top;
            panel1.DragOver += new DragEventHandler( panel_DragOver );
            panel1.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panel2 = new Panel();
            panel2.Width = panelCenter.Width / 4 * 2;
            panel2.Height = panelCenter.Height / 10 * 3;
            panel2.Location = new Point( panelFirstTop.Left + panelFirstTop.Width, panel1.Height );
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.AllowDrop = true;
            panel2.Dock = DockStyle.Top;
            panel2.DragOver += new DragEventHandler( panel_DragOver );
            panel2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panel3 = new Panel();
            panel3.Width = panelCenter.Width / 4 * 2;
            panel3.Height = panelCenter.Height / 10 * 4;
            panel3.Location = new Point( panelFirstTop.Left + panelFirstTop.Width, panel2.Top + panel2.Height );
            panel3.BorderStyle = BorderStyle.FixedSingle;
            panel3.AllowDrop = true;
            panel3.Dock = DockStyle.Top;
            panel3.DragOver += new DragEventHandler( panel_DragOver );
            panel3.DragDrop += new DragEventHandler( panel_DragDrop );

            // The right holder's three panes are all Top-docked with no Fill; at 300 high their
            // heights 90 + 90 + 120 cover the full height.
            panelFirstMiddle.Controls.Add( panel3 );
            panelFirstMiddle.Controls.Add( panel2 );
            panelFirstMiddle.Controls.Add( panel1 );

            panelCenter.Controls.Add( panelFirstMiddle );

            panelLeftMiddle.Controls.Add( panelMiddleBottom2 );
            panelLeftMiddle.Controls.Add( panelMiddleBottom1 );
            panelLeftMiddle.Controls.Add( panelMiddle );

            // Inside panelRight the Fill column (panelLeftMiddle) is added before the Left column
            // (panelLeftTotal) so the Left dock is applied first.
            panelRight.Controls.Add( panelLeftMiddle );

            panelLeftTotal.Controls.Add( panelLeftBottom2 );
            panelLeftTotal.Controls.Add( panelLeftBottom1 );
            panelLeftTotal.Controls.Add( panelFirstBottom );

            panelRight.Controls.Add( panelLeftTotal );

            panelFirst.Controls.Add( panelRight );
            panelFirst.Controls.Add( panelFirstTop );

            // panelFirst is added after panelFirstMiddle so it docks Left first and
            // panelFirstMiddle fills the right side.
            panelCenter.Controls.Add( panelFirst );

            LayoutState ls = new LayoutState( Robot.Width, Robot.Height, 0, 0 );

            WidthScale = Convert.ToDouble( Robot.panelCenter.Width ) / Convert.ToDouble( panelCenter.Width );
            HeightScale = Convert.ToDouble( Robot.panelCenter.Height ) / Convert.ToDouble( panelCenter.Height );

            // Frames follow the nesting: the right holder and its panes first, then panelRight and
            // the two column holders each followed by their panes, and panelFirstTop last.
            FrameLayout fl = new FrameLayout( "panelright",
                                              Convert.ToInt32( panelFirstMiddle.Width * WidthScale ),
                                              Convert.ToInt32( panelFirstMiddle.Height * HeightScale ),
                                              Convert.ToInt32( WidthScale * panelFirstMiddle.Location.X ),
                                              Convert.ToInt32( HeightScale * panelFirstMiddle.Location.Y ),
                                              "" );
            fl.dock = panelFirstMiddle.Dock;
            panelFirstMiddle.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( panel3.Width * WidthScale ),
                                  Convert.ToInt32( panel3.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panel3.Location.X ),
                                  Convert.ToInt32( HeightScale * panel3.Location.Y ),
                                  "panelright" );
            fl.dock = panel3.Dock;
            panel3.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( panel2.Width * WidthScale ),
                                  Convert.ToInt32( panel2.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panel2.Location.X ),
                                  Convert.ToInt32( HeightScale * panel2.Location.Y ),
                                  "panelright" );
            fl.dock = panel2.Dock;
            panel2.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( panel1.Width * WidthScale ),
                                  Convert.ToInt32( panel1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panel1.Location.X ),
                                  Convert.ToInt32( HeightScale * panel1.Location.Y ),
                                  "panelright" );
            fl.dock = panel1.Dock;
            panel1.Tag = fl;
            ls.AddFrame( fl );
            // panelRight is the lower part of the left half, under panelFirstTop; its frame name
            // is the container given by both column holders.
            fl = new FrameLayout( "panelleft_buttom",
                                  Convert.ToInt32( panelRight.Width * WidthScale ),
                                  Convert.ToInt32( panelRight.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panelRight.Location.X ),
                                  Convert.ToInt32( HeightScale * panelRight.Location.Y ),
                                  "" );
            fl.dock = panelRight.Dock;
            panelRight.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "panelleft_buttom_2",
                                  Convert.ToInt32( panelLeftMiddle.Width * WidthScale ),
                                  Convert.ToInt32( panelLeftMiddle.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panelLeftMiddle.Location.X ),
                                  Convert.ToInt32( HeightScale * panelLeftMiddle.Location.Y ),
                                  "panelleft_buttom" );
            fl.dock = panelLeftMiddle.Dock;
            panelLeftMiddle.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( panelMiddleBottom2.Width * WidthScale ),
                                  Convert.ToInt32( panelMiddleBottom2.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panelMiddleBottom2.Location.X ),
                                  Convert.ToInt32( HeightScale * panelMiddleBottom2.Location.Y ),
                                  "panelleft_buttom_2" );
            fl.dock = panelMiddleBottom2.Dock;
            panelMiddleBottom2.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( panelMiddleBottom1.Width * WidthScale ),
                                  Convert.ToInt32( panelMiddleBottom1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panelMiddleBottom1.Location.X ),
                                  Convert.ToInt32( HeightScale * panelMiddleBottom1.Location.Y ),
                                  "panelleft_buttom_2" );
            fl.dock = panelMiddleBottom1.Dock;
            panelMiddleBottom1.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( panelMiddle.Width * WidthScale ),
                                  Convert.ToInt32( panelMiddle.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panelMiddle.Location.X ),
                                  Convert.ToInt32( HeightScale * panelMiddle.Location.Y ),
                                  "panelleft_buttom_2" );
            fl.dock = panelMiddle.Dock;
            panelMiddle.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "panelleft_buttom_1",
                                  Convert.ToInt32( panelLeftTotal.Width * WidthScale ),
                                  Convert.ToInt32( panelLeftTotal.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panelLeftTotal.Location.X ),
                                  Convert.ToInt32( HeightScale * panelLeftTotal.Location.Y ),
                                  "panelleft_buttom" );
            fl.dock = panelLeftTotal.Dock;
            panelLeftTotal.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( panelLeftBottom2.Width * WidthScale ),
                                  Convert.ToInt32( panelLeftBottom2.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panelLeftBottom2.Location.X ),
                                  Convert.ToInt32( HeightScale * panelLeftBottom2.Location.Y ),
                                  "panelleft_buttom_1" );
            fl.dock = panelLeftBottom2.Dock;
            panelLeftBottom2.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( panelLeftBottom1.Width * WidthScale ),
                                  Convert.ToInt32( panelLeftBottom1.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panelLeftBottom1.Location.X ),
                                  Convert.ToInt32( HeightScale * panelLeftBottom1.Location.Y ),
                                  "panelleft_buttom_1" );
            fl.dock = panelLeftBottom1.Dock;
            panelLeftBottom1.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( panelFirstBottom.Width * WidthScale ),
                                  Convert.ToInt32( panelFirstBottom.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panelFirstBottom.Location.X ),
                                  Convert.ToInt32( HeightScale * panelFirstBottom.Location.Y ),
                                  "panelleft_buttom_1" );
            fl.dock = panelFirstBottom.Dock;
            panelFirstBottom.Tag = fl;
            ls.AddFrame( fl );
            fl = new FrameLayout( "",
                                  Convert.ToInt32( panelFirstTop.Width * WidthScale ),
                                  Convert.ToInt32( panelFirstTop.Height * HeightScale ),
                                  Convert.ToInt32( WidthScale * panelFirstTop.Location.X ),
                                  Convert.ToInt32( HeightScale * panelFirstTop.Location.Y ),
                                  "" );
            fl.dock = panelFirstTop.Dock;
            panelFirstTop.Tag = fl;
            ls.AddFrame( fl );

            currentLayoutState = ls;
        }

        /// <summary>
        /// Builds a two-column arrangement of panes only: the left column has a 4/10 pane over
        /// three 2/10 panes, the right column 4/10, 1/10, 1/10 and a filling pane. It creates no
        /// frames and changes neither currentLayoutState nor the panels' Tags, so drops into these
        /// panes set no frame names.
        /// </summary>
        private void Split18()
        {
            Panel panelFirst = new Panel();
            panelFirst.Width = panelCenter.Width / 4 * 2;
            panelFirst.Height = panelCenter.Height;
            panelFirst.Dock = DockStyle.Left;

            Panel panelSecond = new Panel();
            panelSecond.Width = panelCenter.Width / 4 * 2;
            panelSecond.Height = panelCenter.Height;
            panelSecond.Dock = DockStyle.Fill;

            Panel panelSecondTop = new Panel();
            panelSecondTop.Width = panelCenter.Width / 4 * 2;
            panelSecondTop.Height = panelCenter.Height / 10 * 4;
            panelSecondTop.Location = new Point( 0, 0 );
            panelSecondTop.BorderStyle = BorderStyle.FixedSingle;
            panelSecondTop.AllowDrop = true;
            panelSecondTop.Dock = DockStyle.Top;
            panelSecondTop.DragOver += new DragEventHandler( panel_DragOver );
            panelSecondTop.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panel1 = new Panel();
            panel1.Width = panelCenter.Width / 4;
            panel1.Height = panelCenter.Height / 10 * 2;
            panel1.Location = new Point( 0, panelSecondTop.Top + panelSecondTop.Height );
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.AllowDrop = true;
            panel1.Dock = DockStyle.Top;
            panel1.DragOver += new DragEventHandler( panel_DragOver );
            panel1.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panel2 = new Panel();
            panel2.Width = panelCenter.Width / 4;
            panel2.Height = panelCenter.Height / 10 * 2;
            panel2.Location = new Point( 0, panel1.Top + panel1.Height );
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.AllowDrop = true;
            panel2.Dock = DockStyle.Top;
            panel2.DragOver += new DragEventHandler( panel_DragOver );
            panel2.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panel3 = new Panel();
            panel3.Width = panelCenter.Width / 4;
            panel3.Height = panelCenter.Height / 10 * 2;
            panel3.Location = new Point( 0, panel2.Top + panel2.Height );
            panel3.BorderStyle = BorderStyle.FixedSingle;
            panel3.AllowDrop = true;
            panel3.Dock = DockStyle.Fill;
            panel3.DragOver += new DragEventHandler( panel_DragOver );
            panel3.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panel4 = new Panel();
            panel4.Width = panelCenter.Width / 4 * 2;
            panel4.Height = panelCenter.Height / 10 * 4;
            panel4.Location = new Point( panelSecondTop.Left + panelSecondTop.Width, 0 );
            panel4.BorderStyle = BorderStyle.FixedSingle;
            panel4.AllowDrop = true;
            panel4.Dock = DockStyle.Top;
            panel4.DragOver += new DragEventHandler( panel_DragOver );
            panel4.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panel5 = new Panel();
            panel5.Width = panelCenter.Width / 4 * 2;
            panel5.Height = panelCenter.Height / 10 * 1;
            panel5.Location = new Point( panel4.Left, panel4.Top + panel4.Height );
            panel5.BorderStyle = BorderStyle.FixedSingle;
            panel5.AllowDrop = true;
            panel5.Dock = DockStyle.Top;
            panel5.DragOver += new DragEventHandler( panel_DragOver );
            panel5.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panel6 = new Panel();
            panel6.Width = panelCenter.Width / 4 * 2;
            panel6.Height = panelCenter.Height / 10 * 1;
            panel6.Location = new Point( panel4.Left, panel5.Top + panel5.Height );
            panel6.BorderStyle = BorderStyle.FixedSingle;
            panel6.AllowDrop = true;
            panel6.Dock = DockStyle.Top;
            panel6.DragOver += new DragEventHandler( panel_DragOver );
            panel6.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panel7 = new Panel();
            panel7.Width = panelCenter.Width / 4 * 2;
            panel7.Height = panelCenter.Height / 10 * 4;
            panel7.Location = new Point( panel4.Left, panel6.Top + panel6.Height );
            panel7.BorderStyle = BorderStyle.FixedSingle;
            panel7.AllowDrop = true;
            panel7.Dock = DockStyle.Fill;
            panel7.DragOver += new DragEventHandler( panel_DragOver );
            panel7.DragDrop += new DragEventHandler( panel_DragDrop );

            panelSecond.Controls.Add( panel7 );
            panelSecond.Controls.Add( panel6 );
            panelSecond.Controls.Add( panel5 );
            panelSecond.Controls.Add( panel4 );

            panelCenter.Controls.Add( panelSecond );

            panelFirst.Controls.Add( panel3 );
            panelFirst.Controls.Add( panel2 );
            panelFirst.Controls.Add( panel1 );

            panelFirst.Controls.Add( panelSecondTop );

            // Added after panelSecond so the Left dock is applied before panelSecond fills.
            panelCenter.Controls.Add( panelFirst );

        }

        /// <summary>
        /// Builds panes only, again without frames or a new LayoutState. Widths are in thirteenths:
        /// the left holder is 9/13 and holds a half-height pane over three side-by-side panes
        /// (3/13, 3/13 and the rest); the right column stacks 2/10, 4/10 and a filling pane.
        /// </summary>
        private void Split19()
        {
            Panel panelFirst = new Panel();
            // 400 / 13 = 30, so the left holder is 30 * 9 = 270 wide and the right column
            // nominally 30 * 4 = 120; since the right column fills, the width lost to integer
            // division goes to it.
            panelFirst.Width = panelCenter.Width / 13 * 9;
            panelFirst.Height = panelCenter.Height;
            panelFirst.Dock = DockStyle.Left;

            Panel panelSecond = new Panel();
            panelSecond.Width = panelCenter.Width / 13 * 4;
            panelSecond.Height = panelCenter.Height;
            panelSecond.Dock = DockStyle.Fill;

            Panel panelFirstRightTop = new Panel();
            panelFirstRightTop.Width = panelCenter.Width / 13 * 9;
            panelFirstRightTop.Height = panelCenter.Height / 10 * 5;
            panelFirstRightTop.Dock = DockStyle.Fill;

            Panel panelFirstMiddleTop = new Panel();
            panelFirstMiddleTop.Width = panelCenter.Width / 13 * 9;
            panelFirstMiddleTop.Height = panelCenter.Height / 10 * 5;
            panelFirstMiddleTop.Location = new Point( 0, 0 );
            panelFirstMiddleTop.BorderStyle = BorderStyle.FixedSingle;
            panelFirstMiddleTop.AllowDrop = true;
            panelFirstMiddleTop.Dock = DockStyle.Top;
            panelFirstMiddleTop.DragOver += new DragEventHandler( panel_DragOver );
            panelFirstMiddleTop.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panelFirstLeftTop = new Panel();
            panelFirstLeftTop.Width = panelCenter.Width / 13 * 3;
            panelFirstLeftTop.Height = panelCenter.Height / 10 * 5;
            panelFirstLeftTop.Location = new Point( 0, panelFirstMiddleTop.Height );
            panelFirstLeftTop.BorderStyle = BorderStyle.FixedSingle;
            panelFirstLeftTop.Dock = DockStyle.Left;
            panelFirstLeftTop.AllowDrop = true;
            panelFirstLeftTop.DragOver += new DragEventHandler( panel_DragOver );
            panelFirstLeftTop.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panelFirstLeftBottom = new Panel();
            panelFirstLeftBottom.Width = panelCenter.Width / 13 * 3;
            panelFirstLeftBottom.Height = panelCenter.Height / 10 * 5;
            panelFirstLeftBottom.Location = new Point( panelFirstLeftTop.Width, panelFirstLeftTop.Top );
            panelFirstLeftBottom.BorderStyle = BorderStyle.FixedSingle;
            panelFirstLeftBottom.Dock = DockStyle.Left;
            panelFirstLeftBottom.AllowDrop = true;
            panelFirstLeftBottom.DragOver += new DragEventHandler( panel_DragOver );
            panelFirstLeftBottom.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panelFirstRight = new Panel();
            panelFirstRight.Width = panelCenter.Width / 13 * 3;
            panelFirstRight.Height = panelCenter.Height / 10 * 5;
            panelFirstRight.Location = new Point( panelFirstLeftTop.Width + panelFirstLeftBottom.Width, panelFirstLeftTop.Top );
            panelFirstRight.BorderStyle = BorderStyle.FixedSingle;
            panelFirstRight.Dock = DockStyle.Fill;
            panelFirstRight.AllowDrop = true;
            panelFirstRight.DragOver += new DragEventHandler( panel_DragOver );
            panelFirstRight.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panelFirstRightBottom = new Panel();
            panelFirstRightBottom.Width = panelCenter.Width / 13 * 4;
            panelFirstRightBottom.Height = panelCenter.Height / 10 * 2;
            panelFirstRightBottom.Location = new Point( panelFirstLeftTop.Left + panelFirstLeftTop.Width, panelFirstMiddleTop.Top + panelFirstMiddleTop.Height );
            panelFirstRightBottom.BorderStyle = BorderStyle.FixedSingle;
            panelFirstRightBottom.AllowDrop = true;
            panelFirstRightBottom.Dock = DockStyle.Top;
            panelFirstRightBottom.DragOver += new DragEventHandler( panel_DragOver );
            panelFirstRightBottom.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panelfirst = new Panel();
            panelfirst.Width = panelCenter.Width / 13 * 4;
            panelfirst.Height = panelCenter.Height / 10 * 4;
            panelfirst.Location = new Point( panelFirstLeftTop.Left + panelFirstLeftTop.Width, panelFirstRightBottom.Top + panelFirstRightBottom.Height );
            panelfirst.BorderStyle = BorderStyle.FixedSingle;
            panelfirst.AllowDrop = true;
            panelfirst.Dock = DockStyle.Top;
            panelfirst.DragOver += new DragEventHandler( panel_DragOver );
            panelfirst.DragDrop += new DragEventHandler( panel_DragDrop );

            Panel panel3 = new Panel();
            panel3.Width = panelCenter.Width / 13 * 4;
            panel3.Height = panelCenter.Height / 10 * 4;
            panel3.Location = new Point( panelfirst.Left, panelfirst.Top + panelfirst.Height );
            panel3.BorderStyle = BorderStyle.FixedSingle;
            panel3.AllowDrop = true;
            panel3.Dock = DockStyle.Fill;
            panel3.DragOver += new DragEventHandler( panel_DragOver );
            panel3.DragDrop += new DragEventHandler( panel_DragDrop );

            panelSecond.Controls.Add( panel3 );
            panelSecond.Controls.Add( panelfirst );
            panelSecond.Controls.Add( panelFirstRightBottom );

            panelCenter.Controls.Add( panelSecond );

            panelFirstRightTop.Controls.Add( panelFirstRight );
            panelFirstRightTop.Controls.Add( panelFirstLeftBottom );
            panelFirstRightTop.Controls.Add( panelFirstLeftTop );

            panelFirst.Controls.Add( panelFirstRightTop );
            panelFirst.Controls.Add( panelFirstMiddleTop );

            panelCenter.Controls.Add( panelFirst );
        }

        /// <summary>
        /// Accepts any drag over a pane as a copy; the drop handler decides whether the label is
        /// moved or copied.
        /// </summary>
        private void panel_DragOver( object sender, DragEventArgs e )
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Places a dragged label in the pane it was dropped on. An existing occupant is cleared
        /// first (original back to the palette, copy removed) so each pane holds one label; the new
        /// label is moved if untagged or copied if tagged. It then checks completeness for step 3
        /// and names the pane's frame after the label.
        /// </summary>
        private void panel_DragDrop( object sender, DragEventArgs e )
        {
            System.Windows.Forms.Panel p = ( System.Windows.Forms.Panel )sender;
            // The drag source passes the Label itself (see labelQuotationBoard_MouseMove), so this
            // is the very instance that was dragged.
            Label l = ( Label )e.Data.GetData( "System.Windows.Forms.Label" );


            if ( p.Controls.Count > 0 )
            {
                // Only Controls[0] is examined, relying on the one-label-per-pane rule this method
                // keeps.
                if ( p.Controls[ 0 ].Tag == null )
                {
                    p.Controls[ 0 ].Dock = DockStyle.Top;
                    // Adding to the palette takes the label out of this pane.
                    panelComponent.Controls.Add( p.Controls[ 0 ] );
                }
                else p.Controls.Remove( p.Controls[ 0 ] );
            }

            // Dragging an original from another pane moves it and leaves that pane empty; dragging
            // a copy from another pane makes a new copy and leaves the old one in place. Dropping
            // an original onto its own pane sends it to the palette above and straight back here.
            if ( l.Tag == null )
            {
                l.Dock = DockStyle.Fill;
                p.Controls.Add( l );
            }
            else
            {
                // The copy gets the dragged label's Tag, so it behaves as a copy in later drags
                // too.
                p.Controls.Add( CopyLabel( l ) );
            }


            // Runs after every drop; once every pane holds a label, step 3 is bolded and steps 1
            // and 2 are set regular.
            if ( DoCheck() )
            {
                labelStep1.Font = new System.Drawing.Font( "新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 136 ) ) );
                labelStep2.Font = new System.Drawing.Font( "新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 136 ) ) );
                labelStep3.Font = new System.Drawing.Font( "新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 136 ) ) );
            }

            // Skipped when no state exists yet or the pane has no frame in its Tag, as with
            // Split18 and Split19 panes.
            if ( currentLayoutState != null && p.Tag != null )
            {
                string labelname = l.Name;
                string panelname;
                // Derives the frame name from the label name: "labelKline" has "label" at index 0,
                // so the name becomes "panel" + "Kline" = "panelKline"; a name without "label" is
                // prefixed whole, so "Foo" would become "panelFoo".
                int pos = labelname.IndexOf( "label" );
                if ( pos >= 0 )
                {
                    panelname = "panel" + labelname.Substring( pos + 5 );
                }
                else
                {
                    panelname = "panel" + labelname.Substring( 0 );
                }
                // Copies keep the original's Name, so a tagged label yields the same frame name in
                // every pane it is dropped into.
                FrameLayout l1 = ( FrameLayout )p.Tag;
                l1.Name = panelname;
            }
        }

        /// <summary>
        /// Makes a pane-sized duplicate of a tagged label with the same Name, Text, border,
        /// alignment, Tag and Image, docked Fill, and with the drag handlers attached so it can be
        /// dragged on to another pane or back to the palette.
        /// </summary>
        private System.Windows.Forms.Label CopyLabel( Label lab )
        {
            System.Windows.Forms.Label l = new Label();
            // Keeping the Name lets AddLayoutPanelName and the frame naming treat a copy exactly
            // like its original.
            l.Name = lab.Name;
            l.Text = lab.Text;
            l.BorderStyle = lab.BorderStyle;
            l.TextAlign = lab.TextAlign;
            l.Dock = DockStyle.Fill;
            // Copying the Tag keeps the copy tagged, so every handler treats it as a copy: a
            // replaced or returned copy is removed rather than docked into the palette.
            l.Tag = lab.Tag;
            l.Image = lab.Image;
            // Handlers are attached here because copies do not come from the designer.
            l.MouseMove += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseMove );
            l.MouseDown += new System.Windows.Forms.MouseEventHandler( this.labelQuotationBoard_MouseDown );

            return l;
        }

        /// <summary>
        /// Starts a drag of the label under the left button once the pointer has left the box
        /// recorded at the press. DoDragDrop does not return until the drop or cancel completes.
        /// </summary>
        private void labelQuotationBoard_MouseMove( object sender, MouseEventArgs e )
        {
            System.Windows.Forms.Label lab = ( System.Windows.Forms.Label )sender;

            // A box of Rectangle.Empty, set by a non-left press, blocks the drag even if the left
            // button is held.
            if ( ( e.Button == MouseButtons.Left ) && ( dragBoxFromMouseDown != Rectangle.Empty ) && !( dragBoxFromMouseDown.Contains( e.X, e.Y ) ) )
            {
                // Offers only Copy; both drop targets set Effect to Copy so the drop is accepted.
                lab.DoDragDrop( lab, DragDropEffects.Copy );
            }
        }

        /// <summary>
        /// Records the drag threshold box at a left press, or clears it on any other button so
        /// MouseMove will not start a drag.
        /// </summary>
        private void labelQuotationBoard_MouseDown( object sender, MouseEventArgs e )
        {
            System.Windows.Forms.Label lab = ( System.Windows.Forms.Label )sender;

            // The box spans SystemInformation.DragSize up and to the left of the press point.
            // Example: with a 4x4 drag size and a press at (10,10), the box starts at (6,6) and is
            // 4x4.
            if ( e.Button == MouseButtons.Left )
                dragBoxFromMouseDown =
                    new Rectangle( new Point( e.X - SystemInformation.DragSize.Width,
                                              e.Y - SystemInformation.DragSize.Height ), SystemInformation.DragSize );
            else
                dragBoxFromMouseDown = Rectangle.Empty;
        }

        /// <summary>
        /// Accepts a drag over the palette so labels can be dragged back out of panes.
        /// </summary>
        private void panelComponent_DragOver( object sender, DragEventArgs e )
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Handles a label dropped back onto the palette. Nothing happens if the label is already
        /// inside it; an original is docked Top into the palette, leaving its pane empty; a copy is
        /// only removed from its pane.
        /// </summary>
        private void panelComponent_DragDrop( object sender, DragEventArgs e )
        {
            Label l = ( Label )e.Data.GetData( "System.Windows.Forms.Label" );

            // Control.Contains also matches labels nested deeper, so dropping a palette label back
            // on the palette changes nothing.
            if ( !panelComponent.Contains( l ) )
            {
                // Adding the original to the palette also detaches it from the pane it came from.
                if ( l.Tag == null )
                {
                    Panel p = ( Panel )sender;
                    l.Dock = DockStyle.Top;
                    p.Controls.Add( l );
                }
                else
                {
                    // A copy has no place in the palette, so it is only removed from the pane that
                    // is its parent.
                    Panel p = ( Panel )l.Parent;
                    p.Controls.Remove( l );
                }
            }
        }

        /// <summary>
        /// Gives the preview panel to the dialog's owner; null after Cancel or after a close that
        /// CorrectClose did not cover.
        /// </summary>
        public Panel PanelLayout
        {
            get
            {
                return panelCenter;
            }
        }

        /// <summary>
        /// Returns whether every pane holds a control, walking up to four levels below panelCenter.
        /// A control with no children fails; a control with one child counts as filled (a pane with
        /// its label); a control with two or more children is treated as a holder and its children
        /// are checked. With no split built, panelCenter has no children and the result is true.
        /// </summary>
        private bool DoCheck()
        {
            foreach ( Control c1 in panelCenter.Controls )
            {
                if ( c1.Controls.Count == 0 )
                {
                    return false;
                }
                // Example for Split6: panelCenter holds p2 and p1, each holding two panes; each
                // pane passes with its single label and fails when empty.
                if ( c1.Controls.Count > 1 )
                {
                    foreach ( Control c2 in c1.Controls )
                    {
                        if ( c2.Controls.Count == 0 )
                        {
                            return false;
                        }
                        if ( c2.Controls.Count > 1 )
                        {
                            foreach ( Control c3 in c2.Controls )
                            {
                                if ( c3.Controls.Count == 0 )
                                {
                                    return false;
                                }
                                if ( c3.Controls.Count > 1 )
                                {
                                    // The fourth level is needed by Split17, where panes sit
                                    // inside holders nested three deep under panelCenter.
                                    foreach ( Control c4 in c3.Controls )
                                    {
                                        if ( c4.Controls.Count == 0 )
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached only when no empty control was found at any checked level.
            return true;
        }

        /// <summary>
        /// Setting DialogResult ends ShowDialog (and gives the owner back); CorrectClose is set by
        /// then, so Closing leaves panelCenter set for the caller to read.
        /// </summary>
        private void buttonEnter_Click( object sender, System.EventArgs e )
        {
            // When the check fails CheckSaveLayout has already shown its message, DialogResult
            // stays unset and the dialog stays open.
            if ( CheckSaveLayout() )
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Shared by Enter and Save: shows a message and returns false if any pane is empty;
        /// otherwise marks the close as correct, overwrites Data\LastChooseLayout.bin with the
        /// pattern name and placed label names, and returns true. Exceptions from opening or
        /// writing the file are not caught here.
        /// </summary>
        private bool CheckSaveLayout()
        {
            if ( DoCheck() )
            {
                // Set before the file is written, so it is already true if the write throws.
                CorrectClose = true;

                // FileMode.Create truncates any earlier file; the relative path resolves against
                // the current directory, which must contain a Data folder.
                Stream stream = new FileStream( @"Data\LastChooseLayout.bin", FileMode.Create );

                SerializePanel sp = new SerializePanel();
                sp.PicName = mLastPicName;
                // Example: Split2 with labelKline on top and labelNews below writes "pic2",
                // "labelNews", "labelKline", because p2 was added to panelCenter before p1.
                AddLayoutPanelName( sp, panelCenter );

                try
                {
                    WriteSerializePanel( stream, sp );
                }
                finally
                {
                    stream.Close();
                }

                return true;
            }
            // Reached only when DoCheck finds an empty pane; nothing is written and CorrectClose
            // is left unchanged.
            MessageBox.Show( "還有版面是空白的!!請填滿整個版面" );
            return false;
        }

        /// <summary>
        /// Appends the Name of every Label in p's tree, depth-first in collection order, recursing
        /// into child panels. Exact type checks (Label through labelKline, Panel through
        /// panelCenter) mean subclasses of either are skipped.
        /// </summary>
        private void AddLayoutPanelName( SerializePanel sp, System.Windows.Forms.Panel p )
        {
            foreach ( Control c in p.Controls )
            {
                if ( c.GetType() == labelKline.GetType() )
                {
                    sp.PanelName.Add( c.Name );
                }
                else if ( c.GetType() == panelCenter.GetType() )
                {
                    // Holders and panes alike recurse, so labels at any depth are collected.
                    AddLayoutPanelName( sp, ( System.Windows.Forms.Panel )c );
                }
            }
        }

        /// <summary>
        /// Cancels the dialog: nulls panelCenter so PanelLayout reports no layout, and sets
        /// CorrectClose so the Closing handler leaves that as is.
        /// </summary>
        private void buttonCancel_Click( object sender, System.EventArgs e )
        {
            // Only the field is cleared; the panel stays in the form's Controls until the form is
            // disposed.
            panelCenter = null;
            CorrectClose = true;
            // Setting DialogResult on a modal form closes it, which raises the Closing handler.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// For closes without Enter or Cancel, such as the window's close box, panelCenter is
        /// nulled so the owner sees no layout; after a successful Enter or Save CorrectClose keeps
        /// it.
        /// </summary>
        private void ChooseLayoutForm_Closing( object sender, System.ComponentModel.CancelEventArgs e )
        {
            if ( !CorrectClose ) panelCenter = null;
        }

        /// <summary>
        /// Saves the current split as a numbered layout file after the same completeness check and
        /// LastChooseLayout write as Enter. Robot.SetupLayout receives currentLayoutState first,
        /// then SaveLayoutData writes it to filename plus ".lay".
        /// </summary>
        private void SaveLayout( string filename )
        {
            if ( CheckSaveLayout() )
            {
                // Uses whatever currentLayoutState the last split left, including the frame names
                // set by drops.
                Robot.SetupLayout( currentLayoutState, null );
                Robot.SaveLayoutData( filename + ".lay", currentLayoutState );
            }
        }

        private void buttonSave_Click( object sender, System.EventArgs e )
        {
            // File numbers are 1-based and zero-padded to two digits: LayoutCount 0 gives
            // Layout\Layout01.lay and 11 gives Layout\Layout12.lay.
            int LayoutNumber = LayoutCount + 1;
            SaveLayout( @"Layout\Layout" + LayoutNumber.ToString().PadLeft( 2, '0' ) );
        }

        /// <summary>
        /// Maps the click to a cell of a four-column grid of 20-pixel squares and shows that cell's
        /// image. The 77x58 picture box limits X / 20 to 0..3 and Y / 20 to 0..2, giving cells
        /// 0..11.
        /// </summary>
        private void picBoxLayoutButton_MouseDown( object sender, System.Windows.Forms.MouseEventArgs e )
        {
            // Example: a click at (45, 25) gives (25 / 20) * 4 + 45 / 20 = 4 + 2 = 6, so
            // Layouts[6] is shown and Save writes Layout07.
            LayoutCount = ( ( e.Y / 20 ) * 4 ) + ( e.X / 20 );
            ChooseLayoutImage( LayoutCount );
        }

        /// <summary>
        /// Shows Layouts[Number] for 0..11 by direct index; any other number leaves the image
        /// unchanged.
        /// </summary>
        private void ChooseLayoutImage( int Number )
        {
            switch ( Number )
            {
                // The default case returns without touching the image, while LayoutCount keeps
                // whatever value was passed in.
                default:
                    return;

                case 0:
                    picBoxLayoutButton.Image = Layouts[ 0 ];
                    break;

                case 1:
                    picBoxLayoutButton.Image = Layouts[ 1 ];
                    break;

                case 2:
                    picBoxLayoutButton.Image = Layouts[ 2 ];
                    break;

                case 3:
                    picBoxLayoutButton.Image = Layouts[ 3 ];
                    break;

                case 4:
                    picBoxLayoutButton.Image = Layouts[ 4 ];
                    break;

                case 5:
                    picBoxLayoutButton.Image = Layouts[ 5 ];
                    break;

                case 6:
                    picBoxLayoutButton.Image = Layouts[ 6 ];
                    break;

                case 7:
                    picBoxLayoutButton.Image = Layouts[ 7 ];
                    break;

                case 8:
                    picBoxLayoutButton.Image = Layouts[ 8 ];
                    break;

                case 9:
                    picBoxLayoutButton.Image = Layouts[ 9 ];
                    break;

                case 10:
                    picBoxLayoutButton.Image = Layouts[ 10 ];
                    break;

                case 11:
                    picBoxLayoutButton.Image = Layouts[ 11 ];
                    break;
            }
        }
    }
}
