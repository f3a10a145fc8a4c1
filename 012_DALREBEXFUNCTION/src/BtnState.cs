/*
 * Enumerates four button visual states, numbered zero (Inactive) to three (Pushed).
 */
using System.Windows.Forms;

namespace DALREBEX.FUNCTION
{
    public enum BtnState
    {
        Inactive = 0,
        Normal = 1,
        MouseOver = 2,
        Pushed = 3
    };
}
