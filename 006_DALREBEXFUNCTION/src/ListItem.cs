/*
 * Pairs a product code (ID) with a display name.
 */
namespace DALREBEX.FUNCTION
{
    public class ListItem
    {
        private string id = string.Empty;
        private string name = string.Empty;

        public ListItem(string sid, string sname)
        {
            id = sid;
            name = sname;
        }

        /// <summary>
        /// Returns the name, so list and combo boxes show the name while the code stays available
        /// through ID.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
        /// <summary>
        /// 商品代碼
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// 商品名稱
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
