/*
 * Shows a borderless, always-on-top popup near the screen edge that slides open, waits and then
 * fades out. It draws a title and wrapped text over a background image chosen by company name.
 * Notify prepares and shows the form, then starts a System.Timers.Timer whose Elapsed handler
 * moves each tick onto the form's thread to run invokeEffect. Each tick first grows the form by 10
 * pixels, then counts down mStayTime ticks, then lowers opacity by 0.1. When opacity reaches zero
 * the timer is disabled and the form is closed, and a click on the form closes and disposes it at
 * any time.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using Jalnotec.Common;
using Jalnotec.Client;

namespace Jalnotec.UI
{
    public class EventMessageBox : System.ComponentModel.Component
    {
        /// <summary>
        /// Values are cast to int and stored in mSystemTaskDock; Notify tests only for Bottom, and
        /// every other value takes the placement anchored to the working area's right and bottom
        /// edges.
        /// </summary>
        enum TaskBarLocation { Bottom, Top, Left, Right }

        /// <summary>
        /// These defaults hold unless the company is capital, which sets 265 by 118. The height
        /// also sets how far each popup is stacked using count, and it is the limit of the grow
        /// animation.
        /// </summary>
        private int mFormWidth = 300;
        private int mFormHeight = 75;
        int mSystemTaskDock; // 工作列在哪個地方
        int mFormLeft;
        int mFormTop;
        int mFormMinHeight;
        /// <summary>
        /// A single form instance is created with the component and reused by every Notify call.
        /// </summary>
        private Form frm = new Form();
        private System.Drawing.Font inFont = new System.Drawing.Font("新細明體", (float)10, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
        private SolidBrush drawBrush = new SolidBrush(Color.WhiteSmoke);
        private Image backImage;
        private System.Timers.Timer timerEffect;

        string mInFormText = "";
        string mInFormTitle = "";
        /// <summary>
        /// Total milliseconds the popup stays fully open. Notify divides it by the timer interval
        /// to get a tick count: 6000 / 100 = 60 ticks with the default System.Timers.Timer
        /// interval, or 6000 / 30 = 200 ticks for capital.
        /// </summary>
        int mStayTimeSec = 6000;
        /// <summary>
        /// Remaining stay ticks, decremented once per timer tick by invokeEffect after the grow
        /// phase ends.
        /// </summary>
        int mStayTime;

        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.Container components;

        public EventMessageBox(System.ComponentModel.IContainer container)
        {
            ///
            /// 需要 Windows.Forms 撰寫表單的支援
            ///
            container.Add(this);
            // InitializeComponent must run first because it creates timerEffect, which
            // InitializeVariable changes in the capital case.
            InitializeComponent();
            InitializeVariable();
            InitializeEvent();
        }
        public EventMessageBox():base()
        {
            ///
            /// 需要 Windows.Forms 撰寫表單的支援
            ///
            InitializeComponent();
            InitializeVariable();
            // The Paint and Click handlers are wired here and in the container constructor.
            InitializeEvent();
        }

        void InitializeVariable()
        {
            // The taskbar side is read once, at construction, so a later move of the taskbar is
            // not seen by Notify.
            mSystemTaskDock = getPreferredLocation();
            #region 判斷訊息視窗的背景圖片 & 視窗大小
            // The comparison ignores case through ToLower. A name that matches no case leaves
            // backImage null, so the form shows only its white background at the 300 by 75 size.
            switch (CompanyInfo.CompanyName.ToLower())
            {
                case "rensaren":
                    {
                        Bitmap bm = new Bitmap(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("Jalnotec.UI.EventMessageBox.gif")));
                        bm.MakeTransparent(Color.White);
                        backImage = bm;
                        break;
                    }
                case "wealth":
                    {
                        Bitmap bm = new Bitmap(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("Jalnotec.UI.EventMessageBox.gif")));
                        bm.MakeTransparent(Color.White);
                        backImage = bm;
                        break;
                    }
                case "capital":
                    {
                        Bitmap bm = new Bitmap(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("Jalnotec.UI.EventMessageBox-capital.gif")));
                        bm.MakeTransparent(Color.White);
                        backImage = bm;
                        mFormWidth = 265;
                        mFormHeight = 118;
                        // A shorter interval makes both the grow and fade steps run faster, while
                        // the stay still comes out near six seconds because Notify divides by this
                        // value.
                        timerEffect.Interval = 30;
                        break;
                    }
            }
            #endregion
            // Both offsets keep a 5-pixel margin from the working-area edge, e.g. 1920 - 300 - 5 =
            // 1615.
            mFormLeft = System.Windows.Forms.SystemInformation.WorkingArea.Width - mFormWidth - 5;
            mFormTop = System.Windows.Forms.SystemInformation.WorkingArea.Height - mFormHeight - 5;
        }
        void InitializeEvent()
        {
            frm.Paint += new PaintEventHandler(frm_Paint);
            frm.Click += new EventHandler(frm_Click);
        }
        #region Component Designer generated code

        private delegate void invokeEffect_Handler();
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The timer is stopped before disposal so no further Elapsed tick touches the form.
            timerEffect.Enabled = false;
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            };
            base.Dispose(disposing);
        }
        invokeEffect_Handler invokeEffect_Delegate;
        private void InitializeComponent()
        {
            this.timerEffect = new System.Timers.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.timerEffect)).BeginInit();
            this.timerEffect.Elapsed += new System.Timers.ElapsedEventHandler(this.timerEffect_Elapsed);
            ((System.ComponentModel.ISupportInitialize)(this.timerEffect)).EndInit();

        }
        #endregion
        /// <summary>
        /// Find the preferred locataion of the system taskbar.
        /// </summary>
        /// <returns>The location of the taskbar on screen.</returns>
        private int getPreferredLocation()
        {
            // A working area that starts at the origin and is at most 10 pixels narrower than the
            // primary screen means the taskbar is at the bottom, e.g. 1920 - 1920 = 0. At 1920 -
            // 1860 = 60 the later checks both fail and the method returns Right.
            if (System.Windows.Forms.SystemInformation.WorkingArea.Top == 0 &&
                System.Windows.Forms.SystemInformation.WorkingArea.Left == 0)
            {
                //Taskbar is somewhere along the bottom
                if (System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width -
                    System.Windows.Forms.SystemInformation.WorkingArea.Width  <= 10)
                {
                    //Taskbar is along the bottom.
                    return (int)(TaskBarLocation.Bottom);
                }
            }
            if (System.Windows.Forms.SystemInformation.WorkingArea.Left == 0 &&
                System.Windows.Forms.SystemInformation.WorkingArea.Top != 0)
            {
                //The taskbar is along the top of the screen
                return (int)(TaskBarLocation.Top);
            }
            if (System.Windows.Forms.SystemInformation.WorkingArea.Left != 0 &&
                System.Windows.Forms.SystemInformation.WorkingArea.Top == 0)
            {
                //The taskbar is on the left of the screen
                return (int)(TaskBarLocation.Left);
            }
            else
            {
                return (int)(TaskBarLocation.Right);
            }
        }

        public void Notify(string inTitle, string inText, int count)
        {
            // A null title or text is treated as a request to close, so the form is closed and
            // disposed instead of shown.
            if (inTitle == null || inText == null)
            {
                frm.Close();
                frm.Dispose();
                return;
            }
            // Puts a backslash marker every 23 characters; frm_Paint splits on it to draw separate
            // lines.
            mInFormText = ChangeRow(inText, 23, "\\");
            mInFormTitle = inTitle;

            //set size to 0, is because do effect to increate window height
            frm.Size = new Size(mFormWidth, 0);
            // Records the height the form actually has after the zero-height request, since
            // invokeEffect grows from whatever height it ends up with.
            mFormMinHeight = frm.Height;

            frm.ControlBox = false;
            frm.MinimizeBox = false;
            frm.MaximizeBox = false;

            frm.StartPosition = FormStartPosition.Manual;
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.ShowInTaskbar = false;
            // 讓背景透明化
            frm.AllowTransparency = true;
            frm.Opacity = 1;

            frm.BackColor = Color.White;
            frm.BackgroundImage = backImage;

            frm.TopLevel = true;
            frm.TopMost = true;
            frm.TransparencyKey = Color.FromArgb(0);
            if (mSystemTaskDock == (int)TaskBarLocation.Bottom)
            {
                // This is the position when the taskbar is at the bottom. For a
                // working-area height of 1040, a form height of 75 and count 2, y = 1040 - 150 -
                // 30 = 860.
                frm.Location = new Point(mFormLeft, System.Windows.Forms.SystemInformation.WorkingArea.Height - (mFormHeight * count ) - 30);
            }
            else
            {
                // Other taskbar positions anchor to the working area's right and bottom edges,
                // which takes in any top or left offset. For a bottom edge of 1080, height 75 and
                // count 1, y = 1080 - 75 - 30 = 975.
                frm.Location = new Point(System.Windows.Forms.SystemInformation.WorkingArea.Right - mFormWidth - 5, System.Windows.Forms.SystemInformation.WorkingArea.Bottom - (mFormHeight * count ) - 30);
            }
            // The delegate must exist before the timer starts, because every Elapsed tick invokes
            // it.
            invokeEffect_Delegate = new invokeEffect_Handler(invokeEffect);
            frm.Show();
            // Integer division drops any remainder of the stay time.
            mStayTime = (int)(mStayTimeSec / timerEffect.Interval);
            timerEffect.Enabled = true;
        }
        /// <summary>
        /// Inserts Sign before the character at index TextNum and before every later index that is
        /// a multiple of TextNum. For 50 characters and TextNum 23, markers go before indices 23
        /// and 46, giving pieces of 23, 23 and 4 characters. Null input returns null and empty
        /// input returns an empty string. A TextNum of zero makes the modulo throw on the second
        /// character, and the catch then returns null.
        /// </summary>
        public string ChangeRow(string SourceText, int TextNum, string Sign)
        {
            int TextLenght = SourceText == null ? 0 : SourceText.Length;
            System.Text.StringBuilder ChangedText = new System.Text.StringBuilder();

            if (SourceText == null)
                return null;
            try
            {
                #region 處理換行
                for (int i = 0; i < TextLenght; i++)
                {
                    if (i < TextNum)
                    {
                        ChangedText.Append(SourceText[i]);
                    }
                    else if (i == TextNum || i % TextNum == 0)
                    {
                        ChangedText.Append(Sign + SourceText[i]);
                    }
                    else
                        ChangedText.Append(SourceText[i]);

                }
                #endregion

                return ChangedText.ToString();

            }
            catch (System.Exception e)
            {
                return null;
            }
        }

        private void frm_Paint(object sender, PaintEventArgs e)
        {
            // Splits on the markers added by ChangeRow; a backslash already in the text also
            // splits there.
            string[] mySplitText = mInFormText.Split(new char[1] { '\\' });
            #region 繪出圖片對應的文字
            float x = 25;
            float y = 60;
            float z = 0;
            if (CompanyInfo.CompanyName.ToLower() == "capital")
            {
                // The shared brush keeps this dark colour for every later paint.
                drawBrush.Color = Color.FromArgb(10, 10, 10);
                e.Graphics.DrawString(mInFormTitle, inFont, drawBrush, 25, 45);
                foreach (String orderText in mySplitText)
                {
                    e.Graphics.DrawString(orderText, inFont, drawBrush, x, y + z);
                    z += (float)15.0;
                }
            }
            else
            {
                // Other companies draw title and text 50 pixels further right. The pieces are
                // joined without separators, so the text appears as one run with the markers
                // removed.
                e.Graphics.DrawString(mInFormTitle, inFont, drawBrush, x + 50, 30);
                e.Graphics.DrawString(string.Concat(mySplitText), inFont, drawBrush, x + 50, 45);
            }
            #endregion
        }
        private void frm_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A click also disposes the form, and any exception from closing is ignored.
                frm.Close();
                frm.Dispose();
            }
            catch (System.Exception es)
            {
            }
        }
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so when needed the animation
        /// step is moved to the form's thread with Invoke.
        /// </summary>
        private void timerEffect_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (frm.InvokeRequired)
                {
                    frm.Invoke(invokeEffect_Delegate);
                }
                else
                {
                    invokeEffect();
                }
                //// (達到目標刻度時)
                if (timerEffect.Enabled == false)
                {
                    frm.Close();
                }
            }
            catch (System.Exception es)
            {
            }
        }
        /// <summary>
        /// Runs three phases, chosen from the form's height, mStayTime and opacity. With
        /// mFormHeight 75 and a start height of 0, the form grows 10 pixels per tick and moves its
        /// top up by 10 so the bottom edge stays put. Growth ends after 8 ticks, at 80, which
        /// exceeds 75. Then mStayTime counts down to zero, and opacity falls 0.1 per tick, about 10
        /// ticks, until it is no longer above zero.
        /// </summary>
        private void invokeEffect()
        {
            #region (高度控制)
            if (frm.Height >= 0 && frm.Height <= mFormHeight)
            {
                frm.Height += 10;
                frm.Top -= 10;

                return;
            }
            else
            {
                if (mStayTime > 0)
                {
                    mStayTime--;
                }
                else
                {
                    //(淡出特效)
                    if (frm.Opacity > 0) frm.Opacity -= 0.1;
                    else
                        timerEffect.Enabled = false;
                }
            }
            #endregion
        }
    }
}
