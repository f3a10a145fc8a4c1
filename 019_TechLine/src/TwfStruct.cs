/*
 * Date-stamped record carrying one foreign-investor open-interest count in contracts.
 */
namespace TechLine
{
    public class TwfStruct : TDateTime
    {
        public int twfHoldStock;//外資未平倉數(口)
        public TwfStruct() { }
    }
}
