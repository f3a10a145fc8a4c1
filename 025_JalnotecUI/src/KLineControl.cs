/*
 * Draws a black chart background with grey horizontal divider lines, one per price step between
 * the minimum and maximum of the range.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Jalnotec.UI
{
	/// <summary>
	/// KLineControl 的摘要说明。
	/// </summary>
	public class KLineControl:Control
	{
		private System.ComponentModel.Container components = null;

		private int mPicRangeMaxPrice;
        private int mPicRangeStepValue = 100;
		private int mPicRangeMinPrice;

        private Pen grayPen = new Pen(Color.Gray);

		public KLineControl()
		{
			InitializeComponent();
		}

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

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion

        #region 绘制控件
        protected override void OnPaint(PaintEventArgs pe)
        {
            pe.Graphics.Clear(Color.Black);

            // Example: max 1300, min 0, step 100 gives 13 lines; on a 260-pixel-high control they
            // sit 20 pixels apart, starting at the top edge.
            int LineCount = (mPicRangeMaxPrice - mPicRangeMinPrice)/mPicRangeStepValue;
            int StepHeight = LineCount > 0 ? Height/LineCount : 0;

            //分割线
            for(int i = 0; i < LineCount; i++)
            {
                int pY = i * StepHeight;
                pe.Graphics.DrawLine(grayPen, 0, pY, Width, pY);
            }
            
            base.OnPaint (pe);
        }
        #endregion

        #region 属性设置
       

        /// <summary>
        /// k线图最大值
        /// </summary>
        public float PicRangeMaxValue
        {
            set
            {
                // The value is truncated and then raised to the step above it: 1234.5 becomes
                // 1300, and an exact 1200 also becomes 1300, so the maximum sits above the value
                // given.
                int mValue = (int)value;
                mValue /= mPicRangeStepValue;
                mPicRangeMaxPrice = (mValue + 1) * mPicRangeStepValue;
            }
            get{return (float)mPicRangeMaxPrice;}
        }
     #endregion 
	}
}
