/*
 * Sends plain email through System.Web.Mail on a background thread. SendMail copies the recipient,
 * sender and server into a fresh EventMail, sets that copy's subject and body, and starts a thread
 * that runs the copy's AsyncSendMail, so the caller returns at once. Only an HttpException from
 * the send is caught and logged.
 */
using System.Web.Mail;
using System.Threading;

namespace Jalnotec.Common
{
	/// <summary>
	/// 透過 Internet 符傳送郵件方法
	/// </summary>
	public class EventMail
	{
		private string MailServer;
		private string MailTo;
		private string MailFrom;
		private string Subject;
		private string Body;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="mailTo">收件者</param>
		/// <param name="mailFrom">寄件者</param>
		/// <param name="mailServer">郵件伺服器</param>
		public EventMail(string mailTo , string mailFrom , string mailServer)
		{
			MailTo = mailTo;
			MailFrom = mailFrom;
			MailServer = mailServer;
		}
		
		/// <summary>
		/// 傳送郵件方法
		/// </summary>
		/// <param name="subject">郵件主題</param>
		/// <param name="body">郵件內容</param>
		public void SendMail(string subject , string body)
		{
			Subject = subject;
			Body = body;

			// A separate instance for each send keeps concurrent calls from sharing Subject and
			// Body; the values stored on this instance just above are not used by the thread.
			EventMail aMail = new EventMail(MailTo , MailFrom , MailServer);
			aMail.Subject = subject;
			aMail.Body = body;
			Thread aThread = new Thread(new ThreadStart (aMail.AsyncSendMail));
			aThread.Start();				
		}

		private void AsyncSendMail()
		{
			MailMessage Message = new MailMessage();

			Message.To = MailTo ;
			Message.From = MailFrom ;
			Message.Subject = Subject ;
			Message.Body = Body ;

			try
			{
				// SmtpServer is a static property shared by all senders, so it is set immediately
				// before each Send.
				SmtpMail.SmtpServer = MailServer ;
				SmtpMail.Send(Message) ;			
			}
			catch(System.Web.HttpException Exc)
			{
				EventLogs.WriteErrorLog("傳送Mail失敗" + Exc.Message);
			}
		}
	}
}
