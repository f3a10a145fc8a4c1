/*
 * Plain data holders for the window layout. The layout is kept as the main window's bounds plus
 * two lists, one of split frames and one of child windows, and each child window carries its own
 * bounds and view settings. All three classes are marked [Serializable], so every field type they
 * hold, including whatever is put into the ArrayLists, must be serializable as well.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Jalnotec.Client;
using TechLine;

namespace Robot
{
    /// <summary>
    /// 版面配置 (新規格)：寫入 Data\MainLayout.bin 與 Layout\*.lay。
    /// 舊規格為 RobotForm.LayoutState，LoadDefaultLayout 會將其轉為此類別。
    /// </summary>
    [Serializable]
    public class LayoutState
    {
        /// <summary>
        /// Bounds of the main window in pixels, stored as given to the constructor.
        /// </summary>
        public int Width;
        public int Height;
        public int Left;
        public int Top;
        /// <summary>
        /// Filled only through AddFrame. An untyped ArrayList accepts any object, so nothing here
        /// checks what is added.
        /// </summary>
        public ArrayList FrameLayoutList = new ArrayList();
        /// <summary>
        /// Filled through AddForm. A FrameLayout would also be accepted here, because it derives
        /// from FormLayout.
        /// </summary>
        public ArrayList FormLayoutList = new ArrayList();

        public LayoutState(int width, int height, int left, int top)
        {
            this.Width = width;
            this.Height = height;
            this.Left = left;
            this.Top = top;
        }

        public void AddFrame(FrameLayout fl)
        {
            FrameLayoutList.Add(fl);
        }

        public void AddForm(FormLayout fl)
        {
            FormLayoutList.Add(fl);
        }
    }

    /// <summary>
    /// 主視窗內的一個分割區塊
    /// </summary>
    [Serializable]
    public class FrameLayout : FormLayout
    {
        public string Father;
        public DockStyle dock;
        /// <summary>
        /// Starts as an empty string instead of null, so code reading an unset frame gets "".
        /// </summary>
        public string ChooseList = "";

        public FrameLayout(string name, int width, int height, int left, int top, string father)
            : base(name, width, height, left, top)
        {
            Father = father;
        }
    }

    /// <summary>
    /// 一個子視窗
    /// </summary>
    [Serializable]
    public class FormLayout
    {
        public int Width;
        public int Height;
        public int Left;
        public int Top;
        public string Name;
        public bool HasRenewButton;
        public bool RenewButton;
        public string LastTradeName;
        /// <summary>
        /// Stays -1 until something assigns a list number.
        /// </summary>
        public int UserChooseList = -1;       //使用者的自選股編號
        public UserDefine.QuotationBoardControl_memory.IndexbyType quotationlisttype = UserDefine.QuotationBoardControl_memory.IndexbyType.Normal;
        public Jalnotec.Stocks.QuotationBoard key;
        /// <summary>
        /// Guid.Empty marks the case where no board key has been stored.
        /// </summary>
        public Guid QoutationBoardKey = Guid.Empty;
        public TechLineParameter techpara;
        public TechTypes[] techtype;
        public int SonWindowsCount;
        public int Interval;
        public char TimeType;
        public int TechWidth;
        public ArrayList techLineList;
        /// <summary>
        /// A DataTable is serializable, so the table and its rows travel with the layout object
        /// graph.
        /// </summary>
        public DataTable Params;

        public FormLayout(string name, int width, int height, int left, int top)
        {
            Name = name;
            Width = width;
            Height = height;
            Left = left;
            Top = top;
        }
    }
}
