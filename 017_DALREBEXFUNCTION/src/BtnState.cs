/*
 * Enumerates four button states, with fixed integer values 0 through 3.
 */
namespace DALREBEX.FUNCTION
{
    public enum BtnState
    {
        Inactive = 0,
        Normal = 1,
        MouseOver = 2,
        Pushed = 3,
    }
}
