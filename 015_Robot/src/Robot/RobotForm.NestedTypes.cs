/*
 * Declares the layout types nested in RobotForm, along with its private enum and its delegate
 * types. FrameLayout records a frame's name, size, position and parent name. FormLayout is a
 * serializable record of a window's geometry and its quote-list and chart settings, with
 * everything held in public fields.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Security;
using DALREBEX.FUNCTION;
using DALREBEX.Win32;
using Rensaren.Common;
using Jalnotec.UI;
using Jalnotec.Client;
namespace Robot
{
    public partial class RobotForm : Form
    {
        public partial class FrameLayout
        {
            /// <summary>
            /// Stores the geometry and the parent name, clears the chart parameters and chart
            /// types, and sets the quote-list type to Normal.
            /// </summary>
            public FrameLayout(string name, int width, int height, int left, int top, string father)
            {
                Name = name;
                Width = width;
                Height = height;
                Left = left;
                Top = top;
                Father = father;
                techpara = null;
                techtype = null;
                quotationlisttype = UserDefine.QuotationBoardControl_memory.IndexbyType.Normal;
            }
            /// <summary>
            /// These field initializers run before the constructor body, so every instance starts
            /// with an empty list name, list number −1 and an empty Guid.
            /// </summary>
            public string ChooseList = "";
            public int UserChooseList = -1;
            public System.Guid QoutationBoardKey = System.Guid.Empty;
        }
        /// <summary>
        /// The Serializable attribute lets the runtime serializer save and restore these public
        /// fields.
        /// </summary>
        [Serializable()]
        public class FormLayout
        {
            /// <summary>
            /// Sets the same defaults as FrameLayout. UserChooseList starts at −1 from its
            /// initializer, and Interval, TimeType and the other fields keep their type defaults.
            /// </summary>
            public FormLayout(string name, int width, int height, int left, int top)
            {
                Name = name;
                Width = width;
                Height = height;
                Left = left;
                Top = top;
                techpara = null;
                techtype = null;
                quotationlisttype = UserDefine.QuotationBoardControl_memory.IndexbyType.Normal;
            }
            public int Width;
            public int Height;
            public int Left;
            public int Top;
            public string Name;
            public bool HasRenewButton;
            public bool RenewButton;
            public string LastTradeName;
            public int UserChooseList = -1;       //使用者的自選股編號
            public UserDefine.QuotationBoardControl_memory.IndexbyType quotationlisttype;
            public Jalnotec.Stocks.QuotationBoard key;
            public System.Guid QoutationBoardKey;
            public TechLine.TechLineParameter techpara;
            public TechLine.TechTypes[] techtype;
            public int SonWindowsCount;
            public int Interval;
            public char TimeType;
        }

        /// <summary>
        /// No values are given after UserDefine, so the members number themselves in order: One is
        /// 1, Two is 2, Three is 3 and Four is 4.
        /// </summary>
        private enum LayoutStyle { UserDefine = 0, One, Two, Three, Four };

        private delegate void PlaySoundHandler(PlayAlarmMusic pm);
        private delegate void changeStatusBarValue_TYPE(StatusBarPanel Target, Icon Value);
        private delegate void delegateOpenBoard();
        public delegate void focus_func(object sender);
    }
}
