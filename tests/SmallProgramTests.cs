using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // Leader works in its working folder and ErrorReport ends in a message box: nothing else may run meanwhile.
    [CollectionDefinition("SmallPrograms", DisableParallelization = true)]
    public class SmallProgramsCollection { }

    // The three small programs (008 Leader, 003 ErrorReport, 016 Rensaren.Smtp) against the broker stand-in.
    [Collection("SmallPrograms")]
    public class SmallProgramTests
    {
        private static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "smallprog-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        private static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        // The mail the SMTP stand-in saved (stubs/Broker/bin/Data/Mail/N.eml) that holds mark, read as Big5.
        private static string SavedMail(string mark)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Robot.sln"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            string mail = Path.Combine(dir, "stubs", "Broker", "bin", "Data", "Mail");
            for (int i = 0; i < 50; i++)
            {
                foreach (string f in Directory.GetFiles(mail, "*.eml").OrderByDescending(File.GetLastWriteTimeUtc).Take(20))
                {
                    string text = Encoding.GetEncoding(950).GetString(File.ReadAllBytes(f));
                    if (text.Contains(mark)) return text;
                }
                Thread.Sleep(100);
            }
            throw new FileNotFoundException("no saved mail holds " + mark);
        }

        [Fact]
        public void LeaderDownloadsTheUpdateListIntoItsFolderItsOwnCopyIntoUpdateAndRefusesAPathOutsideIt()
        {
            string root = NewFolder();
            string run = Directory.CreateDirectory(Path.Combine(root, "run")).FullName;
            // the tests' configuration is taken before the proxy's settings class swaps it
            RobotUi.KeepSettings();
            // the RobotUpdate proxy as frmLogo.DownloadSoftwarelist calls it (through reflection: it derives from System.Web.Services)
            object service = Activator.CreateInstance(typeof(Leader.frmLogo).Assembly.GetType("Leader.RobotUpdate.RobotUpdate"));
            DataSet ds = (DataSet)RobotUi.Call(service, "GetRobotUpdateDataSet", "0.0.0.0");
            RobotUi.KeepSettings();
            DataRow file = ds.Tables[0].Rows[0];
            DataRow outside = ds.Tables[0].NewRow();
            outside.ItemArray = file.ItemArray;
            outside["Path"] = @"..\outside\";
            ds.Tables[0].Rows.Add(outside);
            // Leader.exe can't replace itself while it runs: its new copy goes to Update\, where Robot's
            // start (CheckUpdateDirectory) takes it over the old one
            DataRow leader = ds.Tables[0].NewRow();
            leader.ItemArray = file.ItemArray;
            leader["Name"] = "Leader.exe";
            ds.Tables[0].Rows.Add(leader);

            string cwd = Directory.GetCurrentDirectory();
            Leader.frmLogo logo = null;
            try
            {
                Directory.SetCurrentDirectory(run);
                logo = RobotUi.Run(delegate
                {
                    Leader.frmLogo f = new Leader.frmLogo();
                    IntPtr h = f.Handle;
                    RobotUi.Call(f, "ReadyDownLoadList", ds);
                    RobotUi.Call(f, "DownLoadFiles");
                    return f;
                });
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
            }
            // the list window closes itself once the downloads are done
            Form list = (Form)RobotUi.Field(logo, "frm_listmessage");
            RobotUi.Until(() => list.IsDisposed, 15000);
            RobotUi.Run(() => logo.Dispose());

            FileInfo got = new FileInfo(Path.Combine(run, (string)file["Name"]));
            Assert.True(got.Exists);
            Assert.Equal(file["Size"].ToString(), got.Length.ToString());
            Assert.False(Directory.Exists(Path.Combine(root, "outside")));
            Assert.True(File.Exists(Path.Combine(run, "Update", "Leader.exe")));
            Assert.Empty(Directory.GetFiles(run, "*Leader.exe"));
            Directory.Delete(root, true);
        }

        [Fact]
        public void ErrorReportZipsTheRecentLogsAndMailsThemToTheSmtpStandIn()
        {
            string root = NewFolder();
            string logs = Directory.CreateDirectory(Path.Combine(root, "Logs")).FullName;
            Directory.CreateDirectory(Path.Combine(logs, "Order"));
            File.WriteAllText(Path.Combine(logs, "13.txt"), "today");
            File.WriteAllText(Path.Combine(logs, "Order", "13.log"), "order");
            File.WriteAllText(Path.Combine(logs, "UserDefine.xml"), "<x/>");
            File.WriteAllText(Path.Combine(logs, "01.txt"), "old");
            File.SetLastWriteTime(Path.Combine(logs, "01.txt"), DateTime.Now.AddDays(-30));
            string zip = Path.Combine(root, "LogFile.zip");
            string mark = "ErrorReport-" + Guid.NewGuid().ToString("N");

            Assert.Equal("錯誤回報已經送出!", SendErrorReport(logs, zip, mark));

            // the zip as the mail carries it (base64 after the attachment's headers)
            string eml = SavedMail(mark);
            int at = eml.IndexOf("\r\n\r\n", eml.IndexOf("filename=LogFile.zip")) + 4;
            string mailed = Path.Combine(root, "mailed.zip");
            File.WriteAllBytes(mailed, Convert.FromBase64String(eml.Substring(at, eml.IndexOf("\r\n\r\n", at) - at)));
            using (C1.C1Zip.C1ZipFile z = new C1.C1Zip.C1ZipFile(mailed, false))
            {
                string[] names = z.Entries.Cast<C1.C1Zip.C1ZipEntry>().Select(e => e.FileName).OrderBy(n => n).ToArray();
                Assert.Equal(new[] { "Logs/13.txt", "Order/13.log" }, names);
            }
            Directory.Delete(root, true);
        }

        [Fact]
        public void ErrorReportMailsTheLogsOneByOneWhenItCannotMakeTheZip()
        {
            string root = NewFolder();
            string logs = Directory.CreateDirectory(Path.Combine(root, "Logs")).FullName;
            File.WriteAllText(Path.Combine(logs, "13.txt"), "today");
            // a folder holds the zip's name, so no zip can be made there
            string zip = Directory.CreateDirectory(Path.Combine(root, "LogFile.zip")).FullName;
            string mark = "ErrorReport-" + Guid.NewGuid().ToString("N");

            Assert.Equal("錯誤回報已經送出!", SendErrorReport(logs, zip, mark));
            Assert.Contains("13.txt", SavedMail(mark));
            Directory.Delete(root, true);
        }

        // Form_SendMail's send button as Form_SendMail_Load sets it up from ErrorReport.exe.config, with this
        // machine's SMTP stand-in as the only server; gives the text of the form's own message box (Mono's
        // MessageBoxForm, owned by the form), not one another test left open
        private static string SendErrorReport(string logs, string zip, string mark)
        {
            SendMail.Form_SendMail f = RobotUi.Run(delegate
            {
                SendMail.Form_SendMail form = new SendMail.Form_SendMail();
                Set(form, "userdefineFrom", "errorreport@localhost");
                Set(form, "userdefineSMTPServer", "127.0.0.1");
                Set(form, "smtpList", new ArrayList { "127.0.0.1" });
                Set(form, "receiver", "support@localhost");
                Set(form, "message", mark);
                Set(form, "LogPathList", new string[] { logs });
                Set(form, "zipfilename", zip);
                RobotUi.Call(form, "button_Send_Click", form, EventArgs.Empty);
                return form;
            });
            Form box = RobotUi.OpenForm(b => b.GetType().Name == "MessageBoxForm" && b.Owner == f, 60000);
            return RobotUi.Run(delegate { string text = (string)RobotUi.Field(box, "msgbox_text"); box.Close(); return text; });
        }

        private static string[] Send(string server, string subject)
        {
            string[] seen = new string[4];
            ManualResetEvent end = new ManualResetEvent(false);
            using (Rensaren.Smtp smtp = new Rensaren.Smtp())
            {
                smtp.StartSendMailEvent += m => seen[0] = m;
                smtp.SendMailFinishEvent += m => seen[1] = m;
                smtp.SendMailSuccessEvent += m => { seen[2] = m; end.Set(); };
                smtp.SendMailFailEvent += m => { seen[3] = m; end.Set(); };
                smtp.SmtpServer = server;
                smtp.Sender = "sender@localhost";
                smtp.Receiver = "receiver@localhost";
                smtp.Subject = subject;
                smtp.Content = "測試內容";
                smtp.SendMaill();
                Assert.True(end.WaitOne(30000), "neither success nor failure reported");
            }
            return seen;
        }

        [Fact]
        public void RensarenSmtpDeliversAMailWhoseSubjectAndBodyComeBackIntact()
        {
            string mark = Guid.NewGuid().ToString("N");
            string subject = "測試 " + mark;
            string[] seen = Send("127.0.0.1", subject);
            Assert.Null(seen[3]);
            Assert.NotNull(seen[2]);
            string eml = SavedMail(mark);
            Assert.Contains("\r\nSubject: " + subject + "\r\n", eml);
            // the content is the body, after the empty line that ends the headers
            Assert.StartsWith("測試內容\r\n", eml.Substring(eml.IndexOf("\r\n\r\n") + 4));
        }

        [Fact]
        public void RensarenSmtpFailsCleanlyWhenNothingListens()
        {
            // 127.0.0.2 is loopback too; the SMTP stand-in listens on 127.0.0.1 only
            string[] seen = Send("127.0.0.2", "測試");
            Assert.NotNull(seen[0]);
            Assert.NotNull(seen[3]);
            Assert.Null(seen[1]);
            Assert.Null(seen[2]);
        }
    }
}
