/*
 * Shows a borderless, topmost popup with no taskbar entry that first displays a text message over
 * a background image, then plays five embedded images as a short animation and closes itself. One
 * timer drives the whole sequence. Load starts it with a 10-second delay, each tick swaps in the
 * next image and advances DisplayCount, and the tick after the last image closes the form.
 * DisplayCount also decides whether OnPaint draws the text, so the text is visible only before the
 * first image appears. A click cuts short the wait that is pending.
 */
namespace Leader
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.Timers;
    using System.Windows.Forms;

    public class HelpTextForm : Form
    {
        private Container components = null;
        private Font drFont = new Font("新細明體", 10f, FontStyle.Bold, GraphicsUnit.Point, 0x88);
        private string helpText = "";
        private Bitmap[] Imglist = new Bitmap[5];
        /// <summary>
        /// Index of the next image to show: 0 is the text stage, and reaching Imglist.Length means
        /// the animation is over and the next tick closes the form.
        /// </summary>
        private int DisplayCount = 0;
        private SolidBrush sBursh = new SolidBrush(Color.Blue);
        private System.Timers.Timer timerAnti;

        public HelpTextForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void HelpTextForm_Click(object sender, EventArgs e)
        {
            // Changing Interval restarts the countdown, so the next tick fires almost at once.
            // That tick sets the interval back to 700 ms, so one click skips only one wait.
            this.timerAnti.Interval = 1.0;
            this.timerAnti.Enabled = true;
        }

        private void HelpTextForm_Load(object sender, EventArgs e)
        {
            try
            {
                Bitmap background = new Bitmap(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("Leader.UpdateBackground.gif")));
                // Black is made transparent in the image and is also the form's TransparencyKey,
                // so the image's non-black shape is all that shows of the window.
                background.MakeTransparent(Color.Black);
                this.BackgroundImage = background;
                this.Imglist[0] = new Bitmap(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("Leader.UpdateBackground001.jpg")));
                this.Imglist[1] = new Bitmap(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("Leader.UpdateBackground002.jpg")));
                this.Imglist[2] = new Bitmap(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("Leader.UpdateBackground003.jpg")));
                this.Imglist[3] = new Bitmap(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("Leader.UpdateBackground004.jpg")));
                this.Imglist[4] = new Bitmap(Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("Leader.UpdateBackground005.jpg")));
            }
            catch (Exception exception)
            {
                // A failed load is only traced. Images that were not loaded stay null, and their
                // frame simply clears the background.
                Debug.WriteLine("HelpTextForm_Load:" + exception.Message);
            }
            // Timing trace: the text shows for 10 s, images appear at 10, 10.7, 11.4, 12.1 and
            // 12.8 s, and the form closes at 13.5 s.
            this.timerAnti.Interval = 10000.0;
            this.timerAnti.Start();
        }

        /// <summary>
        /// SynchronizingObject = this raises Elapsed on the UI thread, which the tick handler
        /// relies on because it changes BackgroundImage and calls Close.
        /// </summary>
        private void InitializeComponent()
        {
            this.timerAnti = new System.Timers.Timer();
            this.timerAnti.BeginInit();
            this.timerAnti.Interval = 10000.0;
            this.timerAnti.SynchronizingObject = this;
            this.timerAnti.Elapsed += new ElapsedEventHandler(this.timerAnti_Elapsed);
            base.AutoScale = false;
            base.AutoScaleBaseSize = new Size(5, 15);
            base.ClientSize = new Size(0x222, 0x8f);
            base.ControlBox = false;
            base.FormBorderStyle = FormBorderStyle.None;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "HelpTextForm";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "HelpTextForm";
            base.TopMost = true;
            base.TransparencyKey = Color.Black;
            base.Click += new EventHandler(this.HelpTextForm_Click);
            base.Load += new EventHandler(this.HelpTextForm_Load);
            this.timerAnti.EndInit();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.DisplayCount == 0)
            {
                e.Graphics.DrawString(this.helpText, this.drFont, this.sBursh, 20f, 40f);
            }
        }

        public void SetHelpText(string text)
        {
            this.helpText = text;
            // Refresh repaints at once, but the new text shows only while DisplayCount is still 0.
            this.Refresh();
        }

        private void timerAnti_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.Imglist.Length == this.DisplayCount)
            {
                this.timerAnti.Stop();
                this.Close();
            }
            else if ((this.DisplayCount >= 0) && (this.DisplayCount < this.Imglist.Length))
            {
                this.BackgroundImage = null;
                this.BackgroundImage = this.Imglist[this.DisplayCount];
                this.DisplayCount++;
                this.timerAnti.Interval = 700.0;
            }
        }
    }
}
