/*
 * Names the colour schemes that a grid can be switched between.
 */
namespace Jalnotec.UI
{
    public enum DisplayStyles
    {
        BlueWhite,
        BlackWhite,
        Default,
        Young
    }
}
