/*
 * Builds an accordion-style panel with one titled button and one scrollable content panel per
 * title, where one section is open at a time. Buttons up to the open section stack at the top and
 * the rest stack at the bottom, with the open panel filling the space between. CorrectIndex holds
 * the open section: a button click changes it and moves buttons, and resizing re-lays everything
 * out from it. Each button's Tag holds its top-stacked position, which the click handler compares
 * against to tell whether the button sits at the top or the bottom.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Jalnotec.UI
{
    /// <summary>
    /// DrawerPanel 的摘要说明。
    /// </summary>
    public class DrawerPanel:Panel
    {
        private System.ComponentModel.Container components = null;

        private Panel[]  mInBoxs;								//装载Drawer内容的Panel
        private Button[] mInBoxButtons;							//Drawer按钮
        private Image[]  mSourceImages;							//Drawer按钮上的图像
        private Image[]  mOverImages;							//当鼠标移过Drawer按钮时显示的图像
        /// <summary>
        /// Index of the open section, which the resize handler uses to decide which buttons stack
        /// at the top.
        /// </summary>
        private int CorrectIndex;//供控件试用者本地修改，防止移动时鼠标坐标的判断误导致切换按钮出错
        public DrawerPanel(string[] Titles)
        {
            InitializeComponent();
            InitializeControls(Titles);
        }

        /// <summary>
        ///初始化控件
        /// </summary>
        private void InitializeControls(string[] Titles)
        {
            this.Resize += new EventHandler(DrawerPanel_Resize);
            
            // With no titles the arrays get one null slot and nothing is added; the resize handler
            // checks that slot and returns early.
            if(Titles.Length > 0)
            {
                mInBoxs = new Panel[Titles.Length];
                mInBoxButtons = new Button[Titles.Length];
            }
            else
            {
                mInBoxs = new Panel[1];
                mInBoxButtons = new Button[1];
                return;
            }
            for(int i=0; i < mInBoxButtons.Length; i++)
            {
                mInBoxButtons[i] = new Button();
                // Width is copied from the panel at construction; the resize handler keeps it in
                // step afterwards.
                mInBoxButtons[i].Width = this.Width;
                mInBoxButtons[i].Height = 25;
                mInBoxButtons[i].BackColor = Color.FromArgb(200, 100,100, 100);
                mInBoxButtons[i].ForeColor = Color.White;
                mInBoxButtons[i].FlatStyle = FlatStyle.Popup;
                mInBoxButtons[i].Text = Titles[i];
                mInBoxButtons[i].TextAlign = ContentAlignment.MiddleCenter;
                mInBoxButtons[i].Click += new EventHandler(mInBoxButtons_Click);
                mInBoxButtons[i].MouseEnter += new EventHandler(mInBoxButtons_MouseEnter);
                mInBoxButtons[i].MouseLeave += new EventHandler(mInBoxButtons_MouseLeave);
                this.Controls.Add(mInBoxButtons[i]);
                mInBoxs[i] = new Panel();
                mInBoxs[i].BackColor = Color.Black;
                mInBoxs[i].AutoScroll = true;
                mInBoxs[i].Visible = false;
                this.Controls.Add(mInBoxs[i]);
            }
            // Only the first content panel is visible after construction, so section 0 starts
            // open.
            mInBoxs[0].Visible = true;
           
           
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// 存储Drawer中内容的Panel集合
        /// </summary>
        public Panel[] InBoxs
        {
            set{mInBoxs = value;}
            get{return mInBoxs;}
        }

        /// <summary>
        /// Drawer中按钮上的图像集合
        /// </summary>
        public Image[] ButtonSourceImages
        {
            set{mSourceImages = value;}
            get{return mSourceImages;}
        }

        /// <summary>
        /// 当鼠标移过Drawer按钮时所显示的图像集合
        /// </summary>
        public Image[] ButtonOverImages
        {
            set{mOverImages = value;}
            get{return mOverImages;}
        }

        /// <summary>
        /// Re-lays out every button and the open panel from CorrectIndex. Example: height 300, four
        /// sections, buttons 25 high, CorrectIndex 1: button 0 at 0, button 1 at 25, button 2 at
        /// 300 - 2*25 = 250, button 3 at 275; panel 1 then starts at 50 with height 250 - 50 = 200.
        /// </summary>
        private void DrawerPanel_Resize(object sender, EventArgs e)
        {
            if(mInBoxButtons[0] == null)
                return;
            for(int i = 0; i < mInBoxButtons.Length; i++)
            {
                mInBoxButtons[i].Width = this.Width;
            }
            mInBoxButtons[0].Location = new Point(0, 0);

            mInBoxButtons[0].Tag = new Point(0, 0);
            for(int i = 1; i < mInBoxs.Length; i++)
            {
                if(i  <=  CorrectIndex)
                {
                    mInBoxButtons[i].Location = new Point(0, mInBoxButtons[i - 1].Top + mInBoxButtons[i - 1].Height);

                    // Tag always records the top-stacked position i times the button height,
                    // whichever side the button is placed on.
                    mInBoxButtons[i].Tag = new Point(0, i * mInBoxButtons[i].Height);
                }                
                else
                {
                    // Buttons after the open section are stacked from the bottom edge, the last
                    // one ending at the bottom.
                    mInBoxButtons[i].Location = new Point(0, this.Height - (mInBoxs.Length - i) * mInBoxButtons[i].Height);

                    mInBoxButtons[i].Tag = new Point(0, i * mInBoxButtons[i].Height);
                }
                
            }
            mInBoxs[CorrectIndex].Top = mInBoxButtons[CorrectIndex].Top + mInBoxButtons[CorrectIndex].Height;
            mInBoxs[CorrectIndex].Width = this.Width;
            if(CorrectIndex < mInBoxs.Length - 1)
            {
                // The open panel fills the gap down to the next button, or to the bottom when
                // it is the last section.
                mInBoxs[CorrectIndex].Height = mInBoxButtons[CorrectIndex + 1].Top - InBoxs[CorrectIndex].Top;
            }
            else
            {
                mInBoxs[CorrectIndex].Height = this.Height - InBoxs[CorrectIndex].Top;
            }
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Finds the clicked button's index, makes it the open section and moves buttons: a button
        /// away from its Tag position sits at the bottom, so it and every button above it return to
        /// their top slots; a button already at its top slot instead sends every later button to
        /// the bottom.
        /// </summary>
        private void mInBoxButtons_Click(object sender, EventArgs e)
        {
            Button Button = (Button)sender;
            
            // Tag is set only by the resize handler, so clicks before the first resize are
            // ignored.
            if(Button.Tag == null)
                return;
            int CurrentIndex = -1;
            for(int i = 0; i < mInBoxButtons.Length; i++)//判断Drawer按钮
            {
                if(mInBoxButtons[i] == Button)
                {
                    CurrentIndex = i;
                    break;
                }
            }
            if(CurrentIndex < 0)
            {
                return;
            }
            CorrectIndex = CurrentIndex;

            if(Button.Location != (Point)Button.Tag)
            {
                for(int i = 0; i <= CurrentIndex; i++)
                {
                    mInBoxButtons[i].Location = (Point)mInBoxButtons[i].Tag;
                }
            }
            else
            {
                for(int i = CurrentIndex+1; i < mInBoxButtons.Length; i++)
                {
                    mInBoxButtons[i].Top = this.Height - (mInBoxs.Length - i) * mInBoxButtons[i].Height;
                }
            }

            // Panels are rearranged only when the clicked section is not already showing; clicking
            // the open section moves buttons but leaves its panel's size as it was.
            if(!mInBoxs[CurrentIndex].Visible)
            {
                for(int i = 0; i < mInBoxs.Length; i++)
                {
                    mInBoxs[i].Visible = false;
                }

                mInBoxs[CurrentIndex].Width = this.Width;
                mInBoxs[CurrentIndex].Top = Button.Top + Button.Height;
                mInBoxs[CurrentIndex].Visible = true;

                if(CurrentIndex < mInBoxs.Length - 1)
                {
                    mInBoxs[CurrentIndex].Height = mInBoxButtons[CurrentIndex + 1].Top - mInBoxs[CurrentIndex].Top;
                }
                else
                {
                    mInBoxs[CurrentIndex].Height = this.Height - mInBoxs[CurrentIndex].Top;
                }
                
            }
		}

        #region Drawer按钮显示图片控制方法
        private void mInBoxButtons_MouseEnter(object sender, EventArgs e)
        {
        }

        private void mInBoxButtons_MouseLeave(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
