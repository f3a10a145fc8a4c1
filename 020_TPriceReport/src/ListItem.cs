/*
 * Pairs an ID string with a display name, both settable after construction.
 */
namespace TPriceReport
{
    public class ListItem
    {
        string id = string.Empty;
        string name = string.Empty;

        public ListItem(string sid,string sname)
        {
            id = sid;
            name = sname;
        }

        /// <summary>
        /// Only the name is returned, so list controls that show items through ToString display the
        /// name, not the ID.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
