/*
 * Two pieces sit here: a blocking TCP client helper and a user control that shows a quotation
 * table. SocketObject resolves a host and connects, then sends raw bytes and receives frames that
 * begin with a two-byte little-endian length. That length counts the header itself, and the whole
 * frame is copied into the caller's buffer. Connect must run before Send or Receive, since both
 * use the socket it creates, and Close shuts that socket down. Wave_Quotations builds an
 * eighteen-row, two-column label/value table bound to a DataGrid, and FillQuotationInformation
 * overwrites the value column in row order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace WaveControl
{
	// State object for receiving data from remote device.
	public class StateObject
	{
		public Socket workSocket = null; 
		/// <summary>
		/// Declared const so the buffer field below can be sized from it; each StateObject
		/// allocates its own 20480-byte array.
		/// </summary>
		public const int BufferSize = 20480; // Size of receive buffer.
		public byte[] buffer = new byte[BufferSize]; // alloc the receive buffer.
		public byte[] header = new byte[3];
		public StringBuilder sb = new StringBuilder();  // Received data string.
	}
	
	// sockobject is a class we have created with general methods for
	// networking
	public class SocketObject
	{
		private String hostname;
		private int portnumber;
		private String errorMsg;
		private String calledid;
		/// <summary>
		/// Holds the socket created by Connect and stays null until then; Send and Receive called
		/// earlier fail inside their try blocks and return -1.
		/// </summary>
		private Socket s;

		public Socket Handler
		{
			get { return s; }
			set { s = value; }
		}

		public String Hostname
		{
			get { return hostname; }
			set { hostname = value; }
		}

		public int PortNumber
		{
			get { return portnumber; }
			set { portnumber = value; }
		}

		public String ErrorMsg
		{
			get { return errorMsg; }
			set { errorMsg = value; }
		}

		public String CalledID
		{
			get { return calledid; }
			set { calledid = value; }
		}

		public SocketObject()
		{
		}
	
		/// <summary>
		/// Resolves the host name, takes only the first resolved address and connects
		/// synchronously. It returns true only when the socket reports itself connected. On any
		/// exception it keeps the full exception text in ErrorMsg, logs the short message and
		/// returns false. A socket created before a failed connect stays in the handler, and Close
		/// can still release it.
		/// </summary>
		public bool Connect()
		{
			bool connected = false;
			try
			{
				IPHostEntry hostEntry = Dns.Resolve(hostname);
				// An empty address list throws IndexOutOfRangeException here, which the general
				// catch turns into a false result.
				IPEndPoint ipEndPoint = new IPEndPoint(hostEntry.AddressList[0], portnumber);
				// The address family is taken from the resolved address, so IPv4 and IPv6 hosts
				// both get a matching socket.
				s = new Socket(ipEndPoint.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
				// Connect to remote device.
				s.Connect(ipEndPoint);
				if (s.Connected)
				{
					Jalnotec.Common.EventLogs.WriteLine("走勢圖與遠端主機連線成功");
					connected = true;
				}
				else
				{
					Jalnotec.Common.EventLogs.WriteLine("走勢圖與遠端主機連線失敗");
					connected = false;
				}
				return connected;
			}
			catch(ArgumentNullException ae)
			{
				errorMsg = ae.ToString();
				Jalnotec.Common.EventLogs.WriteErrorLog("走勢圖與遠端主機連線 : " + ae.Message);
				return false;
			}
			catch(SocketException se)
			{
				errorMsg = se.ToString();
				Jalnotec.Common.EventLogs.WriteErrorLog("走勢圖與遠端主機連線 : " + se.Message);
				return false;
			}
			catch(Exception e)
			{
				errorMsg = e.ToString();
				Jalnotec.Common.EventLogs.WriteErrorLog("走勢圖與遠端主機連線 : " + e.Message);
				return false;
			}
		}

		// send message to host
		public int Send(byte[] msg)
		{
			// Returns the count the socket reports as sent, or -1 on any exception, including a
			// null message or a missing socket.
			int bytesSend;
			try 
			{
				bytesSend = s.Send(msg, 0, msg.Length, 0);
			}
			catch(Exception)
			{
				return -1;
			}

			return bytesSend;
		}

		/// <summary>
		/// Reads one frame and returns the payload byte count, excluding the two header bytes, or
		/// -1 on a bad length or any exception. For example, header bytes 0x0A 0x00 give length 10,
		/// so 8 payload bytes are read. The header lands in msg[0..1] and the payload in msg[2..9],
		/// and the call returns 8.
		/// </summary>
		public int Receive(byte[] msg)
		{
			int bytesReceive;
			byte[] header = new Byte[2];
			
			try 
			{
				bytesReceive = s.Receive(header, 0, header.Length, 0);
				// A stream read may deliver only one of the two header bytes, so the second one is
				// read separately.
				if (bytesReceive == 1)
					bytesReceive += s.Receive(header, 1, 1, 0);
				// If the peer closed before sending a header, bytesReceive is 0 and that 0 is
				// returned without touching msg.
				if(bytesReceive == 2)
				{				
					// Little-endian length: header bytes 44 and 1 give 44 + 1 * 256 = 300.
					int length = header[0] + header[1] * 256;
					// The length includes the header, so anything under 2 is invalid. A length
					// over msg.Length would not fit the copy below.
					if (msg == null || length < 2 || length > msg.Length)
						return -1;
					byte[] data = new Byte[length - 2];
					int got = 0;
					// Stream reads can return fewer bytes than asked, so reading repeats until the
					// payload is complete.
					while (got < data.Length)
					{
						int n = s.Receive(data, got, data.Length - got, 0);
						// A zero read means the peer closed. The loop stops with got below the
						// payload size, the unread tail of data stays zero and is still copied,
						// and only the return value shows the shortfall.
						if (n == 0)
							break;
						got += n;
					}
					bytesReceive = got;
					header.CopyTo(msg, 0);
					data.CopyTo(msg, 2);
				}
			} 
			catch (Exception)
			{
				return -1;
			}
			return bytesReceive;
		}

		// close socket
		public bool Close()
		{
			// Shutdown throws SocketException on a socket that never connected. That exception is
			// swallowed so Close still runs, and the method returns true in every case.
			if (s != null)
			{
				try
				{
					s.Shutdown(SocketShutdown.Both);
				}
				catch (SocketException)
				{
				}
				s.Close();
			}
			return true;
		}
	}

	/// <summary>
	/// Summary description for Wave_Quotations.
	/// </summary>
	public class Wave_Quotations : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.DataGrid dataGrid_Quotation;
		private System.Data.DataTable dt_Quotation;
		private System.Data.DataColumn dcolumn1;
		private System.Data.DataColumn dcolumn2;
		/// <summary>
		/// Rows dr1 to dr18 are added in declaration order, so dr1 is grid row 0 and dr18 is grid
		/// row 17.
		/// </summary>
		private System.Data.DataRow dr1;
		private System.Data.DataRow dr2;
		private System.Data.DataRow dr3;
		private System.Data.DataRow dr4;
		private System.Data.DataRow dr5;
		private System.Data.DataRow dr6;
		private System.Data.DataRow dr7;
		private System.Data.DataRow dr8;
		private System.Data.DataRow dr9;
		private System.Data.DataRow dr10;
		private System.Data.DataRow dr11;
		private System.Data.DataRow dr12;
		private System.Data.DataRow dr13;
		private System.Data.DataRow dr14;
		private System.Data.DataRow dr15;
		private System.Data.DataRow dr16;
		private System.Data.DataRow dr17;
		private System.Data.DataRow dr18;
		//報價資訊(現在、買進、賣出、漲跌、漲跌幅、參考價、結算價、開盤、最高、最低、總量、未平倉量、成功買入筆數、成功賣出筆數、委託買出口數、委託賣出口數、委託買出筆數、委託賣出筆數)
		private string w_strikeprice;
		/// <summary>
		/// These w_ fields keep the latest values handed to FillQuotationInformation.
		/// </summary>
		private string w_trustbuyprice;
		private string w_trustsellprice;
		private string w_fluctuation;
		private string w_fluctuationpersent;
		private string w_referprice;
		private string w_settlementprice;
		private string w_open;
		private string w_high;	
		private string w_low;
		private string w_total;
		private string w_noequalunit;
		private string w_successbuyrecord;
		private string w_successsellrecord;
		private string w_trustbuycount;
		private string w_trustsellcount;
		private string w_trustbuyrecord;
		private string w_trustsellrecord;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first because it creates dataGrid_Quotation, which is bound
		/// to the table at the end of this constructor.
		/// </summary>
		public Wave_Quotations()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			dt_Quotation = new System.Data.DataTable();
			dcolumn1 = dt_Quotation.Columns.Add("Column1");
			dcolumn2 = dt_Quotation.Columns.Add("Column2");

			dr1 = dt_Quotation.NewRow(); dr2 = dt_Quotation.NewRow(); dr3 = dt_Quotation.NewRow(); 
			dr4 = dt_Quotation.NewRow(); dr5 = dt_Quotation.NewRow(); dr6 = dt_Quotation.NewRow();
			dr7 = dt_Quotation.NewRow(); dr8 = dt_Quotation.NewRow(); dr9 = dt_Quotation.NewRow();
			dr10 = dt_Quotation.NewRow(); dr11 = dt_Quotation.NewRow(); dr12 = dt_Quotation.NewRow();
			dr13 = dt_Quotation.NewRow(); dr14 = dt_Quotation.NewRow(); dr15 = dt_Quotation.NewRow();
			dr16 = dt_Quotation.NewRow(); dr17 = dt_Quotation.NewRow(); dr18 = dt_Quotation.NewRow();

			// Column1 holds the row label, and Column2 shows "--" until the first fill.
			dr1[dcolumn1] = "成交價";		dr1[dcolumn2] = "--";			
			dr2[dcolumn1] = "委買價";		dr2[dcolumn2] = "--";			
			dr3[dcolumn1] = "委賣價";		dr3[dcolumn2] = "--";			
			dr4[dcolumn1] = "漲跌";	 		dr4[dcolumn2] = "--";		
			dr5[dcolumn1] = "漲跌幅";  		dr5[dcolumn2] = "--";			
			dr6[dcolumn1] = "參考價";	 	dr6[dcolumn2] = "--";			
			dr7[dcolumn1] = "結算價";	    dr7[dcolumn2] = "--";				
			dr8[dcolumn1] = "開盤"; 		dr8[dcolumn2] = "--";			
			dr9[dcolumn1] = "最高";		    dr9[dcolumn2] = "--";				
			dr10[dcolumn1] = "最低";   		dr10[dcolumn2] = "--";			
			dr11[dcolumn1] = "總量"; 		dr11[dcolumn2] = "--";		
			dr12[dcolumn1] = "未平倉";   	dr12[dcolumn2] = "--";			
			dr13[dcolumn1] = "買成筆";  	dr13[dcolumn2] = "--";	
			dr14[dcolumn1] = "賣成筆";      dr14[dcolumn2] = "--";
			dr15[dcolumn1] = "委買口";		dr15[dcolumn2] = "--";				
			dr16[dcolumn1] = "委賣口"; 		dr16[dcolumn2] = "--";	
			dr17[dcolumn1] = "委買筆";  	dr17[dcolumn2] = "--";			
			dr18[dcolumn1] = "委賣筆";      dr18[dcolumn2] = "--";			

			dt_Quotation.Rows.Add(dr1); dt_Quotation.Rows.Add(dr2); dt_Quotation.Rows.Add(dr3);
			dt_Quotation.Rows.Add(dr4); dt_Quotation.Rows.Add(dr5); dt_Quotation.Rows.Add(dr6);
			dt_Quotation.Rows.Add(dr7); dt_Quotation.Rows.Add(dr8); dt_Quotation.Rows.Add(dr9);
			dt_Quotation.Rows.Add(dr10); dt_Quotation.Rows.Add(dr11); dt_Quotation.Rows.Add(dr12);
			dt_Quotation.Rows.Add(dr13); dt_Quotation.Rows.Add(dr14); dt_Quotation.Rows.Add(dr15);
			dt_Quotation.Rows.Add(dr16); dt_Quotation.Rows.Add(dr17); dt_Quotation.Rows.Add(dr18);

			dataGrid_Quotation.DataSource = dt_Quotation;
		}

		/// <summary>
		/// Argument order matches row order: the first argument goes to row 0 and the last to row
		/// 17, always in column 1. Writing through the grid indexer updates the bound table row.
		/// Layout is suspended so the eighteen writes trigger one layout pass.
		/// </summary>
		public void FillQuotationInformation(string strikeprice, string trustbuyprice, string trustsellprice, string fluctuation, string fluctuationpersent,
			string referprice, string settlementprice, string open, string high,string low, string total, string noequalunit,
			string successbuyrecord, string successsellrecord, string trustbuycount, string trustsellcount, string trustbuyrecord, string trustsellrecord)
		{
			this.SuspendLayout();
			dataGrid_Quotation[0, 1] = w_strikeprice = strikeprice;
			dataGrid_Quotation[1, 1] = w_trustbuyprice = trustbuyprice;
			dataGrid_Quotation[2, 1] = w_trustsellprice = trustsellprice;
			dataGrid_Quotation[3, 1] = w_fluctuation = fluctuation;
			dataGrid_Quotation[4, 1] = w_fluctuationpersent = fluctuationpersent;
			dataGrid_Quotation[5, 1] = w_referprice = referprice;
			dataGrid_Quotation[6, 1] = w_settlementprice = settlementprice;
			dataGrid_Quotation[7, 1] = w_open = open;
			dataGrid_Quotation[8, 1] = w_high = high;
			dataGrid_Quotation[9, 1] = w_low = low;
			dataGrid_Quotation[10, 1] = w_total = total;
			dataGrid_Quotation[11, 1] = w_noequalunit = noequalunit;
			dataGrid_Quotation[12, 1] = w_successbuyrecord = successbuyrecord;
			dataGrid_Quotation[13, 1] = w_successsellrecord = successsellrecord;
			dataGrid_Quotation[14, 1] = w_trustbuycount = trustbuycount;
			dataGrid_Quotation[15, 1] = w_trustsellcount = trustsellcount;
			dataGrid_Quotation[16, 1] = w_trustbuyrecord = trustbuyrecord;
			dataGrid_Quotation[17, 1] = w_trustsellrecord = trustsellrecord;
			this.ResumeLayout();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed explicitly, and base disposal handles the
			// child controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGrid_Quotation = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid_Quotation)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid_Quotation
			// 
			this.dataGrid_Quotation.CaptionVisible = false;
			this.dataGrid_Quotation.ColumnHeadersVisible = false;
			this.dataGrid_Quotation.DataMember = "";
			this.dataGrid_Quotation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid_Quotation.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid_Quotation.Location = new System.Drawing.Point(0, 0);
			this.dataGrid_Quotation.Name = "dataGrid_Quotation";
			this.dataGrid_Quotation.RowHeadersVisible = false;
			this.dataGrid_Quotation.Size = new System.Drawing.Size(224, 432);
			this.dataGrid_Quotation.TabIndex = 0;
			// 
			// Wave_Quotations
			// 
			this.Controls.Add(this.dataGrid_Quotation);
			this.Name = "Wave_Quotations";
			this.Size = new System.Drawing.Size(224, 432);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid_Quotation)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
