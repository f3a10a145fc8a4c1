namespace DALREBEX.FUNCTION
{
    /// <summary>
    /// Visual states of a button.
    /// </summary>
    public enum BtnState
    {
        Inactive = 0,//非活動
        Normal = 1,//一般
        MouseOver = 2,//滑鼠經過
        Pushed = 3,//按下
    }
}
