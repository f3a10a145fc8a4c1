/*
 * Holds a title and content pair for a message box.
 */
namespace Jalnotec.UI
{
    public struct EventMessageBoxMsg
    {
        public string Title;    // 标题
        public string Content;  // 内容
    }
}
