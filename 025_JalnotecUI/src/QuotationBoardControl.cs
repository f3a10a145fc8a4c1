/*
 * A grid-style quote board control. It lays out its columns from a two-column layout table named
 * "name" and "width", stores incoming quote objects in row slots, and recolours its column panels
 * when a display style is chosen. The parameterless constructor always loads the layout, fonts and
 * effect style from the component manager's stored settings. The overloads then optionally replace
 * the layout rows from a caller's table. SetQuotationBoard finds each update's row through oldList
 * and aContrastList and stamps it with the current time. stop() halts the timers and waits on
 * displayResetEvent; Dispose calls stop() before saving and clearing the row and label arrays.
 */
namespace Jalnotec.UI
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Reflection;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;
    using Jalnotec.Client;
    using Jalnotec.Common;
    using Jalnotec.Messages;    
    using Jalnotec.Stocks; 

    using System.Runtime.InteropServices;


    using Analyze;


    public partial class QuotationBoardControl : System.Windows.Forms.UserControl, IGrid
    {
        /// <summary>
        /// Only Name is filled in, by the parameterless constructor, with the control's full type
        /// name string.
        /// </summary>
        private System.Reflection.AssemblyName assemblyname = new System.Reflection.AssemblyName();
        private UserDefine.ComponentManager componentmanager;
        /// <summary>
        /// Starts at DateTime.MinValue and is reset to it again at the end of the parameterless
        /// constructor.
        /// </summary>
        private System.DateTime newDataTime = System.DateTime.MinValue;
        /// <summary>
        /// Quote objects in row order. SetQuotationBoard searches it by ID and replaces the
        /// matching entry with the newer object, so the list always holds the latest instance for
        /// each ID it already contains.
        /// </summary>
        private System.Collections.ArrayList oldList = new System.Collections.ArrayList();
        /// <summary>
        /// Row slots that SetQuotationBoard fills with a quote object and its arrival time, always
        /// reached through aContrastList rather than by oldList position.
        /// </summary>
        private QuotationBoardControl.struct_QuotationBoard[] mQuotationList;
        /// <summary>
        /// Maps an oldList position to an mQuotationList slot: if the update matches oldList[3] and
        /// aContrastList[3] is 7, the data goes to mQuotationList[7].
        /// </summary>
        private int[] aContrastList;
        private int mDisplayStart;
        private int mNowDataCount;
        private System.Windows.Forms.PictureBox picEventLine;
        /// <summary>
        /// Kept between 1 and 1000 by the UserDefineCount setter.
        /// </summary>
        private int mUserDefineCount = 10;
        /// <summary>
        /// The default of 9 agrees with mDisplayEnd below, matching the DisplayCount setter's rule
        /// that the end index is the count minus one.
        /// </summary>
        private int mDisplayCount = 9;
        private int mDisplayEnd = 8;
        private int mRowHeight = 20;
        private int mControlsWidth;
        /// <summary>
        /// Set by stop(); once true, SetQuotationBoard discards every incoming update.
        /// </summary>
        private bool flagStop;
        private System.Collections.ArrayList labelEffectList = new System.Collections.ArrayList();
        private System.Collections.ArrayList labelEffectList2 = new System.Collections.ArrayList();
        /// <summary>
        /// Used as the layout table's name, so each control instance gets a uniquely named table,
        /// including when the table is copied from stored settings.
        /// </summary>
        public System.Guid GuidKey = System.Guid.NewGuid();
        private bool mUpdateAnalyzePoint = true;
        private bool stateScroll;
        /// <summary>
        /// Two columns, "name" (string) and "width" (Int32). When built by
        /// DefineDataTablePanelLayout, "name" is the primary key.
        /// </summary>
        private System.Data.DataTable mDtPanelLayout;
        public int TempUserChooseListIndex = -1;
        private string mMarket = "";
        private float mFontSize = 10f;
        /// <summary>
        /// Read once in the parameterless constructor to choose between the blinking label timer,
        /// the event line, or neither. The stored settings can overwrite it first.
        /// </summary>
        private QuotationBoardControl.EffectStyle showEffect = QuotationBoardControl.EffectStyle.Line;
        private System.String LanguageCulture = "zh-tw";
        private System.Drawing.Color colorUp = System.Drawing.Color.Red;
        private System.Drawing.Color colorEqual = System.Drawing.Color.Black;
        private System.Drawing.Color colorContent = System.Drawing.Color.Black;
        private System.Drawing.Color colorLimitUpFont = System.Drawing.Color.White;
        private System.Drawing.Color colorLimitDownFont = System.Drawing.Color.White;
        private System.Drawing.Color colorLimitUpBackGround = System.Drawing.Color.Red;
        private System.Drawing.Color colorLimitDownBackGround = System.Drawing.Color.FromArgb(0, 0, 127);
        private System.Drawing.Color colorChoosed = System.Drawing.Color.Yellow;
        private System.Drawing.Color colorChoosedFont = System.Drawing.Color.Black;
        private System.Drawing.Font titleFont = new System.Drawing.Font("Arial", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)136);
        private System.Drawing.Font contentFont = new System.Drawing.Font("Arial", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)136);
        private System.Drawing.Font numberFont = new System.Drawing.Font("Arial", 11f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)136);
        private System.Windows.Forms.Panel mPanelTitle;
        private System.ComponentModel.IContainer components;
        private UI_function fUI_function = new UI_function();
        #region *******QuotationStyle Variables*******
        /// <summary>
        /// 表格顯示樣式
        /// </summary>
        private DisplayStyles mDisplayStyle;
        /// <summary>
        /// This and the colours below are assigned by the DisplayStyle setter and then pushed onto
        /// the panels and labels by ChangeDisplayStyle.
        /// </summary>
        private System.Drawing.Image mBackgroundImage;
        private System.Drawing.Color mBackColor;
        private System.Drawing.Color titleForeColor;
        private System.Drawing.Color titleBackColor;
        private System.Drawing.Color oddForeColor;
        private System.Drawing.Color oddBackColor;
        private System.Drawing.Color evenForeColor;
        private System.Drawing.Color evenBackColor;
        private System.Drawing.Color descriptionBackColor;
        private System.Drawing.Color descriptionForeColor;
        #endregion
        /// <summary>
        /// InitializeComponent must run first, because the effect switch below touches
        /// timerLabelEffect and picEventLine, which it creates.
        /// </summary>
        public QuotationBoardControl()
        {
            this.InitializeComponent();
            this.assemblyname.Name = "Jalnotec.UI.QuotationBoardControl";
            // The field has no initializer and InitializeComponent does not set it, so this is
            // true here and the stored-settings layout is always loaded. That load may also
            // replace showEffect before the switch.
            if (this.mDtPanelLayout == null)
            {
                this.inital_mDtPanelLayout_Memory();
            }
            switch (this.showEffect)
            {
                case QuotationBoardControl.EffectStyle.Boder:
                    // 1500 ms overrides the 30000 ms interval set in InitializeComponent, so the
                    // border effect ticks every 1.5 seconds.
                    this.timerLabelEffect.Interval = 1500;
                    this.timerLabelEffect.Start();
                    this.picEventLine.Visible = false;
                    break;
                case QuotationBoardControl.EffectStyle.Line:
                    this.timerLabelEffect.Stop();
                    this.picEventLine.Visible = true;
                    break;
                case QuotationBoardControl.EffectStyle.NoEffect:
                default:                    
                    this.picEventLine.Visible = false;
                    this.timerLabelEffect.Stop();                    
                    break;
            }
            this.newDataTime = System.DateTime.MinValue;
        }
        /// <summary>
        /// Chains to the parameterless constructor, so the stored layout is loaded first. A
        /// non-null layout then replaces its rows if the schema checks pass; a null layout keeps
        /// the stored one. The size is applied last.
        /// </summary>
        public QuotationBoardControl(System.Data.DataTable layout, System.Drawing.Size size) : this()
        {
            if (layout != null)
            {
                this.inital_mDtPanelLayout_fromDatatable(layout);
            }
            this.Size = size;
        }
        /// <summary>
        /// MarketName is stored as the Market of this board.
        /// </summary>
        public QuotationBoardControl(System.Data.DataTable layout, System.Drawing.Size size, string MarketName) : this()
        {
            if (layout != null)
            {
                this.inital_mDtPanelLayout_fromDatatable(layout);
            }
            this.Size = size;
            this.Market = MarketName;
        }
        /// <summary>
        /// Validates that the incoming table has at least two columns: column 0 named "name" of
        /// type String, and column 1 named "width" of type Int32. Only then does it replace the
        /// current rows with copies of the incoming ones. On a schema mismatch it logs the
        /// accumulated message and leaves the existing layout untouched.
        /// </summary>
        private void inital_mDtPanelLayout_fromDatatable(System.Data.DataTable layout)
        {            
            try
            {
                if (layout != null)
                {
                    bool flag = true;
                    string str = "";
                    // With fewer than two columns, the Columns[1] lookup a few lines down throws.
                    // The catch then logs the exception text instead of the schema message.
                    if (layout.Columns.Count < 2)
                    {
                        flag = false;
                        str = str + "Table Schema Error";
                    }
                    if (layout.Columns[0].ColumnName != "name" || layout.Columns[0].DataType != System.Type.GetType("System.String"))
                    {
                        flag = false;
                        str = str + "Table Schema Error";
                    }
                    if (layout.Columns[1].ColumnName != "width" || layout.Columns[1].DataType != System.Type.GetType("System.Int32"))
                    {
                        flag = false;
                        str = str + "Table Schema Error";
                    }
                    // Ensures a target table exists, even when the schema check has failed.
                    if (this.mDtPanelLayout == null)
                    {
                        this.DefineDataTablePanelLayout();
                    }
                    if (flag)
                    {
                        if (this.mDtPanelLayout.Rows.Count > 0)
                        {
                            // Clearing first makes the copy a full replacement rather than a
                            // merge. If the table carries the primary key from
                            // DefineDataTablePanelLayout, a duplicate name makes Rows.Add throw;
                            // the outer catch logs it, and the rows added before the duplicate
                            // stay.
                            this.mDtPanelLayout.Rows.Clear();
                        }
                        for (int i = 0; i < layout.Rows.Count; i++)
                        {
                            System.Data.DataRow dr = this.mDtPanelLayout.NewRow();
                            // Values are copied by column position, not by column name. Columns
                            // beyond the second are ignored.
                            dr[0] = layout.Rows[i][0];
                            dr[1] = layout.Rows[i][1];
                            this.mDtPanelLayout.Rows.Add(dr);
                        }
                    }
                    else
                    {
                        Jalnotec.Common.EventLogs.WriteLine("QuotationBoardControl(...) inital_mDtPanelLayout_fromDatatable(...) : " + str);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteLine("inital_mDtPanelLayout_fromDatatable() Expception : " + ex.ToString());
            }            
        }
        /// <summary>
        /// Builds an empty keyed table, then reads the stored board setting from the component
        /// manager. If a setting exists, its fonts, type, index and effect style overwrite the
        /// field defaults. If no setting is returned, the empty table and all defaults remain.
        /// </summary>
        private void inital_mDtPanelLayout_Memory()
        {
            DefineDataTablePanelLayout();
            this.componentmanager = UserDefine.ComponentManager.obtainComponentManager();
            this.componentmanager.ReadMemorySetting();
            UserDefine.QuotationBoardControl_memory memory = this.componentmanager.GetBoardSettig();
            if (memory != null)
            {
                if (memory.datatable != null)
                {
                    // The copy keeps this control's layout edits out of the stored setting's
                    // table. Renaming it with GuidKey gives it this instance's table name.
                    System.Data.DataTable dt = memory.datatable.Copy();
                    this.mDtPanelLayout = dt;
                    this.mDtPanelLayout.TableName = GuidKey.ToString();
                }
                contentFont = memory.GetcontentFont();
                numberFont = memory.GetnumberFont();
                titleFont = memory.GettitleFont();
                type = memory.DefaultType;
                index = memory.index;
                showEffect = (EffectStyle)memory.showEffect;
            }
            // For the two listed user IDs the effect is forced to NoEffect. The value is written
            // into the setting object as well as into this control.
            if
                (memory != null &&
                (Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUserID == "1000001" ||
                Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUserID == "adm000001")
                )
            {
                memory.showEffect = UserDefine.QuotationBoardControl_memory.EffectStyle.NoEffect;
                this.showEffect = (EffectStyle)memory.showEffect;
            }
        }        
        /// <summary>
        /// Sets both stop flags so later updates are dropped, then stops all three timers. Stopping
        /// the System.Timers.Timer does not end an Elapsed handler that is already running on a
        /// pool thread. The wait below gives such work up to one second to signal.
        /// </summary>
        public void stop()
        {
            this.PauseFlag = true;
            this.flagStop = true;
            this.DebugTimer.Stop();
            this.displayTimer.Stop();                
            this.timerLabelEffect.Stop();

            Jalnotec.Common.EventLogs.WriteLine("stop() displayTimer.Stop()");
            // The event starts unsignalled. A successful WaitOne consumes the signal because it is
            // an AutoResetEvent.
            if (displayResetEvent.WaitOne(1000, false))    //等待signal , timeout = 1秒
            {
                // Restores the signal that WaitOne just consumed, so the next waiter is not
                // blocked by this call.
                displayResetEvent.Set();
            }
            else
            {
                Jalnotec.Common.EventLogs.WriteLine("stop() WaitOne() is false ");   
            }            
        }
        /// <summary>
        /// Stops the timers before the arrays are cleared, then saves settings. Each stage sits in
        /// its own try block so that a failure in one does not skip base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                this.stop();
                this.SavetoMemory(null, null);
                this.oldList.Clear();
                // Array.Clear throws on a null array. Any null array here abandons the rest of
                // this block, but the later try blocks still run.
                System.Array.Clear(this.mQuotationList, 0, this.mQuotationList.Length);
                System.Array.Clear(this.aContrastList, 0, this.aContrastList.Length);
                System.Array.Clear(this.labName, 0, this.labName.Length);
                System.Array.Clear(this.labBailBuyPrice, 0, this.labBailBuyPrice.Length);
                System.Array.Clear(this.labBailSalePrice, 0, this.labBailSalePrice.Length);
                System.Array.Clear(this.labFillPrice, 0, this.labFillPrice.Length);
                System.Array.Clear(this.labFillAmount, 0, this.labFillAmount.Length);
                System.Array.Clear(this.labUpDownPrice, 0, this.labUpDownPrice.Length);
                System.Array.Clear(this.labUpDownRange, 0, this.labUpDownRange.Length);
                System.Array.Clear(this.labBailBuySheet, 0, this.labBailBuySheet.Length);
                System.Array.Clear(this.labBailSaleSheet, 0, this.labBailSaleSheet.Length);
                System.Array.Clear(this.labFillAllAmount, 0, this.labFillAllAmount.Length);
                System.Array.Clear(this.labOpeningPrice, 0, this.labOpeningPrice.Length);
                System.Array.Clear(this.labMaxPrice, 0, this.labMaxPrice.Length);
                System.Array.Clear(this.labMinPrice, 0, this.labMinPrice.Length);
                System.Array.Clear(this.labStrikePrice, 0, this.labStrikePrice.Length);
                System.Array.Clear(this.labTime, 0, this.labTime.Length);
                System.Array.Clear(this.labSettlementPrice, 0, this.labSettlementPrice.Length);
                System.Array.Clear(this.labMandateKind, 0, this.labMandateKind.Length);
                System.Array.Clear(this.labSettingDate, 0, this.labSettingDate.Length);
                System.Array.Clear(this.labSettlementPrice, 0, this.labSettlementPrice.Length);
                System.Array.Clear(this.labOpenInterest, 0, this.labOpenInterest.Length);
                System.Array.Clear(this.labDiffTime, 0, this.labDiffTime.Length);
                System.Array.Clear(this.labAfterQuantity, 0, this.labAfterQuantity.Length);
            }
            catch (System.Exception)
            {
            }
            try
            {
                // The component container is only disposed on an explicit Dispose call, not on a
                // finalizer pass.
                if (disposing && this.components != null)
                {                    
                    this.components.Dispose();
                }
            }            
            catch (System.Exception)
            {
            }
            try
            {
                base.Dispose(disposing);
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Creates an empty layout table named with GuidKey and makes "name" the primary key. This
        /// lets rows be found by column name and makes a second row with the same name rejected.
        /// </summary>
        private void DefineDataTablePanelLayout()
        {
            this.mDtPanelLayout = new System.Data.DataTable(this.GuidKey.ToString());
            this.mDtPanelLayout.Columns.Add("name", System.Type.GetType("System.String"));
            this.mDtPanelLayout.Columns.Add("width", System.Type.GetType("System.Int32"));
            System.Data.DataColumn[] dc = new System.Data.DataColumn[]
            {
                 this.mDtPanelLayout.Columns[0]
            };
            this.mDtPanelLayout.PrimaryKey = dc;
        }
        /// <summary>
        /// Creates the timers and helper picture boxes. displayTimer is a System.Timers.Timer with
        /// a 50 ms interval; with no SynchronizingObject, its Elapsed handler runs on a pool
        /// thread, and it starts disabled. DebugTimer ticks every 300000 ms (five minutes).
        /// timerLabelEffect defaults to 30000 ms, and the constructor may change it. The drag
        /// helper boxes start hidden at zero size. picEventLine is one pixel high and takes the
        /// control's width at the moment this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tTip = new System.Windows.Forms.ToolTip(this.components);
            this.picboxResize = new System.Windows.Forms.PictureBox();
            this.timerLabelEffect = new System.Windows.Forms.Timer();
            this.displayTimer = new System.Timers.Timer();
            this.DebugTimer = new System.Windows.Forms.Timer();
            this.contextMenuPanel = new System.Windows.Forms.ContextMenu();
            this.picboxDragLocal = new System.Windows.Forms.PictureBox();
            this.picboxSource = new System.Windows.Forms.PictureBox();
            this.picboxOver = new System.Windows.Forms.PictureBox();
            this.picEventLine = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.displayTimer)).BeginInit();
            this.SuspendLayout();
            // 
            // displayTimer
            // 
            this.displayTimer.Enabled = false;
            this.displayTimer.Interval = 50;
            this.displayTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.displayTimer_Elapsed);
            // 
            // DebugTimer
            // 
            this.DebugTimer.Interval = 300000;
            this.DebugTimer.Enabled = false;
            this.DebugTimer.Tick += new System.EventHandler(this.DebugTimer_Tick);
            // 
            // picboxResize
            // 
            this.picboxResize.Location = new System.Drawing.Point(0, 0);
            this.picboxResize.Name = "picboxResize";
            this.picboxResize.Size = new System.Drawing.Size(1, 500);
            this.picboxResize.TabIndex = 1;
            this.picboxResize.TabStop = false;
            this.picboxResize.Visible = false;
            // 
            // timerLabelEffect
            // 
            this.timerLabelEffect.Enabled = false;
            this.timerLabelEffect.Interval = 30000;
            this.timerLabelEffect.Tick += new System.EventHandler(this.timerLabelEffect_Tick);
            // 
            // contextMenuPanel
            // 
            this.contextMenuPanel.Popup += new System.EventHandler(this.contextMenuPanel_Popup);
            //
            // picboxDragLocal
            //
            this.picboxDragLocal.Location = new System.Drawing.Point(384, 128);
            this.picboxDragLocal.Name = "picboxDrag";
            this.picboxDragLocal.Size = new System.Drawing.Size(0, 0);
            this.picboxDragLocal.TabIndex = 2;
            this.picboxDragLocal.TabStop = false;
            this.picboxDragLocal.Visible = false;
            this.picboxDragLocal.Paint += new System.Windows.Forms.PaintEventHandler(this.picboxDragLocal_Paint);
            // 
            // picboxSource
            // 
            this.picboxSource.Location = new System.Drawing.Point(352, 86);
            this.picboxSource.Name = "picboxSource";
            this.picboxSource.Size = new System.Drawing.Size(0, 0);
            this.picboxSource.TabIndex = 3;
            this.picboxSource.TabStop = false;
            this.picboxSource.Visible = false;
            this.picboxSource.Paint += new System.Windows.Forms.PaintEventHandler(this.picboxSource_Paint);
            // 
            // picboxOver
            // 
            this.picboxOver.Location = new System.Drawing.Point(256, 88);
            this.picboxOver.Name = "picboxOver";
            this.picboxOver.Size = new System.Drawing.Size(0, 0);
            this.picboxOver.TabIndex = 4;
            this.picboxOver.TabStop = false;
            this.picboxOver.Visible = false;
            this.picboxOver.Paint += new System.Windows.Forms.PaintEventHandler(this.picboxOver_Paint);
            //
            // picEventLine
            //
            this.picEventLine.Location = new System.Drawing.Point(0,0);
            this.picEventLine.Name = "picEventLine";
            this.picEventLine.Size = new System.Drawing.Size(this.Width, 1);
            this.picEventLine.TabIndex = 5;
            this.picEventLine.TabStop = false;
            this.picEventLine.Paint += new System.Windows.Forms.PaintEventHandler(this.picEventLine_Paint);
            this.picEventLine.Visible = true;
            // 
            // QuotationBoardControl
            // 
            this.ContextMenu = this.contextMenuPanel;
            this.Controls.Add(this.picboxOver);
            this.Controls.Add(this.picboxSource);
            this.Controls.Add(this.picboxDragLocal);
            this.Controls.Add(this.picboxResize);
            this.Controls.Add(this.picEventLine);
            this.Name = "QuotationBoardControl";
            this.Size = new System.Drawing.Size(800, 300);
            this.Resize += new System.EventHandler(this.QuotationBoardControl_Resize);
            this.Load += new System.EventHandler(this.QuotationBoardControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.displayTimer)).EndInit();
            
            this.ResumeLayout(false);
        }
        #region ************* 屬性 *********************
        public string Market
        {
            get
            {
                return this.mMarket;
            }
            set
            {
                this.mMarket = value;
            }
        }
        /// <summary>
        /// Out-of-range values are clamped, not rejected: 0 becomes 1 and 5000 becomes 1000.
        /// </summary>
        public int UserDefineCount
        {
            get
            {
                return this.mUserDefineCount;
            }
            set
            {
                if (value > 1000)
                {
                    this.mUserDefineCount = 1000;
                    return;
                }
                if (value < 1)
                {
                    this.mUserDefineCount = 1;
                    return;
                }
                this.mUserDefineCount = value;
            }
        }
        /// <summary>
        /// Keeps mDisplayEnd equal to the count minus one, so 9 gives 8. Nothing is validated, so 0
        /// gives an end index of -1.
        /// </summary>
        public int DisplayCount
        {
            get
            {
                return this.mDisplayCount;
            }
            set
            {
                this.mDisplayCount = value;
                this.mDisplayEnd = this.mDisplayCount - 1;
            }
        }
        /// <summary>
        /// Returns the live table, not a copy, so a caller's changes alter this control's layout
        /// directly.
        /// </summary>
        public System.Data.DataTable PanelLayout
        {
            get
            {
                return this.mDtPanelLayout;
            }
        }
        public System.Windows.Forms.Panel PanelTitle
        {
            get
            {
                return this.mPanelTitle;
            }
            set
            {
                this.mPanelTitle = value;
            }
        }
        #region *************表格顯示樣式 Style ***************
        /// <summary>
        /// 表格顯示樣式
        /// </summary>
        public DisplayStyles DisplayStyle
        {
            get
            {
                return mDisplayStyle;
            }
            // Young and BlackWhite overwrite the full colour set; Young also loads a title
            // background image from an embedded resource. Any other value keeps the colours from
            // the previous style. ChangeDisplayStyle runs in every case, so the current colours
            // are reapplied.
            set
            {
                mDisplayStyle = value;
                switch (value)
                {                    
                    case DisplayStyles.Young:
                        mBackgroundImage = System.Drawing.Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("Jalnotec.UI.QuotationBoardTitleBackground.gif"));
                        mBackColor = Color.White;
                        colorDown = Color.FromArgb(0, 178, 0);
                        colorUp = Color.Red;
                        colorEqual = Color.White;
                        colorContent = Color.White;
                        colorChoosed = Color.Gray;
                        titleForeColor = Color.White;
                        titleBackColor = Color.Blue;
                        oddForeColor = Color.FromArgb(153, 0, 102);
                        oddBackColor = Color.White;
                        evenForeColor = Color.Black;
                        evenBackColor = Color.FromArgb(255, 255, 204);
                        descriptionForeColor = Color.Black;
                        descriptionBackColor = Color.FromArgb(223, 243, 255);
                        break;
                    case DisplayStyles.BlackWhite:
                        mBackgroundImage = null;
                        mBackColor = Color.White;
                        colorDown = Color.FromArgb(0, 178, 0);
                        colorUp = Color.Red;
                        colorEqual = Color.White;
                        colorContent = Color.White;
                        colorChoosed = Color.Gray;
                        titleForeColor = Color.White;
                        titleBackColor = Color.Blue;
                        oddForeColor = Color.White;
                        oddBackColor = Color.Black;
                        evenForeColor = Color.White;
                        evenBackColor = Color.Black;
                        descriptionForeColor = Color.White;
                        descriptionBackColor = Color.Black;
                        break;
                    case DisplayStyles.BlueWhite:
                        break;
                }                
                ChangeDisplayStyle();
            }
        }
        /// <summary>
        /// 使用顯示器染色
        /// </summary>
        private void ChangeDisplayStyle()
        {
            // Only direct child Panels are recoloured. The helper picture boxes and other
            // non-panel children are skipped.
            for (int iPanel = 0; iPanel < this.Controls.Count; iPanel++)
            {
                if (this.Controls[iPanel] is Panel)
                {                    
                    this.Controls[iPanel].BackColor = this.mBackColor;
                    // The index counts every child control, not just labels. A non-label child
                    // therefore still shifts the title position and the odd/even parity of the
                    // labels after it.
                    for (int iLabel = 0; iLabel < this.Controls[iPanel].Controls.Count; iLabel++)
                    {
                        if (this.Controls[iPanel].Controls[iLabel] is Label)
                        {                            
                            // The first child of each panel is treated as the column header and
                            // gets the title colours plus the style's background image, which may
                            // be null.
                            if (iLabel == 0)    //Title
                            {
                                this.Controls[iPanel].Controls[iLabel].ForeColor = this.titleForeColor;
                                this.Controls[iPanel].Controls[iLabel].BackColor = this.titleBackColor;
                                this.Controls[iPanel].Controls[iLabel].BackgroundImage = mBackgroundImage;
                            }                            
                            else if (this.Controls[iPanel].Name == "Name")
                            {
                                // In the panel named "Name", every non-header label uses the
                                // description colours instead of alternating.
                                this.Controls[iPanel].Controls[iLabel].ForeColor = this.descriptionForeColor;
                                this.Controls[iPanel].Controls[iLabel].BackColor = this.descriptionBackColor;
                            }
                            else
                            {
                                // Rows alternate by child index: index 1 gets the odd colours, 2
                                // the even, 3 the odd again.
                                if (iLabel % 2 == 1)
                                {
                                    this.Controls[iPanel].Controls[iLabel].ForeColor = this.oddForeColor;
                                    this.Controls[iPanel].Controls[iLabel].BackColor = this.oddBackColor;
                                }
                                else    //even
                                {
                                    this.Controls[iPanel].Controls[iLabel].ForeColor = this.evenForeColor;
                                    this.Controls[iPanel].Controls[iLabel].BackColor = this.evenBackColor;
                                }
                            }

                            // The applied colours are recorded in the label's Tag as a
                            // LabelColorQuotation. A Tag of any other type is replaced; an
                            // existing LabelColorQuotation is updated in place.
                            Control ctrlLabel = this.Controls[iPanel].Controls[iLabel];
                            if (ctrlLabel.Tag == null || !(ctrlLabel.Tag is LabelColorQuotation))
                            {
                                ctrlLabel.Tag = new LabelColorQuotation(this.Controls[iPanel].Controls[iLabel].ForeColor, this.Controls[iPanel].Controls[iLabel].BackColor, null);
                            }
                            else
                            {
                                ((LabelColorQuotation)ctrlLabel.Tag).BackColor = ctrlLabel.BackColor;
                                ((LabelColorQuotation)ctrlLabel.Tag).ForeColor = ctrlLabel.ForeColor;
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Applies one quote update. A null update, or any update after stop(), is ignored.
        /// Otherwise oldList is searched linearly for an entry with the same non-null ID; an ID not
        /// already in the list is dropped. A match replaces that entry, and the update is stored
        /// with the current time in the slot that aContrastList maps to. No labels are touched
        /// here, and exceptions are only logged.
        /// </summary>
        public void SetQuotationBoard(Jalnotec.Stocks.QuotationBoard info)
        {
            if (info == null)
            {
                return;
            }
            try
            {
                if (this.flagStop)
                {
                    return;
                }

                int num = -1;
                for (int i = 0; i < this.oldList.Count; i++)
                {
                    Jalnotec.Stocks.QuotationBoard quotationBoard = (Jalnotec.Stocks.QuotationBoard)this.oldList[i];
                    if (quotationBoard.ID != null && quotationBoard.ID == info.ID)
                    {
                        num = i;
                        this.oldList[i] = info;
                        break;
                    }
                }
                if (num == -1)
                {
                    return;
                }
                // Converts the oldList position into the display slot: position 2 with
                // aContrastList[2] equal to 5 writes mQuotationList[5].
                num = this.aContrastList[num];
                this.mQuotationList[num].info = info;
                this.mQuotationList[num].dataTime = System.DateTime.Now;

            }
            catch (System.Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteLine("SetQuotationBoard() : " + ex.Message);
            }
        }
        
        private System.Windows.Forms.PictureBox picboxResize;
        private System.Windows.Forms.Panel panelName;
        private System.Windows.Forms.Panel panelBailBuyPrice;
        private System.Windows.Forms.Panel panelBailSalePrice;
        private System.Windows.Forms.Panel panelFillPrice;
        private System.Windows.Forms.Panel panelFillAmount;
        private System.Windows.Forms.Panel panelUpDownPrice;
        private System.Windows.Forms.Panel panelUpDownRange;
        private System.Windows.Forms.Panel panelBailBuySheet;
        private System.Windows.Forms.Panel panelBailSaleSheet;
        private System.Windows.Forms.Panel panelFillAllAmount;
        private System.Windows.Forms.Panel panelOpeningPrice;
        private System.Windows.Forms.Panel panelMaxPrice;
        private System.Windows.Forms.Panel panelMinPrice;
        private System.Windows.Forms.Panel panelTime;
        private System.Windows.Forms.Panel panelStrikePrice;
        private System.Windows.Forms.Panel panelMandateKind;
        private System.Windows.Forms.Panel panelSettingDate;
        private System.Windows.Forms.Panel panelSettlementPrice;
        private System.Windows.Forms.Panel panelOpenInterest;
        private System.Windows.Forms.Panel panelDiffTime;
        private System.Windows.Forms.Panel panelAfterQuantity;
        /// <summary>
        /// One label array per column. Dispose clears the elements of each array.
        /// </summary>
        private System.Windows.Forms.Label[] labName;
        private System.Windows.Forms.Label[] labBailBuyPrice;
        private System.Windows.Forms.Label[] labBailSalePrice;
        private System.Windows.Forms.Label[] labFillPrice;
        private System.Windows.Forms.Label[] labFillAmount;
        private System.Windows.Forms.Label[] labUpDownPrice;
        private System.Windows.Forms.Label[] labUpDownRange;
        private System.Windows.Forms.Label[] labBailBuySheet;
        private System.Windows.Forms.Label[] labBailSaleSheet;
        private System.Windows.Forms.Label[] labFillAllAmount;
        private System.Windows.Forms.Label[] labOpeningPrice;
        private System.Windows.Forms.Label[] labMaxPrice;
        private System.Windows.Forms.Label[] labMinPrice;
        private System.Windows.Forms.Label[] labTime;
        private System.Windows.Forms.Label[] labStrikePrice;
        private System.Windows.Forms.Label[] labMandateKind;
        private System.Windows.Forms.Label[] labSettingDate;
        private System.Windows.Forms.Label[] labSettlementPrice;
        private System.Windows.Forms.Label[] labOpenInterest;
        private System.Windows.Forms.Label[] labDiffTime;
        private System.Windows.Forms.Label[] labAfterQuantity;        
        private System.Windows.Forms.ToolTip tTip;
        private System.Windows.Forms.Timer timerLabelEffect;
        /// <summary>
        /// Unlike the two Windows Forms timers, this timer raises Elapsed on a thread-pool thread.
        /// </summary>
        private System.Timers.Timer displayTimer;
        private System.Windows.Forms.Timer DebugTimer;   
        /// <summary>
        /// 右鍵功能表
        /// </summary>
        private System.Windows.Forms.ContextMenu contextMenuPanel;
        private System.Windows.Forms.MenuItem miSetupColumn;
        /// <summary>
        /// 拖曳外觀
        /// </summary>                
        private System.Windows.Forms.PictureBox picboxOver;
        private System.Windows.Forms.PictureBox picboxSource;
        private System.Windows.Forms.PictureBox picboxDrag;
        private System.Windows.Forms.PictureBox picboxDragLocal;
        private System.Drawing.Bitmap bitmapDrag;
        /// <summary>
        /// 滑鼠X座標
        /// </summary>
        private int mouseX = 0;
        /// <summary>
        /// 翻頁方向
        /// </summary>
        private int goWhere = 0;
        /// <summary>
        /// 要要顯示的欄
        /// </summary>
        private int moveColumn = 0;
        /// <summary>
        /// 所移動的欄
        /// </summary>
        private int movedColumn = 0;
        /// <summary>
        /// 子板塊指標
        /// </summary>
        private Jalnotec.Stocks.QuotationBoard CurrentQuotationBoard = null;
        /// <summary>
        /// 子板塊指標
        /// </summary>
        private Label CurrentLabel = null;
        /// <summary>
        /// 設定欄位索引
        /// </summary>
        public int ChooseList = 0;

        #region 界面
        private System.Windows.Forms.Form AlarmForm = null;
        /// <summary>
        /// This field and type are loaded from the stored board setting in
        /// inital_mDtPanelLayout_Memory.
        /// </summary>
        public int index;
        public UserDefine.QuotationBoardControl_memory.IndexbyType type;
        private int GoBackLabelEffect_error_counter = 0;
        public event QuotationBoardControl.LabelChooseHandler LabelChooseEvent;
        public event QuotationBoardControl.LabelChooseHandler OrderBoxEvent;
        public event QuotationBoardControl.UpdateAlarmHandler UpdateAlarmEvent;
        public event QuotationBoardControl.LoadCompleteHandler LoadCompleteEvent;
        public event QuotationBoardControl.ChangeFontSizeHandler ChangeFontEvent;
        private System.Windows.Forms.MenuItem item_market;
        private System.Windows.Forms.MenuItem item_commodity;
        #endregion

        public bool LoadCompleted = false;
        /// <summary>
        /// stop() waits on this for up to one second and re-signals it after a successful wait.
        /// </summary>
        private System.Threading.AutoResetEvent displayResetEvent = new System.Threading.AutoResetEvent(false);//用來實作執行緒之間的通知。
        /// <summary>
        /// Set alongside flagStop in stop().
        /// </summary>
        private bool PauseFlag = false;
        private System.Drawing.Rectangle dragBoxFromMouseDown;

        private System.Windows.Forms.MouseButtons MouseDownButton;
        private System.Windows.Forms.HScrollBar hsBar = new System.Windows.Forms.HScrollBar();
        private System.Windows.Forms.VScrollBar vsBar = new System.Windows.Forms.VScrollBar();

        private System.Windows.Forms.Cursor DragDropCursor;
        private System.Drawing.Point pDragDrop_orginalPos = new System.Drawing.Point(0, 0);
        private bool isDragDroping = false;

        public bool RowCountResized = false;
        private bool pre_isMini = false;
        public bool Hot = false;

        private bool ispicEventLinePainted = false;        //picEventLine是否已經第一次畫
        private int picEventLine_onpaint_counter = 0;   //進入Paint()的次數，初始值為0

        private bool isDisplayTimerRunning = false;                                 //為了防止displayTimer閃爍
        private int displayTimerDisableCounter = 0;

        #region ************* 顯色 *********************
        /// <summary>
        /// Unlike colorUp, this has no initializer, so it starts as Color.Empty. The Young and
        /// BlackWhite styles set it to RGB(0, 178, 0).
        /// </summary>
        private System.Drawing.Color colorDown;
        #endregion
    }
}
