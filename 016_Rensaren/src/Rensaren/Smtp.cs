/*
 * Sends one plain-text message over SMTP on a background thread. Callers set the server, sender,
 * receiver, subject and content properties, then call SendMaill, which starts a thread running
 * SendMailAsync. That method opens a TCP connection to port 25 and runs the dialogue in a fixed
 * order: greeting, HELO, MAIL FROM, RCPT TO, DATA with headers and body, then QUIT, with a
 * GetResponse read after each step. All steps share one NetworkStream and one reusable receive
 * buffer, and each reply read is stored in Log under an increasing index. Progress is reported
 * through four events that carry text messages and are raised on the worker thread.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace Rensaren
{
    #region SMTP寄信元件
    public class Smtp : ISmtp
    {
        private TcpClient tcpclient;
        private NetworkStream nstream;
        /// <summary>
        /// Receive buffer reused by every GetResponse call; a single read takes at most 8192 bytes
        /// of reply.
        /// </summary>
        private byte[] data = new byte[8192];

        private int port;
        private string senderemail;
        private string receiveremail;
        private string subject;
        private string content;
        private string address;

        //訊息清單
        private SortedList Log = new SortedList();
        /// <summary>
        /// Next key for Log. It is incremented after each stored reply, so the SortedList keeps
        /// replies in arrival order (0, 1, 2, ...).
        /// </summary>
        private int index = 0;

        private Thread thread_sendmail;

        public Smtp()
        { }

        /// <summary>
        /// Removes CR and LF from a value before it is placed in a command or header line, so the
        /// value cannot end that line early and begin another. A null value is returned unchanged.
        /// </summary>
        private static string StripLineBreaks(string value)
        {
            if (value == null) return value;
            return value.Replace("\r", "").Replace("\n", "");
        }

        #region 建構訊息內容
        /// <summary>
        /// Sends DATA and reads the server's go-ahead, then writes the headers, a blank line, the
        /// body and the terminating dot line in one write. SendAsync reads the reply to the message
        /// data after this returns.
        /// </summary>
        private void MakeContent()
        {
            try
            {
                SendCommand("DATA\r\n");
                GetResponse();

                StringBuilder sb = new StringBuilder();

                sb.Append("MIME-Version: 1.0\r\n");
                sb.Append("Content-Type: text/plain; charset=Big5\r\n");
                sb.Append("Content-Transfer-Encoding: 8bit\r\n");
                sb.Append("Date: " + DateTime.Now.ToLongDateString() + "\r\n");
                sb.Append("Subject: " + StripLineBreaks(subject) + "\r\n");
                sb.Append("To: " + StripLineBreaks(receiveremail) + "\r\n");
                sb.Append("From: " + StripLineBreaks(senderemail) + "\r\n");
                // The empty line separates the headers from the body. The content keeps its line
                // breaks because the body may span several lines.
                sb.Append("\r\n" + content + "\r\n");
                // A line holding only a dot ends the message data in SMTP.
                sb.Append("\r\n.\r\n");

                SendCommand(sb.ToString());
            }
            catch (Exception e)
            {
                Debug.WriteLine("取得內容 : " + e.ToString());
            }
        }
        #endregion

        #region 開始傳送信件之主機訊息
        private void ConfirmServer()
        {
            string serverinfo = null;
            serverinfo = "HELO " + StripLineBreaks(address) + "\r\n";
            SendCommand(serverinfo);
        }
        #endregion

        #region 收件者
        private void RcptTo()
        {
            string ro = null;
            ro = "RCPT TO:<" + StripLineBreaks(receiveremail) + ">\r\n";
            SendCommand(ro);
        }
        #endregion

        #region 送件者
        private void MailFrom()
        {
            string mf = null;
            mf = "MAIL FROM:<" + StripLineBreaks(senderemail) + ">\r\n";
            SendCommand(mf);
        }
        #endregion

        #region 傳送系統訊息
        private void SendCommand(string command)
        {
            try
            {
                // Text is encoded as Big5 to match the charset header written in MakeContent.
                // Exceptions are only written to debug output, so a failed write does not stop the
                // dialogue.
                byte[] sendbyte = Encoding.GetEncoding("big5").GetBytes(command);
                nstream.Write(sendbyte, 0, sendbyte.Length);
                nstream.Flush();
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.ToString());
            }
        }
        #endregion

        #region 結束傳送信件
        private void Quit()
        {
            string quitstring = null;
            quitstring = "quit\r\n";
            SendCommand(quitstring);
        }
        #endregion

        private void MakeSubject()
        {
            string msbj = null;
            msbj = "Subject:" + StripLineBreaks(Subject) + "\r\n";
            SendCommand(msbj);
        }

        #region 取得來自伺服器的訊息
        private void GetResponse()
        {

            try
            {
                // Read returns the bytes that have arrived, up to the buffer size. A count of zero
                // gives an empty string, and the Substring call below then throws; the catch logs
                // that exception.
                int count = nstream.Read(data, 0, data.Length);

                string str = ASCIIEncoding.ASCII.GetString(data, 0, count);
                Log.Add(index++, str);

                // The first three characters are the SMTP reply code. For example, "250 OK" gives
                // "250". Codes not listed in the switch produce no debug output.
                string code = str.Substring(0, 3);

                switch (code)
                {
                    case "220":
                        Debug.WriteLine("伺服端之郵件服務已準備運作");
                        break;
                    case "221":
                        Debug.WriteLine("已結束與郵件伺服器之連結");
                        break;
                    case "250":
                        Debug.WriteLine("系統指令正確傳送(OK)");
                        break;
                    case "251":
                        Debug.WriteLine("無此收件者");
                        break;
                    case "354":
                        Debug.WriteLine("開始郵件內容傳送");
                        break;
                    case "500":
                        Debug.WriteLine("未定義之系統指令");
                        break;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("取得smtp伺服器的回應 : " + e.Message);
            }
        }
        #endregion

        #region 資源釋放:執行個體
        /// <summary>
        /// Closes the connection and clears the stream reference. Once tcpclient is null, further
        /// calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (tcpclient != null)
            {
                tcpclient.Close();
                tcpclient = null;
                nstream = null;
            }
        }
        #endregion

        #region 介面成員:屬性

        public string SmtpServer
        {
            get { return address; }
            set
            {
                // A null value is reported to debug output and ignored, so the previous address
                // stays in place.
                try
                {
                    //動態驗證位置有無空管            
                    if (value == null) throw new NullReferenceException("沒有輸入伺服器位址");
                    address = value;
                }
                catch (NullReferenceException e)
                {
                    Debug.WriteLine(e.Message);
                }
            }
        }

        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        public string Sender
        {
            get { return senderemail; }
            set
            {
                // As with SmtpServer, a null value is logged and the previous sender is kept.
                try
                {
                    //動態驗證位置有無空管            
                    if (value == null) throw new NullReferenceException("沒有填入送件者信箱");
                    senderemail = value;
                }
                catch (NullReferenceException e)
                {
                    Debug.WriteLine(e.Message);
                }
            }
        }

        public string Receiver
        {
            get { return receiveremail; }
            set
            {
                // A null value is logged and the previous receiver is kept.
                try
                {
                    //檢查收件者信箱是否為空值
                    if (value == null) throw new NullReferenceException("沒有填入收件者信箱");
                    receiveremail = value;
                }
                    //當空值存在是回報
                catch (System.NullReferenceException e)
                {
                    Debug.WriteLine(e.Message);
                }
            }
        }

        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public string Content
        {
            get { return content; }
            set { content = value; }
        }
        #endregion

        #region 介面成員:方法
        public void SendMaill()
        {
            try
            {
                // The send runs on its own thread, so this call returns once the thread has
                // started. Results arrive only through the events.
                thread_sendmail = new Thread(new ThreadStart(SendMailAsync));
                thread_sendmail.Start();
            }
            catch (Exception e)
            {
                Debug.WriteLine("送出信件 : " + e.Message);
            }
        }

        private void SendMailAsync()
        {
            try
            {
                if (StartSendMailEvent != null) StartSendMailEvent("開始寄送信件");
                tcpclient = new TcpClient();
                // Connects to port 25 on the host held in address, as set through SmtpServer.
                tcpclient.Connect(address, 25);
                nstream = tcpclient.GetStream();

                // Reads the server's greeting before the first command is sent. Each later command
                // is followed by one read of its reply.
                GetResponse();
                ConfirmServer();
                GetResponse();
                MailFrom();
                GetResponse();
                RcptTo();
                GetResponse();
                MakeContent();
                GetResponse();
                // The finish event is raised after the reply to the message data and before QUIT.
                // The success event follows the reply to QUIT.
                if (SendMailFinishEvent != null) SendMailFinishEvent("信件寄送完成");
                Quit();
                GetResponse();
                if (SendMailSuccessEvent != null) SendMailSuccessEvent("寄送信件成功");
            }
            catch (Exception e)
            {
                // Only exceptions that escape the helpers reach this catch, such as a failed
                // connect, because SendCommand and GetResponse log and swallow their own.
                Debug.WriteLine("送出信件 : " + e.Message);
                if (SendMailFailEvent != null) SendMailFailEvent("寄送事件失敗:" + e.Message);
            }

        }
        #endregion

        #region 介面成員:事件
        public event SendMailHandler SendMailFinishEvent;
        public event SendMailHandler StartSendMailEvent;
        public event SendMailHandler SendMailFailEvent;
        public event SendMailHandler SendMailSuccessEvent;
        #endregion
    }
    #endregion

    #region SMTP介面
    /// <summary>
    /// The contract that Smtp implements. Dispose, inherited from IDisposable, releases the
    /// connection.
    /// </summary>
    public interface ISmtp : IDisposable
    {
        string SmtpServer { get; set; }
        int Port { get; set; }
        string Sender { get; set; }
        string Receiver { get; set; }
        string Subject { get; set; }
        string Content { get; set; }

        void SendMaill();

        event SendMailHandler SendMailFinishEvent;
        event SendMailHandler StartSendMailEvent;
        event SendMailHandler SendMailFailEvent;
        event SendMailHandler SendMailSuccessEvent;
    }
    #endregion

    /// <summary>
    /// Every mail event passes a single text message that describes the stage reached.
    /// </summary>
    public delegate void SendMailHandler(string Message);
}
