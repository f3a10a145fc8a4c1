/*
 * Lets a grid expose its colour scheme and reapply colours when it changes.
 */
namespace Jalnotec.UI
{
    public interface IGrid
    {
        DisplayStyles DisplayStyle { get; set; }

        /// <summary>
        /// 当改变配色方案时调用
        /// </summary>
        void ChangeDisplayColors();
    }
}
